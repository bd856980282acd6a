/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
public enum BlisSeedFileSeedType {
    
    /// <remarks/>
    displacement,
    
    /// <remarks/>
    velocity,
    
    /// <remarks/>
    acceleration,
    
    /// <remarks/>
    pressure,
    
    /// <remarks/>
    decibels,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
public enum BlisEbsTimingLineTimingLineType {
    
    /// <remarks/>
    Contour,
    
    /// <remarks/>
    Burnline,
}
