/*
 * Lists cut templates from two sources, the open project's cuts and template files in the user's
 * CutTemplates folder, and lets the user create, edit, delete and import them. When the form is
 * shown, it first fills _Data from the project and from a binary cache of the last file list. A
 * background worker then converts legacy files and rescans the folder, merging each file header
 * into _Data on the UI thread. The grid is bound to _Data, so a focused row index from the grid is
 * also an index into _Data. Closing the form cancels the worker and rewrites the cache.
 */
using Calnoza.WinForms;
using C5;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using netDxf.Entities;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels;
using Galmevo.SPTunnels.Classes;
using Galmevo.SPTunnels.Forms;
using Galmevo.SPTunnels.Properties;
using QuateLio;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using static QuateLio.Utilities;

namespace Galmevo.SPTunnels.Tools
{
    public partial class frmCutToolWorkbox : XtraForm, IFormTranslationCheck
    {
        private SPTBlast _Blast;
        private ToolManager _ToolManager;
        private SPTCutTool _Tool;
        /// <summary>
        /// Backing list for the grid. Project cuts carry a Guid and FromProject true, while file
        /// templates carry a path and Guid.Empty.
        /// </summary>
        List<CutEntry> _Data = new List<CutEntry>();
        private UserInterfacePrefsMgr _UIPrefs;
        /// <summary>
        /// Set when a restart is asked for while a cancelled run is still winding down.
        /// RunWorkerCompleted starts a new run when it sees it.
        /// </summary>
        private bool _RestartLoading;

        /// <summary>
        /// Relative to the CutTemplates folder, so the cache sits in a Cache subfolder next to the
        /// templates.
        /// </summary>
        string CACHE_FILE = "Cache\\TunnelCuts.stream";
        /// <summary>
        /// Written first in the cache. A cache with a higher version is ignored, and an equal or
        /// lower one is read.
        /// </summary>
        int CACHE_FILE_VERSION = 1;

        public frmCutToolWorkbox()
        {
            InitializeComponent();
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }


        /// <summary>
        /// ToolManager and Tool are only used on closing, to close the tool when the dialog ends
        /// with Cancel.
        /// </summary>
        public SPTBlast Blast { get => _Blast; set => _Blast = value; }
        public ToolManager ToolManager { set => _ToolManager = value; }
        public SPTCutTool Tool { set => _Tool = value; }
        /// <summary>
        /// Project cuts have no file, so they are named by the project prefix plus the Guid in
        /// braced "b" form. Templates are named by their full path.
        /// </summary>
        public string SelectedTemplate
        {
            get
            {
                int i = this.gridView1.GetFocusedDataSourceRowIndex();
                if (i < 0) return null;
                CutEntry ce = _Data[i];
                if (ce.FromProject)
                    return strResources.stProjectPrefix + ce.Guid.ToString("b");
                else
                    return ce.Filename;
            }
        }

        /// <summary>
        /// Removes the row from the list and grid only. No file, project cut or cache is touched.
        /// </summary>
        public void RemoveSelected()
        {
            int i = gridView1.GetFocusedDataSourceRowIndex();
            if (i < 0) return;
            _Data.RemoveAt(i);
            gridControl1.RefreshDataSource();
        }

        /// <summary>
        /// Read the cut information cache from file.
        /// </summary> 
        bool LoadCutCache()
        {
            // Entries are built in a local array and copied into _Data only after every thumbnail
            // has been read. A wrong marker string or a newer version therefore returns false with
            // _Data unchanged, and a truncated file throws before anything is added.
            string cachePath = System.IO.Path.Combine(AppUtils.GetAppDataSubfolder("CutTemplates"), CACHE_FILE);
            if (!System.IO.File.Exists(cachePath))
                return false;

            using (FileStream fs = new FileStream(cachePath, FileMode.Open))
            {
                using (BinaryReader sr = new BinaryReader(fs))
                {
                    int version = sr.ReadInt32();
                    if (version > CACHE_FILE_VERSION) return false;

                    int entryCount = sr.ReadInt32();
                    if (sr.ReadString() != "FileData begins") return false;

                    CutEntry[] data = new CutEntry[entryCount];
                    // Field order matches SaveCutCache: path, title, author, description. Cached
                    // rows are always file templates, so the Guid is empty and FromProject is
                    // false.
                    for (int i = 0; i < entryCount; i++)
                        data[i] = new CutEntry(sr.ReadString(), Guid.Empty, sr.ReadString(), sr.ReadString(), sr.ReadString(), null, false);

                    if (sr.ReadString() != "Thumbnails begin") return false;
                    for (int i = 0; i < entryCount; i++)
                    {
                        // Each thumbnail is a length prefix followed by that many image bytes.
                        // Copying into a new Bitmap lets the stream and the decoded image be
                        // disposed straight away.
                        int numBytes = sr.ReadInt32();
                        using (MemoryStream ms = new MemoryStream(sr.ReadBytes(numBytes)))
                        using (Bitmap b = new Bitmap(ms))
                        {
                            data[i].Thumbnail = new Bitmap(b);
                        }
                    }

                    foreach (CutEntry ce in data)
                    {
                        _Data.Add(ce);
                    }
                }
                fs.Close();
            }
            return true;
        }

