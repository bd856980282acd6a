/*
 * Pairs a hole diameter with the maximum blast hole depth at which a deck reaches a 4D rating. The
 * pair is saved and loaded as two named XML values, sorted by diameter, and copied with AssignData
 * or Clone.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;
using Calnoza.Utils.IO;

namespace Galmevo.RMLibrary
{
    [XSerializable]
    public class Data4D : IXmlSerializable, IComparable, ICloneable
    {
        /// <summary>
        /// Blast hole depth at which a deck will achieve a 4D rating
        /// </summary>
        public double MaxDepth { get; set; }
        /// <summary>
        /// Hole diameter at which a deck will achieve a 4D rating
        /// </summary>
        public double Diameter { get; set; }
        #region IXmlSerializable support

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Expects an XmlExtendedReader, since the as-cast gives null for any other reader.
            XmlExtendedReader r = reader as XmlExtendedReader;

            MaxDepth = r.ReadDouble("MaxDepth");
            Diameter = r.ReadDouble("Diameter");
        }

        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter w = writer as XmlExtendedWriter;

            w.WriteValue("MaxDepth", MaxDepth);
            w.WriteValue("Diameter", Diameter);
        }

        #endregion

        #region IComparable and ICloneable support

        /// <summary>
        /// Compares Diameter only, so 89 against 102 is negative and MaxDepth never affects the
        /// order; obj must be a non-null Data4D.
        /// </summary>
        public int CompareTo(Object obj)
        {
            return Diameter.CompareTo((obj as Data4D).Diameter);
        }

        public override string ToString()
        {
            return String.Format("Deck length data for diameter {0:f2} max depth {1:F2}", Diameter, MaxDepth);
        }

        /// <summary>
        /// Takes any object and does nothing when it is null or not a Data4D.
        /// </summary>
        public void AssignData(Object copyFrom)
        {
            var data = copyFrom as Data4D;
            if (data == null) return;

            MaxDepth = data.MaxDepth;
            Diameter = data.Diameter;
        }

        public Object Clone()
        {
            return (MemberwiseClone());
        }

        #endregion
    }
}
