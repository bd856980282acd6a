/*
 * Handles the main form's Help, File and View menu commands, its closing sequence and two timers.
 * The file commands share the current project, _FileName and _LastFilePath: the open, save-as and
 * merge dialogs start in the folder of the current file, or else in the folder of the last used
 * path. DoFileSave hands over to DoFileSaveAs whenever there is no name ending in .spf, so every
 * save ends with that extension. Commands that drop or replace the project go through CheckSave
 * first, and several commands check user accreditation and close the form when that check fails.
 * Licence state is checked from the Help menu and by a timer; if the licence is revoked, the user
 * may save, then the project is released and this instance and the others are closed.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

using OpenTK;

using QuateLio;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Cosmos;
using Calnoza.WinForms;
using Galmevo.ShotPlus.Properties;
using Galmevo.ShotPlus.Forms;
using Galmevo.SPCommon.Forms;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Forms;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Forms;
using Galmevo.SHOTPlusUG;
using Galmevo.SHOTPlusUG.Forms;

namespace Galmevo.ShotPlus
{
  public partial class SPMainForm 
  {
    private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Closing goes ahead only when CheckSave returns a positive value; zero or a negative value
      // cancels the close and skips all the shutdown steps below.
      e.Cancel = CheckSave() <= 0;
      if (e.Cancel) return;
      // The nine overlay render handlers are detached from glControl1 before preferences are saved
      // and notifications and the OpenGL console are shut down.
      glControl1.AfterRender -= new AfterRenderDelegate(AfterRender_HoleLegend);
      glControl1.AfterRender -= new AfterRenderDelegate(AfterRender_TieLegend);
      glControl1.AfterRender -= new AfterRenderDelegate(AfterRender_SummaryBlock);
      glControl1.AfterRender -= new AfterRenderDelegate(AfterRender_RowCheck);
      glControl1.AfterRender -= new AfterRenderDelegate(AfterRender_HoleStateLegend);
      glControl1.AfterRender -= new AfterRenderDelegate(AfterRender_HoleFlagLegend);
      glControl1.AfterRender -= new AfterRenderDelegate(AfterRender_DisplayPolygon);
      glControl1.AfterRender -= new AfterRenderDelegate(AfterRender_DisplaySurface);
      glControl1.AfterRender -= new AfterRenderDelegate(AfterRender_DisplayEntity);
      SaveUserPreferences();
      AppUtils.LogInfo("End session");
      _UIPrefs.Save();
      NotificationMgr.UnRegisterObserver(this);
      _RockClassMgr.UpdateLibrary();
      NotificationMgr.ShutDown();
      OpenGLTestConsole.Finish();
      // The layout file used by Restore Layout is deleted on exit. The empty check avoids probing
      // an empty path, and any delete failure is swallowed so closing is never blocked by it.
      try
      {
        if (_LayoutDefaultsRestore != "" && File.Exists(_LayoutDefaultsRestore))
          File.Delete(_LayoutDefaultsRestore);
      } 
      catch { }
    }

    private void mnuHelpContents_ItemClick(object sender, ItemClickEventArgs e)
    {
      System.Diagnostics.Process.Start(helpAddress);
    }

    private void mnuHelpRevisions_ItemClick(object sender, ItemClickEventArgs e)
    {
      System.Diagnostics.Process.Start(releaseNotesAddress);
    }

    private void mnuHelpAbout_ItemClick(object sender, ItemClickEventArgs e)
    {
      // The about dialog reports through an out flag whether the application should close. In that
      // case the project reference is dropped, other instances are told to close, and then this
      // form closes.
      frmAbout.Execute(out bool close, this);
      if (close)
      {
        _Project = null;
        CloseOtherInstances();
        Close();
      }
      // These refresh calls run whether or not a close was requested.
      HideUnwantedOptions();
      SetFormCaption();
      UpdateEnableState();
    }

    private async void mnuHelpSendFeedback_ItemClick(object sender, ItemClickEventArgs e)
    {
      // The current project is passed as it stands, so it may be null when no file is open.
      await SPCosmosZenDeskWrapper.SendZenDeskRequest(this, _Project);
    }

    private void ForceClose()
    {
      // Repeats the force-confirm prompt for as long as CheckSave returns 0. Any other result ends
      // the loop, and the form then closes whether or not the project was saved.
      while (CheckSave(StrResources.stForceConfirm) == 0) { }
      _Project = null;
      Close();
    }

    private void CloseOtherInstances()
    {
      // Collects every process with this process's name and drops the one whose main window is
      // this form. It then posts WMAPP_FORCECLOSE to each remaining main window without waiting
      // for a reply. For example, with three instances running, two messages are posted.
      System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName);
      List<IntPtr> windowHandles = processes.Where(x => x.MainWindowHandle != Handle).Select(x => x.MainWindowHandle).ToList();
      foreach (IntPtr windowHandle in windowHandles)
        PostMessage(windowHandle, WMAPP_FORCECLOSE, IntPtr.Zero, IntPtr.Zero);
    }

    private void mnuHelpRestoreLayout_ItemClick(object sender, ItemClickEventArgs e)
    {
      // Reads the bar layout from the same file that the closing handler deletes. Stored form
      // positions are then cleared, so dialogs also return to their default places.
      barManager1.RestoreLayoutFromXml(_LayoutDefaultsRestore);
      UserInterfacePrefsMgr.ClearFormPositions();
      UpdateEnableState();
    }

    private void mnuHelpCheckTranslation_ItemClick(object sender, ItemClickEventArgs e)
    {
      QuateLio.Forms.frmTranslationCheck.Execute(this);
    }

    private void mnuHelpSessionLog_ItemClick(object sender, ItemClickEventArgs e)
    {
      LogFile.Instance.OpenSessionFile();
    }

    private void mnuHelpOpenGLConsole_ItemClick(object sender, ItemClickEventArgs e)
    {
      // The console is connected to glControl1 before it is shown, so it reports on the main view.
      OpenGLTestConsole.Connect(glControl1);
      OpenGLTestConsole.Show();
    }

    private async void mnuHelpCheckForUpdates_ItemClick(object sender, ItemClickEventArgs e)
    {
      // Only a CheckSave result of exactly 0 stops the check here. A negative result still goes
      // on, unlike in the closing handler.
      if (CheckSave(StrResources.stWishToSaveBeforeCheckingUpdates) == 0) return;
      // The wait dialog locks this form while the update check is awaited, and it is closed before
      // any result message is shown.
      SplashScreenManager.ShowForm(this, typeof(Galmevo.SPCommon.Forms.frmWaitDialog), false, false, false, SplashFormStartPosition.Default, this.Location, 0, ParentFormState.Locked);
      SplashScreenManager.Default.SetWaitFormCaption(StrResources.stCheckingForUpdates);
      var result = await Galmevo.ShotPlus.Classes.ApplicationUpdater.CreateCheckForUpdatesTask(false, null);

      SplashScreenManager.CloseForm();
      if (result == Fis.Updater.UpdateCheckResult.CheckFailed || result == Fis.Updater.UpdateCheckResult.Cancelled)        
        XtraMessageBox.Show(AppUtils.MainForm, StrResources.stAppUpdateFailOrTimedOut, StrResources.stApplicationUpdates, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      else if (result == Fis.Updater.UpdateCheckResult.UpdatesAvailable)
      {
        // A response of 1 means the user accepted the update.
        int userResponse = Galmevo.ShotPlus.Classes.ApplicationUpdater.GetUserResponse();
        if (userResponse == 1)
        {
          AppUtils.LogDebug("Updates found for SHOTPlus...");
          try
          {
            Galmevo.ShotPlus.Classes.ApplicationUpdater.RunUpdater(true, null);
            // The UpdateSuccessful flag is written and preferences are saved before Close, so the
            // value is stored even though the application then exits.
            AppUtils.UserData.SetValue("UpdateSuccessful", true);
            AppUtils.SavePreferences();
            AppUtils.LogInfo("Updater!!! Updater run UpdateSuccessful set to true");
            Close();
          }
          catch { }
        }
      }
      else
        XtraMessageBox.Show(AppUtils.MainForm, String.Format(StrResources.stAppUpdateNoUpdateFound, Application.ProductVersion), StrResources.stApplicationUpdates, MessageBoxButtons.OK, MessageBoxIcon.Question);
    }

    private void mnuHelpRequestBlastiqLicence_ItemClick(object sender, ItemClickEventArgs e)
    {
      // The licence is verified only after a successful request, and only a WarnExpiry result
      // leads on to the expiry check. Options and caption are refreshed in every case.
      if (CosmosLicenceMgr.RequestLicence())
      {
        CosmosLicenceResult licenceResult = CosmosLicenceMgr.VerifyLicence();
        if (licenceResult.VerificationResult == CosmosLicenceResult.CosmosLicenceVerifyResult.WarnExpiry)
          CheckLicenceExpiry(licenceResult.Message);
      }
      HideUnwantedOptions();
      SetFormCaption();
    }

    private void CheckLicenceExpiry(string resultMessage)
    {
      CosmosLicence licence = CosmosLicenceMgr.GetCurrentLicence();
      // Remaining days are whole calendar days from today's UTC date to each expiry date.
      double remainingDaysSiteLicence = (licence.LicenseDetails.SiteLicenseExpiryDate.Date - DateTime.UtcNow.Date).TotalDays;
      double remainingDays = (licence.LicenseDetails.ExpiryDate.Date - DateTime.UtcNow.Date).TotalDays;
      // Example: a licence with 5 days left and a site licence with 5 days left gives the plain
      // message. With 5 and 40 days, the renew prompt appears. With 20 and 25 days, the plain
      // message shows 25. With 20 and 60 days, nothing is shown.
      if (remainingDays < 7)
      {
        if (Math.Abs(remainingDaysSiteLicence - remainingDays) < 1)
        {
          XtraMessageBox.Show(string.Format(StrResources.stBlastIqLicenceSoonExpire, remainingDaysSiteLicence), StrResources.stBlastIQAppExpiry, MessageBoxButtons.OK, MessageBoxIcon.Information);
          CosmosLicenceMgr.Instance.HasWarnedLicenceExpiry = true;
        }
        else
        {
          // Only the Renew button exists, with value 1. This branch leaves HasWarnedLicenceExpiry
          // unchanged, unlike the two plain-message branches.
          int result = MessageBoxEnh.Show(resultMessage, StrResources.stBlastIQAppExpiry, true, null, MessageBoxIcon.Information,
                   new MessageBoxEnhButton[] { new MessageBoxEnhButton(StrResources.stRenew, 1, "", true, false) }
                   );          
          if (result == 1) CosmosLicenceMgr.RenewLicence(null, true, out _, false);
        }
      }
      else if (remainingDaysSiteLicence < 30)
      {
        XtraMessageBox.Show(string.Format(StrResources.stBlastIqLicenceSoonExpire, remainingDaysSiteLicence), StrResources.stBlastIQAppExpiry, MessageBoxButtons.OK, MessageBoxIcon.Information);
        CosmosLicenceMgr.Instance.HasWarnedLicenceExpiry = true;
      }
    }

    private void mnuHelpLogfileOpen_ItemClick(object sender, ItemClickEventArgs e)
    {
      LogFile.Instance.OpenFile();
    }

    private void mnuHelpLogfile_Popup(object sender, EventArgs e)
    {
      // The check mark is synced to the current log level each time the submenu opens.
      mnuHelpLogfileDebug.Checked = LogFile.Instance.DiagnosticLevel == LogLevel.Debug;
    }

    private void mnuHelpLogfileFind_ItemClick(object sender, ItemClickEventArgs e)
    {
      LogFile.Instance.OpenFolder();
    }

    private void mnuHelpLogfileDebug_ItemClick(object sender, ItemClickEventArgs e)
    {
      // Toggles between Debug and Information; any other current level becomes Debug.
      if (LogFile.Instance.DiagnosticLevel == LogLevel.Debug) 
        LogFile.Instance.DiagnosticLevel = LogLevel.Information;
      else
        LogFile.Instance.DiagnosticLevel = LogLevel.Debug;
    }

    private void mnuHelpTestException_ItemClick(object sender, ItemClickEventArgs e)
    {
      // Raises an exception straight from a menu handler, so the application's unhandled-exception
      // path runs.
      throw new Exception("Test exception");
    }

    private void mnuHelpFindMissingObjects_ItemClick(object sender, ItemClickEventArgs e)
    {
      // Nothing happens unless view objects exist, a project is loaded and glControl1 reports data
      // exceedance. Undo state, the modified flag and the enable state are refreshed only when the
      // dialog returns true.
      if (glControl1.ViewObjects.Count == 0 || _Project == null || !glControl1.DataExceedance) return;
      if (frmProcessIsolatedData.Execute(this, glControl1, _Project))
      {
        UndoStateChanged();
        SetModified();
        UpdateEnableState();
      }
    }

    private void timerLicenceRevocation_Tick(object sender, EventArgs e)
    {
      // The tick only compares the time since the last check with the interval, so ticks more
      // frequent than Licence_Check_Interval_Mins do nothing.
      if (DateTime.Now.Subtract(_LastLicenceRevocationCheck).TotalMinutes > Licence_Check_Interval_Mins)
        CheckLicenceNotRevoked();
    }

    private void CheckLicenceNotRevoked()
    {
      // The timer is stopped while the check runs, since the message boxes below pump messages and
      // further ticks could start another check on top. The finally block always restarts it.
      timerLicenceRevocation.Stop();
      try
      {
        // The timestamp is taken before contacting the server, so a slow or failing check still
        // counts as the latest attempt.
        _LastLicenceRevocationCheck = DateTime.Now;
        if (CosmosLicenceMgr.Instance.VerifyLicenceWithServer()) return;
        int buttonIndex = MessageBoxEnh.Show(
          string.Format(StrResources.stActivationRevoked, SPFeatures.AppDisplayName), StrResources.stBlastIQAppLicensing, null, MessageBoxIcon.Question,
          new MessageBoxEnhButton[] { new MessageBoxEnhButton(StrResources.stRelicence, 1, StrResources.stRelicenceHint), 
                                      new MessageBoxEnhButton(StrResources.stClose, 2, StrResources.stLicenceCloseHint, false, true)
          });
        // Only the Relicence button (value 1) followed by a successful request keeps the session.
        // Choosing Close, dismissing the box or a failed request all fall through to deleting the
        // licence file and shutting down.
        if (buttonIndex == 1)
          if (CosmosLicenceMgr.RequestLicence())
            return;
        CosmosLicenceMgr.DeleteLicenceFile(out _);
        // A save is offered only for a loaded project with unsaved changes. The project is
        // released either way before this and the other instances are closed.
        if (_Project != null && _Project.IsDirty && XtraMessageBox.Show(this, StrResources.stWishToSave, StrResources.stConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
        {
          DoFileSave();
        }
        ReleaseProject();
        CloseOtherInstances();
        Close();
      } finally 
      {
        timerLicenceRevocation.Start();
      }
    }
    
    private void mnuFileExit_ItemClick(object sender, ItemClickEventArgs e)
    {
      Close();
    }

		private void mnuFile_Popup(object sender, EventArgs e)
		{
			// Menu items are enabled or disabled to match the current state each time the menu
			// opens.
			UpdateEnableState();
    }

    private void mnuWindow_Popup(object sender, System.EventArgs e)
    {
      UpdateEnableState();
    }

    private void mnuFileNew_ItemClick(object sender, ItemClickEventArgs e)
    {
      // On failed accreditation the form closes instead of creating a file.
      if (!BDInterrogate.Interrogate(true)) 
      { 
        XtraMessageBox.Show(StrResources.stFailedUserAccreditation);
        Close();
        return;
      }
      // A new file is created only if the current one closes. The New and New From Template items
      // share this handler, and the clicked item decides whether a template is used.
      if (CloseFile(false))
        NewFile(true, e.Item == mnuFileNewFromTemplate);
    }

		private void mnuFileOpen_ItemClick(object sender, ItemClickEventArgs e)
		{
			// The open dialog is shown only when CheckSave returns a positive value.
			if (CheckSave() > 0)
			{
        if (!BDInterrogate.Interrogate(true))
        {
          XtraMessageBox.Show(StrResources.stFailedUserAccreditation);
          Close();
          return;
        }
        using (OpenFileDialog _Dlg = new OpenFileDialog())
        {
          _Dlg.DefaultExt = "spf";
          _Dlg.Filter = StrResources.stShotplusfilter;
          _Dlg.FilterIndex = 0;
					// The initial folder is the current file's folder, else the folder of the last
					// used path; if both are empty, the dialog's default applies.
					if (_FileName == "")
					{
						if (!String.IsNullOrEmpty(_LastFilePath))
              _Dlg.InitialDirectory = System.IO.Path.GetDirectoryName(_LastFilePath);
					}
					else
						_Dlg.InitialDirectory = System.IO.Path.GetDirectoryName(_FileName);

					if (_Dlg.ShowDialog() == DialogResult.OK)
					{
						// OpenFile works from _FileName, so the field is set before the call.
						_FileName = _Dlg.FileName;
						OpenFile();
					}
				}
			}
		}

    private void mnuFileSave_ItemClick(object sender, ItemClickEventArgs e)
    {
      DoFileSave();
    }

		private void mnuFileSaveAs_ItemClick(object sender, ItemClickEventArgs e)
		{
      DoFileSaveAs();
		}

		private bool DoFileSaveAs()
		{
			// Returns false when pending edits cannot be finished or the dialog is cancelled, and
			// true after a save. DoFileSave returns this value to its caller.
			if (FinishAllEdits())
			{
				using (SaveFileDialog _Dlg = new SaveFileDialog())
				{
					_Dlg.Title = StrResources.stSP5SaveCaption;
					_Dlg.Filter = StrResources.stShotplusSaveFilter;
					_Dlg.DefaultExt = "spf";
					_Dlg.AddExtension = true;
					_Dlg.FilterIndex = 0;
					_Dlg.FileName = System.IO.Path.GetFileName(_FileName);
					if (_FileName == "")
					{
            if (!String.IsNullOrEmpty(_LastFilePath))
              _Dlg.InitialDirectory = System.IO.Path.GetDirectoryName(_LastFilePath);
					}
					else
						_Dlg.InitialDirectory = System.IO.Path.GetDirectoryName(_FileName);

					if (_Dlg.ShowDialog() == DialogResult.OK)
					{
						// Whatever extension the user types is replaced. For example,
						// C:\data\blast.txt becomes C:\data\blast.spf, while _LastFilePath keeps
						// the name as typed in the dialog.
						_FileName = Path.ChangeExtension(_Dlg.FileName, ".spf");
						AddToMostRecentFiles(_FileName);
            _LastFilePath = Path.GetFullPath(_Dlg.FileName);
            if (_FileName != "") SaveFile();
            SetFormCaption();
            SetModified();
            CosmosLicenceMgr.CheckForRenewLicence(this, CosmosLicenceMgr.WARNING_DAYS);
					}
					else
						return false;
				}
				return true;
			}
			else
				return false;
		}

    private bool DoFileSave()
    {
      if (FinishAllEdits())
      {
        // A name that is empty or has another extension goes through Save As. A non-.spf name
        // first has its extension changed, so the dialog suggests plan.spf for plan.csv.
        if (_FileName == "" || Path.GetExtension(_FileName).ToLower() != ".spf")
				{
					if (Path.GetExtension(_FileName).ToLower() != ".spf")
					{
						_FileName = Path.ChangeExtension(_FileName, ".spf");
					}
					return DoFileSaveAs();
				}
        else
        { //spf file selected
          SaveFile();
          CosmosLicenceMgr.CheckForRenewLicence(this, CosmosLicenceMgr.WARNING_DAYS);
          return true;
        }
      }
      else
        return false;
    }

		private void mnuFileRecentFiles_ListItemClick(object sender, ListItemClickEventArgs e)
		{
			// The index is checked against _MRUFiles because the menu can list a position the list
			// no longer holds.
			if (e.Index < 0 || e.Index >= _MRUFiles.Count) return;
			string _filename = _MRUFiles[e.Index];
			if (CheckSave() > 0)
			{
				_FileName = _filename;
				OpenFile();
			}
		}

		private void mnuFileRecentFiles_GetItemData(object sender, System.EventArgs e)
		{
			// Walks backwards so that RemoveAt does not shift entries not yet visited. The menu
			// link and the list entry at the same index are removed together, which relies on the
			// two staying in the same order.
			for (int _i = _MRUFiles.Count - 1; _i >= 0; _i--)
			{
				if (!System.IO.File.Exists(_MRUFiles[_i]))
				{
					mnuFileRecentFiles.ItemLinks.RemoveAt(_i);
					_MRUFiles.RemoveAt(_i);
				}
			}
		}

    private void mnuFileMerge_ItemClick(object sender, ItemClickEventArgs e)
    {
      // Merging needs a loaded project to merge into. The dialog uses the save filter, and the
      // chosen file is handed to MergeFile.
      if (_Project == null) return;
      using (OpenFileDialog _Dlg = new OpenFileDialog())
      {
        _Dlg.DefaultExt = "spf";
        _Dlg.Filter = StrResources.stShotplusSaveFilter;
        _Dlg.FilterIndex = 0;
        if (_FileName == "")
        {
          if (!String.IsNullOrEmpty(_LastFilePath))
            _Dlg.InitialDirectory = System.IO.Path.GetDirectoryName(_LastFilePath);
        }
        else
          _Dlg.InitialDirectory = System.IO.Path.GetDirectoryName(_FileName);

        if (_Dlg.ShowDialog() == DialogResult.OK)
        {
          MergeFile(_Dlg.FileName);
        }
      }
    }

    private void mnuFileSaveAsTemplate_ItemClick(object sender, ItemClickEventArgs e)
    {
      if (_Project == null) return;
      // The header fields are copied into locals so the dialog can edit them by ref. If it is
      // cancelled, the project is left unchanged.
      string _Title = _Project.FileHeader.Title;
      string _Description = _Project.FileHeader.Description;
      string _Author = _Project.FileHeader.Author;
      string _Customer = _Project.BlastHeader.Customer;
      string _Mine = _Project.BlastHeader.Mine;
      string _Location = _Project.BlastHeader.Location;
      string _Comment = _Project.BlastHeader.Comment;
      string _InvalidChars;

      // Get Blast Header Details
      if (!frmEditProjectHeader.Execute(this, ref _Title, ref _Description, ref _Author, ref _Mine, ref _Location, ref _Customer, ref _Comment, out _InvalidChars, true, true))
        return;

      // The edited values are written back before the template name is built. They stay applied
      // even if the overwrite prompt below is answered No.
      _Project.FileHeader.Title = _Title;
      _Project.FileHeader.Author = _Author;
      _Project.FileHeader.Description = _Description;
      _Project.BlastHeader.Customer = _Customer;
      _Project.BlastHeader.Mine = _Mine;
      _Project.BlastHeader.Location = _Location;
      _Project.BlastHeader.Comment = _Comment;

      // The template file name is taken from the title, made safe for a file name, and stored in
      // the template folder set in the options; an existing file is only overwritten after confirmation.
      string _TemplateFile = Path.Combine(SPTemplateMgr.TemplateFolder, CalnozaUtils.MakeSafeFilename(_Title, ' ') + SPTemplateMgr.FILE_EXT);
      if (File.Exists(_TemplateFile) && XtraMessageBox.Show(String.Format(StrResources.stFileAlreadyExists, _TemplateFile), StrResources.stConfirmation, MessageBoxButtons.YesNo) == DialogResult.No) return;
      _Project.SaveTemplate(_TemplateFile);
      AppUtils.LogSession("Saved as template " + _TemplateFile);
    }

		private void mnuFileClose_ItemClick(object sender, ItemClickEventArgs e)
		{
			CloseFile(false);
		}

    private void mnuFilePrintView_ItemClick(object sender, ItemClickEventArgs e)
    {
      if (!BDInterrogate.Interrogate(true))
      {
        XtraMessageBox.Show(StrResources.stFailedUserAccreditation);
        Close();
        return;
      }
      // After the accreditation check, printing is handed over by clicking the print manager tool
      // item.
      mnuPrintMgrTool.PerformClick(); // Detach all the rest from here
    }

		private void mnuViewLayerManager_ItemClick(object sender, ItemClickEventArgs e)
		{
			dockLayerManager.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
			// A floating layer manager is also moved fully onto the screen once it is made
			// visible.
			if (dockLayerManager.Dock == DevExpress.XtraBars.Docking.DockingStyle.Float) dockLayerManager.MakeFullyVisible();
    }

		private void mnuViewVisibilityManager_ItemClick(object sender, ItemClickEventArgs e)
		{
			dockViewDataMgr.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
		}

		private void mnuViewFilterAndSearch_ItemClick(object sender, ItemClickEventArgs e)
		{
			dockFilterAndSearch.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
		}

		private void mnuViewWindowManager_ItemClick(object sender, ItemClickEventArgs e)
		{
			dockWindowManager.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
		}

    #region Event/Threading methods
		private void barButtonNotification_ItemClick(object sender, ItemClickEventArgs e) 
      => ShowNotification(_LastTaskbarNotifierCaption, _LastTaskbarNotifierMessage);

    private void timerNotificationMsg_Tick(object sender, EventArgs e)
    {
      // After 20 seconds have passed since the last notification, the timer stops and the
      // notification button is disabled.
      if (DateTime.Now.Subtract(_LastTaskbatNotifierTime).Seconds > 20)
      {
        timerNotificationMsg.Enabled = false;
        barButtonNotification.Enabled = false;
      }
      if (DateTime.Now.Subtract(_LastTaskbatNotifierTime).Seconds > MAX_RECENT_FILES) frmTaskbarNotifier.Hide(); //hide desktop notifier
    }

    private void mnuLoadingRules_ItemClick(object sender, ItemClickEventArgs e)
    {
      if (_Project != null)
      {
        // The loading rules are edited together with the project's undo manager. Views are
        // refreshed and the project marked modified only when the dialog returns true.
        if (frmEditOldLoadingRules.Execute(this, _Project.LoadingRules, _Project.UndoManager))
        {
          _Project.RefreshViews();
          SetModified();
        }
      }
    }

    private void printingSystem1_StartPrint(object sender, DevExpress.XtraPrinting.PrintDocumentEventArgs e)
    {
      // The copy count comes from _PrintCopies and is cast to short, as the printer settings
      // require.
      e.PrintDocument.PrinterSettings.Copies = (short)_PrintCopies;
    }

    private void mnuTieTool_ItemClick(object sender, ItemClickEventArgs e)
    {
      dockISPalette.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
    }

    private void mnuPrintReports_ItemClick(object sender, ItemClickEventArgs e)
    {
      if (_Project == null) return;
      if (!BDInterrogate.Interrogate(true))
      {
        XtraMessageBox.Show(StrResources.stFailedUserAccreditation);
        Close();
        return;
      }
      // The screen image goes to a temporary .jpg name.
      string rbmpFN = Path.ChangeExtension(Path.GetTempFileName(), "jpg");
      try 
      {
        SaveScreenBitmapToFile(rbmpFN);
        AppUtils.LogDebug("Saving screen bitmap: " + rbmpFN);
      } catch (Exception ex)
      {
        AppUtils.LogError("Error saving screen bitmap: " + ex.Message);
        rbmpFN = "";
      }
      try
      {
        _Project.MainWindowBitmapFilename = rbmpFN;
        // An invalid volume calculation is recalculated under an hourglass before the report
        // dialog opens.
        if (_Project.VolumeCalc.Invalid)
          using (new Hourglass()) _Project.VolumeCalc.ForceCalculationIfRequired();
        frmSelectReportDlg.Execute(this, _Project);
      } finally 
      {
        // The finally block deletes the temporary image however the report dialog ends.
        SafeDelete(rbmpFN);        
      }
    }

    #endregion

    private void mnuCalculationsBlis_Popup(object sender, EventArgs e)
    {
      // The logoff item is enabled each time this menu opens.
      mnuToolsBlisLogoff.Enabled = true;
    }
  }
}
