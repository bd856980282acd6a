namespace Galmevo.CommonDesign.Classes
{
    /// <summary>
    /// One blaster of a Logger II pattern: its model, for a Blaster 3000 the blaster's ID, and its loggers.
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class rootPatternBlaster
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public rootPatternBlasterType Type { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public rootPatternBlasterBlaster3000 Blaster3000 { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Logger", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public rootPatternBlasterLogger[] Logger { get; set; }
    }
}
