namespace Galmevo.SPCommon.Properties {
    
    
    internal partial class StrResources {
        
        internal static string stImportInvalidFieldDouble {
            get {
                return ResourceManager.GetString("stImportInvalidFieldDouble", resourceCulture);
            }
        }
        
        internal static string stImportInvalidMissingHoleID {
            get {
                return ResourceManager.GetString("stImportInvalidMissingHoleID", resourceCulture);
            }
        }
        
        internal static string stImportIredesConfirm1 {
            get {
                return ResourceManager.GetString("stImportIredesConfirm1", resourceCulture);
            }
        }
        
        internal static string stImportIredesErrorDuplicate {
            get {
                return ResourceManager.GetString("stImportIredesErrorDuplicate", resourceCulture);
            }
        }
        
        internal static string stImportIredesFile {
            get {
                return ResourceManager.GetString("stImportIredesFile", resourceCulture);
            }
        }
        
        internal static string stImportIredesFileError1 {
            get {
                return ResourceManager.GetString("stImportIredesFileError1", resourceCulture);
            }
        }
        
        internal static string stImportIredesHoleTypeMap {
            get {
                return ResourceManager.GetString("stImportIredesHoleTypeMap", resourceCulture);
            }
        }
        
        internal static string stImportIredesMWDResult {
            get {
                return ResourceManager.GetString("stImportIredesMWDResult", resourceCulture);
            }
        }
        
        internal static string stImportIredesNothingToImport {
            get {
                return ResourceManager.GetString("stImportIredesNothingToImport", resourceCulture);
            }
        }
        
        internal static string stImportIredesNotPlanFile {
            get {
                return ResourceManager.GetString("stImportIredesNotPlanFile", resourceCulture);
            }
        }
        
        internal static string stImportIredesNotQualFile {
            get {
                return ResourceManager.GetString("stImportIredesNotQualFile", resourceCulture);
            }
        }
        
        internal static string stImportIredesResult {
            get {
                return ResourceManager.GetString("stImportIredesResult", resourceCulture);
            }
        }
        
        internal static string stImportLasDuplicate {
            get {
                return ResourceManager.GetString("stImportLasDuplicate", resourceCulture);
            }
        }
        
        internal static string stImportLasDuplicateFilename {
            get {
                return ResourceManager.GetString("stImportLasDuplicateFilename", resourceCulture);
            }
        }
        
        internal static string stImportLasMatchingFiles {
            get {
                return ResourceManager.GetString("stImportLasMatchingFiles", resourceCulture);
            }
        }
        
        internal static string stImportLasMissingHole {
            get {
                return ResourceManager.GetString("stImportLasMissingHole", resourceCulture);
            }
        }
        
        internal static string stImportLayerGroupName {
            get {
                return ResourceManager.GetString("stImportLayerGroupName", resourceCulture);
            }
        }
        
        internal static string stImportLogger {
            get {
                return ResourceManager.GetString("stImportLogger", resourceCulture);
            }
        }
        
        internal static string stImportMeasureWhileDrilling {
            get {
                return ResourceManager.GetString("stImportMeasureWhileDrilling", resourceCulture);
            }
        }
        
        internal static string stImportMeshFileError {
            get {
                return ResourceManager.GetString("stImportMeshFileError", resourceCulture);
            }
        }
        
        internal static string stImportMeshFileError1 {
            get {
                return ResourceManager.GetString("stImportMeshFileError1", resourceCulture);
            }
        }
        
        internal static string stImportMeshFileError2 {
            get {
                return ResourceManager.GetString("stImportMeshFileError2", resourceCulture);
            }
        }
        
        internal static string stImportMeshFileProperties {
            get {
                return ResourceManager.GetString("stImportMeshFileProperties", resourceCulture);
            }
        }
        
        internal static string stImportMeshTypeNotSupported {
            get {
                return ResourceManager.GetString("stImportMeshTypeNotSupported", resourceCulture);
            }
        }
        
        internal static string stImportMissingHoleFields {
            get {
                return ResourceManager.GetString("stImportMissingHoleFields", resourceCulture);
            }
        }
        
        internal static string stImportMonitoringPoints {
            get {
                return ResourceManager.GetString("stImportMonitoringPoints", resourceCulture);
            }
        }
        
