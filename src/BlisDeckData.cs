using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galmevo.example/namespaces/spt_ncvib")]
public class BlisDeckData {
    
    private int holeIndexField;
    
    private int deckIndexField;
    
    private string explosiveField;
    
    private string abbreviationField;
    
    private double horizonField;
    
    private double lengthField;
    
    private double densityField;
    
    private double averageDensityField;
    
    private bool averageDensityFieldSpecified;
    
    private double weightField;
    
    private double nItemsField;
    
    private bool nItemsFieldSpecified;
    
    private BlisDeckDataType typeField;
    
    private bool coupledField;
    
    private bool coupledFieldSpecified;
    
    private string commentField;
    
    private string sAPCodeField;
    
    private string rIDField;
    
    private string guidField;
    
    private bool variableField;
    
    private bool variableFieldSpecified;
    
    private bool autolimitField;
    
    private bool autolimitFieldSpecified;
    
    private double maxlengthField;
    
    private bool maxlengthFieldSpecified;
    
    private double minlengthField;
    
    private bool minlengthFieldSpecified;
    
    public int HoleIndex {
        get {
            return this.holeIndexField;
        }
        set {
            this.holeIndexField = value;
        }
    }
    
    public int DeckIndex {
        get {
            return this.deckIndexField;
        }
        set {
            this.deckIndexField = value;
        }
    }
    
    public string Explosive {
        get {
            return this.explosiveField;
        }
        set {
            this.explosiveField = value;
        }
    }
    
    public string Abbreviation {
        get {
            return this.abbreviationField;
        }
        set {
            this.abbreviationField = value;
        }
    }
    
    public double Horizon {
        get {
            return this.horizonField;
        }
        set {
            this.horizonField = value;
        }
    }
    
    public double Length {
        get {
            return this.lengthField;
        }
        set {
            this.lengthField = value;
        }
    }
    
    public double Density {
        get {
            return this.densityField;
        }
        set {
            this.densityField = value;
        }
    }
    
    public double AverageDensity {
        get {
            return this.averageDensityField;
        }
        set {
            this.averageDensityField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool AverageDensitySpecified {
        get {
            return this.averageDensityFieldSpecified;
        }
        set {
            this.averageDensityFieldSpecified = value;
        }
    }
    
    public double Weight {
        get {
            return this.weightField;
        }
        set {
            this.weightField = value;
        }
    }
    
    public double NItems {
        get {
            return this.nItemsField;
        }
        set {
            this.nItemsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool NItemsSpecified {
        get {
            return this.nItemsFieldSpecified;
        }
        set {
            this.nItemsFieldSpecified = value;
        }
    }
    
    public BlisDeckDataType Type {
        get {
            return this.typeField;
        }
        set {
            this.typeField = value;
        }
    }
    
    public bool Coupled {
        get {
            return this.coupledField;
        }
        set {
            this.coupledField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool CoupledSpecified {
        get {
            return this.coupledFieldSpecified;
        }
        set {
            this.coupledFieldSpecified = value;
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
    
    public string SAPCode {
        get {
            return this.sAPCodeField;
        }
        set {
            this.sAPCodeField = value;
        }
    }
    
    public string RID {
        get {
            return this.rIDField;
        }
        set {
            this.rIDField = value;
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
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool variable {
        get {
            return this.variableField;
        }
        set {
            this.variableField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool variableSpecified {
        get {
            return this.variableFieldSpecified;
        }
        set {
            this.variableFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool autolimit {
        get {
            return this.autolimitField;
        }
        set {
            this.autolimitField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool autolimitSpecified {
        get {
            return this.autolimitFieldSpecified;
        }
        set {
            this.autolimitFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double maxlength {
        get {
            return this.maxlengthField;
        }
        set {
            this.maxlengthField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool maxlengthSpecified {
        get {
            return this.maxlengthFieldSpecified;
        }
        set {
            this.maxlengthFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double minlength {
        get {
            return this.minlengthField;
        }
        set {
            this.minlengthField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool minlengthSpecified {
        get {
            return this.minlengthFieldSpecified;
        }
        set {
            this.minlengthFieldSpecified = value;
        }
    }
}
