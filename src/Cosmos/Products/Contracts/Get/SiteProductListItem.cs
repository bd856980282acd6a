/*
 * Carries one site product's data as plain settable properties with no logic of its own.
 */
namespace Cosmos.Products.Contracts.Get
{
    using System;

    public class SiteProductListItem
    {
        public Guid Id { get; set; }
        /// <summary>
        /// Nullable, so an item can have no variant.
        /// </summary>
        public Guid? VariantId { get; set; }
        public ProductType Type { get; set; }
        public string Name { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsAvailable { get; set; }
        public string ShotPlusReference { get; set; }
        public decimal? Density { get; set; }
        public string DisplayColor { get; set; }
    }
}
