/*
 * Holds the profile editor's form lifecycle, menu handlers, status bar updates and notification
 * handling. On load, the form registers itself and its tool manager with NotificationMgr, and
 * restores the recent-file list from user data. When shown, it saves the default toolbar layout to
 * a temporary file and then opens or creates a profile. Most edit commands act on _Project, redraw
 * the views, and then call UpdateEnableState so menu items follow the project, selection and undo
 * state. On close, the form asks to save, writes preferences, unregisters itself and deletes the
 * temporary layout file.
 */
#nullable disable warnings


using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using SPCosmos;
using Newtonsoft.Json;

using Calnoza.WinForms;
using Calnoza.Utils;
using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Forms;
using Galmevo.SPTunnels.Entities;
using Galmevo.WinForms;
using Galmevo.SPTunnels.Properties;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon;
using QuateLio;
using Galmevo.SPReporting;
using Galmevo.SPCommon.Entities;


namespace Galmevo.SPTunnels.Forms
{
	public partial class frmCustomProfileEditor
	{

		/// <summary>
		/// Checks that a profile exists and that both its StartPoint and EndPoint are set (-1 means
		/// unset). It shows a message on the first failure. It also caches the outcome in
		/// _ValidProfile as well as returning it.
		/// </summary>
		private bool ValidProfile()
		{
			SPTCustomProfileObject profile = _Project.FindProfile();
			if (profile == null)
			{
				XtraMessageBox.Show(strResources.stCustomProfileNoProfile);
				_ValidProfile = false;
				return false;
			}

			if (profile.StartPoint == -1 || profile.EndPoint == -1)
			{
				XtraMessageBox.Show(strResources.stCustomProfileNoEndPoint);
				_ValidProfile = false;
				return false;
			}
			// The end-point check runs again after RemoveDuplicates, so the result describes the
			// profile as it stands once duplicates are dropped.
			profile.RemoveDuplicates();
			if (profile.StartPoint == -1 || profile.EndPoint == -1)
			{
				XtraMessageBox.Show(strResources.stCustomProfileNoEndPoint);
				_ValidProfile = false;
				return false;
			}
			_ValidProfile = true;
			return true;
		}

		private void SaveUserPreferences()
		{
			// Sets the current tool back to the default tool before saving the bar and dock
			// layouts.
			_ToolManager.CurrentTool = _ToolManager.DefaultTool;
			AppUtils.LogSession("Begin SaveUserPreferences()");
			SaveBarLayout();
			SaveDockLayout();
			// The recent-file list is stored in reverse order. For example, _MRUFiles [A, B, C] is
			// written as [C, B, A].
			string[] userFileHistory = new string[_MRUFiles.Count];
			for (int i = 0; i < _MRUFiles.Count; i++)
				userFileHistory[_MRUFiles.Count - 1 - i] = _MRUFiles[i];
			AppUtils.UserData.SetValue("Files/ProfileEditorFileMRU", userFileHistory);
		}

	
		private void LoadUserPreferences(bool afterEdit)
		{
			AppUtils.LogInfo("Begin LoadUserPreferences(" + afterEdit.ToString() + ")");
			// The recent-file list is only restored on the first load, not after an edit.
			if (!afterEdit)
			{
				string[] userFileHistory;

				userFileHistory = AppUtils.UserData.asStringArray("Files/ProfileEditorFileMRU");
				for (int i = 0; i <= userFileHistory.Length - 1; i++)
				{
					// Files that no longer exist on disk are dropped quietly.
					if (File.Exists(userFileHistory[i]))
						AddToMostRecentFiles(userFileHistory[i]);
				}
			}
		}


