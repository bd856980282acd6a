/*
 * Builds the text shown beside a blast hole on plan views, and works out the hole's markout,
 * strata intercepts, areas, volumes and loading factors. GetLeftTextBlock and GetRightTextBlock
 * read the owner's visibility manager and append one formatted entry for each label type that is
 * switched on, so the entry order follows the order of the checks. The markout methods build a
 * Delaunay net of neighbouring holes at a depth and read burden and spacing from it. HorizonArea
 * and the optimise methods reuse that net through CalculateMarkout and share the _AverageData and
 * _PositionOptimized fields. CalcIntercepts fills the per-stratum _Intercepts array from the
 * blast's surfaces and CheckIntercepts tidies it, while the volume and factor methods pass the
 * work to the owning blast's VolumeCalc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.CommonDesign.Initiation;
using Galmevo.SPCommon.Classes;
using Galmevo.SPReporting;
using Galmevo.WinForms;

using Calnoza.Utils.IO;
using Calnoza.Utils;
using EVLibrary = Galmevo.EVLibrary;
using RMLibrary = Galmevo.RMLibrary;
using Utils = QuateLio;
using WinForms = Galmevo.WinForms;

namespace Galmevo.SPCommon
{
    public partial class SPHole : BaseHole, ILoadingRulesHoleData, IInitiationRulesHoleData, IBlastHoleData, IHoleLoading, IHoleSnapshotData, IHoleParameters, EVLibrary.Classes.IVoronoiHole
    {
        /// <summary>
        /// Builds the left-hand label stack. An entry is added only for each visibility type the
        /// owner enables, and an owner that is not an IHoleVisibilityOwner gets an empty block.
        /// Times use the delay format, switched to an EBS format when the loading contains EBS.
        /// Values at or past MAX_FIRING_TIME show "-" and undefined EBS values show "?".
        /// </summary>
        public EVLibrary.TextBlock GetLeftTextBlock(System.Drawing.Color foreColor, System.Drawing.Color backColor, Color initColor1, Color initColor2, Color initColor3)
        {

            string timeFormat = UIEditControlsMgr.UINumberFormat("DELAY_TIME");

            // if the hole contains IEBS use the IEBS format
            if (Loading.ContainsEBS())
            {
                // The hole's own Leadin takes precedence and the origin node's Leadin is the
                // fallback. With neither one, or a lead-in that is not an SPEBSLeadin,
                // sub-millisecond mode is false.
                var lead = Leadin ?? OriginNode?.Leadin;

                bool isSubMSMode = (lead as SPEBSLeadin)?.IsSubMSMode ?? false;

                // The sub-millisecond format is used only when the design allows sub-millisecond
                // timing and the lead-in is in that mode. Otherwise the plain EBS delay format
                // applies.
                timeFormat = BlastContext.Context.SPDesignData.AllowSubMSTiming && isSubMSMode ?
                    UIEditControlsMgr.UINumberFormat("EBSDELAY_TIME_SUBMILLISECOND"):
                    UIEditControlsMgr.UINumberFormat("EBSDELAY_TIME");
            }

            EVLibrary.TextBlock lf = EVLibrary.TextBlock.CreateLeftBlock();
            // visMgr is null when the owner has no visibility manager. Every later check tests it,
            // so a null manager leaves every entry out.
            var visMgr = (this.Owner as IHoleVisibilityOwner)?.HoleVisibilityMgr;
            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.ExplosivesPerHole))
                lf.Add(UIEditControlsMgr.DecimalFormatStr("DECK_WEIGHT", this.ExplWeight, Utils.UnitType.ProductWeight), foreColor, backColor);

            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.Sequence))
            {
                // A firing sequence below 1 counts as unassigned and is shown as "?".
                if (this.HoleFiringSequence < 1)
                    lf.Add("?", foreColor, backColor);
                else lf.Add(HoleFiringSequence.ToString(), foreColor, backColor);
            }

            // These three strings collect one value per charge: comma-separated weights,
            // comma-separated sequences and slash-separated delay numbers. For example, two
            // charges with sequences 2 and -1 and delay numbers 3 and 5 give "2,?" and "3/5".
            string wt = "";
            string sq = "";
            string nm = "";
            for (int i = 0; i < Charges.Length; i++)
            {
                if (i != 0) wt += ",";
                // The weight is converted to the user's product weight unit before the DECK_WEIGHT
                // number format is applied.
                wt += Utils.UnitsMgr.Convert(Charges[i].ExplWeight, Utils.UnitType.ProductWeight).ToString(UIEditControlsMgr.DecimalFormatStr("DECK_WEIGHT"));
                if (i != 0) sq += ",";
                if (Charges[i].Sequence < 0)
                    sq += "?";
                else
                    sq += Charges[i].Sequence.ToString();
                if (i != 0) nm += "/";
                nm += Charges[i].DelayNum;
            }

            // With no charges the three strings would be empty, so each is set to "?" instead.
            if (Charges.Length == 0)
            {
                wt = "?";
                sq = "?";
                nm = "?";
            }

            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.ExplosivesPerDeck))
                lf.Add(wt, foreColor, backColor);
            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.ChargeSequence))
                lf.Add(sq, foreColor, backColor);
            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.InholeDelayNumbers))
                lf.Add(nm, foreColor, backColor);

            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.SurfaceNominal))
            {
                // UseNomTimesOnly selects the nominal time over the mean time for the surface
                // entry. Either time is drawn in initColor3.
                if (BlastContext.Context.SPDesignData.UseNomTimesOnly)
                {
                    if (NominalTime < BaseNode.MAX_FIRING_TIME)
                        lf.Add(NominalTime.ToString(timeFormat), initColor3, backColor);
                    else
                        lf.Add("-", initColor3, backColor);
                }
                else
                {
                    if (MeanTime < BaseNode.MAX_FIRING_TIME)
                        lf.Add(MeanTime.ToString(timeFormat), initColor3, backColor);
                    else
                        lf.Add("-", initColor3, backColor);
                }
            }

            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.ProgramTime))
            {
                // A hole without EBS still gets a blank entry, which keeps the slot in the stack.
                // With EBS, an undefined programmed time shows "?".
                if (!ContainsEBS())
                    lf.Add(" ", initColor3, backColor);
                else if (ProgramTime != RMLibrary.ISResource.EBS_UNDEF_TIME)
                {
                    lf.Add(ProgramTime.ToString(timeFormat), initColor3, backColor);
                }
                else
                    lf.Add("?", initColor3, backColor);
            }

            // #20841 Fix rendering and logic bugs with new Horizon calcs.
            // use the horizon calculation mask which is set in the blast to decide how to draw this
            // to handle the legacy rendering the mask is initialised ot everything being checked
            int horizonMask = 0x1FFFFFF;

            // if this draws a strata blast and we are using epochs then use the masks
            // defined on the blast to know how to calc these times
            SPBlast blast = this.Owner as SPBlast;
            // The mask stays all-set unless the owner is an SPBlast that uses EBS strata timing
            // and the StrataBlasting feature is on. In that case the blast's own horizon mask
            // decides which charges count.
            if (blast != null && blast.SPDesignData.EBSStrataTiming && Utils.SPFeatures.StrataBlasting)
            {
                horizonMask = blast.HorizonCalculationMask;
            }

            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.InholeNominal))
            {
                // ShowFirstTimeOnly collapses the in-hole times into one entry. That entry is the
                // smallest non-negative charge mean time among the charges whose horizon bit
                // overlaps horizonMask.
                if (BlastContext.Context.SPDesignData.ShowFirstTimeOnly)
                {
                    // Shows the first time only
                    double min_time = BaseNode.MAX_FIRING_TIME;
                    string auto_only_mark = "";
                    for (int i = 0; i < Charges.Length; i++)
                    {
                        // if this charge is in a horizon we are calcuating then checkn
                        int horizonMask2 = SPBlast.GetHorizonMask(Charges[i].Horizon);
                        // A charge whose horizon mask shares no bit with horizonMask is skipped,
                        // so only the horizons being calculated contribute.
                        if ((horizonMask & horizonMask2) != 0)
                        {
                            if (Charges[i].MeanTime >= 0 && Charges[i].MeanTime < min_time)
                            {
                                min_time = Charges[i].MeanTime;
                                // InitPoints is indexed here by the charge index i, so this path
                                // relies on InitPoints having at least as many entries as Charges.
                                // The manual-time mark is taken from the point that sets the
                                // current minimum.
                                if (InitPoints[i].EBS)
                                {
                                    // An auto-timed EBS point clears the mark. A manual EBS point
                                    // gets "*" only when MarkManualTimes is on.
                                    if (InitPoints[i].AutoTime)
                                        auto_only_mark = "";
                                    else if (BlastContext.Context.SPDesignData.MarkManualTimes)
                                        auto_only_mark = "*";
                                }
                            }
                        }
                    }
                    // When no charge qualifies, EBS loading shows "?" because its times are not
                    // yet set, and any other loading shows "-".
                    if (min_time < BaseNode.MAX_FIRING_TIME)
                        lf.Add(min_time.ToString(timeFormat) + auto_only_mark, initColor1, backColor);
                    else if (Loading.ContainsEBS())
                        lf.Add("?", initColor1, backColor);
                    else
                        lf.Add("-", initColor1, backColor);
                }
                else
                {
                    // Shows both sequence and time
                    for (int i = 0; i < InitPoints.Length; i++)
                    {
                        // The mark is reset for each point, so one manual time does not mark the
                        // entries that follow.
                        string auto_only_mark = "";

                        // A point with a negative ChargeIndex is not tied to a charge and adds no
                        // entry.
                        if (InitPoints[i].ChargeIndex >= 0)
                        {
                            // if this charge is in a horizon we are calcuating then checkn
                            int horizonMask2 = SPBlast.GetHorizonMask(Charges[InitPoints[i].ChargeIndex].Horizon);
                            if ((horizonMask & horizonMask2) != 0)
                            {
                                // this works out the time
                                double time;
                                // EBS point times are used as they stand. Cord-initiated and other
                                // points hold offsets that are added to the hole's surface
                                // MeanTime; for example, 25 in-hole plus 100 surface gives 125. An
                                // undefined time on a cord-initiated point stays undefined instead
                                // of being offset.
                                if (InitPoints[i].EBS)
                                {
                                    time = InitPoints[i].MeanTime;
                                    if (!InitPoints[i].AutoTime && BlastContext.Context.SPDesignData.MarkManualTimes)
                                        auto_only_mark = "*";
                                }
                                else if (InitPoints[i].CordInit)
                                {
                                    if (InitPoints[i].MeanTime == RMLibrary.ISResource.EBS_UNDEF_TIME)
                                        time = RMLibrary.ISResource.EBS_UNDEF_TIME;
                                    else
                                        time = InitPoints[i].MeanTime + this.MeanTime;
                                }
                                else
                                {
                                    time = InitPoints[i].MeanTime + this.MeanTime;
                                }


                                Color color;
                                // Safety points are drawn in initColor2 and all other points in
                                // initColor1.
                                if (InitPoints[i].Safety == true)
                                    color = initColor2;
                                else
                                    color = initColor1;

                                // An undefined time shows "?", a time past the firing limit shows
                                // "-", and any other time shows formatted with its manual mark.
                                if (time == RMLibrary.ISResource.EBS_UNDEF_TIME)
                                    lf.Add("?", color, backColor);
                                else if (time >= BaseNode.MAX_FIRING_TIME)
                                    lf.Add("-", color, backColor);
                                else lf.Add(time.ToString(timeFormat) + auto_only_mark, color, backColor);
                            }
                        }
                    }
                }
            }

            // Adds one "#" entry per EBS point, with the ID written as eight uppercase hex digits.
            // An undefined ID, or an IkonFlag equal to 20, shows "#?".
            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.IkonDetonatorIds))
                for (int i = 0; i < InitPoints.Length; i++)
                {
                    if (InitPoints[i].EBS)
                    {
                        if (InitPoints[i].IkonID == RMLibrary.ISResource.EBS_UNDEF_ID || (InitPoints[i].InitPt.IkonFlag == 20))
                            lf.Add("#?", foreColor, backColor);
                        else lf.Add("#" + InitPoints[i].IkonID.ToString("X8"), foreColor, backColor);
                    }
                }

            // The three wireless entries appear only when the default values report wireless. Each
            // entry joins the non-empty values of all init points with ";", so points without a
            // value are dropped rather than shown blank.
            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.WirelessDrxId) && BlastContext.Context.SPDefaultValues.IsWireless())
                lf.Add(string.Join(";", this.Loading.InitPoints.Where(x => x.Drx != null).Select(x => x.Drx.Abbrev)), foreColor, backColor);

            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.WirelessBoosterId) && BlastContext.Context.SPDefaultValues.IsWireless())
                lf.Add(string.Join(";", this.Loading.InitPoints.Where(x => !string.IsNullOrEmpty(x.BoosterID)).Select(x => x.BoosterID)), foreColor, backColor);

            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.WirelessDetId) && BlastContext.Context.SPDefaultValues.IsWireless())
                lf.Add(string.Join(";", this.Loading.InitPoints.Where(x => !string.IsNullOrEmpty(x.DrxID)).Select(x => x.DrxID)), foreColor, backColor);

            return lf;
        }

        /// <summary>
        /// Builds the right-hand label stack of geometry and identity values, in the fixed order of
        /// the checks below. The stemming entry alone uses actualsColor, and only when its value
        /// comes from the actual loading.
        /// </summary>
        public EVLibrary.TextBlock GetRightTextBlock(System.Drawing.Color foreColor, System.Drawing.Color backColor, System.Drawing.Color actualsColor)
        {
            EVLibrary.TextBlock rt = EVLibrary.TextBlock.CreateRightBlock();

            var visMgr = (this.Owner as IHoleVisibilityOwner)?.HoleVisibilityMgr;

            // degreeSymbol is appended to the depth text and is empty.
            string degreeSymbol = "";

            // The angle can appear twice: once for the front-row option when this is a front-row
            // hole, and once for the general angle option.
            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.HoleAngleFrontRow) && this.IsFrontRowHole())
                rt.Add(UIEditControlsMgr.DecimalFormatStr("HOLE_ANGLE", this.Angle, Utils.UnitType.Angle), foreColor, backColor);
            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.Angle))
                rt.Add(UIEditControlsMgr.DecimalFormatStr("HOLE_ANGLE", this.Angle, Utils.UnitType.Angle), foreColor, backColor);

            if (visMgr != null)
            {
                // The ID entry is added when either labels or the MWD indicator are on. With
                // labels off, the entry holds only the markers. "(γ)" marks gamma log data when
                // the MWD indicator is on, and "(c)" marks comments when HasComments is visible,
                // giving for example "A12(γ)(c)".
                if (visMgr.IsVisible(SPHoleVisibilityType.HoleLabels) || visMgr.IsVisible(SPHoleVisibilityType.MwdIndicator))
                {
                    string id = visMgr.IsVisible(SPHoleVisibilityType.HoleLabels) ? this.HoleID : string.Empty;

                    if (_GammaLog != null && _GammaLog.LogData.Count > 0 && visMgr.IsVisible(SPHoleVisibilityType.MwdIndicator))
                        id += "(γ)";

                    if (_HoleComments != null && _HoleComments.Count > 0 && visMgr.IsVisible(SPHoleVisibilityType.HasComments))
                        id += "(c)";

                    rt.Add(id, foreColor, backColor);
                }
            }
            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.Elevation))
                rt.Add(UIEditControlsMgr.DecimalFormatStr("COORD", this.Coords.Z, Utils.UnitType.Length), foreColor, backColor);
            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.HoleToeRL))
                rt.Add(UIEditControlsMgr.DecimalFormatStr("COORD", this.ToePt.Z, Utils.UnitType.Length), foreColor, backColor);
            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.Diameter))
                rt.Add(UIEditControlsMgr.DecimalFormatStr("DIAMETER", this.Diameter, Utils.UnitType.Diameter), foreColor, backColor);
            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.Depth))
                rt.Add(UIEditControlsMgr.DecimalFormatStr("HOLE_LENGTH", this.Length, Utils.UnitType.Length) + degreeSymbol, foreColor, backColor);
            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.Bearing))
                rt.Add(UIEditControlsMgr.DecimalFormatStr("BEARING", this.Bearing, Utils.UnitType.Bearing), foreColor, backColor);
            // A null design subdrill adds an empty entry, so the slot is kept.
            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.Subdrill))
            {
                // The check is on DesignSubDrill, and the value shown is DesignSubDrill.Value.
                if (this.DesignSubDrill != null)
                    rt.Add(UIEditControlsMgr.DecimalFormatStr("HOLE_LENGTH", this.DesignSubDrill.Value, Utils.UnitType.Length), foreColor, backColor);
                else rt.Add("", foreColor, backColor);
            }
            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.Temperature))
            {
                // A missing temperature shows "?".
                if (this.Temperature != null)
                    rt.Add(UIEditControlsMgr.DecimalFormatStr("TEMPERATURE", this.Temperature.Value, Utils.UnitType.Temperature), foreColor, backColor);
                else rt.Add("?", foreColor, backColor);
            }

            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.FragmentationPrediction))
            {
                var blast = Owner as SPBlast;

                // Any missing link in this chain gives "?": an owner that is not an SPBlast, no
                // modelling, no results, or a null value.
                var valueStr = blast?.FragmentationModelling?.Results?.GetValueForHoleWithUnits(Guid) ?? "?";

                rt.Add(valueStr, foreColor, backColor);
            }

            if (visMgr != null && visMgr.IsVisible(SPHoleVisibilityType.StemmingAmt))
            {
                Color color = actualsColor;

                // Actual stemming is preferred and drawn in actualsColor. Failing that, the final
                // loading's stemming is drawn in foreColor, and if both are null an empty entry is
                // added.
                var actual = ActualLoading?.GetAmountStemming();
                if (actual == null)
                {
                    color = foreColor;
                    actual = this.FinalLoading.GetAmountStemming();
                }

                var str = actual == null ? ""
                                         : UIEditControlsMgr.DecimalFormatStr("DECK_LENGTH", actual.Value, Utils.UnitType.Length);

                rt.Add(str, color, backColor);
            }

            return rt;

        }

        /// <summary>
        /// Builds or recalculates the base profile against the given face. It does the same for the
        /// deviation profile when deviation data is requested and boretrak data exists. Each
        /// profile gets an edit vertical burden profile if it lacks one. The method then marks the
        /// profile as calculated, the owner as dirty and the display as invalid. A null face
        /// returns without changing anything.
        /// </summary>
        public void CalculateProfile(EVLibrary.EVDelaunay AFace, bool useDevData, bool clearEditedProfiles)
        {
            if (AFace == null) return;

            if (_BaseProfile == null)
            {
                _BaseProfile = new SPProfile();
                _BaseProfile.SetOwner(this, true);
                _BaseProfile.CalcProfile(AFace, false, true); // always clear existing profiles when hole is fresh
            }
            // meaning if we don't have any new boretrak data to store we just use clear what it has calced before
            // else we clear
            else if (HasBoretrakData() & useDevData)
                _BaseProfile.CalcProfile(AFace, false, false); // never clear existing profiles because assume all proper profiles are already loaded
            else
                _BaseProfile.CalcProfile(AFace, false, clearEditedProfiles); // asssume hole already contains profiles, only leave if caller asks us to clear

            // The edit profile is checked after every calculation because a fresh or cleared
            // profile may lack it.
            if (_BaseProfile.EditVertProfile == null)
                _BaseProfile.CreateEditVertBurdenProfile();

            // if we need dev and we have dev data, otherwise do a base profile and while we are at it make an edit version for UI
            if (useDevData && HasBoretrakData())
            {
                // The deviation profile follows the same fresh-or-clear rule as the base profile
                // and differs only in passing true as the second argument of CalcProfile.
                if (_DevProfile == null)
                {
                    _DevProfile = new SPProfile();
                    _DevProfile.SetOwner(this, true);
                    _DevProfile.CalcProfile(AFace, true, true); // always clear existing profiles when hole is fresh
                }
                else
                    _DevProfile.CalcProfile(AFace, true, clearEditedProfiles);

                if (_DevProfile.EditVertProfile == null)
                    _DevProfile.CreateEditVertBurdenProfile();
            }

            _ProfileIsCalced = true;
            // Owner is dereferenced without a check, so this method needs an owner.
            Owner.IsDirty = true;
            InvalidateDisplay();
        }

        /// <summary>
        /// Samples markout records down the hole, from depth 0 to the design depth (length less
        /// design subdrill), in steps of the blast's StepDownHole, or 0.5 when that is zero.
        /// markoutData is cleared first, and the owner must be an SPBlast. For example, length 10,
        /// subdrill 1 and step 0.5 give depths 0 to 9.0, which is 19 samples.
        /// </summary>
        public void CalculateMarkoutDataset(List<SPHole> holes, double direction, SPMarkoutCollection markoutData)
        {
            // Force to Design Depth if present.
            double stop_depth = (Length - ((this.DesignSubDrill != null) ? this.DesignSubDrill.Value : 0.0));

            // Load in Step Down Value.
            double step_depth = ((Owner as SPBlast).UserSettings.StepDownHole == 0.0) ? 0.5 : (Owner as SPBlast).UserSettings.StepDownHole;
            double depth = 0.0;

            markoutData.Data.Clear();
            while (depth <= stop_depth)
            {
                // Depths where GetDesignPointDownHole returns null are skipped. Each remaining
                // depth gets a new Delaunay net of the given holes at that depth.
                EVLibrary.T3DVector pt = GetDesignPointDownHole(depth, true);
                if (pt != null)
                {
                    SPBHoleDelaunay markout_delauunay = new SPBHoleDelaunay(holes, depth, null, false);
                    SPMarkoutRecord markoutRec;
                    CalculateMarkout(markout_delauunay, direction, out markoutRec);
                    // CalculateMarkout returns a default record when it cannot measure, so Depth
                    // is still set and the record is still added.
                    markoutRec.Depth = depth;
                    markoutData.Data.Add(markoutRec);
                }
                depth += step_depth;
            }
        }

        /// <summary>
        /// Always produces a record; with three or fewer points in the net, the record stays at its
        /// defaults. Otherwise FillMarkoutRec fills the record from net point 0. The burden,
        /// spacing and nearest-hole fields are overwritten only when GetMarkOut2 succeeds.
        /// </summary>
        public void CalculateMarkout(SPBHoleDelaunay markoutDelauunay, double direction, out SPMarkoutRecord markout)
        {
            // default noop
            markout = new SPMarkoutRecord();

            //Need > 3 to get meaningful markout results from edge hole(s)
            if (markoutDelauunay.NumPoints <= 3)
                return;

            markoutDelauunay.FillMarkoutRec(0, markout);

            double burden, backBurden, frontSpace, backSpace, nearestHoleDistance;
            int nearestHoleIndex;

            if (markoutDelauunay.GetMarkOut2(0, direction, out burden, out backBurden, out frontSpace, out backSpace, out nearestHoleDistance, out nearestHoleIndex))
            {
                markout.FBurden = burden;
                markout.BBurden = backBurden;
                // frontSpace is stored as LSpace and backSpace as RSpace. HorizonArea reads these
                // two as the spacings on the two sides.
                markout.LSpace = frontSpace;
                markout.RSpace = backSpace;
                markout.NearestHoleDistance = nearestHoleDistance;
                markout.NearestHoleIndex = nearestHoleIndex;
            }
        }

        /// <summary>
        /// Returns the design point at the requested depth when there is one. Otherwise it retries
        /// at a shallower depth: the hole depth less the design subdrill when that exceeds the
        /// minimum toe (spacing times MarkoutBlastHoleBottom), or else the hole depth less the
        /// minimum toe, clamped at 0. A null subdrill compares false, so the minimum toe is used.
        /// For example, spacing 4 and a factor of 0.25 give a minimum toe of 1, so a hole depth of
        /// 12 with no subdrill retries at 11.
        /// </summary>
        public EVLibrary.T3DVector GetMarkoutToePt(double atDepth)
        {
            EVLibrary.T3DVector ret = GetDesignPointDownHole(atDepth, true);
            if (ret != null) return ret;

            double minToe = GetDesignData().Spacing * (this.Owner as SPBlast).UserSettings.MarkoutBlastHoleBottom;

            if (Length >= DesignLength - minToe)
                ret = new EVLibrary.T3DVector(this.ToePt);
            if (DesignSubDrill > minToe)
                atDepth = GetHoleDepth(true) - (DesignSubDrill ?? 0.0);
            else atDepth = GetHoleDepth(true) - minToe;

            if (atDepth < 0) atDepth = 0;

            return GetDesignPointDownHole(atDepth, true);
        }

        /// <summary>
        /// With noOptimize set, the hole is only marked as optimized. Otherwise the method makes
        /// sure the average data exists. When both burdens exceed 0.1, it calls MultiChange with
        /// the first argument front burden − (front + back) / 2 and the bench height, or 12 when no
        /// bench height is set; for example, front 5 and back 3 give 5 − 4 = 1. A non-positive
        /// front burden leaves the hole unoptimized and keeps the cached data.
        /// </summary>
        public void MarkoutOptimize(bool noOptimize, double burden, double maxBurden, double minBurden)
        {
            if (noOptimize)
            {
                _PositionOptimized = true;
                _AverageData = null;
                return; // don't do anything
            }

            if (_AverageData == null)
                CalculateAverageHoleData(HasBoretrakData());

            if (this._AverageData.FrontBurden > 0)
            {
                if (this._AverageData.FrontBurden > 0.1 && this._AverageData.BackBurden > 0.1)
                {
                    MultiChange(this._AverageData.FrontBurden - (this._AverageData.FrontBurden + this._AverageData.BackBurden) / 2, (DesignBenchHeight == null) ? 12 : DesignBenchHeight.Value);
                }
                // Clearing _AverageData makes the next call recalculate it from the hole's current
                // state.
                _PositionOptimized = true;
                _AverageData = null;
            }
        }


        /// <summary>
        /// Runs at most once per hole, because it returns at once after an earlier optimisation.
        /// Only holes that are not on the front row and have no base profile reach MarkoutOptimize,
        /// with optimize negated as its noOptimize flag.
        /// </summary>
        public void OptimizePosition(bool optimize, double burden, double maxBurden, double minBurden)
        {
            if (_PositionOptimized)
                return;

            if (_AverageData == null)
                CalculateAverageHoleData(HasBoretrakData());

            // No profiles and 3+ holes from blast perimeter then change away from markout
            if (!_AverageData.FrontRow && (_BaseProfile == null))
                MarkoutOptimize(!optimize, burden, maxBurden, minBurden);
        }

        public void SetGuid(Guid guid)
        {
            _Guid = guid;
        }

        /// <summary>
        /// Boretrak data counts as present whenever the _Boretrack object exists, whatever that
        /// object holds.
        /// </summary>
        public bool HasBoretrakData()
        {
            return _Boretrack != null;
        }

        /// <summary>
        /// Uses the owning blast's defaults for this hole type. Without an SPBlast owner it falls
        /// back to the shared context, and returns null when the context or its design data is
        /// missing.
        /// </summary>
        public HoleDesignData GetDesignData()
        {
            var blast = Owner as SPBlast;

            if (blast != null)
                return blast.SPDesignData.HoleDefaults[HoleType];


            // #24042 - Blasts are disconnected when opened the first time
            return BlastContext.Context?.SPDesignData?.HoleDefaults[HoleType];
        }

        /// <summary>
        /// Checks the base profile only, not the deviation profile.
        /// </summary>
        public bool HasProfile() => _BaseProfile != null;

        /// <summary>
        /// Both values start at -999 and keep it when there is no design data. A row of type SPRow
        /// overrides them. It replaces the burden only when the row has a baseline, is past row 1
        /// and has a positive burden, and it replaces the spacing whenever the row's spacing is
        /// positive. For example, design 4 by 5 on row 2 with a row burden of 4.5 gives 4.5 by 5,
        /// while on row 1 the burden stays 4.
        /// </summary>
        public void GetDesignBurdenAndSpacing(out double burden, out double spacing)
        {
            burden = -999;
            spacing = -999;

            HoleDesignData designData = GetDesignData();
            if (designData != null)
            {
                burden = designData.Burden;
                spacing = designData.Spacing;
            }

            if (Row != null && Row is SPRow) // This requires special attention because the design burden and spacing
            {                                 // of the row overrides some of the data stored in SPBlast.SPDesignData
                if ((Row.Baseline != null)
                    && (Row.GetRowNum() > 1)
                    && ((Row as SPRow).Burden > 0))
                {
                    burden = (Row as SPRow).Burden;
                }
                if ((Row as SPRow).Spacing > 0)
                {
                    spacing = (Row as SPRow).Spacing;
                }
            }
        }

        /// <summary>
        /// Same -999 defaults as above, but both values come only from the design data, and no row
        /// override is applied to either.
        /// </summary>
        public void GetDesignBurdenAndSpacingForVolumes(out double burden, out double spacing)
        {
            // Doesn't use row spacing for volumes!

            HoleDesignData hdd = GetDesignData();
            burden = (hdd != null) ? hdd.Burden : -999;
            spacing = (hdd != null) ? hdd.Spacing : -999;
        }

        /// <summary>
        /// Casts a line from the collar along the bearing, using Math.PI − Angle as the polar angle
        /// and the hole length as the length, and asks the surface for the intercept. tri is the
        /// triangle search seed, reused between calls. A non-zero result or an exception sets
        /// problem. Those cases, a null surface and a missing point all return MAX_INTERCEPT.
        /// Otherwise the result is the 3D distance from the collar, made negative when the
        /// intercept lies above the collar.
        /// </summary>
        public double GetHoleIntercept(EVLibrary.ISurface aSurf, out bool problem, ref Int32 tri)
        {
            problem = false;
            if (aSurf == null) return MAX_INTERCEPT;

            EVLibrary.PolarVector line = new EVLibrary.PolarVector(this.Coords, Bearing, Math.PI - this.Angle, Length);
            EVLibrary.T3DVector pt = null;

            int ret;
            try
            {
                ret = aSurf.FindLineIntercept(line, false, out pt, ref tri);
                if (ret != 0)
                    problem = true;
            }
            catch
            {
                problem = true;
            }
            if (problem || pt == null)
                return MAX_INTERCEPT;

            double res = EVLibrary.T3DVector.Distance3D(this.Coords, pt);
            if (pt.Z > Coords.Z) res = -res;
            return res;
        }

        #region Strata Intercepts

        // calculate intercepts between the holes and the surfaces
        // returns false if there was a problem calculating any of the intercepts
        public bool CalcIntercepts()
        {
            // Returns false without an owner or surface manager, and false when any surface
            // intercept had a problem. The first pass walks the strata from the bottom (MAX_STRATA
            // − 1) upward, so each layer can be capped by the layer beneath it. Manual intercepts
            // are kept when UseManualIntercepts is on, and each one becomes the new lowest value.
            bool prob = false;
            EVLibrary.ISurface surf;

            if (Owner == null)
                return false;

            ISurfaceMgr sMgr = (Owner as SPBlast)?.SurfaceMgr;

            if (sMgr == null)
                return false;

            // When the gamma log has entries and the intercepts are not valid, the method returns
            // true without touching any intercept.
            if ((_GammaLog?.Count ?? 0) > 0 && !HasValidIntercepts())
                return true;

            bool retVal = true;

            double lowestIntercept = MAX_INTERCEPT;
            for (int i = CDDefinitions.MAX_STRATA - 1; i >= 0; i--)
            {
                if (ActualIntercepts[i] && UseManualIntercepts)
                    lowestIntercept = _Intercepts[i];
                else
                {
                    // Each layer is preset to the lowest intercept found below it. It keeps that
                    // value when it has no surface or when its own intercept is deeper than the
                    // layer below. For example, bottom 15, a missing middle surface and a top of 8
                    // end as 8, 15, 15 from the top down.
                    _Intercepts[i] = lowestIntercept;
                    surf = sMgr.SurfaceByID(sMgr.GetStrataSurfaceID(i));
                    if (surf != null)
                    {
                        double newIntercept = GetHoleIntercept(surf, out prob, ref _TriLocSeed[i]);

                        // Computed intercepts are clamped to the range MIN_INTERCEPT to
                        // MAX_INTERCEPT.
                        if (newIntercept < MIN_INTERCEPT)
                            newIntercept = MIN_INTERCEPT;

                        if (newIntercept > MAX_INTERCEPT)
                            newIntercept = MAX_INTERCEPT;

                        // Set intercept for layer i only if intercept for lower layer (i+1) is NOT deeper.
                        // Note that if this happened, the intercept (for this layer) was set to the intercept
                        // of the lower layer a few lines above due to the fact that we have initialised the
                        // _Intercepts array with the maximum value
                        // Also, if we explicitly set the fist element of _Intercepts to MAX_INTERCEPT, then we
                        // ensure that the top layer will always have its intercept properly set.

                        if (i == CDDefinitions.MAX_STRATA - 1 || newIntercept <= _Intercepts[i + 1])
                        {
                            _Intercepts[i] = newIntercept;
                            lowestIntercept = newIntercept;
                        }
                        else
                        {
                            // no-op: _Intercepts[i] remains untouched (lowestIntercept is set above)
                            _Intercepts[i] = lowestIntercept;
                        }

                        // A problem only affects the return value. The clamped MAX_INTERCEPT
                        // result is still stored.
                        if (prob)
                            retVal = false;
                    }
                    // Computed layers are flagged as not actual, so only manual intercepts keep
                    // that flag.
                    _ActualIntercepts[i] = false;
                }
            }

            // The second pass walks down from the top layer. It stops at the first manual layer or
            // the first surface intercepted without a problem. Layers above that point, whether
            // they have no surface or a failed intercept, are reset to MIN_INTERCEPT.
            lowestIntercept = MIN_INTERCEPT;
            for (int i = 0; i < CDDefinitions.MAX_STRATA; i++)
            {
                if (ActualIntercepts[i] && UseManualIntercepts)
                    break;

                surf = sMgr.SurfaceByID(sMgr.GetStrataSurfaceID(i));
                if (surf == null) { _Intercepts[i] = lowestIntercept; }
                else
                {
                    double newIntercept = GetHoleIntercept(surf, out prob, ref _TriLocSeed[i]);

                    if (!prob) break;
                    _Intercepts[i] = lowestIntercept;
                }
            }
            return retVal;
        }

        /// <summary>
        /// The forward pass makes intercepts non-decreasing down the layers, except directly below
        /// a MAX_INTERCEPT layer. It also turns a negative intercept into MAX_INTERCEPT when the
        /// layer above it is positive. The backward pass then copies a real intercept up into a
        /// MAX_INTERCEPT layer directly above it. For example, MAX, 5, 7 becomes 5, 5, 7.
        /// </summary>
        public void CheckIntercepts()
        {
            for (int i = 1; i < CDDefinitions.MAX_INTERCEPTS; i++)
            {
                if (_Intercepts[i] < _Intercepts[i - 1] && _Intercepts[i - 1] != MAX_INTERCEPT)
                    _Intercepts[i] = _Intercepts[i - 1];

                if (_Intercepts[i] < 0.0 && _Intercepts[i - 1] > 0.0)
                    _Intercepts[i] = MAX_INTERCEPT;
            }

            for (int i = CDDefinitions.MAX_INTERCEPTS - 1; i > 0; i--)
            {
                if (_Intercepts[i] < MAX_INTERCEPT && _Intercepts[i - 1] == MAX_INTERCEPT)
                    _Intercepts[i - 1] = _Intercepts[i];
            }
        }

        #endregion

        // Note: old CBlast::MarkoutVolumeCalc() - renamed .., refactored
        public double HorizonArea(double horizon)
        {
            // only if we use the designed areas
            GetDesignBurdenAndSpacing(out double origBurden, out double origSpacing);

            //Volume based design areas
            if ((this.Owner as SPBlast).UserSettings.UseDesignBurdenSpacing) // was EvalPrefs.VolResultsOnBurdSpace
                return origBurden * origSpacing; //SPBlast.GetProfileBurden() is propagated 

            // With UseDesignBurdenSpacing off, a markout net of the nearest holes at the given
            // horizon, read along SliceDir, supplies measured burden and spacing. The owner must
            // be an SPBlast.
            List<SPHole> holes = this.GetNearestHoleList();
            var markoutDelauunay = new SPBHoleDelaunay(holes, horizon, null, false);

            SPMarkoutRecord markoutRecord;
            CalculateMarkout(markoutDelauunay, SliceDir, out markoutRecord);


            // A value of -1 or less means it was not measured, and the burden falls back to the
            // design burden. Spacing averages both sides when both were measured, or averages one
            // side with the design spacing; for example, left 4 with design 5 gives 4.5.
            double burden = origBurden;
            if (markoutRecord.FBurden > -1)
                burden = markoutRecord.FBurden;

            double spacing = origSpacing;
            if (markoutRecord.LSpace > -1 && markoutRecord.RSpace > -1)
                spacing = (markoutRecord.LSpace + markoutRecord.RSpace) / 2.0;
            else if (markoutRecord.LSpace > -1)
                spacing = (markoutRecord.LSpace + origSpacing) / 2.0;
            else if (markoutRecord.RSpace > -1)
                spacing = (markoutRecord.RSpace + origSpacing) / 2.0;

            // A non-positive product falls back to design burden times design spacing.
            if (burden * spacing > 0)
                return burden * spacing;
            else
                return origBurden * origSpacing;
        }


        // Note old CBlast::HoleDesignMeanArea()
        public double HoleDesignMeanArea()
        {
            // Uses the design volume's mean area for this hole, unless UseDesignBurdenSpacing is
            // on or the owner is not an SPBlast. A result of zero from either path falls back to
            // design burden times spacing, with row overrides applied.
            double res = 0.0;

            SPBlast blast = this.Owner as SPBlast;
            if (blast != null && blast.UserSettings.UseDesignBurdenSpacing == false)  // was (!EvalPrefs.VolResultsOnBurdSpace)
            {
                res = (blast.VolumeCalc.DesignVolume.AreaInstance).GetMeanArea(this);
            }

            if (res == 0.0)
            {
                double origBurden, origSpacing;
                GetDesignBurdenAndSpacing(out origBurden, out origSpacing);

                res = origBurden * origSpacing;
            }

            return res;
        }

        // Returns a Design dimension sensitive volume for a hole - spacing and/or burden spacing if set
        // structural deduction is also applied
        // Note old CBlast::DesignHoleVolume()
        public double DesignHoleVolume()
        {
            // #25177 - Volume calcs show same Area/volume/Bulk for both preferences.
            return (this.Owner as SPBlast).VolumeCalc.DesignHoleVolume(this);
        }

        // Get Actual Hole Volume for a hole
        // Note old CBlast::ActualHoleVolume()
        public double ActualHoleVolume()
        {
            // #25177 - Volume calcs show same Area/volume/Bulk for both preferences.
            return (this.Owner as SPBlast).VolumeCalc.ActualHoleVolume(this);
        }


        // Uses the design volume and the design weight (or the calculated loading if there is no design loading)
        public double DesignPowderFactor()
        {
            // Design explosive weight divided by design hole volume. An empty design loading is
            // replaced by the result of GetUpdatedLoading. Volumes below 0.0001 return 9999
            // instead of dividing by a value near zero.
            double hv = DesignHoleVolume();

            HoleLoading dl = DesignLoading.IsEmpty ? GetUpdatedLoading() : DesignLoading;

            if (hv >= 0.0001)
                return (dl.ExplosiveWeight / hv);
            else
                return 9999.0;
        }

        public double ActualPowderFactor()
        {
            // Actual explosive weight divided by the design hole volume, with the same 0.0001
            // check and 9999 result.
            double hv = DesignHoleVolume();
            if (hv >= 0.0001)
                return (ActualLoading.ExplosiveWeight / hv);
            else
                return 9999.0;
        }

        /// <summary>
        /// Works like the design powder factor but uses explosive energy. The volume is checked
        /// first, so the loading is fetched only when it is needed.
        /// </summary>
        public double DesignEnergyFactor()
        {
            double hv = DesignHoleVolume();

            if (hv < 0.0001)
                return 9999.0;

            HoleLoading dl = DesignLoading.IsEmpty ? GetUpdatedLoading() : DesignLoading;

            return (dl.ExplosiveEnergy / hv);
        }

        public double ActualEnergyFactor()
        {
            // Actual loading energy divided by the design hole volume, returning 9999 below
            // 0.0001.
            double hv = DesignHoleVolume();
            if (hv < 0.0001)
                return 9999.0;
            return (ActualLoading.ExplosiveEnergy / hv);
        }

        #region Cosmos

        /// <summary>
        /// The setter takes the Cosmos rate per second and stores it times 3600, per hour (m/hr),
        /// the unit the getter returns and the exception colours compare.
        /// </summary>
        public double? PenetrationRate { get { return _CosmosMeasurements?.AveragePenetrationRate; } set { if (_CosmosMeasurements != null) _CosmosMeasurements.AveragePenetrationRate = value * 3600.0; } }

        #endregion

        /// <summary>
        /// Both volumes come from the owning blast's VolumeCalc, so these methods need an SPBlast
        /// owner.
        /// </summary>
        public double BlastedVolume()
        {
            return (this.Owner as SPBlast).VolumeCalc.DesignBlastedHoleVolume(this);
        }

        public double ExcavatedVolume()
        {
            return (this.Owner as SPBlast).VolumeCalc.DesignExcavatedHoleVolume(this);
        }
    }

}
