/*
 * Holds the library module's shared settings through one instance: it registers that instance with
 * AppSettingsMgr, seeds preference defaults, and keeps a static table turning region codes into
 * display names. ResourceRegion reads the user's region preference under the RMLibrary node. The
 * data interface is either set by callers or replaced with test data by DebugInitialize. As an
 * IModuleAppSettings module it offers one options page, named Resource, built as ucRMLibraryPrefs.
 * Initialize should run before TranslateRegion is used, since the name table is empty until
 * SetupRegionNames fills it.
 */
using Calnoza.Utils.IO;
using Calnoza.WinForms;
using Galmevo.RMLibrary.Forms;
using Galmevo.RMLibrary.Properties;
using System.Collections.Generic;

namespace Galmevo.RMLibrary
{
    public class RMLibraryMgr : IModuleAppSettings
    {
        /// <summary>
        /// Used both as the stored preference default and as the fallback in ResourceRegion.
        /// </summary>
        public static string DEFAULT_REGION = "AUS";
        /// <summary>
        /// Preference keys are formed as this node name, a slash, and one of the keys below, for
        /// example "RMLibrary/CountrySource".
        /// </summary>
        public static string PREF_NODENAME = "RMLibrary";
        public static string PREF_REGION = "CountrySource";
        public static string PREF_BETA = "ShowBetaData";
        public static string PREF_FLAGS = "PersonalDataFlags";

        public static string OPTION_PAGE_RESOURCE = "Resource";

        /// <summary>
        /// Maps region or country codes to localized names; several codes share one name, such as
        /// DE and DEU, or BRZ and BRA.
        /// </summary>
        public static Dictionary<string, string> _RegionNames = new Dictionary<string, string>();

        private IRMLibraryData _DataInterface;
        public IRMLibraryData DatabaseInterface
        {
            get { return _DataInterface;}
            set { _DataInterface = value;}
        }

        /// <summary>
        /// Falls back to "AUS" when the user has no stored value.
        /// </summary>
        public string ResourceRegion { get { return PreferenceMgr.UserData.asString(PREF_NODENAME + "/" + PREF_REGION, DEFAULT_REGION); } }

        public static RMLibraryMgr Instance { get { return Nested.RMLibraryMgr; } }

        /// <summary>
        /// The runtime runs the type initializer of Nested once, so every read of Instance returns
        /// the same object.
        /// </summary>
        private class Nested
        {
            static internal readonly RMLibraryMgr RMLibraryMgr = new RMLibraryMgr();
        }

        /// <summary>
        /// Private so Instance is the only way to obtain the manager.
        /// </summary>
        private RMLibraryMgr()
        {
        }

        /// <summary>
        /// Registers the shared instance, sets defaults of "AUS" for the region and false for beta
        /// data, then fills the region names.
        /// </summary>
        public static void Initialize()
        {
            AppSettingsMgr.RegisterModule(Instance);

            PreferenceMgr.UserData.SetDefault(PREF_NODENAME + "/" + PREF_REGION, DEFAULT_REGION);
            PreferenceMgr.UserData.SetDefault(PREF_NODENAME + "/" + PREF_BETA, false);

            SetupRegionNames();
        }

        /// <summary>
        /// Replaces whatever data interface was set with TestRMLibaryData; GetDataInterface then
        /// returns that test object.
        /// </summary>
        public static void DebugInitialize()
        {
            Instance._DataInterface = new TestRMLibaryData();
        }

        public static IRMLibraryData GetDataInterface()
        {
            return Instance._DataInterface;
        }

        /// <summary>
        /// Unknown codes are returned unchanged, so "XYZ" yields "XYZ" while "GBR" yields the
        /// stUnitedKingdom string.
        /// </summary>
        public static string TranslateRegion(string region)
        {
            if (! _RegionNames.ContainsKey(region))
                return region;
            return _RegionNames[region];
        }

