/*
 * Provides editing commands for a tunnel blast: toggling Roman numeral labels on holes, turning
 * as-drilled records into blast holes, ungrouping groups and cut objects, clearing or
 * recalculating hole timing, importing IREDES drill plan and drill quality files, writing the
 * blast's holes back into an existing IREDES drill plan file, and creating ties between nodes.
 * Most commands that change the blast run inside one UndoManager transaction, marking entities for
 * edit before changing them or for add after adding them. IREDES import and append share
 * _IredesHoleTypeNames, indexed by local hole type, to translate hole types in both directions.
 * Import stores each file hole's id in IredesID, and AppendIredes uses that id to match file holes
 * to blast holes. Import also lowers the TunnelHoleMinCloseness machine setting for its duration
 * so CheckHoleLocation rejects only near-coincident holes.
 */
using Calnoza.Utils;
using Calnoza.WinForms;
using C5;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.IREDES;
using Galmevo.RMLibrary.Forms;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.IREDES;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Forms;
using Galmevo.SPTunnels.Properties;
using QuateLio;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace Galmevo.SPTunnels
{
    public partial class SPTBlast : SPBaseBlast, Galmevo.CommonDesign.IBlastContext, QuateLio.IBaseBlastContext, Calnoza.WinForms.IModuleAppSettings, Galmevo.EVLibrary.IScalePrint, Galmevo.SPReporting.IReportDataGenerator, ITimingCalculation, Classes.IBaseTunnelOwner, IHoleVisibilityOwner, Classes.IEdevOwner, ITieOwner, Forms.IVoidCalculatorOwner, Forms.IPowderFactorOwner, Galmevo.CommonDesign.ISurfaceMgr, Galmevo.SPCommon.Printing.IPrintManagerTitleSource, Galmevo.SPCommon.Vibration.IMonitorPointOwner
    {
        /// <summary>
        /// Clears the Roman numeral flag on every SPTHole in the blast as one undoable step. Holes
        /// without the flag are skipped, so the transaction records only holes that actually
        /// change.
        /// </summary>
        public void ClearRomanNumerals()
        {
            UndoManager.BeginTransaction(strResources.stClearRomanNumerals);
            foreach (BaseNode node in Nodes)
            {
                if ((node is SPTHole) && ((node as SPTHole).UseRomanNumerals))
                {
                    // Marking comes before the assignment so the undo record holds the old flag
                    // value.
                    UndoManager.MarkForEditUndo(node);
                    (node as SPTHole).UseRomanNumerals = false;
                    node.Invalidate(SPInvalidationSet.INVLD_ALL);
                }
            }
            UndoManager.CommitTransaction();
        }

        /// <summary>
        /// Sets the Roman numeral flag on the selected SPTHoles only. Holes that already have it
        /// are left untouched and are not added to the undo record.
        /// </summary>
        public void UseRomanNumeralsForSelected()
        {
            UndoManager.BeginTransaction(strResources.stSetRomanNumerals);
            foreach (IEntity entity in this.Selected())
            {
                if (entity is SPTHole && !(entity as SPTHole).UseRomanNumerals)
                {
                    UndoManager.MarkForEditUndo(entity as SPTHole);
                    (entity as SPTHole).UseRomanNumerals = true;
                    (entity as SPTHole).Invalidate(SPInvalidationSet.INVLD_ALL);
                }
            }
            UndoManager.CommitTransaction();
        }

        /// <summary>
        /// Replaces each selected as-drilled record with a new blast hole of one user-chosen type,
        /// deleting the record inside the same transaction.
        /// </summary>
        public void ConvertAsDrilledToHole()
        {
            List<SPTAsDrilled> list = new List<SPTAsDrilled>();
            foreach (BaseEntity entity in Selected())
            {
                if ((entity is SPTAsDrilled))
                {
                    list.Add(entity as SPTAsDrilled);
                }
            }
            // Nothing to convert, so the user is told and no transaction is started.
            if (list.Count == 0)
            {
                XtraMessageBox.Show(strResources.stNoneSelected);
                return;
            }
            int type = 0;
            // The type is chosen once and applied to every converted hole; cancelling the dialog
            // leaves the blast unchanged.
            if (!frmGetHoleType.Execute(AppUtils.MainForm, _SPTHoleTypeNames, out type))
                return;
            UndoManager.BeginTransaction(strResources.stConvertAsDrilledToHole);
            // Walks the list from the end so that RemoveAt(index) does not shift the entries still
            // to be visited.
            for (int index = list.Count - 1; index >= 0; index--)
            {
                SPTAsDrilled hole = list[index];
                // A recorded diameter of 0 means none was stored, so the blast default is used
                // instead.
                double size = hole.AsDrilled.DrillDiameter == 0 ? DefaultDrillDiameter : hole.AsDrilled.DrillDiameter;
                // The collar is projected onto the bench along the toe-to-collar direction; if no
                // projection is found, the raw as-drilled collar is used.
                PolarVector aVec = new PolarVector(hole.AsDrilledToePt, hole.AsDrilledCoords);
                T3DVector proj;
                if (!ProjectPointOnBench(hole.AsDrilledCoords, aVec, out proj))
                    proj = new T3DVector(hole.AsDrilled.Coords);
                SPTHole blastHole = AddHole(proj, hole.AsDrilled.ToePt, size, hole.AsDrilled.HoleID, type, false);
                if (hole.AsDrilled.DrillToSurface)
                    blastHole.DrillMethod = DrillingMethodType.DirectToSurface;
                // The as-drilled record is deleted only after its replacement hole has been added.
                hole.Delete(true, true);
                list.RemoveAt(index);
            }
            UndoManager.CommitTransaction();
        }

        /// <summary>
        /// Ungroups every selected group inside one transaction, putting sub-entities back into the
        /// blast as separate entities.
        /// </summary>
        public override void UnGroup()
        {
            UndoManager.BeginTransaction(strResources.stUnGroup);
            List<BaseEntity> list = new List<BaseEntity>();
            // The selection is copied first because deleting groups and adding entities below
            // changes what Selected() returns.
            foreach (BaseEntity b in Selected()) list.Add(b);

            foreach (BaseEntity b in list)
            {
                if (b is SPTCutObject)
                {
                    // Cut objects go through the shared helper with withUndo false, because this
                    // method already has a transaction open.
                    UngroupCutEntities(b as SPTCutObject, false);
                }
                else if (b is BaseGroupEntity)
                {
                    // The group is deleted before its members are re-added. Each member's Group
                    // link is cleared so it stands alone.
                    b.Delete(true, false);
                    foreach (BaseEntity e in (b as BaseGroupEntity).SubEntities)
                    {
                        e.Group = null;
                        // A member whose layer is no longer valid takes the group's layer, so no
                        // entity ends up on a missing layer.
                        if (!(LayerManager as BaseLayerManager).LayerValid(e.Layer))
                            e.Layer = b.Layer;
                        AddEntity(e, false);
                        UndoManager.MarkForAddUndo(e);
                    }
                }
            }
            UndoManager.CommitTransaction();
        }               // .UnGroup()

        /// <summary>
        /// Ungroups every cut object in the blast, not just the selected ones. Each cut gets its
        /// own undo transaction through the helper.
        /// </summary>
        public void UngroupCutEntities()
        {
            List<SPTCutObject> list = new List<SPTCutObject>();
            foreach (BaseEntity entity in Entities())
            {
                if ((entity is SPTCutObject))
                {
                    list.Add(entity as SPTCutObject);
                }
            }
            // With no cut objects the blast is neither marked modified nor redrawn.
            if (list.Count == 0)
                return;

            foreach (SPTCutObject cut in list)
            {
                UngroupCutEntities(cut, true);
            }
            SetModified();
            RefreshViews();
        }               // .UngroupCutEntities()

        /// <summary>
        /// Dissolves one cut object: the cut is deleted and its sub-entities are added back as
        /// ordinary, deselected entities. withUndo decides whether this call opens its own
        /// transaction or joins one the caller already holds.
        /// </summary>
        private void UngroupCutEntities(SPTCutObject aCut, bool withUndo)
        {
            // Sub-entities are copied before the cut is deleted, so they stay reachable
            // afterwards.
            List<BaseEntity> list = new List<BaseEntity>();
            foreach (BaseEntity entity in aCut.SubEntities)
            {
                list.Add(entity);
            }
            // An empty cut is left in place, and no transaction is opened.
            if (list.Count == 0)
                return;

            if (withUndo)
                UndoManager.BeginTransaction(strResources.stUngroupCutHolesUndo);
            aCut.Delete(true, false);
            foreach (BaseEntity entity in list)
            {
                // The layer is looked up again by ID so the entity is attached to the manager's
                // current layer object.
                ILayer layer = LayerManager.LayerByID(entity.Layer.ID);
                if (layer == null)
                {
                    layer = LayerManager.LayerByID(2);      // blast holes layer
                }
                entity.Layer = layer;
                AddEntity(entity, false);
                UndoManager.MarkForAddUndo(entity);
                entity.InvalidateDisplay();
                // Re-added entities are deselected so they are not caught by a later command that
                // acts on the selection.
                entity.Selected = false;
            }
            if (withUndo)
                UndoManager.CommitTransaction();
        }               // .UngroupCutEntities()

        #region Edev

        /// <summary>
        /// Returns true as soon as any hole with EBS loading has an initiation point whose first
        /// resource name contains "EDEV", in any letter case. Otherwise returns false.
        /// </summary>
        public bool HasEdevLoaded()
        {
            foreach (BaseHole h in _Nodes.OfType<BaseHole>())
            {
                if (h.ContainsEBS())
                {
                    foreach (InitiationPoint e in h.Loading.InitPoints)
                    {
                        // Only the first resource of each selector is examined.
                        String name = e.Selector.Resources[0].Name;
                        // Both sides are uppercased, so "edev", "Edev" and "EDEV" all match.
                        if (name.ToUpper().Contains("EDEV"))
                            return true;
                    }
                }
            }

            return false;
        }      // .HasEdevLoaded()

        #endregion Edev

        #region Group Cut

        public bool HasGroupedCut()
        {
            return Entities().OfType<SPTCutObject>().Any<SPTCutObject>();
        }

        /// <summary>
        /// Returns the first cut object found in Entities() order, or null when the blast has none.
        /// </summary>
        public SPTCutObject GetCut()
        {
            return Entities().OfType<SPTCutObject>().FirstOrDefault<SPTCutObject>();
        }

        /// <summary>
        /// Builds a cut object from the cut template referenced by _CutGuid. Returns null when no
        /// GUID is set or the project cannot open that cut.
        /// </summary>
        public SPTCutObject GetCutFromTemplate()
        {
            if (_CutGuid == Guid.Empty)
                return null;
            // The "b" format writes the GUID in braces, which is the form passed to OpenCut.
            SPTCutOwner aOwner = _Project.OpenCut(_CutGuid.ToString("b"));
            if (aOwner == null)
                return null;

            // The cut is placed using a default-constructed vector and put on layer 31.
            return CutFromOwner(aOwner, new T3DVector(), LayerManager.LayerByID(31));
        }
        #endregion Group Cut

        #region Timing

        /// <summary>
        /// Removes EBS timing from all holes, or only from selected holes when allHoles is false.
        /// Blast-wide timing and quantity data are then invalidated so they are recalculated. The
        /// transaction and SetModified run even when no hole matched.
        /// </summary>
        public void RemoveEbsTiming(bool allHoles)
        {
            UndoManager.BeginTransaction(strResources.stRemoveTiming);
            foreach (SPTHole hole in Nodes.OfType<SPTHole>())
            {
                if (allHoles || hole.Selected)
                {
                    UndoManager.MarkForEditUndo(hole);
                    hole.RemoveEbsTiming();
                }
            }
            Invalidate(SPInvalidationSet.INVLD_TIMING);
            Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
            UndoManager.CommitTransaction();
            SetModified();
        }      // .RemoveEbsTiming()

        /// <summary>
        /// Same pattern as RemoveEbsTiming, but removes in-hole initiation, again with blast-wide
        /// invalidation of timing and quantities.
        /// </summary>
        public void RemoveInholeInitiation(bool allHoles)
        {
            UndoManager.BeginTransaction(strResources.stRemoveTiming);
            foreach (SPTHole hole in Nodes.OfType<SPTHole>())
            {
                if (allHoles || hole.Selected)
                {
                    UndoManager.MarkForEditUndo(hole);
                    hole.RemoveInholeInitiation();
                }
            }
            Invalidate(SPInvalidationSet.INVLD_TIMING);
            Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
            UndoManager.CommitTransaction();
            SetModified();
        }      // .RemoveInholeInitiation()

        /// <summary>
        /// The timing of a hole could be affected by a change in another part
        /// of the blast. E.g. any entity affecting EH-reporting i.e. UR level
        /// </summary>
        public void UpdateHoleTiming()
        {
            // Recalculates in-hole timing for every hole without recording undo. It is meant to be
            // called after another blast change has already been recorded.
            foreach (BaseNode node in Nodes)
            {
                if (node is Galmevo.CommonDesign.BaseHole)
                {
                    Galmevo.CommonDesign.BaseHole hole = node as Galmevo.CommonDesign.BaseHole;
                    hole.CalcInholeTiming();
                    hole.InvalidateDisplay();
                }
            }
        }
        #endregion Timing

        #region IREDES

        /// <summary>
        /// Reads an IREDES file and sends it to the plan or quality importer based on the wrapper
        /// type the parser returns. Other wrapper types are not imported. The zero-diameter warning
        /// still checks every hole in the blast.
        /// </summary>
        public void ImportIredes(string filename)
        {
            BaseWrapper wrapper;
            using (new Hourglass())
            {
                // The hourglass cursor is shown only while the file is parsed; the import dialogs
                // that follow use the normal cursor.
                wrapper = SPIredesInterface.ImportIredes(filename);
            }
            // A null wrapper means nothing could be read, so the blast is left unchanged.
            if (wrapper == null) return;

            if (wrapper is DRPPlanWrapper)
            {
                ImportIredesDataPlan(wrapper as DRPPlanWrapper);
            }
            else if (wrapper is DRPQualWrapper)
            {
                // Yes imports the quality data as blast holes; No keeps it as as-drilled records.
                if (XtraMessageBox.Show(strResources.stImportIredesConfirm1, strResources.stConfirmation, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    ImportIredesDataQual(wrapper as DRPQualWrapper, false);
                }
                else
                {
                    ImportIredesDataQual(wrapper as DRPQualWrapper, true);
                }
            }
            // This checks every hole in the blast, so zero-diameter holes that were there before
            // the import also trigger the warning.
            if (Holes().Any<BaseHole>(x => x.Diameter == 0))
            {
                XtraMessageBox.Show(strResources.stHolesWithZeroDiameter);
            }
        }
        /// <summary>
        /// Adds blast holes from an IREDES drill plan, mapping hole types and skipping
        /// near-duplicate collars. It can then offer to build a custom profile from the plan's line
        /// table. Everything is done in one undo transaction.
        /// </summary>
        private void ImportIredesDataPlan(DRPPlanWrapper wrapper)
        {
            UndoManager.BeginTransaction(strResources.stImportIredesFile);
            IREDESType root = wrapper.Root;
            int duplicateHoles = 0;
            // The user's closeness value is saved here so it can be restored after the loop; the
            // restore runs even when the loop exits early through break.
            double savedValue = AppUtils.MachineData.asDouble("TunnelHoleMinCloseness", SPTUserSettings.DEF_TunnelHoleMinCloseness);
            // Set a small value so that only exact duplicates are ignored.
            AppUtils.MachineData.SetDouble("TunnelHoleMinCloseness", 0.05);
            foreach (DRHoleType drHoleType in root._DrillPlan._Holes)
            {
                if (drHoleType._TypeOfHole != TypeOfHole.Undefined)
                {
                    // IREDES (X, Y, Z) becomes blast (X, Z, -Y). For example, a file point (10, 5,
                    // 2) becomes (10, 2, -5).
                    T3DVector aStartOC = new T3DVector(drHoleType._StartPoint._PointX, drHoleType._StartPoint._PointZ, -drHoleType._StartPoint._PointY);
                    T3DVector aEndOC = new T3DVector(drHoleType._EndPoint._PointX, drHoleType._EndPoint._PointZ, -drHoleType._EndPoint._PointY);
                    // The position in _IredesHoleTypeNames is the local hole type, so IndexOf
                    // returns the local type for an IREDES type, or -1 if none is mapped yet.
                    int type = _IredesHoleTypeNames.IndexOf(drHoleType._TypeOfHole);
                    if (type == -1)
                    {
                        if (!frmIredesHoleTypeMap.Execute(AppUtils.MainForm, _SPTHoleTypeNames, drHoleType._TypeOfHole, ref type))
                            break;
                        // The new mapping is stored so later holes of the same IREDES type are not
                        // prompted again.
                        _IredesHoleTypeNames[type] = drHoleType._TypeOfHole;
                    }
                    // CheckHoleLocation rejects a collar too close to an existing hole, judged
                    // with the temporary 0.05 closeness.
                    if (CheckHoleLocation(aStartOC))
                    {
                        SPTHole hole = AddHole(aStartOC, aEndOC, drHoleType._DrillBitDia.Value, drHoleType._HoleName.Value, type, false);
                        if (hole != null)
                            hole.IredesID = drHoleType._HoleID.Value;
                    }
                    else
                    {
                        // Rejected holes are only counted here; the total is reported once after
                        // the loop.
                        duplicateHoles++;
                    }
                }
            }
            AppUtils.MachineData.SetDouble("TunnelHoleMinCloseness", savedValue);
            if (duplicateHoles > 0)
                XtraMessageBox.Show(string.Format(strResources.stImportIredesErrorDuplicate, duplicateHoles));
            // The profile question is asked only when the plan has at least one line-table entry.
            if (root._DrillPlan._LineTable._Line.Count > 0 && XtraMessageBox.Show(strResources.stImportIredesProfileAvailable, strResources.stConfirmation, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                SPTCustomProfileObject profileObj = new SPTCustomProfileObject();
                // success is true when PolylineFromLineTable returns false, and that case shows
                // the file error message.
                bool success = !root._DrillPlan._LineTable.PolylineFromLineTable(profileObj.CoordsList);
                if (success)                    // XML error
                {
                    XtraMessageBox.Show(strResources.stImportIredesFileError2);
                }
                else                            // Line table → polyline OK
                {
                    // The raw IREDES line entries are copied as well as the polyline coordinates.
                    for (var i = 0; i < root._DrillPlan._LineTable._Line.Count; i++)
                    {
                        profileObj.IredesLineTable.AddFromIRType(root._DrillPlan._LineTable._Line[i]);
                    }
                    profileObj.PrepareEndPoints();

                    TunnelProfileCustom profile = new TunnelProfileCustom();
                    profile.Layer = LayerManager.LayerByID(30);
                    profile.CreateProfileFromPolyObject(profileObj);
                    SPTProfileOwner owner = profile.CreateProfileOwner();
                    owner.FileHeader.Title = strResources.stIredesProfile;
                    // The profile is added within the open import transaction.
                    AddProfileInternal(owner);
                }
            }
            UndoManager.CommitTransaction();
            Invalidate(SPInvalidationSet.INVLD_ALL);
            RefreshViews();
            SetModified();
        }                           // .ImportIredesDataPlan()

        /// <summary>
        /// Imports IREDES drill quality data either as as-drilled records on layer 41 or as blast
        /// holes. The as-drilled path does no type mapping and no duplicate check. The closeness
        /// setting is lowered and restored as in the plan import.
        /// </summary>
        private void ImportIredesDataQual(DRPQualWrapper wrapper, bool saveToAsDrilled)
        {
            UndoManager.BeginTransaction(strResources.stImportIredesFile);
            DRPQualType root = wrapper.Root;
            int dupCount = 0;
            double savedValue = AppUtils.MachineData.asDouble("TunnelHoleMinCloseness", SPTUserSettings.DEF_TunnelHoleMinCloseness);
            double customDrillDiameter = 0;
            bool cancel = false;

            // Set a small value so that only exact duplicates are ignored.
            AppUtils.MachineData.SetDouble("TunnelHoleMinCloseness", 0.05);
            foreach (HoleQualityData quality in root._DrillQuality._HoleData)
            {
                var drhole = quality._Hole;
                if (drhole._TypeOfHole != TypeOfHole.Undefined)
                {
                    T3DVector aStartOC = new T3DVector(drhole._StartPoint._PointX, drhole._StartPoint._PointZ, -drhole._StartPoint._PointY);
                    T3DVector aEndOC = new T3DVector(drhole._EndPoint._PointX, drhole._EndPoint._PointZ, -drhole._EndPoint._PointY);
                    if (saveToAsDrilled)
                    {
                        // As-drilled records keep the file's hole id but take no type or diameter
                        // from it.
                        SPTAsDrilled hole = new SPTAsDrilled(aStartOC, aEndOC);     // As Drilled
                        hole.HoleID = drhole._HoleID.Value;
                        hole.Layer = LayerManager.LayerByID(41);
                        AddEntity(hole, false);
                        UndoManager.MarkForAddUndo(hole);
                    }
                    else
                    {
                        // Same type lookup and prompt-once mapping as in the plan import.
                        int hType = _IredesHoleTypeNames.IndexOf(drhole._TypeOfHole);
                        if (hType == -1)
                        {
                            if (!frmIredesHoleTypeMap.Execute(AppUtils.MainForm, _SPTHoleTypeNames, drhole._TypeOfHole, ref hType))
                                break;
                            _IredesHoleTypeNames[hType] = drhole._TypeOfHole;
                        }
                        if (CheckHoleLocation(aStartOC))
                        {
                            // Get drill diameter only once, for the first hole if requested.

                            if (drhole._DrillBitDia.Value == 0 && customDrillDiameter == 0)
                                if (!frmCustomDrill.Execute(AppUtils.MainForm, ref customDrillDiameter))
                                    cancel = true;
                            // customDrillDiameter stays 0 until the user enters a value, so the
                            // prompt appears at the first hole without a bit diameter and not
                            // again. An entered value of 0 would cause it to appear again.
                            // Cancelling the prompt sets cancel.
                            if (!cancel)
                            {
                                // A file diameter of 0 is replaced by the custom value, for
                                // example 0 becomes 45 if the user entered 45.
                                double drillDiameter = drhole._DrillBitDia.Value == 0 ? customDrillDiameter : drhole._DrillBitDia.Value;
                                SPTHole hole = AddHole(aStartOC, aEndOC, drillDiameter, drhole._HoleName.Value, hType, true);
                                if (hole != null)
                                    hole.IredesID = drhole._HoleID.Value;
                            }
                        }
                        else
                        {
                            dupCount++;
                        }
                    }
                    // cancel ends the whole import; holes added before it stay in the transaction.
                    if (cancel)
                        break;
                }
            }
            // The restore also runs after break, so the user's closeness setting survives a
            // cancelled import.
            AppUtils.MachineData.SetDouble("TunnelHoleMinCloseness", savedValue);
            if (dupCount > 0)
                XtraMessageBox.Show(String.Format(strResources.stImportIredesErrorDuplicate, dupCount));
            UndoManager.CommitTransaction();
            Invalidate(SPInvalidationSet.INVLD_ALL);
            RefreshViews();
            SetModified();
        }                           // .ImportIredesDataQual()

        /// <summary>
        /// Linear search of the blast's holes for the first one whose IredesID equals id exactly.
        /// Returns null when none matches.
        /// </summary>
        private SPTHole FindBlastHoleByIredesID(string id)
        {
            foreach (BaseNode node in Nodes)
            {
                if (node is SPTHole)
                {
                    SPTHole hole = node as SPTHole;
                    if (hole.IredesID == id)
                        return hole;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches only the direct children of parent for a Hole element whose first HoleId text
        /// equals id. Returns the first match, or null.
        /// </summary>
        private XmlElement FindIredesHoleByID(string id, XmlElement parent)
        {
            for (int i = 0; i < parent.ChildNodes.Count; i++)
            {
                XmlElement node = parent.ChildNodes[i] as XmlElement;
                if (node.Name == "Hole")
                {
                    XmlNodeList ids = node.GetElementsByTagName("HoleId");
                    if (ids.Count > 0 && ids[0].FirstChild.Value == id)
                        return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Rewrites an existing IREDES drill plan file in place so its holes match the blast. File
        /// holes with no matching blast hole are removed, matched holes are updated, and blast
        /// holes without an IREDES id are appended with new ids. NumberOfHoles and the trailer
        /// checksum are then recomputed.
        /// </summary>
        public void AppendIredes(string filename)
        {
            if (!File.Exists(filename))
            {
                XtraMessageBox.Show(strResources.stFileDoesNotExist);
                return;
            }
            XmlDocument xml = new XmlDocument();
            // The stream is opened only for reading here; the file is overwritten later through
            // XmlWriter.
            using (FileStream stream = new FileStream(filename, FileMode.Open))
            {
                xml.Load(stream);
                stream.Close();
            }
            // Only DRPPlan documents are accepted; any other root element is reported by name and
            // nothing is written.
            if (xml.DocumentElement.Name != "DRPPlan")
            {
                XtraMessageBox.Show(string.Format(strResources.stIredesNotDrpPlan, xml.DocumentElement.Name));
                return;
            }
            // The document version controls both how new holes are generated and the checksum
            // format.
            IRVersion vers = IRVersion.Create(xml.DocumentElement);
            DocumentVersion docVers = new DocumentVersion(vers.Value);

            XmlNodeList nodes = xml.DocumentElement.GetElementsByTagName("DrillPlan");
            // Exactly one DrillPlan element is required.
            if (nodes.Count != 1)
            {
                XtraMessageBox.Show(string.Format(strResources.stIredesNotCorrectFile, strResources.stIredesMissingDrillPlan));
                return;
            }
            XmlElement drillPlan = nodes[0] as XmlElement;
            // maxID tracks the largest numeric id among kept holes, and new ids continue from it.
            // idToDelete counts removed holes for the NumberOfHoles update.
            int maxID = 0, idToDelete = 0;
            XmlElement last = null;
            nodes = drillPlan.GetElementsByTagName("Hole");
            List<XmlNode> nodesToDelete = new List<XmlNode>();
            // last ends up as the final Hole element in document order, the anchor after which new
            // holes are inserted.
            foreach (XmlNode node in nodes)
            {
                string id = node["HoleId"].FirstChild.Value;
                // A file hole with no blast hole carrying the same IredesID is marked for removal.
                if (FindBlastHoleByIredesID(id) == null)
                {
                    idToDelete++;
                    nodesToDelete.Add(node);
                }
                else
                {
                    int aID;
                    // Non-numeric ids are kept but do not affect numbering.
                    if (int.TryParse(id, out aID))
                        maxID = Math.Max(maxID, aID);
                }
                last = node as XmlElement;
            }
            // Removal is done after the foreach because removing children while iterating the live
            // node list would disturb the enumeration.
            while (nodesToDelete.Count > 0)
            {       // delete nodes outside foreach loop
                drillPlan.RemoveChild(nodesToDelete[0]);
                nodesToDelete.RemoveAt(0);
            }

            // The original count is read here and corrected at the end by the added and removed
            // totals.
            XmlNode numOfHoleNode = drillPlan["NumberOfHoles"].FirstChild;
            int numOfHoles = Convert.ToInt32(numOfHoleNode.Value);
            int holesAdded = 0;
            foreach (BaseNode node in Nodes)
            {
                if (node is SPTHole)
                {
                    SPTHole hole = node as SPTHole;
                    // Holes without an IredesID are new to the file. Each gets the next id, so
                    // kept ids 1, 2 and 7 give new holes ids 8, 9 and so on.
                    if (String.IsNullOrEmpty(hole.IredesID))
                    {
                        holesAdded++;
                        maxID++;
                        string newid = maxID.ToString();
                        // An empty HoleID falls back to the new id as the hole name.
                        string name = hole.HoleID == "" ? newid : hole.HoleID;
                        // The hole is converted with the file's version so the generated element
                        // matches the rest of the document.
                        DRHoleType hType = hole.HoleToIredesHole(docVers, false, false);
                        hType._HoleID = new DRHoleID(newid);
                        hType._HoleName = new IRTextShort(name);
                        XmlElement newNode = IredesHelpers.CreateElement(xml, "Hole", Namespaces.NONE);
                        hType.Generate(xml, newNode, docVers);
                        // Each new hole is inserted after the previous one, so appended holes keep
                        // blast order after the existing holes.
                        if (last == null)
                        {
                            drillPlan.AppendChild(newNode);
                            last = newNode;
                        }
                        else
                        {
                            drillPlan.InsertAfter(newNode, last);
                            last = newNode;
                        }
                    }
                    else
                    {
                        string newid = hole.IredesID;
                        string name = hole.HoleID == "" ? newid : hole.HoleID;
                        // Matched holes are updated in place so any elements not rewritten below
                        // keep their file values.
                        XmlElement xHole = FindIredesHoleByID(hole.IredesID, drillPlan);
                        if (xHole != null)
                        {       // shouldn't be null, but in case hole id from this file original was set to something else
                            xHole["HoleName"].FirstChild.Value = name;
                            XmlNode xPoint = xHole["StartPoint"];
                            // Blast coordinates go back to IREDES order (X, -Z, Y) with three
                            // decimals and invariant culture. For example, a collar (10, 2, -5) is
                            // written as PointX 10.000, PointY 5.000, PointZ 2.000.
                            xPoint["IR:PointX"].FirstChild.Value = hole.Coords.X.ToString("f3", CultureInfo.InvariantCulture);
                            xPoint["IR:PointY"].FirstChild.Value = (-hole.Coords.Z).ToString("f3", CultureInfo.InvariantCulture);
                            xPoint["IR:PointZ"].FirstChild.Value = hole.Coords.Y.ToString("f3", CultureInfo.InvariantCulture);
                            xPoint = xHole["EndPoint"];
                            xPoint["IR:PointX"].FirstChild.Value = hole.ToePt.X.ToString("f3", CultureInfo.InvariantCulture);
                            xPoint["IR:PointY"].FirstChild.Value = (-hole.ToePt.Z).ToString("f3", CultureInfo.InvariantCulture);
                            xPoint["IR:PointZ"].FirstChild.Value = hole.ToePt.Y.ToString("f3", CultureInfo.InvariantCulture);

                            // The local hole type indexes _IredesHoleTypeNames to find the IREDES
                            // type written to the file.
                            xHole["TypeOfHole"].FirstChild.Value = IredesConversions.TypeOfHoleStr(_IredesHoleTypeNames[hole.HoleType]);
                            xPoint = xHole["DrillBitDia"];
                            // DrillBitDia is optional, so it is updated only when the file already
                            // has it; the diameter is written with no decimals.
                            if (xPoint != null)
                                xPoint.FirstChild.Value = hole.Diameter.ToString("f0", CultureInfo.InvariantCulture);
                        }
                    }
                }
            }
            // reset number of holes
            numOfHoleNode.Value = (numOfHoles + holesAdded - idToDelete).ToString();

            // CheckSum
            XmlWriterSettings settings = new XmlWriterSettings();
            // The same writer settings are used for the checksum pass and the file write, so the
            // bytes that are checksummed match the bytes written apart from the checksum text.
            settings.Indent = true;
            // The checksum field is set to "0" before serializing, so the CRC is computed over the
            // document with a zero placeholder.
            XmlElement chkSum = IredesHelpers.Get(xml.DocumentElement, "GenTrailer/ChkSum");
            if (chkSum != null)
                chkSum.InnerText = "0";
            uint checksum = 0;
            using (MemoryStream ms = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(ms, settings))
                {
                    xml.WriteContentTo(writer);
                    writer.Flush();
                }
                // CRC-32 over the serialized bytes of the whole document.
                checksum = Crc32.Compute(ms.ToArray());
            }
            if (chkSum != null)
            {
                // Version 1.0 files take the checksum in decimal; other versions take it in
                // uppercase hexadecimal.
                if (docVers == Versions.Version_1_0)
                    chkSum.InnerText = String.Format("{0:d}", checksum);
                else
                    chkSum.InnerText = String.Format("{0:X}", checksum);
            }
            try
            {
                // Write errors are caught, logged and reported to the user. Errors from loading
                // the file earlier are not caught here.
                using (XmlWriter writer = XmlWriter.Create(filename, settings))
                {
                    xml.WriteContentTo(writer);
                    writer.Flush();
                }
            }
            catch (Exception ex)
            {
                AppUtils.LogError("IREDES export exception: " + ex.Message);
                XtraMessageBox.Show(strResources.stIredesFileErrorAppend);
            }
        }
        #endregion IREDES

        #region Harness

        /// <summary>
        /// Finds the tie that leads from aNode1 to aNode2 among aNode1's forward ties. Direction
        /// matters: a tie from aNode2 to aNode1 is not returned. Null input gives null.
        /// </summary>
        private BaseTie GetTie(BaseNode aNode1, BaseNode aNode2)
        {
            if (aNode1 == null || aNode2 == null)
                return null;
            foreach (BaseTie tie in aNode1.ForwardTies)
            {
                if (tie.Node2 == aNode2)
                {
                    return tie;
                }
            }
            return null;
        }

        /// <summary>
        /// Creates a tie from aNode1 to aNode2, first deleting any existing tie between the two
        /// nodes in either direction, so the pair ends up joined by exactly this one tie.
        /// </summary>
        private BaseTie AddTieToHarness(BaseNode aNode1, BaseNode aNode2, Galmevo.RMLibrary.RMISSelector selector, ILayer layer)
        {
            BaseTie tie = GetTie(aNode1, aNode2);
            if (tie != null)
                DeleteTieFromHarness(tie);
            // The reverse direction is checked too, so the two nodes never end up tied both ways.
            tie = GetTie(aNode2, aNode1);
            if (tie != null)
                DeleteTieFromHarness(tie);

            SPTie atie = new SPTie();
            atie.Node1 = aNode1;
            atie.Node2 = aNode2;
            atie.Selector = selector;
            atie.Layer = layer;
            AddEntity(atie, false);
            UndoManager.MarkForAddUndo(atie);
            // The tie is linked only after it has been added and marked for undo; its delay and
            // program fields are then reset and its position recomputed.
            atie.Link();
            // ProgramDelay is reset to -1 and ProgramID to 0 for every newly created tie.
            atie.ProgramDelay = -1;
            atie.ProgramID = 0;
            atie.UpdatePosition();
            return atie;
        }              // .AddTieToHarness()

        /// <summary>
        /// Same as the four-argument overload; a non-null initPt also makes the tie an
        /// embedded-detonator tie bound to that initiation point.
        /// </summary>
        private BaseTie AddTieToHarness(BaseNode aNode1, BaseNode aNode2, Galmevo.RMLibrary.RMISSelector selector, ILayer layer, InitiationPoint initPt)
        {
            BaseTie atie = AddTieToHarness(aNode1, aNode2, selector, layer);
            if (initPt != null)
            {
                atie.TieType = BaseTie.InholeTieType.EmbeddedDetonator;
                atie.InitiationPt = initPt;
            }
            return atie;
        }              // .AddTieToHarness()

        /// <summary>
        /// Undo is recorded for the deletion only when a transaction is open; otherwise the tie is
        /// deleted without an undo record.
        /// </summary>
        private void DeleteTieFromHarness(BaseTie aTie)
        {
            aTie.Delete(UndoManager.InTransaction(), false);
        }                    // .DeleteTieFromHarness()
        #endregion Harness
    }
}
