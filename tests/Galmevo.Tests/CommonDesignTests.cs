using System;
using System.Linq;
using Calnoza.Utils.IO;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using Xunit;

namespace Galmevo.Tests
{
    public class CommonDesignTests
    {
        public CommonDesignTests()
        {
            TestPreferences.Fresh("CommonDesignTests");
            BlastContext.SetupTest();
        }

        private static ExplResource Product(string name)
        {
            return BlastContext.Context.Resources.Resources().OfType<ExplResource>().First(r => r.Name == name);
        }

        // A 10 m hole of 127 mm: 3 m stemming, 5 m of bulk ANFO, 2 m of packaged Magnum. The bulk
        // weighs its column (area x density x length), the packaged deck whole cartridges.
        [Fact]
        public void BulkAndPackagedDecksGiveTheirLengthsAndChargeWeights()
        {
            var loading = new HoleLoading();
            loading.Diameter = 127;
            loading.Length = 10;
            loading.Decks[0].Explosive = Product("Stemming");
            loading.Decks[0].LengthSetter = 3;
            var bulk = loading.AddDeck(1, HoleDeckType.Standard);
            bulk.Explosive = Product("ANFO");
            bulk.LengthSetter = 5;
            var packaged = loading.AddDeck(2, HoleDeckType.Standard);
            packaged.Explosive = Product("Magnum");
            packaged.LengthSetter = 2;
            loading.Decks.ForEach(d => d.UpdateDeckWeightNitems());
            loading.UpdatePositions();

            Assert.Equal(new[] { 0.0, 3.0, 8.0 }, loading.Decks.Select(d => Math.Round(d.DeckStart, 3)));
            Assert.Equal(new[] { 3.0, 8.0, 10.0 }, loading.Decks.Select(d => Math.Round(d.DeckEnd, 3)));
            Assert.Equal(0, loading.Decks[0].Weight);
            double area = Math.PI / 4 * 0.127 * 0.127;
            Assert.Equal(area * 800 * 5, bulk.Weight, 2);
            Assert.Equal(area * 1100 * 2 / packaged.Explosive.PackWght, packaged.NItems, 2);
            Assert.Equal(packaged.Explosive.PackWght * packaged.RoundedNItems, packaged.Weight, 3);
            Assert.Equal(bulk.Weight + packaged.Weight, loading.ExplosiveWeight, 2);
        }

        // ANFO is no longer a Cosmos product: the hole's loading offers it for substitution, and
        // once another bulk product is chosen, applying the substitutions puts it in the deck.
        [Fact]
        public void ProductSubstitutionReplacesTheExplosiveOfALoadingDeck()
        {
            var loading = new HoleLoading { Diameter = 127, Length = 10 };
            loading.Decks[0].Explosive = Product("Stemming");
            loading.Decks[0].LengthSetter = 3;
            var charge = loading.AddDeck(1, HoleDeckType.Standard);
            charge.Explosive = Product("ANFO");
            charge.LengthSetter = 7;
            charge.Explosive.IsCosmosProduct = false;

            var substitutions = new RMProductSubstitutions();
            loading.FindProductSubstitutions(substitutions);
            var substitution = Assert.Single(substitutions.GetAllSubstitutions());
            Assert.Equal(RMSubstitutionResource.Bulk, substitution.ResourceType);
            substitution.NewProductGRID = Product("Centra Gold 1.2").GetGRID();

            loading.ApplyProductSubstitutions(substitutions);

            Assert.Equal("Stemming", loading.Decks[0].Explosive.Name);
            Assert.Equal("Centra Gold 1.2", loading.Decks[1].Explosive.Name);
        }

