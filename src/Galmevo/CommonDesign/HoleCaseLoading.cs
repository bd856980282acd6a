using System.Linq;
using Galmevo.RMLibrary;
using Calnoza.Utils.IO;
using QuateLio;

using System.Xml.Serialization;
using System.Xml.Schema;
using Calnoza.Utils;
using Calnoza.WinForms;
using static QuateLio.UndoOperation;
using static QuateLio.UndoManager;


namespace Galmevo.CommonDesign
{
    /*--------------------------------------------------
     * IModuleAppSettings source code - START
     * 
     * this in is charge of the settings (menu item: tools -> Options) in the 'left page' of the pop up setting windows 
     * 
     * ------------------------------------------------*/

    public class HoleLoadingSettings : IModuleAppSettings //we declare my class with this name which inherit the right interface and function from the interface
    {
        //IModuleAppSettings.CreateSettingsPage
        public IModuleAppSettingsPage CreateSettingsPage(string name)
        {
            // A new page control is created on every call, and the name argument is not looked at,
            // so any page name listed below gets this same loading-rules page.
            return new Forms.ucLoadingRulesPrefs();   // Property control in setting windows
        }

        //IModuleAppSettings.GetSettingPageNames
        public ModuleAppSettingsItem[] GetSettingPageNames()
        {
            // We can add more than one page here if we want
            return new ModuleAppSettingsItem[] { new ModuleAppSettingsItem { PageName = OPTION_PAGE_OLR, DataContainer = null }}; // here we add one page initialise by 'PageName = OPTION_PAGE_OLR' this is the first page name
        }

        //This name will be the one displayed on the left panel in Tools>Options.
        public static string OPTION_PAGE_OLR = "OldHoleLoadingRules";

    }

    /* IModuleAppSettings source code - END
     * 
     * ------------------------------------------------*/

    /*--------------------------------------------------
    * OldHoleLoadingRulesSettings source code - START
    * 
    * this in is charge of the settings (menu item: tools -> Options) in the 'left page' of the pop up setting windows 
    * 
    * ------------------------------------------------*/

    public class OldHoleLoadingRulesSettings : IModuleAppSettings //we declare my class with this name which inherit the right interface and function from the interface
    {
        //IModuleAppSettings.CreateSettingsPage
        public IModuleAppSettingsPage CreateSettingsPage(string name)
        {
            // Same page control and same OPTION_PAGE_OLR text as HoleLoadingSettings. The two
            // public static fields are separate and writable, so changing one leaves the other as
            // it is.
            return new Forms.ucLoadingRulesPrefs();   // Property control in setting windows
        }

        //IModuleAppSettings.GetSettingPageNames
        public ModuleAppSettingsItem[] GetSettingPageNames()
        {
            // We can add more than one page here if we want
            return new ModuleAppSettingsItem[] { new ModuleAppSettingsItem { PageName = OPTION_PAGE_OLR, DataContainer = null }}; // here we add one page initialise by 'PageName = OPTION_PAGE_OLR' this is the first page name
        }

        //This name will be the one displayed on the left panel in Tools>Options.
        public static string OPTION_PAGE_OLR = "OldHoleLoadingRules";

    }

    /* OldHoleLoadingRulesSettings source code - END
     * 
     * ------------------------------------------------*/
}
