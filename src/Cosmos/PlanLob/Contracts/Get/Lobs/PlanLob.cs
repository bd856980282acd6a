/*
 * One stored lob for a plan, with a JRaw payload kept as unparsed JSON text.
 */
using Newtonsoft.Json.Linq;
using System;

namespace Cosmos.PlanLob.Contracts.Get.Lobs
{
    public class PlanLob
    {
        public Guid Id { get; set; }
        public Guid PlanId { get; set; }
        public LobType Type { get; set; }
        public JRaw Payload { get; set; }
    }
}
