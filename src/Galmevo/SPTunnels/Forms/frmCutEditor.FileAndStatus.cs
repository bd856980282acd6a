/*
 * Runs the cut editor's file lifecycle and status bar: it creates, opens, saves and closes the
 * project held in _CutDesign, and it keeps toolbar layout, dock layout and the recent-file list in
 * user data. NewFile and OpenFile each build an SPTCutOwner, attach the layer manager, graphics
 * control and thumbnail viewer to it, register it with NotificationMgr, and hand it to the tool
 * manager, palette and custom-data view; ReleaseProject undoes that wiring. A null _CutDesign
 * means no project is open, and the UI update methods test for that first. The project's IsDirty
 * flag drives the Modified label and the Save item, and CheckSave asks the user before unsaved
 * changes are dropped. Notification routes broadcast messages to the status bar, layer combo,
 * graphics control and EBS hole chart.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using global::Galmevo.EVLibrary;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary.Forms;
using Galmevo.SPCommon;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Properties;
using QuateLio;
using Galmevo.WinForms;

namespace Galmevo.SPTunnels.Forms
{
    public partial class frmCutEditor : XtraForm, IFormTranslationCheck, INotifyObserver
    {
        /// <summary>
        /// Attach hole visibility toggle actions to the hole visibility menu items in mnuView
        /// </summary>
        void AttachHoleVisibilityMenuItems()
        {
            // With no project there is no HoleVisibilityMgr to bind, so the menu items are left
            // unbound. NewFile and OpenFile call this after creating each new project, because a
            // fresh project has its own visibility manager and ReleaseProject detaches the old
            // one.
            if (_CutDesign == null)
                return;
            // Each call pairs one visibility type with its View menu item, so that item toggles
            // that overlay for the current project.
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.HoleLegend, mnuViewHoleLegend);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.TieLegend, mnuViewTieLegend);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.HoleLabels, mnuViewHoleLabels);
            // The timing overlays (surface, inhole, delay numbers, sequence and deck sequence) are
            // bound next, each to its own item.
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.SurfaceNominal, mnuViewTimingSurface);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.InholeNominal, mnuViewTimingInhole);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.InholeDelayNumbers, mnuViewTimingDelay);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.Sequence, mnuViewTimingSequence);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.ChargeSequence, mnuViewDeckSequence);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.IkonDetonatorIds, mnuViewHoleIkonID);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.Angle, mnuViewHoleAngle);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.Diameter, mnuViewHoleDiameter);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.Depth, mnuViewHoleDepth);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.Bearing, mnuViewHoleBearing);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.Elevation, mnuViewHoleElevation);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.ExplosivesPerHole, mnuViewHoleExplosives);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.ExplosivesPerDeck, mnuViewExplosivesPerDeck);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.HoleDesignTrack, mnuViewHoleTrack);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.Charges, mnuViewHoleChargeTrack);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.HoleCollar, mnuViewHoleCollar);
            // Dummy holes and hole types 1 to 10 get their own items, so each hole type can be
            // hidden or shown on its own.
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.DummyHole, mnuViewHoleTypesDummyHoles);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.HoleType1, mnuViewHoleTypes1);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.HoleType2, mnuViewHoleTypes2);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.HoleType3, mnuViewHoleTypes3);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.HoleType4, mnuViewHoleTypes4);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.HoleType5, mnuViewHoleTypes5);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.HoleType6, mnuViewHoleTypes6);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.HoleType7, mnuViewHoleTypes7);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.HoleType8, mnuViewHoleTypes8);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.HoleType9, mnuViewHoleTypes9);
            _CutDesign.HoleVisibilityMgr.AttachMenuItem(SPHoleVisibilityType.HoleType10, mnuViewHoleTypes10);
        }

        public void ProjectDataChanged()
        {
            // This overload always marks the project dirty. It then refreshes the Modified label.
            // _CutDesign must be non-null here.
            _CutDesign.IsDirty = true;
            SetModified();
        }

        /// <summary>
        /// Reports modified data in shot project, dirty state as required
        /// </summary>
        public void ProjectDataChanged(bool isDirty)
        {
            // Lets a caller clear the dirty flag as well as set it, for example after data is put
            // back to its saved state.
            _CutDesign.IsDirty = isDirty;
            SetModified();
        }

        bool FinishAllEdits()
        {
            // With no tool manager there is no edit in progress, so the result is true. Otherwise
            // the tool manager's result decides, and false stops CheckSave and CloseFile.
            if (_ToolManager != null)
                return _ToolManager.FinishAllEdits();
            else
                return true;
        }

        /// <summary>
        /// Sets the main window caption to reflect the file name
        /// </summary>
        void SetFormCaption()
        {
            var version = new Version(Application.ProductVersion);

            // With no file name the caption is the bare editor title; otherwise it is "title -
            // full path", for example "Cut Editor - C:\cuts\a.cut".
            if (_FileName == "")
                Text = strResources.stCutEditorTitle;
            else
                Text = string.Format("{0} - {1}", strResources.stCutEditorTitle, _FileName);
        }

        /// <summary>
        /// Sets the main window modified status to reflect changed state of contained data
        /// </summary>
        void SetModified()
        {
            // The label is blank when no project is open or the project is clean, and shows the
            // Modified text only when a project is dirty.
            if (_CutDesign == null || !_CutDesign.IsDirty)
                barStaticItemModified.Caption = "";
            else
                barStaticItemModified.Caption = strResources.stModified;
        }

        void PopulateLayerCombo()
        {
            // _PopulatingLayers is true for the whole span in which the combo's items and
            // EditValue are changed from code, and is set back to false afterwards.
            _PopulatingLayers = true;
            // The list is cleared first so a closed project leaves an empty combo, and a reload
            // never holds layers twice.
            repositoryItemComboLayers.Items.Clear();
            if (_CutDesign != null)
            {
                // Only visible layers are listed, each wrapped with its name as display text and
                // the layer object as value.
                foreach (ILayer aLayer in _CutDesign.LayerManager.VisibleLayers)
                {
                    repositoryItemComboLayers.Items.Add(new ListItemHelper<ILayer>(aLayer.Name, aLayer));
                }
                // Selects the item whose layer is the project's default layer, so the combo shows
                // where new drawing goes.
                barLayerCombo.EditValue = ListItemHelperBase<string, ILayer>.FindHelperInList(repositoryItemComboLayers.Items, _CutDesign.LayerManager.DefaultLayer);
            }
            _PopulatingLayers = false;
        }

        /// <summary>
        /// Sets the displayed default layer to the last saved value
        /// </summary>
        void SelectDefaultLayer()
        {
            // Reselects the default layer in the current items without rebuilding the list, under
            // the same _PopulatingLayers span as PopulateLayerCombo. _CutDesign must be non-null.
            _PopulatingLayers = true;
            barLayerCombo.EditValue = ListItemHelperBase<string, ILayer>.FindHelperInList(repositoryItemComboLayers.Items, _CutDesign.LayerManager.DefaultLayer);
            _PopulatingLayers = false;
        }

        bool CheckSave()
        {
            // Any edit still open in a tool is finished first; if that fails the close or replace
            // is refused.
            if (!FinishAllEdits())
                return false;

            // The question is asked only for a dirty project; with no project, or a clean one, the
            // caller may go ahead.
            if (_CutDesign != null && _CutDesign.IsDirty)
            {
                switch (MessageBoxEnh.Show(strResources.stWishToSave, strResources.stConfirmation, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                {
                    case DialogResult.Yes:
                        // Yes runs the Save menu handler with null sender and args, then reports
                        // true once that handler has returned.
                        mnuFileSave_ItemClick(null, null);
                        return true;

                    case DialogResult.No:
                        return true;
                    case DialogResult.Cancel:
                        // Only Cancel, or a failed FinishAllEdits, gives false; any other dialog
                        // result falls to default and counts as permission to continue.
                        return false;
                    default:
                        return true;
                }
            }
            return true;
        }

        void ReleaseProject()
        {
            // Doing nothing when no project is open lets OpenFile and CloseFile call this without
            // checking first.
            if (_CutDesign == null)
                return;

            // The project stops receiving notifications before its modules and data are released,
            // so no broadcast reaches it halfway through teardown.
            NotificationMgr.UnRegisterObserver(_CutDesign);
            _CutDesign.DeregisterModules();
            _CutDesign.ReleaseAll();
            _CutDesign.HoleVisibilityMgr.DetachProject();
            // Everything below drops references to the old project from the tool manager, palette,
            // custom-data view and the shared BlastContext.
            _CutDesign = null;
            _ToolManager.EntityOwner = null;
            _ToolManager.CurrentViewTool = null;
            _ToolManager.CurrentTool = null;
            ucISPalette1.Initialize(null, null);
            ucViewCustomData1.Blast = null;
            ucViewCustomData1.ToolMgr = null;
            BlastContext.Context = null;

            // The tool manager's own project state is cleared last, and the graphics control is
            // invalidated so the old drawing is repainted away.
            _ToolManager.ClearProject();

            glControl1.Invalidate();
        }

        bool CloseFile()
        {
            // Nothing is open, so closing counts as done and the caller is told true.
            if (_CutDesign == null)
                return true;

            // A false result from CheckSave means the user cancelled or an edit could not finish;
            // the project stays open and false is returned.
            if (CheckSave()) // if ok to save
            {
                AppUtils.LogInfo("Begin CloseFile()");
                ReleaseProject();

                // The file name is cleared after release so the caption shows only the editor
                // title.
                _FileName = "";
                Invalidate();

                SetStatus("File closed"); // update tool status bar
                SetFormCaption(); // reflect no file on project title bar
                SetModified();  // clear modified flag in project if open
                // The toolbar layout is written out on every close as well as in
                // SaveUserPreferences.
                SaveBarLayout();

                // With _CutDesign now null, this disables the project items and hides the tool
                // bars. The following PopulateLayerCombo leaves the layer combo empty.
                UpdateEnableState();
                PopulateLayerCombo();
                // return ok
                return true;
            }
            return false;
        }

        void NewFile()
        {
            AppUtils.LogInfo("Begin NewFile()");

            // get comments
            var author = "";
            // Title, author and comments start empty and are filled in by the header dialog
            // through ref parameters.
            var comments = "";
            var title = "";
            // If the header dialog is cancelled, no project is created and the file name is
            // cleared.
            if (!frmEditCutHeader.Execute(this, strResources.stEditCutDetails, true, ref title, ref author, ref comments))
            {
                _FileName = "";
                return;
            }

            // create new empty databank
            _CutDesign = new SPTCutOwner(_SavedContext as SPTBlast, true);
            _CutDesign.FileHeader.Title = title;
            _CutDesign.FileHeader.Description = comments;
            _CutDesign.FileHeader.Author = author;
            _CutDesign.ProjectContext = _Project;

            // Rules from the saved context are copied into the new project before any views are
            // attached to it.
            _CutDesign.CopyRules(_SavedContext);

            _CutDesign.AttachView(frmLayerManager1);

            _CutDesign.AttachView(glControl1);

            _CutDesign.AttachView(ThumbnailWindow.Viewer);

            // Hole info font sizes come from user data, and default to 8 on both sides when
            // nothing is stored.
            _CutDesign.HoleInfoFontSizeLeft = AppUtils.UserData.asInteger("HoleInfoFontSizeLeft", 8);
            _CutDesign.HoleInfoFontSizeRight = AppUtils.UserData.asInteger("HoleInfoFontSizeRight", 8);

            // Registration with NotificationMgr here is matched by UnRegisterObserver in
            // ReleaseProject.
            NotificationMgr.RegisterObserver(_CutDesign);
            glControl1.ToolManager = _ToolManager;
            _ToolManager.EntityOwner = _CutDesign;
            // RefreshViews is called only after every view is attached and the tool manager holds
            // the project, so each view draws the new data.
            _CutDesign.RefreshViews();

            ucISPalette1.Initialize(_CutDesign.Resources, _CutDesign.PickLists);
            ucViewCustomData1.Blast = _CutDesign;
            ucViewCustomData1.ToolMgr = _ToolManager;

            AttachHoleVisibilityMenuItems();
            // The grid switch follows the project's Grid visibility setting instead of the
            // previous state of the control.
            glControl1.ShowGrid = _CutDesign.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Grid);

            // set blast context
            BlastContext.Context = _CutDesign;

            // clear file name to get user save question
            _FileName = "";
            // An empty file name makes the first save go through a file-name prompt, as the
            // comment above says, and gives the bare title caption.
            SetFormCaption();

            // The camera is reset, zoomed to fit and the mouse reference reset before the first
            // repaint of the new project.
            glControl1.ResetView(START_IN_PERSPECTIVE);
            glControl1.ZoomAll();
            glControl1.InitialiseMouseReference();
            glControl1.Invalidate();
            PopulateLayerCombo();

            SetStatus(strResources.stCreatedNewFile);
            SetModified();
            UpdateEnableState();
            glControl1.Invalidate();

            // The log line is written last, so it records the header values the project actually
            // holds.
            AppUtils.LogInfo($"Created cut template, Author: {_CutDesign.FileHeader.Author} Title: {_CutDesign.FileHeader.Title}");
        }

        void OpenFile()
        {
            // A missing file shows a message and clears _FileName, but the project already open is
            // left in place untouched.
            if (!System.IO.File.Exists(_FileName))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(string.Format(strResources.stUnableOpenCutFile, _FileName));
                _FileName = "";
                return;
            }

            AppUtils.LogSession("Begin OpenFile() file name: " + _FileName);
            // The open project is dropped without asking to save, so any save prompt has to run
            // before OpenFile is called.
            ReleaseProject();
            // The path goes onto the recent-files list before reading, so it is listed even if
            // reading fails.
            AddToMostRecentFiles(_FileName);

            if (_CutDesign != null)
                _CutDesign.DeregisterModules();

            // An opened file gets no saved context (null), unlike NewFile, so its contents come
            // from the file read below.
            _CutDesign = new SPTCutOwner(null, true);
            // BlastContext points at the new project before ReadFile runs, so code that runs
            // during the read sees it as the current project.
            BlastContext.Context = _CutDesign;
            _CutDesign.FileName = _FileName;

            // FileName must be set before ReadFile, because the read takes its path from the
            // project.
            _CutDesign.ReadFile(true);

            _CutDesign.AttachView(frmLayerManager1);
            _CutDesign.AttachView(glControl1);
            _CutDesign.AttachView(ThumbnailWindow.Viewer);
            _CutDesign.ProjectContext = _Project;

            glControl1.ToolManager = _ToolManager;

            NotificationMgr.RegisterObserver(_CutDesign);

            AppUtils.LogInfo($"Opened cut: Author: {_CutDesign.FileHeader.Author} Title: {_CutDesign.FileHeader.Title}");

            _ToolManager.EntityOwner = _CutDesign;

            // The palette gets the resources and pick lists loaded from the file, so it matches
            // the opened project.
            ucISPalette1.Initialize(_CutDesign.Resources, _CutDesign.PickLists);
            ucViewCustomData1.Blast = _CutDesign;
            ucViewCustomData1.ToolMgr = _ToolManager;

            // Hole visibility menus are bound only after the read, so they reflect the visibility
            // state loaded from the file.
            AttachHoleVisibilityMenuItems();
            glControl1.ShowGrid = _CutDesign.HoleVisibilityMgr.IsVisible(SPHoleVisibilityType.Grid);

            _CutDesign.FileName = _FileName;
            SetFormCaption();
            SetModified();
            // SetStatusSimple skips the message pump that SetStatus runs, and shows only the file
            // name without its folder.
            SetStatusSimple(string.Format(strResources.stOpenedFile, System.IO.Path.GetFileName(_FileName)));

            UpdateEnableState();

            // A viewport stored by SaveFile is put back, and the projection and viewport are then
            // rebuilt from it; a file with no stored view opens plan-down and zoomed to fit.
            if (_CutDesign.UIDefaults.MainWindowState != null)
            {
                glControl1.Viewport.AssignData(_CutDesign.UIDefaults.MainWindowState);
                glControl1.ProjectionChanged();
                glControl1.SetupViewport();
            }
            else
            {
                glControl1.SetViewPlanDown();
                glControl1.ZoomAll();
            }

            // The saved grade line is cloned into the control only when the control's grade line
            // is active; otherwise the stored one is ignored.
            if (_CutDesign.UIDefaults.GradeLineObject != null && glControl1.GradeLineActive)
                glControl1.GradeLineObject.AssignData(_CutDesign.UIDefaults.GradeLineObject, UndoManager.AssignDataType.Clone);

            glControl1.InitialiseMouseReference();
            glControl1.Invalidate();
            // Views are refreshed and the layer combo rebuilt last, once the project, camera and
            // grade line are all in place.
            _CutDesign.RefreshViews();
            PopulateLayerCombo();
        }

        void SaveBarLayout()
        {
            // The bar manager writes its layout into memory so it can be kept as a string in user
            // data under CutEditorBarLayout.
            var stream = new System.IO.MemoryStream(); // Save the layout to a stream.
            barManager1.SaveLayoutToStream(stream);
            // The stream is rewound after writing; without this, ReadToEnd would start at the end
            // and save an empty string.
            stream.Position = 0;

            using (var sr = new System.IO.StreamReader(stream))
            {
                var str = sr.ReadToEnd();
                AppUtils.UserData.SetValue("CutEditorBarLayout", str);
            }
        }

        void RestoreBarLayout()
        {
            // An empty string means no layout was ever saved, and the designer layout stays as it
            // is.
            var layoutData = AppUtils.UserData.asString("CutEditorBarLayout", "");

            if (layoutData != "")
            {
                try
                {
                    // The text is turned back into bytes as UTF-8, which matches StreamReader's
                    // default decoding in SaveBarLayout.
                    barManager1.RestoreLayoutFromStream(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(layoutData)));
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Same pattern as SaveBarLayout, for the docking panels, stored under CutEditorDockLayout.
        /// </summary>
        void SaveDockLayout()
        {
            var stream = new System.IO.MemoryStream(); // Save the layout to a stream.
            dockManager1.SaveLayoutToStream(stream);
            stream.Position = 0;

            using (var sr = new System.IO.StreamReader(stream))
            {
                var str = sr.ReadToEnd();
                AppUtils.UserData.SetValue("CutEditorDockLayout", str);
            }
        }

        void RestoreDockLayout()
        {
            var layoutData = AppUtils.UserData.asString("CutEditorDockLayout", "");

            if (layoutData != "")
            {
                try
                {
                    // Any exception from the restore is caught and discarded, so the method
                    // returns normally.
                    dockManager1.RestoreLayoutFromStream(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(layoutData)));
                }
                catch (Exception)
                {
                }
            }

            // Whatever layout was saved, the EBS hole view starts hidden; it is shown only by a
            // NotifyEBSToolState message with a true state.
            if (dockEBSHoleView.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible)
                dockEBSHoleView.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
        }

        /// <summary>
        /// _CutDesign must be non-null and _FileName already chosen; the name is copied into the
        /// project because the project's own save uses it.
        /// </summary>
        void SaveFile()
        {
            AppUtils.LogInfo("Begin saveFile() file name: " + _FileName);
            AppUtils.LogSession("Begin save file name: " + _FileName);

            _CutDesign.FileName = _FileName; // set filename before saving

            // save ui defaults
            _CutDesign.UIDefaults.MainWindowState = glControl1.Viewport;
            _CutDesign.UIDefaults.HoleVisibility = _CutDesign.HoleVisibilityMgr;
            _CutDesign.UIDefaults.GradeLineObject = glControl1.GradeLineObject;

            // Selection is cleared before the thumbnail is captured, so the thumbnail is taken
            // with nothing selected.
            _CutDesign.SelectNone();

            // capture a thumbnail
            _CutDesign.DataFileMgr.Thumbnail = ThumbnailWindow.GetThumbnail(glControl1);

            // The dirty flag is cleared only after SaveFile returns; an exception in saving leaves
            // the project marked modified.
            _CutDesign.SaveFile();
            _CutDesign.IsDirty = false; // to clear modified flag
            SetModified();
            SetStatus(strResources.stFileSaved);
        }

        void SaveUserPreferences()
        {
            // The default tool is made current before the layouts are written.
            _ToolManager.CurrentTool = _ToolManager.DefaultTool;

            AppUtils.LogSession("Begin SaveUserPreferences()");
            SaveBarLayout();
            SaveDockLayout();

            // The list is written in reverse order, for example [A, B, C] is stored as [C, B, A].
            var mruArray = new string[_MRUFiles.Count];
            for (var i = 0; i < _MRUFiles.Count; i++)
                mruArray[_MRUFiles.Count - 1 - i] = _MRUFiles[i];
            AppUtils.UserData.SetValue("Files/CutEditorFileMRU", mruArray);
        }

        void LoadUserPreferences(bool afterEdit)
        {
            AppUtils.LogInfo("Begin LoadUserPreferences(" + afterEdit + ")");

            // The recent-file list is read only on a first load; a reload after editing
            // preferences leaves the list as it is.
            if (!afterEdit)
            {
                var mruArray = AppUtils.UserData.asStringArray("Files/CutEditorFileMRU");

                // Paths are added in the stored order, and any path whose file no longer exists is
                // left out.
                foreach (var aName in mruArray)
                {
                    if (System.IO.File.Exists(aName))
                        AddToMostRecentFiles(aName);
                }
            }
        }

        void UpdateEnableState()
        {
            // Returning at design time keeps the designer from running the project checks below.
            if (DesignMode)
                return;

            // Save needs a dirty project; Save As, Close and the print items need only an open
            // project.
            mnuFileSave.Enabled = (_CutDesign != null) && _CutDesign.IsDirty;
            mnuFileSaveAs.Enabled = (_CutDesign != null);
            mnuFileClose.Enabled = (_CutDesign != null);
            mnuPrintSub.Enabled = (_CutDesign != null);
            mnuPrintReports.Enabled = (_CutDesign != null);
            mnuFilePrintView.Enabled = (_CutDesign != null);
            mnuFilePrintPreview.Enabled = (_CutDesign != null);
            // Cut, Copy, Delete and Edit need a selection of at least one item; Paste depends on
            // the project's PasteAvailable.
            mnuEditCut.Enabled = (_CutDesign != null) && (_CutDesign.SelectionCount > 0);
            mnuEditCopy.Enabled = (_CutDesign != null) && (_CutDesign.SelectionCount > 0);
            mnuEditPaste.Enabled = (_CutDesign != null) && _CutDesign.PasteAvailable();
            mnuEditDelete.Enabled = (_CutDesign != null) && (_CutDesign.SelectionCount > 0);
            mnuEditEdit.Enabled = (_CutDesign != null) && (_CutDesign.SelectionCount > 0);
            mnuEditCopyImage.Enabled = (_CutDesign != null);
            mnuEditEdit.Enabled = (_CutDesign != null);
            mnuEditProperties.Enabled = (_CutDesign != null);
            // The Undo and Redo values set here are replaced by UndoStateChanged at the end, which
            // uses the undo manager's state.
            mnuEditRedo.Enabled = (_CutDesign != null);
            mnuEditSelect.Enabled = (_CutDesign != null);
            mnuEditSelectAll.Enabled = (_CutDesign != null);
            mnuEditSelectInvert.Enabled = (_CutDesign != null);
            mnuEditSelectExactly.Enabled = (_CutDesign != null);
            mnuEditSelectLike.Enabled = (_CutDesign != null);
            mnuEditSelectNone.Enabled = (_CutDesign != null);
            mnuEditSelectReverseOrder.Enabled = (_CutDesign != null);
            mnuEditUndo.Enabled = (_CutDesign != null);
            mnuView.Enabled = (_CutDesign != null);
            // These are toggle states, not enable states: each is down only when a project is open
            // and the control has that option on.
            mnuViewGridButton.Down = (_CutDesign != null) && glControl1.ShowGrid;
            mnuViewSnapToGrid.Down = (_CutDesign != null) && glControl1.SnapToGrid;
            mnuToolsAutoLoading.Enabled = (_CutDesign != null);
            mnuToolsConvert.Enabled = (_CutDesign != null);
            mnuToolsEBS.Enabled = (_CutDesign != null);
            mnuToolsHoles.Enabled = (_CutDesign != null);
            mnuToolsProducts.Enabled = (_CutDesign != null);
            mnuToolsAutoloadingEdit.Enabled = (_CutDesign != null);
            // A tool bar is shown only when a project is open and the bar has at least one visible
            // link, so empty bars stay hidden.
            barDrawingTools.Visible = (_CutDesign != null) && (barDrawingTools.VisibleLinks.Count > 0);
            barViewTools.Visible = (_CutDesign != null) && (barViewTools.VisibleLinks.Count > 0);
            barLoadingTools.Visible = (_CutDesign != null) && (barLoadingTools.VisibleLinks.Count > 0);

            UndoStateChanged();
        }

        void UndoStateChanged()
        {
            // Both items start disabled, so with no project they stay off whatever their previous
            // state was.
            mnuEditUndo.Enabled = false;
            mnuEditRedo.Enabled = false;
            if (_CutDesign == null)
                return;
            mnuEditUndo.Enabled = _CutDesign.UndoManager.CanUndo();
            // Each hint is the Undo or Redo word followed by the next action's description, for
            // example "Undo Move holes".
            mnuEditUndo.Hint = strResources.stUndo + " " + _CutDesign.UndoManager.NextUndoDescription();
            mnuEditRedo.Enabled = _CutDesign.UndoManager.CanRedo();
            mnuEditRedo.Hint = strResources.stRedo + " " + _CutDesign.UndoManager.NextRedoDescription();
            // Undo and redo change data, so the Modified label is refreshed from the project's
            // dirty flag here.
            SetModified();
        }

        public void Notification(NotificationMessage anObject)
        {
            // Messages are matched by type; the first three cases return at once and the rest form
            // one else-if chain, so each message is handled by at most one branch.
            if (anObject is NotifyMouseRealCoords) // real world coordinate updated
            {
                SetCoordinates((anObject as NotifyMouseRealCoords).X, (anObject as NotifyMouseRealCoords).Y, (anObject as NotifyMouseRealCoords).Z);
                return;
            }

            if (anObject is NotifyLayersUpdated)
            {
                PopulateLayerCombo();
                return;
            }

            if (anObject is NotifyOwnerRefreshed)
            {
                UpdateEnableState();
                return;
            }

            if (anObject is NotifyPreferencesUpdated)
            {
                // Preferences are reread into the project only if one is open; the background and
                // firing delay below apply either way.
                if (_CutDesign != null)
                    _CutDesign.DataFileMgr.ReadPreferences();

                glControl1.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");
                // Pending window messages are handled before the forced repaint, so the new
                // background shows at once.
                Application.DoEvents();
                glControl1.Invalidate();
                glControl1.Refresh();

                // When no delay is stored, the current firing delay is used as the default, which
                // leaves it unchanged.
                RepositoryItem.EditValueChangedFiringDelay = AppUtils.UserData.asInteger("General/EditValueChangedFiringDelay", RepositoryItem.EditValueChangedFiringDelay);
            }
            else if (anObject is NotifyImmediateRefreshGLControl)
            {
                // Only a message naming no particular control (null) repaints this form's control;
                // a message naming a control is ignored here.
                if ((anObject as NotifyImmediateRefreshGLControl)._glControl == null)
                    glControl1.RefreshViewImmediate(null);
            }
            else if (anObject is NotifyMouseOverHole)
            {
                // The chart is reloaded only while the EBS dock is visible and the hole under the
                // mouse differs from the one shown, which avoids redrawing for the same hole.
                if ((dockEBSHoleView.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible) && (loadingChart1.GetHoleData() != (anObject as NotifyMouseOverHole)._Hole))
                {
                    loadingChart1.Loading = (anObject as NotifyMouseOverHole)._Hole;
                    // Showing a new hole resets the selected horizon to 0.
                    loadingChart1.SelectedHorizon = 0;
                    loadingChart1.Refresh();
                }
            }
            else if (anObject is NotifyEBSToolState)
            {
                if ((anObject as NotifyEBSToolState)._State)
                    dockEBSHoleView.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                else
                    dockEBSHoleView.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            }
            else if (anObject is NotificationStatusProgress)
            {
                // A null status leaves the label as it is, and a negative progress value leaves
                // the bar as it is, so one message can update either or both.
                if ((anObject as NotificationStatusProgress)._Status != null)
                    SetStatus((anObject as NotificationStatusProgress)._Status);
                if ((anObject as NotificationStatusProgress)._Progess >= 0.0)
                    SetProgress((anObject as NotificationStatusProgress)._Progess);
            }
            else if (anObject is NotifyProjectRefreshViews)
            {
                if (_CutDesign != null)
                    _CutDesign.RefreshViews();
            }
            else if (anObject is NotifyToolChanged)
            {
                // Tool changes from other tool managers are ignored.
                if ((anObject as NotifyToolChanged)._ToolManager == _ToolManager)
                {
                    var newTool = (anObject as NotifyToolChanged)._NewTool;
                    // Line, circle, point and polyline tools switch the combo to the layer with ID
                    // 33, and the text tool to the layer with ID 7; any other tool leaves the
                    // combo as it is.
                    if ((newTool is Galmevo.EVLibrary.SimpleLineTool) || (newTool is Galmevo.EVLibrary.CircleTool) || (newTool is Galmevo.EVLibrary.PointTool) || (newTool is Galmevo.EVLibrary.PolylineTool))
                        barLayerCombo.EditValue = ListItemHelperBase<string, ILayer>.FindHelperInList(repositoryItemComboLayers.Items, _CutDesign.LayerManager.LayerByID(33));
                    else if (newTool is SimpleTextTool)
                        barLayerCombo.EditValue = ListItemHelperBase<string, ILayer>.FindHelperInList(repositoryItemComboLayers.Items, _CutDesign.LayerManager.LayerByID(7));
                }
            }
            else if (anObject is NotificationVoidCalcChanged)
            {
                glControl1.RefreshViewImmediate(null);
            }
        }

        public void SetProgress(double progress)
        {
            // Application.DoEvents repaints the bar at once, so progress shows during long work on
            // the UI thread.
            barProgressBar.EditValue = progress;
            Application.DoEvents();
        }

        public void SetStatus(string status)
        {
            // SetStatus pumps messages so the label updates at once, and SetStatusSimple sets the
            // same label without doing so.
            barStatusLabel.Caption = status;
            Application.DoEvents();
        }

        public void SetStatusSimple(string status)
        {
            barStatusLabel.Caption = status;
        }

        public string GetStatus()
        {
            return barStatusLabel.Caption;
        }

        public void SetCoordinates(double x, double y, double z)
        {
            // The coordinates are formatted by UIEditControlsMgr.ShowCoordsHiRes, with null passed
            // as its first argument, and messages are pumped so the label keeps up with mouse
            // movement.
            barLocationLabel.Caption = UIEditControlsMgr.ShowCoordsHiRes(null, x, y, z);
            Application.DoEvents();
        }
    }
}