        internal static string stImportMwdApplyRulesConfirm {
            get {
                return ResourceManager.GetString("stImportMwdApplyRulesConfirm", resourceCulture);
            }
        }
        
        internal static string stImportMwdFieldMissing {
            get {
                return ResourceManager.GetString("stImportMwdFieldMissing", resourceCulture);
            }
        }
        
        internal static string stImportMwdNotBothFields {
            get {
                return ResourceManager.GetString("stImportMwdNotBothFields", resourceCulture);
            }
        }
        
        internal static string stImportMwdSelectName {
            get {
                return ResourceManager.GetString("stImportMwdSelectName", resourceCulture);
            }
        }
        
        internal static string stImportNegativeField {
            get {
                return ResourceManager.GetString("stImportNegativeField", resourceCulture);
            }
        }
        
        internal static string stImportNewHoleWithoutDesign {
            get {
                return ResourceManager.GetString("stImportNewHoleWithoutDesign", resourceCulture);
            }
        }
        
        internal static string stImportNotDrilledInHolesWithActuals {
            get {
                return ResourceManager.GetString("stImportNotDrilledInHolesWithActuals", resourceCulture);
            }
        }
        
        internal static string stImportOBJFile {
            get {
                return ResourceManager.GetString("stImportOBJFile", resourceCulture);
            }
        }
        
        internal static string stImportPlanFromBlastIQ {
            get {
                return ResourceManager.GetString("stImportPlanFromBlastIQ", resourceCulture);
            }
        }
        
        internal static string stImportPlanHolesFromBlastIQ {
            get {
                return ResourceManager.GetString("stImportPlanHolesFromBlastIQ", resourceCulture);
            }
        }
        
        internal static string stImportPoints {
            get {
                return ResourceManager.GetString("stImportPoints", resourceCulture);
            }
        }
        
        internal static string stImportPointStatus {
            get {
                return ResourceManager.GetString("stImportPointStatus", resourceCulture);
            }
        }
        
        internal static string stImportPolyline {
            get {
                return ResourceManager.GetString("stImportPolyline", resourceCulture);
            }
        }
        
        internal static string stImportPolylineStatus {
            get {
                return ResourceManager.GetString("stImportPolylineStatus", resourceCulture);
            }
        }
        
        internal static string stImportProfileLog {
            get {
                return ResourceManager.GetString("stImportProfileLog", resourceCulture);
            }
        }
        
        internal static string stImportProfileValue {
            get {
                return ResourceManager.GetString("stImportProfileValue", resourceCulture);
            }
        }
        
        internal static string stImportResult {
            get {
                return ResourceManager.GetString("stImportResult", resourceCulture);
            }
        }
        
        internal static string stImportResults {
            get {
                return ResourceManager.GetString("stImportResults", resourceCulture);
            }
        }
        
        internal static string stImportSelfRedrill {
            get {
                return ResourceManager.GetString("stImportSelfRedrill", resourceCulture);
            }
        }
        
        internal static string stImportSkipColumn {
            get {
                return ResourceManager.GetString("stImportSkipColumn", resourceCulture);
            }
        }
        
        internal static string stImportSurpac {
            get {
                return ResourceManager.GetString("stImportSurpac", resourceCulture);
            }
        }
        
        internal static string stImportSurpacBlastholes {
            get {
                return ResourceManager.GetString("stImportSurpacBlastholes", resourceCulture);
            }
        }
        
        internal static string stImportSurpacDtmMissingStrFile {
            get {
                return ResourceManager.GetString("stImportSurpacDtmMissingStrFile", resourceCulture);
            }
        }
        
        internal static string stImportSurpacEntities {
            get {
                return ResourceManager.GetString("stImportSurpacEntities", resourceCulture);
            }
        }
        
        internal static string stImportSurpacError {
            get {
                return ResourceManager.GetString("stImportSurpacError", resourceCulture);
            }
        }
        
        internal static string stImportSurpacFile {
            get {
                return ResourceManager.GetString("stImportSurpacFile", resourceCulture);
            }
        }
        
        internal static string stImportSurpacStrings {
            get {
                return ResourceManager.GetString("stImportSurpacStrings", resourceCulture);
            }
        }
        
        internal static string stImportSurpacSurfaces {
            get {
                return ResourceManager.GetString("stImportSurpacSurfaces", resourceCulture);
            }
        }
        
