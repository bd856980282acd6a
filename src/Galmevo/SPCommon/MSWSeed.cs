using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using System.IO;
using Galmevo.SPCommon.Vibration;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Serializable, independant class which holds a Monte Carlo seed trace
    /// </summary>
    [XSerializable()]
    public class MSWSeed : IXmlSerializable
    {
        #region Public Properies

        /// <summary>
        /// The time offset to apply to the seed trace
        /// </summary>
        public double OffsetTime { get; set; }
        /// <summary>
        /// The distance reading associated with the seed
        /// </summary>
        public double Distance { get; set; }
        /// <summary>
        /// Z
        /// </summary>
        public double Elevation { get; set; }
        /// <summary>
        /// The Vibration data of the seed
        /// </summary>
        public VibrationArray SeedData
        {
            // The setter accepts null, and SaveToFile would then fail when it walks the data.
            get { return _SeedData; }
            set { _SeedData = value; }
        }
        /// <summary>
        /// The Filename
        /// </summary>
        public string SeedFileName { get; set; }

        #endregion Public Properies

        private VibrationArray _SeedData = new VibrationArray();

        #region Ctor

        /// <summary>
        /// Standard Constructor
        /// </summary>
        public MSWSeed()
        {
        }

        #endregion Ctor

        #region Methods

        /// <summary>
        /// Saves the seed data to a TRC file
        /// </summary>
        /// <param name="folder">The folder to save the file to</param>
        public void SaveToFile(string folder)
        {
            List<string> data = new List<string>();
            // Each sample becomes one tab-separated line: time, radial, transverse, vertical, with
            // six decimals.
            foreach (VibrationData v in _SeedData._Data)
            {
                // Formatting follows the current culture, so on a comma-decimal locale the numbers
                // are written with commas.
                data.Add(String.Format("{0:f6}\t{1:f6}\t{2:f6}\t{3:f6}",v._Time,v._Radial,v._Transverse,v._Vertical));
            }
            // Only the file-name part of SeedFileName is kept, so the trace always lands directly
            // in the target folder.
            string fileName = System.IO.Path.Combine(folder, System.IO.Path.GetFileName(SeedFileName));
            // WriteAllLines overwrites an existing file with the same name without asking.
            System.IO.File.WriteAllLines(fileName, data);
        }

        #endregion Methods

        #region IXmlSerializable Implementation

        /// <summary>
        /// Reads the XML
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            XmlExtendedReader r = reader as XmlExtendedReader;
            // Missing elements keep the current values, which are zero for a new seed.
            OffsetTime = r.ReadDouble("OffsetTime", OffsetTime);
            Distance = r.ReadDouble("Distance", Distance);
            Elevation = r.ReadDouble("Elevation", Elevation);
            // A missing SeedData element leaves the cast result in place of the default empty
            // array, so it may become null.
            _SeedData = (VibrationArray)r.ReadObjectValue("SeedData");
            SeedFileName = r.ReadString("SeedFileName", SeedFileName);
        }

        /// <summary>
        /// Writes the XML
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter w = writer as XmlExtendedWriter;
            w.WriteValue("OffsetTime", OffsetTime);
            w.WriteValue("Distance", Distance);
            w.WriteValue("Elevation", Elevation);
            // WriteXml and ReadXml must keep the same element names and order for files to
            // round-trip.
            w.WriteValue("SeedData", _SeedData);
            w.WriteValue("SeedFileName", SeedFileName);
        }

        /// <summary>
        /// No schema is provided
        /// </summary>
        /// <returns></returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        #endregion IXmlSerializable Implementation
    }
}
