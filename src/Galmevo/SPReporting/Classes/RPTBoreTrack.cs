/*
 * Holds one bore track reading of a hole for the reports: the hole, row and depth step it belongs
 * to, its pitch, roll, offsets and position, and the hole's design and actual lengths and
 * deviations with their average, maximum and minimum values.
 */
using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>One reading of a hole's bore track survey with the hole's deviations.</summary>
    public class RPTBoreTrack
    {
        public int RowIndex { get; set; }
        public string HoleID { get; set; }
        public string HoleNumber { get; set; }
        public int DipOrder { get; set; }
        public string RowID { get; set; }
        public int DepthIndex { get; set; }
        public double Pitch { get; set; }
        public double Roll { get; set; }
        public double Length { get; set; }
        public double Offset { get; set; }
        public double Xoff { get; set; }
        public double Yoff { get; set; }
        public double Zoff { get; set; }
        public double Easting { get; set; }
        public double Northing { get; set; }
        public double Elevation { get; set; }
        public double Azimuth { get; set; }
        /// <summary>
        /// Nullable here so a reading can have no date; RPTBoreTrackSummary keeps the date as a
        /// string.
        /// </summary>
        public DateTime? DataDate { get; set; }
        public int FaceNum { get; set; }
        public double HoleLengthActual { get; set; }
        public double HoleLengthDesign { get; set; }
        /// <summary>
        /// HoleLengthDiff and the Diff deviations below are stored, not derived from their actual
        /// and design partners, so a change to one needs the other updated.
        /// </summary>
        public double HoleLengthDiff { get; set; }
        public double RodLength { get; set; }
        public double RodOffset { get; set; }
        /// <summary>
        /// A string here, while RPTBoreTrackSummary keeps RawID as an int.
        /// </summary>
        public string RawID { get; set; }
        /// <summary>
        /// The Aver, Max and Min values are carried as set; nothing here keeps Min at or below Max.
        /// </summary>
        public double AverPitch { get; set; }
        public double AverRoll { get; set; }
        public double AverXdev { get; set; }
        public double AverYdev { get; set; }
        public double AverZdev { get; set; }
        public double MaxPitch { get; set; }
        public double MaxRoll { get; set; }
        public double MaxXdev { get; set; }
        public double MaxYdev { get; set; }
        public double MaxZdev { get; set; }
        public double MinPitch { get; set; }
        public double MinRoll { get; set; }
        public double MinXdev { get; set; }
        public double MinYdev { get; set; }
        public double MinZdev { get; set; }
        public double XDevDesign { get; set; }
        public double YDevDesign { get; set; }
        public double XDevActual { get; set; }
        public double YDevActual { get; set; }
        public double XDevDiff { get; set; }
        public double YDevDiff { get; set; }
        public double AverOffset { get; set; }
        public double MaxOffset { get; set; }
        public double MinOffset { get; set; }
    }
}