        internal static string stImportTemplate {
            get {
                return ResourceManager.GetString("stImportTemplate", resourceCulture);
            }
        }
        
        internal static string stImportTextMissingDesignDataFields {
            get {
                return ResourceManager.GetString("stImportTextMissingDesignDataFields", resourceCulture);
            }
        }
        
        internal static string stImportTextMissingDrillDataFields {
            get {
                return ResourceManager.GetString("stImportTextMissingDrillDataFields", resourceCulture);
            }
        }
        
        internal static string stImportTextMissingDrillDataFields2 {
            get {
                return ResourceManager.GetString("stImportTextMissingDrillDataFields2", resourceCulture);
            }
        }
        
        internal static string stImportTextMissingLoadingDataFields {
            get {
                return ResourceManager.GetString("stImportTextMissingLoadingDataFields", resourceCulture);
            }
        }
        
        internal static string stImportTextMissingLoadingDataFields1 {
            get {
                return ResourceManager.GetString("stImportTextMissingLoadingDataFields1", resourceCulture);
            }
        }
        
        internal static string stImportUnknownRedrillId {
            get {
                return ResourceManager.GetString("stImportUnknownRedrillId", resourceCulture);
            }
        }
        
        internal static string stImportValidateErrorCaption {
            get {
                return ResourceManager.GetString("stImportValidateErrorCaption", resourceCulture);
            }
        }
        
        internal static string stImportValidateGapInFields {
            get {
                return ResourceManager.GetString("stImportValidateGapInFields", resourceCulture);
            }
        }
        
        internal static string stImportValidateNoDelimiter {
            get {
                return ResourceManager.GetString("stImportValidateNoDelimiter", resourceCulture);
            }
        }
        
        internal static string stImportValidateNoType {
            get {
                return ResourceManager.GetString("stImportValidateNoType", resourceCulture);
            }
        }
        
        internal static string stImportValidationError {
            get {
                return ResourceManager.GetString("stImportValidationError", resourceCulture);
            }
        }
        
        internal static string stImportWetSidesDepthToWetSides {
            get {
                return ResourceManager.GetString("stImportWetSidesDepthToWetSides", resourceCulture);
            }
        }
        
        internal static string stImportWetSidesOnly {
            get {
                return ResourceManager.GetString("stImportWetSidesOnly", resourceCulture);
            }
        }
        
        internal static string stImportXolFile {
            get {
                return ResourceManager.GetString("stImportXolFile", resourceCulture);
            }
        }
        
        internal static string stImportZeroDipLength {
            get {
                return ResourceManager.GetString("stImportZeroDipLength", resourceCulture);
            }
        }
        
        internal static string stImportZeroDrillLength {
            get {
                return ResourceManager.GetString("stImportZeroDrillLength", resourceCulture);
            }
        }
        
        internal static string stImportZeroDrillLength1 {
            get {
                return ResourceManager.GetString("stImportZeroDrillLength1", resourceCulture);
            }
        }
        
        internal static string stImproveSurfaceGeometry {
            get {
                return ResourceManager.GetString("stImproveSurfaceGeometry", resourceCulture);
            }
        }
        
        internal static string stInclination {
            get {
                return ResourceManager.GetString("stInclination", resourceCulture);
            }
        }
        
        internal static string stIncludeManuallyHoles {
            get {
                return ResourceManager.GetString("stIncludeManuallyHoles", resourceCulture);
            }
        }
        
        internal static string stIndep {
            get {
                return ResourceManager.GetString("stIndep", resourceCulture);
            }
        }
        
        internal static string stIndependentHoles {
            get {
                return ResourceManager.GetString("stIndependentHoles", resourceCulture);
            }
        }
        
        internal static string stInformation {
            get {
                return ResourceManager.GetString("stInformation", resourceCulture);
            }
        }
        
        internal static string stInholeDetLoading {
            get {
                return ResourceManager.GetString("stInholeDetLoading", resourceCulture);
            }
        }
        
        internal static string stInholeDetLoadingInstructions {
            get {
                return ResourceManager.GetString("stInholeDetLoadingInstructions", resourceCulture);
            }
        }
        
        internal static string stInholeDetLoadingTool {
            get {
                return ResourceManager.GetString("stInholeDetLoadingTool", resourceCulture);
            }
        }
        
