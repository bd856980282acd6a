namespace Galmevo.CommonDesign.IkonDigitalData
{
    /// <summary>The blast bounds of an Ikon digital pattern, an element of rootPatternIkonDigital.</summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class IkonDigitalBlastDataBlastBounds
    {
        [System.Xml.Serialization.XmlElementAttribute("Bounds")]
        public IkonDigitalBlastDataBlastBoundsBounds[] Bounds { get; set; }
    }
}
