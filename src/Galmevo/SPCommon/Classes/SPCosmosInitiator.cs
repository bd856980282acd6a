/*
 * Holds one initiator placed in a hole: its product and variant identifiers, its depth, display
 * names and initiator type. It can be built from a HoleAccessory contract, copied through Clone
 * and AssignData, and saved or restored with WriteXml and ReadXml. Equals compares every field
 * exactly except depth, which may differ by less than 0.01.
 */
namespace Galmevo.SPCommon.Classes
{
  using System;
  using System.Xml.Schema;
  using System.Xml.Serialization;

  using Calnoza.Utils.IO;
  using Galmevo.CommonDesign.Interfaces;
  using static QuateLio.UndoManager;

  using XmlWriter = System.Xml.XmlWriter;
  using XmlReader = System.Xml.XmlReader;
  using global::Cosmos.Holes.Contracts.Get;

  [XSerializable]
  public class SPCosmosInitiator : IActualInitiatorClass, ICloneable, IXmlSerializable, IEquatable<SPCosmosInitiator>
  {
    public SPCosmosInitiator() { }

    /// <summary>
    /// Only the identifiers and depth come from the contract; ProductName, PackName, Abbreviation
    /// and InitiatorType keep their defaults until set elsewhere.
    /// </summary>
    public SPCosmosInitiator(HoleAccessory deckMeasurement)
        :this()
    {
      Id = deckMeasurement.Id;
      ProductId = deckMeasurement.ProductId;
      VariantId = deckMeasurement.VariantId;
      Depth = (double?)deckMeasurement.Depth;
    }

    public Guid? Id { get; internal set; }
    public Guid? ProductId { get; internal set; }
    public Guid? VariantId { get; internal set; }
    public double? Depth { get; set; }
    /// <summary>
    /// These three names start as "" rather than null, because Equals calls ProductName.Equals,
    /// PackName.Equals and Abbreviation.Equals on this instance's own values.
    /// </summary>
    public string ProductName { get; set; } = "";
    public string PackName { get; set; } = "";
    public string Abbreviation { get; set; } = "";
    public Galmevo.CommonDesign.ActualInitiatorType InitiatorType { get; set; }

    /// <summary> 
    /// Deep copy from source to destination </summary> 
    public object Clone()
    {
      var obj = new SPCosmosInitiator();
      obj.AssignData(this);
      return obj;
    }

    public void AssignData(object anObj)
    {
      AssignData(anObj, AssignDataType.Clone);
    }

    /// <summary>
    /// Throws for null or a different type, then overwrites all eight fields; assignType does not
    /// change what is copied.
    /// </summary>
    public void AssignData(object anObj, AssignDataType assignType)
    {
      var initiator = anObj as SPCosmosInitiator;
      if (initiator == null)
        throw new ArgumentException("AssignData anObj is not a SPCosmosInitiator");

      Id = initiator.Id;
      ProductId = initiator.ProductId;
      VariantId = initiator.VariantId;
      Depth = initiator.Depth;
      ProductName = initiator.ProductName;
      PackName = initiator.PackName;
      Abbreviation = initiator.Abbreviation;
      InitiatorType = initiator.InitiatorType;

    }

    #region IXmlSerializable Members

    public XmlSchema GetSchema()
    {
      return null;
    }

    public void ReadXml(XmlReader reader)
    {
      var xmlr = reader as XmlExtendedReader;

      Id = xmlr.ReadNullableGuid("Id");
      ProductId = xmlr.ReadNullableGuid("ProductId");
      VariantId = xmlr.ReadNullableGuid("VariantId");
      Depth = xmlr.ReadNullableDouble("Depth");
      // The current value is passed as the second argument, which is "" on a freshly constructed
      // instance.
      ProductName = xmlr.ReadString("ProductName", ProductName);
      PackName = xmlr.ReadString("PackName", PackName);
      Abbreviation = xmlr.ReadString("Abbreviation", Abbreviation);
      InitiatorType = (Galmevo.CommonDesign.ActualInitiatorType)xmlr.ReadEnum("InitiatorType", typeof(Galmevo.CommonDesign.ActualInitiatorType));
    }

    public void WriteXml(XmlWriter writer)
    {
      var xmlw = writer as XmlExtendedWriter;
      xmlw.WriteValue("Id", Id);
      xmlw.WriteValue("ProductId", ProductId);
      xmlw.WriteValue("VariantId", VariantId);
      xmlw.WriteValue("Depth", Depth);
      xmlw.WriteValue("ProductName", ProductName);
      xmlw.WriteValue("PackName", PackName);
      xmlw.WriteValue("Abbreviation", Abbreviation);
      xmlw.WriteValue("InitiatorType", InitiatorType);

    }
    #endregion

    #region IEquatable<SPCosmosInitiator> Members
    /// <summary>
    /// Strings are compared with string.Equals, which is ordinal and case-sensitive, and nullable
    /// Guids count as equal when both are null.
    /// </summary>
    public bool Equals(SPCosmosInitiator other)
    {
      if (other == null)
      {
        return false;
      }

      // Starts as true only when both depths are null or both are set; one null and one set gives
      // false.
      var depthEqual = Depth.HasValue.Equals(other.Depth.HasValue);
      if (Depth.HasValue && other.Depth.HasValue)
      {
        // Tolerance check: 2.004 and 2.012 differ by 0.008, so they are equal, whereas 2.00 and
        // 2.02 differ by 0.02, so they are not.
        depthEqual = Math.Abs(Depth.Value - other.Depth.Value) < 0.01;
      }

      return Id.Equals(other.Id)
        && ProductId.Equals(other.ProductId)
        && VariantId.Equals(other.VariantId)
        && ProductName.Equals(other.ProductName)
        && PackName.Equals(other.PackName)
        && Abbreviation.Equals(other.Abbreviation)
        && InitiatorType.Equals(other.InitiatorType) 
        && depthEqual;
    }

    #endregion
  }
}