        internal static string stInholeDetLoadingToolHint {
            get {
                return ResourceManager.GetString("stInholeDetLoadingToolHint", resourceCulture);
            }
        }
        
        internal static string stInitial {
            get {
                return ResourceManager.GetString("stInitial", resourceCulture);
            }
        }
        
        internal static string stInitiatingSystems {
            get {
                return ResourceManager.GetString("stInitiatingSystems", resourceCulture);
            }
        }
        
        internal static string stInitiationRulesWithoutEBS {
            get {
                return ResourceManager.GetString("stInitiationRulesWithoutEBS", resourceCulture);
            }
        }
        
        internal static string stInterceptA {
            get {
                return ResourceManager.GetString("stInterceptA", resourceCulture);
            }
        }
        
        internal static string stIntercepts {
            get {
                return ResourceManager.GetString("stIntercepts", resourceCulture);
            }
        }
        
        internal static string stInterceptsExported {
            get {
                return ResourceManager.GetString("stInterceptsExported", resourceCulture);
            }
        }
        
        internal static string stInterceptTwoSurfacesCaption {
            get {
                return ResourceManager.GetString("stInterceptTwoSurfacesCaption", resourceCulture);
            }
        }
        
        internal static string stInterceptTwoSurfacesError1 {
            get {
                return ResourceManager.GetString("stInterceptTwoSurfacesError1", resourceCulture);
            }
        }
        
        internal static string stInterceptTwoSurfacesError2 {
            get {
                return ResourceManager.GetString("stInterceptTwoSurfacesError2", resourceCulture);
            }
        }
        
        internal static string stInterceptTwoSurfacesError3 {
            get {
                return ResourceManager.GetString("stInterceptTwoSurfacesError3", resourceCulture);
            }
        }
        
        internal static string stInterceptTwoSurfacesError4 {
            get {
                return ResourceManager.GetString("stInterceptTwoSurfacesError4", resourceCulture);
            }
        }
        
        internal static string stInterceptTwoSurfacesError5 {
            get {
                return ResourceManager.GetString("stInterceptTwoSurfacesError5", resourceCulture);
            }
        }
        
        internal static string stInterceptTwoSurfacesError6 {
            get {
                return ResourceManager.GetString("stInterceptTwoSurfacesError6", resourceCulture);
            }
        }
        
        internal static string stInterceptTwoSurfacesNewLayer {
            get {
                return ResourceManager.GetString("stInterceptTwoSurfacesNewLayer", resourceCulture);
            }
        }
        
        internal static string stInterceptTwoSurfacesNoIntersection {
            get {
                return ResourceManager.GetString("stInterceptTwoSurfacesNoIntersection", resourceCulture);
            }
        }
        
        internal static string stInterceptTwoSurfacesNoneSelected {
            get {
                return ResourceManager.GetString("stInterceptTwoSurfacesNoneSelected", resourceCulture);
            }
        }
        
        internal static string stInterceptTwoSurfacesPrompt {
            get {
                return ResourceManager.GetString("stInterceptTwoSurfacesPrompt", resourceCulture);
            }
        }
        
        internal static string stInterceptTwoSurfacesRotatedSurfaces {
            get {
                return ResourceManager.GetString("stInterceptTwoSurfacesRotatedSurfaces", resourceCulture);
            }
        }
        
        internal static string stInterceptTwoSurfacesUndo {
            get {
                return ResourceManager.GetString("stInterceptTwoSurfacesUndo", resourceCulture);
            }
        }
        
        internal static string stIntersectionSurfaceGradePoint {
            get {
                return ResourceManager.GetString("stIntersectionSurfaceGradePoint", resourceCulture);
            }
        }
        
        internal static string stIntervalAdjToBig {
            get {
                return ResourceManager.GetString("stIntervalAdjToBig", resourceCulture);
            }
        }
        
        internal static string stIntervalEBSTimeTooBig {
            get {
                return ResourceManager.GetString("stIntervalEBSTimeTooBig", resourceCulture);
            }
        }
        
        internal static string stIntervalMICTooBig {
            get {
                return ResourceManager.GetString("stIntervalMICTooBig", resourceCulture);
            }
        }
        
        internal static string stInvalidDdeckweight {
            get {
                return ResourceManager.GetString("stInvalidDdeckweight", resourceCulture);
            }
        }
        
