/*
 * Imports Surpac string (STR) and triangulation (DTM) exports, in text or binary form, into an
 * entity owner as polylines and connected meshes. Reading and building are separate steps. The
 * static readers turn a file into SurpacString or SurpacTriangulation records and report failure
 * through a bool and an error message. The instance import methods then add one entity per record
 * inside a single undo transaction. ImportDTMFile follows the STR file named in the DTM header to
 * get the vertices its triangles index, and SetLayer relies on _Owner being set by the import
 * methods and on colour state kept across calls.
 */
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Globalization;

using Galmevo.SPTunnels.Properties;
using static Galmevo.EVLibrary.BaseLayer;

namespace Galmevo.SPTunnels.Imports {
    // This class reads and extracts polyline data from Surpac str exports, to generate polylines in the EntityViewer
    public class SPSurpacFiles
    {
        /// <summary>
        /// The owner the current import writes into. ImportFile and ImportDTMFile assign it only
        /// after their file has been read, and SetLayer reads it, so SetLayer must not run before
        /// an import has set it.
        /// </summary>
        private BaseEntityOwner _Owner;
        /// <summary>
        /// Number of layers coloured from the palette so far. It is used modulo the palette length,
        /// so with a palette of 8 colours the ninth such layer reuses the first colour.
        /// </summary>
        private Int32 _NewLayers = 0;
        /// <summary>
        /// Style and colour given to each layer name as passed to SetLayer, before trimming. The
        /// same name keeps the same colour while this instance lives; entries are added only in
        /// SetLayer.
        /// </summary>
        private Dictionary<String, EVDxfHelper.DXFLayerDef> _LayerTable = new Dictionary<String, EVDxfHelper.DXFLayerDef>();

        /// <summary>
        /// Reads all strings from filename and adds each as a polyline on a layer named after its
        /// string code. On a read failure it returns false with the reader's message and touches
        /// neither the owner nor its undo stack.
        /// </summary>
        public bool ImportFile(String filename, BaseEntityOwner owner, out String errorMsg)
        {
            List<SurpacString> es;
            bool result = ReadSurpacStrings(filename, out es, out errorMsg);
            if (result == false)
            {
                return false;
            }

            _Owner = owner;

            // Every entity added in the loop below is grouped into one undoable step, which is
            // committed after the loop.
            _Owner.UndoManager.BeginTransaction(strResources.stImportSurpacEntities);

            foreach (var i in es)
            {
                var pl = new PolylineClass();

                // A string of two or more points whose first and last points lie within 0.01 of
                // each other becomes a closed polyline. The duplicate end point is dropped because the closed type
                // joins back to the start itself. An empty point list would throw here, but the
                // readers only store strings that have points.
                if (i._Points.Count > 1 && T3DVector.Distance3D(i._Points[0], i._Points[i._Points.Count - 1]) < 0.01)
                { 
                    pl.PolylineType = PolylineClassType.Polygon;
                    i._Points.RemoveAt(i._Points.Count - 1);
                }
                else
                {
                    pl.PolylineType = PolylineClassType.Polyline;
                }
                // Example: string code 7 goes to layer "Surpac_7", which SetLayer creates on first
                // use.
                pl.Layer = SetLayer("Surpac_" + i._Code.ToString());

                pl.CoordsList.AddRange(i._Points);

                _Owner.AddEntity(pl);

                _Owner.UndoManager.MarkForAddUndo(pl);
            }

            owner.UndoManager.CommitTransaction();

            errorMsg = "";
            return true;

        }

        //---------------------------------------------------------------------------