		/// <summary>
		/// Recomputes the enabled and pressed state of the menus and toolbars. Most items only need
		/// an open project. Save also needs unsaved changes, and Save As needs either new mode or
		/// _AllowSave. Convert Polyline To Profile needs exactly one selected entity.
		/// </summary>
		private void UpdateEnableState()
		{
			if (DesignMode)
				return;

			mnuFileSave.Enabled = _Project != null && _Project.IsDirty;
			mnuFileSaveAs.Enabled = _Project != null && (_NewMode || _AllowSave);
			mnuFileClose.Enabled = _Project != null;
			mnuPrintSub.Enabled = _Project != null;
			mnuPrintReports.Enabled = _Project != null;
			mnuFilePrintView.Enabled = _Project != null;
			mnuFilePrintPreview.Enabled = _Project != null;
			mnuFileImport.Enabled = _Project != null;
			mnuFileImportCSV.Enabled = _Project != null;
			mnuFileImportDXF.Enabled = _Project != null;
			mnuFileImportXML.Enabled = _Project != null;
			mnuEditCut.Enabled = _Project != null && _Project.SelectionCount > 0;
			mnuEditCopy.Enabled = _Project != null && _Project.SelectionCount > 0;
			mnuEditPaste.Enabled = _Project != null && _Project.PasteAvailable();
			mnuEditDelete.Enabled = _Project != null && _Project.SelectionCount > 0;
			mnuEditEdit.Enabled = _Project != null && _Project.SelectionCount > 0;
			mnuEditCopyImage.Enabled = _Project != null;
			mnuEditEdit.Enabled = _Project != null;
			mnuEditProperties.Enabled = _Project != null;
			mnuEditRedo.Enabled = _Project != null;
			mnuEditSelect.Enabled = _Project != null;
			mnuEditSelectAll.Enabled = _Project != null;
			mnuEditSelectInvert.Enabled = _Project != null;
			mnuEditSelectExactly.Enabled = _Project != null;
			mnuEditSelectLike.Enabled = _Project != null;
			mnuEditSelectNone.Enabled = _Project != null;
			mnuEditSelectReverseOrder.Enabled = _Project != null;
			mnuEditUndo.Enabled = _Project != null;

			mnuView.Enabled = _Project != null;
			mnuViewGridButton.Down = _Project != null && glControl1.ShowGrid;
			mnuViewSnapToGrid.Down = _Project != null && glControl1.SnapToGrid;

			mnuToolsConvert.Enabled = _Project != null;
			mnuToolsConvertPolylineToProfile.Enabled = _Project != null && _Project.SelectionCount == 1;

			// A toolbar is shown only when it has at least one visible link, so empty bars stay
			// hidden.
			barDrawingTools.Visible = _Project != null && barDrawingTools.VisibleLinks.Count > 0;
			barViewTools.Visible = _Project != null && barViewTools.VisibleLinks.Count > 0;

			// Called last because it overrides the undo and redo states set above with the undo
			// manager's real state.
			UndoStateChanged();
		}

		private void UndoStateChanged()
		{
			// Both items start disabled so that they stay off when no project is open.
			mnuEditUndo.Enabled = false;
			mnuEditRedo.Enabled = false;

			if (_Project == null)
				return;

			mnuEditUndo.Enabled = _Project.UndoManager.CanUndo();
			// The hint adds the description of the next step to the localized word, which gives
			// text such as "Undo " plus the action's description.
			mnuEditUndo.Hint = strResources.stUndo + " " + _Project.UndoManager.NextUndoDescription();
			mnuEditRedo.Enabled = _Project.UndoManager.CanRedo();
			mnuEditRedo.Hint = strResources.stRedo + " " + _Project.UndoManager.NextRedoDescription();

			SetModified();
		}

