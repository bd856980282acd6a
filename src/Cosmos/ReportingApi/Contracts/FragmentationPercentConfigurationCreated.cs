/*
 * Carries the Guid assigned to a created percent configuration.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class FragmentationPercentConfigurationCreated
    {
        public Guid PercentId { get; set; }
    }
}
