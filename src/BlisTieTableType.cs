using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galmevo.example/namespaces/spt_ncvib")]
public class BlisTieTableType {
    
    private int hole1IndexField;
    
    private int hole2IndexField;
    
    private int tieTypeIndexField;
    
    private BlisTieTableTypeBend bendField;
    
    private bool bendFieldSpecified;
    
    private double programTimeField;
    
    private bool programTimeFieldSpecified;
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int Hole1Index {
        get {
            return this.hole1IndexField;
        }
        set {
            this.hole1IndexField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int Hole2Index {
        get {
            return this.hole2IndexField;
        }
        set {
            this.hole2IndexField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int TieTypeIndex {
        get {
            return this.tieTypeIndexField;
        }
        set {
            this.tieTypeIndexField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public BlisTieTableTypeBend Bend {
        get {
            return this.bendField;
        }
        set {
            this.bendField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool BendSpecified {
        get {
            return this.bendFieldSpecified;
        }
        set {
            this.bendFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double ProgramTime {
        get {
            return this.programTimeField;
        }
        set {
            this.programTimeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ProgramTimeSpecified {
        get {
            return this.programTimeFieldSpecified;
        }
        set {
            this.programTimeFieldSpecified = value;
        }
    }
}
