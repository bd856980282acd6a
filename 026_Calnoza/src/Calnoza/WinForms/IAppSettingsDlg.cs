/*
 * Contracts for an application settings dialog built from module pages: a module lists page names,
 * each paired with a data container, and creates pages by name, while the dialog collects pages
 * through AddPage and shows them with ShowDialog.
 */
using System.Windows.Forms;

namespace Calnoza.WinForms {
	public struct ModuleAppSettingsItem {
		public string PageName;
		public object DataContainer;
	};

	public interface IModuleAppSettings {
		IModuleAppSettingsPage CreateSettingsPage(string name);
		ModuleAppSettingsItem[] GetSettingPageNames();
	}

	public interface IModuleAppSettingsPage {
		string GetSettingsCaption();
		bool AcceptChanges(ref bool restartRequired);
		void SetDataContainer(object dataContainer);
		bool ProgramOnly();
		void CopyFromProgramSettings();
	}

	public interface IAppSettingsDlg {
		void AddPage(IModuleAppSettingsPage page);
		DialogResult ShowDialog();
		bool ShowSinglePage { get; set; }
		bool ShowRestoreDefaults { get; set; }
	}
}
