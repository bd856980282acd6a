/*
 * Extends the tunnel blast with volume and powder-factor figures, adding profiles and cuts, hole
 * creation and loading-rule edits, and template and tunnel-scan file I/O. Edits that add or change
 * entities open an undo transaction, mark each entity for undo, commit, then refresh views and
 * flag the blast dirty. The project is updated after profiles and cuts are added, and fixed layer
 * IDs place each entity type: 2 for collars, 12 for baselines, 30 for profiles and 31 for cuts.
 * Loading edits save each hole's initiator times, and optionally its initiators, before a change
 * and restore them afterwards so that timing survives the reload.
 */
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Forms;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using Galmevo.RMLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Printing;
using Galmevo.SPCommon.Vibration;
using Galmevo.SPReporting;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Forms;
using Galmevo.SPTunnels.Properties;
using Galmevo.SPTunnels.Tools;
using QuateLio;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Galmevo.CommonDesign.Interfaces;

namespace Galmevo.SPTunnels
{
    public partial class SPTBlast : SPBaseBlast, IBlastContext, QuateLio.IBaseBlastContext, IModuleAppSettings, IScalePrint, IReportDataGenerator,
        ITimingCalculation, IBaseTunnelOwner, IHoleVisibilityOwner, IEdevOwner, ITieOwner, IVoidCalculatorOwner,
        IPowderFactorOwner, ISurfaceMgr, IPrintManagerTitleSource, IMonitorPointOwner
    {
        // called when the the blast file on disk is re-opened into memory
        public override void AfterLoading(bool attach)
        {
            // some harnesses may have edevs that required hole data that was not available
            // when the edev was loaded; re-connect those edevs
            foreach (SPTHarness harness in Harnesses)
                harness.AfterLoad();

            // in the SPCommon afterloading, it calls UpdateTiming which may require driftress etc
            // that require the things linked from harnesses and alike
            base.AfterLoading(attach);

            // Design data and the resource selector pack are finalised only after the base reload,
            // so they see the re-linked harnesses and the updated timing.
            _DesignData.AfterLoad();

            _RMSelectorMgr.Pack();
        }

        /// <summary>
        /// Blast volume is the required advance times the profile area, and excavated volume scales
        /// that by the percent advance. For example, advance 4 and area 20 give 80, and 90 percent
        /// gives 72. Both outputs stay 0 when there is no profile.
        /// </summary>
        public void CalculateBlastVolume(out double blastVolume, out double excavatedVolume)
        {
            blastVolume = 0;
            excavatedVolume = 0;
            
            if ((Profile == null))
                return;

            blastVolume = RequiredAdvance * Profile.ProfileArea;
            excavatedVolume = blastVolume * _PercentAdvance / 100D;
        }

        /// <summary>
        /// calculates the volume of a blast as the polygon boundary of all holes; but uses the profile area if no holes
        /// </summary>
        public double BlastVolume()
        {
            // The profile-based volume is computed first so that it can serve as the fallback in
            // both early cases below.
            double ba = _Profile == null ? 0 : RequiredAdvance * _Profile.ProfileArea;
            if (HoleCount == 0)
                return ba;

            // The hull is built over every collar and every toe, so n holes supply 2n points.
            double bb = EV3DConvexHull.Calculate3DVolumeFromHull(AllCollarsAndToes());
            // A hull result whose magnitude is under 0.1, as when all collars and toes lie nearly
            // in one plane, is treated as degenerate and replaced by the profile volume. Otherwise
            // the hull value is returned unchanged, sign included.
            return Math.Abs(bb) < 0.1 ? ba : bb;
        }

        /// <summary>
        /// Returns the volume by total holes area
        /// </summary>
        /// <returns></returns>
        public double BlastVolumeByHoles()
        {
            // Holes are not consulted: the result is the same advance-times-profile-area figure as
            // CalculateBlastVolume, and 0 when there is no profile.
            if (_Profile != null)
                return RequiredAdvance * _Profile.ProfileArea;
            return 0;
        }

        public string[] ResourceUsage()
        {
            // Takes the resource ID of every consumption key, drops repeats and sorts them, so
            // each resource used appears once in a stable order.
            return this._ConsumptionCalc.Result.Consumption.Keys.Select(x => x.RID).Distinct().OrderBy(x => x).ToArray();
        }

        /// <summary>
        /// Enumerates all collar and toe points
        /// </summary>
        /// <returns></returns>
        private IEnumerable<T3DVector> AllCollarsAndToes()
        {
            // Yields collar then toe for each hole, in hole order.
            foreach (SPTHole hole in Holes())
            {
                yield return hole.Coords;
                yield return hole.ToePt;
            }
        }

        #region Porject Methods

        /// <summary>
        /// Processes the <see cref="SPTWorldCoordinates"/> array to get the optimum
        /// local coordinate tranformation from them.
        /// </summary>
        public void SplitWorldCoordinates(SPTProject project)
        {
            // now update the SPTProject so that the new blast has a com ca o,ca 1 etc.
            project.TunnelCoordinates.AssignFromWorld(_WorldCoordinates);

            //  now fix the local coordinates so that the most used com is set to zero
            project.TunnelCoordinates.GetValidTransform(_BlastCoordinates);
        }

        #endregion

        /// <summary>
        /// Matches on the simple assembly name, the text before the first comma of the full name,
        /// lowercased. For example, "Galmevo.SPTunnels, Version=…" becomes "galmevo.sptunnels",
        /// which contains "galmevo" and is accepted. Other names must equal one of the listed short
        /// names exactly.
        /// </summary>
        public override bool CheckAssemblyForLoad(Assembly asm)
        {
            string[] parts = asm.FullName.Split(',');
            string name = parts[0].ToLower();

            if ((name.Contains("shotplus")) || (name.Contains("shotplust")) || (name.Contains("calnoza")) || (name.Contains("galmevo")))
                return true;

            if (name == "rmlibrary")
                return true;

            if ((name == "evlibrary") || (name == "commondesign") || (name == "spcommon") || (name == "sptunnels"))
                return true;

            return false;
        }

        /// <summary>
        /// Applies the same name rules without needing an instance, so ReadTunnelScanFromExisting
        /// can hand it to the XML reader before any blast is loaded.
        /// </summary>
        public static bool StaticCheckAssemblyForLoad(Assembly asm)
        {
            string[] parts = asm.FullName.Split(',');
            string name = parts[0].ToLower();

            if ((name.Contains("shotplus")) || (name.Contains("shotplust")) || (name.Contains("calnoza")) || (name.Contains("galmevo")))
                return true;

            if (name == "rmlibrary")
                return true;

            if ((name == "evlibrary") || (name == "commondesign") || (name == "spcommon") || (name == "sptunnels"))
                return true;

            return false;
        }

        // Called when the native loading rule editor is called, to show rules for the whole blast
        public override void EditRules()
        {
            // The blast is marked dirty only when the dialog reports a change.
            if (frmEditOldLoadingRules.Execute(AppUtils.MainForm, LoadingRules, UndoManager, false, DefaultLoadingDiameter, DefaultLoadingLength, 0))
                IsDirty = true;
        }

        /// <summary>
        /// returns a count of how many holes of each type there are in the blast; the index corrsponds directly to the node indices
        /// in the AddGoldets drop list
        /// </summary>
        public int[] CountHolesByType()
        {
            // The array is sized by the number of hole type names and indexed directly by each
            // hole's HoleType. Every hole type must therefore lie in 0 to Count-1, or the indexing
            // throws.
            int[] result = new int[_SPTHoleTypeNames.Count];
            foreach (BaseNode node in _Nodes)
                if (node is BaseHole)
                {
                    BaseHole hole = node as BaseHole;
                    result[hole.HoleType]++;
                }
            return result;
        }

        // initializes the compact list of layers to be used by this blast
        protected override void MakeDefaultLayers()
        {
            // Layer setup is delegated so that all tunnel layers, including the fixed IDs used
            // below, are present before entities are added.
            SPLayerDefs.EnsureSPTLayersPresent(LayerManager);
        }

        public void AddProfile(TunnelProfileObject profile)
        {
            // The profile goes on layer 30, which is made visible before the undo transaction
            // opens.
            profile.Layer = LayerManager.LayerByID(30);
            profile.Layer.Visible = true;
            UndoManager.BeginTransaction(strResources.stAddProfile);
            // add the special layer
            bool invalidate = false;
            // AddEntity is told not to invalidate. MarkForAddUndo then records the addition inside
            // the transaction so that undo can remove the profile.
            AddEntity(profile, invalidate);
            UndoManager.MarkForAddUndo(profile);
            UndoManager.CommitTransaction();

            RefreshViews();
            // The project's blast summary is refreshed after the views, so it reflects the added
            // profile.
            _Project.UpdateBlastSummary(this);
        }

        public void AddProfile(SPTProfileOwner profile)
        {
            // Unlike the single-object overload, this one also flags the blast dirty and notifies
            // the project manager.
            UndoManager.BeginTransaction(strResources.stAddCustomProfile);
            AddProfileInternal(profile);
            UndoManager.CommitTransaction();

            RefreshViews();
            IsDirty = true;
            _Project.UpdateBlastSummary(this);
            NotificationMgr.PostNotification(new NotificationUpdateProjectManager());
        }

        //This function is used by TunnelImageForm 
        public void AddProfileInternal(SPTProfileOwner profile)
        {
            // Registers the owner with the project under this blast's GUID before its entities are
            // copied. The MarkForAddUndo calls below rely on an undo transaction opened by the
            // caller, as AddProfile does.
            _Project.AddProfile(profile, BlastHeader.Guid);

            // now it's time to clone the profile object and insert it
            foreach (BaseEntity entity in profile.Entities())
            {
                // the user can create custom profiles within the galmevo system, which we would like to distinguish and copy
                if (entity is SPTCustomProfileObject)
                {
                    // copy placeholder polyobject info
                    TunnelProfileCustom placeholder = new TunnelProfileCustom();
                    // Custom profiles are rebuilt as TunnelProfileCustom objects from their
                    // polygon data rather than cloned. Each is placed on layer 30 and tagged with
                    // this blast's GUID.
                    placeholder.CreateProfileFromPolyObject(entity as SPTCustomProfileObject);

                    placeholder.Layer = LayerManager.LayerByID(30);
                    placeholder.Layer.Visible = true;
                    placeholder.OwnerID = this.BlastHeader.Guid;

                    AddEntity(placeholder);
                    UndoManager.MarkForAddUndo(placeholder);

                    this.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
                }
                else // this is an galmevo designed profile with marker2marker data
                {
                    // Other entities are cloned and detached from their owner. Their layer is
                    // looked up by ID in this blast's layer manager, so the clone uses this
                    // blast's layer object and not the source's.
                    var profileEntity =
                        (BaseEntity)entity.Clone();
                    profileEntity.Owner = null;
                    profileEntity.Layer = LayerManager.LayerByID(entity.Layer.ID);
                    profileEntity.Layer.Visible = true;

                    if (profileEntity is TunnelProfileObject)
                        (profileEntity as TunnelProfileObject).OwnerID = this.BlastHeader.Guid;
                    AddEntity(profileEntity);
                    UndoManager.MarkForAddUndo(profileEntity);
                    this.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);

                    if (profileEntity is TunnelProfileObject)
                    {
                        // when the Galmevo profiles are introduced into the blast datafile, add a baseline between its markers
                        var tObj = profileEntity as TunnelProfileObject;
                        // Each profile object gets a baseline on layer 12 joining its left and
                        // right markers, with default baseline design data.
                        SPTBaseline baseline =
                            new SPTBaseline(tObj.LeftMarker, tObj.RightMarker,
                                new SPTBaselineDesignData());
                        baseline.Layer = LayerManager.LayerByID(12);
                        AddEntity(baseline);
                        UndoManager.MarkForAddUndo(baseline);
                        this.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
                    }
                }
            }
        }

