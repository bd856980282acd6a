/*
 * Holds the settings for a hole-placement tool. An abstract base carries the shared diameter,
 * pattern and spacing fields, and six variants (ceiling, perimeter, floor, baseline, sides and
 * contour) each add their own offsets, angles and heights. Each variant maps GetOffset and
 * ChangeOffset onto one of its own properties, so callers can read or nudge the main offset
 * without knowing the concrete type. Copying, display text and XML persistence are layered the
 * same way: each override calls the base first for the shared fields, then handles its own in a
 * fixed sequence. Identity comes from a Guid made in the constructor, so equality ignores every
 * setting and a clone is never equal to its source.
 */
using Galmevo.SPTunnels.Tools;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using QuateLio;
using Galmevo.WinForms;

namespace Galmevo.SPTunnels.ViewModels
{
    #region Base Class

    /// <summary>
    /// Abstract base shared by all six variants; it owns the common fields and the Guid identity
    /// that Equals and GetHashCode use.
    /// </summary>
    [Calnoza.Utils.IO.XSerializable]
    public abstract class HoleToolWorkboxViewModel : IXmlSerializable, System.ICloneable
    {
        /// <summary>
        /// Every construction, including the one inside each Clone and any object created for
        /// deserialization, draws a new Guid, because ReadXml never reads an Id.
        /// </summary>
        public HoleToolWorkboxViewModel()
        {
            Id = System.Guid.NewGuid();
        }

        /// <summary>
        /// Get-only and assigned only in the constructor; AssignData does not copy it and WriteXml
        /// does not write it.
        /// </summary>
        public System.Guid Id { get; }

        /// <summary>
        /// Returns whichever property the variant treats as its main offset: OffsetFromCeiling,
        /// OffsetFromSides, OffsetFromFloor or RowOffset.
        /// </summary>
        public abstract double GetOffset();
        /// <summary>
        /// Adds a delta to that same property rather than setting it: an offset of 0.5 with
        /// ChangeOffset(0.25) becomes 0.75, and a negative amount moves it back.
        /// </summary>
        public abstract void ChangeOffset(double amount);

        public double Diameter { get; set; }
        public frmHoleToolWorkbox.HoleTypeType HoleType { get; set; }
        public string HoleTypeName { get; set; }            // The new hole design pattern OR standard pattern name
        public string CustomPatternName { get; set; }
        public int HoleTypeNameIndex { get; set; }          // Selection Index into Standard or Custom list
        public int BaselineIndex { get; set; }  // 0=profile perimeter, 1=current next row
        public double HoleSpacing { get; set; }         // Normal distance apart that holes will be placed
        public double MinHoleSpacing { get; set; }      // Don't allow holes closer together than this
        public bool SpacingAtToe { get; set; }
        public double LookUpAngle { get; set; }
        public double MaxHeight { get; set; }

        /// <summary>
        /// Only the Id is compared, so two objects with identical settings are unequal unless they
        /// share the same Id.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is HoleToolWorkboxViewModel model && Id.Equals(model.Id);
        }

