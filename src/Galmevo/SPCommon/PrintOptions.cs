/*
 * Keeps the print settings in one shared, lazily created instance: paper size, two image paths,
 * and five custom text strings, each paired with an on/off flag. Initialize must run first. It
 * registers the instance with AppSettingsMgr and loads each stored value, using a default when
 * nothing is stored. After that, the static properties and the instance PaperKind property read
 * the fields directly, and each setter saves the new value at once under a "PrintOptions/<key>"
 * preference path. The settings manager lists the page names from GetSettingPageNames and builds
 * each page through CreateSettingsPage.
 */
using System;
using Galmevo.SPCommon.Forms;
using Calnoza.WinForms;
using Calnoza.Utils.IO;
using static Calnoza.WinForms.AppUtils;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;


namespace Galmevo.SPCommon
{
    public class PrintOptions : IModuleAppSettings
    {
        /// <summary>
        /// Stays A4 until Initialize replaces it with the stored value.
        /// </summary>
        private PaperKind _PaperKind = PaperKind.A4;
        private string _Image1Location = "";
        private string _Image2Location = "";
        /// <summary>
        /// Prefix shared by every stored key, so the image key becomes
        /// "PrintOptions/Image1Location".
        /// </summary>
        private static string PREF_NODENAME = "PrintOptions";
        private static string PREF_Image1Location = "Image1Location";
        private static string PREF_Image2Location = "Image2Location";
        private static string PREF_PaperKind = "PaperKind";
        /// <summary>
        /// Page names that GetSettingPageNames reports and CreateSettingsPage matches by exact
        /// string comparison, so the two methods must use the same constants.
        /// </summary>
        public static string OPTION_PAGE_PRINT = "Printer";
        public static string OPTION_PAGE_PRINTPLAN = "PrintTitles";
        public static string OPTION_PAGE_LOADINGCHART = "LoadingChartPrefs";

        private static string PREF_UseCustomText1 = "UseCustomText1";
        private static string PREF_CustomText1 = "CustomText1";
        private static string PREF_UseCustomText2 = "UseCustomText2";
        private static string PREF_CustomText2 = "CustomText2";
        private static string PREF_UseCustomText3 = "UseCustomText3";
        private static string PREF_CustomText3 = "CustomText3";
        private static string PREF_UseCustomText4 = "UseCustomText4";
        private static string PREF_CustomText4 = "CustomText4";
        private static string PREF_UseCustomText5 = "UseCustomText5";
        private static string PREF_CustomText5 = "CustomText5";
        /// <summary>
        /// Each flag defaults to false and each text to an empty string; these values seed the
        /// fields below and are also the fallbacks Initialize passes when reading preferences.
        /// </summary>
        private static bool DEF_UseCustomText1 = false;
        private static string DEF_CustomText1 = "";
        private static bool DEF_UseCustomText2 = false;
        private static string DEF_CustomText2 = "";
        private static bool DEF_UseCustomText3 = false;
        private static string DEF_CustomText3 = "";
        private static bool DEF_UseCustomText4 = false;
        private static string DEF_CustomText4 = "";
        private static bool DEF_UseCustomText5 = false;
        private static string DEF_CustomText5= "";


        /// <summary>
        /// Starting from the defaults means the properties return defined values even before
        /// Initialize has loaded anything.
        /// </summary>
        private bool _UseCustomText1 = PrintOptions.DEF_UseCustomText1;
        private string _CustomText1 = PrintOptions.DEF_CustomText1;
        private bool _UseCustomText2 = PrintOptions.DEF_UseCustomText2;
        private string _CustomText2 = PrintOptions.DEF_CustomText2;
        private bool _UseCustomText3 = PrintOptions.DEF_UseCustomText3;
        private string _CustomText3 = PrintOptions.DEF_CustomText3;
        private bool _UseCustomText4 = PrintOptions.DEF_UseCustomText4;
        private string _CustomText4 = PrintOptions.DEF_CustomText4;
        private bool _UseCustomText5 = PrintOptions.DEF_UseCustomText5;
        private string _CustomText5 = PrintOptions.DEF_CustomText5;
 

        /// <summary>
        /// Holder for the single instance: it is created on the first read of Instance, and the
        /// runtime runs the type initializer once, so every caller shares the same object.
        /// </summary>
        private class Nested
        {
			// Explicit static constructor to tell C# compiler
			// not to mark type as beforefieldinit
            static Nested() { }
            internal static readonly PrintOptions PrintOptions = new PrintOptions();
        }
        public static PrintOptions Instance { get { return Nested.PrintOptions; } }

        /// <summary>
        /// The private constructor leaves Nested as the only place an instance is made.
        /// </summary>
        private PrintOptions() { }
        #region ModuleAppSettings Interface

        #region Members

