/*
 * Holds one measurement taken on a hole, such as length, water depth or temperature, as a
 * value-string paired with an enum property code plus the site, plan, hole, device and user it
 * came from. Instances are filled from a HoleMeasurement contract, copied through Clone and
 * AssignData, or restored by ReadXml. WriteXml and ReadXml use the same element names in the same
 * order. DisplayProperty maps the enum code to a localized label from the string resources.
 */
namespace Galmevo.SPCommon.Classes
{
  using System;
  using System.Xml.Schema;
  using System.Xml.Serialization;

  using Calnoza.Utils.IO;
  using Galmevo.SPCommon.Properties;
  using static QuateLio.UndoManager;

  using XmlWriter = System.Xml.XmlWriter;
  using XmlReader = System.Xml.XmlReader;
  using System.Diagnostics.CodeAnalysis;
  using global::Cosmos.Holes.Contracts.Get;

  [XSerializable]
  [SuppressMessage("SonarCube", "S101:Types should be named in PascalCase", Justification = "Suppress due to changing will affect previous XML format")]
  public class SPCosmosHoleMeasurement : ICloneable, IXmlSerializable
  {
    /// <summary>
    /// Numbers are fixed and 10 to 12 are skipped, because the constructor casts the contract's
    /// numeric code straight into this enum and the XML stores it.
    /// </summary>
    public enum PropertyEnum
    {
      Length = 1,
      DepthToWater = 2,
      Diameter = 3,
      NotDrilled = 4,
      Temperature = 5,
      DepthToWetSides = 6,
      Collar = 7,
      InterceptA = 8,
      Abandoned = 9,
      PotentialMisfire = 13,
    }

    public SPCosmosHoleMeasurement() { }

    /// <summary>
    /// Copies each contract field one-to-one; TimeReceived is copied as is, while TimeOccurred is
    /// given a UTC kind.
    /// </summary>
    public SPCosmosHoleMeasurement(HoleMeasurement holeMeasurement)
      : this()
    {
      // A code with no named member, for example 11, still casts to an unnamed PropertyEnum value,
      // and GetDisplayProperty then returns "" for it.
      Property = (PropertyEnum)holeMeasurement.Property;
      Id = holeMeasurement.Id;
      SiteId = holeMeasurement.SiteId;
      PlanId = holeMeasurement.PlanId;
      HoleId = holeMeasurement.HoleId;
      HoleName = holeMeasurement.HoleName;
      Value = holeMeasurement.Value;
      // SpecifyKind only relabels the kind and does not shift the clock value, so a contract value
      // of 08:00 becomes 08:00 UTC, which TimeOccurredLocal then converts.
      TimeOccurred = DateTime.SpecifyKind(holeMeasurement.TimeOccurred, DateTimeKind.Utc);
      TimeReceived = holeMeasurement.TimeReceived;
      DeviceId = holeMeasurement.DeviceId;
      UserName = holeMeasurement.UserName;
      DeviceName = holeMeasurement.DeviceName;
      EquipmentName = holeMeasurement.EquipmentName;
    }
    
    public PropertyEnum? Property { get; internal set; }

    public string Id { get; internal set; }
    
    public Guid? SiteId { get; internal set; }

    public Guid? PlanId { get; internal set; }

    public Guid? HoleId { get; internal set; }

    public string HoleName { get; internal set; }

    public string Value { get; internal set; }

    public DateTime? TimeOccurred { get; internal set; }

    /// <summary>
    /// Reads TimeOccurred.Value, so TimeOccurred must be set before this is read; with a UTC kind,
    /// ToLocalTime shifts by the machine's current offset.
    /// </summary>
    public DateTime? TimeOccurredLocal => TimeOccurred.Value.ToLocalTime();

    public DateTime? TimeReceived { get; internal set; }

    public Guid? DeviceId { get; internal set; }

    public string UserName { get; internal set; }

    public string DeviceName { get; internal set; }

    public string EquipmentName { get; internal set; }

    public string DisplayProperty => GetDisplayProperty(Property);

