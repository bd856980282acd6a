using System;
using System.Linq;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Xunit;

namespace Galmevo.Tests
{
    public class SPBlastTests
    {
        /// <summary>A new blast as the main window makes it (File New without a template).</summary>
        private static SPBlast NewBlast()
        {
            // The program reads its preferences and starts its units before the first blast.
            TestPreferences.Fresh("SPBlastTests");
            QuateLio.UnitsMgr.Initialize();
            var blast = new SPBlast();
            BlastContext.Context = blast;
            return blast;
        }

        /// <summary>The hole command with collar and toe clicked, in its own undo transaction.</summary>
        private static SPHole Add(SPBlast blast, T3DVector collar, T3DVector toe)
        {
            blast.UndoManager.BeginTransaction("Add hole");
            var hole = (SPHole)blast.AddHole(collar, toe, new HoleDesignData(), Guid.Empty);
            blast.UndoManager.CommitTransaction();
            return hole;
        }

        // Hole command with collar and toe clicked: the hole takes the length, angle and bearing
        // of the line between them and the next hole ID.
        [Fact]
        public void HoleAddedByCollarAndToeTakesTheirLineAndTheNextID()
        {
            SPBlast blast = NewBlast();
            var hole = Add(blast, new T3DVector(10, 20, 100), new T3DVector(10, 20, 95));

            Assert.Single(blast.Holes());
            Assert.Equal(5.0, hole.Length, 6);
            Assert.Equal(0.0, hole.DesignAngle.Value, 6);
            Assert.NotEqual(hole.HoleID, blast.SPDesignData.NextHoleID);
            Assert.Null(Add(blast, new T3DVector(0, 0, 0), new T3DVector(0, 0, 0.05)));
        }

        // Undo after adding a hole in one transaction takes it away again; redo brings it back.
        [Fact]
        public void UndoOfAnAddedHoleRemovesItAndRedoRestoresIt()
        {
            SPBlast blast = NewBlast();
            blast.UndoManager.BeginTransaction("Add hole");
            blast.AddHole(new T3DVector(0, 0, 100), new T3DVector(0, 0, 90), new HoleDesignData(), Guid.Empty);
            blast.UndoManager.CommitTransaction();
            Assert.Single(blast.Holes());

            Assert.True(blast.UndoManager.Undo());
            Assert.Empty(blast.Holes());
            Assert.True(blast.UndoManager.Redo());
            Assert.Single(blast.Holes());
        }

        // Exceptions > Drilling diameter labels a 127 mm hole in the diameter unit: mm, or inches in imperial.
        [Fact]
        public void DrillingDiameterExceptionLabelIsInMillimetresOrInches()
        {
            SPBlast blast = NewBlast();
            var hole = Add(blast, new T3DVector(10, 20, 100), new T3DVector(10, 20, 90));
            hole.Diameter = 127;
            string Label() => string.Join(" ", hole.GetExceptionLegendText(System.Drawing.Color.Black, System.Drawing.Color.White,
                (int)Galmevo.SPCommon.Classes.SPHoleException.DrillingDiameter, 0).Items.Select(i => i.Text));

            Assert.Equal(hole.HoleID + " 127 mm", Label());
            QuateLio.UnitsMgr.SetUnitsDirect(false);
            try
            {
                Assert.Equal(hole.HoleID + " 5.000 in", Label());
            }
            finally
            {
                QuateLio.UnitsMgr.SetUnitsDirect(true);
            }
        }

