using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>Pictures of the blast for the report: the plan, the initiation system, the water and the current window.</summary>
    public class RPTImages
    {
        public System.Drawing.Image MainWindow { get; set; }
        public System.Drawing.Image InitSysWindow { get; set; }
        public System.Drawing.Image WaterWindow { get; set; }
        public System.Drawing.Image CurrentWindow { get; set; }
    }
}
