/*
 * Holds the holes of a drill plan, together with a boom sequence, a line table and equipment data.
 * Create locates the DrillPlan child of the given parent and builds one DRHoleType for each Hole
 * element, in document order. It then reads the boom sequence, the line table and the optional
 * equipment data. Generate writes NumberOfHoles, then each hole in list order. The line table and
 * equipment data are added only for versions 1.2 and 1.3.
 */
using System.Collections.Generic;
using System.Xml;
using System.IO;
using Calnoza.Utils.IO;
using Calnoza.Utils;

namespace Galmevo.IREDES
{
    public class DrillPlan
    {
        public List<DRHoleType> _Holes = new List<DRHoleType>();
        BoomSeq _BoomSeq = new BoomSeq();
        public LineTable _LineTable = new LineTable();
        IROptionType _EquipmentData = new IROptionType();

        public DrillPlan()
        {
        }

        public static DrillPlan Create(XmlElement parent)
        {
            // <DrillPlan>
            DrillPlan d = new DrillPlan();
            XmlElement me = IredesHelpers.Get(parent, "DrillPlan");
            // Replaces the default list, so holes from an earlier state are not carried over.
            d._Holes = new List<DRHoleType>();
            XmlNodeList list = IredesHelpers.GetList(me, "Hole");
            foreach (XmlNode n in list)
            {
                d._Holes.Add(DRHoleType.Create((XmlElement)n));
            }
            if (IredesHelpers.DEBUG)
            {
                LogFile.Add(LogLevel.Debug,  "Added " + d._Holes.Count + " hole(s)");
            }
            d._BoomSeq = BoomSeq.Create(me);
            d._LineTable = LineTable.Create(me);
            // The XmlNode indexer returns the first child element with this name, or null. When
            // the element is absent, the default empty IROptionType is kept.
            XmlElement equipment = me["EquipmentData"];
            if (equipment != null)
            {
                d._EquipmentData = IROptionType.Create(equipment);
            }
            return d;
        }

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            bool IsPoSData = (new VersionTest(new DocumentVersion[] { Versions.Version_1_2, Versions.Version_1_3 }, null).OK(version));

            XmlElement me = IredesHelpers.CreateElement(doc, "DrillPlan", Namespaces.NONE);
            // The count is taken from the list that is written next, so it always matches the
            // number of Hole elements; three holes give "3".
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "NumberOfHoles", Namespaces.NONE, _Holes.Count.ToString()));
            foreach (DRHoleType hole in _Holes)
            {
                XmlElement xhole = IredesHelpers.CreateElement(doc, "Hole", Namespaces.NONE);
                hole.Generate(doc, xhole, version);
                me.AppendChild(xhole);
            }
            // The line table is appended before the equipment data; both come after every hole
            // element.
            if (IsPoSData)
            {
                _LineTable.Generate(doc, me, version);
            }
            if (IsPoSData)
            {
                XmlElement equipment = IredesHelpers.CreateElement(doc, "EquipmentData", Namespaces.NONE);
                _EquipmentData.Generate(doc, equipment, version);
                me.AppendChild(equipment);
            }
            target.AppendChild(me);
        }
    }
}
