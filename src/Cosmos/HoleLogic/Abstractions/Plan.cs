/*
 * Holds the settings of a hole design plan, and DeepCopy builds a copy whose rules and settings
 * are copied through their own DeepCopy methods.
 */
using System.Collections.Generic;
using System.Linq;
using Cosmos.HoleLogic.Abstractions.Rules;

namespace Cosmos.HoleLogic.Abstractions
{
    public class Plan
    {
        public bool IsUnderground { get; set; }
        public List<IHoleRule> Rules { get; set; }
        public bool DisableRules { get; set; }
        public bool HasStrataDefinitions { get; set; }
        /// <summary>
        /// Starts as PlanSettings.Default, so it is null only if a caller sets it so; DeepCopy then
        /// keeps it null.
        /// </summary>
        public PlanSettings Settings { get; set; } = PlanSettings.Default;

        public List<HoleTypeTolerances> Tolerances { get; set; }

        /// <summary>
        /// Tolerances gets a new list, but no copy method is called on its entries.
        /// </summary>
        public Plan DeepCopy()
        {
            // A null Rules list stays null, and null rules inside it are copied as null.
            return new Plan
            {
                IsUnderground = IsUnderground,
                Rules = Rules?.Select(x => x?.DeepCopy()).ToList(),
                DisableRules = DisableRules,
                HasStrataDefinitions = HasStrataDefinitions,
                Settings = Settings?.DeepCopy(),
                Tolerances = Tolerances?.ToList()
            };
        }
    }
}
