namespace Galmevo.SPCommon.Properties {
    
    
    internal partial class StrResources {
        
        internal static string stCosmosExporting5 {
            get {
                return ResourceManager.GetString("stCosmosExporting5", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInholeBoosters {
            get {
                return ResourceManager.GetString("stCosmosExportInholeBoosters", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInholeInitiators {
            get {
                return ResourceManager.GetString("stCosmosExportInholeInitiators", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInitiatorProblemsProceed {
            get {
                return ResourceManager.GetString("stCosmosExportInitiatorProblemsProceed", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvalidAllStrata {
            get {
                return ResourceManager.GetString("stCosmosExportInvalidAllStrata", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvalidDeckActuals {
            get {
                return ResourceManager.GetString("stCosmosExportInvalidDeckActuals", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvalidDecoupledPackagedLoading {
            get {
                return ResourceManager.GetString("stCosmosExportInvalidDecoupledPackagedLoading", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvalidDesignData1 {
            get {
                return ResourceManager.GetString("stCosmosExportInvalidDesignData1", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvalidDesignData2 {
            get {
                return ResourceManager.GetString("stCosmosExportInvalidDesignData2", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvalidDrillData {
            get {
                return ResourceManager.GetString("stCosmosExportInvalidDrillData", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvalidHasStrata {
            get {
                return ResourceManager.GetString("stCosmosExportInvalidHasStrata", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvalidInitiationRules1 {
            get {
                return ResourceManager.GetString("stCosmosExportInvalidInitiationRules1", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvalidInitiationRules2a {
            get {
                return ResourceManager.GetString("stCosmosExportInvalidInitiationRules2a", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvalidInitiationRules2b {
            get {
                return ResourceManager.GetString("stCosmosExportInvalidInitiationRules2b", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvalidInitiationRules3a {
            get {
                return ResourceManager.GetString("stCosmosExportInvalidInitiationRules3a", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvalidInitiationRules3b {
            get {
                return ResourceManager.GetString("stCosmosExportInvalidInitiationRules3b", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvalidLoadingTables {
            get {
                return ResourceManager.GetString("stCosmosExportInvalidLoadingTables", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvalidMixedStrata {
            get {
                return ResourceManager.GetString("stCosmosExportInvalidMixedStrata", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvalidPackagedLoading {
            get {
                return ResourceManager.GetString("stCosmosExportInvalidPackagedLoading", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvalidPlanName {
            get {
                return ResourceManager.GetString("stCosmosExportInvalidPlanName", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvalidPropertyType {
            get {
                return ResourceManager.GetString("stCosmosExportInvalidPropertyType", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvalidRuleConditions {
            get {
                return ResourceManager.GetString("stCosmosExportInvalidRuleConditions", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvalidRuleConditions1 {
            get {
                return ResourceManager.GetString("stCosmosExportInvalidRuleConditions1", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvalidRuleConditions2 {
            get {
                return ResourceManager.GetString("stCosmosExportInvalidRuleConditions2", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvlaidDrillDiameter {
            get {
                return ResourceManager.GetString("stCosmosExportInvlaidDrillDiameter", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvlaidDrillDiameter2 {
            get {
                return ResourceManager.GetString("stCosmosExportInvlaidDrillDiameter2", resourceCulture);
            }
        }
        
        internal static string stCosmosExportInvlaidLoadingFactor {
            get {
                return ResourceManager.GetString("stCosmosExportInvlaidLoadingFactor", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLastDesignUpdateIdWarning {
            get {
                return ResourceManager.GetString("stCosmosExportLastDesignUpdateIdWarning", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoading {
            get {
                return ResourceManager.GetString("stCosmosExportLoading", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesCannotBeSent0 {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesCannotBeSent0", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesCannotBeSent0a {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesCannotBeSent0a", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesCannotBeSent1 {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesCannotBeSent1", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesCannotBeSent10a {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesCannotBeSent10a", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesCannotBeSent10b {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesCannotBeSent10b", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesCannotBeSent11 {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesCannotBeSent11", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesCannotBeSent2 {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesCannotBeSent2", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesCannotBeSent3 {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesCannotBeSent3", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesCannotBeSent4 {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesCannotBeSent4", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesCannotBeSent5 {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesCannotBeSent5", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesCannotBeSent6 {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesCannotBeSent6", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesCannotBeSent7 {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesCannotBeSent7", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesCannotBeSent8 {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesCannotBeSent8", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesCannotBeSent9a {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesCannotBeSent9a", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesCannotBeSent9b {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesCannotBeSent9b", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesNotApplied0 {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesNotApplied0", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesNotApplied1 {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesNotApplied1", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesNotApplied2 {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesNotApplied2", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesNotApplied3a {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesNotApplied3a", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesNotApplied3b {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesNotApplied3b", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesNotApplied3c {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesNotApplied3c", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesNotApplied4 {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesNotApplied4", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesNotApplied5 {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesNotApplied5", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesNotApplied6 {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesNotApplied6", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesNotApplied7 {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesNotApplied7", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLoadingRulesNotApplied8 {
            get {
                return ResourceManager.GetString("stCosmosExportLoadingRulesNotApplied8", resourceCulture);
            }
        }
        
        internal static string stCosmosExportLockedLoadingWarning {
            get {
                return ResourceManager.GetString("stCosmosExportLockedLoadingWarning", resourceCulture);
            }
        }
        
        internal static string stCosmosExportMissingBackfill {
            get {
                return ResourceManager.GetString("stCosmosExportMissingBackfill", resourceCulture);
            }
        }
        
        internal static string stCosmosExportMissingProduct {
            get {
                return ResourceManager.GetString("stCosmosExportMissingProduct", resourceCulture);
            }
        }
        
        internal static string stCosmosExportNoProductsAvailable {
            get {
                return ResourceManager.GetString("stCosmosExportNoProductsAvailable", resourceCulture);
            }
        }
        
        internal static string stCosmosExportPlanNameAlreadyExists {
            get {
                return ResourceManager.GetString("stCosmosExportPlanNameAlreadyExists", resourceCulture);
            }
        }
        
        internal static string stCosmosExportPlanNameRequired {
            get {
                return ResourceManager.GetString("stCosmosExportPlanNameRequired", resourceCulture);
            }
        }
        
        internal static string stCosmosExportProblemActualLoading {
            get {
                return ResourceManager.GetString("stCosmosExportProblemActualLoading", resourceCulture);
            }
        }
        
        internal static string stCosmosExportProblemAll {
            get {
                return ResourceManager.GetString("stCosmosExportProblemAll", resourceCulture);
            }
        }
        
        internal static string stCosmosExportProblemAll1 {
            get {
                return ResourceManager.GetString("stCosmosExportProblemAll1", resourceCulture);
            }
        }
        
        internal static string stCosmosExportProblemFatal {
            get {
                return ResourceManager.GetString("stCosmosExportProblemFatal", resourceCulture);
            }
        }
        
        internal static string stCosmosExportProblemLoadingRules {
            get {
                return ResourceManager.GetString("stCosmosExportProblemLoadingRules", resourceCulture);
            }
        }
        
        internal static string stCosmosExportProblemLoadingRules1 {
            get {
                return ResourceManager.GetString("stCosmosExportProblemLoadingRules1", resourceCulture);
            }
        }
        
        internal static string stCosmosExportProblems {
            get {
                return ResourceManager.GetString("stCosmosExportProblems", resourceCulture);
            }
        }
        
        internal static string stCosmosExportProblemsFirst20 {
            get {
                return ResourceManager.GetString("stCosmosExportProblemsFirst20", resourceCulture);
            }
        }
        
        internal static string stCosmosExportProblemSurfaceTieup {
            get {
                return ResourceManager.GetString("stCosmosExportProblemSurfaceTieup", resourceCulture);
            }
        }
        
        internal static string stCosmosExportProblemWarning {
            get {
                return ResourceManager.GetString("stCosmosExportProblemWarning", resourceCulture);
            }
        }
        
        internal static string stCosmosExportQuarryLoadingRules {
            get {
                return ResourceManager.GetString("stCosmosExportQuarryLoadingRules", resourceCulture);
            }
        }
        
        internal static string stCosmosExportRules {
            get {
                return ResourceManager.GetString("stCosmosExportRules", resourceCulture);
            }
        }
        
        internal static string stCosmosExportRulesBoosters {
            get {
                return ResourceManager.GetString("stCosmosExportRulesBoosters", resourceCulture);
            }
        }
        
        internal static string stCosmosExportRulesError {
            get {
                return ResourceManager.GetString("stCosmosExportRulesError", resourceCulture);
            }
        }
        
        internal static string stCosmosExportRulesInitiators {
            get {
                return ResourceManager.GetString("stCosmosExportRulesInitiators", resourceCulture);
            }
        }
        
        internal static string stCosmosExportRulesWarning {
            get {
                return ResourceManager.GetString("stCosmosExportRulesWarning", resourceCulture);
            }
        }
        
        internal static string stCosmosExportSuccessful {
            get {
                return ResourceManager.GetString("stCosmosExportSuccessful", resourceCulture);
            }
        }
        
        internal static string stCosmosExportSurfaceError1 {
            get {
                return ResourceManager.GetString("stCosmosExportSurfaceError1", resourceCulture);
            }
        }
        
        internal static string stCosmosExportSurfaceError10 {
            get {
                return ResourceManager.GetString("stCosmosExportSurfaceError10", resourceCulture);
            }
        }
        
        internal static string stCosmosExportSurfaceError11 {
            get {
                return ResourceManager.GetString("stCosmosExportSurfaceError11", resourceCulture);
            }
        }
        
        internal static string stCosmosExportSurfaceError2 {
            get {
                return ResourceManager.GetString("stCosmosExportSurfaceError2", resourceCulture);
            }
        }
        
        internal static string stCosmosExportSurfaceError3 {
            get {
                return ResourceManager.GetString("stCosmosExportSurfaceError3", resourceCulture);
            }
        }
        
        internal static string stCosmosExportSurfaceError4 {
            get {
                return ResourceManager.GetString("stCosmosExportSurfaceError4", resourceCulture);
            }
        }
        
        internal static string stCosmosExportSurfaceError5 {
            get {
                return ResourceManager.GetString("stCosmosExportSurfaceError5", resourceCulture);
            }
        }
        
        internal static string stCosmosExportSurfaceError6 {
            get {
                return ResourceManager.GetString("stCosmosExportSurfaceError6", resourceCulture);
            }
        }
        
        internal static string stCosmosExportSurfaceError7 {
            get {
                return ResourceManager.GetString("stCosmosExportSurfaceError7", resourceCulture);
            }
        }
        
        internal static string stCosmosExportSurfaceError8 {
            get {
                return ResourceManager.GetString("stCosmosExportSurfaceError8", resourceCulture);
            }
        }
        
        internal static string stCosmosExportSurfaceError9 {
            get {
                return ResourceManager.GetString("stCosmosExportSurfaceError9", resourceCulture);
            }
        }
        
        internal static string stCosmosExportSurfaceInitiatorProblemsProceed {
            get {
                return ResourceManager.GetString("stCosmosExportSurfaceInitiatorProblemsProceed", resourceCulture);
            }
        }
        
        internal static string stCosmosExportSurfaceProducts {
            get {
                return ResourceManager.GetString("stCosmosExportSurfaceProducts", resourceCulture);
            }
        }
        
        internal static string stCosmosExportSurfaceTieupValidationError {
            get {
                return ResourceManager.GetString("stCosmosExportSurfaceTieupValidationError", resourceCulture);
            }
        }
        
        internal static string stCosmosExportTemperatureRuleProperty {
            get {
                return ResourceManager.GetString("stCosmosExportTemperatureRuleProperty", resourceCulture);
            }
        }
        
        internal static string stCosmosExportUsingCountryProducts {
            get {
                return ResourceManager.GetString("stCosmosExportUsingCountryProducts", resourceCulture);
            }
        }
        
        internal static string stCosmosExportWaterDepthError {
            get {
                return ResourceManager.GetString("stCosmosExportWaterDepthError", resourceCulture);
            }
        }
        
        internal static string stCosmosFireBlast {
            get {
                return ResourceManager.GetString("stCosmosFireBlast", resourceCulture);
            }
        }
        
        internal static string stCosmosFired {
            get {
                return ResourceManager.GetString("stCosmosFired", resourceCulture);
            }
        }
        
        internal static string stCosmosHistoryUpdateNoId {
            get {
                return ResourceManager.GetString("stCosmosHistoryUpdateNoId", resourceCulture);
            }
        }
        
        internal static string stCosmosHistoryUpdateNoPlanId {
            get {
                return ResourceManager.GetString("stCosmosHistoryUpdateNoPlanId", resourceCulture);
            }
        }
        
        internal static string stCosmosHistoryUpdateNoSiteId {
            get {
                return ResourceManager.GetString("stCosmosHistoryUpdateNoSiteId", resourceCulture);
            }
        }
        
        internal static string stCosmosHoleMeasurementException {
            get {
                return ResourceManager.GetString("stCosmosHoleMeasurementException", resourceCulture);
            }
        }
        
        internal static string stCosmosHoleTypeMismatch {
            get {
                return ResourceManager.GetString("stCosmosHoleTypeMismatch", resourceCulture);
            }
        }
        
        internal static string stCosmosHoleTypeMismatch2 {
            get {
                return ResourceManager.GetString("stCosmosHoleTypeMismatch2", resourceCulture);
            }
        }
        
        internal static string stCosmosHoleTypeMismatchNew {
            get {
                return ResourceManager.GetString("stCosmosHoleTypeMismatchNew", resourceCulture);
            }
        }
        
        internal static string stCosmosImportDifferentHoleTypes {
            get {
                return ResourceManager.GetString("stCosmosImportDifferentHoleTypes", resourceCulture);
            }
        }
        
        internal static string stCosmosImportDifferentMaterialTypes {
            get {
                return ResourceManager.GetString("stCosmosImportDifferentMaterialTypes", resourceCulture);
            }
        }
        
        internal static string stCosmosImportDifferentPlanId {
            get {
                return ResourceManager.GetString("stCosmosImportDifferentPlanId", resourceCulture);
            }
        }
        
        internal static string stCosmosImportHoleAndMaterialNeedMapping {
            get {
                return ResourceManager.GetString("stCosmosImportHoleAndMaterialNeedMapping", resourceCulture);
            }
        }
        
        internal static string stCosmosImportHolePositionPlanResult {
            get {
                return ResourceManager.GetString("stCosmosImportHolePositionPlanResult", resourceCulture);
            }
        }
        
        internal static string stCosmosImportHolesNewMeasurements {
            get {
                return ResourceManager.GetString("stCosmosImportHolesNewMeasurements", resourceCulture);
            }
        }
        
        internal static string stCosmosImportHoleTypeNeedMapping {
            get {
                return ResourceManager.GetString("stCosmosImportHoleTypeNeedMapping", resourceCulture);
            }
        }
        
        internal static string stCosmosImportInvalidProducts {
            get {
                return ResourceManager.GetString("stCosmosImportInvalidProducts", resourceCulture);
            }
        }
        
        internal static string stCosmosImportMaterialTypeNeedMapping {
            get {
                return ResourceManager.GetString("stCosmosImportMaterialTypeNeedMapping", resourceCulture);
            }
        }
        
        internal static string stCosmosImportMissingHoleTypes {
            get {
                return ResourceManager.GetString("stCosmosImportMissingHoleTypes", resourceCulture);
            }
        }
        
        internal static string stCosmosImportMissingMaterialTypes {
            get {
                return ResourceManager.GetString("stCosmosImportMissingMaterialTypes", resourceCulture);
            }
        }
        
        internal static string stCosmosInvalidAccessToken {
            get {
                return ResourceManager.GetString("stCosmosInvalidAccessToken", resourceCulture);
            }
        }
        
        internal static string stCosmosInvalidLicenceToken {
            get {
                return ResourceManager.GetString("stCosmosInvalidLicenceToken", resourceCulture);
            }
        }
        
        internal static string stCosmosInvalidTokenClient {
            get {
                return ResourceManager.GetString("stCosmosInvalidTokenClient", resourceCulture);
            }
        }
        
        internal static string stCosmosInvalidTokenMachine {
            get {
                return ResourceManager.GetString("stCosmosInvalidTokenMachine", resourceCulture);
            }
        }
        
        internal static string stCosmosLicenceCheckFailed {
            get {
                return ResourceManager.GetString("stCosmosLicenceCheckFailed", resourceCulture);
            }
        }
        
        internal static string stCosmosLicenceExpired {
            get {
                return ResourceManager.GetString("stCosmosLicenceExpired", resourceCulture);
            }
        }
        
        internal static string stCosmosLocalPlanDuplicateHolesCollars {
            get {
                return ResourceManager.GetString("stCosmosLocalPlanDuplicateHolesCollars", resourceCulture);
            }
        }
        
        internal static string stCosmosLoggingIn {
            get {
                return ResourceManager.GetString("stCosmosLoggingIn", resourceCulture);
            }
        }
        
        internal static string stCosmosLoginCancelled {
            get {
                return ResourceManager.GetString("stCosmosLoginCancelled", resourceCulture);
            }
        }
        
        internal static string stCosmosLoginFailed {
            get {
                return ResourceManager.GetString("stCosmosLoginFailed", resourceCulture);
            }
        }
        
        internal static string stCosmosMaterialTypeMismatch {
            get {
                return ResourceManager.GetString("stCosmosMaterialTypeMismatch", resourceCulture);
            }
        }
        
        internal static string stCosmosMaterialTypeMismatchNew {
            get {
                return ResourceManager.GetString("stCosmosMaterialTypeMismatchNew", resourceCulture);
            }
        }
        
        internal static string stCosmosMoveHolesClickingNext {
            get {
                return ResourceManager.GetString("stCosmosMoveHolesClickingNext", resourceCulture);
            }
        }
        
        internal static string stCosmosMoveHolesHolesAlready {
            get {
                return ResourceManager.GetString("stCosmosMoveHolesHolesAlready", resourceCulture);
            }
        }
        
        internal static string stCosmosMultipleTagsNotAllowed {
            get {
                return ResourceManager.GetString("stCosmosMultipleTagsNotAllowed", resourceCulture);
            }
        }
        
        internal static string stCosmosNewPlanFailed {
            get {
                return ResourceManager.GetString("stCosmosNewPlanFailed", resourceCulture);
            }
        }
        
        internal static string stCosmosNewPlanSuccessful {
            get {
                return ResourceManager.GetString("stCosmosNewPlanSuccessful", resourceCulture);
            }
        }
        
        internal static string stCosmosOperationFailed {
            get {
                return ResourceManager.GetString("stCosmosOperationFailed", resourceCulture);
            }
        }
        
        internal static string stCosmosOperationFailedDueToServerErrorWithMessageCheckTheLogForMoreInformation {
            get {
                return ResourceManager.GetString("stCosmosOperationFailedDueToServerErrorWithMessageCheckTheLogForMoreInformation", resourceCulture);
            }
        }
        
        internal static string stCosmosOperationFailedDueToServerErrorWithStackTrace {
            get {
                return ResourceManager.GetString("stCosmosOperationFailedDueToServerErrorWithStackTrace", resourceCulture);
            }
        }
        
        internal static string stCosmosOperationFailedWithMessageCheckTheLogForMoreInformation {
            get {
                return ResourceManager.GetString("stCosmosOperationFailedWithMessageCheckTheLogForMoreInformation", resourceCulture);
            }
        }
        
        internal static string stCosmosOperationFailedWithStackTrace {
            get {
                return ResourceManager.GetString("stCosmosOperationFailedWithStackTrace", resourceCulture);
            }
        }
        
        internal static string stCosmosPlanDuplicateHolesCollars {
            get {
                return ResourceManager.GetString("stCosmosPlanDuplicateHolesCollars", resourceCulture);
            }
        }
        
        internal static string stCosmosPlanDuplicateShotplusHolesCollars {
            get {
                return ResourceManager.GetString("stCosmosPlanDuplicateShotplusHolesCollars", resourceCulture);
            }
        }
        
        internal static string stCosmosPlanNameCheckError {
            get {
                return ResourceManager.GetString("stCosmosPlanNameCheckError", resourceCulture);
            }
        }
        
        internal static string stCosmosPlanNoteReadOnlyWarning {
            get {
                return ResourceManager.GetString("stCosmosPlanNoteReadOnlyWarning", resourceCulture);
            }
        }
        
        internal static string stCosmosPreparingForExport {
            get {
                return ResourceManager.GetString("stCosmosPreparingForExport", resourceCulture);
            }
        }
        
        internal static string stCosmosProductImported {
            get {
                return ResourceManager.GetString("stCosmosProductImported", resourceCulture);
            }
        }
        
        internal static string stCosmosProductImported2 {
            get {
                return ResourceManager.GetString("stCosmosProductImported2", resourceCulture);
            }
        }
        
        internal static string stCosmosProductImported3 {
            get {
                return ResourceManager.GetString("stCosmosProductImported3", resourceCulture);
            }
        }
        
        internal static string stCosmosProductImported4 {
            get {
                return ResourceManager.GetString("stCosmosProductImported4", resourceCulture);
            }
        }
        
        internal static string stCosmosProducts {
            get {
                return ResourceManager.GetString("stCosmosProducts", resourceCulture);
            }
        }
        
        internal static string stCosmosProductValidation {
            get {
                return ResourceManager.GetString("stCosmosProductValidation", resourceCulture);
            }
        }
        
        internal static string stCosmosRetrievingBlastProperties {
            get {
                return ResourceManager.GetString("stCosmosRetrievingBlastProperties", resourceCulture);
            }
        }
        
        internal static string stCosmosRetrievingCommentHistory {
            get {
                return ResourceManager.GetString("stCosmosRetrievingCommentHistory", resourceCulture);
            }
        }
        
        internal static string stCosmosRetrievingDeckHistory {
            get {
                return ResourceManager.GetString("stCosmosRetrievingDeckHistory", resourceCulture);
            }
        }
        
        internal static string stCosmosRetrievingDomains {
            get {
                return ResourceManager.GetString("stCosmosRetrievingDomains", resourceCulture);
            }
        }
        
        internal static string stCosmosRetrievingHoleHistory {
            get {
                return ResourceManager.GetString("stCosmosRetrievingHoleHistory", resourceCulture);
            }
        }
        
        internal static string stCosmosRetrievingPlanKpisAndTags {
            get {
                return ResourceManager.GetString("stCosmosRetrievingPlanKpisAndTags", resourceCulture);
            }
        }
        
        internal static string stCosmosSendingBlastProperties {
            get {
                return ResourceManager.GetString("stCosmosSendingBlastProperties", resourceCulture);
            }
        }
        
        internal static string stCosmosServerError500 {
            get {
                return ResourceManager.GetString("stCosmosServerError500", resourceCulture);
            }
        }
        
        internal static string stCosmosSynchronisingPlanNotes {
            get {
                return ResourceManager.GetString("stCosmosSynchronisingPlanNotes", resourceCulture);
            }
        }
        
        internal static string stCosmosUndeleteBlast {
            get {
                return ResourceManager.GetString("stCosmosUndeleteBlast", resourceCulture);
            }
        }
        
        internal static string stCosmosUndeleted {
            get {
                return ResourceManager.GetString("stCosmosUndeleted", resourceCulture);
            }
        }
        
        internal static string stCosmosUnfireBlast {
            get {
                return ResourceManager.GetString("stCosmosUnfireBlast", resourceCulture);
            }
        }
        
        internal static string stCosmosUnfired {
            get {
                return ResourceManager.GetString("stCosmosUnfired", resourceCulture);
            }
        }
        
        internal static string stCosmosUnreachable {
            get {
                return ResourceManager.GetString("stCosmosUnreachable", resourceCulture);
            }
        }
        
        internal static string stCosmosUpdate {
            get {
                return ResourceManager.GetString("stCosmosUpdate", resourceCulture);
            }
        }
        
        internal static string stCosmosUpdate2 {
            get {
                return ResourceManager.GetString("stCosmosUpdate2", resourceCulture);
            }
        }
        
        internal static string stCosmosUpdate3 {
            get {
                return ResourceManager.GetString("stCosmosUpdate3", resourceCulture);
            }
        }
        
        internal static string stCosmosUpdateCommentHistory {
            get {
                return ResourceManager.GetString("stCosmosUpdateCommentHistory", resourceCulture);
            }
        }
        
        internal static string stCosmosUpdateDeckMeasurementHistory {
            get {
                return ResourceManager.GetString("stCosmosUpdateDeckMeasurementHistory", resourceCulture);
            }
        }
        
        internal static string stCosmosUpdateHoleMeasurementHistory {
            get {
                return ResourceManager.GetString("stCosmosUpdateHoleMeasurementHistory", resourceCulture);
            }
        }
        
        internal static string stCostGroup1 {
            get {
                return ResourceManager.GetString("stCostGroup1", resourceCulture);
            }
        }
        
        internal static string stCostGroup2 {
            get {
                return ResourceManager.GetString("stCostGroup2", resourceCulture);
            }
        }
        
        internal static string stCostGroup3 {
            get {
                return ResourceManager.GetString("stCostGroup3", resourceCulture);
            }
        }
        
        internal static string stCostGroup4 {
            get {
                return ResourceManager.GetString("stCostGroup4", resourceCulture);
            }
        }
        
        internal static string stCostGroup5 {
            get {
                return ResourceManager.GetString("stCostGroup5", resourceCulture);
            }
        }
        
        internal static string stCostTitle1 {
            get {
                return ResourceManager.GetString("stCostTitle1", resourceCulture);
            }
        }
        
        internal static string stCostTitle3 {
            get {
                return ResourceManager.GetString("stCostTitle3", resourceCulture);
            }
        }
        
        internal static string stCostTitle4 {
            get {
                return ResourceManager.GetString("stCostTitle4", resourceCulture);
            }
        }
        
        internal static string stCostTitle5 {
            get {
                return ResourceManager.GetString("stCostTitle5", resourceCulture);
            }
        }
        
        internal static string stCouldNotFindMatchingHoleType {
            get {
                return ResourceManager.GetString("stCouldNotFindMatchingHoleType", resourceCulture);
            }
        }
        
        internal static string stCountryProducts {
            get {
                return ResourceManager.GetString("stCountryProducts", resourceCulture);
            }
        }
        
        internal static string stCoupledPackaged {
            get {
                return ResourceManager.GetString("stCoupledPackaged", resourceCulture);
            }
        }
        
        internal static string stCreateAsDrilledToeSurface {
            get {
                return ResourceManager.GetString("stCreateAsDrilledToeSurface", resourceCulture);
            }
        }
        
        internal static string stCreateBlastBounds {
            get {
                return ResourceManager.GetString("stCreateBlastBounds", resourceCulture);
            }
        }
        
        internal static string stCreateContoursNoneCreated {
            get {
                return ResourceManager.GetString("stCreateContoursNoneCreated", resourceCulture);
            }
        }
        
        internal static string stCreateContoursNoSelection {
            get {
                return ResourceManager.GetString("stCreateContoursNoSelection", resourceCulture);
            }
        }
        
        internal static string stCreateContoursUndo {
            get {
                return ResourceManager.GetString("stCreateContoursUndo", resourceCulture);
            }
        }
        
        internal static string stCreatedBy {
            get {
                return ResourceManager.GetString("stCreatedBy", resourceCulture);
            }
        }
    }
}
