using OpenTK;
using Galmevo.EVLibrary.ViewObjects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.EVLibrary.Forms;
using QuateLio;
using static Galmevo.EVLibrary.Classes.EVMeshTools;
using static QuateLio.UndoManager;
using Color = System.Drawing.Color;
using Clipper2Lib;

namespace Galmevo.EVLibrary.Classes
{
    #region EVConnectedMesh class
    [XSerializable]
    public class EVConnectedMesh : BaseEntity, ICoordinateList
    {
        // an option for extreme error checking during development - not to be used in production
        private readonly bool MESH_STITCH_VALIDATION = false;

        public bool SIMPLE_EXPORT = false;

        public delegate bool GetTextureCoords(T3DVector p, out float x, out float y);

        public enum MeshDisplayMode
        {
            Triangles,
            Rendered,
            Texture
        }

        public class EdgeSet : ICloneable, IEquatable<EdgeSet>
        {
            public int _Index1, _Index2, _Tri, _Edge;

            public EdgeSet(int start, int end, int tri, int edge)
            {
                _Index1 = start;
                _Index2 = end;
                _Tri = tri;
                _Edge = edge;
            }

            public override int GetHashCode()
            {
                // Only the two vertex indices take part in hashing and equality, so edges that
                // come from different triangles but join the same vertices compare equal.
                return HashCode.Combine(_Index1, _Index2);
            }

            public virtual object Clone()
            {
                return new EdgeSet(_Index1, _Index2, _Tri, _Edge);
            }

            #region IEquatable<EdgeSet> Members

            public bool Equals(EdgeSet other)
            {
                return _Index1 == other._Index1 && _Index2 == other._Index2;
            }

            public override bool Equals(object obj)
            {
                return obj is EdgeSet && Equals(obj as EdgeSet);
            }

            #endregion

            public override string ToString()
            {
                return _Index1 + " - " + _Index2;
            }

            public EdgeSet Reverse()
            {
                return new EdgeSet(_Index2, _Index1, _Tri, _Edge);
            }

            /// <summary>
            /// Yields the radix key for a 16-bit pass. Shifts 0 and 16 read _Index2 and shifts 32
            /// and 48 read _Index1, so _Index1 ends up as the major sort key. The arithmetic shift
            /// assumes the indices are not negative.
            /// </summary>
            public int GetSortableWord(int shift)
            {
                if (shift < 32)
                {
                    return _Index2 >> shift;
                }
                else
                {
                    return _Index1 >> (shift - 32);
                }
            }

            /// <summary>
            /// The order used by BinarySearch must match the order that RadixSortBase65536
            /// produces: _Index1 first, then _Index2.
            /// </summary>
            public int CompareTo(object obj)
            {
                EdgeSet other = obj as EdgeSet;
                if (_Index1 == other._Index1)
                {
                    return _Index2.CompareTo(other._Index2);
                }
                else
                {
                    return _Index1.CompareTo(other._Index1);
                }
            }
        }

        /// <summary>
        /// A boundary edge in a doubly linked loop. The loop invariant is _Pre._Index2 == _Index1
        /// and _Index2 == _Post._Index1, which internalValidateBoundary checks.
        /// </summary>
        public class LinkedEdgeSet : EdgeSet
        {
            public LinkedEdgeSet _Pre, _Post;

            public LinkedEdgeSet(EdgeSet edge) : base(edge._Index1, edge._Index2, edge._Tri, edge._Edge) { }

            public LinkedEdgeSet(int start, int end, int tri, int edge, LinkedEdgeSet pre, LinkedEdgeSet post)
                : base(start, end, tri, edge)
            {
                _Pre = pre;
                _Post = post;
            }

            public override object Clone()
            {
                return new LinkedEdgeSet(_Index1, _Index2, _Tri, _Edge, _Pre, _Post);
            }

            public override string ToString()
            {
                return _Pre._Index1.ToString() + " " + base.ToString() + " " + _Post._Index2.ToString();
            }
        }

        private enum StitchResult
        {
            True,
            False,
            Later
        }

        /// <summary>
        /// A proposed triangle that closes a boundary edge to a vertex elsewhere on the same loop.
        /// </summary>
        private class Candidate : IComparable, IComparable<Candidate>
        {
            public LinkedEdgeSet _Edge;
            public int _Vertex;
            public double _Plausibility;

            public Candidate(LinkedEdgeSet edge, int vertex, double plausibility)
            {
                _Edge = edge;
                _Vertex = vertex;
                _Plausibility = plausibility;
            }

            #region IComparable Members

            public int CompareTo(object obj)
            {
                // Any non-Candidate compares as equal instead of throwing.
                if (obj is Candidate candidate) return CompareTo(candidate);
                return 0;
            }

            #endregion

            #region IComparable<Candidate> Members

            public int CompareTo(Candidate other)
            {
                // The comparison is negated so that sorting puts the highest plausibility first,
                // and GetFirstFromQueue takes index 0.
                return -_Plausibility.CompareTo(other._Plausibility);
            }

            #endregion

            public override string ToString()
            {
                return _Edge.ToString() + " + " + _Vertex.ToString();
            }
        }

        private List<T3DVector> _Vertices = new List<T3DVector>();
        private List<EVMeshTriRef> _Faces = new List<EVMeshTriRef>();
        private readonly T3DRectPrism _Extents = new T3DRectPrism();
        private readonly List<T3DVector> _ConvexHull = new List<T3DVector>();
        private List<Candidate> _Queue = new List<Candidate>();
        private List<LinkedEdgeSet> _Boundary;
        private int _CountPredefinedTriangle;
        private Octree _Octree;

        private MeshDisplayMode _DisplayMode;
        private Bitmap _TextureImage;
        private GetTextureCoords _GetTextureFunction;

        public int TriCount => _Faces.Count;

        public MeshDisplayMode DisplayMode
        {
            get { return _DisplayMode; }
            set { _DisplayMode = value; }
        }

        public Bitmap TextureImage
        {
            get { return _TextureImage; }
            set { _TextureImage = value; }
        }

        public GetTextureCoords GetTextureFunction
        {
            get { return _GetTextureFunction; }
            set { _GetTextureFunction = value; }
        }

        #region Construction/destruction

        public EVConnectedMesh()
        {
            UseOwnStates = true;
            Immobile = true;
        }

        public EVConnectedMesh(List<T3DVector> vertices, List<EVMeshTriRef> faces)
            : this()
        {
            _Vertices = vertices;
            _Faces = faces;
            SetExtents(_Extents);
        }

        public List<T3DVector> CoordsList => _Vertices;

        #endregion

        /// <summary>  Return the collection of vertices. </summary>
        /// <returns> </returns>
        public List<T3DVector> Vertices => _Vertices;

        /// <summary>  Enumerate the faces. </summary>
        /// <returns> </returns>
        public IEnumerable<EVMeshTriRef> Faces => _Faces;

        public List<T3DVector> GetConvexHull()
        {
            return _ConvexHull;
        }

        public EVDelaunay ToDelaunay()
        {
            return new EVRotatedDelaunay(_Vertices, 0.01);
        }

        // calculates the volume enclosed by the mesh, using the first vertex of the mesh as the reference point
        public double GetVolume()
        {
            if (_Vertices.Count == 0) return 0.0;
            T3DVector basePt = _Vertices[0];

            double retVal = 0.0;

            foreach (EVMeshTriRef triRef in _Faces)
            {
                GetVertices(triRef, out T3DVector v1, out T3DVector v2, out T3DVector v3);
                retVal += T3DVector.DotProduct(v1 - basePt, T3DVector.CrossProduct(v2 - basePt, v3 - basePt));
            }

            // A triple product is six times the tetrahedron volume, which is why the sum is
            // divided by 6.0.
            return retVal / 6.0;
        }

        #region IDxfWriter implementation

