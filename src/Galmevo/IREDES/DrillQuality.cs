/*
 * Reads and writes the per-hole quality records held under a DrillQuality element, keeping
 * document order in both directions.
 */
using Galmevo.EVLibrary;
using System.Collections.Generic;
using System.Xml;

namespace Galmevo.IREDES
{
    public class DrillQuality
    {
        public List<HoleQualityData> _HoleData = new List<HoleQualityData>();

        public DrillQuality()
        {
        }

        public static DrillQuality Create(XmlElement parent)
        {
            DrillQuality dq = new DrillQuality();
            XmlElement lparent = IredesHelpers.Get(parent, "DrillQuality");

            dq._HoleData = new List<HoleQualityData>();
            var holeData = IredesHelpers.GetList(lparent, "HoleQualityData");
            foreach (XmlNode sub in holeData)
                dq._HoleData.Add(HoleQualityData.Create((XmlElement)sub));

            return dq;
        }

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            // The element is filled before it is attached to target, so each hole's output lands
            // inside it.
            XmlElement node = IredesHelpers.CreateElement(doc, "DrillQuality", Namespaces.NONE);

            foreach (HoleQualityData hdlq in _HoleData)
                hdlq.Generate(doc, node, version);
            target.AppendChild(node);
        }
    }
}
