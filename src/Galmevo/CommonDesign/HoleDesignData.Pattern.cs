/*
 * This part of HoleDesignData holds the pattern-layout settings, the design grade and the min/max
 * limit pairs. It copies them from another instance and moves them to and from XML.
 * AssignPatternData, ReadPatternData and WritePatternData each cover the same properties in the
 * same order. A property added here must be added to all three, or it will be lost on copy or on
 * save. The XML element names in the read and write methods must stay identical, because each
 * value is found again only by its name. The read defaults match the fresh property values,
 * including 1 for NHoles, so a missing element gives the same result as a new instance. The limits
 * are stored as given. Nothing here checks a minimum against its maximum or ties a limit to the
 * layout settings.
 */
using Calnoza.Utils.IO;

namespace Galmevo.CommonDesign
{
    /// <summary>
    /// The pattern layout (how many holes, stagger, baseline and fill options), the design grade
    /// and the limits the blast checks a hole type against.
    /// </summary>
    public partial class HoleDesignData
    {
        /// <summary>
        /// Starts at 1, the same value ReadPatternData falls back to.
        /// </summary>
        public int NHoles { get; set; } = 1;
        public bool Staggered { get; set; }
        public bool BaselineWidth { get; set; }
        public bool RearBaseline { get; set; }
        public bool FillPolygon { get; set; }
        public double HoleOffset { get; set; }
        public double RowOffset { get; set; }
        /// <summary>
        /// Persisted as its integer value.
        /// </summary>
        public RowSquareOffOptions SquareOpts { get; set; }
        public bool MaintainTrack { get; set; }
        public int DrillSurface { get; set; }
        public bool DesignAtGrade { get; set; }
        /// <summary>
        /// Nullable, and copied and written as such rather than being forced to a number.
        /// </summary>
        public double? GradeRL { get; set; }
        public int MaterialType { get; set; }
        public bool IsWet { get; set; }
        public bool IsBDA { get; set; }
        public bool UseRules { get; set; }

        /// <summary>
        /// Target powder factor and its limits; each Min/Max pair below is kept exactly as set.
        /// </summary>
        public double TargetPF { get; set; }
        public double MinTargetPF { get; set; }
        public double MaxTargetPF { get; set; }
        public double MinStemming { get; set; }
        public double MaxStemming { get; set; }
        public double MinSubdrill { get; set; }
        public double MaxSubdrill { get; set; }
        public double MinAngle { get; set; }
        public double MaxAngle { get; set; }
        public double MinSideAngle { get; set; }
        public double MaxSideAngle { get; set; }
        public double MinBenchHeight { get; set; }
        public double MaxBenchHeight { get; set; }

        /// <summary>
        /// A plain field-by-field copy, so each value is copied rather than shared. Every property
        /// declared in this part appears here once.
        /// </summary>
        void AssignPatternData(HoleDesignData a)
        {
            NHoles = a.NHoles; Staggered = a.Staggered; BaselineWidth = a.BaselineWidth;
            RearBaseline = a.RearBaseline; FillPolygon = a.FillPolygon; HoleOffset = a.HoleOffset;
            RowOffset = a.RowOffset; SquareOpts = a.SquareOpts; MaintainTrack = a.MaintainTrack;
            DrillSurface = a.DrillSurface; DesignAtGrade = a.DesignAtGrade; GradeRL = a.GradeRL;
            MaterialType = a.MaterialType; IsWet = a.IsWet; IsBDA = a.IsBDA; UseRules = a.UseRules;
            TargetPF = a.TargetPF; MinTargetPF = a.MinTargetPF; MaxTargetPF = a.MaxTargetPF;
            MinStemming = a.MinStemming; MaxStemming = a.MaxStemming;
            MinSubdrill = a.MinSubdrill; MaxSubdrill = a.MaxSubdrill;
            MinAngle = a.MinAngle; MaxAngle = a.MaxAngle;
            MinSideAngle = a.MinSideAngle; MaxSideAngle = a.MaxSideAngle;
            MinBenchHeight = a.MinBenchHeight; MaxBenchHeight = a.MaxBenchHeight;
        }

