using System;
using System.Collections.Generic;

namespace Galmevo.SPReporting.Classes
{
    /// <summary>One line of the blast's consumption: an explosive, initiator, drilling or stemming item with its design and actual amounts and costs.</summary>
    public class RPTConsumption
    {
        public bool ExplTag { get; set; }
        public bool InitTag { get; set; }
        public bool DrillTag { get; set; }
        public bool StemmingTag { get; set; }
        public string UNClass { get; set; }
        public string ItemType { get; set; }
        public string ItemSubType { get; set; }
        public string Name { get; set; }
        public string SAPCode { get; set; }
        public string Unit { get; set; }
        public string AltUnit { get; set; }
        public double AmountDesign { get; set; }
        public double AmountDesignAlt { get; set; }
        public double AmountActual { get; set; }
        public double CostDesign { get; set; }
        public double CostActual { get; set; }
    }
}
