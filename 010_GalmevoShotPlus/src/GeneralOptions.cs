/*
 * Registers the general settings module with AppSettingsMgr and seeds default user-data values.
 * The settings dialog then asks it for page names and for the page that matches each name.
 */
using Calnoza.WinForms;
using Galmevo.ShotPlus.Forms;

namespace Galmevo.ShotPlus
{
    /// <summary>The program's general settings: their defaults and their page in the settings dialog.</summary>
    public class GeneralOptions : IModuleAppSettings
    {
        public static string OPTION_PAGE_GENERAL = "General";

        /// <summary>
        /// The nested class's static field is created when Instance is first read. The empty static
        /// constructor keeps the runtime from initializing it earlier.
        /// </summary>
        public static GeneralOptions Instance { get { return Nested.GeneralOptions; } }

        GeneralOptions()
        {
        }

        class Nested
        {
            static Nested() { }
            internal static readonly GeneralOptions GeneralOptions = new GeneralOptions();
        }

        public static void Initialize()
        {
            AppSettingsMgr.RegisterModule(Instance);

            // Defaults are stored as the strings "true" and "false", not as bool values.
            AppUtils.UserData.SetDefault("General/ShowProgramStartup", (object)"true");
            AppUtils.UserData.SetDefault("General/ShowNewBlastAssistant", (object)"true");
            AppUtils.UserData.SetDefault("General/SnapObjects", (object)"true");
            AppUtils.UserData.SetDefault("General/BlackBackground", (object)"false");
            AppUtils.UserData.SetDefault("General/ShowHints", (object)"true");
            AppUtils.UserData.SetDefault("General/SnapSelectedOnly", (object)"true");
        }

        public IModuleAppSettingsPage CreateSettingsPage(string name)
        {
            // Any name other than "General" yields null.
            if (name == OPTION_PAGE_GENERAL)
                return new ucGeneralOptions();
            else
                return null;
        }

        public ModuleAppSettingsItem[] GetSettingPageNames()
        {
            return new ModuleAppSettingsItem[]
            {
                new ModuleAppSettingsItem() { PageName = OPTION_PAGE_GENERAL, DataContainer = null }
            };
        }
    }
}