            // The old rule list: "hole type 2 and longer than 8 m" loads 3 m of stemming over ANFO
        // down to the toe. A matching 12 m hole gets the rule's decks stretched to its length; a
        // hole of another type fits no rule and is not loaded.
        [Fact]
        public void LoadingRuleLoadsTheHolesItFitsAndLeavesOthersUnloaded()
        {
            var rules = new OldHoleLoadingRules();
            var rule = rules.AddRule();
            rule.Description = "Type 2 long";
            rule.AddCondition(RuleDataValue.HoleType, RuleCondition.rcEqual, "2");
            rule.AddCondition(RuleDataValue.HoleLength, RuleCondition.rcGreaterThan, "8");
            var template = rule.Loading;
            template.Decks[0].Explosive = Product("Stemming");
            template.Decks[0].LengthSetter = 3;
            var charge = template.AddDeck(1, HoleDeckType.Standard);
            charge.Explosive = Product("ANFO");
            charge.LengthSetter = 17;
            template.UpdatePositions();
            template.SetVariableDeck(charge);

            var fits = new RuleHole { HoleType = 2, Length = 12 };
            var fitsLoading = new HoleLoading { Diameter = 127, Length = 12 };
            Assert.True(rules.ApplyRules(fitsLoading, fits, true, false, out bool loaded, out _));
            Assert.True(loaded);
            Assert.True(fits.RuleWasApplied);
            Assert.Equal("Type 2 long", fitsLoading.TemplateName);
            Assert.Equal(new[] { "Stemming", "ANFO" }, fitsLoading.Decks.Select(d => d.Explosive.Name));
            Assert.Equal(new[] { 3.0, 9.0 }, fitsLoading.Decks.Select(d => Math.Round(d.Length, 3)));

            var otherType = new RuleHole { HoleType = 1, Length = 12 };
            var otherLoading = new HoleLoading { Diameter = 127, Length = 12 };
            Assert.False(rules.ApplyRules(otherLoading, otherType, true, false, out loaded, out _));
            Assert.False(loaded);
            Assert.False(otherType.RuleWasApplied);
            Assert.True(otherLoading.IsEmpty);
            Assert.Equal(12, otherLoading.Length, 3);
            Assert.Equal(0, otherLoading.ExplosiveWeight);
        }

        // A decked hole (stemming, ANFO, stemming, ANFO) with electronic detonators: two in the
        // bottom deck and one in the top deck. Programming from 100 ms with 25 ms between decks
        // and 8 ms within a deck fires bottom-up for a positive deck delay and top-down for a
        // negative one.
        [Fact]
        public void ElectronicTimingStepsBetweenDecksAndWithinADeck()
        {
            var loading = new HoleLoading { Diameter = 127, Length = 10 };
            loading.Decks[0].Explosive = Product("Stemming");
            loading.Decks[0].LengthSetter = 3;
            double[] lengths = { 3, 1, 3 };
            string[] products = { "ANFO", "Stemming", "ANFO" };
            for (int i = 0; i < 3; i++)
            {
                var deck = loading.AddDeck(i + 1, HoleDeckType.Standard);
                deck.Explosive = Product(products[i]);
                deck.LengthSetter = lengths[i];
            }
            loading.UpdatePositions();
            var resources = BlastContext.Context.Resources;
            var ebs = resources.Resources().OfType<ISResource>().Select(r => resources.GetSelector(r)).First(x => x != null && x.IsEBS());
            var topDeck = new InitiationPoint(ebs, InitPointPosition.Bottom);
            var bottomDeckLow = new InitiationPoint(ebs, InitPointPosition.Bottom);
            var bottomDeckHigh = new InitiationPoint(ebs, InitPointPosition.Middle);
            loading.AddInitPt(topDeck, 1);
            loading.AddInitPt(bottomDeckLow, 3);
            loading.AddInitPt(bottomDeckHigh, 3);
            loading.UpdatePositions();

            loading.SetEBSTimes(100, false, 25, 8, 0);
            Assert.Equal(100, bottomDeckLow.ProgramTime);
            Assert.Equal(108, bottomDeckHigh.ProgramTime);
            Assert.Equal(125, topDeck.ProgramTime);

            loading.SetEBSTimes(100, false, -25, 8, 0);
            Assert.Equal(100, topDeck.ProgramTime);
            Assert.Equal(125, bottomDeckLow.ProgramTime);
            Assert.Equal(133, bottomDeckHigh.ProgramTime);
        }