        internal double GetTotalExplosives()
        {
            // Sums the explosive weight of every tunnel hole that has a loading; holes without a
            // loading add nothing.
            double be = 0;
            foreach (BaseHole hole in Holes())
            {
                if (hole is SPTHole)
                {
                    var h = hole as SPTHole;
                    if (h.Loading != null)
                        be += h.Loading.ExplosiveWeight;
                }
            }
            return be;
        }

        internal double GetPowderFactor()
        {
            // The powder factor is total explosive weight divided by profile area times required
            // advance. For example, 240 kg over area 20 and advance 4 (volume 80) gives 3.
            var fa = Profile == null ? 0 : Profile.ProfileArea;
            var ba = fa * RequiredAdvance;
            return GetTotalExplosives() / ba;
        }

        internal double GetEnergyFactor()
        {
            // The energy factor uses the same volume as GetPowderFactor, but sums explosive energy
            // instead of weight.
            var fa = Profile == null ? 0 : Profile.ProfileArea;
            var ba = fa * RequiredAdvance;

            double be = 0;
            foreach (BaseHole hole in Holes())
            {
                if (hole is SPTHole)
                {
                    var h = hole as SPTHole;
                    if (h.Loading != null)
                        be += h.Loading.ExplosiveEnergy;
                }
            }
            return be / ba;
        }

