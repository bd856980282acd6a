namespace Galmevo.CommonDesign.IkonDigitalData
{
    /// <summary>The geographic transform of an Ikon digital pattern (its known points), an element of rootPatternIkonDigital.</summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class IkonDigitalTransform
    {
        public IkonDigitalKnownPoint KnownPoint1 { get; set; }
        public IkonDigitalKnownPoint KnownPoint2 { get; set; }
        public IkonDigitalKnownPoint KnownPoint3 { get; set; }
        public double ElevationOffset { get; set; }
        public string WktTransform { get; set; }
        public bool Use3Known { get; set; }
    }
}
