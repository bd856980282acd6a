/*
 * Describes an XTRA resource that adds a subtype and a code to the BaseResource fields. Both extra
 * fields are serialised and copied after the base fields, and ReadDatabase fills them from the
 * data interface. Its ID joins type, source, name and subtype, with no separate unpackaged form.
 */
using Calnoza.Utils.IO;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Galmevo.RMLibrary
{
    /// <summary>
    /// Extra type resources
    /// </summary>
    [XSerializable]
    public class ExtraResource : BaseResource, IXmlSerializable, IComparable
    {
        private string _SubType = "";
        private string _ICICode = "";

        public ExtraResource()
        {
            // XTRA becomes the first part of every ID built by GetRID.
            _ResType = "XTRA";
            _Abbrev = "";
            _Group = "";
        }

        public string SubType { get => _SubType; set => _SubType = value; }
        public string ICICode { get => _ICICode; set => _ICICode = value; }

        #region Serialising / Deserialising methods

        public override void ReadXml(XmlReader reader)
        {
            XmlExtendedReader r = reader as XmlExtendedReader;

            base.ReadXml(reader);
            _SubType = r.ReadString("SubType", _SubType);
            _ICICode = r.ReadString("ICICode", _ICICode);
        }

        public override void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter w = writer as XmlExtendedWriter;

            base.WriteXml(writer);
            w.WriteValue("SubType", _SubType);
            w.WriteValue("ICICode", _ICICode);
        }

        public override void AssignData(Object anObj, QuateLio.UndoManager.AssignDataType assignType)
        {
            ExtraResource spr = anObj as ExtraResource;
            // The type check runs before base.AssignData, so a wrong source throws without
            // changing anything.
            if (spr == null) throw new ArgumentException("Attempted AssignData from non ExtraResource object");

            base.AssignData(anObj, assignType);
            _SubType = spr._SubType;
            _ICICode = spr._ICICode;
        }

        public override object Clone()
        {
            var spr = new ExtraResource();
            // Copies through AssignData rather than MemberwiseClone, so base and extra fields are
            // set on a fresh instance.
            spr.AssignData(this);
            return spr;
        }

        public override string GetEditStr()
        {
            return String.Format("{0}\t{1}\t{2}", Properties.StrResources.stResource, Source, Abbrev);
        }

        public override string GetRID()
        {
            // Source S1, name N1 and subtype T1 give XTRA,S1,N1,T1.
            return _ResType + "," + Source + "," + Name + "," + _SubType;
        }

        public override string GetRIDNoPack()
        {
            return GetRID();
        }

        public override string GetGRID()
        {
            // Returns an empty string when no CosmosID is set.
            return CosmosID.HasValue ? CosmosID.Value.ToString() : "";
        }

        /// <summary>
        /// Read the database for this resource
        /// </summary>
        /// <returns>true if it was read OK</returns>
        public bool ReadDatabase()
        {
            // Looks up by _Source and _Name, writes the results back into the fields by ref and
            // returns the interface's success flag.
            return RMLibraryMgr.GetDataInterface().GetExtraData (_Source, _Name, ref _SubType, ref _Group, ref _Abbrev, ref _ICICode, ref _Cost, ref _ID);
        }
        #endregion
    }
}
