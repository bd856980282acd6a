using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Calnoza.Utils.IO;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using System.Data.SqlTypes;
using Galmevo.CommonDesign.Classes;
using System.Drawing;
using Calnoza.Utils;
using DevExpress.XtraCharts;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.CommonDesign.Initiation;
using Galmevo.EVLibrary.Classes;
using Galmevo.SPCommon.Forms;
using Galmevo.CommonDesign.Forms;
using Galmevo.SPCommon.Classes;
using Cosmos.Holes.Contracts.Get;
using Newtonsoft.Json.Linq;
using QuateLio;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.HoleTracking;
using Galmevo.SPCommon.Cosmos;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Class for SolidPower Hole templates
    /// </summary>
    public partial class SPHole : BaseHole, ILoadingRulesHoleData, IInitiationRulesHoleData, IBlastHoleData, IHoleLoading, IHoleSnapshotData, IHoleParameters, IVoronoiHole
    {

        #region Methods

        /// <summary>
        /// Check if a deck is Head of the communication, checking the previous links
        /// </summary>
        /// <param name="horizon"></param>
        /// <param name="charge"></param>
        /// <param name="encoder"></param>
        /// <returns></returns>
        public bool IsHeadOfPath(int horizon, int charge, int encoder)
        {
            // A deck is the head when no earlier link for the same horizon and charge comes from a
            // different encoder; links from this same encoder are ignored, so a deck chained only
            // to itself still counts as head.
            var firstToPath = _PrevEncoderLinks.FirstOrDefault(x => x.Horizon == horizon && x.ChargeNum == charge && x.Encoder != encoder);
            return firstToPath == null;
        }

        /// <summary>
        /// Check if a deck is linked, checking both previous links and next links
        /// </summary>
        /// <param name="horizon"></param>
        /// <param name="charge"></param>
        /// <param name="encoder"></param>
        /// <returns></returns>
        public bool IsLinked(int horizon, int charge, int encoder)
        {
            // Any previous link on this horizon and charge counts, whatever its encoder; only the
            // next-link checks filter on the encoder.
            bool weHaveTieToPath = (_PrevEncoderLinks.FirstOrDefault(x => x.Horizon == horizon && x.ChargeNum == charge) != null);

            weHaveTieToPath |= (_NextEncoderLinks.FirstOrDefault(x => x.Horizon == horizon && x.ChargeNum == charge && x.Encoder != encoder) != null);
            // A next link from this same encoder counts only when its Node2 is null, so a self
            // link that points onward to a second node does not mark the deck as linked.
            weHaveTieToPath |= _NextEncoderLinks.Any(x => x.Horizon == horizon && x.ChargeNum == charge && x.Encoder == encoder && x.Node2 == null);

            return weHaveTieToPath;
        }

        /// <summary>
        /// Determine if the hole contains the specified horizon.  Horizons are defined as a gap in the intercepts.
        /// </summary>
        /// <param name="arg">Horizon number to be checked, starting from 0.</param>
        /// <returns><c>True</c> if the hole contains the specified horizon, <c>False</c> otherwise.</returns>
        public bool ContainsHorizon(int arg)
        {
            // Number of intercepts scanned follows the enabled feature: 8 by default, 12 or 24
            // when allowed. The 24 check comes last, so it wins when both flags are set.
            int max = 8;

            if (SPFeatures.Allow12Intercepts)
                max = 12;
            if (SPFeatures.Allow24Intercepts)
                max = 24;

            int firstIntercept = -1;

            // Find the first intercept with a positive depth; intercepts at zero or below are
            // treated as not reached in this hole.
            for (int i = 0; i < max; i++)
            {
                if (_Intercepts[i] > 0)
                {
                    firstIntercept = i;
                    break;
                }
            }

            // No positive intercept and the last slot still holding MIN_INTERCEPT means no
            // intercepts are defined, so the whole hole is horizon 0.
            if (firstIntercept == -1 && _Intercepts[max - 1] == MIN_INTERCEPT) // Horizon 0, used when no intercepts are defined
            {
                return arg == 0;
            }

            // The first positive intercept lies deeper than the hole, so the hole ends inside the
            // single horizon above it. With the first positive intercept at index 2 the hole is in
            // horizon 3.
            if (firstIntercept != -1 && _Intercepts[firstIntercept] > Length) // Horizon 1 until intercept
            {
                return arg == firstIntercept + 1;
            }

            int lastIntercept = -1;

            // Scan from the bottom for the deepest intercept shallower than the hole length.
            for (int i = max - 1; i >= 0; i--)
            {
                if (_Intercepts[i] < Length)
                {
                    lastIntercept = i; // 0 index of last intercept < length
                    break;
                }
            }

            // lastIntercept is still -1 here if every scanned intercept is at or beyond Length,
            // and indexing with it then throws.
            if (_Intercepts[lastIntercept] < 0)
            // past the last horizon but ensure we didn't not drill the intercept, we
            // need the Index +1 as if we have 2 intercepts, 0 - 1 : 2 - 3 ,lastIndex will be 3  but
            // we need the code to return 4 for this condition and index 4 means the horizion is past the pit bml
            {
                // The deepest intercept above the hole bottom is negative, so every horizon sits
                // above the collar and the hole is past the last horizon; that is reported as
                // horizon number max.
                return arg == max;
            }

            // We're in a horizon so at least one intercept was found
            return (arg >= firstIntercept + 1 && arg <= lastIntercept + 2); // 2 base rule rule
        }

        /// <summary>
        /// One timestamped measurement value returned by HasHistory for exception checks.
        /// </summary>
        public class ExceptionHistoryItem
        {
            public DateTime _Timestamp { get; set; }
            public double _Value { get; set; }
        }

        /// <summary>
        /// Gets the history object which has all the measurment datas of a hole
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public List<ExceptionHistoryItem> HasHistory(SPHoleException mode)
        {
            switch (mode)
            {
                case SPHoleException.TemperatureAll:
                case SPHoleException.TemperatureTrend:
                    List<ExceptionHistoryItem> ret = CosmosMeasurements.GetTemperatureHistory();
                    // Only temperature history is sorted here, oldest first by timestamp; water
                    // depth and length histories are returned in the order received.
                    ret.Sort(new DynamicComparer<ExceptionHistoryItem>("_Timestamp ASC"));
                    return ret;
                case SPHoleException.WaterDepth:
                    return CosmosMeasurements.GetDepthToWaterHistory();
                case SPHoleException.DrillingHoleDepth:
                    // Casts Owner to SPBlast with no null check, so a hole without an SPBlast
                    // owner throws here.
                    switch ((this.Owner as SPBlast).UserSettings.ExceptionDrillDepthCompareIndex)
                    {
                        case 0:     // As drilled
                        case 3:     // Post-Inhole
                            // Drilled-length entries with no value are dropped before conversion,
                            // since _Value is not nullable.
                            return _Tracking.GetParameterHistory(HoleModeQuery.Loaded, HoleParamType.DrillLength, false).Where(x => x.Value != null).Select(x => new ExceptionHistoryItem { _Timestamp = x.Timestamp, _Value = x.Value.Value }).ToList();

                        case 2:     // As measured
                        case 4:     // PitView Post - Logging
                        case 5:     // PitView Post - Connection
                            return CosmosMeasurements.GetLengthHistory();
                        default:
                            return null;
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// Sets the collar of the hole to the specified item, adjusting intercept boundaries as required
        /// </summary>
        /// <param name="interceptIndex">The new collar horizon</param>
        public void SetTopIntercept(int interceptIndex)
        {
            // Keep only intercepts in the range 0 to below 100, so the MIN_INTERCEPT and
            // MAX_INTERCEPT filler values and any negative ones are removed before the real values
            // are shifted down.
            double[] tempIntercepts = _Intercepts.Where(x => x >= 0 && x < 100).ToArray();

            // Every slot above the new collar horizon is cleared to MIN_INTERCEPT and marked as
            // not an actual intercept.
            for (int i = 0; i < interceptIndex; i++)
            {
                _Intercepts[i] = MIN_INTERCEPT;
                _ActualIntercepts[i] = false;
            }

            // Shifted values are capped at MAX_INTERCEPTS, so any that would fall past the array
            // end are dropped.
            for (int i = 0; i < Math.Min(tempIntercepts.Length, CDDefinitions.MAX_INTERCEPTS - interceptIndex); i++)
            {
                _Intercepts[interceptIndex + i] = tempIntercepts[i];
                _ActualIntercepts[interceptIndex + i] = true;
            }

            // Remaining slots below the shifted values are filled with MAX_INTERCEPT.
            for (int i = interceptIndex + tempIntercepts.Length; i < CDDefinitions.MAX_INTERCEPTS; i++)
            {
                _Intercepts[i] = MAX_INTERCEPT;
                _ActualIntercepts[i] = false;
            }

            // The gamma log keeps its own record of the first intercept index and must follow the
            // new collar horizon.
            if (_GammaLog != null)
            {
                _GammaLog.FirstIntercept = interceptIndex;
            }

            // Intercepts are rechecked after the arrays are rewritten and before the display is
            // redrawn.
            CheckIntercepts();
            InvalidateDisplay();
        }

        /// <summary>
        /// Sets this hole's horizon to a specific index, shifting intercepts as required.  This is used for setting and editing manual intercepts.
        /// </summary>
        /// <param name="interceptIndex">The new horizon</param>
        public void SetHorizon(int interceptIndex)
        {
            // Editing the horizon by hand switches the hole over to manual intercepts.
            UseManualIntercepts = true;
            // max is one more than the intercept count (9, 13 or 25), so max - 1 is the last
            // horizon, the one below every intercept.
            int max = 9;

            if (SPFeatures.Allow12Intercepts)
                max = 13;
            if (SPFeatures.Allow24Intercepts)
                max = 25;

            for (int i = 0; i < interceptIndex; i++)
            {
                _Intercepts[i] = MIN_INTERCEPT;
                _ActualIntercepts[i] = false;
            }

            // Horizon 0 puts an intercept at the hole length, so the whole hole lies above it.
            if (interceptIndex == 0)
            {
                _Intercepts[interceptIndex] = this.Length;
                _ActualIntercepts[interceptIndex] = true;
            }
            else if (interceptIndex == max - 1)
            {
                _Intercepts[interceptIndex - 1] = 0;
                _ActualIntercepts[interceptIndex - 1] = true;
            }
            else
            {
                _Intercepts[interceptIndex - 1] = 0;
                _ActualIntercepts[interceptIndex - 1] = true;
                _Intercepts[interceptIndex] = this.Length;
                _ActualIntercepts[interceptIndex] = true;
            }

            // Slots from interceptIndex + 1 up to max - 2, the last intercept slot, are reset to
            // MAX_INTERCEPT.
            for (int i = interceptIndex + 1; i < max - 1; i++)
            {
                _Intercepts[i] = MAX_INTERCEPT;
                _ActualIntercepts[i] = false;
            }

            CheckIntercepts();
            InvalidateDisplay();
        }

        /// <summary>
        /// Returns a list of sections with a given property set
        /// </summary>
        /// <param name="sourceName">Property of a section to match upon, e.g. "Base Condition"</param>
        /// <returns>List of sections matching given property name</returns>
        public List<MwdRockStrataDefinition.MwdSection> GetMWDSections(string sourceName)
        {
            // Returns null when the owner is not an SPBlast or has no rock strata definition.
            return (Owner as SPBlast)?.RockStrataDefinition?.GetMWDSections(this, sourceName);
        }

        /// <summary>
        /// Import a list of intercepts from a Cosmos file, overwriting manually entered intercepts as required
        /// </summary>
        /// <param name="intercepts">Array of nullable double, representing the up/down intercepts</param>
        /// <param name="canOverwriteIntercepts">Definition of whether the intercepts can be overwritten</param>
        /// <param name="interceptsChanged">Definition if the intercepts have changed</param>
        /// <returns><c>True</c> if intercepts were imported, <c>False</c> if not</returns>
        public bool ImportIntercepts(double?[] intercepts, ref bool? canOverwriteIntercepts, ref bool interceptsChanged)
        {
            bool overwritten = false;
            // Must have the same intercept quantity in order to import from Cosmos
            for (int i = 0; i < intercepts.Length; i++)
            {
                if (intercepts[i] != null)
                {
                    // A manual intercept that did not come from Cosmos is replaced only after
                    // confirmation. The answer is stored in canOverwriteIntercepts, so one prompt
                    // covers every later slot and every later hole that shares the same variable.
                    if (_ActualIntercepts[i] && !_CosmosIntercepts[i])
                    {
                        if (!canOverwriteIntercepts.HasValue)
                        {
                            if (XtraMessageBox.Show(SPCommon.Properties.StrResources.stConfirmOverwriteIntercepts, SPCommon.Properties.StrResources.stImportCosmosStrata, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                canOverwriteIntercepts = true;
                            else
                                canOverwriteIntercepts = false;
                        }

                        if (!canOverwriteIntercepts.Value)
                            continue;
                    }

                    // Differences under 0.1 are still written but do not flag the intercepts as
                    // changed.
                    if (Math.Abs(_Intercepts[i] - intercepts[i].Value) >= 0.1)
                    {
                        interceptsChanged = true;
                    }

                    _Intercepts[i] = intercepts[i].Value;
                    _ActualIntercepts[i] = true;
                    _CosmosIntercepts[i] = true;
                    // Imported values count as manual intercepts, so the imported strata take
                    // effect.
                    _UseManualIntercepts = true;
                    overwritten = true;
                }
            }

            return overwritten;
        }

        /// <summary>
        /// Sets the collar of the hole to the specified values, retaining the design collar must be reset after this if it is wanted
        /// </summary>
        /// <param name="coords">the coordinates of the collar</param>
        public void SetCollar(T3DVector coords, bool isDesign)
        {
            // Design coordinates are copied and do not lock the collar; measured coordinates lock
            // it.
            if (isDesign)
                _DesignCoords = new T3DVector(coords);
            else
            {
                _MeasuredCoords = new T3DVector(coords);
                _CollarLocked = true;
            }

            // Redrill checks and best available data are refreshed after either kind of update.
            CheckForReDrill(true);
            UpdateBestAvailableData(true, false);
        }

        /// <summary>
        /// Returns a color based on a range.  This is used to help setting sketch colors for holes based on an event value
        /// </summary>
        /// <param name="val"></param>
        /// <param name="tol"></param>
        /// <param name="colors"></param>
        /// <returns></returns>
        private static Color GetColorFromRange(double val, double tol, Color[] colors)
        {
            // Values below one tolerance step get white. Each further step moves one colour along,
            // capped at the last: with tol 2, a val of 5 gives index 1.
            if (val < tol) return Color.White;
            int index = Convert.ToInt32(Math.Floor((val - tol) / tol));
            return colors[Math.Min(index, colors.Length - 1)];
        }
        #endregion

        #region Cosmos Interactions
        public void AddHoleComments(HoleCommentArray comments)
        {
            // Only comments whose HoleId matches this hole's Cosmos id are kept.
            HoleComments.AddComments(comments.Comments.Where((HoleComment x) => x.HoleId == CosmosGuid));
        }

        public static bool GRADUATED_TEMPERATURE = false;

        #endregion

        #region Comparisons

        /// <summary>
        /// Standard comparison for hole IDs, uses StringLogicalComparer.
        /// 110 before 99 etc
        /// </summary>
        public static Comparison<SPHole> HoleIDComparison = (p1, p2) => StringLogicalComparer.Compare(p1.HoleID, p2.HoleID);

        #endregion

        /// <summary>
        /// State image indexes sit after two blocks of WetStateOffset images: abandoned at the
        /// first slot past them, not drilled at the next, potential misfire at the one after.
        /// </summary>
        public static int NotDrilledStateIndex = (2 * SPHoleBitmaps.WetStateOffset) + 1;
        public static int AbandonedStateIndex = (2 * SPHoleBitmaps.WetStateOffset);
        public static int PotentialMisfireIndex = (2 * SPHoleBitmaps.WetStateOffset) + 2;

        /// <summary>
        /// Returns whether the loading for the hole contains a stemming deck and a coal interval within the overall loading depth
        /// </summary>
        /// <returns></returns>
        public bool ContainsCoalinStemming()
        {
            // Only a non-empty stemming top deck counts, and its length is the depth checked
            // against coal intervals.
            double loadingdepth = 0;
            if (Loading.Decks[0].IsStemming && !(Loading.Decks[0].IsEmpty))
            {
                loadingdepth = Loading.Decks[0].Length;
            }
            else
            {
                return false;
            }
            // Intercepts are read in pairs, top then bottom of an interval; the pair (i, i+1)
            // reads index i + 1, so MAX_INTERCEPTS is taken to be even.
            for (int i = 0; i < CDDefinitions.MAX_INTERCEPTS; i += 2)
            {
                // Interval starting above the collar and ending below it, so the coal reaches the
                // top of the stemming.
                if (_Intercepts[i + 1] > 0 && _Intercepts[i] < 0)
                {
                    return true;
                }
                // Interval lying wholly within the stemming depth.
                if (_Intercepts[i + 1] <= loadingdepth && _Intercepts[i] >= 0)
                {
                    return true;
                }
                // Interval crossing the bottom of the stemming deck.
                if (_Intercepts[i + 1] > loadingdepth && _Intercepts[i] < loadingdepth)
                {
                    return true;
                }
            }
            return false;
        }

        #region Interface Implementations

        double ILoadingRulesHoleData.Length
        {
            get { return Length; }
        }

        double? ILoadingRulesHoleData.DesignLength
        {
            get { return DesignLength; }
        }

        double ILoadingRulesHoleData.Angle
        {
            get { return Angle; }
        }

        double ILoadingRulesHoleData.Grade
        {
            get { return Grade; }
        }

        double? ILoadingRulesHoleData.AmtWater
        {
            get { return AmtWater; }
        }

        double? ILoadingRulesHoleData.WetSides
        {
            get { return WetSides; }
        }

        double ILoadingRulesHoleData.Backfill
        {
            get { return Backfill; }
        }

        int ILoadingRulesHoleData.MaterialType
        {
            get { return MaterialType; }
        }

        string ILoadingRulesHoleData.HoleID
        {
            get { return HoleID; }
        }

        double? ILoadingRulesHoleData.SpecificEnergy
        {
            get { return SpecificEnergy; }
        }

        bool ILoadingRulesHoleData.IsWet
        {
            get { return IsWet; }
        }

        void ILoadingRulesHoleData.RuleApplied()
        {
            RuleApplied();
        }

        double IInitiationRulesHoleData.Diameter
        {
            get { return Diameter; }
        }

        int IInitiationRulesHoleData.HoleType
        {
            get { return HoleType; }
        }

        double? IInitiationRulesHoleData.Temperature
        {
            get { return Temperature; }
        }

        string IBlastHoleData.HoleID
        {
            get { return HoleID; }
        }

        double IBlastHoleData.Length
        {
            get { return Length; }
        }

        double IBlastHoleData.Angle
        {
            get { return Angle; }
        }

        double IBlastHoleData.Bearing
        {
            get { return Bearing; }
        }

        double IBlastHoleData.Grade
        {
            get { return Grade; }
        }

        double? IBlastHoleData.AmtWater
        {
            get { return AmtWater; }
        }

        double? IBlastHoleData.WetSides
        {
            get { return WetSides; }
        }

        double IBlastHoleData.WaterStart
        {
            get { return WaterStart; }
        }

        bool IBlastHoleData.WaterConflict
        {
            get { return WaterConflict; }
        }

        int? IBlastHoleData.WaterAfter
        {
            get { return WaterAfter; }
        }

        bool IBlastHoleData.AssumeWet
        {
            get { return AssumeWet; }
        }

        double? IBlastHoleData.DesignGradeRL
        {
            get { return DesignGradeRL; }
        }

        double? IBlastHoleData.Temperature
        {
            get { return Temperature; }
        }

        DesignModeType IBlastHoleData.DesignMode
        {
            get { return DesignMode; }
        }

        double? IBlastHoleData.DesignLength
        {
            get { return DesignLength; }
        }

        bool IBlastHoleData.LoadingRuleValid
        {
            get { return LoadingRuleValid; }
        }

        DesignModeType IHoleSnapshotData.DesignMode
        {
            get { return DesignMode; }
        }

        T3DVector IHoleParameters.ToePt { get { return ToePt; } }

        double IHoleParameters.Length
        {
            get { return Length; }
            set { Length = value; }
        }

        double? IHoleParameters.DesignSubDrill { get { return DesignSubDrill; } }

        double? IHoleParameters.DesignGradeRL { get { return DesignGradeRL; } }

        double? IHoleParameters.AdjustedDesignLength { get { return AdjustedDesignLength; } }

        double? IHoleParameters.DesignLength { get { return DesignLength; } }

        double? IHoleParameters.MeasuredLength { get { return MeasuredLength; } }

        double? IHoleParameters.FirstLength { get { return FirstLength; } }

        double? IHoleParameters.DrilledLength { get { return DrilledLength; } }

        double IHoleParameters.Diameter { get { return Diameter; } }

        double IHoleParameters.Angle { get { return Angle; } }

        double IHoleParameters.Bearing { get { return Bearing; } }

        int IHoleParameters.HoleType { get { return HoleType; } }

        int IHoleParameters.MaterialType { get { return MaterialType; } }

        double? IHoleParameters.AmtWater { get { return AmtWater; } }

        double IHoleParameters.WaterStart { get { return WaterStart; } }

        bool IHoleParameters.WaterConflict { get { return WaterConflict; } }

        int? IHoleParameters.WaterAfter { get { return WaterAfter; } }

        double? IHoleParameters.WetSides { get { return WetSides; } }

        double? IHoleParameters.Temperature { get { return Temperature; } }

        double? IHoleParameters.SpecificEnergy { get { return SpecificEnergy; } }

        WetStateType IHoleParameters.WetState { get { return WetState; } }

        bool IHoleParameters.CollarLocked { get { return CollarLocked; } }

        string IHoleParameters.Comment { get { return Comment; } }

        /// <summary>
        /// Voronoi cells use the base diameter directly.
        /// </summary>
        double IVoronoiHole.Diameter { get { return base.Diameter; } }
        #endregion

    }
}
