using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>One measurement taken in a hole (dip): what was measured, when, by whom and its value.</summary>
    public class RPTDipHistory
    {
        public string HoleID { get; set; }
        public int HoleIndex { get; set; }
        public string MeasType { get; set; }
        public DateTime? MeasTime { get; set; }
        public string SetBy { get; set; }
        public double AsDouble { get; set; }
        public string AsString { get; set; }
    }
}