        void LoadProjectCuts()
        {
            // Cuts are read inside a BeginRead/EndRead pair on the project's data file. The
            // filename is set to the project prefix, which the text column later uses to mark
            // project rows.
            _Blast.Project.DataFileMgr.BeginRead();
            foreach (SPTCutSummary cs in _Blast.Project.Cuts)
            {
                _Data.Add(new CutEntry(strResources.stProjectPrefix, cs._Guid, cs._Name, cs._Author, cs._Description, _Blast.Project.GetCutThumbnail(cs._Guid), true));
            }
            _Blast.Project.DataFileMgr.EndRead();
        }

        void SaveCutCache()
        {
            string cachePath = System.IO.Path.Combine(AppUtils.GetAppDataSubfolder("CutTemplates"), CACHE_FILE);
            using (FileStream fs = new FileStream(cachePath, FileMode.Create))
            {
                using (BinaryWriter sr = new BinaryWriter(fs))
                {
                    sr.Write(CACHE_FILE_VERSION);
                    // The count is written before the entries, so it has to be computed in its own
                    // pass. All three passes use the same FromProject filter so that names and
                    // thumbnails stay in the same order.
                    int fileEntryCount = 0;
                    foreach (CutEntry ce in _Data)
                    {
                        if (ce.FromProject == false)
                            fileEntryCount++;
                    }
                    sr.Write(fileEntryCount);
                    sr.Write("FileData begins");
                    foreach (CutEntry ce in _Data)
                    {
                        if (ce.FromProject == false)
                        {
                            sr.Write(ce.Filename);
                            sr.Write(ce.Title);
                            sr.Write(ce.Author);
                            sr.Write(ce.Description);
                        }
                    }
                    sr.Write("Thumbnails begin");
                    foreach (CutEntry ce in _Data)
                    {
                        if (ce.FromProject == false)
                        {
                            using (MemoryStream ms = new MemoryStream())
                            {
                                // A template without a thumbnail is stored with the No_image
                                // resource, so the loader always finds an image for every entry.
                                Bitmap c = new Bitmap(ce.Thumbnail == null ? Galmevo.SPTunnels.Properties.Resources.No_image : ce.Thumbnail);
                                c.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                                // BinaryWriter.Write(byte[]) writes raw bytes without a length, so
                                // the length is written first for LoadCutCache to read back.
                                sr.Write(Convert.ToInt32(ms.Length));
                                ms.Position = 0;
                                sr.Write(ms.ToArray());
                            }
                        }
                    }
                    sr.Flush();
                }
                fs.Close();
            }
        }

        /// <summary>
        /// Convert any legacy files
        /// </summary>
        void ConvertLegacyCuts()
        {
            // Runs on the worker thread. A .spc file is converted only when no .spc2 with the same
            // name exists, so files converted on an earlier open are skipped.
            backgroundWorker1.ReportProgress(0, LoadingState.Converting);

            string loc = AppUtils.GetAppDataSubfolder("CutTemplates");
            DirectoryInfo di = new DirectoryInfo(loc);
            FileInfo[] files = di.GetFiles("*.spc");
            int i = 0;
            foreach (FileInfo file in files)
            {
                if (File.Exists(Path.ChangeExtension(file.FullName, ".spc2")) == false)
                    SPTCutOwner.ConvertFile(file.FullName, true);
                i++;
                // Percent of files handled so far. With 4 files, the third one reports 3 * 100.0 /
                // 4 = 75.
                backgroundWorker1.ReportProgress(Convert.ToInt32(i * 100.0 / files.Length), LoadingState.Converting);
                if (backgroundWorker1.CancellationPending) break;
            }
        }

