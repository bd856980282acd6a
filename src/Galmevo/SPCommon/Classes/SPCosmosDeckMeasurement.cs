/*
 * Wraps one deck measurement from the Cosmos holes API (its site, plan, hole and deck, which
 * property it records, the value, when it occurred and arrived, and the device, user and equipment
 * involved) in a form the application can copy and store as XML. The DeckMeasurement constructor
 * takes data from the API contract, AssignData and Clone copy between instances, and ReadXml and
 * WriteXml round-trip the same fields by name.
 */
using System;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using System.Xml.Serialization;
using Cosmos.Holes.Contracts.Get;
using System.Xml.Schema;
using System.Xml;
using static QuateLio.UndoManager;

namespace Galmevo.SPCommon.Classes
{
	[XSerializable]
	public class SPCosmosDeckMeasurement : ICloneable, IXmlSerializable
	{
		/// <summary>
		/// The constructor converts the API's property into this enum by numeric value, so each
		/// member's number must stay as it is; renumbering would change which property an incoming
		/// record maps to.
		/// </summary>
		public enum DeckPropertyEnum
		{
			Product = 1,
			Horizon = 2,
			Weight = 3,
			NotLoaded = 4,
			Length = 5,
			LoadedNotMeasured = 6,
			VariantProduct = 7,
			ItemCount = 8,		// the number of items (not weight or length) in a deck
		}

		public DeckPropertyEnum? Property { get; internal set; }
		public string Id { get; internal set; }
		public Guid? SiteId { get; internal set; }
		public Guid? PlanId { get; internal set; }
		public Guid? HoleId { get; internal set; }
		public string HoleName { get; internal set; }
		/// <summary>
		/// Null means no deck number, which is different from 0.
		/// </summary>
		public int? DeckNumber { get; set; } = null; //holes can have 0 decks
		public string Value { get; internal set; }

		//the originial UTC time from the device
		public DateTime? TimeOccurred { get; internal set; }
		
		/// <summary>
		/// Reads TimeOccurred.Value, so it throws InvalidOperationException when TimeOccurred is
		/// null. A Utc-kind 10:00 seen on a machine at UTC+2 comes back as 12:00 local.
		/// </summary>
		public DateTime? TimeOccurredLocal
		{
			get
			{
				return TimeOccurred.Value.ToLocalTime();
			}
		}

		//UTC time the record arrived at the cloud
		public DateTime? TimeReceived { get; internal set; }

		public Guid? DeviceId { get; internal set; }
		public string UserName { get; internal set; }
		public string DeviceName { get; internal set; }
		public string EquipmentName { get; internal set; }
		//values that can be derived from the data in this measurement
		public string AugmentedValue { get; set; } = null;

		public SPCosmosDeckMeasurement() { }

		/// <summary>
		/// AugmentedValue is not set here and stays null; only AssignData and ReadXml fill it.
		/// </summary>
		public SPCosmosDeckMeasurement(DeckMeasurement deckMeasurement) : this()
		{
			Property = (DeckPropertyEnum)deckMeasurement.Property;
			Id = deckMeasurement.Id;
			SiteId = deckMeasurement.SiteId;
			PlanId =deckMeasurement.PlanId;
			HoleId = deckMeasurement.HoleId;
			HoleName = deckMeasurement.HoleName;
			DeckNumber = deckMeasurement.DeckNumber;
			Value = deckMeasurement.Value;
			
			//api is returning local time but specfiying UTC - this fix will work until they fix the local/utc confusion
			TimeOccurred = DateTime.SpecifyKind(deckMeasurement.TimeOccurred, DateTimeKind.Utc);
			// TimeReceived is copied as is, whereas TimeOccurred above only has its Kind
			// relabelled as Utc, with its clock value unchanged.
			TimeReceived = deckMeasurement.TimeReceived;
			DeviceId = deckMeasurement.DeviceId;
			UserName = deckMeasurement.UserName;
			DeviceName = deckMeasurement.DeviceName;
			EquipmentName = deckMeasurement.EquipmentName;
		}

		#region ICloneable Members

