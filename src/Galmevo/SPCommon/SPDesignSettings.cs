using Calnoza.WinForms;
using Galmevo.CommonDesign.Forms;
using QuateLio;
using System.Linq;

namespace Galmevo.SPCommon
{
	public class SPDesignSettings : SPBaseDesignSettings, IModuleAppSettings
	{
		/// <summary>
		/// Base pages take precedence; only names the base does not build fall through to the
		/// hole-types page, and unknown names yield null.
		/// </summary>
		public override IModuleAppSettingsPage CreateSettingsPage(string name)
		{
			IModuleAppSettingsPage page = base.CreateSettingsPage(name);
			if (page != null)
			{
				return page;
			}

			if (name == "HoleTypes")
			{
				return new ucHoleTypesPrefs();
			}

			return null;
		}

		/// <summary>
		/// Settings are grouped by type. This is required to determine the Settings' stettings groupings.
		/// </summary>
		/// <returns></returns>
		public override ModuleAppSettingsItem[] GetSettingPageNames()
		{
			var page = base.GetSettingPageNames().ToList();

			// This name must match the string checked in CreateSettingsPage, or the page is listed
			// but never created.
			page.Add(new ModuleAppSettingsItem { PageName = "HoleTypes", DataContainer = null });

			return page.ToArray();
		}
	}
}