		/// <summary>
		/// Receives messages from NotificationMgr once frmMainForm_Load has registered the form. It
		/// dispatches on the runtime type of the message, and ignores any type not listed here.
		/// </summary>
		public void Notification(NotificationMessage anObject)
		{
			if (anObject is NotifyMouseRealCoords)
			{
				SetCoordinates((anObject as NotifyMouseRealCoords).X, (anObject as NotifyMouseRealCoords).Y, (anObject as NotifyMouseRealCoords).Z);
			}
			else if (anObject is NotifyLayersUpdated)
			{
				PopulateLayerCombo();
			}
			else if (anObject is NotifyOwnerRefreshed)
			{
				UpdateEnableState();
			}
			else if (anObject is NotifyPreferencesUpdated)
			{
				// Preferences changed elsewhere are applied here: the project preferences are
				// reread, and the background and edit-value firing delay are updated.
				if (_Project != null)
				{
					_Project.DataFileMgr.ReadPreferences();
				}
				glControl1.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");
				Application.DoEvents();
				glControl1.Invalidate();
				glControl1.Refresh();
				// If the setting is missing, the current firing delay is passed as the default, so
				// it stays unchanged.
				RepositoryItem.EditValueChangedFiringDelay = AppUtils.UserData.asInteger("General/EditValueChangedFiringDelay", RepositoryItem.EditValueChangedFiringDelay);
			}
			else if (anObject is NotifyImmediateRefreshGLControl)
			{
				// An immediate refresh runs only when the message names no GL control.
				if ((anObject as NotifyImmediateRefreshGLControl)._glControl == null)
				{
					glControl1.RefreshViewImmediate();
				}
			}
			else if (anObject is NotificationStatusProgress)
			{
				if ((anObject as NotificationStatusProgress)._Status != null)
				{
					SetStatus((anObject as NotificationStatusProgress)._Status);
				}
				// A negative progress value means "no change", so a message can carry only a
				// status text.
				if ((anObject as NotificationStatusProgress)._Progess >= 0)
				{
					SetProgress((anObject as NotificationStatusProgress)._Progess);
				}
			}
			else if (anObject is NotifyProjectRefreshViews)
			{
				if (_Project != null)
				{
					_Project.RefreshViews();
				}
			}
			else if (anObject is NotifyToolChanged)
			{
				// Tool changes from other tool managers are ignored. When one of this form's
				// drawing tools is picked, the layer combo jumps to a fixed layer ID: 33 for line,
				// circle, point and polyline tools, and 7 for the text tool.
				if ((anObject as NotifyToolChanged)._ToolManager == _ToolManager)
				{
					BaseTool newTool = (anObject as NotifyToolChanged)._NewTool;
					if (newTool is SimpleLineTool || newTool is CircleTool || newTool is PointTool || newTool is PolylineTool)
					{
						barLayerCombo.EditValue = ListItemHelperBase<string, ILayer>.FindHelperInList(repositoryItemComboLayers.Items, _Project.LayerManager.LayerByID(33));
					}
					else if (newTool is SimpleTextTool)
					{
						barLayerCombo.EditValue = ListItemHelperBase<string, ILayer>.FindHelperInList(repositoryItemComboLayers.Items, _Project.LayerManager.LayerByID(7));
					}
				}
			}

		}


		public void SetProgress(double progress)
		{
			barProgressBar.EditValue = progress;
			// DoEvents lets the bar repaint while a long operation holds the UI thread.
			// SetStatusSimple skips this step.
			Application.DoEvents();
		}

		public void SetStatus(string status)
		{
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
			barLocationLabel.Caption = UIEditControlsMgr.ShowCoords(null, x, y, z);
			Application.DoEvents();
		}

		private void frmMainForm_Load(object sender, EventArgs e)
		{
			// During a translation check (_TransCheck), all setup is skipped.
			if (DesignMode || _TransCheck)
				return;

			_UIPrefs.RememberForm(false);

			LoadUserPreferences(false);

			NotificationMgr.RegisterObserver(this);
			// The tool manager is registered as well, so it receives the same notifications as the
			// form, including NotifyToolChanged.
			NotificationMgr.RegisterObserver(_ToolManager);
			_ToolManager.EditView = glControl1;
			_ToolManager._BarManager = barManager1;
			_ToolManager._ParentForm = this;
			glControl1.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");
			glControl1.MinimumZoomSize = 3;
			glControl1.GradeLineActive = true;

			SetFormCaption();

			SetStatus("");
			SetModified();
			UndoStateChanged();
		}


