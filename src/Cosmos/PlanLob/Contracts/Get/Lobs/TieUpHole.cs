/*
 * Hole reference inside a lob, identified by id and name.
 */
using System;

namespace Cosmos.PlanLob.Contracts.Get.Lobs
{
    public class TieUpHole
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
