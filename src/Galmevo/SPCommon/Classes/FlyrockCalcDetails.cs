/*
 * Holds one hole's flyrock inputs and results: hole ID, the measured flag, burden, stemming and
 * three ranges. The object is written to and read from XML element by element through the extended
 * reader and writer, and Clone and AssignData copy every property.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;

namespace Galmevo.SPCommon.Classes
{
    [XSerializable]
    public class FlyrockCalcDetails : IXmlSerializable, ICloneable
    {
        #region properties
        public string HoleID { get; set; }

        public bool IsMeasured { get; set; }

        public double Burden { get; set; }

        public double Stemming { get; set; }

        public double BurdenRange { get; set; }

        public double EjectionRange { get; set; }

        public double CrateringRange { get; set; }

    #endregion
        #region constructors

        public FlyrockCalcDetails()
        {
        }
        #endregion

        #region methods
        /// <summary>
        /// Returning null is the usual IXmlSerializable answer when no schema is given.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The reader must be an XmlExtendedReader; otherwise the cast leaves r null and the first
        /// read throws. Each call passes the current value, which for a new instance is null, false
        /// or 0.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader r = reader as XmlExtendedReader;

            HoleID = r.ReadString("HoleID", HoleID);
            IsMeasured = r.ReadBool("IsMeasured", IsMeasured);
            this.Burden = r.ReadDouble("Burden", this.Burden);
            Stemming = r.ReadDouble("Stemming", Stemming);
            BurdenRange = r.ReadDouble("BurdenRange", BurdenRange);
            EjectionRange = r.ReadDouble("EjectionRange", EjectionRange);
            CrateringRange = r.ReadDouble("CrateringRange", CrateringRange);
        }

        /// <summary>
        /// Writes the elements in the same names and order that ReadXml reads them.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter w = writer as XmlExtendedWriter;

            w.WriteValue("HoleID", HoleID);
            w.WriteValue("IsMeasured", IsMeasured);
            w.WriteValue("Burden", this.Burden);
            w.WriteValue("Stemming", Stemming);

            w.WriteValue("BurdenRange", BurdenRange);
            w.WriteValue("EjectionRange", EjectionRange);
            w.WriteValue("CrateringRange", CrateringRange);
        }

        /// <summary>
        /// The copy is a new object filled through AssignData, so the two methods always copy the
        /// same properties.
        /// </summary>
        public object Clone()
        {
            FlyrockCalcDetails fcd = new FlyrockCalcDetails();
            fcd.AssignData(this);
            return fcd;
        }

        /// <summary>
        /// Throws ArgumentException for null or for any object that is not a FlyrockCalcDetails.
        /// </summary>
        public void AssignData(object anObj)
        {
            FlyrockCalcDetails fcd = anObj as FlyrockCalcDetails;
            if (fcd == null)
            {
                throw new ArgumentException("Attempted AssignData from non FlyrockCalcDetails object");
            }
            
            HoleID = fcd.HoleID;
            IsMeasured = fcd.IsMeasured;
            this.Burden = fcd.Burden;
            Stemming = fcd.Stemming;

            BurdenRange = fcd.BurdenRange;
            EjectionRange = fcd.EjectionRange;
            CrateringRange = fcd.CrateringRange;
        }
        #endregion
    }
}
