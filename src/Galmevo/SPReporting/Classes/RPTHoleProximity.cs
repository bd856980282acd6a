using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>The least burden and spacings of a hole and the depths where they occur.</summary>
    public class RPTHoleProximity
    {
        public string HoleID { get; set; }
        public int HoleIndex { get; set; }
        public double MinBurden { get; set; }
        public double MinBurdenDepth { get; set; }
        public double MinLSpacing { get; set; }
        public double MinLSpacingDepth { get; set; }
        public double MinRSpacing { get; set; }
        public double MinRSpacingDepth { get; set; }
    }
}
