using System;
using System.Collections.Generic;

using Galmevo.Fragmentation.Fitting;

namespace Galmevo.RMLibrary {
    /// <summary>
    /// Swebrec fragmentation parameters shared between rocks and blasts.
    /// </summary>
    public interface ISwebrecProvider {
        /// <summary>
        /// Store SetRockQualityMethod to be used for fragmentation
        /// </summary>
        int RockQualityMethod { get; set; }
        /// <summary>
        /// Store SwebrecUndulation to be used for fragmentation
        /// </summary>
        Double SwebrecUndulation { get; set; }
        /// <summary>
        /// Store SwebrecX50 to be used for fragmentation
        /// </summary>
        Double SwebrecX50 { get; set; }
        /// <summary>
        /// Store SwebrecXMax to be used for fragmentation
        /// </summary>
        Double SwebrecXMax { get; set; }
        
        /// <summary>
        /// Fragmentation data collected when calibrating
        /// </summary>
        List<FragmentationPair> CalFragmentationData { get; }

        /// <summary>
        /// Copies the parameters from another provider into this one.
        /// </summary>
        void AssignFromOther(ISwebrecProvider provider);
    }
}
