/*
 * Checks the fragmentation code against answers worked out in closed form. The areas covered are
 * the scenario model that rescales a base set of Swebrec parameters, curve fits of sieve bins, bin
 * merging, the XML exchange file, the vibration and airblast Monte Carlo calculators, and the
 * density profile of a gassed charge. Each expected value comes from a law written inline, so a
 * failing assert points at the formula that no longer holds. Tests that use files build them in a
 * fresh temporary file or directory and delete it in a finally block, so runs share no state.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Galmevo.Common.IO;
using Galmevo.Fragmentation.BinAggregation;
using Galmevo.Fragmentation.DataExchange;
using Bin = Galmevo.Fragmentation.BinAggregation.Bin;
using SwebrecFit = Galmevo.Fragmentation.Fitting.Swebrec.SwebrecFit;
using Galmevo.Fragmentation.Fitting.Common;
using Galmevo.Fragmentation.Fitting.Linear;
using Galmevo.Fragmentation.Fitting.RosinRammler.LinearLog;
using Galmevo.Fragmentation.Fitting.RosinRammler.Ols;
using MonteCarloLib;
using Xunit;
using DensityHole = density_functions_net.Lib.Hole;
using ChargeCalculator = density_functions_net.Lib.ChargeCalculator;
using ResultSet = density_functions_net.Lib.ResultSet;

namespace Galmevo.Tests
{
    public class FragmentationTests
    {
        /// <summary>
        /// Seed rows are formatted with the invariant culture so a time such as 0.001 is always
        /// written with a point, whatever the machine's culture; a decimal comma would change the
        /// number text the calculators read.
        /// </summary>
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        // ---- SabFrag ----

        private static SabFrag.Scenario MakeScenario(double explosiveDensity, SabFrag.TimingPattern timing)
        {
            // Only the explosive density and the timing pattern vary between calls, so any
            // difference between two scenarios built here comes from those two inputs alone.
            var explosive = new SabFrag.Explosive { Density = explosiveDensity, ShockEnergy = 1, GasEnergy = 3 };
            // 3 m of stemming plus 9 m of charge gives 12 m of decks against the 10 m bench
            // height.
            var hole = new SabFrag.Hole
            {
                RowCount = 3,
                Diameter = 0.2,
                Burden = 5,
                Spacing = 6,
                Decks = new SabFrag.IDeck[] { new SabFrag.Stemming { Length = 3 }, new SabFrag.Charge(explosive) { Length = 9 } }
            };
            return new SabFrag.Scenario
            {
                Bench = new SabFrag.Bench { Height = 10, Rock = new SabFrag.Rock { Density = 2600, YoungsModulus = 30 } },
                Rows = new SabFrag.Rows { TimingPattern = timing, Holes = new[] { hole } }
            };
        }

        [Fact]
        public void SabFragVariantWithDenserExplosiveGivesFinerFragments()
        {
            var baseCase = new SabFrag.SwebrecParameters { Beta = 2.5, X50 = 0.4, XMax = 1.5 };
            var baseline = MakeScenario(1000, SabFrag.TimingPattern.Staggered);

            // A variant built exactly like the baseline must return the base parameters unchanged
            // to ten decimals, so every scaling factor must be 1 when nothing differs.
            var same = SabFrag.SabFrag.CalculateResult(baseCase, baseline, MakeScenario(1000, SabFrag.TimingPattern.Staggered));
            Assert.Equal(0.4, same.X50, 10);
            Assert.Equal(2.5, same.Beta, 10);
            Assert.Equal(1.5, same.XMax, 10);

            // Mass scales with density; x50 goes with PFactor^-0.8 times mass^(1/6), i.e. mass^(-19/30).
            var denser = SabFrag.SabFrag.CalculateResult(baseCase, baseline, MakeScenario(1200, SabFrag.TimingPattern.Staggered));
            // Densities 1200 and 1000 give a ratio of 1.2, so x50 = 0.4 × 1.2^(-0.633) ≈ 0.4 ×
            // 0.891 ≈ 0.356, while XMax stays at 1.5.
            Assert.Equal(0.4 * Math.Pow(1.2, -19 / 30.0), denser.X50, 6);
            Assert.Equal(1.5, denser.XMax, 10);
        }

        [Fact]
        public void SabFragSquareTimingNarrowsTheDistributionByTenPercent()
        {
            var baseCase = new SabFrag.SwebrecParameters { Beta = 2.5, X50 = 0.4, XMax = 1.5 };
            // The variant has the same holes as the baseline but square timing. Beta drops from
            // 2.5 to 2.25, which is 2.5 × 0.9, while x50 keeps 0.4, so timing changes only the
            // shape of the curve.
            var result = SabFrag.SabFrag.CalculateResult(baseCase, MakeScenario(1000, SabFrag.TimingPattern.Staggered), MakeScenario(1000, SabFrag.TimingPattern.Square));
            Assert.Equal(2.25, result.Beta, 10);
            Assert.Equal(0.4, result.X50, 10);
        }

        // A hole charged evenly from its stemming down past the face, with stemming below the
        // face, loads the face evenly: its mass deviation is nil.
        [Fact]
        public void SabFragEvenlyChargedHoleHasNoMassDeviation()
        {
            var hole = new SabFrag.Hole
            {
                Diameter = 0.2,
                Decks = new SabFrag.IDeck[] { new SabFrag.Stemming { Length = 3 }, new SabFrag.Charge(new SabFrag.Explosive { Density = 800 }) { Length = 8 }, new SabFrag.Stemming { Length = 2 } }
            };
            // The decks add up to 3 + 8 + 2 = 13 m, longer than the face height of 10 passed in,
            // and the deviation must be zero to ten decimals.
            Assert.Equal(0, hole.GetMassDeviation(10), 10);
        }

        [Fact]
        public void RockQualityAddsMassDensityAndHardness()
        {
            Assert.Equal(4.5, new SabFrag.Rock { Density = 2600, YoungsModulus = 30 }.GetRockQuality(), 10);
            // Above 50 GPa the compression strength is used: 0.06 * (50 + 15 + 200 / 5).
            Assert.Equal(6.3, new SabFrag.Rock { Density = 2600, YoungsModulus = 60, CompressionStrength = 200 }.GetRockQuality(), 10);
        }

        // ---- Fitting ----

        private static double SwebrecPassing(double x, double xmax, double x50, double b)
            => 1 / (1 + Math.Pow(Math.Log(xmax / x) / Math.Log(xmax / x50), b));

        [Fact]
        public void SwebrecFitOfSieveBinsGivesSizesPassingAt50And80Percent()
        {
            double[] sizes = { 0.05, 0.1, 0.2, 0.3, 0.5, 0.7, 0.9 };
            // Each bin holds its size, a zero quantity and the exact Swebrec passing share for
            // xmax 1.0, x50 0.3 and b 2.5, so a correct fit recovers those parameters. At s = 0.3
            // the log ratio is 1 and the share is 0.5. All sizes stay below xmax, because above it
            // the log turns negative and raising it to 2.5 gives NaN.
            var bins = sizes.Select(s => new Bin(s, 0, SwebrecPassing(s, 1.0, 0.3, 2.5))).ToList();

            var fit = SwebrecFit.CalculateFit(bins);

            Assert.Equal(FitStatus.Success, fit.Status);
            Assert.Equal(0.3, fit.CalculatePassingSize(new Percent(0.5)).Value, 3);
            // Swebrec inverse at P = 0.8: x = x50^k * xmax^(1-k), k = 0.25^(1/2.5).
            var k = Math.Pow(0.25, 1 / 2.5);
            // From 0.8 = 1/(1 + r^b) it follows that r^b = 0.25 and r = k ≈ 0.574, so with xmax =
            // 1 the size is P80 ≈ 0.3^0.574 ≈ 0.501.
            Assert.Equal(Math.Pow(0.3, k) * Math.Pow(1.0, 1 - k), fit.CalculatePassingSize(new Percent(0.8)).Value, 3);
            Assert.Equal(0.5, fit.CalculatePercentPassing(new Size(0.3)).Value, 3);
        }

        [Fact]
        public void OlsRosinRammlerFitImprovesOnTheLinearLogFit()
        {
            double[] sizes = { 0.05, 0.1, 0.2, 0.3, 0.5, 0.8 };
            // Fixed offsets of at most 0.006 keep the points off the exact Rosin-Rammler curve, so
            // the two fits leave different residuals while the test stays repeatable.
            double[] noise = { 0.004, -0.006, 0.005, -0.003, 0.004, -0.002 };
            // The passing share is 1 - exp(-(s / 0.25)^1.4); at s = 0.25 it is 1 - e^-1 ≈ 0.632
            // before noise.
            var bins = sizes.Select((s, i) => new Bin(s, 0, 1 - Math.Exp(-Math.Pow(s / 0.25, 1.4)) + noise[i])).ToList();
            // Sums, over all bins, the squared gap between the bin's share and the fit's passing
            // share at the same size; a lower sum means a closer fit.
            double SquaredError(IFit fit) => bins.Sum(b => Math.Pow(b.PercentageInBin - fit.CalculatePercentPassing(new Size(b.Size)).Value, 2));

            var ols = OlsFit.CalculateFit(bins);
            var linearLog = LinearLogInterpolationFit.CalculateFit(bins);

            Assert.Equal(FitStatus.Success, ols.Status);
            Assert.Equal(0.25, ols.CharacteristicSize, 2);
            Assert.Equal(1.4, ols.UniformityIndex, 1);
            Assert.True(SquaredError(ols) < SquaredError(linearLog));
        }

        [Fact]
        public void RosinRammlerFitsOfTooFewBinsPassNothing()
        {
            // Two bins are too few to solve either fit, so no size passes.
            var bins = new[] { new Bin(0.1, 0, 0.3), new Bin(0.5, 0, 0.9) };

            // Asked at 0.3, between the two bin sizes, each fit still returns a value rather than
            // throwing, and that value is zero.
            Assert.Equal(0, LinearLogInterpolationFit.CalculateFit(bins).CalculatePercentPassing(new Size(0.3)).Value);
            Assert.Equal(0, OlsFit.CalculateFit(bins).CalculatePercentPassing(new Size(0.3)).Value);
        }

        [Fact]
        public void LinearFitOfNoBinsFallsBackToZero()
        {
            // With empty size and percent arrays, lookups in both directions return 0, even the
            // size passing at 100 percent.
            var fit = LinearInterpolationFit.CalculateFit(new Size[0], new Percent[0]);

            Assert.Equal(0, fit.CalculatePercentPassing(new Size(0.3)).Value);
            Assert.Equal(0, fit.CalculatePassingSize(new Percent(1)).Value);
        }

        [Fact]
        public void BinAggregationSumsEqualSizesAndAccumulatesShares()
        {
            // The first list is given out of order, 0.2 before 0.1, so the asserts also show that
            // the result is sorted by size.
            var bins = BinAggregrator.Aggregrate(new[]
            {
                new[] { new Bin(0.2, 30), new Bin(0.1, 10) },
                new[] { new Bin(0.2, 10), new Bin(0.4, 50) }
            }).ToList();

            Assert.Equal(new[] { 0.1, 0.2, 0.4 }, bins.Select(b => b.Size));
            // Equal sizes merge, so 0.2 gathers 30 + 10 = 40, and the total is 10 + 40 + 50 = 100.
            Assert.Equal(new[] { 10.0, 40.0, 50.0 }, bins.Select(b => b.Quantity));
            // PercentageInBin is the running share: 10/100 = 0.1, then (10 + 40)/100 = 0.5, then
            // 100/100 = 1.0, so the last bin reaches 1 here.
            Assert.Equal(0.1, bins[0].PercentageInBin, 10);
            Assert.Equal(0.5, bins[1].PercentageInBin, 10);
            Assert.Equal(1.0, bins[2].PercentageInBin, 10);
        }

        // ---- Data exchange ----

        [Fact]
        public void FragmentationDataFileIsWrittenAndReadBack()
        {
            // Every section of the record is filled, and some metadata fields, author and bin size
            // among them, are left null, so the round trip must keep absent values as well as
            // present ones.
            var data = new FragmentationData(
                new[] { new Galmevo.Fragmentation.DataExchange.Bin(0.1, 20.5), new Galmevo.Fragmentation.DataExchange.Bin(0.25, 80) },
                new[] { new Measure("P80", 0.23) },
                new RosinRammlerFit(0.18, 1.3),
                new Galmevo.Fragmentation.DataExchange.SwebrecFit(0.9, 0.15, 2.2),
                new ProjectMetadata("Blast 7", null, "north wall", null, "Imager", "2.1", 12, 350.5, null));
            // A GUID in the N format, 32 hex digits without hyphens, makes the file name unique,
            // so repeated or parallel runs do not collide.
            var path = Path.Combine(Path.GetTempPath(), "frag-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                // The element is saved to disk and loaded again, so the test covers the text
                // written to the file and not just the tree in memory.
                new XDocument(XmlSerializer.Serialize(data)).Save(path);
                var read = XmlDeserializer.Deserialize(XDocument.Load(path).Root);

                Assert.Equal(new[] { 0.1, 0.25 }, read.SieveResults.Select(b => b.Size));
                Assert.Equal(new[] { 20.5, 80.0 }, read.SieveResults.Select(b => b.PercentPassing));
                Assert.Equal("P80", read.Measures.Single().Name);
                Assert.Equal(0.23, read.Measures.Single().Value);
                Assert.Equal(0.18, read.RosinRammlerFit.Xc);
                Assert.Equal(1.3, read.RosinRammlerFit.N);
                Assert.Equal(0.9, read.SwebrecFit.XMax);
                Assert.Equal(0.15, read.SwebrecFit.X50);
                Assert.Equal(2.2, read.SwebrecFit.B);
                Assert.Equal("Blast 7", read.ProjectMetadata.Name);
                // The null author must come back as null, not as an empty string.
                Assert.Null(read.ProjectMetadata.Author);
                Assert.Equal("north wall", read.ProjectMetadata.Notes);
                Assert.Equal(12, read.ProjectMetadata.NumberOfPhotos);
                Assert.Equal(350.5, read.ProjectMetadata.TotalAreaAnalysed);
                Assert.Null(read.ProjectMetadata.BinSize);
            }
            finally
            {
                // Deleting in finally removes the file even when an assert fails.
                File.Delete(path);
            }
        }

        [Fact]
        public void FragmentationDataReaderRefusesForeignAndNewerFiles()
        {
            // A root not named FragmentationData counts as a foreign file whatever its version.
            Assert.Throws<InvalidFileFormatException>(() => XmlDeserializer.Deserialize(new XElement("Other", new XAttribute("version", 1))));
            // The right root with version 2 is refused as too new, with a different exception from
            // a malformed file, so version 1 is the version read here.
            Assert.Throws<UnsupportedFileVersionException>(() => XmlDeserializer.Deserialize(new XElement("FragmentationData", new XAttribute("version", 2))));
            // The document is well formed, but its measure value is not a number; Assert.Throws
            // requires exactly the format exception, so a raw parse exception would fail the test.
            var badMeasure = new XElement("FragmentationData", new XAttribute("version", 1),
                new XElement("Measures", new XElement("Measure", new XAttribute("name", "P50"), "abc")));
            Assert.Throws<InvalidFileFormatException>(() => XmlDeserializer.Deserialize(badMeasure));
        }

        // ---- Vibration and airblast Monte Carlo ----

        private static string NewWorkingDir()
        {
            // Each call gets its own directory, so each Monte Carlo test has private input and
            // output files; callers delete it recursively in a finally block.
            var dir = Path.Combine(Path.GetTempPath(), "monte-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // One hole with one deck of 25 kg at the origin, fired at 0 ms with no scatter.
        private static void WriteSingleHoleLinkList(string dir)
        {
            File.WriteAllLines(Path.Combine(dir, "linklist.txt"), new[]
            {
                "1 1 5",
                "1 0 1",
                "0 0 0 1 25 0 0"
            });
        }

        // Decaying sine sampled every 1 ms; times are in seconds.
        private static string[] SeedLines(Func<double, string> row)
        {
            // Gives 64 samples at t = 0, 0.001, ..., 0.063 s, and the row function turns each time
            // into one text line.
            return Enumerable.Range(0, 64).Select(i => row(i * 0.001)).ToArray();
        }

        [Fact]
        public void VibrationPredictionOfOneHoleFollowsTheSiteLaw()
        {
            var dir = NewWorkingDir();
            try
            {
                // NHOLE NDECK AW BW JSCREEN VP SP DAMPAR CS PHI / SIDE XCEN YCEN JFILT /
                // XM YM ZM FU DFREQ JSCAT NSIM JR COV DT
                File.WriteAllLines(Path.Combine(dir, "bparams.txt"), new[]
                {
                    "1,1,1000,1.6,0,4000,5,0,0,0",
                    "100,0,0,0",
                    "100,0,0,0,0,0,3,0,0,1"
                });
                File.WriteAllLines(Path.Combine(dir, "seeds.txt"), SeedLines(t =>
                {
                    // A 40 Hz sine decaying at 60 per second; each row is the time followed by
                    // three traces: v, zero and 0.8 v.
                    var v = Math.Exp(-60 * t) * Math.Sin(2 * Math.PI * 40 * t);
                    return string.Format(Inv, "{0} {1} {2} {3}", t, v, 0, 0.8 * v);
                }));
                WriteSingleHoleLinkList(dir);

                var calc = new VibrationCalculator(dir, true, false);
                Assert.True(calc.Execute());

                // 100 m from 25 kg: scaled distance 20, PPV = 1000 * 20^-1.6.
                var expected = 1000 * Math.Pow(20, -1.6);
                var monte = File.ReadAllLines(Path.Combine(dir, "monte.txt"));
                // One line per simulation, matching NSIM.
                Assert.Equal(3, monte.Length);
                foreach (var r in calc._MonteResults)
                    Assert.Equal(expected, r._PPV, 2);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AirblastPredictionOfOneHoleFollowsTheCubeRootLaw()
        {
            var dir = NewWorkingDir();
            try
            {
                // NHOLE NDECK AW BW JSCREEN VP SP / SIDE XCEN YCEN JFILT /
                // XM YM ZM FU DFREQ JSCAT NSIM JR COV DT
                File.WriteAllLines(Path.Combine(dir, "bparams.txt"), new[]
                {
                    "1,1,200,1.2,0,340,5",
                    "100,0,0,0",
                    "125,0,0,0,0,0,2,0,0,1"
                });
                // The airblast calculator reads a one-trace seed.txt: the time and a 15 Hz
                // pressure sine of amplitude 30 decaying at 40 per second.
                File.WriteAllLines(Path.Combine(dir, "seed.txt"), SeedLines(t =>
                    string.Format(Inv, "{0} {1}", t, 30 * Math.Exp(-40 * t) * Math.Sin(2 * Math.PI * 15 * t))));
                WriteSingleHoleLinkList(dir);

                var calc = new AirblastCalculator(dir, true);
                Assert.True(calc.Execute());

                // 125 m from 25 kg: scaled distance 125 / 25^(1/3), peak = 200 * SD^-1.2 Pa.
                var expected = 200 * Math.Pow(125 / Math.Pow(25, 1 / 3.0), -1.2);
                Assert.Equal(2, File.ReadAllLines(Path.Combine(dir, "monte.txt")).Length);
                foreach (var r in calc._MonteResults)
                {
                    Assert.Equal(expected, r._Peak, 3);
                    // The decibel value must equal the calculator's own conversion of the expected
                    // peak, so this checks consistency rather than the conversion formula.
                    Assert.Equal(AirblastCalculator.ConvertToDb(expected), r._PeakToDb, 3);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // ---- Charge density along the hole ----

        private static DensityHole GassedEmulsionHole(double productTemperature) => new DensityHole
        {
            SegmentCount = 101,
            InitTemp = 25,
            FinalTemp = productTemperature,
            AtmosPrsr = 101325,
            LoadedDensity = 1250,
            CupDensity = 1000,
            MaxDensity = 1300,
        };

        [Fact]
        public void ChargeCooledByWaterInAWetHoleIsDenserThanInADryHole()
        {
            // The model has no water term: the wet hole's water cools the gassed product to 12 C,
            // while the dry hole's rock keeps it at 35 C. Colder gas takes less room.
            Assert.True(ChargeCalculator.Calculate(GassedEmulsionHole(35), 1250, 0.2, 0, 12, 2, out ResultSet dry));
            Assert.True(ChargeCalculator.Calculate(GassedEmulsionHole(12), 1250, 0.2, 0, 12, 2, out ResultSet wet));

            // The 10 m charge equals 12 minus 2 from the call's arguments.
            Assert.Equal(10, dry.chargeLength);
            Assert.InRange(dry.averageDensity, 1000, 1300);
            Assert.True(wet.averageDensity > dry.averageDensity);
            Assert.True(wet.finalChargeMass > dry.finalChargeMass);
            // Mass is cross-section times length times density. 0.04 is 0.2 squared, so π/4 × 0.04
            // ≈ 0.0314 m², and at 1150 kg/m³, for example, 10 m would hold about 361 kg.
            Assert.Equal(Math.PI / 4 * 0.04 * 10 * dry.averageDensity, dry.finalChargeMass, 6);
            // The expansion factor is the average density over the 1250 passed in.
            Assert.Equal(dry.averageDensity / 1250, dry.expansionFactor, 6);
            // The collar and ungassed charge lengths add up to the 12 passed in.
            Assert.Equal(12 - dry.ungassedCharge, dry.ungassedCollar, 10);
        }

        [Fact]
        public void DeepLightlyGassedColumnIsNeverDenserThanTheSolidProduct()
        {
            // Cup density close to the solid one: below about 13 m all the nitrogen dissolves.
            DensityHole hole = GassedEmulsionHole(25);
            // The cup density is set equal to the loaded 1250, over a 40 m column with a 0.1 m
            // radius, the same 0.2 m bore as above.
            hole.CupDensity = 1250;
            hole.ChargeLength = 40;
            hole.Radius = 0.1;

            Assert.True(density_functions_net.Lib.Density.ProfileWithoutStemming(hole, false, out var segs));

            // The 1e-6 slack lets a segment sitting exactly at the 1300 maximum pass despite
            // floating-point rounding.
            Assert.All(segs, s => Assert.InRange(s.Density, 1200, 1300 + 1e-6));
            // Gas per segment must stay within 0 to 1 and never go negative, even where nitrogen
            // dissolves.
            Assert.All(segs, s => Assert.InRange(s.N2MolGas, 0, 1));
        }
    }
}
