/*
 * Defines a custom resource: a BaseResource with ResType CUST and two extra text fields, a subtype
 * and ICICode. ReadXml and WriteXml handle both fields after the base fields and in the same
 * order, and AssignData copies both after the base data. GetRID and GetGRID build text identifiers
 * from Source, Name and CosmosID.
 */
using System;

using System.Xml;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using static QuateLio.UndoManager;
using Galmevo.RMLibrary.Forms;
using Galmevo.RMLibrary.Properties;
using QuateLio;

namespace Galmevo.RMLibrary
{
	[XSerializable]
	public class CustomResource : BaseResource
	{
		private string _SubType = "";
		public string SubType
		{
			get { return _SubType; }
			set { _SubType = value; }
		}

		private string _ICICode = "";
		public string ICICode
		{
			get { return _ICICode; }
			set { _ICICode = value; }
		}

		public CustomResource() : this("")
		{
			this.CosmosID = Guid.NewGuid();
		}

		public CustomResource(string subType)
		{
			this.CosmosID = Guid.NewGuid();
			SetType("CUST", subType);
		}

		public void SetType(string resType, string subType)
		{
			_ResType = resType;
			_SubType = subType;
		}

		public override string GetEditStr()
		{
			return string.Format("{0}\t{1}\t{2}", StrResources.stCustom, Source, Abbrev);
		}

		public override string GetRID()
		{
			// The result ends with an empty trailing field, e.g. Source X and Name Y give
			// CUST,X,Y, .
			return "CUST," + Source + "," + Name + ",";
		}

		public override string GetGRID()
		{
			return CosmosID.Value.ToString();
		}

		public override void ReadXml(XmlReader reader)
		{
			base.ReadXml(reader);

			XmlExtendedReader xr = reader as XmlExtendedReader;

			_ICICode = xr.ReadString("ICICode", _ICICode);
			_SubType = xr.ReadString("SubType", _SubType);

			//If the exisiting resource does not contain the CosmosID then create one.
			if (!this.CosmosID.HasValue)
			{
				// GetGRID reads CosmosID.Value, so a resource loaded without an ID needs one
				// before that call.
				this.CosmosID = Guid.NewGuid();
			}
		}

		public override void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);

			XmlExtendedWriter xw = writer as XmlExtendedWriter;
			xw.WriteValue("ICICode", _ICICode);
			xw.WriteValue("SubType", _SubType);
		}

		public override void AssignData(object anObj, AssignDataType assignType)
		{
			CustomResource a = anObj as CustomResource;
			// The check comes before base.AssignData, so a non-CustomResource throws before any
			// base field changes.
			if (a == null)
			{
				throw new ArgumentException("Attempted AssignData from non CustomResource object");
			}
			base.AssignData(anObj, assignType);
			_ICICode = a._ICICode;
			_SubType = a._SubType;
		}

		public override object Clone()
		{
			// The new instance gets ResType CUST and its own Guid from the constructor before
			// AssignData copies this one's data.
			CustomResource newCustomResource = new CustomResource();
			newCustomResource.AssignData(this);
			return newCustomResource;
		}
	}
}