        /// <summary>
        /// Access the AppData folder for the CutTemplates and reload from there
        /// </summary>
        void ReadCutTemplates()
        {
            // Runs on the worker thread. Each header is merged through Invoke, so _Data is only
            // changed on the UI thread.
            backgroundWorker1.ReportProgress(0, LoadingState.Loading);
            Application.DoEvents();

            string loc = AppUtils.GetAppDataSubfolder("CutTemplates");
            DirectoryInfo di = new DirectoryInfo(loc);
            FileInfo[] files = di.GetFiles("*.spc2");

            int i = 0;
            foreach (FileInfo file in files)
            {
                string title, author, desc;
                Bitmap thumb;
                if (SPTCutOwner.OpenFileHeader(file.FullName, out title, out author, out desc, out thumb))
                {
                    // AddOrEditCut updates a cached row for the same path instead of adding a
                    // duplicate. Files that are already in the cache therefore refresh in place.
                    this.Invoke((Action)(() => AddOrEditCut(file.FullName, title, author, desc, thumb)));
                }
                i++;
                backgroundWorker1.ReportProgress(Convert.ToInt32(i * 100.0 / files.Length), LoadingState.Loading);
                if (backgroundWorker1.CancellationPending) break;
            }
            // Finished is reported with 0. ProgressChanged uses it to hide the progress controls
            // and show the legacy import button.
            backgroundWorker1.ReportProgress(0, LoadingState.Finished);
        }

        /// <summary>
        /// Paths are matched case-insensitively through ToUpper, and project rows are never
        /// matched. A match is updated in place with a copy of the thumbnail. Otherwise a new file
        /// row is appended and returned.
        /// </summary>
        CutEntry AddOrEditCut(string filename, string title, string author, string description, Bitmap thumbnail)
        {
            foreach (CutEntry c in _Data)
            {
                if (c.FromProject == false && c.Filename.ToUpper() == filename.ToUpper())
                {
                    c.Title = title;
                    c.Description = description;
                    c.Author = author;
                    c.Thumbnail = new Bitmap(thumbnail);
                    return c;
                }
            }
            _Data.Add(new CutEntry(filename, Guid.Empty, title, author, description, thumbnail, false));
            return _Data[_Data.Count - 1];
        }

        private void frmCutToolWorkbox_Load(object sender, EventArgs e)
        {
            // Only the window size is remembered, not its position.
            _UIPrefs.RememberForm(UIPrefsFormResize.SizeOnly);
        }

        private void frmCutToolWorkbox_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Kill anyting that may be happening in the background
            if (backgroundWorker1.IsBusy)
            {
                // Cleared so RunWorkerCompleted does not start another run after the form has
                // closed.
                _RestartLoading = false;
                backgroundWorker1.CancelAsync();
            }

            // Save layout information
            using (MemoryStream ms = new MemoryStream())
            {
                // The grid layout is stored as bytes in user data under "CutToolGridLayout".
                gridControl1.MainView.SaveLayoutToStream(ms, OptionsLayoutBase.FullLayout);
                AppUtils.UserData.SetValue("CutToolGridLayout", ms.ToArray());
            }
            // Only file templates go into the cache, because project cuts are read from the
            // project each time the form is shown.
            SaveCutCache();
            _UIPrefs.Save();
            if (DialogResult == DialogResult.Cancel)
                _ToolManager.CloseTool(_Tool);

            // Apparently, this is required to return keyboard focus to the MainForm grid - WinForms feature?
            AppUtils.MainForm.Focus();
        }

        private void frmCutToolWorkbox_Shown(object sender, EventArgs e)
        {
            // Project cuts are loaded first, so they come before cached templates in the list.
            LoadProjectCuts();
            try
            {
                // A corrupt or truncated cache is skipped. End of stream raises an IOException,
                // and bad image data raises an ArgumentException from Bitmap. The folder scan
                // rebuilds the list in either case.
                LoadCutCache();
            }
            catch (IOException) { }
            catch (ArgumentException) { }
            gridControl1.DataSource = _Data;  // This just loads what we have cached for now
            if (_Data.Count > 0)
                gridView1.SelectRow(0);

            this.Focus();
            UpdateEnableState();
            // The worker runs conversion then folder reading on another thread, adding to _Data
            // through AddOrEditCut invoked on the UI thread; the grid sees the changes on each progress report.
            backgroundWorker1.RunWorkerAsync(); // this reads the template folder
        }

