using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>The design and actual weights of one explosive loaded in the blast.</summary>
    public class RPTAsLoaded
    {
        public string Explosive { get; set; }
        public double Actual { get; set; }
        public double Design { get; set; }
    }
}
