using Calnoza.Utils;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.RMLibrary;
using QuateLio;

namespace Galmevo.CommonDesign
{
    /// <summary>
    /// Rules for doing the deck designs, attached to RMLoadingDesign
    /// </summary>
    public interface ILoadingRules
    {
        /// <summary>
        /// True when the rules depend on strata data, so callers know to supply it.
        /// </summary>
        bool RulesUseStrata();

        /// <summary>
        /// Loading rules and initiation rules can each be applied or skipped; loaded and initiated
        /// report what was actually done to the hole.
        /// </summary>
        bool ApplyRules(HoleLoading loading, ILoadingRulesHoleData dataSource,
            bool applyLoadingRules, bool applyInitRules, out bool loaded, out bool initiated);

        bool HasRule(string name);
    }
}
