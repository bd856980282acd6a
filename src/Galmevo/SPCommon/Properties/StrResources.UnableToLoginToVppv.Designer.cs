namespace Galmevo.SPCommon.Properties {
    internal partial class StrResources {
        
        internal static string stUnableToLogin {
            get {
                return ResourceManager.GetString("stUnableToLogin", resourceCulture);
            }
        }
        
        internal static string stUnableToSaveProducts {
            get {
                return ResourceManager.GetString("stUnableToSaveProducts", resourceCulture);
            }
        }
        
        internal static string stUnableToSendRequestWithoutValidLicence {
            get {
                return ResourceManager.GetString("stUnableToSendRequestWithoutValidLicence", resourceCulture);
            }
        }
        
        internal static string stUnavailable {
            get {
                return ResourceManager.GetString("stUnavailable", resourceCulture);
            }
        }
        
        internal static string stUncharged {
            get {
                return ResourceManager.GetString("stUncharged", resourceCulture);
            }
        }
        
        internal static string stUnderdrill {
            get {
                return ResourceManager.GetString("stUnderdrill", resourceCulture);
            }
        }
        
        internal static string stUnderdrilled {
            get {
                return ResourceManager.GetString("stUnderdrilled", resourceCulture);
            }
        }
        
        internal static string stUnderdrillOverdrill {
            get {
                return ResourceManager.GetString("stUnderdrillOverdrill", resourceCulture);
            }
        }
        
        internal static string stUnderdrillTolerance {
            get {
                return ResourceManager.GetString("stUnderdrillTolerance", resourceCulture);
            }
        }
        
        internal static string stUndo {
            get {
                return ResourceManager.GetString("stUndo", resourceCulture);
            }
        }
        
        internal static string stUndoAddBaseline {
            get {
                return ResourceManager.GetString("stUndoAddBaseline", resourceCulture);
            }
        }
        
        internal static string stUndoAddDipLink {
            get {
                return ResourceManager.GetString("stUndoAddDipLink", resourceCulture);
            }
        }
        
        internal static string stUndoAddEBSLeadin {
            get {
                return ResourceManager.GetString("stUndoAddEBSLeadin", resourceCulture);
            }
        }
        
        internal static string stUndoAddEncoderLink {
            get {
                return ResourceManager.GetString("stUndoAddEncoderLink", resourceCulture);
            }
        }
        
        internal static string stUndoAddHolesToRows {
            get {
                return ResourceManager.GetString("stUndoAddHolesToRows", resourceCulture);
            }
        }
        
        internal static string stUndoAddLeadin {
            get {
                return ResourceManager.GetString("stUndoAddLeadin", resourceCulture);
            }
        }
        
        internal static string stUndoAddLoading {
            get {
                return ResourceManager.GetString("stUndoAddLoading", resourceCulture);
            }
        }
        
        internal static string stUndoAddLoadLink {
            get {
                return ResourceManager.GetString("stUndoAddLoadLink", resourceCulture);
            }
        }
        
        internal static string stUndoAddPattern {
            get {
                return ResourceManager.GetString("stUndoAddPattern", resourceCulture);
            }
        }
        
        internal static string stUndoAddRow {
            get {
                return ResourceManager.GetString("stUndoAddRow", resourceCulture);
            }
        }
        
        internal static string stUndoAddRowToPattern {
            get {
                return ResourceManager.GetString("stUndoAddRowToPattern", resourceCulture);
            }
        }
        
        internal static string stUndoAddSubTimes {
            get {
                return ResourceManager.GetString("stUndoAddSubTimes", resourceCulture);
            }
        }
        
        internal static string stUndoAddSurveyEntities {
            get {
                return ResourceManager.GetString("stUndoAddSurveyEntities", resourceCulture);
            }
        }
        
        internal static string stUndoAddTie {
            get {
                return ResourceManager.GetString("stUndoAddTie", resourceCulture);
            }
        }
        
        internal static string stUndoApplyRules {
            get {
                return ResourceManager.GetString("stUndoApplyRules", resourceCulture);
            }
        }
        
        internal static string stUndoChangeSelector {
            get {
                return ResourceManager.GetString("stUndoChangeSelector", resourceCulture);
            }
        }
        
        internal static string stUndoClearEncoderLinks {
            get {
                return ResourceManager.GetString("stUndoClearEncoderLinks", resourceCulture);
            }
        }
        
        internal static string stUndoClearflags {
            get {
                return ResourceManager.GetString("stUndoClearflags", resourceCulture);
            }
        }
        
        internal static string stUndoClearRules {
            get {
                return ResourceManager.GetString("stUndoClearRules", resourceCulture);
            }
        }
        
        internal static string stUndoClearSelector {
            get {
                return ResourceManager.GetString("stUndoClearSelector", resourceCulture);
            }
        }
        
        internal static string stUndoClearStrata {
            get {
                return ResourceManager.GetString("stUndoClearStrata", resourceCulture);
            }
        }
        
        internal static string stUndoClipPolylines {
            get {
                return ResourceManager.GetString("stUndoClipPolylines", resourceCulture);
            }
        }
        
        internal static string stUndoConcatenate {
            get {
                return ResourceManager.GetString("stUndoConcatenate", resourceCulture);
            }
        }
        
        internal static string stUndoConvertStrataToFloor {
            get {
                return ResourceManager.GetString("stUndoConvertStrataToFloor", resourceCulture);
            }
        }
        
        internal static string stUndoConvertToMonitorPts {
            get {
                return ResourceManager.GetString("stUndoConvertToMonitorPts", resourceCulture);
            }
        }
        
        internal static string stUndoConvertToPolygons {
            get {
                return ResourceManager.GetString("stUndoConvertToPolygons", resourceCulture);
            }
        }
        
        internal static string stUndoConvertToPolylines {
            get {
                return ResourceManager.GetString("stUndoConvertToPolylines", resourceCulture);
            }
        }
        
        internal static string stUndoCorrectSliceDirection {
            get {
                return ResourceManager.GetString("stUndoCorrectSliceDirection", resourceCulture);
            }
        }
        
        internal static string stUndoCreateCentreOfGravity {
            get {
                return ResourceManager.GetString("stUndoCreateCentreOfGravity", resourceCulture);
            }
        }
        
        internal static string stUndocreateRow {
            get {
                return ResourceManager.GetString("stUndocreateRow", resourceCulture);
            }
        }
        
        internal static string stUndoCreateSurface {
            get {
                return ResourceManager.GetString("stUndoCreateSurface", resourceCulture);
            }
        }
        
        internal static string stUndoDeProgEBS {
            get {
                return ResourceManager.GetString("stUndoDeProgEBS", resourceCulture);
            }
        }
        
        internal static string stUndoDetachHole {
            get {
                return ResourceManager.GetString("stUndoDetachHole", resourceCulture);
            }
        }
        
        internal static string stUndoEBSSet {
            get {
                return ResourceManager.GetString("stUndoEBSSet", resourceCulture);
            }
        }
        
        internal static string stUndoEBSSetRow {
            get {
                return ResourceManager.GetString("stUndoEBSSetRow", resourceCulture);
            }
        }
        
        internal static string stUndoEditAllLoadingFactor {
            get {
                return ResourceManager.GetString("stUndoEditAllLoadingFactor", resourceCulture);
            }
        }
        
        internal static string stUndoEditLoadingFactor {
            get {
                return ResourceManager.GetString("stUndoEditLoadingFactor", resourceCulture);
            }
        }
        
        internal static string stUndoEmptyHole {
            get {
                return ResourceManager.GetString("stUndoEmptyHole", resourceCulture);
            }
        }
        
        internal static string stUndoEmptyHoles {
            get {
                return ResourceManager.GetString("stUndoEmptyHoles", resourceCulture);
            }
        }
        
        internal static string stUndoEncoderpLink {
            get {
                return ResourceManager.GetString("stUndoEncoderpLink", resourceCulture);
            }
        }
        
        internal static string stUndoExpandPolygon {
            get {
                return ResourceManager.GetString("stUndoExpandPolygon", resourceCulture);
            }
        }
        
        internal static string stUndoHoleDefDataEdit {
            get {
                return ResourceManager.GetString("stUndoHoleDefDataEdit", resourceCulture);
            }
        }
        
        internal static string stUndoImportDetData {
            get {
                return ResourceManager.GetString("stUndoImportDetData", resourceCulture);
            }
        }
        
        internal static string stUndoImportStrata {
            get {
                return ResourceManager.GetString("stUndoImportStrata", resourceCulture);
            }
        }
        
        internal static string stUndoIntervalAdj {
            get {
                return ResourceManager.GetString("stUndoIntervalAdj", resourceCulture);
            }
        }
        
        internal static string stUndoManualTiming {
            get {
                return ResourceManager.GetString("stUndoManualTiming", resourceCulture);
            }
        }
        
        internal static string stUndoMoveHoles {
            get {
                return ResourceManager.GetString("stUndoMoveHoles", resourceCulture);
            }
        }
        
        internal static string stUndoReassignEncoder {
            get {
                return ResourceManager.GetString("stUndoReassignEncoder", resourceCulture);
            }
        }
        
        internal static string stUndoRegisterSurface {
            get {
                return ResourceManager.GetString("stUndoRegisterSurface", resourceCulture);
            }
        }
        
        internal static string stUndoRelabelDupls {
            get {
                return ResourceManager.GetString("stUndoRelabelDupls", resourceCulture);
            }
        }
        
        internal static string stUndoResetDepths {
            get {
                return ResourceManager.GetString("stUndoResetDepths", resourceCulture);
            }
        }
        
        internal static string stUndoReverseEncoderLinks {
            get {
                return ResourceManager.GetString("stUndoReverseEncoderLinks", resourceCulture);
            }
        }
        
        internal static string stUndoSetLoadingFactor {
            get {
                return ResourceManager.GetString("stUndoSetLoadingFactor", resourceCulture);
            }
        }
        
        internal static string stUndoSwapProducts {
            get {
                return ResourceManager.GetString("stUndoSwapProducts", resourceCulture);
            }
        }
        
        internal static string stUndoUnRegisterSurface {
            get {
                return ResourceManager.GetString("stUndoUnRegisterSurface", resourceCulture);
            }
        }
        
        internal static string stUngroupEntities {
            get {
                return ResourceManager.GetString("stUngroupEntities", resourceCulture);
            }
        }
        
        internal static string stUnitronicScanner {
            get {
                return ResourceManager.GetString("stUnitronicScanner", resourceCulture);
            }
        }
        
        internal static string stUnitsOfMeasure {
            get {
                return ResourceManager.GetString("stUnitsOfMeasure", resourceCulture);
            }
        }
        
        internal static string stUnitsOfMeasureOBJFile {
            get {
                return ResourceManager.GetString("stUnitsOfMeasureOBJFile", resourceCulture);
            }
        }
        
        internal static string stUnitsOfMeasureShotplus {
            get {
                return ResourceManager.GetString("stUnitsOfMeasureShotplus", resourceCulture);
            }
        }
        
        internal static string stUnknown {
            get {
                return ResourceManager.GetString("stUnknown", resourceCulture);
            }
        }
        
        internal static string stUnkownSite {
            get {
                return ResourceManager.GetString("stUnkownSite", resourceCulture);
            }
        }
        
        internal static string stUnlockHoles {
            get {
                return ResourceManager.GetString("stUnlockHoles", resourceCulture);
            }
        }
        
        internal static string stUnlockLayers {
            get {
                return ResourceManager.GetString("stUnlockLayers", resourceCulture);
            }
        }
        
        internal static string stUnmapped {
            get {
                return ResourceManager.GetString("stUnmapped", resourceCulture);
            }
        }
        
        internal static string stUnnamedBlast {
            get {
                return ResourceManager.GetString("stUnnamedBlast", resourceCulture);
            }
        }
        
        internal static string stUnspecified {
            get {
                return ResourceManager.GetString("stUnspecified", resourceCulture);
            }
        }
        
        internal static string stUpdated {
            get {
                return ResourceManager.GetString("stUpdated", resourceCulture);
            }
        }
        
        internal static string stUpdatedBenchSurface {
            get {
                return ResourceManager.GetString("stUpdatedBenchSurface", resourceCulture);
            }
        }
        
        internal static string stUpdatedDesign {
            get {
                return ResourceManager.GetString("stUpdatedDesign", resourceCulture);
            }
        }
        
        internal static string stUpdatedDet {
            get {
                return ResourceManager.GetString("stUpdatedDet", resourceCulture);
            }
        }
        
        internal static string stUpdatedDetStatus {
            get {
                return ResourceManager.GetString("stUpdatedDetStatus", resourceCulture);
            }
        }
        
        internal static string stUpdatedFloorSurface {
            get {
                return ResourceManager.GetString("stUpdatedFloorSurface", resourceCulture);
            }
        }
        
        internal static string stUpdateFiringTimeFromBlasterData {
            get {
                return ResourceManager.GetString("stUpdateFiringTimeFromBlasterData", resourceCulture);
            }
        }
        
        internal static string stUpdateFiringTimeFromBlasterDataCaption {
            get {
                return ResourceManager.GetString("stUpdateFiringTimeFromBlasterDataCaption", resourceCulture);
            }
        }
        
        internal static string stUpload {
            get {
                return ResourceManager.GetString("stUpload", resourceCulture);
            }
        }
        
        internal static string stUploadedDets {
            get {
                return ResourceManager.GetString("stUploadedDets", resourceCulture);
            }
        }
        
        internal static string stUpperConfidenceBound {
            get {
                return ResourceManager.GetString("stUpperConfidenceBound", resourceCulture);
            }
        }
        
        internal static string stUpperLimit {
            get {
                return ResourceManager.GetString("stUpperLimit", resourceCulture);
            }
        }
        
        internal static string stUpperPredictionBound {
            get {
                return ResourceManager.GetString("stUpperPredictionBound", resourceCulture);
            }
        }
        
        internal static string stUpperThreshold {
            get {
                return ResourceManager.GetString("stUpperThreshold", resourceCulture);
            }
        }
        
        internal static string stUseCountryAbove {
            get {
                return ResourceManager.GetString("stUseCountryAbove", resourceCulture);
            }
        }
        
        internal static string stUserCancelled {
            get {
                return ResourceManager.GetString("stUserCancelled", resourceCulture);
            }
        }
        
        internal static string stValidateDecking1 {
            get {
                return ResourceManager.GetString("stValidateDecking1", resourceCulture);
            }
        }
        
        internal static string stValidateDecking10 {
            get {
                return ResourceManager.GetString("stValidateDecking10", resourceCulture);
            }
        }
        
        internal static string stValidateDecking11 {
            get {
                return ResourceManager.GetString("stValidateDecking11", resourceCulture);
            }
        }
        
        internal static string stValidateDecking12 {
            get {
                return ResourceManager.GetString("stValidateDecking12", resourceCulture);
            }
        }
        
        internal static string stValidateDecking13 {
            get {
                return ResourceManager.GetString("stValidateDecking13", resourceCulture);
            }
        }
        
        internal static string stValidateDecking14 {
            get {
                return ResourceManager.GetString("stValidateDecking14", resourceCulture);
            }
        }
        
        internal static string stValidateDecking15 {
            get {
                return ResourceManager.GetString("stValidateDecking15", resourceCulture);
            }
        }
        
        internal static string stValidateDecking2 {
            get {
                return ResourceManager.GetString("stValidateDecking2", resourceCulture);
            }
        }
        
        internal static string stValidateDecking3 {
            get {
                return ResourceManager.GetString("stValidateDecking3", resourceCulture);
            }
        }
        
        internal static string stValidateDecking4 {
            get {
                return ResourceManager.GetString("stValidateDecking4", resourceCulture);
            }
        }
        
        internal static string stValidateDecking5 {
            get {
                return ResourceManager.GetString("stValidateDecking5", resourceCulture);
            }
        }
        
        internal static string stValidateDecking6 {
            get {
                return ResourceManager.GetString("stValidateDecking6", resourceCulture);
            }
        }
        
        internal static string stValidateDecking7 {
            get {
                return ResourceManager.GetString("stValidateDecking7", resourceCulture);
            }
        }
        
        internal static string stValidateDecking8 {
            get {
                return ResourceManager.GetString("stValidateDecking8", resourceCulture);
            }
        }
        
        internal static string stValidateDecking9 {
            get {
                return ResourceManager.GetString("stValidateDecking9", resourceCulture);
            }
        }
        
        internal static string stValidatingTemplate {
            get {
                return ResourceManager.GetString("stValidatingTemplate", resourceCulture);
            }
        }
        
        internal static string stValue {
            get {
                return ResourceManager.GetString("stValue", resourceCulture);
            }
        }
        
        internal static string stVariance {
            get {
                return ResourceManager.GetString("stVariance", resourceCulture);
            }
        }
        
        internal static string stVer5SaveDisabled {
            get {
                return ResourceManager.GetString("stVer5SaveDisabled", resourceCulture);
            }
        }
        
        internal static string stVibChargeWeightChartTitle1 {
            get {
                return ResourceManager.GetString("stVibChargeWeightChartTitle1", resourceCulture);
            }
        }
        
        internal static string stVibChargeWeightChartTitle2 {
            get {
                return ResourceManager.GetString("stVibChargeWeightChartTitle2", resourceCulture);
            }
        }
        
        internal static string stVibComplexity1 {
            get {
                return ResourceManager.GetString("stVibComplexity1", resourceCulture);
            }
        }
        
        internal static string stVibComplexity10 {
            get {
                return ResourceManager.GetString("stVibComplexity10", resourceCulture);
            }
        }
        
        internal static string stVibComplexity11 {
            get {
                return ResourceManager.GetString("stVibComplexity11", resourceCulture);
            }
        }
        
        internal static string stVibComplexity12 {
            get {
                return ResourceManager.GetString("stVibComplexity12", resourceCulture);
            }
        }
        
        internal static string stVibComplexity13 {
            get {
                return ResourceManager.GetString("stVibComplexity13", resourceCulture);
            }
        }
        
        internal static string stVibComplexity14 {
            get {
                return ResourceManager.GetString("stVibComplexity14", resourceCulture);
            }
        }
        
        internal static string stVibComplexity15 {
            get {
                return ResourceManager.GetString("stVibComplexity15", resourceCulture);
            }
        }
        
        internal static string stVibComplexity2 {
            get {
                return ResourceManager.GetString("stVibComplexity2", resourceCulture);
            }
        }
        
        internal static string stVibComplexity3 {
            get {
                return ResourceManager.GetString("stVibComplexity3", resourceCulture);
            }
        }
        
        internal static string stVibComplexity4 {
            get {
                return ResourceManager.GetString("stVibComplexity4", resourceCulture);
            }
        }
        
        internal static string stVibComplexity5 {
            get {
                return ResourceManager.GetString("stVibComplexity5", resourceCulture);
            }
        }
        
        internal static string stVibComplexity6 {
            get {
                return ResourceManager.GetString("stVibComplexity6", resourceCulture);
            }
        }
        
        internal static string stVibComplexity7 {
            get {
                return ResourceManager.GetString("stVibComplexity7", resourceCulture);
            }
        }
        
        internal static string stVibComplexity8 {
            get {
                return ResourceManager.GetString("stVibComplexity8", resourceCulture);
            }
        }
        
        internal static string stVibComplexity9 {
            get {
                return ResourceManager.GetString("stVibComplexity9", resourceCulture);
            }
        }
        
        internal static string stVibMoreThanOneBoundary {
            get {
                return ResourceManager.GetString("stVibMoreThanOneBoundary", resourceCulture);
            }
        }
        
        internal static string stVibMouseValue {
            get {
                return ResourceManager.GetString("stVibMouseValue", resourceCulture);
            }
        }
        
        internal static string stVibNoBoundaryDefined {
            get {
                return ResourceManager.GetString("stVibNoBoundaryDefined", resourceCulture);
            }
        }
        
        internal static string stVibNoBoundsLayer {
            get {
                return ResourceManager.GetString("stVibNoBoundsLayer", resourceCulture);
            }
        }
        
        internal static string stVibNoMonitoringPointsDefined {
            get {
                return ResourceManager.GetString("stVibNoMonitoringPointsDefined", resourceCulture);
            }
        }
        
        internal static string stVibPredictionCannotDeleteFiles {
            get {
                return ResourceManager.GetString("stVibPredictionCannotDeleteFiles", resourceCulture);
            }
        }
        
        internal static string stVibPredictionCannotFindProgram {
            get {
                return ResourceManager.GetString("stVibPredictionCannotFindProgram", resourceCulture);
            }
        }
        
        internal static string stVibPredictionChargeWeightYAxis {
            get {
                return ResourceManager.GetString("stVibPredictionChargeWeightYAxis", resourceCulture);
            }
        }
        
        internal static string stVibPredictionErrorProcessing {
            get {
                return ResourceManager.GetString("stVibPredictionErrorProcessing", resourceCulture);
            }
        }
        
        internal static string stVibPredictionFirstPredicted {
            get {
                return ResourceManager.GetString("stVibPredictionFirstPredicted", resourceCulture);
            }
        }
        
        internal static string stVibPredictionMean {
            get {
                return ResourceManager.GetString("stVibPredictionMean", resourceCulture);
            }
        }
        
        internal static string stVibPredictionNoMonitor {
            get {
                return ResourceManager.GetString("stVibPredictionNoMonitor", resourceCulture);
            }
        }
        
        internal static string stVibPredictionNotCalculated {
            get {
                return ResourceManager.GetString("stVibPredictionNotCalculated", resourceCulture);
            }
        }
        
        internal static string stVibPredictionNoWaveform {
            get {
                return ResourceManager.GetString("stVibPredictionNoWaveform", resourceCulture);
            }
        }
        
        internal static string stVibPredictionPPAResult {
            get {
                return ResourceManager.GetString("stVibPredictionPPAResult", resourceCulture);
            }
        }
        
        internal static string stVibPredictionPPDResult {
            get {
                return ResourceManager.GetString("stVibPredictionPPDResult", resourceCulture);
            }
        }
        
        internal static string stVibPredictionPPVResult {
            get {
                return ResourceManager.GetString("stVibPredictionPPVResult", resourceCulture);
            }
        }
        
        internal static string stVibPredictionProblemOpening {
            get {
                return ResourceManager.GetString("stVibPredictionProblemOpening", resourceCulture);
            }
        }
        
        internal static string stVibPredictionResultsYAxis {
            get {
                return ResourceManager.GetString("stVibPredictionResultsYAxis", resourceCulture);
            }
        }
        
        internal static string stVibPredictionResultsYAxis2 {
            get {
                return ResourceManager.GetString("stVibPredictionResultsYAxis2", resourceCulture);
            }
        }
        
        internal static string stVibPredictionResultTitle1 {
            get {
                return ResourceManager.GetString("stVibPredictionResultTitle1", resourceCulture);
            }
        }
        
        internal static string stVibPredictionResultTitle2 {
            get {
                return ResourceManager.GetString("stVibPredictionResultTitle2", resourceCulture);
            }
        }
        
        internal static string stVibPredictionResultTitle3 {
            get {
                return ResourceManager.GetString("stVibPredictionResultTitle3", resourceCulture);
            }
        }
        
        internal static string stVibPredictionScaledDistYAxis {
            get {
                return ResourceManager.GetString("stVibPredictionScaledDistYAxis", resourceCulture);
            }
        }
        
        internal static string stVibPredictionSeedFileNotFound {
            get {
                return ResourceManager.GetString("stVibPredictionSeedFileNotFound", resourceCulture);
            }
        }
        
        internal static string stVibPredictionUnableToFindOutput {
            get {
                return ResourceManager.GetString("stVibPredictionUnableToFindOutput", resourceCulture);
            }
        }
        
        internal static string stVibrationLocalLongSeed {
            get {
                return ResourceManager.GetString("stVibrationLocalLongSeed", resourceCulture);
            }
        }
        
        internal static string stVibrationMapMoreInformation {
            get {
                return ResourceManager.GetString("stVibrationMapMoreInformation", resourceCulture);
            }
        }
        
        internal static string stVibrationPreparingFiles {
            get {
                return ResourceManager.GetString("stVibrationPreparingFiles", resourceCulture);
            }
        }
        
        internal static string stVibrationReadingFile {
            get {
                return ResourceManager.GetString("stVibrationReadingFile", resourceCulture);
            }
        }
        
        internal static string stVibrationRunningModel {
            get {
                return ResourceManager.GetString("stVibrationRunningModel", resourceCulture);
            }
        }
        
        internal static string stVibrationSeedWaveform {
            get {
                return ResourceManager.GetString("stVibrationSeedWaveform", resourceCulture);
            }
        }
        
        internal static string stVibrationServer {
            get {
                return ResourceManager.GetString("stVibrationServer", resourceCulture);
            }
        }
        
        internal static string stVibrationTrace {
            get {
                return ResourceManager.GetString("stVibrationTrace", resourceCulture);
            }
        }
        
        internal static string stVibrationTraceConfirmDelete {
            get {
                return ResourceManager.GetString("stVibrationTraceConfirmDelete", resourceCulture);
            }
        }
        
        internal static string stVibrationTraceTitle1 {
            get {
                return ResourceManager.GetString("stVibrationTraceTitle1", resourceCulture);
            }
        }
        
        internal static string stVibrationTraceTitle2 {
            get {
                return ResourceManager.GetString("stVibrationTraceTitle2", resourceCulture);
            }
        }
        
        internal static string stVibrationTraceTitle3 {
            get {
                return ResourceManager.GetString("stVibrationTraceTitle3", resourceCulture);
            }
        }
        
        internal static string stVibrationUpdatingGraphs {
            get {
                return ResourceManager.GetString("stVibrationUpdatingGraphs", resourceCulture);
            }
        }
        
        internal static string stVibrationWritingFiles {
            get {
                return ResourceManager.GetString("stVibrationWritingFiles", resourceCulture);
            }
        }
        
        internal static string stVibSeedStep {
            get {
                return ResourceManager.GetString("stVibSeedStep", resourceCulture);
            }
        }
        
        internal static string stViewAll {
            get {
                return ResourceManager.GetString("stViewAll", resourceCulture);
            }
        }
        
        internal static string stViewLast {
            get {
                return ResourceManager.GetString("stViewLast", resourceCulture);
            }
        }
        
        internal static string stVisualiseTiming {
            get {
                return ResourceManager.GetString("stVisualiseTiming", resourceCulture);
            }
        }
        
        internal static string stVisualiseUnableSaveAvi {
            get {
                return ResourceManager.GetString("stVisualiseUnableSaveAvi", resourceCulture);
            }
        }
        
        internal static string stVolData {
            get {
                return ResourceManager.GetString("stVolData", resourceCulture);
            }
        }
        
        internal static string stVolume {
            get {
                return ResourceManager.GetString("stVolume", resourceCulture);
            }
        }
        
        internal static string stVolumeBlast {
            get {
                return ResourceManager.GetString("stVolumeBlast", resourceCulture);
            }
        }
        
        internal static string stVolumeDefinitions {
            get {
                return ResourceManager.GetString("stVolumeDefinitions", resourceCulture);
            }
        }
        
        internal static string stVolumeInvalid {
            get {
                return ResourceManager.GetString("stVolumeInvalid", resourceCulture);
            }
        }
        
        internal static string stVolumeOverview {
            get {
                return ResourceManager.GetString("stVolumeOverview", resourceCulture);
            }
        }
        
        internal static string stVolumeOverviewTool {
            get {
                return ResourceManager.GetString("stVolumeOverviewTool", resourceCulture);
            }
        }
        
        internal static string stVolumeOverviewToolHint {
            get {
                return ResourceManager.GetString("stVolumeOverviewToolHint", resourceCulture);
            }
        }
        
        internal static string stVolumeSelected {
            get {
                return ResourceManager.GetString("stVolumeSelected", resourceCulture);
            }
        }
        
        internal static string stVolumeTool {
            get {
                return ResourceManager.GetString("stVolumeTool", resourceCulture);
            }
        }
        
        internal static string stVolumeToolHint {
            get {
                return ResourceManager.GetString("stVolumeToolHint", resourceCulture);
            }
        }
        
        internal static string stVolumeUnder {
            get {
                return ResourceManager.GetString("stVolumeUnder", resourceCulture);
            }
        }
        
        internal static string stVolumeWizardBottomSurface {
            get {
                return ResourceManager.GetString("stVolumeWizardBottomSurface", resourceCulture);
            }
        }
        
        internal static string stVolumeWizardSliceElevation {
            get {
                return ResourceManager.GetString("stVolumeWizardSliceElevation", resourceCulture);
            }
        }
        
        internal static string stVolumeWizardSliceLength {
            get {
                return ResourceManager.GetString("stVolumeWizardSliceLength", resourceCulture);
            }
        }
        
        internal static string stVolumeWizardSliceVolume {
            get {
                return ResourceManager.GetString("stVolumeWizardSliceVolume", resourceCulture);
            }
        }
        
        internal static string stVolumeWizardTopSurface {
            get {
                return ResourceManager.GetString("stVolumeWizardTopSurface", resourceCulture);
            }
        }
        
        internal static string stVolumeWizardUndoTransaction {
            get {
                return ResourceManager.GetString("stVolumeWizardUndoTransaction", resourceCulture);
            }
        }
        
        internal static string stVolWizBackRow {
            get {
                return ResourceManager.GetString("stVolWizBackRow", resourceCulture);
            }
        }
        
        internal static string stVolWizBotSurface {
            get {
                return ResourceManager.GetString("stVolWizBotSurface", resourceCulture);
            }
        }
        
        internal static string stVolWizBoundaryPolygon {
            get {
                return ResourceManager.GetString("stVolWizBoundaryPolygon", resourceCulture);
            }
        }
        
        internal static string stVolWizDeltaVolume {
            get {
                return ResourceManager.GetString("stVolWizDeltaVolume", resourceCulture);
            }
        }
        
        internal static string stVolWizError1 {
            get {
                return ResourceManager.GetString("stVolWizError1", resourceCulture);
            }
        }
        
        internal static string stVolWizError2 {
            get {
                return ResourceManager.GetString("stVolWizError2", resourceCulture);
            }
        }
        
        internal static string stVolWizError3 {
            get {
                return ResourceManager.GetString("stVolWizError3", resourceCulture);
            }
        }
        
        internal static string stVolWizGradePeg {
            get {
                return ResourceManager.GetString("stVolWizGradePeg", resourceCulture);
            }
        }
        
        internal static string stVolWizHelpBackRow {
            get {
                return ResourceManager.GetString("stVolWizHelpBackRow", resourceCulture);
            }
        }
        
        internal static string stVolWizHelpBotSurface {
            get {
                return ResourceManager.GetString("stVolWizHelpBotSurface", resourceCulture);
            }
        }
        
        internal static string stVolWizHelpBoundaryPoly {
            get {
                return ResourceManager.GetString("stVolWizHelpBoundaryPoly", resourceCulture);
            }
        }
        
        internal static string stVolWizHelpTopSurface {
            get {
                return ResourceManager.GetString("stVolWizHelpTopSurface", resourceCulture);
            }
        }
        
        internal static string stVolWizHoleAngle {
            get {
                return ResourceManager.GetString("stVolWizHoleAngle", resourceCulture);
            }
        }
        
        internal static string stVolWizNoBackRow {
            get {
                return ResourceManager.GetString("stVolWizNoBackRow", resourceCulture);
            }
        }
        
        internal static string stVolWizNoBotSurface {
            get {
                return ResourceManager.GetString("stVolWizNoBotSurface", resourceCulture);
            }
        }
        
        internal static string stVolWizNoBoundaryPolygon {
            get {
                return ResourceManager.GetString("stVolWizNoBoundaryPolygon", resourceCulture);
            }
        }
        
        internal static string stVolWizNoRowID {
            get {
                return ResourceManager.GetString("stVolWizNoRowID", resourceCulture);
            }
        }
        
        internal static string stVolWizNoTopSurface {
            get {
                return ResourceManager.GetString("stVolWizNoTopSurface", resourceCulture);
            }
        }
        
        internal static string stVolWizPolygon {
            get {
                return ResourceManager.GetString("stVolWizPolygon", resourceCulture);
            }
        }
        
        internal static string stVolWizRegisteredSurface {
            get {
                return ResourceManager.GetString("stVolWizRegisteredSurface", resourceCulture);
            }
        }
        
        internal static string stVolWizRowID {
            get {
                return ResourceManager.GetString("stVolWizRowID", resourceCulture);
            }
        }
        
        internal static string stVolWizTopSurface {
            get {
                return ResourceManager.GetString("stVolWizTopSurface", resourceCulture);
            }
        }
        
        internal static string stVolWizUnregisteredSurface {
            get {
                return ResourceManager.GetString("stVolWizUnregisteredSurface", resourceCulture);
            }
        }
        
        internal static string stVolWizWarning1 {
            get {
                return ResourceManager.GetString("stVolWizWarning1", resourceCulture);
            }
        }
        
        internal static string stVppa {
            get {
                return ResourceManager.GetString("stVppa", resourceCulture);
            }
        }
        
        internal static string stVppd {
            get {
                return ResourceManager.GetString("stVppd", resourceCulture);
            }
        }
        
        internal static string stVppv {
            get {
                return ResourceManager.GetString("stVppv", resourceCulture);
            }
        }
    }
}