        public static bool ReadPolyline(String filename, out List<T3DVector> line, out String errorMsg)
        {
            // Returns the points of the first string only. Reading stops at the first zero string
            // code, and a change of non-zero code before that is an error: codes 1,1,2 fail, while
            // 1,1,0,2 returns two points.
            if (!File.Exists(filename))
            {
                line = null;
                errorMsg = strResources.stFileDoesNotExist;
                return false;
            }
            try
            {
                String[] sl = File.ReadAllLines(filename);

                Char[] sc = new Char[] { ',' };
                // The first line is a header split on commas, with missing fields left empty. A
                // file with fewer than two lines throws on sl[1], and the catch below reports it.
                var sa = sl[0].Split(sc);
                String polyString = sa.Length > 0 ? sa[0] : "";
                String carpieric = sa.Length > 1 ? sa[1] : "";
                String RL = sa.Length > 2 ? sa[2] : "";
                String description = sa.Length > 3 ? sa[3] : "";

                String headerLine = sl[1];

                line = new List<T3DVector>();

                Int32 stringCode;
                Int32 lastStringCode = -1;
                // Data starts on the third line; each record is code, y, x, elevation, separated
                // by commas.
                for (Int32 i = 2; i < sl.Length; i++)
                {
                    string s = sl[i];
                    if (s.Trim() == "")
                        continue;
                    sa = s.Split(sc);
                    stringCode = Int32.Parse(sa[0]);
                    if (stringCode == 0)
                        break; // read only till end of first polyline.
                    if (lastStringCode == -1)
                        lastStringCode = stringCode;
                    else if (stringCode != lastStringCode)
                    {
                        // if we encounter a new string, error
                        line = null;
                        errorMsg = strResources.stSTRMultipleLinesInFile;
                        return false;
                    }
                    // Parse with the invariant culture; the system locale led to invalid numbers in some locales.
                    double x = Double.Parse(sa[2], CultureInfo.InvariantCulture);
                    // The second field becomes Y and the third X, so "3,7000.5,150.25,12" gives
                    // the point (150.25, 7000.5, 12).
                    double y = Double.Parse(sa[1], CultureInfo.InvariantCulture);
                    double elevation = Double.Parse(sa[3], CultureInfo.InvariantCulture);
                    line.Add(new T3DVector(x, y, elevation));
                }

                errorMsg = "";
                return true;
            }
            catch (Exception exc)
            {
                line = null;
                errorMsg = strResources.stSTRFileError + exc.Message;
                return false;
            }
        }
        public static bool ReadPolylines(String filename, out List<EVPolyline> lines, out String errorMsg)
        {
            // Builds one point list per zero-code line. Each zero-code line ends the list
            // collected so far, so two zero lines in a row add an empty list, and points after the
            // last zero line are not returned.
            if (!File.Exists(filename))
            {
                lines = null;
                errorMsg = strResources.stFileDoesNotExist;
                return false;
            }
            try
            {
                String[] sl = File.ReadAllLines(filename);

                Char[] sc = new Char[] { ',' };
                var sa = sl[0].Split(sc);
                String polyString = sa.Length > 0 ? sa[0] : "";
                String carpieric = sa.Length > 1 ? sa[1] : "";
                String RL = sa.Length > 2 ? sa[2] : "";
                String description = sa.Length > 3 ? sa[3] : "";

                String headerLine = sl[1];

                lines = new List<EVPolyline>();
                List<T3DVector> currentPolyline = new List<T3DVector>();

                Int32 stringCode;
                for (Int32 i = 2; i < sl.Length; i++)
                {
                    string s = sl[i];
                    if (s.Trim() == "")
                        continue;
                    sa = s.Split(sc);
                    stringCode = Int32.Parse(sa[0]);

                    // New polyline signified by stringcode = 0
                    if (stringCode == 0)
                    {
                        lines.Add(new EVPolyline(false, currentPolyline));

                        currentPolyline = new List<T3DVector>();
                    }
                    else { 
                        // Parse with the invariant culture; the system locale led to invalid numbers in some locales.
                        double x = Double.Parse(sa[2], CultureInfo.InvariantCulture);
                        double y = Double.Parse(sa[1], CultureInfo.InvariantCulture);
                        double elevation = Double.Parse(sa[3], CultureInfo.InvariantCulture);
                        currentPolyline.Add(new T3DVector(x, y, elevation));
                    }
                }

                errorMsg = "";
                return true;
            }
            catch (Exception exc)
            {
                lines = null;
                errorMsg = strResources.stSTRFileError + exc.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the layer with the trimmed, space-decoded name, creating it in import group 0x65
        /// if the owner has none. An existing layer is returned unchanged, so the style and colour
        /// settings below apply only to new layers.
        /// </summary>
        private ILayer SetLayer(string layerName)
        {
            ILayer ret = _Owner.LayerManager.LayerByName(EVDxfHelper.DecodeSpaces(layerName.Trim()));
            if (ret == null)
            {

                // Checked before EnsureGroupExists so that only a group created by this call is
                // made visible at the end.
                bool groupExists = _Owner.LayerManager.GroupByID(0x65) != null;
                ILayerGroup g = _Owner.LayerManager.EnsureGroupExists(0x65, strResources.stImportLayerGroupName, 800);
                ret = g.CreateLayer(0, EVDxfHelper.DecodeSpaces(layerName.Trim()));
                ret.PointStyle = LayerPointStyle.Dot;
                ret.ShowLabels = false;

                EVDxfHelper.DXFLayerDef ld;
                // A stored definition with a non-white colour keeps that colour. White falls back
                // to the palette slot given by _NewLayers without advancing the counter.
                if (_LayerTable.TryGetValue(layerName, out ld))
                {
                    ret.LineStyle = ld.LineStyle;
                    if (!(ld.Color.Equals(Color.FromArgb(255, 255, 255))))
                        ret.LayerColor = ld.Color;
                    else
                        ret.LayerColor = EVDxfHelper.LAYER_COLORS[_NewLayers % EVDxfHelper.LAYER_COLORS.Length];

                }
                else
                {
                    // Example: with _NewLayers at 10 and a palette of 8 colours, the layer gets
                    // palette index 2 and the counter becomes 11. The same colour is recorded in
                    // _LayerTable for later lookups of this name.
                    ret.LayerColor = EVDxfHelper.LAYER_COLORS[_NewLayers % EVDxfHelper.LAYER_COLORS.Length];
                    _LayerTable.Add(layerName, new EVDxfHelper.DXFLayerDef(LayerLineStyle.Solid, EVDxfHelper.LAYER_COLORS[_NewLayers % EVDxfHelper.LAYER_COLORS.Length]));
                    _NewLayers++;
                }
                ret.Visible = true;
                if (!groupExists)
                    ret.Group.Visible = true;
            }
            return ret;
        }

        /// <summary>
        /// Recognises the end record by its shape: exactly five comma fields, the first "0" and the
        /// last "END".
        /// </summary>
        private bool EOF(String s)
        {
            Char[] sc = new Char[] { ',' };
            var sa = s.Split(sc);

            // End of file marker: '0.000,0.000,0.000,0,END'
            return (sa.Length == 5) && (sa[0] == "0") && (sa[4] == "END");
        }
        //---------------------------------------------------------------------------
        public bool ImportDTMFile(String filename, BaseEntityOwner owner, out String errorMsg)
        {
            String strFilename;
            List<SurpacTriangulation> surfaces;
            // The DTM header names the STR file that holds the vertices. That name is resolved in
            // the DTM file's folder, so data/pit.dtm naming pit.str reads data/pit.str.
            bool result = ReadDTMFile(filename, out strFilename, out surfaces, out errorMsg);
            if (result == false)
            {
                return false;
            }

            List<SurpacString> ss;
            result = ReadSurpacStrings(Path.Combine(Path.GetDirectoryName(filename), strFilename), out ss, out errorMsg);
            if (result == false)
            {
                return false;
            }

            // Points of all strings are concatenated in read order into one vertex list shared by
            // every mesh. Unlike ImportFile, no closing duplicate is dropped here, so positions
            // follow the numbering the triangles use.
            List<T3DVector> vertices = new List<T3DVector>();
            foreach (var s in ss)
            {
                vertices.AddRange(s._Points);
            }

            // Triangle references are 1-based in the file and become 0-based here, so a triangle
            // on vertices 1,2,3 ends up with 0,1,2. The lists are changed in place, so this
            // adjustment must run only once per read.
            foreach (var s in surfaces)
            {
                foreach (var t in s._Tri)
                {
                    for (Int32 i = 0; i < 3; i++)
                    {
                        t._Edges[i]--;
                        t._Vertices[i]--;
                    }
                }
            }

            _Owner = owner;

            _Owner.UndoManager.BeginTransaction(strResources.stImportSurpacEntities);

            foreach (var s in surfaces)
            {
                EVConnectedMesh cm = new EVConnectedMesh(vertices, s._Tri);

                // Each triangulation goes to a layer named after its object number; for example,
                // object 3 goes to "Surpac_Mesh_3".
                cm.Layer = SetLayer("Surpac_Mesh_" + s._Code.ToString());

                _Owner.AddEntity(cm);

                _Owner.UndoManager.MarkForAddUndo(cm);
            }

            owner.UndoManager.CommitTransaction();

            errorMsg = "";
            return true;
        }

        /// <summary>
        /// Picks the text or binary reader with IsTextStrFile. Any exception from either reader,
        /// such as a malformed number or a file cut short, becomes false with the exception message
        /// appended.
        /// </summary>
        private static bool ReadSurpacStrings(String filename, out List<SurpacString> strings, out String errorMsg)
        {
            if (!File.Exists(filename))
            {
                strings = null;
                errorMsg = strResources.stFileDoesNotExist;
                return false;
            }
            try
            {
                if (SPSurpacFiles.IsTextStrFile(filename))
                    return ReadTextSurpacStrings(filename, out strings, out errorMsg);
                return ReadBinarySurpacStrings(filename, out strings, out errorMsg);
            }
            catch (Exception exc)
            {
                strings = null;
                errorMsg = strResources.stSTRFileError + exc.Message;
                return false;
            }
        }

        /// <summary>
        /// Collects points until a zero-code line, then stores them as one SurpacString. Zero lines
        /// with no pending points are skipped, and points after the last zero line are not stored.
        /// </summary>
        private static bool ReadTextSurpacStrings(String filename, out List<SurpacString> strings, out String errorMsg)
        {
            Char[] sc = new Char[] { ',' };
            errorMsg = "";
            strings = new List<SurpacString>();

            using (StreamReader sr = new StreamReader(filename))
            {
                string s = sr.ReadLine();

                var sa = s.Split(sc);
                String polyString = sa.Length > 0 ? sa[0] : "";
                String carpieric = sa.Length > 1 ? sa[1] : "";
                String RL = sa.Length > 2 ? sa[2] : "";
                String description = sa.Length > 3 ? sa[3] : "";

                String headerLine = sr.ReadLine();

                Int32 stringCode;
                Int32 currentStringCode = 0;
                List<T3DVector> line = new List<T3DVector>();

                while ((s = sr.ReadLine()) != null)
                {
                    if (s.Trim() == "")
                        continue;
                    sa = s.Split(sc);
                    stringCode = Int32.Parse(sa[0]);
                    if (stringCode == 0)
                    {
                        if (line.Count > 0)
                        {
                            strings.Add(new SurpacString(currentStringCode, line));
                            line = new List<T3DVector>();
                        }
                    }
                    else
                    {
                        // The stored code is that of the last non-zero line before the separator,
                        // so lines coded 2,2,5 followed by 0 form one string with code 5.
                        currentStringCode = stringCode;

                        // Parse with the invariant culture; the system locale led to invalid numbers in some locales.
                        double x = Double.Parse(sa[2], CultureInfo.InvariantCulture);
                        double y = Double.Parse(sa[1], CultureInfo.InvariantCulture);
                        double elevation = Double.Parse(sa[3], CultureInfo.InvariantCulture);
                        line.Add(new T3DVector(x, y, elevation));
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Layout read here: a text header line, a zero-terminated text, a 4-byte value, then
        /// vertex records in ReadVertexLine's format until a zero-code record arrives with no
        /// pending points.
        /// </summary>
        private static bool ReadBinarySurpacStrings(String filename, out List<SurpacString> strings, out String errorMsg)
        {
            Char[] sc = new Char[] { ',' };

            errorMsg = "";
            strings = new List<SurpacString>();

            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader br = new BinaryReader(fs))
                {
                    string s = SPSurpacFiles.ReadLine(br);

                    var sa = s.Split(sc);
                    String polyString = sa.Length > 0 ? sa[0] : "";
                    String carpieric = sa.Length > 1 ? sa[1] : "";
                    String RL = sa.Length > 2 ? sa[2] : "";
                    String description = sa.Length > 3 ? sa[3] : "";

                    SPSurpacFiles.ReadToNull(br);

                    // Read so that the stream sits at the first vertex record.
                    int code = ReadInt32(br);

                    Int32 stringCode;
                    Int32 currentStringCode = 0;
                    List<T3DVector> line = new List<T3DVector>();

                    while (true)
                    {
                        T3DVector p;
                        string l;
                        SPSurpacFiles.ReadVertexLine(br, out stringCode, out p, out l);
                        // A zero code ends the current string, and the point carried by that
                        // record is appended before the string is stored. A zero code with nothing
                        // pending, such as a second zero in a row, ends the loop.
                        if (stringCode == 0)
                        {
                            if (line.Count > 0)
                            {
                                line.Add(p);
                                strings.Add(new SurpacString(currentStringCode, line));
                                line = new List<T3DVector>();
                            }
                            else
                                break;
                        }
                        else
                        {
                            currentStringCode = stringCode;
                            line.Add(p);
                        }
                    }
                    br.Close();
                }
                fs.Close();
            }
            return true;
        }

        /// <summary>
        /// Same dispatch and error handling as ReadSurpacStrings, using IsTextDtmFile. On failure
        /// strFilename is empty and surfaces is null.
        /// </summary>
        private bool ReadDTMFile(String filename, out String strFilename, out List<SurpacTriangulation> surfaces, out String errorMsg)
        {
            if (!File.Exists(filename))
            {
                strFilename = "";
                surfaces = null;
                errorMsg = strResources.stFileDoesNotExist;
                return false;
            }
            try
            {
                if (SPSurpacFiles.IsTextDtmFile(filename))
                    return ReadTextDTMFile(filename, out strFilename, out surfaces, out errorMsg);
                return ReadBinaryDTMFile(filename, out strFilename, out surfaces, out errorMsg);
            }
            catch (Exception exc)
            {
                strFilename = "";
                surfaces = null;
                errorMsg = strResources.stSTRFileError + exc.Message;
                return false;
            }
        }
        /// <summary>
        /// Expected layout: a header whose part before the first ';' is "strname,version", then a
        /// type line. Each object follows as an "OBJECT,n" line, a "TRISOLATION" line, its triangle
        /// lines and "END".
        /// </summary>
        private bool ReadTextDTMFile(String filename, out String strFilename, out List<SurpacTriangulation> surfaces, out String errorMsg)
        {
            Char[] sc = new Char[] { ',' };

            strFilename = "";
            errorMsg = "";
            surfaces = new List<SurpacTriangulation>();

            using (StreamReader sr = new StreamReader(filename))
            {
                string s = sr.ReadLine();

                var sa = s.Split(";".ToCharArray());
                if (sa.Length > 0)
                {
                    var sb = sa[0].Split(sc);
                    strFilename = sb.Length > 0 ? sb[0] : "";
                    String version = sb.Length > 1 ? sb[1] : "";
                }

                String type = sr.ReadLine();

                List<EVMeshTriRef> tri = new List<EVMeshTriRef>();
                String object1 = sr.ReadLine();
                var sb1 = object1.Split(sc);
                // A missing or misplaced keyword throws, and ReadDTMFile reports it as a read
                // error.
                if (sb1[0] != "OBJECT")
                    throw new InvalidDataException("Expecting keyword 'OBJECT'");
                Int32 currentObject = Int32.Parse(sb1[1]);

                String section = sr.ReadLine();
                sa = section.Split(sc);
                if (sa[0] != "TRISOLATION")
                    throw new InvalidDataException("Expecting keyword 'TRISOLATION'");

                // The first field of a triangle line is skipped. Four fields give three vertex
                // references; any other count is read as six references from fields 1 to 6, so
                // such a line with fewer than seven fields throws.
                while ((s = sr.ReadLine()) != null)
                {
                    if (s.Trim() == "")
                        continue;
                    sa = s.Split(sc);
                    // END stores the object's triangles and reads the next OBJECT and TRISOLATION
                    // lines directly. End of file right after END finishes normally, while
                    // triangles after the last END are not stored.
                    if (s.Trim() == "END")
                    {
                        surfaces.Add(new SurpacTriangulation(currentObject, tri));
                        tri = new List<EVMeshTriRef>();
                        s = sr.ReadLine();

                        if (s == null)
                            break;

                        sa = s.Split(sc);
                        if (sa[0] != "OBJECT")
                            throw new InvalidDataException("Expecting keyword 'OBJECT'");
                        currentObject = Int32.Parse(sa[1]);

                        s = sr.ReadLine();
                        sa = s.Split(sc);
                        if (sa[0] != "TRISOLATION")
                            throw new InvalidDataException("Expecting keyword 'TRISOLATION'");

                    }
                    else if (sa.Length == 4)
                        tri.Add(new EVMeshTriRef(
                            Int32.Parse(sa[1], CultureInfo.InvariantCulture),
                            Int32.Parse(sa[2], CultureInfo.InvariantCulture),
                            Int32.Parse(sa[3], CultureInfo.InvariantCulture)));
                    else
                        tri.Add(new EVMeshTriRef(
                            Int32.Parse(sa[1], CultureInfo.InvariantCulture),
                            Int32.Parse(sa[2], CultureInfo.InvariantCulture),
                            Int32.Parse(sa[3], CultureInfo.InvariantCulture),
                            Int32.Parse(sa[4], CultureInfo.InvariantCulture),
                            Int32.Parse(sa[5], CultureInfo.InvariantCulture),
                            Int32.Parse(sa[6], CultureInfo.InvariantCulture)));
                }
            }
            return true;
        }

        //-----------------------------------------------------------------------------------

        static string ReadLine(BinaryReader br)
        {
            // Reads characters up to CR or LF and returns them trimmed. One following CR or LF is
            // also consumed, so a CRLF pair ends a single line; reading past the end of the stream
            // throws EndOfStreamException.
            string s = "";
            while (true)
            {
                char c = br.ReadChar();
                if ((c == '\r') || (c == '\n'))
                {
                    Int32 p = br.PeekChar();
                    if ((p == '\r') || (p == '\n'))
                        br.ReadChar();
                    return s.Trim();
                }
                s += c.ToString();
            }
        }

        /// <summary>
        /// Reads characters up to a zero character and returns the text before it, trimmed. The
        /// zero itself is consumed, leaving the stream at the next field.
        /// </summary>
        static string ReadToNull(BinaryReader br)
        {
            string s = "";
            while (true)
            {
                char c = br.ReadChar();
                if (c == 0)
                    return s.Trim();
                s += c.ToString();
            }

        }

        /// <summary>
        /// Reads 32 bytes as one 64-bit integer and three doubles and checks that all are zero.
        /// Native little-endian reads are enough here because a zero value has the same bytes in
        /// either order.
        /// </summary>
        static bool ReadZeroSeparator(BinaryReader br)
        {
            long l = br.ReadInt64();
            Double d1 = br.ReadDouble();
            Double d2 = br.ReadDouble();
            Double d3 = br.ReadDouble();

            return (l == 0) && (d1 == 0.0) && (d2 == 0.0) && (d3 == 0.0);
        }

        /// <summary>
        /// Checks the next four bytes against a fixed marker sequence. At the end of the stream
        /// ReadBytes returns fewer bytes, and indexing them then throws.
        /// </summary>
        static bool ReadEndString(BinaryReader br)
        {
            byte[] b = br.ReadBytes(4);

            return (b[0] == 0x45) && (b[1] == 0x4E) && (b[2] == 0x44) && (b[3] == 0x00);
        }

        /// <summary>
        /// Reads a 4-byte integer. Near the end of the stream ReadBytes returns fewer than four
        /// bytes and ToInt32 throws, so a truncated file ends as a read error.
        /// </summary>
        static Int32 ReadInt32(BinaryReader br)
        {
            byte[] b = br.ReadBytes(4);

            // Data is written as Big-Endian whereas this machine is Little-Endian. Thus, we need to do a byte-reverse.
            Array.Reverse(b);

            return BitConverter.ToInt32(b, 0);
        }

        /// <summary>
        /// Same as ReadInt32 for an 8-byte double.
        /// </summary>
        static Double ReadDouble(BinaryReader br)
        {
            byte[] b = br.ReadBytes(8);

            // Data is written as Big-Endian whereas this machine is Little-Endian. Thus, we need to do a byte-reverse.
            Array.Reverse(b);

            return BitConverter.ToDouble(b, 0);
        }

        /// <summary>
        /// Triangle record without neighbours: a 4-byte code, three vertex references and a zero
        /// byte, 17 bytes in all. Any other final byte is a format error.
        /// </summary>
        static EVMeshTriRef ReadTriangleLine(BinaryReader br)
        {
            Int32 code = ReadInt32(br);
            EVMeshTriRef ret = new EVMeshTriRef(ReadInt32(br), ReadInt32(br), ReadInt32(br));
            if (br.ReadByte() != 0) { throw new Exception("ReadTriangleLine: bad format"); }
            return ret;
        }

        /// <summary>
        /// Triangle record with neighbours: a code, six integers and a zero byte, 29 bytes in all.
        /// The six values go in file order to the six-argument EVMeshTriRef constructor.
        /// </summary>
        static EVMeshTriRef ReadFullTriangleLine(BinaryReader br)
        {
            Int32 code = ReadInt32(br);
            EVMeshTriRef ret = new EVMeshTriRef(ReadInt32(br), ReadInt32(br), ReadInt32(br), ReadInt32(br), ReadInt32(br), ReadInt32(br));
            if (br.ReadByte() != 0) { throw new Exception("ReadTriangleLine: bad format"); }
            return ret;
        }

        /// <summary>
        /// Vertex record: a 4-byte code, then three doubles passed to T3DVector in file order,
        /// since C# evaluates arguments left to right. A zero-terminated text follows and is
        /// returned as layer.
        /// </summary>
        static void ReadVertexLine(BinaryReader br, out Int32 code, out T3DVector p, out string layer)
        {
            code = ReadInt32(br);
            p = new T3DVector(ReadDouble(br), ReadDouble(br), ReadDouble(br));
            layer = ReadToNull(br);
        }

        /// <summary>
        /// Splits at the first '=', so "closed=a=b" gives key "closed" and value "a=b". With no '='
        /// both parts are empty.
        /// </summary>
        static void SplitKeyValue(string s, out string key, out string value)
        {
            int p = s.IndexOf("=");
            if (p == -1)
            {
                key = "";
                value = "";
                return;
            }
            key = s.Substring(0, p);
            value = s.Substring(p + 1, s.Length - p - 1);
        }

        /// <summary>
        /// Parses comma-separated attributes. A flag is true only when its value is "true" or "yes"
        /// in any letter case, and a later entry with the same prefix overrides an earlier one.
        /// Matching uses StartsWith without trimming, so " closed=yes" with a leading space is not
        /// recognised.
        /// </summary>
        static void SplitAttributes(string attributes, out bool neighbours, out bool validated, out bool closed)
        {
            neighbours = false;
            validated = false;
            closed = false;

            string[] sa = attributes.Split(',');
            string key, value;
            foreach (var att in sa)
            {
                if (att.StartsWith("neighbours"))
                {
                    SplitKeyValue(att, out key, out value);
                    neighbours = ((value.ToLower() == "true") || (value.ToLower() == "yes"));
                }
                if (att.StartsWith("validated"))
                {
                    SplitKeyValue(att, out key, out value);
                    validated = ((value.ToLower() == "true") || (value.ToLower() == "yes"));
                }
                if (att.StartsWith("closed"))
                {
                    SplitKeyValue(att, out key, out value);
                    closed = ((value.ToLower() == "true") || (value.ToLower() == "yes"));
                }
            }
        }

        /// <summary>
        /// Layout: a zero-terminated header naming the STR file, a 32-byte zero block, a 4-byte
        /// marker, then type, object number, a byte and a code. Objects follow, each holding its
        /// triangle records.
        /// </summary>
        private static bool ReadBinaryDTMFile(String filename, out String strFilename, out List<SurpacTriangulation> surfaces, out String errorMsg)
        {
            Char[] sc = new Char[] { ',' };

            strFilename = "";
            errorMsg = "";
            surfaces = new List<SurpacTriangulation>();

            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {

                using (BinaryReader br = new BinaryReader(fs))
                {
                    string s = SPSurpacFiles.ReadToNull(br);

                    var sa = s.Split(";".ToCharArray());
                    if (sa.Length > 0)
                    {
                        var sb = sa[0].Split(sc);
                        strFilename = sb.Length > 0 ? sb[0] : "";
                        String version = sb.Length > 1 ? sb[1] : "";
                    }

                    if (!ReadZeroSeparator(br))
                    {
                        throw new Exception("Format error: zero separator");
                    }

                    if (!ReadEndString(br))
                    {
                        throw new Exception("Format error: end string");
                    }

                    // The object number read here is replaced by the one read at the start of each
                    // object below.
                    int type = ReadInt32(br);
                    int currentObject = ReadInt32(br);
                    byte regular = br.ReadByte();

                    int code = ReadInt32(br);

                    List<EVMeshTriRef> tri = new List<EVMeshTriRef>();
                    Boolean done = false;
                    do
                    {
                        // Each object holds its number, an attribute text, then section values.
                        // Every section value of 3 is followed by one triangle record, with six
                        // references when the attributes set neighbours.
                        currentObject = ReadInt32(br);
                        String attributes = ReadToNull(br);
                        Boolean neighbours;
                        Boolean validated;
                        Boolean closed;
                        SPSurpacFiles.SplitAttributes(attributes, out neighbours, out validated, out closed);

                        Int32 section;

                        do
                        {
                            section = ReadInt32(br);
                            if (section == 3)
                                tri.Add(neighbours ? SPSurpacFiles.ReadFullTriangleLine(br) : SPSurpacFiles.ReadTriangleLine(br));
                        } while (section == 3);

                        surfaces.Add(new SurpacTriangulation(currentObject, tri));
                        tri = new List<EVMeshTriRef>();
                        // A section value other than 3 ends the object. A value of -1 also ends
                        // the file, while any other value means another object number follows.
                        // Example: 3,T,3,T,-1 yields one object with two triangles.
                        done = (section == -1);
                        code = section;
                    } while (!done);


                    br.Close();
                }
                fs.Close();
            }
            return true;
        }

        //---------------------------------------------------------------------------

        private static Boolean IsTextStrFile(String filename)
        {
            // Skips two lines and treats the file as text when the next character is non-zero. A
            // file with only two lines leaves the buffer at its initial zero and is treated as
            // binary.
            char[] buffer = new char[1];
            using (StreamReader sr = new StreamReader(filename))
            {
                string s = sr.ReadLine();
                s = sr.ReadLine();

                sr.Read(buffer, 0, 1);
                sr.Close();
            }
            return (buffer[0] != 0);
        }

        private static Boolean IsTextDtmFile(String filename)
        {
            // Same test after only the first line, matching the single-line DTM header.
            char[] buffer = new char[1];
            using (StreamReader sr = new StreamReader(filename))
            {
                string s = sr.ReadLine();
                sr.Read(buffer, 0, 1);
                sr.Close();
            }
            return (buffer[0] != 0);
        }
    }

    /// <summary>
    /// One string read from an STR file: its code and its points. The list is held by reference,
    /// and ImportFile removes a closing point from it.
    /// </summary>
    class SurpacString
    {
        public Int32 _Code;
        public List<T3DVector> _Points;

        public SurpacString()
        {

        }
        public SurpacString(Int32 code, List<T3DVector> points)
        {
            _Code = code;
            _Points = points;
        }
    }

    /// <summary>
    /// One triangulation object: its object number and its triangles, whose references
    /// ImportDTMFile shifts to 0-based in place.
    /// </summary>
    class SurpacTriangulation
    {
        public Int32 _Code;
        public List<EVMeshTriRef> _Tri;

        public SurpacTriangulation()
        {

        }
        public SurpacTriangulation(Int32 code, List<EVMeshTriRef> tri)
        {
            _Code = code;
            _Tri = tri;
        }
    }
}
