/*
 * Part of the blast class that covers four areas: blast boundary polylines around hole points,
 * auto surfaces built from per-hole values, charge and intercept queries, and encoder links.
 * Symmetric boundaries offset the points directly. Skewed boundaries move the points into a
 * rotated, scaled frame, offset them there and map the result back. Edits that change the drawing
 * run inside UndoManager transactions and end with RefreshViews. Encoder links are grouped into
 * EncoderInfo records keyed by the hole where each chain starts. EncoderInitPoints then walks each
 * chain depth-first along NextEncoderLinks, marking holes through the shared ProcessedFlag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.Collections;

using Calnoza.WinForms;

using QuateLio;

using Galmevo.SPReporting;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.EVLibrary.Clipper;
using Galmevo.RMLibrary;
using Galmevo.RMLibrary.Classes;
using Galmevo.SPCommon.Forms;


using C5;

using Galmevo.SPCommon.Properties;
using Point = System.Drawing.Point;

namespace Galmevo.SPCommon
{
    public partial class SPBlast : SPBaseBlast, ITieOwner, IBlastContext, Galmevo.RMLibrary.IBaseBlastContext, IModuleAppSettings, IReportDataGenerator, ITimingCalculation, IHoleVisibilityOwner, Vibration.IMSWVibrationProvider
    {
        #region Blast Bounds

        /// <summary>
        /// Returns a blast boundary offset by the value from the points
        /// </summary>
        public List<EVPolyline> MakeSymmetricalBlastBounds(IEnumerable<T3DVector> points, double offset,
            frmMakeBlastBounds.SmoothTightness smoothTightness = frmMakeBlastBounds.SmoothTightness.Default)
        {
            // Low, Medium and High pass 10, 20 and 30 as the third argument; Default leaves it
            // out, so the library's own default applies.
            switch (smoothTightness)
            {
                case frmMakeBlastBounds.SmoothTightness.Low:
                    // Because of the null-conditional, a null result from the library is returned
                    // as null rather than as an empty list.
                    return EVVoronoiArea.GetBlastBoundaryByOffset(points, offset, 10)?.Select(x =>
                        new EVPolyline(true, x)).ToList();
                case frmMakeBlastBounds.SmoothTightness.Medium:
                    return EVVoronoiArea.GetBlastBoundaryByOffset(points, offset, 20)?.Select(x =>
                        new EVPolyline(true, x)).ToList();
                case frmMakeBlastBounds.SmoothTightness.High:
                    return EVVoronoiArea.GetBlastBoundaryByOffset(points, offset, 30)?.Select(x =>
                        new EVPolyline(true, x)).ToList();
                default:
                    return EVVoronoiArea.GetBlastBoundaryByOffset(points, offset)?.Select(x =>
                        new EVPolyline(true, x)).ToList();
            }
        }

        /// <summary>
        /// The points are moved into a frame anchored at the first point, rotated by bearing, with
        /// one axis scaled by minorOffset/majorOffset. A uniform minorOffset there stretches back
        /// to majorOffset along that axis once inverted. Example: major 10, minor 5 gives factor
        /// 0.5; offset 5 inverts to 10 on the scaled axis and stays 5 on the other. An empty point
        /// sequence makes First throw, and a zero majorOffset makes the factor infinite or NaN.
        /// </summary>
        public List<EVPolyline> MakeSkewedBlastBoundsConcaveHull(IEnumerable<T3DVector> points, double bearing, double majorOffset, double minorOffset)
        {
            var trans = new T3DTransform();
            trans.Translate(points.First());
            trans.RotateAboutZ(bearing);
            trans.Scale(1, minorOffset / majorOffset, 1);
            trans.ReadyToUse();

            var longestEdge = -1.0;
            // The hull is computed on the transformed points, so the boundary shape reflects the
            // skewed frame and not world coordinates.
            var points2 = EVDelaunay.GetConcaveHull_LongestEdge(points.Select(x => trans.Transform(x)), longestEdge);

            if (points2 == null)
                return null;

            // The offset uses minorOffset in the scaled frame; the inverse transform below turns
            // it into the skewed distances.
            var blastBoundary = ClipperInterface.Offset(points2, true, minorOffset, false)
                .Select(x => new EVPolyline(true, x)).ToList();

            foreach (var b in blastBoundary)
            {
                // ApplyInversion works on each coordinate object of the polyline, mapping the
                // boundary back to world coordinates.
                b.CoordsList.ForEach(x => { trans.ApplyInversion(x); });
            }

            return blastBoundary;
        }

        /// <summary>
        /// Uses the same frame trick as the concave-hull variant, but builds the boundary by
        /// Voronoi offset with the tightness mapping of the symmetric method. points is enumerated
        /// once by First and again by each Select.
        /// </summary>
        public List<EVPolyline> MakeSkewedBlastBounds(IEnumerable<T3DVector> points, double bearing, double majorOffset, double minorOffset,
            frmMakeBlastBounds.SmoothTightness smoothTightness = frmMakeBlastBounds.SmoothTightness.Default)
        {
            var trans = new T3DTransform();
            trans.Translate(points.First());
            trans.RotateAboutZ(bearing);
            trans.Scale(1, minorOffset / majorOffset, 1);
            trans.ReadyToUse();

            List<EVPolyline> blastBoundary;

            switch (smoothTightness)
            {
                case frmMakeBlastBounds.SmoothTightness.Low:
                    blastBoundary = EVVoronoiArea.GetBlastBoundaryByOffset(points.Select(x => trans.Transform(x)), minorOffset, 10)?.Select(x =>
                        new EVPolyline(true, x)).ToList();
                    break;
                case frmMakeBlastBounds.SmoothTightness.Medium:
                    blastBoundary = EVVoronoiArea.GetBlastBoundaryByOffset(points.Select(x => trans.Transform(x)), minorOffset, 20)?.Select(x =>
                        new EVPolyline(true, x)).ToList();
                    break;
                case frmMakeBlastBounds.SmoothTightness.High:
                    blastBoundary = EVVoronoiArea.GetBlastBoundaryByOffset(points.Select(x => trans.Transform(x)), minorOffset, 30)?.Select(x =>
                        new EVPolyline(true, x)).ToList();
                    break;
                default:
                    blastBoundary = EVVoronoiArea.GetBlastBoundaryByOffset(points.Select(x => trans.Transform(x)), minorOffset)?.Select(x =>
                        new EVPolyline(true, x)).ToList();
                    break;
            }

            // The null check guards the inversion loop; an empty list passes through and is
            // returned as is.
            if (blastBoundary == null)
                return null;

            foreach (var b in blastBoundary)
            {
                b.CoordsList.ForEach(x => { trans.ApplyInversion(x); });
            }

            return blastBoundary;
        }

        public void MakeBlastBoundsAtToe()
        {
            // If the outlines layer is missing or is not a BaseLayer, nothing happens and no
            // transaction is opened.
            if (!(this.LayerManager.LayerByID((int)LayerID.OutLines) is BaseLayer toelayer)) return;

            // Do the work...
            UndoManager.BeginTransaction(Properties.StrResources.stCreateBlastBounds);

            // clear old layer
            toelayer.DeleteEntities(true, false);

            // compute blast boundary
            var layer = new List<SPHole>(GetActiveHoleList(false));
            var points = layer.Select(x => x.ToePt);
            var first = Holes().FirstOrDefault();
            // Takes the first hole's diameter times 30/1000, e.g. 200 gives 6, or the library
            // default when there are no holes. It reads Holes(), not the active list used for the
            // points.
            var minExtent = first?.Diameter * 30 / 1000 ?? EVVoronoiArea.DEF_MIN_EXTENT;

            var lrgList = EVVoronoiArea.GetBlastBoundary(points, minExtent);
            var blastBoundaries = lrgList?.Select(x => new EVPolyline(true, x)).ToList();
            // When no boundary comes back the transaction is still committed, so deleting the old
            // outline stays in force; the layer's visibility is left unchanged.
            if (blastBoundaries == null || blastBoundaries.Count == 0)
            {
                UndoManager.CommitTransaction();
                RefreshViews();
                return;
            }
            // Only the first boundary polyline is kept; any further pieces are dropped.
            var blastBoundary = blastBoundaries[0];

            // create EVpolyline
            var newBoundary = new PolylineClass(toelayer, blastBoundary) { DrawingColor = toelayer.LayerColor };
            AddEntity(newBoundary, false);
            // The entity is added first and then marked, so undoing the transaction removes it.
            UndoManager.MarkForAddUndo(newBoundary);

            UndoManager.CommitTransaction();

            toelayer.Visible = true;
            RefreshViews();
        }

        #endregion
        #region Hole Sorting

        /// <summary>
        /// Numbers every SPHole node, active or not, from 0 in HoleID order; e.g. three holes get
        /// 0, 1 and 2.
        /// </summary>
        public void SetHolesLoadingOrder()
        {
            var allHoles = _Nodes.OfType<SPHole>().ToList();
            allHoles.Sort(SPHole.HoleIDComparison);

            int loadingOrder = 0;
            foreach (var hole in allHoles)
            {
                hole.LoadingOrder = loadingOrder;
                loadingOrder++;
            }
        }

        #endregion
        #region Surface layers

        /// <summary>
        /// Hiding only clears visibility. Showing rebuilds the surface only when the layer is
        /// hidden or holds no SPSurfaceClass, so an already visible surface is kept as is. Old
        /// surfaces are deleted inside the same transaction before the new one is built.
        /// </summary>
        public void SetAutoSurfaceVisibility(SPAutoSurfaceType surfType, bool visible)
        {
            var layer = this.LayerManager.LayerByID(LayerIDByType(surfType));
            if (visible)
            {
                //do we have a surface?
                if (!layer.Visible || !((layer as BaseLayer).Entities().Any(x => x is SPSurfaceClass)))
                {
                    UndoManager.BeginTransaction(Properties.StrResources.stUndoCreateSurface);

                    //clean up the old entities
                    if (((layer as BaseLayer).Entities().Any(x => x is SPSurfaceClass)))
                    {
                        SelectNone();
                        DeleteRange(((layer as BaseLayer).Entities().OfType<SPSurfaceClass>()).AsEnumerable(), true);
                    }

                    var newPoints = GetAutoSurfacePoints(surfType).ToList();
                    // At least three points are needed for a surface; with fewer, none is created
                    // but the layer is still made visible.
                    if (newPoints.Count >= 3)
                    {
                        var newSurface = new SPSurfaceClass(layer);
                        newSurface.CreateSurfaceFromPoints(newPoints);
                        newSurface.DisplayMode = SPSurfaceDisplayMode.Rendered;
                        AddEntity(newSurface, false);

                        // The entity is invalidated as an add before it is registered for undo.
                        newSurface.Invalidate(UndoOperation.UndoOperationType.Add);
                        UndoManager.MarkForAddUndo(newSurface);
                    }
                    UndoManager.CommitTransaction();
                }
            }

            layer.Visible = visible;
            RefreshViews();
        }

        /// <summary>
        /// Maps each surface type to its fixed layer ID; any type not listed falls to the default
        /// ID.
        /// </summary>
        private int LayerIDByType(SPAutoSurfaceType surface)
        {
            switch (surface)
            {
                default:
                    return 1003;
                case SPAutoSurfaceType.ChargeLength:
                    return 69;
                case SPAutoSurfaceType.CollarSubdrillDiff:
                    return 1004;
                case SPAutoSurfaceType.HoleDepth:
                    return 1005;
                case SPAutoSurfaceType.HoleLength:
                    return 86;
                case SPAutoSurfaceType.ToeElev:
                    return 87;
            }
        }

        private IEnumerable<T3DVector> GetAutoSurfacePoints(SPAutoSurfaceType surface)
        {
            // Holes that give null for this surface type are skipped; the query stays lazy until
            // enumerated.
            return from x in _Nodes.OfType<SPHole>() select x.GetAutoSurfacePoint(surface) into z where z != null select z;
        }

        #endregion
        #region Charge Stuff

        /// <summary>
        /// Quickly returns the maximum number of charges in the specified horizon
        /// </summary>
        /// <param name="horizon">zero-based horizon index</param>
        public int MaxChargesInHorizon(int horizon)
        {
            // For each hole, counts the charges on the given horizon and keeps the largest count.
            // Example: holes with 0, 2 and 1 such charges give 2; a blast with no holes still
            // gives 1 after the clamp.
            int maxcharges = 0;
            foreach (SPHole hole in Holes())
            {
                int numcharges = 0;
                foreach (ChargeInfo charge in hole.Charges)
                {
                    if (charge.Horizon == horizon) numcharges++;
                }
                if (numcharges > maxcharges) maxcharges = numcharges;
            }

            // always return at least 1
            maxcharges = Math.Max(1, maxcharges);
            return maxcharges;
        }

        public int LastInterceptInBlast()
        {
            int lastintercept = -1;
            foreach (SPHole hole in Holes())
            {
                // Scanning from the top index down means the first set stratum found is that
                // hole's highest, so the loop can stop there.
                for (int i = CDDefinitions.MAX_STRATA - 1; i >= 0; i--)
                {
                    // Intercept values at or beyond plus or minus 999 are treated as unset. The
                    // highest set stratum is searched per hole, and the result is the highest
                    // across all holes; -1 when no hole has one.
                    if (hole.Intercepts[i] < 999 && hole.Intercepts[i] > -999)
                    {
                        lastintercept = Math.Max(lastintercept, i);
                        break;
                    }
                }
            }
            return lastintercept;
        }

        #endregion
        #region Encoder Links

        public void SetEncoderDisplayFilter(int encoder, int horizon, int charge)
        {
            // Only stores the filter values; nothing here checks their range or redraws.
            _EncodingFilter = encoder;
            _HorizonFilter = horizon;
            _ChargeFilter = charge;
        }

        public int CountEncoderLinks(int encoder, int horizon, int charge)
        {
            int count = 0;
            foreach (SPEncoderLink link in _EncoderLinks)
            {
                // Whether a link counts depends on Matches, so the encoder, horizon and charge
                // filters are applied there.
                if (link.Matches(encoder, horizon, charge))
                    count++;
            }
            return count;
        }

        public void ClearEncoderLinks(int encoder, int horizon, int charge)
        {
            // Runs from the end so that, if Delete removes the link from _EncoderLinks, the
            // indices not yet visited stay valid.
            for (int i = _EncoderLinks.Count - 1; i >= 0; i--)
            {
                if (_EncoderLinks[i].Matches(encoder, horizon, charge))
                    _EncoderLinks[i].Delete(true, true);
            }
        }

        /// <summary>
        /// Builds one EncoderInfo per encoder ID, creating it when its first link is met, and adds
        /// a location only for chain heads.
        /// </summary>
        public List<EncoderInfo> GetEncoderInfo()
        {
            List<EncoderInfo> encoderInfo = new List<EncoderInfo>();
            foreach (SPHole hole in Holes())
            {
                foreach (SPEncoderLink link in hole.NextEncoderLinks)
                {
                    // An outgoing link is skipped when the hole also has an incoming link with the
                    // same encoder, horizon and charge, because the hole is then mid-chain.
                    if (hole.PrevEncoderLinks.Exists(l => l.Matches(link.Encoder, link.Horizon, link.ChargeNum)))
                        continue;
                    EncoderInfo info = encoderInfo.FirstOrDefault(x => x.EncoderId == link.Encoder);
                    if (info == null)
                    {
                        info = new EncoderInfo();
                        info.EncoderId = link.Encoder;
                        encoderInfo.Add(info);
                    }
                    // NLinks counts this hole's outgoing links with the same key; each such link
                    // also adds its own location.
                    int nlinks = hole.NextEncoderLinks.Where(l => l.Matches(link.Encoder, link.Horizon, link.ChargeNum)).Count();
                    info.Locations.Add(new EncoderInfoLocation { StartHole = hole, Horizon = link.Horizon, ChargeNum = link.ChargeNum, NLinks = nlinks });
                }
            }
            // The order comes from EncoderInfo's own comparison.
            encoderInfo.Sort();
            return encoderInfo;
        }

        public void ReassignEncoder(int encoder, int newencoder)
        {
            // The call does nothing when the target encoder already has chain heads, which keeps
            // two encoders from merging.
            if (GetEncoderInfo(newencoder) != null)
            {
                //already exists
                return;
            }
            foreach (SPEncoderLink l in EncoderLinks)
            {
                if (l.Encoder == encoder)
                {
                    // Each link is marked before it changes; no transaction is opened here, so the
                    // caller has to bracket the call.
                    UndoManager.MarkForEditUndo(l);
                    l.Encoder = newencoder;
                }
            }
        }

        public EncoderInfo GetEncoderInfo(int encoder)
        {
            // Rebuilds the whole encoder list on every call, then picks the match or returns null.
            List<EncoderInfo> info = GetEncoderInfo();
            foreach (EncoderInfo i in info)
            {
                if (i.EncoderId == encoder) return i;
            }
            return null;
        }

        public void EncoderTotals(EncoderInfo info, out int NumDets, out int LoggedDets, out int ErrorDets, out int FirstTime, out int LastTime)
        {
            NumDets = 0;
            LoggedDets = 0;
            ErrorDets = 0;
            FirstTime = int.MaxValue;
            LastTime = int.MinValue;

            // FirstTime and LastTime track the minimum and maximum defined program times. Example:
            // times 100, undefined and 50 give First 50 and Last 100.
            foreach (EncoderInitPoint ep in EncoderInitPoints(info))
            {
                NumDets++;
                if (ep.InitPt.ProgramTime != ISResource.EBS_UNDEF_TIME
                    && ep.InitPt.ProgramTime < FirstTime)
                    FirstTime = (int)ep.InitPt.ProgramTime;

                if (ep.InitPt.ProgramTime != ISResource.EBS_UNDEF_TIME
                    && ep.InitPt.ProgramTime > LastTime)
                    LastTime = (int)ep.InitPt.ProgramTime;

                // A non-zero IkonID counts as logged; any flag other than FLAG_OK counts as an
                // error.
                if (ep.InitPt.IkonID != 0)
                    LoggedDets++;
                if (ep.InitPt.IkonFlag != BaseHole.FLAG_OK)
                    ErrorDets++;
            }
            // FirstTime still at int.MaxValue means no defined time was seen, so both report -1.
            if (FirstTime == int.MaxValue)
            {
                FirstTime = -1;
                LastTime = -1;
            }
        }

        public IEnumerable<EncoderInitPoint> EncoderInitPoints(EncoderInfo info)
        {
            // As an iterator, none of this runs until enumeration starts, including the
            // ProcessedFlag reset.
            if (info == null)
                yield break;

            // now do a tree walk to find all the holes
            Stack<SPHole> next = new Stack<SPHole>();
            // Flags are cleared once per walk and not between locations, so a hole reached from
            // two chain heads yields its points only once. The flag is shared hole state, so two
            // walks interleaved would see each other's marks.
            foreach (SPHole hole in Holes())
                hole.ProcessedFlag = false;
            foreach (EncoderInfoLocation loc in info.Locations)
            {
                SPHole currhole = loc.StartHole;
                next.Push(currhole);
                while (next.Count > 0)
                {
                    currhole = next.Pop();
                    if (currhole.ProcessedFlag)
                        continue;

                    // Deck numbers are refreshed before Decks[...].DeckNum is read below.
                    currhole.Loading.SetDeckNums();
                    // Init points are visited from the last index down. Points are kept only when
                    // they are on the location's horizon and, when a charge is set, on that
                    // display charge.
                    for (int i = currhole.InitPoints.Length - 1; i >= 0; i--)
                    {
                        if (currhole.InitPoints[i].InitPt.Horizon != loc.Horizon)
                            continue;
                        if (loc.ChargeNum != 0 && currhole.InitPoints[i].DisplayChargeNum != loc.ChargeNum)
                            continue;

                        // The position uses DetPosInCharge when filtering by charge, otherwise
                        // DetPosInHorizon. The last two values count from the end: 3 charges at
                        // index 0 give 3, and 4 init points at i=3 give 1.
                        yield return new EncoderInitPoint(
                            currhole,
                            currhole.InitPoints[i].InitPt,
                            currhole.Loading.Decks[currhole.InitPoints[i].InitPt.DeckInx].DeckNum,
                            currhole.InitPoints[i].DisplayChargeNum,
                            loc.ChargeNum != 0 ? currhole.InitPoints[i].DetPosInCharge : currhole.InitPoints[i].DetPosInHorizon,
                            currhole.Charges.Length - currhole.InitPoints[i].ChargeIndex,
                            currhole.InitPoints.Length - i);
                    }
                    // The hole is marked after its points are yielded, so a later link back to it
                    // is skipped.
                    currhole.ProcessedFlag = true;
                    // Links on the same horizon, and on the same charge when one is set, push
                    // their Node2, continuing the walk depth-first.
                    foreach (SPEncoderLink l in currhole.NextEncoderLinks)
                    {
                        if (l.Horizon != loc.Horizon)
                            continue;
                        if (loc.ChargeNum != 0 && l.ChargeNum != loc.ChargeNum)
                            continue;
                        if (l.Node2 != null)
                            next.Push(l.Node2);
                    }
                }
            }
        }
        #endregion
    }
}