        // A strata rule for dry holes (water state 1, as in the ordinary rules) loads a dry hole
        // that crosses intercept A at 5 m, and leaves a wet one to the other rules.
        [Fact]
        public void StrataRuleForDryHolesLoadsADryHoleAndNotAWetOne()
        {
            var rules = new LoadingRules();
            var rule = new HoleLoadingRule2 { RuleName = "Dry strata", WaterState = 1, FirstIntercept = 1, LastIntercept = 1 };
            rules.AddStrataRule(rule);

            var dry = new StrataHole { Length = 12, Wet = false };
            var dryLoading = new HoleLoading { Diameter = 127, Length = 12 };
            Assert.True(rules.ApplyLoadingRules(dry, dryLoading, null));
            Assert.True(dry.RuleWasApplied);
            Assert.Equal("Dry strata", dryLoading.TemplateName);

            var wet = new StrataHole { Length = 12, Wet = true };
            var wetLoading = new HoleLoading { Diameter = 127, Length = 12 };
            rules.ApplyLoadingRules(wet, wetLoading, null);
            Assert.False(wet.RuleWasApplied);
            Assert.NotEqual("Dry strata", wetLoading.TemplateName);
        }

        // A 10 m depth record with decks of 2, 3 and 5 m: lengthening the last deck to 9 m takes
        // the 4 m from the decks above it, the middle deck first, then the collar deck, so the
        // decks still add up to the depth.
        [Fact]
        public void LengtheningTheLastDeckTakesTheLengthFromTheDecksAbove()
        {
            var range = new LoadingSchemeRange();
            range.DeckVariations.Add(new LoadingSchemeItem(10) { DeckLengths = new[] { 2.0, 3.0, 5.0 } });

            range.SetDeckLength(0, 2, 9);

            Assert.Equal(new[] { 1.0, 0.0, 9.0 }, range.DeckVariations[0].DeckLengths.Select(l => Math.Round(l, 3)));
        }

        // A loading chart with no loading set, as copied or exported before a hole is chosen,
        // draws the empty hole instead of failing.
        [Fact]
        public void LoadingChartWithoutALoadingDrawsTheEmptyHole()
        {
            using (var chart = new Galmevo.CommonDesign.Controls.LoadingChart())
            using (var bmp = new System.Drawing.Bitmap(300, 500))
            using (var gr = System.Drawing.Graphics.FromImage(bmp))
            {
                chart.Draw(gr, new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height));
            }
        }

        // Detonating cord down a 10 m hole to a primer 8 m deep: 10 g/m cord at $2/m with 10%
        // in-hole waste weighs 0.01 kg/m x 1.1 x 8 m and costs $2 x 1.1 x 8 m, the length plus
        // its waste, not the waste alone.
        [Fact]
        public void CordToAPrimerWeighsAndCostsItsLengthPlusTheInholeWaste()
        {
            var loading = new HoleLoading { Diameter = 127, Length = 10 };
            loading.Decks[0].Explosive = Product("Stemming");
            loading.Decks[0].LengthSetter = 3;
            var charge = loading.AddDeck(1, HoleDeckType.Standard);
            charge.Explosive = Product("ANFO");
            charge.LengthSetter = 7;
            loading.UpdatePositions();
            var resources = BlastContext.Context.Resources;
            var cord = resources.Resources().OfType<ISResource>().First(r => r.Name == "Cord");
            cord.Cordwt = 10;
            cord.Cost = 2;
            BlastContext.Context.BaseDesignData.InholeWastePC = 10;
            var point = new InitiationPoint(resources.GetSelector(cord), InitPointPosition.Custom);
            loading.AddInitPt(point, 1);
            point.Depth = 8;

            Assert.Equal(8, point.Depth, 3);
            Assert.Equal(0.01 * 1.1 * 8, point.ExplWeight(), 6);
            Assert.Equal(2 * 1.1 * 8, point.CordCost(), 6);
        }

