using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Coordinates;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
    /// <summary>More blast commands the main window's menus call: slice direction, surface geometry, XOL import, MineSight and BLIS exports.</summary>
    public partial class SPBlast
    {
        private static readonly XNamespace BlisKml = "http://www.opengis.net/kml/2.2";

        /// <summary>Sets the slice direction of each selected hole back to the hole's bearing, as one undo step.</summary>
        public void CorrectSliceDirectionOfSelected()
        {
            List<SPHole> holes = Selected().OfType<SPHole>().ToList();
            if (holes.Count == 0)
            {
                XtraMessageBox.Show(StrResources.stNoneSelected);
                return;
            }
            UndoManager.BeginTransaction(StrResources.stUndoCorrectSliceDirection);
            foreach (SPHole hole in holes)
            {
                UndoManager.MarkForEditUndo(hole);
                hole.SliceDir = hole.Bearing;
            }
            UndoManager.CommitTransaction();
            Invalidate(SPInvalidationSet.INVLD_HOLEDATA);
            RefreshViews(false);
        }

        /// <summary>Re-triangulates each selected surface (Delaunay) from its own points, dropping duplicate points, as one undo step.</summary>
        public void ImproveSurfaceGeometry()
        {
            List<SPSurfaceClass> surfaces = Selected().OfType<SPSurfaceClass>().Where(s => s.Delaunay != null && s.Delaunay.NumPoints >= 3).ToList();
            if (surfaces.Count == 0)
            {
                XtraMessageBox.Show(StrResources.stSimplifySurfaceNoneSelected);
                return;
            }
            UndoManager.BeginTransaction(StrResources.stCreateDelaunayUndo);
            foreach (SPSurfaceClass surface in surfaces)
            {
                UndoManager.MarkForEditUndo(surface);
                var points = Enumerable.Range(0, surface.Delaunay.NumPoints).Select(i => surface.Delaunay.GetWorldPoint(i)).ToList();
                surface.CreateSurfaceFromPoints(points);
            }
            UndoManager.CommitTransaction();
            Invalidate(SPInvalidationSet.INVLD_SURFACES);
        }

        /// <summary>
        /// Reads an XOL file as text lines of X Y Z (spaces, tabs, commas or semicolons between);
        /// a line that is not three numbers ends the current string. A string of two or more
        /// points becomes a polyline (a polygon when its last point repeats its first), a single
        /// point a point, all on the default layer, as one undo step.
        /// </summary>
        public void ImportXol(string fileName)
        {
            var strings = new List<List<T3DVector>>();
            var current = new List<T3DVector>();
            foreach (string line in File.ReadLines(fileName))
            {
                string[] parts = line.Split(new[] { ' ', '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length >= 3
                    && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double x)
                    && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double y)
                    && double.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out double z))
                {
                    current.Add(new T3DVector(x, y, z));
                }
                else if (current.Count > 0)
                {
                    strings.Add(current);
                    current = new List<T3DVector>();
                }
            }
            if (current.Count > 0)
                strings.Add(current);
            if (strings.Count == 0)
                return;

            ILayer layer = LayerManager.DefaultLayer;
            UndoManager.BeginTransaction(StrResources.stImportBlastholes);
            foreach (List<T3DVector> coords in strings)
            {
                BaseEntity entity;
                if (coords.Count == 1)
                {
                    entity = new PointClass(coords[0], layer);
                }
                else
                {
                    bool closed = coords.Count > 3 && coords[0].X == coords[coords.Count - 1].X && coords[0].Y == coords[coords.Count - 1].Y && coords[0].Z == coords[coords.Count - 1].Z;
                    if (closed)
                        coords.RemoveAt(coords.Count - 1);
                    entity = new PolylineClass(closed ? PolylineClassType.Polygon : PolylineClassType.Polyline, layer, coords);
                }
                AddEntity(entity, false);
                UndoManager.MarkForAddUndo(entity);
            }
            UndoManager.CommitTransaction();
            Invalidate(SPInvalidationSet.INVLD_ADDDELETE);
            RefreshViews(false);
        }

        /// <summary>
        /// Writes the holes as MineSight 3D text: one line a hole, "HoleID,CollarX,CollarY,CollarZ,ToeX,ToeY,ToeZ"
        /// after a header line with those names.
        /// </summary>
        public void ExportMineSight3D(string fileName)
        {
            using (var writer = new StreamWriter(fileName))
            {
                writer.WriteLine("HoleID,CollarX,CollarY,CollarZ,ToeX,ToeY,ToeZ");
                foreach (SPHole hole in Holes())
                {
                    T3DVector collar = hole.Coords;
                    T3DVector toe = hole.ToePt;
                    writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0},{1:F3},{2:F3},{3:F3},{4:F3},{5:F3},{6:F3}",
                        hole.HoleID, collar.X, collar.Y, collar.Z, toe.X, toe.Y, toe.Z));
                }
            }
        }

        /// <summary>Writes the selected monitor points, points and survey stations as KML placemarks (points of interest) at their latitude and longitude.</summary>
        public void ExportBlisPOI(string fileName)
        {
            var document = new XElement(BlisKml + "Document", new XElement(BlisKml + "name", Path.GetFileNameWithoutExtension(fileName)));
            foreach (BaseEntity entity in Selected())
            {
                string name;
                if (entity is SPMonitorPointClass monitor) name = monitor.ID;
                else if (entity is SPSurveyStationClass station) name = station.Name;
                else if (entity is PointClass) name = "";
                else continue;
                document.Add(BlisPlacemark(name, new XElement(BlisKml + "Point", BlisCoordinates(new[] { entity.GetOrigin() }))));
            }
            BlisSaveKml(fileName, document);
        }

        /// <summary>
        /// Writes the selected polylines, points, texts and circles as a KML overlay: polylines as
        /// line strings (closed for polygons), circles as closed 72-point line strings, points and
        /// texts as placemarks (texts named by their text).
        /// </summary>
        public void ExportBlisOverlay(string fileName)
        {
            var document = new XElement(BlisKml + "Document", new XElement(BlisKml + "name", Path.GetFileNameWithoutExtension(fileName)));
            foreach (BaseEntity entity in Selected())
            {
                if (entity is PolylineClass polyline && polyline.Count > 0)
                {
                    var coords = polyline.CoordsList.ToList();
                    if (polyline.Closed)
                        coords.Add(coords[0]);
                    document.Add(BlisPlacemark("", new XElement(BlisKml + "LineString", BlisCoordinates(coords))));
                }
                else if (entity is CircleClass circle)
                {
                    T3DVector centre = circle.GetOrigin();
                    var coords = Enumerable.Range(0, 73).Select(i => new T3DVector(
                        centre.X + circle.Radius * Math.Sin(i * Math.PI / 36),
                        centre.Y + circle.Radius * Math.Cos(i * Math.PI / 36), centre.Z)).ToList();
                    document.Add(BlisPlacemark("", new XElement(BlisKml + "LineString", BlisCoordinates(coords))));
                }
                else if (entity is TextClass text)
                {
                    document.Add(BlisPlacemark(text.Text, new XElement(BlisKml + "Point", BlisCoordinates(new[] { text.Coords }))));
                }
                else if (entity is PointClass point)
                {
                    document.Add(BlisPlacemark("", new XElement(BlisKml + "Point", BlisCoordinates(new[] { point.Coords }))));
                }
            }
            BlisSaveKml(fileName, document);
        }

        private static XElement BlisPlacemark(string name, XElement geometry)
        {
            return new XElement(BlisKml + "Placemark", new XElement(BlisKml + "name", name ?? ""), geometry);
        }

        private XElement BlisCoordinates(IEnumerable<T3DVector> points)
        {
            return new XElement(BlisKml + "coordinates", string.Join(" ", points.Select(p =>
            {
                EVGeoCoordinate geo = SpatialTransform.Inverse(p);
                return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", geo.Longitude, geo.Latitude, geo.Altitude);
            })));
        }

        private static void BlisSaveKml(string fileName, XElement document)
        {
            new XDocument(new XDeclaration("1.0", "utf-8", null), new XElement(BlisKml + "kml", document)).Save(fileName);
        }
    }
}
