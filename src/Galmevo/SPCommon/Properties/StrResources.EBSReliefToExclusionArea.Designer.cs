namespace Galmevo.SPCommon.Properties {
    internal partial class StrResources {
        
        internal static string stEditEBSTimingLineRelief {
            get {
                return ResourceManager.GetString("stEditEBSTimingLineRelief", resourceCulture);
            }
        }
        
        internal static string stEditGroupBaselines {
            get {
                return ResourceManager.GetString("stEditGroupBaselines", resourceCulture);
            }
        }
        
        internal static string stEditGroupConnPoints {
            get {
                return ResourceManager.GetString("stEditGroupConnPoints", resourceCulture);
            }
        }
        
        internal static string stEditGroupGradePegs {
            get {
                return ResourceManager.GetString("stEditGroupGradePegs", resourceCulture);
            }
        }
        
        internal static string stEditGroupHoles {
            get {
                return ResourceManager.GetString("stEditGroupHoles", resourceCulture);
            }
        }
        
        internal static string stEditGroupMonitorPoints {
            get {
                return ResourceManager.GetString("stEditGroupMonitorPoints", resourceCulture);
            }
        }
        
        internal static string stEditGroupRows {
            get {
                return ResourceManager.GetString("stEditGroupRows", resourceCulture);
            }
        }
        
        internal static string stEditGroupSections {
            get {
                return ResourceManager.GetString("stEditGroupSections", resourceCulture);
            }
        }
        
        internal static string stEditGroupStations {
            get {
                return ResourceManager.GetString("stEditGroupStations", resourceCulture);
            }
        }
        
        internal static string stEditHole {
            get {
                return ResourceManager.GetString("stEditHole", resourceCulture);
            }
        }
        
        internal static string stEditingHoleGroup {
            get {
                return ResourceManager.GetString("stEditingHoleGroup", resourceCulture);
            }
        }
        
        internal static string stEditIntercepts {
            get {
                return ResourceManager.GetString("stEditIntercepts", resourceCulture);
            }
        }
        
        internal static string stEditLeftMarker {
            get {
                return ResourceManager.GetString("stEditLeftMarker", resourceCulture);
            }
        }
        
        internal static string stEditLoading {
            get {
                return ResourceManager.GetString("stEditLoading", resourceCulture);
            }
        }
        
        internal static string stEditMonitorPointFileError {
            get {
                return ResourceManager.GetString("stEditMonitorPointFileError", resourceCulture);
            }
        }
        
        internal static string stEditMonitorPointNoSeed {
            get {
                return ResourceManager.GetString("stEditMonitorPointNoSeed", resourceCulture);
            }
        }
        
        internal static string stEditMonitorPointSeedPoints {
            get {
                return ResourceManager.GetString("stEditMonitorPointSeedPoints", resourceCulture);
            }
        }
        
        internal static string stEditMonitorPointSelectPoint {
            get {
                return ResourceManager.GetString("stEditMonitorPointSelectPoint", resourceCulture);
            }
        }
        
        internal static string stEditPrintLogos {
            get {
                return ResourceManager.GetString("stEditPrintLogos", resourceCulture);
            }
        }
        
        internal static string stEditPrintTitles {
            get {
                return ResourceManager.GetString("stEditPrintTitles", resourceCulture);
            }
        }
        
        internal static string stEditReportProperties {
            get {
                return ResourceManager.GetString("stEditReportProperties", resourceCulture);
            }
        }
        
        internal static string stEditRightMarker {
            get {
                return ResourceManager.GetString("stEditRightMarker", resourceCulture);
            }
        }
        
        internal static string stEditRow {
            get {
                return ResourceManager.GetString("stEditRow", resourceCulture);
            }
        }
        
        internal static string stEditSectionDuplicatesAdded {
            get {
                return ResourceManager.GetString("stEditSectionDuplicatesAdded", resourceCulture);
            }
        }
        
        internal static string stEditUserSettings {
            get {
                return ResourceManager.GetString("stEditUserSettings", resourceCulture);
            }
        }
        
        internal static string stElevation {
            get {
                return ResourceManager.GetString("stElevation", resourceCulture);
            }
        }
        
        internal static string stElevationHeatmap {
            get {
                return ResourceManager.GetString("stElevationHeatmap", resourceCulture);
            }
        }
        
        internal static string stElevationShort {
            get {
                return ResourceManager.GetString("stElevationShort", resourceCulture);
            }
        }
        
        internal static string stElsBackfill {
            get {
                return ResourceManager.GetString("stElsBackfill", resourceCulture);
            }
        }
        
        internal static string stElsDeckContents {
            get {
                return ResourceManager.GetString("stElsDeckContents", resourceCulture);
            }
        }
        
        internal static string stElsDeckLength {
            get {
                return ResourceManager.GetString("stElsDeckLength", resourceCulture);
            }
        }
        
        internal static string stElsDeckWeight {
            get {
                return ResourceManager.GetString("stElsDeckWeight", resourceCulture);
            }
        }
        
        internal static string stElsHorizon {
            get {
                return ResourceManager.GetString("stElsHorizon", resourceCulture);
            }
        }
        
        internal static string stElsId {
            get {
                return ResourceManager.GetString("stElsId", resourceCulture);
            }
        }
        
        internal static string stElsLength {
            get {
                return ResourceManager.GetString("stElsLength", resourceCulture);
            }
        }
        
        internal static string stElsStemming {
            get {
                return ResourceManager.GetString("stElsStemming", resourceCulture);
            }
        }
        
        internal static string stEmpty {
            get {
                return ResourceManager.GetString("stEmpty", resourceCulture);
            }
        }
        
        internal static string stEmptyhole {
            get {
                return ResourceManager.GetString("stEmptyhole", resourceCulture);
            }
        }
        
        internal static string stEmptyHoles {
            get {
                return ResourceManager.GetString("stEmptyHoles", resourceCulture);
            }
        }
        
        internal static string stEnable {
            get {
                return ResourceManager.GetString("stEnable", resourceCulture);
            }
        }
        
        internal static string stEncoderData {
            get {
                return ResourceManager.GetString("stEncoderData", resourceCulture);
            }
        }
        
        internal static string stEncoderNotWebGenEncoder {
            get {
                return ResourceManager.GetString("stEncoderNotWebGenEncoder", resourceCulture);
            }
        }
        
        internal static string stEncoderPathTool {
            get {
                return ResourceManager.GetString("stEncoderPathTool", resourceCulture);
            }
        }
        
        internal static string stEncoderReport {
            get {
                return ResourceManager.GetString("stEncoderReport", resourceCulture);
            }
        }
        
        internal static string stEncoderType {
            get {
                return ResourceManager.GetString("stEncoderType", resourceCulture);
            }
        }
        
        internal static string stEncoderTypeFieldLabel {
            get {
                return ResourceManager.GetString("stEncoderTypeFieldLabel", resourceCulture);
            }
        }
        
        internal static string stEncodingPathTool {
            get {
                return ResourceManager.GetString("stEncodingPathTool", resourceCulture);
            }
        }
        
        internal static string stEncodingPathToolHint {
            get {
                return ResourceManager.GetString("stEncodingPathToolHint", resourceCulture);
            }
        }
        
        internal static string stEncSeqSplit {
            get {
                return ResourceManager.GetString("stEncSeqSplit", resourceCulture);
            }
        }
        
        internal static string stEndEBSTimingLineTool {
            get {
                return ResourceManager.GetString("stEndEBSTimingLineTool", resourceCulture);
            }
        }
        
        internal static string stEndPath {
            get {
                return ResourceManager.GetString("stEndPath", resourceCulture);
            }
        }
        
        internal static string stEndTie {
            get {
                return ResourceManager.GetString("stEndTie", resourceCulture);
            }
        }
        
        internal static string stEnterHoleComment {
            get {
                return ResourceManager.GetString("stEnterHoleComment", resourceCulture);
            }
        }
        
        internal static string stEnterHoleComment1 {
            get {
                return ResourceManager.GetString("stEnterHoleComment1", resourceCulture);
            }
        }
        
        internal static string stEnterHoleCommentCaption {
            get {
                return ResourceManager.GetString("stEnterHoleCommentCaption", resourceCulture);
            }
        }
        
        internal static string stEnterLayerName {
            get {
                return ResourceManager.GetString("stEnterLayerName", resourceCulture);
            }
        }
        
        internal static string stEnterLoadingFactor {
            get {
                return ResourceManager.GetString("stEnterLoadingFactor", resourceCulture);
            }
        }
        
        internal static string stEnterName {
            get {
                return ResourceManager.GetString("stEnterName", resourceCulture);
            }
        }
        
        internal static string stEnvChXLab {
            get {
                return ResourceManager.GetString("stEnvChXLab", resourceCulture);
            }
        }
        
        internal static string stEnvironmentalModellingContourRangeExcludesSomeData {
            get {
                return ResourceManager.GetString("stEnvironmentalModellingContourRangeExcludesSomeData", resourceCulture);
            }
        }
        
        internal static string stEnvPPVXLab {
            get {
                return ResourceManager.GetString("stEnvPPVXLab", resourceCulture);
            }
        }
        
        internal static string stEnvWghtXLab {
            get {
                return ResourceManager.GetString("stEnvWghtXLab", resourceCulture);
            }
        }
        
        internal static string stEquipmentName {
            get {
                return ResourceManager.GetString("stEquipmentName", resourceCulture);
            }
        }
        
        internal static string stErrNoPointsToMove {
            get {
                return ResourceManager.GetString("stErrNoPointsToMove", resourceCulture);
            }
        }
        
        internal static string stError {
            get {
                return ResourceManager.GetString("stError", resourceCulture);
            }
        }
        
        internal static string stErrorAuthent {
            get {
                return ResourceManager.GetString("stErrorAuthent", resourceCulture);
            }
        }
        
        internal static string stErrorDuringPrinting {
            get {
                return ResourceManager.GetString("stErrorDuringPrinting", resourceCulture);
            }
        }
        
        internal static string stErrorLicList {
            get {
                return ResourceManager.GetString("stErrorLicList", resourceCulture);
            }
        }
        
        internal static string stErrorOccurredDrawingHoleLegend {
            get {
                return ResourceManager.GetString("stErrorOccurredDrawingHoleLegend", resourceCulture);
            }
        }
        
        internal static string stErrorOccurredDrawingHoleStateLegend {
            get {
                return ResourceManager.GetString("stErrorOccurredDrawingHoleStateLegend", resourceCulture);
            }
        }
        
        internal static string stErrorOccurredDrawingTieLegend {
            get {
                return ResourceManager.GetString("stErrorOccurredDrawingTieLegend", resourceCulture);
            }
        }
        
        internal static string stErrorSignin {
            get {
                return ResourceManager.GetString("stErrorSignin", resourceCulture);
            }
        }
        
        internal static string stErrprLicList {
            get {
                return ResourceManager.GetString("stErrprLicList", resourceCulture);
            }
        }
        
        internal static string stErrSelChangeGolddet {
            get {
                return ResourceManager.GetString("stErrSelChangeGolddet", resourceCulture);
            }
        }
        
        internal static string stExcelError1 {
            get {
                return ResourceManager.GetString("stExcelError1", resourceCulture);
            }
        }
        
        internal static string stExcelException {
            get {
                return ResourceManager.GetString("stExcelException", resourceCulture);
            }
        }
        
        internal static string stExcelFileType {
            get {
                return ResourceManager.GetString("stExcelFileType", resourceCulture);
            }
        }
        
        internal static string stExcelHeading0 {
            get {
                return ResourceManager.GetString("stExcelHeading0", resourceCulture);
            }
        }
        
        internal static string stExcelHeading1 {
            get {
                return ResourceManager.GetString("stExcelHeading1", resourceCulture);
            }
        }
        
        internal static string stExcelHeading2 {
            get {
                return ResourceManager.GetString("stExcelHeading2", resourceCulture);
            }
        }
        
        internal static string stExcelHeading3 {
            get {
                return ResourceManager.GetString("stExcelHeading3", resourceCulture);
            }
        }
        
        internal static string stExcelHeading4 {
            get {
                return ResourceManager.GetString("stExcelHeading4", resourceCulture);
            }
        }
        
        internal static string stExcelHeading5 {
            get {
                return ResourceManager.GetString("stExcelHeading5", resourceCulture);
            }
        }
        
        internal static string stExcelReport1 {
            get {
                return ResourceManager.GetString("stExcelReport1", resourceCulture);
            }
        }
        
        internal static string stExcelReport2 {
            get {
                return ResourceManager.GetString("stExcelReport2", resourceCulture);
            }
        }
        
        internal static string stExcelReport3 {
            get {
                return ResourceManager.GetString("stExcelReport3", resourceCulture);
            }
        }
        
        internal static string stExcelReport4 {
            get {
                return ResourceManager.GetString("stExcelReport4", resourceCulture);
            }
        }
        
        internal static string stExcelWorksheet {
            get {
                return ResourceManager.GetString("stExcelWorksheet", resourceCulture);
            }
        }
        
        internal static string stExceptCollarCloser {
            get {
                return ResourceManager.GetString("stExceptCollarCloser", resourceCulture);
            }
        }
        
        internal static string stExceptCollarProximity {
            get {
                return ResourceManager.GetString("stExceptCollarProximity", resourceCulture);
            }
        }
        
        internal static string stExceptCosmosAllHoleStates {
            get {
                return ResourceManager.GetString("stExceptCosmosAllHoleStates", resourceCulture);
            }
        }
        
        internal static string stExceptCosmosHoleStates1 {
            get {
                return ResourceManager.GetString("stExceptCosmosHoleStates1", resourceCulture);
            }
        }
        
        internal static string stExceptCosmosHoleStates10 {
            get {
                return ResourceManager.GetString("stExceptCosmosHoleStates10", resourceCulture);
            }
        }
        
        internal static string stExceptCosmosHoleStates11 {
            get {
                return ResourceManager.GetString("stExceptCosmosHoleStates11", resourceCulture);
            }
        }
        
        internal static string stExceptCosmosHoleStates12 {
            get {
                return ResourceManager.GetString("stExceptCosmosHoleStates12", resourceCulture);
            }
        }
        
        internal static string stExceptCosmosHoleStates2 {
            get {
                return ResourceManager.GetString("stExceptCosmosHoleStates2", resourceCulture);
            }
        }
        
        internal static string stExceptCosmosHoleStates3 {
            get {
                return ResourceManager.GetString("stExceptCosmosHoleStates3", resourceCulture);
            }
        }
        
        internal static string stExceptCosmosHoleStates4 {
            get {
                return ResourceManager.GetString("stExceptCosmosHoleStates4", resourceCulture);
            }
        }
        
        internal static string stExceptCosmosHoleStates5 {
            get {
                return ResourceManager.GetString("stExceptCosmosHoleStates5", resourceCulture);
            }
        }
        
        internal static string stExceptCosmosHoleStates6 {
            get {
                return ResourceManager.GetString("stExceptCosmosHoleStates6", resourceCulture);
            }
        }
        
        internal static string stExceptCosmosHoleStates7 {
            get {
                return ResourceManager.GetString("stExceptCosmosHoleStates7", resourceCulture);
            }
        }
        
        internal static string stExceptCosmosHoleStates8 {
            get {
                return ResourceManager.GetString("stExceptCosmosHoleStates8", resourceCulture);
            }
        }
        
        internal static string stExceptCosmosHoleStates9 {
            get {
                return ResourceManager.GetString("stExceptCosmosHoleStates9", resourceCulture);
            }
        }
        
        internal static string stExceptCosmosHoleStatesX1 {
            get {
                return ResourceManager.GetString("stExceptCosmosHoleStatesX1", resourceCulture);
            }
        }
        
        internal static string stExceptCosmosHoleStatesX2 {
            get {
                return ResourceManager.GetString("stExceptCosmosHoleStatesX2", resourceCulture);
            }
        }
        
        internal static string stExceptCosmosHoleStatesX3 {
            get {
                return ResourceManager.GetString("stExceptCosmosHoleStatesX3", resourceCulture);
            }
        }
        
        internal static string stExceptCosmosHoleStatesX4 {
            get {
                return ResourceManager.GetString("stExceptCosmosHoleStatesX4", resourceCulture);
            }
        }
        
        internal static string stExceptCosmosHoleStatesX5 {
            get {
                return ResourceManager.GetString("stExceptCosmosHoleStatesX5", resourceCulture);
            }
        }
        
        internal static string stExceptDistToNearest {
            get {
                return ResourceManager.GetString("stExceptDistToNearest", resourceCulture);
            }
        }
        
        internal static string stExceptDrillAccuracy {
            get {
                return ResourceManager.GetString("stExceptDrillAccuracy", resourceCulture);
            }
        }
        
        internal static string stExceptDrillingBearing {
            get {
                return ResourceManager.GetString("stExceptDrillingBearing", resourceCulture);
            }
        }
        
        internal static string stExceptDrillingCaption1 {
            get {
                return ResourceManager.GetString("stExceptDrillingCaption1", resourceCulture);
            }
        }
        
        internal static string stExceptDrillingCaption2 {
            get {
                return ResourceManager.GetString("stExceptDrillingCaption2", resourceCulture);
            }
        }
        
        internal static string stExceptDrillingCaption3 {
            get {
                return ResourceManager.GetString("stExceptDrillingCaption3", resourceCulture);
            }
        }
        
        internal static string stExceptDrillingCaption4 {
            get {
                return ResourceManager.GetString("stExceptDrillingCaption4", resourceCulture);
            }
        }
        
        internal static string stExceptDrillingDiameter {
            get {
                return ResourceManager.GetString("stExceptDrillingDiameter", resourceCulture);
            }
        }
        
        internal static string stExceptDrillingDrillToMethod {
            get {
                return ResourceManager.GetString("stExceptDrillingDrillToMethod", resourceCulture);
            }
        }
        
        internal static string stExceptDrillingHoleDepth {
            get {
                return ResourceManager.GetString("stExceptDrillingHoleDepth", resourceCulture);
            }
        }
        
        internal static string stExceptDrillingOutsideCollar {
            get {
                return ResourceManager.GetString("stExceptDrillingOutsideCollar", resourceCulture);
            }
        }
        
        internal static string stExceptDrillingOutsideCollarTolerance {
            get {
                return ResourceManager.GetString("stExceptDrillingOutsideCollarTolerance", resourceCulture);
            }
        }
        
        internal static string stExceptDrillingOutsideToe {
            get {
                return ResourceManager.GetString("stExceptDrillingOutsideToe", resourceCulture);
            }
        }
        
        internal static string stExceptDrillingVarianceXY {
            get {
                return ResourceManager.GetString("stExceptDrillingVarianceXY", resourceCulture);
            }
        }
        
        internal static string stExceptDrillingVarianceZ {
            get {
                return ResourceManager.GetString("stExceptDrillingVarianceZ", resourceCulture);
            }
        }
        
        internal static string stExceptEnergyFactor {
            get {
                return ResourceManager.GetString("stExceptEnergyFactor", resourceCulture);
            }
        }
        
        internal static string stExceptHoleType {
            get {
                return ResourceManager.GetString("stExceptHoleType", resourceCulture);
            }
        }
        
        internal static string stExceptionAmountWater {
            get {
                return ResourceManager.GetString("stExceptionAmountWater", resourceCulture);
            }
        }
        
        internal static string stExceptionCount {
            get {
                return ResourceManager.GetString("stExceptionCount", resourceCulture);
            }
        }
        
        internal static string stExceptionDippedHoleDepth {
            get {
                return ResourceManager.GetString("stExceptionDippedHoleDepth", resourceCulture);
            }
        }
        
        internal static string stExceptionDrilledHoleDepth {
            get {
                return ResourceManager.GetString("stExceptionDrilledHoleDepth", resourceCulture);
            }
        }
        
        internal static string stExceptionDrillingAccuracyBackfill {
            get {
                return ResourceManager.GetString("stExceptionDrillingAccuracyBackfill", resourceCulture);
            }
        }
        
        internal static string stExceptionDrillingAccuracyOver {
            get {
                return ResourceManager.GetString("stExceptionDrillingAccuracyOver", resourceCulture);
            }
        }
        
        internal static string stExceptionDrillingAccuracyRedrill {
            get {
                return ResourceManager.GetString("stExceptionDrillingAccuracyRedrill", resourceCulture);
            }
        }
        
        internal static string stExceptionDrillingAccuracyUnder {
            get {
                return ResourceManager.GetString("stExceptionDrillingAccuracyUnder", resourceCulture);
            }
        }
        
        internal static string stExceptionDrillingAccuracyWithin {
            get {
                return ResourceManager.GetString("stExceptionDrillingAccuracyWithin", resourceCulture);
            }
        }
        
        internal static string stExceptionDrillingBackfill {
            get {
                return ResourceManager.GetString("stExceptionDrillingBackfill", resourceCulture);
            }
        }
        
        internal static string stExceptionDrillingHoleDepthCompliant {
            get {
                return ResourceManager.GetString("stExceptionDrillingHoleDepthCompliant", resourceCulture);
            }
        }
        
        internal static string stExceptionDrillingHoleDepthOutside {
            get {
                return ResourceManager.GetString("stExceptionDrillingHoleDepthOutside", resourceCulture);
            }
        }
        
        internal static string stExceptionDrillingOverdrilled {
            get {
                return ResourceManager.GetString("stExceptionDrillingOverdrilled", resourceCulture);
            }
        }
        
        internal static string stExceptionDrillingRedrill {
            get {
                return ResourceManager.GetString("stExceptionDrillingRedrill", resourceCulture);
            }
        }
        
        internal static string stExceptionDrillingUnderdrilled {
            get {
                return ResourceManager.GetString("stExceptionDrillingUnderdrilled", resourceCulture);
            }
        }
        
        internal static string stExceptionDrillingWithinTol {
            get {
                return ResourceManager.GetString("stExceptionDrillingWithinTol", resourceCulture);
            }
        }
        
        internal static string stExceptionFullWater {
            get {
                return ResourceManager.GetString("stExceptionFullWater", resourceCulture);
            }
        }
        
        internal static string stExceptionHoleCountTotal {
            get {
                return ResourceManager.GetString("stExceptionHoleCountTotal", resourceCulture);
            }
        }
        
        internal static string stExceptionHoleTemperature {
            get {
                return ResourceManager.GetString("stExceptionHoleTemperature", resourceCulture);
            }
        }
        
        internal static string stExceptionLoadingAccuracyComment {
            get {
                return ResourceManager.GetString("stExceptionLoadingAccuracyComment", resourceCulture);
            }
        }
        
        internal static string stExceptionLoadingAccuracyNotIncluded {
            get {
                return ResourceManager.GetString("stExceptionLoadingAccuracyNotIncluded", resourceCulture);
            }
        }
        
        internal static string stExceptionLoadingAccuracyOver {
            get {
                return ResourceManager.GetString("stExceptionLoadingAccuracyOver", resourceCulture);
            }
        }
        
        internal static string stExceptionLoadingAccuracyUnder {
            get {
                return ResourceManager.GetString("stExceptionLoadingAccuracyUnder", resourceCulture);
            }
        }
        
        internal static string stExceptionLoadingAccuracyWithin {
            get {
                return ResourceManager.GetString("stExceptionLoadingAccuracyWithin", resourceCulture);
            }
        }
        
        internal static string stExceptionLoadingComment {
            get {
                return ResourceManager.GetString("stExceptionLoadingComment", resourceCulture);
            }
        }
        
        internal static string stExceptionLoadingOver {
            get {
                return ResourceManager.GetString("stExceptionLoadingOver", resourceCulture);
            }
        }
        
        internal static string stExceptionLoadingOver1 {
            get {
                return ResourceManager.GetString("stExceptionLoadingOver1", resourceCulture);
            }
        }
        
        internal static string stExceptionLoadingOver2 {
            get {
                return ResourceManager.GetString("stExceptionLoadingOver2", resourceCulture);
            }
        }
        
        internal static string stExceptionLoadingOver3 {
            get {
                return ResourceManager.GetString("stExceptionLoadingOver3", resourceCulture);
            }
        }
        
        internal static string stExceptionLoadingProductChange {
            get {
                return ResourceManager.GetString("stExceptionLoadingProductChange", resourceCulture);
            }
        }
        
        internal static string stExceptionLoadingUnder {
            get {
                return ResourceManager.GetString("stExceptionLoadingUnder", resourceCulture);
            }
        }
        
        internal static string stExceptionLoadingUnder1 {
            get {
                return ResourceManager.GetString("stExceptionLoadingUnder1", resourceCulture);
            }
        }
        
        internal static string stExceptionLoadingUnder2 {
            get {
                return ResourceManager.GetString("stExceptionLoadingUnder2", resourceCulture);
            }
        }
        
        internal static string stExceptionLoadingWithinTol {
            get {
                return ResourceManager.GetString("stExceptionLoadingWithinTol", resourceCulture);
            }
        }
        
        internal static string stExceptionMaxMwd {
            get {
                return ResourceManager.GetString("stExceptionMaxMwd", resourceCulture);
            }
        }
        
        internal static string stExceptionMidMwd {
            get {
                return ResourceManager.GetString("stExceptionMidMwd", resourceCulture);
            }
        }
        
        internal static string stExceptionMinMwd {
            get {
                return ResourceManager.GetString("stExceptionMinMwd", resourceCulture);
            }
        }
        
        internal static string stExceptionNotMeasured {
            get {
                return ResourceManager.GetString("stExceptionNotMeasured", resourceCulture);
            }
        }
        
        internal static string stExceptionNoWater {
            get {
                return ResourceManager.GetString("stExceptionNoWater", resourceCulture);
            }
        }
        
        internal static string stExceptionPowderFactor {
            get {
                return ResourceManager.GetString("stExceptionPowderFactor", resourceCulture);
            }
        }
        
        internal static string stExceptionSettingsInvalid1 {
            get {
                return ResourceManager.GetString("stExceptionSettingsInvalid1", resourceCulture);
            }
        }
        
        internal static string stExceptionSettingsInvalid2 {
            get {
                return ResourceManager.GetString("stExceptionSettingsInvalid2", resourceCulture);
            }
        }
        
        internal static string stExceptionTempAll {
            get {
                return ResourceManager.GetString("stExceptionTempAll", resourceCulture);
            }
        }
        
        internal static string stExceptionTemperatureCold {
            get {
                return ResourceManager.GetString("stExceptionTemperatureCold", resourceCulture);
            }
        }
        
        internal static string stExceptionTemperatureExtreme {
            get {
                return ResourceManager.GetString("stExceptionTemperatureExtreme", resourceCulture);
            }
        }
        
        internal static string stExceptionTemperatureHot {
            get {
                return ResourceManager.GetString("stExceptionTemperatureHot", resourceCulture);
            }
        }
        
        internal static string stExceptionTemperatureTrendAmbient {
            get {
                return ResourceManager.GetString("stExceptionTemperatureTrendAmbient", resourceCulture);
            }
        }
        
        internal static string stExceptionTemperatureTrendStable {
            get {
                return ResourceManager.GetString("stExceptionTemperatureTrendStable", resourceCulture);
            }
        }
        
        internal static string stExceptionTemperatureTrendUnstable {
            get {
                return ResourceManager.GetString("stExceptionTemperatureTrendUnstable", resourceCulture);
            }
        }
        
        internal static string stExceptionTemperatureWarm {
            get {
                return ResourceManager.GetString("stExceptionTemperatureWarm", resourceCulture);
            }
        }
        
        internal static string stExceptionTempExtreme {
            get {
                return ResourceManager.GetString("stExceptionTempExtreme", resourceCulture);
            }
        }
        
        internal static string stExceptionTempHot {
            get {
                return ResourceManager.GetString("stExceptionTempHot", resourceCulture);
            }
        }
        
        internal static string stExceptionTempTrendAbsoluteHint {
            get {
                return ResourceManager.GetString("stExceptionTempTrendAbsoluteHint", resourceCulture);
            }
        }
        
        internal static string stExceptionTempTrendRelativeHint {
            get {
                return ResourceManager.GetString("stExceptionTempTrendRelativeHint", resourceCulture);
            }
        }
        
        internal static string stExceptionTempWarm {
            get {
                return ResourceManager.GetString("stExceptionTempWarm", resourceCulture);
            }
        }
        
        internal static string stExceptionView {
            get {
                return ResourceManager.GetString("stExceptionView", resourceCulture);
            }
        }
        
        internal static string stExceptionViewSettings {
            get {
                return ResourceManager.GetString("stExceptionViewSettings", resourceCulture);
            }
        }
        
        internal static string stExceptionWaterRecharge {
            get {
                return ResourceManager.GetString("stExceptionWaterRecharge", resourceCulture);
            }
        }
        
        internal static string stExceptionWindow {
            get {
                return ResourceManager.GetString("stExceptionWindow", resourceCulture);
            }
        }
        
        internal static string stExceptLegendDrillToBenchHeight {
            get {
                return ResourceManager.GetString("stExceptLegendDrillToBenchHeight", resourceCulture);
            }
        }
        
        internal static string stExceptLegendDrillToLength {
            get {
                return ResourceManager.GetString("stExceptLegendDrillToLength", resourceCulture);
            }
        }
        
        internal static string stExceptLegendDrillToRL {
            get {
                return ResourceManager.GetString("stExceptLegendDrillToRL", resourceCulture);
            }
        }
        
        internal static string stExceptLegendDrillToSurfaceA {
            get {
                return ResourceManager.GetString("stExceptLegendDrillToSurfaceA", resourceCulture);
            }
        }
        
        internal static string stExceptLegendDrillToSurfaceB {
            get {
                return ResourceManager.GetString("stExceptLegendDrillToSurfaceB", resourceCulture);
            }
        }
        
        internal static string stExceptLegendDrillToSurfaceC {
            get {
                return ResourceManager.GetString("stExceptLegendDrillToSurfaceC", resourceCulture);
            }
        }
        
        internal static string stExceptLegendDrillToSurfaceD {
            get {
                return ResourceManager.GetString("stExceptLegendDrillToSurfaceD", resourceCulture);
            }
        }
        
        internal static string stExceptLoadAccuracyHorizon {
            get {
                return ResourceManager.GetString("stExceptLoadAccuracyHorizon", resourceCulture);
            }
        }
        
        internal static string stExceptLoadAccuracyMass {
            get {
                return ResourceManager.GetString("stExceptLoadAccuracyMass", resourceCulture);
            }
        }
        
        internal static string stExceptMaterialType {
            get {
                return ResourceManager.GetString("stExceptMaterialType", resourceCulture);
            }
        }
        
        internal static string stExceptMwdValue {
            get {
                return ResourceManager.GetString("stExceptMwdValue", resourceCulture);
            }
        }
        
        internal static string stExceptPenetrationRate {
            get {
                return ResourceManager.GetString("stExceptPenetrationRate", resourceCulture);
            }
        }
        
        internal static string stExceptPowderFactor {
            get {
                return ResourceManager.GetString("stExceptPowderFactor", resourceCulture);
            }
        }
        
        internal static string stExceptProfileLog {
            get {
                return ResourceManager.GetString("stExceptProfileLog", resourceCulture);
            }
        }
        
        internal static string stExceptStemmingAccuracy {
            get {
                return ResourceManager.GetString("stExceptStemmingAccuracy", resourceCulture);
            }
        }
        
        internal static string stExceptStemmingLength {
            get {
                return ResourceManager.GetString("stExceptStemmingLength", resourceCulture);
            }
        }
        
        internal static string stExceptStemmingOver {
            get {
                return ResourceManager.GetString("stExceptStemmingOver", resourceCulture);
            }
        }
        
        internal static string stExceptStemmingUnder {
            get {
                return ResourceManager.GetString("stExceptStemmingUnder", resourceCulture);
            }
        }
        
        internal static string stExceptStrataDefinition {
            get {
                return ResourceManager.GetString("stExceptStrataDefinition", resourceCulture);
            }
        }
        
        internal static string stExceptTemperature {
            get {
                return ResourceManager.GetString("stExceptTemperature", resourceCulture);
            }
        }
        
        internal static string stExceptTemperatureTrend {
            get {
                return ResourceManager.GetString("stExceptTemperatureTrend", resourceCulture);
            }
        }
        
        internal static string stExceptToeBurden {
            get {
                return ResourceManager.GetString("stExceptToeBurden", resourceCulture);
            }
        }
        
        internal static string stExceptTolLoadValue {
            get {
                return ResourceManager.GetString("stExceptTolLoadValue", resourceCulture);
            }
        }
        
        internal static string stExceptTolMassValue {
            get {
                return ResourceManager.GetString("stExceptTolMassValue", resourceCulture);
            }
        }
        
        internal static string stExceptTolValue {
            get {
                return ResourceManager.GetString("stExceptTolValue", resourceCulture);
            }
        }
        
        internal static string stExceptWaterDepth {
            get {
                return ResourceManager.GetString("stExceptWaterDepth", resourceCulture);
            }
        }
        
        internal static string stExceptWaterRecharge {
            get {
                return ResourceManager.GetString("stExceptWaterRecharge", resourceCulture);
            }
        }
        
        internal static string stExclusionAreaOptions {
            get {
                return ResourceManager.GetString("stExclusionAreaOptions", resourceCulture);
            }
        }
    }
}