    /// <summary>
    /// A null property or an enum value outside the switch both give an empty label rather than an
    /// exception.
    /// </summary>
    private string GetDisplayProperty(PropertyEnum? value)
    {
      if (!value.HasValue)
      {
        return "";
      }

      switch (value.Value)
      {
        case PropertyEnum.Length:
          return StrResources.stLength;
        case PropertyEnum.DepthToWater:
          return StrResources.stDepthToWater;
        case PropertyEnum.Diameter:
          return StrResources.stDiameter;
        case PropertyEnum.NotDrilled:
          return StrResources.stNotDrilled;
        case PropertyEnum.Temperature:
          return StrResources.stTemperature;
        case PropertyEnum.DepthToWetSides:
          return StrResources.stDepthToWetsides;
        case PropertyEnum.Collar:
          return StrResources.stCollar;
        case PropertyEnum.InterceptA:
          return StrResources.stInterceptA;
        case PropertyEnum.Abandoned:
          return StrResources.stAbandoned;
        case PropertyEnum.PotentialMisfire:
          return StrResources.stPotentialMisfire;
      }

      return "";
    }

    public object Clone()
    {
      var obj = new SPCosmosHoleMeasurement();
      obj.AssignData(this);
      return obj;
    }

    /// <summary>
    /// Defaults to AssignDataType.Clone so that callers with one argument get the same
    /// field-by-field copy that Clone uses.
    /// </summary>
    public void AssignData(object anObj)
    {
      AssignData(anObj, AssignDataType.Clone);
    }

    /// <summary>
    /// Throws when anObj is null or of another type, since the as-cast yields null in both cases;
    /// every property is then overwritten, so no value from the previous state survives.
    /// </summary>
    public void AssignData(object anObj, AssignDataType assignType)
    {
      var holeMeasurement = anObj as SPCosmosHoleMeasurement;
      if (holeMeasurement == null)
        throw new ArgumentException("AssignData anObj is not a SPCosmosHoleMeasurement");

      Property = holeMeasurement.Property;
      Id = holeMeasurement.Id;
      SiteId = holeMeasurement.SiteId;
      PlanId = holeMeasurement.PlanId;
      HoleId = holeMeasurement.HoleId;
      HoleName = holeMeasurement.HoleName;
      Value = holeMeasurement.Value;
      TimeOccurred = holeMeasurement.TimeOccurred;
      TimeReceived = holeMeasurement.TimeReceived;
      DeviceId = holeMeasurement.DeviceId;
      UserName = holeMeasurement.UserName;
      DeviceName = holeMeasurement.DeviceName;
      EquipmentName = holeMeasurement.EquipmentName;
    }

    public XmlSchema GetSchema()
    {
      return null;
    }

    /// <summary>
    /// The reader must be an XmlExtendedReader for the typed Read calls to work.
    /// </summary>
    public void ReadXml(XmlReader reader)
    {
      var xmlr = reader as XmlExtendedReader;

      // ReadEnum's result is cast straight to PropertyEnum, so Property is always given a value
      // after loading.
      Property = (PropertyEnum)xmlr.ReadEnum("Property", typeof(PropertyEnum));
      Id = xmlr.ReadString("Id");
      SiteId = xmlr.ReadGuid("SiteId");
      PlanId = xmlr.ReadGuid("PlanId");
      HoleId = xmlr.ReadGuid("HoleId");
      HoleName = xmlr.ReadString("HoleName");
      Value = xmlr.ReadString("Value");
      TimeOccurred = xmlr.ReadDateTime("TimeOccurred");
      TimeReceived = xmlr.ReadDateTime("TimeReceived");
      DeviceId = xmlr.ReadGuid("DeviceId");
      UserName = xmlr.ReadString("UserName");
      DeviceName = xmlr.ReadString("DeviceName");
      EquipmentName = xmlr.ReadString("EquipmentName");
    }

    /// <summary>
    /// The writer must be an XmlExtendedWriter; nullable values are passed as they are.
    /// </summary>
    public void WriteXml(XmlWriter writer)
    {
      var xmlw = writer as XmlExtendedWriter;

      xmlw.WriteValue("Property", Property);
      xmlw.WriteValue("Id", Id);
      xmlw.WriteValue("SiteId", SiteId);
      xmlw.WriteValue("PlanId", PlanId);
      xmlw.WriteValue("HoleId", HoleId);
      xmlw.WriteValue("HoleName", HoleName);
      xmlw.WriteValue("Value", Value);
      xmlw.WriteValue("TimeOccurred", TimeOccurred);
      xmlw.WriteValue("TimeReceived", TimeReceived);
      xmlw.WriteValue("DeviceId", DeviceId);
      xmlw.WriteValue("UserName", UserName);
      xmlw.WriteValue("DeviceName", DeviceName);
      xmlw.WriteValue("EquipmentName", EquipmentName);
    }
  }
}
