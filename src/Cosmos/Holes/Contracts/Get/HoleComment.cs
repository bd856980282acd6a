/*
 * Describes one comment on a hole, with its own Id, links to site, plan and hole, and the user,
 * device and timing details.
 */
using System;

namespace Cosmos.Holes.Contracts.Get
{
    public class HoleComment
    {
        public Guid Id { get; set; }
        public Guid SiteId { get; set; }
        public Guid PlanId { get; set; }
        public Guid HoleId { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Task is nullable and stays null when no HoleCommentTask is set.
        /// </summary>
        public HoleCommentTask? Task { get; set; }
        public string UserName { get; set; }
        public Guid DeviceId { get; set; }
        public string DeviceName { get; set; }
        public string EquipmentName { get; set; }
        public DateTime TimeOccurred { get; set; }
        public DateTime TimeReceived { get; set; }
        public bool IsDeleted { get; set; }
    }
}
