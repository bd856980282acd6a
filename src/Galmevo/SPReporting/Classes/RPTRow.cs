/*
 * Describes one row of holes for a report: its start and end points in three coordinates, its
 * lengths and distances, the baseline it belongs to, and the holes in it.
 */
using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>A row of the blast: its ends, its place along its baseline and its holes.</summary>
    public class RPTRow
    {
        public string ID { get; set; }
        public double StartX { get; set; }
        public double StartY { get; set; }
        public double StartZ { get; set; }
        public double EndX { get; set; }
        public double EndY { get; set; }
        public double EndZ { get; set; }
        /// <summary>
        /// The four length and distance values are stored as given; nothing here derives them from
        /// the coordinates above.
        /// </summary>
        public double StartLength { get; set; }
        public double StartDistance { get; set; }
        public double EndLength { get; set; }
        public double EndDistance { get; set; }
        public double HoleOffset { get; set; }
        public int BaselineIndex { get; set; }
        public string BaselineID { get; set; }
        /// <summary>
        /// Stored apart from BaselineIndex and BaselineID, so code reading those two has to check
        /// this flag itself.
        /// </summary>
        public bool NoBaseline { get; set; }
        /// <summary>
        /// Get-only and not a constructor parameter, so holes are added to this list after the row
        /// is built; it is never null.
        /// </summary>
        public List<RPTHole> Holes { get; } = new List<RPTHole>();

        public RPTRow()
        {
        }

        public RPTRow(string iD, double startX, double startY, double startZ, double endX, double endY, double endZ, double startLength, double startDistance, double endLength, double endDistance, double holeOffset, int baselineIndex, string baselineID, bool noBaseline)
        {
            ID = iD;
            StartX = startX;
            StartY = startY;
            StartZ = startZ;
            EndX = endX;
            EndY = endY;
            EndZ = endZ;
            StartLength = startLength;
            StartDistance = startDistance;
            EndLength = endLength;
            EndDistance = endDistance;
            HoleOffset = holeOffset;
            BaselineIndex = baselineIndex;
            BaselineID = baselineID;
            NoBaseline = noBaseline;
        }
    }
}