        /// <summary>  Write a 3dmesh entitiy to a string builder containing DXF text data. </summary>
        /// <param name="sb">        String builder that must have partially filled with DXF content. </param>
        /// <param name="bestColor">  The colour index to use for the entire output. </param>
        /// <returns> True if we completed successfully otherwise false. </returns>
        public override bool WriteDXF(StringBuilder sb, int bestColor)
        {
            // In simple mode every face is written as an independent 3DFACE with its own
            // coordinates. Otherwise the whole mesh is one polyface POLYLINE that shares its
            // vertex list.
            if (SIMPLE_EXPORT)
            {
                foreach (EVMeshTriRef triRef in _Faces)
                {
                    EVDxfHelper.WriteGroup(sb, 0, "3DFACE");
                    EVDxfHelper.WriteGroup(sb, 8, EVDxfHelper.ValidDxfLayerName(Layer.Name));
                    for (int i = 0; i < 3; i++)
                    {
                        T3DVector v = _Vertices[triRef._Vertices[i]];
                        EVDxfHelper.WriteGroup(sb, 10 + i, XmlConvert.ToString(UnitsMgr.Convert(v.X, UnitType.Length)));
                        EVDxfHelper.WriteGroup(sb, 20 + i, XmlConvert.ToString(UnitsMgr.Convert(v.Y, UnitType.Length)));
                        EVDxfHelper.WriteGroup(sb, 30 + i, XmlConvert.ToString(UnitsMgr.Convert(v.Z, UnitType.Length)));
                    }
                }
            }
            else
            {
                EVDxfHelper.WriteGroup(sb, 0, "POLYLINE");
                EVDxfHelper.WriteGroup(sb, 8, EVDxfHelper.ValidDxfLayerName(Layer.Name));
                // Flag 64 marks this polyline as a polyface mesh. Groups 71 and 72 give the vertex
                // and face counts that follow.
                EVDxfHelper.WriteGroup(sb, 70, 64);
                EVDxfHelper.WriteGroup(sb, 71, _Vertices.Count);
                EVDxfHelper.WriteGroup(sb, 72, _Faces.Count);

                foreach (T3DVector v in _Vertices)
                {
                    EVDxfHelper.WriteGroup(sb, 0, "VERTEX");
                    EVDxfHelper.WriteGroup(sb, 8, EVDxfHelper.ValidDxfLayerName(Layer.Name));
                    EVDxfHelper.WriteGroup(sb, 10, XmlConvert.ToString(UnitsMgr.Convert(v.X, UnitType.Length)));
                    EVDxfHelper.WriteGroup(sb, 20, XmlConvert.ToString(UnitsMgr.Convert(v.Y, UnitType.Length)));
                    EVDxfHelper.WriteGroup(sb, 30, XmlConvert.ToString(UnitsMgr.Convert(v.Z, UnitType.Length)));
                    // 64+128 marks each entry as a polyface vertex that carries coordinates.
                    EVDxfHelper.WriteGroup(sb, 70, 64 + 128);
                }

                foreach (EVMeshTriRef triRef in _Faces)
                {
                    EVDxfHelper.WriteGroup(sb, 0, "VERTEX");
                    EVDxfHelper.WriteGroup(sb, 10, 0);
                    EVDxfHelper.WriteGroup(sb, 20, 0);
                    EVDxfHelper.WriteGroup(sb, 30, 0);
                    // 128 alone marks a face record. Its coordinates are placeholders, and groups
                    // 71 to 73 hold the vertex numbers.
                    EVDxfHelper.WriteGroup(sb, 70, 128);
                    // Polyface face records count vertices from 1, while _Vertices counts from 0,
                    // so a stored index of 0 is written as 1.
                    EVDxfHelper.WriteGroup(sb, 71, triRef._Vertices[0] + 1);
                    EVDxfHelper.WriteGroup(sb, 72, triRef._Vertices[1] + 1);
                    EVDxfHelper.WriteGroup(sb, 73, triRef._Vertices[2] + 1);
                }

                EVDxfHelper.WriteGroup(sb, 0, "SEQEND");
            }
            return true;
        }

        #endregion

        #region Functions

        // Setext extents based on mesh vertices.
        private void SetExtents(T3DRectPrism rect)
        {
            // Only compute extents from vertices actually used in the mesh
            int n = _Vertices.Count;
            bool[] used = new bool[n];
            foreach (EVMeshTriRef triRef in _Faces)
            {
                used[triRef._Vertices[0]] = true;
                used[triRef._Vertices[1]] = true;
                used[triRef._Vertices[2]] = true;
            }

            List<T3DVector> meshVertices = new List<T3DVector>();
            for (int i = 0; i < n; i++)
            {
                if (used[i]) meshVertices.Add(_Vertices[i]);
            }

            // The rect is only grown, never reset. When _Extents is passed, calling this again
            // keeps widening it and never shrinks it.
            rect.Include(meshVertices);
            EVGeometricAlgor.CreateConvexHull(meshVertices, _ConvexHull);
        }

        // Return the vertices of the triangle specified.
        public void GetVertices(EVMeshTriRef t, out T3DVector v1, out T3DVector v2, out T3DVector v3)
        {
            v1 = _Vertices[t._Vertices[0]];
            v2 = _Vertices[t._Vertices[1]];
            v3 = _Vertices[t._Vertices[2]];
        }

        // Return the vertices of the triangle specified.
        public void GetVertices(int i, out T3DVector v1, out T3DVector v2, out T3DVector v3)
        {
            GetVertices(_Faces[i], out v1, out v2, out v3);
        }

        // Return the edges of the given triangle.
        public void GetEdges(EVMeshTriRef t, out int e1, out int e2, out int e3)
        {
            e1 = t._Edges[0];
            e2 = t._Edges[1];
            e3 = t._Edges[2];
        }

        // Return the edges of the given triangle.
        public void GetEdges(int i, out int e1, out int e2, out int e3)
        {
            GetEdges(_Faces[i], out e1, out e2, out e3);
        }

        // give a triangle and adjacent index, return the index of the edge
        private int WhichEdgeAdjacent(EVMeshTriRef t1, int it2)
        {
            if (t1._Edges[0] == it2) return 0;
            if (t1._Edges[1] == it2) return 1;
            if (t1._Edges[2] == it2) return 2;
            throw new Exception("invalid adjacency");
        }

        // give two triangles which are known to be adjacent, return the index of the edge
        private int WhichEdgeAdjacent(EVMeshTriRef t1, EVMeshTriRef t2)
        {
            // Open edges (-1) are skipped before the _Faces lookup, because _Faces[-1] is out of
            // range.
            if (t1._Edges[0] != -1 && _Faces[t1._Edges[0]].Equals(t2)) return 0;
            if (t1._Edges[1] != -1 && _Faces[t1._Edges[1]].Equals(t2)) return 1;
            if (t1._Edges[2] != -1 && _Faces[t1._Edges[2]].Equals(t2)) return 2;
            throw new Exception("invalid adjacency");
        }

        /// <summary>
        /// Returns a triangle structure given the reference index into the triangle structure vector.
        /// This is used to provide quick access to vertex data.
        /// </summary>
        /// <param name="i"> Triangle index. </param>
        /// <returns> Triangle structure. </returns>
        public SimpleTriangle GetSimpleTriangle(int i)
        {
            return GetSimpleTriangle(_Faces[i]);
        }

        /// <summary>
        /// Returns a triangle structure given the triangle structure. This is used to provide quick access to vertex
        /// data.
        /// </summary>
        /// <param name="t"> Triangle structure. </param>
        /// <returns> Triangle structure. </returns>
        public SimpleTriangle GetSimpleTriangle(EVMeshTriRef t)
        {
            return new SimpleTriangle(_Vertices[t._Vertices[0]], _Vertices[t._Vertices[1]], _Vertices[t._Vertices[2]]);
        }

        /// <summary>  Gets the triangle's face mid point. </summary>
        /// <param name="i"> Triangle index. </param>
        /// <returns> Position of mid point as a vector. </returns>
        public T3DVector GetFaceMidPoint(int i)
        {
            return GetSimpleTriangle(i).MidPoint;
        }

        /// <summary>  Gets the triangle's face mid point. </summary>
        /// <param name="t"> Triangle structure. </param>
        /// <returns> Position of mid point as a vector. </returns>
        public T3DVector GetFaceMidPoint(EVMeshTriRef t)
        {
            return GetSimpleTriangle(t).MidPoint;
        }

        /// <summary>  Gets the triangle's face normal. </summary>
        /// <param name="i"> Triangle index. </param>
        /// <returns> Normal as a vector. </returns>
        public T3DVector GetFaceNormal(int i)
        {
            return GetSimpleTriangle(i).Normal;
        }

        /// <summary>  Gets the triangle's face normal. </summary>
        /// <param name="t"> Triangle structure. </param>
        /// <returns> Normal as a vector. </returns>
        public T3DVector GetFaceNormal(EVMeshTriRef t)
        {
            return GetSimpleTriangle(t).Normal;
        }

        /// <summary>  Gets the triangle's circumradius. </summary>
        /// <param name="i"> Triangle index. </param>
        /// <returns> </returns>
        public double GetCircumRadius(int i)
        {
            return GetSimpleTriangle(i).CircumRadius;
        }

        /// <summary>  Gets the triangle's circumradius. </summary>
        /// <param name="t"> Triangle structure. </param>
        /// <returns> </returns>
        public double GetCircumRadius(EVMeshTriRef t)
        {
            return GetSimpleTriangle(t).CircumRadius;
        }