        public void AddCut(SPTCutOwner cutOwner, T3DVector coords)
        {
            // A null owner adds nothing and changes no state.
            if (cutOwner == null)
                return;

            // The cut's resources are merged into the blast first, so the loading rules re-bound
            // to the resource manager below can see them.
            Resources.MergeSelectorsAndResources(cutOwner.Resources);

            // Cut entities share layer 31, which is forced visible before the cut object is built.
            ILayer layer = LayerManager.LayerByID(31);
            layer.Visible = true;
            SPTCutObject cut = CutFromOwner(cutOwner, coords, layer);

            LoadingRules.SetNewManager(Resources);

            // Records which cut owner this blast now uses; the project is told about the owner
            // only after the undo transaction commits.
            _CutGuid = cutOwner.Guid;

            UndoManager.BeginTransaction(strResources.stUndoAddCut);
            AddEntity(cut);
            UndoManager.MarkForAddUndo(cut);

            UndoManager.CommitTransaction();
            cut.InvalidateDisplay();
            RefreshViews();
            IsDirty = true;

            _Project.AddCut(cutOwner);
            NotificationMgr.PostNotification(new NotificationUpdateProjectManager());
        }

        private SPTCutObject CutFromOwner(SPTCutOwner cutOwner, T3DVector coords, ILayer layer)
        {
            // A new cut object at the insertion point acts as the group that holds copies of the
            // owner's entities.
            var res = new SPTCutObject(coords, layer);

            // now create the other entities
            foreach (BaseEntity entity in cutOwner.Entities())
            {
                // Only entities that report they can be grouped are copied; all others are
                // skipped.
                if (entity.CanGroup())
                {
                    var cutEntity =
                        (BaseEntity)entity.Clone();

                    // make sure the layers that the entties are on also exist
                    ILayer entityLayer = null;
                    // Layer ID 0 marks a custom layer, matched by name. If no such layer exists,
                    // it is created in import group 101 with labels hidden.
                    if (entity.Layer.ID == 0)
                    {
                        // it is a custom layer
                        entityLayer = LayerManager.LayerByName(entity.Layer.Name);
                        if (entityLayer == null)
                        {
                            ILayerGroup grp = LayerManager.EnsureGroupExists(101, strResources.stImportLayerGroup, 800);
                            entityLayer = grp.CreateLayer(0, entity.Layer.Name);
                            entityLayer.ShowLabels = false;
                        }
                    }
                    else
                        entityLayer = LayerManager.LayerByID(entity.Layer.ID);

                    cutEntity.Layer = null;
                    cutEntity.Layer = entityLayer;
                    cutEntity.Owner = this;

                    // Each copy is added to the cut and grouped with it, then shifted by the
                    // insertion point. For example, a point at (1,2,0) with coords (100,50,3)
                    // becomes (101,52,3). Coordinate-list entities have every point shifted.
                    res.AddEntity(cutEntity);
                    cutEntity.Group = res;
                    // adjust entities to the new coordinates if possible
                    // - ICoordinates
                    if (cutEntity is ICoordinate)
                        (cutEntity as ICoordinate).Coords.AddVector(coords);
                    // - ICoordinateList
                    else if (cutEntity is ICoordinateList)
                        foreach (T3DVector c in (cutEntity as ICoordinateList).CoordsList)
                            c.AddVector(coords);

                    // After the shift, holes take the source diameter and have their collar Z
                    // reset to 0. AfterMove then recomputes the hole, and SetNewManager ties it to
                    // this blast.
                    if (cutEntity is SPTHole)
                    {
                        // we have to specially add this last bit... 
                        // and also clear out the z coordinate
                        (cutEntity as SPTHole).Diameter = (entity as SPTHole).Diameter;
                        (cutEntity as SPTHole).Coords.Z = 0;

                        // ... because it is meant to be a surface hole ...
                        (cutEntity as SPTHole).AfterMove();


                        // ... and we probably have to have the hole assigned to the blast, rather than the project
                        (cutEntity as SPTHole).SetNewManager(this);
                    }

                    // Dimensions, text and simple text also have Z reset to 0 after the shift, so
                    // they lie on the face plane. A dimension's first two points are reset.
                    if (cutEntity is EVDimensionClass)
                    {
                        (cutEntity as EVDimensionClass).CoordsList[0].Z = 0;
                        (cutEntity as EVDimensionClass).CoordsList[1].Z = 0;
                    }
                    if (cutEntity is SimpleText)
                    {
                        (cutEntity as SimpleText).Coords.Z = 0;
                    }
                    if (cutEntity is TextClass)
                    {
                        (cutEntity as TextClass).Coords.Z = 0;
                    }
                    // Circles refresh their location from the shifted coordinates.
                    if (cutEntity is CircleClass)
                    {
                        (cutEntity as CircleClass).UpdateLocation();
                    }
                }
            }

            return res;
        }

