/*
 * A modal dialog that scans a chosen folder and all its subfolders for XML files, lists what it
 * found, and on OK loads each file as RhinoData and merges its holes, log data names and, if
 * selected, surfaces into the given blast. Execute shows the form and calls ApplyData only when
 * the dialog ends with OK. The scan fills _FolderInformation, which feeds the memo listing, the
 * OK-button enable rule and the import. The six check boxes travel as one ImportOptions flags
 * value, and the folder text and that value are registered with the preferences manager on load
 * and saved when the form closes.
 */
using System;
using System.IO;
using System.Linq;

namespace Galmevo.SPCommon.Imports.Rhino
{
	public class frmImportBulkRhinoData : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// ApplyData runs after ShowDialog returns but before the using block disposes the form, so
		/// the check boxes and the scanned list are still readable; returns true only for OK.
		/// </summary>
		public static bool Execute(System.Windows.Forms.IWin32Window parent, SPBlast blast)
		{
			using (var F = new frmImportBulkRhinoData())
			{
				F._Blast = blast;
				if (F.ShowDialog(parent) == System.Windows.Forms.DialogResult.OK)
				{
					F.ApplyData();
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// One XML file found by the scan; RelFileName is relative to the chosen folder and is what
		/// the memo shows through ToString, while FullFileName is what the import loads.
		/// </summary>
		private class FileInformation
		{
			public string RelFileName;
			public string FullFileName;

			public override string ToString() => RelFileName;
		}

		/// <summary>
		/// Cleared at the start of each scan so rescanning never duplicates entries; read by
		/// UpdateEnableState and ApplyData.
		/// </summary>
		private readonly System.Collections.Generic.List<FileInformation> _FolderInformation = new System.Collections.Generic.List<FileInformation>();

		public frmImportBulkRhinoData()
		{
			InitializeComponent();
			_UIPrefs = new Calnoza.WinForms.UserInterfacePrefsMgr(this);
		}

		private SPBlast _Blast;
		private readonly Calnoza.WinForms.UserInterfacePrefsMgr _UIPrefs;
		/// <summary>
		/// Lets the preferences manager read and write all six check boxes as a single flags value
		/// through reflection on this property's name.
		/// </summary>
		private RhinoData.ImportOptions UserImportOptions { get => GetImportOptions(); set => SetImportOptions(value); }

		private void frmImportRhinoData_Load(object sender, EventArgs e)
		{
			_UIPrefs.RememberForm(Calnoza.WinForms.UIPrefsFormResize.PositionAndSize);
			_UIPrefs.RememberProperty (editFolderName, "Text");
			_UIPrefs.RememberProperty (this, "UserImportOptions");

			Galmevo.WinForms.UIEditControlsMgr.SetUIEditors(this);

			UpdateEnableState();
		}

		private void frmImportRhinoData_Shown(object sender, EventArgs e)
		{
			SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);
		}

		private void frmImportRhinoData_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			_UIPrefs.Save();
		}

		private void UpdateEnableState()
		{
			// Process is enabled only while the text names an existing directory; OK needs a
			// non-empty scan result and at least one option, where zero means None, and depends on
			// the last scan rather than on the current folder text.
			btnProcessFolder.Enabled = Directory.Exists(editFolderName.Text);
			btnOK.Enabled = _FolderInformation.Count > 0 && GetImportOptions() != 0;
		}

		/// <summary>
		/// Each checked box ORs in its flag, so checking location and diameter gives Collar |
		/// Diameter, and checking nothing gives None.
		/// </summary>
		private RhinoData.ImportOptions GetImportOptions()
		{
			RhinoData.ImportOptions result = RhinoData.ImportOptions.None;
			if (checkHoleLocation.Checked)
			{
				result |= RhinoData.ImportOptions.Collar;
			}
			if (checkHoleTrack.Checked)
			{
				result |= RhinoData.ImportOptions.Track;
			}
			if (checkDiameter.Checked)
			{
				result |= RhinoData.ImportOptions.Diameter;
			}
			if (checkProfileData.Checked)
			{
				result |= RhinoData.ImportOptions.ProfileData;
			}
			if (checkIntercepts.Checked)
			{
				result |= RhinoData.ImportOptions.Intercepts;
			}
			if (checkSurfaces.Checked)
			{
				result |= RhinoData.ImportOptions.Surfaces;
			}

			return result;
		}

		/// <summary>
		/// Inverse of GetImportOptions; each Checked assignment can raise CheckedChanged, which
		/// re-runs UpdateEnableState.
		/// </summary>
		private void SetImportOptions(RhinoData.ImportOptions result)
		{
			checkHoleLocation.Checked = result.HasFlag (RhinoData.ImportOptions.Collar);
			checkHoleTrack.Checked = result.HasFlag (RhinoData.ImportOptions.Track);
			checkDiameter.Checked = result.HasFlag (RhinoData.ImportOptions.Diameter);
			checkProfileData.Checked = result.HasFlag (RhinoData.ImportOptions.ProfileData);
			checkIntercepts.Checked = result.HasFlag (RhinoData.ImportOptions.Intercepts);
			checkSurfaces.Checked = result.HasFlag (RhinoData.ImportOptions.Surfaces);
		}

		private void editFilename_ButtonClick (object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			using (var dlg = new System.Windows.Forms.FolderBrowserDialog())
			{
				// On cancel the folder text is left unchanged; setting Text raises
				// EditValueChanged, which refreshes the button states.
				if (dlg.ShowDialog (this) == System.Windows.Forms.DialogResult.Cancel)
				{
					return;
				}
				editFolderName.Text = dlg.SelectedPath;
			}
		}

		/// <summary>
		/// The memo is rewritten in discovery order, where a folder's own files come before those
		/// of its subfolders.
		/// </summary>
		private void ProcessFolder()
		{
			_FolderInformation.Clear();
			ProcessFolder (editFolderName.Text);
			memoEdit1.Clear();

			foreach (var item in _FolderInformation)
			{
				memoEdit1.AppendLine(item.ToString());
			}
		}

		private void ProcessFolder(string folderName)
		{
			// Only this folder's own *.xml files are listed here; deeper levels come from the
			// recursion below, giving a depth-first walk.
			string[] fileNames = Directory.GetFiles(folderName, "*.xml");
			foreach (string fileName in fileNames)
			{
				ProcessFile(fileName);
			}

			string[] folders = Directory.GetDirectories(folderName);
			if (folders != null)
			{
				foreach (string folder in folders)
				{
					ProcessFolder(folder);
				}
			}
		}

		private void ProcessFile(string fileName)
		{
			// The containing directory is made relative to the selected folder, for example
			// C:\Data\A\h.xml against C:\Data gives "A", and Combine then yields "A\h.xml".
			string relFileName = GetRelativePath(Path.GetDirectoryName(fileName), editFolderName.Text);
			_FolderInformation.Add(new FileInformation()
			{
				RelFileName = Path.Combine(relFileName, Path.GetFileName(fileName)),
				FullFileName = Path.GetFullPath(fileName),
			});
		}

		/// <summary>
		/// All files share one undo transaction, and the counters accumulate across files through
		/// ref parameters.
		/// </summary>
		private void ApplyData()
		{
			var importOptions = GetImportOptions();

			_Blast.UndoManager.BeginTransaction("Import RHINO data");
			int countAdd = 0;
			int countUpdate = 0;
			int countSurfaces = 0;

			try
			{
				foreach (var item in _FolderInformation)
				{
					var data = RhinoData.FromFile(item.FullFileName);
					ApplyData(data, importOptions, ref countAdd, ref countUpdate, ref countSurfaces);
				}
			}
			finally
			{
				// The finally block commits even when a file fails to load, so changes from
				// earlier files are kept, and the exception then skips the summary message.
				_Blast.UndoManager.CommitTransaction();
			}
			DevExpress.XtraEditors.XtraMessageBox.Show ($"Added {countAdd} new holes, updated {countUpdate} holes, add {countSurfaces} surfaces");
		}
		
		private void ApplyData (RhinoData data, RhinoData.ImportOptions importOptions, ref int countAdd, ref int countUpdate, ref int countSurfaces)
		{
			var processHoleAssayOptions = new Galmevo.CommonDesign.HoleDesignData(); // bad... presuming defaults... just allocate one for everything

			foreach (var rhinoHole in data.Holes.Hole)
			{
				// Holes with a null or empty ID, or that fail IsValid, are skipped and not
				// counted.
				if (!string.IsNullOrEmpty(rhinoHole.HoleID) && RhinoData.IsValid (rhinoHole))
				{
					var matchHole = RhinoData.AddOrUpdateHoleToBlast(_Blast, rhinoHole, processHoleAssayOptions, importOptions);
					// A null result is counted as an update and any other result as an add.
					if (matchHole == null)
					{
						countUpdate++;
					} else {
						countAdd++;
					}				
				}
			}

			// Trace names are gathered from every hole's profiles, including skipped holes and
			// whatever the options are; Distinct removes repeats and the Where keeps only names
			// not already listed.
			var assayDataNames = data.Holes.Hole.Select(x => x.ProfileData).SelectMany(x => x.Profile).Select(x => x.TraceName).Distinct().ToArray();
			_Blast.SPDefaultValues.LogDataNames.AddRange(assayDataNames.Where(x => !_Blast.SPDefaultValues.LogDataNames.Contains (x)));

			if (importOptions.HasFlag (RhinoData.ImportOptions.Surfaces))
			{
				// Surfaces are added only when that option is set and the file has a surface list;
				// a false result from AddSurface is not counted.
				if (data.Surfaces?.Surface != null)
				{
					foreach (var item in data.Surfaces.Surface)
					{
						if (RhinoData.AddSurface(_Blast, item))
						{
							countSurfaces++;
						}
					}
				}
			}
		}

		/// <summary>
		/// Splits both paths on backslashes and finds their common leading segments, returning
		/// absPath unchanged if even the first segment differs; each remaining non-empty absPath
		/// segment adds "..\", and then the rest of relTo follows, so C:\a\b against C:\a\c\d gives
		/// "..\c\d".
		/// </summary>
		public string RelativePath (string absPath, string relTo)
		{
			string[] absDirs = absPath.Split ('\\');
			string[] relDirs = relTo.Split ('\\');

			// Get the shortest of the two paths
			int len = absDirs.Length < relDirs.Length ? absDirs.Length : relDirs.Length;

			// Use to determine where in the loop we exited
			int lastCommonRoot = -1;
			int index;

			// Find common root
			for (index = 0; index < len; index++)
			{
				if (absDirs[index] == relDirs[index])
				{
					lastCommonRoot = index;
				}
				else
				{
					break;
				}
			}

			// If we didn't find a common prefix then return the path unchanged
			if (lastCommonRoot == -1)
			{
				return absPath;
			}

			// Build up the relative path
			System.Text.StringBuilder relativePath = new System.Text.StringBuilder();

			// Add on the ..
			for (index = lastCommonRoot + 1; index < absDirs.Length; index++)
			{
				if (absDirs[index].Length > 0)
				{
					relativePath.Append("..\\");
				}
			}

			// Add on the folders
			for (index = lastCommonRoot + 1; index < relDirs.Length - 1; index++)
			{
				relativePath.Append(relDirs[index] + "\\");
			}
			relativePath.Append(relDirs[relDirs.Length - 1]);

			return relativePath.ToString();
		}

		// https://stackoverflow.com/questions/703281/getting-path-relative-to-the-current-working-directory
		public static string GetRelativePath(string fullPath, string basePath)
		{
			if (!basePath.EndsWith (@"\"))
			{
				// this is required... if base path ends with "abc" then it treats "abc" as a filename where we expect it to be a folder name
				basePath = basePath + @"\";
			}
			// Require trailing backslash for path
			var pathUri = new Uri(basePath);
			var folderUri = new Uri(fullPath);
			var relativeUri = pathUri.MakeRelativeUri(folderUri);
			// Uri gives forward slashes, so C:\Data\A\B against C:\Data\ becomes "A/B" and then
			// "A\B".
			return relativeUri.ToString().Replace("/", @"\");
		}

		/// <summary>
		/// Shared CheckedChanged handler for all six option boxes.
		/// </summary>
		private void checkHoleLocation_CheckedChanged(object sender, EventArgs e)
		{
			UpdateEnableState();
		}

		private void editFilename_EditValueChanged(object sender, EventArgs e)
		{
			UpdateEnableState();
		}

		private void btnProcessFolder_Click(object sender, EventArgs e)
		{
			ProcessFolder();
			// Run after the scan so OK reflects the new list.
			UpdateEnableState();
		}

		#region Designer code

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.ButtonEdit editFolderName;
		private DevExpress.XtraEditors.CheckEdit checkHoleLocation;
		private DevExpress.XtraEditors.CheckEdit checkHoleTrack;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.CheckEdit checkProfileData;
		private DevExpress.XtraEditors.CheckEdit checkIntercepts;
		private DevExpress.XtraEditors.CheckEdit checkDiameter;
		private DevExpress.XtraEditors.CheckEdit checkSurfaces;
		private DevExpress.XtraEditors.SimpleButton btnProcessFolder;
		private DevExpress.XtraEditors.MemoEdit memoEdit1;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// OK and Cancel carry DialogResult values, so clicking either closes the modal dialog with
		/// the result that Execute tests.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmImportBulkRhinoData));
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.editFolderName = new DevExpress.XtraEditors.ButtonEdit();
			this.checkHoleLocation = new DevExpress.XtraEditors.CheckEdit();
			this.checkHoleTrack = new DevExpress.XtraEditors.CheckEdit();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.checkSurfaces = new DevExpress.XtraEditors.CheckEdit();
			this.checkProfileData = new DevExpress.XtraEditors.CheckEdit();
			this.checkIntercepts = new DevExpress.XtraEditors.CheckEdit();
			this.checkDiameter = new DevExpress.XtraEditors.CheckEdit();
			this.btnProcessFolder = new DevExpress.XtraEditors.SimpleButton();
			this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
			((System.ComponentModel.ISupportInitialize)(this.editFolderName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkHoleLocation.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkHoleTrack.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkSurfaces.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkProfileData.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkIntercepts.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkDiameter.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Name = "btnOK";
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			// 
			// labelControl1
			// 
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			// 
			// editFolderName
			// 
			resources.ApplyResources(this.editFolderName, "editFolderName");
			this.editFolderName.Name = "editFolderName";
			this.editFolderName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.editFolderName.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.editFilename_ButtonClick);
			this.editFolderName.EditValueChanged += new System.EventHandler(this.editFilename_EditValueChanged);
			// 
			// checkHoleLocation
			// 
			resources.ApplyResources(this.checkHoleLocation, "checkHoleLocation");
			this.checkHoleLocation.Name = "checkHoleLocation";
			this.checkHoleLocation.Properties.Caption = resources.GetString("checkHoleLocation.Properties.Caption");
			this.checkHoleLocation.CheckedChanged += new System.EventHandler(this.checkHoleLocation_CheckedChanged);
			// 
			// checkHoleTrack
			// 
			resources.ApplyResources(this.checkHoleTrack, "checkHoleTrack");
			this.checkHoleTrack.Name = "checkHoleTrack";
			this.checkHoleTrack.Properties.Caption = resources.GetString("checkHoleTrack.Properties.Caption");
			this.checkHoleTrack.CheckedChanged += new System.EventHandler(this.checkHoleLocation_CheckedChanged);
			// 
			// groupControl1
			// 
			resources.ApplyResources(this.groupControl1, "groupControl1");
			this.groupControl1.Controls.Add(this.checkSurfaces);
			this.groupControl1.Controls.Add(this.checkProfileData);
			this.groupControl1.Controls.Add(this.checkIntercepts);
			this.groupControl1.Controls.Add(this.checkDiameter);
			this.groupControl1.Controls.Add(this.checkHoleLocation);
			this.groupControl1.Controls.Add(this.checkHoleTrack);
			this.groupControl1.Name = "groupControl1";
			// 
			// checkSurfaces
			// 
			resources.ApplyResources(this.checkSurfaces, "checkSurfaces");
			this.checkSurfaces.Name = "checkSurfaces";
			this.checkSurfaces.Properties.Caption = resources.GetString("checkSurfaces.Properties.Caption");
			this.checkSurfaces.CheckedChanged += new System.EventHandler(this.checkHoleLocation_CheckedChanged);
			// 
			// checkProfileData
			// 
			resources.ApplyResources(this.checkProfileData, "checkProfileData");
			this.checkProfileData.Name = "checkProfileData";
			this.checkProfileData.Properties.Caption = resources.GetString("checkProfileData.Properties.Caption");
			this.checkProfileData.CheckedChanged += new System.EventHandler(this.checkHoleLocation_CheckedChanged);
			// 
			// checkIntercepts
			// 
			resources.ApplyResources(this.checkIntercepts, "checkIntercepts");
			this.checkIntercepts.Name = "checkIntercepts";
			this.checkIntercepts.Properties.Caption = resources.GetString("checkIntercepts.Properties.Caption");
			this.checkIntercepts.CheckedChanged += new System.EventHandler(this.checkHoleLocation_CheckedChanged);
			// 
			// checkDiameter
			// 
			resources.ApplyResources(this.checkDiameter, "checkDiameter");
			this.checkDiameter.Name = "checkDiameter";
			this.checkDiameter.Properties.Caption = resources.GetString("checkDiameter.Properties.Caption");
			this.checkDiameter.CheckedChanged += new System.EventHandler(this.checkHoleLocation_CheckedChanged);
			// 
			// btnProcessFolder
			// 
			resources.ApplyResources(this.btnProcessFolder, "btnProcessFolder");
			this.btnProcessFolder.Name = "btnProcessFolder";
			this.btnProcessFolder.Click += new System.EventHandler(this.btnProcessFolder_Click);
			// 
			// memoEdit1
			// 
			resources.ApplyResources(this.memoEdit1, "memoEdit1");
			this.memoEdit1.Name = "memoEdit1";
			// 
			// frmImportBulkRhinoData
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.memoEdit1);
			this.Controls.Add(this.btnProcessFolder);
			this.Controls.Add(this.groupControl1);
			this.Controls.Add(this.editFolderName);
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmImportBulkRhinoData";
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmImportRhinoData_FormClosing);
			this.Load += new System.EventHandler(this.frmImportRhinoData_Load);
			this.Shown += new System.EventHandler(this.frmImportRhinoData_Shown);
			((System.ComponentModel.ISupportInitialize)(this.editFolderName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkHoleLocation.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkHoleTrack.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.checkSurfaces.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkProfileData.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkIntercepts.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkDiameter.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
