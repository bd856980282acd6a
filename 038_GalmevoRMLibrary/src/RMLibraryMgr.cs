/*
 * Keeps library-wide preference keys and a lookup table from region and country codes to localized
 * display names. The singleton instance is created through a nested holder class, but every
 * working member is static and needs no instance. Initialize sends a false default for the key
 * "RMLibrary/ShowBetaData" to PreferenceMgr.UserData.SetDefault and then builds the region table.
 * TranslateRegion reads that table and returns the code unchanged when no entry exists, so calls
 * made before Initialize simply echo their input back.
 */
using System.Collections.Generic;

using Calnoza.Utils.IO;

namespace Galmevo.RMLibrary
{
    public class RMLibraryMgr
    {
        #region Constructors

        /// <summary>
        /// Singleton.
        /// </summary>
        public static RMLibraryMgr Instance
        {
            // Reading Nested.RMLibraryMgr forces the runtime to run Nested's static initializer,
            // which it does once and in a thread-safe way, before the field is first read.
            get { return Nested.RMLibraryMgr; }
        }

        class Nested
        {
            internal static readonly RMLibraryMgr RMLibraryMgr = new RMLibraryMgr();
        }

        /// <summary>
        /// Private, so the only instance is the one Nested creates.
        /// </summary>
        private RMLibraryMgr()
        {
        }
        #endregion
        #region Properties
        #endregion
        #region Methods
        /// <summary>
        /// Инициализация менеджера библиотеки СВМ.
        /// </summary>
        public static void Initialize()
        {
            // The key is joined from two public, non-readonly static fields, so changing
            // PREF_NODENAME or PREF_BETA before this call changes the key that receives the
            // default.
            PreferenceMgr.UserData.SetDefault(PREF_NODENAME + "/" + PREF_BETA, false);

            // Initialize may be called more than once, because SetupRegionNames clears the table
            // before refilling it.
            SetupRegionNames();
        }
        
    
        #endregion
        public static string PREF_NODENAME = "RMLibrary";
        public static string PREF_BETA = "ShowBetaData";
        public static string PREF_REGION = "CountrySource";
        public static string PREF_FLAGS = "PersonalDataFlags";
        public static string OPTION_PAGE_RESOURCE = "Resource";
        /// <summary>
        /// A plain Dictionary with the default ordinal, case-sensitive string comparer and no
        /// locking; SetupRegionNames fills it and TranslateRegion reads it.
        /// </summary>
        public static Dictionary<string, string> _RegionNames = new Dictionary<string, string>();


        #region Locations
        /// <summary>
        /// Returns the display string (language) version of the location/continental region code.
        /// </summary>
        /// <param name="region"></param>
        /// <returns></returns>
        public static string TranslateRegion(string region)
        {
            // Unknown codes fall back to themselves: "FRA" gives the stFrance string, but "fra" or
            // "XYZ" comes back unchanged because the match is exact. A null region makes
            // ContainsKey throw ArgumentNullException.
            if (!_RegionNames.ContainsKey(region))
                return region;
            return _RegionNames[region];
        }