        public static void SetupRegionNames()
        {
            // Clearing first lets this run again without Dictionary.Add throwing on codes already
            // present.
            _RegionNames.Clear();
            _RegionNames.Add("WORLD", StrResources.stWorld);
            _RegionNames.Add("EMEA", StrResources.stEMEA);
            _RegionNames.Add("OCEANIA", StrResources.stOceania);
            _RegionNames.Add("ASIA", StrResources.stAsia);
            _RegionNames.Add("NA", StrResources.stNorthAmerica);
            _RegionNames.Add("LA", StrResources.stLatinAmerica);
            // Country
            _RegionNames.Add("AUS", StrResources.stAustralia);
            _RegionNames.Add("USA", StrResources.stUnitedStates);
            _RegionNames.Add("DE", StrResources.stGermany);
            _RegionNames.Add("DEU", StrResources.stGermany);
            _RegionNames.Add("UK", StrResources.stUnitedKingdom);
            _RegionNames.Add("GBR", StrResources.stUnitedKingdom);
            _RegionNames.Add("CHN", StrResources.stChina);
            _RegionNames.Add("IND", StrResources.stIndia);
            _RegionNames.Add("RSA", StrResources.stSouthAfrica);
            _RegionNames.Add("CAN", StrResources.stCanada);
            _RegionNames.Add("BRZ", StrResources.stBrazil);
            _RegionNames.Add("CHL", StrResources.stChile);
            _RegionNames.Add("MEX", StrResources.stMexico);
            _RegionNames.Add("FR", StrResources.stFrance);
            _RegionNames.Add("FRA", StrResources.stFrance);
            _RegionNames.Add("BE", StrResources.stBelgium);
            _RegionNames.Add("BEL", StrResources.stBelgium);
            _RegionNames.Add("SWE", StrResources.stSweden);
            _RegionNames.Add("GHA", StrResources.stGhana);
            _RegionNames.Add("NOR", StrResources.stNordic);
            _RegionNames.Add("IDN", StrResources.stIndonesia);
            _RegionNames.Add("PL", StrResources.stPoland);
            _RegionNames.Add("POL", StrResources.stPoland);
            _RegionNames.Add("MYS", StrResources.stMalaysia);
            _RegionNames.Add("TZA", StrResources.stTanzania);
            _RegionNames.Add("HK", StrResources.stHongKong);
            _RegionNames.Add("HKG", StrResources.stHongKong);
            _RegionNames.Add("DR", StrResources.stDominicanRepublic);
            _RegionNames.Add("DOM", StrResources.stDominicanRepublic);
            _RegionNames.Add("BGR", StrResources.stBulgaria);
            _RegionNames.Add("CZE", StrResources.stCzech);
            _RegionNames.Add("DNK", StrResources.stDenmark);
            _RegionNames.Add("EST", StrResources.stEstonia);
            _RegionNames.Add("FIN", StrResources.stFinland);
            _RegionNames.Add("GEO", StrResources.stGeorgia);
            _RegionNames.Add("KAZ", StrResources.stKazakhstan);
            _RegionNames.Add("PRT", StrResources.stPortugal);
            _RegionNames.Add("RUS", StrResources.stRussia);
            _RegionNames.Add("SEN", StrResources.stSenegal);
            _RegionNames.Add("SVK", StrResources.stSlovakia);
            _RegionNames.Add("ESP", StrResources.stSpain);
            _RegionNames.Add("TUR", StrResources.stTurkey);
            _RegionNames.Add("ARE", StrResources.stUnitedArabEmirates);
            _RegionNames.Add("ZMB", StrResources.stZambia);
            _RegionNames.Add("ARG", StrResources.stArgentina);
            _RegionNames.Add("BRA", StrResources.stBrazil);
            _RegionNames.Add("BOL", StrResources.stBolivia);
            _RegionNames.Add("PER", StrResources.stPeru);
            _RegionNames.Add("COL", StrResources.stColombia);
            _RegionNames.Add("ECU", StrResources.stEcuador);
            _RegionNames.Add("URY", StrResources.stUruguay);
            _RegionNames.Add("PRY", StrResources.stParaguay);
            _RegionNames.Add("VEN", StrResources.stVenezuela);
            _RegionNames.Add("GTM", StrResources.stGuatamala);
            _RegionNames.Add("KOR", StrResources.stKorea);
            _RegionNames.Add("JPN", StrResources.stJapan);
            _RegionNames.Add("CAR", StrResources.stCaribe);
            _RegionNames.Add("EGY", StrResources.stEgypt);
            _RegionNames.Add("PAN", StrResources.stPanama);
            _RegionNames.Add("GUY", StrResources.stGuyana);
            _RegionNames.Add("SUR", StrResources.stSuriname);
        }

        #region IModuleAppSettings
        /// <summary>
        /// Returns a new page only for the Resource name; any other name gets null.
        /// </summary>
        public IModuleAppSettingsPage CreateSettingsPage(string name)
        {
            if (name == OPTION_PAGE_RESOURCE)
            {
                return new ucRMLibraryPrefs();
            }
            return null;
        }
        /// <summary>
        /// Lists the single page CreateSettingsPage can build, with no data container.
        /// </summary>
        public ModuleAppSettingsItem[] GetSettingPageNames()
        {
            return new ModuleAppSettingsItem[]{
                new ModuleAppSettingsItem { PageName = OPTION_PAGE_RESOURCE, DataContainer = null },
            };
        }


        #endregion
    }
}
