// Types of the spt_ncvib schema (http://www.galmevo.com/namespaces/spt_ncvib) that the generated
// classes of SPT_NCVIB_Data.cs and their callers refer to, with the members the callers use.
using System.Xml.Serialization;

/// <summary>The root of an NCVIB blast document (BlisData.Xml of an underground blast).</summary>
[XmlType(AnonymousType = true, Namespace = "http://www.galmevo.com/namespaces/spt_ncvib")]
[XmlRoot(Namespace = "http://www.galmevo.com/namespaces/spt_ncvib", IsNullable = false)]
public partial class SptNcvibData
{
    public int Version { get; set; }
    public BlastIdentification BlastIdentification { get; set; }
    public BlastDescription BlastDescription { get; set; }
    public SptNcvibDataBlastDomains BlastDomains { get; set; }
    public BlisPolygon Profile { get; set; }
    public SptNcvibDataHoles Holes { get; set; }
    public SptNcvibDataTieTypes TieTypes { get; set; }
    public SptNcvibDataTieTable TieTable { get; set; }
    public SptNcvibDataUsageDesign UsageDesign { get; set; }
    public SptNcvibDataFiringTimes FiringTimes { get; set; }
    public SptNcvibDataAnnotation Annotation { get; set; }
    public SptNcvibDataLeadins Leadins { get; set; }
}

/// <summary>The tunnel's line and whether local coordinates are used.</summary>
[XmlType(Namespace = "http://www.galmevo.com/namespaces/spt_ncvib")]
public partial class SptTunnelCoordinates
{
    public bool useLocal { get; set; }
    public BlisPolygon tunnelLine { get; set; }
}

/// <summary>The drawing layers of a project and the entities on them.</summary>
[XmlType(Namespace = "http://www.galmevo.com/namespaces/spt_ncvib")]
public partial class SptNcvibEntityOwner
{
    [XmlArrayItem("Layer", IsNullable = false)]
    public SptNcvibLayer[] Layers { get; set; }
    [XmlArrayItem("Entity", IsNullable = false)]
    public SptNcvibEntity[] Entities { get; set; }
}

[XmlType(Namespace = "http://www.galmevo.com/namespaces/spt_ncvib")]
public partial class SptNcvibLayer
{
    public int Id { get; set; }
    public string Name { get; set; }
    /// <summary>ARGB colour.</summary>
    public int Colour { get; set; }
}

/// <summary>A drawing entity on a layer.</summary>
[XmlType(Namespace = "http://www.galmevo.com/namespaces/spt_ncvib")]
[XmlInclude(typeof(SptNcvibCircleEntity))]
[XmlInclude(typeof(SptNcvibPointEntity))]
[XmlInclude(typeof(SptNcvibPolylineEntity))]
[XmlInclude(typeof(SptNcvibTextEntity))]
public partial class SptNcvibEntity
{
    public int layerId { get; set; }
}

[XmlType(Namespace = "http://www.galmevo.com/namespaces/spt_ncvib")]
public partial class SptNcvibCircleEntity : SptNcvibEntity
{
    public BlisCoordinates Coords { get; set; }
    public double Radius { get; set; }
}

[XmlType(Namespace = "http://www.galmevo.com/namespaces/spt_ncvib")]
public partial class SptNcvibPointEntity : SptNcvibEntity
{
    public BlisCoordinates Coords { get; set; }
}

[XmlType(Namespace = "http://www.galmevo.com/namespaces/spt_ncvib")]
public partial class SptNcvibPolylineEntity : SptNcvibEntity
{
    public BlisPolygon Polyline { get; set; }
}

[XmlType(Namespace = "http://www.galmevo.com/namespaces/spt_ncvib")]
public partial class SptNcvibTextEntity : SptNcvibEntity
{
    public BlisCoordinates Coords { get; set; }
    public string Text { get; set; }
}

/// <summary>A named point of interest (e.g. a monitor location).</summary>
[XmlType(Namespace = "http://www.galmevo.com/namespaces/spt_ncvib")]
public partial class NcvibPointOfInterest
{
    public string Name { get; set; }
    public BlisCoordinates Coords { get; set; }
}
