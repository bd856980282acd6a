/*
 * Shows a dialog that lists the Helix files for a blast's assigned Cosmos site and plan, and
 * downloads the chosen file. ExecuteAsync checks the site and plan and signs the user in, then
 * calls Execute, which shows the dialog modally and returns the downloaded bytes only when it ends
 * with OK. On load, the file list is fetched in the background and bound to the grid on the UI
 * thread. Pressing Download closes the form with OK; FormClosing cancels that close, awaits the
 * download and then closes the form again. The bytes are kept in _DataFromFile and, when forceSave
 * is set, are also written to a file the user picks.
 */
namespace Galmevo.SPCommon.IkonDigital
{
    using System;
	using System.Threading.Tasks;
	using System.Windows.Forms;
	using Calnoza.WinForms;
	using global::Cosmos.Authentication;
	using global::Cosmos.Files.Contracts;
	using global::Cosmos.XApi;
	using DevExpress.Data;
	using DevExpress.XtraEditors;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Views.Base;
	using DevExpress.XtraSplashScreen;
	using Galmevo.SPCommon.Cosmos;
	using Galmevo.SPCommon.Properties;
	using QuateLio;

	/// <summary>
	/// Form for the user to download a file from the Helix file storage.
	/// </summary>
	/// <remarks>
	/// This form only saves the file from Helix when forceSave is set,
	/// otherwise it only downloads the data and passes it back as a byte array. 
	/// The calling form is responsible for dealing with what to do with the file.
	/// </remarks>
	public partial class frmIkonDigitalDownloadHelix : XtraForm, IFormTranslationCheck
	{
		/// <summary>
		/// Passed as the source to every HandleException call in this form.
		/// </summary>
		private const string ExceptionSource = "Cosmos ikon Digital download Helix file";

		private SPBlast _Blast;
		private bool _ForceSave;
		/// <summary>
		/// Execute sets both IDs only after checking that neither is null. GetFileList and
		/// DownloadFile read .Value, so both IDs must be set before the form loads.
		/// </summary>
		private Guid? _SelectedSiteID;
		private Guid? _SelectedPlanID;
		private HelixFileList _FileList;
		/// <summary>
		/// Stays null unless a download returns data; Execute hands it back only when the dialog
		/// ends with OK.
		/// </summary>
		private byte[] _DataFromFile;
		/// <summary>
		/// Set once the download step has run, so the second close that follows goes straight to
		/// saving preferences.
		/// </summary>
		private bool _DownloadDone;
		private readonly UserInterfacePrefsMgr _UIPrefs;