        // Exceptions > Loading accuracy (mass) with the hole type's tolerances: a hole loaded about
        // 20 kg over plan is within an overweight tolerance of 50 kg, though the underweight one is 5 kg.
        [Fact]
        public void MassAccuracyJudgesOverweightByTheHoleTypesOverweightTolerance()
        {
            SPBlast blast = NewBlast();
            ((Galmevo.RMLibrary.RMResourceMgr)blast.Resources).AddTestResources();
            var anfo = blast.Resources.Resources().OfType<Galmevo.RMLibrary.ExplResource>().First(r => r.Name == "ANFO");
            var hole = Add(blast, new T3DVector(10, 20, 100), new T3DVector(10, 20, 88));
            HoleLoading Charged(double length)
            {
                var loading = new HoleLoading { Diameter = 127, Length = 12 };
                var charge = loading.AddDeck(1, HoleDeckType.Standard);
                charge.Explosive = anfo;
                charge.Length = length;
                loading.UpdatePositions();
                return loading;
            }
            hole.Loading = Charged(7);
            hole.ActualLoading = Charged(9);
            foreach (var deck in hole.ActualLoading.Decks)
                deck.ActualsEnteredForProperties = DeckProperties.Weight;
            blast.SPDesignData.HoleDefaults[hole.HoleType].UnderweightKgTolerance = 5;
            blast.SPDesignData.HoleDefaults[hole.HoleType].OverweightKgTolerance = 50;

            blast.SetHoleExceptions(Galmevo.SPCommon.Classes.SPHoleException.LoadingAccuracyMass, 0, 0);
            Assert.InRange(hole.ActualLoading.ExplosiveWeight - hole.Loading.ExplosiveWeight, 15, 25);
            Assert.Equal(4, hole.HoleException);
        }

        // Exceptions > Drill-to method on a hole drilled direct to a surface, and Drilling diameter
        // on a hole whose diameter is not in the blast's list: neither has a code, and both are
        // drawn black.
        [Fact]
        public void DrillToAndDiameterExceptionsDrawAHoleWithoutACodeBlack()
        {
            SPBlast blast = NewBlast();
            var hole = Add(blast, new T3DVector(10, 20, 100), new T3DVector(10, 20, 90));
            hole.DrillMethod = DrillingMethodType.DirectToSurface;

            foreach (var mode in new[] { Galmevo.SPCommon.Classes.SPHoleException.DrillingDrillToMethod, Galmevo.SPCommon.Classes.SPHoleException.DrillingDiameter })
            {
                blast.SetHoleExceptions(mode, 0, 0);
                Assert.Equal(0, hole.HoleException);
                Assert.Equal(System.Drawing.Color.Black, hole.ExceptionColour((int)mode));
            }
        }

        // Hovering a hole with the select tool shows its information: a line gives its 89 mm diameter.
        [Fact]
        public void HoleInformationGivesItsDiameterInMillimetres()
        {
            SPBlast blast = NewBlast();
            var hole = Add(blast, new T3DVector(10, 20, 100), new T3DVector(10, 20, 88));
            hole.Diameter = 89;
            var info = new System.Collections.Generic.List<string>();

            hole.AddInformation(info, -1);
            Assert.Contains(info, l => l.Contains("89mm"));
        }

        // Blast summary report in imperial units: the design and drilled hole volumes are in
        // cubic feet like the blasted and excavated volumes, not in cubic metres.
        [Fact]
        public void BlastSummaryGivesTheHoleVolumesInTheDisplayUnit()
        {
            SPBlast blast = NewBlast();
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    Add(blast, new T3DVector(4 * i, 4 * j, 100), new T3DVector(4 * i, 4 * j, 90)).Diameter = 100;
            Galmevo.SPReporting.Classes.RPTBlastSummary Summary()
            {
                // As the main window does before a report.
                blast.VolumeCalc.ForceCalculationIfRequired();
                blast.BeginReportingSession();
                var data = new System.Collections.Generic.List<Galmevo.SPReporting.ReportDataCollection>();
                blast.GetReportDataSources("RPTBlastSummary", data, false, null);
                return (Galmevo.SPReporting.Classes.RPTBlastSummary)data[0].Data.Cast<object>().First();
            }

            var metric = Summary();
            Assert.True(metric.BlastHoleDesignVolume > 0);
            QuateLio.UnitsMgr.SetUnitsDirect(false);
            try
            {
                var imperial = Summary();
                Assert.Equal(QuateLio.UnitsMgr.Convert(metric.BlastHoleDesignVolume, QuateLio.UnitType.Volume), imperial.BlastHoleDesignVolume, 6);
                Assert.Equal(QuateLio.UnitsMgr.Convert(metric.BlastHoleDrilledVolume, QuateLio.UnitType.Volume), imperial.BlastHoleDrilledVolume, 6);
            }
            finally
            {
                QuateLio.UnitsMgr.SetUnitsDirect(true);
            }
        }

