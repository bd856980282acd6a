/*
 * Holds the main form's handlers for redo, the palette dock, print passes, View menu windows, file
 * drag-and-drop and the loading-rule tools. Most handlers read and change the shared _Project and
 * the main GL control glControl1, and return early when no project is open. Each secondary window
 * is kept in its own field and created on the first click. Creation gives it the main form as
 * owner, registers it with FloatingWindowManager and attaches it to the project as a view. Later
 * clicks reuse that instance. Printing runs in three passes: BeforePrintRenderBeta,
 * PrintRenderBeta for entities, then AfterPrintRenderBeta for overlays, legends and the summary
 * block.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using OpenTK;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.ShotPlus.Properties;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Forms;
using Galmevo.SPReporting;

namespace Galmevo.ShotPlus 
{
    public partial class SPMainForm : XtraForm, System.ComponentModel.ISynchronizeInvoke, INotifyObserver
        , IProgressStatusControl
        , Galmevo.SPCommon.Classes.IHasToolManager
    {
        #region Event handlers

        /// <summary>
        /// Clears the selection before redoing, then refreshes the views. It posts two
        /// notifications so that listeners for baseline or monitor changes and for entity add or
        /// delete re-read the project, and finally marks the document modified.
        /// </summary>
        private void mnuEditRedo_ItemClick(object sender, ItemClickEventArgs e)
        {
            _Project.SelectNone();
            _Project.UndoManager.Redo();
            _Project.RefreshViews();
            NotificationMgr.PostNotification(new NotifyBaselineOrMonitorChanged());
            NotificationMgr.PostNotification(new NotificationAddDeleteEntity());
            SetModified();
        }

        private void dockISPalette_DockChanged(object sender, EventArgs e)
        {
            // Lays the palette out vertically only when it is docked to the left or right edge;
            // top, bottom and floating docks use the horizontal layout.
            ucISPalette1.VerticalMode = this.dockISPalette.Dock == DevExpress.XtraBars.Docking.DockingStyle.Left 
                || this.dockISPalette.Dock == DevExpress.XtraBars.Docking.DockingStyle.Right;
            if (dockISPalette.Dock == DevExpress.XtraBars.Docking.DockingStyle.Float)
            {
                // A floating palette is sized from its own content: 5 pixels wider than it needs,
                // and taller by the panel header height. For example, a needed width of 200 and
                // height of 300 gives 205 by 300 plus DOCK_PANEL_HEADER_HEIGHT.
                dockISPalette.FloatSize = new Size(ucISPalette1.NecessaryWidth() + 5, ucISPalette1.NecessaryHeight() + DOCK_PANEL_HEADER_HEIGHT);
            }
        }

        private void dockManager1_Sizing(object sender, DevExpress.XtraBars.Docking.SizingEventArgs e)
        {

        }

        /// <summary>
        /// Prints entities in two passes over entityOwner.Entities(): first those whose
        /// PrintFirst() is true, then all the rest, so the second group is drawn over the first.
        /// Both passes skip entities with a null layer or a hidden layer, so those never print.
        /// </summary>
        public void PrintRenderBeta(Graphics gr, Rectangle marginBounds, IScalePrintViewport viewport, IEntityOwner entityOwner, float pixelPerM)
        {
            // Print the holes and miscellaneous objects
            foreach (BaseEntity entity in entityOwner.Entities().Where(x => x.Layer != null && x.Layer.Visible && x.PrintFirst()))
            {
                entity.PrintRender(gr, marginBounds, viewport, pixelPerM);
            }

            //Expects holes to be printed before entities that drape over holes

            foreach (var legacyEntity in entityOwner.Entities().Where(x => x.Layer != null && x.Layer.Visible && !x.PrintFirst()))
            {
                legacyEntity.PrintRender(gr, marginBounds, viewport, pixelPerM);
            }
        }

        /// <summary>
        /// Pre-entity print pass; it draws nothing and returns at once.
        /// </summary>
        public void BeforePrintRenderBeta(Graphics gr, RectangleF rect, IScalePrintViewport viewport, float textSize,
                                      int logoHeight, bool screenPrint, int startY) { return; }

        /// <summary>
        /// Post-entity print pass that draws overlays on top of the entities, each one gated by its
        /// HoleVisibilityMgr flag. The summary block at the end is printed whatever the flags are.
        /// </summary>
        public void AfterPrintRenderBeta(Graphics gr, RectangleF rect, IScalePrintViewport viewport, float textSize,
                                      int logoHeight, bool screenPrint, int startY)
        {
            // Print the grid lines
            if (_Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Grid))
                glControl1.PrintGrid(gr, rect, glControl1);

            // Print the hole color legend
            if (_Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleColorLegend))
            {
                // startY is passed by ref, so each legend moves it past what it drew, and the
                // extra 50 leaves a gap before the next one. For example, startY 100, a colour
                // legend that ends at 300, plus 50, puts the state legend at 350.
                SPHoleViewObj.PrintRenderHoleLegend(gr, rect, _Project, viewport.BlackAndWhite, textSize, screenPrint, ref startY);
                startY += 50;
            }
            if (_Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.HoleStateLegend))
            {
                SPHoleViewObj.PrintRenderHoleStateLegend(gr, rect, viewport.BlackAndWhite, textSize, screenPrint, ref startY);
                startY += 50;
            }
            if (_Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.FlagsLegend))
            {
                SPHoleViewObj.PrintRenderHoleFlagsLegend(gr, rect, _Project, viewport.BlackAndWhite, textSize, screenPrint, ref startY);
                startY += 50;
            }

            // Print the tie line color legend
            if (_Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.TieLegend))
            {
                // The tie legend line weight falls back to 1.0 when there is no layer manager or
                // no ties layer.
                var lineWeight = 1.0f;
                // Otherwise it is scaled from the ties layer's weight: 1.5 + (w - 1) * 0.5, so a
                // weight of 1 gives 1.5 and a weight of 3 gives 2.5. This legend takes no startY
                // and does not move it.
                if (_Project?.LayerManager != null && _Project.LayerManager.LayerByID((int)LayerID.Ties) is { } layer)
                    lineWeight = 1.5f + (layer.LineWeight - 1) * 0.5f;
                SPTieLegend.PrintTieLegend(_Project, gr, rect, viewport.BlackAndWhite, lineWeight, textSize, screenPrint);
            }

            // Print the axes
            if (_Project.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Axes))
                glControl1.PrintAxes(gr, rect, viewport.BlackAndWhite, logoHeight);

            // Print the bottom area containing total volume calc, notes etc
            new SPSummaryBlock(_Project).Print(gr, rect);
        }

        #endregion

        #region AddIn Implementation

        #endregion

        #region Private routines
        private void mnuView_Popup(object sender, EventArgs e)
        {
            // Syncs the menu check mark with the control's current draw order each time the View
            // menu opens.
            mnuReverseDrawOrder.Checked = glControl1.ReverseDrawOrder;

        }

        private void mnuViewAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project != null)
            {
                // Makes every layer and every hole visible; nothing happens when no project is
                // open.
                _Project.LayerManager.ShowAll();
                _Project.HoleVisibilityMgr.ShowAllHoles();
                _Project.RefreshViews();
            }
        }

        private void mnuReverseDrawOrder_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Flips the draw order, mirrors it on the menu check, and invalidates the control so
            // it repaints in the new order.
            glControl1.ReverseDrawOrder = !glControl1.ReverseDrawOrder;
            this.mnuReverseDrawOrder.Checked = glControl1.ReverseDrawOrder;
            glControl1.Invalidate();
        }

        private void mnuViewHorizontalSlice_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // First click builds the slice window. It is shown before it is attached and
            // initialised, and its Viewer (not the form) is attached to the project.
            if (_HorizontalSliceView == null)
            {
                _HorizontalSliceView = new frmHorizontalSliceView();
                _HorizontalSliceView.Owner = this;
                _HorizontalSliceView._ParentWindow = glControl1;
                _HorizontalSliceView.DataOwner = _Project;
                _HorizontalSliceView.Show(this);
                FloatingWindowManager.AddWindow(_HorizontalSliceView);
                _Project.AttachView(_HorizontalSliceView.Viewer);
                _HorizontalSliceView.InitialiseView();
                // Invalidating layer properties before RefreshViews makes the refresh push the
                // current layer visibility into the new view.
                _Project.Invalidate(SPInvalidationSet.INVLD_LAYERPROPS);  // This is to force the loading of new layer visibility settings to the slice view
                _Project.RefreshViews();
                _HorizontalSliceView.ZoomAll();
                // Asks for an immediate repaint of the slice window's GL control once it has been
                // zoomed to fit.
                NotificationMgr.PostNotification(new NotifyImmediateRefreshGLControl(_HorizontalSliceView.Viewer as EVOpenGLControl));
            }
            else
            {
                // Later clicks reuse the stored window and only show it again if it is hidden; no
                // setup is repeated.
                if (!_HorizontalSliceView.Visible)
                    _HorizontalSliceView.Show(this);
            }
        }

        private void mnuFrontRow_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            if (_RowView == null)
            {
                // The row view attaches the form itself as the view, not a Viewer. It gets the
                // project through Blast after it is attached, and it is neither initialised nor
                // zoomed.
                _RowView = new frmRowView();
                _RowView.Owner = this;
                _RowView._ParentWindow = glControl1;
                _RowView.Show(this);
                FloatingWindowManager.AddWindow(_RowView);
                _Project.AttachView(_RowView);
                _RowView.Blast = _Project;
                _Project.Invalidate(SPInvalidationSet.INVLD_LAYERPROPS);  // This is to force the loading of new layer visibility settings to the slice view
                _Project.RefreshViews();
            }
            else
            {
                if (!_RowView.Visible)
                    _RowView.Show(this);
            }
        }

        private void mnuViewBurdenCheckView_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // Created like the row view, through Blast with the form attached as the view.
            if (_BurdenCheckView == null)
            {
                _BurdenCheckView = new frmBurdenCheckView();
                _BurdenCheckView.Owner = this;
                _BurdenCheckView._ParentWindow = glControl1;
                _BurdenCheckView.Show(this);
                FloatingWindowManager.AddWindow(_BurdenCheckView);
                _Project.AttachView(_BurdenCheckView);
                _BurdenCheckView.Blast = _Project;
                _Project.Invalidate(SPInvalidationSet.INVLD_LAYERPROPS);  // This is to force the loading of new layer visibility settings to the slice view
                _Project.RefreshViews();
            }
            else
            {
                if (!_BurdenCheckView.Visible)
                    _BurdenCheckView.Show(this);
                // Unlike most other views, re-opening this window also invalidates layer
                // properties and refreshes, so its layer visibility is reloaded on every click,
                // even when it is already visible.
                _Project.Invalidate(SPInvalidationSet.INVLD_LAYERPROPS);  // This is to force the loading of new layer visibility settings to the slice view
                _Project.RefreshViews();
            }
        }

        private void mnuViewFrontRowVolumeView_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            if (_FrontRowBurdenView == null)
            {
                // Same create-or-reshow pattern as the burden check view, including the layer
                // reload on every later click.
                _FrontRowBurdenView = new frmFrontRowBurdenView();
                _FrontRowBurdenView.Owner = this;
                _FrontRowBurdenView._ParentWindow = glControl1;
                _FrontRowBurdenView.Show(this);
                FloatingWindowManager.AddWindow(_FrontRowBurdenView);
                _Project.AttachView(_FrontRowBurdenView);
                _FrontRowBurdenView.Blast = _Project;
                _Project.Invalidate(SPInvalidationSet.INVLD_LAYERPROPS);  // This is to force the loading of new layer visibility settings to the slice view
                _Project.RefreshViews();
            }
            else
            {
                if (!_FrontRowBurdenView.Visible)
                    _FrontRowBurdenView.Show(this);
                _Project.Invalidate(SPInvalidationSet.INVLD_LAYERPROPS);  // This is to force the loading of new layer visibility settings to the slice view
                _Project.RefreshViews();
            }
        }

        private void mnuViewFlyThru_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            if (_FlyThroughView == null)
            {
                // Set up like the slice view, except that the form itself is attached to the
                // project and no immediate-refresh notification is posted.
                _FlyThroughView = new frmFlyThroughView();
                _FlyThroughView.Owner = this;
                _FlyThroughView._ParentWindow = glControl1;
                _FlyThroughView.DataOwner = _Project;
                _FlyThroughView.Show(this);
                FloatingWindowManager.AddWindow(_FlyThroughView);
                _Project.AttachView(_FlyThroughView);
                _FlyThroughView.InitialiseView();
                _Project.Invalidate(SPInvalidationSet.INVLD_LAYERPROPS);  // This is to force the loading of new layer visibility settings to the slice view
                _Project.RefreshViews();
                _FlyThroughView.ZoomAll();
            }
            else
            {
                if (!_FlyThroughView.Visible)
                    _FlyThroughView.Show(this);
            }
        }

        private void mnuCalculationsExceptions_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            if (_AnalyticsView == null)
            {
                // Follows the slice view sequence exactly: DataOwner, show, attach Viewer,
                // initialise, reload layers, zoom all, then request an immediate GL repaint.
                _AnalyticsView = new frmAnalyticsView();
                _AnalyticsView.Owner = this;
                _AnalyticsView._ParentWindow = glControl1;
                _AnalyticsView.DataOwner = _Project;
                _AnalyticsView.Show(this);
                FloatingWindowManager.AddWindow(_AnalyticsView);
                _Project.AttachView(_AnalyticsView);
                _AnalyticsView.InitialiseView();
                _Project.Invalidate(SPInvalidationSet.INVLD_LAYERPROPS);  // This is to force the loading of new layer visibility settings to the slice view
                _Project.RefreshViews();
                _AnalyticsView.ZoomAll();
                NotificationMgr.PostNotification(new NotifyImmediateRefreshGLControl(_AnalyticsView.Viewer as EVOpenGLControl));
            }
            else
            {
                if (!_AnalyticsView.Visible)
                    _AnalyticsView.Show(this);
            }
        }

        private void mnuViewBullseye_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            if (_BullseyeView == null)
            {
                // The bullseye window has no parent GL window and is not attached as a project
                // view. It only receives the project through Blast and is repainted with
                // Invalidate.
                _BullseyeView = new frmBullseyeView();
                _BullseyeView.Owner = this;
                _BullseyeView.Show(this);
                FloatingWindowManager.AddWindow(_BullseyeView);
                _BullseyeView.Blast = _Project;
                _BullseyeView.Invalidate();
            }
            else
            {
                if (!_BullseyeView.Visible)
                    _BullseyeView.Show(this);
            }
        }

        private void mnuViewRowCheckView_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            if (_RowCheckView == null)
            {
                // Same sequence as the slice view, without the immediate-refresh notification.
                _RowCheckView = new frmRowCheckView();
                _RowCheckView.Owner = this;
                _RowCheckView._ParentWindow = glControl1;
                _RowCheckView.DataOwner = _Project;
                _RowCheckView.Show(this);
                FloatingWindowManager.AddWindow(_RowCheckView);
                _Project.AttachView(_RowCheckView.Viewer);
                _RowCheckView.InitialiseView();
                _Project.Invalidate(SPInvalidationSet.INVLD_LAYERPROPS);  // This is to force the loading of new layer visibility settings to the slice view
                _Project.RefreshViews();
                _RowCheckView.ZoomAll();
            }
            else
            {
                if (!_RowCheckView.Visible)
                    _RowCheckView.Show(this);
            }
        }

        private void mnuViewSectionView_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            if (_SectionView == null)
            {
                // Same sequence as the slice view, except that it does not zoom to fit after the
                // refresh.
                _SectionView = new frmSectionView();
                _SectionView.Owner = this;
                _SectionView._ParentWindow = glControl1;
                _SectionView.DataOwner = _Project;
                _SectionView.Show(this);
                FloatingWindowManager.AddWindow(_SectionView);
                _Project.AttachView(_SectionView.Viewer);
                _SectionView.InitialiseView();
                _Project.Invalidate(SPInvalidationSet.INVLD_LAYERPROPS);  // This is to force the loading of new layer visibility settings to the slice view
                _Project.RefreshViews();
                NotificationMgr.PostNotification(new NotifyImmediateRefreshGLControl(_SectionView.Viewer as EVOpenGLControl));
            }
            else
            {
                if (!_SectionView.Visible)
                    _SectionView.Show(this);
            }
        }

        private void mnuViewOverviewWindow_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            if (_OverviewWindow == null)
            {
                _OverviewWindow = new frmOverviewWindow
                {
                    Owner = this,
                    _ParentWindow = glControl1,
                    DataOwner = _Project
                };
                _OverviewWindow.Show(this);   // Form needs to be shown before it is set up
                // Subscribing to _ViewportChanged lets the overview follow later pans and zooms of
                // the main view. Because this happens only on creation, re-showing the window does
                // not add a second handler.
                glControl1._ViewportChanged += _OverviewWindow.SetViewportProperties;
                FloatingWindowManager.AddWindow(_OverviewWindow);
                _Project.AttachView(_OverviewWindow.Viewer);
                _OverviewWindow.InvalidateView();
                // The direct call copies the main viewport's current state, since no viewport
                // change has fired yet. DoEvents then processes pending messages before the final
                // repaint.
                _OverviewWindow.SetViewportProperties(glControl1);
                System.Windows.Forms.Application.DoEvents();
                _OverviewWindow.Invalidate();
            }
            else
            {
                if (!_OverviewWindow.Visible)
                    _OverviewWindow.Show(this);
            }
        }

        private void mnuViewLoading_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // Created like the other windows, but DataOwner is set after its DataViewer is
            // attached to the project.
            if (_LoadingWindow == null)
            {
                _LoadingWindow = new frmSingleHoleView();
                _LoadingWindow.Owner = this;
                _LoadingWindow.Show(this);
                FloatingWindowManager.AddWindow(_LoadingWindow);
                _Project.AttachView(_LoadingWindow.DataViewer);
                _LoadingWindow.DataOwner = _Project;
                _LoadingWindow.Invalidate();
            }
            else
            {
                // Unlike most View windows, this one toggles: a click closes it when visible and
                // shows the same instance again when hidden.
                if (_LoadingWindow.Visible)
                    _LoadingWindow.Close();
                else
                    _LoadingWindow.Show(this);
            }
        }

        private void mnuViewVolumeOverview_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // _ParentWindow is set after Show here. A later click toggles the window the same way
            // as the loading window.
            if (_VolumeOverview == null)
            {
                _VolumeOverview = new frmVolumeOverview();
                _VolumeOverview.Owner = this;
                _VolumeOverview.DataOwner = _Project;
                _VolumeOverview.Show(this);
                _VolumeOverview._ParentWindow = glControl1;
                FloatingWindowManager.AddWindow(_VolumeOverview);
                _Project.AttachView(_VolumeOverview);
                _Project.Invalidate(SPInvalidationSet.INVLD_LAYERPROPS);
                _Project.RefreshViews();
                // zoom to holes extents
                if (_Project.Holes().Any() && _VolumeOverview.Viewer is EVOpenGLControl EVOpenGLControl)
                    EVOpenGLControl.ZoomAll(new T3DRectPrism(_Project.Holes().Select(x => x.Coords)));
                else
                    _VolumeOverview.ZoomAll();
                NotificationMgr.PostNotification(new NotifyImmediateRefreshGLControl(_VolumeOverview.Viewer as EVOpenGLControl));
            }
            else
            {
                if (_VolumeOverview.Visible)
                    _VolumeOverview.Close();
                else
                    _VolumeOverview.Show(this);
            }
        }

        private void mnuVolumeOverviewTool_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The toolbar button shares the menu handler, so both toggle the same single window.
            mnuViewVolumeOverview_ItemClick(sender, e);
        }

        private void mnuViewCollarsOnly_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;
            // Clears every hole-data visibility setting first, so only the collar is switched on
            // afterwards.
            _Project.HoleVisibilityMgr.ClearAllHoleData();
            _Project.HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.HoleCollar, true);
            _Project.RefreshViews();
        }

        private void frmMainForm_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts any dragged data as a copy; what is actually dropped is filtered in
            // DragDrop.
            e.Effect = DragDropEffects.Copy;
        }

        private void frmMainForm_DragDrop(object sender, DragEventArgs e)
        {
            var _filesDropped = (string[])e.Data.GetData(DataFormats.FileDrop);
            // Only a drop of exactly one item is handled; dropping several files does nothing.
            if (_filesDropped != null && _filesDropped.Length == 1)
            {
                var filename = _filesDropped[0];

                if (System.IO.File.Exists(filename)) //means its a file not a folder
                {
                    // The extension is upper-cased, so matching ignores case: "plan.dxf" and
                    // "PLAN.DXF" both import as DXF.
                    var extension = System.IO.Path.GetExtension(filename).ToUpper();
                    // A project file opens only when CheckSave returns more than 0. Otherwise the
                    // drop falls through to the import branch, where no extension matches, so
                    // nothing happens.
                    if ((extension == ".SPF" || extension == ".SP2")
                        && CheckSave() > 0)
                    {
                        this._FileName = filename;
                        OpenFile();
                    }
                    else if (_Project != null)
                    {
                        if (extension == ".DXF")
                        {
                            ImportDXF(filename);
                        }
                        else if (extension == ".IKN")
                        {
                            ImportIKN(filename);
                        }

                        else if (extension == ".XML" && VersionIsProOrPrem() == true) // the open file was an xml file so lets assume it is global platform XML
                        {
                            this.ImportRhinoData(filename);
                        }
                    }
                }
            }
        }

        private void mnuToolsAutoloadingEdit_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;
            // Each rule handler calls UndoStateChanged after changing the project. Reapply does so
            // only when its dialog is confirmed.
            _Project.EditRules();
            UndoStateChanged();
        }

        private void mnuToolsAutoLoadingInitiationRules_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        private void mnuToolsAutoloadingClear_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;
            _Project.ClearRules();
            UndoStateChanged();
        }

        private void mnuToolsAutoLoadingApply_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            _Project.ShowConflictWaterWarning(this, -1);
            // The clicked link's item name picks the scope. The "btnApplyHoles" link applies rules
            // only to the current item selection from GetItemSelection.
            if (((BarButtonItemLink)e.Link).Item.Name == "btnApplyHoles")   // Visible Layering options "Apply Loading Rules"
                _Project.ApplyRulesEx(GetItemSelection());
            else                                                            // Design layering option "Apply Loading Rules"
                _Project.ApplyRules();
            UndoStateChanged();
        }

        private void mnuToolsApplyInitRules_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;
            _Project.ApplyInitRules();
            UndoStateChanged();
        }

        private void mnuToolsLoadingReapply_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
                return;

            // The conflict warning is shown before the scope dialog, so it appears even if the
            // dialog is then cancelled.
            _Project.ShowConflictWaterWarning(this, -1);
            ItemSelection sel = default;
            bool inclManuallyAddedHoles = false;
            // The dialog starts from the current selection and returns the chosen scope in sel and
            // whether manually added holes are included. When it returns false, nothing is
            // reapplied.
            if (frmAllOrVisibleOrSelectedDlg.Execute(this, ref sel, ref inclManuallyAddedHoles, StrResources.stReapplyLoadingRules
                , StrResources.stHoles, StrResources.stIncludeManuallyHoles, GetItemSelection(), true))
            {
                int appliedCount, overwriteCount, count, unprogrammableEBSDetCount;
                _Project.ReapplyRules(sel, inclManuallyAddedHoles, out appliedCount, out overwriteCount, out count, out unprogrammableEBSDetCount);
                // ReapplyRules reports four counts through out parameters. The warning message,
                // with four values, is used only when some unprogrammable EBS detonators were
                // counted; otherwise the information message shows three values.
                if (unprogrammableEBSDetCount > 0)
                    XtraMessageBox.Show(String.Format(StrResources.stApplyRulesResultWithUnprogrammedEBSInitiators, overwriteCount, appliedCount, unprogrammableEBSDetCount, count),
                                    StrResources.stResults, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    XtraMessageBox.Show(String.Format(StrResources.stApplyRulesResult, overwriteCount, appliedCount, count),
                                    StrResources.stResults, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Quantities are invalidated because reapplying loading changes them, and the
                // refresh after it picks up the new values.
                _Project.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
                _Project.RefreshViews();
                UndoStateChanged();
            }
        }

        /// <summary>
        /// Deletes holes and objects added after a specific blasting time
        /// </summary>
        /// <param name="fromTimeTag"></param>
        /// <returns></returns>
        public int UpdateBlasting(double fromTimeTag, bool asImproved = false)
        {
            int removed;
            // Removal is done by cEntityOwners.UpdateBlasting, which reports the count removed and
            // receives asImproved unchanged. The form then refreshes, zooms to all and updates the
            // undo state before returning that count.
            ShotPlus.Class.cEntityOwners.UpdateBlasting(_Project, fromTimeTag, out removed, asImproved);
            _Project.RefreshViews();
            _Project.ZoomAll();        
            UndoStateChanged();
            return removed;
        }

        #endregion

    }
}
