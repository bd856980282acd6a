/*
 * Imports a DXF drawing, loaded with netDxf, into a BaseEntityOwner by turning each supported DXF
 * entity into an application entity on a layer named after its DXF layer. The static ReadDXF
 * builds a fresh reader, loads the file and hands the document to the instance ReadDXF. That
 * method first reads the DXF layer table, so new layers can take their DXF colour and line style,
 * then adds all entities inside one undo transaction. It aborts that transaction and rethrows if
 * anything fails. Every coordinate passes through the scale factor and then unit conversion, and
 * the counts of new layers, points and entities are returned with a text list of entity kinds that
 * were skipped.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Calnoza.WinForms;
using netDxf;
using netDxf.Collections;
using netDxf.Entities;
using netDxf.Tables;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.SPTunnels.Properties;
using QuateLio;
using Layer = netDxf.Tables.Layer;
using Point = netDxf.Entities.Point;
using Solid = netDxf.Entities.Solid;

// ReSharper disable InconsistentNaming

namespace Galmevo.SPTunnels.Imports.DXF {

    /// <summary>
    /// This implementation using the external netDxf library
    /// </summary>
    public class SPnetDxfReader {
        /// <summary>
        /// Multiplies every coordinate and elevation before unit conversion; 1.0 leaves the DXF
        /// values unscaled.
        /// </summary>
        private double _ScaleFactor = 1.0;
        /// <summary>
        /// Set at the start of the instance ReadDXF; SetLayer and every Add or Process method use
        /// it, so it must be assigned before any of them run.
        /// </summary>
        private BaseEntityOwner _Owner;
        /// <summary>
        /// Keyed by the trimmed layer name passed through EncodeSpaces; ReadLayerTable fills it and
        /// SetLayer reads it when it creates a layer.
        /// </summary>
        private Dictionary<string, EVDxfHelper.DXFLayerDef> _LayerTable = new Dictionary<string, EVDxfHelper.DXFLayerDef>();
        /// <summary>
        /// Each entry is one line such as "3 Arcs not imported"; the static ReadDXF joins them into
        /// its missing text.
        /// </summary>
        private List<string> _Missing = new List<string>(); // list of DXF Entities missing from import
        /// <summary>
        /// Used both as a returned count and as the palette index for default layer colours in
        /// SetLayer.
        /// </summary>
        private int _NewLayers;
        /// <summary>
        /// Counts only points added one by one; grouped points count as one entity per layer
        /// instead.
        /// </summary>
        private int _NewPoints;
        private int _NewEntities;

        /// <summary>
        /// Private, so each import goes through the static ReadDXF and starts with empty tables and
        /// zeroed counters.
        /// </summary>
        private SPnetDxfReader() {
            EVDxfHelper.Initialise();
        }

        /// <summary>
        /// Both flags are set by the static ReadDXF before any entity is read.
        /// </summary>
        private bool _ProcessPointsAsGroup;
        private bool _ProcessLinesAsGroup;

        /// <summary>
        /// On a null document all counts are zero and missing holds a fixed message. Otherwise
        /// missing is empty when nothing was skipped, or a header line followed by one line per
        /// skipped kind, e.g. header, "2 Arcs not imported", "1 Splines not imported".
        /// </summary>
        public static void ReadDXF(string filename, BaseEntityOwner owner, bool processPointsAsGroup, bool processLinesAsGroup, SPDxfReader.DxfPointFilter filter, out int nEntities, out int nPoints, out int nLayers, out string missing,double scaleFactor = 1) {
            SPnetDxfReader dxfReader = new SPnetDxfReader();
            dxfReader._ProcessPointsAsGroup = processPointsAsGroup;
            dxfReader._ProcessLinesAsGroup = processLinesAsGroup;
            dxfReader._ScaleFactor = scaleFactor;
            DxfDocument doc = DxfDocument.Load(filename);
            if (doc == null) {
                nEntities = 0;
                nPoints = 0;
                nLayers = 0;
                missing = "Not a supported DXF format";
            } else {
                dxfReader.ReadDXF(doc, owner);
                nEntities = dxfReader._NewEntities;
                nPoints = dxfReader._NewPoints;
                nLayers = dxfReader._NewLayers;
                missing = dxfReader._Missing.Count == 0 ? string.Empty : string.Join(Environment.NewLine, strResources.stDxfImportNotSupported, string.Join(Environment.NewLine, dxfReader._Missing));
            }
        }

        /// <summary>
        /// The layer table is read before any entity so SetLayer can apply DXF colours. Entities
        /// are added in a fixed order, and because the default colour of a new layer depends on how
        /// many layers came before it, changing this order changes layer colours.
        /// </summary>
        private void ReadDXF(DxfDocument doc, BaseEntityOwner owner) {
            _Owner = owner;
            ReadLayerTable(doc);
            _Owner.UndoManager.BeginTransaction(strResources.stDXFUndoImport);
            try {
                ProcessPolylines(doc.Polylines);
                ProcessPoints(doc.Points);
                ProcessFace3d(doc.Faces3d);
                foreach (Circle circle in doc.Circles) {
                    AddCircle(circle);
                }
                foreach (Text text in doc.Texts) {
                    AddText(text);
                }
                foreach (PolyfaceMesh polyfaceMesh in doc.PolyfaceMeshes) {
                    AddPolyfaceMesh(polyfaceMesh);
                }
                foreach (Mesh mesh in doc.Meshes) {
                    AddMesh(mesh);
                }
                foreach (Line line in doc.Lines) {
                    AddLine(line);
                }
                foreach (LwPolyline polyline in doc.LwPolylines) {
                    AddLwPolyline(polyline);
                }
                foreach (Solid solid in doc.Solids) {
                    AddSolid(solid);
                }
                // Unsupported kinds below are only counted after the commit; they add nothing to
                // the drawing.
                _Owner.UndoManager.CommitTransaction();
                if (doc.Arcs.Any()) {
                    _Missing.Add($"{doc.Arcs.Count()} Arcs not imported");
                }
                if (doc.Dimensions.Any()) {
                    _Missing.Add($"{doc.Dimensions.Count()} Dimensions not imported");
                }
                if (doc.Ellipses.Any()) {
                    _Missing.Add($"{doc.Ellipses.Count()} Ellipses not imported");
                }
                if (doc.MLines.Any()) {
                    _Missing.Add($"{doc.MLines.Count()} MLines not imported");
                }
                if (doc.MTexts.Any()) {
                    _Missing.Add($"{doc.MTexts.Count()} MTexts not imported");
                }
                if (doc.Shapes.Any()) {
                    _Missing.Add($"{doc.Shapes.Count()} Shapes not imported");
                }
                if (doc.Splines.Any()) {
                    _Missing.Add($"{doc.Splines.Count()} Splines not imported");
                }
            } catch (Exception) {
                // The transaction is aborted before rethrowing, so the caller still gets the
                // original exception.
                _Owner.UndoManager.AbortTransaction();
                throw;
            }
        }

        /// <summary>
        /// With grouping, builds one CompositePolyline per DXF layer name, each member keeping its
        /// own closed flag and DXF colour, and counts one entity per layer. Without it, each
        /// polyline becomes its own PolylineClass.
        /// </summary>
        private void ProcessPolylines(IEnumerable<Polyline> polylines) {
            if (_ProcessLinesAsGroup) {
                Dictionary<string, List<EVPolyline>> lines = new Dictionary<string, List<EVPolyline>>();
                foreach (Polyline polyline in polylines) {
                    if (!lines.ContainsKey(polyline.Layer.Name)) {
                        lines.Add(polyline.Layer.Name, new List<EVPolyline>());
                    }
                    EVPolyline line = new EVPolyline(polyline.IsClosed, polyline.Vertexes.Select(x => FromVector3(x.Position)));
                    line.DrawingColor = polyline.Color.ToColor();
                    lines[polyline.Layer.Name].Add(line);
                }
                // Layers are looked up or created only after all polylines are sorted by layer
                // name.
                foreach (KeyValuePair<string, List<EVPolyline>> kvp in lines) {
                    ILayer layer = SetLayer(kvp.Key);
                    CompositePolyline composite = new CompositePolyline(layer, kvp.Value);
                    _Owner.AddEntity(composite, true);
                    _Owner.UndoManager.MarkForAddUndo(composite);
                    _NewEntities++;
                }
            } else {
                foreach (Polyline polyline in polylines) AddPolyline(polyline);
            }
        }

        /// <summary>
        /// With grouping, gathers the points of each DXF layer into one points-type PolylineClass,
        /// counted in _NewEntities. Without it, AddPoint adds each point and counts it in
        /// _NewPoints.
        /// </summary>
        private void ProcessPoints(IEnumerable<Point> points) {
            if (_ProcessPointsAsGroup) {
                Dictionary<string, List<T3DVector>> groups = new Dictionary<string, List<T3DVector>>();
                foreach (Point point in points) {
                    if (!groups.ContainsKey(point.Layer.Name)) {
                        groups.Add(point.Layer.Name, new List<T3DVector>());
                    }
                    groups[point.Layer.Name].Add(FromVector3(point.Position));
                }
                foreach (KeyValuePair<string, List<T3DVector>> kvp in groups) {
                    ILayer layer = SetLayer(kvp.Key);
                    PolylineClass group = new PolylineClass(PolylineClassType.cptPoints, layer);
                    group.CoordsList.AddRange(kvp.Value);
                    _Owner.AddEntity(group, true);
                    _Owner.UndoManager.MarkForAddUndo(group);
                    _NewEntities++;
                }
            } else {
                foreach (Point point in points)AddPoint(point);
            }
        }

        /// <summary>
        /// Faces are grouped per layer whatever the flags say; each face becomes a closed
        /// EVPolyline of three corners, or four when a fourth vertex is present.
        /// </summary>
        private void ProcessFace3d(IEnumerable<Face3d> faces) {
            Dictionary<string, List<EVPolyline>> groups = new Dictionary<string, List<EVPolyline>>();
            foreach (Face3d face in faces) {
                if (!groups.ContainsKey(face.Layer.Name)) {
                    groups.Add(face.Layer.Name, new List<EVPolyline>());
                }
                EVPolyline line = new EVPolyline(true, new[] { FromVector3(face.FirstVertex), FromVector3(face.SecondVertex), FromVector3(face.ThirdVertex) });
                if (face.FourthVertex != null) line.CoordsList.Add(FromVector3(face.FourthVertex));
                groups[face.Layer.Name].Add(line);
            }
            foreach (KeyValuePair<string, List<EVPolyline>> kvp in groups) {
                ILayer layer = SetLayer(kvp.Key);
                CompositePolyline composite = new CompositePolyline(layer, kvp.Value);
                // The composite takes its layer's colour, which SetLayer has already passed
                // through CheckColor.
                composite.DrawingColor = composite.Layer.LayerColor;
                _Owner.AddEntity(composite, true);
                _Owner.UndoManager.MarkForAddUndo(composite);
                _NewEntities++;
            }
        }

        /// <summary>
        /// Builds one EVConnectedMesh per polyface mesh; for example face indexes (1, -2, 3) become
        /// the triangle (0, 1, 2).
        /// </summary>
        private void AddPolyfaceMesh(PolyfaceMesh polyfaceMesh) {
            List<T3DVector> vertices = polyfaceMesh.Vertexes.Select(x => FromVector3(x.Location)).ToList();
            // DXF face vertex indexes are 1-based and the mesh uses 0-based indexes; a negative
            // index marks an invisible edge and its absolute value is used. Only the first three
            // indexes of each face are used, so each face becomes one triangle.
            var faces = polyfaceMesh.Faces.Select(x => new EVMeshTriRef(Math.Abs(x.VertexIndexes[0]) - 1, Math.Abs(x.VertexIndexes[1]) - 1, Math.Abs(x.VertexIndexes[2]) - 1)).ToList();
            EVConnectedMesh mesh = new EVConnectedMesh(vertices, faces);
            mesh.Layer = SetLayer(polyfaceMesh.Layer.Name);
            _Owner.AddEntity(mesh, true);
            _Owner.UndoManager.MarkForAddUndo(mesh);
            _NewEntities++;
        }

        /// <summary>
        /// Mesh face indexes are used as they stand, so they are treated as already 0-based into
        /// the vertex list.
        /// </summary>
        private void AddMesh(Mesh mesh) {
            List<T3DVector> vertices = mesh.Vertexes.Select(x => FromVector3(x)).ToList();
            List<EVMeshTriRef> faces = new List<EVMeshTriRef>();
            foreach (var faceSet in mesh.Faces) {
                // Faces with three indexes stay as they are. Four-index faces are split along the
                // diagonal from the first to the third corner, so (0,1,2,3) becomes (0,1,2) and
                // (0,2,3). Faces of any other length are dropped.
                if (faceSet.Length == 3) {
                    faces.Add(new EVMeshTriRef(faceSet[0], faceSet[1], faceSet[2]));
                } else if (faceSet.Length == 4) {
                    faces.Add(new EVMeshTriRef(faceSet[0], faceSet[1], faceSet[2]));
                    faces.Add(new EVMeshTriRef(faceSet[0], faceSet[2], faceSet[3]));
                }
            }
            EVConnectedMesh vibMesh = new EVConnectedMesh(vertices, faces);
            vibMesh.Layer = SetLayer(mesh.Layer.Name);
            _Owner.AddEntity(vibMesh, true);
            _Owner.UndoManager.MarkForAddUndo(vibMesh);
            _NewEntities++;
        }

        /// <summary>
        /// The text height is taken from the DXF as is, without the scale factor or unit
        /// conversion, and the text lies flat with its normal on +Z.
        /// </summary>
        private void AddText(Text text) {
            TextClass textClass = new TextClass(FromVector3(text.Position),SetLayer(text.Layer.Name));
            textClass.Text = text.Value;
            textClass.TextSize = text.Height;
            textClass.Normal = new T3DVector(0, 0, 1);
            // Math.Sin and Math.Cos take radians, so the converted angle is used in radians. A
            // value of π/2 gives an up vector of (-1, 0, 0), so positive rotations turn the text
            // counterclockwise when seen from +Z.
            double rotation = UnitsMgr.ConvertExternal(text.Rotation, UnitType.Ang);
            textClass.UpVector = new T3DVector(Math.Sin(-rotation), Math.Cos(-rotation), 0);
            _Owner.AddEntity(textClass, true);
            _Owner.UndoManager.MarkForAddUndo(textClass);
            _NewEntities++;
        }

        /// <summary>
        /// The radius is passed on as is, while the centre and normal both go through FromVector3.
        /// </summary>
        private void AddCircle(Circle circle) {
            CircleClass circleClass = new CircleClass(FromVector3(circle.Center),FromVector3(circle.Normal), circle.Radius,SetLayer(circle.Layer.Name));
            _Owner.AddEntity(circleClass, true);
            _Owner.UndoManager.MarkForAddUndo(circleClass);
            _NewEntities++;
        }

        /// <summary>
        /// Counts in _NewPoints rather than _NewEntities.
        /// </summary>
        private void AddPoint(Point point) {
            PointClass pointClass = new PointClass(FromVector3(point.Position),SetLayer(point.Layer.Name));
            _Owner.AddEntity(pointClass, true);
            _Owner.UndoManager.MarkForAddUndo(pointClass);
            _NewPoints++;
        }

        /// <summary>
        /// A DXF line becomes an open two-vertex polyline.
        /// </summary>
        private void AddLine(Line line) {
            PolylineClass polyLine = new PolylineClass(PolylineClassType.cptLine, SetLayer(line.Layer.Name));
            polyLine.CoordsList.Add(FromVector3(line.StartPoint));
            polyLine.CoordsList.Add(FromVector3(line.EndPoint));
            _Owner.AddEntity(polyLine, true);
            _Owner.UndoManager.MarkForAddUndo(polyLine);
            _NewEntities++;
        }

        /// <summary>
        /// Closed polylines become polygons and open ones lines; unlike the grouped path, no DXF
        /// colour is set on the result.
        /// </summary>
        private void AddPolyline(Polyline polyline) {
            PolylineClass polyLine = new PolylineClass(polyline.IsClosed ? PolylineClassType.cptPolygon : PolylineClassType.cptLine, SetLayer(polyline.Layer.Name));
            polyLine.CoordsList.AddRange(polyline.Vertexes.Select(x => FromVector3(x.Position)));
            _Owner.AddEntity(polyLine, true);
            _Owner.UndoManager.MarkForAddUndo(polyLine);
            _NewEntities++;
        }

        /// <summary>
        /// Lightweight polylines hold 2D vertices, so every vertex takes its Z from the polyline's
        /// elevation.
        /// </summary>
        private void AddLwPolyline(LwPolyline polyline) {
            var polyLine = new PolylineClass(polyline.IsClosed ? PolylineClassType.cptPolygon : PolylineClassType.cptLine, SetLayer(polyline.Layer.Name));
            polyLine.CoordsList.AddRange(polyline.Vertexes.Select(x => FromVector2(x.Position, polyline.Elevation)));
            _Owner.AddEntity(polyLine, true);
            _Owner.UndoManager.MarkForAddUndo(polyLine);
            _NewEntities++;
        }

        /// <summary>
        /// Null corners are skipped, so the polygon has up to four corners, all at the solid's
        /// elevation.
        /// </summary>
        private void AddSolid(Solid solid) {
            PolylineClass polyLine = new PolylineClass(PolylineClassType.cptPolygon, SetLayer(solid.Layer.Name));
            if (solid.FirstVertex != null) polyLine.CoordsList.Add(FromVector2(solid.FirstVertex, solid.Elevation));
            if (solid.SecondVertex != null) polyLine.CoordsList.Add(FromVector2(solid.SecondVertex, solid.Elevation));
            if (solid.ThirdVertex != null) polyLine.CoordsList.Add(FromVector2(solid.ThirdVertex,solid.Elevation));
            if (solid.FourthVertex != null) polyLine.CoordsList.Add(FromVector2(solid.FourthVertex, solid.Elevation));
            _Owner.AddEntity(polyLine, true);
            _Owner.UndoManager.MarkForAddUndo(polyLine);
            _NewEntities++;
        }

        private void AddFace3d(Face3d face) {
        }

        /// <summary>
        /// Each axis is scaled first and then converted as a length; with scale 1000, X = 2.5 is
        /// converted from 2500.
        /// </summary>
        private T3DVector FromVector3(Vector3 p) {
            return new T3DVector(UnitsMgr.Convert(p.X*_ScaleFactor, UnitType.Length), UnitsMgr.Convert(p.Y * _ScaleFactor, UnitType.Length), UnitsMgr.Convert(p.Z * _ScaleFactor, UnitType.Length));
        }
        /// <summary>
        /// The elevation is scaled and converted the same way as Z in FromVector3.
        /// </summary>
        private T3DVector FromVector2(Vector2 p, double elevation) {
            return new T3DVector(UnitsMgr.Convert(p.X * _ScaleFactor, UnitType.Length), UnitsMgr.Convert(p.Y * _ScaleFactor, UnitType.Length), UnitsMgr.Convert(elevation*_ScaleFactor, UnitType.Length));
        }
        private T3DVector ToVector3Raw(Vector3 p) {
            return new T3DVector(p.X, p.Y, p.Z);
        }

        /// <summary>
        /// Returns an existing layer by trimmed name with DecodeSpaces applied. Otherwise it
        /// creates one in import group 101 with star points and hidden labels. Its colour comes
        /// from the DXF layer table unless that colour is white or the name is not in the table. In
        /// that case it uses the palette at _NewLayers after the increment, so the first new layer
        /// takes index 1, and with eight colours the ninth takes index 1 again.
        /// </summary>
        private ILayer SetLayer(string layerName) {
            ILayer result = _Owner.LayerManager.LayerByName(EVDxfHelper.DecodeSpaces(layerName.Trim()));
            if (result == null) {
                // Checked before EnsureGroupExists so the group is made visible only when this
                // call created it.
                bool groupExists = _Owner.LayerManager.GroupByID(101) != null;
                ILayerGroup group = _Owner.LayerManager.EnsureGroupExists(101, strResources.stImportLayerGroupName, 800);
                result = group.CreateLayer(0, EVDxfHelper.DecodeSpaces(layerName.Trim()));
                result.PointStyle = BaseLayer.LayerPointStyle.plsStar;
                result.ShowLabels = false;
                _NewLayers++;
                EVDxfHelper.DXFLayerDef dxfLayer;
                // The lookup uses EncodeSpaces to match the keys written by ReadLayerTable, while
                // the layer manager uses the decoded name.
                if (_LayerTable.TryGetValue(EVDxfHelper.EncodeSpaces(layerName.Trim()), out dxfLayer)) {
                    result.LineStyle = dxfLayer.LineStyle;
                    if (dxfLayer.Color.ToArgb() != Color.White.ToArgb()) {
                        result.LayerColor = dxfLayer.Color;
                    } else {
                        result.LayerColor = EVDxfHelper.LAYER_COLORS[_NewLayers % EVDxfHelper.LAYER_COLORS.Length];
                    }
                } else {
                    result.LayerColor = EVDxfHelper.LAYER_COLORS[_NewLayers % EVDxfHelper.LAYER_COLORS.Length];
                }
                result.LayerColor = CheckColor(result.LayerColor);
                result.Visible = true;
                if (!groupExists) {
                    result.Group.Visible = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Swaps black for white when the black-background setting is on, and white for black when
        /// it is off or unset, so the colour stays visible against the background. The setting is
        /// read again on each call.
        /// </summary>
        private Color CheckColor(Color color) {
            if (color.ToArgb() == Color.Black.ToArgb() && AppUtils.UserData.asBool("General/BlackBackground", false)) {
                return Color.White;
            }
            if (color.ToArgb() == Color.White.ToArgb() && !AppUtils.UserData.asBool("General/BlackBackground", false)) {
                return Color.Black;
            }
            return color;
        }

        /// <summary>
        /// DashDot, Dot and Dashed are mapped to the matching line styles and any other linetype to
        /// Continuous. When two layers give the same key after trimming and encoding, the first one
        /// is kept.
        /// </summary>
        private void ReadLayerTable(DxfDocument doc) {
            foreach (Layer layer in doc.Layers) {
                string layerName = EVDxfHelper.EncodeSpaces(layer.Name.Trim());
                Color color = layer.Color.ToColor();
                Galmevo.EVLibrary.BaseLayer.LayerLineStyle layerLineStyle = Galmevo.EVLibrary.BaseLayer.LayerLineStyle.Continuous;
                if (layer.Linetype == Linetype.DashDot) {
                    layerLineStyle = Galmevo.EVLibrary.BaseLayer.LayerLineStyle.DashDot;
                } else if (layer.Linetype == Linetype.Dot) {
                    layerLineStyle = Galmevo.EVLibrary.BaseLayer.LayerLineStyle.Dot;
                } else if (layer.Linetype == Linetype.Dashed) {
                    layerLineStyle = Galmevo.EVLibrary.BaseLayer.LayerLineStyle.Dashed;
                }
                if (!_LayerTable.ContainsKey(layerName)) {
                    _LayerTable.Add(layerName, new EVDxfHelper.DXFLayerDef(layerLineStyle, color));
                }
            }
        }
    }
}