        // A second burden calculation with the holes unchanged, against a face 3 m east of a row
        // of vertical holes, keeps the face distances of the first one.
        [Fact]
        public void BurdenDistancesStayAfterASecondCalculation()
        {
            SPBlast blast = NewBlast();
            for (int j = 0; j < 4; j++)
                Add(blast, new T3DVector(0, 4 * j, 100), new T3DVector(0, 4 * j, 90));
            blast.SPDesignData.HoleDefaults[0].MaxBurden = 5;
            var face = new[] { -10, 3, 6, 20 }.SelectMany(x => new[] { new T3DVector(x, -10, x < 5 ? 100 : 88), new T3DVector(x, 30, x < 5 ? 100 : 88) });
            ((SPSurfaceMgr)blast.SurfaceMgr).RegisterSurface(SPSurfaceType.BlastFace, new SPSurfaceClass { Delaunay = new EVDelaunay(face.ToArray(), true) }, null);

            blast.ForceBurdenCalculation();
            int first = blast.BurdenDistanceCalc.DistToFace.Count;
            Assert.True(first > 0);
            blast.BurdenDistanceCalc.ForceCalculation(new System.Collections.Generic.List<string>());
            Assert.Equal(first, blast.BurdenDistanceCalc.DistToFace.Count);
        }

        // A layer that lies wholly in the sub-drill of a 12 m hole with 2 m sub-drill, volumes
        // without sub-drill: the layer has no volume, not a negative one.
        [Fact]
        public void LayerInTheSubDrillHasNoVolumeWithoutSubDrill()
        {
            SPBlast blast = NewBlast();
            var hole = Add(blast, new T3DVector(0, 0, 100), new T3DVector(0, 0, 88));
            hole.DesignSubDrill = 2;
            blast.UserSettings.UseSubDrillInVolumes = false;
            hole.Intercepts[0] = 11;
            hole.Intercepts[1] = 12;
            var volume = blast.VolumeCalc.DesignVolume;
            var depth = SPVolumeInstance.VolumeCalculationDepthType.DesignBurdenAndSpacing;
            Assert.True(volume.HoleVolume(hole, depth) > 0);
            Assert.Equal(0.0, volume.GetHoleVolume(hole, 0, depth));
        }

        // The profile tool in absolute burden mode on a hole with no profile: no burden, so no
        // burden line, and no exception.
        [Fact]
        public void AbsoluteBurdensOfAHoleWithoutProfileAreZero()
        {
            SPBlast blast = NewBlast();
            var hole = Add(blast, new T3DVector(0, 0, 100), new T3DVector(0, 0, 88));
            frmProfileToolWorkbox.SetAbsoluteMaxMinValues(hole, out double max, out double maxDepth, out double min, out double minDepth, 2, 10);
            Assert.Equal(new[] { 0.0, 0.0, 0.0, 0.0 }, new[] { max, maxDepth, min, minDepth });
        }

        // File > Export > Quantities under a locale whose decimal mark is a comma: the kilograms of
        // a bulk product and the metres drilled keep the point, so each row keeps its six cells.
        [Fact]
        public void QuantitiesKeepTheDecimalPointUnderACommaLocale()
        {
            SPBlast blast = NewBlast();
            ((Galmevo.RMLibrary.RMResourceMgr)blast.Resources).AddTestResources();
            var hole = Add(blast, new T3DVector(0, 0, 100), new T3DVector(0, 0, 89.5));
            var loading = new HoleLoading { Diameter = 127, Length = 10.5 };
            loading.Decks[0].Explosive = blast.Resources.Resources().OfType<Galmevo.RMLibrary.ExplResource>().First(r => r.Name == "ANFO");
            loading.Decks[0].LengthSetter = 8;
            loading.Decks.ForEach(d => d.UpdateDeckWeightNitems());
            loading.UpdatePositions();
            hole.Loading = loading;
            blast.RefreshViews();
            var before = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                blast.ExportQuantitiesList(out System.IO.MemoryStream stream);
                var rows = new System.IO.StreamReader(stream).ReadToEnd().Split('\n').Where(l => l.StartsWith("1,4,") || l.StartsWith("1,6,")).ToList();
                Assert.Equal(2, rows.Count);
                Assert.All(rows, r => Assert.Equal(6, r.Trim().Split(',').Length));
                Assert.EndsWith(",10.5,\"m\"", rows[1].Trim());
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = before;
            }
        }

