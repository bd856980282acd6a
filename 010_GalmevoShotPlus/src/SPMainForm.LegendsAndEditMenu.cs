/*
 * Handles the main form's OpenGL diagnostics, its after-render overlays and most Edit and
 * preference menu commands. OutputOpenGLDetails writes driver details to the session log and
 * machine data. CheckForDuplicateIDs fills the _Sorted and _Duplicates lists. The AfterRender_
 * callbacks draw legends, the summary block, row checks and extra polygons, surfaces and entities
 * over the scene. Most handlers do nothing when _Project is null and end with RefreshViews so the
 * views show the change. The three hole legends share _LeftTopLegendOffset by ref, so one draw
 * call can change the offset the next receives. Deletion runs RemoveItems, then RemoveConfirmed,
 * then the delete action, then invalidation, refresh and UpdateEnableState.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Calnoza.Utils;
using Calnoza.WinForms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Galmevo.ShotPlus.Properties;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Forms;
using Galmevo.SPReporting;
using QuateLio;

namespace Galmevo.ShotPlus
{
    public partial class SPMainForm
    {
        /// <summary>
        /// Logs the OpenGL version, stores its major and minor numbers under the "OpenGL"
        /// machine-data path, then logs the extension list and the pixel format. Any exception ends
        /// the method with one generic log line, so lines already logged stay in the log.
        /// </summary>
        private void OutputOpenGLDetails()
        {
            try
            {
                // For a version string such as "3.3", group 1 is "3", group 2 is "3" and group 3
                // is empty, because both the dot and the third number are optional. Groups.Count
                // counts group 0 plus the three capture groups, so a successful match always
                // passes the count test.
                var regex = new Regex(@"(\d+)\.(\d+)\.*(\d*)");
                var version = GL.GetString(StringName.Version);
                AppUtils.LogSession("OpenGL version " + version);
                var match = regex.Match(version);
                if (match.Success && match.Groups.Count >= 3)
                {
                    // Convert.ToInt32 throws if a digit run is too long for an int, and the outer
                    // catch handles that.
                    var iMajorVersion = Convert.ToInt32(match.Groups[1].Value);
                    var iMinorVersion = Convert.ToInt32(match.Groups[2].Value);
                    AppUtils.MachineData.NavigatePath("OpenGL").SetInteger("MajorVersion", iMajorVersion);
                    AppUtils.MachineData.NavigatePath("OpenGL").SetInteger("MinorVersion", iMinorVersion);
                    AppUtils.LogSession("Parsed OpenGL version " + iMajorVersion + "." + iMinorVersion);
                }
                else
                {
                    AppUtils.LogSession("Failed to parse OpenGL version");
                }

                // If GetString returns null, Split throws and the catch logs the failure line. An
                // empty entry from a trailing or doubled space is logged as a blank indented line.
                var extensions = GL.GetString(StringName.Extensions).Split(' ');
                AppUtils.LogSession("OpenGL extensions:");
                foreach (var extension in extensions)
                {
                    AppUtils.LogSession("    " + extension);
                }

                // {0:d} formats each integer as plain decimal.
                AppUtils.LogSession(string.Format("{0:d} bits per pixel, {1:d} depth bits, {2:d} stencil buffer bits", glControl1.Context.GraphicsMode.ColorFormat.BitsPerPixel,
                    glControl1.Context.GraphicsMode.Depth, glControl1.Context.GraphicsMode.Stencil));
            }
            catch (Exception ex)
            {
                AppUtils.LogSession("Failed to find OpenGL extensions");
            }
        }

        /// <summary>
        /// Returns true when two or more BaseHole nodes share a HoleID, after trimming and ignoring
        /// case. Both lists are rebuilt on every call, so earlier results are discarded.
        /// </summary>
        private bool CheckForDuplicateIDs()
        {
            _Sorted = new List<BaseHole>();
            _Duplicates = new List<DuplicateItem>();

            foreach (var node in _Project.Nodes)
            {
                if (node is BaseHole) _Sorted.Add(node as BaseHole);
            }

            // Only neighbours are compared after sorting, so duplicates are found only where
            // BaseHoleIDComparisonEx puts equal IDs next to each other.
            _Sorted.Sort(BaseHole.BaseHoleIDComparisonEx);
            for (var i = 1; i < _Sorted.Count; i++)
            {
                // With IDs "A1", " a1 " and "A1" sorted together, the second and third holes are
                // added and the first is not, so three copies give two entries. Two null HoleIDs
                // also compare equal, since string.Equals(null, null) is true.
                if (string.Equals(_Sorted[i - 1].HoleID?.Trim(), _Sorted[i].HoleID?.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    _Duplicates.Add(new DuplicateItem(_Sorted[i]));
                }
            }

            return _Duplicates.Count > 0;
        }

        /// <summary>
        /// Draws the hole legend only when a project is open and hole visibility is on. Like the
        /// next two callbacks, it draws on glControl1 and passes _LeftTopLegendOffset by ref.
        /// </summary>
        private void AfterRender_HoleLegend(EVOpenGLControl glControl)
        {
            if (_Project != null && _Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Hole))
            {
                SPHoleViewObj.DrawHoleLegend(_Project, glControl1, ref _LeftTopLegendOffset);
            }
        }

        /// <summary>
        /// Same pattern as the hole legend, gated by the HoleStateLegend visibility flag.
        /// </summary>
        private void AfterRender_HoleStateLegend(EVOpenGLControl glControl)
        {
            if (_Project != null && _Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleStateLegend))
            {
                SPHoleViewObj.DrawHoleStateLegend(_Project, glControl1, ref _LeftTopLegendOffset);
            }
        }

        /// <summary>
        /// Same pattern, gated by the FlagsLegend visibility flag.
        /// </summary>
        private void AfterRender_HoleFlagLegend(EVOpenGLControl glControl)
        {
            if (_Project != null && _Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsLegend))
            {
                SPHoleViewObj.DrawHoleFlagsLegend(_Project, glControl1, ref _LeftTopLegendOffset);
            }
        }

        /// <summary>
        /// The tie legend takes no shared offset, so it does not join the legend offset chain.
        /// </summary>
        private void AfterRender_TieLegend(EVOpenGLControl glControl)
        {
            if (_Project != null && _Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.TieLegend))
            {
                SPTieLegend.DrawTieLegend(_Project, glControl1);
            }
        }

        /// <summary>
        /// A new SPSummaryBlock is built from the project on every render, and no visibility flag
        /// is checked here.
        /// </summary>
        private void AfterRender_SummaryBlock(EVOpenGLControl glControl)
        {
            if (_Project != null)
            {
                var SummaryBlock = new SPSummaryBlock(_Project);
                SummaryBlock.Draw(glControl1);
            }
        }

        /// <summary>
        /// Draws on the control passed in, and only when the row check view exists and is Visible.
        /// </summary>
        private void AfterRender_RowCheck(EVOpenGLControl glControl)
        {
            if (_Project != null && _RowCheckView != null && _RowCheckView.Visible)
            {
                _RowCheckView.DrawSection(glControl);
            }
        }

        private void AfterRender_DisplayPolygon(EVOpenGLControl glControl)
        {
            if (_Project != null)
            {
                if (_DisplayPolygon != null)
                {
                    foreach (var Polygon in _DisplayPolygon)
                    {
                        // Closed polygons are drawn as closed lines and open ones as simple
                        // polylines, all in _DisplayPolygonColor.
                        glControl.DrawPolyline
                            (Polygon.CoordsList,
                                Polygon.Closed ? EVOpenGLControl.OpenGLLineDrawTypes.ClosedLine : EVOpenGLControl.OpenGLLineDrawTypes.Simple,
                                _DisplayPolygonColor);
                    }
                }
            }
        }

        private void AfterRender_DisplaySurface(EVOpenGLControl glControl)
        {
            if (_Project != null)
            {
                if (_DisplaySurface != null)
                {
                    // A SimpleMesh is rebuilt from _DisplaySurface on every render.
                    var simpleMesh = new SimpleMesh(_DisplaySurface);
                    simpleMesh.Render(glControl, _DisplaySurfaceColor);
                }
            }
        }

        private void AfterRender_DisplayEntity(EVOpenGLControl glControl)
        {
            if (_Project != null)
            {
                if (_DisplayExtraEntity != null)
                {
                    var vo = _DisplayExtraEntity.GetViewObject(glControl);
                    // A null view object is skipped, and a non-null one is drawn in Full mode
                    // only.
                    if (vo != null) vo.Draw(new Set<ViewObjectMode>(ViewObjectMode.Full));
                }
            }
        }

        private void barLayerCombo_EditValueChanged(object sender, EventArgs e)
        {
            // Changes raised while _PopulatingLayers is set are ignored, so filling the combo does
            // not reset the default layer.
            if (_Project == null || _PopulatingLayers) return;

            // EditValue must be a ListItemHelper<ILayer>. Any other value makes the as-cast null,
            // and reading Payload then throws.
            _Project.LayerManager.DefaultLayer = (barLayerCombo.EditValue as ListItemHelper<ILayer>).Payload;
            _Project.RefreshViews(false);
        }

        private void barHorizonSelect_EditValueChanged(object sender, EventArgs e)
        {
            if (_Project == null || _PopulatingHorizons) return;

            // With strata timing on, the combo picks the active horizon and GetHorizonMask derives
            // its mask. Otherwise horizon 0 and a fixed mask are used.
            if (_Project.SPDesignData.EBSStrataTiming)
            {
                _Project.ActiveHorizon = ((barHorizonSelect.EditValue as ListItemHelper<int>)).Payload;
                _Project.HorizonCalculationMask = SPBlast.GetHorizonMask(_Project.ActiveHorizon);
            }
            else
            {
                _Project.ActiveHorizon = 0;
                _Project.HorizonCalculationMask = 33554431;
            }

            // Layers and timing are both invalidated before the refresh, so the views recompute
            // with the new horizon.
            _Project.Invalidate(SPInvalidationSet.INVLD_LAYERS);
            _Project.Invalidate(SPInvalidationSet.INVLD_TIMING);
            _Project.RefreshViews(false);
        }

        /// <summary>
        /// With no radio item selected (-1), FullVolumes is used. Otherwise the index is cast
        /// straight to the enum, so the radio item order must match the enum values.
        /// </summary>
        private SPVolumeInstance.VolumeCalculationDepthType GetVolumeCalculatorMode()
        {
            var index = radioVolumeCalculatorMode.SelectedIndex;
            if (index == -1) return SPVolumeInstance.VolumeCalculationDepthType.FullVolumes;
           
            return (SPVolumeInstance.VolumeCalculationDepthType)index;          
        }

        /// <summary>
        /// The inverse of GetVolumeCalculatorMode: the enum value is used directly as the radio
        /// index.
        /// </summary>
        private void SetVolumeCalculatorMode(SPVolumeInstance.VolumeCalculationDepthType mode)
        {
            radioVolumeCalculatorMode.SelectedIndex = (int)mode;
        }

        private void mnuEdit_Popup(object sender, EventArgs e)
        {
            // Enable states are recomputed each time the Edit menu opens, so items reflect the
            // current selection and clipboard.
            UpdateEnableState();
        }

        private void mnuEditPaste_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project != null)
            {
                // After a paste, views are refreshed and enable states recomputed, since the new
                // content can change which commands apply.
                _Project.Paste();
                _Project.RefreshViews(false);
                UpdateEnableState();
            }
        }

        private void mnuEditCopy_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project != null)
            {
                _Project.Copy();
                UpdateEnableState();
            }
        }

        private void mnuEditDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The _Project null check happens inside RemoveItems before the delete lambda runs.
            RemoveItems(() => _Project.Delete(true));
        }

        private void popupMenuUndo_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Tag is the entry's position set in popupMenuUndoMenu_BeforePopup, and the loop runs
            // Tag + 1 times. Choosing the entry tagged 2 calls Undo three times.
            for (var i = 0; i <= (int)e.Item.Tag; i++)
            {
                _Project.UndoManager.Undo();
            }

            _Project.RefreshViews(false);
        }

        private void popupMenuUndoMenu_BeforePopup(object sender, CancelEventArgs e)
        {
            // The menu is rebuilt from the undo descriptions on every open, with new items tagged
            // 0, 1, 2 and so on in list order.
            popupMenuUndoMenu.ClearLinks();
            var i = 0;
            foreach (var description in _Project.UndoManager.Last20UndoDescriptions())
            {
                BarItem Item = new BarButtonItem(barManager1, description);
                Item.ItemClick += popupMenuUndo_ItemClick;
                Item.Tag = i;
                i++;
                popupMenuUndoMenu.AddItem(Item);
            }
        }

        private void mnuEditProgramSettings_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Settings are captured before the dialog so later comparisons can detect what the
            // dialog changed.
            var currentCulture = LocalizationMgr.CurrentCultureName;
            var isMetric = UnitsMgr.IsMetric;
            var isEBE = UnitsMgr.ImperialFeetAndInches;

            var oldTemplateFolder = SPTemplateMgr.TemplateFolder;
            var oldReportFolder = Reporting.ReportFolder;

            // The second argument is true when no project is open.
            if (AppSettingsMgr.EditSettings(StrResources.stEditProgramSettings, _Project == null) == DialogResult.OK)
            {
                if (LocalizationMgr.CurrentCultureName != currentCulture)
                {
                    AfterChangeLanguage();
                    UpdateSelectedLanguage();
                }

                if (UnitsMgr.IsMetric != isMetric || UnitsMgr.ImperialFeetAndInches != isEBE)
                {
                    UpdateSelectedDisplayUnits();
                }

                // The user is asked about copying templates only when the folder changed, because
                // && skips the message box otherwise. Report templates follow the same rule below.
                if (oldTemplateFolder != SPTemplateMgr.TemplateFolder &&
                    XtraMessageBox.Show(this, StrResources.stPreferencesChangeTemplateFolder, StrResources.stConfirmation,
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    SPTemplateMgr.CopyTemplatesFromOldFolder(oldTemplateFolder);
                }

                if (oldReportFolder != Reporting.ReportFolder &&
                    XtraMessageBox.Show(this, StrResources.stPreferencesChangeReportTemplateFolder, StrResources.stConfirmation,
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Reporting.CopyTemplatesFromOldFolder(oldReportFolder);
                }

                // Preferences are saved and the update notice posted only when the dialog returns
                // OK.
                AppUtils.SavePreferences();
                NotificationMgr.PostNotification(new NotifyPreferencesUpdated());
            }
        }

        private void mnuLanguage_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // The event fires for items being unchecked too, so only the newly checked language
            // item acts. A null Tag falls back to "en".
            if ((e.Item as BarCheckItem)?.Checked == true)
            {
                var culture = e.Item.Tag as string ?? "en";
                // The case-insensitive comparison avoids reloading the language the form already
                // uses.
                if (!string.Equals(culture, LocalizationMgr.CurrentCultureName, StringComparison.OrdinalIgnoreCase))
                {
                    LocalizationMgr.CurrentCultureName = culture;

                    AfterChangeLanguage();
                    glControl1.Invalidate();
                    glControl1.Refresh();
                }
            }
        }

        private void mnuDisplayUnits_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            if ((e.Item as BarCheckItem)?.Checked == true)
            {
                // The item counts as metric only if it is mnuDisplayUnitsMetric, so any other
                // checked item selects imperial. Feet-and-inches is enabled only under imperial.
                var metric = e.Item == mnuDisplayUnitsMetric;
                if (metric != UnitsMgr.IsMetric)
                {
                    mnuDisplayUnitsImperialFeetAndInches.Enabled = !metric;
                    UnitsMgr.SetUnits(metric);
                    NotificationMgr.PostNotification(new NotifyPreferencesUpdated());
                }
            }
        }

        private void mnuDisplayUnitsImperialFeetAndInches_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // Uses the item's own Checked state, so checking and unchecking both update the units
            // setting.
            UnitsMgr.SetImperialFeetAndInches(mnuDisplayUnitsImperialFeetAndInches.Checked);
            NotificationMgr.PostNotification(new NotifyPreferencesUpdated());
        }

        /// <summary>
        /// Confirmation runs first because RemoveConfirmed may shrink the selection. The holes of
        /// selected rows that have a Baseline are then passed to SelectRange before the action
        /// runs. Selection is invalidated, views refreshed and enable states recomputed afterwards.
        /// </summary>
        private void RemoveItems(Action removeItemAction)
        {
            if (_Project != null && removeItemAction != null && RemoveConfirmed())
            {
                var selectedRows = _Project.Selected<SPRow>().Where(x => x.Baseline != null).ToList();

                if (selectedRows.Any())
                {
                    var selectedHoles = selectedRows.SelectMany(x => x.Holes).ToList();
                    _Project.SelectRange(selectedHoles, false, false);
                }

                removeItemAction.Invoke();
                _Project.LayerManager.Invalidate(SPInvalidationSet.INVLD_SELECTION);
                _Project.RefreshViews(false);
                UpdateEnableState();
            }
        }

        /// <summary>
        /// Returns whether removal may go ahead. Only SPHole entries are checked for partial
        /// loading.
        /// </summary>
        private bool RemoveConfirmed()
        {
            var list = _Project.Selected().ToList();
            // If a selected baseline holds any partially loaded hole, only an OK/Cancel prompt is
            // shown and the row and hole checks below do not run.
            if (list.OfType<SPBaseline>().SelectMany(x => x.Rows).SelectMany(y => y.Holes.OfType<SPHole>()).Any(z => z.IsPartiallyLoaded()))
            {
                var result = XtraMessageBox.Show(this, StrResources.stConfirmRemoveBaselinesWithLoadedHoles, StrResources.stConfirmation, MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Question);
                return result == DialogResult.OK;
            }

            // Partially loaded holes selected directly start the count. Each loaded hole inside a
            // selected row adds one more, so a hole selected both ways is counted twice.
            var holes = list.OfType<SPHole>().Where(o => o.IsPartiallyLoaded()).ToList();
            var numLoaded = holes.Count;
            var loaded = new List<BaseEntity>(holes);
            var ok = new List<BaseEntity>();
            // Example: a selected row holds loaded H1 and unloaded H2. Then loaded is [H1, row],
            // ok is [H2] and numLoaded is 1.
            foreach (var row in list.OfType<SPRow>())
            {
                bool rowLoaded = false;
                foreach (var hole in row.Holes.OfType<SPHole>())
                {
                    if (hole.IsPartiallyLoaded())
                    {
                        rowLoaded = true;
                        loaded.Add(hole);
                        ++numLoaded;
                    }
                    else
                    {
                        ok.Add(hole);
                    }
                }

                if (rowLoaded)
                {
                    loaded.Add(row);
                }
            }

            if (loaded.Any())
            {
                var result = XtraMessageBox.Show(this, string.Format(StrResources.stConfirmRemoveWithLoadedHoles, numLoaded),
                    StrResources.stConfirmation, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                // Yes removes everything selected. No deselects the loaded holes and their rows,
                // selects the unloaded holes of those rows, and continues, so in the example only
                // H2 is removed. Cancel or closing the box stops the removal.
                switch (result)
                {
                    case DialogResult.Yes:
                        return true;
                    case DialogResult.No:
                        _Project.DeselectRange(loaded);
                        _Project.SelectRange(ok, false);
                        return true;
                    default:
                        return false;
                }
            }

            return true;
        }

        private void mnuEditCopyImage_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Copies the rendered image of glControl1 to the clipboard.
            glControl1.CopyToClipboard();
        }

        private void mnuEditSelectAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project != null)
            {
                // Each selection command below null-checks the project, changes the selection and
                // refreshes the views.
                _Project.SelectAll();
                _Project.RefreshViews(false);
            }
        }

        private void mnuEditSelectInvert_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project != null)
            {
                _Project.SelectInvert();
                _Project.RefreshViews(false);
            }
        }

        private void mnuEditSelectNone_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project != null)
            {
                _Project.SelectNone();
                _Project.RefreshViews(false);
            }
        }

        private void mnuEditSelectLike_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project != null)
            {
                _Project.SelectLike();
                _Project.RefreshViews(false);
            }
        }

        private void mnuEditSelectExactly_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project != null)
            {
                _Project.SelectExact();
                _Project.RefreshViews(false);
            }
        }

        private void mnuEditEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project != null)
            {
                _Project.Edit(_ToolManager, null, -1);
                _Project.RefreshViews(false);
            }
        }

        private void mnuEditProperties_ItemClick(object sender, ItemClickEventArgs e)
        {
            // On OK, the summary block position and volume mode radio are reloaded from the
            // project's user settings. The update notice is posted even when no project is open.
            if (AppSettingsMgr.EditDataCaption(StrResources.stEditBlastProperties) == DialogResult.OK)
            {
                if (_Project != null)
                {
                    _SavedSummaryBlockPosition = _Project.UserSettings.SummaryBlockPosition;
                    SetVolumeCalculatorMode((SPVolumeInstance.VolumeCalculationDepthType)_Project.UserSettings.VolumesCalculationMode);
                    // Builds a new set from the bits of INVLD_ALL and clears STRATA_SURF from it,
                    // so everything except the strata surface is recomputed.
                    var invalidationSet = new SPInvalidationSet(SPInvalidationSet.INVLD_ALL.Bits);
                    invalidationSet.Clear(SPInvalidationSet.INVLD_STRATA_SURF);
                    _Project.Invalidate(invalidationSet);
                    _Project.RefreshViews(false);
                }

                NotificationMgr.PostNotification(new NotifyPreferencesUpdated());
            }
        }

        private void mnuEditSiteCoordinateSystem_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        private void mnuEditResourceAvailability_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Explosives, initiation, boosters and stemming are always listed. Accessories are
            // added only when PyrotechnicsOnly is set.
            var showTypes = frmProductAvailableDlg.ShowTypes.Explosives |
                            frmProductAvailableDlg.ShowTypes.Initiation |
                            frmProductAvailableDlg.ShowTypes.Boosters |
                            frmProductAvailableDlg.ShowTypes.Stemming;

            if (SPFeatures.PyrotechnicsOnly)
            {
                showTypes |= frmProductAvailableDlg.ShowTypes.Accessory;
            }

            string siteName = null;
            Guid? siteId = null;
            // Site name and ID are passed only when CosmosSettings exists. Otherwise both are
            // null.
            if (_Project.BlastHeader.CosmosSettings != null)
            {
                siteName = _Project.BlastHeader.CosmosSettings.SiteName;
                siteId = _Project.BlastHeader.CosmosSettings.SiteID;
            }

            if (frmProductAvailableDlg.Execute(this, _Project.PickLists, siteId, siteName, showTypes))
            {
                NotificationMgr.PostNotification(new NotifyProductLengthsUpdate());
                _Project.IsDirty = true;
            }

            // Product lengths are updated and SetModified called even when the dialog reports no
            // change. This handler reads _Project without a null check.
            _Project.UpdateProductLengths();
            SetModified();
        }

        private void mnuEditTemplates_ItemClick(object sender, ItemClickEventArgs e)
        {
            frmTemplateList.Execute(this, "spf", _Project);
            AppUtils.LogSession("Completed edit templates");
        }

        private void mnuEditDesignData_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project != null)
            {
                // When the dialog reports a change, the project is marked dirty, a visible palette
                // is resynced and UndoStateChanged runs. Invalidation and refresh happen either
                // way.
                var changed = frmDesignData.Execute(this, _Project);
                if (changed)
                {
                    _Project.IsDirty = true;
                    if (dockISPalette.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible) ucISPalette1.Sync(_Project.Resources);
                    UndoStateChanged();
                }

                _Project.Invalidate(SPInvalidationSet.INVLD_ALL);
                _Project.RefreshViews(false);
            }
        }

        private void mnuEditUndo_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The selection is cleared before undoing. Unlike most handlers here, this one calls
            // RefreshViews(true).
            _Project.SelectNone();
            _Project.UndoManager.Undo();
            _Project.RefreshViews(true);

            // The palette and encoding path bar are refreshed only while their dock panels are
            // visible. Both notifications are posted regardless.
            if (dockISPalette.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible) ucISPalette1.Sync(_Project.Resources);
            if (dockEncodingPath.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible) ucEncodingPathBar1.Reset();

            NotificationMgr.PostNotification(new NotifyBaselineOrMonitorChanged());
            NotificationMgr.PostNotification(new NotificationAddDeleteEntity());
            
            SetModified();
        }
    }
}
