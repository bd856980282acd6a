namespace Galmevo.CommonDesign.IkonDigitalData
{
    /// <summary>The inactive mining zones of an Ikon digital pattern, an element of rootPatternIkonDigital.</summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class IkonDigitalBlastDataInactiveMiningZones
    {
        [System.Xml.Serialization.XmlElementAttribute("Zones")]
        public IkonDigitalBlastDataInactiveMiningZonesZones[] Zones { get; set; }
    }
}