        /// <summary>
        /// Find out what the internal angle is to the triangle, based on the vertex provided. eg 0: 1-2.3 1: 2-3.1 2:
        /// 3-1.2.
        /// </summary>
        /// <param name="it">     Triangle index. </param>
        /// <param name="vertex"> Numeric index to the supplied vertex. </param>
        /// <returns> </returns>
        public double GetAngle(int it, int vertex)
        {
            return GetSimpleTriangle(it).InternalAngle(vertex);
        }

        /// <summary>
        /// Find out what the internal angle to the triangle is, based on the vertex provided. eg 0: 1-2.3 1: 2-3.1 2:
        /// 3-1.2.
        /// </summary>
        /// <param name="t">      Triangle structure. </param>
        /// <param name="vertex"> The vertex. </param>
        /// <returns> </returns>
        public double GetAngle(EVMeshTriRef t, int vertex)
        {
            return GetSimpleTriangle(t).InternalAngle(vertex);
        }

        /// <summary>  Edit this object. </summary>
        /// <param name="manager"> Tool manager. </param>
        /// <param name="editViewObj"></param>
        /// <param name="grip">    The grip being edited. </param>
        /// <param name="group">   List of objects that are being edited. </param>
        /// <returns> True if it succeeds, false if it fails. </returns>
        public override bool Edit(ToolManager manager, List<BaseEntity> group, IViewObject editViewObj, int grip)
        {
            return frmEditConnectedMeshDlg.Execute(AppUtils.MainForm, Owner, group);
        }

        /// <summary>  Assigns an item of the same type as this one to an object. </summary>
        /// <param name="anObj">    Object to assign to. </param>
        /// <param name="assignType">      The assignment type. </param>
        public override void AssignData(object anObj, AssignDataType assignType = 0)
        {
            if (anObj is not EVConnectedMesh item)
            {
                throw new ArgumentException("Attempted AssignData from non EVConnectedMesh object");
            }

            // The lists are deep cloned so that the copy and the source can be edited
            // independently. _Extents and the hull are rebuilt from the copied lists.
            base.AssignData(anObj, assignType);
            _Vertices = CalnozaUtils.DeepCloneList(item._Vertices);
            _Faces = CalnozaUtils.DeepCloneList(item._Faces);
            DisplayMode = item.DisplayMode;
            SetExtents(_Extents);
        }

        /// <summary>  Enumerate extent points. </summary>
        /// <param name="rect"> The rectangle. </param>
        public override void GetExtents(T3DRectPrism rect)
        {
            // Mesh extents are precomputed once in the constructor — no need to loop every frame.
            if (_Extents.Valid)
            {
                rect.Include(_Extents.MinPt);
                rect.Include(_Extents.MaxPt);
            }
        }

        /// <summary>
        /// Returns the coordinates that correspond to the bounding box of the entity. This method is called when zoom
        /// all is called.
        ///
        /// WARNING - Do not use Grips() for this purpose as it does not correspond exactly to GetExtents().
        /// </summary>
        /// <returns> Enumerator over the points. </returns>
        public override IEnumerable<T3DVector> GetExtentPoints()
        {
            // fake up a rectangular prism with the extents
            yield return new T3DVector(_Extents.MinX, _Extents.MinY, _Extents.MinZ);
            yield return new T3DVector(_Extents.MinX, _Extents.MinY, _Extents.MaxZ);
            yield return new T3DVector(_Extents.MinX, _Extents.MaxY, _Extents.MinZ);
            yield return new T3DVector(_Extents.MinX, _Extents.MaxY, _Extents.MaxZ);
            yield return new T3DVector(_Extents.MaxX, _Extents.MinY, _Extents.MinZ);
            yield return new T3DVector(_Extents.MaxX, _Extents.MinY, _Extents.MaxZ);
            yield return new T3DVector(_Extents.MaxX, _Extents.MaxY, _Extents.MinZ);
            yield return new T3DVector(_Extents.MaxX, _Extents.MaxY, _Extents.MaxZ);
        }

        /// <summary>  Enumerate grip points. </summary>
        /// <returns> </returns>
        public override IEnumerable<T3DVector> Grips()
        {
            List<T3DVector> result = GetConvexHull();
            foreach (T3DVector vector in result) yield return vector;
        }

        /// <summary>  Gets origin coordinates. </summary>
        public override T3DVector GetOrigin()
        {
            if (_Vertices.Count == 0)
            {
                return new T3DVector();
            }
            return _Vertices[0];
        }

        protected override int GetRank()
        {
            return 10;
        }

        /// <summary>  Gets a view object. </summary>
        /// <param name="viewer"> Viewer object. </param>
        /// <returns> The view Object </returns>
        public override IViewObject GetViewObject(IDataView viewer)
        {
            if (viewer is EVOpenGLControl) return new EVConnectedMeshViewObj(this, viewer);
            return null;
        }

        /// <summary>  Renders for printing. </summary>
        /// <param name="gr">          A Graphics to process. </param>
        /// <param name="rect">         The rectangle. </param>
        /// <param name="viewport">    The print viewport. </param>
        /// <param name="screenPrint">  True if printing screen. </param>
        public override void PrintRender(Graphics gr, Rectangle rect, IScalePrintViewport viewport, float screenPrint)
        {
            // Every vertex is projected once and the projected points are reused for all faces.
            Point[] points = // all the points at once
                _Vertices.Select(x => viewport.WorldToRect(x, rect)).ToArray();

            Color layerColor = viewport.BlackAndWhite ? Color.Black : _Layer.LayerColor;

            using (Pen pen = new Pen(layerColor))
            {
                for (int i = 0; i < _Faces.Count; i++) // determine which edges need to be drawn
                {
                    EVMeshTriRef triRef = _Faces[i];
                    // Each edge is drawn only from the face where its start index is the greater
                    // of the two. In a consistently wound mesh the neighbouring face holds the
                    // same edge in reverse order and skips it, so each shared edge is drawn once.
                    // An open edge has no twin, so it is always drawn.
                    if (triRef._Vertices[0] > triRef._Vertices[1] || triRef._Edges[0] == -1)
                        gr.DrawLine(pen, points[triRef._Vertices[0]], points[triRef._Vertices[1]]);
                    if (triRef._Vertices[1] > triRef._Vertices[2] || triRef._Edges[1] == -1)
                        gr.DrawLine(pen, points[triRef._Vertices[1]], points[triRef._Vertices[2]]);
                    if (triRef._Vertices[2] > triRef._Vertices[0] || triRef._Edges[2] == -1)
                        gr.DrawLine(pen, points[triRef._Vertices[2]], points[triRef._Vertices[0]]);
                }
            }
        }

        /// <summary>  Make a duplicate copy of the object. </summary>
        /// <returns> A copy of the supplied object. </returns>
        public override object Clone()
        {
            EVConnectedMesh result = new EVConnectedMesh();
            result.AssignData(this);
            return result;
        }

        /// <summary>  Reads an XML DOM node to initialise an object. </summary>
        /// <param name="reader"> The Xml reader. </param>
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            XmlExtendedReader rdr = reader as XmlExtendedReader;

            // ReadList adds to the existing lists. The extents are rebuilt afterwards, so they
            // only cover what has been read.
            rdr.ReadList("Vertices", _Vertices);
            rdr.ReadList("Faces", _Faces);
            _DisplayMode = (MeshDisplayMode) rdr.ReadEnum("DisplayMode", typeof(MeshDisplayMode));
            SetExtents(_Extents);
        }

        /// <summary>  Writes an item including all fields to an XmlWriter in Xml format. </summary>
        /// <param name="writer"> The Xml writer. </param>
        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter wtr = writer as XmlExtendedWriter;

