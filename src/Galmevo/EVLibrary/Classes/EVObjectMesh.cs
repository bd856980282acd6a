/*
 * Reads Wavefront OBJ text and its MTL material libraries into an EVObjectMesh, and defines small
 * classes for vertices, triangles, quads and triangle references that serialize to XML or binary
 * and copy themselves through AssignData. The loader keeps its parse state in static fields. A
 * PreLoad pass counts position lines, reads a "# Unit:" comment and test-loads each material
 * image. Load then parses positions, normals, texture coordinates and faces, scaling from feet and
 * optionally subtracting the first vertex as an origin. Each face corner is reduced to an
 * ObjVertexHash and deduplicated through a dictionary, so identical corners share one output
 * vertex.
 */
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.EVLibrary.Properties;
using OpenTK;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using static QuateLio.UndoManager;
using System.Xml.Serialization;
using System.Xml;

namespace Galmevo.EVLibrary.Classes
{
    /// <summary>
    /// ObjTriangle struct
    /// </summary>
    public struct ObjTriangle { public int Index0, Index1, Index2; public ObjTriangle(int i0, int i1, int i2) { Index0 = i0; Index1 = i1; Index2 = i2; } }

    /// <summary>
    /// Holds one output mesh vertex as a texture coordinate, a normal and a position. It is written
    /// through the extended XML writer as named values, or in binary as eight floats. Vector2 and
    /// Vector3 are OpenTK structs, so AssignData and Clone copy the three fields by value.
    /// </summary>
    [XSerializable]
    public class ObjVertexClass : IXmlSerializable, ICloneable
    {
        #region Members

        public Vector2 TexCoord;
        public Vector3 Normal;
        public Vector3 Vertex;

        #endregion

        #region Constructors

        public ObjVertexClass()
        {
        }

        public ObjVertexClass(Vector2 texCoord, Vector3 normal, Vector3 vertex)
        {
            TexCoord = texCoord;
            Normal = normal;
            Vertex = vertex;
        }
        #endregion

        #region IXmlSerializable Implementation

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // The reader must be an XmlExtendedReader; for any other XmlReader the as cast yields
            // null. The names read here must match the ones WriteXml uses.
            XmlExtendedReader xmlExtendedReader = reader as XmlExtendedReader;

            TexCoord = new Vector2();
            TexCoord.X = (float)xmlExtendedReader.ReadDouble("TexCoord.X");
            TexCoord.Y = (float)xmlExtendedReader.ReadDouble("TexCoord.Y");

            Normal = new Vector3();
            Normal.X = (float)xmlExtendedReader.ReadDouble("Normal.X");
            Normal.Y = (float)xmlExtendedReader.ReadDouble("Normal.Y");
            Normal.Z = (float)xmlExtendedReader.ReadDouble("Normal.Z");

            Vertex = new Vector3();
            Vertex.X = (float)xmlExtendedReader.ReadDouble("Vertex.X");
            Vertex.Y = (float)xmlExtendedReader.ReadDouble("Vertex.Y");
            Vertex.Z = (float)xmlExtendedReader.ReadDouble("Vertex.Z");
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // The writer must be an XmlExtendedWriter. These names are the keys ReadXml looks up,
            // so renaming one on this side alone breaks reading of saved data.
            XmlExtendedWriter xmlExtendedWriter = writer as XmlExtendedWriter;

            xmlExtendedWriter.WriteValue("TexCoord.X", TexCoord.X);
            xmlExtendedWriter.WriteValue("TexCoord.Y", TexCoord.Y);

            xmlExtendedWriter.WriteValue("Normal.X", Normal.X);
            xmlExtendedWriter.WriteValue("Normal.Y", Normal.Y);
            xmlExtendedWriter.WriteValue("Normal.Z", Normal.Z);

            xmlExtendedWriter.WriteValue("Vertex.X", Vertex.X);
            xmlExtendedWriter.WriteValue("Vertex.Y", Vertex.Y);
            xmlExtendedWriter.WriteValue("Vertex.Z", Vertex.Z);
        }
        #endregion

        #region IBinarySerializable Members

        /// <summary>
        /// Read the object from a binary reader
        /// </summary>
        /// <param name="br"></param>
        public virtual void ReadBinary(BinaryReader br)
        {
            // Reads eight floats, 32 bytes, in the order WriteBinary writes them: texture X and Y,
            // normal X, Y and Z, then position X, Y and Z. Any change to one order must be made in
            // the other.
            TexCoord = new Vector2();
            TexCoord.X = br.ReadSingle();
            TexCoord.Y = br.ReadSingle();

            Normal = new Vector3();
            Normal.X = br.ReadSingle();
            Normal.Y = br.ReadSingle();
            Normal.Z = br.ReadSingle();

            Vertex = new Vector3();
            Vertex.X = br.ReadSingle();
            Vertex.Y = br.ReadSingle();
            Vertex.Z = br.ReadSingle();
        }

        /// <summary>
        /// Write this object to a binary writer
        /// </summary>
        /// <param name="bw"></param>
        public virtual void WriteBinary(BinaryWriter bw)
        {
            bw.Write(TexCoord.X);
            bw.Write(TexCoord.Y);

            bw.Write(Normal.X);
            bw.Write(Normal.Y);
            bw.Write(Normal.Z);

            bw.Write(Vertex.X);
            bw.Write(Vertex.Y);
            bw.Write(Vertex.Z);
        }
        #endregion