        internal static string stInvalidDesignDrillDiameter {
            get {
                return ResourceManager.GetString("stInvalidDesignDrillDiameter", resourceCulture);
            }
        }
        
        internal static string stInvalidDiameterPlural {
            get {
                return ResourceManager.GetString("stInvalidDiameterPlural", resourceCulture);
            }
        }
        
        internal static string stInvalidDiameterSingular {
            get {
                return ResourceManager.GetString("stInvalidDiameterSingular", resourceCulture);
            }
        }
        
        internal static string stInvalidDipSetting {
            get {
                return ResourceManager.GetString("stInvalidDipSetting", resourceCulture);
            }
        }
        
        internal static string stInvalidDrill {
            get {
                return ResourceManager.GetString("stInvalidDrill", resourceCulture);
            }
        }
        
        internal static string stInvalidDrillDiameter {
            get {
                return ResourceManager.GetString("stInvalidDrillDiameter", resourceCulture);
            }
        }
        
        internal static string stInvalidGradeRL {
            get {
                return ResourceManager.GetString("stInvalidGradeRL", resourceCulture);
            }
        }
        
        internal static string stInvalidGradeRL2 {
            get {
                return ResourceManager.GetString("stInvalidGradeRL2", resourceCulture);
            }
        }
        
        internal static string stInvalidHoleID {
            get {
                return ResourceManager.GetString("stInvalidHoleID", resourceCulture);
            }
        }
        
        internal static string stInvalidItemCount {
            get {
                return ResourceManager.GetString("stInvalidItemCount", resourceCulture);
            }
        }
        
        internal static string stInvalidLoadingFactor {
            get {
                return ResourceManager.GetString("stInvalidLoadingFactor", resourceCulture);
            }
        }
        
        internal static string stInvalidMode {
            get {
                return ResourceManager.GetString("stInvalidMode", resourceCulture);
            }
        }
        
        internal static string stInvalidNumber {
            get {
                return ResourceManager.GetString("stInvalidNumber", resourceCulture);
            }
        }
        
        internal static string stInvalidResponse {
            get {
                return ResourceManager.GetString("stInvalidResponse", resourceCulture);
            }
        }
        
        internal static string stInValidScenario {
            get {
                return ResourceManager.GetString("stInValidScenario", resourceCulture);
            }
        }
        
        internal static string stInvalidStrFile {
            get {
                return ResourceManager.GetString("stInvalidStrFile", resourceCulture);
            }
        }
        
        internal static string stInvalidWater {
            get {
                return ResourceManager.GetString("stInvalidWater", resourceCulture);
            }
        }
        
        internal static string stInvalidWaterDesc {
            get {
                return ResourceManager.GetString("stInvalidWaterDesc", resourceCulture);
            }
        }
        
        internal static string stInvalidWetSides {
            get {
                return ResourceManager.GetString("stInvalidWetSides", resourceCulture);
            }
        }
        
        internal static string stInvalidWetSidesDesc {
            get {
                return ResourceManager.GetString("stInvalidWetSidesDesc", resourceCulture);
            }
        }
        
        internal static string stInvalidZenDeskToken {
            get {
                return ResourceManager.GetString("stInvalidZenDeskToken", resourceCulture);
            }
        }
        
        internal static string stInvidChargeLayer {
            get {
                return ResourceManager.GetString("stInvidChargeLayer", resourceCulture);
            }
        }
        
        internal static string stInvldBackfillProd {
            get {
                return ResourceManager.GetString("stInvldBackfillProd", resourceCulture);
            }
        }
        
        internal static string stInvldBadSig {
            get {
                return ResourceManager.GetString("stInvldBadSig", resourceCulture);
            }
        }
        
        internal static string stInvldBenchHt {
            get {
                return ResourceManager.GetString("stInvldBenchHt", resourceCulture);
            }
        }
        
        internal static string stInvldBurden {
            get {
                return ResourceManager.GetString("stInvldBurden", resourceCulture);
            }
        }
        
        internal static string stInvldDiameter {
            get {
                return ResourceManager.GetString("stInvldDiameter", resourceCulture);
            }
        }
        
        internal static string stInvlDetId {
            get {
                return ResourceManager.GetString("stInvlDetId", resourceCulture);
            }
        }
        