        // Called when the rules are to be applied to the loaded holes either selected or whole blast
        public override void ApplyRules()
        {
            // The dialog supplies the all-or-selected choice and the retain-timing flag. Nothing
            // happens if it is cancelled.
            if (frmAllOrSelectedDlg.Execute(AppUtils.MainForm,
                strResources.stLoadAllHoles, strResources.stHoles, out var loadAllHoles, out var retainTiming))
            {
                UndoManager.BeginTransaction(strResources.stUndoApplyRules);
                // All holes are processed inside one undo transaction with per-hole undo marks.
                // The result message then reports holes processed against holes successfully
                // loaded.
                ApplyRules(loadAllHoles, out int holeCount, out int successCount, out int unprogrammedEBSInitCount, true, retainTiming);
                UndoManager.CommitTransaction();
                RefreshViews();
                MessageBoxEnh.Show(string.Format(strResources.stApplyRulesResult, holeCount, successCount));
            }
        }

        public override void ApplyRules(bool allHoles, out int holeCount, out int successCount,
            out int unprogrammedEBSInitCount, bool provUndo, bool retainTiming)
        {
            holeCount = 0;
            successCount = 0;
            unprogrammedEBSInitCount = 0;

            // With allHoles false, only selected tunnel holes are processed.
            foreach (SPTHole hole in _Nodes.OfType<SPTHole>().Where(x => allHoles || x.Selected))
            {
                holeCount++;

                if (provUndo)
                    UndoManager.MarkForEditUndo(hole);

                // Initiator times are always saved; initiators are saved only when retaining
                // timing. Both are restored, initiators first, only when the rules apply
                // successfully. A failed hole is not restored or counted, but the blast is still
                // marked dirty.
                hole.SaveInitiatorTimes();
                if (retainTiming)
                    hole.SaveInitiators();

                if (LoadingRules.ApplyRules(hole.Loading, hole, true, true, out _, out _))
                {
                    if (retainTiming)
                        hole.RestoreInitiators(false);
                    hole.RestoreInitiatorTimes();
                    hole.Invalidate(QuateLio.UndoOperation.UndoOperationType.Edit);
                    successCount++;
                    hole.UpdateGolddetsAfterEdit(provUndo);
                }
                IsDirty = true;
            }
            // When timing is retained, delay times and hole timing are recalculated once after
            // every hole has been processed.
            if (retainTiming)
            {
                EdevManager.CalcDelayTimes();
                UpdateHoleTiming();
            }
        }