        // A profile's burden exceedance record copied with Clone keeps its depth, burden and
        // point, the point as a copy of its own.
        [Fact]
        public void BurdenExceedanceCloneCopiesDepthBurdenAndPoint()
        {
            var record = new BurdenExceedanceRec { Depth = 3, Burden = 2.5, BurdenPoint = new T3DVector(1, 2, 97) };

            var copy = (BurdenExceedanceRec)record.Clone();

            Assert.Equal(3.0, copy.Depth);
            Assert.Equal(2.5, copy.Burden);
            Assert.Equal(97.0, copy.BurdenPoint.Z);
            Assert.NotSame(record.BurdenPoint, copy.BurdenPoint);
        }

        // Create strata surfaces with 24 intercepts on four holes that have a manual 10th intercept
        // (strata J): strata J is made, and the blast's drill floor B, which is no strata surface,
        // stays as it was.
        [Fact]
        public void StrataSurfacesLeaveTheDrillFloorsAlone()
        {
            var variant = QuateLio.SPFeatures.Variant;
            QuateLio.SPFeatures.Variant = QuateLio.SPFeatures.SPVariant.ShotplusPrem;
            try
            {
                SPBlast blast = NewBlast();
                foreach (var corner in new[] { new T3DVector(0, 0, 100), new T3DVector(20, 0, 100), new T3DVector(20, 20, 100), new T3DVector(0, 20, 100) })
                {
                    var hole = Add(blast, corner, new T3DVector(corner.X, corner.Y, 90));
                    hole.UseManualIntercepts = true;
                    hole.Intercepts[9] = 5;
                    hole.ActualIntercepts[9] = true;
                }
                var floor = new SPSurfaceClass(blast.LayerManager.LayerByID(50)) { Delaunay = new EVDelaunay(new[] { new T3DVector(-10, -10, 85), new T3DVector(30, -10, 85), new T3DVector(30, 30, 85), new T3DVector(-10, 30, 85) }, true) };
                blast.UndoManager.BeginTransaction("Add floor");
                blast.AddEntity(floor);
                blast.SurfaceMgr.RegisterSurface(SPSurfaceType.DrillFloor2, floor, blast.UndoManager);
                blast.UndoManager.CommitTransaction();

                blast.CreateStrataSurfaces();

                Assert.NotNull(blast.SurfaceMgr.SurfaceByID(SPSurfaceType.SurfaceJ));
                Assert.Same(floor, blast.SurfaceMgr.SurfaceByID(SPSurfaceType.DrillFloor2));
                Assert.Contains(floor, blast.Entities());
            }
            finally
            {
                QuateLio.SPFeatures.Variant = variant;
            }
        }

        // Strata intercepts with strata A under the second hole only: the first hole misses it,
        // and the second, drilled to strata A, is still re-drilled to it (15 m from the collar).
        [Fact]
        public void StrataCalcReDrillsAHoleToItsStrataAfterAnEarlierHoleMissesIt()
        {
            var variant = QuateLio.SPFeatures.Variant;
            QuateLio.SPFeatures.Variant = QuateLio.SPFeatures.SPVariant.ShotplusPrem;
            try
            {
                SPBlast blast = NewBlast();
                var holes = new[] { Add(blast, new T3DVector(0, 0, 100), new T3DVector(0, 0, 90)), Add(blast, new T3DVector(20, 0, 100), new T3DVector(20, 0, 90)) };
                foreach (var hole in holes)
                {
                    hole.DrillMethod = DrillingMethodType.DrillToFloor;
                    hole.DrillSurface = 5;
                    hole.DesignSubDrill = 0;
                }
                var strata = new SPSurfaceClass(blast.LayerManager.LayerByID(50)) { Delaunay = new EVDelaunay(new[] { new T3DVector(15, -5, 85), new T3DVector(25, -5, 85), new T3DVector(25, 5, 85), new T3DVector(15, 5, 85) }, true) };
                blast.UndoManager.BeginTransaction("Add strata");
                blast.AddEntity(strata);
                blast.SurfaceMgr.RegisterSurface(SPSurfaceType.SurfaceA, strata, blast.UndoManager);
                blast.UndoManager.CommitTransaction();

                var problems = new System.Collections.Generic.List<string>();
                new SPStrataInterceptCalc { Owner = blast }.ForceCalculation(problems);

                Assert.Single(problems);
                Assert.Equal(15.0, holes[1].DesignLength.Value, 6);
            }
            finally
            {
                QuateLio.SPFeatures.Variant = variant;
            }
        }