            wtr.WriteList("Vertices", _Vertices);
            wtr.WriteList("Faces", _Faces);
            wtr.WriteValue("DisplayMode", _DisplayMode);
        }

        /// <summary>  Validate the mesh sanity. Display any errors via message box. **For testing** </summary>
        /// <returns> False if errors for troubleshooting (e.g. set breakpoint). </returns>
        public bool Validate()
        {
            // With MESH_STITCH_VALIDATION off, every Validate method returns true straight away,
            // so the safety checks in StitchMain never stop the loop.
            if (!MESH_STITCH_VALIDATION) return true;
            try
            {
                internalValidate();
                return true;
            }
            catch (Exception e)
            {
                XtraMessageBox.Show("Exception: " + e.Message);
                return false;
            }
        }

        /// <summary>  Validate the mesh sanity. **For testing** </summary>
        private void internalValidate()
        {
            for (int i = 0; i < _Faces.Count; i++)
            {
                EVMeshTriRef tri = _Faces[i];
                for (int j = 0; j < 3; j++)
                {
                    if (tri._Vertices[j] >= _Vertices.Count) throw new Exception("Face vertex index outside range");
                }

                for (int j = 0; j < 3; j++)
                {
                    if (tri._Edges[j] >= _Faces.Count) throw new Exception("Face edge index outside range");
                }

                for (int j = 0; j < 3; j++)
                {
                    int tri2 = tri._Edges[j];
                    if (tri2 != -1)
                    {
                        EVMeshTriRef tri1 = _Faces[tri2];
                        // Adjacency must be symmetric: if face i names tri2 as a neighbour, tri2
                        // must name i back.
                        if (tri1._Edges[0] != i && tri1._Edges[1] != i && tri1._Edges[2] != i) throw new Exception("Face adjacency inconsistency");
                    }
                }

            }
        }

        public bool ValidateBoundary()
        {
            if (!MESH_STITCH_VALIDATION) return true;
            try
            {
                internalValidateBoundary();
                return true;
            }
            catch (Exception e)
            {
                XtraMessageBox.Show("Exception: " + e.Message);
                return false;
            }
        }

        private void internalValidateBoundary()
        {
            foreach (LinkedEdgeSet edgeSet in _Boundary) // tests consistency of link list
            {
                if (edgeSet._Pre._Index2 != edgeSet._Index1)
                    throw new Exception("boundary error 1");
                if (edgeSet._Index2 != edgeSet._Post._Index1)
                    throw new Exception("boundary error 2");
                if (edgeSet._Index1 == edgeSet._Post._Index2)
                    throw new Exception("boundary folds back");
            }

            foreach (LinkedEdgeSet pivot in _Boundary) // test each item is a complete loop
            {
                LinkedEdgeSet test = pivot._Post;
                int count = 0;
                // Each edge has to lead back to itself within _Boundary.Count steps. A count above
                // that means a link points outside the loop.
                while (test != pivot) // tests consistency of link list
                {
                    test = test._Post;
                    count++;
                    if (count > _Boundary.Count) throw new Exception("inconsistent linked list");
                }
            }
        }

        private void DumpBoundary()
        {
            if (_Boundary.Count == 0) return;
            List<LinkedEdgeSet> cleanup =
                new List<LinkedEdgeSet>(_Boundary); // potentially many loops (i.e. not just one)
            StringBuilder sb = new StringBuilder();
            while (cleanup.Count > 0)
            {
                LinkedEdgeSet pivot = cleanup[0];
                sb.AppendLine(pivot._Index2.ToString());
                cleanup.Remove(pivot);
                LinkedEdgeSet test = pivot._Post;
                while (test != pivot) // tests consistency of link list
                {
                    sb.AppendLine(test._Index2.ToString());
                    cleanup.Remove(test);
                    test = test._Post;
                }

                sb.AppendLine("***");
            }

            // Writes each boundary loop to the clipboard, giving one vertex index per line with
            // *** between loops. This needs an STA thread, as WinForms clipboard calls do.
            System.Windows.Forms.Clipboard.SetText(sb.ToString());
        }

        public bool ValidateQueue()
        {
            if (!MESH_STITCH_VALIDATION) return true;
            try
            {
                internalValidateQueue();
                return true;
            }
            catch (Exception e)
            {
                XtraMessageBox.Show("Exception: " + e.Message);
                return false;
            }
        }

        private void internalValidateQueue()
        {
            foreach (Candidate candidate in _Queue)
            {
                if (candidate._Edge._Index1 == candidate._Vertex || candidate._Edge._Index2 == candidate._Vertex)
                    throw new Exception("candidate vertex is also endpoint");

                bool found = false;
                foreach (LinkedEdgeSet edge in _Boundary) // tests consistency of link list
                {
                    if (candidate._Edge == edge)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found) throw new Exception("candidate not in boundary");
            }
        }

        /// <summary>  Take a set of triangles and connect them to form a complete mesh. </summary>
        public void ConnectMesh()
        {
            // Builds one directed edge per triangle corner, so the array holds exactly three
            // entries per face. Edge k of a face runs from vertex k to vertex (k+1)%3, and the
            // neighbour index stored in _Edges[k] belongs to that same edge.
            EdgeSet[] edges = new EdgeSet[_Faces.Count * 3];

            int j = 0;
            for (int i = 0; i < _Faces.Count; i++)
            {
                EVMeshTriRef tri = _Faces[i];
                for (int k = 0; k < 3; k++)
                {
                    edges[j] = new EdgeSet(tri._Vertices[k], tri._Vertices[(k + 1) % 3], i, k);
                    j++;
                }
            }

            // The sort orders edges by (_Index1, _Index2), which BinarySearch below depends on.
            // The passes sort by the low then high 16 bits of _Index2 and then of _Index1, so
            // _Index1 is the most significant key.
            RadixSortBase65536(edges);

            foreach (EdgeSet e in edges)
            {
                // Each shared edge turns up twice, once in each direction. Only the copy whose
                // start is not above its end does the search, so each pair is linked once. Both
                // ends of the link are written together.
                if (e._Index1 <= e._Index2) // don't search the lower index unless its the single one
                {
                    // The neighbour across an edge lists the same two vertices in the opposite
                    // order. This only matches when the faces share a consistent winding. An edge
                    // with no reversed twin keeps its existing _Edges value.
                    int k = BinarySearch(edges, e.Reverse());
                    if (k >= 0)
                    {
                        EdgeSet r = edges[k];
                        _Faces[e._Tri]._Edges[e._Edge] = r._Tri;
                        _Faces[r._Tri]._Edges[r._Edge] = e._Tri;
                    }
                }
            }

            // The full verification runs only under a debugger because it throws on the first
            // inconsistency it finds.
            if (System.Diagnostics.Debugger.IsAttached) ConnectMeshVerify();
        }

        private void ConnectMeshVerify()
        {
            for (int i = 0; i < _Faces.Count; i++)
            {
                EVMeshTriRef tri = _Faces[i];
                for (int j = 0; j < 3; j++)
                {
                    if (tri._Vertices[j] >= _Vertices.Count) throw new Exception("Face vertex index outside range");
                }

                for (int j = 0; j < 3; j++)
                {
                    if (tri._Edges[j] >= _Faces.Count) throw new Exception("Face edge index outside range");
                }

                for (int j = 0; j < 3; j++)
                {
                    int tri2 = tri._Edges[j];
                    if (tri2 != -1)
                    {
                        EVMeshTriRef tri1 = _Faces[tri2];
                        int startV = tri._Vertices[j];
                        int endV = tri._Vertices[(j + 1) % 3];
                        if (tri1._Edges[0] == i)
                        {
                            if (tri1._Vertices[0] != endV || tri1._Vertices[1] != startV)
                                throw new Exception("Reverse vertex inconsistency");
                        }
                        else if (tri1._Edges[1] == i)
                        {
                            if (tri1._Vertices[1] != endV || tri1._Vertices[2] != startV)
                                throw new Exception("Reverse vertex inconsistency");
                        }
                        else if (tri1._Edges[2] == i)
                        {
                            if (tri1._Vertices[2] != endV || tri1._Vertices[0] != startV)
                                throw new Exception("Reverse vertex inconsistency");
                        }
                        else
                            throw new Exception("Face adjacency inconsistency");
                    }
                }
            }
        }

        public List<T3DVector> GetBoundary()
        {
            List<EdgeSet> boundEdges = GetBoundaryEdges();
            List<T3DVector> retVal = new List<T3DVector>();
            foreach (EdgeSet edgeSet in boundEdges)
            {
                retVal.Add(_Vertices[edgeSet._Index1]);
            }
            return retVal;
        }

        /// <summary>
        /// Walks one boundary loop and returns its open edges in order. When a mesh has several
        /// holes, only the loop that contains the last open edge found by the search is returned.
        /// Returns an empty list when there are no open edges.
        /// </summary>
        public List<EdgeSet> GetBoundaryEdges()
        {
            List<EdgeSet> retVal = new List<EdgeSet>();
            int startT = -1;
            int startE = -1;

            // find the first boundary edge
            for (int i = 0; i < _Faces.Count; i++)
            {
                EVMeshTriRef tri = _Faces[i];
                for (int j = 0; j < 3; j++)
                {
                    // The break only leaves the inner loop, so the scan ends on the last face that
                    // has an open edge.
                    if (tri._Edges[j] == -1)
                    {
                        startT = i;
                        startE = j;
                        break;
                    }
                }
            }

            // no missing edge found = check for degenerate mesh
            if (startT == -1) return retVal; 

            EVMeshTriRef triPivot = _Faces[startT];
            EdgeSet pivot = new EdgeSet(triPivot._Vertices[startE], triPivot._Vertices[(startE + 1) % 3], startT, startE);
            EdgeSet compare = (EdgeSet) pivot.Clone();
            do
            {
                // add the boundary edge
                retVal.Add(pivot);
                // advance to next edge
                startE = (startE + 1) % 3;
                // The next edge of the same face is open, so the boundary carries on there
                // directly.
                if (triPivot._Edges[startE] == -1)
                {
                    // its another boundary edge
                    pivot = new EdgeSet(triPivot._Vertices[startE], triPivot._Vertices[(startE + 1) % 3], startT, startE);
                }
                else
                {
                    // there is an adjacent triangle - loop until a boundary found
                    bool noBoundEdge = false;
                    while (!noBoundEdge)
                    {
                        // Pivots around the shared vertex through neighbouring faces until it
                        // reaches an open edge. This assumes every fan around a boundary vertex
                        // eventually hits one, otherwise the loop does not stop.
                        EVMeshTriRef adjTriRef = _Faces[triPivot._Edges[startE]];
                        int whichEdge = adjTriRef.IndexOfEdge(startT);
                        startT = triPivot._Edges[startE];
                        triPivot = _Faces[startT];
                        startE = (whichEdge + 1) % 3;
                        noBoundEdge = triPivot._Edges[startE] == -1;
                    }
                    pivot = new EdgeSet(triPivot._Vertices[startE], triPivot._Vertices[(startE + 1) % 3], startT, startE);
                }
            }
            while (!pivot.Equals(compare));
            return retVal;
        }

        /// <summary>
        /// Joins the edges into a circular doubly linked list in the order given. A single edge
        /// links to itself.
        /// </summary>
        private List<LinkedEdgeSet> LinkBoundary(List<EdgeSet> boundary)
        {
            List<LinkedEdgeSet> retVal = new List<LinkedEdgeSet>();
            foreach (EdgeSet e in boundary)
            {
                retVal.Add(new LinkedEdgeSet(e));
            }

            for (int i = 0; i < retVal.Count; i++)
            {
                // Adding Count before the modulo keeps the index non-negative when i is 0.
                retVal[i]._Pre = retVal[(i - 1 + retVal.Count) % retVal.Count];
                retVal[i]._Post = retVal[(i + 1) % retVal.Count];
            }

            return retVal;
        }

        /// <summary>  Smaller beta increases the weight of the matching triangles </summary>
        private const double BETA_THRESH = Math.PI / 6;

        /// <summary>
        /// Give a quantitative estimation of how good an adjacent triangle would be Returns a number greater than -2PI
        /// so that an invalid one can easily be distinguished
        /// </summary>
        /// <param name="t">  Triangle. </param>
        /// <param name="t1"> t 1. </param>
        /// <returns> </returns>
        private double Plausibility(EVMeshTriRef t, SimpleTriangle t1)
        {
            // double.MinValue is used as the invalid marker, and StitchMain stops when the best
            // candidate carries it.
            if (t == null) return double.MinValue;

            // This assumes GetFaceNormal returns unit vectors. The dot product can drift just past
            // ±1 and give NaN from Acos, and a NaN beta fails the threshold test and becomes a NaN
            // score.
            double angle = Math.Acos(T3DVector.DotProduct(GetFaceNormal(t), t1.Normal));
            double radius = t1.CircumRadius;
            return Plausibility(t, angle, radius);
        }

        private double Plausibility(EVMeshTriRef t, EVMeshTriRef t1)
        {
            if (t == null) return double.MinValue;

            double angle = Math.Acos(T3DVector.DotProduct(GetFaceNormal(t), GetFaceNormal(t1)));
            double radius = GetCircumRadius(t1);
            return Plausibility(t, angle, radius);
        }

        /// <summary>
        /// Example: at beta 0.1 rad with a circumradius of 2, the score is 0.5. At beta 0.8 rad the
        /// score is -0.8.
        /// </summary>
        private double Plausibility(EVMeshTriRef t, double beta, double radius)
        {
            if (beta < BETA_THRESH)
                return 1.0 / radius;
            else
                return -beta;
        }

        private Candidate GetBestCandidate(LinkedEdgeSet edge)
        {
            int v = GetBestCandidateIndex(edge);
            if (v == -1) return null;

            EVMeshTriRef tri = _Faces[edge._Tri];
            // The vertex order is reversed against the boundary edge so the new face winds the
            // same way as the face it joins.
            SimpleTriangle tri1 = new SimpleTriangle(_Vertices[edge._Index2], _Vertices[edge._Index1], _Vertices[v]);
            double plausibility = Plausibility(tri, tri1);
            return new Candidate(edge, v, plausibility);
        }

        /// <summary>  Find an adjacent point on the boundary to connect to. </summary>
        /// <param name="edge"> The edge. </param>
        /// <returns> </returns>
        private int GetBestCandidateIndex(LinkedEdgeSet edge)
        {
            double smallestRadius = double.MaxValue;
            int retVal = -1;
            LinkedEdgeSet candPivot = edge._Post;
            // Only vertices that are not endpoints of the edge are tried. The walk stops before
            // the edge's own predecessor, whose end is this edge's start. Returns -1 when the loop
            // has three or fewer edges.
            while (candPivot != edge && candPivot._Post != edge)
            {
                SimpleTriangle tri1 = new SimpleTriangle(_Vertices[edge._Index1], _Vertices[edge._Index2],
                    _Vertices[candPivot._Index2]);
                double radius = tri1.CircumRadius;
                if (radius < smallestRadius)
                {
                    smallestRadius = radius;
                    retVal = candPivot._Index2;
                }

                candPivot = candPivot._Post;
            }

            return retVal;
        }

        /// <summary>
        /// Finds the boundary edge that ends at the candidate vertex and the one that follows it.
        /// Both stay null if the vertex is not on this edge's loop.
        /// </summary>
        private void GetBoundaryNeighbours(Candidate candidate, out LinkedEdgeSet pre, out LinkedEdgeSet post)
        {
            pre = null;
            post = null;
            LinkedEdgeSet comparePivot = candidate._Edge._Post;
            while (comparePivot != candidate._Edge)
            {
                if (comparePivot._Index2 == candidate._Vertex)
                {
                    pre = comparePivot;
                    post = comparePivot._Post;
                    break;
                }

                comparePivot = comparePivot._Post;
            }
        }

        /// <summary>
        /// Stitch: add triangle, adjust boundary, adjust triangle adjacency. This function assumes its situated on a
        /// valid mesh. BaseEntity is where the first triangle is added, but all following triangles are known through
        /// linked list.
        /// </summary>
        /// <param name="candidate"> The candidate. </param>
        private StitchResult StitchEdge(Candidate candidate)
        {
            GetBoundaryNeighbours(candidate, out LinkedEdgeSet edgePre, out LinkedEdgeSet postEdge);
            if (edgePre == null || postEdge == null) throw new Exception("this condition should never occur");

            // configure boundaries
            int config = 0;
            if (edgePre._Index1 == candidate._Edge._Index2) config += 1;
            if (postEdge._Index2 == candidate._Edge._Index1) config += 1;

            EVMeshTriRef newTri = new EVMeshTriRef(candidate._Edge._Index2, candidate._Edge._Index1, candidate._Vertex);
            // The new face's index is taken before Add, so it equals its position once added.
            int itTri = _Faces.Count;
            switch (config)
            {
                    // reconfigure boundary and faces links - create the triangle and all its boundary deps
                case 0:
                    _Faces.Add(newTri);
                    // Side 0 of the new face is the reversed candidate edge, so it links to the
                    // face that owned that boundary edge.
                    newTri._Edges[0] = candidate._Edge._Tri;
                    _Faces[candidate._Edge._Tri]._Edges[candidate._Edge._Edge] = itTri;

                    LinkedEdgeSet preEdgeNewEdge = new LinkedEdgeSet(candidate._Vertex, candidate._Edge._Index2, itTri, 2,
                        edgePre, candidate._Edge._Post);

                    // The candidate edge is reused as the side from its start to the vertex, and
                    // preEdgeNewEdge covers vertex to old end. Both belong to the new face, on
                    // slots 1 and 2.
                    candidate._Edge._Tri = itTri;
                    candidate._Edge._Edge = 1;
                    candidate._Edge._Index2 = candidate._Vertex;
                    // The links are rewired in this order because candidate._Edge._Post is read
                    // before it is overwritten.
                    candidate._Edge._Post._Pre = preEdgeNewEdge;
                    candidate._Edge._Post = postEdge;

                    edgePre._Post = preEdgeNewEdge;
                    postEdge._Pre = candidate._Edge;

                    _Boundary.Add(preEdgeNewEdge);
                    ValidateBoundary();
                    return StitchResult.True;
                // two cases with one edge being shortened

                case 1: // create triangle with edge[1] and [2] set (much easier when looking at the drawing)
                    _Faces.Add(newTri);
                    // The edge before the vertex ends where the candidate edge ends, so the new
                    // face's side 2 closes against it and that boundary edge goes away.
                    if (edgePre._Index1 == candidate._Edge._Index2)
                    {
                        newTri._Edges[0] = candidate._Edge._Tri;
                        _Faces[candidate._Edge._Tri]._Edges[candidate._Edge._Edge] = itTri;
                        newTri._Edges[2] = edgePre._Tri;
                        _Faces[edgePre._Tri]._Edges[edgePre._Edge] = itTri;
                        candidate._Edge._Tri = itTri;
                        candidate._Edge._Edge = 1;
                        candidate._Edge._Index2 = candidate._Vertex;
                        candidate._Edge._Post = postEdge;
                        postEdge._Pre = candidate._Edge;
                        _Boundary.Remove(edgePre);
                    }
                    else
                    {
                        // Otherwise the edge after the vertex starts at the candidate's start, so
                        // side 1 closes against it.
                        newTri._Edges[0] = candidate._Edge._Tri;
                        _Faces[candidate._Edge._Tri]._Edges[candidate._Edge._Edge] = itTri;
                        newTri._Edges[1] = postEdge._Tri;
                        _Faces[postEdge._Tri]._Edges[postEdge._Edge] = itTri;
                        candidate._Edge._Tri = itTri;
                        candidate._Edge._Edge = 2;
                        candidate._Edge._Index1 = candidate._Vertex;
                        candidate._Edge._Pre = edgePre;
                        edgePre._Post = candidate._Edge;
                        _Boundary.Remove(postEdge);
                    }

                    ValidateBoundary();
                    return StitchResult.True;
                // connect all three
                case 2: // all three - it means the triangle has to form an island, but require only a single stitch
                    _Faces.Add(newTri);
                    newTri._Edges[0] = candidate._Edge._Tri;
                    _Faces[candidate._Edge._Tri]._Edges[candidate._Edge._Edge] = itTri;
                    newTri._Edges[1] = postEdge._Tri;
                    _Faces[postEdge._Tri]._Edges[postEdge._Edge] = itTri;
                    newTri._Edges[2] = edgePre._Tri;
                    _Faces[edgePre._Tri]._Edges[edgePre._Edge] = itTri;

                    // All three sides are now internal, so the hole's whole boundary loop is
                    // removed.
                    _Boundary.Remove(candidate._Edge);
                    _Boundary.Remove(edgePre);
                    _Boundary.Remove(postEdge);
                    ValidateBoundary();
                    return StitchResult.True;
                // no connection - it means the triangle is too big to fit in the crater
                default:
                    return StitchResult.False;
            }
        }

        /// <summary>  Adds a candidate to the queue. </summary>
        /// <param name="candidate"> The candidate. </param>
        private void AddToQueue(Candidate candidate)
        {
            // A null candidate means the edge had no usable vertex, and it is left out of the
            // queue.
            if (candidate == null) return;

            // An insertion point keeps the queue sorted best first. Equal scores go in next to an
            // existing match.
            int i = _Queue.BinarySearch(candidate);
            if (i >= 0)
            {
                _Queue.Insert(i, candidate);
            }
            else
            {
                _Queue.Insert(~i, candidate);
            }
        }

        /// <summary>  Gets the first from queue. </summary>
        /// <returns> </returns>
        private Candidate GetFirstFromQueue()
        {
            if (_Queue.Count == 0) return null;
            return _Queue[0];
        }

        private void RecalculateQueue()
        {
            _Queue.Clear();
            foreach (LinkedEdgeSet edge in _Boundary)
            {
                // GetBestCandidate can return null here. _Queue.Sort and the later use of the
                // first item then depend on the comparer's handling of null.
                _Queue.Add(GetBestCandidate(edge));
            }
            _Queue.Sort();
            ValidateQueue();
        }

        private void RecalculatePlausibility()
        {
            foreach (Candidate candidate in _Queue)
            {
                candidate._Vertex = GetBestCandidateIndex(candidate._Edge);
                EVMeshTriRef tri = _Faces[candidate._Edge._Tri];
                SimpleTriangle tri1 = new SimpleTriangle(_Vertices[candidate._Edge._Index2],
                    _Vertices[candidate._Edge._Index1], _Vertices[candidate._Vertex]);
                candidate._Plausibility = Plausibility(tri, tri1);
            }
            _Queue.Sort();
        }

        /// <summary>  Main function. The mesh is fixed, the boundary is found, then works its way outwards. </summary>
        public void StitchMain()
        {
            // Faces below this count existed before stitching. FlipEdges only visits faces from
            // here on, so the original surface is never altered.
            _CountPredefinedTriangle = _Faces.Count;
            _Boundary = LinkBoundary(GetBoundaryEdges());

            // start by adding the obvious bound candidate
            foreach (LinkedEdgeSet edge in _Boundary)
            {
                AddToQueue(GetBestCandidate(edge));
            }

            Candidate candidate = GetFirstFromQueue();
            // here's the main algorithm, now totally automatic
            int safetyCount = 0;
            // Each pass stitches the best candidate and then rebuilds the whole queue from the
            // current boundary. Candidates are never patched in place.
            while (candidate != null && candidate._Plausibility > double.MinValue)
            {
                StitchResult retVal = StitchEdge(candidate);
                RecalculateQueue();
                switch (retVal)
                {
                    case StitchResult.True:
                        candidate = GetFirstFromQueue();
                        break;
                    case StitchResult.False: // went too far in some way - can't do it, so remove the candidate
                        _Queue.RemoveAt(0);
                        candidate = GetFirstFromQueue();
                        break;
                    case StitchResult.Later:
                        if (_Queue.Count == 0)
                        {
                            return;
                        }

                        break;
                }

                safetyCount++;
                // The loop stops after 150 stitches, so a large hole can be left only partly
                // filled.
                if (safetyCount > 150 || !ValidateBoundary() || !ValidateQueue()) break;
            }
        }

        double SWAP_CRITERIA = BETA_THRESH;

        /// <summary>
        /// A pair of faces is flipped only when they are close to coplanar, within SWAP_CRITERIA,
        /// and the two angles facing their shared edge add up to more than pi. That is the Delaunay
        /// flip test applied on the surface.
        /// </summary>
        private bool NeedSwap(int it1, int it2)
        {
            if (it1 == -1 || it2 == -1) return false;
            EVMeshTriRef tri1 = _Faces[it1];
            EVMeshTriRef tri2 = _Faces[it2];

            double angle = Math.Acos(T3DVector.DotProduct(GetFaceNormal(tri1), GetFaceNormal(tri2)));
            if (angle > SWAP_CRITERIA) return false;

            int whichEdge = WhichEdgeAdjacent(tri1, it2);
            int whichEdge1 = WhichEdgeAdjacent(tri2, it1);
            // (edge+2)%3 is the vertex opposite the shared edge, since edge k runs from vertex k
            // to vertex k+1.
            return GetAngle(tri1, (whichEdge + 2) % 3) + GetAngle(tri2, (whichEdge1 + 2) % 3) > Math.PI;
        }

        /// <summary>
        /// Swap the triangles indicated by the two indexes. All the linking variables are adjusted so that the surface
        /// remains correctly defined.
        /// </summary>
        /// <param name="it1"> The tri 1. </param>
        /// <param name="it2"> The tri 2. </param>
        private void SwapTriangles(int it1, int it2)
        {
            EVMeshTriRef tri1 = _Faces[it1];
            EVMeshTriRef tri2 = _Faces[it2];
            int whichEdge = WhichEdgeAdjacent(tri1, it2);
            int whichEdge1 = WhichEdgeAdjacent(tri2, it1);

            // change the vertices over
            tri1._Vertices[whichEdge] = tri2._Vertices[(whichEdge1 + 2) % 3];
            tri2._Vertices[whichEdge1] = tri1._Vertices[(whichEdge + 2) % 3];

            // change the edges over
            int tri1Neighbour = tri1._Edges[(whichEdge + 2) % 3];
            tri1._Edges[whichEdge] = tri2._Edges[(whichEdge1 + 2) % 3];
            tri1._Edges[(whichEdge + 2) % 3] = it2;
            tri2._Edges[whichEdge1] = tri1Neighbour;
            tri2._Edges[(whichEdge1 + 2) % 3] = it1;

            // change adjacents
            if (tri1._Edges[whichEdge] != -1)
            {
                EVMeshTriRef t = _Faces[tri1._Edges[whichEdge]];
                t._Edges[WhichEdgeAdjacent(t, it2)] = it1;
            }
            if (tri2._Edges[whichEdge1] != -1)
            {
                EVMeshTriRef t = _Faces[tri2._Edges[whichEdge1]];
                t._Edges[WhichEdgeAdjacent(t, it1)] = it2;
            }
        }

        /// <summary>
        /// Main edge flip function. Using a combination of farthest distance to periphery and tunnel straightness
        /// criteria, the internal edges are flipped over, over and over, until too tight.
        /// </summary>
        public void FlipEdges()
        {
            int flipCount;
            do
            {
                flipCount = 0;
                // Flips repeat until a full pass changes nothing. This assumes the flip test
                // converges.
                for (int i = _CountPredefinedTriangle; i < _Faces.Count; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (_Faces[i]._Edges[j] >= _CountPredefinedTriangle && NeedSwap(i, _Faces[i]._Edges[j]))
                        {
                            SwapTriangles(i, _Faces[i]._Edges[j]);
                            flipCount++;
                        }
                    }
                }
            } while (flipCount > 0);
        }

        /// <summary>  Build the tree. </summary>
        private void BuildTree()
        {
            // A local copy is used so the new octree's bounds come from the current extents
            // without touching the _Extents field.
            T3DRectPrism _Extents = new T3DRectPrism();
            GetExtents(_Extents);
            _Octree = new Octree(new OctreeBox(_Extents.MaxX, _Extents.MinX, _Extents.MaxY, _Extents.MinY, _Extents.MaxZ, _Extents.MinZ),
                10, 0.2, true);
            foreach (var tri in _Faces)
            {
                SimpleTriangle tmpTri = GetSimpleTriangle(tri);
                _Octree.AddNode(new T3DVectorPayload(tmpTri.MidPoint, tri));
            }

            Console.WriteLine(_Octree.NodeCount());
        }

        private bool VectorInterceptBox(PolarVector vec, OctreeBox box, out T3DVector intP, out double tMin)
        {
            tMin = double.MaxValue;
            intP = new T3DVector();

            // Axis components at or below 1e-5 are skipped to avoid dividing by near zero. The 0.1
            // nudges put the test point inside the box so its own boundary face passes
            // pointWithinBounds.
            if (Math.Abs(vec.a) > 0.00001)
            {
                double t = (box.Left - vec.StartPt.X) / vec.a;
                double intY = vec.StartPt.Y + vec.b * t;
                double intZ = vec.StartPt.Z + vec.c * t;
                if (box.pointWithinBounds(box.Left + 0.1, intY, intZ) && t < tMin)
                {
                    tMin = t;
                    intP.AssignValues(box.Left, intY, intZ);
                }

                t = (box.Right - vec.StartPt.X) / vec.a;
                intY = vec.StartPt.Y + vec.b * t;
                intZ = vec.StartPt.Z + vec.c * t;
                if (box.pointWithinBounds(box.Right - 0.1, intY, intZ) && t < tMin)
                {
                    tMin = t;
                    intP.AssignValues(box.Right, intY, intZ);
                }
            }
            if (Math.Abs(vec.b) > 0.00001)
            {
                double t = (box.Back - vec.StartPt.Y) / vec.b;
                double intX = vec.StartPt.X + vec.a * t;
                double intZ = vec.StartPt.Z + vec.c * t;
                if (box.pointWithinBounds(intX, box.Back + 0.1, intZ) && t < tMin)
                {
                    tMin = t;
                    intP.AssignValues(intX, box.Back, intZ);
                }

                t = (box.Front - vec.StartPt.Y) / vec.b;
                intX = vec.StartPt.X + vec.a * t;
                intZ = vec.StartPt.Z + vec.c * t;
                if (box.pointWithinBounds(intX, box.Front - 0.1, intZ) && t < tMin)
                {
                    tMin = t;
                    intP.AssignValues(intX, box.Front, intZ);
                }
            }
            if (Math.Abs(vec.c) > 0.00001)
            {
                double t = (box.Bottom - vec.StartPt.Z) / vec.c;
                double intX = vec.StartPt.X + vec.a * t;
                double intY = vec.StartPt.Y + vec.b * t;
                if (box.pointWithinBounds(intX, intY, box.Bottom + 0.1) && t < tMin)
                {
                    tMin = t;
                    intP.AssignValues(intX, intY, box.Bottom);
                }

                t = (box.Top - vec.StartPt.Z) / vec.c;
                intX = vec.StartPt.X + vec.a * t;
                intY = vec.StartPt.Y + vec.b * t;
                if (box.pointWithinBounds(intX, intY, box.Top - 0.1) && t < tMin)
                {
                    tMin = t;
                    intP.AssignValues(intX, intY, box.Top);
                }
            }

            // tMin is the smallest parameter among the faces that were hit. It can be negative
            // when the box lies behind the start point.
            return tMin < double.MaxValue;
        }

        /// <summary>  Vector intercept coarse. </summary>
        /// <param name="origVec"> The vector. </param>
        /// <returns> </returns>
        private EVMeshTriRef VectorInterceptCoarse(PolarVector origVec)
        {
            if (_Octree == null) BuildTree();
            // The ray is marched in steps of 1 world unit, so a leaf cell thinner than the step
            // can be skipped.
            double resolution = 1;

            PolarVector vec = (PolarVector)origVec.Clone();
            // A start point outside the tree is moved to where the ray enters the tree's box
            // before marching.
            if (!_Octree.TreeBounds.pointWithinBounds(vec.StartPt.X, vec.StartPt.Y, vec.StartPt.Z))
            {
                if (VectorInterceptBox(vec, _Octree.TreeBounds, out T3DVector tempPt1, out double tTemp1))
                {
                    vec.AssignStart(tempPt1);
                }
                else
                {
                    return null;
                }
            }

            // point is within bounds
            vec.Length = 0;
            T3DVector testPt;
            OctreeNode node;
            while (true)
            {
                vec.Length += resolution;
                testPt = vec.EndPoint();
                node = _Octree.FindNode(testPt.X, testPt.Y, testPt.Z);
                if (node == null)
                {
                    break;
                }

                if (!node.isEmpty())
                {
                    break;
                }
            }

            if (node == null) return null;

            return (EVMeshTriRef)node.GetNode(testPt.X, testPt.Y, testPt.Z).LeafObject;
        }

        public T3DVector VectorIntercept(PolarVector origVec)
        {
            return VectorIntercept(origVec, out _);
        }

        /// <summary>
        /// When the walk from one coarse hit fails, the start moves 1 unit along the ray and the
        /// ray shortens by 1, repeating until no length remains.
        /// </summary>
        public T3DVector VectorIntercept(PolarVector origVec, out EVMeshTriRef triRef)
        {
            PolarVector vec = (PolarVector) origVec.Clone();
            do
            {
                T3DVector retVal = internalVectorIntercept(vec, out triRef);
                if (retVal != null) return retVal;
                vec.StartPt.AssignData(vec.GetPointAtDist(1));
                vec.Length -= 1;
            } while (vec.Length > 0);

            return null;
        }

        /// <summary>  Vector intercept. </summary>
        /// <param name="vec">       The vector. </param>
        /// <param name="triRef"></param>
        /// <returns> </returns>
        private T3DVector internalVectorIntercept(PolarVector vec, out EVMeshTriRef triRef)
        {
            triRef = VectorInterceptCoarse(vec);
            if (triRef == null) return null;

            SimpleTriangle triCalc = GetSimpleTriangle(triRef);
            T3DVector interceptPt = new T3DVector();

            int safetyCount = 0;
            do
            {
                // Each step intersects the ray with the current face's plane. If the point is
                // outside the face, the walk crosses the edge that IsWithin reports. Steps are
                // capped at the face count. Reaching an open edge (-1) throws.
                if (!triCalc.VecIntercept(vec, interceptPt, true)) return null; // does it find the plane?

                if (triCalc.IsWithin(interceptPt, out int edgeOut)) // does it intercept the face?
                {
                    return interceptPt;
                }

                // it doesnt intercept the face - move to next face
                triRef = _Faces[triRef._Edges[edgeOut]];
                triCalc = GetSimpleTriangle(triRef);
                safetyCount++;

            } while (safetyCount < _Faces.Count);

            return null;
        }

        /// <summary>  Find the start position on the plane for the Z search. </summary>
        /// <param name="plane"> The plane. </param>
        /// <returns> </returns>
        private T3DVector PlaneIntersectionStart(SimplePlane plane)
        {
            T3DRectPrism _Extents = new T3DRectPrism();
            GetExtents(_Extents);
            return plane.ProjectPointOnPlane(_Extents.Centre());
        }

        /// <summary>
        /// Returns a direction perpendicular to the plane normal to start the radial search. For
        /// example, the normal (1,0,1) gives (1,0,-1), whose dot product with the normal is 0.
        /// </summary>
        private T3DVector GetStartVector(T3DVector planeNormal)
        {
            if (Math.Abs(planeNormal.Normalized().Z) > 0.999) return new T3DVector(1, 0, 0); // X is ok

            if (Math.Abs(planeNormal.Normalized().Z) < 0.001) return new T3DVector(0, 0, 1); // Z is ok

            return new T3DVector( // plane.Normal.X, plane.Normal.Y give no Z
                planeNormal.X, planeNormal.Y, -(planeNormal.X * planeNormal.X + planeNormal.Y * planeNormal.Y) / planeNormal.Z); // i.e. make 0 dot product
        }

        /// <summary>  Find the start position for the intersection with the plane. </summary>
        /// <param name="plane">      The plane. </param>
        /// <param name="startPoint"> Start point on the plane. </param>
        /// <returns> </returns>
        private T3DVector PlaneIntersection_FindFirst(SimplePlane plane, T3DVector startPoint, out EVMeshTriRef triRef)
        {
            // get a vector positive on X
            T3DVector random = GetStartVector(plane.Normal);
            PolarVector rand = new PolarVector(random);
            rand.AssignStart(startPoint);
            // set the resolution - tighter gives surer result but longer processing
            int multiplier = 100;

            // 100 steps of 2π/100 make one full turn about the plane normal. The rotation is
            // single precision.
            Matrix4 rotMat = Matrix4.CreateFromAxisAngle(plane.Normal.ToVector3(), Convert.ToSingle(Math.PI * 2 / multiplier));

            // find the first forward intercept
            for (int i = 0; i < multiplier; i++) // rotate a full circle
            {
                rand.AssignValues(T3DVector.FromVector3(Vector3.Transform(rand.ToVector3(), rotMat.ExtractRotation())));
                T3DVector vectInter = VectorIntercept(rand, out triRef);
                if (vectInter != null) return vectInter;
            }

            triRef = null;
            return null;
        }

        private T3DVector MovePastProblem(SimplePlane plane, ref EVMeshTriRef _triRef, ref int _inEdge)
        {
            T3DVector output;

            output = GetSimpleTriangle(_triRef).FindIntersectionWhichEdgeWithPlane(plane, _inEdge, out int afterEdge);

            EVMeshTriRef myTri = _triRef;
            int inEdge = _inEdge;
            // Circles the neighbours across the edge after inEdge looking for one that the plane
            // crosses. Each step moves on from newTri to its next neighbour around the shared
            // vertex.
            EVMeshTriRef prevTri = myTri;
            EVMeshTriRef newTri = _Faces[myTri._Edges[(inEdge + 1) % 3]];
            SimpleTriangle triCalc = GetSimpleTriangle(newTri);
            while (newTri != myTri)
            {
                output = triCalc.FindIntersectionWhichEdgeWithPlane(plane, out afterEdge);
                if (output != null)
                {
                    _triRef = newTri;
                    return output;
                }

                int adjEdge = WhichEdgeAdjacent(newTri, prevTri);
                prevTri = newTri;
                newTri = _Faces[newTri._Edges[(adjEdge + 1) % 3]];
                triCalc = GetSimpleTriangle(newTri);
            }

            return null;
        }

        /// <summary>  Plane intersection. </summary>
        /// <param name="plane"> The plane. </param>
        /// <returns> </returns>
        public List<T3DVector> PlaneIntersection(SimplePlane plane)
        {
            T3DVector startPoint = PlaneIntersectionStart(plane);
            if (startPoint == null) return null;

            EVMeshTriRef triRef;

            // find first vector that works, and from that determine the triangle
            T3DVector interceptPt = PlaneIntersection_FindFirst(plane, startPoint, out triRef);
            if (interceptPt == null) return null;

            // ASSIGN THE STARTING TRIANGLE FOR OUR WALK AROUND THE INTERCEPT LINE
            EVMeshTriRef firstTri = triRef;

            // Continue from there
            SimpleTriangle triCalc = GetSimpleTriangle(firstTri);

            // Get the starting points (intercept with one of the edges
            // first edge is always the first out, since the first was brushed on the 0 edge
            interceptPt = triCalc.FindIntersectionWhichEdgeWithPlane(plane, out int outEdge);
            if (interceptPt == null) return null; // shouldn't happen since the firsttri was selected for it!!!

            List<T3DVector> interceptList = new List<T3DVector> { interceptPt };

            // configure for trip around
            int inEdge = WhichEdgeAdjacent(_Faces[firstTri._Edges[outEdge]], firstTri);
            firstTri = _Faces[firstTri._Edges[outEdge]];
            triCalc = GetSimpleTriangle(firstTri);

            // step through the triangles
            do // go around the tunnel
            {
                // intercept with a triangle
                interceptPt = triCalc.FindIntersectionWhichEdgeWithPlane(plane, inEdge, out outEdge);
                if (interceptPt != null)
                {
                    interceptList.Add(interceptPt);
                }
                else
                {
                    // looks like we hit a short circuit in the algorithm
                    interceptPt = MovePastProblem(plane, ref firstTri, ref inEdge);
                    if (interceptPt == null) return interceptList;
                    interceptList.Add(interceptPt);
                }

                // advance
                inEdge = WhichEdgeAdjacent(_Faces[firstTri._Edges[outEdge]], firstTri);
                firstTri = _Faces[firstTri._Edges[outEdge]];
                triCalc = GetSimpleTriangle(firstTri);
            } while (firstTri != triRef);

            return interceptList;
        }

        /// <summary>  Plane intersection simple. </summary>
        /// <param name="plane">      The plane. </param>
        /// <param name="startPoint"> The start point. </param>
        /// <returns> </returns>
        public List<T3DVector> PlaneIntersectionSimple(SimplePlane plane, T3DVector startPoint)
        {
            // get a vector positive on X
            T3DVector rand = GetStartVector(plane.Normal);
            PolarVector vec22 = new PolarVector(rand);
            vec22.AssignStart(startPoint);
            // set the resolution - tighter gives surer result but longer processing
            int multiplier = 100;

            Matrix4 rotMat = Matrix4.CreateFromAxisAngle(plane.Normal.ToVector3(), Convert.ToSingle(Math.PI * 2 / multiplier));

            List<T3DVector> retVal = new List<T3DVector>();
            // find the forward intercept
            for (int i = 0; i < multiplier; i++)
            {
                vec22.AssignValues(T3DVector.FromVector3(Vector3.Transform(vec22.ToVector3(), rotMat.ExtractRotation())));
                T3DVector vectInter = VectorIntercept(vec22);
                if (vectInter != null) retVal.Add(vectInter);
            }

            return retVal;
        }

        #region Radix sort stuff

        /// <summary>
        /// Sorts the array arr using a base 65536 radix sort. This has nice performance for a problem like this, since
        /// the ints are 32 bit long and need a 16 bit index for faster sorting. Between 2 and 4 our loops are needed.
        /// </summary>
        /// <param name="arr"> The array. </param>
        /// <returns> </returns>
        static EdgeSet[] RadixSortBase65536(EdgeSet[] arr)
        {
            // This is an LSD radix sort over four 16-bit digits. Each counting pass is stable,
            // which is what preserves the ordering from earlier passes. The result is copied back
            // into arr every pass, so the caller's array is sorted in place.
            int n = arr.Length;
            EdgeSet[] arrOut = new EdgeSet[n];

            for (int shift = 0; shift < 64; shift += 16)
            {
                // In each counting iteration, the number of buckets is equal to the number of possible values of key element.
                int[] countKeys = new int[65536];

                // Store the count of "keys" in countKeys[] 
                for (int i = 0; i < n; i++)
                {
                    int index = arr[i].GetSortableWord(shift) & 0x0000FFFF;
                    countKeys[index]++;
                }

                // Change countKeys[i] so that countKeys[i] now contains actual 
                // position of this digit in output[] 
                for (int i = 1; i < countKeys.Length; i++) countKeys[i] += countKeys[i - 1];

                // Build the output array 
                for (int i = n - 1; i >= 0; i--)
                {
                    int index = arr[i].GetSortableWord(shift) & 0x0000FFFF;
                    arrOut[--countKeys[index]] = arr[i];
                }

                // Copy the output array to arr[], so that arr[] now 
                // contains sorted numbers according to current digit 
                Array.Copy(arrOut, 0, arr, 0, n);
            }

            return arrOut;
        }

        /// <summary>
        /// Returns any matching index, not necessarily the first one, or -1 if there is none. The
        /// array must already be ordered by EdgeSet.CompareTo.
        /// </summary>
        public static int BinarySearch(EdgeSet[] arr, EdgeSet target)
        {
            int left = 0;
            int right = arr.Length - 1;

            while (left <= right)
            {
                int middle = left + (right - left) / 2;

                int test = arr[middle].CompareTo(target);
                // Check if x is present at mid 
                if (test == 0)
                    return middle;

                // If x greater, ignore left half 
                if (test < 0)
                    left = middle + 1;
                // If x is smaller, ignore right half 
                else
                    right = middle - 1;
            }
            // if we reach here, then element was not present 
            return -1;
        }

        #endregion

        #endregion
    }

    #endregion
}
