using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galmevo.example/namespaces/spt_ncvib")]
public class BlisHoleData {
    
    private int indexField;
    
    private string guidField;
    
    private string holeIdField;
    
    private int domainField;
    
    private double designLengthField;
    
    private double actualLengthField;
    
    private bool actualLengthFieldSpecified;
    
    private double diameterField;
    
    private BlisCoordinates designCoordinatesField;
    
    private BlisCoordinates actualCoordinatesField;
    
    private double designAngleField;
    
    private double designBearingField;
    
    private double firingTimeField;
    
    private bool firingTimeFieldSpecified;
    
    private string commentField;
    
    private bool isDummyField;
    
    private double stemmingField;
    
    private bool stemmingFieldSpecified;
    
    private double powderFactorField;
    
    private bool powderFactorFieldSpecified;
    
    private BlisLoadingData designLoadingField;
    
    private BlisInitSysLoadingData initSysLoadingField;
    
    private bool isLoadedField;
    
    private bool isPartiallyLoadedField;
    
    private string sequenceField;
    
    private bool hasLoadingField;
    
    private bool hasLoadingFieldSpecified;
    
    private int eBSFlagsField;
    
    private bool eBSFlagsFieldSpecified;
    
    private string ruleNameField;
    
    private double loadingLengthField;
    
    private bool loadingLengthFieldSpecified;
    
    public int Index {
        get {
            return this.indexField;
        }
        set {
            this.indexField = value;
        }
    }
    
    public string Guid {
        get {
            return this.guidField;
        }
        set {
            this.guidField = value;
        }
    }
    
    public string HoleId {
        get {
            return this.holeIdField;
        }
        set {
            this.holeIdField = value;
        }
    }
    
    public int Domain {
        get {
            return this.domainField;
        }
        set {
            this.domainField = value;
        }
    }
    
    public double DesignLength {
        get {
            return this.designLengthField;
        }
        set {
            this.designLengthField = value;
        }
    }
    
    public double ActualLength {
        get {
            return this.actualLengthField;
        }
        set {
            this.actualLengthField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ActualLengthSpecified {
        get {
            return this.actualLengthFieldSpecified;
        }
        set {
            this.actualLengthFieldSpecified = value;
        }
    }
    
    public double Diameter {
        get {
            return this.diameterField;
        }
        set {
            this.diameterField = value;
        }
    }
    
    public BlisCoordinates DesignCoordinates {
        get {
            return this.designCoordinatesField;
        }
        set {
            this.designCoordinatesField = value;
        }
    }
    
    public BlisCoordinates ActualCoordinates {
        get {
            return this.actualCoordinatesField;
        }
        set {
            this.actualCoordinatesField = value;
        }
    }
    
    public double DesignAngle {
        get {
            return this.designAngleField;
        }
        set {
            this.designAngleField = value;
        }
    }
    
    public double DesignBearing {
        get {
            return this.designBearingField;
        }
        set {
            this.designBearingField = value;
        }
    }
    
    public double FiringTime {
        get {
            return this.firingTimeField;
        }
        set {
            this.firingTimeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool FiringTimeSpecified {
        get {
            return this.firingTimeFieldSpecified;
        }
        set {
            this.firingTimeFieldSpecified = value;
        }
    }
    
    public string Comment {
        get {
            return this.commentField;
        }
        set {
            this.commentField = value;
        }
    }
    
    public bool IsDummy {
        get {
            return this.isDummyField;
        }
        set {
            this.isDummyField = value;
        }
    }
    
    public double Stemming {
        get {
            return this.stemmingField;
        }
        set {
            this.stemmingField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool StemmingSpecified {
        get {
            return this.stemmingFieldSpecified;
        }
        set {
            this.stemmingFieldSpecified = value;
        }
    }
    
    public double PowderFactor {
        get {
            return this.powderFactorField;
        }
        set {
            this.powderFactorField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PowderFactorSpecified {
        get {
            return this.powderFactorFieldSpecified;
        }
        set {
            this.powderFactorFieldSpecified = value;
        }
    }
    
    public BlisLoadingData DesignLoading {
        get {
            return this.designLoadingField;
        }
        set {
            this.designLoadingField = value;
        }
    }
    
    public BlisInitSysLoadingData InitSysLoading {
        get {
            return this.initSysLoadingField;
        }
        set {
            this.initSysLoadingField = value;
        }
    }
    
    public bool IsLoaded {
        get {
            return this.isLoadedField;
        }
        set {
            this.isLoadedField = value;
        }
    }
    
    public bool IsPartiallyLoaded {
        get {
            return this.isPartiallyLoadedField;
        }
        set {
            this.isPartiallyLoadedField = value;
        }
    }
    
    public string Sequence {
        get {
            return this.sequenceField;
        }
        set {
            this.sequenceField = value;
        }
    }
    
    public bool HasLoading {
        get {
            return this.hasLoadingField;
        }
        set {
            this.hasLoadingField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool HasLoadingSpecified {
        get {
            return this.hasLoadingFieldSpecified;
        }
        set {
            this.hasLoadingFieldSpecified = value;
        }
    }
    
    public int EBSFlags {
        get {
            return this.eBSFlagsField;
        }
        set {
            this.eBSFlagsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EBSFlagsSpecified {
        get {
            return this.eBSFlagsFieldSpecified;
        }
        set {
            this.eBSFlagsFieldSpecified = value;
        }
    }
    
    public string RuleName {
        get {
            return this.ruleNameField;
        }
        set {
            this.ruleNameField = value;
        }
    }
    
    public double LoadingLength {
        get {
            return this.loadingLengthField;
        }
        set {
            this.loadingLengthField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool LoadingLengthSpecified {
        get {
            return this.loadingLengthFieldSpecified;
        }
        set {
            this.loadingLengthFieldSpecified = value;
        }
    }
}
