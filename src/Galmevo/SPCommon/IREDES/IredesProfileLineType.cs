/*
 * Holds one profile line segment and reads and writes it through the project's extended XML reader
 * and writer, which the casts in ReadXml and WriteXml require. WriteXml emits a wrapper element
 * with five named values, and ReadXml reads them back in the same order between ReadWrapper and
 * EndWrapper. Clone makes a copy that shares no vector with the original.
 */
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Galmevo.SPCommon.IREDES
{
    /// <summary>
    /// One segment of a tunnel profile as IREDES writes it: its segment id, start and end points, the
    /// inverted radius (0 for a straight segment) and the id of the segment it links to (-1 for none).
    /// </summary>
    [XSerializable]
    public class IredesProfileLineType : IXmlSerializable, ICloneable
    {
        public int _LineSegID;
        public T3DVector _StartPoint = new T3DVector();
        public T3DVector _EndPoint = new T3DVector();
        public double _InvertedRadius;
        public int _LinkNumber = -1;

        public XmlSchema GetSchema()
        {
            // No schema is supplied; returning null is the usual IXmlSerializable answer.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The cast throws InvalidCastException if this is called with a plain XmlReader.
            var r = (XmlExtendedReader)reader;
            r.ReadWrapper();
            _LineSegID = r.ReadInt("LineSegID", _LineSegID);
            // A point that reads as null is replaced by a new default vector, so neither point
            // field is null after reading.
            _StartPoint = (T3DVector)r.ReadObjectValue("StartPoint") ?? new T3DVector();
            _EndPoint = (T3DVector)r.ReadObjectValue("EndPoint") ?? new T3DVector();
            _InvertedRadius = r.ReadDouble("InvertedRadius", _InvertedRadius);
            _LinkNumber = r.ReadInt("LinkNumber", _LinkNumber);
            r.EndWrapper();
        }

        public void WriteXml(XmlWriter writer)
        {
            var w = (XmlExtendedWriter)writer;
            w.WriteWrapper("IredesProfileLineType");
            w.WriteValue("LineSegID", _LineSegID);
            w.WriteValue("StartPoint", _StartPoint);
            w.WriteValue("EndPoint", _EndPoint);
            w.WriteValue("InvertedRadius", _InvertedRadius);
            w.WriteValue("LinkNumber", _LinkNumber);
            w.EndWrapper();
        }

        public object Clone()
        {
            // The two points are cloned so that changing a copy's vectors leaves the original
            // untouched; the other fields are value types.
            return new IredesProfileLineType
            {
                _LineSegID = _LineSegID,
                _StartPoint = (T3DVector)_StartPoint.Clone(),
                _EndPoint = (T3DVector)_EndPoint.Clone(),
                _InvertedRadius = _InvertedRadius,
                _LinkNumber = _LinkNumber
            };
        }
    }
}
