using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galmevo.example/namespaces/spt_ncvib")]
public class BlisTieType {
    
    private int indexField;
    
    private string nameField;
    
    private string delayNumberField;
    
    private double delayField;
    
    private double meanDelayField;
    
    private double stdDevField;
    
    private double propDelayField;
    
    private string colorField;
    
    private bool isEBSField;
    
    private bool isEBSFieldSpecified;
    
    private double customTimeField;
    
    private bool customTimeFieldSpecified;
    
    private int selectorIndexField;
    
    private int selectorTypeField;
    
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
    public string DelayNumber {
        get {
            return this.delayNumberField;
        }
        set {
            this.delayNumberField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double Delay {
        get {
            return this.delayField;
        }
        set {
            this.delayField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double MeanDelay {
        get {
            return this.meanDelayField;
        }
        set {
            this.meanDelayField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double StdDev {
        get {
            return this.stdDevField;
        }
        set {
            this.stdDevField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double PropDelay {
        get {
            return this.propDelayField;
        }
        set {
            this.propDelayField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Color {
        get {
            return this.colorField;
        }
        set {
            this.colorField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double CustomTime {
        get {
            return this.customTimeField;
        }
        set {
            this.customTimeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool CustomTimeSpecified {
        get {
            return this.customTimeFieldSpecified;
        }
        set {
            this.customTimeFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int SelectorIndex {
        get {
            return this.selectorIndexField;
        }
        set {
            this.selectorIndexField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int SelectorType {
        get {
            return this.selectorTypeField;
        }
        set {
            this.selectorTypeField = value;
        }
    }
}
