/*
 * Imports KML or KMZ placemarks into a blast, turning WGS 84 coordinates into blast grid
 * coordinates. Import loads the document, then within one undo transaction handles every Point or
 * LineString under each Placemark and counts what it added through the out parameters. ToLocal
 * inverts the spatial transform numerically with Newton steps, using Residual to measure the miss
 * and Solve for each step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Ionic.Zip;

namespace Galmevo.SPCommon.Imports.KML
{
    /// <summary>
    /// Reads a KML or KMZ file into the blast through its spatial transform: a Point placemark
    /// named like a hole gives that hole's final (measured) collar, other Point placemarks become
    /// points and LineString placemarks become polylines.
    /// </summary>
    public class KmlImport
    {
        private readonly SPBlast _Blast;

        public KmlImport(SPBlast blast)
        {
            _Blast = blast;
        }

        public void Import(IWin32Window owner, string filename, out int pointsImported, out int linesImported, out int finalPointImported)
        {
            pointsImported = linesImported = finalPointImported = 0;
            var transform = _Blast.SpatialTransform;
            if (transform == null || !transform.IsValid)
            {
                XtraMessageBox.Show(owner, "The blast has no valid spatial transform.");
                return;
            }
            XDocument doc;
            if (string.Equals(Path.GetExtension(filename), ".kmz", StringComparison.OrdinalIgnoreCase))
            {
                using (var zip = ZipFile.Read(filename))
                using (var stream = new MemoryStream())
                {
                    // A KMZ with no .kml entry returns before any transaction is opened, with all
                    // counts zero.
                    var entry = zip.Entries.FirstOrDefault(e => e.FileName.EndsWith(".kml", StringComparison.OrdinalIgnoreCase));
                    if (entry == null)
                        return;
                    entry.Extract(stream);
                    // Extract leaves the stream positioned at its end, so it is rewound before
                    // loading.
                    stream.Position = 0;
                    doc = XDocument.Load(stream);
                }
            }
            else
            {
                doc = XDocument.Load(filename);
            }

            var layer = _Blast.LayerManager.DefaultLayer;
            _Blast.UndoManager.BeginTransaction("Import KML");
            foreach (var placemark in doc.Descendants().Where(e => e.Name.LocalName == "Placemark"))
            {
                string name = placemark.Elements().FirstOrDefault(e => e.Name.LocalName == "name")?.Value.Trim() ?? "";
                // All Point and LineString descendants are taken, so a MultiGeometry placemark
                // yields several entities under one name.
                foreach (var geometry in placemark.Descendants().Where(e => e.Name.LocalName == "Point" || e.Name.LocalName == "LineString"))
                {
                    var coords = geometry.Elements().FirstOrDefault(e => e.Name.LocalName == "coordinates")?.Value ?? "";
                    // Coordinate tuples are whitespace-separated "lon,lat[,alt]" texts; a tuple
                    // with fewer than two values is dropped and a missing altitude becomes 0.
                    var points = coords.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(t => t.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray())
                        .Where(v => v.Length >= 2)
                        .Select(v => ToLocal(transform, v[0], v[1], v.Length > 2 ? v[2] : 0.0)).ToList();
                    if (points.Count == 0)
                        continue;
                    // A LineString always becomes a polyline, even when its placemark is named
                    // like a hole.
                    if (geometry.Name.LocalName == "LineString")
                    {
                        _Blast.AddEntity(new PolylineClass(PolylineClassType.Polyline, layer, points), false);
                        linesImported++;
                    }
                    else if (name != "" && _Blast.FindHoleByID(name) is SPHole hole)
                    {
                        // Only the first point is used; a hole named by several Point placemarks
                        // ends up with the last one.
                        _Blast.UndoManager.MarkForEditUndo(hole);
                        hole.MeasuredCoords = points[0];
                        finalPointImported++;
                    }
                    else
                    {
                        _Blast.AddEntity(new PointClass(points[0], layer), false);
                        pointsImported++;
                    }
                }
            }
            _Blast.UndoManager.CommitTransaction();
        }

        /// <summary>
        /// The grid point whose WGS 84 position is the given one, found by Newton steps on the
        /// transform's grid-to-geographic direction (the only one it offers), from the blast origin.
        /// </summary>
        private static T3DVector ToLocal(EVSpatialTransform transform, double longitude, double latitude, double altitude)
        {
            // Iteration starts at the grid origin; each pass subtracts the solution of J·step = f
            // from p, as Newton's method does.
            var p = new T3DVector(0, 0, 0);
            double[] target = { longitude, latitude, altitude };
            // At most 20 passes; if the tolerances are not met, the last estimate is returned as
            // it is.
            for (int iter = 0; iter < 20; iter++)
            {
                double[] f = Residual(transform, p, target);
                // Longitude and latitude must match to 1e-10 and altitude to 1e-4, in the units of
                // the KML values.
                if (Math.Abs(f[0]) < 1e-10 && Math.Abs(f[1]) < 1e-10 && Math.Abs(f[2]) < 1e-4)
                    break;
                var j = new double[3, 3];
                for (int c = 0; c < 3; c++)
                {
                    // Column c of the Jacobian is the change in the residual for a one-unit move
                    // along grid axis c, a forward difference.
                    var q = new T3DVector(p.X + (c == 0 ? 1 : 0), p.Y + (c == 1 ? 1 : 0), p.Z + (c == 2 ? 1 : 0));
                    double[] g = Residual(transform, q, target);
                    for (int r = 0; r < 3; r++)
                        j[r, c] = g[r] - f[r];
                }
                // When the Jacobian is singular, Solve returns zeros, p stops moving and the
                // remaining passes repeat the same point.
                double[] step = Solve(j, f);
                p = new T3DVector(p.X - step[0], p.Y - step[1], p.Z - step[2]);
            }
            return p;
        }

        private static double[] Residual(EVSpatialTransform transform, T3DVector p, double[] target)
        {
            var geo = transform.Inverse(p);
            return new[] { geo.Longitude - target[0], geo.Latitude - target[1], geo.Altitude - target[2] };
        }

        /// <summary>
        /// Solves the 3×3 system a·x = b by Cramer's rule: each x[c] is det(a with column c
        /// replaced by b) over det(a). For a = diag(2, 4, 5) and b = (2, 8, 10), det(a) = 40 and
        /// the replaced determinants are 40, 80 and 80, giving (1, 2, 2).
        /// </summary>
        private static double[] Solve(double[,] a, double[] b)
        {
            double det(double[,] m) =>
                m[0, 0] * (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1]) - m[0, 1] * (m[1, 0] * m[2, 2] - m[1, 2] * m[2, 0]) + m[0, 2] * (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]);
            double d = det(a);
            var x = new double[3];
            if (d == 0)
                return x;
            for (int c = 0; c < 3; c++)
            {
                var m = (double[,])a.Clone();
                for (int r = 0; r < 3; r++)
                    m[r, c] = b[r];
                x[c] = det(m) / d;
            }
            return x;
        }
    }
}
