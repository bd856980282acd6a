using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galmevo.example/namespaces/spt_ncvib")]
public class BlisFiringTimes {
    
    private int holeIndexField;
    
    private int chargeIndexField;
    
    private int horizonIndexField;
    
    private double firingTimeField;
    
    private double chargeWeightField;
    
    private double deviceMeanDelayField;
    
    private double deviceStdDevField;
    
    private double chargeTopField;
    
    private double chargeBottomField;
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int HoleIndex {
        get {
            return this.holeIndexField;
        }
        set {
            this.holeIndexField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int ChargeIndex {
        get {
            return this.chargeIndexField;
        }
        set {
            this.chargeIndexField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int HorizonIndex {
        get {
            return this.horizonIndexField;
        }
        set {
            this.horizonIndexField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double FiringTime {
        get {
            return this.firingTimeField;
        }
        set {
            this.firingTimeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double ChargeWeight {
        get {
            return this.chargeWeightField;
        }
        set {
            this.chargeWeightField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double DeviceMeanDelay {
        get {
            return this.deviceMeanDelayField;
        }
        set {
            this.deviceMeanDelayField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double DeviceStdDev {
        get {
            return this.deviceStdDevField;
        }
        set {
            this.deviceStdDevField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double ChargeTop {
        get {
            return this.chargeTopField;
        }
        set {
            this.chargeTopField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double ChargeBottom {
        get {
            return this.chargeBottomField;
        }
        set {
            this.chargeBottomField = value;
        }
    }
}