        /// <summary>
        /// Each read names its element and passes the fallback used when the element is absent: 1
        /// for NHoles, and false or 0 elsewhere.
        /// </summary>
        void ReadPatternData(XmlExtendedReader r)
        {
            NHoles = r.ReadInt("NHoles", 1);
            Staggered = r.ReadBool("Staggered", false);
            BaselineWidth = r.ReadBool("BaselineWidth", false);
            RearBaseline = r.ReadBool("RearBaseline", false);
            FillPolygon = r.ReadBool("FillPolygon", false);
            HoleOffset = r.ReadDouble("HoleOffset", 0.0);
            RowOffset = r.ReadDouble("RowOffset", 0.0);
            // The integer is cast without a range check, so an unknown number becomes an enum
            // value that has no name.
            SquareOpts = (RowSquareOffOptions)r.ReadInt("SquareOpts", 0);
            MaintainTrack = r.ReadBool("MaintainTrack", false);
            DrillSurface = r.ReadInt("DrillSurface", 0);
            DesignAtGrade = r.ReadBool("DesignAtGrade", false);
            // No fallback is passed, so GradeRL takes whatever the reader returns for a missing
            // element.
            GradeRL = r.ReadNullableDouble("GradeRL");
            MaterialType = r.ReadInt("MaterialType", 0);
            IsWet = r.ReadBool("IsWet", false);
            IsBDA = r.ReadBool("IsBDA", false);
            UseRules = r.ReadBool("UseRules", false);
            TargetPF = r.ReadDouble("TargetPF", 0.0);
            MinTargetPF = r.ReadDouble("MinTargetPF", 0.0);
            MaxTargetPF = r.ReadDouble("MaxTargetPF", 0.0);
            MinStemming = r.ReadDouble("MinStemming", 0.0);
            MaxStemming = r.ReadDouble("MaxStemming", 0.0);
            MinSubdrill = r.ReadDouble("MinSubdrill", 0.0);
            MaxSubdrill = r.ReadDouble("MaxSubdrill", 0.0);
            MinAngle = r.ReadDouble("MinAngle", 0.0);
            MaxAngle = r.ReadDouble("MaxAngle", 0.0);
            MinSideAngle = r.ReadDouble("MinSideAngle", 0.0);
            MaxSideAngle = r.ReadDouble("MaxSideAngle", 0.0);
            MinBenchHeight = r.ReadDouble("MinBenchHeight", 0.0);
            MaxBenchHeight = r.ReadDouble("MaxBenchHeight", 0.0);
        }

        /// <summary>
        /// The element names match ReadPatternData one for one. Renaming one here stops saved files
        /// from reading that value back.
        /// </summary>
        void WritePatternData(XmlExtendedWriter w)
        {
            w.WriteValue("NHoles", NHoles);
            w.WriteValue("Staggered", Staggered);
            w.WriteValue("BaselineWidth", BaselineWidth);
            w.WriteValue("RearBaseline", RearBaseline);
            w.WriteValue("FillPolygon", FillPolygon);
            w.WriteValue("HoleOffset", HoleOffset);
            w.WriteValue("RowOffset", RowOffset);
            // Written as an integer to match the cast in ReadPatternData.
            w.WriteValue("SquareOpts", (int)SquareOpts);
            w.WriteValue("MaintainTrack", MaintainTrack);
            w.WriteValue("DrillSurface", DrillSurface);
            w.WriteValue("DesignAtGrade", DesignAtGrade);
            // The nullable value is passed as is, and ReadPatternData reads it back with
            // ReadNullableDouble.
            w.WriteValue("GradeRL", GradeRL);
            w.WriteValue("MaterialType", MaterialType);
            w.WriteValue("IsWet", IsWet);
            w.WriteValue("IsBDA", IsBDA);
            w.WriteValue("UseRules", UseRules);
            w.WriteValue("TargetPF", TargetPF);
            w.WriteValue("MinTargetPF", MinTargetPF);
            w.WriteValue("MaxTargetPF", MaxTargetPF);
            w.WriteValue("MinStemming", MinStemming);
            w.WriteValue("MaxStemming", MaxStemming);
            w.WriteValue("MinSubdrill", MinSubdrill);
            w.WriteValue("MaxSubdrill", MaxSubdrill);
            w.WriteValue("MinAngle", MinAngle);
            w.WriteValue("MaxAngle", MaxAngle);
            w.WriteValue("MinSideAngle", MinSideAngle);
            w.WriteValue("MaxSideAngle", MaxSideAngle);
            w.WriteValue("MinBenchHeight", MinBenchHeight);
            w.WriteValue("MaxBenchHeight", MaxBenchHeight);
        }
    }
}
