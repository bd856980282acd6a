namespace Galmevo.SPCommon.Properties
{
    internal partial class StrResources {

        internal static string stLicSuccess {
            get {
                return ResourceManager.GetString("stLicSuccess", resourceCulture);
            }
        }

        internal static string stLicSuccess2 {
            get {
                return ResourceManager.GetString("stLicSuccess2", resourceCulture);
            }
        }

        internal static string stLineOffsetAddLine {
            get {
                return ResourceManager.GetString("stLineOffsetAddLine", resourceCulture);
            }
        }

        internal static string stLineOffsetTool {
            get {
                return ResourceManager.GetString("stLineOffsetTool", resourceCulture);
            }
        }

        internal static string stLineOffsetToolHint {
            get {
                return ResourceManager.GetString("stLineOffsetToolHint", resourceCulture);
            }
        }

        internal static string stLineOffsetToolInstructions {
            get {
                return ResourceManager.GetString("stLineOffsetToolInstructions", resourceCulture);
            }
        }

        internal static string stLineOffsetToolInstructions1 {
            get {
                return ResourceManager.GetString("stLineOffsetToolInstructions1", resourceCulture);
            }
        }

        internal static string stLineSurfaceInterceptNewLayer {
            get {
                return ResourceManager.GetString("stLineSurfaceInterceptNewLayer", resourceCulture);
            }
        }

        internal static string stLineSurfaceInterceptNoIntersection {
            get {
                return ResourceManager.GetString("stLineSurfaceInterceptNoIntersection", resourceCulture);
            }
        }

        internal static string stLineSurfaceInterceptNoneSelected {
            get {
                return ResourceManager.GetString("stLineSurfaceInterceptNoneSelected", resourceCulture);
            }
        }

        internal static string stLineSurfaceInterceptSingleSegmentLine {
            get {
                return ResourceManager.GetString("stLineSurfaceInterceptSingleSegmentLine", resourceCulture);
            }
        }

        internal static string stLineSurfaceInterceptUndo {
            get {
                return ResourceManager.GetString("stLineSurfaceInterceptUndo", resourceCulture);
            }
        }

        internal static string stLoadAllHoles {
            get {
                return ResourceManager.GetString("stLoadAllHoles", resourceCulture);
            }
        }

        internal static string stLoaded {
            get {
                return ResourceManager.GetString("stLoaded", resourceCulture);
            }
        }

        internal static string stLoading {
            get {
                return ResourceManager.GetString("stLoading", resourceCulture);
            }
        }

        internal static string stLoadingDiameter {
            get {
                return ResourceManager.GetString("stLoadingDiameter", resourceCulture);
            }
        }

        internal static string stLoadingError1 {
            get {
                return ResourceManager.GetString("stLoadingError1", resourceCulture);
            }
        }

        internal static string stLoadingError2 {
            get {
                return ResourceManager.GetString("stLoadingError2", resourceCulture);
            }
        }

        internal static string stLoadingError3 {
            get {
                return ResourceManager.GetString("stLoadingError3", resourceCulture);
            }
        }

        internal static string stLoadingError4 {
            get {
                return ResourceManager.GetString("stLoadingError4", resourceCulture);
            }
        }

        internal static string stLoadingError5 {
            get {
                return ResourceManager.GetString("stLoadingError5", resourceCulture);
            }
        }

        internal static string stLoadingError6 {
            get {
                return ResourceManager.GetString("stLoadingError6", resourceCulture);
            }
        }

        internal static string stLoadingError7 {
            get {
                return ResourceManager.GetString("stLoadingError7", resourceCulture);
            }
        }

        internal static string stLoadingExplosive {
            get {
                return ResourceManager.GetString("stLoadingExplosive", resourceCulture);
            }
        }

        internal static string stLoadingForHole {
            get {
                return ResourceManager.GetString("stLoadingForHole", resourceCulture);
            }
        }

        internal static string stLoadingForHoles {
            get {
                return ResourceManager.GetString("stLoadingForHoles", resourceCulture);
            }
        }

        internal static string stLoadingForHoles1 {
            get {
                return ResourceManager.GetString("stLoadingForHoles1", resourceCulture);
            }
        }

        internal static string stLoadingGrade {
            get {
                return ResourceManager.GetString("stLoadingGrade", resourceCulture);
            }
        }

        internal static string stLoadingHoleID {
            get {
                return ResourceManager.GetString("stLoadingHoleID", resourceCulture);
            }
        }

        internal static string stLoadingInitSys {
            get {
                return ResourceManager.GetString("stLoadingInitSys", resourceCulture);
            }
        }

        internal static string stLoadingRL {
            get {
                return ResourceManager.GetString("stLoadingRL", resourceCulture);
            }
        }

        internal static string stLoadingRuleConditionNotSupportedByCosmos {
            get {
                return ResourceManager.GetString("stLoadingRuleConditionNotSupportedByCosmos", resourceCulture);
            }
        }

        internal static string stLoadingRulePropertyNotSupportedByCosmos {
            get {
                return ResourceManager.GetString("stLoadingRulePropertyNotSupportedByCosmos", resourceCulture);
            }
        }

        internal static string stLoadingRulesContain {
            get {
                return ResourceManager.GetString("stLoadingRulesContain", resourceCulture);
            }
        }

        internal static string stLoadingRulesWithoutEBS {
            get {
                return ResourceManager.GetString("stLoadingRulesWithoutEBS", resourceCulture);
            }
        }

        internal static string stLoadingRuleWithNoConditionsNotSupportedByCosmos {
            get {
                return ResourceManager.GetString("stLoadingRuleWithNoConditionsNotSupportedByCosmos", resourceCulture);
            }
        }

        internal static string stLoadingTool {
            get {
                return ResourceManager.GetString("stLoadingTool", resourceCulture);
            }
        }

        internal static string stLoadingToolHint {
            get {
                return ResourceManager.GetString("stLoadingToolHint", resourceCulture);
            }
        }

        internal static string stLoadingWater {
            get {
                return ResourceManager.GetString("stLoadingWater", resourceCulture);
            }
        }

        internal static string stLoadLink {
            get {
                return ResourceManager.GetString("stLoadLink", resourceCulture);
            }
        }

        internal static string stLoadLinkInfo {
            get {
                return ResourceManager.GetString("stLoadLinkInfo", resourceCulture);
            }
        }

        internal static string stLoadPathTool {
            get {
                return ResourceManager.GetString("stLoadPathTool", resourceCulture);
            }
        }

        internal static string stLoadPathToolHint {
            get {
                return ResourceManager.GetString("stLoadPathToolHint", resourceCulture);
            }
        }

        internal static string stLocation {
            get {
                return ResourceManager.GetString("stLocation", resourceCulture);
            }
        }

        internal static string stLockHoles {
            get {
                return ResourceManager.GetString("stLockHoles", resourceCulture);
            }
        }

        internal static string stLockLayers {
            get {
                return ResourceManager.GetString("stLockLayers", resourceCulture);
            }
        }

        internal static string stLoggedEBSWarning {
            get {
                return ResourceManager.GetString("stLoggedEBSWarning", resourceCulture);
            }
        }

        internal static string stLogger {
            get {
                return ResourceManager.GetString("stLogger", resourceCulture);
            }
        }

        internal static string stLogger2Alias {
            get {
                return ResourceManager.GetString("stLogger2Alias", resourceCulture);
            }
        }

        internal static string stLogger2Author {
            get {
                return ResourceManager.GetString("stLogger2Author", resourceCulture);
            }
        }

        internal static string stLogger2BlasterLimitExceeded {
            get {
                return ResourceManager.GetString("stLogger2BlasterLimitExceeded", resourceCulture);
            }
        }

        internal static string stLogger2Comment {
            get {
                return ResourceManager.GetString("stLogger2Comment", resourceCulture);
            }
        }

        internal static string stLogger2ContainsInvalidDetonatorDefinition {
            get {
                return ResourceManager.GetString("stLogger2ContainsInvalidDetonatorDefinition", resourceCulture);
            }
        }

        internal static string stLogger2ContainsInvalidDetonatorDelay {
            get {
                return ResourceManager.GetString("stLogger2ContainsInvalidDetonatorDelay", resourceCulture);
            }
        }

        internal static string stLogger2ContainsInvalidLoggerDefinition {
            get {
                return ResourceManager.GetString("stLogger2ContainsInvalidLoggerDefinition", resourceCulture);
            }
        }

        internal static string stLogger2Customer {
            get {
                return ResourceManager.GetString("stLogger2Customer", resourceCulture);
            }
        }

        internal static string stLogger2Delay {
            get {
                return ResourceManager.GetString("stLogger2Delay", resourceCulture);
            }
        }

        internal static string stLogger2DelaySP5 {
            get {
                return ResourceManager.GetString("stLogger2DelaySP5", resourceCulture);
            }
        }

        internal static string stLogger2Description {
            get {
                return ResourceManager.GetString("stLogger2Description", resourceCulture);
            }
        }

        internal static string stLogger2DetonatorLimitExceeded {
            get {
                return ResourceManager.GetString("stLogger2DetonatorLimitExceeded", resourceCulture);
            }
        }

        internal static string stLogger2ExactlyOneLoggerMustBeDefined {
            get {
                return ResourceManager.GetString("stLogger2ExactlyOneLoggerMustBeDefined", resourceCulture);
            }
        }

        internal static string stLogger2HoleType {
            get {
                return ResourceManager.GetString("stLogger2HoleType", resourceCulture);
            }
        }

        internal static string stLogger2ID {
            get {
                return ResourceManager.GetString("stLogger2ID", resourceCulture);
            }
        }

        internal static string stLogger2Info {
            get {
                return ResourceManager.GetString("stLogger2Info", resourceCulture);
            }
        }

        internal static string stLogger2InvalidBlasterDefined {
            get {
                return ResourceManager.GetString("stLogger2InvalidBlasterDefined", resourceCulture);
            }
        }

        internal static string stLogger2InvalidHoleDefined {
            get {
                return ResourceManager.GetString("stLogger2InvalidHoleDefined", resourceCulture);
            }
        }

        internal static string stLogger2InvalidHoleTypeDefined {
            get {
                return ResourceManager.GetString("stLogger2InvalidHoleTypeDefined", resourceCulture);
            }
        }

        internal static string stLogger2IsNotABlaster3000 {
            get {
                return ResourceManager.GetString("stLogger2IsNotABlaster3000", resourceCulture);
            }
        }

        internal static string stLogger2ItemContainsUnsupportedCharacters {
            get {
                return ResourceManager.GetString("stLogger2ItemContainsUnsupportedCharacters", resourceCulture);
            }
        }

        internal static string stLogger2ItemExceedsCharacterLimit {
            get {
                return ResourceManager.GetString("stLogger2ItemExceedsCharacterLimit", resourceCulture);
            }
        }

        internal static string stLogger2ItemExceedsDecimalPlaceLimit {
            get {
                return ResourceManager.GetString("stLogger2ItemExceedsDecimalPlaceLimit", resourceCulture);
            }
        }

        internal static string stLogger2ItemIsEmpty {
            get {
                return ResourceManager.GetString("stLogger2ItemIsEmpty", resourceCulture);
            }
        }

        internal static string stLogger2ItemIsNotADecimal {
            get {
                return ResourceManager.GetString("stLogger2ItemIsNotADecimal", resourceCulture);
            }
        }

        internal static string stLogger2ItemIsNotAGUID {
            get {
                return ResourceManager.GetString("stLogger2ItemIsNotAGUID", resourceCulture);
            }
        }

        internal static string stLogger2ItemIsNotAnInteger {
            get {
                return ResourceManager.GetString("stLogger2ItemIsNotAnInteger", resourceCulture);
            }
        }

        internal static string stLogger2ItemIsNotAnUnsignedInteger {
            get {
                return ResourceManager.GetString("stLogger2ItemIsNotAnUnsignedInteger", resourceCulture);
            }
        }

        internal static string stLogger2ItemIsNotAValidHexNumber {
            get {
                return ResourceManager.GetString("stLogger2ItemIsNotAValidHexNumber", resourceCulture);
            }
        }

        internal static string stLogger2ItemMustBeExactNumberOfCharacters {
            get {
                return ResourceManager.GetString("stLogger2ItemMustBeExactNumberOfCharacters", resourceCulture);
            }
        }

        internal static string stLogger2ItemMustBeInTheRange {
            get {
                return ResourceManager.GetString("stLogger2ItemMustBeInTheRange", resourceCulture);
            }
        }

        internal static string stLogger2Lat {
            get {
                return ResourceManager.GetString("stLogger2Lat", resourceCulture);
            }
        }

        internal static string stLogger2Line1 {
            get {
                return ResourceManager.GetString("stLogger2Line1", resourceCulture);
            }
        }

        internal static string stLogger2Line2 {
            get {
                return ResourceManager.GetString("stLogger2Line2", resourceCulture);
            }
        }

        internal static string stLogger2Location {
            get {
                return ResourceManager.GetString("stLogger2Location", resourceCulture);
            }
        }

        internal static string stLogger2LoggerExceedsGoodDetonatorLimit {
            get {
                return ResourceManager.GetString("stLogger2LoggerExceedsGoodDetonatorLimit", resourceCulture);
            }
        }

        internal static string stLogger2LoggerExceedsTotalDetonatorLimit {
            get {
                return ResourceManager.GetString("stLogger2LoggerExceedsTotalDetonatorLimit", resourceCulture);
            }
        }

        internal static string stLogger2LogModeMustBeSP5 {
            get {
                return ResourceManager.GetString("stLogger2LogModeMustBeSP5", resourceCulture);
            }
        }

        internal static string stLogger2Long {
            get {
                return ResourceManager.GetString("stLogger2Long", resourceCulture);
            }
        }

        internal static string stLogger2Mine {
            get {
                return ResourceManager.GetString("stLogger2Mine", resourceCulture);
            }
        }

        internal static string stLogger2Name {
            get {
                return ResourceManager.GetString("stLogger2Name", resourceCulture);
            }
        }

        internal static string stLogger2NotSupported {
            get {
                return ResourceManager.GetString("stLogger2NotSupported", resourceCulture);
            }
        }

        internal static string stLogger2OneOrMoreBlastersMustBeDefined {
            get {
                return ResourceManager.GetString("stLogger2OneOrMoreBlastersMustBeDefined", resourceCulture);
            }
        }

        internal static string stLogger2OneOrMoreHoleTypesMustBeDefined {
            get {
                return ResourceManager.GetString("stLogger2OneOrMoreHoleTypesMustBeDefined", resourceCulture);
            }
        }

        internal static string stLogger2Pattern {
            get {
                return ResourceManager.GetString("stLogger2Pattern", resourceCulture);
            }
        }

        internal static string stLogger2RimId {
            get {
                return ResourceManager.GetString("stLogger2RimId", resourceCulture);
            }
        }

        internal static string stLogger2Root {
            get {
                return ResourceManager.GetString("stLogger2Root", resourceCulture);
            }
        }

        internal static string stLogger2Status {
            get {
                return ResourceManager.GetString("stLogger2Status", resourceCulture);
            }
        }

        internal static string stLogger2Title {
            get {
                return ResourceManager.GetString("stLogger2Title", resourceCulture);
            }
        }

        internal static string stLogger2UnexpectedBlastElementFound {
            get {
                return ResourceManager.GetString("stLogger2UnexpectedBlastElementFound", resourceCulture);
            }
        }

        internal static string stLogger2UnexpectedLogParamsElementFound {
            get {
                return ResourceManager.GetString("stLogger2UnexpectedLogParamsElementFound", resourceCulture);
            }
        }

        internal static string stLogger2UUID {
            get {
                return ResourceManager.GetString("stLogger2UUID", resourceCulture);
            }
        }

        internal static string stLoggerBadSignature {
            get {
                return ResourceManager.GetString("stLoggerBadSignature", resourceCulture);
            }
        }

        internal static string stLoggerComError {
            get {
                return ResourceManager.GetString("stLoggerComError", resourceCulture);
            }
        }

        internal static string stLoggerData {
            get {
                return ResourceManager.GetString("stLoggerData", resourceCulture);
            }
        }

        internal static string stLoggerExportError {
            get {
                return ResourceManager.GetString("stLoggerExportError", resourceCulture);
            }
        }

        internal static string stLoggerFileExportError {
            get {
                return ResourceManager.GetString("stLoggerFileExportError", resourceCulture);
            }
        }

        internal static string stLoggerFingerprint {
            get {
                return ResourceManager.GetString("stLoggerFingerprint", resourceCulture);
            }
        }

        internal static string stLoggerImportError {
            get {
                return ResourceManager.GetString("stLoggerImportError", resourceCulture);
            }
        }

        internal static string stLoggerName {
            get {
                return ResourceManager.GetString("stLoggerName", resourceCulture);
            }
        }

        internal static string stLoggerNotAvail {
            get {
                return ResourceManager.GetString("stLoggerNotAvail", resourceCulture);
            }
        }

        internal static string stLoggerNotLogger2 {
            get {
                return ResourceManager.GetString("stLoggerNotLogger2", resourceCulture);
            }
        }

        internal static string stLoggerReadError {
            get {
                return ResourceManager.GetString("stLoggerReadError", resourceCulture);
            }
        }

        internal static string stLoggerReport {
            get {
                return ResourceManager.GetString("stLoggerReport", resourceCulture);
            }
        }

        internal static string stLoggerTimeOut {
            get {
                return ResourceManager.GetString("stLoggerTimeOut", resourceCulture);
            }
        }

        internal static string stLoggerWriteError {
            get {
                return ResourceManager.GetString("stLoggerWriteError", resourceCulture);
            }
        }

        internal static string stLoginError {
            get {
                return ResourceManager.GetString("stLoginError", resourceCulture);
            }
        }

        internal static string stLogoutFailed {
            get {
                return ResourceManager.GetString("stLogoutFailed", resourceCulture);
            }
        }

        internal static string stLogWarning {
            get {
                return ResourceManager.GetString("stLogWarning", resourceCulture);
            }
        }

        internal static string stLogWarnToMany {
            get {
                return ResourceManager.GetString("stLogWarnToMany", resourceCulture);
            }
        }

        internal static string stLogWarnToManyLogged {
            get {
                return ResourceManager.GetString("stLogWarnToManyLogged", resourceCulture);
            }
        }

        internal static string stLogWarnTooLongDelay {
            get {
                return ResourceManager.GetString("stLogWarnTooLongDelay", resourceCulture);
            }
        }

        internal static string stLogWarnTooManyInHole {
            get {
                return ResourceManager.GetString("stLogWarnTooManyInHole", resourceCulture);
            }
        }

        internal static string stLowerResults {
            get {
                return ResourceManager.GetString("stLowerResults", resourceCulture);
            }
        }

        internal static string stLowerThreshold {
            get {
                return ResourceManager.GetString("stLowerThreshold", resourceCulture);
            }
        }

        internal static string stMainBaselineName {
            get {
                return ResourceManager.GetString("stMainBaselineName", resourceCulture);
            }
        }

        internal static string stMakeClearanceZone {
            get {
                return ResourceManager.GetString("stMakeClearanceZone", resourceCulture);
            }
        }

        internal static string stManual {
            get {
                return ResourceManager.GetString("stManual", resourceCulture);
            }
        }

        internal static string stManualHoleNotCleared {
            get {
                return ResourceManager.GetString("stManualHoleNotCleared", resourceCulture);
            }
        }

        internal static string stManualInterval {
            get {
                return ResourceManager.GetString("stManualInterval", resourceCulture);
            }
        }

        internal static string stManualLoading {
            get {
                return ResourceManager.GetString("stManualLoading", resourceCulture);
            }
        }

        internal static string stMapHoleTypes {
            get {
                return ResourceManager.GetString("stMapHoleTypes", resourceCulture);
            }
        }

        internal static string stMapMaterialTypes {
            get {
                return ResourceManager.GetString("stMapMaterialTypes", resourceCulture);
            }
        }

        internal static string stMarkoutDiscardChanges {
            get {
                return ResourceManager.GetString("stMarkoutDiscardChanges", resourceCulture);
            }
        }

        internal static string stMarkoutLayerArea {
            get {
                return ResourceManager.GetString("stMarkoutLayerArea", resourceCulture);
            }
        }

        internal static string stMarkoutLayerGroup {
            get {
                return ResourceManager.GetString("stMarkoutLayerGroup", resourceCulture);
            }
        }

        internal static string stMarkoutLayerHoleData {
            get {
                return ResourceManager.GetString("stMarkoutLayerHoleData", resourceCulture);
            }
        }

        internal static string stMarkoutLayerMeasurements {
            get {
                return ResourceManager.GetString("stMarkoutLayerMeasurements", resourceCulture);
            }
        }

        internal static string stMarkoutLayerRectangle {
            get {
                return ResourceManager.GetString("stMarkoutLayerRectangle", resourceCulture);
            }
        }

        internal static string stMarkoutOnCancel {
            get {
                return ResourceManager.GetString("stMarkoutOnCancel", resourceCulture);
            }
        }

        internal static string stMarkoutOverview {
            get {
                return ResourceManager.GetString("stMarkoutOverview", resourceCulture);
            }
        }

        internal static string stMarkoutSaveChanges {
            get {
                return ResourceManager.GetString("stMarkoutSaveChanges", resourceCulture);
            }
        }

        internal static string stMarkoutTool {
            get {
                return ResourceManager.GetString("stMarkoutTool", resourceCulture);
            }
        }

        internal static string stMarkoutToolHint {
            get {
                return ResourceManager.GetString("stMarkoutToolHint", resourceCulture);
            }
        }

        internal static string stMarkoutToolTransaction {
            get {
                return ResourceManager.GetString("stMarkoutToolTransaction", resourceCulture);
            }
        }

        internal static string stMass {
            get {
                return ResourceManager.GetString("stMass", resourceCulture);
            }
        }

        internal static string stMatBoundCross {
            get {
                return ResourceManager.GetString("stMatBoundCross", resourceCulture);
            }
        }

        internal static string stMatTypeHistory {
            get {
                return ResourceManager.GetString("stMatTypeHistory", resourceCulture);
            }
        }

        internal static string stMaxDelayExceeded {
            get {
                return ResourceManager.GetString("stMaxDelayExceeded", resourceCulture);
            }
        }

        internal static string stMaxDelayExceeded1 {
            get {
                return ResourceManager.GetString("stMaxDelayExceeded1", resourceCulture);
            }
        }

        internal static string stMaxDelayExceeded2 {
            get {
                return ResourceManager.GetString("stMaxDelayExceeded2", resourceCulture);
            }
        }

        internal static string stMC3Downloading {
            get {
                return ResourceManager.GetString("stMC3Downloading", resourceCulture);
            }
        }

        internal static string stMC3ExportNotFound {
            get {
                return ResourceManager.GetString("stMC3ExportNotFound", resourceCulture);
            }
        }

        internal static string stMC3ImportNotFound {
            get {
                return ResourceManager.GetString("stMC3ImportNotFound", resourceCulture);
            }
        }

        internal static string stMC3LogFileNotFound {
            get {
                return ResourceManager.GetString("stMC3LogFileNotFound", resourceCulture);
            }
        }

        internal static string stMC3Uploading {
            get {
                return ResourceManager.GetString("stMC3Uploading", resourceCulture);
            }
        }

        internal static string stMean {
            get {
                return ResourceManager.GetString("stMean", resourceCulture);
            }
        }

        internal static string stMergeHoleInfo1 {
            get {
                return ResourceManager.GetString("stMergeHoleInfo1", resourceCulture);
            }
        }

        internal static string stMergeHoleInfo2 {
            get {
                return ResourceManager.GetString("stMergeHoleInfo2", resourceCulture);
            }
        }

        internal static string stMergeHoleTool {
            get {
                return ResourceManager.GetString("stMergeHoleTool", resourceCulture);
            }
        }

        internal static string stMergeHoleToolHint {
            get {
                return ResourceManager.GetString("stMergeHoleToolHint", resourceCulture);
            }
        }

        internal static string stMergeZoneAverageArea {
            get {
                return ResourceManager.GetString("stMergeZoneAverageArea", resourceCulture);
            }
        }

        internal static string stMergeZoneCalculationError {
            get {
                return ResourceManager.GetString("stMergeZoneCalculationError", resourceCulture);
            }
        }

        internal static string stMergeZoneCaption {
            get {
                return ResourceManager.GetString("stMergeZoneCaption", resourceCulture);
            }
        }

        internal static string stMergeZoneChanges {
            get {
                return ResourceManager.GetString("stMergeZoneChanges", resourceCulture);
            }
        }

        internal static string stMergeZoneCloseWindow {
            get {
                return ResourceManager.GetString("stMergeZoneCloseWindow", resourceCulture);
            }
        }

        internal static string stMergeZoneDisplay1 {
            get {
                return ResourceManager.GetString("stMergeZoneDisplay1", resourceCulture);
            }
        }

        internal static string stMergeZoneDisplay2 {
            get {
                return ResourceManager.GetString("stMergeZoneDisplay2", resourceCulture);
            }
        }

        internal static string stMergeZoneDisplay3 {
            get {
                return ResourceManager.GetString("stMergeZoneDisplay3", resourceCulture);
            }
        }

        internal static string stMergeZoneDisplay4 {
            get {
                return ResourceManager.GetString("stMergeZoneDisplay4", resourceCulture);
            }
        }

        internal static string stMergeZoneExceededIterations {
            get {
                return ResourceManager.GetString("stMergeZoneExceededIterations", resourceCulture);
            }
        }

        internal static string stMergeZoneLayerBlastBounds {
            get {
                return ResourceManager.GetString("stMergeZoneLayerBlastBounds", resourceCulture);
            }
        }

        internal static string stMergeZoneLayerDelaunay {
            get {
                return ResourceManager.GetString("stMergeZoneLayerDelaunay", resourceCulture);
            }
        }

        internal static string stMergeZoneLayerGroup {
            get {
                return ResourceManager.GetString("stMergeZoneLayerGroup", resourceCulture);
            }
        }

        internal static string stMergeZoneLayerHoles {
            get {
                return ResourceManager.GetString("stMergeZoneLayerHoles", resourceCulture);
            }
        }

        internal static string stMergeZoneLayerLines {
            get {
                return ResourceManager.GetString("stMergeZoneLayerLines", resourceCulture);
            }
        }

        internal static string stMergeZoneLayerPolylines {
            get {
                return ResourceManager.GetString("stMergeZoneLayerPolylines", resourceCulture);
            }
        }

        internal static string stMergeZoneMaximumArea {
            get {
                return ResourceManager.GetString("stMergeZoneMaximumArea", resourceCulture);
            }
        }

        internal static string stMergeZoneMinimumArea {
            get {
                return ResourceManager.GetString("stMergeZoneMinimumArea", resourceCulture);
            }
        }

        internal static string stMergeZoneNoHoles {
            get {
                return ResourceManager.GetString("stMergeZoneNoHoles", resourceCulture);
            }
        }

        internal static string stMergeZoneNoMetrics {
            get {
                return ResourceManager.GetString("stMergeZoneNoMetrics", resourceCulture);
            }
        }

        internal static string stMergeZoneNoPolygon {
            get {
                return ResourceManager.GetString("stMergeZoneNoPolygon", resourceCulture);
            }
        }

        internal static string stMergeZoneNoPolyline {
            get {
                return ResourceManager.GetString("stMergeZoneNoPolyline", resourceCulture);
            }
        }

        internal static string stMergeZoneNoUnlockedHoles {
            get {
                return ResourceManager.GetString("stMergeZoneNoUnlockedHoles", resourceCulture);
            }
        }

        internal static string stMergeZoneResidual {
            get {
                return ResourceManager.GetString("stMergeZoneResidual", resourceCulture);
            }
        }

        internal static string stMergeZoneSelectTool {
            get {
                return ResourceManager.GetString("stMergeZoneSelectTool", resourceCulture);
            }
        }

        internal static string stMergeZoneSelectToolHint {
            get {
                return ResourceManager.GetString("stMergeZoneSelectToolHint", resourceCulture);
            }
        }

        internal static string stMergeZoneUnlockedHolesOutside {
            get {
                return ResourceManager.GetString("stMergeZoneUnlockedHolesOutside", resourceCulture);
            }
        }

        internal static string stMergeZoneValidationError {
            get {
                return ResourceManager.GetString("stMergeZoneValidationError", resourceCulture);
            }
        }

        internal static string stMergeZoneViewReportHeading {
            get {
                return ResourceManager.GetString("stMergeZoneViewReportHeading", resourceCulture);
            }
        }

        internal static string stMeshSize {
            get {
                return ResourceManager.GetString("stMeshSize", resourceCulture);
            }
        }

        internal static string stMeshSizeImp {
            get {
                return ResourceManager.GetString("stMeshSizeImp", resourceCulture);
            }
        }

        internal static string stMetric {
            get {
                return ResourceManager.GetString("stMetric", resourceCulture);
            }
        }

        internal static string stMIC {
            get {
                return ResourceManager.GetString("stMIC", resourceCulture);
            }
        }

        internal static string stMICAir {
            get {
                return ResourceManager.GetString("stMICAir", resourceCulture);
            }
        }

        internal static string stMicrosoftExcelFiles {
            get {
                return ResourceManager.GetString("stMicrosoftExcelFiles", resourceCulture);
            }
        }

        internal static string stMine {
            get {
                return ResourceManager.GetString("stMine", resourceCulture);
            }
        }

        internal static string stMineSightHoles {
            get {
                return ResourceManager.GetString("stMineSightHoles", resourceCulture);
            }
        }

        internal static string stMinimumDesignDiameter {
            get {
                return ResourceManager.GetString("stMinimumDesignDiameter", resourceCulture);
            }
        }

        internal static string stMinimumDrillDiameter {
            get {
                return ResourceManager.GetString("stMinimumDrillDiameter", resourceCulture);
            }
        }

        internal static string stMisfire {
            get {
                return ResourceManager.GetString("stMisfire", resourceCulture);
            }
        }

        internal static string stMissingDesignDiameter {
            get {
                return ResourceManager.GetString("stMissingDesignDiameter", resourceCulture);
            }
        }

        internal static string stMissingDet {
            get {
                return ResourceManager.GetString("stMissingDet", resourceCulture);
            }
        }

        internal static string stMixed {
            get {
                return ResourceManager.GetString("stMixed", resourceCulture);
            }
        }

        internal static string stMixedEBSWarn {
            get {
                return ResourceManager.GetString("stMixedEBSWarn", resourceCulture);
            }
        }

        internal static string stMixedHoleStates {
            get {
                return ResourceManager.GetString("stMixedHoleStates", resourceCulture);
            }
        }

        internal static string stMonitorPoint {
            get {
                return ResourceManager.GetString("stMonitorPoint", resourceCulture);
            }
        }

        internal static string stMonitorPointMissingData {
            get {
                return ResourceManager.GetString("stMonitorPointMissingData", resourceCulture);
            }
        }

        internal static string stMonitorPointSeedInG {
            get {
                return ResourceManager.GetString("stMonitorPointSeedInG", resourceCulture);
            }
        }

        internal static string stMonitorPointTool {
            get {
                return ResourceManager.GetString("stMonitorPointTool", resourceCulture);
            }
        }

        internal static string stMonitorPointToolHint {
            get {
                return ResourceManager.GetString("stMonitorPointToolHint", resourceCulture);
            }
        }

        internal static string stMonPtMSDResult1 {
            get {
                return ResourceManager.GetString("stMonPtMSDResult1", resourceCulture);
            }
        }

        internal static string stMonPtMSDResult2 {
            get {
                return ResourceManager.GetString("stMonPtMSDResult2", resourceCulture);
            }
        }

        internal static string stMonPtMSDResult3 {
            get {
                return ResourceManager.GetString("stMonPtMSDResult3", resourceCulture);
            }
        }

        internal static string stMonPtMSDResult4 {
            get {
                return ResourceManager.GetString("stMonPtMSDResult4", resourceCulture);
            }
        }

        internal static string stMoreInformationHeader {
            get {
                return ResourceManager.GetString("stMoreInformationHeader", resourceCulture);
            }
        }
    }
}
