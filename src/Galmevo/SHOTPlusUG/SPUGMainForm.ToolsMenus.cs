/*
 * Handles the Tools and Calculations menu commands of the main form, along with the status bar,
 * the layer combo, legend overlays for print and screen, and screen snapshots for the report
 * designer. Most handlers return at once when no project is loaded, call one operation on
 * _Project, and then call RefreshViews so every attached view redraws. Some handlers first run a
 * modal dialog and act only when it returns true. Report windows are created once, attached to the
 * project as views, registered with FloatingWindowManager, and shown again later if hidden. Legend
 * drawers share _LegendBottom by ref, so each legend is placed below the one drawn before it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Calnoza.GalmevoWinForms;
using Galmevo.SPReporting.Data;
using Galmevo.UlitechController;
using DevExpress.XtraBars.Docking;
using Galmevo.CommonDesign;
using Galmevo.Compliance;
using Galmevo.Licence;
using Galmevo.SPUground.Classes;
using Galmevo.SPUground.Entities;
using Galmevo.SPUground.Files;
using Galmevo.SPUground.Forms;
using Galmevo.SPUground.RecentFile;
using Galmevo.SPUground.ViewObjects;

namespace Galmevo.SHOTPlusUG
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Management;
    using System.IO;

    using Calnoza.WinForms;
    using DevExpress.XtraPrinting;
    using Galmevo.SPReporting.Designer;
    using Galmevo.SPReporting.Forms;
    using Galmevo.SPUground.Classes;
    using System.Windows.Forms;
    using System.Data.SqlClient;
    using System.Collections.Generic;
    using Calnoza.Utils;
    using Galmevo.RMLibrary;
    using RT = Galmevo.SPReporting.ReportTexts;
    using System.Resources;

    public partial class SPUGMainForm : DevExpress.XtraEditors.XtraForm, ISynchronizeInvoke, INotifyObserver
    {
        /// <summary>
        /// Creates the project costs window on the first click and reuses it afterwards. On
        /// creation it is shown owned by this form, registered as floating, and its DataViewer is
        /// attached to the project so later project refreshes reach it. On later clicks the window
        /// is only shown again when it is hidden; a visible window is left as it is.
        /// </summary>
        private void MnuCalculationsProjectCosts_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            if (_ProjectCostsWindow == null)
            {
                _ProjectCostsWindow = new frmProjectCosts { Owner = this, DataOwner = _Project };

                _ProjectCostsWindow.Show(this);

                FloatingWindowManager.AddWindow(_ProjectCostsWindow);

                _Project.AttachView(_ProjectCostsWindow.DataViewer);
                // Marks the quantities as invalid before the refresh below, so the costs viewer
                // that was just attached is filled from recomputed quantities rather than from
                // whatever was cached.
                _Project.Invalidate(EVLibrary.SPInvalidationSet.INVLD_QUANTITIES);
                _Project.RefreshViews();
            }
            else if (!_ProjectCostsWindow.Visible)
            {
                _ProjectCostsWindow.Show(this);
            }
        }

        /// <summary>
        /// Validates the EBS data, offers to relabel duplicate hole IDs when that applies, then
        /// opens or shows the firing summary window. The window is created the same way as the
        /// project costs window: once, owned by this form, attached as a project view and
        /// registered as floating.
        /// </summary>
        private void MnuCalculationsEbsLoggingReport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            _Project.ValidateEBS();

            // CheckForDuplicateIDs is evaluated first, so the hole list is always sorted and
            // scanned. The relabel prompt appears only when duplicates exist, the defaults are not
            // IsUnitronic, and either the design data supports Ikon reload or the AllowLoggerII
            // feature is on. In every other case the report opens without a prompt.
            if (CheckForDuplicateIDs() && !_Project.SPDefaultValues.IsUnitronic())
            {
                if (_Project.SPDesignData.SupportIkonReload || Utils.SPFeatures.AllowLoggerII)
                {
                    if (MessageBox.Show(Properties.strResources.stPlanHasDuplIds,
                                        Properties.strResources.stDuplIds,
                                        MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Repaints the form and pumps pending messages so the area under the
                        // closed message box is redrawn before the modal relabel dialog opens.
                        Refresh();
                        Application.DoEvents();
                        frmRelabelDuplsDlg.Execute(this,
                                                   _Project);

                        // Sets _ShownOnce on the summary window only when the window already
                        // exists. A window created further down after relabelling does not get
                        // this flag from here.
                        if (_EBSFiringSummaryWindow != null)
                        {
                            _EBSFiringSummaryWindow._ShownOnce = true;
                        }
                    }
                }
            }

            // Pumps messages again after the dialogs. Because DoEvents can run other handlers,
            // including ones that close the form, the IsDisposed check below has to come after it
            // and before any window is created.
            Refresh();
            Application.DoEvents();

            if (IsDisposed)
            {
                return; // Dispose called before app shutdown
            }

            if (_EBSFiringSummaryWindow == null)
            {
                if (_Project != null)
                {
                    _EBSFiringSummaryWindow                          =  new frmEBSFiringSummary();
                    _EBSFiringSummaryWindow.Owner                    =  this;

                    _Project.AttachView(_EBSFiringSummaryWindow.Viewer);

                    _EBSFiringSummaryWindow.Show(this);

                    FloatingWindowManager.AddWindow(_EBSFiringSummaryWindow);
                }
            }
            else if (!_EBSFiringSummaryWindow.Visible)
            {
                _EBSFiringSummaryWindow.Show(this);
            }
        }

        /// <summary>
        /// Opens the EBS field report window with the same pattern: create it once, attach its
        /// Viewer to the project, show it owned by this form, and register it as floating. Later
        /// clicks show it again only when it is hidden. Unlike the logging report, no EBS
        /// validation or duplicate check runs here.
        /// </summary>
        private void MnuCalculationsEbsFieldReport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            if (_EBSFieldReportWindow == null)
            {
                if (_Project != null)
                {
                    _EBSFieldReportWindow                             =  new frmEBSFieldReport();
                    _EBSFieldReportWindow.Owner                       =  this;

                    _Project.AttachView(_EBSFieldReportWindow.Viewer);
                    _EBSFieldReportWindow.Show(this);

                    FloatingWindowManager.AddWindow(_EBSFieldReportWindow);
                }
            }
            else if (!_EBSFieldReportWindow.Visible)
            {
                _EBSFieldReportWindow.Show(this);
            }
        }

        /// <summary>
        /// Returns true when at least two holes share a FullHoleID, comparing after Trim and
        /// ignoring case. The holes are copied into a list so they can be sorted, and then each
        /// hole is compared only with the hole before it. Duplicates are therefore found only where
        /// BaseHoleIDComparisonEx places matching IDs next to each other. With fewer than two holes
        /// the loop does not run and the result is false.
        /// </summary>
        private bool CheckForDuplicateIDs()
        {
            var holeList = new List<BaseHole>(_Project.Nodes.OfType<BaseHole>());

            holeList.Sort(BaseHole.BaseHoleIDComparisonEx);

            var dupHoleList = new List<DuplicateItem>();

            for (var o = 1; o < holeList.Count; o ++)
            {
                // Example: sorted IDs "A1", "a1 " and "B2". At o=1, "A1" and "a1" (after Trim) are
                // equal ignoring case, so one item is added. Three copies of one ID add two items.
                // Two null IDs also count as equal, because ?.Trim() yields null for both and
                // string.Equals(null, null) is true.
                if (string.Equals(holeList[o - 1].FullHoleID?.Trim(),
                                  holeList[o].FullHoleID?.Trim(),
                                  StringComparison.OrdinalIgnoreCase))
                {
                    dupHoleList.Add(new DuplicateItem(holeList[o]));
                }
            }

            // Only the count of the collected items matters here; the DuplicateItem objects are
            // not used beyond this point.
            return dupHoleList.Count > 0;
        }

        /// <summary>
        /// Shows the modified caption while a project is loaded and dirty. With no project, or a
        /// clean one, the caption is cleared to an empty string.
        /// </summary>
        private void SetModified()
        {
            if ((_Project != null) && (_Project.IsDirty))
            {
                barStatusModified.Caption = Properties.strResources.stModified;
            }
            else
            {
                barStatusModified.Caption = "";
            }
        }

        /// <summary>
        /// DoEvents lets the progress bar repaint while a long operation runs on the UI thread.
        /// Queued messages, such as clicks, can also be handled during this call.
        /// </summary>
        public void SetProgress(double progress)
        {
            barProgressBar.EditValue = progress;
            Application.DoEvents();
        }

        public void SetStatus(string status)
        {
            // Pumps messages just as SetProgress does, so the new status text shows up during long
            // work on the UI thread.
            barStatusLabel.Caption = status;
            Application.DoEvents();
        }

        /// <summary>
        /// Sets the same label as SetStatus but does not pump messages, for callers where running
        /// other handlers in the middle would not be wanted.
        /// </summary>
        public void SetStatusSimple(string status)
        {
            barStatusLabel.Caption = status;
        }

        public string GetStatus()
        {
            return barStatusLabel.Caption;
        }

        /// <summary>
        /// Formats the coordinates through ShowCoords and pumps messages so the location label
        /// updates while the pointer moves.
        /// </summary>
        public void SetCoordinates(double x, double y, double z)
        {
            barLocationLabel.Caption = WinForms.UIEditControlsMgr.ShowCoords(null,
                                                                             x,
                                                                             y,
                                                                             z);
            Application.DoEvents();
        }

        /// <summary>
        /// Rebuilds the layer combo from the project's visible layers and selects the default
        /// layer. _PopulatingLayers stays true throughout, so LayerCombo_EditValueChanged ignores
        /// the EditValue set here and does not write it back into the project. With no project the
        /// list is only cleared and EditValue is left unchanged.
        /// </summary>
        private void PopulateLayerCombo()
        {
            _PopulatingLayers = true;

            repositoryItemComboLayers.Items.Clear();

            if (_Project != null)
            {
                foreach (var layer in _Project.LayerManager.VisibleLayers)
                {
                    // Each item wraps the layer object with its name as the display text, so a
                    // user's choice can be mapped back to the layer through Payload.
                    repositoryItemComboLayers.Items.Add(new ListItemHelper<EVLibrary.ILayer>(layer.Name,
                                                                                             layer));
                }

                barLayerCombo.EditValue = ListItemHelperBase<string, EVLibrary.ILayer>.FindHelperInList(
                                                                                                        repositoryItemComboLayers
                                                                                                           .Items,
                                                                                                        _Project
                                                                                                           .LayerManager
                                                                                                           .DefaultLayer);
            }

            _PopulatingLayers = false;
        }

        /// <summary>
        /// Sets the combo back to the project's default layer without rebuilding the list, guarded
        /// by the same _PopulatingLayers flag. _Project is dereferenced without a check, so a
        /// project must be loaded when this is called.
        /// </summary>
        private void SelectDefaultLayer()
        {
            _PopulatingLayers       = true;
            barLayerCombo.EditValue = ListItemHelperBase<string, EVLibrary.ILayer>.FindHelperInList(
                                                                                                    repositoryItemComboLayers.Items,
                                                                                                    _Project
                                                                                                       .LayerManager
                                                                                                       .DefaultLayer);
            _PopulatingLayers = false;
        }

        private void LayerCombo_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Writes the user's choice to DefaultLayer and redraws the views. It runs only for user
        /// changes, not while PopulateLayerCombo or SelectDefaultLayer holds _PopulatingLayers. If
        /// EditValue is not a ListItemHelper, the ?. yields null and DefaultLayer is set to null.
        /// </summary>
        private void LayerCombo_EditValueChanged(object sender, EventArgs e)
        {
            if ((_Project != null) && !_PopulatingLayers)
            {
                _Project.LayerManager.
                         DefaultLayer = (barLayerCombo.EditValue as ListItemHelper<EVLibrary.ILayer>)?.Payload;
                _Project.RefreshViews();
            }
        }

        #region Menu Tools/Holes
        /**********************************************************************************************
         * Function:    MenuToolsHolesMakeRingFromSelected_ItemClick
         * Description: Convert collinear holes/points to a ring.
         * Parameters: 
         *      object sender, DevExpress.XtraBars.ItemClickEventArgs e
         * Returns:    
         *      none
         **********************************************************************************************/
        private void MenuToolsHolesMakeRingFromSelected_ItemClick(object             sender,
                                                                  DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // MakeRingFromSelected signals failure by returning null and gives the reason through
            // message, which is shown to the user. The enable state of the menus is updated
            // whether or not it succeeded.
            if (_Project.MakeRingFromSelected(out var message) == null)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(message);
            }
            UpdateEnableState();
        }

        /**********************************************************************************************
         * Function:    MenuToolsHolesMakePlaneFromSelected_ItemClick
         * Description: Convert collinear holes/points to planar holes.
         * Parameters: 
         *      object sender, DevExpress.XtraBars.ItemClickEventArgs e
         * Returns:    
         *      none
         **********************************************************************************************/

        private void MenuToolsHolesMakePlaneFromSelected_ItemClick(object             sender,
                                                                  DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // Makes the same call as the ring handler with the extra argument true. Failure is
            // reported the same way: a null result, with the reason in message.
            if (_Project.MakeRingFromSelected(out var message,
                                              true) == null)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(message);
            }
            UpdateEnableState();
        }
        /**********************************************************************************************
         * Function:    MnuToolsHolesAddSelectedHolesToRing_ItemClick
         * Description: Add selected holes to a selected ring.
         * Parameters: 
         *      object sender, DevExpress.XtraBars.ItemClickEventArgs e
         * Returns:    
         *      none
         **********************************************************************************************/
        private void MnuToolsHolesAddSelectedHolesToRing_ItemClick(
           object                         sender,
           DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // AddHolesToRing reports failure with a false result rather than null, again giving
            // the reason through message. Menu states are updated on both paths.
            if (!_Project.AddHolesToRing(out var message))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(message);
            }
            UpdateEnableState();
        }

        /**********************************************************************************************
         * Function:    MenuToolsHolesReverseHoles_ItemClick
         * Description: Reverses FIRING ORDER of selected holes.
         * Parameters: 
         *      object sender, DevExpress.XtraBars.ItemClickEventArgs e
         * Returns:    
         *      none
         **********************************************************************************************/
        private void MenuToolsHolesReverseHoles_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // Runs the reversal directly, with no confirmation and no RefreshViews call here, and
            // then updates the menu enable state.
            _Project.ReverseHoles();
            UpdateEnableState();
        }

        /**********************************************************************************************
         * Function:    MnuToolsHolesEmpty_ItemClick
         * Description: Empties holes (either all holes or selected holes).
         * Parameters: 
         *      object sender, DevExpress.XtraBars.ItemClickEventArgs e
         * Returns:    
         *      none
         **********************************************************************************************/
        private void MnuToolsHolesEmpty_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // This dialog overload takes an extra caption and an extra out flag. Besides the
            // all-or-selected choice it returns a second choice, delRow1, which goes unchanged
            // into EmptyHoles as its second argument. Nothing changes when the dialog is
            // cancelled.
            if (frmAllOrSelectedDlg.Execute(this,
                                            out var allbHoles,
                                            out var delRow1,
                                            Properties.strResources.stEmptyHoles,
                                            Properties.strResources.stHoles,
                                            Properties.strResources.stEmptyManuallyLoadedHoles,
                                            false))
            {
                _Project.EmptyHoles(allbHoles,
                                    delRow1);
                // The status is set before the views refresh. SetStatus pumps messages, so the new
                // text shows up while the redraw is still pending.
                SetStatus(Properties.strResources.stAfterEmpty);
                _Project.RefreshViews();
                UpdateEnableState();
            }
        }

        /**********************************************************************************************
         * Function:    MnuToolsHolesRemoveTiming_ItemClick
         * Description: Removes timing from holes (either all holes or selected holes).
         * Parameters: 
         *      object sender, DevExpress.XtraBars.ItemClickEventArgs e
         * Returns:    
         *      none
         **********************************************************************************************/
        private void MnuToolsHolesRemoveTiming_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // Uses the shorter dialog overload, which returns only the all-or-selected flag. That
            // flag goes straight to RemoveTiming.
            if (frmAllOrSelectedDlg.Execute(this,
                                            out var allbHoles,
                                            Properties.strResources.stEmptyHoles,
                                            Properties.strResources.stHoles,
                                            false))
            {
                _Project.RemoveTiming(allbHoles);
                SetStatus(Properties.strResources.stAfterEmpty);
                _Project.RefreshViews();
                UpdateEnableState();
            }
        }

        private void MnuToolsHolesEditLoading_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Edits loading for all holes or only the selected ones, as chosen in the dialog. No
            // refresh or menu update follows here.
            if (frmAllOrSelectedDlg.Execute(this,
                                            out var allHoles,
                                            Properties.strResources.stEditLoading,
                                            Properties.strResources.stHoles,
                                            false))
            {
                _Project.EditLoading(allHoles);
            }
        }

        /// <summary>
        /// FindAllEmptyHoles leaves its results in the project's selection, which the loop then
        /// reads through Selected(). The view zooms to the first selected entity that is an
        /// SPUGHole, and break stops after that one. If nothing is selected, no zoom happens, but
        /// the status still reports SelectionCount, which would then be 0.
        /// </summary>
        private void MnuToolsFindEmptyHole_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.FindAllEmptyHoles();

            foreach (var hole in _Project.Selected())
            {
                var entity = (EVLibrary.BaseEntity)hole;

                if (entity is SPUGHole sphole)
                {
                    glControl1.ZoomTo(sphole.Coords);
                    glControl1.Refresh();
                    break;
                }
            }

            _Project.RefreshViews();
            SetStatus(string.Format(Properties.strResources.stAfterFindEmptyHoles,
                                    _Project.SelectionCount));
        }

        /// <summary>
        /// Works like the empty-hole search, but the zoom target is the first selected BaseHole
        /// rather than SPUGHole. The status reports how many holes ended up selected.
        /// </summary>
        private void MnuToolsHolesFindMisfire_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            _Project.FindAllMisfiredHoles();

            foreach (var bHole in _Project.Selected())
            {
                var entity = (EVLibrary.BaseEntity)bHole;

                if (entity is BaseHole hole)
                {
                    glControl1.ZoomTo(hole.Coords);
                    glControl1.Refresh();
                    break;
                }
            }

            SetStatus(string.Format(Properties.strResources.stAfterFindMisfireHoles,
                                    _Project.SelectionCount));
        }

        #endregion

        #region Menu Tools/Convert

        /// <summary>
        /// Draws the overlays on a printed page after the plan itself. _LegendBottom starts 50
        /// units below the top of rect, truncated to int; for example, rect.Top 120.7 gives 170.
        /// The hole, hole state, hole colour and explosive colour legends each move it down by ref,
        /// so they stack in that order. The tie legend and the axes are placed by their own calls
        /// and do not read _LegendBottom.
        /// </summary>
        public void AfterPrintRender(Graphics gr, RectangleF rect, EVLibrary.IScalePrintViewport viewport)
        {
            // Show grid
            if (_Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Grid))
            {
                glControl1.PrintGrid(gr, rect, glControl1);
            }

            // Render legend background
            _LegendBottom = (int)rect.Top + 50;

            // Show hole legend
            if (_Project != null &&
                _Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleLegend))
            {
                SPUGHoleViewObj.PrintHoleLegend(gr,
                                                rect,
                                                _Project,
                                                _ProjectPrintManager.TextSize,
                                                ref _LegendBottom);
            }

            // Show Hole State Legend
            if (_Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleStateLegend))
            {
                SPUGHoleViewObj.PrintRenderHoleStateLegend(gr,
                                                           rect,
                                                           _ProjectPrintManager.BlackAndWhite,
                                                           _ProjectPrintManager.TextSize,
                                                           ref _LegendBottom);
            }

            // Show hole colour legend
            if (_Project != null &&
                _Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleColorLegend))
            {
                SPUGHoleViewObj.PrintHoleColorLegend(gr, rect, _Project, _ProjectPrintManager.TextSize, ref _LegendBottom);
            }

            // Show explosive colour legend
            if (_Project != null &&
                _Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ExplColorLegend))
            {
                SPUGHoleViewObj.PrintExplColorLegend(gr, rect, _Project, _ProjectPrintManager.TextSize, ref _LegendBottom);
            }

            // Show tie legend
            if (_Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.TieLegend))
            {
                // The tie legend line weight defaults to 1. It takes the line weight of the layer
                // with ID 8 when the project has a layer manager and that layer exists.
                var lineWeight = 1F;

                if (_Project?.LayerManager != null)
                {
                    var layer = _Project.LayerManager.LayerByID(8);

                    if (layer != null)
                    {
                        lineWeight = layer.LineWeight;
                    }
                }
                SPTieLegend.PrintTieLegend(_Project,
                                           gr,
                                           rect,
                                           _ProjectPrintManager.BlackAndWhite,
                                           lineWeight,
                                           _ProjectPrintManager.TextSize);
            }

            // Show Coordinate Legend
            if (_Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.CoordinateAxes))
            {
                // The axes are drawn last and are given the logo height together with the
                // black-and-white setting.
                glControl1.PrintAxes(gr, rect, _ProjectPrintManager.BlackAndWhite, _ProjectPrintManager.LogoHeight);
            }
        }

        // Renders legend and other secondary (non-geometrical) items
        private void AfterRender(EVLibrary.EVOpenGLControl glControl)
        {
            // Resets the shared legend offset once per render. AfterRender_HoleLegend sets its own
            // starting value, and the colour legend handlers continue from whatever value they
            // find.
            _LegendBottom = 0;
        }

        /// <summary>
        /// Starts the screen legend stack 50 pixels down and draws the hole legend, leaving
        /// _LegendBottom below it. AfterRender_HoleColorLegend and AfterRender_ExplColorLegend read
        /// this value without resetting it, so their legends stack underneath when they run after
        /// this handler.
        /// </summary>
        private void AfterRender_HoleLegend(EVLibrary.EVOpenGLControl glControl)
        {
            // Render legend background
            _LegendBottom = 50;

            // Show hole legend
            if ((_Project != null) &&
                _Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleLegend))
            {
                SPUGHoleViewObj.DrawHoleLegend(_Project, glControl1, ref _LegendBottom);
            }
        }

        private void AfterRender_HoleColorLegend(EVLibrary.EVOpenGLControl glControl)
        {
            // Show hole colour legend
            if ((_Project != null) &&
                _Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleColorLegend))
            {
                // Continues from the current _LegendBottom and moves it further down for any
                // legend drawn after this one.
                SPUGHoleViewObj.DrawHoleColorLegend(_Project, glControl1, ref _LegendBottom);
            }
        }

        private void AfterRender_ExplColorLegend(EVLibrary.EVOpenGLControl glControl)
        {
            // Show explosive colour legend
            if ((_Project != null) &&
                _Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.ExplColorLegend))
            {
                SPUGHoleViewObj.DrawExplColorLegend(_Project, glControl1, ref _LegendBottom);
            }
        }

        private void MnuToolsConvertSelectedToPoints_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // Converts the selection to points and redraws. The true argument is passed through to
            // ConvertToPoints unchanged.
            _Project.ConvertToPoints(true);
            _Project.RefreshViews();
        }

        private void MnuToolsConvertSelectedToGroupOfPoints_ItemClick(object       sender,
                                                                      DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // Groups the selected points into one entity and redraws.
            _Project.GroupPoints(true);
            _Project.RefreshViews();
        }

        private void MnuToolsConvertSelectedToPolyline_ItemClick(
           object                         sender,
           DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // FormPolyline builds either an open line or a closed polygon from the selection,
            // depending on the PolylineClassType value; this handler uses Line.
            _Project.FormPolyline(EVLibrary.PolylineClassType.Line, true);
            _Project.RefreshViews();
        }

        private void MnuToolsConvertSelectedToPolygon_ItemClick(object       sender,
                                                                DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // Uses the same FormPolyline call as the polyline handler, with Polygon as the class
            // type.
            _Project.FormPolyline(EVLibrary.PolylineClassType.Polygon, true);
            _Project.RefreshViews();
        }

        private void MnuToolsConvertSelectedDummyHolesToHoles_ItemClick(object       sender,
                                                                        DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // Converts selected dummy holes to holes and redraws; ConvertToDummy below does the
            // reverse.
            _Project.ConvertToHole();
            _Project.RefreshViews();
        }

        private void MnuToolsConvertHolesToDummyHoles_ItemClick(object       sender,
                                                                DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            _Project.ConvertToDummy();
            _Project.RefreshViews();
        }

        private void mnuToolsConvertHolesToPolylines_ItemClick(object       sender,
                                                               DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // Converts the selected holes to polylines and redraws.
            _Project.ConvertSelectedHolesToPolylines();
            _Project.RefreshViews();
        }

        private void MnuToolsConvertCirclesToPolygons_ItemClick(
           object                         sender,
           DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // Converts circles to polygons and redraws; the true argument is passed through
            // unchanged.
            _Project.ConvertCirclesToPolygons(true);
            _Project.RefreshViews();
        }

        private void MnuToolsConvertPolygonsToPolylines_ItemClick(object       sender,
                                                                  DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            _Project.ConvertPolygonsToPolylines();
            _Project.RefreshViews();
        }

        private void MnuToolsConvertPolylinesToPolygons_ItemClick(object       sender,
                                                                  DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            _Project.ConvertPolylinesToPolygons();
            _Project.RefreshViews();
        }

        private void MenuToolsConvertLineToHole_ItemClick(object       sender,
                                                          DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // This handler and the two composite conversions below invalidate INVLD_LAYERS before
            // refreshing. The other conversions in this region only call RefreshViews.
            _Project.ConvertLinesToHoles();
            _Project.Invalidate(EVLibrary.SPInvalidationSet.INVLD_LAYERS);
            _Project.RefreshViews();
        }

        private void mnuToolsConvertCompositeToPolyline_ItemClick(object       sender,
                                                                  DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }
            // Converts composite entities to polylines, then invalidates layers and refreshes,
            // like the line-to-hole conversion.
            _Project.ConvertCompositeToPolylines();
            _Project.Invalidate(EVLibrary.SPInvalidationSet.INVLD_LAYERS);
            _Project.RefreshViews();
        }

        private void mnuToolsConvertPolylinesToComposite_ItemClick(object       sender,
                                                                   DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // The reverse of the composite-to-polyline conversion, followed by the same layer
            // invalidation and refresh.
            _Project.ConvertPolylinesToComposite();
            _Project.Invalidate(EVLibrary.SPInvalidationSet.INVLD_LAYERS);
            _Project.RefreshViews();
        }
        #endregion

        #region Menu Tools/Products

        /// <summary>
        /// Reloads the resource data and then invalidates the pick lists so they are rebuilt from
        /// it. The cast to RMResourceMgr is a direct cast, so it throws if Resources holds another
        /// type. Nothing happens without a project or without a BlastContext.Context.
        /// </summary>
        private void MnuToolsProductsReadFreshData_ItemClick(object       sender,
                                                             DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if ((_Project == null) || (BlastContext.Context == null))
            {
                return;
            }

            ((RMResourceMgr)BlastContext.Context.Resources).RefreshResources();
            BlastContext.Context.PickLists.InvalidateLists();
        }

        /// <summary>
        /// Refreshes the cache of the RMLibraryMgr database interface, then invalidates the pick
        /// lists. It has the same project and context guard as the read-fresh-data handler.
        /// </summary>
        private void MnuToolsProductsRefreshAvailable_ItemClick(object       sender,
                                                                DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if ((_Project == null) || (BlastContext.Context == null))
            {
                return;
            }

            (RMLibraryMgr.Instance.DatabaseInterface as RMXMLInterface).RefreshCache();
            BlastContext.Context.PickLists.InvalidateLists();
        }

        #endregion

        #region Menu Tools/General

        private void MnuToolsGeneralCreateCentreOfMass_ItemClick(object       sender,
                                                                 DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // Adds a centre of gravity for all polygons or only the selected ones, as chosen in
            // the dialog. Nothing happens if the dialog is cancelled.
            if (frmAllOrSelectedDlg.Execute(this,
                                            out var allbHoles,
                                            Properties.strResources.stAllOrSelectedPolygons,
                                            Properties.strResources.stPolygons,
                                            false))
            {
                _Project.AddCentreOfGravity(allbHoles);
            }
        }

        private void MnuToolsGeneralExpandPolygon_ItemClick(object       sender,
                                                            DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // The dialog returns the distance, the line angle and the side, and all three go
            // unchanged to ExpandPolygon. Nothing happens on cancel.
            if (frmExpandPolygonDlg.Execute(this,
                                            out var distance,
                                            out var lineAngle,
                                            out var holeSide))
            {
                _Project.ExpandPolygon(distance, lineAngle, holeSide);
            }
        }

        private void MnuToolsGeneralMoveCopyEntities_ItemClick(object       sender,
                                                               DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // The dialog returns an offset and a copy flag. MoveCopyEntities moves the entities by
            // delta, or copies them when copy is true.
            if (frmMoveCopyEntitiesDlg.Execute(this,
                                               out var delta,
                                               out var copy))
            {
                _Project.MoveCopyEntities(delta,
                                          copy);
            }
        }

        #endregion

        #region Menu Tools/Ties

        private void MnuToolsTiesShowPalette_ItemClick(object       sender,
                                                       DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }
        }

        private void MnuToolsTiesFlipSelectedTies_ItemClick(object       sender,
                                                            DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // Flips the selected ties and redraws.
            _Project.FlipSelectedTies();
            _Project.RefreshViews();
        }

        private void MnuToolsTiesDeleteTieup_ItemClick(object       sender,
                                                       DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // Deletes tie-ups on all or selected items, then redraws and sets the status text
            // after the refresh.
            if (frmAllOrSelectedDlg.Execute(this,
                                            out var allbHoles,
                                            Properties.strResources.stDeleteTieUpSelection,
                                            Properties.strResources.stTies,
                                            false))
            {
                _Project.DeleteTieUp(allbHoles);
                _Project.RefreshViews();
                SetStatus(Properties.strResources.stAfterDeleteTieUp);
            }
        }

        #endregion

        #region Menu Tools/Report Designer

        /// <summary>
        /// Takes a snapshot of the drawing window into a temp file, hands its name to the project,
        /// and opens the report editor. PrintOptions.OpenGlControlSize is recorded before the
        /// project check, so it is set even when no project is loaded. If the snapshot fails, the
        /// error is logged and an empty filename is passed instead, so the editor still opens.
        /// </summary>
        private void mnuToolsReportDesigner_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            PrintOptions.OpenGlControlSize = glControl1.Size;
            if ((_Project == null))
            {
                return;
            }

            // GetTempFileName returns the name of a new, unique temp file. ChangeExtension only
            // changes the string, to a name ending in .jpg, which is then used for the snapshot.
            var tempScreenFile = Path.ChangeExtension(Path.GetTempFileName(), "jpg");

            try
            {
                SaveScreenBitmapToFile(tempScreenFile);
                AppUtils.LogInfo("Saving screen bitmap: " + tempScreenFile);
            }
            catch (Exception ex)
            {
                AppUtils.LogError("Error saving screen bitmap: " + ex.Message);
                tempScreenFile = "";
            }

            try
            {
                // The report editor reads the snapshot through MainWindowBitmapFilename. This is
                // the empty string when saving failed.
                _Project.MainWindowBitmapFilename = tempScreenFile;
                frmReportEditorDlg.Execute(this, _Project);
            }
            finally
            {
                // The editor dialog is modal, so it has returned before the file is deleted. With
                // an empty filename, File.Exists is false and nothing is deleted.
                SafeDelete(tempScreenFile);
            }
        }

        /// <summary>
        /// Gets a 1000 wide jpeg snapshot (scaled proportionally) of the drawing window and returns it in a memory stream
        /// </summary>
        /// <returns></returns>
        private MemoryStream GetScreenSnapShot()
        {
            // Fixes the width at 1000. The height comes from the control's aspect ratio, so the
            // 600 passed here does not set the image height.
            return GetScreenSnapShot(1000, 600);
        }

        /// <summary>
        /// Gets a jpeg snapshot (scaled proportionally) of the drawing window and returns it in a memory stream
        /// </summary>
        /// <param name="width"></param>
        /// <param name="defaultHeight">Non-Zero Control (CP2-7171)</param>
        /// <returns></returns>
        private MemoryStream GetScreenSnapShot(int width, int defaultHeight)
        {
            // The JPEG is written into this stream and the stream is returned open. After Save its
            // position is at the end of the data, so a reader must seek to 0 before reading.
            var ms = new MemoryStream();

            using (var original = glControl1.GetScreenBitmap())
            {
                // The height keeps the control's aspect ratio. For example, a 1000 width and an
                // 800x600 control give 1000*600/800 = 750. A zero control width would make that a
                // division by zero, so the form's own Height is used instead.
                var resizeWidth  = width;
                // Non-Zero Control (CP2-7171)
                var resizeHeight = glControl1.Width == 0 ? Height : Convert.ToInt32(width * glControl1.Height / (double)glControl1.Width);

                using (var resizedCopy = new Bitmap(resizeWidth, resizeHeight))
                {
                    using (var graphics = Graphics.FromImage(resizedCopy))
                    {
                        // Scales the whole captured bitmap into the whole resized bitmap, so the
                        // image is resampled to width by the computed height.
                        graphics.DrawImage(
                                           original,
                                           new RectangleF(0, 0, resizedCopy.Width, resizedCopy.Height),
                                           new RectangleF(0, 0, original.Width, original.Height),
                                           GraphicsUnit.Pixel);

                        resizedCopy.Save(ms, ImageFormat.Jpeg);
                    }
                }
            }

            return ms;
        }

        /// <summary>
        /// Captures the drawing window, scales it to 1000 pixels wide and saves it to filename in
        /// BMP format. It is called by the report designer handler, which catches anything it
        /// throws.
        /// </summary>
        private void SaveScreenBitmapToFile(string filename)
        {
            // The height is computed before the capture, using the same aspect-ratio rule as
            // GetScreenSnapShot. For example, a 1200x900 control gives 1000*900/1200 = 750. A zero
            // control width falls back to the form's Height.
            const int width = 1000;
            // Non-Zero Control (CP2-7171)
            var height = glControl1.Width == 0 ? Height : Convert.ToInt32(width * glControl1.Height / (double)glControl1.Width);

            using (var original = glControl1.GetScreenBitmap())
            {
                var resizeWidth  = width;
                var resizeHeight = height;

                using (var resizedCopy = new Bitmap(resizeWidth, resizeHeight))
                {
                    using (var graphics = Graphics.FromImage(resizedCopy))
                    {
                        graphics.DrawImage(original,
                                           new RectangleF(0,
                                                          0,
                                                          resizedCopy.Width,
                                                          resizedCopy.Height),
                                           new RectangleF(0,
                                                          0,
                                                          original.Width,
                                                          original.Height),
                                           GraphicsUnit.Pixel);

                        // The resized copy is written to disk while the graphics object and
                        // bitmaps are still alive; the using blocks dispose them afterwards.
                        resizedCopy.Save(filename, ImageFormat.Bmp);
                    }
                }
            }
        }


        /// <summary>
        /// Deletes the file if it exists and swallows any exception, for example a file still
        /// locked by a reader. Deleting is best effort and never makes the caller fail.
        /// </summary>
        private void SafeDelete(string filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion


        #region Menu Tools/EBS

        private void mnuToolsEbsAdjustIntervals_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // AdjustIntervals receives this form, likely as the owner of any dialog it opens, and
            // changes the project's EBS intervals. The views are refreshed afterwards so the new
            // timing shows.
            _Project.EBSUtils.AdjustIntervals(this);

            _Project.RefreshViews();
        }

        private void mnuToolsEbsAddSubtractTimes_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // Works like the interval adjustment: the form is passed to AddSubtractTime, and the
            // views are refreshed afterwards.
            _Project.EBSUtils.AddSubtractTime(this);

            _Project.RefreshViews();
        }
        #endregion
    }
}
