/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
public enum BlisLeadinType {
    
    /// <remarks/>
    EBS,
    
    /// <remarks/>
    Nonelectric,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
public enum BlisHoleDataWaterState {
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("Unknown")]
    Unknown,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("Unknown-Water")]
    UnknownWater,
    
    /// <remarks/>
    Dry,
    
    /// <remarks/>
    Wet,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
public enum BlisTieTableTypeBend {
    
    /// <remarks/>
    Clockwise,
    
    /// <remarks/>
    [System.Xml.Serialization.XmlEnumAttribute("None")]
    None,
    
    /// <remarks/>
    Anticlockwise,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
public enum BlisBlastDomainTypePattern {
    
    /// <remarks/>
    Square,
    
    /// <remarks/>
    Staggered,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
public enum BlastDescriptionVolumeDesignMethod {
    
    /// <remarks/>
    ByHole,
    
    /// <remarks/>
    BySurface,
    
    /// <remarks/>
    Manual,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
public enum BlastDescriptionVolumeActualMethod {
    
    /// <remarks/>
    ByHole,
    
    /// <remarks/>
    BySurface,
    
    /// <remarks/>
    Manual,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
public enum BlisDeckDataType {
    
    /// <remarks/>
    Explosive,
    
    /// <remarks/>
    Packaged,
    
    /// <remarks/>
    Stemming,
    
    /// <remarks/>
    Airbag,
    
    /// <remarks/>
    Empty,

    /// <remarks/>
    detonator,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
public enum BlisResourceUsageResourceType {
    
    /// <remarks/>
    Explosive,
    
    /// <remarks/>
    Packaged,
    
    /// <remarks/>
    Primer,
    
    /// <remarks/>
    Initiator,
    
    /// <remarks/>
    Stemming,
    
    /// <remarks/>
    Drill,
    
    /// <remarks/>
    Airbag,
    
    /// <remarks/>
    Miscellaneous,

    /// <remarks/>
    Downline,

    /// <remarks/>
    Mesh,

    /// <remarks/>
    AffixedBooster,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
public enum BlisResourceUsageUnitType {
    
    /// <remarks/>
    Weight,
    
    /// <remarks/>
    Length,
    
    /// <remarks/>
    Count,
    
    /// <remarks/>
    Volume,

    /// <remarks/>
    SquareMeter,
}
