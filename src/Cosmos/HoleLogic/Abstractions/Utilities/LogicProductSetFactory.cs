/*
 * Turns product catalogue entries and the site product configuration into a LogicProductSet for
 * hole logic. Create first rejects bulk products whose Calculated density data is incomplete. It
 * then sorts each product by its concrete type into five lists: deck, booster, initiator, wireless
 * assembly and detonating cord. Each private helper maps one product type; most of them emit one
 * entry per variant. Bulk decks also take their density mode and temperatures from the site
 * configuration. Deleted products and variants are kept and carry their IsDeleted flag.
 */
using Cosmos.Products.Contracts;
using Cosmos.Products.Contracts.Get;
using Cosmos.SiteConfig.Contracts.Get;
using System;
using System.Collections.Generic;
using System.Linq;
using ProductsConsumptionMode = Cosmos.Products.Contracts.ConsumptionMode;
using ProductsDensityMode = Cosmos.Products.Contracts.DensityMode;

namespace Cosmos.HoleLogic.Abstractions.Utilities
{
    public class LogicProductSetFactory
    {
        /// <summary>
        /// Fixed value written into every CalculatedDensity built by CreateDeckProduct for bulk
        /// products; it is not read from the product or the site configuration.
        /// </summary>
        private const decimal AtmosphericPressure = 101_300m;

        /// <summary>
        /// Creates a <see cref="LogicProductSet"/> with all products, including those marked as deleted.
        /// </summary>
        public virtual LogicProductSet Create(IEnumerable<Product> products, ProductSiteConfig productConfig)
        {
            if (products == null)
            {
                throw new ArgumentNullException(nameof(products));
            }
            // The switch below pattern-matches each item, so a null item would fall through
            // silently; it is rejected here instead.
            if (products.Any(x => x == null))
            {
                throw new ArgumentException("Collection contains null products.", nameof(products));
            }
            if (productConfig == null)
            {
                throw new ArgumentNullException(nameof(productConfig));
            }

            // Make sure all bulk products are valid according to CDPERS-8559
            var bulkProducts = products.OfType<Bulk>().Where(x => x.DensityMode == ProductsDensityMode.Calculated).ToList();
            // These checks look only at Bulk products whose own DensityMode is Calculated, before
            // the site configuration can turn that mode off in GetDensityMode. Bulk products in
            // any other mode may carry null calculated data, which CreateDeckProduct tolerates.
            if (bulkProducts.Any(x => x.CalculatedDensity == null))
            {
                throw new ArgumentException($"Collection contains bulk products with {nameof(DensityMode)} '{ProductsDensityMode.Calculated}', but {nameof(Bulk.CalculatedDensity)} is null.", nameof(products));
            }
            // The null-conditional makes a null CriticalDensities list compare as false, so a null
            // list and an empty list both fail this check.
            if (!bulkProducts.All(x => x.CalculatedDensity.CriticalDensities?.Count >= 1))
            {
                throw new ArgumentException($"Collection contains bulk products with {nameof(DensityMode)} '{ProductsDensityMode.Calculated}', but {nameof(Bulk.CalculatedDensity)}.{nameof(CalculatedDensity.CriticalDensities)} is null or empty.", nameof(products));
            }
            if (bulkProducts.SelectMany(x => x.CalculatedDensity.CriticalDensities).Any(x => x == null))
            {
                throw new ArgumentException($"Collection contains bulk products with {nameof(DensityMode)} '{ProductsDensityMode.Calculated}', but {nameof(Bulk.CalculatedDensity)}.{nameof(CalculatedDensity.CriticalDensities)} contains null items.", nameof(products));
            }

            var deckProducts = new List<DeckProduct>();
            var boosterProducts = new List<BoosterProduct>();
            var initiatorProducts = new List<InitiatorProduct>();
            var wirelessAssemblyProducts = new List<WirelessAssemblyProduct>();
            var detonatingCordProducts = new List<DetonatingCordProduct>();

            // Items whose type matches none of the cases are skipped without error and appear in
            // no list.
            foreach (var product in products)
            {
                switch (product)
                {
                    case Booster booster:
                        boosterProducts.AddRange(CreateBoosterProducts(booster));
                        break;

                    case Air air:
                        deckProducts.Add(CreateDeckProduct(air));
                        break;

                    case Bulk bulk:
                        deckProducts.Add(CreateDeckProduct(bulk, productConfig));
                        break;

                    case Stemming stemming:
                        deckProducts.Add(CreateDeckProduct(stemming));
                        break;

                    case Packaged packaged:
                        deckProducts.AddRange(CreateDeckProducts(packaged));
                        break;

                    case Detonator detonator:
                        initiatorProducts.AddRange(CreateInitiatorProducts(detonator));
                        break;

                    case CombinationDetonator combinationDetonator:
                        initiatorProducts.AddRange(CreateInitiatorProducts(combinationDetonator));
                        break;

                    // A detonating cord feeds two lists: its DetonatingCord and ShockTube variants
                    // become initiators and also detonating cord products.
                    case DetonatingCord detonatingCord:
                        initiatorProducts.AddRange(CreateInitiatorProducts(detonatingCord));
                        detonatingCordProducts.AddRange(CreateDetonatingCordProduct(detonatingCord));
                        break;

                    // Wireless assemblies give one entry per product, not per variant, and carry
                    // no IsDeleted flag.
                    case WirelessAssembly wirelessAssembly:
                        wirelessAssemblyProducts.Add(CreateWirelessAssemblyProduct(wirelessAssembly));
                        break;
                }
            }

            return new LogicProductSet(deckProducts, boosterProducts, initiatorProducts, wirelessAssemblyProducts, detonatingCordProducts);
        }

