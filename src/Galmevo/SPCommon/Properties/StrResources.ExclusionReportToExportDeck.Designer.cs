namespace Galmevo.SPCommon.Properties {
    internal partial class StrResources {
        
        internal static string stExclusionAreaReportHeading {
            get {
                return ResourceManager.GetString("stExclusionAreaReportHeading", resourceCulture);
            }
        }
        
        internal static string stExclusionReportContactsHeading {
            get {
                return ResourceManager.GetString("stExclusionReportContactsHeading", resourceCulture);
            }
        }
        
        internal static string stExclusionReportContactsHeading1 {
            get {
                return ResourceManager.GetString("stExclusionReportContactsHeading1", resourceCulture);
            }
        }
        
        internal static string stExclusionReportContactsHeading2 {
            get {
                return ResourceManager.GetString("stExclusionReportContactsHeading2", resourceCulture);
            }
        }
        
        internal static string stExclusionReportCratering {
            get {
                return ResourceManager.GetString("stExclusionReportCratering", resourceCulture);
            }
        }
        
        internal static string stExclusionReportFaceBurst {
            get {
                return ResourceManager.GetString("stExclusionReportFaceBurst", resourceCulture);
            }
        }
        
        internal static string stExclusionReportFactorOfSafety {
            get {
                return ResourceManager.GetString("stExclusionReportFactorOfSafety", resourceCulture);
            }
        }
        
        internal static string stExclusionReportMaxHorizontal {
            get {
                return ResourceManager.GetString("stExclusionReportMaxHorizontal", resourceCulture);
            }
        }
        
        internal static string stExclusionReportMaxVertical {
            get {
                return ResourceManager.GetString("stExclusionReportMaxVertical", resourceCulture);
            }
        }
        
        internal static string stExclusionReportNote1 {
            get {
                return ResourceManager.GetString("stExclusionReportNote1", resourceCulture);
            }
        }
        
        internal static string stExclusionReportNote2 {
            get {
                return ResourceManager.GetString("stExclusionReportNote2", resourceCulture);
            }
        }
        
        internal static string stExclusionReportNote3 {
            get {
                return ResourceManager.GetString("stExclusionReportNote3", resourceCulture);
            }
        }
        
        internal static string stExclusionReportNote4 {
            get {
                return ResourceManager.GetString("stExclusionReportNote4", resourceCulture);
            }
        }
        
        internal static string stExclusionReportNotesHeading {
            get {
                return ResourceManager.GetString("stExclusionReportNotesHeading", resourceCulture);
            }
        }
        
        internal static string stExclusionReportPreparingData {
            get {
                return ResourceManager.GetString("stExclusionReportPreparingData", resourceCulture);
            }
        }
        
        internal static string stExclusionReportStemmingEjection {
            get {
                return ResourceManager.GetString("stExclusionReportStemmingEjection", resourceCulture);
            }
        }
        
        internal static string stExclusionZoneContact {
            get {
                return ResourceManager.GetString("stExclusionZoneContact", resourceCulture);
            }
        }
        
        internal static string stExclusionZoneContact1 {
            get {
                return ResourceManager.GetString("stExclusionZoneContact1", resourceCulture);
            }
        }
        
        internal static string stExclusionZoneContact2 {
            get {
                return ResourceManager.GetString("stExclusionZoneContact2", resourceCulture);
            }
        }
        
        internal static string stExclusionZoneContact3 {
            get {
                return ResourceManager.GetString("stExclusionZoneContact3", resourceCulture);
            }
        }
        
        internal static string stExclusionZoneContact4 {
            get {
                return ResourceManager.GetString("stExclusionZoneContact4", resourceCulture);
            }
        }
        
        internal static string stExclusionZoneContact5 {
            get {
                return ResourceManager.GetString("stExclusionZoneContact5", resourceCulture);
            }
        }
        
        internal static string stExclusionZoneContact6 {
            get {
                return ResourceManager.GetString("stExclusionZoneContact6", resourceCulture);
            }
        }
        
        internal static string stExclusionZoneContact7 {
            get {
                return ResourceManager.GetString("stExclusionZoneContact7", resourceCulture);
            }
        }
        
        internal static string stExclusionZoneContact8 {
            get {
                return ResourceManager.GetString("stExclusionZoneContact8", resourceCulture);
            }
        }
        
        internal static string stExpandSurfaceMode0 {
            get {
                return ResourceManager.GetString("stExpandSurfaceMode0", resourceCulture);
            }
        }
        
        internal static string stExpandSurfaceMode1 {
            get {
                return ResourceManager.GetString("stExpandSurfaceMode1", resourceCulture);
            }
        }
        
        internal static string stExpandSurfaceNoPolygon {
            get {
                return ResourceManager.GetString("stExpandSurfaceNoPolygon", resourceCulture);
            }
        }
        
        internal static string stExpandSurfaceNothingSelected {
            get {
                return ResourceManager.GetString("stExpandSurfaceNothingSelected", resourceCulture);
            }
        }
        
        internal static string stExpandSurfaceSearchRadius {
            get {
                return ResourceManager.GetString("stExpandSurfaceSearchRadius", resourceCulture);
            }
        }
        
        internal static string stExpandSurfaceUndo {
            get {
                return ResourceManager.GetString("stExpandSurfaceUndo", resourceCulture);
            }
        }
        
        internal static string stExpandSurfaceUseNearbyFalse {
            get {
                return ResourceManager.GetString("stExpandSurfaceUseNearbyFalse", resourceCulture);
            }
        }
        
        internal static string stExpandSurfaceUseNearbyTrue {
            get {
                return ResourceManager.GetString("stExpandSurfaceUseNearbyTrue", resourceCulture);
            }
        }
        
        internal static string stExplosives {
            get {
                return ResourceManager.GetString("stExplosives", resourceCulture);
            }
        }
        
        internal static string stExplosivesLookupSetAll {
            get {
                return ResourceManager.GetString("stExplosivesLookupSetAll", resourceCulture);
            }
        }
        
        internal static string stExport {
            get {
                return ResourceManager.GetString("stExport", resourceCulture);
            }
        }
        
        internal static string stExportAbandoned {
            get {
                return ResourceManager.GetString("stExportAbandoned", resourceCulture);
            }
        }
        
        internal static string stExportActDeckHorizon1 {
            get {
                return ResourceManager.GetString("stExportActDeckHorizon1", resourceCulture);
            }
        }
        
        internal static string stExportActDeckHorizon10 {
            get {
                return ResourceManager.GetString("stExportActDeckHorizon10", resourceCulture);
            }
        }
        
        internal static string stExportActDeckHorizon11 {
            get {
                return ResourceManager.GetString("stExportActDeckHorizon11", resourceCulture);
            }
        }
        
        internal static string stExportActDeckHorizon12 {
            get {
                return ResourceManager.GetString("stExportActDeckHorizon12", resourceCulture);
            }
        }
        
        internal static string stExportActDeckHorizon2 {
            get {
                return ResourceManager.GetString("stExportActDeckHorizon2", resourceCulture);
            }
        }
        
        internal static string stExportActDeckHorizon3 {
            get {
                return ResourceManager.GetString("stExportActDeckHorizon3", resourceCulture);
            }
        }
        
        internal static string stExportActDeckHorizon4 {
            get {
                return ResourceManager.GetString("stExportActDeckHorizon4", resourceCulture);
            }
        }
        
        internal static string stExportActDeckHorizon5 {
            get {
                return ResourceManager.GetString("stExportActDeckHorizon5", resourceCulture);
            }
        }
        
        internal static string stExportActDeckHorizon6 {
            get {
                return ResourceManager.GetString("stExportActDeckHorizon6", resourceCulture);
            }
        }
        
        internal static string stExportActDeckHorizon7 {
            get {
                return ResourceManager.GetString("stExportActDeckHorizon7", resourceCulture);
            }
        }
        
        internal static string stExportActDeckHorizon8 {
            get {
                return ResourceManager.GetString("stExportActDeckHorizon8", resourceCulture);
            }
        }
        
        internal static string stExportActDeckHorizon9 {
            get {
                return ResourceManager.GetString("stExportActDeckHorizon9", resourceCulture);
            }
        }
        
        internal static string stExportActDeckLength1 {
            get {
                return ResourceManager.GetString("stExportActDeckLength1", resourceCulture);
            }
        }
        
        internal static string stExportActDeckLength10 {
            get {
                return ResourceManager.GetString("stExportActDeckLength10", resourceCulture);
            }
        }
        
        internal static string stExportActDeckLength11 {
            get {
                return ResourceManager.GetString("stExportActDeckLength11", resourceCulture);
            }
        }
        
        internal static string stExportActDeckLength12 {
            get {
                return ResourceManager.GetString("stExportActDeckLength12", resourceCulture);
            }
        }
        
        internal static string stExportActDeckLength2 {
            get {
                return ResourceManager.GetString("stExportActDeckLength2", resourceCulture);
            }
        }
        
        internal static string stExportActDeckLength3 {
            get {
                return ResourceManager.GetString("stExportActDeckLength3", resourceCulture);
            }
        }
        
        internal static string stExportActDeckLength4 {
            get {
                return ResourceManager.GetString("stExportActDeckLength4", resourceCulture);
            }
        }
        
        internal static string stExportActDeckLength5 {
            get {
                return ResourceManager.GetString("stExportActDeckLength5", resourceCulture);
            }
        }
        
        internal static string stExportActDeckLength6 {
            get {
                return ResourceManager.GetString("stExportActDeckLength6", resourceCulture);
            }
        }
        
        internal static string stExportActDeckLength7 {
            get {
                return ResourceManager.GetString("stExportActDeckLength7", resourceCulture);
            }
        }
        
        internal static string stExportActDeckLength8 {
            get {
                return ResourceManager.GetString("stExportActDeckLength8", resourceCulture);
            }
        }
        
        internal static string stExportActDeckLength9 {
            get {
                return ResourceManager.GetString("stExportActDeckLength9", resourceCulture);
            }
        }
        
        internal static string stExportActDeckProduct1 {
            get {
                return ResourceManager.GetString("stExportActDeckProduct1", resourceCulture);
            }
        }
        
        internal static string stExportActDeckProduct10 {
            get {
                return ResourceManager.GetString("stExportActDeckProduct10", resourceCulture);
            }
        }
        
        internal static string stExportActDeckProduct11 {
            get {
                return ResourceManager.GetString("stExportActDeckProduct11", resourceCulture);
            }
        }
        
        internal static string stExportActDeckProduct12 {
            get {
                return ResourceManager.GetString("stExportActDeckProduct12", resourceCulture);
            }
        }
        
        internal static string stExportActDeckProduct2 {
            get {
                return ResourceManager.GetString("stExportActDeckProduct2", resourceCulture);
            }
        }
        
        internal static string stExportActDeckProduct3 {
            get {
                return ResourceManager.GetString("stExportActDeckProduct3", resourceCulture);
            }
        }
        
        internal static string stExportActDeckProduct4 {
            get {
                return ResourceManager.GetString("stExportActDeckProduct4", resourceCulture);
            }
        }
        
        internal static string stExportActDeckProduct5 {
            get {
                return ResourceManager.GetString("stExportActDeckProduct5", resourceCulture);
            }
        }
        
        internal static string stExportActDeckProduct6 {
            get {
                return ResourceManager.GetString("stExportActDeckProduct6", resourceCulture);
            }
        }
        
        internal static string stExportActDeckProduct7 {
            get {
                return ResourceManager.GetString("stExportActDeckProduct7", resourceCulture);
            }
        }
        
        internal static string stExportActDeckProduct8 {
            get {
                return ResourceManager.GetString("stExportActDeckProduct8", resourceCulture);
            }
        }
        
        internal static string stExportActDeckProduct9 {
            get {
                return ResourceManager.GetString("stExportActDeckProduct9", resourceCulture);
            }
        }
        
        internal static string stExportActDeckQty1 {
            get {
                return ResourceManager.GetString("stExportActDeckQty1", resourceCulture);
            }
        }
        
        internal static string stExportActDeckQty10 {
            get {
                return ResourceManager.GetString("stExportActDeckQty10", resourceCulture);
            }
        }
        
        internal static string stExportActDeckQty11 {
            get {
                return ResourceManager.GetString("stExportActDeckQty11", resourceCulture);
            }
        }
        
        internal static string stExportActDeckQty12 {
            get {
                return ResourceManager.GetString("stExportActDeckQty12", resourceCulture);
            }
        }
        
        internal static string stExportActDeckQty2 {
            get {
                return ResourceManager.GetString("stExportActDeckQty2", resourceCulture);
            }
        }
        
        internal static string stExportActDeckQty3 {
            get {
                return ResourceManager.GetString("stExportActDeckQty3", resourceCulture);
            }
        }
        
        internal static string stExportActDeckQty4 {
            get {
                return ResourceManager.GetString("stExportActDeckQty4", resourceCulture);
            }
        }
        
        internal static string stExportActDeckQty5 {
            get {
                return ResourceManager.GetString("stExportActDeckQty5", resourceCulture);
            }
        }
        
        internal static string stExportActDeckQty6 {
            get {
                return ResourceManager.GetString("stExportActDeckQty6", resourceCulture);
            }
        }
        
        internal static string stExportActDeckQty7 {
            get {
                return ResourceManager.GetString("stExportActDeckQty7", resourceCulture);
            }
        }
        
        internal static string stExportActDeckQty8 {
            get {
                return ResourceManager.GetString("stExportActDeckQty8", resourceCulture);
            }
        }
        
        internal static string stExportActDeckQty9 {
            get {
                return ResourceManager.GetString("stExportActDeckQty9", resourceCulture);
            }
        }
        
        internal static string stExportActDeckWeight1 {
            get {
                return ResourceManager.GetString("stExportActDeckWeight1", resourceCulture);
            }
        }
        
        internal static string stExportActDeckWeight10 {
            get {
                return ResourceManager.GetString("stExportActDeckWeight10", resourceCulture);
            }
        }
        
        internal static string stExportActDeckWeight11 {
            get {
                return ResourceManager.GetString("stExportActDeckWeight11", resourceCulture);
            }
        }
        
        internal static string stExportActDeckWeight12 {
            get {
                return ResourceManager.GetString("stExportActDeckWeight12", resourceCulture);
            }
        }
        
        internal static string stExportActDeckWeight2 {
            get {
                return ResourceManager.GetString("stExportActDeckWeight2", resourceCulture);
            }
        }
        
        internal static string stExportActDeckWeight3 {
            get {
                return ResourceManager.GetString("stExportActDeckWeight3", resourceCulture);
            }
        }
        
        internal static string stExportActDeckWeight4 {
            get {
                return ResourceManager.GetString("stExportActDeckWeight4", resourceCulture);
            }
        }
        
        internal static string stExportActDeckWeight5 {
            get {
                return ResourceManager.GetString("stExportActDeckWeight5", resourceCulture);
            }
        }
        
        internal static string stExportActDeckWeight6 {
            get {
                return ResourceManager.GetString("stExportActDeckWeight6", resourceCulture);
            }
        }
        
        internal static string stExportActDeckWeight7 {
            get {
                return ResourceManager.GetString("stExportActDeckWeight7", resourceCulture);
            }
        }
        
        internal static string stExportActDeckWeight8 {
            get {
                return ResourceManager.GetString("stExportActDeckWeight8", resourceCulture);
            }
        }
        
        internal static string stExportActDeckWeight9 {
            get {
                return ResourceManager.GetString("stExportActDeckWeight9", resourceCulture);
            }
        }
        
        internal static string stExportActStemming {
            get {
                return ResourceManager.GetString("stExportActStemming", resourceCulture);
            }
        }
        
        internal static string stExportActual {
            get {
                return ResourceManager.GetString("stExportActual", resourceCulture);
            }
        }
        
        internal static string stExportActualAngle {
            get {
                return ResourceManager.GetString("stExportActualAngle", resourceCulture);
            }
        }
        
        internal static string stExportActualAsLoaded {
            get {
                return ResourceManager.GetString("stExportActualAsLoaded", resourceCulture);
            }
        }
        
        internal static string stExportActualBackfillComment {
            get {
                return ResourceManager.GetString("stExportActualBackfillComment", resourceCulture);
            }
        }
        
        internal static string stExportActualBackfillDeck {
            get {
                return ResourceManager.GetString("stExportActualBackfillDeck", resourceCulture);
            }
        }
        
        internal static string stExportActualBackfillHorizon {
            get {
                return ResourceManager.GetString("stExportActualBackfillHorizon", resourceCulture);
            }
        }
        
        internal static string stExportActualBackfillLength {
            get {
                return ResourceManager.GetString("stExportActualBackfillLength", resourceCulture);
            }
        }
        
        internal static string stExportActualBackfillProduct {
            get {
                return ResourceManager.GetString("stExportActualBackfillProduct", resourceCulture);
            }
        }
        
        internal static string stExportActualBearing {
            get {
                return ResourceManager.GetString("stExportActualBearing", resourceCulture);
            }
        }
        
        internal static string stExportActualCollarCoordinates {
            get {
                return ResourceManager.GetString("stExportActualCollarCoordinates", resourceCulture);
            }
        }
        
        internal static string stExportActualDeck1 {
            get {
                return ResourceManager.GetString("stExportActualDeck1", resourceCulture);
            }
        }
        
        internal static string stExportActualDeck10 {
            get {
                return ResourceManager.GetString("stExportActualDeck10", resourceCulture);
            }
        }
        
        internal static string stExportActualDeck11 {
            get {
                return ResourceManager.GetString("stExportActualDeck11", resourceCulture);
            }
        }
        
        internal static string stExportActualDeck12 {
            get {
                return ResourceManager.GetString("stExportActualDeck12", resourceCulture);
            }
        }
        
        internal static string stExportActualDeck2 {
            get {
                return ResourceManager.GetString("stExportActualDeck2", resourceCulture);
            }
        }
        
        internal static string stExportActualDeck3 {
            get {
                return ResourceManager.GetString("stExportActualDeck3", resourceCulture);
            }
        }
        
        internal static string stExportActualDeck4 {
            get {
                return ResourceManager.GetString("stExportActualDeck4", resourceCulture);
            }
        }
        
        internal static string stExportActualDeck5 {
            get {
                return ResourceManager.GetString("stExportActualDeck5", resourceCulture);
            }
        }
        
        internal static string stExportActualDeck6 {
            get {
                return ResourceManager.GetString("stExportActualDeck6", resourceCulture);
            }
        }
        
        internal static string stExportActualDeck7 {
            get {
                return ResourceManager.GetString("stExportActualDeck7", resourceCulture);
            }
        }
        
        internal static string stExportActualDeck8 {
            get {
                return ResourceManager.GetString("stExportActualDeck8", resourceCulture);
            }
        }
        
        internal static string stExportActualDeck9 {
            get {
                return ResourceManager.GetString("stExportActualDeck9", resourceCulture);
            }
        }
        
        internal static string stExportActualDeckComment1 {
            get {
                return ResourceManager.GetString("stExportActualDeckComment1", resourceCulture);
            }
        }
        
        internal static string stExportActualDeckComment10 {
            get {
                return ResourceManager.GetString("stExportActualDeckComment10", resourceCulture);
            }
        }
        
        internal static string stExportActualDeckComment11 {
            get {
                return ResourceManager.GetString("stExportActualDeckComment11", resourceCulture);
            }
        }
        
        internal static string stExportActualDeckComment12 {
            get {
                return ResourceManager.GetString("stExportActualDeckComment12", resourceCulture);
            }
        }
        
        internal static string stExportActualDeckComment2 {
            get {
                return ResourceManager.GetString("stExportActualDeckComment2", resourceCulture);
            }
        }
        
        internal static string stExportActualDeckComment3 {
            get {
                return ResourceManager.GetString("stExportActualDeckComment3", resourceCulture);
            }
        }
        
        internal static string stExportActualDeckComment4 {
            get {
                return ResourceManager.GetString("stExportActualDeckComment4", resourceCulture);
            }
        }
        
        internal static string stExportActualDeckComment5 {
            get {
                return ResourceManager.GetString("stExportActualDeckComment5", resourceCulture);
            }
        }
        
        internal static string stExportActualDeckComment6 {
            get {
                return ResourceManager.GetString("stExportActualDeckComment6", resourceCulture);
            }
        }
        
        internal static string stExportActualDeckComment7 {
            get {
                return ResourceManager.GetString("stExportActualDeckComment7", resourceCulture);
            }
        }
        
        internal static string stExportActualDeckComment8 {
            get {
                return ResourceManager.GetString("stExportActualDeckComment8", resourceCulture);
            }
        }
        
        internal static string stExportActualDeckComment9 {
            get {
                return ResourceManager.GetString("stExportActualDeckComment9", resourceCulture);
            }
        }
        
        internal static string stExportActualDeckComments {
            get {
                return ResourceManager.GetString("stExportActualDeckComments", resourceCulture);
            }
        }
        
        internal static string stExportActualDeckHorizons {
            get {
                return ResourceManager.GetString("stExportActualDeckHorizons", resourceCulture);
            }
        }
        
        internal static string stExportActualDeckLengths {
            get {
                return ResourceManager.GetString("stExportActualDeckLengths", resourceCulture);
            }
        }
        
        internal static string stExportActualDeckProducts {
            get {
                return ResourceManager.GetString("stExportActualDeckProducts", resourceCulture);
            }
        }
        
        internal static string stExportActualDeckQtys {
            get {
                return ResourceManager.GetString("stExportActualDeckQtys", resourceCulture);
            }
        }
        
        internal static string stExportActualDeckWeight {
            get {
                return ResourceManager.GetString("stExportActualDeckWeight", resourceCulture);
            }
        }
        
        internal static string stExportActualDeckWeights {
            get {
                return ResourceManager.GetString("stExportActualDeckWeights", resourceCulture);
            }
        }
        
        internal static string stExportActualDesignLength {
            get {
                return ResourceManager.GetString("stExportActualDesignLength", resourceCulture);
            }
        }
        
        internal static string stExportActualDiameter {
            get {
                return ResourceManager.GetString("stExportActualDiameter", resourceCulture);
            }
        }
        
        internal static string stExportActualHoleType {
            get {
                return ResourceManager.GetString("stExportActualHoleType", resourceCulture);
            }
        }
        
        internal static string stExportActualMatType {
            get {
                return ResourceManager.GetString("stExportActualMatType", resourceCulture);
            }
        }
        
        internal static string stExportActualStemming {
            get {
                return ResourceManager.GetString("stExportActualStemming", resourceCulture);
            }
        }
        
        internal static string stExportActualToeCoordinates {
            get {
                return ResourceManager.GetString("stExportActualToeCoordinates", resourceCulture);
            }
        }
        
        internal static string stExportActualToeX {
            get {
                return ResourceManager.GetString("stExportActualToeX", resourceCulture);
            }
        }
        
        internal static string stExportActualToeY {
            get {
                return ResourceManager.GetString("stExportActualToeY", resourceCulture);
            }
        }
        
        internal static string stExportActualToeZ {
            get {
                return ResourceManager.GetString("stExportActualToeZ", resourceCulture);
            }
        }
        
        internal static string stExportActualX {
            get {
                return ResourceManager.GetString("stExportActualX", resourceCulture);
            }
        }
        
        internal static string stExportActualY {
            get {
                return ResourceManager.GetString("stExportActualY", resourceCulture);
            }
        }
        
        internal static string stExportActualZ {
            get {
                return ResourceManager.GetString("stExportActualZ", resourceCulture);
            }
        }
        
        internal static string stExportAllRows {
            get {
                return ResourceManager.GetString("stExportAllRows", resourceCulture);
            }
        }
        
        internal static string stExportAmountOfWater {
            get {
                return ResourceManager.GetString("stExportAmountOfWater", resourceCulture);
            }
        }
        
        internal static string stExportAngle {
            get {
                return ResourceManager.GetString("stExportAngle", resourceCulture);
            }
        }
        
        internal static string stExportAsDrilledLength {
            get {
                return ResourceManager.GetString("stExportAsDrilledLength", resourceCulture);
            }
        }
        
        internal static string stExportAsLoaded {
            get {
                return ResourceManager.GetString("stExportAsLoaded", resourceCulture);
            }
        }
        
        internal static string stExportAsLoadedBooster {
            get {
                return ResourceManager.GetString("stExportAsLoadedBooster", resourceCulture);
            }
        }
        
        internal static string stExportAsLoadedChargeWeight {
            get {
                return ResourceManager.GetString("stExportAsLoadedChargeWeight", resourceCulture);
            }
        }
        
        internal static string stExportAsLoadedDetonator {
            get {
                return ResourceManager.GetString("stExportAsLoadedDetonator", resourceCulture);
            }
        }
        
        internal static string stExportAsLoadedHorizon {
            get {
                return ResourceManager.GetString("stExportAsLoadedHorizon", resourceCulture);
            }
        }
        
        internal static string stExportAsLoadedNumBoosters {
            get {
                return ResourceManager.GetString("stExportAsLoadedNumBoosters", resourceCulture);
            }
        }
        
        internal static string stExportAsLoadedProduct {
            get {
                return ResourceManager.GetString("stExportAsLoadedProduct", resourceCulture);
            }
        }
        
        internal static string stExportAuthor {
            get {
                return ResourceManager.GetString("stExportAuthor", resourceCulture);
            }
        }
        
        internal static string stExportBackfill {
            get {
                return ResourceManager.GetString("stExportBackfill", resourceCulture);
            }
        }
        
        internal static string stExportBearing {
            get {
                return ResourceManager.GetString("stExportBearing", resourceCulture);
            }
        }
        
        internal static string stExportBenchHeight {
            get {
                return ResourceManager.GetString("stExportBenchHeight", resourceCulture);
            }
        }
        
        internal static string stExportComment {
            get {
                return ResourceManager.GetString("stExportComment", resourceCulture);
            }
        }
        
        internal static string stExportCoordinates {
            get {
                return ResourceManager.GetString("stExportCoordinates", resourceCulture);
            }
        }
        
        internal static string stExportDate {
            get {
                return ResourceManager.GetString("stExportDate", resourceCulture);
            }
        }
        
        internal static string stExportDeckComment1 {
            get {
                return ResourceManager.GetString("stExportDeckComment1", resourceCulture);
            }
        }
        
        internal static string stExportDeckComment10 {
            get {
                return ResourceManager.GetString("stExportDeckComment10", resourceCulture);
            }
        }
        
        internal static string stExportDeckComment11 {
            get {
                return ResourceManager.GetString("stExportDeckComment11", resourceCulture);
            }
        }
        
        internal static string stExportDeckComment12 {
            get {
                return ResourceManager.GetString("stExportDeckComment12", resourceCulture);
            }
        }
        
        internal static string stExportDeckComment2 {
            get {
                return ResourceManager.GetString("stExportDeckComment2", resourceCulture);
            }
        }
        
        internal static string stExportDeckComment3 {
            get {
                return ResourceManager.GetString("stExportDeckComment3", resourceCulture);
            }
        }
        
        internal static string stExportDeckComment4 {
            get {
                return ResourceManager.GetString("stExportDeckComment4", resourceCulture);
            }
        }
        
        internal static string stExportDeckComment5 {
            get {
                return ResourceManager.GetString("stExportDeckComment5", resourceCulture);
            }
        }
        
        internal static string stExportDeckComment6 {
            get {
                return ResourceManager.GetString("stExportDeckComment6", resourceCulture);
            }
        }
        
        internal static string stExportDeckComment7 {
            get {
                return ResourceManager.GetString("stExportDeckComment7", resourceCulture);
            }
        }
        
        internal static string stExportDeckComment8 {
            get {
                return ResourceManager.GetString("stExportDeckComment8", resourceCulture);
            }
        }
        
        internal static string stExportDeckComment9 {
            get {
                return ResourceManager.GetString("stExportDeckComment9", resourceCulture);
            }
        }
        
        internal static string stExportDeckContents {
            get {
                return ResourceManager.GetString("stExportDeckContents", resourceCulture);
            }
        }
        
        internal static string stExportDeckHorizon1 {
            get {
                return ResourceManager.GetString("stExportDeckHorizon1", resourceCulture);
            }
        }
        
        internal static string stExportDeckHorizon10 {
            get {
                return ResourceManager.GetString("stExportDeckHorizon10", resourceCulture);
            }
        }
        
        internal static string stExportDeckHorizon11 {
            get {
                return ResourceManager.GetString("stExportDeckHorizon11", resourceCulture);
            }
        }
        
        internal static string stExportDeckHorizon12 {
            get {
                return ResourceManager.GetString("stExportDeckHorizon12", resourceCulture);
            }
        }
        
        internal static string stExportDeckHorizon2 {
            get {
                return ResourceManager.GetString("stExportDeckHorizon2", resourceCulture);
            }
        }
        
        internal static string stExportDeckHorizon3 {
            get {
                return ResourceManager.GetString("stExportDeckHorizon3", resourceCulture);
            }
        }
        
        internal static string stExportDeckHorizon4 {
            get {
                return ResourceManager.GetString("stExportDeckHorizon4", resourceCulture);
            }
        }
        
        internal static string stExportDeckHorizon5 {
            get {
                return ResourceManager.GetString("stExportDeckHorizon5", resourceCulture);
            }
        }
        
        internal static string stExportDeckHorizon6 {
            get {
                return ResourceManager.GetString("stExportDeckHorizon6", resourceCulture);
            }
        }
        
        internal static string stExportDeckHorizon7 {
            get {
                return ResourceManager.GetString("stExportDeckHorizon7", resourceCulture);
            }
        }
        
        internal static string stExportDeckHorizon8 {
            get {
                return ResourceManager.GetString("stExportDeckHorizon8", resourceCulture);
            }
        }
        
        internal static string stExportDeckHorizon9 {
            get {
                return ResourceManager.GetString("stExportDeckHorizon9", resourceCulture);
            }
        }
        
        internal static string stExportDeckLength {
            get {
                return ResourceManager.GetString("stExportDeckLength", resourceCulture);
            }
        }
        
        internal static string stExportDeckLength1 {
            get {
                return ResourceManager.GetString("stExportDeckLength1", resourceCulture);
            }
        }
        
        internal static string stExportDeckLength10 {
            get {
                return ResourceManager.GetString("stExportDeckLength10", resourceCulture);
            }
        }
        
        internal static string stExportDeckLength11 {
            get {
                return ResourceManager.GetString("stExportDeckLength11", resourceCulture);
            }
        }
        
        internal static string stExportDeckLength12 {
            get {
                return ResourceManager.GetString("stExportDeckLength12", resourceCulture);
            }
        }
        
        internal static string stExportDeckLength2 {
            get {
                return ResourceManager.GetString("stExportDeckLength2", resourceCulture);
            }
        }
        
        internal static string stExportDeckLength3 {
            get {
                return ResourceManager.GetString("stExportDeckLength3", resourceCulture);
            }
        }
        
        internal static string stExportDeckLength4 {
            get {
                return ResourceManager.GetString("stExportDeckLength4", resourceCulture);
            }
        }
        
        internal static string stExportDeckLength5 {
            get {
                return ResourceManager.GetString("stExportDeckLength5", resourceCulture);
            }
        }
        
        internal static string stExportDeckLength6 {
            get {
                return ResourceManager.GetString("stExportDeckLength6", resourceCulture);
            }
        }
        
        internal static string stExportDeckLength7 {
            get {
                return ResourceManager.GetString("stExportDeckLength7", resourceCulture);
            }
        }
        
        internal static string stExportDeckLength8 {
            get {
                return ResourceManager.GetString("stExportDeckLength8", resourceCulture);
            }
        }
        
        internal static string stExportDeckLength9 {
            get {
                return ResourceManager.GetString("stExportDeckLength9", resourceCulture);
            }
        }
        
        internal static string stExportDeckProduct1 {
            get {
                return ResourceManager.GetString("stExportDeckProduct1", resourceCulture);
            }
        }
        
        internal static string stExportDeckProduct10 {
            get {
                return ResourceManager.GetString("stExportDeckProduct10", resourceCulture);
            }
        }
        
        internal static string stExportDeckProduct11 {
            get {
                return ResourceManager.GetString("stExportDeckProduct11", resourceCulture);
            }
        }
        
        internal static string stExportDeckProduct12 {
            get {
                return ResourceManager.GetString("stExportDeckProduct12", resourceCulture);
            }
        }
        
        internal static string stExportDeckProduct2 {
            get {
                return ResourceManager.GetString("stExportDeckProduct2", resourceCulture);
            }
        }
        
        internal static string stExportDeckProduct3 {
            get {
                return ResourceManager.GetString("stExportDeckProduct3", resourceCulture);
            }
        }
        
        internal static string stExportDeckProduct4 {
            get {
                return ResourceManager.GetString("stExportDeckProduct4", resourceCulture);
            }
        }
        
        internal static string stExportDeckProduct5 {
            get {
                return ResourceManager.GetString("stExportDeckProduct5", resourceCulture);
            }
        }
        
        internal static string stExportDeckProduct6 {
            get {
                return ResourceManager.GetString("stExportDeckProduct6", resourceCulture);
            }
        }
        
        internal static string stExportDeckProduct7 {
            get {
                return ResourceManager.GetString("stExportDeckProduct7", resourceCulture);
            }
        }
    }
}
