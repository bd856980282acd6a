using System.Windows.Forms;

namespace Calnoza.WinForms
{
	/// <summary>
	/// The settings dialog builds the page before giving it a data container. AcceptChanges returns
	/// false on a validation error, and restartRequired is passed by ref so each page can add its
	/// request to one shared flag.
	/// </summary>
	public interface IModuleAppSettingsPage
	{
		/// <summary>
		/// Return caption for the settings page.
		/// </summary>
		string GetSettingsCaption();
		/// <summary>
		/// Called when the parent dialog box accepts the new changes. The module should write the changes to 
		/// its own copy of ProgramSettings if necessary.
		/// </summary>
		/// <param name="restartRequired">User sets this if application needs to be restarted for settings to take effect.</param>
		/// <returns>Returns false if there was a data validation error.</returns>
		bool AcceptChanges(ref bool restartRequired);
		/// <summary>
		/// Initially the AppSettingsDlg constructs the settings panels. Later it assigns a ProgramSettings container to the panel.
		/// </summary>
		void SetDataContainer(object dataContainer);
		/// <summary>
		/// Return true if all parameters on this page are applicable all the time. False if the parameters depend on other parameters.
		/// </summary>
		/// <returns></returns>
		bool ProgramOnly();
		/// <summary>
		/// Before a ProgramSettings container is assigned to the page, the container still contains the default settings.
		/// We wish to replace those defaults with current application settings. This function signals that replacement.
		/// </summary>
		void CopyFromProgramSettings();
	}
}
