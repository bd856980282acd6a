/*
 * Turns a mixed collection of product contracts plus site product settings into one
 * LogicProductSet, split into deck, booster, initiator, wireless-assembly and detonating-cord
 * lists. Create first rejects null input and incomplete calculated-density bulk data. It then
 * sends each product, by runtime type, to a private builder, and most builders emit one entry per
 * variant. Bulk products also read the site config, which supplies temperatures and can force
 * their density mode to Simple. Detonating cords feed two lists at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cosmos.Products.Contracts;
using Cosmos.Products.Contracts.Get;
using Cosmos.Products.Contracts.Get.Variants;
using Cosmos.SiteConfig.Contracts.Get;

namespace Cosmos.HoleLogic.Abstractions.Utilities
{
    public class LogicProductSetFactory
    {
        /// <summary>
        /// Copied into every calculated density built for a bulk deck product; the site config
        /// supplies only the temperatures.
        /// </summary>
        private const decimal AtmosphericPressure = 101300;

        #region Public Methods

        /// <summary>
        /// All validation runs before any conversion, so one bad product anywhere in the collection
        /// throws and no partial set is returned. The products sequence is enumerated several times
        /// (the Any checks, OfType and the loop), so a lazily generated sequence is evaluated
        /// repeatedly.
        /// </summary>
        public virtual LogicProductSet Create(IEnumerable<Product> products, ProductSiteConfig productConfig)
        {
            if (products == null)
                throw new ArgumentNullException(nameof(products));

            if (products.Any(x => x == null))
                throw new ArgumentException($"Collection contains null products.", nameof(products));

            if (productConfig == null)
                throw new ArgumentNullException(nameof(productConfig));

            // Validation uses the product's own contract DensityMode, so these checks still apply
            // when the site disables calculated density and GetDensityMode later downgrades the
            // deck to Simple.
            var bulkCalculatedProducts = products.OfType<Bulk>().Where(x => x.DensityMode == Products.Contracts.DensityMode.Calculated).ToList();
            
            if (bulkCalculatedProducts.Any(x => x.CalculatedDensity == null))
                throw new ArgumentException($"Collection contains bulk products with DensityMode '{Products.Contracts.DensityMode.Calculated}', but {nameof(Bulk.CalculatedDensity)} is null.", nameof(products));

            // When CriticalDensities is null, ?.Count yields null and null >= 1 is false, so null
            // and empty lists both fail; e.g. Count 0 throws, Count 1 passes.
            if (!bulkCalculatedProducts.All(x => x.CalculatedDensity.CriticalDensities?.Count >= 1))
                throw new ArgumentException($"Collection contains bulk products with DensityMode '{Products.Contracts.DensityMode.Calculated}', but {nameof(Bulk.CalculatedDensity)}.{nameof(CalculatedDensity.CriticalDensities)} is null or empty.", nameof(products));

            if (bulkCalculatedProducts.SelectMany(x => x.CalculatedDensity.CriticalDensities).Any(x => x == null))
                throw new ArgumentException($"Collection contains bulk products with DensityMode '{Products.Contracts.DensityMode.Calculated}', but {nameof(Bulk.CalculatedDensity)}.{nameof(CalculatedDensity.CriticalDensities)} contains null items.", nameof(products));

            var deckProducts = new List<DeckProduct>();
            var boosterProducts = new List<BoosterProduct>();
            var initiatorProducts = new List<InitiatorProduct>();
            var wirelessAssemblyProducts = new List<WirelessAssemblyProduct>();
            var detonatingCordProducts = new List<DetonatingCordProduct>();
            
            foreach (var product in products)
            {
                // The first matching case wins, so case order decides where a product matching
                // more than one type pattern lands; a product matching no case is skipped without
                // error.
                switch (product)
                {
                    case Booster boosterProduct:
                        boosterProducts.AddRange(CreateBoosterProducts(boosterProduct));
                        break;
                    
                    case Air airProduct:
                        deckProducts.Add(CreateDeckProduct(airProduct));
                        break;
                    
                    case Bulk bulkProduct:
                        deckProducts.Add(CreateDeckProduct(bulkProduct, productConfig));
                        break;
                    
                    case Stemming stemmingProduct:
                        deckProducts.Add(CreateDeckProduct(stemmingProduct));
                        break;
                    
                    case Packaged packagedProduct:
                        deckProducts.AddRange(CreateDeckProducts(packagedProduct));
                        break;
                    
                    case Detonator detonatorProduct:
                        initiatorProducts.AddRange(CreateInitiatorProducts(detonatorProduct));
                        break;
                    
                    case CombinationDetonator combinationDetonatorProduct:
                        initiatorProducts.AddRange(CreateInitiatorProducts(combinationDetonatorProduct));
                        break;
                    
                    // A detonating cord contributes both initiator entries and cord entries, built
                    // from the same filtered variants.
                    case DetonatingCord detonatingCordProduct:
                        initiatorProducts.AddRange(CreateInitiatorProducts(detonatingCordProduct));
                        detonatingCordProducts.AddRange(CreateDetonatingCordProduct(detonatingCordProduct));
                        break;
                    
                    case WirelessAssembly wirelessAssemblyProduct:
                        wirelessAssemblyProducts.Add(CreateWirelessAssemblyProduct(wirelessAssemblyProduct));
                        break;
                }
            }

            // Every list is passed even when empty, never null.
            return new LogicProductSet(deckProducts, boosterProducts, initiatorProducts, wirelessAssemblyProducts, detonatingCordProducts);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// One booster entry per variant, carrying the parent product id; IsDeleted is not set
        /// here.
        /// </summary>
        private static List<BoosterProduct> CreateBoosterProducts(Booster booster)
        {
            return booster.Variants.Select(variant => new BoosterProduct
            {
                ProductId = booster.Id,
                Name = variant.DisplayName,
                VariantId = variant.Id
            }).ToList();
        }

        /// <summary>
        /// Air decks carry zero density and no variant id.
        /// </summary>
        private static DeckProduct CreateDeckProduct(Air product)
        {
            return new DeckProduct
            {
                ProductId = product.Id,
                Name = product.Name,
                Density = 0,
                Type = DeckProductType.Air,
                IsDeleted = product.IsDeleted
            };
        }

        private static DeckProduct CreateDeckProduct(Bulk product, ProductSiteConfig productConfig)
        {
            // Resolved first so the deck's mode reflects the site switch, not just the contract
            // value.
            var densityMode = GetDensityMode(product, productConfig);

            // A fresh CalculatedDensity is built that merges the product's values with the site's
            // initial and final temperatures and the fixed pressure. A null CriticalDensities
            // stays null, which Create only permits for bulks not in Calculated mode.
            var calculatedDensity = product.CalculatedDensity != null
                ? new CalculatedDensity
                {
                    AtmosphericPressure = AtmosphericPressure,
                    FinalTemperature = productConfig.FinalTemperature,
                    InitialTemperature = productConfig.InitialTemperature,
                    MaxDensity = product.CalculatedDensity.MaxDensity,
                    TargetCupDensity = product.CalculatedDensity.TargetCupDensity,
                    LoadedDensity = product.CalculatedDensity.LoadedDensity,
                    YieldStress = product.CalculatedDensity.YieldStress,
                    CriticalDensities = product.CalculatedDensity.CriticalDensities?.Select(x => new CriticalDensity
                    {
                        Density = x.Density,
                        MaxDiameter = x.MaxDiameter,
                        MinDiameter = x.MinDiameter
                    }).ToList()
                }
                : null;

            // A missing table becomes an empty list, so consumers never get null here.
            var calculatedDensityTable = product.CalculatedDensityTable?.Select(x => new CalculatedDensityTableRow
            {
                DeckHeight = x.DeckHeight,
                Density = x.Density,
                MinimumDiameter = x.MinimumDiameter
            }).ToList() ?? new List<CalculatedDensityTableRow>();
            
            return new DeckProduct
            {
                Type = DeckProductType.ChargeMaterial,
                ProductId = product.Id,
                Name = product.Name,
                DensityMode = densityMode,
                Density = product.Density,
                CalculatedDensity = calculatedDensity,
                CalculatedDensityTable = calculatedDensityTable,
                MaxVerticalChargeLength = product.MaxVerticalChargeLength,
                IsDeleted = product.IsDeleted
            };
        }

        /// <summary>
        /// Same shape as the air deck, but typed Stemming.
        /// </summary>
        private static DeckProduct CreateDeckProduct(Stemming product)
        {
            return new DeckProduct
            {
                ProductId = product.Id,
                Name = product.Name,
                Density = 0,
                Type = DeckProductType.Stemming,
                IsDeleted = product.IsDeleted
            };
        }

        /// <summary>
        /// One deck entry per packaged variant; IsDeleted comes from the variant rather than the
        /// parent product, and no density is set.
        /// </summary>
        private static List<DeckProduct> CreateDeckProducts(Packaged product)
        {
            return product.Variants
                .Select(variant =>
                    new DeckProduct
                    {
                        ProductId = product.Id,
                        VariantId = variant.Id,
                        Name = variant.DisplayName,
                        Type = DeckProductType.Packaged,
                        PackageLength = variant.Length,
                        PackageWeight = variant.Weight,
                        IsDeleted = variant.IsDeleted
                    })
                .ToList();
        }

        /// <summary>
        /// IsEbs comes from the parent detonator and surface delay is fixed at zero; delay and
        /// length come from each variant.
        /// </summary>
        private static List<InitiatorProduct> CreateInitiatorProducts(Detonator detonator)
        {
            return detonator.Variants.Select(variant => new InitiatorProduct
            {
                ProductId = detonator.Id,
                Name = variant.DisplayName,
                VariantId = variant.Id,
                IsEbs = detonator.IsEBS,
                Delay = variant.Delay,
                SurfaceDelay = 0,
                Length = variant.Length,
                IsDeleted = variant.IsDeleted
            }).ToList();
        }

        /// <summary>
        /// Unlike the plain detonator, both in-hole and surface delays come from the variant, and
        /// IsEbs is left at its default.
        /// </summary>
        private static List<InitiatorProduct> CreateInitiatorProducts(CombinationDetonator combinationDetonator)
        {
            return combinationDetonator.Variants.Select(variant => new InitiatorProduct
            {
                ProductId = combinationDetonator.Id,
                Name = variant.DisplayName,
                VariantId = variant.Id,
                Delay = variant.InHoleDelay,
                SurfaceDelay = variant.SurfaceDelay,
                Length = variant.Length,
                IsDeleted = variant.IsDeleted
            }).ToList();
        }

        private static List<InitiatorProduct> CreateInitiatorProducts(DetonatingCord detonatingCord)
        {
            // Variants in any consumption mode other than Linear or ManualEntry yield no
            // initiator, and CreateDetonatingCordProduct applies the same filter. ManualEntry
            // variants get a fixed length constant instead of their roll length.
            return detonatingCord.Variants
                .Where(x => x.ConsumptionMode == Products.Contracts.ConsumptionMode.Linear || x.ConsumptionMode == Products.Contracts.ConsumptionMode.ManualEntry)
                .Select(variant => new InitiatorProduct
                {
                    ProductId = detonatingCord.Id,
                    Name = variant.DisplayName,
                    VariantId = variant.Id,
                    IsEbs = false,
                    Delay = 0,
                    SurfaceDelay = 0,
                    Length = variant.ConsumptionMode == Products.Contracts.ConsumptionMode.ManualEntry ? 100000.0001M : variant.RollLength,
                    IsDeleted = variant.IsDeleted
                }).ToList();
        }

        /// <summary>
        /// Only id and name are mapped; no variants are read for wireless assemblies.
        /// </summary>
        private static WirelessAssemblyProduct CreateWirelessAssemblyProduct(WirelessAssembly wirelessAssembly)
        {
            return new WirelessAssemblyProduct
            {
                ProductId = wirelessAssembly.Id,
                Name = wirelessAssembly.Name,
            };
        }

        /// <summary>
        /// One cord entry per Linear or ManualEntry variant, with the contract consumption mode
        /// translated to the logic enum.
        /// </summary>
        private static List<DetonatingCordProduct> CreateDetonatingCordProduct(DetonatingCord detonatingCord)
        {
            return detonatingCord.Variants
                .Where(variant => variant.ConsumptionMode == Products.Contracts.ConsumptionMode.Linear || variant.ConsumptionMode == Products.Contracts.ConsumptionMode.ManualEntry)
                .Select(variant => new DetonatingCordProduct
                {
                    ConsumptionMode = MapConsumptionMode(variant.ConsumptionMode),
                    Name = variant.DisplayName,
                    ProductId = detonatingCord.Id,
                    VariantId = variant.Id
                })
                .ToList();
        }

        private static ConsumptionMode MapConsumptionMode(Products.Contracts.ConsumptionMode consumptionMode)
        {
            // Any value other than Linear maps to ManualEntry; both callers only pass Linear or
            // ManualEntry because of their Where filters.
            return consumptionMode == Products.Contracts.ConsumptionMode.Linear ? ConsumptionMode.Linear : ConsumptionMode.ManualEntry;
        }

        /// <summary>
        /// Example: with EnableCalculatedDensity false, a Calculated contract mode whose name the
        /// logic enum also holds becomes Simple, while Unlimited stays Unlimited.
        /// </summary>
        private static DensityMode GetDensityMode(Bulk product, ProductSiteConfig productConfig)
        {
            // The contract enum's name is passed with (DensityMode)(-1) as the default for a name
            // the logic enum lacks.
            var densityMode = EnumUntil.GetEnumByNameOrDefault<DensityMode>(product.DensityMode.ToString(), (DensityMode)(-1));

            var originalDensityMode = densityMode;

            // The -1 default and Unlimited are returned unchanged, whatever the site switch says.
            if (originalDensityMode == (DensityMode)(-1) || originalDensityMode == DensityMode.Unlimited)
                return originalDensityMode;

            // With the switch off, every other mode, Calculated included, collapses to Simple.
            if (!productConfig.EnableCalculatedDensity)
                return DensityMode.Simple;

            return originalDensityMode;
        }

        #endregion
    }
}
