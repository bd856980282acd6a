namespace Galmevo.SPCommon.Properties {
    internal partial class StrResources {

        internal static string stExportUpdatedDeckLength6 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckLength6", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckLength7 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckLength7", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckLength8 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckLength8", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckLength9 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckLength9", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckProduct1 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckProduct1", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckProduct10 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckProduct10", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckProduct11 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckProduct11", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckProduct12 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckProduct12", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckProduct2 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckProduct2", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckProduct3 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckProduct3", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckProduct4 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckProduct4", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckProduct5 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckProduct5", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckProduct6 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckProduct6", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckProduct7 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckProduct7", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckProduct8 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckProduct8", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckProduct9 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckProduct9", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckQty1 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckQty1", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckQty10 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckQty10", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckQty11 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckQty11", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckQty12 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckQty12", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckQty2 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckQty2", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckQty3 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckQty3", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckQty4 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckQty4", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckQty5 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckQty5", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckQty6 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckQty6", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckQty7 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckQty7", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckQty8 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckQty8", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckQty9 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckQty9", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDecks {
            get {
                return ResourceManager.GetString("stExportUpdatedDecks", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckWeight {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckWeight", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckWeight1 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckWeight1", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckWeight10 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckWeight10", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckWeight11 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckWeight11", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckWeight12 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckWeight12", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckWeight2 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckWeight2", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckWeight3 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckWeight3", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckWeight4 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckWeight4", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckWeight5 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckWeight5", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckWeight6 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckWeight6", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckWeight7 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckWeight7", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckWeight8 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckWeight8", resourceCulture);
            }
        }
        
        internal static string stExportUpdatedDeckWeight9 {
            get {
                return ResourceManager.GetString("stExportUpdatedDeckWeight9", resourceCulture);
            }
        }
        
        internal static string stExportVerticalAngle {
            get {
                return ResourceManager.GetString("stExportVerticalAngle", resourceCulture);
            }
        }
        
        internal static string stExportWebGenAppend {
            get {
                return ResourceManager.GetString("stExportWebGenAppend", resourceCulture);
            }
        }
        
        internal static string stExportWebGenDeviceRecord {
            get {
                return ResourceManager.GetString("stExportWebGenDeviceRecord", resourceCulture);
            }
        }
        
        internal static string stExportWebGenFileFilter {
            get {
                return ResourceManager.GetString("stExportWebGenFileFilter", resourceCulture);
            }
        }
        
        internal static string stExportWetDry {
            get {
                return ResourceManager.GetString("stExportWetDry", resourceCulture);
            }
        }
        
        internal static string stExportWetSides {
            get {
                return ResourceManager.GetString("stExportWetSides", resourceCulture);
            }
        }
        
        internal static string stExtendLineNoSolution {
            get {
                return ResourceManager.GetString("stExtendLineNoSolution", resourceCulture);
            }
        }
        
        internal static string stExtendLineToIntersection {
            get {
                return ResourceManager.GetString("stExtendLineToIntersection", resourceCulture);
            }
        }
        
        internal static string stExtraDeletedDetSkipped {
            get {
                return ResourceManager.GetString("stExtraDeletedDetSkipped", resourceCulture);
            }
        }
        
        internal static string stExtraDet {
            get {
                return ResourceManager.GetString("stExtraDet", resourceCulture);
            }
        }
        
        internal static string stExtraDetAdded {
            get {
                return ResourceManager.GetString("stExtraDetAdded", resourceCulture);
            }
        }
        
        internal static string stExtraHole {
            get {
                return ResourceManager.GetString("stExtraHole", resourceCulture);
            }
        }
        
        internal static string stExtraHoleType {
            get {
                return ResourceManager.GetString("stExtraHoleType", resourceCulture);
            }
        }
        
        internal static string stExtraResource {
            get {
                return ResourceManager.GetString("stExtraResource", resourceCulture);
            }
        }
        
        internal static string stFace {
            get {
                return ResourceManager.GetString("stFace", resourceCulture);
            }
        }
        
        internal static string stFaceStation {
            get {
                return ResourceManager.GetString("stFaceStation", resourceCulture);
            }
        }
        
        internal static string stFaceTooComplex {
            get {
                return ResourceManager.GetString("stFaceTooComplex", resourceCulture);
            }
        }
        
        internal static string stFaceView {
            get {
                return ResourceManager.GetString("stFaceView", resourceCulture);
            }
        }
        
        internal static string stFailConnTest {
            get {
                return ResourceManager.GetString("stFailConnTest", resourceCulture);
            }
        }
        
        internal static string stFailed {
            get {
                return ResourceManager.GetString("stFailed", resourceCulture);
            }
        }
        
        internal static string stFailedNewLayer {
            get {
                return ResourceManager.GetString("stFailedNewLayer", resourceCulture);
            }
        }
        
        internal static string stFailedToOpenFile {
            get {
                return ResourceManager.GetString("stFailedToOpenFile", resourceCulture);
            }
        }
        
        internal static string stFailToGetDetails {
            get {
                return ResourceManager.GetString("stFailToGetDetails", resourceCulture);
            }
        }
        
        internal static string stFalse {
            get {
                return ResourceManager.GetString("stFalse", resourceCulture);
            }
        }
        
        internal static string stFaultyDet {
            get {
                return ResourceManager.GetString("stFaultyDet", resourceCulture);
            }
        }
        
        internal static string stFaultyFusehead {
            get {
                return ResourceManager.GetString("stFaultyFusehead", resourceCulture);
            }
        }
        
        internal static string stFileAccessError {
            get {
                return ResourceManager.GetString("stFileAccessError", resourceCulture);
            }
        }
        
        internal static string stFileDoesNotExist {
            get {
                return ResourceManager.GetString("stFileDoesNotExist", resourceCulture);
            }
        }
        
        internal static string stFileIsNotType {
            get {
                return ResourceManager.GetString("stFileIsNotType", resourceCulture);
            }
        }
        
        internal static string stFilename {
            get {
                return ResourceManager.GetString("stFilename", resourceCulture);
            }
        }
        
        internal static string stFileSavedByLaterVersionCannotBeOpened {
            get {
                return ResourceManager.GetString("stFileSavedByLaterVersionCannotBeOpened", resourceCulture);
            }
        }
        
        internal static string stFillPolygonNoStatus {
            get {
                return ResourceManager.GetString("stFillPolygonNoStatus", resourceCulture);
            }
        }
        
        internal static string stFillPolygonNothingToAdd {
            get {
                return ResourceManager.GetString("stFillPolygonNothingToAdd", resourceCulture);
            }
        }
        
        internal static string stFillPolygonStatus {
            get {
                return ResourceManager.GetString("stFillPolygonStatus", resourceCulture);
            }
        }
        
        internal static string stFillPolygonTool {
            get {
                return ResourceManager.GetString("stFillPolygonTool", resourceCulture);
            }
        }
        
        internal static string stFillPolygonToolHint {
            get {
                return ResourceManager.GetString("stFillPolygonToolHint", resourceCulture);
            }
        }
        
        internal static string stFilterConflict {
            get {
                return ResourceManager.GetString("stFilterConflict", resourceCulture);
            }
        }
        
        internal static string stFilterTemplateFiles {
            get {
                return ResourceManager.GetString("stFilterTemplateFiles", resourceCulture);
            }
        }
        
        internal static string stFilterTextFiles {
            get {
                return ResourceManager.GetString("stFilterTextFiles", resourceCulture);
            }
        }
        
        internal static string stFindIDCaption {
            get {
                return ResourceManager.GetString("stFindIDCaption", resourceCulture);
            }
        }
        
        internal static string stFindIDPrompt {
            get {
                return ResourceManager.GetString("stFindIDPrompt", resourceCulture);
            }
        }
        
        internal static string stFine {
            get {
                return ResourceManager.GetString("stFine", resourceCulture);
            }
        }
        
        internal static string stFinishBlasterDump {
            get {
                return ResourceManager.GetString("stFinishBlasterDump", resourceCulture);
            }
        }
        
        internal static string stFinishedImport {
            get {
                return ResourceManager.GetString("stFinishedImport", resourceCulture);
            }
        }
        
        internal static string stFinishedImportText {
            get {
                return ResourceManager.GetString("stFinishedImportText", resourceCulture);
            }
        }
        
        internal static string stFinishedUpload {
            get {
                return ResourceManager.GetString("stFinishedUpload", resourceCulture);
            }
        }
        
        internal static string stFinishEntry {
            get {
                return ResourceManager.GetString("stFinishEntry", resourceCulture);
            }
        }
        
        internal static string stFired {
            get {
                return ResourceManager.GetString("stFired", resourceCulture);
            }
        }
        
        internal static string stFirmware {
            get {
                return ResourceManager.GetString("stFirmware", resourceCulture);
            }
        }
        
        internal static string stFirstLength {
            get {
                return ResourceManager.GetString("stFirstLength", resourceCulture);
            }
        }
        
        internal static string stFirstMovementReportHeading {
            get {
                return ResourceManager.GetString("stFirstMovementReportHeading", resourceCulture);
            }
        }
        
        internal static string stFlaggedDeleted {
            get {
                return ResourceManager.GetString("stFlaggedDeleted", resourceCulture);
            }
        }
        
        internal static string stFlagLoadingStateAbandoned {
            get {
                return ResourceManager.GetString("stFlagLoadingStateAbandoned", resourceCulture);
            }
        }
        
        internal static string stFlagLoadingStateDesigned {
            get {
                return ResourceManager.GetString("stFlagLoadingStateDesigned", resourceCulture);
            }
        }
        
        internal static string stFlagLoadingStateDrilled {
            get {
                return ResourceManager.GetString("stFlagLoadingStateDrilled", resourceCulture);
            }
        }
        
        internal static string stFlagLoadingStateLoaded {
            get {
                return ResourceManager.GetString("stFlagLoadingStateLoaded", resourceCulture);
            }
        }
        
        internal static string stFlagLoadingStateMeasured {
            get {
                return ResourceManager.GetString("stFlagLoadingStateMeasured", resourceCulture);
            }
        }
        
        internal static string stFlagLoadingStateNotDrilled {
            get {
                return ResourceManager.GetString("stFlagLoadingStateNotDrilled", resourceCulture);
            }
        }
        
        internal static string stFlagLoadingStatePartiallyLoaded {
            get {
                return ResourceManager.GetString("stFlagLoadingStatePartiallyLoaded", resourceCulture);
            }
        }
        
        internal static string stFlagLoadingStateStemmed {
            get {
                return ResourceManager.GetString("stFlagLoadingStateStemmed", resourceCulture);
            }
        }
        
        internal static string stFlipSelectedTies {
            get {
                return ResourceManager.GetString("stFlipSelectedTies", resourceCulture);
            }
        }
        
        internal static string stFlyrockCalculationInputs {
            get {
                return ResourceManager.GetString("stFlyrockCalculationInputs", resourceCulture);
            }
        }
        
        internal static string stFlyrockCalculatorAddPolygon {
            get {
                return ResourceManager.GetString("stFlyrockCalculatorAddPolygon", resourceCulture);
            }
        }
        
        internal static string stFlyrockCalculatorAddSurface {
            get {
                return ResourceManager.GetString("stFlyrockCalculatorAddSurface", resourceCulture);
            }
        }
        
        internal static string stFlyrockCalculatorHiresWarning {
            get {
                return ResourceManager.GetString("stFlyrockCalculatorHiresWarning", resourceCulture);
            }
        }
        
        internal static string stFlyrockCalculatorHiresWarning1 {
            get {
                return ResourceManager.GetString("stFlyrockCalculatorHiresWarning1", resourceCulture);
            }
        }
        
        internal static string stFlyrockCalculatorHiresWarning2 {
            get {
                return ResourceManager.GetString("stFlyrockCalculatorHiresWarning2", resourceCulture);
            }
        }
        
        internal static string stFlyrockCalculatorRegisteredTopography {
            get {
                return ResourceManager.GetString("stFlyrockCalculatorRegisteredTopography", resourceCulture);
            }
        }
        
        internal static string stFlyrockCalculatorTool {
            get {
                return ResourceManager.GetString("stFlyrockCalculatorTool", resourceCulture);
            }
        }
        
        internal static string stFlyrockCalculatorToolHint {
            get {
                return ResourceManager.GetString("stFlyrockCalculatorToolHint", resourceCulture);
            }
        }
        
        internal static string stFlyrockDisclaimer {
            get {
                return ResourceManager.GetString("stFlyrockDisclaimer", resourceCulture);
            }
        }
        
        internal static string stFlyrockExclusionZoneInputs {
            get {
                return ResourceManager.GetString("stFlyrockExclusionZoneInputs", resourceCulture);
            }
        }
        
        internal static string stFlyThroughView {
            get {
                return ResourceManager.GetString("stFlyThroughView", resourceCulture);
            }
        }
        
        internal static string stForNewBlasts {
            get {
                return ResourceManager.GetString("stForNewBlasts", resourceCulture);
            }
        }
        
        internal static string stFragCalcZeroRWEE {
            get {
                return ResourceManager.GetString("stFragCalcZeroRWEE", resourceCulture);
            }
        }
        
        internal static string stFragmentationBaseCaseFiles {
            get {
                return ResourceManager.GetString("stFragmentationBaseCaseFiles", resourceCulture);
            }
        }
        
        internal static string stFragmentationCurveDescription {
            get {
                return ResourceManager.GetString("stFragmentationCurveDescription", resourceCulture);
            }
        }
        
        internal static string stFragmentationCurveFiles {
            get {
                return ResourceManager.GetString("stFragmentationCurveFiles", resourceCulture);
            }
        }
        
        internal static string stFragmentationMapBaseCaseDefined {
            get {
                return ResourceManager.GetString("stFragmentationMapBaseCaseDefined", resourceCulture);
            }
        }
        
        internal static string stFragmentationMapDefaultColorButtonCaption {
            get {
                return ResourceManager.GetString("stFragmentationMapDefaultColorButtonCaption", resourceCulture);
            }
        }
        
        internal static string stFragmentationMapError1 {
            get {
                return ResourceManager.GetString("stFragmentationMapError1", resourceCulture);
            }
        }
        
        internal static string stFragmentationMapError2 {
            get {
                return ResourceManager.GetString("stFragmentationMapError2", resourceCulture);
            }
        }
        
        internal static string stFragmentationMapError3 {
            get {
                return ResourceManager.GetString("stFragmentationMapError3", resourceCulture);
            }
        }
        
        internal static string stFragmentationMapGraphLabelFormat {
            get {
                return ResourceManager.GetString("stFragmentationMapGraphLabelFormat", resourceCulture);
            }
        }
        
        internal static string stFragmentationMapMeshSizeAxisTitle {
            get {
                return ResourceManager.GetString("stFragmentationMapMeshSizeAxisTitle", resourceCulture);
            }
        }
        
        internal static string stFragmentationMapMissingBaseCase {
            get {
                return ResourceManager.GetString("stFragmentationMapMissingBaseCase", resourceCulture);
            }
        }
        
        internal static string stFragmentationMapMissingRock {
            get {
                return ResourceManager.GetString("stFragmentationMapMissingRock", resourceCulture);
            }
        }
        
        internal static string stFragmentationMapPercentAxisTitle {
            get {
                return ResourceManager.GetString("stFragmentationMapPercentAxisTitle", resourceCulture);
            }
        }
        
        internal static string stFragmentationMapPredicted {
            get {
                return ResourceManager.GetString("stFragmentationMapPredicted", resourceCulture);
            }
        }
        
        internal static string stFragmentationMapResultCurve {
            get {
                return ResourceManager.GetString("stFragmentationMapResultCurve", resourceCulture);
            }
        }
        
        internal static string stFragmentationMapRockParamsDefined {
            get {
                return ResourceManager.GetString("stFragmentationMapRockParamsDefined", resourceCulture);
            }
        }
        
        internal static string stFragmentationMapSwebrecParamsDefined {
            get {
                return ResourceManager.GetString("stFragmentationMapSwebrecParamsDefined", resourceCulture);
            }
        }
        
        internal static string stFragmentationNoExplosives {
            get {
                return ResourceManager.GetString("stFragmentationNoExplosives", resourceCulture);
            }
        }
        
        internal static string stFragmentationOverall {
            get {
                return ResourceManager.GetString("stFragmentationOverall", resourceCulture);
            }
        }
        
        internal static string stFragmentationResultsNoneSelected {
            get {
                return ResourceManager.GetString("stFragmentationResultsNoneSelected", resourceCulture);
            }
        }
        
        internal static string stFragmentationResultsSelected {
            get {
                return ResourceManager.GetString("stFragmentationResultsSelected", resourceCulture);
            }
        }
        
        internal static string stFrontRowDepthFormat {
            get {
                return ResourceManager.GetString("stFrontRowDepthFormat", resourceCulture);
            }
        }
        
        internal static string stFrontRowDistance {
            get {
                return ResourceManager.GetString("stFrontRowDistance", resourceCulture);
            }
        }
        
        internal static string stFrontRowFace {
            get {
                return ResourceManager.GetString("stFrontRowFace", resourceCulture);
            }
        }
        
        internal static string stFrontRowLayerDefault {
            get {
                return ResourceManager.GetString("stFrontRowLayerDefault", resourceCulture);
            }
        }
        
        internal static string stFrontRowLayerGroup {
            get {
                return ResourceManager.GetString("stFrontRowLayerGroup", resourceCulture);
            }
        }
        
        internal static string stFrontRowLayerHoles {
            get {
                return ResourceManager.GetString("stFrontRowLayerHoles", resourceCulture);
            }
        }
        
        internal static string stFrontRowLayerLines {
            get {
                return ResourceManager.GetString("stFrontRowLayerLines", resourceCulture);
            }
        }
        
        internal static string stFrontRowLayerPolylines {
            get {
                return ResourceManager.GetString("stFrontRowLayerPolylines", resourceCulture);
            }
        }
        
        internal static string stFrontRowLayerRow {
            get {
                return ResourceManager.GetString("stFrontRowLayerRow", resourceCulture);
            }
        }
        
        internal static string stFrontRowLayerText {
            get {
                return ResourceManager.GetString("stFrontRowLayerText", resourceCulture);
            }
        }
        
        internal static string stFrontRowNoRow {
            get {
                return ResourceManager.GetString("stFrontRowNoRow", resourceCulture);
            }
        }
        
        internal static string stFrontRowRegions {
            get {
                return ResourceManager.GetString("stFrontRowRegions", resourceCulture);
            }
        }
        
        internal static string stFrontRowReportDistanceDepth {
            get {
                return ResourceManager.GetString("stFrontRowReportDistanceDepth", resourceCulture);
            }
        }
        
        internal static string stFrontRowReportDistanceDistance {
            get {
                return ResourceManager.GetString("stFrontRowReportDistanceDistance", resourceCulture);
            }
        }
        
        internal static string stFrontRowReportDistanceHeading {
            get {
                return ResourceManager.GetString("stFrontRowReportDistanceHeading", resourceCulture);
            }
        }
        
        internal static string stFrontRowReportDistanceHoles {
            get {
                return ResourceManager.GetString("stFrontRowReportDistanceHoles", resourceCulture);
            }
        }
        
        internal static string stFrontRowRowStatus {
            get {
                return ResourceManager.GetString("stFrontRowRowStatus", resourceCulture);
            }
        }
        
        internal static string stFrontRowView {
            get {
                return ResourceManager.GetString("stFrontRowView", resourceCulture);
            }
        }
        
        internal static string stFrontRowViewLessThanTwoHoles {
            get {
                return ResourceManager.GetString("stFrontRowViewLessThanTwoHoles", resourceCulture);
            }
        }
        
        internal static string stFrontRowViewNoRows {
            get {
                return ResourceManager.GetString("stFrontRowViewNoRows", resourceCulture);
            }
        }
        
        internal static string stFrontRowViewReportHeading {
            get {
                return ResourceManager.GetString("stFrontRowViewReportHeading", resourceCulture);
            }
        }
        
        internal static string stFrontRowViewTool {
            get {
                return ResourceManager.GetString("stFrontRowViewTool", resourceCulture);
            }
        }
        
        internal static string stFrontRowViewToolHint {
            get {
                return ResourceManager.GetString("stFrontRowViewToolHint", resourceCulture);
            }
        }
        
        internal static string stFullQueue {
            get {
                return ResourceManager.GetString("stFullQueue", resourceCulture);
            }
        }
        
        internal static string stFullQueue2 {
            get {
                return ResourceManager.GetString("stFullQueue2", resourceCulture);
            }
        }
        
        internal static string stFullValue {
            get {
                return ResourceManager.GetString("stFullValue", resourceCulture);
            }
        }
        
        internal static string stGammaImportFields {
            get {
                return ResourceManager.GetString("stGammaImportFields", resourceCulture);
            }
        }
        
        internal static string stGammaLogExitWithoutSave {
            get {
                return ResourceManager.GetString("stGammaLogExitWithoutSave", resourceCulture);
            }
        }
        
        internal static string stGammaLogging {
            get {
                return ResourceManager.GetString("stGammaLogging", resourceCulture);
            }
        }
        
        internal static string stGammaNothingToCopy {
            get {
                return ResourceManager.GetString("stGammaNothingToCopy", resourceCulture);
            }
        }
        
        internal static string stGammaProfileCopiedFrom {
            get {
                return ResourceManager.GetString("stGammaProfileCopiedFrom", resourceCulture);
            }
        }
        
        internal static string stGammaProfileCopiedFromUnknown {
            get {
                return ResourceManager.GetString("stGammaProfileCopiedFromUnknown", resourceCulture);
            }
        }
        
        internal static string stGammaProfileTool {
            get {
                return ResourceManager.GetString("stGammaProfileTool", resourceCulture);
            }
        }
        
        internal static string stGammaProfileToolHint {
            get {
                return ResourceManager.GetString("stGammaProfileToolHint", resourceCulture);
            }
        }
        
        internal static string stGeneral {
            get {
                return ResourceManager.GetString("stGeneral", resourceCulture);
            }
        }
        
        internal static string stGenerateReport {
            get {
                return ResourceManager.GetString("stGenerateReport", resourceCulture);
            }
        }
        
        internal static string stGettingEditTemplate {
            get {
                return ResourceManager.GetString("stGettingEditTemplate", resourceCulture);
            }
        }
        
        internal static string stGettingSiteList {
            get {
                return ResourceManager.GetString("stGettingSiteList", resourceCulture);
            }
        }
        
        internal static string stGettingTemplate {
            get {
                return ResourceManager.GetString("stGettingTemplate", resourceCulture);
            }
        }
        
        internal static string stGettingTemplateList {
            get {
                return ResourceManager.GetString("stGettingTemplateList", resourceCulture);
            }
        }
        
        internal static string stGIDInUse {
            get {
                return ResourceManager.GetString("stGIDInUse", resourceCulture);
            }
        }
        
        internal static string stGIDMultipleStarts {
            get {
                return ResourceManager.GetString("stGIDMultipleStarts", resourceCulture);
            }
        }
        
        internal static string stGIDPathError {
            get {
                return ResourceManager.GetString("stGIDPathError", resourceCulture);
            }
        }
        
        internal static string stGradePeg {
            get {
                return ResourceManager.GetString("stGradePeg", resourceCulture);
            }
        }
        
        internal static string stGradePegSurfaceInterceptNewLayer {
            get {
                return ResourceManager.GetString("stGradePegSurfaceInterceptNewLayer", resourceCulture);
            }
        }
        
        internal static string stGradePegSurfaceInterceptNoIntersection {
            get {
                return ResourceManager.GetString("stGradePegSurfaceInterceptNoIntersection", resourceCulture);
            }
        }
        
        internal static string stGradePegSurfaceInterceptNoneSelected {
            get {
                return ResourceManager.GetString("stGradePegSurfaceInterceptNoneSelected", resourceCulture);
            }
        }
        
        internal static string stGradePegSurfaceInterceptUndo {
            get {
                return ResourceManager.GetString("stGradePegSurfaceInterceptUndo", resourceCulture);
            }
        }
        
        internal static string stGradePegTool {
            get {
                return ResourceManager.GetString("stGradePegTool", resourceCulture);
            }
        }
        
        internal static string stGradePegToolHint {
            get {
                return ResourceManager.GetString("stGradePegToolHint", resourceCulture);
            }
        }
        
        internal static string stGraphicsFiles {
            get {
                return ResourceManager.GetString("stGraphicsFiles", resourceCulture);
            }
        }
        
        internal static string stGreen {
            get {
                return ResourceManager.GetString("stGreen", resourceCulture);
            }
        }
        
        internal static string stGroupEBSOpeningPointEdit {
            get {
                return ResourceManager.GetString("stGroupEBSOpeningPointEdit", resourceCulture);
            }
        }
        
        internal static string stGroupEntities {
            get {
                return ResourceManager.GetString("stGroupEntities", resourceCulture);
            }
        }
        
        internal static string stGroupLeadinEdit {
            get {
                return ResourceManager.GetString("stGroupLeadinEdit", resourceCulture);
            }
        }
        
        internal static string stGroupLinkEdit {
            get {
                return ResourceManager.GetString("stGroupLinkEdit", resourceCulture);
            }
        }
        
        internal static string stGroupTieEdit {
            get {
                return ResourceManager.GetString("stGroupTieEdit", resourceCulture);
            }
        }
        
        internal static string stGroupTieEdit1 {
            get {
                return ResourceManager.GetString("stGroupTieEdit1", resourceCulture);
            }
        }
        
        internal static string stHarness {
            get {
                return ResourceManager.GetString("stHarness", resourceCulture);
            }
        }
        
        internal static string stHarnessBranched {
            get {
                return ResourceManager.GetString("stHarnessBranched", resourceCulture);
            }
        }
        
        internal static string stHarnessLen {
            get {
                return ResourceManager.GetString("stHarnessLen", resourceCulture);
            }
        }
        
        internal static string stHarnessShared {
            get {
                return ResourceManager.GetString("stHarnessShared", resourceCulture);
            }
        }
        
        internal static string stHarnessShared2 {
            get {
                return ResourceManager.GetString("stHarnessShared2", resourceCulture);
            }
        }
        
        internal static string stHarnessTool {
            get {
                return ResourceManager.GetString("stHarnessTool", resourceCulture);
            }
        }
        
        internal static string stHarnessToolHint {
            get {
                return ResourceManager.GetString("stHarnessToolHint", resourceCulture);
            }
        }
        
        internal static string stHarnessWire {
            get {
                return ResourceManager.GetString("stHarnessWire", resourceCulture);
            }
        }
        
        internal static string stHeight {
            get {
                return ResourceManager.GetString("stHeight", resourceCulture);
            }
        }
        
        internal static string stHide {
            get {
                return ResourceManager.GetString("stHide", resourceCulture);
            }
        }
        
        internal static string stHideLayers {
            get {
                return ResourceManager.GetString("stHideLayers", resourceCulture);
            }
        }
        
        internal static string stHideOverview {
            get {
                return ResourceManager.GetString("stHideOverview", resourceCulture);
            }
        }
        
        internal static string stHistogram {
            get {
                return ResourceManager.GetString("stHistogram", resourceCulture);
            }
        }
        
        internal static string stHole {
            get {
                return ResourceManager.GetString("stHole", resourceCulture);
            }
        }
        
        internal static string stHoleAlreadyGID {
            get {
                return ResourceManager.GetString("stHoleAlreadyGID", resourceCulture);
            }
        }
        
        internal static string stHoleAngleIs90degrees {
            get {
                return ResourceManager.GetString("stHoleAngleIs90degrees", resourceCulture);
            }
        }
    }
}