        internal static string stInvldExpandMethod {
            get {
                return ResourceManager.GetString("stInvldExpandMethod", resourceCulture);
            }
        }
        
        internal static string stInvldHoleAngle {
            get {
                return ResourceManager.GetString("stInvldHoleAngle", resourceCulture);
            }
        }
        
        internal static string stInvldLicenseIssued {
            get {
                return ResourceManager.GetString("stInvldLicenseIssued", resourceCulture);
            }
        }
        
        internal static string stInvldMaxBenchHt {
            get {
                return ResourceManager.GetString("stInvldMaxBenchHt", resourceCulture);
            }
        }
        
        internal static string stInvldMaxBurden {
            get {
                return ResourceManager.GetString("stInvldMaxBurden", resourceCulture);
            }
        }
        
        internal static string stInvldMaxHoleAngle {
            get {
                return ResourceManager.GetString("stInvldMaxHoleAngle", resourceCulture);
            }
        }
        
        internal static string stInvldMaxPF {
            get {
                return ResourceManager.GetString("stInvldMaxPF", resourceCulture);
            }
        }
        
        internal static string stInvldMaxSideAngle {
            get {
                return ResourceManager.GetString("stInvldMaxSideAngle", resourceCulture);
            }
        }
        
        internal static string stInvldMaxSpacing {
            get {
                return ResourceManager.GetString("stInvldMaxSpacing", resourceCulture);
            }
        }
        
        internal static string stInvldMaxStemming {
            get {
                return ResourceManager.GetString("stInvldMaxStemming", resourceCulture);
            }
        }
        
        internal static string stInvldMaxSubDrill {
            get {
                return ResourceManager.GetString("stInvldMaxSubDrill", resourceCulture);
            }
        }
        
        internal static string stInvldPF {
            get {
                return ResourceManager.GetString("stInvldPF", resourceCulture);
            }
        }
        
        internal static string stInvldSpacing {
            get {
                return ResourceManager.GetString("stInvldSpacing", resourceCulture);
            }
        }
        
        internal static string stInvldStemming {
            get {
                return ResourceManager.GetString("stInvldStemming", resourceCulture);
            }
        }
        
        internal static string stInvldStrataSurf {
            get {
                return ResourceManager.GetString("stInvldStrataSurf", resourceCulture);
            }
        }
        
        internal static string stInvldSubdrill {
            get {
                return ResourceManager.GetString("stInvldSubdrill", resourceCulture);
            }
        }
        
        internal static string stIredesFileErrorDuplicate {
            get {
                return ResourceManager.GetString("stIredesFileErrorDuplicate", resourceCulture);
            }
        }
        
        internal static string stIredesFileErrorExport {
            get {
                return ResourceManager.GetString("stIredesFileErrorExport", resourceCulture);
            }
        }
        
        internal static string stIredesFileErrorZeroLength {
            get {
                return ResourceManager.GetString("stIredesFileErrorZeroLength", resourceCulture);
            }
        }
        
        internal static string stIredesFiles {
            get {
                return ResourceManager.GetString("stIredesFiles", resourceCulture);
            }
        }
        
        internal static string stIredesHoleLengthExceedance {
            get {
                return ResourceManager.GetString("stIredesHoleLengthExceedance", resourceCulture);
            }
        }
        
        internal static string stIredesPlanId {
            get {
                return ResourceManager.GetString("stIredesPlanId", resourceCulture);
            }
        }
        
        internal static string stIredesSaveDialogCaption {
            get {
                return ResourceManager.GetString("stIredesSaveDialogCaption", resourceCulture);
            }
        }
        
        internal static string stIS {
            get {
                return ResourceManager.GetString("stIS", resourceCulture);
            }
        }
        
        internal static string stIsCosmosReachable {
            get {
                return ResourceManager.GetString("stIsCosmosReachable", resourceCulture);
            }
        }
        
        internal static string stItem {
            get {
                return ResourceManager.GetString("stItem", resourceCulture);
            }
        }
        
        internal static string stItems {
            get {
                return ResourceManager.GetString("stItems", resourceCulture);
            }
        }
        
        internal static string stIvalidDeqPaths {
            get {
                return ResourceManager.GetString("stIvalidDeqPaths", resourceCulture);
            }
        }
        