        public override void Notification(NotificationMessage anObject)
        {
            if (anObject is NotifyHoleVisibilityChanged)
            {
                // Collars on layer 2 are switched on only when the message asks for them. Layer
                // properties are invalidated in either case.
                if ((anObject as NotifyHoleVisibilityChanged).TurnOnCollars)
                {
                    var ls = LayerManager.LayerByID(2);
                    if (ls != null)
                        if (ls.Visible == false)
                            ls.Visible = true;
                }
                Invalidate(SPInvalidationSet.INVLD_LAYERPROPS);
                RefreshViews();
            }
            else if (anObject is NotifyProductLengthsUpdate)
            {
                // A product-length change recalculates every node, then marks quantities stale.
                foreach (BaseNode node in _Nodes)
                {
                    node.UpdateProductLength();
                }

                IsDirty = true;

                Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
                RefreshViews();
            }
            else if (anObject is Notify_SelectorChg)
            {
                // A selector change updates the selector and redraws; nothing is marked dirty.
                UpdateSelector();
                RefreshViews();
            }
        }

        public override void UpdateConsumption(RMConsumption consumption)
        {
            base.UpdateConsumption(consumption);
        }

        /// <summary>
        /// The drill floor is the blast's end plane, and the drill bench is its face plane.
        /// </summary>
        public ISurface DrillFloor
        {
            get
            {
                return _EndPlane;
            }
        }

