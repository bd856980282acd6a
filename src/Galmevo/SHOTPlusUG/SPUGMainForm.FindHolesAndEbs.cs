/*
 * Main-form menu and button handlers for programming electronic detonators, nudging hole labels,
 * showing the hole search radius, finding holes and syncing a few view and units menus. Find
 * actions store the last search in lastFindHoleCriteria, a tuple of mode, criteria text and
 * wildcard flag. "Find next" reads it back, calls the matching project search and hands the result
 * to the AfterFind* methods. Those methods store the criteria again, zoom to the first selected
 * hole and post a status message. The target-radius spin editor, its toolbar button and
 * timerHoleSearchRadius share BlastContext.Context.HoleTargetRadius, which stays non-zero only
 * while the timer runs.
 */
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPUground.Classes;
using Galmevo.SPUground.Entities;
using Galmevo.SPUground.Forms;
using QuateLio;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Galmevo.SHOTPlusUG
{
    public partial class SPUGMainForm : XtraForm, INotifyObserver, ISynchronizeInvoke
    {
        #region EBS Programing

        /// <summary>
        /// Hands the EBS detonator dialog this form as owner, then redraws every view. The EBS
        /// handlers that follow work the same way, and each does nothing when no project is open.
        /// </summary>
        private void mnuToolsEbsAddEbsDetonator_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            _Project.EBSUtils.AddEbsToHoles(this);
            _Project.RefreshViews();
        }

        private void mnuToolsEbsDeprogramEbs_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // The second argument is passed through unchanged to EBSUtils.DeProgramEBS.
            _Project.EBSUtils.DeProgramEBS(this, true);
            _Project.RefreshViews();
        }

        private void mnuToolsEbsFindIkonId_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            _Project.EBSUtils.FindID(this);
            _Project.RefreshViews();
        }

        private void mnuToolsEbsRemoveTiming_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // Nothing changes if the all-or-selected dialog is cancelled. On confirm, allHoles
            // tells RemoveTiming whether to act on every hole or only on the current selection.
            if (frmAllOrSelectedDlg.Execute(this, out bool allHoles, Properties.strResources.stEmptyHoles, Properties.strResources.stHoles, false))
            {
                _Project.RemoveTiming(allHoles);
                SetStatus(Properties.strResources.stAfterEmpty);
                _Project.RefreshViews();
            }
        }

        private void mnuToolsEbsFindHolesInTimeWindow_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // The start and end times come from the dialog only when it returns true. If it is
            // cancelled, the selection and views are left alone.
            if (frmEnterTimeWindow.Execute(this, out double startValue, out double endValue))
            {
                // A hole qualifies when at least one of its charges is EBS and its MeanTime lies
                // within the closed window. For example, with a window of 100 to 200, a hole with
                // an EBS charge at 200 is selected. A hole whose only charges are EBS at 250 or
                // non-EBS at 150 is not.
                _Project.SelectRange(
                    _Project.Holes()
                        .Where(x => x.Charges.Any(y => y.EBS && y.MeanTime >= startValue && y.MeanTime <= endValue)),
                    true
                );
                _Project.RefreshViews();
            }
        }

        private void mnuToolsEbsPreferences_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            _Project.EBSUtils.EditEBSOptions(this);
            _Project.RefreshViews();
        }
        #endregion

        #region Viewing

        /// <summary>
        /// The label-nudge buttons change the shared label offset or angle on HoleVisibilityMgr.
        /// RefreshViewImmediate then redraws at once, so each click shows its effect straight away.
        /// </summary>
        private void btnTextUp_Click(object sender, EventArgs e)
        {
            if (_Project != null)
            {
                _Project.HoleVisibilityMgr.DecYoffset();
                glControl1.RefreshViewImmediate();
            }
        }

        private void btnTextLeft_Click(object sender, EventArgs e)
        {
            if (_Project != null)
            {
                _Project.HoleVisibilityMgr.IncXoffset();
                glControl1.RefreshViewImmediate();
            }
        }

        private void btnTextRight_Click(object sender, EventArgs e)
        {
            if (_Project != null)
            {
                _Project.HoleVisibilityMgr.DecXoffset();
                glControl1.RefreshViewImmediate();
            }
        }

        private void btnTextDown_Click(object sender, EventArgs e)
        {
            if (_Project != null)
            {
                _Project.HoleVisibilityMgr.IncYoffset();
                glControl1.RefreshViewImmediate();
            }
        }

        private void btnTextCWise_Click(object sender, EventArgs e)
        {
            if (_Project != null)
            {
                _Project.HoleVisibilityMgr.IncAngle();
                glControl1.RefreshViewImmediate();
            }
        }

        private void btnTextAntiCWise_Click(object sender, EventArgs e)
        {
            if (_Project != null)
            {
                _Project.HoleVisibilityMgr.DecAngle();
                glControl1.RefreshViewImmediate();
            }
        }

        /// <summary>
        /// Font size lives on the GL control itself, so unlike the offset buttons this one does not
        /// need an open project.
        /// </summary>
        private void btnTextSmaller_Click(object sender, EventArgs e)
        {
            glControl1.DecreaseFontSize();
        }

        private void btnTextLarger_Click(object sender, EventArgs e)
        {
            glControl1.IncreaseFontSize();
        }

        /// <summary>
        /// Sets the label offsets and angle back through HoleVisibilityMgr.ResetText and redraws
        /// immediately.
        /// </summary>
        private void btnTextReset_Click(object sender, EventArgs e)
        {
            if (_Project != null)
            {
                _Project.HoleVisibilityMgr.ResetText();
                glControl1.RefreshViewImmediate();
            }
        }

        /// <summary>
        /// Shows the current auto-connect distance as the hole target radius. The timer then clears
        /// it again in timerHoleSearchRadius_Tick.
        /// </summary>
        private void barButtonTargetRadius_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (BlastContext.Context == null)
                return;

            // Note: spinTargetRadius is kept in-sync with default autoConnectDist via spinTargetRadius.EditValueChanged.
            BlastContext.Context.HoleTargetRadius = BlastContext.Context.SPDefaultValues.AutoConnectDist;
            // Turning the timer off and on again restarts its countdown, so repeated clicks keep
            // the circle visible for a full interval after the last click.
            timerHoleSearchRadius.Enabled = false;
            timerHoleSearchRadius.Enabled = true;
            glControl1.InvalidateView();
        }

        /// <summary>
        /// Runs whenever the spin value changes. It writes the new distance to the blast context
        /// defaults and the user preferences, adapts the spin step, refreshes the toolbar hint and
        /// briefly shows the radius.
        /// </summary>
        private void spinTargetRadius_EditValueChanged(object sender, EventArgs e)
        {
            // Changes raised before _FormLoaded is set are ignored. This keeps the editor's
            // initial population from writing preferences or touching the context.
            if (_FormLoaded == false)
                return;

            // The spin value goes through UnitsMgr.ConvertExternal as a distance and is then
            // clamped to at least 0.05. An entry of 0.01 is stored as 0.05.
            double autoConnectDist = UnitsMgr.ConvertExternal((double)spinTargetRadius.Value, UnitType.Distance);
            autoConnectDist = Math.Max(autoConnectDist, 0.05);

            if (BlastContext.Context != null)
                BlastContext.Context.SPDefaultValues.AutoConnectDist = autoConnectDist;

            // Saved under the AutoConnectDist key, so the value outlives the current blast
            // context.
            PreferenceMgr.UserData.SetDouble("AutoConnectDist", autoConnectDist);

            // Adjust step size.
            if (autoConnectDist < 2)
                spinTargetRadius.Properties.Increment = 0.1M;
            else if (autoConnectDist < 5)
                spinTargetRadius.Properties.Increment = 0.2M;
            else
                spinTargetRadius.Properties.Increment = 0.5M;

            // Two decimals are used only for a step below 0.1, otherwise one. A distance of 3.456
            // has a step of 0.2 and appears in the hint as "3.5".
            string format = spinTargetRadius.Properties.Increment < 0.1M ? "F2" : "F1";
            barButtonTargetRadius.Hint = string.Format(Properties.strResources.stTargetRadiusHint, autoConnectDist.ToString(format));

            if (BlastContext.Context != null)
            {
                // Shows the new radius on the plan at once. The timer is restarted so the circle
                // disappears a fixed time after the last change.
                BlastContext.Context.HoleTargetRadius = autoConnectDist;
                glControl1.InvalidateView();
                timerHoleSearchRadius.Enabled = false;
                timerHoleSearchRadius.Enabled = true;
            }
        }

        /// <summary>
        /// Fires once after the last radius change or button click and sets the radius back to
        /// zero, which hides the circle. It then disables itself so it does not fire again until
        /// restarted.
        /// </summary>
        private void timerHoleSearchRadius_Tick(object sender, EventArgs e)
        {
            // Hide visualisation after a delay.
            if (BlastContext.Context != null)
            {
                BlastContext.Context.HoleTargetRadius = 0;
                glControl1.InvalidateView();
            }

            timerHoleSearchRadius.Enabled = false;
        }

        #endregion

        #region Find Holes

        /// <summary>
        /// Sends a find request coming from the notification system to the same handler the menu
        /// uses, with ucFilterAndSearch1 as sender and no event args. A request type not listed
        /// here is ignored.
        /// </summary>
        private void FindHoles(NotificationFindHolesRequestType type)
        {
            switch (type)
            {
                case NotificationFindHolesRequestType.NextMatching:
                    mnuToolsHolesFindHolesNext_ItemClick(ucFilterAndSearch1, null);
                    break;
                case NotificationFindHolesRequestType.ByID:
                    mnuToolsHolesFindHolesByID_ItemClick(ucFilterAndSearch1, null);
                    break;
                case NotificationFindHolesRequestType.ByEBSInitID:
                    mnuToolsHolesFindHolesByEBSInitID_ItemClick(ucFilterAndSearch1, null);
                    break;
                case NotificationFindHolesRequestType.Empty:
                    mnuToolsHolesFindHolesEmpty_ItemClick(ucFilterAndSearch1, null);
                    break;
                case NotificationFindHolesRequestType.WithChargingData:
                    mnuToolsHolesFindHolesWithChargingData_ItemClick(ucFilterAndSearch1, null);
                    break;
                case NotificationFindHolesRequestType.Misfires:
                    mnuToolsHolesFindHolesMisfires_ItemClick(ucFilterAndSearch1, null);
                    break;
                case NotificationFindHolesRequestType.UnprogrammedEBSInits:
                    mnuToolsHolesFindHolesUnprogrammedEBSInits_ItemClick(ucFilterAndSearch1, null);
                    break;
                case NotificationFindHolesRequestType.WirelessDrxID:
                    mnuToolsHolesFindHolesWirelessDrxID_ItemClick(ucFilterAndSearch1, null);
                    break;
                case NotificationFindHolesRequestType.WirelessBoosterID:
                    mnuToolsHolesFindHolesWirelessBoosterID_ItemClick(ucFilterAndSearch1, null);
                    break;
            }
        }

        /// <summary>
        /// Opens the non-modal find-by-ID dialog, making it again if it was never made or has been
        /// disposed. If the dialog is already showing, the click does nothing, and the user keeps
        /// working with the open dialog.
        /// </summary>
        private void mnuToolsHolesFindHolesByID_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // Note: dialog is designed to be non-modal so that it can remain on screen while the user clicks around in the plan view,
            // which automatically update the criteria.  Never close dialog; instead re-use and re-init it as necessary.
            if (findByHoleIDDialog == null || findByHoleIDDialog.IsDisposed)
                findByHoleIDDialog = new frmFindHoleByIDDlg();

            if (!findByHoleIDDialog.Visible)
            {
                // Centre the dialog over the main form.
                findByHoleIDDialog.StartPosition = FormStartPosition.Manual;
                // Centres the dialog over this form. A form at X=100 that is 1000 wide, with a
                // 400-wide dialog, gives X = 100 + (1000 - 400) / 2 = 400.
                findByHoleIDDialog.Location = new Point(
                    Location.X + (Width - findByHoleIDDialog.Width) / 2,
                    Location.Y + (Height - findByHoleIDDialog.Height) / 2
                );

                // Stays null unless the last search was by ID and no SPUGHole is selected. In that
                // case it carries the previous criteria text and wildcard flag into the dialog.
                Tuple<string, bool> initCriteria = null;
                if (lastFindHoleCriteria != null &&
                    lastFindHoleCriteria.Item1 == FindHoleMode.ByID &&
                    _Project.Selected().OfType<SPUGHole>().Any() == false)
                {
                    // Init to the last search criteria, but only if nothing is currently selected
                    initCriteria = new Tuple<string, bool>(lastFindHoleCriteria.Item2, lastFindHoleCriteria.Item3);
                }

                // AfterFindMatchingHoleByID is the dialog's callback. It stores the criteria so
                // that "find next" can repeat the search.
                findByHoleIDDialog.Show(this, _Project, AfterFindMatchingHoleByID, initCriteria);
            }
        }

        /// <summary>
        /// Find by EBS init ID reuses findByEBSInitIDDialog, the same instance used by the wireless
        /// DRX and booster searches. The mode passed to Show tells the dialog which search to run.
        /// </summary>
        private void mnuToolsHolesFindHolesByEBSInitID_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // Note: dialog is designed to be non-modal so that it can remain on screen while the user clicks around in the plan view,
            // which automatically update the criteria.  Never close dialog; instead re-use and re-init it as necessary.
            if (findByEBSInitIDDialog == null || findByEBSInitIDDialog.IsDisposed)
                findByEBSInitIDDialog = new frmFindHoleByEBSInitIDDlg();
            // Centre the dialog over the main form.
            findByEBSInitIDDialog.StartPosition = FormStartPosition.Manual;
            // This handler recentres the dialog and calls Show on every click, whether or not it
            // is already visible.
            findByEBSInitIDDialog.Location = new Point(
                Location.X + (Width - findByEBSInitIDDialog.Width) / 2,
                Location.Y + (Height - findByEBSInitIDDialog.Height) / 2
            );

            Tuple<string, bool> initCriteria = null;
            if (lastFindHoleCriteria != null &&
                lastFindHoleCriteria.Item1 == FindHoleMode.ByEBSInitID &&
                _Project.Selected().OfType<SPUGHole>().Any() == false)
            {
                // Init to the last search criteria, but only if nothing is currently selected
                initCriteria = new Tuple<string, bool>(lastFindHoleCriteria.Item2, lastFindHoleCriteria.Item3);
            }

            // The dialog runs the search in ByEBSInitID mode and reports back through
            // AfterFindMatchingHoleByEBSInitID.
            findByEBSInitIDDialog.Show(this, _Project, FindHoleMode.ByEBSInitID, AfterFindMatchingHoleByEBSInitID, initCriteria);
        }

        /// <summary>
        /// Selects every empty hole in a single pass. AfterFindHole then records Empty as the last
        /// mode, so "find next" steps through empty holes one at a time.
        /// </summary>
        private void mnuToolsHolesFindHolesEmpty_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // The returned count is put into the status message. Zero is a valid result and is
            // reported the same way.
            int count = _Project.FindAllEmptyHoles(true);
            string message = string.Format(Properties.strResources.stAfterFindAllEmptyHoles, count);
            AfterFindHole(FindHoleMode.Empty, message);
        }

        private void mnuToolsHolesFindHolesWithChargingData_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // Selects all holes with charging data, reports how many and records WithChargingData
            // for "find next".
            int count = _Project.FindAllHolesWithChargingData(true);
            string message = string.Format(Properties.strResources.stAfterFindAllHolesWithChargingData, count);
            AfterFindHole(FindHoleMode.WithChargingData, message);
        }

        private void mnuToolsHolesFindHolesMisfires_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // Selects all misfired holes, reports how many and records Misfires for "find next".
            int count = _Project.FindAllMisfiredHoles(true);
            string message = string.Format(Properties.strResources.stAfterFindAllMisfires, count);
            AfterFindHole(FindHoleMode.Misfires, message);
        }

        private void mnuToolsHolesFindHolesUnprogrammedEBSInits_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // Selects all holes with unprogrammed EBS inits, reports how many and records
            // UnprogrammedEBSInits for "find next".
            int count = _Project.FindAllHolesWithUnprogrammedEBSInits(true);
            string message = string.Format(Properties.strResources.stAfterFindAllHolesWithUnprogrammedEBSInits, count);
            AfterFindHole(FindHoleMode.UnprogrammedEBSInits, message);
        }

        /// <summary>
        /// Uses the shared EBS-init dialog for a wireless DRX ID search. The caption is set before
        /// the visibility check, so it is updated even when the dialog is already open.
        /// </summary>
        private void mnuToolsHolesFindHolesWirelessDrxID_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            if (findByEBSInitIDDialog == null || findByEBSInitIDDialog.IsDisposed)
                findByEBSInitIDDialog = new frmFindHoleByEBSInitIDDlg();

            // Set the display text.
            findByEBSInitIDDialog.Text = Properties.strResources.stFindByWirelessDrxID;

            if (!findByEBSInitIDDialog.Visible)
            {
                // Centre the dialog over the main form.
                findByEBSInitIDDialog.StartPosition = FormStartPosition.Manual;
                findByEBSInitIDDialog.Location = new Point(
                    Location.X + (Width - findByEBSInitIDDialog.Width) / 2,
                    Location.Y + (Height - findByEBSInitIDDialog.Height) / 2
                );

                // Earlier criteria are carried over only when the last search was by wireless DRX
                // ID and nothing is selected. This keeps text from other modes out of the dialog.
                Tuple<string, bool> initCriteria = null;
                if (lastFindHoleCriteria != null &&
                    lastFindHoleCriteria.Item1 == FindHoleMode.ByWirelessDrxID &&
                    _Project.Selected().OfType<SPUGHole>().Any() == false)
                {
                    // Init to the last search criteria, but only if nothing is currently selected
                    initCriteria = new Tuple<string, bool>(lastFindHoleCriteria.Item2, lastFindHoleCriteria.Item3);
                }

                findByEBSInitIDDialog.Show(this, _Project, FindHoleMode.ByWirelessDrxID, AfterFindMatchingHoleByWirelessDrxID, initCriteria);
            }
        }

        /// <summary>
        /// The same as the DRX handler, but with the wireless booster caption, mode and callback.
        /// </summary>
        private void mnuToolsHolesFindHolesWirelessBoosterID_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            if (findByEBSInitIDDialog == null || findByEBSInitIDDialog.IsDisposed)
                findByEBSInitIDDialog = new frmFindHoleByEBSInitIDDlg();

            // Set the display text.
            findByEBSInitIDDialog.Text = Properties.strResources.stFindByWirelessBoosterID;

            if (!findByEBSInitIDDialog.Visible)
            {
                // Centre the dialog over the main form.
                findByEBSInitIDDialog.StartPosition = FormStartPosition.Manual;
                findByEBSInitIDDialog.Location = new Point(
                    Location.X + (Width - findByEBSInitIDDialog.Width) / 2,
                    Location.Y + (Height - findByEBSInitIDDialog.Height) / 2
                );

                // Earlier criteria are carried over only when the last search was by wireless
                // booster ID and no hole is selected.
                Tuple<string, bool> initCriteria = null;
                if (lastFindHoleCriteria != null &&
                    lastFindHoleCriteria.Item1 == FindHoleMode.ByWirelessBoosterID &&
                    _Project.Selected().OfType<SPUGHole>().Any() == false)
                {
                    // Init to the last search criteria, but only if nothing is currently selected
                    initCriteria = new Tuple<string, bool>(lastFindHoleCriteria.Item2, lastFindHoleCriteria.Item3);
                }

                findByEBSInitIDDialog.Show(this, _Project, FindHoleMode.ByWirelessBoosterID, AfterFindMatchingHoleByWirelessBoosterID, initCriteria);
            }
        }

        /// <summary>
        /// Repeats the last recorded search and moves on to its next match. With no earlier search
        /// it opens the find-by-ID dialog instead. A recorded mode that none of the branches
        /// handles does nothing.
        /// </summary>
        private void mnuToolsHolesFindHolesNext_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            if (lastFindHoleCriteria == null)
            {
                // Virgin state, so find by ID if possible
                mnuToolsHolesFindHolesByID_ItemClick(sender, e);
            }
            else if (lastFindHoleCriteria.Item1 == FindHoleMode.ByID)
            {
                // The project returns a tuple of (match index, match count). The callback takes
                // the count first and the index last, so the items are passed in reverse order.
                Tuple<int, int> matches = _Project.FindNextMatchingHoleByID(lastFindHoleCriteria.Item2, lastFindHoleCriteria.Item3, true);
                AfterFindMatchingHoleByID(lastFindHoleCriteria.Item2, lastFindHoleCriteria.Item3, matches.Item2, matches.Item1);
            }
            else if (lastFindHoleCriteria.Item1 == FindHoleMode.ByEBSInitID)
            {
                // Unlike the other ID searches, this one passes its mode to the project search.
                Tuple<int, int> matches = _Project.FindNextMatchingHoleByEBSInitID(lastFindHoleCriteria.Item2, lastFindHoleCriteria.Item3, true, FindHoleMode.ByEBSInitID);
                AfterFindMatchingHoleByEBSInitID(lastFindHoleCriteria.Item2, lastFindHoleCriteria.Item3, matches.Item2, matches.Item1);
            }
            else if (lastFindHoleCriteria.Item1 == FindHoleMode.ByWirelessBoosterID)
            {
                Tuple<int, int> matches = _Project.FindNextMatchingHoleByWirelessBoosterID(lastFindHoleCriteria.Item2, lastFindHoleCriteria.Item3, true);
                AfterFindMatchingHoleByWirelessBoosterID(lastFindHoleCriteria.Item2, lastFindHoleCriteria.Item3, matches.Item2, matches.Item1);
            }
            else if (lastFindHoleCriteria.Item1 == FindHoleMode.ByWirelessDrxID)
            {
                Tuple<int, int> matches = _Project.FindNextMatchingHoleByWirelessDrxID(lastFindHoleCriteria.Item2, lastFindHoleCriteria.Item3, true);
                AfterFindMatchingHoleByWirelessDrxID(lastFindHoleCriteria.Item2, lastFindHoleCriteria.Item3, matches.Item2, matches.Item1);
            }
            else if (lastFindHoleCriteria.Item1 == FindHoleMode.Empty)
            {
                // A count above zero gives the "next" message with index and count. For example,
                // (2, 5) reports the 2nd of 5 empty holes. A count of zero falls back to the "all"
                // message, which reports that none were found.
                Tuple<int, int> match = _Project.FindNextEmptyHole(true);
                string message = match.Item2 > 0
                    ? string.Format(Properties.strResources.stAfterFindNextEmptyHole, match.Item1, match.Item2)
                    : string.Format(Properties.strResources.stAfterFindAllEmptyHoles, match.Item2);
                AfterFindHole(FindHoleMode.Empty, message);
            }
            else if (lastFindHoleCriteria.Item1 == FindHoleMode.WithChargingData)
            {
                // Handles charging data the same way as empty holes, choosing the message from the
                // count in Item2.
                Tuple<int, int> match = _Project.FindNextHoleWithChargingData(true);
                string message = match.Item2 > 0
                    ? string.Format(Properties.strResources.stAfterFindNextHoleWithChargingData, match.Item1, match.Item2)
                    : string.Format(Properties.strResources.stAfterFindAllHolesWithChargingData, match.Item2);
                AfterFindHole(FindHoleMode.WithChargingData, message);
            }
            else if (lastFindHoleCriteria.Item1 == FindHoleMode.Misfires)
            {
                // Handles misfired holes the same way, choosing the message from the count in
                // Item2.
                Tuple<int, int> match = _Project.FindNextMisfiredHole(true);
                string message = match.Item2 > 0
                    ? string.Format(Properties.strResources.stAfterFindNextMisfire, match.Item1, match.Item2)
                    : string.Format(Properties.strResources.stAfterFindAllMisfires, match.Item2);
                AfterFindHole(FindHoleMode.Misfires, message);
            }
            else if (lastFindHoleCriteria.Item1 == FindHoleMode.UnprogrammedEBSInits)
            {
                // Handles unprogrammed EBS inits the same way, choosing the message from the count
                // in Item2.
                Tuple<int, int> match = _Project.FindNextHoleWithUnprogrammedEBSInits(true);
                string message = match.Item2 > 0
                    ? string.Format(Properties.strResources.stAfterFindNextHoleWithUnprogrammedEBSInits, match.Item1, match.Item2)
                    : string.Format(Properties.strResources.stAfterFindAllHolesWithUnprogrammedEBSInits, match.Item2);
                AfterFindHole(FindHoleMode.UnprogrammedEBSInits, message);
            }
        }

        /// <summary>
        /// Updates view to show results of recent find/scroll.
        /// </summary>
        /// <param name="message"></param>
        private void AfterFindHole(string message = null)
        {
            // Zoom to first selected hole and refresh for highlight.
            SPUGHole hole = _Project.Selected().OfType<SPUGHole>().FirstOrDefault();
            // Only the first selected SPUGHole is used for zooming. When nothing is selected the
            // view is left where it is, but the status message is still shown.
            if (hole != null)
            {
                glControl1.ZoomTo(hole.Coords);
                // Refresh repaints straight away, so the new selection highlight shows at the
                // zoomed position.
                glControl1.Refresh();
            }

            // Display completion message.
            if (string.IsNullOrWhiteSpace(message) == false)
                SetStatus(message);
        }

        /// <summary>
        /// Updates view to show results of recent find/scroll.
        /// </summary>
        /// <param name="message"></param>
        private void AfterFindHole(FindHoleMode mode, string message = null)
        {
            // Category searches have no criteria text, so null and false are stored. "Find next"
            // only needs the mode to choose the right project call.
            lastFindHoleCriteria = new Tuple<FindHoleMode, string, bool>(mode, null, false);
            AfterFindHole(message);
        }

        /// <summary>
        /// Updates view to show results of recent find/scroll.
        /// </summary>
        /// <param name="criteria"></param>
        /// <param name="wildcardsAllowed"></param>
        /// <param name="numMatches"></param>
        /// <param name="matchIndex"></param>
        private void AfterFindMatchingHoleByID(string criteria, bool wildcardsAllowed, int numMatches, int? matchIndex = null)
        {
            // Saving the criteria before the message is built means "find next" repeats this exact
            // search, including the wildcard setting.
            lastFindHoleCriteria = new Tuple<FindHoleMode, string, bool>(FindHoleMode.ByID, criteria, wildcardsAllowed);

            // The "next" format is used only when an index is given and at least one hole matched,
            // with {0}=index, {1}=count and {2}=criteria. Otherwise the "all" format reports the
            // count and criteria. A call from "find next" with (index 2, count 3) gives the "next"
            // message. A call with no index gives the "all" message.
            string message = matchIndex != null && numMatches > 0
                ? string.Format(Properties.strResources.stAfterFindNextMatchingHoleByID, matchIndex, numMatches, criteria)
                : string.Format(Properties.strResources.stAfterFindAllMatchingHolesByID, numMatches, criteria);

            AfterFindHole(message);
        }

        /// <summary>
        /// Records ByEBSInitID together with its criteria, then builds the same next-or-all status
        /// message using the EBS init ID wording.
        /// </summary>
        private void AfterFindMatchingHoleByEBSInitID(string criteria, bool wildcardsAllowed, int numMatches, int? matchIndex = null)
        {
            lastFindHoleCriteria = new Tuple<FindHoleMode, string, bool>(FindHoleMode.ByEBSInitID, criteria, wildcardsAllowed);

            string message = matchIndex != null && numMatches > 0
                ? string.Format(Properties.strResources.stAfterFindNextMatchingHoleByEBSInitID, matchIndex, numMatches, criteria)
                : string.Format(Properties.strResources.stAfterFindAllMatchingHolesByEBSInitID, numMatches, criteria);

            AfterFindHole(message);
        }

        /// <summary>
        /// Records ByWirelessDrxID together with its criteria, then builds the status message using
        /// the wireless DRX wording.
        /// </summary>
        private void AfterFindMatchingHoleByWirelessDrxID(string criteria, bool wildcardsAllowed, int numMatches, int? matchIndex = null)
        {
            lastFindHoleCriteria = new Tuple<FindHoleMode, string, bool>(FindHoleMode.ByWirelessDrxID, criteria, wildcardsAllowed);

            string message = matchIndex != null && numMatches > 0
                ? string.Format(Properties.strResources.stAfterFindNextMatchingHoleByWirelessDrxID, matchIndex, numMatches, criteria)
                : string.Format(Properties.strResources.stAfterFindAllMatchingHolesByWirelessDrxID, numMatches, criteria);

            AfterFindHole(message);
        }

        /// <summary>
        /// Records ByWirelessBoosterID together with its criteria, then builds the status message
        /// using the wireless booster wording.
        /// </summary>
        private void AfterFindMatchingHoleByWirelessBoosterID(string criteria, bool wildcardsAllowed, int numMatches, int? matchIndex = null)
        {
            lastFindHoleCriteria = new Tuple<FindHoleMode, string, bool>(FindHoleMode.ByWirelessBoosterID, criteria, wildcardsAllowed);

            string message = matchIndex != null && numMatches > 0
                ? string.Format(Properties.strResources.stAfterFindNextMatchingHoleByWirelessBoosterID, matchIndex, numMatches, criteria)
                : string.Format(Properties.strResources.stAfterFindAllMatchingHolesByWirelessBoosterID, numMatches, criteria);

            AfterFindHole(message);
        }
        #endregion

        #region Misc. Tools

        private void mnuTieTool_ItemClick(object sender, ItemClickEventArgs e)
        {
        }
        #endregion

        #region Docking Panels

        private void dockRingViewControls_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            // Resizes only when the panel is floating. Docked panels keep the size the dock layout
            // gives them. DOCK_PANEL_HEADER_HEIGHT is added to the height only, so the width stays
            // the controls' maximum width.
            if (dockRingViewControls.Dock == DockingStyle.Float)
                // Size dock panel, including caption, to be width of controls & 10px above & below.
                dockRingViewControls.Size = dockRingViewControls.FloatSize = ucRingViewControls1.MaximumSize + new Size(0, DOCK_PANEL_HEADER_HEIGHT);
        }
        #endregion

        #region Grid Spacing Popup

        /// <summary>
        /// Picking any grid spacing also turns the grid on. The choice is applied, the view redrawn
        /// and the popup closed.
        /// </summary>
        private void radioGridSpacing_SelectedIndexChanged(object sender, EventArgs e)
        {
            glControl1.ShowGrid = true;
            //Update visible state stores so grid will show on a Refresh()
            _Project.HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.Grid, glControl1.ShowGrid);
            // The selected radio index is cast straight to EVGridDimension, so the radio items
            // must follow the enum's order.
            glControl1.GridObject.GridDimension = (EVGridDimension)radioGridSpacing.SelectedIndex;
            glControl1.RefreshViewImmediate();
            popupControlContainer2.HidePopup();
        }

        private void popupControlContainer2_Popup(object sender, EventArgs e)
        {
            // When the popup opens, the radio group is synced with the grid's current dimension,
            // using the same index-to-enum mapping in reverse.
            radioGridSpacing.SelectedIndex = (int)glControl1.GridObject.GridDimension;
        }

        private void mnuViewGrid_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// Brings the display-unit menu checks into line with UnitsMgr. The CheckedChanged handlers
        /// are detached first, so these programmatic changes do not trigger a units switch. They
        /// are attached again afterwards.
        /// </summary>
        private void UpdateSelectedDisplayUnits()
        {
            mnuEditDisplayUnitsMetric.CheckedChanged -= mnuDisplayUnits_CheckedChanged;
            mnuEditDisplayUnitsImperial.CheckedChanged -= mnuDisplayUnits_CheckedChanged;
            mnuDisplayUnitsImperialFeetAndInches.CheckedChanged -= mnuDisplayUnitsImperialFeetAndInches_CheckedChanged;

            mnuEditDisplayUnitsMetric.Checked = UnitsMgr.IsMetric;
            // Imperial is checked when the units are not metric. Feet-and-inches can only be
            // chosen while imperial is active.
            mnuEditDisplayUnitsImperial.Checked = mnuDisplayUnitsImperialFeetAndInches.Enabled = !UnitsMgr.IsMetric;
            mnuDisplayUnitsImperialFeetAndInches.Checked = UnitsMgr.ImperialFeetAndInches;

            mnuEditDisplayUnitsMetric.CheckedChanged += mnuDisplayUnits_CheckedChanged;
            mnuEditDisplayUnitsImperial.CheckedChanged += mnuDisplayUnits_CheckedChanged;
            mnuDisplayUnitsImperialFeetAndInches.CheckedChanged += mnuDisplayUnitsImperialFeetAndInches_CheckedChanged;
        }
    }
}