        /// <summary>
        /// Hashes the Id alone, matching Equals, so editing settings never changes the hash while
        /// the object sits in a set or dictionary key.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            return $"{Id} - {HoleTypeName}";
        }
            /// <summary>
            /// A null or non-view-model argument fails the pattern test and throws; otherwise the
            /// call goes to the virtual typed overload below, which the variants override.
            /// </summary>
            public void AssignData(object anObj)
        {
            if (!(anObj is HoleToolWorkboxViewModel copyFrom))
                throw new System.ArgumentException("Attempted AssignData from non HoleToolWorkboxViewModel object");

            AssignData(copyFrom);
        }

        /// <summary>
        /// Copies only the shared fields, never the Id. Each variant override calls this first and
        /// checks its own type afterwards, so on a type mismatch these fields are already
        /// overwritten when the ArgumentException is thrown.
        /// </summary>
        public virtual void AssignData(HoleToolWorkboxViewModel copyFrom)
        {
            Diameter = copyFrom.Diameter;
            HoleType = copyFrom.HoleType;
            HoleTypeName = copyFrom.HoleTypeName;
            CustomPatternName = copyFrom.CustomPatternName;
            HoleTypeNameIndex = copyFrom.HoleTypeNameIndex;
            BaselineIndex = copyFrom.BaselineIndex;
            HoleSpacing = copyFrom.HoleSpacing;
            MinHoleSpacing = copyFrom.MinHoleSpacing;
            SpacingAtToe = copyFrom.SpacingAtToe;
            LookUpAngle = copyFrom.LookUpAngle;
            MaxHeight = copyFrom.MaxHeight;
        }

        /// <summary>
        /// Each variant builds a new instance of its own type and fills it through AssignData, so
        /// the clone gets a fresh Id.
        /// </summary>
        public abstract object Clone();

        /// <summary>
        /// Builds one "Name value" line per field. Diameter uses the number format
        /// UIEditControlsMgr returns for "DIAMETER", lengths are shown with one decimal ("F1") and
        /// angles as whole numbers ("F0"), all with units from UnitsMgr. Variants start from this
        /// text and append their own lines.
        /// </summary>
        public virtual string GetInfo()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Diameter " + UnitsMgr.DisplayStrWithUnits(Diameter, UnitType.Diameter, 
                 UIEditControlsMgr.UINumberFormat("DIAMETER")));
            sb.AppendLine($"HoleType {HoleType}");
            sb.AppendLine("HoleTypeName " + HoleTypeName);
            sb.AppendLine("CustomPatternName " + CustomPatternName);
            sb.AppendLine($"HoleTypeNameIndex {HoleTypeNameIndex}");
            sb.AppendLine($"BaselineIndex {BaselineIndex}");
            sb.AppendLine("HoleSpacing " + UnitsMgr.DisplayStrWithUnits(HoleSpacing, UnitType.Length, "F1"));
            sb.AppendLine("MinHoleSpacing " + UnitsMgr.DisplayStrWithUnits(MinHoleSpacing, UnitType.Length, "F1"));
            sb.AppendLine($"SpacingAtToe {SpacingAtToe}");
            sb.AppendLine("LookUpAngle " + UnitsMgr.DisplayStrWithUnits(LookUpAngle, UnitType.Angle, "F0"));
            sb.AppendLine("MaxHeight " + UnitsMgr.DisplayStrWithUnits(MaxHeight, UnitType.Length, "F1"));
            return sb.ToString();
        }

        #region IXmlSerialiazble

        /// <summary>
        /// Returning null is the usual answer for IXmlSerializable when no schema is supplied.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The reader is cast with "as", so it must be an XmlExtendedReader; a plain XmlReader
        /// gives null and the first read throws. Fields are read by name in the same sequence
        /// WriteXml writes them, and variants read their own fields after this returns.
        /// </summary>
        public virtual void ReadXml(XmlReader reader)
        {
            var eReader =  reader as Calnoza.Utils.IO.XmlExtendedReader;

            Diameter = eReader.ReadDouble(nameof(Diameter), Diameter);
            // Unlike the other reads, no current value is passed here, and ReadEnum's object
            // result is cast back to the enum type.
            HoleType = (frmHoleToolWorkbox.HoleTypeType)eReader.ReadEnum(nameof(HoleType), typeof(frmHoleToolWorkbox.HoleTypeType));
            HoleTypeName = eReader.ReadString(nameof(HoleTypeName), HoleTypeName);
            CustomPatternName = eReader.ReadString(nameof(CustomPatternName), CustomPatternName);
            HoleTypeNameIndex = eReader.ReadInt(nameof(HoleTypeNameIndex), HoleTypeNameIndex);
            BaselineIndex = eReader.ReadInt(nameof(BaselineIndex), BaselineIndex);
            HoleSpacing = eReader.ReadDouble(nameof(HoleSpacing), HoleSpacing);
            MinHoleSpacing = eReader.ReadDouble(nameof(MinHoleSpacing), MinHoleSpacing);
            SpacingAtToe = eReader.ReadBool(nameof(SpacingAtToe), SpacingAtToe);
            LookUpAngle = eReader.ReadDouble(nameof(LookUpAngle), LookUpAngle);
            MaxHeight = eReader.ReadDouble(nameof(MaxHeight), MaxHeight);
        }

        /// <summary>
        /// The writer must be an XmlExtendedWriter for the same reason as in ReadXml. Each field is
        /// written under its property name, so renaming a property changes the element name in
        /// saved files.
        /// </summary>
        public virtual void WriteXml(XmlWriter writer)
        {
            var eWriter = writer as Calnoza.Utils.IO.XmlExtendedWriter;

            eWriter.WriteValue(nameof(Diameter), Diameter);
            eWriter.WriteValue(nameof(HoleType), HoleType);
            eWriter.WriteValue(nameof(HoleTypeName), HoleTypeName);
            eWriter.WriteValue(nameof(CustomPatternName), CustomPatternName);
            eWriter.WriteValue(nameof(HoleTypeNameIndex), HoleTypeNameIndex);
            eWriter.WriteValue(nameof(BaselineIndex), BaselineIndex);
            eWriter.WriteValue(nameof(HoleSpacing), HoleSpacing);
            eWriter.WriteValue(nameof(MinHoleSpacing), MinHoleSpacing);
            eWriter.WriteValue(nameof(SpacingAtToe), SpacingAtToe);
            eWriter.WriteValue(nameof(LookUpAngle), LookUpAngle);
            eWriter.WriteValue(nameof(MaxHeight), MaxHeight);
        }

        #endregion
    }

    #endregion

    /// <summary>
    /// Variant whose main offset is OffsetFromCeiling; it also keeps OffsetFromSides, which
    /// GetOffset and ChangeOffset do not touch.
    /// </summary>
    public class HoleToolCeilingViewModel : HoleToolWorkboxViewModel
    {
        public double OffsetFromCeiling { get; set; }
        public double OffsetFromSides { get; set; }

        public override double GetOffset()
        {
            return OffsetFromCeiling;
        }

        public override void ChangeOffset(double amount)
        {
            this.OffsetFromCeiling += amount;
        }

        /// <summary>
        /// Shared fields are copied first, then the argument must be a HoleToolCeilingViewModel, or
        /// ArgumentException is thrown.
        /// </summary>
        public override void AssignData(HoleToolWorkboxViewModel copyFrom)
        {
            base.AssignData(copyFrom);
            if (!(copyFrom is HoleToolCeilingViewModel copy))
                throw new System.ArgumentException("Invalid type to assign from");

            OffsetFromCeiling = copy.OffsetFromCeiling;
            OffsetFromSides = copy.OffsetFromSides;
        }

        /// <summary>
        /// These two values are appended as raw numbers, with no unit formatting like the base
        /// lines.
        /// </summary>
        public override string GetInfo()
        {
            var sb = new StringBuilder(base.GetInfo());
            sb.AppendLine($"OffsetFromCeiling {OffsetFromCeiling}");
            sb.AppendLine($"OffsetFromSides {OffsetFromSides}");
            return sb.ToString();
        }

        #region IXmlSerialiazble

        /// <summary>
        /// Runs after the base read, so these two fields follow the shared ones in the stream, the
        /// same order WriteXml uses.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            var eReader = reader as Calnoza.Utils.IO.XmlExtendedReader;

            OffsetFromCeiling = eReader.ReadDouble(nameof(OffsetFromCeiling), OffsetFromCeiling);
            OffsetFromSides = eReader.ReadDouble(nameof(OffsetFromSides), OffsetFromSides);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            var eWriter = writer as Calnoza.Utils.IO.XmlExtendedWriter;
            eWriter.WriteValue(nameof(OffsetFromCeiling), OffsetFromCeiling);
            eWriter.WriteValue(nameof(OffsetFromSides), OffsetFromSides);
        }

        #endregion

        /// <summary>
        /// AssignData is given the new clone's own type, so its type check always passes.
        /// </summary>
        public override object Clone()
        {
            var clone = new HoleToolCeilingViewModel();
            clone.AssignData(this); 
            return clone;
        }
    }



    /// <summary>
    /// Variant whose main offset is OffsetFromSides; OffsetAngle, LookDownAngle and the two heights
    /// are carried along but are not part of GetOffset.
    /// </summary>
    public class HoleToolPerimeterViewModel : HoleToolWorkboxViewModel
    {
        public bool StopAt { get; set; }
        public double LookDownAngle { get; set; }
        public double StartFromHeight { get; set; }
        public double StopHeight { get; set; }
        public double OffsetFromSides { get; set; }
        public double OffsetAngle { get; set; }

        public override double GetOffset()
        {
            return OffsetFromSides;
        }

        public override void ChangeOffset(double amount)
        {
            this.OffsetFromSides += amount;
        }

        /// <summary>
        /// Copies the shared fields, then throws ArgumentException unless the source is also a
        /// perimeter variant.
        /// </summary>
        public override void AssignData(HoleToolWorkboxViewModel copyFrom)
        {
            base.AssignData(copyFrom);
            if (!(copyFrom is HoleToolPerimeterViewModel copy))
                throw new System.ArgumentException("Invalid type to assign from");

            StopAt = copy.StopAt;
            LookDownAngle = copy.LookDownAngle;
            StartFromHeight = copy.StartFromHeight;
            StopHeight = copy.StopHeight;
            OffsetFromSides = copy.OffsetFromSides;
            OffsetAngle = copy.OffsetAngle;
        }

        /// <summary>
        /// Angles are shown as whole numbers and lengths with one decimal, following the base
        /// formatting.
        /// </summary>
        public override string GetInfo()
        {
            var sb = new StringBuilder(base.GetInfo());
            sb.AppendLine($"StopAt {StopAt}");
            sb.AppendLine("LookDownAngle " + UnitsMgr.DisplayStrWithUnits(LookDownAngle, UnitType.Angle, "F0"));
            sb.AppendLine("StartFromHeight " + UnitsMgr.DisplayStrWithUnits(StartFromHeight, UnitType.Length, "F1"));
            sb.AppendLine("StopHeight " + UnitsMgr.DisplayStrWithUnits(StopHeight, UnitType.Length, "F1"));
            sb.AppendLine("OffsetFromSides " + UnitsMgr.DisplayStrWithUnits(OffsetFromSides, UnitType.Length, "F1"));
            sb.AppendLine("OffsetAngle " + UnitsMgr.DisplayStrWithUnits(OffsetAngle, UnitType.Angle, "F0"));
            return sb.ToString();
        }

        #region IXmlSerialiazble

        /// <summary>
        /// Reads the six perimeter fields after the shared ones, in the same order WriteXml writes
        /// them.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            var eReader = reader as Calnoza.Utils.IO.XmlExtendedReader;

            StopAt = eReader.ReadBool(nameof(StopAt), StopAt);
            LookDownAngle = eReader.ReadDouble(nameof(LookDownAngle), LookDownAngle);
            StartFromHeight = eReader.ReadDouble(nameof(StartFromHeight), StartFromHeight);
            StopHeight = eReader.ReadDouble(nameof(StopHeight), StopHeight);
            OffsetFromSides = eReader.ReadDouble(nameof(OffsetFromSides), OffsetFromSides);
            OffsetAngle = eReader.ReadDouble(nameof(OffsetAngle), OffsetAngle);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            var eWriter = writer as Calnoza.Utils.IO.XmlExtendedWriter;
            eWriter.WriteValue(nameof(StopAt), StopAt);
            eWriter.WriteValue(nameof(LookDownAngle), LookDownAngle);
            eWriter.WriteValue(nameof(StartFromHeight), StartFromHeight);
            eWriter.WriteValue(nameof(StopHeight), StopHeight);
            eWriter.WriteValue(nameof(OffsetFromSides), OffsetFromSides);
            eWriter.WriteValue(nameof(OffsetAngle), OffsetAngle);
        }

        #endregion

        public override object Clone()
        {
            var clone = new HoleToolPerimeterViewModel();
            clone.AssignData(this);
            return clone;
        }
    }

    /// <summary>
    /// Variant whose main offset is OffsetFromFloor; OffsetFromSides and LookDownAngle are kept but
    /// not changed by ChangeOffset.
    /// </summary>
    public class HoleToolFloorViewModel : HoleToolWorkboxViewModel
    {
        public double LookDownAngle { get; set; }
        public double OffsetFromFloor { get; set; }
        public double OffsetFromSides { get; set; }

        public override double GetOffset()
        {
            return OffsetFromFloor;
        }

        public override void ChangeOffset(double amount)
        {
            this.OffsetFromFloor += amount;
        }
        /// <summary>
        /// Copies the shared fields, then requires a floor variant as the source or throws
        /// ArgumentException.
        /// </summary>
        public override void AssignData(HoleToolWorkboxViewModel copyFrom)
        {
            base.AssignData(copyFrom);
            if (!(copyFrom is HoleToolFloorViewModel copy))
                throw new System.ArgumentException("Invalid type to assign from");

            LookDownAngle = copy.LookDownAngle;
            OffsetFromFloor = copy.OffsetFromFloor;
            OffsetFromSides = copy.OffsetFromSides;
        }

        public override string GetInfo()
        {
            var sb = new StringBuilder(base.GetInfo());

            sb.AppendLine("LookDownAngle " + UnitsMgr.DisplayStrWithUnits(LookDownAngle, UnitType.Angle, "F0"));
            sb.AppendLine("OffsetFromFloor " + UnitsMgr.DisplayStrWithUnits(OffsetFromFloor, UnitType.Length, "F1"));
            sb.AppendLine("OffsetFromSides " + UnitsMgr.DisplayStrWithUnits(OffsetFromSides, UnitType.Length, "F1"));
            return sb.ToString();
        }

        #region IXmlSerialiazble

        /// <summary>
        /// Reads the floor fields after the shared ones, in the same order WriteXml writes them.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            var eReader = reader as Calnoza.Utils.IO.XmlExtendedReader;

            LookDownAngle = eReader.ReadDouble(nameof(LookDownAngle), LookDownAngle);
            OffsetFromFloor = eReader.ReadDouble(nameof(OffsetFromFloor), OffsetFromFloor);
            OffsetFromSides = eReader.ReadDouble(nameof(OffsetFromSides), OffsetFromSides);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            var eWriter = writer as Calnoza.Utils.IO.XmlExtendedWriter;
            eWriter.WriteValue(nameof(LookDownAngle), LookDownAngle);
            eWriter.WriteValue(nameof(OffsetFromFloor), OffsetFromFloor);
            eWriter.WriteValue(nameof(OffsetFromSides), OffsetFromSides);
        }


        #endregion

        public override object Clone()
        {
            var clone = new HoleToolFloorViewModel();
            clone.AssignData(this);
            return clone;
        }
    }

    /// <summary>
    /// Variant whose main offset is RowOffset; RowOffsetFromEnd is copied, shown and saved but not
    /// changed by ChangeOffset.
    /// </summary>
    public class HoleToolBaselineViewModel : HoleToolWorkboxViewModel
    {
        public double RowOffset { get; set; }
        public double RowOffsetFromEnd { get; set; }

        public override double GetOffset()
        {
            return RowOffset;
        }

        public override void ChangeOffset(double amount)
        {
            this.RowOffset += amount;
        }

        /// <summary>
        /// Copies the shared fields, then requires a baseline variant as the source or throws
        /// ArgumentException.
        /// </summary>
        public override void AssignData(HoleToolWorkboxViewModel copyFrom)
        {
            base.AssignData(copyFrom);
            if (!(copyFrom is HoleToolBaselineViewModel copy))
                throw new System.ArgumentException("Invalid type to assign from");

            RowOffset = copy.RowOffset;
            RowOffsetFromEnd = copy.RowOffsetFromEnd;
        }

        public override string GetInfo()
        {
            var sb = new StringBuilder(base.GetInfo());
            sb.AppendLine("RowOffset " + UnitsMgr.DisplayStrWithUnits(RowOffset, UnitType.Length, "F1"));
            sb.AppendLine("RowOffsetFromEnd " + UnitsMgr.DisplayStrWithUnits(RowOffsetFromEnd, UnitType.Length, "F1"));
            return sb.ToString();
        }

        #region IXmlSerialiazble

        /// <summary>
        /// Reads the two row offsets after the shared fields, in the same order WriteXml writes
        /// them.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            var eReader = reader as Calnoza.Utils.IO.XmlExtendedReader;

            RowOffset = eReader.ReadDouble(nameof(RowOffset), RowOffset);
            RowOffsetFromEnd = eReader.ReadDouble(nameof(RowOffsetFromEnd), RowOffsetFromEnd);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            var eWriter = writer as Calnoza.Utils.IO.XmlExtendedWriter;
            eWriter.WriteValue(nameof(RowOffset), RowOffset);
            eWriter.WriteValue(nameof(RowOffsetFromEnd), RowOffsetFromEnd);
        }

        #endregion

        public override object Clone()
        {
            var clone = new HoleToolBaselineViewModel();
            clone.AssignData(this);
            return clone;
        }
    }

    /// <summary>
    /// Variant whose main offset is OffsetFromSides, the same property the perimeter variant uses.
    /// </summary>
    public class HoleToolSidesViewModel : HoleToolWorkboxViewModel
    {
        public double LookOutAngle { get; set; }
        public double StartFromHeight { get; set; }
        public double StopHeight { get; set; }
        public double OffsetFromSides { get; set; }
        public bool StopAt { get; set; }

        public override double GetOffset()
        {
            return OffsetFromSides;
        }

        public override void ChangeOffset(double amount)
        {
            this.OffsetFromSides += amount;
        }

        /// <summary>
        /// Copies the shared fields, then requires a sides variant as the source or throws
        /// ArgumentException.
        /// </summary>
        public override void AssignData(HoleToolWorkboxViewModel copyFrom)
        {
            base.AssignData(copyFrom);
            if (!(copyFrom is HoleToolSidesViewModel copy))
                throw new System.ArgumentException("Invalid type to assign from");

            this.LookOutAngle = copy.LookOutAngle;
            this.StartFromHeight = copy.StartFromHeight;
            this.StopHeight = copy.StopHeight;
            this.OffsetFromSides = copy.OffsetFromSides;
            StopAt = copy.StopAt;
        }

        public override string GetInfo()
        {
            var sb = new StringBuilder(base.GetInfo());

            sb.AppendLine("LookOutAngle " + UnitsMgr.DisplayStrWithUnits(LookOutAngle, UnitType.Angle, "F0"));
            sb.AppendLine("StartFromHeight " + UnitsMgr.DisplayStrWithUnits(StartFromHeight, UnitType.Length, "F1"));
            sb.AppendLine("StopHeight " + UnitsMgr.DisplayStrWithUnits(StopHeight, UnitType.Length, "F1"));
            sb.AppendLine("OffsetFromSides " + UnitsMgr.DisplayStrWithUnits(OffsetFromSides, UnitType.Length, "F1"));
            sb.AppendLine($"StopAt {StopAt}");
            return sb.ToString();
        }

        #region IXmlSerialiazble

        /// <summary>
        /// Reads the five sides fields after the shared ones; the element names come from nameof,
        /// so this variant saves "LookOutAngle".
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            var eReader = reader as Calnoza.Utils.IO.XmlExtendedReader;

            LookOutAngle = eReader.ReadDouble(nameof(LookOutAngle), LookOutAngle);
            StartFromHeight = eReader.ReadDouble(nameof(StartFromHeight), StartFromHeight);
            StopHeight = eReader.ReadDouble(nameof(StopHeight), StopHeight);
            OffsetFromSides = eReader.ReadDouble(nameof(OffsetFromSides), OffsetFromSides);
            StopAt = eReader.ReadBool(nameof(StopAt), StopAt);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            var eWriter = writer as Calnoza.Utils.IO.XmlExtendedWriter;
            eWriter.WriteValue(nameof(LookOutAngle), LookOutAngle);
            eWriter.WriteValue(nameof(StartFromHeight), StartFromHeight);
            eWriter.WriteValue(nameof(StopHeight), StopHeight);
            eWriter.WriteValue(nameof(OffsetFromSides), OffsetFromSides);
            eWriter.WriteValue(nameof(StopAt), StopAt);
        }

        #endregion

        public override object Clone()
        {
            var clone = new HoleToolSidesViewModel();
            clone.AssignData(this);
            return clone;
        }
    }

    /// <summary>
    /// Variant whose main offset is RowOffset. Its angle property is spelled LookoutAngle, so its
    /// XML element name differs from the sides variant's "LookOutAngle".
    /// </summary>
    public class HoleToolContourViewModel : HoleToolWorkboxViewModel
    {
        public double LookoutAngle { get; set; }
        public double StartFromHeight { get; set; }
        public double RowOffset { get; set; }

        public override double GetOffset()
        {
            return RowOffset;
        }

        public override void ChangeOffset(double amount)
        {
            this.RowOffset += amount;
        }

        /// <summary>
        /// Copies the shared fields, then requires a contour variant as the source or throws
        /// ArgumentException.
        /// </summary>
        public override void AssignData(HoleToolWorkboxViewModel copyFrom)
        {
            base.AssignData(copyFrom);
            if (!(copyFrom is HoleToolContourViewModel copy))
                throw new System.ArgumentException("Invalid type to assign from");

            this.LookoutAngle = copy.LookoutAngle;
            this.StartFromHeight = copy.StartFromHeight;
            this.RowOffset = copy.RowOffset;
        }

        public override string GetInfo()
        {
            var sb = new StringBuilder(base.GetInfo());

            sb.AppendLine("LookoutAngle " + UnitsMgr.DisplayStrWithUnits(LookoutAngle, UnitType.Angle, "F0"));
            sb.AppendLine("StartFromHeight " + UnitsMgr.DisplayStrWithUnits(StartFromHeight, UnitType.Length, "F1"));
            sb.AppendLine("RowOffset " + UnitsMgr.DisplayStrWithUnits(RowOffset, UnitType.Length, "F1"));
            return sb.ToString();
        }

        #region IXmlSerialiazble

        /// <summary>
        /// Reads the three contour fields after the shared ones, in the same order WriteXml writes
        /// them.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            var eReader = reader as Calnoza.Utils.IO.XmlExtendedReader;

            LookoutAngle = eReader.ReadDouble(nameof(LookoutAngle), LookoutAngle);
            StartFromHeight = eReader.ReadDouble(nameof(StartFromHeight), StartFromHeight);
            RowOffset = eReader.ReadDouble(nameof(RowOffset), RowOffset);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            var eWriter = writer as Calnoza.Utils.IO.XmlExtendedWriter;
            eWriter.WriteValue(nameof(LookoutAngle), LookoutAngle);
            eWriter.WriteValue(nameof(StartFromHeight), StartFromHeight);
            eWriter.WriteValue(nameof(RowOffset), RowOffset);
        }

        #endregion

        public override object Clone()
        {
            var clone = new HoleToolContourViewModel();
            clone.AssignData(this); 
            return clone;
        }
    }

}
