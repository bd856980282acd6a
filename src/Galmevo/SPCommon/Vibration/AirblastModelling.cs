/*
 * Airblast settings on top of BaseEnvironmentalModelling: this class supplies airblast defaults,
 * serializes and copies only the base fields, and reports which invalidation flags affect it.
 */
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using QuateLio;
using static QuateLio.UndoManager;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Galmevo.SPCommon.Vibration
{
    [XSerializable]
    public class AirblastModelling : BaseEnvironmentalModelling, IXmlSerializable
    {
        public AirblastModelling()
        {
        }

        /// <summary>
        /// The base constructor calls this override, so a new instance starts with these values
        /// plus the base's side length of 500.
        /// </summary>
        public override void SetDefaults()
        {
            base.SetDefaults();

            _ContourStep = 10;
            _ContourMinimum = 0;
            _ContourMaximum = 140;
            _ChargeScalingA = 185;
            _ChargeScalingB = 1.2;
            _PWaveVelocity = 340;
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            var xmlReader = reader as XmlExtendedReader;
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            var xmlWriter = writer as XmlExtendedWriter;
        }

        #region IAssignData Members

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);
        }
        #endregion

        /// <summary>
        /// True when any of the coordinates, hole data, timing or timing-object flags is set in
        /// mask.
        /// </summary>
        public bool IsInvalid(SPInvalidationSet mask)
        {
            return mask.IsInvalid(SPInvalidationSet.INVLD_COORDS) ||
                mask.IsInvalid(SPInvalidationSet.INVLD_HOLEDATA) ||
                mask.IsInvalid(SPInvalidationSet.INVLD_TIMING) ||
                mask.IsInvalid(SPInvalidationSet.INVLD_EBSTIMINGOBJ);
        }
        /// <summary>
        /// Applies the base tolerances. The same 1.0 tolerance on charge scaling A is checked again
        /// only when compare is an AirblastModelling.
        /// </summary>
        public override bool SettingsAreEqual(BaseEnvironmentalModelling compare)
        {
            if (!base.SettingsAreEqual(compare)) return false;
            var c = compare as AirblastModelling;
            if (c != null && Math.Abs(_ChargeScalingA - c._ChargeScalingA) > 1.0) return false;
            return true;
        }
    }
}
