namespace Calnoza.WinForms
{
	/// <summary>Struct to summarise a settings page.</summary>
	public struct ModuleAppSettingsItem
	{
		/// <summary>
		/// Returned by GetSettingPageNames. PageName is the name CreateSettingsPage accepts, and
		/// CreateSettingsPage returns null for a name it does not know.
		/// </summary>
		public string PageName;
		public object DataContainer;
		public object SubSelector;
	}

	/// <summary>
	/// Import and Export from Registry implement this interface
	/// </summary>
	public interface IModuleAppSettings
	{
		/// <summary>
		/// Create a settings page given a settings page name.
		/// </summary>
		/// <param name="name">Page Name</param>
		/// <returns>null if page name is wrong</returns>
		IModuleAppSettingsPage CreateSettingsPage(string name);

		/// <summary>
		/// Retrieve all settings page names. This function creates the objects and fills in the data container.
		/// </summary>
		/// <returns>null if page name is wrong</returns>
		ModuleAppSettingsItem[] GetSettingPageNames();
	}
}
