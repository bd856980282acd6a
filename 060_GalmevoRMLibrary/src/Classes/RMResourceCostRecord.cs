#region Using
using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

using Calnoza.Utils.IO;

using QuateLio;
#endregion

namespace Galmevo.RMLibrary.Classes
{
    /// <summary>
    /// Represents a single resource Cost Record
    /// </summary>
    [XSerializable]
    public class RMResourceCostRecord : IXmlSerializable, ICloneable 
    {

        /// <summary>
        /// Cost is in the currency and unit held in Unit, e.g. per item or per length.
        /// </summary>
        private double _Cost = 0.0;

        /// <summary>
        /// ID associated with the resource
        /// </summary>
        public string ResourceID { get => _ResourceID; set => _ResourceID = value; }
        private string _ResourceID = "";
        
        /// <summary>
        /// Display name of the resource
        /// </summary>
        public string ResourceDisplayName { get => _ResourceDisplayName; }
        private string _ResourceDisplayName = "";

        /// <summary>
        /// User entered cost of the resource
        /// </summary>
        public double Cost { get => _Cost; set => _Cost = value; }

        /// <summary>
        /// The unit for the Cost 
        /// </summary>
        public string Unit { get => _Unit; }
        private string _Unit = "";

        /// <summary>
        /// Constructor
        /// </summary>
        public RMResourceCostRecord()
        {

        }

        /// <summary>
        /// Construct a new instance
        /// </summary>
        public RMResourceCostRecord(string resourceID, string resourceName, double cost, string aUnit)
        {
            this._ResourceID = resourceID;
            this._ResourceDisplayName = resourceName;
            this._Cost = cost;
            this._Unit = aUnit;
        }

        /// <summary>
        /// Get the schema
        /// </summary>
        /// <returns>Always NULL</returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Read the data from the reader
        /// </summary>
        /// <param name="reader">XML reader</param>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            var tr = reader as XmlExtendedReader;

            // Each read passes the current value as the default, so a missing element keeps the
            // field's prior value.
            this._ResourceID = tr.ReadString("ResourceID", this._ResourceID);
            this._ResourceDisplayName = tr.ReadString("DisplayName", this._ResourceDisplayName);
            this._Cost = tr.ReadDouble("Cost", this._Cost);
            this._Unit = tr.ReadString("Unit", this._Unit);
        }

        /// <summary>
        /// Write the data
        /// </summary>
        /// <param name="writer">The writer</param>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            var tw = writer as XmlExtendedWriter;

            // Element names here must stay the same as those used in ReadXml.
            tw.WriteValue("ResourceID", this._ResourceID);
            tw.WriteValue("DisplayName", this._ResourceDisplayName);
            tw.WriteValue("Cost", this._Cost);
            tw.WriteValue("Unit", this._Unit);
        }

        #region IClonable Members
        public void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            var rec = anObj as RMResourceCostRecord;
            if (rec == null)
                throw new ArgumentException("Attempted AssignData from non RMResourceCostRecord object");

            // Copies every field; strings are immutable, so this gives a full independent copy.
            this._ResourceID = rec._ResourceID;
            this._ResourceDisplayName = rec._ResourceDisplayName;
            this._Cost = rec._Cost;
            this._Unit = rec._Unit;
        }

        /// <summary>
        /// Clone of this object
        /// </summary>
        /// <returns>A clone</returns>
        public object Clone()
        {
            var dolly = new RMResourceCostRecord();
            dolly.AssignData(this, UndoManager.AssignDataType.Normal);
            return dolly;
        }
        #endregion

    }
}
