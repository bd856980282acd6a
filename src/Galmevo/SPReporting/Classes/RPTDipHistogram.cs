using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>One bin of a histogram of the dip measurements of one hole type.</summary>
    public class RPTDipHistogram
    {
        public int HoleTypeCode { get; set; }
        public int HistType { get; set; }
        public double HistValue { get; set; }
        public int HistCount { get; set; }
    }
}
