/*
 * Lists, looks up, bulk-edits and checks the blast's holes, and mostly reads the shared `_Nodes`
 * collection, with `_MonitorPoints`, `_SurveyStations` and `_AvmDomain` used by the lookups and
 * vibration checks. Bulk edits (empty, reset design, concatenate, edit loading) open an
 * `UndoManager` transaction, mark each hole for undo before changing it, and commit. After the
 * commit they invalidate the affected data sets and set `IsDirty`. The vibration checks stop at
 * the first failing hole and return false with a message in an out parameter. They return true
 * with an empty message when nothing fails. `GetDrillToSurfaceNames` fills
 * `Exception_DrillTo_Names`, and `GetDrillToSurfaceIndex` then searches that list.
 */
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using C5;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Forms;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using Galmevo.SPCommon.AVM;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCommon.Reporting;
using Galmevo.SPCommon.Vibration;
using Galmevo.SPReporting;
using QuateLio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Galmevo.SPCommon
{
    public partial class SPBlast : SPBaseBlast, ITieOwner, IBlastContext, Galmevo.RMLibrary.IBaseBlastContext, IModuleAppSettings, IReportDataGenerator, ITimingCalculation, IHoleVisibilityOwner, IMSWVibrationProvider
    {
        /// <summary>
        /// Writes one header row, then one row per deck measurement of every SPHole, in `_Nodes`
        /// order. The using block disposes the writer even if a write throws partway through.
        /// </summary>
        public void ExportDeckHistories(string filename)
        {
            using (CSVWriter csv = new CSVWriter(filename, false))
            {
                csv.WriteItem(StrResources.stHoleId);
                csv.WriteItem(StrResources.stDeckNo);
                csv.WriteItem(StrResources.stProperty);
                csv.WriteItem(StrResources.stValue);
                csv.WriteItem(StrResources.stTimeOccurred);
                csv.WriteItem(StrResources.stDeviceName);
                csv.WriteItem(StrResources.stEquipmentName);
                csv.NewLine();
                foreach (SPHole spHole in _Nodes.OfType<SPHole>())
                {
                    // Skips the hole if the hole, its Cosmos measurements or its deck measurement
                    // list is null, so holes without Cosmos data add no rows.
                    if (spHole?.CosmosMeasurements?.DeckMeasurements == null)
                        continue;
                    foreach (SPCosmosDeckMeasurement measurement in spHole.CosmosMeasurements.DeckMeasurements)
                    {
                        csv.WriteItem(measurement.HoleName);
                        csv.WriteItem(measurement.DeckNumber);
                        csv.WriteItem(measurement.Property);
                        csv.WriteItem(measurement.AugmentedValue);
                        csv.WriteItem(measurement.TimeOccurred);
                        csv.WriteItem(measurement.DeviceName);
                        csv.WriteItem(measurement.EquipmentName);
                        csv.NewLine();
                    }
                }
            }
        }

        /// <summary>
        /// Only holes whose design mode is not Nothing have their calculations and display
        /// invalidated. Other holes are left as they are.
        /// </summary>
        public void TolerancesUpdated()
        {
            foreach (SPHole spHole in Holes().OfType<SPHole>())
            {
                // this provide atleast per-hole capability to update.
                if (spHole.DesignMode != DesignModeType.Nothing)
                {
                    spHole.InvalidateCalculations();
                    spHole.InvalidateDisplay();
                }
            }
        }

        /// <summary>
        /// Returns 0 when the blast has no holes. For example, holes with 2, 4 and 3 decks give 4.
        /// </summary>
        public int GetMaxDecks()
        {
            int maxDecks = 0;
            foreach (BaseHole hole in Holes())
            {
                maxDecks = Math.Max(maxDecks, hole.Loading.NumDecks);
            }

            return maxDecks;
        }

        /// <summary>
        /// Same pattern as GetMaxDecks, using the length of each hole's charge array. Returns 0 for
        /// an empty blast.
        /// </summary>
        public int GetMaxCharges()
        {
            int maxCharges = 0;
            foreach (BaseHole hole in Holes())
            {
                maxCharges = Math.Max(maxCharges, hole.Charges.Length);
            }

            return maxCharges;
        }

        public override void SetHoleExceptions(SPHoleException exceptionType, int selectedDeck, int submode)
        {
            // The selected deck is stored first. For the drill-to-method exception, the name list
            // is then rebuilt, so both are current by the time the base implementation runs.
            ExceptionLoadingDeckIndex = selectedDeck;
            if (exceptionType == SPHoleException.DrillingDrillToMethod)
                GetDrillToSurfaceNames();

            base.SetHoleExceptions(exceptionType, selectedDeck, submode);
        }

        /// <summary>
        /// Rebuilds the list from scratch. Three fixed entries come first, with surface indexes -1
        /// (RL), -2 (length) and -3 (bench height). Then comes one entry per distinct drill surface
        /// used by DrillToFloor holes, in ascending order. For example, holes on surfaces 5, 2 and
        /// 5 give entries -1, -2, -3, 2, 5.
        /// </summary>
        private void GetDrillToSurfaceNames()
        {
            Exception_DrillTo_Names.Clear();
            Exception_DrillTo_Names.Add(new Exception_DrillTo_Name { SurfaceIndex = -1, ShortName = "RL", Name = StrResources.stExceptLegendDrillToRL });

            Exception_DrillTo_Names.Add(new Exception_DrillTo_Name { SurfaceIndex = -2, ShortName = "Len", Name = StrResources.stExceptLegendDrillToLength });
            Exception_DrillTo_Names.Add(new Exception_DrillTo_Name { SurfaceIndex = -3, ShortName = "BH", Name = StrResources.stExceptLegendDrillToBenchHeight });

            foreach (int surfaceIndex in (from SPHole hole in Nodes.OfType<SPHole>() where hole.DrillMethod == DrillingMethodType.DrillToFloor select hole.DrillSurface).Distinct().OrderBy(x => x))
            {
                Exception_DrillTo_Names.Add(new Exception_DrillTo_Name { SurfaceIndex = surfaceIndex, ShortName = SPSurfaceMgr.SurfaceNameShort(SPSurfaceMgr.DrillSurfIndexToID(surfaceIndex)), Name = SPSurfaceMgr.SurfaceName(SPSurfaceMgr.DrillSurfIndexToID(surfaceIndex)) });
            }
        }

        public int GetDrillToSurfaceIndex(int drillSurface)
        {
            // Returns the position in the list, not the surface index, and -1 when no entry
            // matches. With the example list above, surface 5 gives position 4. The result is only
            // meaningful after GetDrillToSurfaceNames has filled the list.
            return Exception_DrillTo_Names.FindIndex(x => x.SurfaceIndex == drillSurface);
        }


        //========surveystation====================================

        public bool DoesSurveyStationExist(int id)
        {
            // Linear scan by ID. An empty station list returns false.
            foreach (SPSurveyStationClass temp in _SurveyStations)
            {
                if (temp.ID == id)
                {

                    return true;
                }
            }
            return false;
        }

        public IEnumerable<T> NodesOfType<T>(bool selectedOnly = false) where T : BaseNode
        {
            // The LINQ filter is deferred, so the sequence reflects `_Nodes` when it is
            // enumerated, not when this method returns.
            IEnumerable<T> nodes = _Nodes.OfType<T>();
            if (selectedOnly)
                nodes = nodes.Where(n => n.Selected);

            return nodes;
        }

        public IEnumerable<T> NodesOfType<T>(ItemSelection itemSelection) where T : BaseNode
        {
            IEnumerable<T> nodes = _Nodes.OfType<T>();

            // Any selection value other than Visible or Selected leaves the sequence unfiltered,
            // returning every node of the type.
            switch (itemSelection)
            {
                case ItemSelection.Visible:
                    nodes = nodes.Where(n => n.IsVisible());
                    break;

                case ItemSelection.Selected:
                    nodes = nodes.Where(n => n.Selected);
                    break;
            }
            return nodes;
        }

        public IEnumerable<BaseEntity> EntitiesOfType(ItemSelection itemSelection)
        {
            // Mirrors the node overload. Selection values other than Selected and Visible return
            // all entities.
            switch (itemSelection)
            {
                case ItemSelection.Selected:
                    return Entities().Where(n => n.Selected);

                case ItemSelection.Visible:
                    return Entities().Where(n => n.IsVisible());

                default:
                    return Entities();
            }
        }

        public void EmptyHoles(ItemSelection itemSelection, bool force)
        {
            // The deferred sequence is enumerated twice, once by the EBS logging check and once by
            // the loop. If the check declines, the method returns before any transaction or
            // change.
            var holes = NodesOfType<BaseHole>(itemSelection);
            if (!SPHole.ContinueAfterEBSLoggingCheck(holes))
                return;

            UndoManager.BeginTransaction(StrResources.stEmptyHoles);
            foreach (BaseHole spHole in holes)
            {
                //record snap shot before delete
                spHole.MarkForSnapshot();
                // The snapshot and undo marks are taken before EmptyHole changes the hole, so both
                // hold the pre-empty state.
                UndoManager.MarkForEditUndo(spHole);
                spHole.EmptyHole(true, force);

                // Emptying changes the charges, so in-hole timing is recalculated before the hole
                // is redrawn and the after-snapshot is recorded.
                spHole.CalcInholeTiming();
                spHole.InvalidateDisplay();
                spHole.AddUserSnapShot(StrResources.stEmptyHoles);
            }
            UndoManager.CommitTransaction();

            // Invalidation happens only after the commit and covers hole data, timing and
            // quantities, since emptying affects all three.
            Invalidate(SPInvalidationSet.INVLD_HOLEDATA);
            Invalidate(SPInvalidationSet.INVLD_TIMING);
            Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
            IsDirty = true;
        }

        public List<SPHole> GetHoleList(bool selectedOnly = false)
        {
            // ToList copies the deferred sequence, so the caller gets a list that later node
            // changes do not alter.
            return NodesOfType<SPHole>(selectedOnly).ToList();
        }

        public List<SPHole> GetActiveHoleList(bool selectedOnly = false)
        {
            // Same as GetHoleList, but also drops abandoned and not-drilled holes.
            return NodesOfType<SPHole>(selectedOnly).Where(x => !x.IsAbandoned && !x.NotDrilled).ToList();
        }

        /// <summary>
        /// Holes are ordered by structure: first holes in rows of each SPBaseline (baseline, row,
        /// then hole order), then holes in rows with no baseline, and last holes with no row,
        /// sorted by `HoleIDComparison`.
        /// </summary>
        public List<SPHole> GetOrderedHoleList()
        {
            List<SPHole> holes = new List<SPHole>();
            foreach (SPBaseline baseline in _Baselines.OfType<SPBaseline>())
            {
                foreach (BaseRow row in baseline.Rows)
                {
                    foreach (BaseNode node in row.Holes)
                    {
                        if (node is SPHole)
                            holes.Add(node as SPHole);
                    }
                }
            }

            foreach (SPRow row in _Rows)
            {
                // Rows that belong to a baseline are skipped here because the baseline loop above
                // already added their holes.
                if (row.Baseline == null)
                {
                    foreach (BaseNode node in row.Holes)
                    {
                        if (node is SPHole)
                            holes.Add(node as SPHole);
                    }
                }
            }

            // Only these row-less holes are sorted. The earlier groups keep the order their rows
            // hold them in.
            List<SPHole> nullRow = _Nodes.OfType<SPHole>().Where(x => x.Row == null).ToList();

            nullRow.Sort(SPHole.HoleIDComparison);

            holes.AddRange(nullRow);
            return holes;
        }

        /// <summary>
        /// When allHoles is false, only selected holes are reset. Each hole is marked for undo
        /// before its design track is reset, and its in-hole timing is recalculated afterwards.
        /// </summary>
        public void ResetDesign(bool allHoles)
        {
            UndoManager.BeginTransaction(StrResources.stResetDesign);
            foreach (BaseNode node in _Nodes)
            {
                if (node is SPHole)
                {
                    if (allHoles || node.Selected)
                    {
                        SPHole hole = node as SPHole;
                        UndoManager.MarkForEditUndo(node);
                        hole.ResetDesignTrack();
                        hole.Invalidate(QuateLio.UndoOperation.UndoOperationType.Edit);
                        hole.CalcInholeTiming();
                    }
                }
            }
            UndoManager.CommitTransaction();
            // Only hole data is invalidated at blast level, while ConcatenateHoles also
            // invalidates timing.
            Invalidate(SPInvalidationSet.INVLD_HOLEDATA);
            IsDirty = true;
        }

        /// <summary>
        /// Same selection rule as ResetDesign. Each chosen hole's decks are concatenated inside one
        /// undo transaction, and its timing is recalculated.
        /// </summary>
        public void ConcatenateHoles(bool allHoles)
        {
            UndoManager.BeginTransaction(StrResources.stUndoConcatenate);
            foreach (BaseNode node in _Nodes)
            {
                if (node is SPHole)
                {
                    if (allHoles || node.Selected)
                    {
                        SPHole hole = node as SPHole;
                        UndoManager.MarkForEditUndo(node);
                        hole.Loading.ConcatenateDecks(true);
                        hole.CalcInholeTiming();
                    }
                }
            }
            UndoManager.CommitTransaction();
            Invalidate(SPInvalidationSet.INVLD_HOLEDATA);
            Invalidate(SPInvalidationSet.INVLD_TIMING);
            IsDirty = true;
        }

        /// <summary>
        /// Returns the first SPHole whose Guid matches, or null if none does.
        /// </summary>
        public SPHole FindHoleByGUID(Guid guid)
        {
            foreach (SPHole hole in _Nodes.OfType<SPHole>())
            {
                if (hole.Guid.Equals(guid))
                    return hole;
            }

            return null;
        }

        public SPHole FindHoleByCosmosGuid(Guid guid)
        {
            // Matches on the Cosmos GUID rather than the hole's own Guid. Returns the first match
            // or null.
            return _Nodes.OfType<SPHole>().FirstOrDefault(x => x.CosmosGuid.Equals(guid));
        }

        public SPMonitorPointClass FindMonitorPtByGUID(Guid guid)
        {
            // Linear search of the monitor points. Returns null if no GUID matches.
            foreach (SPMonitorPointClass monPt in _MonitorPoints)
            {
                if (monPt.GUID == guid)
                    return monPt;
            }

            return null;
        }

        public void EditLoading(bool all)
        {
            // Collects every SPHole (or only selected ones) and records whether any has logged EBS
            // detonators.
            bool anyLogged = false;
            List<BaseEntity> edit = new List<BaseEntity>();
            foreach (BaseNode node in _Nodes)
            {
                if (node is SPHole && (all || node.Selected))
                {
                    edit.Add(node);
                    anyLogged |= (node as SPHole).HasEBSLogged();
                }
            }

            if (edit.Count == 0)
                return;

            // A single logged hole may still be edited. Several holes are refused if any is
            // logged, because the rest would be overwritten with the first hole's loading.
            if (anyLogged && edit.Count > 1)
            {
                XtraMessageBox.Show(AppUtils.MainForm, StrResources.stCantEditLoggedDets, StrResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            UndoManager.BeginTransaction(StrResources.stUndoAddLoading);

            // Only the first collected hole is shown in the dialog. Its snapshot and undo mark are
            // taken before the dialog can change it.
            SPHole hole = (SPHole)edit[0];
            hole.MarkForSnapshot();
            UndoManager.MarkForEditUndo(hole);

            // The dialog mode is a bit set. It always includes Loading and Calcs. Horizon loading
            // rules are added when AdvLoadingRules is on, and the minimum coordinate length rule
            // plus FB deck consolidation when UseHorizons is on.
            int editMode = (int)(frmEditExplLoadingDlg.EditMode.Loading | frmEditExplLoadingDlg.EditMode.Calcs);
            if (QuateLio.SPFeatures.AdvLoadingRules)
                editMode |= (int)frmEditExplLoadingDlg.EditMode.HorizonLoadingRules;

            if (QuateLio.SPFeatures.UseHorizons)
                editMode |= (int)(frmEditExplLoadingDlg.EditMode.MinCoordLenRule | frmEditExplLoadingDlg.EditMode.ConsolidateFBDecks);
            // Cancelling the dialog aborts the transaction, so neither the first hole nor any
            // other hole keeps changes.
            if (!frmEditExplLoadingDlg.Execute(AppUtils.MainForm, hole, false, editMode, null))
            {
                UndoManager.AbortTransaction();
                return;
            }
            hole.UpdateGolddetsAfterEdit(true);
            hole.Invalidate(QuateLio.UndoOperation.UndoOperationType.Edit);
            hole.AddUserSnapShot(StrResources.stUndoAddLoading);

            // Every hole after the first takes a copy of the first hole's loading, which was just
            // edited in the dialog. Initiator times are saved before the template is assigned and
            // restored afterwards, so copying the loading does not lose the timing already set on
            // each hole; the hole's ties are then pointed at the detonators of its new loading.
            for (int index = 1; index < edit.Count; index++)
            {
                SPHole otherHole = (SPHole)edit[index];

                UndoManager.MarkForEditUndo(otherHole);
                otherHole.SaveInitiatorTimes();
                otherHole.MarkForSnapshot();
                otherHole.Loading.AssignTemplate(hole.Loading, otherHole, 0.001, false);
                otherHole.AddUserSnapShot(StrResources.stUndoAddLoading);
                otherHole.Loading.SetManualLoading(false);
                // After the copy, each hole's template points at its own new loading, not at the
                // first hole's.
                otherHole.LoadingTemplate = otherHole.Loading;

                otherHole.RestoreInitiatorTimes();
                otherHole.SetUnassignedTimes();
                otherHole.UpdateGolddetsAfterEdit(true);
                otherHole.Invalidate(QuateLio.UndoOperation.UndoOperationType.Edit);
            }
            UndoManager.CommitTransaction();
            // Only quantities are invalidated at blast level before the views are refreshed.
            Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
            RefreshViews();

            //Show the warning message for blast having atleast one hole that doesnot have a connector
            VerifyLoading();
        }

        /// <summary>
        /// Builds the bounding box of the hole collar coordinates and returns its centre. The
        /// result is the middle of the box, not the mean of the holes, and toe points are not
        /// included.
        /// </summary>
        public T3DVector BlastCentre()
        {
            T3DRectPrism prism = new T3DRectPrism();
            foreach (SPHole hole in GetHoleList())
            {
                prism.Include(hole.Coords);
            }

            return prism.Centre();
        }

        /// <summary>
        /// Everything on the two vibration layers is cleared, then replaced by a boundary polygon
        /// and one monitor point per modelling location, all in one undo transaction.
        /// </summary>
        public void AddVibrationDomain(AvmDomain domain)
        {
            UndoManager.BeginTransaction(StrResources.stBlisAddDomain);

            _AvmDomain = domain;

            ILayer boundaryLayer = LayerManager.LayerByID((int)SPLayerType.VibrationBoundary);
            boundaryLayer.DeleteEntities(true, false);
            ILayer modellingLocationsLayer = LayerManager.LayerByID((int)SPLayerType.VibrationBoundaryModelLocations);
            modellingLocationsLayer.DeleteEntities(true, false);

            VibrationBoundaryPoly boundaryPoly = new VibrationBoundaryPoly(PolylineClassType.Polygon, boundaryLayer);
            boundaryPoly.CoordsList.AddRange(domain.Boundary);
            AddEntity(boundaryPoly);
            UndoManager.MarkForAddUndo(boundaryPoly);

            // Modelling locations flagged as deleted get no monitor point.
            List<AvmModellingLocation> visibleLocations = domain.ModellingLocations.Where(x => x.IsDeleted == false).ToList();
            foreach (AvmModellingLocation modellingLocation in visibleLocations)
            {
                SPMonitorPointClass monitorPointClass = new SPMonitorPointClass(new T3DVector(modellingLocation.Coordinates), modellingLocationsLayer);
                monitorPointClass.SetFromAvmModellingLocation(modellingLocation);
                AddEntity(monitorPointClass);
                UndoManager.MarkForAddUndo(monitorPointClass);
            }

            UndoManager.CommitTransaction();

            // The Cosmos settings are created if missing and given the domain ID after the
            // transaction is committed, so this step is not part of that undo transaction.
            if (BlastHeader.CosmosSettings == null)
                BlastHeader.CosmosSettings = new global::Galmevo.CommonDesign.BlastCosmosSettings();

            BlastHeader.CosmosSettings.AvmDomainID = domain.Id;

            boundaryPoly.InvalidateDisplay();

            RefreshViews(false);
        }

        /// <summary>
        /// Checks in order: a domain is set, no collar is above the domain's maximum elevation, no
        /// toe is below its minimum, and every collar lies inside the boundary in plan with a 1e-05
        /// tolerance. The first failure decides the message.
        /// </summary>
        public bool CheckAvmValidity(out string error)
        {
            if (_AvmDomain == null)
            {
                error = StrResources.stBlastIqAvmNoDomainSelected;
                return false;
            }

            if (_Nodes.OfType<SPHole>().Any(x => x.Coords.Z > _AvmDomain.ElevLimitMax))
            {
                error = StrResources.stBlastIqAvmCollarAboveMaxElevation;
                return false;
            }

            if (_Nodes.OfType<SPHole>().Any(x => x.ToePt.Z < _AvmDomain.ElevLimitMin))
            {
                error = StrResources.stBlastIqAvmToeBelowMinElevation;
                return false;
            }

            if (_Nodes.OfType<SPHole>().Any(x => !EVGeometricAlgor.Is2DPtInside(_AvmDomain.Boundary, x.Coords, 1e-05)))
            {
                error = StrResources.stBlastIqAvmPointOutsideDomain;
                return false;
            }

            error = "";
            return true;
        }

        /// <summary>
        /// Unlike CheckAvmValidity, both collar and toe are tested against both limits. Only the
        /// collar is tested against the bounds. Checking stops at the first failing hole.
        /// </summary>
        public bool CheckBlastTemplate(double minElevation, double maxElevation, List<T3DVector> bounds, out string errorMsg)
        {
            foreach (BaseNode node in _Nodes)
            {
                if (node is SPHole)
                {
                    SPHole hole = node as SPHole;
                    if (hole.Coords.Z > maxElevation || hole.ToePt.Z > maxElevation)
                    {
                        // The message carries the hole ID and the limit to one decimal place, so a
                        // limit of 120.26 shows as 120.3.
                        errorMsg = string.Format(StrResources.stVibComplexity9, hole.HoleID, maxElevation.ToString("f1"));
                        return false;
                    }
                    if (hole.Coords.Z < minElevation || hole.ToePt.Z < minElevation)
                    {
                        errorMsg = string.Format(StrResources.stVibComplexity10, hole.HoleID, minElevation.ToString("f1"));
                        return false;
                    }

                    if (!EVGeometricAlgor.Is2DPtInside(bounds, hole.Coords, 1e-05))
                    {
                        errorMsg = string.Format(StrResources.stVibComplexity11, hole.HoleID);
                        return false;
                    }
                }
            }

            errorMsg = "";
            return true;
        }

        /// <summary>
        /// The monitor point check runs only when needsMonStation is true. The surface check runs
        /// before the in-hole check, and its message is passed back unchanged when it fails.
        /// </summary>
        public bool CheckBlastComplexity(bool needsMonStation, out string errorMsg, DesignStateType? designState = null)
        {
            // Verify inputs
            if (needsMonStation && _MonitorPoints.Count == 0)
            {
                errorMsg = StrResources.stVibComplexity1;
                return false;
            }

            if (!CheckBlastComplexitySurface(out errorMsg))
                return false;

            return CheckBlastComplexityInhole(out errorMsg, designState);
        }

        /// <summary>
        /// Only holes available for vibration models are checked. The EBS/electric mix is judged
        /// over all of them, after each has passed its own checks.
        /// </summary>
        public bool CheckBlastComplexityInhole(out string errorMsg, DesignStateType? designState = null)
        {
            bool hasEBS = false;
            bool hasElectric = false;
            errorMsg = "";

            foreach (SPHole hole in Nodes.OfType<SPHole>().Where(x => x.IsAvailableForVibModels(designState)))
            {
                HoleLoading loading;
                ChargeInfo[] ignore;
                if (!designState.HasValue)
                {
                    // Without a design state, the hole's current loading and charges are used as
                    // they are.
                    loading = hole.Loading;
                    ignore = hole.Charges;
                }
                else
                {
                    loading = hole.GetDesignStateLoading((DesignStateType)designState);

                    // The timing values are copied into locals and passed by reference, so
                    // recalculating for the design-state loading leaves the hole's own timing
                    // properties unchanged. Only the resulting charges are kept, for the
                    // non-firing check below.
                    double averageTime = hole.MeanTime;
                    double nominalTime = hole.NominalTime;
                    double variance = hole.Variance;

                    BaseHole.CalcInholeTiming(loading, hole.HasIntercepts(), hole.HorizonProgramState, ref averageTime, ref nominalTime, ref variance,
                        out ignore, out InitPointInfo[] ignore3, out double ignore4, out double ignore7, out double ignore5, out double ignore6, out int ignore8);
                }

                // A hole with more decks than MAX_DECKS fails with its ID and the limit in the
                // message.
                if (loading.NumDecks > LinkedListConstants.MAX_DECKS)
                {
                    errorMsg = string.Format(StrResources.stVibComplexity4, hole.HoleID, LinkedListConstants.MAX_DECKS);
                    return false;
                }

                // Check no holes have EBS with electric detonators and versa and nothing blasts
                bool hasEBSLogged = designState == null ? hole.HasEBSLogged() : loading.ContainsEBS();
                if (hasEBSLogged)
                    hasEBS = true;
                else
                    hasElectric = true;

                bool anyFiringEvents = designState == null ? hole.HasFiringEvent() : hole.HasFiringEvent((DesignStateType)designState);
                bool anyInHoleFiringEvents = designState == null ? hole.HasInHoleFiringEvent() : hole.HasInHoleFiringEvent((DesignStateType)designState);
                // A hole fails only when it has neither a firing event nor an in-hole firing
                // event.
                if (!anyFiringEvents && !anyInHoleFiringEvents)
                {
                    errorMsg = StrResources.stVibComplexity5;
                    return false;
                }

                // Only explosive decks are tested. One lighter than PRECISION_GRAMS fails the
                // hole, while non-explosive decks may have any weight.
                if (loading.Decks.Where(x => x.IsNonExplosive == false).Any(x => x.Weight < Constants.PRECISION_GRAMS))
                {
                    errorMsg = string.Format(StrResources.stVibComplexity12, hole.HoleID);
                    return false;
                }

                // For a design state, the charges from the recalculated timing are tested.
                // Otherwise the hole's own charge data is used.
                bool anyNonFiringCharges = designState == null ? hole.HasAnyNonFiringCharges() : hole.HasAnyNonFiringCharges(ignore);
                if (anyNonFiringCharges)
                {
                    errorMsg = string.Format(StrResources.stVibComplexity13, hole.HoleID);
                    return false;
                }
            }

            // The mixed-initiation error can only come after every hole has passed. With no
            // eligible holes, neither flag is set and the method returns true.
            if (hasEBS && hasElectric)
            {
                errorMsg = StrResources.stVibComplexity6;
                return false;
            }

            errorMsg = "";
            return true;
        }

        /// <summary>
        /// Counts the holes excluded from vibration models, shows a singular or plural warning, and
        /// returns true if any were excluded. It returns false, without a message, when none were.
        /// </summary>
        public bool CheckForIgnoredHoles(Form window, DesignStateType? designState)
        {
            // Check for unused holes
            int ignoreCount = _Nodes.OfType<SPHole>().Where(x => !x.IsAvailableForVibModels(designState)).Count();
            if (ignoreCount > 0)
            {
                if (ignoreCount == 1)
                    XtraMessageBox.Show(window, string.Format("There was one hole ignored because it was empty, not drilled or abandoned", ignoreCount), "Warning processing blast holes", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    XtraMessageBox.Show(window, string.Format("There were {0} holes ignored because they were empty, not drilled or abandoned", ignoreCount), "Warning processing blast holes", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return true;
            }

            return false;
        }

        public bool CheckBlastComplexitySurface(out string errorMsg)
        {
            // Nodes reported as disconnected are left out, and the rest are copied to a list for
            // the list overload.
            return CheckBlastComplexitySurface(_Nodes.Where(x => !x.IsDisconnected()).ToList(), out errorMsg);
        }
    }
}
