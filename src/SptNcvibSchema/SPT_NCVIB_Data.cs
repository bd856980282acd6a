using System.Xml.Serialization;

// The spt_ncvib schema's copies of BlisBlastDomainType and BlastDescription, which 019 defines more
// fully (GalmevoBlis/ShotplusBlisData.cs, BlisData.cs); the program uses 019's.
namespace SptNcvibSchema {
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.galmevo.com/namespaces/spt_ncvib")]
public class BlisBlastDomainType {
    
    private int indexField;
    
    private string nameField;
    
    private double angleField;
    
    private double diameterField;
    
    private double loadingTolField;
    
    private double stemmingMaxTolField;
    
    private bool stemmingMaxTolFieldSpecified;
    
    private double stemmingMinTolField;
    
    private bool stemmingMinTolFieldSpecified;
    
    private double powderFactorMaxTolField;
    
    private bool powderFactorMaxTolFieldSpecified;
    
    private double powderFactorMinTolField;
    
    private bool powderFactorMinTolFieldSpecified;

    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int Index {
        get {
            return this.indexField;
        }
        set {
            this.indexField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double Angle {
        get {
            return this.angleField;
        }
        set {
            this.angleField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double Diameter {
        get {
            return this.diameterField;
        }
        set {
            this.diameterField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double LoadingTol {
        get {
            return this.loadingTolField;
        }
        set {
            this.loadingTolField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double StemmingMaxTol {
        get {
            return this.stemmingMaxTolField;
        }
        set {
            this.stemmingMaxTolField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool StemmingMaxTolSpecified {
        get {
            return this.stemmingMaxTolFieldSpecified;
        }
        set {
            this.stemmingMaxTolFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double StemmingMinTol {
        get {
            return this.stemmingMinTolField;
        }
        set {
            this.stemmingMinTolField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool StemmingMinTolSpecified {
        get {
            return this.stemmingMinTolFieldSpecified;
        }
        set {
            this.stemmingMinTolFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double PowderFactorMaxTol {
        get {
            return this.powderFactorMaxTolField;
        }
        set {
            this.powderFactorMaxTolField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PowderFactorMaxTolSpecified {
        get {
            return this.powderFactorMaxTolFieldSpecified;
        }
        set {
            this.powderFactorMaxTolFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double PowderFactorMinTol {
        get {
            return this.powderFactorMinTolField;
        }
        set {
            this.powderFactorMinTolField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PowderFactorMinTolSpecified {
        get {
            return this.powderFactorMinTolFieldSpecified;
        }
        set {
            this.powderFactorMinTolFieldSpecified = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galmevo.com/namespaces/spt_ncvib")]
public class BlastDescription {
    
    private double volumeDesignField;
    
    private bool volumeDesignFieldSpecified;
    
    private double powderFactorDesignField;
    
    private bool powderFactorDesignFieldSpecified;
    
    private double energyFactorDesignField;
    
    private bool energyFactorDesignFieldSpecified;
    
    private bool isEBSField;
    
    private bool isEBSFieldSpecified;
    
    private BlisCoordinates blastCentreField;
    
    private double overlapTimeWindowField;
    
    private bool overlapTimeWindowFieldSpecified;
    
    private double mICField;
    
    private bool mICFieldSpecified;
    
    private string ruleSetNameField;
    
    private string ruleSetGuidField;

    public double VolumeDesign {
        get {
            return this.volumeDesignField;
        }
        set {
            this.volumeDesignField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool VolumeDesignSpecified {
        get {
            return this.volumeDesignFieldSpecified;
        }
        set {
            this.volumeDesignFieldSpecified = value;
        }
    }
    
    public double PowderFactorDesign {
        get {
            return this.powderFactorDesignField;
        }
        set {
            this.powderFactorDesignField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PowderFactorDesignSpecified {
        get {
            return this.powderFactorDesignFieldSpecified;
        }
        set {
            this.powderFactorDesignFieldSpecified = value;
        }
    }
    
    public double EnergyFactorDesign {
        get {
            return this.energyFactorDesignField;
        }
        set {
            this.energyFactorDesignField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EnergyFactorDesignSpecified {
        get {
            return this.energyFactorDesignFieldSpecified;
        }
        set {
            this.energyFactorDesignFieldSpecified = value;
        }
    }
    
    public bool IsEBS {
        get {
            return this.isEBSField;
        }
        set {
            this.isEBSField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool IsEBSSpecified {
        get {
            return this.isEBSFieldSpecified;
        }
        set {
            this.isEBSFieldSpecified = value;
        }
    }
    
    public BlisCoordinates BlastCentre {
        get {
            return this.blastCentreField;
        }
        set {
            this.blastCentreField = value;
        }
    }
    
    public double OverlapTimeWindow {
        get {
            return this.overlapTimeWindowField;
        }
        set {
            this.overlapTimeWindowField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool OverlapTimeWindowSpecified {
        get {
            return this.overlapTimeWindowFieldSpecified;
        }
        set {
            this.overlapTimeWindowFieldSpecified = value;
        }
    }
    
    public double MIC {
        get {
            return this.mICField;
        }
        set {
            this.mICField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MICSpecified {
        get {
            return this.mICFieldSpecified;
        }
        set {
            this.mICFieldSpecified = value;
        }
    }
    
    public string RuleSetName {
        get {
            return this.ruleSetNameField;
        }
        set {
            this.ruleSetNameField = value;
        }
    }
    
    public string RuleSetGuid {
        get {
            return this.ruleSetGuidField;
        }
        set {
            this.ruleSetGuidField = value;
        }
    }
}
} // end of SptNcvibSchema: copies of BlisBlastDomainType and BlastDescription

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/spt_ncvib")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.galmevo.com/namespaces/spt_ncvib", IsNullable=false)]
public class SptNcvibProjectData {
    
    private string projectIdField;
    
    private SptTunnelCoordinates tunnelCoordinatesField;
    
    private SptNcvibEntityOwner entitiesField;

    private NcvibPointOfInterest[] pointsOfInterestField;
    
    public string ProjectId {
        get {
            return this.projectIdField;
        }
        set {
            this.projectIdField = value;
        }
    }
    
    public SptTunnelCoordinates TunnelCoordinates {
        get {
            return this.tunnelCoordinatesField;
        }
        set {
            this.tunnelCoordinatesField = value;
        }
    }
    
    public SptNcvibEntityOwner Entities {
        get {
            return this.entitiesField;
        }
        set {
            this.entitiesField = value;
        }
    }

    [System.Xml.Serialization.XmlArrayItemAttribute("PointOfInterest", IsNullable=false)]
    public NcvibPointOfInterest[] PointsOfInterest {
        get {
            return this.pointsOfInterestField;
        }
        set {
            this.pointsOfInterestField = value;
        }
    }
}

// The spt_ncvib schema's copies of enums that src/BlisData.Designer.cs defines; the program uses those.
namespace SptNcvibSchema {
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/spt_ncvib")]
public enum BlisDeckDataType {
    
    Explosive,
    
    Packaged,
    
    Stemming,
    
    Airbag,
    
    Empty,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/spt_ncvib")]
public enum BlisLeadinType {
    
    EBS,
    
    Nonelectric,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/spt_ncvib")]
public enum BlisResourceUsageResourceType {
    
    Explosive,
    
    Packaged,

    Primer,
    
    Initiator,
    
    Stemming,
    
    Drill,
    
    Airbag,

    Miscellaneous,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/spt_ncvib")]
public enum BlisResourceUsageUnitType {
    
    Weight,
    
    Length,
    
    Count,
    
    Volume,
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/spt_ncvib")]
public enum BlisTieTableTypeBend {
    
    Clockwise,
    
    None,
    
    Anticlockwise,
}
} // end of SptNcvibSchema: copies of the enums 019 builds

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/spt_ncvib")]
public class SptNcvibDataBlastDomains {
    
    private BlisBlastDomainType[] blastDomainField;
    
    [System.Xml.Serialization.XmlElementAttribute("BlastDomain")]
    public BlisBlastDomainType[] BlastDomain {
        get {
            return this.blastDomainField;
        }
        set {
            this.blastDomainField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/spt_ncvib")]
public class SptNcvibDataHoles {
    
    private BlisHoleData[] holeField;
    
    [System.Xml.Serialization.XmlElementAttribute("Hole")]
    public BlisHoleData[] Hole {
        get {
            return this.holeField;
        }
        set {
            this.holeField = value;
        }
    }
}


[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/spt_ncvib")]
public class SptNcvibDataTieTypes {
    
    private BlisTieType[] tiesField;
    
    [System.Xml.Serialization.XmlElementAttribute("Ties")]
    public BlisTieType[] Ties {
        get {
            return this.tiesField;
        }
        set {
            this.tiesField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/spt_ncvib")]
public class SptNcvibDataTieTable {
    
    private BlisTieTableType[] tieField;
    
    [System.Xml.Serialization.XmlElementAttribute("Tie")]
    public BlisTieTableType[] Tie {
        get {
            return this.tieField;
        }
        set {
            this.tieField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/spt_ncvib")]
public class SptNcvibDataLeadins {
    
    private BlisLeadin[] leadinField;
    
    [System.Xml.Serialization.XmlElementAttribute("Leadin")]
    public BlisLeadin[] Leadin {
        get {
            return this.leadinField;
        }
        set {
            this.leadinField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/spt_ncvib")]
public class SptNcvibDataUsageDesign {
    
    private BlisResourceUsage[] resourceField;

    [System.Xml.Serialization.XmlElementAttribute("Resource")]
    public BlisResourceUsage[] Resource {
        get {
            return this.resourceField;
        }
        set {
            this.resourceField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/spt_ncvib")]
public class SptNcvibDataFiringTimes {
    
    private BlisFiringTimes[] firingTimeField;
    
    [System.Xml.Serialization.XmlElementAttribute("FiringTime")]
    public BlisFiringTimes[] FiringTime {
        get {
            return this.firingTimeField;
        }
        set {
            this.firingTimeField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/spt_ncvib")]
public class SptNcvibDataAnnotation {
    
    private BlisTextItem[] textField;
    
    [System.Xml.Serialization.XmlElementAttribute("Text")]
    public BlisTextItem[] Text {
        get {
            return this.textField;
        }
        set {
            this.textField = value;
        }
    }
}
