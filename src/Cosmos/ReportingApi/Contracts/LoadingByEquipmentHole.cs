/*
 * Describes one hole by type, material, ring, comment and wet flag, with the
 * LoadingByEquipmentDeck rows loaded into it. Decks starts null, so a hole can carry null instead
 * of an empty list.
 */
using System;
using System.Collections.Generic;

namespace Cosmos.ReportingApi.Contracts
{
    public class LoadingByEquipmentHole
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string HoleType { get; set; }
        public string MaterialType { get; set; }
        public string Ring { get; set; }
        public string Comment { get; set; }
        public bool IsWet { get; set; }
        public List<LoadingByEquipmentDeck> Decks { get; set; }
    }
}
