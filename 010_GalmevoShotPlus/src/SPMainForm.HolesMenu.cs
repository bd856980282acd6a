/*
 * Menu and toolbar handlers for working with holes. Most handlers pass the request to _Project and
 * then call RefreshViews so the views show the change, and several first ask an all-or-selected
 * dialog for the scope. The find commands share one field, lastFindHoleCriteria, holding the mode,
 * the search text and the wildcard flag. Each find path records this tuple, and Find Next reads it
 * to repeat the same kind of search. AfterFindHole zooms to the result when exactly one hole is
 * selected and posts the status text. The lock handlers flip the Locked flag of layer 2 and then
 * let DoLockBtnCheck show whichever of the two lock items fits the new state.
 */
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Microsoft.Win32;
using Galmevo.EVLibrary;
using Galmevo.ShotPlus.Properties;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCosmos;
using DevExpress.XtraGrid.Columns;
using ICSharpCode.SharpZipLib.Zip;

#endregion

using frmAllOrSelectedDlg = Galmevo.SPCommon.Forms.frmAllOrSelectedDlg;
using StrResources = Galmevo.ShotPlus.Properties.StrResources;
namespace Galmevo.ShotPlus
{
    /// <summary>
    /// Main form for the application.
    /// </summary>
    public partial class SPMainForm : XtraForm, INotifyObserver, IProgressStatusControl, IHasToolManager
    {
        #region Miscellaneous UI events

        /// <summary>
        /// Runs the auto-loading apply handler with the same sender and arguments, so the toolbar
        /// button and that menu item behave the same.
        /// </summary>
        void btnApplyHoles_ItemClick(object sender, ItemClickEventArgs e)
        {
            mnuToolsAutoLoadingApply_ItemClick(sender, e);
        }

        /// <summary>
        /// Picks the scope a scope dialog starts on, in this order of precedence: selected holes
        /// win, then a hole-type visibility filter, then everything. For example, with no holes
        /// selected and one hole type hidden, the result is Visible.
        /// </summary>
        private ItemSelection GetItemSelection()
        {
            if (_Project.Selected<SPHole>().Any())
            {
                return ItemSelection.Selected;
            }
            else if (!_Project.HoleVisibilityMgr.AllHoleTypesVisible())
            {
                return ItemSelection.Visible;
            }
            return ItemSelection.All;
        }

        #endregion

        #region Lock toggle button

        /// <summary>
        /// Shows exactly one of the two lock menu items, based on layer 2's Locked flag. Nothing
        /// changes while mnuLockHolesTool is disabled, so whichever item was last shown stays as it
        /// was.
        /// </summary>
        void DoLockBtnCheck()
        {
            if (mnuLockHolesTool.Enabled)
            {
                // A null project counts as unlocked, so the lock item is shown and the unlock item
                // is hidden.
                bool holesLocked = _Project != null && _Project.LayerManager.LayerByID(2).Locked;
                mnuUnlockHoles.Visibility = FromBool(holesLocked);
                mnuLockHolesTool.Visibility = FromBool(!holesLocked);
            }
        }

