namespace Galmevo.CommonDesign.Classes
{
    /// <summary>The Blaster 3000 of a Logger II pattern, named by its ID.</summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class rootPatternBlasterBlaster3000
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ID { get; set; }
    }
}
