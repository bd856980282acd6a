/*
 * Tests the vibration and airblast prediction code in a per-test scratch directory: seed records
 * are generated as text, read back with the part's own readers, and written out with the model's
 * default settings as the input files the calculators expect. Each calculator is run after all of
 * its files exist, and every Monte Carlo result is compared, to two decimal places, with the site
 * law A·SD^-B for the hole that has the smallest scaled distance. Other tests cover the seed file
 * checks, the seed contents check, which changes make airblast results stale, and a template
 * point's seed units surviving a write and read.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Vibration;
using MonteCarloLib;
using Xunit;

namespace Galmevo.Tests
{
    // The prediction windows need the blast model (SPBlast) and the chart controls, which do not
    // build yet: these tests drive the part's own seed readers and model settings and write the
    // calculator's input files the way the windows' WriteDataFiles do.
    public class VibrationTests
    {
        /// <summary>
        /// All numbers are written with this culture so that decimals always use a point and the
        /// comma-separated fields stay apart on any machine.
        /// </summary>
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>
        /// The "N" GUID format gives 32 hex digits with no hyphens, so each test gets its own
        /// directory; the caller deletes it recursively.
        /// </summary>
        private static string NewWorkingDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "vib-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Two holes of one deck each on the X axis: hole 1 fires at 0 ms and links to hole 2 with a
        // 200 ms surface delay, so their waves do not meet.
        private static void WriteTwoHoleLinkList(string dir, double x1, double kg1, double x2, double kg2)
        {
            // Overwrites linklist.txt; holes lie on y = z = 0, so a hole's distance to a monitor
            // on the X axis is just the difference in X.
            File.WriteAllLines(Path.Combine(dir, "linklist.txt"), new[]
            {
                "1 2 5",
                "1 1 1",
                "2 200 0",
                string.Format(Inv, "{0} 0 0 1 {1} 0 0", x1, kg1),
                "2 0 1",
                string.Format(Inv, "{0} 0 0 1 {1} 0 0", x2, kg2)
            });
        }

        /// <summary>
        /// Monitor at x = 100 m, hole 1 at 60 m with 16 kg and hole 2 at 0 m with 25 kg, using
        /// square-root charge scaling.
        /// </summary>
        [Fact]
        public void VibrationAtAMonitorPointFollowsTheSiteLawOfItsClosestScaledCharge()
        {
            var dir = NewWorkingDir();
            try
            {
                // A CYCAD seed record, read as the local prediction window reads it.
                var seedFile = Path.Combine(dir, "seedrecord.txt");
                // Three header lines in all, matching the count the second line declares; 64 data
                // rows follow.
                File.WriteAllLines(seedFile, new[] { "Created by CYCAD", "Number of header lines = 3", "time rad trans vert" }
                    .Concat(Enumerable.Range(0, 64).Select(i =>
                    {
                        // Samples 1 ms apart over 64 ms: a 40 Hz sine decaying as e^-60t, radial
                        // v, no transverse and vertical 0.8·v.
                        var t = i * 0.001;
                        var v = Math.Exp(-60 * t) * Math.Sin(2 * Math.PI * 40 * t);
                        return string.Format(Inv, "{0} {1} {2} {3}", t, v, 0, 0.8 * v);
                    })));
                var seed = new VibrationArray();
                Assert.True(VibrationDataFiles.CheckIsCycad(seedFile));
                Assert.True(VibrationDataFiles.ReadCycadFile(seedFile, seed, 1.0));
                // Every data row is read and none of the three header lines is.
                Assert.Equal(64, seed._Data.Count);
                Assert.True(VibrationDataFiles.CheckSeedContents(seed));

                var model = new VibrationModelling();
                model.SetDefaults();
                var monitor = new[] { 100.0, 0.0, 0.0 };

                // BPARAMS and SEEDS as frmLocalVibrationPrediction.WriteDataFiles writes them.
                File.WriteAllLines(Path.Combine(dir, "bparams.txt"), new[]
                {
                    string.Format(Inv, "{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}", 2, 2,
                        model._ChargeScalingA.ToString("f4", Inv), model._ChargeScalingB.ToString("f6", Inv), "0",
                        model._PWaveVelocity.ToString("f3", Inv), 5.0.ToString("f3", Inv),
                        model._DamageParameter.ToString("f3", Inv), 0.0.ToString("f3", Inv), 0.0.ToString("f3", Inv)),
                    "1.0,1.0,1.0,0",
                    string.Format(Inv, "{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}",
                        monitor[0].ToString("f3", Inv), monitor[1].ToString("f3", Inv), monitor[2].ToString("f3", Inv),
                        250, 0.5.ToString("f1", Inv), "0", 3, "0", 0.0.ToString("f4", Inv), 0.001.ToString("f6", Inv))
                });
                // Fields are comma-separated, each value formatted with the invariant culture to
                // eight decimals.
                File.WriteAllLines(Path.Combine(dir, "seeds.txt"), seed._Data.Select(item => string.Format("{0},{1},{2},{3},{4}",
                    item._Time.ToString("f8", Inv), item._Radial.ToString("f8", Inv), item._Transverse.ToString("f8", Inv),
                    item._Vertical.ToString("f8", Inv), item._VectorSum.ToString("f8", Inv))));
                WriteTwoHoleLinkList(dir, 60, 16, 0, 25);

                // Runs only once bparams.txt, seeds.txt and linklist.txt are all in the directory.
                var calc = new VibrationCalculator(dir, true, false);
                Assert.True(calc.Execute());

                // Hole 1: 40 m / sqrt(16 kg) = 10, the larger PPV; hole 2: 100 m / sqrt(25 kg) = 20.
                var expected = model._ChargeScalingA * Math.Pow(10, -model._ChargeScalingB);
                Assert.Equal(3, calc._MonteResults.Count);
                foreach (var r in calc._MonteResults)
                    Assert.Equal(expected, r._PPV, 2);
            }
            finally
            {
                // In finally, so the scratch directory goes even when an assertion fails.
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Monitor at x = 125 m, hole 1 at 0 m with 64 kg and hole 2 at 60 m with 8 kg, using
        /// cube-root charge scaling.
        /// </summary>
        [Fact]
        public void AirblastAtAMonitorPointFollowsTheCubeRootLawOfItsClosestScaledCharge()
        {
            var dir = NewWorkingDir();
            try
            {
                // A two-column pressure record with a heading, read as the airblast window reads it.
                var seedFile = Path.Combine(dir, "airseed.csv");
                // One heading row, then 64 rows 1 ms apart of a 15 Hz sine of amplitude 30
                // decaying as e^-40t.
                File.WriteAllLines(seedFile, new[] { "time,pressure" }.Concat(Enumerable.Range(0, 64).Select(i =>
                {
                    var t = i * 0.001;
                    return string.Format(Inv, "{0},{1}", t, 30 * Math.Exp(-40 * t) * Math.Sin(2 * Math.PI * 15 * t));
                })));
                var seed = new AirBlastArray();
                // The reader's error text is the assertion message, so a refusal shows its reason.
                Assert.True(AirblastDataFiles.TestSeedFile(seedFile, out var error), error);
                Assert.True(AirblastDataFiles.ReadTextFile(seedFile, seed));
                Assert.Equal(64, seed._Data.Count);

                var model = new AirblastModelling();
                model.SetDefaults();

                // BPARAMS and SEED as frmLocalAirblastPrediction.WriteDataFiles writes them.
                File.WriteAllLines(Path.Combine(dir, "bparams.txt"), new[]
                {
                    string.Format(Inv, "{0}, {1}, {2}, {3}, {4}, {5}, {6}", 2, 2,
                        model._ChargeScalingA.ToString("f4", Inv), model._ChargeScalingB.ToString("f6", Inv), "0",
                        model._PWaveVelocity.ToString("f3", Inv), 5.0.ToString("f3", Inv)),
                    "1.0,1.0,1.0,0",
                    string.Format(Inv, "{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}",
                        "125.000", "0.000", "0.000", 250, 0.5.ToString("f1", Inv), "0", 2, "0", 0.0.ToString("f4", Inv), 0.001.ToString("f6", Inv))
                });
                File.WriteAllLines(Path.Combine(dir, "seed.txt"), seed._Data.Select(item =>
                    string.Format("{0},{1}", item._Time.ToString("f8", Inv), item._Pressure.ToString("f8", Inv))));
                WriteTwoHoleLinkList(dir, 0, 64, 60, 8);

                var calc = new AirblastCalculator(dir, true);
                Assert.True(calc.Execute());

                // Hole 1: 125 m / 64^(1/3) = 31.25; hole 2: 65 m / 8^(1/3) = 32.5, so hole 1 governs.
                var expected = model._ChargeScalingA * Math.Pow(125 / 4.0, -model._ChargeScalingB);
                Assert.Equal(2, calc._MonteResults.Count);
                foreach (var r in calc._MonteResults)
                    Assert.Equal(expected, r._Peak, 2);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void SeedFileWithARepeatedTimeIsRefused()
        {
            // GetTempFileName creates an empty file that each WriteAllLines below overwrites.
            var file = Path.GetTempFileName();
            try
            {
                // Times 0.000, 0.001, 0.001, 0.002: the repeat at 0.001 must be refused with a
                // non-empty message.
                File.WriteAllLines(file, new[] { "time x y z", "0.000 1 0 0", "0.001 2 0 0", "0.001 3 0 0", "0.002 1 0 0" });
                Assert.False(VibrationDataFiles.TestSeedFile(file, out var error));
                Assert.False(string.IsNullOrEmpty(error));

                // Twelve rows with strictly rising times are accepted and leave the error as an
                // empty string.
                File.WriteAllLines(file, new[] { "time x y z" }.Concat(Enumerable.Range(0, 12).Select(i => string.Format(Inv, "{0:f3} {1} 0 0", i * 0.001, i))));
                Assert.True(VibrationDataFiles.TestSeedFile(file, out error));
                Assert.Equal("", error);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SeedFileOfFewerThanTenLinesIsAccepted()
        {
            var file = Path.GetTempFileName();
            try
            {
                // Six lines in all, a heading plus five rows; both the vibration and the airblast
                // check must accept it.
                File.WriteAllLines(file, new[] { "time x y z" }.Concat(Enumerable.Range(0, 5).Select(i => string.Format(Inv, "{0:f3} {1} 0 0", i * 0.001, i))));
                Assert.True(VibrationDataFiles.TestSeedFile(file, out var error), error);
                Assert.True(AirblastDataFiles.TestSeedFile(file, out error), error);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AirblastWithScreeningRunsWhenEarlierHolesLieOnTheLineToTheMonitor()
        {
            var dir = NewWorkingDir();
            try
            {
                // Only the defaults' A, B and P-wave velocity are used here.
                var model = new AirblastModelling();
                model.SetDefaults();
                // Screening on (fifth field) and a design spacing of 5 m.
                File.WriteAllLines(Path.Combine(dir, "bparams.txt"), new[]
                {
                    string.Format(Inv, "{0}, {1}, {2}, {3}, {4}, {5}, {6}", 3, 3,
                        model._ChargeScalingA.ToString("f4", Inv), model._ChargeScalingB.ToString("f6", Inv), "1",
                        model._PWaveVelocity.ToString("f3", Inv), 5.0.ToString("f3", Inv)),
                    "1.0,1.0,1.0,0",
                    string.Format(Inv, "{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}",
                        "125.000", "0.000", "0.000", 250, 0.5.ToString("f1", Inv), "0", 2, "0", 0.0.ToString("f4", Inv), 0.001.ToString("f6", Inv))
                });
                // Written straight in the calculator's time,pressure form at eight decimals,
                // without going through a seed reader.
                File.WriteAllLines(Path.Combine(dir, "seed.txt"), Enumerable.Range(0, 64).Select(i =>
                {
                    var t = i * 0.001;
                    return string.Format(Inv, "{0:f8},{1:f8}", t, 30 * Math.Exp(-40 * t) * Math.Sin(2 * Math.PI * 15 * t));
                }));
                // Three holes on the X axis fire 200 ms apart, from the one nearest the monitor
                // point outward, so each later hole has the earlier ones between it and the monitor.
                File.WriteAllLines(Path.Combine(dir, "linklist.txt"), new[]
                {
                    "1 3 5",
                    "1 1 1", "2 200 0", "100 0 0 1 64 0 0",
                    "2 1 1", "3 200 0", "50 0 0 1 8 0 0",
                    "3 0 1", "0 0 0 1 8 0 0"
                });

                var calc = new AirblastCalculator(dir, true);
                Assert.True(calc.Execute());

                // The first hole is not screened: 25 m / 64^(1/3) = 6.25 governs.
                var expected = model._ChargeScalingA * Math.Pow(6.25, -model._ChargeScalingB);
                Assert.Equal(2, calc._MonteResults.Count);
                foreach (var r in calc._MonteResults)
                    Assert.Equal(expected, r._Peak, 2);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void SeedThatDiesOutInItsFirstHalfFailsTheContentsCheck()
        {
            // 100 samples 1 ms apart: 10 for the first 30, then 0.1, so the second half holds only
            // the small level.
            var seed = new VibrationArray();
            for (var i = 0; i < 100; i++)
            {
                var v = i < 30 ? 10.0 : 0.1;
                seed._Data.Add(new VibrationData(i * 0.001, v, 0, 0, v, 0));
            }
            Assert.False(VibrationDataFiles.CheckSeedContents(seed));

            // Replacing sample 70 at its own time, 0.07 s, with a level of 5 puts a peak in the
            // second half, and the check then passes.
            seed._Data[70] = new VibrationData(0.07, 5, 0, 0, 5, 0);
            Assert.True(VibrationDataFiles.CheckSeedContents(seed));
        }

        [Fact]
        public void AirblastResultsGoStaleWhenTimingOrHolesChangeButNotWhenLayersDo()
        {
            // A new model with no other calls; IsInvalid takes a mask of flags joined with |.
            var model = new AirblastModelling();
            Assert.True(model.IsInvalid(SPInvalidationSet.INVLD_TIMING));
            // A mask holding layer properties and coordinates marks results stale; one holding
            // only layers and selection does not.
            Assert.True(model.IsInvalid(SPInvalidationSet.INVLD_LAYERPROPS | SPInvalidationSet.INVLD_COORDS));
            Assert.False(model.IsInvalid(SPInvalidationSet.INVLD_LAYERS | SPInvalidationSet.INVLD_SELECTION));
        }

        // A template point whose vibration seed is in g is still in g when the template file is read back.
        [Fact]
        public void TemplatePointKeepsASeedInGThroughItsFile()
        {
            var dir = NewWorkingDir();
            try
            {
                // Two samples with radial and vertical values, flagged as being in g.
                var poi = new SPVibPointOfInterest { GUID = Guid.NewGuid(), VibSeedInG = true };
                poi.VibSeedData._Data.Add(new VibrationData(0, 0.5, 0, 0.2, 0.5, 0));
                poi.VibSeedData._Data.Add(new VibrationData(0.001, 0.3, 0, 0.1, 0.3, 0));
                var template = new SPVibrationTemplate { Customer = "C", Site = "S" };
                template.AddPOI(poi);
                template.Bounds.Add(new T3DVector(0, 0, 0));
                // A fresh GUID name with the template's own extension, inside the scratch
                // directory.
                var file = Path.Combine(dir, Guid.NewGuid().ToString() + SPVibrationTemplate.DOT_EXTENSION);
                template.WriteToFile(file);

                var read = new SPVibrationTemplate();
                read.ReadXML(file, false);

                // Both samples and the in-g flag must come back on the first point read from the
                // file.
                Assert.Equal(2, read.POIs[0].VibSeedData._Data.Count);
                Assert.True(read.POIs[0].VibSeedInG);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
