using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;

namespace Galmevo.SPCommon.Classes
{
	/// <summary>
	/// Summary description for SPAttachment.
	/// </summary>
	/// 
	[XSerializable]
	public class SPAttachment : IXmlSerializable
	{
		private string _CreatedBy = null;
		private Guid _Guid = System.Guid.Empty;
		private String _Name = "";
		private String _Filename = "";
		private DateTime _LastModified = DateTime.MinValue;
		private Guid _Reference = System.Guid.Empty;

		#region Constructors
		public SPAttachment()
		{
			// Every new attachment gets a fresh GUID; ReadXml replaces it with the stored one.
			_Guid = System.Guid.NewGuid();
		}
		public SPAttachment(string filename) : this()
		{
			_Filename = filename;
		}
		#endregion

		#region Properties
		public Guid Guid
		{
			get { return _Guid; }
			set { _Guid = value; }
		}
		public String Filename
		{
			get { return _Filename; }
			set { _Filename = value; }
		}
		public String Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		public DateTime LastModified
		{
			get { return _LastModified; }
			set { _LastModified = value; }
		}
		public string CreatedBy
		{
			get { return _CreatedBy; }
			set { _CreatedBy = value; }
		}
		#endregion
		#region Methods
		public override string ToString()
		{
			return _Filename;
		}
		#endregion

		#region IXmlSerializable Members
		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			XmlExtendedReader xr = (XmlExtendedReader)reader;

			_Guid = xr.ReadGuid("Guid");
			_Name = xr.ReadString("Name", _Name);
			_Filename = xr.ReadString("Filename", _Filename);
			_LastModified = xr.ReadDateTime("LastModified", _LastModified);
			_CreatedBy = xr.ReadString("CreatedBy", _CreatedBy);
			// This would be a GUID that was stamped on image. 
			// If images were replicated we should search for same GUID instead of adding another instance with each reprocess
			_Reference = xr.ReadGuid("Reference");
		}

		public void WriteXml(XmlWriter writer)
		{
			XmlExtendedWriter xw = (XmlExtendedWriter)writer;

			xw.WriteValue("Guid", _Guid);
			xw.WriteValue("Name", _Name);
			xw.WriteValue("Filename", _Filename);
			xw.WriteValue("LastModified", _LastModified);
			xw.WriteValue("CreatedBy", _CreatedBy);
			// This would be a GUID that was stamped on image. 
			// If images were replicated we should search for same GUID instead of adding another instance with each reprocess
			xw.WriteValue("Reference", _Reference);
		}
		#endregion
	}
}
