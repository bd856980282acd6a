namespace Galmevo.SPCommon.Properties {
    internal partial class StrResources {
        
        internal static string stProductAvailability {
            get {
                return ResourceManager.GetString("stProductAvailability", resourceCulture);
            }
        }
        
        internal static string stProductCount {
            get {
                return ResourceManager.GetString("stProductCount", resourceCulture);
            }
        }

        internal static string stProfileAngleDownHint {
            get {
                return ResourceManager.GetString("stProfileAngleDownHint", resourceCulture);
            }
        }

        internal static string stProfileAngleUpHint {
            get {
                return ResourceManager.GetString("stProfileAngleUpHint", resourceCulture);
            }
        }

        internal static string stProfileCalcProfile {
            get {
                return ResourceManager.GetString("stProfileCalcProfile", resourceCulture);
            }
        }

        internal static string stProfileChangeRows {
            get {
                return ResourceManager.GetString("stProfileChangeRows", resourceCulture);
            }
        }

        internal static string stProfileInvalidSpacing {
            get {
                return ResourceManager.GetString("stProfileInvalidSpacing", resourceCulture);
            }
        }

        internal static string stProfileLayerBurdenMarkers {
            get {
                return ResourceManager.GetString("stProfileLayerBurdenMarkers", resourceCulture);
            }
        }

        internal static string stProfileLayerDesignTrack {
            get {
                return ResourceManager.GetString("stProfileLayerDesignTrack", resourceCulture);
            }
        }

        internal static string stProfileLayerDeviationTrack {
            get {
                return ResourceManager.GetString("stProfileLayerDeviationTrack", resourceCulture);
            }
        }

        internal static string stProfileLayerEditDesignProfile {
            get {
                return ResourceManager.GetString("stProfileLayerEditDesignProfile", resourceCulture);
            }
        }

        internal static string stProfileLayerEditDeviationProfile {
            get {
                return ResourceManager.GetString("stProfileLayerEditDeviationProfile", resourceCulture);
            }
        }

        internal static string stProfileLayerExplosiveCharge {
            get {
                return ResourceManager.GetString("stProfileLayerExplosiveCharge", resourceCulture);
            }
        }

        internal static string stProfileLayerFaceTriangles {
            get {
                return ResourceManager.GetString("stProfileLayerFaceTriangles", resourceCulture);
            }
        }

        internal static string stProfileLayerFixedDesignProfile {
            get {
                return ResourceManager.GetString("stProfileLayerFixedDesignProfile", resourceCulture);
            }
        }

        internal static string stProfileLayerFixedDeviationProfile {
            get {
                return ResourceManager.GetString("stProfileLayerFixedDeviationProfile", resourceCulture);
            }
        }

        internal static string stProfileLayerFixedEntities {
            get {
                return ResourceManager.GetString("stProfileLayerFixedEntities", resourceCulture);
            }
        }

        internal static string stProfileLayerGrade {
            get {
                return ResourceManager.GetString("stProfileLayerGrade", resourceCulture);
            }
        }

        internal static string stProfileLayerGroup {
            get {
                return ResourceManager.GetString("stProfileLayerGroup", resourceCulture);
            }
        }

        internal static string stProfileLayerHoleData {
            get {
                return ResourceManager.GetString("stProfileLayerHoleData", resourceCulture);
            }
        }

        internal static string stProfileLayerHorizontalProfile {
            get {
                return ResourceManager.GetString("stProfileLayerHorizontalProfile", resourceCulture);
            }
        }

        internal static string stProfileLayerLightBurdens {
            get {
                return ResourceManager.GetString("stProfileLayerLightBurdens", resourceCulture);
            }
        }

        internal static string stProfileLayerMaxMinBurden {
            get {
                return ResourceManager.GetString("stProfileLayerMaxMinBurden", resourceCulture);
            }
        }

        internal static string stProfileLayerMovableEntities {
            get {
                return ResourceManager.GetString("stProfileLayerMovableEntities", resourceCulture);
            }
        }

        internal static string stProfileLayerProfileLimits {
            get {
                return ResourceManager.GetString("stProfileLayerProfileLimits", resourceCulture);
            }
        }

        internal static string stProfileLayerStemming {
            get {
                return ResourceManager.GetString("stProfileLayerStemming", resourceCulture);
            }
        }

        internal static string stProfileLayerStemmingCharge {
            get {
                return ResourceManager.GetString("stProfileLayerStemmingCharge", resourceCulture);
            }
        }

        internal static string stProfileMoveLeftHint {
            get {
                return ResourceManager.GetString("stProfileMoveLeftHint", resourceCulture);
            }
        }

        internal static string stProfileMoveRightHint {
            get {
                return ResourceManager.GetString("stProfileMoveRightHint", resourceCulture);
            }
        }

        internal static string stProfileNoFaceSurface {
            get {
                return ResourceManager.GetString("stProfileNoFaceSurface", resourceCulture);
            }
        }

        internal static string stProfileNoVerticesFound {
            get {
                return ResourceManager.GetString("stProfileNoVerticesFound", resourceCulture);
            }
        }

        internal static string stProfileOnCancel {
            get {
                return ResourceManager.GetString("stProfileOnCancel", resourceCulture);
            }
        }

        internal static string stProfilePrintCustomFace {
            get {
                return ResourceManager.GetString("stProfilePrintCustomFace", resourceCulture);
            }
        }

        internal static string stProfilePrintCustomHorizontal {
            get {
                return ResourceManager.GetString("stProfilePrintCustomHorizontal", resourceCulture);
            }
        }

        internal static string stProfilePrintCustomProfile {
            get {
                return ResourceManager.GetString("stProfilePrintCustomProfile", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading1 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading1", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading10 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading10", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading10a {
            get {
                return ResourceManager.GetString("stProfilePrintHeading10a", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading11 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading11", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading12 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading12", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading13 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading13", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading14 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading14", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading15 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading15", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading16 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading16", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading17 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading17", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading18 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading18", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading19 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading19", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading2 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading2", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading20 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading20", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading21 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading21", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading22 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading22", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading23 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading23", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading26 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading26", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading3 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading3", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading30 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading30", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading35 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading35", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading36 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading36", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading37 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading37", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading38 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading38", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading39 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading39", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading4 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading4", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading40 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading40", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading41 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading41", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading42 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading42", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading43 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading43", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading44 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading44", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading45 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading45", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading46 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading46", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading47 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading47", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading48 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading48", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading49 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading49", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading5 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading5", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading50 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading50", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading51 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading51", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading52 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading52", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading53 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading53", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading54 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading54", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading55 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading55", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading56 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading56", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading57 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading57", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading58 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading58", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading59 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading59", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading6 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading6", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading60 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading60", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading61 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading61", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading62 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading62", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading63 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading63", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading64 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading64", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading65 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading65", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading66 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading66", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading67 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading67", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading7 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading7", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading8 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading8", resourceCulture);
            }
        }

        internal static string stProfilePrintHeading9 {
            get {
                return ResourceManager.GetString("stProfilePrintHeading9", resourceCulture);
            }
        }

        internal static string stProfilePrintNoScale {
            get {
                return ResourceManager.GetString("stProfilePrintNoScale", resourceCulture);
            }
        }

        internal static string stProfilePrintScale {
            get {
                return ResourceManager.GetString("stProfilePrintScale", resourceCulture);
            }
        }

        internal static string stProfilePrintTitle1 {
            get {
                return ResourceManager.GetString("stProfilePrintTitle1", resourceCulture);
            }
        }

        internal static string stProfilePrintTitle2 {
            get {
                return ResourceManager.GetString("stProfilePrintTitle2", resourceCulture);
            }
        }

        internal static string stProfileTool {
            get {
                return ResourceManager.GetString("stProfileTool", resourceCulture);
            }
        }

        internal static string stProfileToolGrade {
            get {
                return ResourceManager.GetString("stProfileToolGrade", resourceCulture);
            }
        }

        internal static string stProfileToolHint {
            get {
                return ResourceManager.GetString("stProfileToolHint", resourceCulture);
            }
        }

        internal static string stProfileToolHoleTypeWarning {
            get {
                return ResourceManager.GetString("stProfileToolHoleTypeWarning", resourceCulture);
            }
        }

        internal static string stProfileToolMaxTol {
            get {
                return ResourceManager.GetString("stProfileToolMaxTol", resourceCulture);
            }
        }

        internal static string stProfileToolMinTol {
            get {
                return ResourceManager.GetString("stProfileToolMinTol", resourceCulture);
            }
        }

        internal static string stProfileToolStemming {
            get {
                return ResourceManager.GetString("stProfileToolStemming", resourceCulture);
            }
        }

        internal static string stProfileToolTransaction {
            get {
                return ResourceManager.GetString("stProfileToolTransaction", resourceCulture);
            }
        }

        internal static string stProgrammedOk {
            get {
                return ResourceManager.GetString("stProgrammedOk", resourceCulture);
            }
        }

        internal static string stProjectCosts {
            get {
                return ResourceManager.GetString("stProjectCosts", resourceCulture);
            }
        }

        internal static string stProjectPolylineNoneSelected {
            get {
                return ResourceManager.GetString("stProjectPolylineNoneSelected", resourceCulture);
            }
        }

        internal static string stProjectPolylineToSurface {
            get {
                return ResourceManager.GetString("stProjectPolylineToSurface", resourceCulture);
            }
        }

        internal static string stProperty {
            get {
                return ResourceManager.GetString("stProperty", resourceCulture);
            }
        }

        internal static string stPulsarFiles {
            get {
                return ResourceManager.GetString("stPulsarFiles", resourceCulture);
            }
        }

        internal static string stPulsarLaserDataFiles {
            get {
                return ResourceManager.GetString("stPulsarLaserDataFiles", resourceCulture);
            }
        }

        internal static string stPulsarLaserOpenFile {
            get {
                return ResourceManager.GetString("stPulsarLaserOpenFile", resourceCulture);
            }
        }

        internal static string stPWaveVelocity {
            get {
                return ResourceManager.GetString("stPWaveVelocity", resourceCulture);
            }
        }

        internal static string stQuantAmount {
            get {
                return ResourceManager.GetString("stQuantAmount", resourceCulture);
            }
        }

        internal static string stQuantDelay {
            get {
                return ResourceManager.GetString("stQuantDelay", resourceCulture);
            }
        }

        internal static string stQuantDrillingHeading {
            get {
                return ResourceManager.GetString("stQuantDrillingHeading", resourceCulture);
            }
        }

        internal static string stQuantElectronic {
            get {
                return ResourceManager.GetString("stQuantElectronic", resourceCulture);
            }
        }

        internal static string stQuantExplosivesHeading {
            get {
                return ResourceManager.GetString("stQuantExplosivesHeading", resourceCulture);
            }
        }

        internal static string stQuantHoleSummary {
            get {
                return ResourceManager.GetString("stQuantHoleSummary", resourceCulture);
            }
        }

        internal static string stQuantInitSysHeading {
            get {
                return ResourceManager.GetString("stQuantInitSysHeading", resourceCulture);
            }
        }

        internal static string stQuantItem {
            get {
                return ResourceManager.GetString("stQuantItem", resourceCulture);
            }
        }

        internal static string stQuantItems {
            get {
                return ResourceManager.GetString("stQuantItems", resourceCulture);
            }
        }

        internal static string stQuantitesPackActualCount {
            get {
                return ResourceManager.GetString("stQuantitesPackActualCount", resourceCulture);
            }
        }

        internal static string stQuantitesPackDesignCount {
            get {
                return ResourceManager.GetString("stQuantitesPackDesignCount", resourceCulture);
            }
        }

        internal static string stQuantitesPackUpdatedCount {
            get {
                return ResourceManager.GetString("stQuantitesPackUpdatedCount", resourceCulture);
            }
        }

        internal static string stQuantitiesActualChargeWeight {
            get {
                return ResourceManager.GetString("stQuantitiesActualChargeWeight", resourceCulture);
            }
        }

        internal static string stQuantitiesActualLength {
            get {
                return ResourceManager.GetString("stQuantitiesActualLength", resourceCulture);
            }
        }

        internal static string stQuantitiesActualVolume {
            get {
                return ResourceManager.GetString("stQuantitiesActualVolume", resourceCulture);
            }
        }

        internal static string stQuantitiesAirbag {
            get {
                return ResourceManager.GetString("stQuantitiesAirbag", resourceCulture);
            }
        }

        internal static string stQuantitiesBooster {
            get {
                return ResourceManager.GetString("stQuantitiesBooster", resourceCulture);
            }
        }

        internal static string stQuantitiesByStage {
            get {
                return ResourceManager.GetString("stQuantitiesByStage", resourceCulture);
            }
        }

        internal static string stQuantitiesCalculation {
            get {
                return ResourceManager.GetString("stQuantitiesCalculation", resourceCulture);
            }
        }

        internal static string stQuantitiesCountByStage {
            get {
                return ResourceManager.GetString("stQuantitiesCountByStage", resourceCulture);
            }
        }

        internal static string stQuantitiesDelay {
            get {
                return ResourceManager.GetString("stQuantitiesDelay", resourceCulture);
            }
        }

        internal static string stQuantitiesDesignChargeWeight {
            get {
                return ResourceManager.GetString("stQuantitiesDesignChargeWeight", resourceCulture);
            }
        }

        internal static string stQuantitiesDesignLength {
            get {
                return ResourceManager.GetString("stQuantitiesDesignLength", resourceCulture);
            }
        }

        internal static string stQuantitiesDesignVolume {
            get {
                return ResourceManager.GetString("stQuantitiesDesignVolume", resourceCulture);
            }
        }

        internal static string stQuantitiesLeadLength {
            get {
                return ResourceManager.GetString("stQuantitiesLeadLength", resourceCulture);
            }
        }

        internal static string stQuantitiesPackDimensions {
            get {
                return ResourceManager.GetString("stQuantitiesPackDimensions", resourceCulture);
            }
        }

        internal static string stQuantitiesProductDensity {
            get {
                return ResourceManager.GetString("stQuantitiesProductDensity", resourceCulture);
            }
        }

        internal static string stQuantitiesProductName {
            get {
                return ResourceManager.GetString("stQuantitiesProductName", resourceCulture);
            }
        }

        internal static string stQuantitiesStemmingDevice {
            get {
                return ResourceManager.GetString("stQuantitiesStemmingDevice", resourceCulture);
            }
        }

        internal static string stQuantitiesUpdatedChargeWeight {
            get {
                return ResourceManager.GetString("stQuantitiesUpdatedChargeWeight", resourceCulture);
            }
        }

        internal static string stQuantitiesUpdatedLength {
            get {
                return ResourceManager.GetString("stQuantitiesUpdatedLength", resourceCulture);
            }
        }

        internal static string stQuantitiesUpdatedVolume {
            get {
                return ResourceManager.GetString("stQuantitiesUpdatedVolume", resourceCulture);
            }
        }

        internal static string stQuantitiesVolumeByStage {
            get {
                return ResourceManager.GetString("stQuantitiesVolumeByStage", resourceCulture);
            }
        }

        internal static string stQuantitiesWeightByStage {
            get {
                return ResourceManager.GetString("stQuantitiesWeightByStage", resourceCulture);
            }
        }

        internal static string stQuantNoDelay {
            get {
                return ResourceManager.GetString("stQuantNoDelay", resourceCulture);
            }
        }

        internal static string stQuantNumBlastHoleSum {
            get {
                return ResourceManager.GetString("stQuantNumBlastHoleSum", resourceCulture);
            }
        }

        internal static string stQuantNumDummyHoles {
            get {
                return ResourceManager.GetString("stQuantNumDummyHoles", resourceCulture);
            }
        }

        internal static string stQuantNumHolesSum {
            get {
                return ResourceManager.GetString("stQuantNumHolesSum", resourceCulture);
            }
        }

        internal static string stQuantNumIkon {
            get {
                return ResourceManager.GetString("stQuantNumIkon", resourceCulture);
            }
        }

        internal static string stQuantNumItems {
            get {
                return ResourceManager.GetString("stQuantNumItems", resourceCulture);
            }
        }

        internal static string stQuantNumNoLeadin {
            get {
                return ResourceManager.GetString("stQuantNumNoLeadin", resourceCulture);
            }
        }

        internal static string stQuantNumNoLogger {
            get {
                return ResourceManager.GetString("stQuantNumNoLogger", resourceCulture);
            }
        }

        internal static string stQuantNumNotConnected {
            get {
                return ResourceManager.GetString("stQuantNumNotConnected", resourceCulture);
            }
        }

        internal static string stQuantNumNotFiring {
            get {
                return ResourceManager.GetString("stQuantNumNotFiring", resourceCulture);
            }
        }

        internal static string stQuantProduct {
            get {
                return ResourceManager.GetString("stQuantProduct", resourceCulture);
            }
        }

        internal static string stQuantSubtype {
            get {
                return ResourceManager.GetString("stQuantSubtype", resourceCulture);
            }
        }

        internal static string stQuantType {
            get {
                return ResourceManager.GetString("stQuantType", resourceCulture);
            }
        }

        internal static string stQuantUnits {
            get {
                return ResourceManager.GetString("stQuantUnits", resourceCulture);
            }
        }

        internal static string stRawSurveyCorrectionType0 {
            get {
                return ResourceManager.GetString("stRawSurveyCorrectionType0", resourceCulture);
            }
        }

        internal static string stRawSurveyCorrectionType1 {
            get {
                return ResourceManager.GetString("stRawSurveyCorrectionType1", resourceCulture);
            }
        }

        internal static string stRawSurveyCorrectionType2 {
            get {
                return ResourceManager.GetString("stRawSurveyCorrectionType2", resourceCulture);
            }
        }

        internal static string stRawSurveyCorrectionType3 {
            get {
                return ResourceManager.GetString("stRawSurveyCorrectionType3", resourceCulture);
            }
        }

        internal static string stRawSurveyEntityType1 {
            get {
                return ResourceManager.GetString("stRawSurveyEntityType1", resourceCulture);
            }
        }

        internal static string stRawSurveyEntityType10 {
            get {
                return ResourceManager.GetString("stRawSurveyEntityType10", resourceCulture);
            }
        }

        internal static string stRawSurveyEntityType11 {
            get {
                return ResourceManager.GetString("stRawSurveyEntityType11", resourceCulture);
            }
        }

        internal static string stRawSurveyEntityType12 {
            get {
                return ResourceManager.GetString("stRawSurveyEntityType12", resourceCulture);
            }
        }

        internal static string stRawSurveyEntityType13 {
            get {
                return ResourceManager.GetString("stRawSurveyEntityType13", resourceCulture);
            }
        }

        internal static string stRawSurveyEntityType14 {
            get {
                return ResourceManager.GetString("stRawSurveyEntityType14", resourceCulture);
            }
        }

        internal static string stRawSurveyEntityType15 {
            get {
                return ResourceManager.GetString("stRawSurveyEntityType15", resourceCulture);
            }
        }

        internal static string stRawSurveyEntityType16 {
            get {
                return ResourceManager.GetString("stRawSurveyEntityType16", resourceCulture);
            }
        }

        internal static string stRawSurveyEntityType17 {
            get {
                return ResourceManager.GetString("stRawSurveyEntityType17", resourceCulture);
            }
        }

        internal static string stRawSurveyEntityType18 {
            get {
                return ResourceManager.GetString("stRawSurveyEntityType18", resourceCulture);
            }
        }

        internal static string stRawSurveyEntityType19 {
            get {
                return ResourceManager.GetString("stRawSurveyEntityType19", resourceCulture);
            }
        }

        internal static string stRawSurveyEntityType3 {
            get {
                return ResourceManager.GetString("stRawSurveyEntityType3", resourceCulture);
            }
        }

        internal static string stRawSurveyEntityType4 {
            get {
                return ResourceManager.GetString("stRawSurveyEntityType4", resourceCulture);
            }
        }

        internal static string stRawSurveyEntityType5 {
            get {
                return ResourceManager.GetString("stRawSurveyEntityType5", resourceCulture);
            }
        }

        internal static string stRawSurveyEntityType7 {
            get {
                return ResourceManager.GetString("stRawSurveyEntityType7", resourceCulture);
            }
        }

        internal static string stRawSurveyEntityType9 {
            get {
                return ResourceManager.GetString("stRawSurveyEntityType9", resourceCulture);
            }
        }

        internal static string stRawSurveyInstrument11 {
            get {
                return ResourceManager.GetString("stRawSurveyInstrument11", resourceCulture);
            }
        }

        internal static string stRawSurveyInstrument12 {
            get {
                return ResourceManager.GetString("stRawSurveyInstrument12", resourceCulture);
            }
        }

        internal static string stRawSurveyInstrument13 {
            get {
                return ResourceManager.GetString("stRawSurveyInstrument13", resourceCulture);
            }
        }

        internal static string stRawSurveyInstrument21 {
            get {
                return ResourceManager.GetString("stRawSurveyInstrument21", resourceCulture);
            }
        }

        internal static string stRawSurveyInstrument31 {
            get {
                return ResourceManager.GetString("stRawSurveyInstrument31", resourceCulture);
            }
        }

        internal static string stRawSurveyInstrument41 {
            get {
                return ResourceManager.GetString("stRawSurveyInstrument41", resourceCulture);
            }
        }

        internal static string stRawSurveyInstrumentUnknown {
            get {
                return ResourceManager.GetString("stRawSurveyInstrumentUnknown", resourceCulture);
            }
        }

        internal static string stRawSurveyPointName {
            get {
                return ResourceManager.GetString("stRawSurveyPointName", resourceCulture);
            }
        }

        internal static string stReadingFile {
            get {
                return ResourceManager.GetString("stReadingFile", resourceCulture);
            }
        }

        internal static string stReadLoggerSuccess {
            get {
                return ResourceManager.GetString("stReadLoggerSuccess", resourceCulture);
            }
        }

        internal static string stReapplyLoadingRules {
            get {
                return ResourceManager.GetString("stReapplyLoadingRules", resourceCulture);
            }
        }

        internal static string stRecalculateStrataNow {
            get {
                return ResourceManager.GetString("stRecalculateStrataNow", resourceCulture);
            }
        }

        internal static string stReceivedTemplate {
            get {
                return ResourceManager.GetString("stReceivedTemplate", resourceCulture);
            }
        }

        internal static string stRecordsImported {
            get {
                return ResourceManager.GetString("stRecordsImported", resourceCulture);
            }
        }

        internal static string stRed {
            get {
                return ResourceManager.GetString("stRed", resourceCulture);
            }
        }

        internal static string stRedo {
            get {
                return ResourceManager.GetString("stRedo", resourceCulture);
            }
        }

        internal static string stRedrill {
            get {
                return ResourceManager.GetString("stRedrill", resourceCulture);
            }
        }

        internal static string stRedrillBackfill {
            get {
                return ResourceManager.GetString("stRedrillBackfill", resourceCulture);
            }
        }

        internal static string stReDrillCalcProblem {
            get {
                return ResourceManager.GetString("stReDrillCalcProblem", resourceCulture);
            }
        }

        internal static string stReDrillCalcProblem2 {
            get {
                return ResourceManager.GetString("stReDrillCalcProblem2", resourceCulture);
            }
        }

        internal static string stRedrillOf {
            get {
                return ResourceManager.GetString("stRedrillOf", resourceCulture);
            }
        }

        internal static string stRedrillTolerance {
            get {
                return ResourceManager.GetString("stRedrillTolerance", resourceCulture);
            }
        }

        internal static string stReelOff {
            get {
                return ResourceManager.GetString("stReelOff", resourceCulture);
            }
        }

        internal static string stReferencePoint {
            get {
                return ResourceManager.GetString("stReferencePoint", resourceCulture);
            }
        }

        internal static string stReferencePointTool {
            get {
                return ResourceManager.GetString("stReferencePointTool", resourceCulture);
            }
        }

        internal static string stReferencePointToolHint {
            get {
                return ResourceManager.GetString("stReferencePointToolHint", resourceCulture);
            }
        }

        internal static string stRefreshingCalculations {
            get {
                return ResourceManager.GetString("stRefreshingCalculations", resourceCulture);
            }
        }

        internal static string stRefreshingSites {
            get {
                return ResourceManager.GetString("stRefreshingSites", resourceCulture);
            }
        }

        internal static string stRegisteredSurfAs {
            get {
                return ResourceManager.GetString("stRegisteredSurfAs", resourceCulture);
            }
        }

        internal static string stRegression {
            get {
                return ResourceManager.GetString("stRegression", resourceCulture);
            }
        }

        internal static string stRelabelDuplTool {
            get {
                return ResourceManager.GetString("stRelabelDuplTool", resourceCulture);
            }
        }
    }
}