        private static List<BoosterProduct> CreateBoosterProducts(Booster booster)
        {
            // Each variant becomes one booster entry that shares the parent's ProductId and is
            // told apart by VariantId. A booster with no variants adds nothing.
            return booster.Variants.Select(variant => new BoosterProduct
            {
                ProductId = booster.Id,
                Name = variant.DisplayName,
                VariantId = variant.Id
            }).ToList();
        }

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
            // The mode is resolved against the site configuration, so it may differ from the
            // product's own mode. For example, a Calculated product at a site with calculated
            // density disabled becomes Product.
            var densityMode = GetDensityMode(product, productConfig);

            CalculatedDensity calculatedDensity = null;
            // The calculated block is copied whenever the product has one, even if the resolved
            // mode is not Calculated. Temperatures come from the site configuration, not from the
            // product.
            if (product.CalculatedDensity != null)
            {
                calculatedDensity = new CalculatedDensity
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
                        MinDiameter = x.MinDiameter,
                    }).ToList()
                };
            }

            // A missing table becomes an empty list, so the deck product never holds a null table.
            var calculatedDensityTable = product.CalculatedDensityTable?.Select(x => new CalculatedDensityTableRow
            {
                DeckHeight = x.DeckHeight,
                Density = x.Density,
                MinimumDiameter = x.MinimumDiameter,
            }).ToList() ?? new List<CalculatedDensityTableRow>();

            return new DeckProduct
            {
                Type = DeckProductType.Bulk,
                ProductId = product.Id,
                Name = product.Name,
                DensityMode = densityMode,
                Density = product.Density,
                CalculatedDensity = calculatedDensity,
                CalculatedDensityTable = calculatedDensityTable,
                IsDeleted = product.IsDeleted
            };
        }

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

        private static List<DeckProduct> CreateDeckProducts(Packaged product)
        {
            // Each packaged variant becomes its own deck entry with its length and weight. Its
            // IsDeleted comes from the variant, not from the parent product.
            return product.Variants.Select(variant => new DeckProduct
            {
                ProductId = product.Id,
                VariantId = variant.Id,
                Name = variant.DisplayName,
                Type = DeckProductType.Packaged,
                PackageLength = variant.Length,
                PackageWeight = variant.Weight,
                IsDeleted = variant.IsDeleted
            }).ToList();
        }

        private static List<InitiatorProduct> CreateInitiatorProducts(Detonator detonator)
        {
            // IsEbs is taken from the parent detonator for every variant. The surface delay is 0
            // because only the in-hole Delay applies here.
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

        private static List<InitiatorProduct> CreateInitiatorProducts(CombinationDetonator combinationDetonator)
        {
            // Combination variants carry both an in-hole delay, mapped to Delay, and a surface
            // delay. IsEbs is not assigned here.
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
            // Only DetonatingCord and ShockTube variants are kept; variants in other consumption
            // modes produce no initiator. A ShockTube variant uses its RollLength as Length.
            return detonatingCord.Variants
                .Where(x => x.ConsumptionMode == ProductsConsumptionMode.DetonatingCord || x.ConsumptionMode == ProductsConsumptionMode.ShockTube)
                .Select(variant => new InitiatorProduct
                {
                    ProductId = detonatingCord.Id,
                    Name = variant.DisplayName,
                    VariantId = variant.Id,
                    IsEbs = false,
                    Delay = 0,
                    SurfaceDelay = 0,
                    /*
                     * Overriding the DetonatingCord length because certain states required the
                     * hole length to be a bit longer than the detonating cord length. This means that, when
                     * users assign Detonating Cord to a hole, the program is telling Hole Logic that the
                     * length of the Detonating Cord is 100,000.0001m.
                     */
                    Length = variant.ConsumptionMode == ProductsConsumptionMode.DetonatingCord ? 100_000.0001m : variant.RollLength,
                    IsDeleted = variant.IsDeleted
                })
                .ToList();
        }

        private static WirelessAssemblyProduct CreateWirelessAssemblyProduct(WirelessAssembly wirelessAssembly)
        {
            return new WirelessAssemblyProduct
            {
                ProductId = wirelessAssembly.Id,
                Name = wirelessAssembly.Name
            };
        }

        private static List<DetonatingCordProduct> CreateDetonatingCordProduct(DetonatingCord detonatingCord)
        {
            // This uses the same filter as CreateInitiatorProducts(DetonatingCord), so each
            // variant kept here also has a matching initiator entry with the same ProductId and
            // VariantId.
            return detonatingCord.Variants
                .Where(x => x.ConsumptionMode == ProductsConsumptionMode.DetonatingCord || x.ConsumptionMode == ProductsConsumptionMode.ShockTube)
                .Select(variant => new DetonatingCordProduct
                {
                    ConsumptionMode = MapConsumptionMode(variant.ConsumptionMode),
                    Name = variant.DisplayName,
                    ProductId = detonatingCord.Id,
                    VariantId = variant.Id
                })
                .ToList();
        }

        private static ConsumptionMode MapConsumptionMode(ProductsConsumptionMode consumptionMode)
        {
            // Every value other than ShockTube maps to DetonatingCord. Because of the filter in
            // the callers, that value can only be DetonatingCord.
            if (consumptionMode == ProductsConsumptionMode.ShockTube)
            {
                return ConsumptionMode.ShockTube;
            }
            return ConsumptionMode.DetonatingCord;
        }

        private static DensityMode GetDensityMode(Bulk product, ProductSiteConfig productConfig)
        {
            // The product's mode is matched by name against the local DensityMode, with Undefined
            // as the default.
            var densityMode = EnumUntil.GetEnumByNameOrDefault(product.DensityMode.ToString(), DensityMode.Undefined);

            if (densityMode == DensityMode.Undefined || densityMode == DensityMode.AddedMass)
            {
                // If the DensityMode can't be parsed, or is AddedMass, do not override it
                return densityMode;
            }

            // This is reached for every mode except Undefined and AddedMass. When the site
            // disables calculated density, each of those modes is reported as Product, not just
            // Calculated.
            if (!productConfig.EnableCalculatedDensity)
            {
                // CalculatedDensity is not allowed, so we fall back to ProductDensity
                return DensityMode.Product;
            }

            return densityMode;
        }
    }
}
