/*
 * Holds one compressibility point: the depth at which compression occurs, the average burden
 * density and the minimum allowed hole diameter. Records are written and read as named XML values
 * through the extended reader and writer, sorted by depth, and copied with AssignData or Clone.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;
using Calnoza.Utils.IO;

namespace Galmevo.RMLibrary
{
    [XSerializable]
    public class CompressDataRec : IXmlSerializable, IComparable, ICloneable
    {
        #region public interface

        public double Depth       { get; set; }     // depth at which compression occurs
        public double AvDensity   { get; set; }     // average burden density
        public double MinDia      { get; set; }     // min hole diameter allowed

        #endregion

        #region IXmlSerializable support

        public XmlSchema GetSchema()
        {
            return (null);
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Needs an XmlExtendedReader; for any other reader the as-cast leaves r null and the
            // first read throws.
            XmlExtendedReader r = reader as XmlExtendedReader;

            Depth       = r.ReadDouble("Depth");
            AvDensity   = r.ReadDouble("AvDensity");
            MinDia      = r.ReadDouble("MinDia");
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter w = writer as XmlExtendedWriter;

            w.WriteValue("Depth",   Depth);
            w.WriteValue("AvDensity", AvDensity);
            w.WriteValue("MinDia",  MinDia);
        }

        #endregion

        #region IComparable and ICloneable support

        /// <summary>
        /// Orders by Depth alone, so records at 5 and 10 give a negative result and two records at
        /// the same depth tie at zero whatever their density.
        /// </summary>
        public int CompareTo(Object obj)
        {
            int result = Depth.CompareTo((obj as CompressDataRec).Depth);
            return result;
        }

        public override string ToString()
        {
            return String.Format("Compressibility data for depth {0:f2} density {1:F2}", Depth, AvDensity);
        }

        public void AssignData(CompressDataRec copyFrom)
        {
            CompressDataRec cdr = copyFrom;
            // A null source leaves every value unchanged.
            if (cdr == null)    return;

            Depth       = cdr.Depth;
            AvDensity   = cdr.AvDensity;
            MinDia      = cdr.MinDia;
        }

        public Object Clone()
        {
            return (MemberwiseClone());
        }

        #endregion
    }
}
