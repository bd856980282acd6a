/*
 * Maps a drill position record to and from XML. Create finds the child named by positionNode under
 * the parent and reads the id, name, coordinate system, plan and line references, comment, bearing
 * and equipment data from it. The version passed to Create only changes how the coordinate system
 * element is looked up. Generate always writes an element named PositionData. The coordinate
 * system, plan reference and bearing are always written; the id, name, comment, line reference and
 * equipment data are written only for versions 1.2 and 1.3.
 */
using System.Xml;
using System.Globalization;
using Calnoza.Utils.IO;

namespace Galmevo.IREDES
{
    /// <summary>
    /// DRPositionType --- page 102 & 104 of the IRIFD Documentationv 1.0.3
    /// changed to PositionDataType pg 276 measurement Services
    /// </summary>
    public class DRPositionType
    {
        private IRText _PositionID = new IRText();
        private IRText _PositionName = new IRText();
        /// <summary>
        /// This is the only public field, so callers can replace the coordinate system directly;
        /// the other values are set only through Create.
        /// </summary>
        public IRCoordSysType _CoordSystem = new IRCoordSysType();
        private IRText _PlanIDRef = new IRText();
        private IRTextLong _PosComment = new IRTextLong();
        private IRText _LineIDRef = new IRText();
        private IRAngle _Bearing = new IRAngle();
        private IROptionType _EquipmentData = new IROptionType();

        public DRPositionType()
        {
        }

        public static DRPositionType Create(XmlElement parent, string positionNode, DocumentVersion version)
        {
            DRPositionType p = new DRPositionType();
            // The input node name comes from the caller, but Generate always writes "PositionData"
            // whatever name was used here.
            XmlElement me = IredesHelpers.Get(parent, positionNode);
            p._PositionID = new IRText(IredesHelpers.GetValue(me, "PositionId", IredesStringFormat.MEDIUM_STRING));
            p._PositionName = new IRText(IredesHelpers.GetValue(me, "PositionName", IredesStringFormat.MEDIUM_STRING));
            p._CoordSystem = IRCoordSysType.Create(me, version);
            p._PlanIDRef = new IRText(IredesHelpers.GetValue(me, "PlanIdRef", IredesStringFormat.MEDIUM_STRING));
            p._PosComment = new IRTextLong(IredesHelpers.GetValue(me, "PosComment", IredesStringFormat.NONE));
            p._LineIDRef = new IRText(IredesHelpers.GetValue(me, "LineIdRef", IredesStringFormat.MEDIUM_STRING));
            p._Bearing = new IRAngle(IredesHelpers.GetDouble(me, "Bearing", 0));
            // Equipment data is read from a nested EquipmentData element. Generate writes it back
            // under a wrapper of the same name.
            p._EquipmentData = IROptionType.Create(IredesHelpers.Get(me, "EquipmentData"));
            return p;
        }

        public void Generate(XmlDocument doc, XmlNode target, DocumentVersion version)
        {
            // True only when the version passes a test built from versions 1.2 and 1.3. The three
            // blocks below use it to add the extra position fields.
            bool IsPoSData = (new VersionTest(new DocumentVersion[] { Versions.Version_1_2, Versions.Version_1_3 }, null).OK(version));

            XmlElement child = IredesHelpers.CreateElement(doc, "PositionData", Namespaces.NONE);
            if (IsPoSData)
            {
                child.AppendChild(IredesHelpers.CreateElementWithText(doc, "PositionId", Namespaces.NONE, _PositionID.Value));
                child.AppendChild(IredesHelpers.CreateElementWithText(doc, "PositionName", Namespaces.NONE, _PositionName.Value));
            }
            _CoordSystem.Generate(doc, child, version);
            child.AppendChild(IredesHelpers.CreateElementWithText(doc, "PlanIdRef", Namespaces.NONE, _PlanIDRef.Value));
            if (IsPoSData)
            {
                child.AppendChild(IredesHelpers.CreateElementWithText(doc, "PosComment", Namespaces.NONE, _PosComment.Value));
                child.AppendChild(IredesHelpers.CreateElementWithText(doc, "LineIdRef", Namespaces.NONE, _LineIDRef.Value));
            }
            // Written with the invariant culture, so the decimal separator is always '.'.
            child.AppendChild(IredesHelpers.CreateElementWithText(doc, "Bearing", Namespaces.NONE, _Bearing.Value.ToString(CultureInfo.InvariantCulture)));
            if (IsPoSData)
            {
                XmlElement equip = IredesHelpers.CreateElement(doc, "EquipmentData", Namespaces.NONE);
                _EquipmentData.Generate(doc, equip, version);
                child.AppendChild(equip);
            }
            target.AppendChild(child);
        }
    }
}