        // Three layers 3, 5 and 2 m thick under a level bench: typing a depth of 10 m for the
        // second layer's bottom makes it 7 m thick and leaves the layer below its 2 m.
        [Fact]
        public void TypingALayerDepthKeepsThatDepth()
        {
            var strata = new GeologyStrata();
            strata.AddLayer(0, new RMRockClass(), 3);
            strata.AddLayer(1, new RMRockClass(), 5);
            strata.AddLayer(2, new RMRockClass(), 2);

            strata[1].Depth = 10;

            Assert.Equal(new double?[] { 3, 10, 12 }, strata.Layers.Select(l => l.Depth));
            Assert.Equal(new[] { 3.0, 7.0, 2.0 }, strata.Layers.Select(l => l.Thickness));
        }

        // Three deck measurements are marked old, then a fourth comes in. Clearing the first
        // deck's length removes an old one, so the one new measurement still counts as valid.
        [Fact]
        public void ClearingAnOldMeasurementKeepsTheNewOnesValid()
        {
            var history = new MeasureHistory<DeckTransType>();
            var time = new DateTime(2024, 3, 1, 8, 0, 0);
            history.AddMeasurement(null, time, "Loader", new DeckTransType(1, "Length", "4.0"));
            history.AddMeasurement(null, time.AddMinutes(1), "Loader", new DeckTransType(2, "Length", "3.0"));
            history.AddMeasurement(null, time.AddMinutes(2), "Loader", new DeckTransType(2, "Weight", "120"));
            history.IgnoreOldMeasurements();
            history.AddMeasurement(null, time.AddMinutes(3), "Loader", new DeckTransType(1, "Weight", "90"));
            Assert.Equal(1, history.ValidCount);

            Assert.True(history.ClearMeasurement(1, "Length"));

            Assert.Equal(3, history.Count);
            Assert.Equal(1, history.ValidCount);
            Assert.Equal("90", history[history.LastIgnoreInx + 1].PropertyValue);
        }

        // Cord tracing at 1 ms/m in a 10 m hole (2 m stemming, two 4 m ANFO decks): the 100 ms
        // detonator at 5 m reaches the cord at 5.5 m at 100.5 ms; the 99 ms detonator at 9.5 m in
        // the deck below would reach it at 103 ms, so the cord keeps 100.5.
        [Fact]
        public void CordTracedPointKeepsItsEarlierTimeFromADeckBelow()
        {
            var loading = new HoleLoading { Diameter = 127, Length = 10 };
            loading.Decks[0].Explosive = Product("Stemming");
            loading.Decks[0].LengthSetter = 2;
            for (int i = 1; i < 3; i++)
            {
                var deck = loading.AddDeck(i, HoleDeckType.Standard);
                deck.Explosive = Product("ANFO");
                deck.LengthSetter = 4;
            }
            loading.UpdatePositions();
            var resources = BlastContext.Context.Resources;
            var cord = resources.Resources().OfType<ISResource>().First(r => r.Name == "Cord");
            cord.PropDel = 1;
            loading.CordTracing = cord;
            var ebs = resources.Resources().OfType<ISResource>().Select(r => resources.GetSelector(r)).First(x => x != null && x.IsEBS());
            var top = new InitiationPoint(ebs, InitPointPosition.Custom);
            var cordPoint = new InitiationPoint(resources.GetSelector(cord), InitPointPosition.Custom);
            var bottom = new InitiationPoint(ebs, InitPointPosition.Custom);
            loading.AddInitPt(top, 1);
            top.Depth = 5;
            top.ProgramTime = 100;
            loading.AddInitPt(cordPoint, 1);
            cordPoint.Depth = 5.5;
            loading.AddInitPt(bottom, 2);
            bottom.Depth = 9.5;
            bottom.ProgramTime = 99;

            double mean = 0, nominal = 0, variance = 0;
            BaseHole.CalcInholeTiming(loading, false, new HoleProgramState[CDDefinitions.MAX_HORIZONS], ref mean, ref nominal, ref variance,
                out _, out InitPointInfo[] points, out _, out _, out _, out _, out _);

            Assert.Equal(100.5, points.First(p => p.InitPt == cordPoint).MeanTime, 6);
        }

