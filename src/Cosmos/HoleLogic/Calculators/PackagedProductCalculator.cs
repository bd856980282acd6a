/*
 * Converts between an item count of a packaged product and the weight or length it takes up, by
 * multiplying per-package figures by the count or dividing a deck length by the package length.
 * Every entry point first rejects products whose IsPackaged flag is false.
 */
using System;
using Cosmos.HoleLogic.Abstractions;

namespace Cosmos.HoleLogic.Calculators
{
    public static class PackagedProductCalculator
    {
        public static decimal CalculateWeight(DeckProduct packagedProduct, int itemCount)
        {
            Validate(packagedProduct);
            return packagedProduct.PackageWeight * itemCount;
        }

        public static decimal CalculateLength(DeckProduct packagedProduct, int itemCount)
        {
            Validate(packagedProduct);
            return packagedProduct.PackageLength * itemCount;
        }
        
        public static int CalculateItemCount(DeckProduct packagedProduct, decimal deckLength, decimal loadingFactor)
        {
            Validate(packagedProduct, loadingFactor);
            // A zero package length gives 0 instead of a division by zero, and the cast truncates:
            // a 1.0 deck with 0.4 packages and factor 1 gives 2.5, returned as 2 items.
            return packagedProduct.PackageLength == decimal.Zero ? 0 : (int) (deckLength / packagedProduct.PackageLength * loadingFactor);
        }

        private static void Validate(DeckProduct product)
        {
            if (!product.IsPackaged) 
                throw new ArgumentException($"Product {product.ProductId} (variant id: {product.VariantId}) is not a packaged product. (Found {product.Type})");
        }

        /// <summary>
        /// A zero or negative loading factor is rejected, so it can neither zero the item count nor
        /// flip its sign.
        /// </summary>
        private static void Validate(DeckProduct product, decimal loadingFactor)
        {
            Validate(product);
            if (loadingFactor <= 0)
                throw new ArgumentException($"Loading factor must be greater than 0. (Found {loadingFactor})");
        }
    }
}
