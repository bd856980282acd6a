/*
 * Holds one baseline for the reports: index and ids, start and end coordinates, side distances,
 * end heights and draped length, plus the rows that belong to it.
 */
using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>A baseline of the blast with its rows.</summary>
    public class RPTBaseline
    {
        public int Index { get; set; }
        public string ID { get; set; }
        public double StartX { get; set; }
        public double StartY { get; set; }
        public double StartZ { get; set; }
        public double EndX { get; set; }
        public double EndY { get; set; }
        public double EndZ { get; set; }
        public double DistRight { get; set; }
        public double DistLeft { get; set; }
        public double HeightEnd { get; set; }
        public double HeightStart { get; set; }
        public string MasterID { get; set; }
        public double DrapedLength { get; set; }
        /// <summary>
        /// Get-only and created empty, so rows are added to this list, not replaced; neither
        /// constructor fills it.
        /// </summary>
        public List<RPTRow> Rows { get; } = new List<RPTRow>();

        /// <summary>
        /// Leaves every value at its default: numbers 0, ids null.
        /// </summary>
        public RPTBaseline()
        {
        }

        /// <summary>
        /// Copies each of the 14 arguments into its property in order; Rows still starts empty.
        /// </summary>
        public RPTBaseline(int index, string iD, double startX, double startY, double startZ, double endX, double endY, double endZ, double distRight, double distLeft, double heightEnd, double heightStart, string masterID, double drapedLength)
        {
            Index = index;
            ID = iD;
            StartX = startX;
            StartY = startY;
            StartZ = startZ;
            EndX = endX;
            EndY = endY;
            EndZ = endZ;
            DistRight = distRight;
            DistLeft = distLeft;
            HeightEnd = heightEnd;
            HeightStart = heightStart;
            MasterID = masterID;
            DrapedLength = drapedLength;
        }
    }
}
