/*
 * Holds one constraint as an ordered pair of point indices. It is copied through AssignData, which
 * is what Clone uses, and stored as named Start and End XML values.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using Calnoza.Utils.IO;
using static QuateLio.UndoManager;
using System.Xml.Serialization;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// Contains constraint information.  Consists of an ordered pair of indicies repres-
    /// enting points in the point array.
    /// </summary>
    [XSerializable]
    public class DelConstraint : ICloneable, IXmlSerializable
    {
        /// <summary>
        /// The pair is directional, start then end, and the constructors accept any values,
        /// including negative indices or a start equal to the end.
        /// </summary>
        public int StartVertex;
        public int EndVertex;

        public DelConstraint()
        {
            // 0,0 is a placeholder meaning an empty constraint from point 0 to itself.
            StartVertex = 0;
            EndVertex = 0;
        }
        public DelConstraint(int s, int e)
        {
            StartVertex = s;
            EndVertex = e;
        }

        #region ICloneable Members

        public object Clone()
        {
            DelConstraint cln = new DelConstraint();
            // Clone copies through AssignData, so a field added later must be copied there for
            // clones to carry it.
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
            // The cast gives null for a plain XmlReader, and the next call then throws; WriteXml
            // behaves the same way with its writer.
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;
            StartVertex = xmlReader.ReadInt("Start");
            EndVertex = xmlReader.ReadInt("End");
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;
            xmlWriter.WriteValue("Start", StartVertex);
            xmlWriter.WriteValue("End", EndVertex);
        }
        #endregion
        #region IAssignData Members

        /// <summary>
        /// assignType is ignored; every kind of assignment copies both indices.
        /// </summary>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            DelConstraint aDelCon = anObj as DelConstraint;
            // Null or any other type is rejected before either field changes.
            if (aDelCon == null)
                throw new ArgumentException("Attempted AssignData from non DelConstraint object");
            StartVertex = aDelCon.StartVertex;
            EndVertex = aDelCon.EndVertex;

        }
        #endregion
    }
}