		private void frmMain_Shown(object sender, System.EventArgs e)
		{
			if (DesignMode || _TransCheck)
				return;

			SetAllTools();
			_ToolManager.SetStates();
			HideUnwantedOptions();

			// Saves the toolbar layout as it is after the tools are set up, to a temporary file.
			// frmMain_FormClosing deletes that file.
			_LayoutDefaultsRestore = Path.GetTempFileName();
			barManager1.SaveLayoutToXml(_LayoutDefaultsRestore);

			UpdateEnableState();

			glControl1.ShowGrid = true;
			glControl1.GridMode = EVGridMode.Simple;
			// The grid spacing is read from user data with a default of 1. The status editor shows
			// it converted to display units.
			glControl1.SimpleGridSpacing = AppUtils.UserData.asDouble("General/GridSpacing", 1);
			mnuStatusGridSpacing.EditValue = UnitsMgr.Convert(glControl1.SimpleGridSpacing, UnitType.Length);

			// Opening a file here uses whatever _FileName already holds.
			if (_NewMode)
				NewFile();
			else
				OpenFile();
		}

		private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			// CheckSave returning false, for example when the user cancels the save prompt, keeps
			// the form open. DialogResult mirrors that choice.
			e.Cancel = !CheckSave();
			// Save User Prefrences
			SaveUserPreferences();

			DialogResult = e.Cancel ? DialogResult.Cancel : DialogResult.OK;

			_UIPrefs.Save();
			NotificationMgr.UnRegisterObserver(this);

			try
			{
				// Any error while deleting the temporary layout file is ignored.
				if (_LayoutDefaultsRestore != "" && File.Exists(_LayoutDefaultsRestore))
				{
					File.Delete(_LayoutDefaultsRestore);
				}
			}
			catch
			{
			}
		}

		private void mnuFileExit_ItemClick(object sender, ItemClickEventArgs e)
		{
			Close();
		}

		private void mnuFile_Popup(object sender, EventArgs e)
		{
			UpdateEnableState();
		}

		private void mnuEdit_Popup(object sender, EventArgs e)
		{
			UpdateEnableState();
		}

		private void mnuWindow_Popup(object sender, EventArgs e)
		{
			UpdateEnableState();
		}