        // A cloned header gets its own Cosmos settings: naming the clone's site leaves the source's.
        [Fact]
        public void ClonedBlastHeaderHasItsOwnCosmosSettings()
        {
            var header = new BlastHeader { CosmosSettings = new BlastCosmosSettings { SiteName = "North Pit" } };
            var clone = (BlastHeader)header.Clone();

            clone.CosmosSettings.SiteName = "South Pit";

            Assert.Equal("North Pit", header.CosmosSettings.SiteName);
        }

        // Test rules in feet: a loading factor of 1.5 has no unit and stays 1.5.
        [Fact]
        public void TestRulesLoadingFactorIsNotConvertedAsALength()
        {
            using (var dlg = new Galmevo.CommonDesign.Forms.frmTestRulesDlg())
            {
                var edit = (DevExpress.XtraEditors.SpinEdit)typeof(Galmevo.CommonDesign.Forms.frmTestRulesDlg)
                    .GetField("editLoadingFactor", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(dlg);
                edit.Value = 1.5m;
                QuateLio.UnitsMgr.SetUnitsDirect(false);
                try
                {
                    Assert.Equal(1.5, dlg.LoadingFactor, 6);
                }
                finally
                {
                    QuateLio.UnitsMgr.SetUnitsDirect(true);
                }
            }
        }

        // The hole as the rules see it: type, length and diameter; no water, strata or profile.
        private class RuleHole : ILoadingRulesHoleData
        {
            public bool RuleWasApplied;
            public double Length { get; set; }
            public int HoleType { get; set; }
            public double Diameter { get; set; } = 127;
            public double? DesignLength => Length;
            public double Angle => 0;
            public double Burden => 4;
            public double Spacing => 5;
            public double HoleArea => 20;
            public double Grade => -1;
            public double? AmtWater => null;
            public double? WetSides => null;
            public double Backfill => 0;
            public int RowNum => 1;
            public int RevRowNum => 1;
            public int MaterialType => 0;
            public int GetFirstInterceptBelowCollar() => 0;
            public double HorizonArea(double depth) => 0;
            public string HoleID => "H" + HoleType;
            public double? SpecificEnergy => null;
            public HoleDesignData GetDesignData() => BlastContext.Context.SPDesignData.HoleDefaults.HoleTypes[HoleType];
            public bool ProfileAvailable => false;
            public double GetProfile(double depth) => 0;
            public void GetProfileStats(out double max, out double min, out double average) { max = min = average = -1; }
            public double MaxProfileDepth() => 0;
            public bool IsWet => false;
            public void RuleApplied() { RuleWasApplied = true; }
            public double? Temperature => null;
            public double GetIntercept(int intercept) => 0;
        }

        // A hole that crosses intercept A at 5 m and no other, wet or dry as set.
        private class StrataHole : ILoadingRulesHoleData
        {
            public bool RuleWasApplied;
            public bool Wet;
            public double Length { get; set; }
            public int HoleType => 1;
            public double Diameter => 127;
            public double? DesignLength => Length;
            public double Angle => 0;
            public double Burden => 4;
            public double Spacing => 5;
            public double HoleArea => 20;
            public double Grade => -1;
            public double? AmtWater => Wet ? 2 : (double?)null;
            public double? WetSides => null;
            public double Backfill => 0;
            public int RowNum => 1;
            public int RevRowNum => 1;
            public int MaterialType => 0;
            public int GetFirstInterceptBelowCollar() => 1;
            public double HorizonArea(double depth) => 0;
            public string HoleID => "S1";
            public double? SpecificEnergy => null;
            public HoleDesignData GetDesignData() => BlastContext.Context.SPDesignData.HoleDefaults.HoleTypes[HoleType];
            public bool ProfileAvailable => false;
            public double GetProfile(double depth) => 0;
            public void GetProfileStats(out double max, out double min, out double average) { max = min = average = -1; }
            public double MaxProfileDepth() => 0;
            public bool IsWet => Wet;
            public void RuleApplied() { RuleWasApplied = true; }
            public double? Temperature => null;
            public double GetIntercept(int intercept) => intercept == 1 ? 5 : 0;
        }

        // Edit > Options with no blast, Tolerances: an overdrill tolerance of 0.7 typed for the
        // second hole type is what OK stores in the user defaults.
        [Fact]
        public void DefaultTolerancesPageStoresTheEditedTolerance()
        {
            using (var page = new Galmevo.CommonDesign.Forms.ucTolerancePrefs())
            {
                page.SetDataContainer(null);
                var rows = (System.Collections.Generic.List<Galmevo.CommonDesign.Forms.DesignTolerances>)typeof(Galmevo.CommonDesign.Forms.ucTolerancePrefs)
                    .GetField("_Tolerances", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(page);
                rows.Single(r => r.HoleTypeNumber == 1).Overdrill = 0.7;
                bool restart = false;

                Assert.True(page.AcceptChanges(ref restart));
            }

            Assert.Equal(0.7, PreferenceMgr.UserData.asDouble("SPDesignData/HoleTypeDefs2/OverdrillTolerance", 0), 6);
        }

        // Initiation rule dialog: the cord picked in the cord tracing list is the rule's cord after OK.
        [Fact]
        public void EditInitiationRuleDialogKeepsTheChosenCord()
        {
            var rule = new Galmevo.CommonDesign.Initiation.HoleInitiationRule();
            string picked = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    var dlg = System.Windows.Forms.Application.OpenForms.OfType<Galmevo.CommonDesign.Initiation.frmEditInitiationRuleDlg>().FirstOrDefault(f => f.Visible);
                    if (dlg == null) return;
                    timer.Stop();
                    var combo = (DevExpress.XtraEditors.ComboBoxEdit)dlg.Controls.Find("cbxCordTracing", true)[0];
                    combo.SelectedIndex = combo.Properties.Items.Count - 1;
                    picked = (combo.SelectedItem as PickListItem)?.XRID;
                    ((System.Windows.Forms.Button)dlg.Controls.Find("btnOK", true)[0]).PerformClick();
                };
                timer.Start();
                Assert.True(Galmevo.CommonDesign.Initiation.frmEditInitiationRuleDlg.Execute(null, rule, new System.Collections.Generic.List<Galmevo.CommonDesign.Initiation.HoleInitiationRule>()));
            }

            Assert.False(string.IsNullOrEmpty(picked));
            Assert.Equal(picked, rule.CordTracing?.GetGRID());
        }

        // A design saved with hybrid initiation systems on reads back with them on.
        [Fact]
        public void DesignDataKeepsHybridISThroughSaveAndLoad()
        {
            var design = new DesignData { EnableHybridIS = true };
            var stream = new System.IO.MemoryStream();
            var writer = new XmlExtendedWriter(stream, System.Text.Encoding.UTF8) { XmlRootName = "Blast" };
            writer.BeginDoc();
            writer.WriteValue("SPDesignData", design);
            writer.EndDoc();
            writer.Flush();
            var reader = new XmlExtendedReader(new System.IO.MemoryStream(stream.ToArray()));
            reader.AddDefaultClasses(typeof(DesignData).Assembly);
            reader.XmlRootName = "Blast";
            reader.BeginDoc();
            var read = (DesignData)reader.ReadObjectValue("SPDesignData");
            reader.EndDoc();

            Assert.True(read.EnableHybridIS);
        }
    }
}
