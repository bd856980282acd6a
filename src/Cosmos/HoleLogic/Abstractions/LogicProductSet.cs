/*
 * Indexes the lists of blasting products handed to the constructor into private dictionaries, then
 * answers get and contains queries against them; the shown code never changes the dictionaries
 * after construction. Most indexes are keyed by a string that joins a product id and a variant id
 * with an underscore. Initiators are also indexed by product id, delay and surface delay, with
 * each key holding its lengths sorted in ascending order so a length query can pick the shortest
 * one that fits. Construction throws when identifying values repeat. Getters return null and
 * Contains methods return false when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cosmos.HoleLogic.Abstractions
{
    public class LogicProductSet
    {
        /// <summary>
        /// Each key is the bare product id when the deck has no variant, otherwise
        /// "productId_variantId"; see CreateCompositeKeyOrDefault.
        /// </summary>
        private readonly Dictionary<string, DeckProduct> deckProductsById;
        private readonly Dictionary<string, BoosterProduct> boosterProductsById;
        private readonly Dictionary<string, InitiatorProduct> initiatorProductsById;
        /// <summary>
        /// Each key is "productId_delay_surfaceDelay", and its value maps each Length to its
        /// initiator, ordered by ascending length.
        /// </summary>
        private readonly Dictionary<string, SortedList<decimal, InitiatorProduct>> initiatorProductsByDelayAndLength;
        /// <summary>
        /// Holds one entry per distinct initiator product id, with IsEbs taken from the first
        /// initiator listed for that id.
        /// </summary>
        private readonly Dictionary<Guid, InitiatorParentProduct> initiatorParentProductsById;
        private readonly Dictionary<Guid, WirelessAssemblyProduct> wirelessAssemblyProductsById;
        private readonly Dictionary<string, DetonatingCordProduct> detonatingCordProductsById;

        public LogicProductSet(List<DeckProduct> deckProducts,
                               List<BoosterProduct> boosterProducts,
                               List<InitiatorProduct> initiatorProducts,
                               List<WirelessAssemblyProduct> wirelessAssemblyProducts,
                               List<DetonatingCordProduct> detonatingCordProducts)
        {
            // Checks run before any index is built, so a null list fails with
            // ArgumentNullException instead of failing inside the LINQ calls below.
            ThrowIfAnyProductsNull(deckProducts, boosterProducts, initiatorProducts, wirelessAssemblyProducts);

            deckProductsById = CreateDeckProductsById(deckProducts);
            boosterProductsById = CreateBoosterProductsById(boosterProducts);
            initiatorProductsById = CreateInitiatorProductsById(initiatorProducts);
            // Built from the same initiator list as the id index, but with its own duplicate rule:
            // product, delay, surface delay and length.
            initiatorProductsByDelayAndLength = CreateInitiatorProductsByDelayAndLength(initiatorProducts);
            initiatorParentProductsById = CreateInitiatorParentProductsById(initiatorProducts);

            wirelessAssemblyProductsById = CreateWirelessAssemblyProductsById(wirelessAssemblyProducts);
            detonatingCordProductsById = CreateDetonatingCordProductsById(detonatingCordProducts);
        }

        public BoosterProduct GetBoosterProduct(Guid productId, Guid variantId)
        {
            // The key has to be formatted exactly as it was when the index was built, so all
            // lookups go through the same CreateCompositeKey helper.
            var key = CreateCompositeKey(productId, variantId);
            boosterProductsById.TryGetValue(key, out var product);
            return product;
        }

        public DeckProduct GetDeckProduct(Guid deckProductId)
        {
            // A bare product-id key matches only deck products stored without a variant, because
            // entries with a variant have underscore-joined keys.
            deckProductsById.TryGetValue(deckProductId.ToString(), out var product);
            return product;
        }

        public DeckProduct GetDeckProduct(Guid deckProductId, Guid? variantId)
        {
            deckProductsById.TryGetValue(CreateCompositeKeyOrDefault(deckProductId, variantId), out var product);
            return product;
        }

        public InitiatorProduct GetInitiatorProduct(Guid productId, Guid variantId)
        {
            var key = CreateCompositeKey(productId, variantId);
            initiatorProductsById.TryGetValue(key, out var product);
            return product;
        }

        public InitiatorProduct GetInitiatorProduct(Guid productId, int delay, int surfaceDelay, decimal minLength)
        {
            var key = CreateCompositeKey(productId, delay, surfaceDelay);

            // There are no initiators for this product, delay and surface delay combination.
            if (!initiatorProductsByDelayAndLength.TryGetValue(key, out var delaysAndLengths))
            {
                return null;
            }

            // The sorted list enumerates in ascending length, so this picks the shortest
            // non-deleted initiator whose length is at least minLength. For example, with lengths
            // 4, 6 and 9, where 6 is deleted, a minLength of 5 returns the 9 entry and a minLength
            // of 10 returns null.
            return delaysAndLengths.Where(x => !x.Value.IsDeleted).FirstOrDefault(x => x.Key >= minLength).Value;
        }

        public WirelessAssemblyProduct GetWirelessAssemblyProduct(Guid productId)
        {
            wirelessAssemblyProductsById.TryGetValue(productId, out var product);
            return product;
        }

        public DetonatingCordProduct GetDetonatingCordProduct(Guid detonatingCordProductId, Guid variantId)
        {
            string key = CreateCompositeKey(detonatingCordProductId, variantId);
            detonatingCordProductsById.TryGetValue(key, out var product);
            return product;
        }

        public bool ContainsBoosterProduct(Guid productId, Guid variantId)
        {
            var key = CreateCompositeKey(productId, variantId);
            return boosterProductsById.ContainsKey(key);
        }

        public bool ContainsDeckProduct(Guid productId)
        {
            return deckProductsById.ContainsKey(productId.ToString());
        }

        public bool ContainsDeckProduct(Guid productId, Guid? variantId)
        {
            return deckProductsById.ContainsKey(CreateCompositeKeyOrDefault(productId, variantId));
        }

        public bool ContainsInitiatorProduct(Guid productId, Guid variantId)
        {
            var key = CreateCompositeKey(productId, variantId);
            return initiatorProductsById.ContainsKey(key);
        }

        public bool IsInitiatorParent(Guid productId)
        {
            return initiatorParentProductsById.ContainsKey(productId);
        }

        public bool IsEbsInitiatorParent(Guid productId)
        {
            initiatorParentProductsById.TryGetValue(productId, out var product);
            // Returns false both for unknown products and for known products that are not EBS.
            return product?.IsEbs ?? false;
        }

        public bool ContainsInitiatorProduct(Guid productId, int delay, int surfaceDelay, decimal minLength)
        {
            // Uses the same rule as the getter, so deleted initiators and initiators shorter than
            // minLength count as absent.
            return GetInitiatorProduct(productId, delay, surfaceDelay, minLength) != null;
        }

        public bool ContainsWirelessAssemblyProduct(Guid productId)
        {
            return wirelessAssemblyProductsById.ContainsKey(productId);
        }

        private static Dictionary<string, BoosterProduct> CreateBoosterProductsById(List<BoosterProduct> boosterProducts)
        {
            // Collects every repeated product and variant pair so that one exception names all of
            // them, rather than ToDictionary failing on the first duplicate key.
            var nonUniqueIdentifiersList = boosterProducts.GroupBy(x => new { x.ProductId, x.VariantId })
                .Where(x => x.Count() > 1)
                .Select(x => $"ProductId: {x.Key.ProductId}, VariantId: {x.Key.VariantId}")
                .ToList();

            if (nonUniqueIdentifiersList.Any())
            {
                throw new ArgumentException("Collection contains products with non-unique identifiers: " + string.Join("; ", nonUniqueIdentifiersList), nameof(boosterProducts));
            }

            return boosterProducts.ToDictionary(product => CreateCompositeKey(product.ProductId, product.VariantId), product => product);
        }

        private static Dictionary<string, DeckProduct> CreateDeckProductsById(List<DeckProduct> deckProducts)
        {
            // The exception message shows the anonymous-type keys in their default form, "{
            // ProductId = ..., VariantId = ... }".
            var nonUniqueIdentifiersList = deckProducts.GroupBy(x => new { x.ProductId, x.VariantId })
                .Where(x => x.Count() > 1)
                .Select(x => x.Key)
                .ToList();

            if (nonUniqueIdentifiersList.Any())
            {
                throw new ArgumentException("Collection contains products with non-unique identifiers: " + string.Join("; ", nonUniqueIdentifiersList), nameof(deckProducts));
            }

            return deckProducts.ToDictionary(product => CreateCompositeKeyOrDefault(product.ProductId, product.VariantId), product => product);
        }

        private static Dictionary<string, InitiatorProduct> CreateInitiatorProductsById(List<InitiatorProduct> initiatorProducts)
        {
            var nonUniqueIdentifiersList = initiatorProducts.GroupBy(x => new { x.ProductId, x.VariantId })
                .Where(x => x.Count() > 1)
                .Select(x => $"ProductId: {x.Key.ProductId}, VariantId: {x.Key.VariantId}")
                .ToList();

            if (nonUniqueIdentifiersList.Any())
            {
                throw new ArgumentException("Collection contains products with non-unique identifiers: " + string.Join("; ", nonUniqueIdentifiersList), nameof(initiatorProducts));
            }

            return initiatorProducts.ToDictionary(product => CreateCompositeKey(product.ProductId, product.VariantId), product => product);
        }

        private static Dictionary<string, SortedList<decimal, InitiatorProduct>> CreateInitiatorProductsByDelayAndLength(List<InitiatorProduct> initiatorProducts)
        {
            // Length is part of the group key, so initiators that share a product, delay and
            // surface delay must differ in length; otherwise SortedList.Add below would throw on
            // the duplicate length.
            var nonUniqueIdentifiersList = initiatorProducts.GroupBy(x => new { x.ProductId, x.Delay, x.SurfaceDelay, x.Length })
                .Where(x => x.Count() > 1)
                .Select(x => $"ProductId: {x.Key.ProductId}, Delay: {x.Key.Delay}, Surface Delay: {x.Key.SurfaceDelay}, Length: {x.Key.Length}")
                .ToList();

            if (nonUniqueIdentifiersList.Any())
            {
                throw new ArgumentException("Collection contains products with non-unique variant values: " + string.Join("; ", nonUniqueIdentifiersList), nameof(initiatorProducts));
            }

            // Each product, delay and surface delay group becomes one dictionary entry whose value
            // is the group converted by ToSortedList.
            return initiatorProducts.GroupBy(x => new { x.ProductId, x.Delay, x.SurfaceDelay }, y => y)
                .ToDictionary(x => CreateCompositeKey(x.Key.ProductId, x.Key.Delay, x.Key.SurfaceDelay), ToSortedList);

            SortedList<decimal, InitiatorProduct> ToSortedList(IEnumerable<InitiatorProduct> items)
            {
                var result = new SortedList<decimal, InitiatorProduct>();

                foreach (var item in items)
                {
                    result.Add(item.Length, item);
                }

                return result;
            }
        }

        private static Dictionary<Guid, InitiatorParentProduct> CreateInitiatorParentProductsById(List<InitiatorProduct> initiatorProducts)
        {
            // This index needs no duplicate check because grouping already keeps one item per id;
            // IsEbs values on later items in a group are ignored, and deleted initiators are
            // included.
            return initiatorProducts
                .GroupBy(x => x.ProductId)
                .Select(x => x.First())
                .Select(x => new InitiatorParentProduct { ProductId = x.ProductId, IsEbs = x.IsEbs })
                .ToDictionary(x => x.ProductId, x => x);
        }

        private static Dictionary<Guid, WirelessAssemblyProduct> CreateWirelessAssemblyProductsById(List<WirelessAssemblyProduct> wirelessAssemblyProducts)
        {
            // Wireless assemblies are keyed by product id alone, so each id may appear only once.
            var nonUniqueIdentifiersList = wirelessAssemblyProducts.GroupBy(x => x.ProductId)
                .Where(x => x.Count() > 1)
                .Select(x => x.Key)
                .ToList();

            if (nonUniqueIdentifiersList.Any())
            {
                throw new ArgumentException("Collection contains products with non-unique identifiers: " + string.Join(", ", nonUniqueIdentifiersList), nameof(wirelessAssemblyProducts));
            }

            return wirelessAssemblyProducts.ToDictionary(product => product.ProductId, product => product);
        }

        private static Dictionary<string, DetonatingCordProduct> CreateDetonatingCordProductsById(List<DetonatingCordProduct> detonatingCordProducts)
        {
            var nonUniqueIdentifiersList = detonatingCordProducts.GroupBy(x => new { x.ProductId, x.VariantId })
                .Where(x => x.Count() > 1)
                .Select(x => $"ProductId: {x.Key.ProductId}, VariantId: {x.Key.VariantId}")
                .ToList();

            if (nonUniqueIdentifiersList.Any())
            {
                throw new ArgumentException("Collection contains products with non-unique identifiers: " + string.Join("; ", nonUniqueIdentifiersList), nameof(detonatingCordProducts));
            }

            return detonatingCordProducts.ToDictionary(product => CreateCompositeKey(product.ProductId, product.VariantId), product => product);
        }

        private static string CreateCompositeKey(Guid productId, Guid variantId)
        {
            return string.Format("{0}_{1}", productId, variantId);
        }

        private static string CreateCompositeKeyOrDefault(Guid productId, Guid? variantId)
        {
            // A null variant gives the plain id string, which can never collide with a composite
            // key because composite keys always contain an underscore.
            return variantId == null ? productId.ToString() : CreateCompositeKey(productId, variantId.Value);
        }

        private static string CreateCompositeKey(Guid productId, int delay, int surfaceDelay)
        {
            // For example, delay 25 and surface delay 0 for product p give the key "p_25_0".
            return string.Format("{0}_{1}_{2}", productId, delay, surfaceDelay);
        }

        private static void ThrowIfAnyProductsNull(List<DeckProduct> deckProducts,
                                                   List<BoosterProduct> boosterProducts,
                                                   List<InitiatorProduct> initiatorProducts,
                                                   List<WirelessAssemblyProduct> wirelessAssemblyProducts)
        {
            if (deckProducts == null)
            {
                throw new ArgumentNullException(nameof(deckProducts));
            }

            if (boosterProducts == null)
            {
                throw new ArgumentNullException(nameof(boosterProducts));
            }

            if (initiatorProducts == null)
            {
                throw new ArgumentNullException(nameof(initiatorProducts));
            }

            if (wirelessAssemblyProducts == null)
            {
                throw new ArgumentNullException(nameof(wirelessAssemblyProducts));
            }

            // Item checks run only after every list is known to be non-null.
            if (deckProducts.Any(x => x == null))
            {
                throw new ArgumentException("Collection contains null products.", nameof(deckProducts));
            }

            if (boosterProducts.Any(x => x == null))
            {
                throw new ArgumentException("Collection contains null products.", nameof(boosterProducts));
            }

            if (initiatorProducts.Any(x => x == null))
            {
                throw new ArgumentException("Collection contains null products.", nameof(initiatorProducts));
            }

            if (wirelessAssemblyProducts.Any(x => x == null))
            {
                throw new ArgumentException("Collection contains null products.", nameof(wirelessAssemblyProducts));
            }
        }

        /// <summary>
        /// Built only from initiator data, and used just to answer the parent and EBS queries.
        /// </summary>
        private class InitiatorParentProduct
        {
            public Guid ProductId { get; set; }
            public bool IsEbs { get; set; }
        }
    }
}
