// Types of the blis data schema (http://www.galmevo.com/namespaces/blis) that the generated classes
// of BlisData.cs and ShotplusBlisData.cs refer to, with the members their callers use.
using System.Xml.Serialization;

/// <summary>The root of a BlisData.Xml document: one blast.</summary>
[XmlType(AnonymousType = true, Namespace = "http://www.galmevo.com/namespaces/blis")]
[XmlRoot(Namespace = "http://www.galmevo.com/namespaces/blis", IsNullable = false)]
public partial class BlisBlastData
{
    public BlastIdentification BlastIdentification { get; set; }
    public BlastDescription BlastDescription { get; set; }
    public BlisBlastDataBlastDomains BlastDomains { get; set; }
    public BlisPolygon BlastBounds { get; set; }
    public BlisBlastDataHoles Holes { get; set; }
    public BlisBlastDataHorizons Horizons { get; set; }
    public BlisBlastDataHoleTypes HoleTypes { get; set; }
    public BlisBlastDataMaterialTypes MaterialTypes { get; set; }
    public BlisBlastDataTieTypes TieTypes { get; set; }
    public BlisBlastDataTieTable TieTable { get; set; }
    public BlisBlastDataLeadins Leadins { get; set; }
    public BlisBlastDataUsageDesign UsageDesign { get; set; }
    public BlisBlastDataUsageActual UsageActual { get; set; }
    public BlisBlastDataFiringTimes FiringTimes { get; set; }
    public BlisBlastDataToeLine ToeLine { get; set; }
    public BlisBlastDataCrestLine CrestLine { get; set; }
    public BlisBlastDataAnnotation Annotation { get; set; }
    public BlisBlastDataInactiveMiningZone InactiveMiningZone { get; set; }
    public BlisBlastDataTimingLines TimingLines { get; set; }
}

/// <summary>Who made the blast file, with what, and when the blast fires.</summary>
[XmlType(Namespace = "http://www.galmevo.com/namespaces/blis")]
public partial class BlastIdentification
{
    public string Filename { get; set; }
    public string SPGuid { get; set; }
    public string BlastTrackId { get; set; }
    public string BlastTitle { get; set; }
    public string Author { get; set; }
    public string Description { get; set; }
    public string Application { get; set; }
    public string Version { get; set; }
    /// <summary>UTC firing time as XML date-time text.</summary>
    public string FiringTime { get; set; }
    [XmlElement(DataType = "base64Binary")]
    public byte[] Thumbnail { get; set; }
    /// <summary>Bearing of the plan's up direction, radians.</summary>
    public double PlanBearing { get; set; }
    [XmlIgnore]
    public bool PlanBearingSpecified { get; set; }
}

/// <summary>A local (site grid) coordinate.</summary>
[XmlType(Namespace = "http://www.galmevo.com/namespaces/blis")]
public partial class BlisCoordinates
{
    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }
}

/// <summary>A polyline or, when closed, a polygon of local coordinates.</summary>
[XmlType(Namespace = "http://www.galmevo.com/namespaces/blis")]
public partial class BlisPolygon
{
    [XmlElement("Coordinate")]
    public BlisCoordinates[] Coordinate { get; set; }
    [XmlAttribute]
    public bool IsClosed { get; set; }
}

/// <summary>A piece of annotation text placed on the plan.</summary>
[XmlType(Namespace = "http://www.galmevo.com/namespaces/blis")]
public partial class BlisTextItem
{
    public BlisCoordinates Coordinates { get; set; }
    public string Text { get; set; }
    public double Size { get; set; }
    /// <summary>Angle of the text, radians.</summary>
    public double Angle { get; set; }
    [XmlIgnore]
    public bool AngleSpecified { get; set; }
    /// <summary>"A,R,G,B".</summary>
    public string Color { get; set; }
}

/// <summary>A horizon, hole type or material type of the blast.</summary>
[XmlType(Namespace = "http://www.galmevo.com/namespaces/blis")]
public partial class BlisHorizonType
{
}

/// <summary>A polygon of WGS84 coordinates.</summary>
[XmlType(Namespace = "http://www.galmevo.com/namespaces/blis")]
public partial class BlisGeoPolygon
{
}

/// <summary>A WGS84 coordinate.</summary>
[XmlType(Namespace = "http://www.galmevo.com/namespaces/blis")]
public partial class BlisGeoCoordinate
{
}

/// <summary>An electronic (EBS) timing line.</summary>
[XmlType(Namespace = "http://www.galmevo.com/namespaces/blis")]
public partial class BlisEbsTimingLine
{
}

/// <summary>The decks actually loaded into a hole.</summary>
[XmlType(Namespace = "http://www.galmevo.com/namespaces/blis")]
public partial class BlisActualLoadingData
{
    [XmlElement("Deck")]
    public BlisActualDeckData[] Decks { get; set; }
}

/// <summary>A deck as loaded, with how far its weight is off the design.</summary>
[XmlType(Namespace = "http://www.galmevo.com/namespaces/blis")]
public partial class BlisActualDeckData : BlisDeckData
{
    public double WeightVariance { get; set; }
    [XmlIgnore]
    public bool WeightVarianceSpecified { get; set; }
}

/// <summary>A hole's measured or design profile.</summary>
[XmlType(Namespace = "http://www.galmevo.com/namespaces/blis")]
public partial class BlisProfile
{
}

/// <summary>The strata a hole intercepts.</summary>
[XmlType(Namespace = "http://www.galmevo.com/namespaces/blis")]
public partial class BlisInterceptsData
{
}