        public ISurface DrillBench
        {
            get
            {
                return _FacePlane;
            }
        }

        #region SPCommon

        /// <summary>
        /// The design data is cast with "as", so data of any other type reaches the typed overload
        /// as null.
        /// </summary>
        protected override BaseHole MakeHoleAtPoint(T3DVector p, object holeData)
        {
            return MakeHoleAtPoint(p, holeData as SPTHoleDesignData);
        }

        SPTHole MakeHoleAtPoint(T3DVector p, SPTHoleDesignData holeData, bool collarKnown = false)
        {
            // The new hole goes on layer 2 and takes the next hole ID from the design data. That
            // counter is then advanced one step through ChangeHoleIDHole, so successive calls
            // yield successive IDs.
            SPTHole result = new SPTHole(p, holeData);
            result.Layer = LayerManager.LayerByID(2);
            result.HoleID = SPDesignData.NextHoleID;
            SPDesignData.NextHoleID = BaseHole.ChangeHoleIDHole(result.HoleID, 1);

            result.CollarKnown = collarKnown;
            result.DrillHole();

            return result;
        }

        public override BaseHole CreateHole(T3DVector p, IHoleDesignData holeData)
        {
            // Unlike MakeHoleAtPoint, no layer or hole ID is assigned, and the hole is not
            // drilled.
            return new SPTHole(p, holeData as SPTHoleDesignData);
        }

        public override bool GetHoleDesignData(out IHoleDesignData holeDataObject, bool useRules = false)
        {
            // A cancelled dialog returns false with null data.
            if (frmDefaultSPTHoleProps.Execute(AppUtils.MainForm, out SPTHoleDesignData hd))
            {
                holeDataObject = hd;
                return true;

            }
            holeDataObject = null;
            return false;
        }

