/*
 * Handles the main form's file import and export commands, drag-and-drop of files, saving and
 * restoring toolbar and dock layouts in user settings, OpenGL diagnostics and the View and
 * Calculations menus that open floating windows. Imports and exports first pick a path with a file
 * dialog, then pass it with _Project to an importer, exporter or options dialog. Surpac imports
 * then refresh views and undo state, run the isolated-data step and update which commands are
 * enabled. Each floating window is created once on first use and kept in a field, registered with
 * FloatingWindowManager and attached to the project as a view; later clicks only show it again if
 * it is hidden.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using OpenTK.Graphics.OpenGL;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Forms;
using Galmevo.SHOTPlusUG.Properties;
using Galmevo.SPUground.Classes;
using Galmevo.SPUground.Entities;
using Galmevo.SPUground.Exports.DXF;
using Galmevo.SPUground.Exports.Excel;
using Galmevo.SPUground.Exports.Text;
using Galmevo.SPUground.Forms;
using Galmevo.SPUground.Imports;
using QuateLio;

namespace Galmevo.SHOTPlusUG
{
    public partial class SPUGMainForm : XtraForm, ISynchronizeInvoke, INotifyObserver
    {
        private void BarButtonNotification_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Re-shows the last taskbar notification from the caption and message kept in fields,
            // so the bar button can bring it back after it has closed.
            ShowNotification(_LastTaskbarNotifierCaption, _LastTaskbarNotifierMessage);
        }

        /// <summary>
        ///     Save the bar manager layout
        /// </summary>
        private void SaveBarLayout()
        {
            // Serializes the bar manager layout into memory and stores it as a string under
            // "BarLayout". The stream is rewound to position 0 before reading; otherwise ReadToEnd
            // would start at the end and store an empty string.
            var stream = new MemoryStream();
            barManager1.SaveLayoutToStream(stream);
            stream.Position = 0;
            using (var reader = new StreamReader(stream))
            {
                var value = reader.ReadToEnd();
                AppUtils.UserData.SetValue("BarLayout", value);
            }
        }

        private void RestoreBarLayout()
        {
            // An empty string means no layout was ever saved, and the designer layout stays in
            // place.
            var value = AppUtils.UserData.asString("BarLayout", "");
            if (value != "")
            {
                try
                {
                    // The stored string is turned back into UTF-8 bytes to feed the restore. A
                    // layout that fails to load is ignored, so a bad stored value leaves the
                    // current bars unchanged.
                    barManager1.RestoreLayoutFromStream(new MemoryStream(Encoding.UTF8.GetBytes(value)));
                }
                catch (Exception)
                {
                }

                // Runs after every non-empty restore attempt, including one that threw.
                barMainMenu.Reset();
            }

            // Records each bar's visibility only the first time that bar is seen. A later call
            // does not overwrite the value recorded earlier.
            foreach (Bar bar in barManager1.Bars)
            {
                if (!_BarVisibility.ContainsKey(bar))
                {
                    _BarVisibility.Add(bar, bar.Visible);
                }
            }

            // Set after the restore so that a restored layout cannot turn quick customization back
            // on for the view tools bar.
            barViewTools.OptionsBar.AllowQuickCustomization = false;
        }

        private void SaveDockLayout()
        {
            // The EBS hole view panel is hidden before saving so the stored layout never has it
            // open. The panel is also hidden in the running form as a side effect.
            if (dockEBSHoleView.Visibility == DockVisibility.Visible)
            {
                dockEBSHoleView.Visibility = DockVisibility.Hidden;
            }

            var stream = new MemoryStream();
            dockManager1.SaveLayoutToStream(stream);
            stream.Position = 0;
            using (var reader = new StreamReader(stream))
            {
                var value = reader.ReadToEnd();
                AppUtils.UserData.SetValue("DockLayout", value);
            }
        }

        private void RestoreDockLayout()
        {
            // Works like RestoreBarLayout. HideUnwantedOptions runs only when the restore
            // succeeds, and any exception from either call is swallowed.
            var value = AppUtils.UserData.asString("DockLayout", "");
            if (value != "")
            {
                try
                {
                    dockManager1.RestoreLayoutFromStream(new MemoryStream(Encoding.UTF8.GetBytes(value)));
                    HideUnwantedOptions();
                }
                catch (Exception)
                {
                }
            }

            // Checked again whether or not a layout was restored, so the hole view panel always
            // starts hidden.
            if (dockEBSHoleView.Visibility == DockVisibility.Visible)
            {
                dockEBSHoleView.Visibility = DockVisibility.Hidden;
            }

            // Float sizes are recalculated from the current controls each time and override any
            // sizes in the saved layout. For example, with ucEBSTool1.Height at 100 the EBS panel
            // floats at 798 wide and 100 plus DOCK_PANEL_HEADER_HEIGHT high.
            dockEBSControls.FloatSize = new Size(798, ucEBSTool1.Height + DOCK_PANEL_HEADER_HEIGHT);
            dockISPalette.Size = dockISPalette.FloatSize = new Size(ucISPalette1.NecessaryWidth() + 5,
                ucISPalette1.NecessaryHeight() + DOCK_PANEL_HEADER_HEIGHT);
            // Sizes the ring view controls panel to the control's maximum size plus one header
            // height, then hides it. This panel never starts visible.
            dockRingViewControls.Size = dockRingViewControls.FloatSize =
                ucRingViewControls1.MaximumSize + new Size(0, DOCK_PANEL_HEADER_HEIGHT);
            dockRingViewControls.Visibility = DockVisibility.Hidden;
        }

        /// <summary>
        ///     Output details of the OpenGL context
        /// </summary>
        /// <param name="glControl"></param>
        private static void OutputOpenGLDetails(EVOpenGLControl glControl)
        {
            // Any exception in the queries below is reported only as the one failure line, and
            // later details are skipped.
            try
            {
                var value = GL.GetString(StringName.Version);
                AppUtils.LogSession("OpenGL version " + value);

                // Takes the first two numbers of the version string as major and minor. For
                // example, "4.6.0 vendor text" gives group 1 = "4" and group 2 = "6". Because of
                // the `\.*` and `(\d*)` parts, a two-part version such as "3.3" still matches.
                var inPattern = new Regex(@"(\d+)\.(\d+)\.*(\d*)");
                var match = inPattern.Match(value);
                if (!match.Success || match.Groups.Count < 3)
                {
                    AppUtils.LogSession("Failed to parse OpenGL version");
                }
                else
                {

                    var major = Convert.ToInt32(match.Groups[1].Value);
                    var minor = Convert.ToInt32(match.Groups[2].Value);
                    // Stores the parsed version in machine-wide settings under the "OpenGL" path,
                    // where other code can read it.
                    AppUtils.MachineData.NavigatePath("OpenGL").SetInteger("MajorVersion", major);
                    AppUtils.MachineData.NavigatePath("OpenGL").SetInteger("MinorVersion", minor);
                    AppUtils.LogSession("Parsed OpenGL version " + major.ToString() + "." + minor.ToString());
                }

                var extensions = GL.GetString(StringName.Extensions);
                // The extension list is one space-separated string, so each name is logged on its
                // own indented line.
                var strings = extensions.Split(" ".ToCharArray());
                AppUtils.LogSession("OpenGL extensions:");
                foreach (var str in strings)
                {
                    AppUtils.LogSession("    " + str);
                }

                // Logs the colour, depth and stencil sizes of the context owned by the control
                // passed in.
                AppUtils.LogSession(string.Format("{0:d} bits per pixel, {1:d} depth bits, {2:d} stencil buffer bits",
                    glControl.Context.GraphicsMode.ColorFormat.BitsPerPixel, glControl.Context.GraphicsMode.Depth,
                    glControl.Context.GraphicsMode.Stencil));
            }
            catch (Exception)
            {
                AppUtils.LogSession("Failed to find OpenGL extensions");
            }
        }

        private static int CountProcesses()
        {
            // Counts running processes whose name contains this process's name. The current
            // process is included, so a single running instance gives 1. Matching is by substring,
            // so any process whose name contains this one's name is counted as well.
            var result = 0;
            var target = Process.GetCurrentProcess().ProcessName;
            var collect = Process.GetProcesses();
            foreach (var process in collect)
            {
                if (process.ProcessName.Contains(target))
                {
                    result = result + 1;
                }
            }

            return result;
        }


        /// <summary>
        ///     ImportSurpacDTM
        /// </summary>
        private void ImportSurpacDTM()
        {
            string filename;
            // The last folder is stored under a key shared with ImportSurpacStr, so both Surpac
            // imports open where the previous one left off.
            using (var filedialog = new OpenFileDialog())
            {
                filedialog.DefaultExt = "dtm";
                filedialog.Filter =
                    Utilities.BuildFilterAllFiles(strResources.stStrFiles, "*.dtm");
                filedialog.InitialDirectory = AppUtils.UserData.asString("SurpacImport/LastFolder", "");
                filedialog.FilterIndex = 0;
                // A cancelled dialog returns at once, so neither the isolated-data step nor the
                // enable-state update runs.
                if (filedialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                // The folder is remembered as soon as a file is chosen, even if the import then
                // fails.
                AppUtils.UserData.SetValue("SurpacImport/LastFolder", Path.GetDirectoryName(filedialog.FileName));
                filename = filedialog.FileName;
            }

            var importer = new SPSurpacFiles();
            // On success the view zooms to fit, the project is marked dirty and modified, views
            // refresh and undo state updates. On failure only the importer's error message is
            // shown.
            if (importer.ImportDTMFile(filename, _Project, out var errMsg))
            {
                glControl1.ZoomAll();
                _Project.IsDirty = true;
                _Project.SetModified();
                _Project.RefreshViews();
                UndoStateChanged();
            }
            else
            {
                XtraMessageBox.Show(errMsg);
            }

            // Runs after both success and failure, so the isolated-data check also sees whatever a
            // failed import may have left in the project.
            ProcessIsolatedData();
            UpdateEnableState();
        }

        private void ImportSurpacStr()
        {
            string filename;
            using (var filedialog = new OpenFileDialog())
            {
                filedialog.DefaultExt = "str";
                filedialog.Filter =
                    Utilities.BuildFilterAllFiles(strResources.stStrFiles, "*.str");
                filedialog.InitialDirectory = AppUtils.UserData.asString("SurpacImport/LastFolder", "");
                filedialog.FilterIndex = 0;
                if (filedialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                AppUtils.UserData.SetValue("SurpacImport/LastFolder", Path.GetDirectoryName(filedialog.FileName));
                filename = filedialog.FileName;
            }

            // Same flow as ImportSurpacDTM but goes through the importer's general ImportFile
            // entry point.
            var importer = new SPSurpacFiles();
            if (importer.ImportFile(filename, _Project, out var errMsg))
            {
                glControl1.ZoomAll();
                _Project.IsDirty = true;
                _Project.SetModified();
                _Project.RefreshViews();
                UndoStateChanged();
            }
            else
            {
                XtraMessageBox.Show(errMsg);
            }

            ProcessIsolatedData();
            UpdateEnableState();
        }


        private void ProcessIsolatedData()
        {
            // Nothing runs when the GL view holds no objects or there is no project.
            if (glControl1.ViewObjects.Count == 0 || _Project == null)
            {
                return;
            }

            // Undo, modified and enable state are updated only when the dialog returns true.
            if (frmProcessIsolatedData.Execute(this, glControl1, _Project))
            {
                UndoStateChanged();
                SetModified();
                UpdateEnableState();
            }
        }

        [Obsolete]
        private void ImportSurpacHoles()
        {
            // On success marks the project dirty and modified, refreshes and zooms. The
            // isolated-data step and enable-state update then run whether or not the dialog
            // succeeded.
            if (frmImportSurpacHoles.Execute(this, _Project))
            {
                _Project.IsDirty = true;
                _Project.RefreshViews();
                glControl1.ZoomAll();
                SetModified();
            }

            ProcessIsolatedData();
            UpdateEnableState();
        }

        /// <summary>
        ///     ExportText
        /// </summary>
        private void mnuFileExportText_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // All choices and writing for the text export take place inside the dialog.
            frmTextExportDialog.Execute(this, _Project);
        }

        /// <summary>
        ///     ExportDXF
        /// </summary>
        private void mnuFileExportDXF_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            string filename;
            using (var filedialog = new SaveFileDialog())
            {
                filedialog.Title = strResources.stDXFExportCaption;
                filedialog.DefaultExt = "dxf";
                filedialog.Filter = Utilities.BuildFilter(strResources.stDXFExportDXFFiles, "*.dxf");
                filedialog.FilterIndex = 0;
                // When the project has a file name, the dialog proposes the same folder and name
                // with a .dxf extension. For example, jobs\a.suz suggests a.dxf in jobs.
                if (_FileName != "")
                {
                    filedialog.InitialDirectory = Path.GetDirectoryName(_FileName);
                    filedialog.FileName = Path.GetFileName(Path.ChangeExtension(_FileName, "dxf"));
                }

                // Only Cancel stops the export here; any other result goes on to the options
                // dialog.
                if (filedialog.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                filename = filedialog.FileName;
            }

            // Options are asked for after the file is chosen. Cancelling them writes nothing, even
            // though a path was picked.
            if (frmDXFExportOptions.Execute(this, out var optSelection, out var optFormat, out var optMode))
            {
                // Entities are filtered by the chosen selection and written in the chosen format
                // and mode. The writer reports how many were written, and that count is shown with
                // the file name.
                SPDxfWriter.WriteDXF(filename, _Project.EntitiesOfType(optSelection).ToList(), optFormat, optMode,
                    out var entitiesWritten);
                _Project.RefreshViews();
                XtraMessageBox.Show(string.Format(strResources.stDXFExportResult, filename,
                    entitiesWritten.ToString()));
            }
        }

        private void mnuFileExportQuantities_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            string filename;
            using (var filedialog = new SaveFileDialog())
            {
                filedialog.DefaultExt = "csv";
                // Offers csv, xls and xlsx. OverwritePrompt asks before replacing an existing
                // file.
                filedialog.Filter = Utilities.BuildFilterAllFiles(strResources.stExportExcelFiles, new[] {"*.csv", "*.xls", "*.xlsx"});
                filedialog.CheckFileExists = false;
                filedialog.CheckPathExists = true;
                filedialog.OverwritePrompt = true;
                filedialog.Title = strResources.stSaveTextFile;
                if (filedialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                filename = filedialog.FileName;
            }

            // The options dialog starts from selected items only and uses the lowercase rings
            // label. Cancelling it ends the export.
            if (!frmExcelExportOptions.Execute(this, out var selection, out var format, null,
                strResources.stLowercaseRings, ItemSelection.esSelectedOnly))
            {
                return;
            }

            try
            {
                // Any exception from the export is shown as one generic message, without its
                // details.
                ExcelExport.ExportQuantities(filename, _Project, selection, format);
                SetStatus(strResources.stAfterQuantitiesExport);
            }
            catch (Exception)
            {
                MessageBoxEnh.Show(strResources.stUnableToCreateExportFile);
            }
        }

        private void mnuFileExportFiringDataCosines_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // Passes format 1 to the shared linked-list export.
            ExportLinkedList(1);
        }

        private void mnuFileExportFiringExtendedCosines_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // Passes format 2 to the same export.
            ExportLinkedList(2);
        }

        /// <summary>
        ///     ExportLinkedList
        /// </summary>
        /// <param name="format"></param>
        private void ExportLinkedList(int format)
        {
            string filename;
            using (var filedialog = new SaveFileDialog())
            {
                filedialog.DefaultExt = "TXT";
                filedialog.Filter =
                    Utilities.BuildFilterAllFiles(strResources.stExportTextFiles, "*.csv", "*.txt");
                filedialog.CheckFileExists = false;
                filedialog.CheckPathExists = true;
                filedialog.OverwritePrompt = true;
                filedialog.Title = strResources.stSaveTextFile;
                if (filedialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                filename = filedialog.FileName;
            }

            try
            {
                // The project builds the whole export as one string, and File.WriteAllText then
                // creates or replaces the file with it.
                var contents = _Project.WriteTimingLinkedList(out var warnings, out var errors, true, format, true);
                File.WriteAllText(filename, contents);
                XtraMessageBox.Show(this, strResources.stAfterLinkedExport);
                SetStatus(strResources.stAfterLinkedExport);
            }
            catch (Exception exc)
            {
                // The error message joins the resource text and the exception text with a comma.
                XtraMessageBox.Show(this, String.Join(",", new[] {strResources.stUnableToCreateExportFile1, exc.Message}));
            }
        }

        /// <summary>
        ///     ExportSPT_ItemClick
        /// </summary>
        private void mnuFileExportShotplusT_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Requires at least one selected hole. With no project, or with a selection that has
            // no holes, an error is shown and no dialog opens.
            if (_Project == null || _Project.Selected().OfType<SPUGHole>().Count() == 0)
            {
                XtraMessageBox.Show(strResources.stNoHolesSelected, strResources.stError);
                return;
            }

            using (var filedialog = new SaveFileDialog())
            {
                filedialog.Filter = Utilities.BuildFilter(strResources.stSpu2SptTransferFile,
                    SptInterface.SPU2SPT_EXTENSION_FILTER);
                filedialog.DefaultExt = SptInterface.SPU2SPT_EXTENSION;
                if (filedialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                // Only the selected holes are written, to the path taken from the dialog.
                SptInterface.ExportSPUHoles(filedialog.FileName, _Project.Selected().OfType<SPUGHole>());
            }
        }

        private void SPUGMainForm_DragDrop(object sender, DragEventArgs e)
        {
            // A drop is handled only for exactly one existing file. Extensions are compared in
            // upper case, so ".dxf" and ".DXF" are treated the same.
            var filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (filenames.Length != 1 || !File.Exists(filenames[0]))
            {
                return;
            }

            var extension = Path.GetExtension(filenames[0]).ToUpper();
            // A DXF file is imported only into an open project. A SUZ file replaces the current
            // file only when CheckSave(null) returns a positive value. _FileName is set first, and
            // OpenFile is then called with no arguments.
            if (_Project != null && extension.ToUpper() == ".DXF")
            {
                ImportDXF(filenames[0]);
            }
            else if (extension.ToUpper() == ".SUZ" && CheckSave(null) > 0)
            {
                _FileName = filenames[0];
                OpenFile();
            }
        }

        private void SPUGMainForm_DragEnter(object sender, DragEventArgs e)
        {
            // The effect stays None unless the drag carries a single file with an accepted
            // extension, and the cursor shows copy only in those cases. DXF is accepted only while
            // a project is open; SUZ is accepted at any time. File existence is checked later, on
            // drop.
            e.Effect = DragDropEffects.None;
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                var filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
                var extension = Path.GetExtension(filenames[0]).ToUpper();
                if (filenames.Length == 1)
                {
                    if (_Project != null && extension == ".DXF")
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                    else if (extension == ".SUZ")
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                }
            }
        }

        private void SPUGMainForm_DragOver(object sender, DragEventArgs e)
        {
        }

        private void MnuView_Popup(object sender, EventArgs e)
        {
            // Syncs the menu check mark with the control's current draw order each time the menu
            // opens.
            mnuViewReverseDrawOrder.Checked = glControl1.ReverseDrawOrder;
        }

        private void MnuViewViewEverything_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project != null)
            {
                // Shows every layer and every hole, then refreshes all views attached to the
                // project.
                _Project.LayerManager.ShowAll();
                _Project.HoleVisibilityMgr.ShowAllHoles();
                _Project.RefreshViews();
            }
        }

        private void MnuViewCollarsOnly_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // All hole visibility settings are cleared first, so turning on collars afterwards
            // leaves collars as the only hole data shown.
            _Project.HoleVisibilityMgr.ClearAllHoleData();
            _Project.HoleVisibilityMgr.SetVisible(SPHoleVisibilityType.vtCollar, true);
            _Project.RefreshViews();
        }

        private void MnuViewReverseDrawOrder_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Toggles the order and updates the check mark, then invalidates the control so it
            // redraws in the new order.
            glControl1.ReverseDrawOrder = !glControl1.ReverseDrawOrder;
            mnuViewReverseDrawOrder.Checked = glControl1.ReverseDrawOrder;
            glControl1.Invalidate();
        }

        private void MnuViewLayerManager_ItemClick(object sender, ItemClickEventArgs e)
        {
            // These handlers only make their existing dock panels visible; they create nothing and
            // do not depend on a project being open.
            dockLayerManager.Visibility = DockVisibility.Visible;
        }

        private void MnuViewVisibilityManager_ItemClick(object sender, ItemClickEventArgs e)
        {
            dockViewDataMgr.Visibility = DockVisibility.Visible;
        }

        private void MnuViewWindowManager_ItemClick(object sender, ItemClickEventArgs e)
        {
            dockWindowManager.Visibility = DockVisibility.Visible;
        }

        private void MnuViewRingManager_ItemClick(object sender, ItemClickEventArgs e)
        {
            dockRingManager.Visibility = DockVisibility.Visible;
        }

        private void MnuViewTimingDependency_ItemClick(object sender, ItemClickEventArgs e)
        {
            dockTimingDependency.Visibility = DockVisibility.Visible;
        }

        private void mnuViewLoggerAssignment_ItemClick(object sender, ItemClickEventArgs e)
        {
            dockLoggerAssignment.Visibility = DockVisibility.Visible;
        }

        private void MnuViewHoleLoading_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project        == null)
            {
                return;
            }

            // The window is created only once and kept in _LoadingWindow. It is shown, registered
            // and attached so that project changes reach its viewer. Later clicks only re-show it
            // if hidden.
            if (_LoadingWindow == null)
            {
                _LoadingWindow = new frmSingleHoleView {Owner = this};
                _LoadingWindow.Show(this);
                FloatingWindowManager.AddWindow(_LoadingWindow);
                _Project.AttachView(_LoadingWindow.DataViewer);
                _LoadingWindow.DataOwner = _Project;

                _LoadingWindow.Invalidate();
            }
            else
            {
                if (_LoadingWindow.Visible == false)
                {
                    _LoadingWindow.Show(this);
                }
            }
        }

        private void mnuViewPlanViewWindow_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            if (_PlanViewWindow == null)
            {
                _PlanViewWindow = new frmLayoutViewWindow();
                _PlanViewWindow.Owner = this;
                // The plan window shares the main GL control as its parent and uses the same
                // palette control as the main form.
                _PlanViewWindow._ParentWindow = glControl1;
                _PlanViewWindow.Blast = _Project;
                _PlanViewWindow.Palette = ucISPalette1;
                _PlanViewWindow.Show(this);
                FloatingWindowManager.AddWindow(_PlanViewWindow);
                _Project.AttachView(_PlanViewWindow);
                // Layer properties are invalidated before the refresh so that the newly attached
                // window draws with current layer settings.
                _Project.Invalidate(SPInvalidationSet.INVLD_LAYERPROPS);
                _Project.RefreshViews();
            }
            else
            {
                if (_PlanViewWindow.Visible == false)
                {
                    _PlanViewWindow.Show(this);
                }
            }
        }

        private void mnuViewHoleTable_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A project is needed only to create the table window. An existing window is shown
            // again even when no project is open.
            if (_HoleTableViewWindow == null)
            {
                if (_Project != null)
                {
                    _HoleTableViewWindow = new frmHoleTableView {Owner = this};

                    _Project.AttachView(_HoleTableViewWindow);

                    _HoleTableViewWindow.Show(this);
                    FloatingWindowManager.AddWindow(_HoleTableViewWindow);
                }
            }
            else
            {
                if (_HoleTableViewWindow.Visible == false)
                {
                    _HoleTableViewWindow.Show(this);
                }
            }
        }

        private void MnuCalculationsVisualise_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            // Order matters here: the window is shown and attached, initialised, timing is
            // invalidated and views refresh, and only then does it zoom to fit, so the zoom covers
            // the computed timing data.
            if (_VisualiseTimingWindow == null)
            {
                _VisualiseTimingWindow = new frmVisualiseTiming {Owner = this};
                _VisualiseTimingWindow._ParentWindow = glControl1;

                _VisualiseTimingWindow.Show(this);
                FloatingWindowManager.AddWindow(_VisualiseTimingWindow);
                _Project.AttachView(_VisualiseTimingWindow.Viewer);
                _VisualiseTimingWindow.DataOwner = _Project;

                _VisualiseTimingWindow.InitialiseView();
                _Project.Invalidate(SPInvalidationSet.INVLD_TIMING);
                _Project.RefreshViews();
                _VisualiseTimingWindow.ZoomAll();
                _VisualiseTimingWindow.InvalidateView();
                // Requests an immediate redraw of the timing viewer through the notification
                // manager. The `as` cast gives null if the viewer is not an EVOpenGLControl.
                NotificationMgr.PostNotification(
                    new NotifyImmediateRefreshGLControl(_VisualiseTimingWindow.Viewer as EVOpenGLControl));
            }
            else
            {
                if (_VisualiseTimingWindow.Visible == false)
                {
                    _VisualiseTimingWindow.Show(this);
                }
            }
        }

        private void MnuCalculationsTimingEnvelope_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            if (_TimingOverlapWindow == null)
            {
                // Unlike the loading and plan windows, this one is registered and attached before
                // it is shown. Timing is then invalidated so that it gets fresh results.
                _TimingOverlapWindow = new frmTimingOverlap {Owner = this};
                FloatingWindowManager.AddWindow(_TimingOverlapWindow);
                _Project.AttachView(_TimingOverlapWindow.DataViewer);
                _TimingOverlapWindow.DataOwner = _Project;
                _TimingOverlapWindow.Show(this);

                _Project.Invalidate(SPInvalidationSet.INVLD_TIMING);
                _Project.RefreshViews();
            }
            else
            {
                if (_TimingOverlapWindow.Visible == false)
                {
                    _TimingOverlapWindow.Show(this);
                }
            }
        }

        private void MnuCalculationsTimingDependency_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            if (_TimingDependency == null)
            {
                // Follows the same order as the timing envelope window: register, attach, set the
                // data owner, show, then invalidate timing and refresh.
                _TimingDependency = new TimingOverviewWindow {Owner = this};
                FloatingWindowManager.AddWindow(_TimingDependency);
                _Project.AttachView(_TimingDependency.DataViewer);
                _TimingDependency.DataOwner = _Project;
                _TimingDependency.Show(this);

                _Project.Invalidate(SPInvalidationSet.INVLD_TIMING);
                _Project.RefreshViews();
            }
            else
            {
                if (_TimingDependency.Visible == false)
                {
                    _TimingDependency.Show(this);
                }
            }
        }

        private void MnuCalculationsQuantities_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_Project == null)
            {
                return;
            }

            if (_QuantitiesCalculationWindow == null)
            {
                // Quantities are invalidated after attaching so the refresh recalculates them for
                // the new window.
                _QuantitiesCalculationWindow = new frmQuantitiesCalculation {Owner = this};
                _QuantitiesCalculationWindow.Show(this);
                FloatingWindowManager.AddWindow(_QuantitiesCalculationWindow);
                _Project.AttachView(_QuantitiesCalculationWindow.DataViewer);
                _QuantitiesCalculationWindow.DataOwner = _Project;

                _Project.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
                _Project.RefreshViews();
            }
            else
            {
                if (_QuantitiesCalculationWindow.Visible == false)
                {
                    _QuantitiesCalculationWindow.Show(this);
                }
            }
        }
    }
}