        internal static string stJoinPossible {
            get {
                return ResourceManager.GetString("stJoinPossible", resourceCulture);
            }
        }
        
        internal static string stJoinPossibleGrip {
            get {
                return ResourceManager.GetString("stJoinPossibleGrip", resourceCulture);
            }
        }
        
        internal static string stKeepView {
            get {
                return ResourceManager.GetString("stKeepView", resourceCulture);
            }
        }
        
        internal static string stKmlExportNothingToExport {
            get {
                return ResourceManager.GetString("stKmlExportNothingToExport", resourceCulture);
            }
        }
        
        internal static string stKmlExportSuccessful {
            get {
                return ResourceManager.GetString("stKmlExportSuccessful", resourceCulture);
            }
        }
        
        internal static string stKmlExportSuccessful2 {
            get {
                return ResourceManager.GetString("stKmlExportSuccessful2", resourceCulture);
            }
        }
        
        internal static string stKmlExportUnsuccessful {
            get {
                return ResourceManager.GetString("stKmlExportUnsuccessful", resourceCulture);
            }
        }
        
        internal static string stKmlImport {
            get {
                return ResourceManager.GetString("stKmlImport", resourceCulture);
            }
        }
        
        internal static string stKnownWet {
            get {
                return ResourceManager.GetString("stKnownWet", resourceCulture);
            }
        }
        
        internal static string stLaserErrorHandler1 {
            get {
                return ResourceManager.GetString("stLaserErrorHandler1", resourceCulture);
            }
        }
        
        internal static string stLaserErrorHandler2 {
            get {
                return ResourceManager.GetString("stLaserErrorHandler2", resourceCulture);
            }
        }
        
        internal static string stLaserErrorHandler3 {
            get {
                return ResourceManager.GetString("stLaserErrorHandler3", resourceCulture);
            }
        }
        
        internal static string stLaserFiles {
            get {
                return ResourceManager.GetString("stLaserFiles", resourceCulture);
            }
        }
        
        internal static string stLaserMDLFiles1 {
            get {
                return ResourceManager.GetString("stLaserMDLFiles1", resourceCulture);
            }
        }
        
        internal static string stLaserMDLFiles2 {
            get {
                return ResourceManager.GetString("stLaserMDLFiles2", resourceCulture);
            }
        }
        
        internal static string stLaserMDLFiles3 {
            get {
                return ResourceManager.GetString("stLaserMDLFiles3", resourceCulture);
            }
        }
        
        internal static string stLaserMDLTitle {
            get {
                return ResourceManager.GetString("stLaserMDLTitle", resourceCulture);
            }
        }
        
        internal static string stLaserNoFileOpen {
            get {
                return ResourceManager.GetString("stLaserNoFileOpen", resourceCulture);
            }
        }
        
        internal static string stLaserProfileFace {
            get {
                return ResourceManager.GetString("stLaserProfileFace", resourceCulture);
            }
        }
        
        internal static string stLaserTitle {
            get {
                return ResourceManager.GetString("stLaserTitle", resourceCulture);
            }
        }
        
        internal static string stLaserWizardFailedLocateInstrument1 {
            get {
                return ResourceManager.GetString("stLaserWizardFailedLocateInstrument1", resourceCulture);
            }
        }
        
        internal static string stLaserWizardFailedLocateInstrument2 {
            get {
                return ResourceManager.GetString("stLaserWizardFailedLocateInstrument2", resourceCulture);
            }
        }
        
        internal static string stLaserWizardTool {
            get {
                return ResourceManager.GetString("stLaserWizardTool", resourceCulture);
            }
        }
        
        internal static string stLaserWizardToolHint {
            get {
                return ResourceManager.GetString("stLaserWizardToolHint", resourceCulture);
            }
        }
        
        internal static string stLayerConverted {
            get {
                return ResourceManager.GetString("stLayerConverted", resourceCulture);
            }
        }
        
        internal static string stLayerDlgSurveyPrompt {
            get {
                return ResourceManager.GetString("stLayerDlgSurveyPrompt", resourceCulture);
            }
        }
        
        internal static string stLayerForAllCharges {
            get {
                return ResourceManager.GetString("stLayerForAllCharges", resourceCulture);
            }
        }
        
        internal static string stLayerGroupFiredBlasts {
            get {
                return ResourceManager.GetString("stLayerGroupFiredBlasts", resourceCulture);
            }
        }
        
