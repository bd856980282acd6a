/*
 * Holds the data points of a Delaunay triangulation in a list, plus four separate super points,
 * and converts between point objects and integer indices: list positions 0 and up for data points,
 * -1 to -4 for the super points. GetPtIndex and GetPt are the two directions of that mapping.
 * Cloning goes through AssignData, which keeps the existing super point objects, while
 * AssignValuesX replaces them outright.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using static QuateLio.UndoManager;
using System.Xml.Serialization;

namespace Galmevo.EVLibrary
{
    [XSerializable]
    public class DelPointsArray : ICloneable, IXmlSerializable
    {
        List<Tagged3DVector> _Points = new List<Tagged3DVector>();
        //The current set of points in the delaunay triangulation.
        public Tagged3DVector _SuperPt1 = new Tagged3DVector(DelPointID.Super);
        public Tagged3DVector _SuperPt2 = new Tagged3DVector(DelPointID.Super);
        public Tagged3DVector _SuperPt3 = new Tagged3DVector(DelPointID.Super);
        public Tagged3DVector _SuperPt4 = new Tagged3DVector(DelPointID.Super);

        public DelPointsArray()
        { }

        /// <summary>
        /// Yields only the list entries; the super points are not included.
        /// </summary>
        public IEnumerable<Tagged3DVector> DataPoints()
        {
            foreach (var p in _Points)
                yield return p;
        }

        public void Add(Tagged3DVector p)
        { _Points.Add(p); }

        public int IndexOf(Tagged3DVector p)
        { return _Points.IndexOf(p); }

        public int Count { get { return _Points.Count; } }

        /// <summary>
        /// The passed objects themselves become the ones GetPtIndex matches by reference.
        /// </summary>
        public void AssignValuesX(Tagged3DVector P1, Tagged3DVector P2, Tagged3DVector P3, Tagged3DVector P4)
        {
            _SuperPt1 = P1;
            _SuperPt2 = P2;
            _SuperPt3 = P3;
            _SuperPt4 = P4;
        }


        public int GetPtIndex(Tagged3DVector aP)
        {
            // A null point gets -99, outside both the data range and the super point range, so
            // GetPt turns it back into null.
            if (aP == null)
                return -99; //invalidIndex 
            // Super points are matched by reference identity and checked before the list is
            // searched.
            if (ReferenceEquals(aP, _SuperPt1)) return -1;
            if (ReferenceEquals(aP, _SuperPt2)) return -2;
            if (ReferenceEquals(aP, _SuperPt3)) return -3;
            if (ReferenceEquals(aP, _SuperPt4)) return -4;
            return _Points.IndexOf(aP);
        }

        public Tagged3DVector GetPt(int delIndex)
        {
            // Indices 0 to Count-1 read the list, -1 to -4 the super points, and anything else,
            // such as -99 or Count, gives null.
            if (delIndex >= 0 && delIndex <= _Points.Count - 1)
                return _Points[delIndex];
            switch(delIndex)
            {
                case -1: return _SuperPt1;
                case -2: return _SuperPt2;
                case -3: return _SuperPt3;
                case -4: return _SuperPt4;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Move the points by the offset vector
        /// </summary>
        /// <param name="offset"></param>
        public void MoveByOffset(T3DVector offset)
        {
            // Every point, super points included, is shifted by the same offset.
            _SuperPt1.AddVector(offset);
            _SuperPt2.AddVector(offset);
            _SuperPt3.AddVector(offset);
            _SuperPt4.AddVector(offset);
            foreach (Tagged3DVector v1 in _Points)
                v1.AddVector(offset);
        }


        #region ICloneable Members

        public object Clone()
        {
            DelPointsArray cln = new DelPointsArray();
            cln.AssignData(this, AssignDataType.Clone);
            return cln;
        }
        #endregion
        #region IXmlSerializable Members
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;
            // Read in the order WriteXml writes: the point list, then SuperPt1 to SuperPt4, each
            // replaced by the object read.
            xmlReader.ReadList("Points", _Points);
            _SuperPt1 = (Tagged3DVector)xmlReader.ReadObjectValue("SuperPt1");
            _SuperPt2 = (Tagged3DVector)xmlReader.ReadObjectValue("SuperPt2");
            _SuperPt3 = (Tagged3DVector)xmlReader.ReadObjectValue("SuperPt3");
            _SuperPt4 = (Tagged3DVector)xmlReader.ReadObjectValue("SuperPt4");
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;
            xmlWriter.WriteList("Points", _Points);
            xmlWriter.WriteValue("SuperPt1", _SuperPt1);
            xmlWriter.WriteValue("SuperPt2", _SuperPt2);
            xmlWriter.WriteValue("SuperPt3", _SuperPt3);
            xmlWriter.WriteValue("SuperPt4", _SuperPt4);
        }
        #endregion
        #region IAssignData Members
        public void AssignData(object anObj, AssignDataType assignType)
        {
            DelPointsArray aDelPointsArray = anObj as DelPointsArray;
            if (aDelPointsArray == null)
                throw new ArgumentException("Attempted AssignData from non TDelPointsArray object");
            // The list is replaced by a new one from DeepCloneList, while the four super point
            // objects are kept and only take the source's data, so references held to them stay
            // the same objects.
            _Points = CalnozaUtils.DeepCloneList<Tagged3DVector>(aDelPointsArray._Points);
            _SuperPt1.AssignData(aDelPointsArray._SuperPt1, assignType);
            _SuperPt2.AssignData(aDelPointsArray._SuperPt2, assignType);
            _SuperPt3.AssignData(aDelPointsArray._SuperPt3, assignType);
            _SuperPt4.AssignData(aDelPointsArray._SuperPt4, assignType);
        }
        #endregion



        public void Dump()
        {
            StringBuilder sb = new StringBuilder();
            foreach (T3DVector aV in _Points)
                sb.AppendLine(String.Format("{0:F2},{1:F2},{2:F2}",aV.X, aV.Y, aV.Z));
            // Puts one line per data point, X, Y and Z to two decimals, on the clipboard; super
            // points are left out.
            Clipboard.SetText(sb.ToString());
        }
    }
}
