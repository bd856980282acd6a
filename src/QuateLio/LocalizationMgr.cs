/*
 * Keeps the user's chosen UI culture in user preferences, applies it as the default UI culture for
 * threads, and offers a Language page in the options dialog. Initialize fills two parallel static
 * lists, culture codes and matching display names, registers the manager as a settings module,
 * seeds preference defaults and on first run shows the culture picker once. One of the Initialize
 * overloads or InitializeNoAsk should run before the culture properties are read so the defaults
 * exist; SetLanguage then applies the stored choice. The single instance only carries the built-in
 * culture codes and language names that the static methods read.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Calnoza.WinForms;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using QuateLio.Forms;

namespace QuateLio
{
    /// <summary>
    /// Implements IModuleAppSettings so the options dialog can ask it for page names and create the
    /// Language page.
    /// </summary>
    public class LocalizationMgr : IModuleAppSettings
    {
        private LocalizationMgr()
        {
        }

        public static LocalizationMgr Instance
        {
            get
            {
                return Nested.LocalizationMgr;
            }
        }

        /// <summary>
        /// Meant for startup: it fills the lists, registers the module and may block on a modal
        /// dialog.
        /// </summary>
        public static void Initialize(string applicationName)
        {
            // Builds the nine built-in cultures; ListOfCultures and ListOfLanguages line up by
            // index, so entry 0 in each is "en" and "English".
            ListOfCultures = new string[] {
                Instance.m_EnglishCulture,
                Instance.m_FrenchCulture,
                Instance.m_GermanCulture,
                Instance.m_SpanishCulture,
                Instance.m_SwedishCulture,
                Instance.m_IndonesianCulture,
                Instance.m_ChineseCulture_new,
                Instance.m_RussianCulture,
                Instance.m_NorwegianCulture
            };
            _Languages = new string[] {
                Instance.m_EnglishLanguage,
                Instance.m_FrenchLanguage,
                Instance.m_GermanLanguage,
                Instance.m_SpanishLanguage,
                Instance.m_SwedishLanguage,
                Instance.m_IndonesianLanguage,
                Instance.m_ChineseLanguage,
                Instance.m_RussianLanguage,
                Instance.m_NorwegianLanguage
            };

            // register the module with AppSettings implement IModuleAppSettings
            AppSettingsMgr.RegisterModule(Instance);

            // set defaults
            PreferenceMgr.UserData.SetDefault(PREF_NODENAME + "/" + PREF_CULTURE, DEFAULT_CULTURE);
            // The Asked flag makes the picker appear once per user: it defaults to false and is
            // set true right after the dialog returns, whatever the user picked.
            PreferenceMgr.UserData.SetDefault(PREF_NODENAME + "/" + PREF_ASKED, false);

            if (!PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_ASKED)) // not asked user
            {
                AppUtils.HideSplashFormImmediate();
                frmPickCultureDlg.Execute(null, applicationName);
                PreferenceMgr.UserData.SetValue(PREF_NODENAME + "/" + PREF_ASKED, true);
            }
        }

        /// <summary>
        /// Uses the caller's culture list instead of the built-in one and derives each display name
        /// through GetLanguage.
        /// </summary>
        public static void Initialize(string applicationName, string[] cultures)
        {
            ListOfCultures = cultures;
            // Sized to match ListOfCultures before the loop fills it through ListOfLanguages,
            // which returns this same array.
            _Languages = new string[ListOfCultures.Length];
            for (int i = 0; i < ListOfCultures.Length; i++)
            {
                ListOfLanguages[i] = GetLanguage(ListOfCultures[i]);
            }

            // register the module with AppSettings implement IModuleAppSettings
            AppSettingsMgr.RegisterModule(Instance);

            // set defaults
            PreferenceMgr.UserData.SetDefault(PREF_NODENAME + "/" + PREF_CULTURE, DEFAULT_CULTURE);
            PreferenceMgr.UserData.SetDefault(PREF_NODENAME + "/" + PREF_ASKED, false);

            if (!PreferenceMgr.UserData.asBool(PREF_NODENAME + "/" + PREF_ASKED)) // not asked user
            {
                frmPickCultureDlg.Execute(null, applicationName);
                PreferenceMgr.UserData.SetValue(PREF_NODENAME + "/" + PREF_ASKED, true);
            }

            // Preferences saved with the older Chinese code are rewritten, so a stored "zh-CHS"
            // becomes "zh-Hans".
            string culture = PreferenceMgr.UserData.asString(PREF_NODENAME + "/" + PREF_CULTURE, DEFAULT_CULTURE);
            if (culture == Instance.m_ChineseCulture_old)
            {
                PreferenceMgr.UserData.SetValue(PREF_NODENAME + "/" + PREF_CULTURE, Instance.m_ChineseCulture_new);
            }
        }

        /// <summary>
        /// Matches by exact, case-sensitive string equality against the built-in codes; any other
        /// code, including "zh-CHS" or "EN", falls through to English.
        /// </summary>
        private static string GetLanguage(string culture)
        {
            if (culture == Instance.m_EnglishCulture)
            {
                return Instance.m_EnglishLanguage;
            }
            else if (culture == Instance.m_FrenchCulture)
            {
                return Instance.m_FrenchLanguage;
            }
            else if (culture == Instance.m_GermanCulture)
            {
                return Instance.m_GermanLanguage;
            }
            else if (culture == Instance.m_SpanishCulture)
            {
                return Instance.m_SpanishLanguage;
            }
            else if (culture == Instance.m_SwedishCulture)
            {
                return Instance.m_SwedishLanguage;
            }
            else if (culture == Instance.m_IndonesianCulture)
            {
                return Instance.m_IndonesianLanguage;
            }
            else if (culture == Instance.m_ChineseCulture_new)
            {
                return Instance.m_ChineseLanguage;
            }
            else if (culture == Instance.m_RussianCulture)
            {
                return Instance.m_RussianLanguage;
            }
            else if (culture == Instance.m_NorwegianCulture)
            {
                return Instance.m_NorwegianLanguage;
            }
            else
            {
                return Instance.m_EnglishLanguage;
            }
        }

        /// <summary>
        /// Only seeds the Culture and Asked defaults; it fills no lists, registers no module and
        /// never shows the picker, so ListOfCultures stays empty unless set.
        /// </summary>
        public static void InitializeNoAsk()
        {
            // set defaults
            PreferenceMgr.UserData.SetDefault(PREF_NODENAME + "/" + PREF_CULTURE, DEFAULT_CULTURE);
            PreferenceMgr.UserData.SetDefault(PREF_NODENAME + "/" + PREF_ASKED, false);
        }

        public static void SetDefaultLanguage()
        {
            SetLanguage(DEFAULT_CULTURE);
        }

        /// <summary>
        /// Applies the culture stored in preferences, or DEFAULT_CULTURE when none is stored.
        /// </summary>
        public static void SetLanguage()
        {
            SetLanguage(CurrentCultureName);
        }

        public static void SetLanguage(string ciName)
        {
            // look below for _old culture names which are just to be able to load an older list of current cultures directly into the combo
            // Developers should avoid selecting old culture names for preferences.

            // https://learn.microsoft.com/en-us/dotnet/api/system.globalization.cultureinfo.ietflanguagetag
            // https://learn.microsoft.com/en-us/openspecs/office_standards/ms-oe376/6c085406-a698-4e12-9d4d-c3b0ee3dbc4a
            // https://www.rfc-editor.org/rfc/bcp/bcp47.txt
            // ietflanguagetag example "en-US", RFC3066 "en-us", RFC3066upd1 "zh-CHS" (Sub tag 2 characters)

            // DefaultThreadCurrentUICulture null on occasion as I believe that it is
            // optional. Adding this check as if we don't the app falls over if we getting
            // the substring needlessly.
            if (!string.Equals(CultureInfo.DefaultThreadCurrentUICulture?.Name.Substring(0, 2), ciName, StringComparison.OrdinalIgnoreCase))
            {
                // Only the first two letters of the current default UI culture are compared with
                // the whole requested name, ignoring case: with "en-US" current, "en" is skipped,
                // while "zh-Hans" against "zh-Hans" compares "zh" and is applied again on each
                // call. When no default UI culture is set the left side is null, so the culture is
                // applied.
                CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(ciName);
            }
        }

        /// <summary>
        /// Read with DEFAULT_CULTURE as fallback, so "en" is returned before anything is stored.
        /// </summary>
        public static string CurrentCultureName
        {
            get
            {
                return PreferenceMgr.UserData.asString(PREF_NODENAME + "/" + PREF_CULTURE, DEFAULT_CULTURE);
            }

            // Persists first and then applies, so the stored choice and the running UI culture
            // change together.
            set
            {
                PreferenceMgr.UserData.SetValue(PREF_NODENAME + "/" + PREF_CULTURE, value);
                SetLanguage(value);
            }
        }

        public static string CurrentCultureDisplayName
        {
            get
            {
                return new CultureInfo(CurrentCultureName).DisplayName;
            }

            // Searches ListOfCultures for a culture whose DisplayName equals the given text
            // exactly; the first match is stored through CurrentCultureName, and text that matches
            // none leaves the setting unchanged.
            set
            {
                foreach (string ci in ListOfCultures)
                {
                    CultureInfo dispciName = new CultureInfo(ci);
                    if (dispciName.DisplayName == value)
                    {
                        CurrentCultureName = dispciName.Name;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The setter replaces the whole array; nothing here adjusts ListOfLanguages to keep the
        /// two in step.
        /// </summary>
        public static string[] ListOfCultures
        {
            get
            {
                return _Cultures;
            }

            set
            {
                _Cultures = value;
            }
        }

        public static string[] ListOfLanguages
        {
            get
            {
                return _Languages;
            }
        }

        /// <summary>
        /// Walks the control tree depth first, reapplying resources keyed by each control's Name,
        /// so a form can be relabelled after the UI culture changes.
        /// </summary>
        public static void RefreshControlResources(System.ComponentModel.ComponentResourceManager resourceManager, Control control)
        {
            resourceManager.ApplyResources(control, control.Name);

            foreach (Control c in control.Controls)
            {
                resourceManager.ApplyResources(c, c.Name);

                if (c.HasChildren)
                {
                    RefreshControlResources(resourceManager, c);
                }
            }
        }

        #region IModuleAppSettings Members
        // Implementation of the interface allows the main app form in a WinForms app to
        // launch the options / settings dialog to show this options pages when the
        // options menu item is pressed - just use AppSettings.Execute

        public IModuleAppSettingsPage CreateSettingsPage(string name)
        {
            // Any other page name yields null.
            if (name == OPTION_PAGE_LANGUAGE)
            {
                return new ucLanguageOptions();
            }
            return null;
        }

        /// <summary>
        /// Advertises a single Language page with no data container.
        /// </summary>
        public ModuleAppSettingsItem[] GetSettingPageNames()
        {
            ModuleAppSettingsItem[] Items = new ModuleAppSettingsItem[1];

            ModuleAppSettingsItem Item = new ModuleAppSettingsItem();
            Item.PageName = OPTION_PAGE_LANGUAGE;
            Item.DataContainer = null;
            Items[0] = Item;

            return Items;
        }



        #endregion
        /// <summary>
        /// Start as empty arrays, so code reading the lists before Initialize sees zero entries
        /// instead of null.
        /// </summary>
        private static string[] _Cultures = new string[0];
        private static string[] _Languages = new string[0];

        private string m_EnglishCulture = "en";
        private string m_FrenchCulture = "fr";
        private string m_GermanCulture = "de";
        private string m_SpanishCulture = "es";
        private string m_SwedishCulture = "sv";
        /// <summary>
        /// Used only to recognise and rewrite old stored preferences in Initialize; it is not in
        /// the built-in list.
        /// </summary>
        private string m_ChineseCulture_old = "zh-CHS";
        private string m_ChineseCulture_new = "zh-Hans";
        private string m_IndonesianCulture = "id";
        private string m_RussianCulture = "ru";
        private string m_NorwegianCulture = "no";

        /// <summary>
        /// Each name is written in the language itself followed by the English name in brackets,
        /// except English.
        /// </summary>
        private string m_EnglishLanguage = "English";
        private string m_FrenchLanguage = "Français (French)";
        private string m_GermanLanguage = "Deutsch (German)";
        private string m_SpanishLanguage = "Español (Spanish)";
        private string m_SwedishLanguage = "Svenska (Swedish)";
        private string m_ChineseLanguage = "简体字 (Simplified Chinese)";
        private string m_IndonesianLanguage = "Bahasa Indonesia (Indonesian)";
        private string m_RussianLanguage = "Pусский язык (Russian)";
        private string m_NorwegianLanguage = "Norsk (Norwegian)";


        // localisation variables for ident and preferences
        public static string PREF_NODENAME = "Localization";
        /// <summary>
        /// Combined with PREF_NODENAME into the preference paths "Localization/Culture" and
        /// "Localization/Asked".
        /// </summary>
        public static string PREF_CULTURE = "Culture";
        public static string PREF_ASKED = "Asked";
        public static string DEFAULT_CULTURE = "en";

        // options page names
        public static string OPTION_PAGE_LANGUAGE = "Language"; // localisation

        private class Nested
        {
            // Explicit static constructor to tell C# compiler not to mark type as beforefieldinit
            static Nested()
            {
            }

            /// <summary>
            /// Created on first access to Instance; the constructor does nothing, so the culture
            /// fields above get their values from their initialisers.
            /// </summary>
            internal static readonly LocalizationMgr LocalizationMgr = new LocalizationMgr();
        }
    }
}
