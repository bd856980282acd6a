/*
 * Handles the main form's menu and docking events and its disposal. Unit changes go through
 * UnitsMgr, then post a NotifyPreferencesUpdated notification so observers pick up the new units.
 * The layout-upgrade handler re-adds the filter panel when layout version "1" lacks it. The
 * hole-id toggle flips a project user setting and redraws all views, but is skipped while
 * _ManualSet is true or no project is loaded.
 */
using System;
using System.ComponentModel;
using System.Drawing.Printing;
using DevExpress.XtraBars;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Calnoza.ZentaTec;
using Galmevo.EVLibrary;
using Calnoza.WinForms;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using QuateLio;
using Galmevo.SPUground.Classes;
using Calnoza.Utils;
using DevExpress.XtraBars.Docking;
using System.Resources;

namespace Galmevo.SHOTPlusUG
{
    public partial class SPUGMainForm : XtraForm, ISynchronizeInvoke, INotifyObserver
    {
        private void mnuDisplayUnits_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Acts only when the item is a BarCheckItem that is now checked; any other item, or an
            // unchecked one, yields false and does nothing.
            if (((e.Item as BarCheckItem)?.Checked) ?? false)
            {
                // Any item other than the metric entry is treated as imperial.
                bool metric = (e.Item == this.mnuEditDisplayUnitsMetric);

                // Skipping an unchanged choice avoids a needless preferences notification.
                if (metric != UnitsMgr.IsMetric)
                {
                    // Feet-and-inches applies only to imperial, so it is disabled while metric is
                    // selected.
                    this.mnuDisplayUnitsImperialFeetAndInches.Enabled = !metric;
                    UnitsMgr.SetUnits(metric);
                    // Posted after SetUnits so observers read the updated units.
                    NotificationMgr.PostNotification(new NotifyPreferencesUpdated());
                }
            }
        }

        private void mnuDisplayUnitsImperialFeetAndInches_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Takes the state from the menu item itself, not from the event args.
            UnitsMgr.SetImperialFeetAndInches(this.mnuDisplayUnitsImperialFeetAndInches.Checked);
            NotificationMgr.PostNotification(new NotifyPreferencesUpdated());
        }

        private void dockManager1_LayoutUpgrade(object sender, DevExpress.Utils.LayoutUpgradeEventArgs e)
        {
            string ver = dockManager1.LayoutVersion;

            // During startup, we set the layout - calling this event
            // Due to a Devexpress bug, ALL panels are NOT restored.
            // So we manually check the filter panel
            if (ver == "1" && !hideContainerRight.Controls.Contains(dockFilterAndSearch))
            {
                dockManager1.AddPanel(DevExpress.XtraBars.Docking.DockingStyle.Right, dockFilterAndSearch);
                // The panel is restored as auto-hide, matching the right hide container it was
                // checked against.
                dockFilterAndSearch.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
            }
        }

        private void mnuViewFilterAndSearch_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.dockFilterAndSearch.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
        }

        private void mnuViewHoleIdsAtCollar_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Don't process this item's Checked event if it's being set by other code.
            if (!this._ManualSet && (this._Project != null))
            {
                // Flips the stored value rather than reading the item's Checked state.
                this._Project.UserSettings.HoleIdsAtCollar = !this._Project.UserSettings.HoleIdsAtCollar;
                // Everything is invalidated before RefreshViews so every view redraws its hole
                // labels.
                this._Project.Invalidate(SPInvalidationSet.INVLD_ALL);
                this._Project.RefreshViews();
                UpdateEnableState();
            }
        }

        #region Window Layout Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Designer-created components are released only on explicit disposal, not from a
                // finalizer.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