		/// <summary>
		/// Show the download Helix file form, and return the file data (if downloaded - null if user cancelled).
		/// </summary>
		public static byte[] Execute(IWin32Window parent, SPBlast blast, bool forceSave)
		{
			// Without both IDs the dialog isn't shown; a warning appears and null is returned.
			if (blast.BlastHeader.CosmosSettings?.SiteID == null || blast.BlastHeader.CosmosSettings?.PlanID == null)
			{
				XtraMessageBox.Show(StrResources.stIkonDigitalNotUploaded1, StrResources.stWarning, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return null;
			}

			using (frmIkonDigitalDownloadHelix dlg = new frmIkonDigitalDownloadHelix())
			{
				dlg._Blast = blast;
				dlg._ForceSave = forceSave;
				dlg._SelectedSiteID = blast.BlastHeader.CosmosSettings?.SiteID;
				dlg._SelectedPlanID = blast.BlastHeader.CosmosSettings?.PlanID;

				return dlg.ShowDialog(parent) == DialogResult.OK ? dlg._DataFromFile : null;
			}
		}

		public static async Task<byte[]> ExecuteAsync(IWin32Window parent, SPBlast blast, bool forceSave)
		{
			// Unlike Execute, this method shows separate messages for a missing site and a missing
			// plan.
			if (blast.BlastHeader.CosmosSettings?.SiteID == null)
			{
				XtraMessageBox.Show(StrResources.stIkonDigitalMustSpecifySite, StrResources.stInformation, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return null;
			}
			if (blast.BlastHeader.CosmosSettings?.PlanID == null)
			{
				XtraMessageBox.Show(StrResources.stIkonDigitalMustSpecifyPlan, StrResources.stInformation, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return null;
			}

			LoginResult result;
			try
			{
				// Any exception from sign-in or licence renewal is reported through
				// HandleException and then rethrown to the caller.
				result = await CosmosAuthenticator.Instance.AuthenticateWithUserLogin(parent, true);
				if (result.Status == LoginResultStatus.Success)
				{
					CosmosLicenceMgr.SilentRenewActivation(false);
				}
			}
			catch (Exception ex)
			{
				CosmosHandleException.HandleException(ex, true, ExceptionSource);
				throw;
			}

			switch (result.Status)
			{
				case LoginResultStatus.Success:
					return Execute(parent, blast, forceSave);
				// An error shows its text and then falls through to return null, as a cancelled
				// login does.
				case LoginResultStatus.Error:
					XtraMessageBox.Show(result.Error);
					break;
				case LoginResultStatus.Cancelled:
				default:
					return null;
			}

			return null;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="frmIkonDigitalDownloadHelix"/> class.
		/// </summary>
		public frmIkonDigitalDownloadHelix()
		{
			this.InitializeComponent();
			// The preferences manager is tied to this form and is saved when the form finally
			// closes.
			_UIPrefs = new UserInterfacePrefsMgr(this);
		}

		private void frmIkonDigitalSelectSite_Load(object sender, EventArgs e)
		{
			InitializeForm();
			UpdateEnableState();
		}

		private void frmIkonDigitalSelectSite_Shown(object sender, EventArgs e)
        {
			SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);
		}

		/// <summary>
		/// The download runs when the form closes after OK. Closing is held back until the
		/// download completes, and the form is then closed again with OK.
		/// </summary>
		private async void frmIkonDigitalSelectSite_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK && !_DownloadDone)
			{
				// Cancel must be set before the await. The handler returns to WinForms at the
				// first await, so a later setting would come too late to stop the close.
				e.Cancel = true;
				await DownloadFile();
				_DownloadDone = true;
				// Cancelling the close resets DialogResult to None, so it is set back to OK to
				// close the form again. A result set during the download, or a disposed form, is
				// left alone.
				if (!IsDisposed && DialogResult == DialogResult.None)
				{
					DialogResult = DialogResult.OK;
				}
				return;
			}
		 
			// Preferences are saved once the download has finished or been skipped.
			_UIPrefs.Save();
		}

		private void InitializeForm()
		{
			if (_Blast == null)
			{
				return;
			}

			// GetFileList only starts the request, so the wait form closes straight away while the
			// grid overlay stays until the list arrives.
			PopulateFileList();
			labelAssignedSite.Text = _Blast.BlastHeader.CosmosSettings?.SiteName;
			labelPlanName.Text =  _Blast.BlastHeader.CosmosSettings?.PlanName;

			UpdateEnableState();
		}

		private void PopulateFileList()
		{
			splashScreenManager.ShowWaitForm();
			splashScreenManager.SetWaitFormDescription(StrResources.stRetrievingSiteData);
			splashScreenManager.Invalidate();

			GetFileList();

			splashScreenManager.CloseWaitForm();
		}

		private void UpdateEnableState()
		{
			// A negative handle means no data row is focused, as with an empty grid, so Download
			// is disabled.
			btnDownloadFile.Enabled = gridView1.FocusedRowHandle >= 0;
		}

		private void InvokeOnUiThread(Action action)
		{
			// Re-invokes itself on the UI thread; Invoke blocks the calling thread until the
			// action has run.
			if (InvokeRequired)
			{
				Invoke((Action<Action>)InvokeOnUiThread, action);
				return;
			}
			action();
		}

		/// <summary>
		/// Returns the first task exception found, in order. Failing that, it returns a
		/// TaskCanceledException if any task was cancelled, and null otherwise. Given a cancelled
		/// task followed by a faulted one, the fault is returned.
		/// </summary>
		private static Exception GetException(params Task[] tasks)
		{
			var hasCanceled = false;
			foreach (var task in tasks)
			{
				if (task.Exception != null)
				{
					return task.Exception;
				}
				if (task.IsCanceled)
				{
					hasCanceled = true;
				}
			}

			return !hasCanceled ? null : new TaskCanceledException();
		}

		private void SetFileList(HelixFileList files)
		{
			//Invoke on UI thread
			if (InvokeRequired)
			{
				Invoke((Action<HelixFileList>)SetFileList, files);
				return;
			}

			_FileList = files;
            // A null list clears the grid.
            gridControl1.DataSource = _FileList?.Files;
			UpdateEnableState();
		}

        private void gridView1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        	UpdateEnableState();
        }

