// Members of the blis schema's horizon, hole type and material type items.
using System.Xml.Serialization;

public partial class BlisHorizonType
{
    /// <summary>The type's number in its blast (the index holes refer to).</summary>
    [XmlAttribute]
    public int Index { get; set; }

    /// <summary>The type's name.</summary>
    public string Name { get; set; }
}
