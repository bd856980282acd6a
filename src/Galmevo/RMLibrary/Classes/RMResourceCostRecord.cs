using System;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Calnoza.Utils.IO;
using static QuateLio.UndoManager;
using Galmevo.RMLibrary.Properties;
using QuateLio;
using Calnoza.Utils;

namespace Galmevo.RMLibrary.Classes
{
    /// <summary>
    /// RM resource cost record
    /// </summary>
    [XSerializable]
    public class RMResourceCostRecord : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Gets the resource ID - a GRID if it is an ISResource or an RID if it is an explosive
        /// </summary>
        public string ResourceID 
        { 
            get { return _ResourceID; }
            set { _ResourceID = value; }
        }
        /// <summary>
        /// Records made with the default constructor start with empty strings, so values that are
        /// missing from XML read back as empty rather than null.
        /// </summary>
        private string _ResourceID = "";

        /// <summary>
        /// Gets the resource display name
        /// </summary>
        public string ResourceDisplayName
        {
            get { return _ResourceDisplayName; }
        }
        private string _ResourceDisplayName = "";

        /// <summary>
        /// Gets the resource cost
        /// </summary>
        public double Cost
        {
            get { return _Cost; }
            set { _Cost = value; }
        }
        /// <summary>
        /// Cost is the only value besides the ID that can be changed after construction; the
        /// display name and unit are set only by the constructor, by reading XML or by assignment.
        /// </summary>
        double _Cost;

        /// <summary>
        /// Gets the resource cost units stringified
        /// </summary>
        public string Unit
        {
            get { return _Unit; }
        }
        private string _Unit = "";

        //-------------------- Construction -------------------------

        /// <summary>
        /// Construction
        /// </summary>
        public RMResourceCostRecord()
        {
        }

        /// <summary>
        /// Construction
        /// </summary>
        /// <param name="resourceID">The resource ID associated with this resource</param>
        /// <param name="resourceName">The display name</param>
        /// <param name="cost">The cost</param>
        /// <param name="aUnit">The cost unit</param>
        public RMResourceCostRecord(string resourceID, string resourceName, double cost, string aUnit)
        {
            _ResourceID = resourceID;
            _ResourceDisplayName = resourceName;
            _Cost = cost;
            _Unit = aUnit;
        }

        //-------------------- XMLSerializable -------------------------

        /// <summary>
        /// IXmlSerializable implementation
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return null;
        } 

        /// <summary>
        /// IXmlSerializable implementation
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            var tr = reader as XmlExtendedReader;
            // Each value read uses the current field as its default when the element is missing.
            _ResourceID = tr.ReadString(@"ResourceID", _ResourceID);
            _ResourceDisplayName = tr.ReadString(@"DisplayName", _ResourceDisplayName);
            _Cost = tr.ReadDouble(@"Cost", _Cost);
            _Unit = tr.ReadString(@"Unit", _Unit);
        }

        /// <summary>
        /// IXmlSerializable implementation
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            var tw = writer as XmlExtendedWriter;
            tw.WriteValue(@"ResourceID", _ResourceID);
            tw.WriteValue(@"DisplayName", _ResourceDisplayName);
            tw.WriteValue(@"Cost", _Cost);
            tw.WriteValue(@"Unit", _Unit);
        }

        //------------------- IAssignData -----------------------

        /// <summary>
        /// Assigns data
        /// </summary>
        /// <param name="anObj"></param>
        /// <param name="assignType"></param>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            RMResourceCostRecord aValue = anObj as RMResourceCostRecord;
            if (aValue == null) throw new ArgumentException(@"Attempted AssignData from non RMResourceCostRecord object");
            _ResourceID = aValue._ResourceID;
            _ResourceDisplayName = aValue._ResourceDisplayName;
            _Cost = aValue._Cost;
            _Unit = aValue._Unit;
        }

        //----------------------- Implementation -------------------------

        /// <summary>
        /// Clones a deep copy of the RMResourceCostRecord record
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            RMResourceCostRecord aRecord = new RMResourceCostRecord();
            aRecord.AssignData(this, AssignDataType.Clone);
            return aRecord;
        }
    }
}