        /// <summary>
        /// Static wrapper over the shared instance; every assignment writes the preference right
        /// away, even when the value is unchanged.
        /// </summary>
        public static string Image1Location
        {
            get { return PrintOptions.Instance._Image1Location; }
            set
            {
                PrintOptions.Instance._Image1Location = value;
                UserData.SetValue(PREF_NODENAME + "/" + PREF_Image1Location, PrintOptions.Instance._Image1Location);
            }
        }

        public static string Image2Location
        {
            get { return PrintOptions.Instance._Image2Location; }
            set
            {
                PrintOptions.Instance._Image2Location = value;
                UserData.SetValue(PREF_NODENAME + "/" + PREF_Image2Location, PrintOptions.Instance._Image2Location);
            }
        }

        /// <summary>
        /// Unlike the other settings this is an instance property, reached through Instance; the
        /// enum is saved by name, so A4 is stored as "A4" and Initialize parses it back.
        /// </summary>
        public PaperKind PaperKind
        {
            get { return _PaperKind; }
            set
            {
                _PaperKind = value;
                UserData.SetValue(PREF_NODENAME + "/" + PREF_PaperKind, _PaperKind.ToString());
            }
        }

        /// <summary>
        /// Returns null when the path is empty, the file does not exist, or the Bitmap constructor
        /// throws, for example on a file that is not an image. Each call loads a new Bitmap, which
        /// the caller must dispose; GDI+ keeps the file locked until then.
        /// </summary>
        public static Bitmap Image1()
        {
            if (PrintOptions.Instance._Image1Location == ""
                || !File.Exists(PrintOptions.Instance._Image1Location)) return null;
            try { return new Bitmap(PrintOptions.Instance._Image1Location); }
            catch (Exception) { return null; }
        }
        /// <summary>
        /// Same rules as Image1; because the stored default for this path is empty, it returns null
        /// until a path is set.
        /// </summary>
        public static Bitmap Image2()
        {
            if (PrintOptions.Instance._Image2Location == ""
                || !File.Exists(PrintOptions.Instance._Image2Location)) return null;
            try { return new Bitmap(PrintOptions.Instance._Image2Location); }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// The five flag/text pairs follow one pattern: the getter reads the instance field and the
        /// setter stores the field and then saves it under its own key.
        /// </summary>
        public static bool UseCustomText1
        {
            get { return PrintOptions.Instance._UseCustomText1; }
            set
            {
                PrintOptions.Instance._UseCustomText1 = value;
                UserData.SetValue(PREF_NODENAME + "/" + PREF_UseCustomText1, PrintOptions.Instance._UseCustomText1);
            }
        }

        public static string CustomText1
        {
            get { return PrintOptions.Instance._CustomText1; }
            set
            {
                 PrintOptions.Instance._CustomText1 = value;
                 UserData.SetValue(PREF_NODENAME + "/" + PREF_CustomText1, PrintOptions.Instance._CustomText1);
            }
        }

        public static bool UseCustomText2
        {
            get { return PrintOptions.Instance._UseCustomText2; }
            set
            {
                PrintOptions.Instance._UseCustomText2 = value;
                UserData.SetValue(PREF_NODENAME + "/" + PREF_UseCustomText2, PrintOptions.Instance._UseCustomText2);
            }
        }

        public static string CustomText2
        {
            get { return PrintOptions.Instance._CustomText2; }
            set
            {
                PrintOptions.Instance._CustomText2 = value;
                UserData.SetValue(PREF_NODENAME + "/" + PREF_CustomText2, PrintOptions.Instance._CustomText2);
            }
        }

        public static bool UseCustomText3
        {
            get { return PrintOptions.Instance._UseCustomText3; }
            set
            {
                PrintOptions.Instance._UseCustomText3 = value;
                UserData.SetValue(PREF_NODENAME + "/" + PREF_UseCustomText3, PrintOptions.Instance._UseCustomText3);
            }
        }

        public static string CustomText3
        {
            get { return PrintOptions.Instance._CustomText3; }
            set
            {
                PrintOptions.Instance._CustomText3 = value;
                UserData.SetValue(PREF_NODENAME + "/" + PREF_CustomText3, PrintOptions.Instance._CustomText3);
            }
        }

        public static bool UseCustomText4
        {
            get { return PrintOptions.Instance._UseCustomText4; }
            set
            {
                PrintOptions.Instance._UseCustomText4 = value;
                UserData.SetValue(PREF_NODENAME + "/" + PREF_UseCustomText4, PrintOptions.Instance._UseCustomText4);
            }
        }

        public static string CustomText4
        {
            get { return PrintOptions.Instance._CustomText4; }
            set
            {
                PrintOptions.Instance._CustomText4 = value;
                UserData.SetValue(PREF_NODENAME + "/" + PREF_CustomText4, PrintOptions.Instance._CustomText4);
            }
        }

        public static bool UseCustomText5
        {
            get { return PrintOptions.Instance._UseCustomText5; }
            set
            {
                PrintOptions.Instance._UseCustomText5 = value;
                UserData.SetValue(PREF_NODENAME + "/" + PREF_UseCustomText5, PrintOptions.Instance._UseCustomText5);
            }
        }

        public static string CustomText5
        {
            get { return PrintOptions.Instance._CustomText5; }
            set
            {
                PrintOptions.Instance._CustomText5 = value;
                UserData.SetValue(PREF_NODENAME + "/" + PREF_CustomText5, PrintOptions.Instance._CustomText5);
            }
        }

        /// <summary>
        /// Initialize the preferences.  This should be called in the Main() routine of the application
        /// </summary>
        public static void Initialize()
        {
            // Registering the shared instance lets the settings manager call CreateSettingsPage
            // and GetSettingPageNames on it.
            AppSettingsMgr.RegisterModule(PrintOptions.Instance);
            // With no stored value, the first image points to GalmevoLogo.jpg in the application's
            // Reports subfolder; the second image has no default.
            PrintOptions.Instance._Image1Location =
                UserData.asString(PREF_NODENAME + "/" + PREF_Image1Location,
                                    AppUtils.GetAppSubfolder("Reports", false) + @"\GalmevoLogo.jpg");
            PrintOptions.Instance._Image2Location =
                UserData.asString(PREF_NODENAME + "/" + PREF_Image2Location, "");
            // Enum.Parse accepts an enum name or a numeric string, so a stored "A4" or "9" both
            // work, but any other text throws ArgumentException and Initialize stops before the
            // custom texts below are loaded.
            PrintOptions.Instance._PaperKind = (PaperKind)Enum.Parse(typeof(PaperKind),
                (UserData.asString(PREF_NODENAME + "/" + PREF_PaperKind, "A4")));
            // The flags and texts fall back to the DEF values declared above, so an empty
            // preference store leaves all five flags false and all five texts empty.
            PrintOptions.Instance._UseCustomText1 = 
                PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_UseCustomText1, PrintOptions.DEF_UseCustomText1);
            PrintOptions.Instance._CustomText1 =
                PreferenceMgr.UserData.asString(PREF_NODENAME + "/" + PREF_CustomText1, PrintOptions.DEF_CustomText1);
            PrintOptions.Instance._UseCustomText2 =
                PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_UseCustomText2, PrintOptions.DEF_UseCustomText2);
            PrintOptions.Instance._CustomText2 =
                PreferenceMgr.UserData.asString(PREF_NODENAME + "/" + PREF_CustomText2, PrintOptions.DEF_CustomText2);
            PrintOptions.Instance._UseCustomText3 =
                PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_UseCustomText3, PrintOptions.DEF_UseCustomText3);
            PrintOptions.Instance._CustomText3 =
                PreferenceMgr.UserData.asString(PREF_NODENAME + "/" + PREF_CustomText3, PrintOptions.DEF_CustomText3);
            PrintOptions.Instance._UseCustomText4 =
                PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_UseCustomText4, PrintOptions.DEF_UseCustomText4);
            PrintOptions.Instance._CustomText4 =
                PreferenceMgr.UserData.asString(PREF_NODENAME + "/" + PREF_CustomText4, PrintOptions.DEF_CustomText4);
            PrintOptions.Instance._UseCustomText5 =
                PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_UseCustomText5, PrintOptions.DEF_UseCustomText5);
            PrintOptions.Instance._CustomText5 =
                PreferenceMgr.UserData.asString(PREF_NODENAME + "/" + PREF_CustomText5, PrintOptions.DEF_CustomText5);
        }


        /// <summary>
        /// Builds a new control for each call, chosen by page name; any other name, including
        /// OPTION_PAGE_LOADINGCHART, gets null.
        /// </summary>
        public IModuleAppSettingsPage CreateSettingsPage(string name)
        {
            if (name == OPTION_PAGE_PRINT)
            {
                return new ucPrintOptions();
            }
            if (name == OPTION_PAGE_PRINTPLAN)
            {
                return new ucPrintTitleOptions();
            }
            return null;
        }

        public ModuleAppSettingsItem[] GetSettingPageNames()
        {
            // Reports exactly two pages, in order Printer then PrintTitles, both without a data
            // container; these are the names CreateSettingsPage can build.
            ModuleAppSettingsItem[] itm = new ModuleAppSettingsItem[2];
            itm[0].PageName = OPTION_PAGE_PRINT;
            itm[0].DataContainer = null;
            itm[1].PageName = OPTION_PAGE_PRINTPLAN;
            itm[1].DataContainer = null;
            return itm;
        }

        #endregion
        #endregion
    }

}
