/*
 * Partial main-form logic that sends analytics events on version changes, deletes files while
 * swallowing any errors, drives the grid and snap popups, and turns find-holes requests into hole
 * selections. The grid state lives in glControl1.ShowGrid and is copied into the project's
 * HoleVisibilityMgr and the mnuViewGrid button each time it changes, so those three stay in step.
 * The _ManualSet flag is shared by popupShowGrid_Popup and radioGridSpacing_SelectedIndexChanged,
 * which tells apart a programmatic radio sync from a user choice. Snap mode is split between the
 * stored user setting General/SnapObjects and glControl1.SnapToGrid, and both popup handlers
 * translate between that pair and a three-way radio index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Calnoza.WinForms;
using Cosmos.Authentication;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Cosmos;
using Galmevo.SPCommon.Forms;
using SHOTPlus.Services;

namespace Galmevo.ShotPlus
{
    public partial class SPMainForm : XtraForm, ISynchronizeInvoke, INotifyObserver, IProgressStatusControl, IHasToolManager
    {
        /// <summary>
        /// Picks at most one analytics event by comparing versions: no previous version gives
        /// ApplicationFirstUse, a lower one gives ApplicationUpdated, a higher one gives
        /// ApplicationDowngraded, and equal versions send nothing. Any exception raised while
        /// building or sending the event is swallowed, so a failing analytics service never reaches
        /// the caller.
        /// </summary>
        private void TrackUpdates(Version previousVersion, Version currentVersion)
        {
            // Falls back from the active login's name to the licence's IssuedTo and then to an
            // empty string, so with nobody logged in Username and IssuedTo carry the same value.
            string username = CosmosAuthenticator.Instance?.ActiveLogin?.Username ?? CosmosLicenceMgr.GetCurrentLicence()?.LicenseDetails?.IssuedTo ?? string.Empty;
            string company = CosmosLicenceMgr.GetCurrentLicence()?.LicenseDetails?.IssuedTo ?? string.Empty;

            //log an analytics event if this is the firs time the app has been opened after purchasing
            try
            {
                // A null previous version is the first-use case; every other branch can rely on
                // previousVersion being non-null when it calls ToString and compares it.
                if (previousVersion == null)
                {
                    var properties = new Dictionary<string, string>
                    {
                        { "Username", username },
                        { "IssuedTo", company },
                        { "Variant", AppUtils.AppTestConfiguration.ToString() }
                    };
                        
                    AnalyticsService.Instance.TrackEvent("ApplicationFirstUse", properties);
                }
                else
                {
                    // The same properties as first use, plus the old version so the update or
                    // downgrade can be traced back to its starting point.
                    var properties = new Dictionary<string, string>
                    {
                        { "PreviousApplicationVersion", previousVersion.ToString() },
                        { "Username", username },
                        { "IssuedTo", company },
                        { "Variant", AppUtils.AppTestConfiguration.ToString() }
                    };

                                    //Track an upgrade event
                    if (previousVersion < currentVersion)
                    {
                        // Version compares each component as a number, so 2.9 to 2.10 counts as an
                        // update, because 10 > 9, and is not treated as a string comparison.
                        AnalyticsService.Instance.TrackEvent("ApplicationUpdated", properties);
                    }
                    else if (previousVersion > currentVersion)
                    {
                        AnalyticsService.Instance.TrackEvent("ApplicationDowngraded", properties);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Prevents the 'file not found' error from being displayed - does this by deleting the file quietly if it exists, and doing nothing if not
        /// </summary>
        /// <param name="filename">The file to delete</param>
        private void SafeDelete(string filename)
        {
            // An exception from File.Exists or File.Delete, such as a locked file or denied
            // access, ends up in the empty catch, so the caller gets no sign that the file may
            // still exist.
            try
            {
                // The existence check means a missing file never reaches File.Delete; File.Exists
                // also returns false for a null or malformed path.
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
            }
            catch (Exception)
            {
                //Dont do anything.
            }
        }

        private void mnuCheckIcons_CheckedChanged(object sender, ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// The only effect is closing the loading-tool popup.
        /// </summary>
        private void mnuLoadingTool_ItemClick(object sender, ItemClickEventArgs e)
        {
            popupMenuLoadingTool.HidePopup();
        }

        /// <summary>
        /// Toggles grid display, then copies the new value to the visibility manager and the
        /// button's pressed state, reading it back from glControl1 so all three agree.
        /// </summary>
        private void mnuViewGrid_ItemClick(object sender, ItemClickEventArgs e)
        {
            popupShowGrid.HidePopup();
            this.glControl1.ShowGrid = !this.glControl1.ShowGrid;
            _Project.HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.Grid, this.glControl1.ShowGrid);
            this.mnuViewGrid.Down = this.glControl1.ShowGrid;
        }


        /// <summary>
        /// Syncs the radio group to the current grid spacing when the popup opens.
        /// </summary>
        private void popupShowGrid_Popup(object sender, EventArgs e)
        {
            // Raising the flag makes the change handler skip forcing the grid visible when this
            // programmatic assignment fires SelectedIndexChanged; the dimension assignment,
            // refresh and HidePopup in that handler still run.
            _ManualSet = true;
            // The radio index is the integer value of EVGridDimension, so the radio items must
            // stay in the enum's order; the reverse cast in the change handler depends on the same
            // mapping.
            radioGridSpacing.SelectedIndex = (int)this.glControl1.GridObject.GridDimension;
            _ManualSet = false;
        }

        private void radioGridSpacing_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking a spacing by hand also switches the grid on, and updates the visibility
            // manager and the menu button the same way mnuViewGrid_ItemClick does.
            if (!_ManualSet)
            {
                this.glControl1.ShowGrid = true;
                _Project.HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.Grid, this.glControl1.ShowGrid);
                this.mnuViewGrid.Down = this.glControl1.ShowGrid;
            }
            // Converts the index back to the enum, for example index 2 becomes (EVGridDimension)2,
            // then redraws at once so the new spacing shows before the popup closes.
            this.glControl1.GridObject.GridDimension = (EVGridDimension)radioGridSpacing.SelectedIndex;
            this.glControl1.RefreshViewImmediate();
            this.popupShowGrid.HidePopup();
        }

        /// <summary>
        /// Returns true for the ten request types that FindHoles hands on to menu click handlers;
        /// this list and the first switch in FindHoles must name the same types, or a type would
        /// pass here and then do nothing.
        /// </summary>
        private bool IsFind(NotificationFindHolesRequestType type)
        {
            return type == NotificationFindHolesRequestType.NextHole || type == NotificationFindHolesRequestType.FindHolesByID || type == NotificationFindHolesRequestType.FindHolesByEBSInitID || type == NotificationFindHolesRequestType.FindHolesByWirelessDrxtID || type == NotificationFindHolesRequestType.FindHolesByWirelessBoosterID || type == NotificationFindHolesRequestType.FindEmptyHoles || type == NotificationFindHolesRequestType.FindHolesWithChargingData || type == NotificationFindHolesRequestType.FindMisfires || type == NotificationFindHolesRequestType.FindUnprogrammedEBSInits || type == NotificationFindHolesRequestType.FindHolesWithoutInitiators;
        }

        /// <summary>
        /// Runs in one of two ways: the IsFind types call the matching menu handler with selection
        /// filtering turned off, and the rest select holes by a predicate and redraw. A type
        /// handled by neither switch does nothing. arg is read only by cases that need a parameter.
        /// </summary>
        private void FindHoles(NotificationFindHolesRequestType type, int arg)
        {
            if (IsFind(type))
            {
                // Saves the quick-set "filter selected" flag and clears it so the menu handler
                // searches every hole, not just the current selection. The saved value is put back
                // after the switch.
                bool quickSetFilterSelected = _Project.HoleVisibilityMgr.FilterSelected;
                _Project.HoleVisibilityMgr.FilterSelected = false;
                switch (type)
                {
                    case NotificationFindHolesRequestType.NextHole:
                        // Every handler gets ucFilterAndSearch1 as sender and null event args, so
                        // these handlers must not read their ItemClickEventArgs.
                        this.mnuToolsHolesFindHolesNext_ItemClick(this.ucFilterAndSearch1, null);
                        break;
                    case NotificationFindHolesRequestType.FindHolesByID:
                        this.mnuToolsHolesFindHolesByID_ItemClick(this.ucFilterAndSearch1, null);
                        break;
                    case NotificationFindHolesRequestType.FindHolesByEBSInitID:
                        this.mnuToolsHolesFindHolesByEBSInitID_ItemClick(this.ucFilterAndSearch1, null);
                        break;
                    case NotificationFindHolesRequestType.FindHolesByWirelessDrxtID:
                        this.mnuToolsHolesFindHolesWirelessDrxID_ItemClick(this.ucFilterAndSearch1, null);
                        break;
                    case NotificationFindHolesRequestType.FindHolesByWirelessBoosterID:
                        this.mnuToolsHolesFindHolesWirelessBoosterID_ItemClick(this.ucFilterAndSearch1, null);
                        break;
                    case NotificationFindHolesRequestType.FindEmptyHoles:
                        this.mnuToolsHolesFindHolesEmpty_ItemClick(this.ucFilterAndSearch1, null);
                        break;
                    case NotificationFindHolesRequestType.FindHolesWithChargingData:
                        this.mnuToolsHolesFindHolesWithChargingData_ItemClick(this.ucFilterAndSearch1, null);
                        break;
                    case NotificationFindHolesRequestType.FindMisfires:
                        this.mnuToolsHolesFindHolesMisfires_ItemClick(this.ucFilterAndSearch1, null);
                        break;
                    case NotificationFindHolesRequestType.FindUnprogrammedEBSInits:
                        this.mnuToolsHolesFindHolesUnprogrammedEBSInits_ItemClick(this.ucFilterAndSearch1, null);
                        break;
                    case NotificationFindHolesRequestType.FindHolesWithoutInitiators:
                        this.mnuToolsHolesFindHolesNoInitiators_ItemClick(this.ucFilterAndSearch1, null);
                        break;
                }
                _Project.HoleVisibilityMgr.FilterSelected = quickSetFilterSelected;
                return;
            }
            // Each case below selects every hole that matches a predicate using SelectRange(...,
            // true, true) and then redraws at once. The predicates that use "as SPHole"
            // dereference the result directly, so they require each project hole to be an SPHole.
            switch (type)
            {
                case NotificationFindHolesRequestType.FindManuallyEdittedInitiators:
                    _Project.SelectRange(_Project.FindMatchingHoles(x => x.Loading.ManuallyEditted), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.SPFindHolesWithGammaLoggingData:
                    // A null gamma log counts as zero entries, so only holes with at least one
                    // entry are selected.
                    _Project.SelectRange(_Project.FindMatchingHoles(x => ((x as SPHole).SPGammaLog?.Count ?? 0) > 0), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.SPFindHolesWithTemperatureData:
                    // Selects holes whose temperature has a value that is not -300; holes with no
                    // temperature are left out.
                    _Project.SelectRange(_Project.FindMatchingHoles(x => x.Temperature.HasValue && x.Temperature != -300d), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.SPFindHolesDrilled:
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).HoleStateIsDrilled), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.SPFindHolesNotReadyForLoading:
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).HoleStateIsNotDrilled), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.SPFindHolesStateAbandoned:
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).HoleStateIsAbandoned), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.SPFindHolesStatePotentialMisfire:
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).HoleStateIsPotentialMisfire), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.SPFindHolesStateDipped:
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).HoleStateIsDipped), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.SPFindHolesStateRedrillRequired:
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).HoleStateIsRedrillRequired), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.SPFindHolesStateRedrilled:
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).HoleStateIsRedrilled), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.SPFindHolesStateRedrillOf:
                    // Selects by the RedrillOf link being set, which is separate from the
                    // HoleStateIsRedrilled flag used in the case above.
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).RedrillOf != null), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.SPFindHolesStateBackfillRequired:
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).HoleStateIsBackfillRequired), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.SPFindHolesStateBackfilled:
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).HoleStateIsBackfilled), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.SPFindHolesStatePartiallyLoaded:
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).HoleStateIsPartiallyLoaded), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.SPFindHolesStateFullyLoaded:
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).HoleStateIsFullyLoaded), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.SPFindHolesStateStemmed:
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).HoleStateIsStemmed), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.SPFindHolesStateWet:
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).HoleStateIsWet), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.FindContainingHorizon:
                    // Here arg is the horizon passed to ContainsHorizon.
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).ContainsHorizon(arg)), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.SPFindHolesWithCosmosAddedData:
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).CosmosMeasurements.AddedByCosmos), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.FindSelectedPolygon:
                    // Selects holes inside the selected polygons, and this is the only case that
                    // calls the two-argument SelectRange.
                    _Project.SelectRange(_Project.FindHolesWithinSelectedPolygons(true), true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.SPFindHolesWithCosmosIntercepts:
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).HasCosmosIntercepts), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.SPFindHolesHoleType:
                    // Here arg is compared directly with each hole's HoleType; the material-type
                    // case below uses it the same way for MaterialType.
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).HoleType == arg), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.SPFindHolesMaterialType:
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).MaterialType == arg), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.IncompleteActuals:
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).IncompleteActuals), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.FindByEBSException:
                    // Here arg is cast to ucFilterAndSearch.EbsExceptions before it is passed to
                    // EbsExceptionIsPresent.
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).EbsExceptionIsPresent((ucFilterAndSearch.EbsExceptions)arg)), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.FindHolesWithComments:
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).HasComments), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;
                case NotificationFindHolesRequestType.FindHolesContainingCoalInStemming:
                    _Project.SelectRange(_Project.FindMatchingHoles(x => (x as SPHole).ContainsCoalinStemming()), true, true);
                    this.glControl1.RefreshViewImmediate();
                    break;

            }
        }

        /// <summary>
        /// Maps the stored snap state onto the radio group: 1 when object snapping is on, 2 when
        /// grid snapping is on, 0 otherwise. The setting is read with a default of true, so when it
        /// has never been stored object snap is chosen, and object snap wins even when SnapToGrid
        /// is also set.
        /// </summary>
        private void popupControlContainer3_Popup(object sender, EventArgs e)
        {
            if(AppUtils.UserData.NavigatePath("").asBool(@"General/SnapObjects",true))
            {
                this.radioSnapToOptions.SelectedIndex= 1;
                return;
            }
            else if(this.glControl1.SnapToGrid)
            {
                this.radioSnapToOptions.SelectedIndex= 2;
                return;
            }
            this.radioSnapToOptions.SelectedIndex= 0;
        }

        /// <summary>
        /// Writes the chosen mode back so that object snap and grid snap are never both on: 0 turns
        /// both off, 1 turns on object snap only, and 2 turns on grid snap only. Setting
        /// SelectedIndex in popupControlContainer3_Popup can also trigger this handler, because
        /// there is no guard flag here.
        /// </summary>
        private void radioSnapToOptions_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch(this.radioSnapToOptions.SelectedIndex)
            {
                case 0:
                    AppUtils.UserData.NavigatePath("").SetValue(@"General/SnapObjects",false);
                    this.glControl1.SnapToGrid= false;
                    // Re-sends the current grid visibility unchanged; this option only clears both
                    // snap modes.
                    _Project.HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.Grid, this.glControl1.ShowGrid);
                    break;
                case 1:
                    AppUtils.UserData.NavigatePath("").SetValue(@"General/SnapObjects",true);
                    this.glControl1.SnapToGrid= false;
                    break;
                case 2:
                    AppUtils.UserData.NavigatePath("").SetValue(@"General/SnapObjects",false);
                    this.glControl1.SnapToGrid= true;
                    // Snapping to a hidden grid would give the user no visible reference, so grid
                    // snap also switches the grid on and records that in the visibility manager.
                    if(!this.glControl1.ShowGrid)
                    {
                        this.glControl1.ShowGrid = true;
                        _Project.HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.Grid, this.glControl1.ShowGrid);
                    }
                    break;
            }
            // Tells observers that preferences changed and refreshes enabled states, whichever
            // option was chosen.
            NotificationMgr.PostNotification(new NotifyPreferencesUpdated());
            this.UpdateEnableState();
        }

        private void CosmosImport(NotifyCosmosImport result)
        {
            // Unpacks every field of the Cosmos import notification into the six-argument
            // overload.
            CosmosImport(result.HolesImported, result.RulesImported, result.HoleTypesModified, result.TolerancesChanged, result.HasEmptyHoleType, result.HasEmptyMaterialType);
        }

        private void CosmosImport(NotifyHolesImported anObject)
        {
            // A holes-only import goes through the same six-argument path, with no rules, 0 for
            // the hole-type count, false for tolerances changed, and null for both empty-type
            // values.
            CosmosImport(anObject, null, 0, false, null, null);
        }
    }
}