        // Strata in use: the blast's last intercept is the highest stratum set in any hole, not
        // that of the last hole (C on the first hole and A on the second give index 2).
        [Fact]
        public void LastInterceptInBlastIsTheHighestStratumSetInAnyHole()
        {
            SPBlast blast = NewBlast();
            var holes = new[] { Add(blast, new T3DVector(0, 0, 100), new T3DVector(0, 0, 90)), Add(blast, new T3DVector(20, 0, 100), new T3DVector(20, 0, 90)) };
            foreach (var hole in holes)
                for (int i = 0; i < hole.Intercepts.Length; i++)
                    hole.Intercepts[i] = SPHole.MIN_INTERCEPT;
            holes[0].Intercepts[2] = 6;
            holes[1].Intercepts[0] = 3;

            Assert.Equal(2, blast.LastInterceptInBlast());
        }

        // A hole drilled 1 m short of its 10 m design, with a 0.5 m redrill and a 2 m backfill
        // tolerance, is under-drilled: shortness is judged by the redrill tolerance.
        [Fact]
        public void HoleShortOfItsDesignByMoreThanTheRedrillToleranceIsUnderdrilled()
        {
            SPBlast blast = NewBlast();
            var hole = Add(blast, new T3DVector(0, 0, 100), new T3DVector(0, 0, 90));
            blast.SPDesignData.HoleDefaults[hole.HoleType].RedrillTolerance = 0.5;
            blast.SPDesignData.HoleDefaults[hole.HoleType].BackfillTolerance = 2;
            hole.DesignLength = 10;
            hole.DrilledLength = 9;

            Assert.True(hole.HoleStateUnderdrilled);
        }

        // Linked list of the actual loading with strata horizon B: a hole of 12 m dipped at 10 m,
        // 7 m of ANFO under 3 m of stemming and intercepts at 6.2 m and 7 m, writes the one charge
        // its record counts (the window is taken on the dipped length for both).
        [Fact]
        public void ActualsLinkedListWritesTheChargesItsHoleRecordCounts()
        {
            var variant = QuateLio.SPFeatures.Variant;
            QuateLio.SPFeatures.Variant = QuateLio.SPFeatures.SPVariant.ShotplusGalmevo;
            try
            {
                SPBlast blast = NewBlast();
                ((Galmevo.RMLibrary.RMResourceMgr)blast.Resources).AddTestResources();
                ExplResource Product(string name) => blast.Resources.Resources().OfType<ExplResource>().First(r => r.Name == name);
                var ebs = blast.Resources.Resources().OfType<ISResource>().Select(r => blast.Resources.GetSelector(r)).First(x => x != null && x.IsEBS());
                HoleLoading Loaded(double length)
                {
                    var loading = new HoleLoading { Diameter = 127, Length = length };
                    loading.Decks[0].Explosive = Product("Stemming");
                    var charge = loading.AddDeck(1, HoleDeckType.Standard);
                    charge.Explosive = Product("ANFO");
                    charge.Length = length - 3;
                    charge.ActualsEnteredForProperties = DeckProperties.Weight;
                    loading.AddInitPt(new InitiationPoint(ebs, InitPointPosition.Bottom) { ProgramTime = 100 }, 1);
                    loading.UpdatePositions();
                    return loading;
                }
                var hole = Add(blast, new T3DVector(0, 0, 100), new T3DVector(0, 0, 88));
                hole.Loading = Loaded(12);
                hole.ActualLoading = Loaded(10);
                hole.MeasuredLength = 10;
                hole.SetHorizonProgramTime(100, 0);
                hole.Intercepts[1] = 6.2;
                hole.Intercepts[2] = 7;
                blast.LinkListHorizon = 2;

                string[] lines = blast.WriteTimingLinkedList(out int _, out int charges, false, 0, true, true).Split(new[] { Environment.NewLine }, StringSplitOptions.None);

                Assert.Equal("1", lines[1].Split(',')[2]);
                Assert.Equal(1, charges);
            }
            finally
            {
                QuateLio.SPFeatures.Variant = variant;
            }
        }
    }
}
