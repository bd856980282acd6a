using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>An initiator placed in a hole as recorded in the field.</summary>
    public class RPTActualInitiator
    {
        public string HoleID { get; set; }
        public string ProductName { get; set; }
        public string PackName { get; set; }
        public string Abbreviation { get; set; }
        public double Depth { get; set; }
        public string InitiatorType { get; set; }
    }
}
