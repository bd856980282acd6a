// Part of the netDxf stand-in (netDxf is not served): reads the LAYER table and the ENTITIES
// section of an ASCII DXF file into a DxfDocument.
using System;
using System.Collections.Generic;
using System.Globalization;
using netDxf.Entities;
using netDxf.Tables;

namespace netDxf
{
    internal class DxfReader
    {
        private readonly DxfDocument _Doc;
        private readonly List<KeyValuePair<int, string>> _Pairs = new List<KeyValuePair<int, string>>();
        private int _Pos;

        public DxfReader(DxfDocument doc)
        {
            _Doc = doc;
        }

        public void Read(string[] lines)
        {
            for (int i = 0; i + 1 < lines.Length; i += 2)
                _Pairs.Add(new KeyValuePair<int, string>(int.Parse(lines[i].Trim(), CultureInfo.InvariantCulture), lines[i + 1].TrimEnd('\r')));

            string section = null;
            while (_Pos < _Pairs.Count)
            {
                var p = _Pairs[_Pos];
                if (p.Key == 0 && p.Value == "SECTION")
                {
                    _Pos++;
                    section = _Pairs[_Pos].Value.Trim();
                    _Pos++;
                }
                else if (p.Key == 0 && p.Value == "ENDSEC")
                {
                    section = null;
                    _Pos++;
                }
                else if (p.Key == 0 && p.Value == "EOF")
                {
                    break;
                }
                else if (section == "TABLES" && p.Key == 0 && p.Value == "LAYER")
                {
                    ReadLayer();
                }
                else if (section == "ENTITIES" && p.Key == 0)
                {
                    ReadEntity();
                }
                else
                {
                    _Pos++;
                }
            }
        }

        /// <summary>The pairs of the record at _Pos, up to the next code 0; _Pos moves past them.</summary>
        private List<KeyValuePair<int, string>> Record()
        {
            var list = new List<KeyValuePair<int, string>>();
            _Pos++;
            while (_Pos < _Pairs.Count && _Pairs[_Pos].Key != 0)
                list.Add(_Pairs[_Pos++]);
            return list;
        }

        private static double D(string s) => double.Parse(s.Trim(), CultureInfo.InvariantCulture);

        private static int I(string s) => int.Parse(s.Trim(), CultureInfo.InvariantCulture);

        private static string S(List<KeyValuePair<int, string>> rec, int code, string def = null)
        {
            foreach (var p in rec)
                if (p.Key == code)
                    return p.Value;
            return def;
        }

        private static double Num(List<KeyValuePair<int, string>> rec, int code, double def = 0)
        {
            var s = S(rec, code);
            return s == null ? def : D(s);
        }

        private static Vector3 V3(List<KeyValuePair<int, string>> rec, int code, Vector3 def = default(Vector3))
        {
            if (S(rec, code) == null)
                return def;
            return new Vector3(Num(rec, code), Num(rec, code + 10), Num(rec, code + 20));
        }

        private static AciColor Color(List<KeyValuePair<int, string>> rec, AciColor def)
        {
            var tc = S(rec, 420);
            if (tc != null)
                return AciColor.FromTrueColorValue(I(tc));
            var ci = S(rec, 62);
            if (ci != null)
                return AciColor.FromIndexValue((short)Math.Abs(I(ci)));
            return def;
        }

        private void ReadLayer()
        {
            var rec = Record();
            // A negative colour index marks a layer as off in DXF. Color keeps only its absolute
            // value, and the layer stays visible here, whereas netDxf sets that layer's IsVisible
            // to false.
            var layer = new Layer(S(rec, 2, "0"))
            {
                Color = Color(rec, new AciColor(7)),
                Linetype = new Linetype(S(rec, 6, "Continuous").Trim()),
            };
            var lw = S(rec, 370);
            if (lw != null)
                layer.Lineweight = (Lineweight)I(lw);
            _Doc.AddLayer(layer);
        }

        private void Common(EntityObject e, List<KeyValuePair<int, string>> rec)
        {
            e.Layer = _Doc.GetOrAddLayer(S(rec, 8, "0"));
            e.Color = Color(rec, AciColor.ByLayer);
            var lw = S(rec, 370);
            if (lw != null)
                e.Lineweight = (Lineweight)I(lw);
        }

