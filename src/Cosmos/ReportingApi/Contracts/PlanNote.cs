/*
 * Records one note on a plan with user, device and equipment details and a time. IsDeleted is only
 * a flag, so a deleted note can still appear in lists.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class PlanNote
    {
        public Guid Id { get; set; }
        public string Note { get; set; }
        public bool IsDeleted { get; set; }
        public string UserName { get; set; }
        public Guid DeviceId { get; set; }
        public string DeviceName { get; set; }
        public string EquipmentName { get; set; }
        public DateTime TimeOccurred { get; set; }
    }
}