		public object Clone()
		{
			var deckMeasurement = new SPCosmosDeckMeasurement();
			deckMeasurement.AssignData(this);
			return deckMeasurement;
		}

		/// <summary>
		/// Calls the two-argument overload with AssignDataType.Clone.
		/// </summary>
		public void AssignData(object anObj)
		{
			AssignData(anObj, AssignDataType.Clone);
		}

		/// <summary>
		/// Throws ArgumentException when anObj is null or not an SPCosmosDeckMeasurement. It copies
		/// every property, including AugmentedValue, which the API constructor leaves unset.
		/// Strings and nullable values are shared or copied by value, so the two instances share no
		/// mutable state.
		/// </summary>
		public void AssignData(object anObj, AssignDataType assignType)
		{
			SPCosmosDeckMeasurement deckMeasurement = anObj as SPCosmosDeckMeasurement;

			if (deckMeasurement == null)
				throw new ArgumentException("AssignData anObj is not a SPCosmosDeckMeasurement");

			Property = deckMeasurement.Property;
			Id = deckMeasurement.Id;
			SiteId = deckMeasurement.SiteId;
			PlanId = deckMeasurement.PlanId;
			HoleId = deckMeasurement.HoleId;
			HoleName = deckMeasurement.HoleName;
			DeckNumber = deckMeasurement.DeckNumber;
			Value = deckMeasurement.Value;
			AugmentedValue = deckMeasurement.AugmentedValue;
			TimeOccurred = deckMeasurement.TimeOccurred;
			TimeReceived = deckMeasurement.TimeReceived;
			DeviceId = deckMeasurement.DeviceId;
			UserName = deckMeasurement.UserName;
			DeviceName = deckMeasurement.DeviceName;
			EquipmentName = deckMeasurement.EquipmentName;
		}

		#endregion

		#region IXmlSerializable Members

		public XmlSchema GetSchema()
		{
			// In order to correctly serialize we do not return any schema.
			return null;
		}

		/// <summary>
		/// Requires an XmlExtendedReader. Unlike the blast classes, no fallback values are passed,
		/// and every property is taken from its element under the same names WriteXml uses.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			XmlExtendedReader xr = reader as XmlExtendedReader;

			Property = (DeckPropertyEnum)xr.ReadEnum("Property", typeof(DeckPropertyEnum));
			Id = xr.ReadString("Id");
			SiteId = xr.ReadGuid("SiteId");
			PlanId = xr.ReadGuid("PlanId");
			HoleId = xr.ReadGuid("HoleId");
			HoleName = xr.ReadString("HoleName");
			DeckNumber = xr.ReadNullableInt("DeckNumber");
			Value = xr.ReadString("Value");
			AugmentedValue = xr.ReadString("AugmentedValue");
			TimeOccurred = xr.ReadDateTime("TimeOccurred");
			TimeReceived = xr.ReadDateTime("TimeReceived");
			DeviceId = xr.ReadGuid("DeviceId");
			UserName = xr.ReadString("UserName");
			DeviceName = xr.ReadString("DeviceName");
			EquipmentName = xr.ReadString("EquipmentName");
		}

		/// <summary>
		/// Requires an XmlExtendedWriter. The nullable properties are passed to it as they are,
		/// including null.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			XmlExtendedWriter xw = writer as XmlExtendedWriter;

			xw.WriteValue("Property", Property);
			xw.WriteValue("Id", Id);
			xw.WriteValue("SiteId", SiteId);
			xw.WriteValue("PlanId", PlanId);
			xw.WriteValue("HoleId", HoleId);
			xw.WriteValue("HoleName", HoleName);
			xw.WriteValue("DeckNumber", DeckNumber);
			xw.WriteValue("Value", Value);
			xw.WriteValue("AugmentedValue", AugmentedValue);
			xw.WriteValue("TimeOccurred", TimeOccurred);
			xw.WriteValue("TimeReceived", TimeReceived);
			xw.WriteValue("DeviceId", DeviceId);
			xw.WriteValue("UserName", UserName);
			xw.WriteValue("DeviceName", DeviceName);
			xw.WriteValue("EquipmentName", EquipmentName);
		}

		#endregion
	}
}