        private void ReadEntity()
        {
            string name = _Pairs[_Pos].Value.Trim();
            var rec = Record();
            var normal = V3(rec, 210, new Vector3(0, 0, 1));
            EntityObject e;
            switch (name)
            {
                case "POINT":
                    e = new Point { Position = V3(rec, 10) };
                    break;
                case "LINE":
                    e = new Line { StartPoint = V3(rec, 10), EndPoint = V3(rec, 11) };
                    break;
                case "TEXT":
                    // Only the pair 72=1, 73=1 maps to BottomCenter, and every other pair maps to
                    // BaselineLeft. The position comes from code 10 alone, whereas netDxf maps
                    // every 72/73 combination and reads the code 11 alignment point.
                    e = new Text
                    {
                        Position = Ocs.ToWorld(V3(rec, 10), normal),
                        Height = Num(rec, 40, 1),
                        Value = S(rec, 1, string.Empty),
                        Rotation = Num(rec, 50),
                        Normal = normal,
                        Alignment = (int)Num(rec, 72) == 1 && (int)Num(rec, 73) == 1 ? TextAlignment.BottomCenter : TextAlignment.BaselineLeft,
                    };
                    break;
                case "CIRCLE":
                    e = new Circle { Center = Ocs.ToWorld(V3(rec, 10), normal), Radius = Num(rec, 40), Normal = normal };
                    break;
                case "ARC":
                    e = new Arc { Center = Ocs.ToWorld(V3(rec, 10), normal), Radius = Num(rec, 40), StartAngle = Num(rec, 50), EndAngle = Num(rec, 51), Normal = normal };
                    break;
                case "SOLID":
                    e = new Solid
                    {
                        FirstVertex = new Vector2(Num(rec, 10), Num(rec, 20)),
                        SecondVertex = new Vector2(Num(rec, 11), Num(rec, 21)),
                        ThirdVertex = new Vector2(Num(rec, 12), Num(rec, 22)),
                        FourthVertex = new Vector2(Num(rec, 13), Num(rec, 23)),
                        Elevation = Num(rec, 30),
                    };
                    break;
                case "3DFACE":
                    e = new Face3d { FirstVertex = V3(rec, 10), SecondVertex = V3(rec, 11), ThirdVertex = V3(rec, 12), FourthVertex = V3(rec, 13) };
                    break;
                case "LWPOLYLINE":
                    e = ReadLwPolyline(rec);
                    break;
                case "MESH":
                    e = ReadMesh(rec);
                    break;
                case "POLYLINE":
                    e = ReadPolyline(rec);
                    break;
                case "DIMENSION":
                case "ELLIPSE":
                case "MLINE":
                case "MTEXT":
                case "SHAPE":
                case "SPLINE":
                    e = new UnsupportedEntity(name);
                    break;
                // Any other entity, such as INSERT, HATCH or IMAGE, is skipped here and lost, and
                // so is the BLOCKS section; netDxf reads these into its own classes.
                default:
                    return;
            }
            Common(e, rec);
            _Doc.Entities.Add(e);
        }

        private static Polyline2D ReadLwPolyline(List<KeyValuePair<int, string>> rec)
        {
            var pl = new Polyline2D { IsClosed = (I(S(rec, 70, "0")) & 1) != 0, Elevation = Num(rec, 38) };
            double x = 0;
            // Only the 10/20 coordinate pairs are taken, and bulge (42) and width (40, 41) values
            // are dropped, whereas netDxf keeps them on each vertex. Arcs in a polyline read here
            // therefore become straight segments.
            foreach (var p in rec)
            {
                if (p.Key == 10)
                    x = D(p.Value);
                else if (p.Key == 20)
                    pl.Vertexes.Add(new Polyline2DVertex(new Vector2(x, D(p.Value))));
            }
            return pl;
        }

        private static Mesh ReadMesh(List<KeyValuePair<int, string>> rec)
        {
            var vertexes = new List<Vector3>();
            var faces = new List<int[]>();
            int i = 0;
            while (i < rec.Count && rec[i].Key != 92)
                i++;
            if (i < rec.Count)
            {
                int n = I(rec[i++].Value);
                for (int k = 0; k < n && i + 2 < rec.Count; k++, i += 3)
                    vertexes.Add(new Vector3(D(rec[i].Value), D(rec[i + 1].Value), D(rec[i + 2].Value)));
            }
            while (i < rec.Count && rec[i].Key != 93)
                i++;
            if (i < rec.Count)
            {
                int size = I(rec[i++].Value);
                int end = i + size;
                while (i < end && i < rec.Count)
                {
                    int count = I(rec[i++].Value);
                    var face = new int[count];
                    for (int k = 0; k < count; k++)
                        face[k] = I(rec[i++].Value);
                    faces.Add(face);
                }
            }
            return new Mesh(vertexes, faces);
        }

        /// <summary>A POLYLINE and its VERTEX records up to SEQEND: 3D polyline, polygon mesh,
        /// polyface mesh or (without those flags) a 2D polyline.</summary>
        private EntityObject ReadPolyline(List<KeyValuePair<int, string>> rec)
        {
            int flags = I(S(rec, 70, "0"));
            var vertexRecs = new List<List<KeyValuePair<int, string>>>();
            while (_Pos < _Pairs.Count && _Pairs[_Pos].Value.Trim() == "VERTEX")
                vertexRecs.Add(Record());
            if (_Pos < _Pairs.Count && _Pairs[_Pos].Value.Trim() == "SEQEND")
                Record();

            if ((flags & 64) != 0)
            {
                var points = new List<Vector3>();
                var faces = new List<PolyfaceMeshFace>();
                foreach (var v in vertexRecs)
                {
                    int vf = I(S(v, 70, "0"));
                    if ((vf & 64) != 0)
                    {
                        points.Add(V3(v, 10));
                    }
                    else if ((vf & 128) != 0)
                    {
                        var idx = new List<short>();
                        for (int c = 71; c <= 74; c++)
                        {
                            var s = S(v, c);
                            if (s != null && I(s) != 0)
                                idx.Add((short)I(s));
                        }
                        faces.Add(new PolyfaceMeshFace(idx.ToArray()));
                    }
                }
                return new PolyfaceMesh(points, faces);
            }
            if ((flags & 16) != 0)
            {
                var points = new List<Vector3>();
                foreach (var v in vertexRecs)
                    points.Add(V3(v, 10));
                return new PolygonMesh((short)Num(rec, 71), (short)Num(rec, 72), points);
            }
            if ((flags & 8) != 0)
            {
                var pl = new Polyline3D { IsClosed = (flags & 1) != 0 };
                foreach (var v in vertexRecs)
                    pl.Vertexes.Add(V3(v, 10));
                return pl;
            }
            var pl2 = new Polyline2D { IsClosed = (flags & 1) != 0, Elevation = Num(rec, 30) };
            foreach (var v in vertexRecs)
                pl2.Vertexes.Add(new Polyline2DVertex(new Vector2(Num(v, 10), Num(v, 20))));
            return pl2;
        }
    }
}
