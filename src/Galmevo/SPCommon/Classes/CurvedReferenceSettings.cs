/*
 * Holds the options that shape a curved-reference hole layout: hole type, row count, burden and
 * spacing offsets, stagger pattern and three direction switches. CurvedReferenceCalculator reads
 * them on every recalculation. The values persist as named XML elements through the
 * XmlExtendedReader and XmlExtendedWriter wrappers, and Clone and AssignData copy every field into
 * another instance.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using static QuateLio.UndoManager;

namespace Galmevo.SPCommon.Classes
{
    [XSerializable]
    public class CurvedReferenceSettings : IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Selects which alternate rows are shifted half a spacing along the row; the calculator
        /// treats row indices 1, 3, … as even, so Odd shifts those rows and Even shifts indices 0,
        /// 2, ….
        /// </summary>
        public enum StaggerType
        {
            None,
            Odd,
            Even,
        }

        /// <summary>
        /// Index into the design data's hole defaults; -1 means unset and makes HasValidData fail,
        /// while a new instance starts at 0.
        /// </summary>
        private int _HoleType;
        private bool _SwitchLineStart;
        private bool _ReverseDirection;
        private bool _SwitchFrontRow;
        /// <summary>
        /// Starts at 1, so a fresh setting produces a single row.
        /// </summary>
        private int _NumRows = 1;
        private double _BurdenOffset;
        private double _SpacingOffset;
        private StaggerType _Stagger;

        public CurvedReferenceSettings()
        {
        }

        public bool SwitchLineStart
        {
            get { return _SwitchLineStart; }
            set { _SwitchLineStart = value; }
        }

        public bool ReverseDirection
        {
            get { return _ReverseDirection; }
            set { _ReverseDirection = value; }
        }

        public bool SwitchFrontRow
        {
            get { return _SwitchFrontRow; }
            set { _SwitchFrontRow = value; }
        }

        public int NumRows
        {
            get { return _NumRows; }
            set { _NumRows = value; }
        }

        public double BurdenOffset
        {
            get { return _BurdenOffset; }
            set { _BurdenOffset = value; }
        }

        public double SpacingOffset
        {
            get { return _SpacingOffset; }
            set { _SpacingOffset = value; }
        }

        public StaggerType Stagger
        {
            get { return _Stagger; }
            set { _Stagger = value; }
        }

        public int HoleType
        {
            get { return _HoleType; }
            set { _HoleType = value; }
        }

        #region IXmlSerializable Interface Functions
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            var xml = reader as XmlExtendedReader;
            _HoleType = xml.ReadInt("HoleType", _HoleType);
            _SwitchLineStart = xml.ReadBool("SwitchLineStart", _SwitchLineStart);
            _ReverseDirection = xml.ReadBool("ReverseDirection", _ReverseDirection);
            _SwitchFrontRow = xml.ReadBool("SwitchFrontRow", _SwitchFrontRow);
            _NumRows = xml.ReadInt("NumRows", _NumRows);
            _BurdenOffset = xml.ReadDouble("BurdenOffset", _BurdenOffset);
            _SpacingOffset = xml.ReadDouble("SpacingOffset", _SpacingOffset);
            // Unlike the other fields, Stagger is read without passing the current value, and the
            // result is cast to StaggerType.
            _Stagger = (StaggerType)xml.ReadEnum("Stagger", typeof(StaggerType));
        }

        /// <summary>
        /// Writes the same element names in the same order that ReadXml reads them, so a new field
        /// must be added to both methods.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            var xml = writer as XmlExtendedWriter;
            xml.WriteValue("HoleType", _HoleType);
            xml.WriteValue("SwitchLineStart", _SwitchLineStart);
            xml.WriteValue("ReverseDirection", _ReverseDirection);
            xml.WriteValue("SwitchFrontRow", _SwitchFrontRow);
            xml.WriteValue("NumRows", _NumRows);
            xml.WriteValue("BurdenOffset", _BurdenOffset);
            xml.WriteValue("SpacingOffset", _SpacingOffset);
            xml.WriteValue("Stagger", _Stagger);
        }
        #endregion

        #region ICloneable Members
        public object Clone()
        {
            CurvedReferenceSettings record = new CurvedReferenceSettings();
            record.AssignData(this);
            return record;
        }
        #endregion

        public void AssignData(object anObj)
        {
            AssignData(anObj, AssignDataType.Clone);
        }

        /// <summary>
        /// Copies every field by value from another CurvedReferenceSettings, and a null or
        /// different type throws ArgumentException; Clone relies on this to build an independent
        /// copy.
        /// </summary>
        public void AssignData(object anObj, AssignDataType assignType)
        {
            var record = anObj as CurvedReferenceSettings;

            if (record == null)
                throw new ArgumentException("Attempted AssignData from non CurvedReferenceSettings object");

            _HoleType = record._HoleType;
            _SwitchLineStart = record._SwitchLineStart;
            _ReverseDirection = record._ReverseDirection;
            _SwitchFrontRow = record._SwitchFrontRow;
            _NumRows = record._NumRows;
            _BurdenOffset = record._BurdenOffset;
            _SpacingOffset = record._SpacingOffset;
            _Stagger = record._Stagger;
        }
    }
}