        /// <summary>
        /// Builds the unbound text column from the row's data. For example, a project cut titled A
        /// with author B and no description gives three lines: the project prefix, the title label
        /// plus A, and the author label plus B. Empty author or description lines are left out.
        /// </summary>
        private void gridView1_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            if (e.Column == gridColumn3 && e.ListSourceRowIndex > -1)
            {
                CutEntry c = _Data[e.ListSourceRowIndex];
                string s = "";
                // Only project rows have the prefix as their filename, set in LoadProjectCuts.
                if (c.Filename == strResources.stProjectPrefix)
                    s += strResources.stProjectPrefix + Environment.NewLine;
                s += strResources.stCutTitle + c.Title;

                if (c.Author != "")
                    s += Environment.NewLine + strResources.stCutAuthor + c.Author;

                if (c.Description != "")
                    s += Environment.NewLine + strResources.stCutDescription + c.Description;

                e.Value = s;
            }
        }

        private void btnNewTemplate_Click(object sender, EventArgs e)
        {
            // We need to suspend the loading operation
            bool working = backgroundWorker1.IsBusy;
            if (backgroundWorker1.IsBusy)
                backgroundWorker1.CancelAsync();

            // The blast's required advance is stored in machine preferences before the editor
            // opens.
            Calnoza.Utils.IO.PreferenceMgr.MachineData.SetValue("RequiredAdvance", _Blast.RequiredAdvance);

            // Empty tunnel template
            frmCutEditor.ExecuteNew(this, out string fn, _Blast.Project);

            // An empty name means the editor saved nothing. Otherwise the saved file's header is
            // read and added as a new row.
            if (fn != "")
            {
                string title, author, desc;
                Bitmap thumbnail;
                if (SPTCutOwner.OpenFileHeader(fn, out title, out author, out desc, out thumbnail))
                {
                    _Data.Add(new CutEntry(fn, Guid.Empty, title, author, desc, thumbnail, false));
                }
                gridControl1.RefreshDataSource();

            }
            UpdateEnableState();

            // Restart loading operation if it was suspended
            if (working)
                RestartLoading();
        }

        /// <summary>
        /// Project cuts are edited through a temporary file and written back into the project. File
        /// templates are edited in place and their row refreshed through AddOrEditCut.
        /// </summary>
        private void btnEditTemplate_Click(object sender, EventArgs e)
        {
            // We need to suspend the loading operation
            bool working = backgroundWorker1.IsBusy;
            if (backgroundWorker1.IsBusy)
                backgroundWorker1.CancelAsync();

            int i = gridView1.GetFocusedDataSourceRowIndex();
            if (i < 0) return;
            CutEntry c = _Data[i];
            if (c == null) return;

            if (c.FromProject)
            {
                EditProjectCut(c);
            }
            else
            {
                string txt = SelectedTemplate;
                frmCutEditor.ExecuteEdit(this, ref txt, _Blast.Project);

                if (txt != "")
                {
                    string title, author, desc;
                    Bitmap thumbnail;
                    if (SPTCutOwner.OpenFileHeader(txt, out title, out author, out desc, out thumbnail))
                    {
                        AddOrEditCut(txt, title, author, desc, thumbnail);
                    }
                    gridControl1.RefreshDataSource();
                }
            }

            UpdateEnableState();

            // Restart loading operation if it was suspended
            if (working)
                RestartLoading();
        }

        /// <summary>
        /// Calling RunWorkerAsync on a busy BackgroundWorker throws InvalidOperationException.
        /// While a cancelled run is still ending, the restart is deferred to RunWorkerCompleted
        /// instead.
        /// </summary>
        private void RestartLoading()
        {
            if (backgroundWorker1.IsBusy)
                _RestartLoading = true;
            else
                backgroundWorker1.RunWorkerAsync();
        }

        private void EditProjectCut(CutEntry selected)
        {
            // The cut is exported to a temporary .SPC2 file so that the file-based editor can open
            // it.
            string fn = Path.ChangeExtension(Path.GetTempFileName(), "SPC2");

            int i = _Blast.Project.IndexOfCut(selected.Guid);
            if (i == -1) return;

            SPTCutOwner cd = _Blast.Project.OpenCut(_Blast.Project.Cuts[i]._Guid.ToString("b"));
            cd.DataFileMgr.Filename = fn;
            // The global blast context is switched to the cut only while it saves. The finally
            // block restores the previous context even if saving throws.
            IBlastContext oldContext = BlastContext.Context;
            try
            {
                BlastContext.Context = cd;
                cd.SaveFile();
            }
            finally
            {
                BlastContext.Context = oldContext;
            }

            frmCutEditor.ExecuteEdit(this, ref fn, _Blast.Project);

            if (fn != "")
            {
                // The edited file is read back, and the cut is then pointed at the project's data
                // file so SaveToProjectFile writes it into the project.
                cd.DataFileMgr.Filename = fn;
                cd.ReadFile(false);
                cd.DataFileMgr.Filename = _Blast.Project.DataFileMgr.Filename;
                cd.SaveToProjectFile();

                // Update in the cache
                foreach (CutEntry ce in _Data)
                {
                    // The row is found by Guid, and its text and thumbnail are copied from the
                    // cut's header and data file.
                    if (ce.Guid == cd.Guid)
                    {
                        ce.Title = cd.FileHeader.Title;
                        ce.Description = cd.FileHeader.Description;
                        ce.Author = cd.FileHeader.Author;
                        ce.Thumbnail = new Bitmap(cd.DataFileMgr.Thumbnail);
                        break;
                    }
                }
                gridControl1.RefreshDataSource();
            }

            // The project manager is notified whether or not the edit was saved.
            NotificationMgr.PostNotification(new NotificationUpdateProjectManager());
        }

        #region IFormTranslationCheck Implementation

        /// <summary>
        /// A single translation view, which is the form itself.
        /// </summary>
        public int GetNumTranslationViews()
        {
            return 1;
        }

        public void ShowTranslationView(int view)
        {
            Show();
        }

        #endregion

        /// <summary>
        /// Conversion must finish before the folder scan, because the scan reads only .spc2 files,
        /// including those just converted.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            ConvertLegacyCuts();
            ReadCutTemplates();
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled run skips the refresh. The restart flag is still honoured, so a run
            // cancelled by an edit starts again.
            if (!e.Cancelled)
                gridControl1.RefreshDataSource();
            if (_RestartLoading)
            {
                _RestartLoading = false;
                backgroundWorker1.RunWorkerAsync();
            }
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Converting and Loading only change the label. Any other state hides the progress
            // controls and shows the legacy import button.
            if ((LoadingState)e.UserState == LoadingState.Converting)
                this.labelProgress.Text = strResources.stCutToolConvertingLegacyFiles;
            else if ((LoadingState)e.UserState == LoadingState.Loading)
                this.labelProgress.Text = strResources.stCutToolImportingFiles;
            else
            {
                this.labelProgress.Visible = false;
                this.progressBarControl1.Visible = false;
                this.btnImportLegacyTemplates.Visible = true;
            }

            this.progressBarControl1.Position = e.ProgressPercentage;
            // Refreshing on every report shows rows that AddOrEditCut has added since the last
            // report.
            gridControl1.RefreshDataSource();
        }

        private enum LoadingState
        {
            NotStarted = 0,
            Converting = 1,
            Loading = 2,
            Finished = 3,
        }

        private void UpdateEnableState()
        {
            // Edit and delete both need a focused row.
            btnEditTemplate.Enabled = gridView1.GetFocusedDataSourceRowIndex() > -1;
            btnDeleteTemplate.Enabled = gridView1.GetFocusedDataSourceRowIndex() > -1;
        }

        private void btnImportLegacyTemplates_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.DefaultExt = "SPC";
                dlg.Title = strResources.stImportLegacyTemplates;
                dlg.RestoreDirectory = true;
                dlg.Multiselect = true;
                dlg.Filter = QuateLio.Utilities.BuildFilter(strResources.stCutTemplate, "*.SPC");
                DialogResult dr = dlg.ShowDialog(this);

                if (dr == DialogResult.OK)
                {
                    if (dlg.FileNames.Length > 0)
                    {
                        using (QuateLio.Forms.frmProgressBar f = new QuateLio.Forms.frmProgressBar())
                        {
                            f.IsProgress = true;
                            f.FormCaption = strResources.stImportLegacyTemplates;
                            f.Show();
                            int i = 1;
                            foreach (string fn in dlg.FileNames)
                            {
                                // Integer percent. For 3 files the steps are 33, 66 and 100.
                                f.Progress = Convert.ToInt32(i * 100 / dlg.FileNames.Length);

                                // Ensure the file is put in the AppData folder
                                string appdataFn = Path.Combine(AppUtils.GetAppDataSubfolder("CutTemplates"), Path.GetFileName(fn));
                                if (fn != appdataFn)
                                {
                                    if (File.Exists(appdataFn))
                                    {
                                        // The attribute is reset before deleting, because
                                        // File.Delete fails on a read-only file.
                                        File.SetAttributes(appdataFn, FileAttributes.Normal);
                                        File.Delete(appdataFn);
                                    }
                                    File.Copy(fn, appdataFn);
                                }

                                // The copied .SPC is converted, and the header of the .SPC2 with
                                // the same name is then read into the list.
                                if (SPTCutOwner.ConvertFile(appdataFn, false))
                                {
                                    appdataFn = Path.Combine(AppUtils.GetAppDataSubfolder("CutTemplates"), Path.ChangeExtension(Path.GetFileName(fn), ".SPC2"));
                                    string title, author, desc;
                                    Bitmap th;
                                    if (SPTCutOwner.OpenFileHeader(appdataFn, out title, out author, out desc, out th))
                                        AddOrEditCut(appdataFn, title, author, desc, th);
                                }

                                i++;
                            }

                            f.Hide();
                        }
                        gridControl1.RefreshDataSource();
                    }
                }
            }
            UpdateEnableState();
        }

        private void btnDeleteTemplate_Click(object sender, EventArgs e)
        {
            int i = gridView1.GetFocusedDataSourceRowIndex();
            if (i < 0) return;
            if (XtraMessageBox.Show(strResources.stConfirmDeleteTemplate, strResources.stConfirmation,
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                try
                {
                    // The row is removed and the cache rewritten only after the delete succeeds, so
                    // a failure leaves the list and cache as they were. A project cut is deleted
                    // from the project, a template from its file.
                    if (_Data[i].FromProject)
                    {
                        // The project cut is found by its Guid, not by its grid position.
                        _Blast.Project.DeleteCut(_Blast.Project.IndexOfCut(_Data[i].Guid));
                        NotificationMgr.PostNotification(new NotificationUpdateProjectManager());
                    }
                    else
                        File.Delete(SelectedTemplate);
                    _Data.RemoveAt(i);
                    gridControl1.RefreshDataSource();
                    SaveCutCache();
                }
                catch (Exception f)
                {
                    // The exception message is appended to the failure text. The row and cache
                    // stay as they were.
                    XtraMessageBox.Show(strResources.stFailedDeleteFile + f.Message);
                }
            }
            UpdateEnableState();
        }

        private void btnImportCutTemplates_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.DefaultExt = "SPC2";
                dlg.Title = strResources.stImportCutTemplates;
                dlg.RestoreDirectory = true;
                dlg.Multiselect = true;
                dlg.Filter = QuateLio.Utilities.BuildFilter(strResources.stCutTemplate, "*.SPC2");
                DialogResult dr = dlg.ShowDialog(this);

                if (dr == DialogResult.OK)
                {
                    if (dlg.FileNames.Length > 0)
                    {
                        using (QuateLio.Forms.frmProgressBar f = new QuateLio.Forms.frmProgressBar())
                        {
                            f.IsProgress = true;
                            f.FormCaption = strResources.stImportCutTemplates;
                            f.Show();
                            int i = 1;
                            foreach (string fn in dlg.FileNames)
                            {
                                f.Progress = Convert.ToInt32(i * 100 / dlg.FileNames.Length);

                                // Ensure the file is put in the AppData folder
                                string appdataFn = Path.Combine(AppUtils.GetAppDataSubfolder("CutTemplates"), Path.GetFileName(fn));
                                // The header is read only for files copied in from another folder.
                                // A file picked from the templates folder itself is not added
                                // here.
                                if (fn != appdataFn)
                                {
                                    if (File.Exists(appdataFn))
                                    {
                                        File.SetAttributes(appdataFn, FileAttributes.Normal);
                                        File.Delete(appdataFn);
                                    }
                                    File.Copy(fn, appdataFn);

                                    string title, author, desc;
                                    Bitmap th;
                                    // An existing row for the same path is updated, so importing a
                                    // template again does not create a duplicate.
                                    if (SPTCutOwner.OpenFileHeader(appdataFn, out title, out author, out desc, out th))
                                        AddOrEditCut(appdataFn, title, author, desc, th);
                                }

                                i++;
                            }

                            f.Hide();
                        }
                        gridControl1.RefreshDataSource();
                    }
                }
            }
            UpdateEnableState();
        }
    }
}
