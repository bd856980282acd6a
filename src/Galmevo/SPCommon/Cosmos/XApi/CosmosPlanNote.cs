/*
 * Holds one free-text note attached to a plan, capped at MAX_LENGTH characters. It also records
 * the site and plan it belongs to, who wrote it on which device and equipment, and its sync state
 * with Cosmos. The constructor that takes text and the Note setter both truncate, while ReadXml
 * and AssignData assign the field directly. SentToCosmos and ReadFromCosmos drive IsReadOnly, and
 * ToString gives a one-line summary built from RemoveWhitespace. Clone goes through AssignData, so
 * a clone keeps the same Id.
 */
using System;
using System.Linq;
using Cosmos.Holes.Contracts.Get;
using Calnoza.Utils.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Galmevo.SPCommon.Cosmos.XApi
{
    [XSerializable]
    public class CosmosPlanNote : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Shared by every instance and applied only when a note is set through the constructor or
        /// the Note setter; text already stored is not shortened again if this value changes.
        /// </summary>
        public static int MAX_LENGTH = 1000;

        public CosmosPlanNote()
        { }
        public CosmosPlanNote(string note)
          : this()
        {
            // A 1500-character note keeps only characters 0 to 999; the note must not be null,
            // since its Length is read.
            _Note = note.Length <= MAX_LENGTH ? note : note.Substring(0, MAX_LENGTH);
        }
        #region Properties
        private bool _SentToCosmos = false;
        public bool SentToCosmos
        {
            get { return _SentToCosmos; }
            set { _SentToCosmos = value; }
        }

        private bool _ReadFromCosmos = false;
        public bool ReadFromCosmos
        {
            get { return _ReadFromCosmos; }
            set { _ReadFromCosmos = value; }
        }

        private string _Note = string.Empty;
        public string Note
        {
            get { return _Note; }
            // Same truncation as the constructor; assigning null throws, because Length is read
            // before anything is stored.
            set { _Note = value.Length <= MAX_LENGTH ? value : value.Substring(0, MAX_LENGTH); }
        }

        /// <summary>
        /// Each new instance gets a fresh Guid; ReadXml and AssignData overwrite it, so loaded and
        /// cloned notes keep the source's identity.
        /// </summary>
        private Guid _Id = Guid.NewGuid();
        public Guid Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private System.Guid? _SiteId;
        public System.Guid? SiteId
        {
            get { return _SiteId; }
            set { _SiteId = value; }
        }

        private System.Guid? _PlanId;
        public System.Guid? PlanId
        {
            get { return _PlanId; }
            set { _PlanId = value; }
        }

        private bool _IsDeleted = false;
        public bool IsDeleted
        {
            get { return _IsDeleted; }
            set { _IsDeleted = value; }
        }

        private String _UserName = String.Empty;
        public String UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        private System.Guid? _DeviceId;
        public System.Guid? DeviceId
        {
            get { return _DeviceId; }
            set { _DeviceId = value; }
        }

        private String _DeviceName = String.Empty;
        public String DeviceName
        {
            get { return _DeviceName; }
            set { _DeviceName = value; }
        }

        private String _EquipmentName = String.Empty;
        public String EquipmentName
        {
            get { return _EquipmentName; }
            set { _EquipmentName = value; }
        }

        /// <summary>
        /// Both timestamps default to the local time at construction, so a note built in code
        /// carries its creation time until they are set otherwise.
        /// </summary>
        private DateTime _TimeOccurred = DateTime.Now;
        public DateTime TimeOccurred
        {
            get { return _TimeOccurred; }
            set { _TimeOccurred = value; }
        }

        private DateTime _TimeReceived = DateTime.Now;
        public DateTime TimeReceived
        {
            get { return _TimeReceived; }
            set { _TimeReceived = value; }
        }
        #endregion Properties
        public override string ToString()
        {
            // A note containing line breaks becomes one line. At most its first 40 characters are
            // shown, followed by the user name, the device name, and the current culture's short
            // date and short time of TimeOccurred, all joined with " | ".
            string noteShortVersion = RemoveWhitespace();
            return string.Join(" | ", noteShortVersion.Substring(0, Math.Min(40, noteShortVersion.Length)), _UserName, _DeviceName, _TimeOccurred.ToString("d"), _TimeOccurred.ToString("t"));
        }
        public bool IsReadOnly
        {
            get {
                // A note counts as read-only once it has come from Cosmos or been sent to it; the
                // two flags are independent, so either one alone is enough.
                return _ReadFromCosmos || _SentToCosmos;            
            }
        }
        public string RemoveWhitespace()
        {
            char[] charArray = { '\r', '\t', '\n' };
            // Replaces carriage returns, tabs and line feeds with spaces, one character type per
            // pass, so the length is unchanged: a carriage return followed by a line feed becomes
            // two spaces, and ordinary spaces are left alone.
            return charArray.Aggregate(_Note, (c1, c2) => c1.Replace(c2, ' '));
        }
        #region IXmlSerializable
        public object Clone()
        {
            CosmosPlanNote newObj = new CosmosPlanNote();
            newObj.AssignData(this);
            return newObj;
        }
        public XmlSchema GetSchema()
        {
            return null;
        }
        public void ReadXml(XmlReader reader)
        {
            XmlExtendedReader xmlReader = reader as XmlExtendedReader;
            _SentToCosmos = xmlReader.ReadBool("SentToCosmos", _SentToCosmos);
            _ReadFromCosmos = xmlReader.ReadBool("ReadFromCosmos", _ReadFromCosmos);
            // The note is stored without going through the setter, so a saved note is loaded at
            // full length even if it exceeds MAX_LENGTH.
            _Note = xmlReader.ReadString("Note", _Note);
            _Id = xmlReader.ReadGuid("Id");
            _SiteId = xmlReader.ReadNullableGuid("SiteId");
            _PlanId = xmlReader.ReadNullableGuid("PlanId");
            _IsDeleted = xmlReader.ReadBool("IsDeleted", _IsDeleted);
            _UserName = xmlReader.ReadString("UserName", _UserName);
            _DeviceId = xmlReader.ReadNullableGuid("DeviceId");
            _DeviceName = xmlReader.ReadString("DeviceName", _DeviceName);
            _EquipmentName = xmlReader.ReadString("EquipmentName", _EquipmentName);
            // Unlike most of the other reads, the two timestamps are read without passing the
            // current value as a fallback.
            _TimeOccurred = xmlReader.ReadDateTime("TimeOccurred");
            _TimeReceived = xmlReader.ReadDateTime("TimeReceived");
        }
        public void WriteXml(XmlWriter writer)
        {
            XmlExtendedWriter xmlWriter = writer as XmlExtendedWriter;
            // Writes the same element names that ReadXml reads, so the two methods must change
            // together.
            xmlWriter.WriteValue("SentToCosmos", _SentToCosmos);
            xmlWriter.WriteValue("ReadFromCosmos", _ReadFromCosmos);
            xmlWriter.WriteValue("Note", _Note);
            xmlWriter.WriteValue("Id", _Id);
            xmlWriter.WriteValue("SiteId", _SiteId);
            xmlWriter.WriteValue("PlanId", _PlanId);
            xmlWriter.WriteValue("IsDeleted", _IsDeleted);
            xmlWriter.WriteValue("UserName", _UserName);
            xmlWriter.WriteValue("DeviceId", _DeviceId);
            xmlWriter.WriteValue("DeviceName", _DeviceName);
            xmlWriter.WriteValue("EquipmentName", _EquipmentName);
            xmlWriter.WriteValue("TimeOccurred", _TimeOccurred);
            xmlWriter.WriteValue("TimeReceived", _TimeReceived);
        }
        public void AssignData(object anObj)
        {
            CosmosPlanNote cosmosPlanNote = anObj as CosmosPlanNote;
            if (cosmosPlanNote == null)
                throw new Exception("CosmosPlanNote.AssignData anObj is not a CosmosPlanNote");
            // Copies every field, including Id and both sync flags, so a clone is read-only
            // whenever the original is.
            _SentToCosmos = cosmosPlanNote._SentToCosmos;
            _ReadFromCosmos = cosmosPlanNote._ReadFromCosmos;
            _Note = cosmosPlanNote._Note;
            _Id = cosmosPlanNote._Id;
            _SiteId = cosmosPlanNote._SiteId;
            _PlanId = cosmosPlanNote._PlanId;
            _IsDeleted = cosmosPlanNote._IsDeleted;
            _UserName = cosmosPlanNote._UserName;
            _DeviceId = cosmosPlanNote._DeviceId;
            _DeviceName = cosmosPlanNote._DeviceName;
            _EquipmentName = cosmosPlanNote._EquipmentName;
            _TimeOccurred = cosmosPlanNote._TimeOccurred;
            _TimeReceived = cosmosPlanNote._TimeReceived;
        }
        #endregion
    }
}
