/*
 * Carries the Guid assigned to a created size configuration.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class FragmentationSizeConfigurationCreated
    {
        public Guid SizeId { get; set; }
    }
}
