/*
 * Reports a hole's booster and initiator use in two forms: design and actual totals as plain int
 * counts, and per-product rows in two ItemList values. Each ItemList splits its HoleWithItems rows
 * into Design and Actual arrays. Each row records product, count, equipment, user and an optional
 * time.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class HoleWithBoosterAndInitiator
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string HoleType { get; set; }
        public string Ring { get; set; }
        public int DesignInitiatorCount { get; set; }
        public int DesignBoosterCount { get; set; }
        public int ActualInitiatorCount { get; set; }
        public int ActualBoosterCount { get; set; }
        /// <summary>
        /// Nothing here links the int counts above to the ItemCount sums of these arrays.
        /// </summary>
        public ItemList Boosters { get; set; }
        public ItemList Initiators { get; set; }
    }

    public class ItemList
    {
        /// <summary>
        /// Both arrays start null, so readers must handle null as well as an empty array.
        /// </summary>
        public HoleWithItems[] Design { get; set; }
        public HoleWithItems[] Actual { get; set; }
    }

    public class HoleWithItems
    {
        public Guid ProductId { get; set; }
        public string ProductName { get; set; }
        public string ProductType { get; set; }
        public int ItemCount { get; set; }
        public string EquipmentName { get; set; }
        public DateTime? TimeOccurred { get; set; }
        public string UserName { get; set; }
    }
}