        protected void AddHolesAlongCircle(object holeData, CircleClass circle, int numHoles, double startAngle, frmAddHolesToLines.CircleAngleMode circleAngleMode)
        {
            // Zero holes returns before any undo transaction is opened.
            if (numHoles == 0)
                return;

            UndoManager.BeginTransaction(strResources.stAddHolesToCircle);

            // Holes are spaced evenly by 2π/numHoles from the start angle, at Z 0. For example, 4
            // holes starting at π/2 sit at π/2, π, 3π/2 and 2π: the top, left, bottom and right of
            // the circle.
            var angle = startAngle;
            T3DVector v = new T3DVector();
            for (int i = 0; i < numHoles; i++)
            {
                v.AssignValues(circle.Coords.X + circle.Radius * Math.Cos(angle), circle.Coords.Y + circle.Radius * Math.Sin(angle), 0);
                var h = MakeHoleAtPoint(v, holeData);
                // π/2 minus the angle turns a counter-clockwise angle from +X into a bearing from
                // +Y. For example, a hole at angle 0 (east of the centre) gets bearing π/2 and
                // points away from the centre. Inwards adds π. Other modes keep the created
                // bearing, and the slice direction follows the bearing.
                if (circleAngleMode == frmAddHolesToLines.CircleAngleMode.Outwards)
                    h.Bearing = (Math.PI / 2) - angle;
                else if (circleAngleMode == frmAddHolesToLines.CircleAngleMode.Inwards)
                    h.Bearing = (Math.PI * 1.5) - angle;
                h.SliceDir = h.Bearing;

                // The hole is drilled again once added, then invalidated and selected, so every
                // new hole ends up selected.
                AddEntity(h, false);
                h.DrillHole();
                UndoManager.MarkForAddUndo(h);
                h.Invalidate(QuateLio.UndoOperation.UndoOperationType.Edit);

                h.Selected = true;
                angle = angle + ((2 * Math.PI) / numHoles);
            }

            UndoManager.CommitTransaction();
            // The collar layer is shown so that the new holes are visible.
            LayerManager.LayerByID(2).Visible = true;

            XtraMessageBox.Show(string.Format(strResources.stHolesAdded, numHoles));
            RefreshViews();
        }

        public override void AddHolesAlongSelectedLines()
        {
            CircleClass circle = null;
            PolylineClass polyline = null;

            // Only the last selected entity is kept. The count check that follows ensures exactly
            // one entity was selected and that it is a circle or polyline.
            foreach (BaseEntity entity in Selected())
            {
                circle = entity as CircleClass;
                polyline = entity as PolylineClass;
            }

            if ((SelectionCount != 1) || ((circle == null) && (polyline == null)))
            {
                XtraMessageBox.Show(strResources.stYouMustSelectOneLineOrCircle);
                return;
            }

            // get the hole design data
            IHoleDesignData holeDataObject;
            if (!GetHoleDesignData(out holeDataObject))
                return;

            // get the number of holes to be added and the desired minimum spacing
            int numHoles;
            double spacing;
            double startAngle;
            frmAddHolesToLines.CircleAngleMode circleAngleMode;
            // The dialog is told whether a circle is used, the radius, the line length, and
            // whether the path is closed. The closed flag is true for polygons and for circles.
            if (frmAddHolesToLines.Execute(AppUtils.MainForm, 
                circle != null,
                circle == null ? 0 : circle.Radius, 
                polyline == null ? 0 : polyline.LineLength(), 
                (polyline == null) || (polyline.PolylineType == PolylineClassType.Polygon), 
                out numHoles, 
                out spacing, 
                out startAngle, 
                out circleAngleMode))
            {
                if (circle != null)
                {
                    // The dialog's start angle is converted by π/2 minus the value, so 0 places
                    // the first hole at the top of the circle. Polylines instead go to the base
                    // method with the spacing, and the hole count is not passed.
                    AddHolesAlongCircle(holeDataObject, circle, numHoles, (Math.PI / 2) - startAngle, circleAngleMode);
                    return;
                }
                base.AddHolesAlongSelectedLines(holeDataObject, spacing);
            }
        }

        #endregion

        #region Template

        public static SPTTunnelScan ReadTunnelScanFromExisting(DataFileMgr mgr, Guid guid)
        {
            // The global blast context points at a temporary blast while reading, so that objects
            // built by the reader attach to it. The finally block restores the previous context
            // even if reading throws.
            IBlastContext oldContext = BlastContext.Context;
            try
            {
                SPTBlast blast = new SPTBlast(false, false, 0);
                BlastContext.Context = blast;

                // The data file is found at Blasts\{GUID in braces}\SPTunData.Xml inside the file
                // manager. The :B format supplies the braces.
                var folderName = $@"Blasts\{guid:B}\";
                var dataName = $@"{folderName}SPTunData.Xml";

                var mem = mgr.GetStream(dataName);
                XmlExtendedReader rdr = new XmlExtendedReader(mem);
                // Only classes from assemblies accepted by StaticCheckAssemblyForLoad are
                // registered for reading.
                rdr.AddDefaultClasses(StaticCheckAssemblyForLoad);
                rdr.ReadRoot(blast);
                rdr.Close();
                mem.Close();

                // A clone of the scan is returned, so the caller holds no reference into the
                // discarded temporary blast.
                return (SPTTunnelScan)blast.TunnelScan.Clone();
            }
            finally
            {
                BlastContext.Context = oldContext;
            }
        }

