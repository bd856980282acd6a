/*
 * Records one deck's loading event: deck number, product, weight and item count, with device,
 * equipment and user names and a time.
 */
using System;

namespace Cosmos.ReportingApi.Contracts
{
    public class LoadingByEquipmentDeck
    {
        public int DeckNumber { get; set; }
        public Guid ProductId { get; set; }
        public string ProductName { get; set; }
        public decimal Weight { get; set; }
        public int ItemCount { get; set; }
        public string DeviceName { get; set; }
        public string EquipmentName { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// TimeOccurred is non-nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime TimeOccurred { get; set; }
    }
}
