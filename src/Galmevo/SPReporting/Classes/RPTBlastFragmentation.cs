/*
 * Holds the blast-wide fragmentation figures, each number paired with a string form, and the list
 * of hole predictions.
 */
using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>The fragmentation predicted for the blast, with the predictions of its holes.</summary>
    public class RPTBlastFragmentation
    {
        public double PercentPassing { get; set; }
        /// <summary>
        /// Set on its own; nothing here keeps it in step with PercentPassing, and the same holds
        /// for the other string forms.
        /// </summary>
        public string PercentPassingStr { get; set; }
        public double SizePassing { get; set; }
        public string SizePassingStr { get; set; }
        public double MappingSizePassing { get; set; }
        public string MappingSizePassingStr { get; set; }
        public double MappingPercentagePassing { get; set; }
        public string MappingPercentagePassingStr { get; set; }
        /// <summary>
        /// Get-only and created empty, so hole predictions are added rather than assigned.
        /// </summary>
        public List<RPTHoleFragmentation> Holes { get; } = new List<RPTHoleFragmentation>();
    }
}
