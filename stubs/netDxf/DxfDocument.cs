// Stand-in for netDxf's DxfDocument (netDxf is not served): a DXF drawing (layers and entities)
// saved as and loaded from ASCII DXF (HEADER, TABLES with the LAYER table, ENTITIES).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using netDxf.Collections;
using netDxf.Entities;
using netDxf.Header;
using netDxf.Tables;

namespace netDxf
{
    public class DxfDocument
    {
        private readonly List<Layer> _Layers = new List<Layer> { new Layer("0") };

        public DxfDocument()
            : this(DxfVersion.AutoCad2000)
        {
        }

        public DxfDocument(DxfVersion version)
        {
            Version = version;
        }

        public DxfVersion Version { get; }

        public DrawingEntities Entities { get; } = new DrawingEntities();

        // The entity lists of netDxf's older versions, for callers written against them.
        public IEnumerable<Polyline> Polylines => Entities.Polylines3D.Select(p => new Polyline(p));
        public IEnumerable<LwPolyline> LwPolylines => Entities.Polylines2D.Select(p => new LwPolyline(p));
        public IEnumerable<Face3d> Faces3d => Entities.All.OfType<Face3d>();
        public IEnumerable<Point> Points => Entities.Points;
        public IEnumerable<Line> Lines => Entities.Lines;
        public IEnumerable<Circle> Circles => Entities.Circles;
        public IEnumerable<Text> Texts => Entities.Texts;
        public IEnumerable<PolyfaceMesh> PolyfaceMeshes => Entities.PolyfaceMeshes;
        public IEnumerable<Mesh> Meshes => Entities.Meshes;
        public IEnumerable<Solid> Solids => Entities.Solids;

        /// <summary>The LAYER table: layer "0", those read, and on saving those the entities use.</summary>
        public IEnumerable<Layer> Layers => _Layers;

        internal Layer GetOrAddLayer(string name)
        {
            var layer = _Layers.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
            if (layer == null)
            {
                layer = new Layer(name);
                _Layers.Add(layer);
            }
            return layer;
        }

        internal void AddLayer(Layer layer)
        {
            _Layers.RemoveAll(x => string.Equals(x.Name, layer.Name, StringComparison.OrdinalIgnoreCase));
            _Layers.Add(layer);
        }

        public bool Save(string file)
        {
            // Entity layers join the LAYER table only here, at saving, while netDxf registers an
            // entity's layer in the document's Layers table as soon as the entity is added.
            foreach (var entity in Entities.All)
            {
                if (!_Layers.Any(x => string.Equals(x.Name, entity.Layer.Name, StringComparison.OrdinalIgnoreCase)))
                    _Layers.Add(entity.Layer);
            }

            // Only HEADER with $ACADVER, the LAYER table and ENTITIES are written, with no
            // handles, no CLASSES, BLOCKS or OBJECTS sections and no other tables, unlike netDxf,
            // which writes a complete drawing.
            using (var stream = new StreamWriter(file, false, new UTF8Encoding(false)))
            {
                var w = new DxfWriter(stream);
                w.Write(0, "SECTION");
                w.Write(2, "HEADER");
                w.Write(9, "$ACADVER");
                w.Write(1, VersionCode(Version));
                w.Write(0, "ENDSEC");

                w.Write(0, "SECTION");
                w.Write(2, "TABLES");
                w.Write(0, "TABLE");
                w.Write(2, "LAYER");
                w.Write(70, (short)_Layers.Count);
                foreach (var layer in _Layers)
                {
                    w.Write(0, "LAYER");
                    w.Write(2, layer.Name);
                    w.Write(70, (short)0);
                    w.Write(62, layer.Color.Index);
                    if (layer.Color.UseTrueColor)
                        w.Write(420, layer.Color.TrueColorValue);
                    w.Write(6, layer.Linetype.Name);
                    if (layer.Lineweight != Lineweight.Default)
                        w.Write(370, (short)layer.Lineweight);
                }
                w.Write(0, "ENDTAB");
                w.Write(0, "ENDSEC");

                w.Write(0, "SECTION");
                w.Write(2, "ENTITIES");
                foreach (var entity in Entities.All)
                    entity.Write(w);
                w.Write(0, "ENDSEC");
                w.Write(0, "EOF");
            }
            return true;
        }

        /// <summary>Reads an ASCII DXF file; returns null for files older than AutoCad2000.</summary>
        public static DxfDocument Load(string file)
        {
            var version = CheckDxfFileVersion(file, out bool isBinary);
            // Binary DXF is refused here with NotSupportedException, while netDxf's Load reads
            // binary files as well as ASCII ones.
            if (isBinary)
                throw new NotSupportedException("Binary DXF files are not read.");
            if (version < DxfVersion.AutoCad2000)
                return null;
            var doc = new DxfDocument(version);
            new DxfReader(doc).Read(File.ReadAllLines(file));
            return doc;
        }

        /// <summary>The $ACADVER of the file's header; Unknown when it has none.</summary>
        public static DxfVersion CheckDxfFileVersion(string file, out bool isBinary)
        {
            using (var reader = new StreamReader(file))
            {
                string first = reader.ReadLine();
                isBinary = first != null && first.StartsWith("AutoCAD Binary DXF", StringComparison.Ordinal);
                if (isBinary)
                    return DxfVersion.Unknown;
                string line = first;
                while (line != null)
                {
                    if (line.Trim() == "$ACADVER")
                    {
                        reader.ReadLine();
                        return FromVersionCode((reader.ReadLine() ?? string.Empty).Trim());
                    }
                    if (line.Trim() == "ENTITIES")
                        break;
                    line = reader.ReadLine();
                }
            }
            return DxfVersion.Unknown;
        }

        private static readonly string[] _Codes = { "", "AC1009", "AC1015", "AC1018", "AC1021", "AC1024", "AC1027", "AC1032" };

        private static string VersionCode(DxfVersion version) => _Codes[(int)version];

        private static DxfVersion FromVersionCode(string code)
        {
            int i = Array.IndexOf(_Codes, code);
            return i > 0 ? (DxfVersion)i : DxfVersion.Unknown;
        }
    }
}
