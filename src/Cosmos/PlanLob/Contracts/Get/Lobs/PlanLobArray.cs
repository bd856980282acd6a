/*
 * Lobs start as an empty list, and LatestDateModified stays null unless it is set.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.PlanLob.Contracts.Get.Lobs
{
    public class PlanLobArray
    {
        public DateTime? LatestDateModified { get; set; }
        public List<PlanLob> Lobs { get; set; } = new List<PlanLob>();
    }
}
