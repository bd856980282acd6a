using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galmevo.example/namespaces/spt_ncvib")]
public class BlisResourceUsage {
    
    private BlisResourceUsageResourceType resourceTypeField;
    
    private string nameField;
    
    private double amountField;
    
    private BlisResourceUsageUnitType unitTypeField;
    
    private string rIDField;
    
    private string codeField;
    
    private double densityField;
    
    private bool densityFieldSpecified;
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public BlisResourceUsageResourceType ResourceType {
        get {
            return this.resourceTypeField;
        }
        set {
            this.resourceTypeField = value;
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
    public double Amount {
        get {
            return this.amountField;
        }
        set {
            this.amountField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public BlisResourceUsageUnitType UnitType {
        get {
            return this.unitTypeField;
        }
        set {
            this.unitTypeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string RID {
        get {
            return this.rIDField;
        }
        set {
            this.rIDField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string Code {
        get {
            return this.codeField;
        }
        set {
            this.codeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double Density {
        get {
            return this.densityField;
        }
        set {
            this.densityField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DensitySpecified {
        get {
            return this.densityFieldSpecified;
        }
        set {
            this.densityFieldSpecified = value;
        }
    }
}
