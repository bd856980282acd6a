using System;
using System.Collections.Generic;

using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Windows.Forms;
using System.Text;

using Calnoza.Utils;
using Calnoza.Utils.IO;

using QuateLio;
using static QuateLio.UndoManager;
using QuateLio.MathUtil;
using QuateLio.Geometry;


namespace Galmevo.EVLibrary
    {
    /// <summary>
    /// Base for the Delaunay Triangulation algorithms Used in the Delaunay Triangulation routines
    /// A circular linked list listing triangle numbers
    /// </summary>
    


    [XSerializable]
    public class BaseTriangle : System.ICloneable, System.Xml.Serialization.IXmlSerializable
        {
        private static byte STATE_INVISIBLE = 0x01;
        public static byte STATE_DEFAULT = 0;
        protected byte Status;		// should be in 'Tagged3DVector' class

        // Vertices and Edges sized for 3 indexed items + one unused
        protected int[] v = new int[4];
        protected int[] e = new int[4];

        public BaseTriangle()
            {
            // -1 marks a vertex or edge as unset; IsValid and IsExternal both test for it.
            AssignValues(-1, -1, -1, -1, -1, -1, 0);
            }

        public BaseTriangle(int v1, int v2, int v3, int e1, int e2, int e3, byte status)
            {
            AssignValues(v1, v2, v3, e1, e2, e3, status);
            }

        public void AssignValues(int v1, int v2, int v3, int e1, int e2, int e3, byte status)
            {
            v[1] = v1;
            v[2] = v2;
            v[3] = v3;

            e[1] = e1;
            e[2] = e2;
            e[3] = e3;

            Status = status;
            }

        public void SetAllV(int v1, int v2, int v3)
            {
            v[1] = v1;
            v[2] = v2;
            v[3] = v3;
            }

        public void SetAllE(int e1, int e2, int e3)
            {
            e[1] = e1;
            e[2] = e2;
            e[3] = e3;
            }

        /// <summary>
        /// Accepts any index 0 to 3; slot 0 is writable but nothing else reads it.
        /// </summary>
        public virtual void SetV(int i, int v1)
            {
            v[i] = v1;
            }

        public int GetV(int i)
            {
            return v[i];
            }
        public void SetE(int i, int e1)
            {
            e[i] = e1;
            }
        public int GetE(int i)
            {
            return e[i];
            }
        public void GetAllV(out int v1, out int v2, out int v3)
            {
            v1 = v[1];
            v2 = v[2];
            v3 = v[3];
            }

        public void GetAllE(out int e1, out int e2, out int e3)
            {
            e1 = e[1];
            e2 = e[2];
            e3 = e[3];
            }
        /// <summary>
        /// Find which edge in the triangle has the specified value
        /// </summary>
        public int Edge(int e1)
            {
            if (e1 == e[1])
                {
                return 1;
                }
            else if (e1 == e[2])
                {
                return 2;
                }
            else if (e1 == e[3])
                {
                return 3;
                }
            else
                {
                // Callers must already know the edge belongs to this triangle; IsEdge tests first
                // without throwing.
                throw (new Exception("Triangle edge not found"));
                }
            }
        /// <summary>
        /// Similar to Edge(), this case is referring to vertices as the indexer
        /// </summary>
        /// <param name="v1"> An integer value representing the specific vertice we are interested in</param>
        /// <returns>an integer representing the position (1..3) of the vertice we are interested in</returns>
        public int Vert(int v1)
            {
            if (v[1] == v1)
                {
                return 1;
                }
            else if (v[2] == v1)
                {
                return 2;
                }
            else if (v[3] == v1)
                {
                return 3;
                }
            else
                {
                // Callers must already know the vertex belongs to this triangle; IsVert tests
                // first without throwing.
                throw (new Exception("Vertex not found"));
                }
            }

        /// <summary>
        /// check if one of the triangles edges matches value
        /// </summary>
        public bool IsEdge(int e1)
            {
            return (e[1] == e1 || e[2] == e1 || e[3] == e1);
            }
        /// <summary>
        /// Check if one of the triangles vertices matches value
        /// </summary>
        public bool IsVert(int v1)
            {
            return (v[1] == v1 || v[2] == v1 || v[3] == v1);
            }

        /// <summary>
        /// A triangle is valid if all of its vertices are set
        /// </summary>
        public bool IsValid()
            {
            // Only checks that the indices are non-negative, so a triangle that uses a super point
            // at -1 to -4 counts as invalid here.
            return (v[1] >= 0) && (v[2] >= 0) && (v[3] >= 0);
            }
        /// <summary>
        /// Returns true is any of the edges are not connected to other triangles
        /// </summary>
        public bool IsExternal()
            {
            // An edge index of -1 means the side has no neighbouring edge recorded.
            return (e[1] == -1 || e[2] == -1 || e[3] == -1);
            }

        public bool IsVisible()
            {
            // Only bit 0x01 is tested, so any other bits in Status leave visibility unchanged.
            return ((Status & STATE_INVISIBLE) != STATE_INVISIBLE);
            }
        public void Hide()
            {
            Status |= STATE_INVISIBLE;
            }
        public void Show()
            {
            // The cast back to byte is needed because ~ on a byte produces an int.
            Status &= (byte)(~STATE_INVISIBLE);
            }

        public void Dump()
            {
            // Prints only positions 1 to 3; slot 0 is left out.
            Console.WriteLine(string.Format("{0:d}, {1:d}, {2:d}, {3:d}, {4:d}, {5:d}", v[1], v[2], v[3], e[1], e[2], e[3]));
            }


        public virtual object Clone()
            {
            BaseTriangle newT = new BaseTriangle();
            newT.AssignData(this, AssignDataType.Undo);

            return newT;
            }

        public System.Xml.Schema.XmlSchema GetSchema()
            {
            return null;
            }

        public virtual void ReadXml(XmlReader reader)
            {
            // A direct cast, so reading through a plain XmlReader throws InvalidCastException
            // instead of continuing.
            XmlExtendedReader reader2 = (XmlExtendedReader)reader;

            // Reads the whole four-slot array, including the unused slot 0.
            reader2.ReadArray("v", ref v);
            reader2.ReadArray("e", ref e);

            // Status defaults to 0 when "s" is absent, which leaves the triangle visible.
            Status = reader2.ReadByte("s", 0);
            }

        public virtual void WriteXml(XmlWriter writer)
            {
            XmlExtendedWriter writer2 = writer as XmlExtendedWriter;

            writer2.WriteArray("v", v);
            writer2.WriteArray("e", e);

            writer2.WriteValue("s", Status);
            }

        public virtual void AssignData(object anObj, AssignDataType assignType)
            {
            BaseTriangle it = anObj as BaseTriangle;

            // Check for valid assignment type 
            if (it == null)
                {
                throw (new ArgumentException("Attempted AssignData from non BaseTriangle object"));
                }

            // Copies all four slots into this object's existing arrays, so the source and the copy
            // never share an array.
            Array.Copy(it.v, v, 4);
            Array.Copy(it.e, e, 4);
            Status = it.Status;
            }

        }

    /// <summary>
    /// This is some object for storing an extendable integer arrary, upgraded from the old DT routine.
    /// We need to store an extendable integer array for associating "pt per delaunay triangle" or "triangle per pt".
    /// containing the following variables
    ///		_Adjacency ( int[] ) extendable
    ///		_SuperPt1..4 ( int ) seperate 
    /// </summary>
    [XSerializable]
    public class DelAdjacencyArray : System.Xml.Serialization.IXmlSerializable, System.ICloneable
        {
        public int _SuperPt1;
        public int _SuperPt2;
        public int _SuperPt3;
        public int _SuperPt4;


        /// <summary>
        /// Starts at 100 slots, which SetAdj grows as needed; slots never written hold 0, which is
        /// itself a valid index, so an unset slot cannot be told apart from one pointing at item 0.
        /// </summary>
        protected int[] _Adjacency = new int[100];		// equivalent old "pt per delaunay triangle" , "v, e" or also "triangle per pt", "Adj"

        public DelAdjacencyArray()
            {
            }

        /// <summary>
        /// Capacity is a property to getting and setting the number of elements in DelAdjacencyArray.
        /// Capacity is the number of elements that the DelAdjacencyArray can store.
        /// </summary>
        /// <value>The capacity.</value>
        public int Capacity
            {
            get { return _Adjacency.Length; }
            set { ResizeArray(value); }
            }

        /// <summary>
        /// Sets the triangle index (int) to the vertex index (int) in the adjacency array
        /// </summary>
        /// <param name="triIndex">The index for the triangle number</param>
        /// <param name="vertIndex">The index for the vertex number</param>
        public void SetAdj(int triIndex, int vertIndex)
            {
            // Non-negative indices address the growable array; -1 to -4 address the four separate
            // super point slots, and any other negative index throws.
            if (vertIndex >= 0)
                {
                // normal incoming triangle index value
                if (vertIndex >= _Adjacency.Length)			// it may exceed the old array size during back answer tracing
                    {
                    // Doubling, or growing to just fit the index if that is larger, keeps repeated
                    // writes past the end from resizing every time; with 100 slots, writing index
                    // 150 grows to 200 and writing index 450 grows to 451.
                    ResizeArray(Math.Max(vertIndex + 1, 2 * _Adjacency.Length));
                    }
                _Adjacency[vertIndex] = triIndex;
                }
            else if (vertIndex == -1)
                {
                // index super pts
                _SuperPt4 = triIndex;
                }
            else if (vertIndex == -2)
                {
                _SuperPt3 = triIndex;
                }
            else if (vertIndex == -3)
                {
                _SuperPt2 = triIndex;
                }
            else if (vertIndex == -4)
                {
                _SuperPt1 = triIndex;
                }
            else
                {
                throw (new Exception("Invalid SetAdj request"));
                }
            }


        /// <summary>
        /// gets the triangle number in the adjacency array 
        /// </summary>
        /// <param name="vertIndex">The index for the vertex number</param>
        /// <returns>The triangle number</returns>
        public int GetAdj(int vertIndex)
            {
            // An index at or past the current length falls through the chain and throws, because
            // GetAdj never grows the array the way SetAdj does.
            if (vertIndex >= 0 && vertIndex < _Adjacency.Length)
                {
                // normal incoming triangle index value
                return _Adjacency[vertIndex];
                }
            else if (vertIndex == -1)
                {
                // index super pts
                return _SuperPt4;
                }
            else if (vertIndex == -2)
                {
                return _SuperPt3;
                }
            else if (vertIndex == -3)
                {
                return _SuperPt2;
                }
            else if (vertIndex == -4)
                {
                return _SuperPt1;
                }
            else
                {
                throw (new Exception("Invalid GetAdj request"));
                }
            }

        private void ResizeArray(int newSize)
            {
            Array.Resize(ref _Adjacency, newSize);
            }

        /// <summary>
        /// Resizes to exactly finalSize, so it can also shrink the array and drop trailing entries;
        /// later reads past the new length throw until SetAdj grows it again.
        /// </summary>
        public void FixArraySize(int finalSize)
            {
            Array.Resize(ref _Adjacency, finalSize);
            }


        public System.Xml.Schema.XmlSchema GetSchema()
            {
            return null;
            }

        public void ReadXml(XmlReader reader)
            {
            XmlExtendedReader reader2 = (XmlExtendedReader)reader;

            reader2.ReadArray("Adjacency", ref _Adjacency);

            _SuperPt1 = reader2.ReadInt("SuperPt1");
            _SuperPt2 = reader2.ReadInt("SuperPt2");
            _SuperPt3 = reader2.ReadInt("SuperPt3");
            _SuperPt4 = reader2.ReadInt("SuperPt4");
            }

        public void WriteXml(XmlWriter writer)
            {
            XmlExtendedWriter writer2 = writer as XmlExtendedWriter;

            writer2.WriteArray("Adjacency", _Adjacency);

            writer2.WriteValue("SuperPt1", _SuperPt1);
            writer2.WriteValue("SuperPt2", _SuperPt2);
            writer2.WriteValue("SuperPt3", _SuperPt3);
            writer2.WriteValue("SuperPt4", _SuperPt4);
            }

        public object Clone()
            {
            DelAdjacencyArray newDAA = new DelAdjacencyArray();
            // Capacity must be set first so the new array is as long as this one before
            // Array.Copy; a fresh instance has only 100 slots.
            newDAA.Capacity = this.Capacity;
            Array.Copy(_Adjacency, newDAA._Adjacency, Capacity);
            newDAA._SuperPt1 = _SuperPt1;
            newDAA._SuperPt2 = _SuperPt2;
            newDAA._SuperPt3 = _SuperPt3;
            newDAA._SuperPt4 = _SuperPt4;

            return newDAA;
            }
        }

    /// <summary>
    /// This is some object of some type of constraints between the World Points for DelaunayTriangulation2D.
    /// </summary>
    [XSerializable]
    public class DelConstraint : System.ICloneable, System.Xml.Serialization.IXmlSerializable
        {
        public int StartVertex;
        public int EndVertex;

        public DelConstraint()
            {
            // 0 is a real vertex index, so a default-constructed constraint looks like a
            // constraint from vertex 0 to itself until assigned.
            StartVertex = 0; // note unsafe values
            EndVertex = 0; // note unsafe values
            }

        public DelConstraint(int s, int e)
            {
            StartVertex = s;
            EndVertex = e;
            }

        public object Clone()
            {
            DelConstraint newDC = new DelConstraint();
            newDC.AssignData(this, AssignDataType.Undo);

            return newDC;
            }

        public System.Xml.Schema.XmlSchema GetSchema()
            {
            return null;
            }

        public void ReadXml(XmlReader reader)
            {
            XmlExtendedReader reader2 = reader as XmlExtendedReader;

            StartVertex = reader2.ReadInt("Start");
            EndVertex = reader2.ReadInt("End");
            }

        public void WriteXml(XmlWriter writer)
            {
            XmlExtendedWriter writer2 = writer as XmlExtendedWriter;

            writer2.WriteValue("Start", StartVertex);
            writer2.WriteValue("End", EndVertex);
            }

        public void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
            {
            DelConstraint it = anObj as DelConstraint;

            // Check for valid assignment type 
            if (it == null)
                {
                throw (new ArgumentException("Attempted AssignData from non DelConstraint object"));
                }

            StartVertex = it.StartVertex;
            EndVertex = it.EndVertex;
            }
        }

    /// <summary>
    /// DelNode is a simple object holding a triangle number (int)
    /// </summary>
    class DelNode : System.ICloneable
        {
        public int _TrNum;		// triangle number( all triangles )
        public int _Incoming;	// incoming_edge number( current triangle, side edge )
        /// <summary>
        /// Both flags travel with the node during the search and are copied by AssignData and
        /// Clone.
        /// </summary>
        public bool _v1True;	// whether _TrNum is at the left ( v1 ) of incoming edge
        public bool _v2True;	// whether or "" at the right ( v2 ) of incoming edge

        public DelNode()
            {
            }

        public DelNode(int tr, int ed, bool v1t, bool v2t)
            {
            _TrNum = tr;
            _Incoming = ed;
            _v1True = v1t;
            _v2True = v2t;
            }

        public object Clone()
            {
            DelNode newNode = new DelNode();
            newNode.AssignData(this, AssignDataType.Undo);

            return newNode;
            }

        public void AssignData(object anObj, AssignDataType assignType)
            {
            DelNode it = anObj as DelNode;

            // Check for valid assignment type 
            if (it == null)
                {
                throw (new ArgumentException("Attempted AssignData from non DelNode object"));
                }

            _TrNum = it._TrNum;
            _Incoming = it._Incoming;
            _v1True = it._v1True;
            _v2True = it._v2True;
            }
        }

    /// <summary>
    /// This is some object for storing the vertices of the delaunay Triangulation.
    /// This object is a generalized for both DelaunayTriangulation2D and DelaunayTriangulation3D.
    /// 
    /// We need to design this object seperate from the class implementaions, 
    /// since If we encalsulate both the delaunay triangles and delaunay vertices seperately,
    /// it causes a problems in serializing the whole delaunay, especially when nested serialization 
    /// routine are used. (More specifically: circular-referencing tagged 3D vectors)
    /// 
    /// A 3D (double) vector array with a special index to be used in the Delaunay for super points
    /// Can't be overloaded from TLine since it requires a XML prefix attribute to differentiate with TLine
    /// containing the following variables
    ///		_Points ( List[ T3DVector ] ) extendable
    ///		_SuperPt1..4 ( T3DVector ) seperate 
    /// In fact, there is no indexer in this class, however the only indexer []
    /// to be used in the DelaunayTrinalgulation uses integer index convention (denoted by index = -1, ..., -4 for super Points),
    /// and it is implemented by SetPt(int index)/GetPt(int index) method.
    /// </summary>
    [XSerializable]
    public class DelPointsArray : System.ICloneable, System.Xml.Serialization.IXmlSerializable
        {
        private List<Tagged3DVector> _Points = new List<Tagged3DVector>();

        public Tagged3DVector _SuperPt1 = new Tagged3DVector(DelPointID.Super);
        public Tagged3DVector _SuperPt2 = new Tagged3DVector(DelPointID.Super);
        public Tagged3DVector _SuperPt3 = new Tagged3DVector(DelPointID.Super);
        public Tagged3DVector _SuperPt4 = new Tagged3DVector(DelPointID.Super);

        public DelPointsArray()
            {
            }

        /// <summary>
        /// This is some dummy points so we can access Tagged3DVector without getting an index []. 
        /// but instead use foreach() routine.
        /// </summary>
        public IEnumerable<Tagged3DVector> DataPoints()
            {
            // Enumerates the live list, so adding points while a foreach runs over it throws.
            foreach (Tagged3DVector t in _Points)
                {
                yield return t;
                }
            }

        public void Add(Tagged3DVector p)
            {
            _Points.Add(p);
            }

        public int IndexOf(Tagged3DVector p)
            {
            return _Points.IndexOf(p);
            }

        public int Count { get { return _Points.Count; } }

        /// <summary>
        /// Replaces the super point objects themselves, so references taken from the old objects no
        /// longer match in GetPtIndex.
        /// </summary>
        public void AssignValuesX(Tagged3DVector P1, Tagged3DVector P2, Tagged3DVector P3, Tagged3DVector P4)
            {
            _SuperPt1 = P1;
            _SuperPt2 = P2;
            _SuperPt3 = P3;
            _SuperPt4 = P4;
            }

        /// <summary>
        /// This method get the index of delaunay 2d points,
        /// It returns integer type
        /// </summary>
        public int GetPtIndex(Tagged3DVector aP)
            {
            if (aP == null)
                {
                // -99 lies outside both the list range and the -1 to -4 super point range, so
                // GetPt returns null for it.
                return -99;		// this -99 would be extremely unusual
                }
            else if (aP == _SuperPt1)
                {
                return -1;
                }
            else if (aP == _SuperPt2)
                {
                return -2;
                }
            else if (aP == _SuperPt3)
                {
                return -3;
                }
            else if (aP == _SuperPt4)
                {
                return -4;
                }
            else
                {
                // Returns -1 when the point is not in the list, the same value used for _SuperPt1,
                // so a miss cannot be told apart from the first super point.
                return _Points.IndexOf(aP);
                }
            }

        /// <summary>
        /// This method gets the delaunay 2d point for an index,
        /// It returns null for an unknown index
        /// </summary>
        public Tagged3DVector GetPt(int delIndex)
            {
            // Non-negative indices address the ordinary points; -1 to -4 map to _SuperPt1 to
            // _SuperPt4, the same order GetPtIndex uses.
            if (delIndex >= 0 && delIndex <= _Points.Count - 1)
                {
                return _Points[delIndex];
                }

            switch (delIndex)
                {
                case -1:
                    return _SuperPt1;

                case -2:
                    return _SuperPt2;

                case -3:
                    return _SuperPt3;

                case -4:
                    return _SuperPt4;

                // Covers indices past the end of the list and negatives below -4, including -99.
                default:
                    return null;
                }
            }

        public object Clone()
            {
            DelPointsArray newPointsArray = new DelPointsArray();
            newPointsArray.AssignData(this, AssignDataType.Undo);

            return newPointsArray;
            }

        public System.Xml.Schema.XmlSchema GetSchema()
            {
            return null;
            }

        public void ReadXml(XmlReader reader)
            {
            XmlExtendedReader reader2 = reader as XmlExtendedReader;

            reader2.ReadList("Points", _Points);

            // The casts expect each stored super point to read back as a Tagged3DVector.
            _SuperPt1 = (Tagged3DVector)reader2.ReadObjectValue("SuperPt1");
            _SuperPt2 = (Tagged3DVector)reader2.ReadObjectValue("SuperPt2");
            _SuperPt3 = (Tagged3DVector)reader2.ReadObjectValue("SuperPt3");
            _SuperPt4 = (Tagged3DVector)reader2.ReadObjectValue("SuperPt4");
            }

        public void WriteXml(XmlWriter writer)
            {
            XmlExtendedWriter writer2 = writer as XmlExtendedWriter;

            writer2.WriteList("Points", _Points);

            writer2.WriteValue("SuperPt1", _SuperPt1);
            writer2.WriteValue("SuperPt2", _SuperPt2);
            writer2.WriteValue("SuperPt3", _SuperPt3);
            writer2.WriteValue("SuperPt4", _SuperPt4);
            }

        public void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
            {
            DelPointsArray it = anObj as DelPointsArray;

            // Check for valid assignment type 
            if (it == null)
                {
                throw (new ArgumentException("Attempted AssignData from non TDelPointsArray object"));
                }

            // The point list is replaced by a deep copy, so the copy shares no point objects with
            // the source.
            _Points = CalnozaUtils.DeepCloneList(it._Points);


            // Super points are overwritten in place instead of being replaced, so any outside
            // reference to these four objects sees the restored values and keeps matching in
            // GetPtIndex.
            _SuperPt1.AssignData(it._SuperPt1, assignType);
            _SuperPt2.AssignData(it._SuperPt2, assignType);
            _SuperPt3.AssignData(it._SuperPt3, assignType);
            _SuperPt4.AssignData(it._SuperPt4, assignType);
            }

        public void Dump()
            {
            StringBuilder sb = new StringBuilder();
            foreach (T3DVector t in _Points)
                {
                sb.AppendLine(string.Format("{0:F2},{1:F2},{2:F2}", t.X, t.Y, t.Z));
                }
            // Replaces the text on the Windows clipboard, and Clipboard needs an STA thread.
            Clipboard.SetText(sb.ToString());
            }

        }
    }
