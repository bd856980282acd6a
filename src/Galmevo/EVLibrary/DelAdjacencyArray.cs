/*
 * Records, for each vertex, the index of a triangle that uses it, so a vertex can be taken
 * straight to a triangle. Data point vertices, numbered 0 and up, index a growable array that
 * starts with 100 entries, while the four super points, numbered -1 to -4, each have their own
 * field. SetAdj grows the array on demand and GetAdj reads it back.
 */
using System;
using System.Xml;
using Calnoza.Utils.IO;
using System.Xml.Serialization;

namespace Galmevo.EVLibrary
{
    [XSerializable]
    public class DelAdjacencyArray : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Named in reverse of the vertex numbers: SetAdj and GetAdj store vertex -4 here and
        /// vertex -1 in _SuperPt4.
        /// </summary>
        public int _SuperPt1;
        public int _SuperPt2;
        public int _SuperPt3;
        public int _SuperPt4;
        protected int[] _Adjacency = new int[100];

        public DelAdjacencyArray()
        {
        }
        public int Capacity
        {
            get { return _Adjacency.Length; }
            // Array.Resize keeps existing entries up to the new length, drops any beyond it and
            // fills new slots with 0.
            set
            {
                ResizeArray(value);
            }
        }   
        public void SetAdj(int triIndex, int vertIndex)
        {
            // Growth at least doubles the array so repeated appends resize rarely, yet always
            // reaches vertIndex: with 100 entries, vertex 150 grows it to 200 and vertex 250 grows
            // it to 251.
            if (vertIndex >= 0)
            { //datapoint
                // this class has been modified, 
                //so that it dynamically resizes itself if needed
                if (vertIndex >= _Adjacency.Length)
                    ResizeArray(Math.Max(2 * _Adjacency.Length, vertIndex + 1));
                _Adjacency[vertIndex] = triIndex;
            }
            else if (vertIndex == -1)
            { //super point
                _SuperPt4 = triIndex;
            }
            else if (vertIndex == -2)
            { //super point
                _SuperPt3 = triIndex;
            }
            else if (vertIndex == -3)
            { //super point
                _SuperPt2 = triIndex;
            }
            else if (vertIndex == -4)
            {
                _SuperPt1 = triIndex;
            }
            else
            {
                throw new Exception("Invalid SetAdj request");
            }
        }

        /// <summary>
        /// Return the triangle number corresponding to the vertex Index which is in the range -4 to +infinty
        /// </summary>
        /// <param name="vertIndex"></param>
        /// <returns></returns>
        public int GetAdj(int vertIndex)
        {
            // A non-negative index at or past the array end skips this branch, matches none of -1
            // to -4 and reaches the throw.
            if (vertIndex >= 0 && vertIndex < _Adjacency.Length)
            {
                return _Adjacency[vertIndex];
            }
            else if (vertIndex == -1)
            {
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
            else throw new Exception("Invalid GetAdj request");
        }

        private void ResizeArray(int newSize)
        {
            Array.Resize(ref _Adjacency, newSize);
        }

        /// <summary>
        /// Sets the exact length rather than growing, so a smaller size discards trailing entries.
        /// </summary>
        public void FixArraySize(int finalSize)
        {
            Array.Resize(ref _Adjacency, finalSize);
        }

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;
            // Read in the same order WriteXml writes: the array first, then SuperPt1 to SuperPt4.
            xmlReader.ReadArray("Adjacency", ref _Adjacency);
            _SuperPt1 = xmlReader.ReadInt("SuperPt1");
            _SuperPt2 = xmlReader.ReadInt("SuperPt2");
            _SuperPt3 = xmlReader.ReadInt("SuperPt3");
            _SuperPt4 = xmlReader.ReadInt("SuperPt4");
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;
            xmlWriter.WriteArray("Adjacency", _Adjacency);
            xmlWriter.WriteValue("SuperPt1", _SuperPt1);
            xmlWriter.WriteValue("SuperPt2", _SuperPt2);
            xmlWriter.WriteValue("SuperPt3", _SuperPt3);
            xmlWriter.WriteValue("SuperPt4", _SuperPt4);
        }
        #endregion
        #region ICloneable Members
        public object Clone()
        {
            DelAdjacencyArray cln = new DelAdjacencyArray();
            // Capacity is set first so the new array matches this one's length and the Array.Copy
            // below fits.
            cln.Capacity = this.Capacity;
            Array.Copy(this._Adjacency, cln._Adjacency, this.Capacity);
            cln._SuperPt1 = this._SuperPt1;
            cln._SuperPt2 = this._SuperPt2;
            cln._SuperPt3 = this._SuperPt3;
            cln._SuperPt4 = this._SuperPt4;
            return cln;
        }
        #endregion
    }
}
