/*
 * Event recording a comment saved on a hole, with an optional task, the user and device that sent
 * it, timing and a deletion flag.
 */
using System;

namespace Cosmos.Holes.Contracts.Events
{
    public class HoleCommentSaved
    {
        public Guid Id { get; set;}
        public Guid SiteId { get;set;}
        public Guid PlanId { get; set; }
        public Guid HoleId { get;set;}
        public string Comment { get; set; }
        /// <summary>
        /// Task is nullable, so a comment can carry no task at all.
        /// </summary>
        public HoleCommentTask? Task { get; set; }
        public string UserName { get;set;}
        public Guid DeviceId { get;set;}
        public string DeviceName { get;set;}
        public string EquipmentName { get;set;}
        public DateTime TimeOccurred { get;set;}
        public DateTime TimeReceived {get;set;}
        public bool IsDeleted { get;set;}
    }
}
