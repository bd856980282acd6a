namespace Galmevo.CommonDesign.IkonDigitalData
{
    /// <summary>The geographic transform of an Ikon digital pattern (its known points), an element of rootPatternIkonDigital.</summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class IkonDigitalTransform
    {
    }
}
