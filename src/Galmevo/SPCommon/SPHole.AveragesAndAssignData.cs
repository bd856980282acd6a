/*
 * Computes and caches per-hole averages of burden and spacing from neighbouring holes, profiles
 * and row geometry. It also finds flyrock burden, locates points at a given elevation or depth,
 * copies and clears hole state, and keeps hole-group membership in sync. _AverageData is built
 * lazily by CalculateAverageHoleData and thrown away by CalcToePoints and InvalidateCalculations,
 * so GetBurden and GetSpacing rebuild it on their next call. AssignData copies another hole deeply
 * and re-points cloned profiles at this hole. Link and Unlink add the hole to, and remove it from,
 * its group's Nodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Properties;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using QuateLio;
using Newtonsoft.Json;
using Galmevo.CommonDesign.Initiation;
using Galmevo.SPCommon.HoleTracking;
using Newtonsoft.Json.Linq;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Summary description for SPHole.
    /// </summary>
    public partial class SPHole : BaseHole, ILoadingRulesHoleData, IInitiationRulesHoleData, IBlastHoleData, IHoleLoading, IHoleSnapshotData, IHoleParameters, IVoronoiHole
    {
        /// <summary>
        /// Dropping both profiles makes the next CalculateAverageHoleData take its no-profile
        /// branch, which averages the markout front burdens. The owner is marked dirty only when
        /// there is one.
        /// </summary>
        public void DeleteProfiles()
        {
            _BaseProfile = null;
            _DevProfile = null;
            if (Owner != null) Owner.IsDirty = true;
        }

        /// <summary>
        /// Ungroup runs first so the hole leaves the old group's Nodes before the field changes. A
        /// null group leaves the hole ungrouped, because GroupHole skips a null group.
        /// </summary>
        void SetHoleGroup(SPHoleGroup group)
        {
            Ungroup();
            _HoleGroup = group;
            GroupHole();
        }

        /// <summary>
        /// Expects Owner to be an SPBlast. Without design data the fallback is 10. When the user
        /// setting asks for design values, the design burden is returned before any averaging.
        /// Otherwise averages are built when AverageCalculated is false, and the front burden wins
        /// only if it is positive.
        /// </summary>
        private double GetBurden()
        {
            double theBurden = 10;
            if (GetDesignData() != null) theBurden = GetDesignData().Burden;
            if ((Owner as SPBlast).UserSettings.UseDesignBurdenSpacing) return theBurden;
            if (!AverageCalculated) CalculateAverageHoleData(true);
            if (_AverageData.FrontBurden > 0)
                theBurden = _AverageData.FrontBurden;
            return theBurden;
        }

        /// <summary>
        /// Spacing is taken from the row when Row is an SPRow, else from design data, else it is
        /// 10. The setting and averaging rules are the same as in GetBurden, using AvgSpacing.
        /// </summary>
        private double GetSpacing()
        {
            double theSpacing = 10;
            if (Row != null && Row is SPRow) theSpacing = (Row as SPRow).Spacing;
            else
                if (GetDesignData() != null) theSpacing = GetDesignData().Spacing;
            if ((Owner as SPBlast).UserSettings.UseDesignBurdenSpacing) return theSpacing;
            if (!AverageCalculated) CalculateAverageHoleData(true);
            if (_AverageData.AvgSpacing > 0)
                theSpacing = _AverageData.AvgSpacing;
            return theSpacing;
        }

        /// <summary>
        /// Burden times spacing, for example 3 × 4 = 12. The first call may trigger the average
        /// calculation that the second then reuses.
        /// </summary>
        private double GetHoleArea() { return GetBurden() * GetSpacing(); }

        /// <summary>
        /// -1 marks a missing value. Examples: (3, 5) gives 4 and is valid; (-1, 5) gives 5 and is
        /// invalid; (-1, -1) gives 0 and is invalid. isInvalid is true whenever either input is -1.
        /// </summary>
        protected double CalculateAverage(double aval1, double aval2, out bool isInvalid)
        {
            isInvalid = aval1 == -1 || aval2 == -1;
            if ((aval1 != -1) && (aval2 != -1))
                return (aval1 + aval2) / 2;
            else
                if ((aval1 == -1) && (aval2 != -1))
                return aval2;
            else
                    if ((aval2 == -1) && (aval1 != -1))
                return aval1;
            return 0;
        }
        /// <summary>
        /// Computed only for a front-row hole whose owner has a DS surface. If an actual value is
        /// asked for and bore-track data exists, a positive deviation burden is returned, and
        /// deckInx stays -1. Otherwise it takes the distance lines stored for this hole's Guid and
        /// returns the smallest perpendicular distance among points that lie inside a segment and
        /// within a flyrock-charged deck. deckInx is set to that deck. Any other case falls back to
        /// the design burden.
        /// </summary>
        public double GetFlyrockBurden(bool isFrontRow, bool useActual, out int deckInx)
        {
            deckInx = -1;
            if (isFrontRow)
            {
                var blast = (Owner as SPBlast);
                if (blast != null)
                {
                    var surfMgr = (blast.SurfaceMgr as SPSurfaceMgr);
                    if (surfMgr != null)
                    {
                        var surface = surfMgr.SurfaceByID(SPSurfaceType.DS) as SPSurfaceClass;
                        if (surface != null)
                        {
                            if (useActual && HasBoretrakData())
                            {
                                var actBurden = blast.BurdenDistanceCalc.GetDeviationBurden(this);
                                if (actBurden > 0.0)
                                    return actBurden;
                            }
                            // A hole with no stored distance lines gets null here and goes
                            // straight to the design-burden fallback.
                            var distLines = blast.BurdenDistanceCalc.DistLineToVertex.ContainsKey(Guid) ? blast.BurdenDistanceCalc.DistLineToVertex[Guid] : null;
                            if (distLines != null)
                            {
                                double minTravelDist = double.MaxValue;
                                foreach (var r in distLines.Where(x => x.InsideSeg == true))
                                    foreach (var d in Loading.Decks.Where(x => x.IncludeInFlyrockCharge()))
                                    {
                                        // A point counts only when its DistAlongLine lies between
                                        // the deck's DeckStart and DeckEnd, both ends included.
                                        if (r.DistAlongLine >= d.DeckStart && r.DistAlongLine <= d.DeckEnd)
                                            if (r.PerpDist < minTravelDist)
                                            {
                                                minTravelDist = Math.Min(minTravelDist, r.PerpDist);
                                                deckInx = d.DeckInx;
                                            }
                                    }
                                // double.MaxValue still standing means no point matched any
                                // charged deck.
                                if (minTravelDist != double.MaxValue)
                                    return minTravelDist;
                            }
                        }
                    }
                }
            }
            // GetDesignData is dereferenced here without a null check, so design data must exist
            // whenever a fallback is reached.
            return GetDesignData().Burden;

        }
        /// <summary>
        /// Samples the hole every 0.5 from 0.5 up to, but not including, Length. For example,
        /// Length 2.0 gives depths 0.5, 1.0 and 1.5. At each depth whose nearest deck is
        /// flyrock-charged, it measures the distance from the hole point to the DS surface
        /// triangulation, searching up to twice the design MaxBurden. It keeps the minimum distance
        /// and that deck's index.
        /// </summary>
        public double GetFlyrockBurdenAdvanced(bool isFrontRow, out int deckInx)
        {
            deckInx = -1;
            if (isFrontRow)
            {
                var blast = (Owner as SPBlast);
                if (blast != null)
                {
                    var surfMgr = (blast.SurfaceMgr as SPSurfaceMgr);
                    if (surfMgr != null)
                    {
                        var surface = surfMgr.SurfaceByID(SPSurfaceType.DS) as SPSurfaceClass;
                        if (surface != null)
                        {
                            double travelDist = double.MaxValue;
                            // A hole of length 0.5 or less gets no samples and returns the design
                            // burden with deckInx -1.
                            for (double d = 0.5; d < Length; d += 0.5)
                            {
                                var deck = Loading.GetNearestDeckAtDepth(d);
                                if (deck.IncludeInFlyrockCharge())
                                {
                                    T3DVector pt;
                                    double actBurden = surface.Delaunay.ClosestDistancePointToSurface(GetPointDownHole(d, true), GetDesignData().MaxBurden * 2.0, out pt);
                                    if (actBurden < travelDist)
                                    {
                                        travelDist = Math.Min(travelDist, actBurden);
                                        deckInx = deck.DeckInx;
                                    }
                                }
                            }
                            if (travelDist != double.MaxValue)
                                return travelDist;
                        }
                    }
                }
            }
            return GetDesignData().Burden;
        }

        /// <summary>
        /// The search radius is the default spacing for this hole type times MarkoutSearch, for
        /// example 4 × 3 = 12. This hole is always first in the list. Other holes join when the 3D
        /// distance between collars is strictly below the radius.
        /// </summary>
        public List<SPHole> GetNearestHoleList()
        {
            double distSearch = BlastContext.Context.SPDesignData.HoleDefaults[HoleType].Spacing * (Owner as SPBlast).UserSettings.MarkoutSearch;
            List<SPHole> theList = new List<SPHole>();
            theList.Add(this);
            foreach (SPHole h in (Owner as IHoleOwner).Holes().OfType<SPHole>())
                if (h != this)
                    if (T3DVector.Distance3D(Coords, h.Coords) < distSearch)
                        theList.Add(h);
            return theList;
        }
        /// <summary>
        /// Both ends are measured at depth ExceptionCollarAccuracyAtDepth, using the design point
        /// when it exists and the positioned point otherwise. Returns double.MaxValue when the
        /// owner has no other SPHole.
        /// </summary>
        public double GetDistanceToNearest()
        {
            T3DVector c = GetDesignPointDownHole((Owner as SPBlast).ExceptionCollarAccuracyAtDepth, true) ?? GetPositionDownHole((Owner as SPBlast).ExceptionCollarAccuracyAtDepth);
            double distSearch = double.MaxValue;
            foreach (SPHole h in (Owner as IHoleOwner).Holes().OfType<SPHole>())
                if (h != this)
                    distSearch = Math.Min(distSearch, T3DVector.Distance3D(c, h.GetDesignPointDownHole((Owner as SPBlast).ExceptionCollarAccuracyAtDepth, true) ?? h.GetPositionDownHole((Owner as SPBlast).ExceptionCollarAccuracyAtDepth)));
            return distSearch;
        }

        /// <summary>
        /// Toe geometry feeds the markouts, so the cached averages are dropped whenever toe points
        /// are recalculated.
        /// </summary>
        protected override void CalcToePoints()
        {
            base.CalcToePoints();
            ClearAverage();
        }

        private void ClearAverage()
        {
            _AverageData = null;
        }

        /// <summary>
        /// Design burden and spacing seed every field. Markouts are then taken at the toe and at
        /// the collar, where -1 marks a side with no neighbour. Front burden comes from the
        /// deviated profile, the base profile or the markouts, in that order of preference. Holes
        /// on a front or back edge take their spacing from the row. Side spacings and the average
        /// spacing are clamped to twice the design spacing.
        /// </summary>
        public void CalculateAverageHoleData(bool useBoreTrakData)
        {
            _AverageData = new SPHoleAverageData();
            double defSpacing, defBurden; GetDesignBurdenAndSpacing(out defBurden, out defSpacing);
            // A multiplier on the design spacing, not a distance. With defSpacing 4, any spacing
            // above 8 is reset to 4.
            double maxBurdenDist = 2.0; // what is the largest that the
            _AverageData.FrontBurden = defBurden;
            _AverageData.MinBurden = defBurden;
            _AverageData.MinBurdenDepth = 0.0;
            _AverageData.ToeBurdenDesign = defBurden;
            _AverageData.ToeBurdenActual = defBurden;

            bool hasBoreTrakData = HasBoretrakData() && useBoreTrakData;

            bool dummy;

            // The neighbour list includes this hole itself.
            var list = GetNearestHoleList();

            // Toe Marks
            SPBHoleDelaunay deluany = new SPBHoleDelaunay(list, MAX_INTERCEPT);

            // The toe markout uses a triangulation built with MAX_INTERCEPT, while the collar
            // markout below uses 0.0.
            SPMarkoutRecord Toe = new SPMarkoutRecord();
            CalculateMarkout(deluany, SliceDir, out Toe);
            // If either side was found, AveSpace is the mean of the found sides, or the single
            // found side. If neither was found, it is the design spacing.
            if (Toe.LSpace != -1 || Toe.RSpace != -1)
            {
                Toe.AveSpace = CalculateAverage(Toe.LSpace, Toe.RSpace, out dummy);
            }
            else Toe.AveSpace = defSpacing;

            _AverageData.LeftSpaceToe = Toe.LSpace;
            _AverageData.RightSpaceToe = Toe.RSpace;
            // Non-positive side spacings, which include the -1 missing marker, become the design
            // spacing. Toe.AveSpace above was already computed from the raw values.
            if (_AverageData.LeftSpaceToe <= 0) _AverageData.LeftSpaceToe = defSpacing;
            if (_AverageData.RightSpaceToe <= 0) _AverageData.RightSpaceToe = defSpacing;
            // This markout value is overwritten when a profile branch below yields toe burdens.
            _AverageData.ToeBurdenActual = Toe.FBurden;

            // A new triangulation over the same holes, built with 0.0 for the collar markout.
            deluany = new SPBHoleDelaunay(list, 0.0);

            // Collar Marks
            SPMarkoutRecord Mark = new SPMarkoutRecord();
            CalculateMarkout(deluany, SliceDir, out Mark);
            if (Mark.LSpace != -1 || Mark.RSpace != -1)
            {
                Mark.AveSpace = CalculateAverage(Mark.LSpace, Mark.RSpace, out dummy);
            }
            else Mark.AveSpace = defSpacing;

            _AverageData.LeftSpaceCollar = Mark.LSpace;
            _AverageData.RightSpaceCollar = Mark.RSpace;
            if (_AverageData.LeftSpaceCollar <= 0) _AverageData.LeftSpaceCollar = defSpacing;
            if (_AverageData.RightSpaceCollar <= 0) _AverageData.RightSpaceCollar = defSpacing;
            _AverageData.BurdenCollar = Mark.FBurden;

            // Both front burdens must exceed 30% of the design burden to clear FrontRow. For
            // example, with defBurden 5 both must be above 1.5.
            if (Mark.FBurden > 0.3 * defBurden && Toe.FBurden > 0.3 * defBurden)
                _AverageData.FrontRow = false;


            // now ACTUAL Values
            if (_BaseProfile != null)
            {
                // The base profile is used when there is no deviated profile or bore-track data is
                // unavailable or not requested. Its vertical burden data is computed on first use.
                if ((_DevProfile == null || !hasBoreTrakData))
                {
                    if (_BaseProfile.EditVertBurdenArray == null) _BaseProfile.CalcEditVertBurdenData(false);
                    if (_BaseProfile.EditVertBurdenArray != null)
                    {
                        _AverageData.FrontBurden = _BaseProfile.EditVertBurdenStat.AvgBurden;
                        _AverageData.MinBurden = _BaseProfile.EditVertBurdenStat.MinPBurden;
                        _AverageData.MinBurdenDepth = _BaseProfile.EditVertBurdenStat.MinPBDepth;
                        // The design toe burden is read at hole depth minus design subdrill, which
                        // is the grade depth. For example, length 12 with subdrill 1 reads at 11.
                        // A result of 0 falls back to the design burden.
                        _AverageData.ToeBurdenDesign = _BaseProfile.GetBurdenAtDepth(GetHoleDepth(false) - (DesignSubDrill == null ? 0 : DesignSubDrill.Value));
                        if (_AverageData.ToeBurdenDesign == 0) _AverageData.ToeBurdenDesign = defBurden;
                        _AverageData.ToeBurdenActual = _AverageData.ToeBurdenDesign;
                    }
                }

                // With bore-track data, the average and minimum burdens come from the deviated
                // profile. The design toe comes from the base profile, and the actual toe is read
                // from the deviated profile at bore-track length minus the design subdrill.
                if (_DevProfile != null && hasBoreTrakData)
                {
                    if (_DevProfile.EditVertBurdenArray == null) _DevProfile.CalcEditVertBurdenData(true);
                    if (_BaseProfile.EditVertBurdenArray == null) _BaseProfile.CalcEditVertBurdenData(false);
                    if (_DevProfile.EditVertBurdenArray != null)
                    {
                        _AverageData.FrontBurden = _DevProfile.EditVertBurdenStat.AvgBurden;
                        _AverageData.MinBurden = _DevProfile.EditVertBurdenStat.MinPBurden;
                        _AverageData.MinBurdenDepth = _DevProfile.EditVertBurdenStat.MinPBDepth;
                        if (_BaseProfile != null && _BaseProfile.EditVertBurdenArray != null)
                            _AverageData.ToeBurdenDesign = _BaseProfile.GetBurdenAtDepth(GetHoleDepth(false) - (DesignSubDrill == null ? 0 : DesignSubDrill.Value));
                        if (_AverageData.ToeBurdenDesign == 0) _AverageData.ToeBurdenDesign = defBurden;
                        _AverageData.ToeBurdenActual = _DevProfile.GetBurdenAtDepth(GetHoleDepth(true) - (DesignSubDrill == null ? 0 : DesignSubDrill.Value));
                    }
                }

            }
            else
            {
                // With no profile, front burden is the mean of the toe and collar markouts. A
                // missing side sets FrontRow, and then the design burden replaces it. For example,
                // toe -1 and collar 4.2 give 4.2, but FrontRow is true, so defBurden is used.
                _AverageData.FrontBurden = CalculateAverage(Toe.FBurden, Mark.FBurden, out dummy);
                _AverageData.FrontRow = dummy;
                if (_AverageData.FrontBurden <= 0 || _AverageData.FrontRow) _AverageData.FrontBurden = defBurden;
            }

            // Back burden follows the same rule. Either markout missing marks the hole as BackRow
            // and forces the design burden.
            _AverageData.BackBurden = CalculateAverage(Toe.BBurden, Mark.BBurden, out dummy);
            _AverageData.BackRow = dummy;
            if (_AverageData.BackBurden <= 0 || _AverageData.BackRow) _AverageData.BackBurden = defBurden;

            // Edge holes take left and right spacing from the row. The collar values are taken at
            // the collar elevation and the toe values at grade elevation, with grade using
            // bore-track data when available.
            if (_AverageData.FrontRow || _AverageData.BackRow)
            {
                if (this.Row != null)
                {
                    //calcualte spacing based on row spacing
                    _AverageData.LeftSpaceCollar = defSpacing;
                    _AverageData.RightSpaceCollar = defSpacing;
                    _AverageData.LeftSpaceToe = defSpacing;
                    _AverageData.RightSpaceToe = defSpacing;
                    if (this.Row is SPRow)
                    {
                        double front, left, right;

                        (this.Row as SPRow).CalcHoleAvgSpaceAtElevation(this, Coords.Z, false, out front, out left, out right);
                        _AverageData.LeftSpaceCollar = left; _AverageData.RightSpaceCollar = right;

                        (this.Row as SPRow).CalcHoleAvgSpaceAtElevation(this, GradePt.Z, hasBoreTrakData, out front, out left, out right);
                        _AverageData.LeftSpaceToe = left; _AverageData.RightSpaceToe = right;
                    }
                    // LeftSide and RightSide are read here before this method assigns them further
                    // down, so they hold the values SPHoleAverageData is constructed with.
                    if (_AverageData.FrontRow && _AverageData.BackRow && _AverageData.LeftSide && _AverageData.RightSide && _BaseProfile == null && _DevProfile == null)
                        _AverageData.FrontBurden = defBurden;
                }
            }
            // Each side spacing above twice the design spacing is reset to the design spacing.
            if (_AverageData.LeftSpaceToe > maxBurdenDist * defSpacing) _AverageData.LeftSpaceToe = defSpacing;
            if (_AverageData.LeftSpaceCollar > maxBurdenDist * defSpacing) _AverageData.LeftSpaceCollar = defSpacing;
            if (_AverageData.RightSpaceToe > maxBurdenDist * defSpacing) _AverageData.RightSpaceToe = defSpacing;
            if (_AverageData.RightSpaceCollar > maxBurdenDist * defSpacing) _AverageData.RightSpaceCollar = defSpacing;

            // LeftSide and RightSide become true when a toe or collar value on that side is still
            // -1 at this point, so true marks an invalid side.
            double left1 = CalculateAverage(_AverageData.LeftSpaceToe, _AverageData.LeftSpaceCollar, out dummy);
            _AverageData.LeftSide = dummy;
            double right1 = CalculateAverage(_AverageData.RightSpaceToe, _AverageData.RightSpaceCollar, out dummy);
            _AverageData.RightSide = dummy;
            if (left1 > maxBurdenDist * defSpacing) left1 = defSpacing;
            if (right1 > maxBurdenDist * defSpacing) right1 = defSpacing;
            // For a hole not in the front row, AvgSpacing is the mean of toe and collar AveSpace.
            // For a front-row hole: with both sides valid it is (left1 + right1) / 2, for example
            // (3.8 + 4.2) / 2 = 4.0. With only the right side invalid it is (left1 + defSpacing) /
            // 2, for example (3.6 + 4) / 2 = 3.8. The left-invalid case mirrors this, and with
            // both sides invalid it is defSpacing.
            if (!_AverageData.FrontRow)
            {
                _AverageData.AvgSpacing = CalculateAverage(Toe.AveSpace, Mark.AveSpace, out dummy);
                if (dummy) _AverageData.AvgSpacing = defSpacing;
            }
            else
                if (!_AverageData.LeftSide && !_AverageData.RightSide) _AverageData.AvgSpacing = (left1 + right1) / 2.0;
            else
                    if (_AverageData.RightSide && !_AverageData.LeftSide)
                _AverageData.AvgSpacing = (left1 + defSpacing) / 2.0;
            else
                        if (_AverageData.LeftSide && !_AverageData.RightSide)
                _AverageData.AvgSpacing = (right1 + defSpacing) / 2.0;
            else
                            _AverageData.AvgSpacing = defSpacing;
            // Final guards keep burdens positive and AvgSpacing within 0 to twice the design
            // spacing.
            if (_AverageData.FrontBurden <= 0) _AverageData.FrontBurden = defBurden;
            if (_AverageData.BackBurden <= 0) _AverageData.BackBurden = defBurden;
            if (_AverageData.AvgSpacing < 0 || _AverageData.AvgSpacing > maxBurdenDist * defSpacing)
                _AverageData.AvgSpacing = defSpacing;
        }

        /// <summary>
        /// Returns false and writes a formatted message to _LastError for a horizontal hole, for an
        /// angle outside 0 up to 90, or for an elevation outside the hole's vertical range. The
        /// range runs from the bottom point's Z up to the collar's Z, both ends included.
        /// </summary>
        private bool IsValidElevation(double elevation)
        {
            // The tolerance is 0.00001 on the difference from RIGHT_ANGLE.
            if (Math.Abs(this.Angle - BlastConstants.RIGHT_ANGLE) < 0.00001) //Check horizontal hole
            {
                _LastError = string.Format(StrResources.stHoleAngleIs90degrees, HoleID);
                return false;
            }

            T3DVector attachPoint;
            // With bore-track data the bottom is the point at the bore-track length; otherwise it
            // is the toe.
            if (this.HasBoretrakData())
                attachPoint =  this.GetDesignPointDownHole(this.GetHoleDepth(true), true);
            else
                 attachPoint = new T3DVector(this.ToePt);

            if (Angle >= 0 && Angle < BlastConstants.RIGHT_ANGLE) //vertical & angled holes
            {
                if (elevation < attachPoint.Z)
                {
                    // The overshoot is converted to display length units before it is formatted
                    // into the message.
                    _LastError = string.Format(StrResources.stHoleInvalidElevationBelowHole
                        , UnitsMgr.Convert(attachPoint.Z - elevation, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length), HoleID);
                    return false;
                }
                else
                    if (elevation > this.Coords.Z)
                {
                    _LastError = string.Format(StrResources.stHoleInvalidElevationAboveHole
                        , UnitsMgr.Convert(elevation - this.Coords.Z, UnitType.Length), UnitsMgr.UnitStr(UnitType.Length), HoleID);
                    return false;
                }
                return true;
            }
            else
            {
                _LastError = string.Format(StrResources.stHoleInvalidAngle, HoleID);
                return false;
            }
        }

        /// <summary>
        /// Returns null when the elevation is rejected or no point is found.
        /// </summary>
        public Tagged3DVectorPayload Tagged3DVectorAtElevation(double elevation, bool useActual)
        {
            var coord = CalculatePointAtElevation(elevation, useActual);

            if (coord != null)
                return new Tagged3DVectorPayload(coord, this);
            else
                return null;
        }

        /// <summary>
        /// Depth is checked against the design Length even when useActual is true.
        /// </summary>
        public Tagged3DVectorPayload Tagged3DVectorAtDepth(double depth, bool useActual)
        {
            if (depth < 0 || depth > this.Length)
                return null;

            var coord = GetPointDownHole(depth, useActual);

            if (coord != null)
                return new Tagged3DVectorPayload(coord, this);
            else
                return null;
        }

        /// <summary>
        /// With bore-track data, it walks the track polyline from the collar and interpolates
        /// inside the first segment whose Z range contains the elevation. The fraction is (prev.Z -
        /// elevation) / (prev.Z - current.Z); for example, prev 100, current 96 and elevation 99
        /// give 0.25. Returns null above the collar or past the last track point.
        /// </summary>
        public override T3DVector CalculatePointAtElevation(double elevation, bool useActual)
        {
            if (IsValidElevation(elevation))
            {
                if (useActual && HasBoretrakData())
                {
                    if (elevation > _Coords.Z) return null;
                    T3DVector prev = Coords, current;
                    foreach (T3DVector p in _Boretrack.TrakPolyline)
                    {
                        current = p;
                        if (elevation <= prev.Z && elevation >= current.Z)
                        {
                            // A segment with a Z change under 0.001 returns its end point, which
                            // avoids dividing by a near-zero drop.
                            if (Math.Abs(prev.Z - current.Z) < 0.001) //already at this point on the hole
                                return new T3DVector(current);
                            return T3DVector.FindIntermediate(prev, current, (prev.Z - elevation) / (prev.Z - current.Z));
                        }
                        prev = p;
                    }
                    return null;
                }
                //Use Design
                return base.CalculatePointAtElevation(elevation, useActual);
            }
            return null;
        }


        /// <summary>
        /// Moves the point in place in the XY plane only. X uses the sine and Y the cosine of
        /// direction in radians, so direction π/2 with delta 2 adds 2 to X. A null point or zero
        /// delta does nothing.
        /// </summary>
        protected void HorizontalDeltaMove(T3DVector aPoint, double delta, double direction)
        {
            if (aPoint == null || delta == 0)
                return;

            aPoint.X += delta * Math.Sin(direction);
            aPoint.Y += delta * Math.Cos(direction);
        }

        /// <summary>
        /// Shifts the design collar forward along the slice direction by the target burden and resets
        /// length to bench height over cos(angle) plus subdrill. Holes with bore-track data or no
        /// design data are left unchanged.
        /// </summary>
        protected void MultiChange(double targetBurden, double targetBenchHeight)
        {
            // With boretrak holes, this command is not AVAILABLE YET OR EVER FOR CLASSIC MODE!!!!
            if (_Boretrack != null || DesignCoords == null || DesignAngle == null)
                return;

            SetProfilesForMod();
            //action
            HorizontalDeltaMove(DesignCoords, -targetBurden, SliceDir + Math.PI);
            // Math.Cos treats DesignAngle as radians. For example, bench 10, angle 0 and subdrill
            // 1 give length 11.
            DesignLength = targetBenchHeight / Math.Cos((double)DesignAngle) + (DesignSubDrill == null ? 0 : (double)DesignSubDrill);

            SetProfilesAfterMod();
            // DrillHole, UpdateBestAvailableData and the dirty flag come only after both design
            // values are set.
            DrillHole();
            UpdateBestAvailableData(false, false);
            Owner.IsDirty = true;
        }

        /// <summary>
        /// Empty; MultiChange calls it before changing the design values.
        /// </summary>
        protected void SetProfilesForMod()
        {
        }

        /// <summary>
        /// Empty; MultiChange calls it after the design values change.
        /// </summary>
        protected void SetProfilesAfterMod()
        {
        }

        /// <summary>
        /// Swaps in planned loading, actual loading and the template. Loading tracking is not
        /// included here, unlike in the two substitution methods below.
        /// </summary>
        public override void SwapProducts(string fromRID, BaseResource toRID, RMISSelector toSelector)
        {
            Loading.SwapProducts(fromRID, toRID, toSelector);
            ActualLoading.SwapProducts(fromRID, toRID, toSelector);
            LoadingTemplate.SwapProducts(fromRID, toRID, toSelector);
        }

        /// <summary>
        /// Substitutions reach planned loading, actual loading, the template and loading tracking.
        /// </summary>
        public override void ApplyProductSubstitutions(RMProductSubstitutions substitutions)
        {
            Loading.ApplyProductSubstitutions(substitutions);
            ActualLoading.ApplyProductSubstitutions(substitutions);
            LoadingTemplate.ApplyProductSubstitutions(substitutions);
            _Tracking.ApplyProductSubstitutions(substitutions);
        }
        public override void FindProductSubstitutions(RMProductSubstitutions substitutions)
        {
            Loading.FindProductSubstitutions(substitutions);
            ActualLoading.FindProductSubstitutions(substitutions);
            LoadingTemplate.FindProductSubstitutions(substitutions);
            _Tracking.FindProductSubstitutions(substitutions);
        }

         /// <summary>
         /// The bore-track length is used only when the data exists and useBoreTrak is set;
         /// otherwise the design Length is used.
         /// </summary>
         public override double GetHoleDepth(bool useBoreTrak)
        {
            return (HasBoretrakData() && useBoreTrak) ? _Boretrack.Length : Length;
        }

        /// <summary>
        /// Uses the same visibility filters as IsVisible except the selected-filter test. Without
        /// Cosmos measurements, the hole state passed is All.
        /// </summary>
        public override bool IsFindable()
        {
            var blast = Owner as SPBaseBlast;

            if (blast != null)
                return base.IsVisible() &&
                    blast.HoleVisibilityMgr.IsHoleVisible(HoleType, MaterialType, UseManualIntercepts, DrillSurface, this._CosmosMeasurements?.HoleState ?? CosmosHoleStateFlags.All) &&
                    blast.HoleVisibilityMgr.EbsLoggerVisible(this);
            else
                return base.IsVisible();
        }

        // need to leave this visibility logic in the SPBaseBlast
        public override bool IsVisible()
        {
            // When the filter-selected mode is on, only isolated holes stay visible.
            var blast = Owner as SPBaseBlast;
            // Cannot set isolated holes as invisible
            if (blast != null)
                return base.IsVisible() && !(blast.HoleVisibilityMgr.FilterSelected && !Isolated) &&
                blast.HoleVisibilityMgr.IsHoleVisible(HoleType, MaterialType, UseManualIntercepts, DrillSurface, this._CosmosMeasurements?.HoleState ?? CosmosHoleStateFlags.All) &&
                blast.HoleVisibilityMgr.EbsLoggerVisible(this);
            else
                return base.IsVisible();
        }
        #region Producer concerns

        /// <summary>
        /// The copy is made through AssignData, so Clone inherits its deep-copy rules.
        /// </summary>
        public override object Clone()
        {
            SPHole result = new SPHole();
            result.AssignData(this);
            return result;
        }

        /// <summary>
        /// Returns the owning blast's Nodes, or null when the owner is not an SPBaseBlast.
        /// </summary>
        protected override System.Collections.IList GetCollection()
        {
            if (Owner != null && Owner is SPBaseBlast)
                return (Owner as SPBaseBlast).Nodes;
            else
                return null;
        }
        /// <summary>
        /// AfterMove runs after the base has stored the new coordinates.
        /// </summary>
        protected override void SetCoords(T3DVector coords)
        {
            base.SetCoords(coords);
            AfterMove();
        }
        #endregion

        #region Hole specific methods
        public override string ToString()
        {
            return $"SPHole {HoleID} ";
        }

        /// <summary>
        /// Arrays and sub-objects are cloned so the two holes share no mutable state, and the
        /// cloned profiles are re-pointed at this hole. The source's intercept and flag arrays must
        /// be non-null, while Cosmos, EBS and comment data may be null. The method ends with
        /// UpdateBestAvailableData.
        /// </summary>
        public override void AssignData(object anObj, UndoManager.AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);
            SPHole cEq = anObj as SPHole;
            // The base data has already been copied by the time this type check can throw.
            if (cEq == null)
                throw new Exception("SPHole.AssignData anObj is not a SPHole");

            _PositionOptimized = cEq._PositionOptimized;

            _UseManualIntercepts = cEq._UseManualIntercepts;
            _Intercepts = (double[])cEq._Intercepts.Clone();
            _IgnoreInterceptsAbove = cEq._IgnoreInterceptsAbove;
            _ActualIntercepts = (bool[])cEq._ActualIntercepts.Clone();
            _CosmosIntercepts = (bool[])cEq._CosmosIntercepts.Clone();

            _IsAbandoned = cEq._IsAbandoned;
            _IsPotentialMisfire = cEq._IsPotentialMisfire;
            _NotDrilled = cEq._NotDrilled;

            _Boretrack = null;
            if (cEq._Boretrack != null)
                _Boretrack = (SPBoreTrack)cEq._Boretrack.Clone();

            _BaseProfile = null;
            if (cEq._BaseProfile != null)
            {
                _BaseProfile = (SPProfile)cEq._BaseProfile.Clone();
                (_BaseProfile as SPProfile).Hole = this;
            }

            _DevProfile = null;
            if (cEq._DevProfile != null)
            {
                _DevProfile = (SPProfile)cEq._DevProfile.Clone();
                (_DevProfile as SPProfile).Hole = this;
            }

            // The Clone type sets only the field, so the hole is not in the group's Nodes until
            // Link calls GroupHole. Other assign types go through the HoleGroup property, and only
            // when the group differs.
            if (assignType == UndoManager.AssignDataType.Clone)
                _HoleGroup = cEq._HoleGroup;
            else
                if (HoleGroup != cEq._HoleGroup) HoleGroup = cEq._HoleGroup;

            _GammaLog = null;
            if (cEq._GammaLog != null)
                _GammaLog = (SPGammaLog)cEq._GammaLog.Clone();

            // Flags is read through the source's property, not its field.
            _Flags = (bool[])cEq.Flags.Clone();

            // Tracking is always copied with the Clone assign type, whatever assignType is.
            _Tracking.AssignData(cEq._Tracking, UndoManager.AssignDataType.Clone);
            _CosmosGuid = cEq._CosmosGuid;
            _CosmosMeasurements = (SPCosmosMeasurements)cEq._CosmosMeasurements?.Clone();
            _EbsHoleProperties = (SPEbsHoleProperties)cEq._EbsHoleProperties?.Clone();
            _HoleComments = (MultipleHoleComments)cEq._HoleComments?.Clone( );
            UpdateBestAvailableData(false, false);
        }

        /// <summary>
        /// Drops measured and assigned data but keeps the Cosmos measurements object, emptying only
        /// its initiators and deck measurements. Intercepts become a new zeroed array of
        /// MAX_STRATA.
        /// </summary>
        public override void ClearAssignedHoleData()
        {
            base.ClearAssignedHoleData( );
            _Boretrack = null;
            _BaseProfile = null;
            _DevProfile = null;
            _PositionOptimized = false;
            ActualLoading.EmptyHole( );
            _CosmosMeasurements?.Initiators.Clear();
            _CosmosMeasurements?.DeckMeasurements.Clear();
            _Tracking.Clear( );
            _GammaLog = null;
            _IsAbandoned = false;
            _IsPotentialMisfire = false;
            _NotDrilled = false;
            _Intercepts = new double[CDDefinitions.MAX_STRATA];
        }

        /// <summary>
        /// newOwner must be an SPBlast, because its Resources are dereferenced. The loading
        /// template is optional.
        /// </summary>
        public override void SetNewManager(IEntityOwner newOwner)
        {
            base.SetNewManager(newOwner);
            SPBlast ss = newOwner as SPBlast;
            Loading.SetNewManager(ss.Resources);
            ActualLoading.SetNewManager(ss.Resources);
            LoadingTracking.SetNewManager(ss.Resources);
            if (LoadingTemplate != null)
                LoadingTemplate.SetNewManager(ss.Resources);
        }
        /// <summary>
        /// Clears the cached averages and asks the owner to invalidate load order.
        /// </summary>
        public override void InvalidateCalculations()
        {
            base.InvalidateCalculations();
            _AverageData = null;
            Owner.Invalidate(SPInvalidationSet.INVLD_LOADORDER);
        }
        // ========================= HOLE GROUPING =============================================
        public override void Link()
        {
            // Grouping happens after base linking, and Unlink reverses the order.
            base.Link();
            GroupHole();
        }

        public override void Unlink()
        {
            Ungroup();
            base.Unlink();
        }

        /// <summary>
        /// The Contains check lets repeated calls add the hole only once.
        /// </summary>
        public void GroupHole()
        {
            if (_HoleGroup != null && !_HoleGroup.Nodes.Contains(this))
                _HoleGroup.Nodes.Add(this);
        }

        /// <summary>
        /// The _HoleGroup reference is kept, so a later Link puts the hole back into the same
        /// group.
        /// </summary>
        public void Ungroup()
        {
            if (_HoleGroup != null)
                _HoleGroup.Nodes.Remove(this);
        }
        public void ClearGammaLog()
        {
            _GammaLog = null;
        }
        #endregion
    }

}