        /// <summary>
        /// Flips layer 2's Locked flag in both directions, so it unlocks or locks depending on the
        /// current state.
        /// </summary>
        private void mnuUnlockHoles_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project != null)
            {
                var holesLayer = _Project.LayerManager.LayerByID(2);
                holesLayer.Locked = !holesLayer.Locked;
                // The selection is invalidated before the refresh, because locking changes what
                // can be selected.
                _Project.Invalidate(SPInvalidationSet.INVLD_SELECTION);
                _Project.RefreshViews();
                // Runs after the flag flips so the menu swaps to the item that fits the new lock
                // state.
                DoLockBtnCheck();
            }
        }

        #endregion

        #region Holes Menu

        #region Add at Points
        /// <summary>
        /// The project adds holes at the selected points, and RefreshViews then redraws the views.
        /// </summary>
        private void mnuToolsHolesAddAtPoints_ItemClick(object sender, ItemClickEventArgs e)
        {
            _Project.AddHolesAtSelectedPoints();
            _Project.RefreshViews();
        }
        #endregion

        #region Add only Polyline 
        /// <summary>
        /// The project places holes along the selected lines, and the views are then redrawn.
        /// </summary>
        private void mnuToolsHolesAddOnlyPolyline_ItemClick(object sender, ItemClickEventArgs e)
        {
            _Project.AddHolesAlongSelectedLines();
            _Project.RefreshViews();
        }
        #endregion

        #region Holes from lines
        /// <summary>
        /// The project builds holes from lines, and the views are then redrawn.
        /// </summary>
        private void mnuToolsHolesCreateFromLines_ItemClick(object sender, ItemClickEventArgs e)
        {
            _Project.CreateHolesFromLines();
            _Project.RefreshViews();
        }
        #endregion

        #region Delete Holes outside polygon 
        /// <summary>
        /// The project deletes holes outside a polygon, and the views are then redrawn.
        /// </summary>
        private void mnuToolsHolesDeleteOutsidePolygon_ItemClick(object sender, ItemClickEventArgs e)
        {
            _Project.DeleteHolesOutsidePolygon();
            _Project.RefreshViews();
        }
        #endregion

        #region Gamma Profile Logging
        /// <summary>
        /// Opens the gamma log dialog for one hole inside an undo transaction, so the dialog's
        /// edits can be committed or rolled back as one step.
        /// </summary>
        private void mnuToolsHolesGammaProfileLogging_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Only support for the first selected hole
            SPHole selectedHole = _Project.Selected().OfType<SPHole>().FirstOrDefault();
            // Returns before any undo transaction is opened, so there is nothing to abort when no
            // hole is selected.
            if (selectedHole == null)
            {
                return;
            }
            // Begin transaction and mark the selected holes for edit undo
            _Project.UndoManager.BeginTransaction(StrResources.stEditIntercepts);

            // Mark the selected holes for edit undo
            _Project.UndoManager.MarkForEditUndo(selectedHole);

            // The transaction is open and the hole is marked before the dialog runs, so any change
            // the dialog makes to the hole is captured for undo.
            DialogResult result = frmGammaLogDlg.Execute(this, _Project, selectedHole, true);
            switch (result)
            {
                // OK also invalidates the hole's display before committing, so its cached drawing
                // is rebuilt on the next refresh.
                case DialogResult.OK:
                    selectedHole.InvalidateDisplay();
                    _Project.UndoManager.CommitTransaction();
                    _Project.IsDirty = true;
                    _Project.RefreshViews();
                    break;
                // Cancel aborts the transaction and does not set IsDirty or refresh.
                case DialogResult.Cancel:
                    _Project.UndoManager.AbortTransaction();
                    break;
                // Yes commits, marks the project dirty and refreshes like OK, but skips
                // InvalidateDisplay on the hole.
                case DialogResult.Yes:
                    _Project.UndoManager.CommitTransaction();
                    _Project.IsDirty = true;
                    _Project.RefreshViews();
                    break;
            }
        }
        #endregion

        #region Clear Profile Logging

        /// <summary>
        /// Opens the clear-profile-logs dialog for the current project and then updates the undo
        /// state and the modified flag.
        /// </summary>
        private void mnuToolsHolesClearProfileLogging_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            var clearGammaLogsFrm = new frmClearProfileLogsDlg(_Project);

            // With WinForms Show, the dialog opens without blocking, so the two calls below run as
            // soon as it is shown.
            clearGammaLogsFrm.Show(this);

            UndoStateChanged();

            SetModified();
        }

        #endregion

        #region Concatenate
        /// <summary>
        /// Concatenates either all holes or only the selected ones, as the user picks in the
        /// dialog. Nothing happens if the dialog is dismissed.
        /// </summary>
        private void mnuToolHolesConcatenate_ItemClick(object sender, ItemClickEventArgs e)
        {
            bool all;
            if (frmAllOrSelectedDlg.Execute(this, out all,
                                            StrResources.stConcatenateHoles,
                                            StrResources.stHoles))
            {
                // `all` is true when the user picked every hole and false when they picked only
                // the selection.
                _Project.ConcatenateHoles(all);
                SetStatus(StrResources.stAfterConcatenate);
                _Project.RefreshViews();
            }
        }
        #endregion

        #region Empty
        /// <summary>
        /// Empties holes in the chosen scope. The dialog starts on the scope that GetItemSelection
        /// suggests.
        /// </summary>
        private void mnuToolsHolesEmpty_ItemClick(object sender, ItemClickEventArgs e)
        {
            ItemSelection items;
            bool manual;
            if (frmAllOrVisibleOrSelectedDlg.Execute(this, out items, out manual,
                                                     StrResources.stEmptyHoles,
                                                     StrResources.stHoles,
                                                     StrResources.stIncludeManuallyHoles,
                                                     GetItemSelection()))
            {
                // Both the scope and the manual flag come back from the dialog. Nothing runs if
                // the dialog is dismissed.
                _Project.EmptyHoles(items, manual);
                SetStatus(StrResources.stAfterEmpty);
                _Project.RefreshViews();
            }
        }

        /// <summary>
        /// Resets the design on all holes or on the selected ones. Unlike the handlers around it,
        /// this one sets no status message.
        /// </summary>
        private void mnuToolsHolesResetDesignTrack_ItemClick(object sender, ItemClickEventArgs e)
        {
            bool all;
            if (frmAllOrSelectedDlg.Execute(this, out all,
                                                     StrResources.stEmptyHoles,
                                                     StrResources.stHoles))
            {
                _Project.ResetDesign(all);
                _Project.RefreshViews();
            }
        }

        #endregion

        #region Edit Loading
        /// <summary>
        /// Edits loading on all holes or on the selected ones. This handler itself neither
        /// refreshes the views nor sets the status.
        /// </summary>
        private void mnuToolsHolesEditLoading_ItemClick(object sender, ItemClickEventArgs e)
        {
            bool all;
            if (frmAllOrSelectedDlg.Execute(this, out all, StrResources.stEditLoading, StrResources.stHoles))
            {
                _Project.EditLoading(all);
            }
        }
        #endregion

        #region Set Loading Factor

        /// <summary>
        /// Sets the loading factor on all holes or on the selected ones. As with Edit Loading, no
        /// refresh or status is done here.
        /// </summary>
        private void mnuToolHolesSetLoadingF_ItemClick(object sender, ItemClickEventArgs e)
        {
            bool all;
            if (frmAllOrSelectedDlg.Execute(this, out all, StrResources.stEditLoading, StrResources.stHoles))
            {
                _Project.SetLoadingFactor(all);
            }
        }
        #endregion

        #region Check For Duplicates
        /// <summary>
        /// Asks for a nearness distance and whether to include manual holes, then has the project
        /// select holes it counts as duplicates.
        /// </summary>
        private void mnuToolsHolesCheckForDuplicates_ItemClick(object sender, ItemClickEventArgs e)
        {
            double nearness;
            bool includeManual;
            if (frmSelectDuplicateHolesDlg.Execute(this, out nearness, out includeManual))
            {
                _Project.SelectDuplicateHoles(nearness, includeManual);
                // SelectionCount is read after SelectDuplicateHoles, so the status reports the
                // size of the selection the search produced.
                SetStatus(string.Format(StrResources.stAfterCheckDuplicateHoles, _Project.SelectionCount));
                _Project.RefreshViews();
            }
        }
        #endregion

        #region Find Holes By ID
        /// <summary>
        /// Opens the find-by-ID dialog without blocking and reuses one instance across clicks. The
        /// instance is rebuilt only if it was never made or has been disposed.
        /// </summary>
        private void mnuToolsHolesFindHolesByID_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;
            if (findByHoleIDDialog == null || findByHoleIDDialog.IsDisposed)
                findByHoleIDDialog = new frmFindHoleByIDDlg();
            // If the dialog is already open, the click does nothing: it is not moved and its
            // criteria are not reset.
            if (!findByHoleIDDialog.Visible)
            {
                findByHoleIDDialog.StartPosition = FormStartPosition.Manual;
                var menuLocation = glControl1.Location;
                // Places the dialog's right edge at 95% of glControl1's width and its top at 5% of
                // its height, then converts to screen coordinates. For example, with the control
                // at (200, 50), a size of 1000×600 and a dialog 300 wide: x = 200 + 950 − 300 =
                // 850 and y = 50 + 30 = 80.
                findByHoleIDDialog.Location =
                    PointToScreen(new Point(menuLocation.X + ((glControl1.Width * 95) / 100) - findByHoleIDDialog.Width,
                                            menuLocation.Y + ((glControl1.Height * 5) / 100)));
                // The last search text and wildcard flag are offered again only when the last
                // search was by ID and no hole is selected now. Otherwise the dialog opens empty.
                var lastCriteria = ((lastFindHoleCriteria == null) ||
                                    (lastFindHoleCriteria.Item1 != FindHoleMode.ByID) ||
                                    (_Project.Selected().OfType<SPHole>().Any()))
                                       ? null
                                       : new Tuple<string, bool>(
                                             lastFindHoleCriteria.Item2,
                                             lastFindHoleCriteria.Item3);
                // AfterFindMatchingHoleByID is the callback, so every search made from the dialog
                // updates lastFindHoleCriteria and the status line.
                findByHoleIDDialog.Show(this, _Project, AfterFindMatchingHoleByID, lastCriteria);
            }
        }
        #endregion

        #region Find Holes By EBSInit ID
        /// <summary>
        /// Opens the shared search dialog in EBS init ID mode. The same instance also serves the
        /// wireless DRX and booster searches, and the mode passed to Show picks which one it runs.
        /// </summary>
        private void mnuToolsHolesFindHolesByEBSInitID_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;
            if (findByEBSInitIDDialog == null || findByEBSInitIDDialog.IsDisposed)
                findByEBSInitIDDialog = new frmFindHoleByEBSInitIDDlg();
            if (!findByEBSInitIDDialog.Visible)
            {
                findByEBSInitIDDialog.StartPosition = FormStartPosition.Manual;
                // Centres the dialog over the main form using the form's screen position. For
                // example, with the form at (100, 100) sized 1200×800 and the dialog 400×300, it
                // lands at (500, 350).
                findByEBSInitIDDialog.Location = new Point(Location.X + ((Width - findByEBSInitIDDialog.Width) / 2), Location.Y + ((Height - findByEBSInitIDDialog.Height) / 2));
                // The search text is reused only when the last search was by EBS init ID and no
                // hole is selected. Otherwise the dialog starts empty.
                var lastCriteria = ((lastFindHoleCriteria == null) ||
                                    (lastFindHoleCriteria.Item1 != FindHoleMode.ByEBSInitID) ||
                                    (_Project.Selected().OfType<SPHole>().Any()))
                                       ? null
                                       : new Tuple<string, bool>(
                                             lastFindHoleCriteria.Item2,
                                             lastFindHoleCriteria.Item3);
                findByEBSInitIDDialog.Show(this, _Project, FindHoleMode.ByEBSInitID, AfterFindMatchingHoleByEBSInitID, lastCriteria);
            }
        }
        #endregion

        #region Find Holes By Wireless DRX ID
        /// <summary>
        /// Opens the shared search dialog in wireless DRX ID mode, using the same positioning and
        /// criteria rules as the EBS init search.
        /// </summary>
        private void mnuToolsHolesFindHolesWirelessDrxID_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;
            if (findByEBSInitIDDialog == null || findByEBSInitIDDialog.IsDisposed)
                findByEBSInitIDDialog = new frmFindHoleByEBSInitIDDlg();
            // The title is set before the Visible check, so clicking while the dialog is open
            // changes its caption but does not move it or change its mode.
            findByEBSInitIDDialog.Text = StrResources.stFindByWirelessDrxID;

            if (!findByEBSInitIDDialog.Visible)
            {
                findByEBSInitIDDialog.StartPosition = FormStartPosition.Manual;
                findByEBSInitIDDialog.Location = new Point(Location.X + ((Width - findByEBSInitIDDialog.Width) / 2), Location.Y + ((Height - findByEBSInitIDDialog.Height) / 2));
                // The last criteria are kept only if they came from a DRX ID search and no hole is
                // selected.
                var lastCriteria = ((lastFindHoleCriteria == null) ||
                                    (lastFindHoleCriteria.Item1 != FindHoleMode.ByWirelessDrxID) ||
                                    (_Project.Selected().OfType<SPHole>().Any()))
                                       ? null
                                       : new Tuple<string, bool>(
                                             lastFindHoleCriteria.Item2,
                                             lastFindHoleCriteria.Item3);
                findByEBSInitIDDialog.Show(this, _Project, FindHoleMode.ByWirelessDrxID, AfterFindMatchingHoleByWirelessDrxID, lastCriteria);
            }
        }
        #endregion

        #region Find Holes By Wireless Booster ID
        /// <summary>
        /// Opens the shared search dialog in wireless booster ID mode, with the same rules as the
        /// DRX handler.
        /// </summary>
        private void mnuToolsHolesFindHolesWirelessBoosterID_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;
            if (findByEBSInitIDDialog == null || findByEBSInitIDDialog.IsDisposed)
                findByEBSInitIDDialog = new frmFindHoleByEBSInitIDDlg();
            // The caption is set on every click, even when the dialog is already showing.
            findByEBSInitIDDialog.Text = StrResources.stFindByWirelessBoosterID;

            if (!findByEBSInitIDDialog.Visible)
            {
                findByEBSInitIDDialog.StartPosition = FormStartPosition.Manual;
                findByEBSInitIDDialog.Location = new Point(Location.X + ((Width - findByEBSInitIDDialog.Width) / 2), Location.Y + ((Height - findByEBSInitIDDialog.Height) / 2));
                // The last criteria are kept only if they came from a booster ID search and no
                // hole is selected.
                var lastCriteria = ((lastFindHoleCriteria == null) ||
                                    (lastFindHoleCriteria.Item1 != FindHoleMode.ByWirelessBoosterID) ||
                                    (_Project.Selected().OfType<SPHole>().Any()))
                                       ? null
                                       : new Tuple<string, bool>(
                                             lastFindHoleCriteria.Item2,
                                             lastFindHoleCriteria.Item3);
                findByEBSInitIDDialog.Show(this, _Project, FindHoleMode.ByWirelessBoosterID, AfterFindMatchingHoleByWirelessBoosterID, lastCriteria);
            }
        }
        #endregion

        #region Find All Empty Holes
        /// <summary>
        /// Has the project find every empty hole, reports the count, and records the Empty mode so
        /// Find Next steps through the same category.
        /// </summary>
        private void mnuToolsHolesFindHolesEmpty_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;
            int numMatches = _Project.FindAllEmptyHoles();
            string message = string.Format(StrResources.stAfterFindAllEmptyHoles, numMatches);
            // The recorded criteria have no text, because category searches need only the mode.
            AfterFindHole(FindHoleMode.Empty, message);
            // Redraws glControl1 immediately after the refresh done inside AfterFindHole.
            glControl1.RefreshViewImmediate(null);
        }
        #endregion

        #region Find All Holes With Charging Data
        /// <summary>
        /// Finds every hole with charging data and reports how many were found. It also records the
        /// mode so Find Next can step through them.
        /// </summary>
        private void mnuToolsHolesFindHolesWithChargingData_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;
            int numMatches = _Project.FindAllHolesWithChargingData();
            string message = string.Format(StrResources.stAfterFindAllHolesWithChargingData, numMatches);
            AfterFindHole(FindHoleMode.WithChargingData, message);
            glControl1.RefreshViewImmediate(null);
        }
        #endregion

        #region Find All Misfired Holes
        /// <summary>
        /// Finds every misfired hole, reports the count, and records Misfires as the last find
        /// mode.
        /// </summary>
        private void mnuToolsHolesFindHolesMisfires_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;
            int numMatches = _Project.FindAllMisfiredHoles();
            string message = string.Format(StrResources.stAfterFindAllMisfires, numMatches);
            AfterFindHole(FindHoleMode.Misfires, message);
            glControl1.RefreshViewImmediate(null);
        }
        #endregion

        #region Find All Holes With Unprogrammed EBS Inits
        /// <summary>
        /// Finds holes with unprogrammed EBS inits, reports the count, and records the mode for
        /// Find Next.
        /// </summary>
        private void mnuToolsHolesFindHolesUnprogrammedEBSInits_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;
            int numMatches = _Project.FindAllHolesWithUnprogrammedEBSInits();
            string message = string.Format(StrResources.stAfterFindAllHolesWithUnprogrammedEBSInits, numMatches);
            AfterFindHole(FindHoleMode.UnprogrammedEBSInits, message);
            glControl1.RefreshViewImmediate(null);
        }
        #endregion

        #region Find All Holes With No Initiators
        /// <summary>
        /// Finds holes with no initiators, reports the count, and records the mode for Find Next.
        /// </summary>
        private void mnuToolsHolesFindHolesNoInitiators_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;
            int numMatches = _Project.FindAllHolesNoInitiators();
            string message = string.Format(StrResources.stAfterFindAllHolesNoInitiators, numMatches);
            AfterFindHole(FindHoleMode.NoInitiators, message);
            glControl1.RefreshViewImmediate(null);
        }
        #endregion

        #region Find Next
        /// <summary>
        /// Repeats the last search one match further. If nothing has been searched yet, it opens
        /// the find-by-ID dialog instead. Nothing happens without a project.
        /// </summary>
        private void mnuToolsHolesFindHolesNext_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project != null)
            {
                if (lastFindHoleCriteria == null)
                    mnuToolsHolesFindHolesByID_ItemClick(sender, e);
                else
                {
                    if (lastFindHoleCriteria.Item1 == FindHoleMode.ByID)
                    {
                        // Each ID search returns a pair: Item1 is passed on as the match index and
                        // Item2 as the match count. That is the reverse of the order the callback
                        // takes them in.
                        var matchDetails = _Project.FindNextMatchingHoleByID(
                            lastFindHoleCriteria.Item2,
                            lastFindHoleCriteria.Item3);
                        AfterFindMatchingHoleByID(
                            lastFindHoleCriteria.Item2,
                            lastFindHoleCriteria.Item3,
                            matchDetails.Item2,
                            matchDetails.Item1);
                    }
                    else if (lastFindHoleCriteria.Item1 == FindHoleMode.ByEBSInitID)
                    {
                        // The EBS init search takes its mode as the named findType argument.
                        var matchDetails = _Project.FindNextMatchingHoleByEBSInitID(
                            lastFindHoleCriteria.Item2, lastFindHoleCriteria.Item3, findType: FindHoleMode.ByEBSInitID);
                        AfterFindMatchingHoleByEBSInitID(
                            lastFindHoleCriteria.Item2,
                            lastFindHoleCriteria.Item3,
                            matchDetails.Item2,
                            matchDetails.Item1);
                    }
                    else if (lastFindHoleCriteria.Item1 == FindHoleMode.ByWirelessBoosterID)
                    {
                        // Uses the stored criteria and wildcard flag to find the next hole
                        // matching by wireless booster ID.
                        var matchDetails = _Project.FindNextMatchingHoleByWirelessBoosterID(
                            lastFindHoleCriteria.Item2,
                            lastFindHoleCriteria.Item3);
                        AfterFindMatchingHoleByWirelessBoosterID(
                            lastFindHoleCriteria.Item2,
                            lastFindHoleCriteria.Item3,
                            matchDetails.Item2,
                            matchDetails.Item1);
                    }
                    else if (lastFindHoleCriteria.Item1 == FindHoleMode.ByWirelessDrxID)
                    {
                        // Uses the stored criteria and wildcard flag to find the next hole
                        // matching by wireless DRX ID.
                        var matchDetails = _Project.FindNextMatchingHoleByWirelessDrxID(
                            lastFindHoleCriteria.Item2,
                            lastFindHoleCriteria.Item3);
                        AfterFindMatchingHoleByWirelessDrxID(
                            lastFindHoleCriteria.Item2,
                            lastFindHoleCriteria.Item3,
                            matchDetails.Item2,
                            matchDetails.Item1);
                    }
                    else if (lastFindHoleCriteria.Item1 == FindHoleMode.Empty)
                    {
                        // Item1 fills the first format slot and Item2, the count, fills the
                        // second. When the count is zero the "found all" message is used instead,
                        // so it reports 0. For example, Item1 = 3 and Item2 = 7 give the "next"
                        // message with 3 and 7.
                        var matchDetails = _Project.FindNextEmptyHole();
                        string message = (matchDetails.Item2 > 0) ?
                            string.Format(StrResources.stAfterFindNextEmptyHole, matchDetails.Item1, matchDetails.Item2) :
                            string.Format(StrResources.stAfterFindAllEmptyHoles, matchDetails.Item2);
                        // The category branches do not call RefreshViewImmediate, unlike the Find
                        // All handlers; the only redraw is the Refresh inside AfterFindHole.
                        AfterFindHole(FindHoleMode.Empty, message);
                    }
                    else if (lastFindHoleCriteria.Item1 == FindHoleMode.WithChargingData)
                    {
                        // Same next-or-none message choice, for holes with charging data.
                        var matchDetails = _Project.FindNextHoleWithChargingData();
                        string message = (matchDetails.Item2 > 0) ?
                            string.Format(StrResources.stAfterFindNextHoleWithChargingData, matchDetails.Item1, matchDetails.Item2) :
                            string.Format(StrResources.stAfterFindAllHolesWithChargingData, matchDetails.Item2);
                        AfterFindHole(FindHoleMode.WithChargingData, message);
                    }
                    else if (lastFindHoleCriteria.Item1 == FindHoleMode.Misfires)
                    {
                        // Same next-or-none message choice, for misfired holes.
                        var matchDetails = _Project.FindNextMisfiredHole();
                        string message = (matchDetails.Item2 > 0) ?
                            string.Format(StrResources.stAfterFindNextMisfire, matchDetails.Item1, matchDetails.Item2) :
                            string.Format(StrResources.stAfterFindAllMisfires, matchDetails.Item2);
                        AfterFindHole(FindHoleMode.Misfires, message);
                    }
                    else if (lastFindHoleCriteria.Item1 == FindHoleMode.UnprogrammedEBSInits)
                    {
                        // Same next-or-none message choice, for holes with unprogrammed EBS inits.
                        var matchDetails = _Project.FindNextHoleWithUnprogrammedEBSInits();
                        string message = (matchDetails.Item2 > 0) ?
                            string.Format(StrResources.stAfterFindNextHoleWithUnprogrammedEBSInits, matchDetails.Item1, matchDetails.Item2) :
                            string.Format(StrResources.stAfterFindAllHolesWithUnprogrammedEBSInits, matchDetails.Item2);
                        AfterFindHole(FindHoleMode.UnprogrammedEBSInits, message);
                    }
                    else if (lastFindHoleCriteria.Item1 == FindHoleMode.NoInitiators)
                    {
                        // Same next-or-none message choice, for holes with no initiators.
                        var matchDetails = _Project.FindNextHoleWithNoInitiators();
                        string message = (matchDetails.Item2 > 0) ?
                            string.Format(StrResources.stAfterFindNextHoleNoInitiators, matchDetails.Item1, matchDetails.Item2) :
                            string.Format(StrResources.stAfterFindAllHolesNoInitiators, matchDetails.Item2);
                        AfterFindHole(FindHoleMode.NoInitiators, message);
                    }
                }
            }
        }
        #endregion

        #region After Find Common

        /// <summary>
        /// Shared ending for every search. If the selection holds exactly one hole, the view zooms
        /// to it; with zero or several holes the view stays where it is.
        /// </summary>
        private void AfterFindHole(string message = null)
        {
            if (_Project.Selected().OfType<SPHole>().Count() == 1)
            {
                var selectedHole = _Project.Selected().OfType<SPHole>().First();
                glControl1.ZoomTo(selectedHole.Coords);
                glControl1.Refresh();
            }

            // A null or whitespace message leaves the current status text unchanged.
            if (!string.IsNullOrWhiteSpace(message))
            {
                SetStatus(message);
            }
            // Runs every time, so with a single match the control is refreshed twice.
            glControl1.Refresh();
        }

        /// <summary>
        /// Records a category search with a null search text and false for wildcards, so Find Next
        /// picks its branch from the mode alone.
        /// </summary>
        private void AfterFindHole(FindHoleMode mode, string message = null)
        {
            lastFindHoleCriteria = new Tuple<FindHoleMode, string, bool>(mode, null, false);
            AfterFindHole(message);
        }

        /// <summary>
        /// Records the ID criteria first and then builds the message. The "next" format is used
        /// only when an index is given and the count is above zero. For example, index 2 with 5
        /// matches gives the "next" message. A dialog search with no index, or a count of 0, gives
        /// the "found all" message with the count.
        /// </summary>
        private void AfterFindMatchingHoleByID(string criteria, bool wildcardsAllowed, int numMatches, int? matchIndex = null)
        {
            lastFindHoleCriteria = new Tuple<FindHoleMode, string, bool>(FindHoleMode.ByID, criteria, wildcardsAllowed);
            string message = (matchIndex.HasValue && (numMatches > 0)) ?
                string.Format(StrResources.stAfterFindNextMatchingHoleByID, matchIndex, numMatches, criteria) :
                string.Format(StrResources.stAfterFindAllMatchingHolesByID, numMatches, criteria);
            AfterFindHole(message);
        }

        /// <summary>
        /// Same pattern as the ID callback, recording the ByEBSInitID mode so Find Next repeats an
        /// EBS init search.
        /// </summary>
        private void AfterFindMatchingHoleByEBSInitID(string criteria, bool wildcardsAllowed, int numMatches, int? matchIndex = null)
        {
            lastFindHoleCriteria = new Tuple<FindHoleMode, string, bool>(FindHoleMode.ByEBSInitID, criteria, wildcardsAllowed);
            string message = (matchIndex.HasValue && (numMatches > 0)) ?
                string.Format(StrResources.stAfterFindNextMatchingHoleByEBSInitID, matchIndex, numMatches, criteria) :
                string.Format(StrResources.stAfterFindAllMatchingHolesByEBSInitID, numMatches, criteria);
            AfterFindHole(message);
        }

        /// <summary>
        /// Same pattern, recording ByWirelessDrxID together with the search text and wildcard flag.
        /// </summary>
        private void AfterFindMatchingHoleByWirelessDrxID(string criteria, bool wildcardsAllowed, int numMatches, int? matchIndex = null)
        {
            lastFindHoleCriteria = new Tuple<FindHoleMode, string, bool>(FindHoleMode.ByWirelessDrxID, criteria, wildcardsAllowed);
            string message = (matchIndex.HasValue && (numMatches > 0)) ?
                string.Format(StrResources.stAfterFindNextMatchingHoleByWirelessDrxID, matchIndex, numMatches, criteria) :
                string.Format(StrResources.stAfterFindAllMatchingHolesByWirelessDrxID, numMatches, criteria);
            AfterFindHole(message);
        }

        /// <summary>
        /// Same pattern, recording ByWirelessBoosterID together with the search text and wildcard
        /// flag.
        /// </summary>
        private void AfterFindMatchingHoleByWirelessBoosterID(string criteria, bool wildcardsAllowed, int numMatches, int? matchIndex = null)
        {
            lastFindHoleCriteria = new Tuple<FindHoleMode, string, bool>(FindHoleMode.ByWirelessBoosterID, criteria, wildcardsAllowed);
            string message = (matchIndex.HasValue && (numMatches > 0)) ?
                string.Format(StrResources.stAfterFindNextMatchingHoleByWirelessBoosterID, matchIndex, numMatches, criteria) :
                string.Format(StrResources.stAfterFindAllMatchingHolesByWirelessBoosterID, numMatches, criteria);
            AfterFindHole(message);
        }
        #endregion


        #region Move To Points

        /// <summary>
        /// The project moves the selected holes onto points, and the views are then redrawn.
        /// </summary>
        private void mnuToolsHolesMoveToSelectedPoints_ItemClick(object sender, ItemClickEventArgs e)
        {
            _Project.MoveSelectedHolesToPoints();
            _Project.RefreshViews();
        }

        #endregion

        #region Create Points at Grade
        /// <summary>
        /// The project creates points at grade, and the views are then redrawn.
        /// </summary>
        private void mnuToolsHolesCreatePointsAtGrade_ItemClick(object sender, ItemClickEventArgs e)
        {
            _Project.CreatePointsAtGrade(false);
            _Project.RefreshViews();
        }

        #endregion

        #region Create Points at Charge Toes

        /// <summary>
        /// The project creates points at each charge toe, and the views are then redrawn.
        /// </summary>
        private void mnuToolsHolesCreatePointsAtChargeToe_ItemClick(object sender, ItemClickEventArgs e)
        {
            _Project.CreatePointsAtChargeToe();
            _Project.RefreshViews();
        }

        #endregion

        #endregion
    }
}
