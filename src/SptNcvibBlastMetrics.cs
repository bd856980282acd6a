// Types of the spt_ncvib schema (http://www.galmevo.com/namespaces/spt_ncvib) for a tunnel blast's
// metrics and its transform, written from what the NCVIB data interface of 016 fills in.
using System;
using System.Xml.Serialization;

public partial class SptNcvibData
{
    public Blis4Matrix BlastTransform { get; set; }
    public BlisBlastMetrics BlastMetrics { get; set; }
}

/// <summary>A 4x4 matrix stored by columns.</summary>
[XmlType(Namespace = "http://www.galmevo.com/namespaces/spt_ncvib")]
public partial class Blis4Matrix
{
    public Blis4Vector col0 { get; set; }
    public Blis4Vector col1 { get; set; }
    public Blis4Vector col2 { get; set; }
    public Blis4Vector col3 { get; set; }
}

[XmlType(Namespace = "http://www.galmevo.com/namespaces/spt_ncvib")]
public partial class Blis4Vector
{
    public double x { get; set; }
    public double y { get; set; }
    public double z { get; set; }
    public double w { get; set; }
}

/// <summary>Summary figures of one blast: holes, charges, initiation, size, loading times and notes.</summary>
[XmlType(Namespace = "http://www.galmevo.com/namespaces/spt_ncvib")]
public partial class BlisBlastMetrics
{
    public BlisBlastMetricsHole Hole { get; set; }
    public BlisBlastMetricsCharge Charge { get; set; }
    public BlisBlastMetricsInitiation Initiation { get; set; }
    public BlisBlastMetricsSize Size { get; set; }
    public BlisBlastMetricsLoadEvent LoadEvent { get; set; }
    public BlisBlastMetricsNote Note { get; set; }
}

/// <summary>Hole count and the ranges of depth, diameter and spacing.</summary>
[XmlType(AnonymousType = true, Namespace = "http://www.galmevo.com/namespaces/spt_ncvib")]
public partial class BlisBlastMetricsHole
{
    public int NumberOfHoles { get; set; }
    [XmlIgnore]
    public bool NumberOfHolesSpecified { get; set; }
    public double HoleDepthMin { get; set; }
    [XmlIgnore]
    public bool HoleDepthMinSpecified { get; set; }
    public double HoleDepthMax { get; set; }
    [XmlIgnore]
    public bool HoleDepthMaxSpecified { get; set; }
    public double HoleDiameterMin { get; set; }
    [XmlIgnore]
    public bool HoleDiameterMinSpecified { get; set; }
    public double HoleDiameterMax { get; set; }
    [XmlIgnore]
    public bool HoleDiameterMaxSpecified { get; set; }
    public double HoleSpacingMin { get; set; }
    [XmlIgnore]
    public bool HoleSpacingMinSpecified { get; set; }
    public double HoleSpacingMax { get; set; }
    [XmlIgnore]
    public bool HoleSpacingMaxSpecified { get; set; }
}

/// <summary>Charge per hole, charges per hole, explosive, maximum instantaneous charge, powder factor and total.</summary>
[XmlType(AnonymousType = true, Namespace = "http://www.galmevo.com/namespaces/spt_ncvib")]
public partial class BlisBlastMetricsCharge
{
    public double ChargePerHoleMin { get; set; }
    [XmlIgnore]
    public bool ChargePerHoleMinSpecified { get; set; }
    public double ChargePerHoleMax { get; set; }
    [XmlIgnore]
    public bool ChargePerHoleMaxSpecified { get; set; }
    public int ChargesPerHole { get; set; }
    [XmlIgnore]
    public bool ChargesPerHoleSpecified { get; set; }
    public string Explosive { get; set; }
    public double MaxMIC { get; set; }
    [XmlIgnore]
    public bool MaxMICSpecified { get; set; }
    public double PowderFactor { get; set; }
    [XmlIgnore]
    public bool PowderFactorSpecified { get; set; }
    public double TotalExplosives { get; set; }
    [XmlIgnore]
    public bool TotalExplosivesSpecified { get; set; }
}

/// <summary>The initiation system used (EBS or pyrotechnic).</summary>
[XmlType(AnonymousType = true, Namespace = "http://www.galmevo.com/namespaces/spt_ncvib")]
public partial class BlisBlastMetricsInitiation
{
    public string InitiationSystem { get; set; }
}

/// <summary>Face area, blasted rock, blast volume and tunnel height.</summary>
[XmlType(AnonymousType = true, Namespace = "http://www.galmevo.com/namespaces/spt_ncvib")]
public partial class BlisBlastMetricsSize
{
    public double Area { get; set; }
    [XmlIgnore]
    public bool AreaSpecified { get; set; }
    public double BlastedRock { get; set; }
    public double BlastVolume { get; set; }
    [XmlIgnore]
    public bool BlastVolumeSpecified { get; set; }
    public double TunnelHeight { get; set; }
    [XmlIgnore]
    public bool TunnelHeightSpecified { get; set; }
}

/// <summary>When loading started and ended.</summary>
[XmlType(AnonymousType = true, Namespace = "http://www.galmevo.com/namespaces/spt_ncvib")]
public partial class BlisBlastMetricsLoadEvent
{
    public DateTime StartLoading { get; set; }
    [XmlIgnore]
    public bool StartLoadingSpecified { get; set; }
    public DateTime EndLoading { get; set; }
    [XmlIgnore]
    public bool EndLoadingSpecified { get; set; }
}

/// <summary>The round notes.</summary>
[XmlType(AnonymousType = true, Namespace = "http://www.galmevo.com/namespaces/spt_ncvib")]
public partial class BlisBlastMetricsNote
{
    public string Notes { get; set; }
}
