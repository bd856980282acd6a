// The string table of this part: its designer class was not shipped with the part, so it is
// written here from the keys its callers read; the .resx beside it holds the texts.
namespace Galmevo.RMLibrary.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class StrResources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal StrResources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Galmevo.RMLibrary.Properties.StrResources", typeof(StrResources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Accessory.
        /// </summary>
        internal static string stAccessory {
            get {
                return ResourceManager.GetString("stAccessory", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Air.
        /// </summary>
        internal static string stAir {
            get {
                return ResourceManager.GetString("stAir", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Argentina.
        /// </summary>
        internal static string stArgentina {
            get {
                return ResourceManager.GetString("stArgentina", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Asia.
        /// </summary>
        internal static string stAsia {
            get {
                return ResourceManager.GetString("stAsia", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Australia.
        /// </summary>
        internal static string stAustralia {
            get {
                return ResourceManager.GetString("stAustralia", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Backfill.
        /// </summary>
        internal static string stBackfill {
            get {
                return ResourceManager.GetString("stBackfill", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Belgium.
        /// </summary>
        internal static string stBelgium {
            get {
                return ResourceManager.GetString("stBelgium", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Bolivia.
        /// </summary>
        internal static string stBolivia {
            get {
                return ResourceManager.GetString("stBolivia", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Brazil.
        /// </summary>
        internal static string stBrazil {
            get {
                return ResourceManager.GetString("stBrazil", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Bulgaria.
        /// </summary>
        internal static string stBulgaria {
            get {
                return ResourceManager.GetString("stBulgaria", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Canada.
        /// </summary>
        internal static string stCanada {
            get {
                return ResourceManager.GetString("stCanada", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Caribbean.
        /// </summary>
        internal static string stCaribe {
            get {
                return ResourceManager.GetString("stCaribe", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Chile.
        /// </summary>
        internal static string stChile {
            get {
                return ResourceManager.GetString("stChile", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to China.
        /// </summary>
        internal static string stChina {
            get {
                return ResourceManager.GetString("stChina", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Colombia.
        /// </summary>
        internal static string stColombia {
            get {
                return ResourceManager.GetString("stColombia", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Cord primed.
        /// </summary>
        internal static string stCordPrimed {
            get {
                return ResourceManager.GetString("stCordPrimed", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Custom.
        /// </summary>
        internal static string stCustom {
            get {
                return ResourceManager.GetString("stCustom", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Czech Republic.
        /// </summary>
        internal static string stCzech {
            get {
                return ResourceManager.GetString("stCzech", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Collapse all.
        /// </summary>
        internal static string stCollapseAll {
            get {
                return ResourceManager.GetString("stCollapseAll", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Delay.
        /// </summary>
        internal static string stDelay {
            get {
                return ResourceManager.GetString("stDelay", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Disable all.
        /// </summary>
        internal static string stDisableAll {
            get {
                return ResourceManager.GetString("stDisableAll", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Enable all.
        /// </summary>
        internal static string stEnableAll {
            get {
                return ResourceManager.GetString("stEnableAll", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Expand all.
        /// </summary>
        internal static string stExpandAll {
            get {
                return ResourceManager.GetString("stExpandAll", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Deleted.
        /// </summary>
        internal static string stDeleted {
            get {
                return ResourceManager.GetString("stDeleted", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Denmark.
        /// </summary>
        internal static string stDenmark {
            get {
                return ResourceManager.GetString("stDenmark", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Diameter.
        /// </summary>
        internal static string stDiameter {
            get {
                return ResourceManager.GetString("stDiameter", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Direct initiation.
        /// </summary>
        internal static string stDirectInit {
            get {
                return ResourceManager.GetString("stDirectInit", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Dominican Republic.
        /// </summary>
        internal static string stDominicanRepublic {
            get {
                return ResourceManager.GetString("stDominicanRepublic", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Drill.
        /// </summary>
        internal static string stDrill {
            get {
                return ResourceManager.GetString("stDrill", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Europe, Middle East and Africa.
        /// </summary>
        internal static string stEMEA {
            get {
                return ResourceManager.GetString("stEMEA", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Ecuador.
        /// </summary>
        internal static string stEcuador {
            get {
                return ResourceManager.GetString("stEcuador", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Egypt.
        /// </summary>
        internal static string stEgypt {
            get {
                return ResourceManager.GetString("stEgypt", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Estonia.
        /// </summary>
        internal static string stEstonia {
            get {
                return ResourceManager.GetString("stEstonia", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Explosive.
        /// </summary>
        internal static string stExplosive {
            get {
                return ResourceManager.GetString("stExplosive", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Finland.
        /// </summary>
        internal static string stFinland {
            get {
                return ResourceManager.GetString("stFinland", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to France.
        /// </summary>
        internal static string stFrance {
            get {
                return ResourceManager.GetString("stFrance", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Georgia.
        /// </summary>
        internal static string stGeorgia {
            get {
                return ResourceManager.GetString("stGeorgia", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Germany.
        /// </summary>
        internal static string stGermany {
            get {
                return ResourceManager.GetString("stGermany", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Ghana.
        /// </summary>
        internal static string stGhana {
            get {
                return ResourceManager.GetString("stGhana", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Guatemala.
        /// </summary>
        internal static string stGuatamala {
            get {
                return ResourceManager.GetString("stGuatamala", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Guyana.
        /// </summary>
        internal static string stGuyana {
            get {
                return ResourceManager.GetString("stGuyana", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Hong Kong.
        /// </summary>
        internal static string stHongKong {
            get {
                return ResourceManager.GetString("stHongKong", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Initiation system.
        /// </summary>
        internal static string stIS {
            get {
                return ResourceManager.GetString("stIS", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to India.
        /// </summary>
        internal static string stIndia {
            get {
                return ResourceManager.GetString("stIndia", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Indonesia.
        /// </summary>
        internal static string stIndonesia {
            get {
                return ResourceManager.GetString("stIndonesia", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Instantaneous.
        /// </summary>
        internal static string stInstant {
            get {
                return ResourceManager.GetString("stInstant", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Instantaneous.
        /// </summary>
        internal static string stInstantName {
            get {
                return ResourceManager.GetString("stInstantName", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to item.
        /// </summary>
        internal static string stItem {
            get {
                return ResourceManager.GetString("stItem", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Japan.
        /// </summary>
        internal static string stJapan {
            get {
                return ResourceManager.GetString("stJapan", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Kazakhstan.
        /// </summary>
        internal static string stKazakhstan {
            get {
                return ResourceManager.GetString("stKazakhstan", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Korea.
        /// </summary>
        internal static string stKorea {
            get {
                return ResourceManager.GetString("stKorea", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Latin America.
        /// </summary>
        internal static string stLatinAmerica {
            get {
                return ResourceManager.GetString("stLatinAmerica", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Loading resources.
        /// </summary>
        internal static string stLoadingResources {
            get {
                return ResourceManager.GetString("stLoadingResources", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Malaysia.
        /// </summary>
        internal static string stMalaysia {
            get {
                return ResourceManager.GetString("stMalaysia", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Mexico.
        /// </summary>
        internal static string stMexico {
            get {
                return ResourceManager.GetString("stMexico", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to There are no spare surface selector slots.
        /// </summary>
        internal static string stNoSpare {
            get {
                return ResourceManager.GetString("stNoSpare", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Nordic.
        /// </summary>
        internal static string stNordic {
            get {
                return ResourceManager.GetString("stNordic", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to North America.
        /// </summary>
        internal static string stNorthAmerica {
            get {
                return ResourceManager.GetString("stNorthAmerica", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to N/A.
        /// </summary>
        internal static string stNotApplicable {
            get {
                return ResourceManager.GetString("stNotApplicable", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Not in use.
        /// </summary>
        internal static string stNotInUse {
            get {
                return ResourceManager.GetString("stNotInUse", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Oceania.
        /// </summary>
        internal static string stOceania {
            get {
                return ResourceManager.GetString("stOceania", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Panama.
        /// </summary>
        internal static string stPanama {
            get {
                return ResourceManager.GetString("stPanama", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Paraguay.
        /// </summary>
        internal static string stParaguay {
            get {
                return ResourceManager.GetString("stParaguay", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Peru.
        /// </summary>
        internal static string stPeru {
            get {
                return ResourceManager.GetString("stPeru", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Poland.
        /// </summary>
        internal static string stPoland {
            get {
                return ResourceManager.GetString("stPoland", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Portugal.
        /// </summary>
        internal static string stPortugal {
            get {
                return ResourceManager.GetString("stPortugal", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Primers.
        /// </summary>
        internal static string stPrimers {
            get {
                return ResourceManager.GetString("stPrimers", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to The selected resource region is a group of regions. Please select a single country or region in the resource preferences..
        /// </summary>
        internal static string stRegionNotLeafWarning {
            get {
                return ResourceManager.GetString("stRegionNotLeafWarning", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Resource.
        /// </summary>
        internal static string stResource {
            get {
                return ResourceManager.GetString("stResource", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Resources.
        /// </summary>
        internal static string stResources {
            get {
                return ResourceManager.GetString("stResources", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Russia.
        /// </summary>
        internal static string stRussia {
            get {
                return ResourceManager.GetString("stRussia", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Senegal.
        /// </summary>
        internal static string stSenegal {
            get {
                return ResourceManager.GetString("stSenegal", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Slovakia.
        /// </summary>
        internal static string stSlovakia {
            get {
                return ResourceManager.GetString("stSlovakia", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to South Africa.
        /// </summary>
        internal static string stSouthAfrica {
            get {
                return ResourceManager.GetString("stSouthAfrica", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Spain.
        /// </summary>
        internal static string stSpain {
            get {
                return ResourceManager.GetString("stSpain", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Special.
        /// </summary>
        internal static string stSpecial {
            get {
                return ResourceManager.GetString("stSpecial", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Stemming.
        /// </summary>
        internal static string stStemming {
            get {
                return ResourceManager.GetString("stStemming", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Suriname.
        /// </summary>
        internal static string stSuriname {
            get {
                return ResourceManager.GetString("stSuriname", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to The curve fit gave an invalid result for these data points.
        /// </summary>
        internal static string stSwFitInvalidFitDetected {
            get {
                return ResourceManager.GetString("stSwFitInvalidFitDetected", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Sweden.
        /// </summary>
        internal static string stSweden {
            get {
                return ResourceManager.GetString("stSweden", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Tanzania.
        /// </summary>
        internal static string stTanzania {
            get {
                return ResourceManager.GetString("stTanzania", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Turkey.
        /// </summary>
        internal static string stTurkey {
            get {
                return ResourceManager.GetString("stTurkey", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to United Arab Emirates.
        /// </summary>
        internal static string stUnitedArabEmirates {
            get {
                return ResourceManager.GetString("stUnitedArabEmirates", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to United Kingdom.
        /// </summary>
        internal static string stUnitedKingdom {
            get {
                return ResourceManager.GetString("stUnitedKingdom", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to United States.
        /// </summary>
        internal static string stUnitedStates {
            get {
                return ResourceManager.GetString("stUnitedStates", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Unknown tie type.
        /// </summary>
        internal static string stUnkownTieType {
            get {
                return ResourceManager.GetString("stUnkownTieType", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Uruguay.
        /// </summary>
        internal static string stUruguay {
            get {
                return ResourceManager.GetString("stUruguay", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to User.
        /// </summary>
        internal static string stUser {
            get {
                return ResourceManager.GetString("stUser", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to User defined.
        /// </summary>
        internal static string stUserDefName {
            get {
                return ResourceManager.GetString("stUserDefName", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to User drill.
        /// </summary>
        internal static string stUserDrill {
            get {
                return ResourceManager.GetString("stUserDrill", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Venezuela.
        /// </summary>
        internal static string stVenezuela {
            get {
                return ResourceManager.GetString("stVenezuela", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to World.
        /// </summary>
        internal static string stWorld {
            get {
                return ResourceManager.GetString("stWorld", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Zambia.
        /// </summary>
        internal static string stZambia {
            get {
                return ResourceManager.GetString("stZambia", resourceCulture);
            }
        }
    }
}
