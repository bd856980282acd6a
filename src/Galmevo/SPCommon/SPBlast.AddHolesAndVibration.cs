using Calnoza.Utils;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using C5;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using Newtonsoft.Json;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Cosmos.XApi;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCommon.Vibration;
using Galmevo.SPReporting;
using QuateLio;
using static QuateLio.UndoOperation;
using Galmevo.WinForms.Classes;
using SabFrag;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Galmevo.SPCommon
{
    public partial class SPBlast : SPBaseBlast, ITieOwner, IBlastContext, Galmevo.RMLibrary.IBaseBlastContext, IModuleAppSettings, IReportDataGenerator, ITimingCalculation, IHoleVisibilityOwner, IMSWVibrationProvider
    {
        /// <summary>
        /// Creates a hole by actually adding it into the TYPE
        /// </summary>
        /// <param name="aPt">Mid point of the hole</param>
        /// <param name="diameter">hole diameter default 89 mm</param>
        /// <param name="alength">hole length default 12m</param>
        /// <param name="anID">ID of the hole</param>
        /// <param name="holeType">Type of the hole</param>
        /// <returns>returns the index of the the hole in the nodes</returns>
        private SPHole AddHole(PolarVector aPt, double diameter, double alength, string anID, int holeType)
        {
            var holeData = new HoleDesignData();
            holeData.Angle = aPt.VertAngle();
            holeData.Bearing = aPt.HorzAngle();
            holeData.Length = alength;
            holeData.HoleType = holeType;
            var aHole = MakeHoleAtPoint(aPt.StartPt, holeData) as SPHole;
            aHole.Diameter = diameter;
            aHole.HoleID = anID;
            AddEntity(aHole, false);
            UndoManager.MarkForAddUndo(aHole);
            aHole.Invalidate(UndoOperationType.Add);
            return aHole;
        }

        /// <summary>
        /// Adds 
        /// </summary>
        /// <param name="aPt"></param>
        /// <param name="bPt"></param>
        /// <param name="aDiam"></param>
        /// <param name="anID"></param>
        /// <param name="holeType"></param>
        /// <returns></returns>
        private SPHole AddHole(T3DVector aPt, T3DVector bPt, double aDiam, string anID, int holeType)
        {
            double x, y, z;
            double len;
            x = bPt.X - aPt.X;
            y = bPt.Y - aPt.Y;
            // Abs makes the vertical component non-negative whichever point is higher, so Acos(z)
            // below stays between 0 and π/2.
            z = Math.Abs(bPt.Z - aPt.Z);
            len = Math.Sqrt(x * x + y * y + z * z);
            // Points closer than 0.1 m give no hole and null is returned, so callers must handle
            // null. This also keeps the division below away from a near-zero length.
            if (len < 0.10)
            {
                return null;
            }
            x /= len;
            y /= len;
            z /= len;
            HoleDesignData holeData = new HoleDesignData();
            // Angle is measured from vertical: z = 1 gives 0 and z = 0 gives π/2 (horizontal).
            holeData.Angle = Math.Acos(z);
            // Bearing is forced to 0 when the hole is within 0.1 degree (π/1800 rad) of vertical,
            // because atan2 of near-zero x and y gives an unstable direction. Otherwise π/2 -
            // atan2(y, x) turns the counterclockwise angle from +X into a clockwise bearing from
            // +Y: direction (1,0) gives π/2 and (0,1) gives 0.
            holeData.Bearing = (holeData.Angle < 0.0017453292519943296) ? 0.0f : Math.PI / 2 - Math.Atan2(y, x);
            holeData.Length = len;
            holeData.HoleType = holeType;
            holeData.DrillMethod = DrillingMethodType.DrillToLength;
            holeData.DrillDiameter = aDiam;
            SPHole aHole = MakeHoleAtPoint(aPt, holeData) as SPHole;
            aHole.HoleID = anID;
            AddEntity(aHole, false);
            aHole.MakeSnapshot(HoleUpdateSource.User);
            UndoManager.MarkForAddUndo(aHole);
            aHole.Invalidate(UndoOperation.UndoOperationType.Add);
            return aHole;
        }

        /// <summary>
        /// Called on the Master Blast object to execute the (master-level) AddHole command.
        /// </summary>
        /// <param name="location">Where the mouse-click occurred.</param>
        /// <param name="toeLocation">If two points are clicked (optional)</param>
        /// <param name="holeData">Parameters defining the hole</param>
        /// <param name="guid">GUID for an existing hole of the hole, or empty</param>
        /// <returns></returns>
        public override BaseHole AddHole(T3DVector location, T3DVector toeLocation, object holeData, Guid guid)
        {
            return SPHole.AddHole(this, location, toeLocation, holeData as HoleDesignData, guid);
        }

        /// <summary>
        /// Checks the location of the hole about to be imported to existing hole location, 
        /// returns false if location id within a cm 
        /// </summary>
        /// <param name="apt"></param>
        /// <returns></returns>
        bool CheckHoleLocation(T3DVector apt)
        {
            bool holelocationOk = true;
            // Duplicate threshold from machine settings, default 0.01 m (1 cm), compared as 3D
            // distance.
            var checkDistance = AppUtils.MachineData.asDouble("TextImport/DuplicateHoleCheck", 0.01);
            // Stops at the first hole that is too close; non-SPHole nodes are ignored.
            foreach (var node in _Nodes)
            {
                var checkNode = node as SPHole;
                if (checkNode != null)
                {
                    var dist = EVGeometricAlgor.Distance3D(apt, checkNode.Coords);
                    if (dist < checkDistance)
                    {
                        holelocationOk = false;
                        break;
                    }
                }
            }
            return holelocationOk;
        }

        /// <summary>
        /// Called to apply drape to a line of points.
        /// </summary>
        public List<T3DVector> DrapeLineOnBench(List<T3DVector> line)
        {
            // Check if there is a bench
            if (!SurfaceMgr.BenchSurfaceAvailable)
                return new List<T3DVector>(line);

            var surface = SurfaceMgr.SurfaceByID(SPSurfaceType.DrillBench);
            // Without a bench, a copy is returned, so the caller can change the result without
            // touching its input.
            surface.CreatePolySegment(line, out List<T3DVector> draped, false);
            return draped;
        }

        /// <summary>
        /// Called to apply drape to a single line on the surface.
        /// </summary>
        public List<T3DVector> DrapeLineOnBench(T3DVector p1, T3DVector p2)
        {
            var temp = new List<T3DVector>();
            if (!SurfaceMgr.BenchSurfaceAvailable)
            {
                temp.Add(p1);
                temp.Add(p2);
                return temp;
            }

            var surface = SurfaceMgr.SurfaceByID(SPSurfaceType.DrillBench);
            surface.CreateSegment(p1, p2, out temp);
            return temp;
        }

        /// <summary>
        /// Overridable version of AddIkonHole (called after IkonHoleGuid is handled).
        /// Note that some custom sites need to override
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="detNum"></param>
        /// <param name="lasthole"></param>
        /// <param name="newId"></param>
        /// <param name="initPt"></param>
        /// <param name="dontAddHole"></param>
        /// <param name="generateHoleGuid"></param>
        /// <param name="leadin"></param>
        /// <returns></returns>
        protected override BaseHole AddExtraIkonHole(System.Windows.Forms.IWin32Window owner, int detNum, BaseHole lasthole, string newId, out InitiationPoint initPt, bool dontAddHole = false, bool generateHoleGuid = false, IEBSDataHolder leadin = null)
        {
            // Check the NewHoleType first
            BaseHole newHole = null;
            initPt = null;

            // Assign as extra hole
            if (NewHoleType == -1 && !dontAddHole)
            {
                // Cancelling sets -2, and the check below then returns null on later calls without
                // asking again. A value of -1 means no type has been chosen yet.
                if (!frmPickHoleTypeDlg.Execute(owner, this, out int newHType))
                {
                    NewHoleType = -2;
                    return null;
                }
                NewHoleType = newHType;
            }
            if (NewHoleType < 0 && !dontAddHole) return null;

            if (dontAddHole)
            {
                if (lasthole == null) return null;
                initPt = lasthole.Loading.GetIkonDetByNum(detNum);
                if (initPt == null)
                {
                    // Searches lower det numbers for the nearest existing det, so the new det can
                    // go 1 cm shallower than it.
                    int curDetNum = detNum - 1;
                    InitiationPoint testInitPt = null;
                    while (curDetNum > 0 && (testInitPt == null))
                    {
                        testInitPt = lasthole.Loading.GetIkonDetByNum(curDetNum);
                        curDetNum--;
                    }
                    if (testInitPt == null)
                        initPt = new InitiationPoint(lasthole.Loading.InitPoints.FirstOrDefault(x => x.Selector.IsEBS())?.Selector ?? Resources.Selectors.FirstOrDefault(x => x.IsEBS()), lasthole.Length - 0.01);
                    else
                        initPt = new InitiationPoint(testInitPt.Selector, testInitPt.Depth - 0.01);
                    // The det is added first and its depth is then clamped so it never goes above
                    // the collar.
                    lasthole.Loading.AddInitPt(initPt, 0);
                    if (initPt.Depth < 0.0f)
                    {
                        initPt.Depth = 0.0f;
                    }
                    else
                    {
                        initPt.Depth = testInitPt == null ? lasthole.Length - 0.01 : testInitPt.Depth - 0.01;
                    }
                }
                newHole = lasthole;
            }
            else
            {
                // Get here if we need to create a hole
                var harnessHoles = new List<BaseHole>();
                if (lasthole == null && leadin != null)
                {
                    // Special case - this is the encoder board case - Add a hole at the position of the first hole in the harness of the leadin
                    SPHole nextHole = null;

                    if (leadin is SPEBSLeadin nextLeadin)
                    {
                        var firstInHarness = (BaseHole)nextLeadin.Node;
                        // The new hole is placed 2.5 units along +Y from the first hole in the
                        // leadin's harness.
                        nextHole = new SPHole(firstInHarness.Coords.Add(new T3DVector(0, 2.5d, 0)), SPDesignData.HoleDefaults[NewHoleType]);
                        nextHole.HoleID = newId;
                        if (generateHoleGuid) nextHole.HoleGuid = Guid.NewGuid();
                        // Fallback ID when none is given, built from the current node count.
                        if (string.IsNullOrEmpty(nextHole.HoleID)) nextHole.HoleID = "XXX" + Nodes.Count;
                        nextHole.Layer = LayerManager.LayerByID(2);
                        nextHole.DrillHole();
                        AddEntity(nextHole, false);
                        nextHole.Invalidate(UndoOperationType.Add);
                        // Both objects are marked for undo before their leadin links change, so
                        // undo can restore them.
                        UndoManager.MarkForEditUndo(firstInHarness);
                        UndoManager.MarkForEditUndo(leadin);
                        // The leadin moves to the new hole, which becomes the harness start and is
                        // tied to the old first hole.
                        nextHole.Leadin = nextLeadin;
                        firstInHarness.Leadin = null;
                        nextLeadin.Node = nextHole;
                        nextLeadin.UpdatePosition();
                        foreach (var sel in Resources.Selectors)
                        {
                            if (sel.ItemType == SelectorType.EBS_WiFi || sel.ItemType == SelectorType.EBS_Multi)
                            {
                                // Uses the first WiFi or Multi selector; if there is none, no tie
                                // is made.
                                SPTie.AddTie(nextHole, firstInHarness, sel, SPTie.BendType.AntiClockwise);
                                break;
                            }
                        }
                    }
                    else if (leadin is EncoderData data)
                    {
                        var firstInHarness = (BaseHole)data.FirstNode();
                        nextHole = new SPHole(firstInHarness.Coords.Add(new T3DVector(0, 2.5d, 0)), SPDesignData.HoleDefaults[NewHoleType]);
                        nextHole.HoleID = newId;
                        if (generateHoleGuid) nextHole.HoleGuid = Guid.NewGuid();
                        if (string.IsNullOrEmpty(nextHole.HoleID)) nextHole.HoleID = "XXX" + Nodes.Count;
                        nextHole.Layer = LayerManager.LayerByID(2);
                        nextHole.DrillHole();
                        AddEntity(nextHole, false);
                        nextHole.Invalidate(UndoOperationType.Add);
                        UndoManager.MarkForEditUndo(firstInHarness);
                        UndoManager.MarkForEditUndo(leadin);
                        SPEncoderLink.AddLink(nextHole, (SPHole)firstInHarness, data.EncoderId, 1, 1, SPTie.BendType.None);
                    }
                    harnessHoles.Add(nextHole);
                    // Loading rules run before the det lookup, so a det added by a rule is found
                    // and not duplicated.
                    ApplyLoadingRules(harnessHoles, out int holesChanged, out int holesAdded, out int holesRemoved, false);
                    UndoManager.MarkForAddUndo(nextHole);
                    newHole = nextHole;

                    initPt = nextHole.Loading.GetIkonDetByNum(detNum);
                    if (initPt == null)
                    {
                        // Need to add a det here, use the first EBS available
                        RMISSelector bestDet = null;
                        foreach (var sel in Resources.Selectors)
                        {
                            if (sel.IsEBS())
                            {
                                bestDet = sel;
                                break;
                            }
                        }
                        if (bestDet != null)
                        {
                            // Places the det 0.2 m above the toe, using the first EBS selector in
                            // resources.
                            initPt = new Galmevo.CommonDesign.InitiationPoint(bestDet, nextHole.Length - 0.2);

                            nextHole.Loading.AddInitPt(initPt, 0);
                            if (initPt.Depth < 0.0f)
                            {
                                initPt.Depth = 0.0f;
                            }
                            else
                            {
                                initPt.Depth = initPt.Depth;
                            }
                        }
                    }
                    return newHole;
                }
                else
                {
                    // General case
                    if (lasthole == null) return null;
                    newHole = CreateHole(lasthole.Coords.Add(new T3DVector(0, 2.5d, 0)),
                        SPDesignData.HoleDefaults[NewHoleType]);
                    newHole.HoleID = newId;
                    if (generateHoleGuid) newHole.HoleGuid = Guid.NewGuid();
                    if (string.IsNullOrEmpty(newHole.HoleID)) newHole.HoleID = "XXX" + Nodes.Count;
                    newHole.Layer = LayerManager.LayerByID(2);
                    // Copy the diameter of the last hole if none preset
                    if (newHole.Diameter == 0)
                    {
                        newHole.Diameter = lasthole.Diameter;
                        newHole.DesignDiameter = lasthole.Diameter;
                    }
                    
                    newHole.DrillHole();
                    AddEntity(newHole, false);
                    newHole.Invalidate(UndoOperationType.Add);

                    harnessHoles.Add(newHole);
                    ApplyLoadingRules(harnessHoles, out int holesChanged, out int holesAdded, out int holesRemoved, false);
                    UndoManager.MarkForAddUndo(newHole);
                    (newHole as SPHole).MakeSnapshot(HoleUpdateSource.EBS);
                    // Keeps harness order: the new hole follows lasthole.
                    newHole.InsertInHarnessAfter(lasthole);

                    initPt = newHole.Loading.GetIkonDetByNum(detNum);
                    if (initPt == null)
                    {
                        // Need to add a det here, try and find one already used
                        RMISSelector bestDet = null;
                        ExplResource bestPrimer = null;
                        ISResource bestBooster = null;
                        if (lasthole != null)
                        {
                            // Reuses the det, primer and booster of the last hole's first EBS
                            // point so the new hole matches it.
                            foreach (var id in lasthole.Loading.InitPoints)
                            {
                                if (id.Selector.IsEBS())
                                {
                                    bestDet = id.Selector;
                                    bestPrimer = id.Primer;
                                    bestBooster = id.Drx;
                                    break;
                                }
                            }
                        }                        
                        if (bestDet == null) // Pick the first EBS available
                        {
                            bestDet = Resources.Selectors.FirstOrDefault(x => x.IsEBS());
                        }
                        if (bestDet != null)
                        {
                            initPt = new Galmevo.CommonDesign.InitiationPoint(bestDet, newHole.Length - 0.2)
                            {
                                Primer = bestPrimer,
                                Drx = bestBooster
                            };
                            newHole.Loading.AddInitPt(initPt, 0);
                            if (initPt.Depth < 0.0f)
                            {
                                initPt.Depth = 0.0f;
                            }
                            else
                            {
                                initPt.Depth = initPt.Depth;
                            }
                        }
                    }
                }
            }
            return newHole;
        }

        /// <summary>
        /// Does the actual work of adding a new ignition type in a hole
        /// </summary>
        /// <param name="hole"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        protected override InitiationPoint AddExtraIkonDet(BaseHole hole, int position)
        {
            // The lasthole's HasEBS function should have already been called
            if (!hole.Loading.ContainsEBS()) return null;
            // Depth ordering is enforced so det numbers below follow depth.
            hole.Loading.EnforceDepthOrdering();
            
            InitiationPoint ip;

            // Defaults to 0.2 m above the toe, clamped at the collar for holes shorter than 0.2 m.
            var d = hole.Length - 0.2;  // We want this to be just above the Bottom Det if possible
            if (d < 0) d = 0;     // Ensure 0 or +                     
            if (hole.Loading.NumInitPoints == 0) return null;

            // Position parameter is the order number of the det.
            if (position == 0) // Aka Highest collar det                     
            {
                // Position 0 puts the new det 5 mm shallower than the highest-numbered det.
                ip = hole.Loading.GetIkonDetByNum(hole.Loading.GetNumberIkon());
                if (ip == null) return null;
                d = ip.Depth - 0.005;                    
            }
            else if (position == 1)
            {                
                // Position 1 puts it 5 mm deeper than det 1, because det numbering starts at 1.
                ip = hole.Loading.GetIkonDetByNum(position);
                if (ip == null) return null;
                d = ip.Depth + 0.005;  // Since order of dets starts at 1
            }
            else
            {
                // Any other position puts it 5 mm shallower than det position - 1.
                ip = hole.Loading.GetIkonDetByNum(position - 1);
                if (ip == null) return null;
                d = ip.Depth - 0.005;                 
            }

            // Add the detonator to the hole
            ip = new Galmevo.CommonDesign.InitiationPoint(ip.Selector, 0.0);
            // The det is added at depth 0 and its real depth is set afterwards.
            hole.Loading.AddInitPt(ip, 0);
            ip.Depth = d;
            ip.IsExtraDet = true;
            hole.Invalidate(UndoOperationType.Add);

            return ip;
        }

        /// <summary>
        /// Overridable version of RemoveIkonDet(called after System.Windows.Forms.IWin32Window and uints have been turned into matching objects).
        /// </summary>
        /// <param name="hole"></param>
        /// <param name="detNum">The number of the det in the hole to be removed.  If -1,  deletes all dets.</param>
        /// <returns></returns>
        protected override bool RemoveIkonDet(BaseHole hole, int detNum)
        {
            if (hole == null) return false;
            if (detNum == -1)
            {
                // Deletes in reverse so removing items does not shift the indexes still to be
                // visited.
                for (int i = hole.Loading.InitPoints.Count - 1; i >= 0; i--)
                {
                    hole.Loading.DeleteInitPt(hole.Loading.InitPoints[i]);
                }
                hole.Invalidate(UndoOperationType.Add);
                hole.UpdateLoggingExceptions();
            }
            else
            {
                var ip = hole.Loading.GetIkonDetByNum(detNum);
                if (ip == null) return false;
                // The det's ID is set to undefined before it is taken out of the hole.
                ip.IkonID = ISResource.EBS_UNDEF_ID;
                hole.Loading.DeleteInitPt(ip);
                hole.Invalidate(UndoOperationType.Add);
                hole.UpdateLoggingExceptions();
            }
            return true;
        }

        /// <summary>
        /// Method will determine the number of loaded holes (of a certain loading state) in the selection.
        /// </summary>
        /// <param name="itemSelection"></param>
        /// <param name="loadingState"></param>
        /// <returns></returns>
        public int NumberOfLoadedHoles(ItemSelection itemSelection, LoadingStateType loadingState)
        {
            IEnumerable<SPHole> processHoles;
            switch (itemSelection)
            {
                default:
                    processHoles = _Nodes.OfType<SPHole>();
                    break;
                case ItemSelection.Selected:
                    processHoles = _Nodes.OfType<SPHole>().Where(x => x.Selected);
                    break;
                case ItemSelection.Visible:
                    processHoles = _Nodes.OfType<SPHole>().Where(x => x.IsVisible());
                    break;
            }

            switch (loadingState)
            {
                default:
                    // A hole counts as loaded when its last available design loading is not empty;
                    // a hole with no loading counts as empty.
                    return processHoles.Count(x => !(x.AvailableDesignLoadings().LastOrDefault()?.Loading.IsEmpty ?? true));

                case LoadingStateType.UpdatedDesign:
                    return processHoles.Count(x => !(x.AvailableUpdatedLoadings().LastOrDefault()?.Loading.IsEmpty ?? true));

                case LoadingStateType.Actual:
                    return processHoles.Count(x => !x.ActualLoading.IsEmpty);
            }
        }

        /// <summary>
        /// Overriden to update consumption info, ie number of keyed holes
        /// </summary>
        /// <param name="consumption"></param>
        /// <param name="itemSelection"></param>
        /// <param name="loadingState">LoadingState to init the consumption object</param>
        public override void UpdateConsumption(RMConsumption consumption, ItemSelection itemSelection, LoadingStateType loadingState, bool includeBlastLevel)
        {
            base.UpdateConsumption(consumption, itemSelection, loadingState, includeBlastLevel);

            foreach (var userRes in _BlastOutcomes.Resources)
            {
                userRes.UpdateConsumption(consumption, 0);
            }

            // Plan-level accessories are added only for actual loading and only when blast-level
            // items are requested.
            if (includeBlastLevel && loadingState == LoadingStateType.Actual && _CosmosPlanLevelAccessories != null)
            {
                _CosmosPlanLevelAccessories.UpdateConsumption(consumption);
            }
        }

        /// <summary>
        /// Overriden to update consumption info, ie number of keyed holes
        /// </summary>
        /// <param name="consumption"></param>
        /// <param name="selectedOnly"></param>
        public override void UpdateConsumption(RMConsumption consumption, bool selectedOnly)
        {
            base.UpdateConsumption(consumption, selectedOnly);

            foreach (var userRes in _BlastOutcomes.Resources)
            {
                userRes.UpdateConsumption(consumption, 0);
            }
        }

        /// <summary>
        /// Finds a yellow polyline used for vibration reporting.
        /// </summary>
        /// <param name="errorMsg">Outputs an error message if there is a problem with the boundary.</param>
        /// <returns>The PolylineClass object that draws the yellow boundary, or null on error</returns>
        public PolylineClass FindVibrationBoundary(out string errorMsg)
        {
            errorMsg = "";
            var boundaryLayer = LayerManager.LayerByID(28);
            // No boundary layer defined - return nothing. Vib window will always pad 25m from burden point.
            if (boundaryLayer == null)
            {
                errorMsg = StrResources.stVibNoBoundsLayer;
                return null;
            }
            PolylineClass selected = null;
            foreach (var e in Entities())
            {
                // Only Outline polylines on the boundary layer count. Exactly one is allowed, and
                // a second one returns null with an error.
                if (e.Layer.Equals(boundaryLayer) && e is PolylineClass && (e as PolylineClass).PolylineType == PolylineClassType.Polygon)
                {
                    if (selected != null)
                    {
                        errorMsg = StrResources.stVibMoreThanOneBoundary;
                        return null;
                    }
                    selected = e as PolylineClass;
                }
            }

            // With no boundary found, null is returned with a message.
            if (selected == null)
                errorMsg = StrResources.stVibNoBoundaryDefined;

            return selected;
        }

        void SetDefaultBackfillRID()
        {
            // An existing backfill setting is kept. Otherwise the first backfill pick-list item
            // whose resource name matches is used.
            if (!string.IsNullOrEmpty(SPDesignData.BackfillRID)) return;
            var items = _PickListMgr.GetPickList(RMPickListMgr.GetBackFill, false, false);
            foreach (var pl in items.Items)
            {
                var res = _RMSelectorMgr.GetResource(pl.XRID);
                if (res.Name == "Stemming" || res.Name == "Taco detritus")
                {
                    SPDesignData.BackfillRID = pl.XRID; break;
                }
            }
        }

        protected void GetMinSpacingAndBurden(bool useBoretrak, bool selectedOnly)
        {
            // This is the longest hole length. With no holes it stays at MinValue and the slicing
            // loop never runs.
            var maxCollarDepth = double.MinValue;
            foreach (SPHole hole in Holes())
            {
                maxCollarDepth = Math.Max(maxCollarDepth, hole.Length);
                if (!hole.AverageCalculated) hole.CalculateAverageHoleData(hole.HasBoretrakData());
                // 9999 marks "no value found yet". Every hole is reset on each run so old minima
                // do not carry over, and leftovers become -1 at the end.
                hole.AverageData.MinLeftSpacing = 9999d;
                hole.AverageData.MinLeftSpacingDepth = 0d;
                hole.AverageData.MinRightSpacing = 9999d;
                hole.AverageData.MinRightSpacingDepth = 0d;
                hole.AverageData.MinBurden = 9999d;
                hole.AverageData.MinBurdenDepth = 0d;
            }

            // For longer holes we can step down a bit faster
            var stepDown = Math.Max(UserSettings.StepDownHole, maxCollarDepth / 20);  
            var step = 0d;

            while (step <= maxCollarDepth)
            {
                var hidToDel = new Dictionary<SPHole, int>();
                // A fresh triangulation is built at each depth; hidToDel is filled with each hole
                // and its index in that triangulation.
                var delaunay = new SPBHoleDelaunay(GetHoleList(), step, hidToDel);

                foreach (var item in hidToDel)
                {
                    var hid = item.Key;
                    var nextIndex = item.Value;
                    // selectedOnly limits only which holes are updated. The triangulation still
                    // uses every hole, so unselected holes still count as neighbours.
                    if (selectedOnly && !item.Key.Selected) continue;

                    SPMarkoutRecord marks = new SPMarkoutRecord();
                    if (delaunay.GetMarkOut2(nextIndex, hid.SliceDir, out double foreBurden, out double backBurden, out double leftSpace, out double rightSpace, out double distToNearestHole, out int nnHIndex))
                    {
                        marks.FBurden = foreBurden;
                        marks.BBurden = backBurden;
                        marks.LSpace = leftSpace;
                        marks.RSpace = rightSpace;
                        marks.NearestHoleDistance = distToNearestHole;
                        marks.NearestHoleIndex = nnHIndex;
                    }
                    // Only positive values count. A failed GetMarkOut2 leaves marks unset, and
                    // that slice then cannot lower the minimum.
                    if (marks.FBurden < hid.AverageData.MinBurden && marks.FBurden > 0)
                    {
                        hid.AverageData.MinBurden = marks.FBurden;
                        hid.AverageData.MinBurdenDepth = step;
                    }
                    if (marks.LSpace < hid.AverageData.MinLeftSpacing && marks.LSpace > 0)
                    {
                        hid.AverageData.MinLeftSpacing = marks.LSpace;
                        hid.AverageData.MinLeftSpacingDepth = step;
                    }
                    if (marks.RSpace < hid.AverageData.MinRightSpacing && marks.RSpace > 0)
                    {
                        hid.AverageData.MinRightSpacing = marks.RSpace;
                        hid.AverageData.MinRightSpacingDepth = step;
                    }
                }
                // Keeps the UI responsive across many triangulations. Events can run in the middle
                // of this loop.
                Application.DoEvents();
                step += stepDown;
            }
            // Do a check for any holes which have excessive value
            foreach (SPHole hole in Holes())
            {
                // -1 means no positive burden or spacing was found at any depth.
                if (hole.AverageData.MinBurden == 9999d) hole.AverageData.MinBurden = -1d;
                if (hole.AverageData.MinLeftSpacing == 9999d) hole.AverageData.MinLeftSpacing = -1d;
                if (hole.AverageData.MinRightSpacing == 9999d) hole.AverageData.MinRightSpacing = -1d;
            }
        }

        /// <summary>
        /// Returns true if the vibration prediction was made with the current timing.
        /// </summary>
        public bool VibrationPredictionIsValid()
        {
            MemoryStream ms;
            int nTravs, nNodes;
            WriteTimingLinkedList(out ms, out nTravs, out nNodes,false,0);
            // The CRC reads from the current position, so the stream must be rewound after
            // writing.
            ms.Position = 0;
            // Any change to timing changes the serialized linked list and its CRC, so a mismatch
            // means the stored prediction is out of date.
            return _EnvironmentalModelling.Vibration._LinkedListCrc == Crc32.CalculateCRC(ms);
        }

        public bool AirblastPredictionIsValid()
        {
            MemoryStream ms;
            int nTravs, nNodes;
            WriteTimingLinkedList(out ms, out nTravs, out nNodes, false, 0);
            // The stream is rewound for the same reason as in the vibration check; the stored CRC
            // is airblast-specific.
            ms.Position = 0;
            return _EnvironmentalModelling.Airblast._LinkedListCrc == Crc32.CalculateCRC(ms);
        }

        /// <summary>
        /// Returns the total volume of a particular hole in the collection of nodes
        /// </summary>
        /// <param name="holeGuid"></param>
        /// <returns></returns>
        public double HoleVolume(Guid holeGuid)
        {
            return FindHoleByGUID(holeGuid)?.BlastedVolume() ?? 0;
        }

        /// <summary>
        /// Override of the base class method, adds extra work to overcome the issue of collars.
        /// </summary>
        public override List<EVPolyline> MakeBlastBounds(bool collarOnly)
        {
            // Will fail if we have a single isolate hole in the pattern (not attached to any others)
            var allCoords = GetActiveHoleList().Select(x => x.Coords);
            // Toe points are added so the bound covers the footprint of inclined holes as well as
            // collars.
            if (!collarOnly) allCoords = allCoords.Concat(GetActiveHoleList().Select(x => x.ToePt));            

            // With diameter in millimetres this is 30 diameters in metres: 89 mm gives 2.67 m.
            // With no holes the library default extent is used.
            var minManChord = Holes().FirstOrDefault()?.Diameter * 30 / 1000 ?? EVVoronoiArea.DEF_MIN_EXTENT;                
            var area = EVVoronoiArea.GetBlastBoundary(allCoords, minManChord);
            // A null area is passed on as null, not as an empty list.
            if (area == null) return null;      //There is an error

            return area.Select(x => new EVPolyline(true, x)).ToList();
        }
    }
}
