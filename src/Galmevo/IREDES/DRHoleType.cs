/*
 * Reads and writes one drill hole of an IREDES plan. Create pulls each child value of a hole
 * element into the fields. Generate appends the same children, in a fixed order, into a node the
 * caller has already created. The drill bit type can be read from either of two element names. It
 * is written as DrBitType when the 1.2 version test passes, otherwise as DrillBitType when the 1.3
 * test passes, and is left out for any other version. MwdOn is written for every version except
 * one that passes the 1.0 test.
 */
using System.Xml;
using System.IO;
using System.Globalization;
using Calnoza.Utils.IO;

namespace Galmevo.IREDES
{
    /// <summary>
    /// DRHoleType --- page 92 of the XML documentation for Measurement Services
    /// </summary>
    public class DRHoleType
    {
        public DRHoleID _HoleID = new DRHoleID();
        public IRTextShort _HoleName = new IRTextShort();
        public IRPointType _StartPoint = new IRPointType();
        public IRPointType _EndPoint = new IRPointType();
        public TypeOfHole _TypeOfHole = TypeOfHole.Undefined;
        public DrillBitDia _DrillBitDia = new DrillBitDia();
        public DrBitType _DrillBitType = DrBitType.Others;
        public IRAngle _RollAngle = new IRAngle();
        public IROptionType _EquipmentData = new IROptionType();
        /// <summary>
        /// Only Create assigns this field, so a hole built with the constructor writes "0" wherever
        /// MwdOn is emitted.
        /// </summary>
        bool _MwdOn;

        public DRHoleType()
        {
        }

        public static DRHoleType Create(XmlElement me)
        {
            DRHoleType h = new DRHoleType();
            h._HoleID = new DRHoleID(IredesHelpers.GetValue(me, "HoleId", IredesStringFormat.INTEGER));
            h._HoleName = new IRTextShort(IredesHelpers.GetValue(me, "HoleName", IredesStringFormat.SHORT_STRING));
            h._StartPoint = IRPointType.Create(me, "StartPoint");
            h._EndPoint = IRPointType.Create(me, "EndPoint");
            h._TypeOfHole = IredesConversions.IredesHoleTypeLookup(IredesHelpers.GetValue(me, "TypeOfHole", IredesStringFormat.HOLE_TYPE));
            h._DrillBitDia = new DrillBitDia(IredesHelpers.GetDouble(me, "DrillBitDia", 0));
            // DrBitType is looked up first, so when both names are present it wins; when neither
            // is present the type stays at its Others default.
            if (IredesHelpers.Get(me, "DrBitType") != null)
            {
                h._DrillBitType = IredesConversions.IredesDrillTypeLookup(IredesHelpers.GetValue(me, "DrBitType", IredesStringFormat.DRILL_TYPE));
            }
            else if (IredesHelpers.Get(me, "DrillBitType") != null)
            {
                h._DrillBitType = IredesConversions.IredesDrillTypeLookup(IredesHelpers.GetValue(me, "DrillBitType", IredesStringFormat.DRILL_TYPE));
            }
            h._RollAngle = new IRAngle(IredesHelpers.GetDouble(me, "RollAngle", 0));
            h._MwdOn = IredesHelpers.GetBoolean(me, "MwdOn", false);
            h._EquipmentData = IROptionType.Create(me);
            return h;
        }

        public virtual void Generate(XmlDocument doc, XmlNode me, DocumentVersion version)
        {
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "HoleId", Namespaces.NONE, _HoleID.Value));
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "HoleName", Namespaces.NONE, _HoleName.Value));
            XmlElement start = IredesHelpers.CreateElement(doc, "StartPoint", Namespaces.NONE);
            this._StartPoint.Generate(doc, start, version);
            me.AppendChild(start);
            XmlElement end = IredesHelpers.CreateElement(doc, "EndPoint", Namespaces.NONE);
            this._EndPoint.Generate(doc, end, version);
            me.AppendChild(end);
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "TypeOfHole", Namespaces.NONE, IredesConversions.TypeOfHoleStr(_TypeOfHole)));
            // The "f0" format drops the fraction, so a diameter of 76.4 is written as "76". The
            // invariant culture keeps the digits free of locale separators.
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "DrillBitDia", Namespaces.NONE, _DrillBitDia.Value.ToString("f0", CultureInfo.InvariantCulture)));
            // Which element name is written depends on which version test passes first; if neither
            // passes, no bit type element is written at all.
            if (Versions.IsVersion1_2().OK(version))
            {
                me.AppendChild(IredesHelpers.CreateElementWithText(doc, "DrBitType", Namespaces.NONE, IredesConversions.DrBitTypeStr(_DrillBitType)));
            }
            else if (Versions.IsVersion1_3().OK(version))
            {
                me.AppendChild(IredesHelpers.CreateElementWithText(doc, "DrillBitType", Namespaces.NONE, IredesConversions.DrBitTypeStr(_DrillBitType)));
            }
            // No format string is given, so the full value is written, with a '.' decimal point
            // from the invariant culture.
            me.AppendChild(IredesHelpers.CreateElementWithText(doc, "RollAngle", Namespaces.NONE, _RollAngle.Value.ToString(CultureInfo.InvariantCulture)));
            if (!Versions.IsVersion1_0().OK(version))
            {
                me.AppendChild(IredesHelpers.CreateElementWithText(doc, "MwdOn", Namespaces.NONE, _MwdOn ? "1" : "0"));
            }
            // Equipment data is written straight into the hole element with no wrapper, matching
            // Create, which hands the hole element itself to IROptionType.Create.
            _EquipmentData.Generate(doc, me, version);
        }

        public override string ToString()
        {
            // This text is used for display only; Generate does not use it.
            return _HoleID.ToString() + " " + _HoleName.ToString();
        }

    }
}
