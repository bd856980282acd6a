/*
 * Serves this module's options pages to the application settings manager. Initialize registers the
 * single shared instance and sets default values for the general user options. After that, the
 * manager can ask for the page names and create each page by name. The list of names and the
 * name-to-page mapping must cover the same pages, since a name with no match yields null.
 */
using Calnoza.WinForms;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Forms;
using Galmevo.SPUground.Classes;
using Galmevo.SPUground.Forms;
using Galmevo.SHOTPlusUG.Forms;

namespace Galmevo.SHOTPlusUG
{
    public class GeneralOptions : IModuleAppSettings
    {
        public static string OPTION_PAGE_GENERAL = "General";

        /// <summary>
        /// Returns the one instance held by Nested, which is created the first time this property
        /// is read.
        /// </summary>
        public static GeneralOptions Instance { get { return Nested.GeneralOptions; } }

        GeneralOptions()
        {

        }

        /// <summary>
        /// The empty static constructor stops Nested's field from being set up early, so the
        /// instance is built only when Nested is first used, and the runtime's type initialization
        /// creates it once.
        /// </summary>
        class Nested
        {
            static Nested() { }
            internal static readonly GeneralOptions GeneralOptions = new GeneralOptions();
        }

        public static void Initialize()
        {
            // Registers the shared instance so the settings manager can ask it for pages.
            AppSettingsMgr.RegisterModule(Instance);

            AppUtils.UserData.SetDefault("General/ShowProgramStartup", (object)"true");
            AppUtils.UserData.SetDefault("General/SnapObjects", (object)"true");
            AppUtils.UserData.SetDefault("General/BlackBackground", (object)"false");
		    AppUtils.UserData.SetDefault("General/ShowHints", (object)"true");
            AppUtils.UserData.SetDefault("General/SnapSelectedOnly", (object)"true");
        }

        public IModuleAppSettingsPage CreateSettingsPage(string name)
        {
            // Names are compared exactly and case-sensitively with string ==, so "general" matches
            // nothing and falls through to null.
            if (name == OPTION_PAGE_GENERAL)
                return new ucGeneralOptions();
            else if (name == SPUGUserSettings.OPTION_PAGE_UGSETTINGS)
                return new ucUgroundSettings();
            else if (name == SPUGUserSettings.OPTION_PAGE_UGANGLESETTINGS)
                return new ucUgroundAngleSettings();
            else if (name == "EBS")
                return new ucEBSPrefs();
            else if (name == LoadingChartPrefs.OPTION_PAGE_SETTINGS)
                return new ucLoadingChartPrefs();
            else if (name == "Loading")
                return new ucLoadingPrefs();
            else if (name == "HoleTypes")
                return new ucHoleTypesPrefs();
            else if (name == "Initiation")
                return new ucInitiationPrefs();
            else if (name == "VariableDensity")
                return new ucVariableDensityPrefs();
            else
                return null;
        }

        public ModuleAppSettingsItem[] GetSettingPageNames()
        {
            // Each name here has a matching branch in CreateSettingsPage, so adding or renaming a
            // page means changing both places.
            return new ModuleAppSettingsItem[]
            {
                new ModuleAppSettingsItem() { PageName = OPTION_PAGE_GENERAL, DataContainer = null },
                new ModuleAppSettingsItem() { PageName = SPUGUserSettings.OPTION_PAGE_UGSETTINGS, DataContainer = null },
                new ModuleAppSettingsItem() { PageName = SPUGUserSettings.OPTION_PAGE_UGANGLESETTINGS, DataContainer = null },
                new ModuleAppSettingsItem() { PageName = "EBS", DataContainer = null },
                new ModuleAppSettingsItem() { PageName = LoadingChartPrefs.OPTION_PAGE_SETTINGS, DataContainer = null },
                new ModuleAppSettingsItem() { PageName = "Loading", DataContainer = null },
                new ModuleAppSettingsItem() { PageName = "HoleTypes", DataContainer = null },
                new ModuleAppSettingsItem() { PageName = "Initiation", DataContainer = null },
                new ModuleAppSettingsItem() { PageName = "VariableDensity", DataContainer = null }
            };
        }
    }
}