        /// <summary>
        /// Set up a dictionary of translated continental/location codes.
        /// </summary>
        public static void SetupRegionNames()
        {
            // Clearing is required because Dictionary.Add throws on a key that is already present,
            // so a second call without it would fail on "WORLD". Each resource string is read
            // again on every call.
            _RegionNames.Clear();

            // Continental and global groupings come first, then single countries.
            _RegionNames.Add("WORLD", Properties.StrResources.stWorld);

            _RegionNames.Add("EMEA", Properties.StrResources.stEMEA);
            _RegionNames.Add("OCEANIA", Properties.StrResources.stOceania);
            _RegionNames.Add("ASIA", Properties.StrResources.stAsia);
            _RegionNames.Add("NA", Properties.StrResources.stNorthAmerica);
            _RegionNames.Add("LA", Properties.StrResources.stLatinAmerica);

            // Some countries are entered under both a two-letter and a three-letter code that map
            // to the same string, such as "DE" and "DEU", or "UK" and "GBR". Each key must still
            // be unique, or Add throws.
            _RegionNames.Add("AUS", Properties.StrResources.stAustralia);
            _RegionNames.Add("USA", Properties.StrResources.stUnitedStates);
            _RegionNames.Add("DE", Properties.StrResources.stGermany);
            _RegionNames.Add("DEU", Properties.StrResources.stGermany);
            _RegionNames.Add("UK", Properties.StrResources.stUnitedKingdom);
            _RegionNames.Add("GBR", Properties.StrResources.stUnitedKingdom);
            _RegionNames.Add("CHN", Properties.StrResources.stChina);
            _RegionNames.Add("IND", Properties.StrResources.stIndia);
            _RegionNames.Add("RSA", Properties.StrResources.stSouthAfrica);
            _RegionNames.Add("CAN", Properties.StrResources.stCanada);
            // "BRZ" and the later "BRA" both map to stBrazil, so either code displays the same
            // name.
            _RegionNames.Add("BRZ", Properties.StrResources.stBrazil);
            _RegionNames.Add("CHL", Properties.StrResources.stChile);
            _RegionNames.Add("MEX", Properties.StrResources.stMexico);
            _RegionNames.Add("FR", Properties.StrResources.stFrance);
            _RegionNames.Add("FRA", Properties.StrResources.stFrance);
            _RegionNames.Add("BE", Properties.StrResources.stBelgium);
            _RegionNames.Add("BEL", Properties.StrResources.stBelgium);
            _RegionNames.Add("SWE", Properties.StrResources.stSweden);
            _RegionNames.Add("GHA", Properties.StrResources.stGhana);
            _RegionNames.Add("NOR", Properties.StrResources.stNordic);
            _RegionNames.Add("IDN", Properties.StrResources.stIndonesia);
            _RegionNames.Add("PL", Properties.StrResources.stPoland);
            _RegionNames.Add("POL", Properties.StrResources.stPoland);
            _RegionNames.Add("MYS", Properties.StrResources.stMalaysia);
            _RegionNames.Add("TZA", Properties.StrResources.stTanzania);
            _RegionNames.Add("HK", Properties.StrResources.stHongKong);
            _RegionNames.Add("HKG", Properties.StrResources.stHongKong);
            _RegionNames.Add("DR", Properties.StrResources.stDominicanRepublic);
            _RegionNames.Add("DOM", Properties.StrResources.stDominicanRepublic);

            // Three-letter codes only, one entry per country.
            _RegionNames.Add("BGR", Properties.StrResources.stBulgaria);
            _RegionNames.Add("CZE", Properties.StrResources.stCzech);
            _RegionNames.Add("DNK", Properties.StrResources.stDenmark);
            _RegionNames.Add("EST", Properties.StrResources.stEstonia);
            _RegionNames.Add("FIN", Properties.StrResources.stFinland);
            _RegionNames.Add("GEO", Properties.StrResources.stGeorgia);
            _RegionNames.Add("KAZ", Properties.StrResources.stKazakhstan);
            _RegionNames.Add("PRT", Properties.StrResources.stPortugal);
            _RegionNames.Add("RUS", Properties.StrResources.stRussia);
            _RegionNames.Add("SEN", Properties.StrResources.stSenegal);
            _RegionNames.Add("SVK", Properties.StrResources.stSlovakia);
            _RegionNames.Add("ESP", Properties.StrResources.stSpain);
            _RegionNames.Add("TUR", Properties.StrResources.stTurkey);
            _RegionNames.Add("ARE", Properties.StrResources.stUnitedArabEmirates);
            _RegionNames.Add("ZMB", Properties.StrResources.stZambia);

            // Latin American codes; "BRA" is a second key for the Brazil string already added as
            // "BRZ".
            _RegionNames.Add("ARG", Properties.StrResources.stArgentina);
            _RegionNames.Add("BRA", Properties.StrResources.stBrazil);
            _RegionNames.Add("BOL", Properties.StrResources.stBolivia);
            _RegionNames.Add("PER", Properties.StrResources.stPeru);
            _RegionNames.Add("COL", Properties.StrResources.stColombia);
            _RegionNames.Add("ECU", Properties.StrResources.stEcuador);
            _RegionNames.Add("URY", Properties.StrResources.stUruguay);
            _RegionNames.Add("PRY", Properties.StrResources.stParaguay);
            _RegionNames.Add("VEN", Properties.StrResources.stVenezuela);
            _RegionNames.Add("GTM", Properties.StrResources.stGuatamala);

            _RegionNames.Add("KOR", Properties.StrResources.stKorea);
            _RegionNames.Add("JPN", Properties.StrResources.stJapan);
            // "CAR" maps to stCaribe, a regional name, even though it sits among single-country
            // codes.
            _RegionNames.Add("CAR", Properties.StrResources.stCaribe);
            _RegionNames.Add("EGY", Properties.StrResources.stEgypt);
            _RegionNames.Add("PAN", Properties.StrResources.stPanama);
            _RegionNames.Add("GUY", Properties.StrResources.stGuyana);
            _RegionNames.Add("SUR", Properties.StrResources.stSuriname);

        }


        #endregion

    }
}