        internal static string stLayerToePointsDesign {
            get {
                return ResourceManager.GetString("stLayerToePointsDesign", resourceCulture);
            }
        }
        
        internal static string stLayerToePointsDipped {
            get {
                return ResourceManager.GetString("stLayerToePointsDipped", resourceCulture);
            }
        }
        
        internal static string stLeadin {
            get {
                return ResourceManager.GetString("stLeadin", resourceCulture);
            }
        }
        
        internal static string stLeadinInfo {
            get {
                return ResourceManager.GetString("stLeadinInfo", resourceCulture);
            }
        }
        
        internal static string stLeadinStatus {
            get {
                return ResourceManager.GetString("stLeadinStatus", resourceCulture);
            }
        }
        
        internal static string stLeadinTool {
            get {
                return ResourceManager.GetString("stLeadinTool", resourceCulture);
            }
        }
        
        internal static string stLeadinToolHint {
            get {
                return ResourceManager.GetString("stLeadinToolHint", resourceCulture);
            }
        }
        
        internal static string stLeadinType {
            get {
                return ResourceManager.GetString("stLeadinType", resourceCulture);
            }
        }
        
        internal static string stLeakage {
            get {
                return ResourceManager.GetString("stLeakage", resourceCulture);
            }
        }
        
        internal static string stLeftMarker {
            get {
                return ResourceManager.GetString("stLeftMarker", resourceCulture);
            }
        }
        
        internal static string stLeftMarkerAbbrev {
            get {
                return ResourceManager.GetString("stLeftMarkerAbbrev", resourceCulture);
            }
        }
        
        internal static string stLegend {
            get {
                return ResourceManager.GetString("stLegend", resourceCulture);
            }
        }
        
        internal static string stLength {
            get {
                return ResourceManager.GetString("stLength", resourceCulture);
            }
        }
        
        internal static string stLength1 {
            get {
                return ResourceManager.GetString("stLength1", resourceCulture);
            }
        }
        
        internal static string stLicenseExpiry {
            get {
                return ResourceManager.GetString("stLicenseExpiry", resourceCulture);
            }
        }
        
        internal static string stLicensingSuccess {
            get {
                return ResourceManager.GetString("stLicensingSuccess", resourceCulture);
            }
        }
        
        internal static string stLicError1 {
            get {
                return ResourceManager.GetString("stLicError1", resourceCulture);
            }
        }
        
        internal static string stLicError2 {
            get {
                return ResourceManager.GetString("stLicError2", resourceCulture);
            }
        }
        
        internal static string stLicError3 {
            get {
                return ResourceManager.GetString("stLicError3", resourceCulture);
            }
        }
        
        internal static string stLicError4 {
            get {
                return ResourceManager.GetString("stLicError4", resourceCulture);
            }
        }
        
        internal static string stLicError5 {
            get {
                return ResourceManager.GetString("stLicError5", resourceCulture);
            }
        }
        
        internal static string stLicError6 {
            get {
                return ResourceManager.GetString("stLicError6", resourceCulture);
            }
        }
        
        internal static string stLicError7 {
            get {
                return ResourceManager.GetString("stLicError7", resourceCulture);
            }
        }
        
        internal static string stLicExpiry {
            get {
                return ResourceManager.GetString("stLicExpiry", resourceCulture);
            }
        }
        
        internal static string stLicExpirySoon {
            get {
                return ResourceManager.GetString("stLicExpirySoon", resourceCulture);
            }
        }
        
        internal static string stLicRequestBadStatus {
            get {
                return ResourceManager.GetString("stLicRequestBadStatus", resourceCulture);
            }
        }
        
        internal static string stLicRequestDenied {
            get {
                return ResourceManager.GetString("stLicRequestDenied", resourceCulture);
            }
        }
        
        internal static string stLicRequestError {
            get {
                return ResourceManager.GetString("stLicRequestError", resourceCulture);
            }
        }
        
        internal static string stLicRequestExcpt {
            get {
                return ResourceManager.GetString("stLicRequestExcpt", resourceCulture);
            }
        }
        
        internal static string stLicRequestNone {
            get {
                return ResourceManager.GetString("stLicRequestNone", resourceCulture);
            }
        }
    }
}
