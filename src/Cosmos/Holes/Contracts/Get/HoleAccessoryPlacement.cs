/*
 * Record of placing a hole accessory. It points to the accessory by HoleAccessoryId and to the
 * hole by site, plan, id and name, and adds product, depth, timing and the device and user that
 * sent it. HoleAccessoryPlacementArray wraps a list of these.
 */
namespace Cosmos.Holes.Contracts.Get
{
    using System;
    using System.Collections.Generic;
    using Cosmos.Contracts.Api.Swagger;

    public class HoleAccessoryPlacement
    {
        /// <summary>
        /// Id of this placement record, separate from HoleAccessoryId.
        /// </summary>
        public Guid Id { get; set; }

        public Guid HoleAccessoryId { get; set; }

        /// <summary>
        /// Deletion is carried as a flag on the record.
        /// </summary>
        public bool IsDeleted { get; set; }

        public Guid SiteId { get; set; }

        public Guid PlanId { get; set; }

        public Guid HoleId { get; set; }

        public string HoleName { get; set; }

        [MiningMethodSpecific("underground")]
        public string RingName { get; set; }

        public Guid ProductId { get; set; }

        public Guid? VariantId { get; set; }

        /// <summary>
        /// Depth and AssumedDepth are both nullable and set independently, as in HoleAccessory.
        /// </summary>
        public decimal? Depth { get; set; }

        public decimal? AssumedDepth { get; set; }

        public DateTime TimeOccurred { get; set; }

        public DateTime TimeReceived { get; set; }

        public Guid DeviceId { get; set; }

        public string UserName { get; set; }

        public string DeviceName { get; set; }

        public string EquipmentName { get; set; }
    }

    public class HoleAccessoryPlacementArray
    {
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<HoleAccessoryPlacement> Placements { get; set; } = new List<HoleAccessoryPlacement>();
    }
}
