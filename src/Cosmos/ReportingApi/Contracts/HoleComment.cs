/*
 * Holds one comment with its user, device, equipment and time. Task is a nullable HoleCommentTask,
 * so it may be left null.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class HoleComment
    {
        public string Comment { get; set; }
        public HoleCommentTask? Task { get; set; }
        public string UserName { get; set; }
        public string DeviceName { get; set; }
        public string EquipmentName { get; set; }
        public DateTime TimeOccurred { get; set; }
    }
}
