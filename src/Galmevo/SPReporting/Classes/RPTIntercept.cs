/*
 * Lays one hole's intercepts out as a flat row, found by baseline index, row index and hole ID, so
 * a report can bind each of the twelve slots as its own column.
 */
using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>The depths of up to twelve named intercepts (strata) of a hole.</summary>
    public class RPTIntercept
    {
        public int BaselineIndex { get; set; }
        public int RowIndex { get; set; }
        public string HoleID { get; set; }
        /// <summary>
        /// Depth1 goes with Name1, and so on up to Depth12 with Name12. There is no collection, so
        /// a thirteenth intercept needs a new pair of properties.
        /// </summary>
        public double Depth1 { get; set; }
        public string Name1 { get; set; }
        public double Depth2 { get; set; }
        public string Name2 { get; set; }
        public double Depth3 { get; set; }
        public string Name3 { get; set; }
        public double Depth4 { get; set; }
        public string Name4 { get; set; }
        public double Depth5 { get; set; }
        public string Name5 { get; set; }
        public double Depth6 { get; set; }
        public string Name6 { get; set; }
        public double Depth7 { get; set; }
        public string Name7 { get; set; }
        public double Depth8 { get; set; }
        public string Name8 { get; set; }
        public double Depth9 { get; set; }
        public string Name9 { get; set; }
        public double Depth10 { get; set; }
        public string Name10 { get; set; }
        public double Depth11 { get; set; }
        public string Name11 { get; set; }
        public double Depth12 { get; set; }
        public string Name12 { get; set; }
    }
}
