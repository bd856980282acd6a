namespace Galmevo.SPCommon.Properties {
    internal partial class StrResources {
        
        internal static string stStdDev {
            get {
                return ResourceManager.GetString("stStdDev", resourceCulture);
            }
        }
        
        internal static string stStemming {
            get {
                return ResourceManager.GetString("stStemming", resourceCulture);
            }
        }
        
        internal static string stStillHaveDuplIds {
            get {
                return ResourceManager.GetString("stStillHaveDuplIds", resourceCulture);
            }
        }
        
        internal static string stStrata {
            get {
                return ResourceManager.GetString("stStrata", resourceCulture);
            }
        }
        
        internal static string stStrataImportOutofOrder {
            get {
                return ResourceManager.GetString("stStrataImportOutofOrder", resourceCulture);
            }
        }
        
        internal static string stStrataSurfProblem {
            get {
                return ResourceManager.GetString("stStrataSurfProblem", resourceCulture);
            }
        }
        
        internal static string stStrataUpdate {
            get {
                return ResourceManager.GetString("stStrataUpdate", resourceCulture);
            }
        }
        
        internal static string stSTRFileError {
            get {
                return ResourceManager.GetString("stSTRFileError", resourceCulture);
            }
        }
        
        internal static string stStrFiles {
            get {
                return ResourceManager.GetString("stStrFiles", resourceCulture);
            }
        }
        
        internal static string stSTRImportCaption {
            get {
                return ResourceManager.GetString("stSTRImportCaption", resourceCulture);
            }
        }
        
        internal static string stSTRImportResult {
            get {
                return ResourceManager.GetString("stSTRImportResult", resourceCulture);
            }
        }
        
        internal static string stSTRImportResult1 {
            get {
                return ResourceManager.GetString("stSTRImportResult1", resourceCulture);
            }
        }
        
        internal static string stSTRImportResult2 {
            get {
                return ResourceManager.GetString("stSTRImportResult2", resourceCulture);
            }
        }
        
        internal static string stSTRMultipleLinesInFile {
            get {
                return ResourceManager.GetString("stSTRMultipleLinesInFile", resourceCulture);
            }
        }
        
        internal static string stStrtaCalcProblem {
            get {
                return ResourceManager.GetString("stStrtaCalcProblem", resourceCulture);
            }
        }
        
        internal static string stSubmitted {
            get {
                return ResourceManager.GetString("stSubmitted", resourceCulture);
            }
        }
        
        internal static string stSubmittingJob {
            get {
                return ResourceManager.GetString("stSubmittingJob", resourceCulture);
            }
        }
        
        internal static string stSubMSLeadinEdit {
            get {
                return ResourceManager.GetString("stSubMSLeadinEdit", resourceCulture);
            }
        }
        
        internal static string stSuccess {
            get {
                return ResourceManager.GetString("stSuccess", resourceCulture);
            }
        }
        
        internal static string stSuccessConnTest {
            get {
                return ResourceManager.GetString("stSuccessConnTest", resourceCulture);
            }
        }
        
        internal static string stSumDecksTooLong {
            get {
                return ResourceManager.GetString("stSumDecksTooLong", resourceCulture);
            }
        }
        
        internal static string stSummaryBlock {
            get {
                return ResourceManager.GetString("stSummaryBlock", resourceCulture);
            }
        }
        
        internal static string stSummaryBlockAngle {
            get {
                return ResourceManager.GetString("stSummaryBlockAngle", resourceCulture);
            }
        }
        
        internal static string stSummaryBlockAverageActualHoleLength {
            get {
                return ResourceManager.GetString("stSummaryBlockAverageActualHoleLength", resourceCulture);
            }
        }
        
        internal static string stSummaryBlockAverageBenchHeight {
            get {
                return ResourceManager.GetString("stSummaryBlockAverageBenchHeight", resourceCulture);
            }
        }
        
        internal static string stSummaryBlockAverageDesignHoleLength {
            get {
                return ResourceManager.GetString("stSummaryBlockAverageDesignHoleLength", resourceCulture);
            }
        }
        
        internal static string stSummaryBlockBlastedTonnage {
            get {
                return ResourceManager.GetString("stSummaryBlockBlastedTonnage", resourceCulture);
            }
        }
        
        internal static string stSummaryBlockBlastedVolume {
            get {
                return ResourceManager.GetString("stSummaryBlockBlastedVolume", resourceCulture);
            }
        }
        
        internal static string stSummaryBlockBurden {
            get {
                return ResourceManager.GetString("stSummaryBlockBurden", resourceCulture);
            }
        }
        
        internal static string stSummaryBlockDesignChargeWeight {
            get {
                return ResourceManager.GetString("stSummaryBlockDesignChargeWeight", resourceCulture);
            }
        }
        
        internal static string stSummaryBlockDrillMetres {
            get {
                return ResourceManager.GetString("stSummaryBlockDrillMetres", resourceCulture);
            }
        }
        
        internal static string stSummaryBlockFirstRowBurden {
            get {
                return ResourceManager.GetString("stSummaryBlockFirstRowBurden", resourceCulture);
            }
        }
        
        internal static string stSummaryBlockHeadline {
            get {
                return ResourceManager.GetString("stSummaryBlockHeadline", resourceCulture);
            }
        }
        
        internal static string stSummaryBlockHoleAngle {
            get {
                return ResourceManager.GetString("stSummaryBlockHoleAngle", resourceCulture);
            }
        }
        
        internal static string stSummaryBlockHoleDiameter {
            get {
                return ResourceManager.GetString("stSummaryBlockHoleDiameter", resourceCulture);
            }
        }
        
        internal static string stSummaryBlockHoleType {
            get {
                return ResourceManager.GetString("stSummaryBlockHoleType", resourceCulture);
            }
        }
        
        internal static string stSummaryBlockNumberOfHoles {
            get {
                return ResourceManager.GetString("stSummaryBlockNumberOfHoles", resourceCulture);
            }
        }
        
        internal static string stSummaryBlockNumHoles {
            get {
                return ResourceManager.GetString("stSummaryBlockNumHoles", resourceCulture);
            }
        }
        
        internal static string stSummaryBlockRockDensity {
            get {
                return ResourceManager.GetString("stSummaryBlockRockDensity", resourceCulture);
            }
        }
        
        internal static string stSummaryBlockSpacing {
            get {
                return ResourceManager.GetString("stSummaryBlockSpacing", resourceCulture);
            }
        }
        
        internal static string stSummaryBlockStemming {
            get {
                return ResourceManager.GetString("stSummaryBlockStemming", resourceCulture);
            }
        }
        
        internal static string stSummaryBlockSubdrill {
            get {
                return ResourceManager.GetString("stSummaryBlockSubdrill", resourceCulture);
            }
        }
        
        internal static string stSummaryBlockTotalDrilled {
            get {
                return ResourceManager.GetString("stSummaryBlockTotalDrilled", resourceCulture);
            }
        }
        
        internal static string stSurfaceA {
            get {
                return ResourceManager.GetString("stSurfaceA", resourceCulture);
            }
        }
        
        internal static string stSurfaceAbbrev {
            get {
                return ResourceManager.GetString("stSurfaceAbbrev", resourceCulture);
            }
        }
        
        internal static string stSurfaceB {
            get {
                return ResourceManager.GetString("stSurfaceB", resourceCulture);
            }
        }
        
        internal static string stSurfaceC {
            get {
                return ResourceManager.GetString("stSurfaceC", resourceCulture);
            }
        }
        
        internal static string stSurfaceClass {
            get {
                return ResourceManager.GetString("stSurfaceClass", resourceCulture);
            }
        }
        
        internal static string stSurfaceClassInfo {
            get {
                return ResourceManager.GetString("stSurfaceClassInfo", resourceCulture);
            }
        }
        
        internal static string stSurfaceClassStatus {
            get {
                return ResourceManager.GetString("stSurfaceClassStatus", resourceCulture);
            }
        }
        
        internal static string stSurfaceClassToString {
            get {
                return ResourceManager.GetString("stSurfaceClassToString", resourceCulture);
            }
        }
        
        internal static string stSurfaceD {
            get {
                return ResourceManager.GetString("stSurfaceD", resourceCulture);
            }
        }
        
        internal static string stSurfaceDrillBench {
            get {
                return ResourceManager.GetString("stSurfaceDrillBench", resourceCulture);
            }
        }
        
        internal static string stSurfaceDrillFloor {
            get {
                return ResourceManager.GetString("stSurfaceDrillFloor", resourceCulture);
            }
        }
        
        internal static string stSurfaceDrillFloor1 {
            get {
                return ResourceManager.GetString("stSurfaceDrillFloor1", resourceCulture);
            }
        }
        
        internal static string stSurfaceDrillFloor2 {
            get {
                return ResourceManager.GetString("stSurfaceDrillFloor2", resourceCulture);
            }
        }
        
        internal static string stSurfaceDrillFloor3 {
            get {
                return ResourceManager.GetString("stSurfaceDrillFloor3", resourceCulture);
            }
        }
        
        internal static string stSurfaceDrillFloor4 {
            get {
                return ResourceManager.GetString("stSurfaceDrillFloor4", resourceCulture);
            }
        }
        
        internal static string stSurfaceE {
            get {
                return ResourceManager.GetString("stSurfaceE", resourceCulture);
            }
        }
        
        internal static string stSurfaceF {
            get {
                return ResourceManager.GetString("stSurfaceF", resourceCulture);
            }
        }
        
        internal static string stSurfaceFace {
            get {
                return ResourceManager.GetString("stSurfaceFace", resourceCulture);
            }
        }
        
        internal static string stSurfaceG {
            get {
                return ResourceManager.GetString("stSurfaceG", resourceCulture);
            }
        }
        
        internal static string stSurfaceH {
            get {
                return ResourceManager.GetString("stSurfaceH", resourceCulture);
            }
        }
        
        internal static string stSurfaceI {
            get {
                return ResourceManager.GetString("stSurfaceI", resourceCulture);
            }
        }
        
        internal static string stSurfaceJ {
            get {
                return ResourceManager.GetString("stSurfaceJ", resourceCulture);
            }
        }
        
        internal static string stSurfaceK {
            get {
                return ResourceManager.GetString("stSurfaceK", resourceCulture);
            }
        }
        
        internal static string stSurfaceL {
            get {
                return ResourceManager.GetString("stSurfaceL", resourceCulture);
            }
        }
        
        internal static string stSurfaceM {
            get {
                return ResourceManager.GetString("stSurfaceM", resourceCulture);
            }
        }
        
        internal static string stSurfaceManager {
            get {
                return ResourceManager.GetString("stSurfaceManager", resourceCulture);
            }
        }
        
        internal static string stSurfaceN {
            get {
                return ResourceManager.GetString("stSurfaceN", resourceCulture);
            }
        }
        
        internal static string stSurfaceO {
            get {
                return ResourceManager.GetString("stSurfaceO", resourceCulture);
            }
        }
        
        internal static string stSurfaceP {
            get {
                return ResourceManager.GetString("stSurfaceP", resourceCulture);
            }
        }
        
        internal static string stSurfacePostFloor {
            get {
                return ResourceManager.GetString("stSurfacePostFloor", resourceCulture);
            }
        }
        
        internal static string stSurfacePostMuck {
            get {
                return ResourceManager.GetString("stSurfacePostMuck", resourceCulture);
            }
        }
        
        internal static string stSurfacePostVolume {
            get {
                return ResourceManager.GetString("stSurfacePostVolume", resourceCulture);
            }
        }
        
        internal static string stSurfaceQ {
            get {
                return ResourceManager.GetString("stSurfaceQ", resourceCulture);
            }
        }
        
        internal static string stSurfaceR {
            get {
                return ResourceManager.GetString("stSurfaceR", resourceCulture);
            }
        }
        
        internal static string stSurfaceS {
            get {
                return ResourceManager.GetString("stSurfaceS", resourceCulture);
            }
        }
        
        internal static string stSurfaceT {
            get {
                return ResourceManager.GetString("stSurfaceT", resourceCulture);
            }
        }
        
        internal static string stSurfaceTie {
            get {
                return ResourceManager.GetString("stSurfaceTie", resourceCulture);
            }
        }
        
        internal static string stSurfaceTool {
            get {
                return ResourceManager.GetString("stSurfaceTool", resourceCulture);
            }
        }
        
        internal static string stSurfaceToolHint {
            get {
                return ResourceManager.GetString("stSurfaceToolHint", resourceCulture);
            }
        }
        
        internal static string stSurfaceTopography {
            get {
                return ResourceManager.GetString("stSurfaceTopography", resourceCulture);
            }
        }
        
        internal static string stSurfaceU {
            get {
                return ResourceManager.GetString("stSurfaceU", resourceCulture);
            }
        }
        
        internal static string stSurfaceV {
            get {
                return ResourceManager.GetString("stSurfaceV", resourceCulture);
            }
        }
        
        internal static string stSurfaceVolume {
            get {
                return ResourceManager.GetString("stSurfaceVolume", resourceCulture);
            }
        }
        
        internal static string stSurfaceW {
            get {
                return ResourceManager.GetString("stSurfaceW", resourceCulture);
            }
        }
        
        internal static string stSurfaceX {
            get {
                return ResourceManager.GetString("stSurfaceX", resourceCulture);
            }
        }
        
        internal static string stSurpacExportFiles {
            get {
                return ResourceManager.GetString("stSurpacExportFiles", resourceCulture);
            }
        }
        
        internal static string stSurpacExportHoles {
            get {
                return ResourceManager.GetString("stSurpacExportHoles", resourceCulture);
            }
        }
        
        internal static string stSurpacFiles {
            get {
                return ResourceManager.GetString("stSurpacFiles", resourceCulture);
            }
        }
        
        internal static string stSurpacNewTemplate {
            get {
                return ResourceManager.GetString("stSurpacNewTemplate", resourceCulture);
            }
        }
        
        internal static string stSurpacRawdonHoles {
            get {
                return ResourceManager.GetString("stSurpacRawdonHoles", resourceCulture);
            }
        }
        
        internal static string stSurpacTemplateError2 {
            get {
                return ResourceManager.GetString("stSurpacTemplateError2", resourceCulture);
            }
        }
        
        internal static string stSurpacTemplateFiles {
            get {
                return ResourceManager.GetString("stSurpacTemplateFiles", resourceCulture);
            }
        }
        
        internal static string stSurpacTemplateIllegalCharacters {
            get {
                return ResourceManager.GetString("stSurpacTemplateIllegalCharacters", resourceCulture);
            }
        }
        
        internal static string stSurpacTemplateMissingFields {
            get {
                return ResourceManager.GetString("stSurpacTemplateMissingFields", resourceCulture);
            }
        }
        
        internal static string stSurpacTemplateMissingFields1 {
            get {
                return ResourceManager.GetString("stSurpacTemplateMissingFields1", resourceCulture);
            }
        }
        
        internal static string stSurveyAssessment {
            get {
                return ResourceManager.GetString("stSurveyAssessment", resourceCulture);
            }
        }
        
        internal static string stSurveyAssessmentMissingFace {
            get {
                return ResourceManager.GetString("stSurveyAssessmentMissingFace", resourceCulture);
            }
        }
        
        internal static string stSurveyAssessmentReport1 {
            get {
                return ResourceManager.GetString("stSurveyAssessmentReport1", resourceCulture);
            }
        }
        
        internal static string stSurveyAssessmentReport10 {
            get {
                return ResourceManager.GetString("stSurveyAssessmentReport10", resourceCulture);
            }
        }
        
        internal static string stSurveyAssessmentReport11 {
            get {
                return ResourceManager.GetString("stSurveyAssessmentReport11", resourceCulture);
            }
        }
        
        internal static string stSurveyAssessmentReport12 {
            get {
                return ResourceManager.GetString("stSurveyAssessmentReport12", resourceCulture);
            }
        }
        
        internal static string stSurveyAssessmentReport2 {
            get {
                return ResourceManager.GetString("stSurveyAssessmentReport2", resourceCulture);
            }
        }
        
        internal static string stSurveyAssessmentReport3 {
            get {
                return ResourceManager.GetString("stSurveyAssessmentReport3", resourceCulture);
            }
        }
        
        internal static string stSurveyAssessmentReport4 {
            get {
                return ResourceManager.GetString("stSurveyAssessmentReport4", resourceCulture);
            }
        }
        
        internal static string stSurveyAssessmentReport5 {
            get {
                return ResourceManager.GetString("stSurveyAssessmentReport5", resourceCulture);
            }
        }
        
        internal static string stSurveyAssessmentReport6 {
            get {
                return ResourceManager.GetString("stSurveyAssessmentReport6", resourceCulture);
            }
        }
        
        internal static string stSurveyAssessmentReport7 {
            get {
                return ResourceManager.GetString("stSurveyAssessmentReport7", resourceCulture);
            }
        }
        
        internal static string stSurveyAssessmentReport8 {
            get {
                return ResourceManager.GetString("stSurveyAssessmentReport8", resourceCulture);
            }
        }
        
        internal static string stSurveyAssessmentReport9 {
            get {
                return ResourceManager.GetString("stSurveyAssessmentReport9", resourceCulture);
            }
        }
        
        internal static string stSurveyAssessmentReportDataType {
            get {
                return ResourceManager.GetString("stSurveyAssessmentReportDataType", resourceCulture);
            }
        }
        
        internal static string stSurveyAssessmentReportHeader {
            get {
                return ResourceManager.GetString("stSurveyAssessmentReportHeader", resourceCulture);
            }
        }
        
        internal static string stSurveyAssessmentReportNumPoints {
            get {
                return ResourceManager.GetString("stSurveyAssessmentReportNumPoints", resourceCulture);
            }
        }
        
        internal static string stSurveyAssessmentReportStation {
            get {
                return ResourceManager.GetString("stSurveyAssessmentReportStation", resourceCulture);
            }
        }
        
        internal static string stSurveyAssessmentTool {
            get {
                return ResourceManager.GetString("stSurveyAssessmentTool", resourceCulture);
            }
        }
        
        internal static string stSurveyAssessmentToolDesc {
            get {
                return ResourceManager.GetString("stSurveyAssessmentToolDesc", resourceCulture);
            }
        }
        
        internal static string stSurveyNewGradePeg {
            get {
                return ResourceManager.GetString("stSurveyNewGradePeg", resourceCulture);
            }
        }
        
        internal static string stSurveyPoint {
            get {
                return ResourceManager.GetString("stSurveyPoint", resourceCulture);
            }
        }
        
        internal static string stSurveyPointStatus {
            get {
                return ResourceManager.GetString("stSurveyPointStatus", resourceCulture);
            }
        }
        
        internal static string stSurveyPointTool {
            get {
                return ResourceManager.GetString("stSurveyPointTool", resourceCulture);
            }
        }
        
        internal static string stSurveyPointToolHint {
            get {
                return ResourceManager.GetString("stSurveyPointToolHint", resourceCulture);
            }
        }
        
        internal static string stSurveySettings {
            get {
                return ResourceManager.GetString("stSurveySettings", resourceCulture);
            }
        }
        
        internal static string stSurveyStation {
            get {
                return ResourceManager.GetString("stSurveyStation", resourceCulture);
            }
        }
        
        internal static string stSurveyStationIDError1 {
            get {
                return ResourceManager.GetString("stSurveyStationIDError1", resourceCulture);
            }
        }
        
        internal static string stSurveyStationIDError2 {
            get {
                return ResourceManager.GetString("stSurveyStationIDError2", resourceCulture);
            }
        }
        
        internal static string stSurveyStationIDError3 {
            get {
                return ResourceManager.GetString("stSurveyStationIDError3", resourceCulture);
            }
        }
        
        internal static string stSurveyStationManager {
            get {
                return ResourceManager.GetString("stSurveyStationManager", resourceCulture);
            }
        }
        
        internal static string stSurveyStationsConfirmDelete {
            get {
                return ResourceManager.GetString("stSurveyStationsConfirmDelete", resourceCulture);
            }
        }
        
        internal static string stSurveyStationsConfirmDeleteCaption {
            get {
                return ResourceManager.GetString("stSurveyStationsConfirmDeleteCaption", resourceCulture);
            }
        }
        
        internal static string stSurveyStationsDefaultName {
            get {
                return ResourceManager.GetString("stSurveyStationsDefaultName", resourceCulture);
            }
        }
        
        internal static string stSwebrecCalculating {
            get {
                return ResourceManager.GetString("stSwebrecCalculating", resourceCulture);
            }
        }
        
        internal static string stSwebrecFiles {
            get {
                return ResourceManager.GetString("stSwebrecFiles", resourceCulture);
            }
        }
        
        internal static string stTask {
            get {
                return ResourceManager.GetString("stTask", resourceCulture);
            }
        }
        
        internal static string stTemperature {
            get {
                return ResourceManager.GetString("stTemperature", resourceCulture);
            }
        }
        
        internal static string stTemperatureHistory {
            get {
                return ResourceManager.GetString("stTemperatureHistory", resourceCulture);
            }
        }
        
        internal static string stTemplateExists {
            get {
                return ResourceManager.GetString("stTemplateExists", resourceCulture);
            }
        }
        
        internal static string stTestingConnection {
            get {
                return ResourceManager.GetString("stTestingConnection", resourceCulture);
            }
        }
        
        internal static string stTextFiles {
            get {
                return ResourceManager.GetString("stTextFiles", resourceCulture);
            }
        }
        
        internal static string stTextImporter {
            get {
                return ResourceManager.GetString("stTextImporter", resourceCulture);
            }
        }
        
        internal static string stTheBlastIQServerDidNotRespondInATimelyFashion {
            get {
                return ResourceManager.GetString("stTheBlastIQServerDidNotRespondInATimelyFashion", resourceCulture);
            }
        }
        
        internal static string stTheBlastIQServerDidNotRespondToYourRequestInATimelyFashion {
            get {
                return ResourceManager.GetString("stTheBlastIQServerDidNotRespondToYourRequestInATimelyFashion", resourceCulture);
            }
        }
        
        internal static string stThereAreNoFrontRowHolesSelected {
            get {
                return ResourceManager.GetString("stThereAreNoFrontRowHolesSelected", resourceCulture);
            }
        }
        
        internal static string stThereAreNoFrontRowHolesVisible {
            get {
                return ResourceManager.GetString("stThereAreNoFrontRowHolesVisible", resourceCulture);
            }
        }
        
        internal static string stThereAreNoHolesSelected {
            get {
                return ResourceManager.GetString("stThereAreNoHolesSelected", resourceCulture);
            }
        }
        
        internal static string stTheSelectedSiteDoesNotHaveACoordinateTransformConfigured {
            get {
                return ResourceManager.GetString("stTheSelectedSiteDoesNotHaveACoordinateTransformConfigured", resourceCulture);
            }
        }
        
        internal static string stTheSelectedSiteDoesNotHaveAnyResourcesConfigured {
            get {
                return ResourceManager.GetString("stTheSelectedSiteDoesNotHaveAnyResourcesConfigured", resourceCulture);
            }
        }
        
        internal static string stTheSpecifiedProductIsNotValidToUseAsBackfill {
            get {
                return ResourceManager.GetString("stTheSpecifiedProductIsNotValidToUseAsBackfill", resourceCulture);
            }
        }
        
        internal static string stThickness {
            get {
                return ResourceManager.GetString("stThickness", resourceCulture);
            }
        }
        
        internal static string stThisWillClose {
            get {
                return ResourceManager.GetString("stThisWillClose", resourceCulture);
            }
        }
        
        internal static string stTieDuplHoles {
            get {
                return ResourceManager.GetString("stTieDuplHoles", resourceCulture);
            }
        }
        
        internal static string stTieInfo1 {
            get {
                return ResourceManager.GetString("stTieInfo1", resourceCulture);
            }
        }
        
        internal static string stTieInfo10 {
            get {
                return ResourceManager.GetString("stTieInfo10", resourceCulture);
            }
        }
        
        internal static string stTieInfo2 {
            get {
                return ResourceManager.GetString("stTieInfo2", resourceCulture);
            }
        }
        
        internal static string stTieInfo3 {
            get {
                return ResourceManager.GetString("stTieInfo3", resourceCulture);
            }
        }
        
        internal static string stTieInfo4 {
            get {
                return ResourceManager.GetString("stTieInfo4", resourceCulture);
            }
        }
        
        internal static string stTieInfo5 {
            get {
                return ResourceManager.GetString("stTieInfo5", resourceCulture);
            }
        }
        
        internal static string stTieInfo6 {
            get {
                return ResourceManager.GetString("stTieInfo6", resourceCulture);
            }
        }
        
        internal static string stTieInfo7 {
            get {
                return ResourceManager.GetString("stTieInfo7", resourceCulture);
            }
        }
        
        internal static string stTieInfo8 {
            get {
                return ResourceManager.GetString("stTieInfo8", resourceCulture);
            }
        }
        
        internal static string stTieInfo9 {
            get {
                return ResourceManager.GetString("stTieInfo9", resourceCulture);
            }
        }
        
        internal static string stTieInvalidTie {
            get {
                return ResourceManager.GetString("stTieInvalidTie", resourceCulture);
            }
        }
        
        internal static string stTieTo {
            get {
                return ResourceManager.GetString("stTieTo", resourceCulture);
            }
        }
        
        internal static string stTieTool {
            get {
                return ResourceManager.GetString("stTieTool", resourceCulture);
            }
        }
        
        internal static string stTieToolHint {
            get {
                return ResourceManager.GetString("stTieToolHint", resourceCulture);
            }
        }
        
        internal static string stTieTooLong {
            get {
                return ResourceManager.GetString("stTieTooLong", resourceCulture);
            }
        }
        
        internal static string stTieToolSwipeMode {
            get {
                return ResourceManager.GetString("stTieToolSwipeMode", resourceCulture);
            }
        }
        
        internal static string stTime {
            get {
                return ResourceManager.GetString("stTime", resourceCulture);
            }
        }
        
        internal static string stTimeEnvelopeTitle1 {
            get {
                return ResourceManager.GetString("stTimeEnvelopeTitle1", resourceCulture);
            }
        }
        
        internal static string stTimeEnvelopeTitle2 {
            get {
                return ResourceManager.GetString("stTimeEnvelopeTitle2", resourceCulture);
            }
        }
        
        internal static string stTimeEnvelopeTitle3 {
            get {
                return ResourceManager.GetString("stTimeEnvelopeTitle3", resourceCulture);
            }
        }
        
        internal static string stTimeEnvelopeTitle4 {
            get {
                return ResourceManager.GetString("stTimeEnvelopeTitle4", resourceCulture);
            }
        }
        
        internal static string stTimeEnvelopeTitle4a {
            get {
                return ResourceManager.GetString("stTimeEnvelopeTitle4a", resourceCulture);
            }
        }
        
        internal static string stTimeEnvelopeTitle5 {
            get {
                return ResourceManager.GetString("stTimeEnvelopeTitle5", resourceCulture);
            }
        }
        
        internal static string stTimeEnvelopeTitle6a {
            get {
                return ResourceManager.GetString("stTimeEnvelopeTitle6a", resourceCulture);
            }
        }
        
        internal static string stTimeEnvelopeTitle6b {
            get {
                return ResourceManager.GetString("stTimeEnvelopeTitle6b", resourceCulture);
            }
        }
        
        internal static string stTimeOccurred {
            get {
                return ResourceManager.GetString("stTimeOccurred", resourceCulture);
            }
        }
        
        internal static string stTimeVisualiseFormat {
            get {
                return ResourceManager.GetString("stTimeVisualiseFormat", resourceCulture);
            }
        }
        
        internal static string stTimingContoursReportHeading {
            get {
                return ResourceManager.GetString("stTimingContoursReportHeading", resourceCulture);
            }
        }
        
        internal static string stTimingLineCalc {
            get {
                return ResourceManager.GetString("stTimingLineCalc", resourceCulture);
            }
        }
        
        internal static string stTimingOverlap {
            get {
                return ResourceManager.GetString("stTimingOverlap", resourceCulture);
            }
        }
        
        internal static string stTimingOverlap1 {
            get {
                return ResourceManager.GetString("stTimingOverlap1", resourceCulture);
            }
        }
        
        internal static string stTimingOverlapOverview {
            get {
                return ResourceManager.GetString("stTimingOverlapOverview", resourceCulture);
            }
        }
        
        internal static string stTimingOverlapSettingsName {
            get {
                return ResourceManager.GetString("stTimingOverlapSettingsName", resourceCulture);
            }
        }
        
        internal static string stTimingOverlapTabPageHint {
            get {
                return ResourceManager.GetString("stTimingOverlapTabPageHint", resourceCulture);
            }
        }
        
        internal static string stTimingOverlapXAxisTitle {
            get {
                return ResourceManager.GetString("stTimingOverlapXAxisTitle", resourceCulture);
            }
        }
        
        internal static string stTimingProblem {
            get {
                return ResourceManager.GetString("stTimingProblem", resourceCulture);
            }
        }
        
        internal static string stTimoutWhileReady {
            get {
                return ResourceManager.GetString("stTimoutWhileReady", resourceCulture);
            }
        }
        
        internal static string stTitle {
            get {
                return ResourceManager.GetString("stTitle", resourceCulture);
            }
        }
        
        internal static string stTitleAuthor {
            get {
                return ResourceManager.GetString("stTitleAuthor", resourceCulture);
            }
        }
        
        internal static string stTonnage {
            get {
                return ResourceManager.GetString("stTonnage", resourceCulture);
            }
        }
        
        internal static string stTooManyBlastDets {
            get {
                return ResourceManager.GetString("stTooManyBlastDets", resourceCulture);
            }
        }
        
        internal static string stTooManyDets {
            get {
                return ResourceManager.GetString("stTooManyDets", resourceCulture);
            }
        }
        
        internal static string stTooManyDetsInHole {
            get {
                return ResourceManager.GetString("stTooManyDetsInHole", resourceCulture);
            }
        }
        
        internal static string stTooManyDetsMissing {
            get {
                return ResourceManager.GetString("stTooManyDetsMissing", resourceCulture);
            }
        }
        
        internal static string stTooManyDomains {
            get {
                return ResourceManager.GetString("stTooManyDomains", resourceCulture);
            }
        }
        
        internal static string stTooManyHoleTypes {
            get {
                return ResourceManager.GetString("stTooManyHoleTypes", resourceCulture);
            }
        }
        
        internal static string stTooManyLeadins {
            get {
                return ResourceManager.GetString("stTooManyLeadins", resourceCulture);
            }
        }
        
        internal static string stTooManyMaterialTypes {
            get {
                return ResourceManager.GetString("stTooManyMaterialTypes", resourceCulture);
            }
        }
        
        internal static string stTop {
            get {
                return ResourceManager.GetString("stTop", resourceCulture);
            }
        }
        
        internal static string stTotal {
            get {
                return ResourceManager.GetString("stTotal", resourceCulture);
            }
        }
        
        internal static string stTotalHoles {
            get {
                return ResourceManager.GetString("stTotalHoles", resourceCulture);
            }
        }
        
        internal static string stTotalLoadWarns {
            get {
                return ResourceManager.GetString("stTotalLoadWarns", resourceCulture);
            }
        }
        
        internal static string stTransformHolesHaveActuals {
            get {
                return ResourceManager.GetString("stTransformHolesHaveActuals", resourceCulture);
            }
        }
        
        internal static string stTriangles {
            get {
                return ResourceManager.GetString("stTriangles", resourceCulture);
            }
        }
        
        internal static string stTrue {
            get {
                return ResourceManager.GetString("stTrue", resourceCulture);
            }
        }
        
        internal static string stTruPulseFiles {
            get {
                return ResourceManager.GetString("stTruPulseFiles", resourceCulture);
            }
        }
        
        internal static string stTwoSurfaceOperation {
            get {
                return ResourceManager.GetString("stTwoSurfaceOperation", resourceCulture);
            }
        }
        
        internal static string stType {
            get {
                return ResourceManager.GetString("stType", resourceCulture);
            }
        }
        
        internal static string stUnableExportSurfEBS {
            get {
                return ResourceManager.GetString("stUnableExportSurfEBS", resourceCulture);
            }
        }
        
        internal static string stUnableGetMeasures {
            get {
                return ResourceManager.GetString("stUnableGetMeasures", resourceCulture);
            }
        }
        
        internal static string stUnabletoCalc {
            get {
                return ResourceManager.GetString("stUnabletoCalc", resourceCulture);
            }
        }
        
        internal static string stUnableToCreateExportFile {
            get {
                return ResourceManager.GetString("stUnableToCreateExportFile", resourceCulture);
            }
        }
        
        internal static string stUnableToCreateExportFile1 {
            get {
                return ResourceManager.GetString("stUnableToCreateExportFile1", resourceCulture);
            }
        }
        
        internal static string stUnableToDelete {
            get {
                return ResourceManager.GetString("stUnableToDelete", resourceCulture);
            }
        }
        
        internal static string stUnableToFindOutput {
            get {
                return ResourceManager.GetString("stUnableToFindOutput", resourceCulture);
            }
        }
        
        internal static string stUnableToGetProducts {
            get {
                return ResourceManager.GetString("stUnableToGetProducts", resourceCulture);
            }
        }
    }
}
