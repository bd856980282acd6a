/*
 * Describes one designed deck of a hole: its product, length, weight and item count, with number 0
 * standing for backfill.
 */
using System;
namespace Cosmos.Holes.Contracts.Events
{
    public class DeckDesign
    {
        /// <summary>
        /// The constructor sets LoadingFactor to 1, so a deserializer or caller that never sets it
        /// gets 1 instead of the decimal default of 0.
        /// </summary>
        public DeckDesign()
        {
            LoadingFactor = 1;
        }

        public int Number { get; set; }
        public Guid ProductId { get; set; }
        public Guid? VariantId { get; set; }
        public decimal Length { get; set; }
        public decimal Weight { get; set; }
        public int ItemCount { get; set; }
        public bool IsVariable { get; set; }
        public bool IsBackfill => Number == 0; // 0 = Backfill
        public decimal LoadingFactor {get;set;}
    }
}
