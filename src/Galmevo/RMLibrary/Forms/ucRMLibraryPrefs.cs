/*
 * Provides the resource library's settings page. The constructor fills the region list from the
 * data interface and selects the saved region. AcceptChanges writes the chosen region to user
 * preferences, applies the beta flag and posts a settings-change notification. Only when the
 * region differs from the one loaded does it save the store and ask for a restart.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.RMLibrary.Properties;
using System.Windows.Forms;

namespace Galmevo.RMLibrary.Forms
{
	public partial class ucRMLibraryPrefs : XtraUserControl, IModuleAppSettingsPage, IucTranslationCheck
	{
		private string _OldRegion;
		private string _RegionStr;

		public ucRMLibraryPrefs()
		{
			InitializeComponent();
			SetControlValues(PreferenceMgr.UserData.NavigatePath(RMLibraryMgr.PREF_NODENAME));
			// The checkbox is hidden, yet its value is still loaded and applied to ShowBetaData on
			// accept.
			chkBeta.Visible = false;
		}

		/// <summary>
		/// Sets the controls on the form based on the values in the supplied preference node
		/// </summary>
		/// <param name="node">Preference node used to set control states</param>
		private void SetControlValues(IPreferenceNode node)
		{
			IRMLibraryData dataInterface = RMLibraryMgr.GetDataInterface();

			cbxRegion.Properties.Items.Clear();
			cbxRegion.Properties.Sorted = false;
			foreach (string regionCode in dataInterface.GetRegionCodes())
			{
				cbxRegion.Properties.Items.Add(new ListItemHelper<string>(RMLibraryMgr.TranslateRegion(regionCode), regionCode));
			}
			cbxRegion.Properties.Sorted = true;
			_OldRegion = node.asString(RMLibraryMgr.PREF_REGION, RMLibraryMgr.DEFAULT_REGION);
			// A saved code that is not in the list falls back to the first entry in sorted order.
			int idx = ListItemHelperBase<string, string>.FindInList(cbxRegion.Properties.Items, _OldRegion);
			if (idx > -1)
				cbxRegion.SelectedIndex = idx;
			else
				cbxRegion.SelectedIndex = 0;

			chkBeta.Checked = node.asBool(RMLibraryMgr.PREF_BETA, false);
		}

		private void GetControlValues()
		{
			// Falls back to the default region when nothing is selected. The value goes into user
			// data right away, though AcceptChanges persists the store only on a region change.
			_RegionStr = RMLibraryMgr.DEFAULT_REGION;
			if (cbxRegion.SelectedIndex > -1)
			{
				_RegionStr = (cbxRegion.Properties.Items[cbxRegion.SelectedIndex] as ListItemHelper<string>).Payload;
			}
			PreferenceMgr.UserData.SetValue(RMLibraryMgr.PREF_NODENAME + "/" + RMLibraryMgr.PREF_REGION, _RegionStr);

			IRMLibraryData dataInterface = RMLibraryMgr.GetDataInterface();

			RMLibraryMgr.Instance.DatabaseInterface.ShowBetaData = chkBeta.Checked;
		}

		#region IModuleAppSettingsPage Members

		public string GetSettingsCaption()
		{
			// Label seen in the preference page list
			return StrResources.stResources;
		}

		public bool AcceptChanges(ref bool restartRequired)
		{
			GetControlValues();
			NotificationMgr.PostNotification(new RMLibrarySettingsChange());
			if (_OldRegion != _RegionStr)
			{
				PreferenceMgr.UpdateStore(RMLibraryMgr.PREF_NODENAME);
				// This is the only place restartRequired is set, and only ever to true, so a true
				// set by another page is never cleared.
				restartRequired = true;
			}
			return true;
		}

		public void SetDataContainer(object dataContainer)
		{
			// do nothing
		}

		public bool ProgramOnly()
		{
			return true;
		}

		public void CopyFromProgramSettings()
		{
			// Do nothing
		}

		#endregion

		#region IucTranslationCheck Members

		public int GetNumTranslationViews()
		{
			return 1;
		}

		public void ShowTranslationView(int view)
		{
		}

		#endregion
	}
}