        /// <summary>
        /// Saves a template file, holding a file that has been loaded and saved as a template
        /// </summary>
        public void SaveTemplate(string filename)
        {
            // The file manager's filename is swapped for the template path and restored in
            // finally. EndSave runs even when BeginSave returns false.
            string currPath = _DataFileMgr.Filename;
            try
            {
                _DataFileMgr.Filename = filename;
                if (_DataFileMgr.BeginSave(true))
                {
                    DataFileSaveTemplate();
                }
            }
            finally
            {
                _DataFileMgr.EndSave(true);
                _DataFileMgr.Filename = currPath;
            }
        }

        bool DataFileSaveTemplate()
        {

            // The file header, blast header and whole blast are each written as short-format XML.
            // Each stream is rewound to position 0 before it is handed to the file manager, so the
            // manager reads it from the start.
            MemoryStream m = new MemoryStream();
            using (XmlExtendedWriter w = new XmlExtendedWriter(m, Encoding.UTF8))
            {
                w.ShortFormat = true;
                w.WriteRoot(FileHeader);
                w.Flush();
                m.Position = 0;
                _DataFileMgr.UpdateStream("Header.Xml", m);
            }

            MemoryStream m1 = new MemoryStream();
            using (XmlExtendedWriter w1 = new XmlExtendedWriter(m1, Encoding.UTF8))
            {
                w1.ShortFormat = true;
                w1.WriteRoot(BlastHeader);
                w1.Flush();
                m1.Position = 0;
                _DataFileMgr.UpdateStream("BlastHeader.Xml", m1);
            }

            MemoryStream m2 = new MemoryStream();
            using (XmlExtendedWriter w2 = new XmlExtendedWriter(m2, Encoding.UTF8))
            {
                w2.ShortFormat = true;
                w2.WriteRoot(this);
                w2.Flush();
                m2.Position = 0;
                _DataFileMgr.UpdateStream("SPTunData.Xml", m2);
            }

            // save thumbnail
            if (_DataFileMgr.Thumbnail != null)
            {
                // A thumbnail is stored as JPEG only when one exists. The method returns true in
                // every case.
                MemoryStream m4 = new MemoryStream();
                _DataFileMgr.Thumbnail.Save(m4, System.Drawing.Imaging.ImageFormat.Jpeg);
                m4.Position = 0;
                _DataFileMgr.UpdateStream("Thumbnail.jpg", m4);
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Empties all the loaded holes
        /// </summary>
        public void EmptyHoles(bool all, bool force, bool retainTiming)
        {
            // All holes, or only the selected ones, are emptied in one undo transaction. Each hole
            // gets an undo mark before its loading is cleared.
            UndoManager.BeginTransaction(strResources.stEmptyHoles);
            foreach (BaseNode node in _Nodes)
                if (node is SPTHole)
                {
                    if (all || node.Selected)
                    {
                        SPTHole h = node as SPTHole;
                        UndoManager.MarkForEditUndo(node);
                        // This follows the same save and restore order as ApplyRules, with in-hole
                        // timing recalculated after the restore. Here the restore runs for every
                        // emptied hole.
                        h.SaveInitiatorTimes();
                        if (retainTiming)
                            h.SaveInitiators();
                        h.Loading.EmptyHole();
                        if (retainTiming)
                            h.RestoreInitiators(false);
                        h.RestoreInitiatorTimes();
                        h.CalcInholeTiming();
                    }
                }

            UndoManager.CommitTransaction();
            // Hole data and timing are invalidated once, after the transaction commits.
            Invalidate(SPInvalidationSet.INVLD_HOLEDATA);
            Invalidate(SPInvalidationSet.INVLD_TIMING);
            IsDirty = true;
        }
    }
}