        #region IUndoable Members

        /// <summary>
        /// Assigns data from an ObjVertexClass object
        /// </summary>
        /// <param name="anObj"></param>
        /// <param name="assignType"></param>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            // Null and objects of any other type both fail the as cast and raise ArgumentException
            // before any field is overwritten.
            ObjVertexClass vertex = anObj as ObjVertexClass;
            if (vertex == null)
            {
                throw new ArgumentException("Attempted AssignData from non ObjVertexClass object");
            }

            TexCoord = vertex.TexCoord;
            Normal = vertex.Normal;
            Vertex = vertex.Vertex;
        }
        #endregion

        #region ICloneable Implementation
        public object Clone()
        {
            ObjVertexClass newObj = new ObjVertexClass();

            // Clone reuses AssignData, so a field added to the class only needs copying there to
            // reach both paths.
            newObj.AssignData(this, AssignDataType.Clone);

            return newObj;
        }
        #endregion
    }

    /// <summary>
    /// Holds a triangle as three integer indices. In XML they are written under the names Index0 to
    /// Index2; in binary they are three 32-bit integers, 12 bytes.
    /// </summary>
    [XSerializable]
    public class ObjTriangleClass : IXmlSerializable, ICloneable
    {
        #region Members

        public int Index0, Index1, Index2;

        #endregion

        #region Constructors

        public ObjTriangleClass(){ }
        public ObjTriangleClass(int index0, int index1, int index2)
        {
            Index0 = index0;
            Index1 = index1;
            Index2 = index2;
        }

        #endregion

        #region IXmlSerializable Implementation

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return (null);
        }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xmlExtendedReader = reader as XmlExtendedReader;

            Index0 = xmlExtendedReader.ReadInt("Index0");
            Index1 = xmlExtendedReader.ReadInt("Index1");
            Index2 = xmlExtendedReader.ReadInt("Index2");
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xmlExtendedWriter = writer as XmlExtendedWriter;

            xmlExtendedWriter.WriteValue("Index0", Index0);
            xmlExtendedWriter.WriteValue("Index1", Index1);
            xmlExtendedWriter.WriteValue("Index2", Index2);
        }
        #endregion

        #region IBinmarySerializable Members

        /// <summary>
        /// Read the object from a binary reader
        /// </summary>
        /// <param name="br"></param>
        public virtual void ReadBinary(BinaryReader br)
        {
            // Reads in the same order WriteBinary writes, starting with Index0.
            Index0 = br.ReadInt32();
            Index1 = br.ReadInt32();
            Index2 = br.ReadInt32();
        }

        /// <summary>
        /// Write this object to a binary writer
        /// </summary>
        /// <param name="bw"></param>
        public virtual void WriteBinary(BinaryWriter bw)
        {
            bw.Write(Index0);
            bw.Write(Index1);
            bw.Write(Index2);
        }
        #endregion

        #region IUndoable Members

        /// <summary>
        /// Assigns data from an ObjTriangleClass object
        /// </summary>
        /// <param name="anObj"></param>
        /// <param name="assignType"></param>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            // Throws ArgumentException for null or a non-ObjTriangleClass argument, leaving this
            // triangle unchanged.
            ObjTriangleClass objTriangle = anObj as ObjTriangleClass;
            if (objTriangle == null)
            {
                throw new ArgumentException("Attempted AssignData from non ObjTriangleClass object");
            }

            Index0 = objTriangle.Index0;
            Index1 = objTriangle.Index1;
            Index2 = objTriangle.Index2;
        }
        #endregion

        #region ICloneable Implementation
        public object Clone()
        {
            ObjTriangleClass newObj = new ObjTriangleClass();

            newObj.AssignData(this, AssignDataType.Clone);

            return newObj;
        }
        #endregion
    }

    /// <summary>
    /// Wraps a list of ObjTriangleClass so the whole set is written and read as one XML element
    /// named "List" and is copied as a unit. It has no binary methods.
    /// </summary>
    [XSerializable]
    public class ObjTriangleClassList : IXmlSerializable, ICloneable
    {
        #region Members

        public List<ObjTriangleClass> _List = new List<ObjTriangleClass>();

        #endregion

        #region Constructors

        public ObjTriangleClassList() { }
        /// <summary>
        /// Converts each ObjTriangle struct into a new ObjTriangleClass in array order; an empty
        /// array gives an empty list.
        /// </summary>
        public ObjTriangleClassList(ObjTriangle[] tri)
        {
            _List.Clear();
            foreach (ObjTriangle t in tri)
            {
                _List.Add(new ObjTriangleClass(t.Index0, t.Index1, t.Index2));
            }
        }

        #endregion

        #region IXmlSerializable Implementation

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return (null);
        }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xmlExtendedReader = reader as XmlExtendedReader;

            // Items are read into the existing _List instance.
            xmlExtendedReader.ReadList("List", _List);
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xmlExtendedWriter = writer as XmlExtendedWriter;

            xmlExtendedWriter.WriteList("List", _List);
        }
        #endregion

        #region IUndoable Members

        /// <summary>
        /// Assigns data from an ObjTriangleClassList object
        /// </summary>
        /// <param name="anObj"></param>
        /// <param name="assignType"></param>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            ObjTriangleClassList objTriangleList = anObj as ObjTriangleClassList;
            if (objTriangleList == null)
            {
                throw new ArgumentException("Attempted AssignData from non ObjTriangleClassList object");
            }

            // Replaces the _List reference with the list that CalnozaUtils.DeepCloneList returns
            // for the source's list, instead of assigning the source's list directly.
            _List = CalnozaUtils.DeepCloneList(objTriangleList._List);
        }
        #endregion

        #region ICloneable Implementation
        public object Clone()
        {
            ObjTriangleClassList newObj = new ObjTriangleClassList();

            newObj.AssignData(this, AssignDataType.Clone);

            return newObj;
        }
        #endregion
    }

    /// <summary>
    /// Holds a quad as four integer indices. In XML they are Index0 to Index3; in binary they are
    /// four 32-bit integers, 16 bytes.
    /// </summary>
    [XSerializable]
    public class ObjQuadClass : IXmlSerializable, ICloneable
    {
        #region Members

        public int Index0, Index1, Index2, Index3;

        #endregion

        #region Constructors

        public ObjQuadClass() { }
        public ObjQuadClass(int index0, int index1, int index2, int index3)
        {
            Index0 = index0;
            Index1 = index1;
            Index2 = index2;
            Index3 = index3;
        }

        #endregion

        #region IXmlSerializable Implementation

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return (null);
        }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xmlExtendedReader = reader as XmlExtendedReader;

            Index0 = xmlExtendedReader.ReadInt("Index0");
            Index1 = xmlExtendedReader.ReadInt("Index1");
            Index2 = xmlExtendedReader.ReadInt("Index2");
            Index3 = xmlExtendedReader.ReadInt("Index3");
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xmlExtendedWriter = writer as XmlExtendedWriter;

            xmlExtendedWriter.WriteValue("Index0", Index0);
            xmlExtendedWriter.WriteValue("Index1", Index1);
            xmlExtendedWriter.WriteValue("Index2", Index2);
            xmlExtendedWriter.WriteValue("Index3", Index3);
        }
        #endregion

        #region IBinmarySerializable Members

        /// <summary>
        /// Read the object from a binary reader
        /// </summary>
        /// <param name="br"></param>
        public virtual void ReadBinary(BinaryReader br)
        {
            // Reads in the same order WriteBinary writes, starting with Index0.
            Index0 = br.ReadInt32();
            Index1 = br.ReadInt32();
            Index2 = br.ReadInt32();
            Index3 = br.ReadInt32();
        }

        /// <summary>
        /// Write this object to a binary writer
        /// </summary>
        /// <param name="bw"></param>
        public virtual void WriteBinary(BinaryWriter bw)
        {
            bw.Write(Index0);
            bw.Write(Index1);
            bw.Write(Index2);
            bw.Write(Index3);
        }
        #endregion

        #region IUndoable Members

        /// <summary>
        /// Assigns data from an ObjQuadClass object
        /// </summary>
        /// <param name="anObj"></param>
        /// <param name="assignType"></param>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            // Throws ArgumentException for null or a non-ObjQuadClass argument, leaving this quad
            // unchanged.
            ObjQuadClass objQuad = anObj as ObjQuadClass;
            if (objQuad == null)
            {
                throw new ArgumentException("Attempted AssignData from non ObjQuadClass object");
            }

            Index0 = objQuad.Index0;
            Index1 = objQuad.Index1;
            Index2 = objQuad.Index2;
            Index3 = objQuad.Index3;
        }
        #endregion

        #region ICloneable Implementation
        public object Clone()
        {
            ObjQuadClass newObj = new ObjQuadClass();

            newObj.AssignData(this, AssignDataType.Clone);

            return newObj;
        }
        #endregion
    }

    /// <summary>
    /// Records a triangle by three vertex indices and three edge indices in matching slots,
    /// serialized as the "Vertices" and "Edges" arrays. The field initializers give both arrays
    /// length three, and the constructors and IndexOfEdge rely on that.
    /// </summary>
    [XSerializable]
    public class EVMeshTriRef : ICloneable, IXmlSerializable
    {
        //
        // Members
        //
        public int[] _Vertices = new int[3];
        public int[] _Edges = new int[3];

        //
        // Constructors
        //
        public EVMeshTriRef()
        {
        }
        /// <summary>
        /// The three-vertex constructor sets every edge slot to -1.
        /// </summary>
        public EVMeshTriRef(int v1, int v2, int v3)
        {
            _Vertices[0] = v1;
            _Vertices[1] = v2;
            _Vertices[2] = v3;

            _Edges[0] = -1;
            _Edges[1] = -1;
            _Edges[2] = -1;
        }
        public EVMeshTriRef(int v1, int v2, int v3, int e1, int e2, int e3)
        {
            _Vertices[0] = v1;
            _Vertices[1] = v2;
            _Vertices[2] = v3;

            _Edges[0] = e1;
            _Edges[1] = e2;
            _Edges[2] = e3;
        }

        //
        // Public Methods
        //
        /// <summary>
        /// Returns the index in this triangle, of the edge index that is passed in.
        /// Assumes the caller knows this index is present in this triangle.
        /// </summary>
        /// <param name="edge"></param>
        /// <returns></returns>
        public int IndexOfEdge(int edge)
        {
            // Checks slots 0 and 1 and otherwise returns 2 without checking, so an edge not in
            // this triangle also gives 2. Example: with edges {5, 7, 9}, IndexOfEdge(7) returns 1
            // and IndexOfEdge(4) returns 2.
            if (_Edges[0] == edge) return 0;
            else if (_Edges[1] == edge) return 1;
            else return 2;
        }

        #region IUndoable Members

        /// <summary>
        /// Assigns the properties of a given Object to this object
        /// </summary>
        /// <param name="anObj">The object to assign properties from</param>
        /// <param name="assignType">assign type</param>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            EVMeshTriRef tri = anObj as EVMeshTriRef;
            if (tri == null)
                throw new ArgumentException("Attempted AssignData from non TriRef object");

            // Copies element by element into this object's existing arrays, bounded by this
            // object's lengths, so the source arrays must be at least as long. The two objects
            // never share an array.
            for (int i = 0; i < _Vertices.Length; i++)
                _Vertices[i] = tri._Vertices[i];

            for (int i = 0; i < _Edges.Length; i++)
                _Edges[i] = tri._Edges[i];
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // The new object's arrays already have length three from the field initializers, so
            // AssignData has slots to fill.
            EVMeshTriRef newObj = new EVMeshTriRef();
            newObj.AssignData(this, AssignDataType.Clone);

            return newObj;
        }
        #endregion

        #region IXmlSerializable Implementation

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xmlExtendedReader = reader as XmlExtendedReader;
            // The arrays are passed by ref, so ReadArray may replace them, and their new lengths
            // then bound what AssignData copies.
            xmlExtendedReader.ReadArray("Vertices", ref _Vertices);
            xmlExtendedReader.ReadArray("Edges", ref _Edges);
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xmlExtendedWriter = writer as XmlExtendedWriter;

            xmlExtendedWriter.WriteArray("Vertices", _Vertices);
            xmlExtendedWriter.WriteArray("Edges", _Edges);
        }
        #endregion

    }

    /// <summary>
    /// Parses OBJ text into an EVObjectMesh using static fields that each PreLoad or Load call
    /// reinitialises. The private helpers depend on those fields being set first, and overlapping
    /// calls would share them.
    /// </summary>
    public class EVObjectMeshLoader
    {
        /// <summary>
        /// Metres per foot; positions are multiplied by it when the file is treated as being in
        /// feet.
        /// </summary>
        private const float FeetToMetres = 0.3048f;

        /// <summary>
        /// Only the space character separates tokens, so tab-separated lines are not split.
        /// </summary>
        private static readonly char[] splitCharacters = { ' ' };
        /// <summary>
        /// Holds the directory of the OBJ file most recently opened by PreLoad or Load. Material
        /// libraries and texture images are resolved relative to it, and SelectMaterial returns
        /// null when it is empty.
        /// </summary>
        private static string _FilePath = "";

        /// <summary>
        /// Raw positions, normals and texture coordinates in file order. Face corners index into
        /// them once ParseFaceParameter has made those indices zero-based.
        /// </summary>
        private static List<Vector3> vertices;
        private static List<Vector3> normals;
        private static List<Vector2> texCoords;
        /// <summary>
        /// Maps each distinct position/texture/normal index triple to its slot in objVertices, so
        /// repeated corners reuse one output vertex.
        /// </summary>
        private static HugeDictionary<ObjVertexHash, int> objVerticesIndexDictionary;
        private static HugeList<ObjVertex> objVertices;
        private static HugeList<ObjTriangle> objTriangles;
        private static HugeList<ObjQuad> objQuads;
        /// <summary>
        /// Maps material names to image file names; LoadMaterials fills it from mtllib files and
        /// SelectMaterial reads it.
        /// </summary>
        private static Dictionary<string, string> _MaterialLibraries;
        private static readonly char[] faceParameterSplitter = { '/' };

        /// <summary>
        /// With Detected, a "# Unit: ft" comment decides the scaling. Imperial always scales from
        /// feet, and Metric always keeps values as read.
        /// </summary>
        public enum UnitsToUse
        {
            Detected,
            Imperial,
            Metric
        };

        public enum UnitsDetectedType
        {
            NotDetected,
            Imperial,
            Metric
        };

        /// <summary>
        /// Opens the file, remembers its directory and runs the scanning pass. On any exception it
        /// logs, returns false with the message in error, and sets every out value to its empty
        /// default.
        /// </summary>
        public static bool PreLoad(string fileName, out string error, out UnitsDetectedType unitsDetected, out int vertexCount, out int imageCount, out bool invalidImages)
        {
            try
            {
                using (StreamReader textReader = new StreamReader(fileName))
                {
                    // _FilePath must be set before the text pass starts, because mtllib and usemtl
                    // lines resolve files against it.
                    _FilePath = Path.GetDirectoryName(fileName);
                    PreLoad(textReader, out unitsDetected, out vertexCount, out imageCount, out invalidImages);
                    textReader.Close();
                    error = "";
                    return true;
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                AppUtils.LogError("EVObjectLoader", ex);
                unitsDetected = UnitsDetectedType.NotDetected;
                vertexCount = 0;
                imageCount = 0;
                invalidImages = false;
                return false;
            }
        }

        /// <summary>
        /// Returns the parsed mesh with error empty. On failure it returns null with the exception
        /// message in error, for example when a v line holds a malformed number and the parse
        /// throws FormatException.
        /// </summary>
        public static EVObjectMesh Load(string fileName, bool allowOffset, UnitsToUse unitsToUse, out string error)
        {
            try
            {
                using (StreamReader textReader = new StreamReader(fileName))
                {
                    _FilePath = Path.GetDirectoryName(fileName);

                    EVObjectMesh result = Load(textReader, allowOffset, unitsToUse);
                    textReader.Close();
                    error = "";
                    return result;
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                AppUtils.LogError("EVObjectLoader", ex);
                return null;
            }
        }

        /// <summary>
        /// Maps the detected units to a resource string; a value outside the three named members
        /// falls back to the not-detected text.
        /// </summary>
        public static string UnitsDetectedString(UnitsDetectedType unitsDetected)
        {
            switch (unitsDetected)
            {
                case UnitsDetectedType.NotDetected: return strResources.stNotDetected;
                case UnitsDetectedType.Imperial: return strResources.stImperial;
                case UnitsDetectedType.Metric: return strResources.stMetric;
            }
            return strResources.stNotDetected;
        }

        /// <summary>
        /// Makes a first, light pass over the OBJ text without storing geometry. It counts position
        /// lines, reads the units comment and checks that every material reference loads.
        /// </summary>
        private static void PreLoad(TextReader textReader, out UnitsDetectedType unitsDetected, out int vertexCount, out int imageCount, out bool invalidImages)
        {
            _MaterialLibraries = new Dictionary<string, string>();
            invalidImages = false;
            vertexCount = 0;
            imageCount = 0;
            unitsDetected = UnitsDetectedType.NotDetected;

            string line;
            while ((line = textReader.ReadLine()) != null)
            {
                string[] splitArray = line.Split(splitCharacters, StringSplitOptions.RemoveEmptyEntries);
                if (splitArray.Length == 0)
                    continue;
                // Only the first token decides the line kind, so "vt" and "vn" lines do not add to
                // vertexCount, and other keywords are skipped.
                switch (splitArray[0])
                {
                    case "#":
                        // A units comment needs at least three tokens, as in "# Unit: ft". When
                        // several appear, the last one wins.
                        if (splitArray.Length > 2)
                        {
                            if ((splitArray[1] == "Unit:") && (splitArray[2] == "ft"))
                            {
                                unitsDetected = UnitsDetectedType.Imperial;
                            }
                            else if ((splitArray[1] == "Unit:") && (splitArray[2] == "m"))
                            {
                                unitsDetected = UnitsDetectedType.Metric;
                            }
                        }
                        break;
                    case "mtllib":
                        // Splits once at the first space, so a library name containing spaces
                        // stays whole. Quotes are then removed before the name is combined with
                        // the OBJ directory.
                        string[] splitMaterial = line.Split(splitCharacters, 2);
                        if (splitMaterial.Length > 1)
                        {
                            LoadMaterials(splitMaterial[1].Replace("\"", ""));
                        }
                        break;
                    case "usemtl":
                        // Each usemtl line is tried on its own, so a material used twice is loaded
                        // and counted twice. The bitmap is disposed at once because only the count
                        // is needed here, and any failed lookup or load sets invalidImages.
                        string[] splitBitmap = line.Split(splitCharacters, 2);
                        if (splitBitmap.Length > 1)
                        {
                            Bitmap newImage = SelectMaterial(splitBitmap[1]);
                            if (newImage != null)
                            {
                                imageCount++;
                                newImage.Dispose();
                            }
                            else
                                invalidImages = true;
                        }
                        break;
                    case "v":
                        vertexCount++;
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the mesh in one pass. Position, normal and texture lines fill the raw lists, face
        /// lines turn each corner into a deduplicated output vertex, and material lines record from
        /// which triangle onward each image applies. The static collections are recreated first, so
        /// data from a previous call is not carried over.
        /// </summary>
        private static EVObjectMesh Load(TextReader textReader, bool allowOffset, UnitsToUse unitsToUse)
        {
            vertices = new List<Vector3>();
            normals = new List<Vector3>();
            texCoords = new List<Vector2>();
            objVerticesIndexDictionary = new HugeDictionary<ObjVertexHash, int>();
            objVertices = new HugeList<ObjVertex>();
            objTriangles = new HugeList<ObjTriangle>();
            objQuads = new HugeList<ObjQuad>();
            _MaterialLibraries = new Dictionary<string, string>();

            // Stays null until the first position line when allowOffset is set; it then becomes
            // the origin subtracted from every position.
            T3DVector baseVector = null;
            EVObjectMesh objectMesh = new EVObjectMesh();
            // When true, coordinates are kept as read; when false, each is multiplied by
            // FeetToMetres. Only Imperial makes it false from the start.
            bool unitsNeedConversion = (unitsToUse != UnitsToUse.Imperial);
            bool isfirst = true;

            string line;
            // Counts the triangles read so far. Each usemtl stores the current value, so the mesh
            // can tell which triangles use which image, and quads do not advance it. Example:
            // usemtl A, four triangle faces, then usemtl B gives TextureOffsets 0 and 4.
            int textureOffset = 0;
            while ((line = textReader.ReadLine()) != null)
            {
                string[] splitArray = line.Split(splitCharacters, StringSplitOptions.RemoveEmptyEntries);
                if (splitArray.Length == 0)
                    continue;
                switch (splitArray[0])
                {
                    case "#":
                        // The comment changes scaling only under Detected. It affects only
                        // positions read after it, since earlier v lines are already stored.
                        if (unitsToUse == UnitsToUse.Detected)
                        {
                            if ((splitArray.Length > 2) && (splitArray[1] == "Unit:") && (splitArray[2] == "ft"))
                            {
                                unitsNeedConversion = false;
                            }
                        }
                        break;
                    case "mtllib":
                        string[] splitMaterial = line.Split(splitCharacters, 2);
                        if (splitMaterial.Length > 1)
                        {
                            LoadMaterials(splitMaterial[1].Replace("\"", ""));
                        }
                        break;
                    case "usemtl":
                        string[] splitBitmap = line.Split(splitCharacters, 2);
                        if (splitBitmap.Length > 1)
                        {
                            // A null image from SelectMaterial is still added, so TextureImages
                            // and TextureOffsets stay the same length and in step.
                            objectMesh.TextureImages.Add(SelectMaterial(splitBitmap[1]));
                            objectMesh.TextureOffsets.Add(textureOffset);
                        }
                        // Lets pending Windows Forms messages be processed during a long parse.
                        // This runs once per usemtl line and once at the first face.
                        Application.DoEvents();
                        break;
                    case "vt":
                        // The invariant culture makes '.' the decimal separator whatever the
                        // system locale. Only the first two components are kept, so a third vt
                        // value is ignored.
                        float x2 = float.Parse(splitArray[1], CultureInfo.InvariantCulture);
                        float y2 = float.Parse(splitArray[2], CultureInfo.InvariantCulture);
                        texCoords.Add(new Vector2(x2, y2));
                        break;
                    case "vn":
                        float x3 = float.Parse(splitArray[1], CultureInfo.InvariantCulture);
                        float y3 = float.Parse(splitArray[2], CultureInfo.InvariantCulture);
                        float z3 = float.Parse(splitArray[3], CultureInfo.InvariantCulture);
                        normals.Add(new Vector3(x3, y3, z3));
                        break;
                    case "v":
                        double x;
                        double y;
                        double z;

                        if (allowOffset)
                        {
                            x = double.Parse(splitArray[1], CultureInfo.InvariantCulture);
                            y = double.Parse(splitArray[2], CultureInfo.InvariantCulture);
                            z = double.Parse(splitArray[3], CultureInfo.InvariantCulture);

                            // Example with feet scaling: a first vertex (10, 20, 30) makes
                            // baseVector (3.048, 6.096, 9.144), and a later (11, 20, 30) becomes
                            // (0.3048, 0, 0). The difference is taken in double before the cast to
                            // float, so large coordinates lose less precision.
                            if (baseVector == null)
                            {
                                if (unitsNeedConversion)
                                    baseVector = new T3DVector(x, y, z);
                                else
                                    baseVector = new T3DVector(x * FeetToMetres, y * FeetToMetres, z * FeetToMetres);
                            }

                            if (unitsNeedConversion)
                                vertices.Add(new Vector3((float)(x - baseVector.X), (float)(y - baseVector.Y), (float)(z - baseVector.Z)));
                            else
                            {
                                x = x * FeetToMetres;
                                y = y * FeetToMetres;
                                z = z * FeetToMetres;
                                vertices.Add(new Vector3((float)(x - baseVector.X), (float)(y - baseVector.Y), (float)(z - baseVector.Z)));
                            }
                        }
                        else
                        {
                            // Without an offset, coordinates are cast to float directly, after
                            // scaling when needed.
                            x = double.Parse(splitArray[1], CultureInfo.InvariantCulture);
                            y = double.Parse(splitArray[2], CultureInfo.InvariantCulture);
                            z = double.Parse(splitArray[3], CultureInfo.InvariantCulture);

                            if (unitsNeedConversion)
                                vertices.Add(new Vector3((float)x, (float)y, (float)z));
                            else
                            {
                                x = x * FeetToMetres;
                                y = y * FeetToMetres;
                                z = z * FeetToMetres;
                                vertices.Add(new Vector3((float)x, (float)y, (float)z));
                            }
                        }
                        break;
                    case "f":
                        if (isfirst)
                        {
                            Application.DoEvents();
                            isfirst = false;
                        }

                        ObjTriangle newObjTriangle;
                        ObjQuad newObjQuad;
                        // The token count includes "f", so 4 means a triangle and 5 a quad. Faces
                        // with any other corner count are skipped without error.
                        switch (splitArray.Length)
                        {
                            case 4:
                                newObjTriangle = new ObjTriangle();
                                newObjTriangle.Index0 = ParseFaceParameter(splitArray[1]);
                                newObjTriangle.Index1 = ParseFaceParameter(splitArray[2]);
                                newObjTriangle.Index2 = ParseFaceParameter(splitArray[3]);
                                objTriangles.Add(newObjTriangle);
                                textureOffset++;
                                break;
                            case 5:
                                newObjQuad = new ObjQuad();
                                newObjQuad.Index0 = ParseFaceParameter(splitArray[1]);
                                newObjQuad.Index1 = ParseFaceParameter(splitArray[2]);
                                newObjQuad.Index2 = ParseFaceParameter(splitArray[3]);
                                newObjQuad.Index3 = ParseFaceParameter(splitArray[4]);
                                objQuads.Add(newObjQuad);
                                break;
                        }
                        break;
                }
            }

            // Only the deduplicated vertices reach the mesh; the raw vertices, normals and
            // texCoords lists serve only as lookup sources for face corners.
            objectMesh.Vertices = objVertices.ToArray();
            objectMesh.Triangles = objTriangles.ToArray();
            objectMesh.Quads = objQuads.ToArray();
            // Origin is set only when offsetting was requested and at least one position line was
            // read.
            if (allowOffset && (baseVector != null))
                objectMesh.Origin = baseVector;

            // Dropping the static references lets the parse collections be garbage-collected after
            // Load returns; _MaterialLibraries keeps its contents until the next call.
            objVerticesIndexDictionary = null;
            vertices = null;
            normals = null;
            texCoords = null;
            objVertices = null;
            objTriangles = null;
            objQuads = null;

            return objectMesh;
        }

        /// <summary>
        /// Turns one face corner such as "5/3/2" into the index of an output vertex. OBJ indices
        /// are one-based, so positive values are decremented, and negative values count back from
        /// the end of the list read so far. Example: with 10 positions, "3" becomes 2 and "-1"
        /// becomes 9.
        /// </summary>
        private static int ParseFaceParameter(string faceParameter)
        {
            string[] splitArray = faceParameter.Split(faceParameterSplitter);

            ObjVertexHash objVertex = new ObjVertexHash();

            int vertexIndex = -1;
            int textureIndex = -1;
            int normalIndex = -1;

            vertexIndex = int.Parse(splitArray[0]);
            if (vertexIndex < 0)
                vertexIndex = vertices.Count + vertexIndex;
            else
                vertexIndex--;

            // An empty middle part, as in "5//2", leaves the texture index at -1 while the normal
            // is still read. "5/3" gives a texture index and no normal.
            if (splitArray.Length > 1)
            {
                if (splitArray[1] != "")
                {
                    textureIndex = int.Parse(splitArray[1]);
                    if (textureIndex < 0)
                        textureIndex = texCoords.Count + textureIndex;
                    else
                        textureIndex--;
                }
            }

            if (splitArray.Length > 2)
            {
                normalIndex = int.Parse(splitArray[2]);
                if (normalIndex < 0)
                    normalIndex = normals.Count + normalIndex;
                else
                    normalIndex--;
            }

            // A -1 in the hash marks a missing texture or normal index.
            objVertex.VertexIndex = vertexIndex;
            objVertex.TexCoordIndex = textureIndex;
            objVertex.NormalIndex = normalIndex;

            return FindOrAddObjVertex(objVertex);
        }

        /// <summary>
        /// Returns the existing output index for an identical index triple. Otherwise it appends a
        /// vertex built from the raw lists and returns its new index, Count - 1. Example: corners
        /// "1/1/1" and "1/2/1" share a position but make two output vertices because their texture
        /// indices differ.
        /// </summary>
        private static int FindOrAddObjVertex(ObjVertexHash newObjVertex)
        {
            int arrayIndex;
            if (objVerticesIndexDictionary.TryGetValue(newObjVertex, out arrayIndex))
                return arrayIndex;

            // If the vertex wasn't found, append a new vertex to the vertex array.
            objVertices.Add(new ObjVertex()
            {
                Vertex = vertices[newObjVertex.VertexIndex],
                // Only add the tex coords and normals if they are valid
                // If they are not, just ignore them.
                TexCoord = newObjVertex.TexCoordIndex != -1 ? texCoords[newObjVertex.TexCoordIndex] : new Vector2(),
                Normal = newObjVertex.NormalIndex != -1 ? normals[newObjVertex.NormalIndex] : new Vector3()
            });
            // Hash the new vertex with its index.
            objVerticesIndexDictionary.Add(newObjVertex, objVertices.Count - 1);

            return objVertices.Count - 1;
        }

        /// <summary>
        /// Reads an MTL file next to the OBJ and records, for each newmtl name, the first map_Ka or
        /// map_Kd image file that follows it. A missing file is ignored without logging.
        /// </summary>
        private static void LoadMaterials(string name)
        {
            name = Path.Combine(_FilePath, name);
            if (!File.Exists(name))
            {
                return;
            }

            string currentMaterial = "";

            try
            {
                using (TextReader lineReader = new StreamReader(name))
                {
                    string line;
                    while ((line = lineReader.ReadLine()) != null)
                    {
                        // Leading and trailing spaces are trimmed first. Replace then collapses
                        // space pairs in a single pass, so four spaces become two, not one.
                        line = line.Trim(splitCharacters);
                        line = line.Replace("  ", " ");

                        string[] splitArray = null;
                        // A line with two quotes, such as map_Kd "my tex.png", is split on the
                        // quotes instead. After trimming this gives "map_Kd" and the whole "my
                        // tex.png", keeping spaces in the file name.
                        if (line.IndexOf('"') != -1)
                        {
                            // Find quoted text
                            int startQuote = line.IndexOf('"');
                            int endQuote = line.IndexOf('"', startQuote + 1);
                            if (endQuote != -1)
                            {
                                splitArray = line.Split(new char[] { '"' }, StringSplitOptions.RemoveEmptyEntries);
                                if (splitArray.Length > 0)
                                {
                                    splitArray[0] = splitArray[0].Trim();
                                }
                            }
                        }

                        if (splitArray == null)
                        {
                            // Otherwise the line splits at its first space into a keyword and the
                            // rest, which may itself contain spaces.
                            splitArray = line.Split(splitCharacters, 2);
                        }

                        if ((splitArray[0] == "newmtl") && (splitArray.Length > 1))
                        {
                            currentMaterial = splitArray[1];
                        }

                        // Clearing currentMaterial after the first map skips later map lines for
                        // the same material, so only one image per material is recorded.
                        if ((splitArray[0] == "map_Ka") && (splitArray.Length > 1) && (currentMaterial != ""))
                        {
                            // Dictionary.Add throws when the name is already present. The catch
                            // below then logs the failure, and the rest of the file is not read.
                            _MaterialLibraries.Add(currentMaterial, splitArray[1]);
                            currentMaterial = "";
                        }

                        if ((splitArray[0] == "map_Kd") && splitArray.Length > 1 && currentMaterial != "")
                        {
                            _MaterialLibraries.Add(currentMaterial, splitArray[1]);
                            currentMaterial = "";
                        }
                    }

                    lineReader.Close();
                }
            }
            catch (Exception e)
            {
                AppUtils.LogDebug("Failed to load materials: " + e.Message);
            }
        }

        /// <summary>
        /// Clears the lowest set bit and checks that nothing remains: 256 &amp; 255 is 0, so true;
        /// 300 &amp; 299 is 296, so false. Zero also gives true.
        /// </summary>
        private static bool IsPowerOfTwo(int x)
        {
            return (x & (x - 1)) == 0;
        }

        /// <summary>
        /// Loads the image for a material name and returns a bitmap that fits the OpenGL texture
        /// limits, or null in three cases: the name is unknown, it maps to no file, or the file is
        /// missing. The caller owns the returned bitmap.
        /// </summary>
        private static Bitmap SelectMaterial(string materialName)
        {
            if (!_MaterialLibraries.ContainsKey(materialName))
            {
                AppUtils.LogDebug("Failed to select material: " + materialName);
                return null;
            }

            if ((_FilePath == "") || (_MaterialLibraries[materialName] == ""))
            {
                AppUtils.LogDebug("Material Library empty for " + materialName);
                return null;
            }

            // Get material path
            string materialFile = Path.Combine(_FilePath, _MaterialLibraries[materialName]);

            if (!File.Exists(materialFile))
            {
                return null;
            }

            int maxTexSize = EVOpenGLControl.GetMaxTextureSize();
            Bitmap sourceBitmap = new Bitmap(materialFile);

            // The original bitmap is returned unchanged only if two checks pass. Its sizes must be
            // powers of two or non-power-of-two textures supported, and neither side may exceed
            // the maximum texture size.
            if (EVOpenGLControl.GetSupportsNonPowerOfTwo() ||
               (IsPowerOfTwo(sourceBitmap.Width) && IsPowerOfTwo(sourceBitmap.Height)))
            {
                if ((sourceBitmap.Width <= maxTexSize) &&
                    (sourceBitmap.Height <= maxTexSize))
                {
                    return sourceBitmap;
                }
            }

            Bitmap newTxtr = null;

            // Otherwise a scaled copy is drawn at the size GetTextureImageSize returns.
            Size newSize = EVOpenGLControl.GetTextureImageSize(sourceBitmap.Size);

            int width = newSize.Width;
            int height = newSize.Height;

            bool createTextureFailed;
            do
            {
                createTextureFailed = false;
                try
                {
                    newTxtr = new Bitmap(sourceBitmap, width, height);
                }
                catch (OutOfMemoryException)
                {
                    // On OutOfMemoryException both sides are halved, and the copy is retried while
                    // the width stays above 128. Example: starting at 1024, failures lead to tries
                    // at 512 and 256; if 256 also fails, the width becomes 128, the loop ends and
                    // null is returned.
                    createTextureFailed = true;

                    // try to reduce texture
                    width /= 2;
                    height /= 2;
                    newTxtr?.Dispose();

                    AppUtils.LogDebug($"Failed to create image {width}x{height}");
                }
            }
            while (createTextureFailed && width > 128);

            // The source is disposed only on this resizing path; on the early return above it is
            // itself the result.
            sourceBitmap.Dispose();

            if (!createTextureFailed)
            {
                return newTxtr;
            }

            return null;
        }
    }

    /// <summary>
    /// Serves as the key for deduplicating face corners; two instances are equal when all three
    /// indices match. Its fields must not change once it is stored as a dictionary key, or lookups
    /// would miss it.
    /// </summary>
    public class ObjVertexHash
    {
        public int VertexIndex;
        public int TexCoordIndex;
        public int NormalIndex;

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            ObjVertexHash vertexHash = obj as ObjVertexHash;
            if (vertexHash == null)
                return (false);

            return ((VertexIndex == vertexHash.VertexIndex) &&
                    (TexCoordIndex == vertexHash.TexCoordIndex) &&
                    (NormalIndex == vertexHash.NormalIndex));
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Overflow is fine, just wrap
            unchecked
            {
                // Combines the indices with 17 and 23 in unchecked arithmetic, so overflow wraps.
                // Example: (0, -1, -1) gives 17*23 = 391, then 391*23 - 1 = 8992, then 8992*23 - 1
                // = 206815.
                int hash = 17;
                hash = hash * 23 + VertexIndex.GetHashCode();
                hash = hash * 23 + TexCoordIndex.GetHashCode();
                hash = hash * 23 + NormalIndex.GetHashCode();
                return hash;
            }
        }
    }
}
