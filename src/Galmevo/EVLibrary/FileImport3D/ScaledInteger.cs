using System.Globalization;
using System.Xml;

namespace Galmevo.EVLibrary.FileImport3D
{
    /// <summary>
    /// A number stored as an integer with a scale and an offset (E57 "ScaledInteger"): the value
    /// is raw * scale + offset. An empty element reads as raw 0.
    /// </summary>
    public class ScaledInteger
    {
        public long RawValue { get; set; }
        public double Scale { get; set; } = 1.0;
        public double Offset { get; set; }

        public double Value => RawValue * Scale + Offset;

        public static ScaledInteger CreateFromXml(XmlElement el)
        {
            var result = new ScaledInteger
            {
                Scale = double.Parse(XmlHelpers.GetAttribute(el, "scale", false, "1"), CultureInfo.InvariantCulture),
                Offset = double.Parse(XmlHelpers.GetAttribute(el, "offset", false, "0"), CultureInfo.InvariantCulture)
            };
            if (!string.IsNullOrEmpty(el.InnerText))
                result.RawValue = long.Parse(el.InnerText.Trim(), CultureInfo.InvariantCulture);
            return result;
        }
    }
}
