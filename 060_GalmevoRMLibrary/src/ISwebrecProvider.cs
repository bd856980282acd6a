using System.Collections.Generic;
using Galmevo.Fragmentation.DataExchange;

namespace Galmevo.RMLibrary
{
    /// <summary>
    /// Provides necessary information for swebrec calculations such as undulation.  This is needed due to some classes that use the calculations
    /// not all having reference to a blast, and therefore not having reference to the undulation - for instance in rom analysis.
    /// So the undulation etc are passed using this interface via the parent container and the classes that reference it.
    /// </summary>
    public interface ISwebrecProvider
    {
        /// <summary>
        /// All members are copied together by AssignFromOther so users without a blast get the same
        /// settings.
        /// </summary>
        int RockQualityMethod { get; set; }
        double SwebrecUndulation { get; set; }
        double SwebrecX50 { get; set; }
        double SwebrecXMax { get; set; }
        List<FragmentationPair> CalFragmentationData { get; }

        /// <summary>
        /// Assigns all the properties of this to match the provided property
        /// </summary>
        void AssignFromOther(ISwebrecProvider provider);
    }
}
