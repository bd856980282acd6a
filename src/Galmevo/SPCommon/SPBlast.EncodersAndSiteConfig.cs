/*
 * Handles the blast's encoder link chains, the MWD value range, strata surface checks, site
 * settings from Cosmos, and product substitution and swapping. TraverseEncoderLinks and the two
 * broken-encoder checks all start from GetEncoderInfo. The traversal reuses each hole's
 * ProcessedFlag and LinkDistance as scratch state and resets them before every start location.
 * Product work runs in two steps: CheckForBMSProductSubstitution gathers substitutions from each
 * product owner, and ApplyProductSubstitutions pushes them back in a fixed order before
 * invalidating everything. The site-config setters each copy one Cosmos config object into blast
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Cosmos.Security.Contracts;
using C5;
using DevExpress.XtraEditors;
using GemBox.Spreadsheet;
using Newtonsoft.Json;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.EVLibrary;
using Galmevo.IREDES;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using Galmevo.SPCommon.AVM;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Fragmentation;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCommon.Vibration;
using Galmevo.SPReporting;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Path = System.IO.Path;
using static Galmevo.RMLibrary.RMConsumption;
using Galmevo.RMLibrary.Forms;

namespace Galmevo.SPCommon
{
    public partial class SPBlast : SPBaseBlast, ITieOwner, IBlastContext, IBaseBlastContext, IModuleAppSettings, IReportDataGenerator, ITimingCalculation, IHoleVisibilityOwner ,IMSWVibrationProvider
    {
        public static bool USE_METAFILE_DIAGRAMS = true;

        public static bool USE_FILE_TO_SAVE_DATA_STREAM = true;

        public static string OPTION_PAGE_HEADER = "Project header";

        public static string OPTION_PAGE_COORDINATESYSTEM = "Coordinate system";

        /// <summary>
        /// Read-only array of 21 report source names, each prefixed "RPT"; the elements themselves
        /// can still be changed, since readonly only protects the reference.
        /// </summary>
        private static readonly string[] REPORT_SOURCE_NAMES = new string[]
        {
            "RPTHeader", "RPTBaseline", "RPTRow", "RPTHole", "RPTDeckLoading", "RPTConsumption", "RPTDesignData",
            "RPTEnvSummary", "RPTBlastSummary", "RPTIntercept", "RPTBoreTrack", "RPTBoreTrackSummary",
            "RPTSurveyStation", "RPTDipHistory", "RPTDipHistogram", "RPTAsLoaded", "RPTImages","RPTHoleProximity", "RPTHoleMeasurements",
            "RPTActualInitiator", "RPTBlastFragmentation"
        };

        // 1. TraverseEncoderLinks and IsEncoderBroken identify problems with encoders and their links.
        public void TraverseEncoderLinks()
        {
            // One stack serves all traversals; each traversal runs until the stack is empty, so it
            // starts empty every time.
            var holeStack = new Stack<SPHole>();
            var encoderInfos = GetEncoderInfo();
            foreach (EncoderInfo encoderInfo in encoderInfos)
            {
                foreach (EncoderInfoLocation location in encoderInfo.Locations)
                {
                    int processingCount;
                    // Only locations that the start hole confirms as the beginning of this
                    // encoder/horizon/charge path are walked.
                    if (!location.StartHole.IsEncodingPathStart(encoderInfo.EncoderId, location.Horizon, location.ChargeNum, out processingCount))
                        continue;

                    // Clears scratch state on every hole before each traversal, so a LinkDistance
                    // of 0 means the hole was not reached from this start.
                    foreach (SPHole h in this.Holes())
                    {
                        h.LinkDistance = 0;
                        h.ProcessedFlag = false;
                    }
                    // The start hole is marked first and given distance 1, so it can never be
                    // pushed again from a link that points back to it.
                    SPHole hh = location.StartHole;
                    hh.ProcessedFlag = true;
                    hh.LinkDistance = 1;
                    holeStack.Push(hh);
                    // Depth-first walk; because ProcessedFlag is set before a hole is pushed, each
                    // hole enters the stack at most once per traversal.
                    while (holeStack.Count > 0)
                    {
                        hh = holeStack.Pop();
                        foreach (SPEncoderLink element in hh.NextEncoderLinks)
                        {
                            // Only links belonging to the same encoder, horizon and charge number
                            // take part; other encoders' links through this hole are ignored.
                            if (element.Encoder == encoderInfo.EncoderId && element.Horizon == location.Horizon && element.ChargeNum == location.ChargeNum)
                            {
                                // A dangling link with no far hole still gets its SubRank from the
                                // current hole's distance.
                                if (element.Node2 == null)
                                {
                                    element.SubRank = hh.LinkDistance;
                                }
                                else if (element.Node2 != null && element.Node2.ProcessedFlag == false)
                                {
                                    element.Node2.ProcessedFlag = true;
                                    element.SubRank = hh.LinkDistance;
                                    element.Node2.LinkDistance = (hh.LinkDistance + 1);
                                    holeStack.Push(element.Node2);
                                }
                            }
                        }

                        // Walks backwards so earlier indices stay valid should an entry leave the
                        // list during the loop.
                        for (int i = hh.PrevEncoderLinks.Count - 1; i >= 0; --i)
                        {
                            SPEncoderLink element = hh.PrevEncoderLinks[i];
                            // A matching link coming in from an unvisited hole is reversed. After
                            // Flip the code treats the former Node1 as Node2, so the chain is
                            // re-ranked outward from the start hole.
                            if (element.Encoder == encoderInfo.EncoderId && element.Horizon == location.Horizon && element.ChargeNum == location.ChargeNum && element.Node1.ProcessedFlag == false)
                            {
                                element.Flip();
                                element.Node2.ProcessedFlag = true;
                                element.SubRank = hh.LinkDistance;
                                element.Node2.LinkDistance = (hh.LinkDistance + 1);
                                holeStack.Push(element.Node2);
                            }
                        }
                    }
                }
            }
        }

        public bool IsEncoderBroken(int encoder, int horizon, int chargeNum, out string message)
        {
            // Stays empty whenever the method returns false.
            message = "";
            var infos = GetEncoderInfo();
            var info = infos
                .Where(x => x.EncoderId == encoder)
                .FirstOrDefault();
            var locs = info
                .Locations
                .Where(x => x.Horizon == horizon && x.ChargeNum == chargeNum)
                .ToList();
            // The encoder counts as broken when more than one start location shares this horizon
            // and charge number, meaning the sequence has split into separate chains.
            if (locs.Count > 1)
            {
                string chargeTxt = StrResources.stAllCharges;
                // The charge and horizon text come from the encoder's first location, not from the
                // filtered list; a ChargeNum of 0 or less reads as all charges.
                if (info.Locations[0].ChargeNum > 0)
                    chargeTxt = string.Format(StrResources.stChargenum, info.Locations[0].ChargeNum);
                // The encoder ID is shown 1-based, and Horizon is 1-based into HorizonNames; e.g.
                // Horizon 1 uses HorizonNames[0].
                message += string.Format(StrResources.stBrokenEncSeq, info.EncoderId + 1, BlastContext.Context.SPDefaultValues.HorizonNames[info.Locations[0].Horizon - 1], chargeTxt);
                foreach (EncoderInfoLocation element in locs)
                {
                    // Appends the HoleID of each matching start hole to the message.
                    message += element.StartHole.HoleID;
                }
                return true;
            }
            return false;
        }

        public string GetEncoderBrokenMessage()
        {
            var message = "";
            var infos = GetEncoderInfo();
            foreach (EncoderInfo info in infos)
            {
                // Sorts the returned location list in place, which decides which location counts
                // as the first one.
                info.Locations.Sort();
                // Unlike IsEncoderBroken, this ignores horizon and charge grouping: any encoder
                // with two or more locations is reported.
                if (info.Locations.Count >= 2)
                {
                    // Index 0 is taken as the main sequence and each extra location adds one line;
                    // e.g. 3 locations give 2 lines.
                    for (int i = 1; i < info.Locations.Count; i++)
                    {
                        string chargeTxt = StrResources.stAllCharges;
                        if (info.Locations[i].ChargeNum > 0)
                            chargeTxt = string.Format(StrResources.stChargenum, info.Locations[i].ChargeNum);
                        string horizonTxt = BlastContext.Context.SPDefaultValues.HorizonNames[
                            info.Locations[i].Horizon - 1];
                        message +=
                            string.Format(StrResources.stEncSeqSplit, info.EncoderId + 1,
                                    info.Locations[i].StartHole.HoleID,
                                    horizonTxt,
                                    chargeTxt, BlastContext.Context.GIDName)
                                + Environment.NewLine;
                    }
                }
            }
            // Empty string when no encoder has more than one location.
            return message;
        }

        public void SetGammaDataRange()
        {
            // Reset first so the range is rebuilt from scratch; if no hole has values, both stay
            // null.
            MinMWDValue = null;
            MaxMWDValue = null;
            foreach (SPHole hole in Holes())
            {
                hole.GetMWDMinMax(out var minValue, out var maxValue);

                // Null per-hole results are skipped; e.g. holes giving (2,5) and (1,null) end with
                // min 1 and max 5.
                if (minValue != null)
                {
                    if (MinMWDValue == null || MinMWDValue > minValue)
                        MinMWDValue = minValue.Value;
                }

                if (maxValue != null)
                {
                    if (MaxMWDValue == null || MaxMWDValue < maxValue)
                        MaxMWDValue = maxValue.Value;
                }
            }
        }

        public bool HasStrataSurfaces()
        {
            // Both ID ranges are inclusive: 7–18 and 22–33, twelve values each.
            return SurfaceMgr.Surfaces()
                .Any(surf => ((int)surf.SurfaceID >= 7 && (int)surf.SurfaceID <= 18)
                    || ((int)surf.SurfaceID >= 22 && (int)surf.SurfaceID <= 33));
        }

        public void SetHotGroundConfig(global::Cosmos.SiteConfig.Contracts.Get.HotGroundSiteConfig hotGroundSiteConfig)
        {
            // Colours are parsed as HTML colour strings and the thresholds converted to double
            // before being stored in user settings.
            UserSettings.DipTemperatureColdColor = ColorTranslator.FromHtml(hotGroundSiteConfig.ColdTemperatureColor);
            UserSettings.DipTemperatureWarmColor = ColorTranslator.FromHtml(hotGroundSiteConfig.WarmTemperatureColor);
            UserSettings.DipTemperatureHotColor = ColorTranslator.FromHtml(hotGroundSiteConfig.HotTemperatureColor);
            UserSettings.DipTemperatureExtremeColor =
                ColorTranslator.FromHtml(hotGroundSiteConfig.ExtremeTemperatureColor);
            UserSettings.DipTemperatureWarm = Convert.ToDouble(hotGroundSiteConfig.WarmTemperatureThreshold);
            UserSettings.DipTemperatureHot = Convert.ToDouble(hotGroundSiteConfig.HotTemperatureThreshold);
            UserSettings.DipTemperatureExtreme = Convert.ToDouble(hotGroundSiteConfig.ExtremeTemperatureThreshold);
            // Marks the blast as changed so the new hot-ground settings count as unsaved.
            IsDirty = true;
        }

        public void SetSpatialTransform(global::Cosmos.SiteConfig.Contracts.Get.SpatialSiteConfig spatialSiteConfig)
        {
            // The converted transform is assigned into the existing _SpatialTransform object; the
            // field itself is not replaced.
            _SpatialTransform.AssignData(SpatialTransformExtensions.SpatialTransformFromCosmos(spatialSiteConfig));
        }

        public void SetBlastControlConfig(global::Cosmos.SiteConfig.Contracts.Get.BlastControlSiteConfig blastControlSiteConfig)
        {
            _DesignData.CalcTolerancesUsingAdjDesignLength = blastControlSiteConfig.CalculateAdjustedDesignLength;
        }

        public void SetCosmosSite(global::Cosmos.ExternalApi.Contracts.Get.Site site)
        {
            // The site is recorded only when Cosmos settings already exist; otherwise the call
            // does nothing.
            if (BlastHeader.CosmosSettings != null)
            {
                // Replaces any earlier site record. Type is stored as its string form, and missing
                // coordinates stay null.
                BlastHeader.CosmosSettings.Site = new CosmosSite
                {
                    Id = site.Id,
                    Name = site.Name,
                    Type = site.Type.ToString(),
                    TimeZone = site.TimeZone,
                    CountryCode = site.CountryCode,
                    Latitude = site.Latitude != null ? (double?)site.Latitude : null,
                    Longitude = site.Longitude != null ? (double?)site.Longitude : null,
                    IsDeleted = site.IsDeleted,
                    DateModified = site.DateModified,
                    DateCreated = site.DateCreated
                };
            }
        }

        public override void InvalidateFaceSurface()
        {
            // Clears the cached profile and face-distance flags on every hole, so both are
            // recalculated after the invalidation below.
            foreach (var hole in _Nodes.OfType<SPHole>())
            {
                hole.ProfileIsCalced = false;
                hole.DistToFaceIsCalced = false;
            }
            Invalidate(SPInvalidationSet.INVLD_PROFILEDIST_CALC);
        }

        public RMProductSubstitutions CheckForBMSProductSubstitution()
        {
            // Returns null when there are no BMS resources. Otherwise it returns a collection,
            // possibly empty, that each product owner below adds to.
            bool containsBmsProducts = Resources.ContainsBMSResources();
            if (!containsBmsProducts)
                return null;

            var subs = new RMProductSubstitutions();

            //find all BMS products in this blast
            SPDesignData.HoleDefaults.FindProductSubstitutions(subs);
            Resources.FindProductSubstitutions(subs);
            foreach (BaseNode node in _Nodes)
            {
                node.FindProductSubstitutions(subs);
            }
            LoadingRules.FindProductSubstitutions(subs);
            _FragmentationModelling.FindProductSubstitutions(subs);
            return subs;
        }

        public void UpdateProductLengths()
        {
            // Tie lengths are refreshed before hole lengths.
            foreach (var tie in _Ties)
            {
                tie.UpdateProductLength();
            }
            foreach (var hole in Holes())
            {
                hole.UpdateProductLength();
            }
        }

        public void ApplyProductSubstitutions(RMProductSubstitutions substitutions)
        {
            // The selector manager is updated first, then the design defaults and every node. Tie
            // lengths are recomputed only after the nodes have their new products.
            _RMSelectorMgr.ApplyProductSubstitutions(substitutions);
            SPDesignData.HoleDefaults.ApplyProductSubstitutions(substitutions);
            foreach (BaseNode node in _Nodes)
            {
                node.ApplyProductSubstitutions(substitutions);
            }
            foreach (var tie in _Ties)
            {
                tie.UpdateProductLength();
            }
            LoadingRules.ApplyProductSubstitutions(substitutions);
            _FragmentationModelling.ApplyProductSubstitutions(substitutions);
            SPDefaultValues.LoadingVisualisationPrefs.ApplyProductSubstitutions(substitutions);
            // Invalidates everything, since substitutions can affect any derived value.
            Invalidate(SPInvalidationSet.INVLD_ALL);
        }

        public void ForceBurdenCalculation()
        {
            // Clears each hole's face-distance flag so the forced burden calculation cannot reuse
            // old distances; it receives an empty list.
            foreach (var hole in Holes().OfType<SPHole>())
                hole.DistToFaceIsCalced = false;
            _BurdenDistanceCalc.ForceCalculation(new List<string>());
        }

        public void ShowConflictWaterWarning(IWin32Window parent, int nholes)
        {
            // nholes uses sentinels: 0 shows nothing, -2 means only the currently viewed hole, and
            // -1 means count the holes here.
            if (nholes == 0)
                return;
            if (nholes == -2)
            {
                // if nholes==-2 then this is the currently viewed hole only
                XtraMessageBox.Show(
                    parent,
                    string.Format(StrResources.stWaterConfictWarningThis, nholes),
                    StrResources.stWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                    );
                return;
            }
            if (nholes == -1)
            {
                // if nholes==-1 then the count has not yet been determined
                nholes = Holes().Where(x => x.WaterConflict).Count();
                // Still no message when counting finds no conflicting holes.
                if (nholes == 0)
                    return;
            }
            // More than one hole gets the plural text. Everything else, including 1 and any
            // negative value other than the sentinels, gets the singular text.
            if (nholes > 1)
            {
                XtraMessageBox.Show(
                    parent,
                    string.Format(StrResources.stWaterConfictWarningPlural, nholes),
                    StrResources.stWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                    );
            }
            else
            {
                XtraMessageBox.Show(
                    parent,
                    string.Format(StrResources.stWaterConfictWarning, nholes),
                    StrResources.stWarning,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                    );
            }
        }

        #region Methods Added for MSW 

        /// <summary>
        /// Both interface SetModified members forward to the same base method, so either interface
        /// marks the blast modified in the same way.
        /// </summary>
        void IBlastContext.SetModified() => base.SetModified();

        void IMSWVibrationProvider.SetModified() => base.SetModified();


        public void SwapProducts()
        {
            // Only WEBGEN_100 and WEBGEN_200 blaster models map to a WebGen type; all other models
            // use NotWenGen.
            var webGenType = WebGenType.NotWenGen;
            if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_100)
            {
                webGenType = WebGenType.WebGen100;
            }
            else if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_200)
            {
                webGenType = WebGenType.WebGen200;
            }

            var success = frmSwapProducts.Execute(
                Calnoza.WinForms.AppUtils.MainForm,
                BlastContext.Context.PickLists,
                out string fromRID,
                out string toRID,
                out bool sameSelector,
                -1, //all loadings
                webGenType);
            // Nothing changes unless the dialog reports success.
            if (success)
            {
                SwapProducts(fromRID, toRID);
            }
        }

        public void SwapProducts(string fromRID, string toRID)
        {
            // toRID may hold a double-backslash separator; the resource is looked up by the part
            // before it, e.g. "A\\B" gives "A", while the selector lookup uses the full toRID.
            string toRIDtrimmed = toRID;
            if (toRID.Contains(@"\\"))
            {
                toRIDtrimmed = toRIDtrimmed.Substring(0, toRIDtrimmed.IndexOf(@"\\"));
            }

            var resource = Galmevo.CommonDesign.BlastContext.Context.Resources.GetResource(toRIDtrimmed);
            RMISSelector selector = null;
            // A selector is resolved only for ISResource resources; otherwise null is passed on to
            // the defaults and nodes.
            if (resource is ISResource)
            {
                selector = Galmevo.CommonDesign.BlastContext.Context.Resources.GetSelector(toRID, true);
            }

            // Selectors are swapped first, then the design defaults and every node. Tie lengths
            // are refreshed afterwards and all calculations invalidated.
            _RMSelectorMgr.SwapProducts(fromRID, toRID);
            SPDesignData.HoleDefaults.SwapProducts(fromRID, resource, selector);
            foreach (BaseNode node in _Nodes)
            {
                node.SwapProducts(fromRID, resource, selector);
            }
            foreach (var tie in _Ties)
            {
                tie.UpdateProductLength();
            }
            Invalidate(SPInvalidationSet.INVLD_ALL);
        }
        #endregion

        #region ExceptionDictFile

        /// <summary>
        /// Data holder pairing a surface index with a short name and a full name.
        /// </summary>
        public class Exception_DrillTo_Name
        {
            public int SurfaceIndex { get; set; }
            public string ShortName { get; set; }
            public string Name { get; set; }
        }

        #endregion ExceptionDictFile
    }
}
