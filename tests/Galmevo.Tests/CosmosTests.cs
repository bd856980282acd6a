/*
 * Unit tests for the hole logic calculators, the design adjustment actions and rules, and the
 * product and hole-measurement JSON contracts, all run on hand-built holes and products with no
 * window. Two shared ids link the deck products to the decks that name them, and two helpers build
 * a product set that holds only decks and a hole that carries only its best-available size. Each
 * test makes one or a few calls and checks both the returned values and the tags written into the
 * hole, since failed checks show up as tags rather than exceptions. The culture test changes the
 * thread's culture and restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cosmos.HoleLogic.Abstractions;
using Cosmos.HoleLogic.Abstractions.Engine;
using Cosmos.HoleLogic.Abstractions.Rules;
using Cosmos.HoleLogic.Abstractions.Utilities;
using Cosmos.HoleLogic.Calculators;
using Cosmos.HoleLogic.DesignAdjustments;
using Cosmos.HoleLogic.DesignAdjustments.Actions;
using Cosmos.HoleLogic.DesignAdjustments.Json;
using Bulk = Cosmos.Products.Contracts.Get.Bulk;
using Product = Cosmos.Products.Contracts.Get.Product;
using UnknownProduct = Cosmos.Products.Contracts.Get.UnknownProduct;
using Cosmos.Products.Contracts.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using Plan = Cosmos.HoleLogic.Abstractions.Plan;

namespace Galmevo.Tests
{
    public class CosmosTests
    {
        /// <summary>
        /// Made fresh for each run, so a test can only find a product through the same id it gave
        /// the deck; the same id is used for the product in the set and in the deck or JSON that
        /// refers to it.
        /// </summary>
        private static readonly Guid BulkId = Guid.NewGuid();
        private static readonly Guid PackagedId = Guid.NewGuid();

        /// <summary>
        /// Fills only the deck list; the booster, initiator, wireless assembly and detonating cord
        /// lists are empty, so an action under test can only find deck products.
        /// </summary>
        private static LogicProductSet Products(params DeckProduct[] decks) =>
            new LogicProductSet(decks.ToList(), new List<BoosterProduct>(), new List<InitiatorProduct>(),
                new List<WirelessAssemblyProduct>(), new List<DetonatingCordProduct>());

        /// <summary>
        /// The angle is 0, so a deck's vertical height equals its length in the density tests; only
        /// BestAvailable is set, with no design, measured or drilled values.
        /// </summary>
        private static DesignAdjustmentsHole Hole(decimal length = 10m, decimal diameter = 0.1m) => new DesignAdjustmentsHole
        {
            BestAvailable = new DesignAdjustmentsBestAvailable { Length = length, Diameter = diameter, Angle = 0m }
        };

        [Fact]
        public void BestAvailableTakesMeasuredThenDrilledThenDesignValues()
        {
            // The three sources disagree on every value, so each assertion shows which source won:
            // measured where it is given, then drilled, then design.
            var hole = new ProcessedHole
            {
                Design = new HoleDesign { Length = 10m, Diameter = 0.1m, Angle = 5m, Collar = new Position { X = 1, Y = 2, Z = 3 } },
                Measured = new HoleMeasured { Length = 12.5m, Collar = new PositionOptionalZ { X = 4, Y = 5, Z = 6 } },
                DrillActual = new HoleDrillActual { Length = 11m, Diameter = 0.115m, Angle = 7m, Collar = new Position { X = 7, Y = 8, Z = 9 } }
            };

            // Populate writes BestAvailable and any tags into the hole it is given; it returns
            // nothing.
            new HoleBestAvailableFactory().Populate(hole);

            Assert.Empty(hole.Tags);
            // The measured 12.5 wins over the drilled 11 and the design 10.
            Assert.Equal(12.5m, hole.BestAvailable.Length);
            // Measured has no diameter, so the drilled 0.115 is used ahead of the design 0.1.
            Assert.Equal(0.115m, hole.BestAvailable.Diameter);
            Assert.Equal(7m, hole.BestAvailable.Angle);
            // The collar X of 4 comes from the measured collar, even though its type has an
            // optional Z.
            Assert.Equal(4m, hole.BestAvailable.Collar.X);
        }

        [Fact]
        public void HoleWithoutDiameterIsTaggedInvalid()
        {
            // Only a measured length is given, and no source has a diameter.
            var hole = new ProcessedHole { Measured = new HoleMeasured { Length = 5m } };

            new HoleBestAvailableFactory().Populate(hole);

            // The hole gets no BestAvailable at all rather than a partial one, and it gets both
            // the specific tag and the general invalid tag.
            Assert.Null(hole.BestAvailable);
            Assert.Contains("invalid_hole_no_diameter", hole.Tags);
            Assert.Contains("invalid_hole", hole.Tags);
        }

        [Fact]
        public void BulkDeckWeightIsCylinderTimesNominalDensity()
        {
            // Nominal mode uses the fixed Density of 1.2 as given.
            var bulk = new DeckProduct { ProductId = BulkId, Type = DeckProductType.Bulk, DensityMode = DensityMode.Nominal, Density = 1.2m };
            var hole = Hole();

            var weight = BulkProductCalculator.CalculateDeckWeight(hole, bulk, 4m, 1m, new LogicOptions());

            // pi * 0.05^2 * 4 m * 1.2 g/cc * 1000 = 37.699 kg
            Assert.Equal(37.699, (double)weight, 3);
            // A valid deck leaves the hole with no tags.
            Assert.Empty(hole.Tags);
        }

        [Fact]
        public void DensityOutsideItsTableWeighsNothingAndTagsTheHole()
        {
            var bulk = new DeckProduct
            {
                ProductId = BulkId, Type = DeckProductType.Bulk, DensityMode = DensityMode.CalculatedUsingTable,
                CalculatedDensityTable = new List<CalculatedDensityTableRow>
                {
                    new CalculatedDensityTableRow { DeckHeight = 0m, Density = 1.1m },
                    new CalculatedDensityTableRow { DeckHeight = 5m, Density = 1.3m }
                }
            };
            var hole = Hole();

            // The hole is vertical, so the 8 m deck stands 8 m high, above the table's last row at
            // 5 m.
            var weight = BulkProductCalculator.CalculateDeckWeight(hole, bulk, 8m, 1m, new LogicOptions());

            // The deck weighs exactly 0 instead of using the nearest table row, and the reason is
            // recorded as two tags.
            Assert.Equal(0m, weight);
            Assert.Contains("invalid_design", hole.Tags);
            Assert.Contains("invalid_design_deck_height_out_of_density_table", hole.Tags);
        }

        [Fact]
        public void FormulaDensityOutsideTheCriticalDiameterRangesTagsTheHoleWithTheVerticalLengthOption()
        {
            // The only critical density range is for 0.2 m to 0.3 m holes, so the 0.1 m hole is
            // outside it, though the 4 m vertical deck keeps within the 20 m vertical limit.
            var bulk = new DeckProduct
            {
                ProductId = BulkId, Type = DeckProductType.Bulk, DensityMode = DensityMode.Calculated,
                MaxVerticalChargeLength = 20m,
                CalculatedDensity = new CalculatedDensity
                {
                    CriticalDensities = new List<CriticalDensity> { new CriticalDensity { MinDiameter = 0.2m, MaxDiameter = 0.3m, Density = 1.3m } }
                }
            };
            var hole = Hole();

            // With this option set, the critical-diameter check still rejects the deck, as the
            // assertions show.
            var weight = BulkProductCalculator.CalculateDeckWeight(hole, bulk, 4m, 1m, new LogicOptions { UseMaxVerticalChargeLengthInsteadOfCriticalDensity = true });

            Assert.Equal(0m, weight);
            Assert.Contains("invalid_design", hole.Tags);
            // The tag names the diameter as the cause, not the vertical length.
            Assert.Contains("invalid_design_product_diameter_out_of_range", hole.Tags);
        }

        [Fact]
        public void TableDensityIsInterpolatedByDeckHeight()
        {
            // No id or type is needed here because CalculateDensity takes the product directly.
            var bulk = new DeckProduct
            {
                DensityMode = DensityMode.CalculatedUsingTable,
                CalculatedDensityTable = new List<CalculatedDensityTableRow>
                {
                    new CalculatedDensityTableRow { DeckHeight = 0m, Density = 1.1m },
                    new CalculatedDensityTableRow { DeckHeight = 4m, Density = 1.3m }
                }
            };

            // A 4 m deck at 60 degrees stands 2 m high, halfway up the table.
            var (density, result) = BulkProductCalculator.CalculateDensity(bulk, 0.1m, 60m, 4m, new LogicOptions());

            Assert.Equal(DensityCalculationResult.Success, result);
            // Interpolated linearly by height: 1.1 + (2 / 4) × (1.3 − 1.1) = 1.2.
            Assert.Equal(1.2, (double)density, 6);
        }

        [Fact]
        public void PackagedDeckCountsWholePackages()
        {
            // 0.4 m packages that weigh 2.5 each.
            var packaged = new DeckProduct { ProductId = PackagedId, Type = DeckProductType.Packaged, PackageLength = 0.4m, PackageWeight = 2.5m };

            var count = PackagedProductCalculator.CalculateItemCount(packaged, 2.5m, 0.9m);

            Assert.Equal(5, count);
            // The weight is the whole package count times the package weight: 5 × 2.5 = 12.5.
            Assert.Equal(12.5m, PackagedProductCalculator.CalculateWeight(packaged, count));
        }

        [Fact]
        public void WaterAndWetSidesRiseFromTheirMeasuredDepths()
        {
            // A 12 m hole, with depths measured down from its collar.
            var best = new HoleBestAvailable { Length = 12m };
            // WaterAfterDeck picks deck 2, whose horizon is 10.
            var measured = new HoleMeasured { DepthToWater = 9m, DepthToWetSides = 7m, WaterAfterDeck = 2 };
            var decks = new List<DeckMeasured> { new DeckMeasured { Number = 1, Horizon = 11m }, new DeckMeasured { Number = 2, Horizon = 10m } };
            var calculator = new WaterCalculator();

            // The expected 1 equals deck 2's horizon of 10 minus the depth to water of 9.
            Assert.Equal(1m, calculator.CalculateAmountOfWater(best, measured, decks));
            // Wet sides reach from the 7 m depth to the 12 m bottom: 12 − 7 = 5.
            Assert.Equal(5m, calculator.CalculateLengthOfWetSides(best, measured));
            // A measurement with no depth to water gives no water rather than an error.
            Assert.Equal(0m, calculator.CalculateAmountOfWater(best, new HoleMeasured(), decks));
        }

        [Fact]
        public void ToleranceLogicMarksBackfillRedrillAndWet()
        {
            var plan = new Plan
            {
                Tolerances = new List<HoleTypeTolerances>
                {
                    new HoleTypeTolerances { HoleType = "Production", Backfill = 0.5m, BackfillProductId = Guid.NewGuid(), Redrill = 0.5m, Wet = 0.2m }
                }
            };
            // The hole type is lowercase while the tolerance says "Production", so the lookup must
            // ignore case; the hole is 1 m long and holds 0.5 water, above the 0.2 wet limit.
            var over = new ProcessedHole { HoleType = "production", Design = new HoleDesign { Length = 10m }, Actual = new HoleActual { Length = 11m, AmountOfWater = 0.5m } };
            // 1 m short, more than the 0.5 redrill tolerance.
            var under = new ProcessedHole { HoleType = "Production", Design = new HoleDesign { Length = 10m }, Actual = new HoleActual { Length = 9m } };
            // Exactly 0.5 m over, equal to the backfill tolerance.
            var withinTolerance = new ProcessedHole { HoleType = "Production", Design = new HoleDesign { Length = 10m }, Actual = new HoleActual { Length = 10.5m } };
            var logic = new ToleranceLogic();

            logic.Apply(over, plan);
            logic.Apply(under, plan);
            logic.Apply(withinTolerance, plan);

            // Over-drilled by more than the tolerance, so the hole is marked for backfill, and an
            // over-drilled hole is never tagged for redrill.
            Assert.True(over.RequiresBackfill);
            Assert.Contains("wet", over.Tags);
            Assert.True(over.Actual.Wet);
            Assert.DoesNotContain("redrill", over.Tags);
            Assert.False(under.RequiresBackfill);
            Assert.Contains("redrill", under.Tags);
            // A difference equal to the tolerance triggers nothing, so the limits are strict and
            // nothing is tagged.
            Assert.False(withinTolerance.RequiresBackfill);
            Assert.Empty(withinTolerance.Tags);
        }

        [Fact]
        public void ChangeDesignActionStretchesTheVariableDeckAndWeighsEachDeck()
        {
            var bulk = new DeckProduct { ProductId = BulkId, Type = DeckProductType.Bulk, DensityMode = DensityMode.Nominal, Density = 1.2m };
            var packaged = new DeckProduct { ProductId = PackagedId, Type = DeckProductType.Packaged, PackageLength = 0.5m, PackageWeight = 3m };
            var stemmingId = Guid.NewGuid();
            var stemming = new DeckProduct { ProductId = stemmingId, Type = DeckProductType.Stemming };
            // A 10 m vertical hole with the default 0.1 m diameter.
            var hole = Hole(10m);
            IHoleAction action = new ChangeDesignHoleAction
            {
                Decks = new[]
                {
                    new ChangeDesignDeck { ProductId = stemmingId, Length = 3m },
                    new ChangeDesignDeck { ProductId = BulkId, Length = 1m, IsVariable = true },
                    new ChangeDesignDeck { ProductId = PackagedId, Length = 1m }
                }
            };

            // The action reads products through the set built from the three decks.
            action.Apply(hole, PlanSettings.Default, Products(bulk, packaged, stemming), new LogicOptions());

            // The decks are numbered from 1 in the order they are listed.
            Assert.Equal(new[] { 1, 2, 3 }, hole.AdjustedDesignDecks.Select(x => x.Number));
            // The variable deck takes what the fixed decks leave: 10 − 3 − 1 = 6.
            Assert.Equal(6m, hole.AdjustedDesignDecks[1].Length);
            // π × 0.05² × 6 × 1.2 × 1000 = 56.549, the bulk cylinder formula applied to the
            // stretched length.
            Assert.Equal(56.549, (double)hole.AdjustedDesignDecks[1].Weight, 3);
            // The 1 m packaged deck holds 1 / 0.5 = 2 packages, weighing 2 × 3 = 6.
            Assert.Equal(2, hole.AdjustedDesignDecks[2].ItemCount);
            Assert.Equal(6m, hole.AdjustedDesignDecks[2].Weight);
            // A stemming deck is given no weight.
            Assert.Equal(0m, hole.AdjustedDesignDecks[0].Weight);
        }

        [Fact]
        public void RuleActionsAreReadByNameAndRulesFireOnTheirTriggers()
        {
            // Two trigger conditions: water greater than 0.5 and a hole type equal to
            // "production".
            var json = "{\"Name\":\"Wet holes\",\"Trigger\":[{\"Property\":\"AmountOfWater\",\"Test\":\"GreaterThan\",\"Value\":\"0.5\"},{\"Property\":\"HoleType\",\"Test\":\"EqualTo\",\"Value\":\"production\"}]," +
                       "\"Action\":{\"Name\":\"ChangeDesign\",\"Decks\":[{\"ProductId\":\"" + BulkId + "\",\"Length\":2.5}]}}";

            // The converter is passed to DeserializeObject so it can choose the action type from
            // its Name.
            var rule = JsonConvert.DeserializeObject<HoleRule>(json, new HoleActionConverter());
            // An unknown action name does not throw; it becomes an InvalidHoleAction that keeps
            // the name.
            var unknown = JsonConvert.DeserializeObject<IHoleAction>("{\"Name\":\"Teleport\"}", new HoleActionConverter());

            var action = Assert.IsType<ChangeDesignHoleAction>(rule.Action);
            Assert.Equal(2.5m, action.Decks.Single().Length);
            Assert.Equal("Teleport", Assert.IsType<InvalidHoleAction>(unknown).Name);
            var wet = Hole();
            wet.HoleType = "Production";
            wet.Actual = new HoleActual { AmountOfWater = 1m };
            var dry = Hole();
            dry.HoleType = "Production";
            dry.Actual = new HoleActual { AmountOfWater = 0.2m };
            // "Production" matches the trigger's "production" and 1 is above 0.5; the dry hole
            // fails only on its 0.2 water.
            Assert.True(rule.IsTriggered(wet));
            Assert.False(rule.IsTriggered(dry));
        }

        [Fact]
        public void ProductIsReadByItsTypeAndWrittenBack()
        {
            // The keys are lowercase and "type" selects the concrete product class.
            var json = "{\"type\":\"Bulk\",\"id\":\"" + BulkId + "\",\"name\":\"Emulsion 70\",\"density\":1.15}";

            var product = JsonConvert.DeserializeObject<Product>(json, new ProductJsonCreationConverter());
            // Written back with the default serializer, without the converter, so the assertions
            // below read the Pascal-case keys "Id" and "Density".
            var written = JObject.Parse(JsonConvert.SerializeObject(product));
            // An unknown type gives an UnknownProduct instead of an exception.
            var unknown = JsonConvert.DeserializeObject<Product>("{\"type\":\"Plasma\",\"name\":\"x\"}", new ProductJsonCreationConverter());

            var bulk = Assert.IsType<Bulk>(product);
            Assert.Equal("Emulsion 70", bulk.Name);
            Assert.Equal(1.15m, bulk.Density);
            Assert.Equal(BulkId, (Guid)written["Id"]);
            Assert.Equal(1.15m, (decimal)written["Density"]);
            Assert.IsType<UnknownProduct>(unknown);
        }

        [Fact]
        public void ProductWrittenByTheDefaultSerializerIsReadBack()
        {
            var json = "{\"type\":\"Bulk\",\"id\":\"" + BulkId + "\",\"name\":\"Emulsion 70\",\"density\":1.15}";
            // Round trip: JSON read through the converter, then written by the default serializer.
            var written = JsonConvert.SerializeObject(JsonConvert.DeserializeObject<Product>(json, new ProductJsonCreationConverter()));

            // The converter must find the product type in the default serializer's output as well
            // as in the lowercase input.
            var product = JsonConvert.DeserializeObject<Product>(written, new ProductJsonCreationConverter());

            Assert.Equal("Emulsion 70", Assert.IsType<Bulk>(product).Name);
        }

        [Fact]
        public void CollarPositionKeepsDotDecimalsUnderACommaCulture()
        {
            // Saved so the finally block can restore it; otherwise the comma culture would affect
            // tests that run later on this thread.
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // German formatting uses a comma as the decimal separator.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");

                var measurement = JsonConvert.DeserializeObject<Cosmos.Holes.Contracts.Post.HoleMeasurementPost>(
                    "{\"property\":\"Collar\",\"value\":\"[ 1.23456 , -2 , 3.5 ]\"}");

                // The collar text comes back with its spaces removed, each number rounded to three
                // decimals (1.23456 becomes 1.235) and a dot as the separator despite the culture.
                Assert.Equal("[1.235,-2,3.5]", measurement.Value);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
