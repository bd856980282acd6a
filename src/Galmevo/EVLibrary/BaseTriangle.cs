using System;
using System.Xml;
using System.Xml.Schema;
using Calnoza.Utils.IO;
using static QuateLio.UndoManager;
using System.Xml.Serialization;
using System.IO;
using QuateLio;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// The basic structure of a triangle as used in delauney and voronoi calcs.
    /// </summary>
    [XSerializable]
    public class BaseTriangle : ICloneable, IXmlSerializable
    {
        /// <summary>
        /// A public static field rather than a constant, so it can be reassigned at runtime.
        /// </summary>
        public static Byte STATE_DEFAULT = 0x00; //no change to status when newly created
        /// <summary>
        /// Bit flag inside Status; other bits are kept by Hide and Show.
        /// </summary>
        private static Byte STATE_INVISIBLE = 0x01;   

        protected Byte Status;

        /// <summary>
        /// An array of numbers indicating what index holds the 3 vertices of this triangle.
        /// By convention, v[0] is always 0 and v[1] thru v[3] hold the index of the triangle vertices.
        /// Triangle vertices are numbered clockwise.
        /// </summary>
        protected int[] v = new int[4]; //v[0] is always 0 by convention
        /// <summary>
        /// An array of numbers indicating what index of an adjacent triangle shares the same edge
        /// as this triangle.  By convention, e[0] is always 0 and e[1..3] contains the adjacent
        /// triangle numbers.  For an adjacent triangle index t:
        /// e[1] holds the edge between v[2] and v[3],
        /// e[2] holds the edge between v[3] and v[1],
        /// e[3] holds the edge between v[1] and v[2].
        /// </summary>
        protected int[] e = new int[4]; //e[0] is always 0 by convention
        /// <summary>
        /// Cleared by every change to the vertices; neighbour changes leave it as it is.
        /// </summary>
        protected bool _CalcsDone;

        public BaseTriangle()
        {
            // -1 everywhere marks a blank triangle with no data vertices and no neighbours.
            AssignValues(-1, -1, -1, -1, -1, -1, 0);
        }

        public BaseTriangle(int v1, int v2, int v3, int e1, int e2, int e3, Byte status)
        {
            AssignValues(v1, v2, v3, e1, e2, e3, status);
        }

        public void InvalidateCalcs()
        {
            _CalcsDone = false;
        }

        public void AssignValues(int v1, int v2, int v3, int e1, int e2, int e3, Byte status)
        {
            v[1] = v1;
            v[2] = v2;
            v[3] = v3;
            e[1] = e1;
            e[2] = e2;
            e[3] = e3;
            Status = status;
            _CalcsDone = false;
        }
        public void SetAllV(int v1, int v2, int v3)
        {
            v[1] = v1;
            v[2] = v2;
            v[3] = v3;
            _CalcsDone = false;
        }
        public void SetAllE(int e1, int e2, int e3)
        {
            e[1] = e1;
            e[2] = e2;
            e[3] = e3;
        }

        /// <summary>
        /// Set the triangle vertex.
        /// </summary>
        /// <param name="i"></param>
        /// <param name="v1"></param>
        public virtual void SetV(int i, int v1)
        {
            // i is expected to be 1..3. Writing index 0 breaks the slot 0 convention, and anything
            // else throws.
            v[i] = v1;
            _CalcsDone = false;
        }

        /// <summary>
        /// Return requested vertex number.
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public int GetV(int i)
        {
            return v[i];
        }

        /// <summary>
        /// Set the adjacent triangle number
        /// </summary>
        /// <param name="i"></param>
        /// <param name="e1"></param>
        public void SetE(int i, int e1)
        {
            e[i] = e1;
        }

        /// <summary>
        /// Return adjacent triangle number
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public int GetE(int i)
        {
            return e[i];
        }

        /// <summary>
        /// Assign all vertex points
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <param name="v3"></param>
        public void GetAllV(out int v1, out int v2, out int v3)
        {
            v1 = v[1];
            v2 = v[2];
            v3 = v[3];
        }

        /// <summary>
        /// Assign all edge points
        /// </summary>
        /// <param name="e1"></param>
        /// <param name="e2"></param>
        /// <param name="e3"></param>
        public void GetAllE(out int e1, out int e2, out int e3)
        {
            e1 = e[1];
            e2 = e[2];
            e3 = e[3];
        }

        /// <summary>
        /// Return the index of edge e1 in this triangle. 
        /// </summary>
        /// <param name="e1"></param>
        /// <returns></returns>
        public int Edge(int e1)
        {
            // Returns the slot (1..3) that holds neighbour e1. If e1 appears twice, for example
            // two -1 boundaries, the first slot wins.
            if (e1 == e[1]) { return 1; }
            if (e1 == e[2]) { return 2; }
            if (e1 == e[3]) { return 3; }
            throw new Exception("Triangle edge not found");
        }

        /// <summary>
        /// Return the index of vertex v1 in this triangle.
        /// </summary>
        /// <param name="v1"></param>
        /// <returns></returns>
        public int Vert(int v1)
        {
            if (v[1] == v1) { return 1; }
            if (v[2] == v1) { return 2; }
            if (v[3] == v1) { return 3; }
            throw new Exception("Vertex not found");
        }

        /// <summary>
        /// Test if index is in this triangle's edges.
        /// </summary>
        /// <param name="e1"></param>
        /// <returns></returns>
        public bool IsEdge(int e1)
        {
            return ((e[1] == e1) || (e[2] == e1) || (e[3] == e1));
        }

        /// <summary>
        /// Test if index is in this triangle's verticies.
        /// </summary>
        /// <param name="v1"></param>
        /// <returns></returns>
        public bool IsVert(int v1)
        {
            return ((v[1] == v1) || (v[2] == v1) || (v[3] == v1));
        }

        /// <summary>
        /// Test that all three vertices are data points.
        /// </summary>
        ///<returns>True if this is a valid triangle.</returns>
        public bool IsValid()
        {
            // A triangle touching any super point, that is any negative vertex, counts as not
            // valid.
            return ((v[1] >= 0) && (v[2] >= 0) && (v[3] >= 0));
        }

        /// <summary>
        /// Return true if this is an external triangle.
        /// </summary>
        /// <returns></returns>
        public bool IsExternal()
        {
            // -1 in a neighbour slot means the edge has no adjacent triangle.
            return ((e[1] == -1) || (e[2] == -1) || (e[3] == -1));
        }

        /// <summary>
        /// Return the edge opposite a super point.
        /// </summary>
        /// <returns></returns>
        public int EdgeOppositeSuperPoint()
        {
            // Assumes at most one super vertex is checked for: slot 1 gives 2, slot 2 gives 3,
            // otherwise 1.
            if (v[1] < 0)
                return 2;
            if (v[2] < 0)
                return 3;
            return 1;
        }

        /// <summary>
        /// Test the status bits.
        /// </summary>
        /// <returns></returns>
        public bool IsVisible()
        { return ((Status & STATE_INVISIBLE) != STATE_INVISIBLE); }

        /// <summary>
        /// Set the invisible status bit.
        /// </summary>
        public void Hide()
        { Status |= STATE_INVISIBLE; }

        public void Show()
        { Status &= (Byte)(~STATE_INVISIBLE); }

        /// <summary>
        /// Return the first valid vertex in the triangle.
        /// </summary>
        /// <returns></returns>
        public int FirstValidVertex()
        {
            if (v[1] >= 0) return v[1];
            if (v[2] >= 0) return v[2];
            if (v[3] >= 0) return v[3];
            throw new Exception("Do not call this when there are no data points");
        }

        public void Dump()
        {
            Console.WriteLine(string.Format("{0:d}, {1:d}, {2:d}, {3:d}, {4:d}, {5:d}" ,
                v[1],v[2],v[3],e[1],e[2],e[3]));
        }
        
        #region ICloneable Members
        public virtual object Clone()
        {
            BaseTriangle cln = new BaseTriangle();
            cln.AssignData(this, AssignDataType.Clone);
            return cln;
        }
        #endregion

        #region IXmlSerializable Members
        public XmlSchema GetSchema()
        {
            return null;
        }

        public virtual void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;
            // Assumes the reader is an XmlExtendedReader; any other reader makes the cast null and
            // the call throw.
            xmlReader.ReadArray<int>("v", ref v);
            xmlReader.ReadArray<int>("e", ref e);
            Status = xmlReader.ReadByte("s");
            _CalcsDone = false;
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;
            xmlWriter.WriteArray("v", v);
            xmlWriter.WriteArray("e", e);
            xmlWriter.WriteValue("s", Status);
        }
        public virtual void ReadBinary(BinaryReader br)
        {
            // The binary layout is 4 vertex ints, including slot 0, then 4 neighbour ints, then
            // one status byte, and ReadBinary must keep this exact order.
            for (int i = 0; i < v.Length; i++)
                v[i] = br.ReadInt32();
            for (int i = 0; i < e.Length; i++)
                e[i] = br.ReadInt32();
            Status = br.ReadByte();
            _CalcsDone = false;
        }
        public virtual void WriteBinary(BinaryWriter bw)
        {
            for (int i = 0; i < v.Length; i++)
                bw.Write(v[i]);
            for (int i = 0; i < e.Length; i++)
                bw.Write(e[i]);
            bw.Write(Status);
        }
        #endregion

        #region IAssignData Members
        public virtual void AssignData(object anObj, AssignDataType assignType)
        {
            BaseTriangle aBaseTri = anObj as BaseTriangle;
            if (aBaseTri == null)
                throw new ArgumentException("Attempted AssignData from non BaseTriangle object");

            // Copies all four slots, padding included. The assignType argument is ignored.
            Array.Copy(aBaseTri.v,v,4);
            Array.Copy(aBaseTri.e,e,4);
            Status = aBaseTri.Status;
            _CalcsDone = false;
        }
        #endregion
    }

}
