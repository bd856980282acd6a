/*
 * Pairs passing-percent and passing-size lists; both start null.
 */
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class FragmentationConfig
    {
        public List<PassingPercent> PassingPercents { get; set; }
        public List<PassingSize> PassingSizes { get; set; }
    }
}
