/*
 * Carries one hole's predicted fragmentation as percent passing and size passing, each kept both
 * as a number and as ready-formatted text, keyed by HoleID; strings start null.
 */
using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>The fragmentation predicted for one hole.</summary>
    public class RPTHoleFragmentation
    {
        public string HoleID { get; set; }
        public double PercentPassing { get; set; }
        public string PercentPassingStr { get; set; }
        public double SizePassing { get; set; }
        public string SizePassingStr { get; set; }
    }
}
