/*
 * Defines an accessory resource: a BaseResource with ResType ACC and one extra text field, the
 * subtype. Constructors and ReadXml give CosmosID a Guid, and ReadXml, WriteXml and AssignData
 * handle the subtype after the base data. GetRID and GetGRID build text identifiers from Source,
 * Name and CosmosID.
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
	public class AccessoryResource : BaseResource
	{
		private string _SubType = "";
		public string SubType
		{
			get { return _SubType; }
			set { _SubType = value; }
		}

		/// <summary>
		/// Chains to the subtype constructor with an empty subtype, so ResType is already ACC when
		/// this body runs.
		/// </summary>
		public AccessoryResource() : this("")
		{
			this.CosmosID = Guid.NewGuid();

		}
		public AccessoryResource(string subType)
		{
			this.CosmosID = Guid.NewGuid();
			SetType("ACC", subType);
		}

		public void SetType(string resType, string subType)
		{
			_ResType = resType;
			_SubType = subType;
		}

		public override string GetEditStr()
		{
			return string.Format("{0}\t{1}\t{2}", StrResources.stAccessory, Source, Abbrev);
		}

		public override string GetRID()
		{
			// The result ends with a comma and an empty fourth field, e.g. Source X and Name Y
			// give ACC,X,Y, .
			return "ACC," + Source + "," + Name + ",";
		}

		public override string GetGRID()
		{
			return CosmosID.Value.ToString();
		}

		public override void ReadXml(XmlReader reader)
		{
			base.ReadXml(reader);

			XmlExtendedReader xr = reader as XmlExtendedReader;

			_SubType = xr.ReadString("SubType", _SubType);

			//If the exisiting resource does not contain the CosmosID then create one.
			if (!this.CosmosID.HasValue)
			{
				// GetGRID reads CosmosID.Value, which would throw for a loaded resource left
				// without an ID.
				this.CosmosID = Guid.NewGuid();
			}
		}

		public override void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);

			XmlExtendedWriter xw = writer as XmlExtendedWriter;
			xw.WriteValue("SubType", _SubType);
		}

		public override void AssignData(object anObj, AssignDataType assignType)
		{
			AccessoryResource a = anObj as AccessoryResource;
			// The type check runs before base.AssignData, so a wrong object throws before any base
			// field is overwritten.
			if (a == null)
			{
				throw new ArgumentException("Attempted AssignData from non AccessoryResource object");
			}
			base.AssignData(anObj, assignType);
			_SubType = a._SubType;
		}

		public override object Clone()
		{
			AccessoryResource newAccessoryResource = new AccessoryResource();
			newAccessoryResource.AssignData(this);
			return newAccessoryResource;
		}
	}
}