		private void mnuFileNew_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (CloseFile())
				NewFile();
		}

		private void mnuFileOpen_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Pending changes are handled before another file replaces the project.
			if (!CheckSave())
				return;

			using (var dlg = new System.Windows.Forms.OpenFileDialog())
			{
				dlg.DefaultExt = ".SPP2";
				dlg.Filter = strResources.stShotplusProfileFilter;
				dlg.FilterIndex = 0;
				dlg.CheckFileExists = true;
				dlg.CheckPathExists = true;
				dlg.InitialDirectory = ProfileTemplateDirectory();
				dlg.RestoreDirectory = true;
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					_FileName = dlg.FileName;
					OpenFile();
				}
			}
		}

		private void mnuFileSave_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Open edits must be finished before anything is written.
			if (!FinishAllEdits())
				return;

			// The extension check ignores case, so "x.spp2" saves directly. Any other extension is
			// changed to .SPP2, for example "job.spp" becomes "job.SPP2", and the save then goes
			// through Save As so the user confirms the location.
			if (_FileName == "" || Path.GetExtension(_FileName).ToUpper() != ".SPP2")
			{
				if (Path.GetExtension(_FileName).ToUpper() != ".SPP2")
					_FileName = Path.ChangeExtension(_FileName, ".SPP2");
				mnuFileSaveAs_ItemClick(sender, e);
			}
			else
			{
				SaveFile();
			}
		}

		private void mnuFileSaveAs_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (!FinishAllEdits())
				return;

			using (var dlg = new System.Windows.Forms.SaveFileDialog())
			{
				dlg.Title = strResources.stSPPSaveCaption;
				dlg.Filter = strResources.stShotplusProfileFilter;
				dlg.DefaultExt = "SPP2";
				dlg.AddExtension = true;
				dlg.FilterIndex = 0;
				dlg.CheckPathExists = true;
				dlg.InitialDirectory = ProfileTemplateDirectory();
				dlg.RestoreDirectory = true;
				// The dialog is prefilled with the project title.
				dlg.FileName = _Project.FileHeader.Title;
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					// The extension is forced to .SPP2 whatever the user typed. The file is added
					// to the recent list before it is saved.
					_FileName = Path.ChangeExtension(dlg.FileName, ".SPP2");
					AddToMostRecentFiles(_FileName);
					if (_FileName != "")
					{
						SaveFile();
					}
					SetFormCaption();
					SetModified();
				}
			}
		}

		private void mnuFileRecentFiles_ListItemClick(object sender, ListItemClickEventArgs e)
		{
			if (!CheckSave())
				return;

			// e.Index indexes _MRUFiles directly, so the menu list must be in the same order as
			// that list.
			_FileName = _MRUFiles[e.Index];

			OpenFile();
		}

		private void mnuFileClose_ItemClick(object sender, ItemClickEventArgs e)
		{
			CloseFile();
		}

		private void mnuViewLayerManager_ItemClick(object sender, ItemClickEventArgs e)
		{
			dockLayerManager.Visibility = DockVisibility.Visible;
		}




		private void evOpenGLControl1_Load(object sender, EventArgs e)
		{
			// Paint and Resize do nothing until this flag is set, so the viewport is never drawn
			// or resized before SetupViewport has run.
			_FormLoaded = true;
			glControl1.Perspective = START_IN_PERSPECTIVE;
			glControl1.SetupViewport();
		}

		private void evOpenGLControl1_Paint(object sender, PaintEventArgs e)
		{
			if (!_FormLoaded)
				return;

			glControl1.DoPaint();
		}

		private void evOpenGLControl1_Resize(object sender, EventArgs e)
		{
			if (!_FormLoaded)
				return;

			glControl1.ResizeWindow();
			glControl1.Invalidate();
		}


		private void popupMenuUndo_ItemClick(object sender, ItemClickEventArgs e)
		{
			// The loop runs one more time than the tag value. The item tagged 0 undoes one step,
			// and the item tagged 2 undoes three.
			for (int i = 0; i <= (int)(e.Item.Tag); i++)
				_Project.UndoManager.Undo();
			_Project.RefreshViews();
		}

		private void popupMenuUndoMenu_BeforePopup(object sender, CancelEventArgs e)
		{
			// The popup is rebuilt each time it opens. Each item's Tag is its position in
			// AllUndoDescriptions, which popupMenuUndo_ItemClick turns into an undo count.
			popupMenuUndoMenu.ClearLinks();
			int i = 0;
			foreach (string desc in _Project.UndoManager.AllUndoDescriptions())
			{
				BarItem item = new BarButtonItem(barManager1, desc);
				item.ItemClick += popupMenuUndo_ItemClick;
				item.Tag = i;
				i++;
				popupMenuUndoMenu.AddItem(item);
			}
		}


		private void barLayerCombo_EditValueChanged(object sender, EventArgs e)
		{
#pragma warning disable IDE0041 // Use 'is null' check
			// _PopulatingLayers blocks this handler while the combo is being refilled, so
			// refilling does not change the project's default layer.
			if (_Project == null || _PopulatingLayers == true)
#pragma warning restore IDE0041 // Use 'is null' check
				return;
			_Project.LayerManager.DefaultLayer = (barLayerCombo.EditValue as ListItemHelper<ILayer>).Payload;
			_Project.RefreshViews();
		}

		/// <summary>
		/// Paste, cut, copy and delete call UpdateEnableState because they change the selection or
		/// the clipboard, which the edit items depend on.
		/// </summary>
		private void mnuEditPaste_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_Project != null)
			{
				_Project.Paste();
				_Project.RefreshViews();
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
			if (_Project != null)
			{
				_Project.Delete(true);
				_Project.RefreshViews();
				UpdateEnableState();
			}
		}

		private void mnuEditCut_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_Project != null)
			{
				_Project.Cut();
				_Project.RefreshViews();
				UpdateEnableState();
			}
		}

		private void mnuEditCopyImage_ItemClick(object sender, ItemClickEventArgs e)
		{
			glControl1.CopyToClipboard();
		}

		private void mnuEditSelectAll_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_Project != null)
			{
				_Project.SelectAll();
				_Project.RefreshViews();
			}
		}

		private void mnuEditSelectInvert_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_Project != null)
			{
				_Project.SelectInvert();
				_Project.RefreshViews();
			}
		}

		private void mnuEditSelectNone_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_Project != null)
			{
				_Project.SelectNone();
				_Project.RefreshViews();
			}
		}

		private void mnuEditSelectLike_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_Project != null)
			{
				_Project.SelectLike();
				_Project.RefreshViews();
			}
		}

		private void mnuEditSelectExactly_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_Project != null)
			{
				_Project.SelectExact();
				_Project.RefreshViews();
			}
		}

		private void mnuEditEdit_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (_Project != null)
			{
				_Project.Edit(_ToolManager, null, -1);
				_Project.RefreshViews();
			}
		}

		private void mnuEditProperties_ItemClick(object sender, ItemClickEventArgs e)
		{
			// The header fields go to the dialog by ref. They are written back, and the project
			// marked dirty, only if the dialog returns true.
			string title = _Project.FileHeader.Title;
			string description = _Project.FileHeader.Description;
			string author = _Project.FileHeader.Author;
			if (frmEditCutHeader.Execute(this, strResources.stEditProfileDetails, false, ref title, ref author, ref description))
			{
				_Project.FileHeader.Title = title;
				_Project.FileHeader.Description = description;
				_Project.FileHeader.Author = author;
				_Project.IsDirty = true;
				UpdateEnableState();
			}
		}

		private void mnuEditUndo_ItemClick(object sender, ItemClickEventArgs e)
		{
			// The selection is cleared before undo and redo.
			_Project.SelectNone();
			_Project.UndoManager.Undo();
			_Project.RefreshViews();
			SetModified();
		}

		private void mnuEditRedo_ItemClick(object sender, ItemClickEventArgs e)
		{
			_Project.SelectNone();
			_Project.UndoManager.Redo();
			_Project.RefreshViews();
			SetModified();
		}

		private void dockManager1_Sizing(object sender, SizingEventArgs e)
		{
		}

		private void barManager1_ItemClick(object sender, ItemClickEventArgs e)
		{
			AppUtils.LogSession("Menu item clicked: " + e.Item.Name);
		}

		private void mnuView_Popup(object sender, EventArgs e)
		{
			mnuViewGrid.Checked = glControl1.ShowGrid;
			mnuViewAxes.Checked = glControl1.ShowAxes;
			mnuReverseDrawOrder.Checked = glControl1.ReverseDrawOrder;
		}

		private void mnuViewZoomAll_ItemClick(object sender, ItemClickEventArgs e)
		{
			_ToolManager.EditView.ZoomAll();
		}

		private void mnuReverseDrawOrder_ItemClick(object sender, ItemClickEventArgs e)
		{
			glControl1.ReverseDrawOrder = !glControl1.ReverseDrawOrder;
			mnuReverseDrawOrder.Checked = glControl1.ReverseDrawOrder;
			glControl1.Invalidate();
		}

		private void mnuViewPlanView_ItemClick(object sender, ItemClickEventArgs e)
		{
			glControl1.SetViewPlanDown();
		}

		private void mnuViewResetOrientation_ItemClick(object sender, ItemClickEventArgs e)
		{
			glControl1.SetViewPlanDown();
			glControl1.ZoomAll();
		}


		/// <summary>
		/// Each of these view toggles sets the visibility of one fixed layer ID from the check
		/// item's state, then redraws.
		/// </summary>
		private void mnuViewTies_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			_Project.LayerManager.LayerByID(8).Visible = (sender as BarCheckItem).Checked;
			_Project.RefreshViews();
		}

		private void mnuViewLeadins_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			_Project.LayerManager.LayerByID(13).Visible = (sender as BarCheckItem).Checked;
			_Project.RefreshViews();
		}

		private void mnuViewRows_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			_Project.LayerManager.LayerByID(14).Visible = (sender as BarCheckItem).Checked;
			_Project.RefreshViews();
		}

		private void mnuViewBench_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			_Project.LayerManager.LayerByID(6).Visible = (sender as BarCheckItem).Checked;
			_Project.RefreshViews();
		}

		private void mnuViewText_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			_Project.LayerManager.LayerByID(7).Visible = (sender as BarCheckItem).Checked;
			_Project.RefreshViews();
		}

		private void mnuViewIkonTools_CheckedChanged(object sender, ItemClickEventArgs e)
		{
			_Project.LayerManager.LayerByID(9).Visible = (sender as BarCheckItem).Checked;
			_Project.RefreshViews();
		}

		private void barManager1_LayoutUpgrade(object sender, DevExpress.Utils.LayoutUpgradeEventArgs e)
		{
		}

		private void mnuTextBigger_ItemClick(object sender, ItemClickEventArgs e)
		{
		}

		private void mnuTextSmaller_ItemClick(object sender, ItemClickEventArgs e)
		{
		}

		private void mnuToolsGeneralExpandPolygon_ItemClick(object sender, ItemClickEventArgs e)
		{
			double offset;
			int juniper;
			bool warp;
			// The dialog's out values are applied only when it returns true.
			if (frmExpandPolygonDlg.Execute(this, out offset, out juniper, out warp))
			{
				_Project.ExpandPolygon(offset, juniper, warp);
			}
		}

		private void mnuToolsGeneralMoveCopyEntities_ItemClick(object sender, ItemClickEventArgs e)
		{
			T3DVector offset;
			bool delete;
			if (frmMoveCopyEntitiesDlg.Execute(this, out offset, out delete))
			{
				_Project.MoveCopyEntities(offset, delete);
			}

		}

		private void mnuEditGradeLineObject_ItemClick(object sender, ItemClickEventArgs e)
		{
			frmEditGradeLine.Execute(this, glControl1);
			glControl1.RefreshViewImmediate();
		}

		private void mnuViewGridButton_ItemClick(object sender, ItemClickEventArgs e)
		{
			glControl1.ShowGrid = !glControl1.ShowGrid;
			glControl1.RefreshViewImmediate();
			mnuViewGrid.Checked = glControl1.ShowGrid;
			UpdateEnableState();
			// After toggling the grid, the menu check is synced and NotifyHoleVisibilityChanged is
			// posted to other observers.
			NotificationMgr.PostNotification(new NotifyHoleVisibilityChanged());
		}

		private void mnuViewSnapToGrid_ItemClick(object sender, ItemClickEventArgs e)
		{
			glControl1.SnapToGrid = !glControl1.SnapToGrid;
			UpdateEnableState();
		}

		private void repositoryItemSpinEdit4_EditValueChanged(object sender, EventArgs e)
		{
			// Converts the entered value from display units back to internal units. It is stored
			// under General/GridSpacing, the key that frmMain_Shown reads at startup.
			glControl1.SimpleGridSpacing = UnitsMgr.ConvertExternal(Convert.ToDouble((sender as DevExpress.XtraEditors.SpinEdit).Value), UnitType.Length);
			AppUtils.UserData.SetDouble("General/GridSpacing", glControl1.SimpleGridSpacing);
			glControl1.RefreshViewImmediate();
		}

		private void mnuCalculationsProfileMetrics_ItemClick(object sender, ItemClickEventArgs e)
		{
		}

		// Implement IFormTranslationCheck interface. This must be implemented.
		public int GetNumTranslationViews()
		{
			return 1;
		}

		// Implement IFormTranslationCheck interface. This must be implemented.
		public void ShowTranslationView(int view)
		{
			// Sets _TransCheck before Show, so the Load and Shown handlers skip their normal
			// setup.
			_TransCheck = true;
			Show();
		}

		/// <summary>
		/// Finds the extents of the polygon's coordinates and asks the user for a scale factor.
		/// Returns false with nothing changed if the dialog is cancelled.
		/// </summary>
		private bool ScalePolygon(SPTCustomProfileObject aPoly)
		{
			T3DRectPrism ext = new T3DRectPrism();
			foreach (T3DVector vec in aPoly.CoordsList)
			{
				ext.Include(vec);
			}
			double sf;
			if (!frmDxfImportScaleFactor.Execute(this, ext, out sf))
			{
				return false;
			}
			// The coordinates change in place: X and Y are divided by the factor and Z is set to
			// 0. For example, with sf = 1000, a point (2500, 400, 7) becomes (2.5, 0.4, 0).
			foreach (T3DVector vec in aPoly.CoordsList)
			{
				vec.X /= sf;
				vec.Y /= sf;
				vec.Z = 0;
			}
			return true;
		}

	}
}
