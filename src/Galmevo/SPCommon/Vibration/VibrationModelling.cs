/*
 * Ground vibration settings on top of BaseEnvironmentalModelling: this class adds a Q factor, a
 * damage parameter and a blasthole screening flag to the shared fields. Each override calls the
 * base first, so XML, copying and comparison handle the base fields and then these extra ones.
 */
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;
using QuateLio;
using static QuateLio.UndoManager;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Galmevo.SPCommon.Vibration
{
    [XSerializable]
    public class VibrationModelling : BaseEnvironmentalModelling, IXmlSerializable
    {
        public double _QFactor { get; set; }
        public double _DamageParameter { get; set; }
        public bool _BlastholeScreening { get; set; }

        public VibrationModelling()
        {
        }

        /// <summary>
        /// Runs from the base constructor and replaces every base default except the side length of
        /// 500.
        /// </summary>
        public override void SetDefaults()
        {
            base.SetDefaults();

            _ContourStep = 10;
            _ContourMinimum = 0;
            _ContourMaximum = 100;
            _ChargeScalingA = 1140;
            _ChargeScalingB = 1.6;
            _PWaveVelocity = 3000;

            _QFactor = 50.0;
            _DamageParameter = 0.2;

            _BlastholeScreening = false;
        }

        public override void ReadXml(XmlReader reader)
        {
            // The extra fields follow the base wrapper, in the order WriteXml writes them, and
            // each keeps its current value when its element is absent.
            base.ReadXml(reader);
            var xmlReader = reader as XmlExtendedReader;
            _QFactor = xmlReader.ReadDouble("QFactor", _QFactor);
            _DamageParameter = xmlReader.ReadDouble("DamageParameter", _DamageParameter);
            _BlastholeScreening = xmlReader.ReadBool("BlastholeScreening", _BlastholeScreening);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            var xmlWriter = writer as XmlExtendedWriter;
            xmlWriter.WriteValue("QFactor", _QFactor);
            xmlWriter.WriteValue("DamageParameter", _DamageParameter);
            xmlWriter.WriteValue("BlastholeScreening", _BlastholeScreening);
        }
        #region IAssignData Members

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            // The base copies its fields first. For a source that is a plain
            // BaseEnvironmentalModelling, those fields are already overwritten when the type check
            // below throws.
            base.AssignData(anObj, assignType);

            if (!(anObj is VibrationModelling))
            {
                throw new ArgumentException("VibrationModelling.AssignData() argument is not a VibrationModelling object");
            }
            var a = anObj as VibrationModelling;

            _QFactor = a._QFactor;
            _DamageParameter = a._DamageParameter;
            _BlastholeScreening = a._BlastholeScreening;
        }
        #endregion

        /// <summary>
        /// For a compare of another type, such as a base-type clone, only the base settings count.
        /// </summary>
        public override bool SettingsAreEqual(BaseEnvironmentalModelling compare)
        {
            // Extra tolerances: Q factor and damage parameter within 0.1, and the screening flag
            // exactly. Q factors of 50 and 50.05 match, while 50 and 50.2 do not.
            if (!base.SettingsAreEqual(compare)) return false;
            var c = compare as VibrationModelling;
            if (c == null) return true;
            if (Math.Abs(_ChargeScalingA - c._ChargeScalingA) > 1.0) return false;
            if (Math.Abs(_QFactor - c._QFactor) > 0.1) return false;
            if (Math.Abs(_DamageParameter - c._DamageParameter) > 0.1) return false;
            if (_BlastholeScreening != c._BlastholeScreening) return false;
            return true;
        }

    }
}
