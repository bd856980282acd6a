[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class BlisSeedFile
{

    private byte[] seedField;

    private BlisSeedFileSeedType seedTypeField;

    private bool seedTypeFieldSpecified;

    private bool isMetricField;

    private bool isMetricFieldSpecified;

    [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
    public byte[] Seed
    {
        get
        {
            return this.seedField;
        }
        set
        {
            this.seedField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public BlisSeedFileSeedType SeedType
    {
        get
        {
            return this.seedTypeField;
        }
        set
        {
            this.seedTypeField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SeedTypeSpecified
    {
        get
        {
            return this.seedTypeFieldSpecified;
        }
        set
        {
            this.seedTypeFieldSpecified = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool IsMetric
    {
        get
        {
            return this.isMetricField;
        }
        set
        {
            this.isMetricField = value;
        }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool IsMetricSpecified
    {
        get
        {
            return this.isMetricFieldSpecified;
        }
        set
        {
            this.isMetricFieldSpecified = value;
        }
    }
}