		private void GetFileList()
		{
			var overlay = SplashScreenManager.ShowOverlayForm(gridControl1);
			// The continuation may run off the UI thread, so both branches marshal back before
			// they close the overlay or touch the grid. t.Result is read only when no exception
			// was found.
			SPIkonDigitalManager.GetActualFileList(_SelectedSiteID.Value, _SelectedPlanID.Value)
				.ContinueWith(t =>
				              {
					              var exception = GetException(t);
								  if (exception == null)
					              {
						              InvokeOnUiThread(
													() => 
													{
														SplashScreenManager.CloseOverlayForm(overlay);
														SetFileList(t.Result);
													});
								  }
					              else
					              {
                              
						              InvokeOnUiThread(() => 
						                                      {
                                                                  SplashScreenManager.CloseOverlayForm(overlay);
                                                                  CosmosHandleException.HandleException(exception, true, ExceptionSource);
					                                          });
					              }
				              });
		}

		private async Task DownloadFile()
		{
			_DataFromFile = null;
			var overlay = SplashScreenManager.ShowOverlayForm(gridControl1);
			// The focused row handle is mapped to its data source index, so the right file is
			// picked even when the grid is sorted.
			var selectedFile = _FileList.Files[gridView1.GetDataSourceRowIndex(gridView1.FocusedRowHandle)];
			// The continuation uses the blocking Invoke, so awaiting it means _DataFromFile is
			// already set when FormClosing resumes.
			await SPIkonDigitalManager.DownloadIkonData(_SelectedSiteID.Value, _SelectedPlanID.Value, selectedFile)
					.ContinueWith(t =>
					              {
						              var exception = GetException(t);
						              if (exception == null)
						              {
							              InvokeOnUiThread(
														() =>
														{
															SplashScreenManager.CloseOverlayForm(overlay);

															byte[] data = t.Result;
															// A null result shows a message and leaves
															// _DataFromFile null, so Execute still returns null
															// after the form closes with OK.
															if (data == null)
															{
																XtraMessageBox.Show("Download failed", StrResources.stInformation, MessageBoxButtons.OK, MessageBoxIcon.Hand);
															}
															else
															{
																_DataFromFile = data;
																if (_ForceSave)
																{
																	SaveToFile(data);
																}
															}
														});
						              }
						              else
						              {
							              InvokeOnUiThread(() =>
							                                  {
                                                                  SplashScreenManager.CloseOverlayForm(overlay);

							                                      CosmosHandleException.HandleException(exception, true, ExceptionSource);

							                                      // Just in case something weird has happened, always close the form if there is an exception.
							                                      if (!IsDisposed)
							                                      {
																	  Close();
							                                      }
							                                  });
						              }
					              });
		}
		
		/// <summary>
		/// Saves the downloaded data to a file chosen by the user.
		/// </summary>
		/// <param name="data">The downloaded file data.</param>
		public bool SaveToFile(byte[] data)
		{
			// Returns true only if the user confirms a path; the bytes are then written there,
			// replacing any existing file.
			using (var saveFileDialog = new SaveFileDialog())
			{
				saveFileDialog.DefaultExt = SPIkonDigitalManager.FILE_EXTENSION;
				saveFileDialog.Filter = Utilities.BuildFilterAllFiles("i-kon Digital files", SPIkonDigitalManager.FILE_EXTENSION_WITH_STAR);

				if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
				{
					System.IO.File.WriteAllBytes(saveFileDialog.FileName, data);
					return true;
				}
			}			

			return false;
		}

		#region IFormTranslationCheck Members
		
		/// <summary>
		/// One translation view, shown by displaying the form.
		/// </summary>
		public int GetNumTranslationViews()
		{
			return 1;
		}

		public void ShowTranslationView(int view)
		{
			Show();
		}

		#endregion // IFormTranslationCheck Members
	}
}
