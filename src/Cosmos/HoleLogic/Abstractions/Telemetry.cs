namespace Cosmos.HoleLogic.Abstractions
{

    /// <summary>
    /// This class is a data capture of the calculations made during the Hole Logic processing. These data points 
    /// represent the process of deciding what the design should be considering the hierarchical paths down through
    /// the plan setting, the plan, the hole type-tolerances, the material type, the individual hole etc.
    /// </summary>
    public class Telemetry
    {
        /// <summary>
        /// The count of Plan Charging Rules that were firing during the processing of this hole.
        /// </summary>
        public int PlanChargingRuleCount { get; set; }

        /// <summary>
        /// The count of Plan Initiator Rules that were firing during the processing of this hole.
        /// </summary>
        public int PlanInitiatorRuleCount { get; set; }

        /// <summary>
        /// Indicates whether or not the plan had any strata definitions which may have influenced the design.
        /// </summary>
        public bool PlanHasStrataDefinitions { get; set; }

        /// <summary>
        /// Indicates whether or not the detault charging rules were applied
        /// </summary>
        public bool ChargingRulesDisabled { get; set; }

        /// <summary>
        /// Shows which of the charging rules was applied to this hole. 
        /// </summary>
        public string ChargingRule { get; set; }

        /// <summary>
        /// Shows the variant of the charging rule that was applied to this hole. This variant is determined based upon 
        /// the type and length of the hole.
        /// </summary>
        public string ChargingRuleVariant { get; set; }

        /// <summary>
        /// No summary and no initializer, so this is null until something assigns it; readers
        /// should not assume an empty array.
        /// </summary>
        public string[] ChargingRuleTriggers { get; set; }

        /// <summary>
        /// Indicates whether or not the default initiator rules were applied to this hole.
        /// </summary>
        public bool InitiatorRulesDisabled { get; set; }
        /// <summary>
        /// Shows which of the intiators rules was applied to this hole. 
        /// </summary>
        public string InitiatorRule { get; set; }

        /// <summary>
        /// The count of decks in the Design for this hole.
        /// </summary>
        public int DeckCount { get; set; }

        /// <summary>
        /// The count of charges in the Design for this hole.
        /// </summary>
        public int ChargeCount { get; set; }

        /// <summary>
        /// Indicates whether or not the AdjustedDesign Length was truncated due to a missing SDB measurement from the site.
        /// </summary>
        public bool AdjustedDesignEarlyTermination { get; set; } = true;

        /// <summary>
        /// Represents the time that it took for the core Hole Logic to process the hole.
        /// </summary>
        public double ProcessingTime { get; set; }
    }
}
