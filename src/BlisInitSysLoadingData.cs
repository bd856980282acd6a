using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galmevo.example/namespaces/spt_ncvib")]
public class BlisInitSysLoadingData {
    
    private BlisInitSysLoadingDataInitiators[] initiatorsField;
    
    [System.Xml.Serialization.XmlElementAttribute("Initiators")]
    public BlisInitSysLoadingDataInitiators[] Initiators {
        get {
            return this.initiatorsField;
        }
        set {
            this.initiatorsField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.example/namespaces/spt_ncvib")]
public class BlisInitSysLoadingDataInitiators {
    
    private int holeIndexField;
    
    private int initiatorIndexField;
    
    private int deckIndexField;
    
    private string productField;
    
    private double depthField;
    
    private double firingTimeField;
    
    private string primerNameField;
    
    private double primerWeightField;
    
    private bool isEBSField;
    
    private string rIDField;
    
    public int HoleIndex {
        get {
            return this.holeIndexField;
        }
        set {
            this.holeIndexField = value;
        }
    }
    
    public int InitiatorIndex {
        get {
            return this.initiatorIndexField;
        }
        set {
            this.initiatorIndexField = value;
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
    
    public string Product {
        get {
            return this.productField;
        }
        set {
            this.productField = value;
        }
    }
    
    public double Depth {
        get {
            return this.depthField;
        }
        set {
            this.depthField = value;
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
    
    public string PrimerName {
        get {
            return this.primerNameField;
        }
        set {
            this.primerNameField = value;
        }
    }
    
    public double PrimerWeight {
        get {
            return this.primerWeightField;
        }
        set {
            this.primerWeightField = value;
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
    
    public string RID {
        get {
            return this.rIDField;
        }
        set {
            this.rIDField = value;
        }
    }
}
