namespace Galmevo.SPCommon.Properties {
    internal partial class StrResources {

        internal static string stBlisAuithorizationError {
            get {
                return ResourceManager.GetString("stBlisAuithorizationError", resourceCulture);
            }
        }

        internal static string stBlisAuthenticationError {
            get {
                return ResourceManager.GetString("stBlisAuthenticationError", resourceCulture);
            }
        }

        internal static string stBlisAvmDomainNotFound {
            get {
                return ResourceManager.GetString("stBlisAvmDomainNotFound", resourceCulture);
            }
        }

        internal static string stBlisAvmJobFailedSubmit {
            get {
                return ResourceManager.GetString("stBlisAvmJobFailedSubmit", resourceCulture);
            }
        }

        internal static string stBlisAvmJobNotFound {
            get {
                return ResourceManager.GetString("stBlisAvmJobNotFound", resourceCulture);
            }
        }

        internal static string stBlisAvmPoiNotFound {
            get {
                return ResourceManager.GetString("stBlisAvmPoiNotFound", resourceCulture);
            }
        }

        internal static string stBlisAvmSiteNotFound {
            get {
                return ResourceManager.GetString("stBlisAvmSiteNotFound", resourceCulture);
            }
        }

        internal static string stBlisBlastNotFound {
            get {
                return ResourceManager.GetString("stBlisBlastNotFound", resourceCulture);
            }
        }

        internal static string stBlisDuplicateGlobalId {
            get {
                return ResourceManager.GetString("stBlisDuplicateGlobalId", resourceCulture);
            }
        }

        internal static string stBlisDuplicateName {
            get {
                return ResourceManager.GetString("stBlisDuplicateName", resourceCulture);
            }
        }

        internal static string stBlisFileAlreadyPresent {
            get {
                return ResourceManager.GetString("stBlisFileAlreadyPresent", resourceCulture);
            }
        }

        internal static string stBlisMasterIDGenDown {
            get {
                return ResourceManager.GetString("stBlisMasterIDGenDown", resourceCulture);
            }
        }

        internal static string stBlisNewGuidForFile {
            get {
                return ResourceManager.GetString("stBlisNewGuidForFile", resourceCulture);
            }
        }

        internal static string stBlisNoDataFound {
            get {
                return ResourceManager.GetString("stBlisNoDataFound", resourceCulture);
            }
        }

        internal static string stBlisUnspecifiedError {
            get {
                return ResourceManager.GetString("stBlisUnspecifiedError", resourceCulture);
            }
        }

        internal static string stRelabelDuplToolHint {
            get {
                return ResourceManager.GetString("stRelabelDuplToolHint", resourceCulture);
            }
        }

        internal static string stResectionAddSolution {
            get {
                return ResourceManager.GetString("stResectionAddSolution", resourceCulture);
            }
        }

        internal static string stResectionAddingTriangle {
            get {
                return ResourceManager.GetString("stResectionAddingTriangle", resourceCulture);
            }
        }

        internal static string stResectionFromDistance {
            get {
                return ResourceManager.GetString("stResectionFromDistance", resourceCulture);
            }
        }

        internal static string stResectionFromResection {
            get {
                return ResourceManager.GetString("stResectionFromResection", resourceCulture);
            }
        }

        internal static string stResectionSetupTriangles {
            get {
                return ResourceManager.GetString("stResectionSetupTriangles", resourceCulture);
            }
        }

        internal static string stResectionTriangleStatus {
            get {
                return ResourceManager.GetString("stResectionTriangleStatus", resourceCulture);
            }
        }

        internal static string stResetDesign {
            get {
                return ResourceManager.GetString("stResetDesign", resourceCulture);
            }
        }

        internal static string stResetOrientation {
            get {
                return ResourceManager.GetString("stResetOrientation", resourceCulture);
            }
        }

        internal static string stResults {
            get {
                return ResourceManager.GetString("stResults", resourceCulture);
            }
        }

        internal static string stRetrievingData {
            get {
                return ResourceManager.GetString("stRetrievingData", resourceCulture);
            }
        }

        internal static string stRetrievingSiteData {
            get {
                return ResourceManager.GetString("stRetrievingSiteData", resourceCulture);
            }
        }

        internal static string stRightMarkerAbbrev {
            get {
                return ResourceManager.GetString("stRightMarkerAbbrev", resourceCulture);
            }
        }

        internal static string stRow {
            get {
                return ResourceManager.GetString("stRow", resourceCulture);
            }
        }

        internal static string stRowInfo1 {
            get {
                return ResourceManager.GetString("stRowInfo1", resourceCulture);
            }
        }

        internal static string stRowInfo2 {
            get {
                return ResourceManager.GetString("stRowInfo2", resourceCulture);
            }
        }

        internal static string stRowLabelStart {
            get {
                return ResourceManager.GetString("stRowLabelStart", resourceCulture);
            }
        }

        internal static string stRowStatus {
            get {
                return ResourceManager.GetString("stRowStatus", resourceCulture);
            }
        }

        internal static string stRowTool {
            get {
                return ResourceManager.GetString("stRowTool", resourceCulture);
            }
        }

        internal static string stRowToolHint {
            get {
                return ResourceManager.GetString("stRowToolHint", resourceCulture);
            }
        }

        internal static string stRule {
            get {
                return ResourceManager.GetString("stRule", resourceCulture);
            }
        }

        internal static string stSP5SaveCaption {
            get {
                return ResourceManager.GetString("stSP5SaveCaption", resourceCulture);
            }
        }

        internal static string stSPObjectMeshClass {
            get {
                return ResourceManager.GetString("stSPObjectMeshClass", resourceCulture);
            }
        }

        internal static string stSavingFile {
            get {
                return ResourceManager.GetString("stSavingFile", resourceCulture);
            }
        }

        internal static string stScale {
            get {
                return ResourceManager.GetString("stScale", resourceCulture);
            }
        }

        internal static string stSecondaryBaselineName {
            get {
                return ResourceManager.GetString("stSecondaryBaselineName", resourceCulture);
            }
        }

        internal static string stSection {
            get {
                return ResourceManager.GetString("stSection", resourceCulture);
            }
        }

        internal static string stSectionEnd {
            get {
                return ResourceManager.GetString("stSectionEnd", resourceCulture);
            }
        }

        internal static string stSectionTool {
            get {
                return ResourceManager.GetString("stSectionTool", resourceCulture);
            }
        }

        internal static string stSectionToolDuplicateID {
            get {
                return ResourceManager.GetString("stSectionToolDuplicateID", resourceCulture);
            }
        }

        internal static string stSectionToolEnd {
            get {
                return ResourceManager.GetString("stSectionToolEnd", resourceCulture);
            }
        }

        internal static string stSectionToolHint {
            get {
                return ResourceManager.GetString("stSectionToolHint", resourceCulture);
            }
        }

        internal static string stSeedDistance {
            get {
                return ResourceManager.GetString("stSeedDistance", resourceCulture);
            }
        }

        internal static string stSeedElevation {
            get {
                return ResourceManager.GetString("stSeedElevation", resourceCulture);
            }
        }

        internal static string stSeedPPV {
            get {
                return ResourceManager.GetString("stSeedPPV", resourceCulture);
            }
        }

        internal static string stSelEndPattern {
            get {
                return ResourceManager.GetString("stSelEndPattern", resourceCulture);
            }
        }

        internal static string stSelRowEnd {
            get {
                return ResourceManager.GetString("stSelRowEnd", resourceCulture);
            }
        }

        internal static string stSelRowStart {
            get {
                return ResourceManager.GetString("stSelRowStart", resourceCulture);
            }
        }

        internal static string stSelStartPattern {
            get {
                return ResourceManager.GetString("stSelStartPattern", resourceCulture);
            }
        }

        internal static string stSelectABlastIQCountrySiteOnline {
            get {
                return ResourceManager.GetString("stSelectABlastIQCountrySiteOnline", resourceCulture);
            }
        }

        internal static string stSelectABlastIQSite {
            get {
                return ResourceManager.GetString("stSelectABlastIQSite", resourceCulture);
            }
        }

        internal static string stSelectCachedCountrySite {
            get {
                return ResourceManager.GetString("stSelectCachedCountrySite", resourceCulture);
            }
        }

        internal static string stSelectCountry {
            get {
                return ResourceManager.GetString("stSelectCountry", resourceCulture);
            }
        }

        internal static string stSelectOnePolygon {
            get {
                return ResourceManager.GetString("stSelectOnePolygon", resourceCulture);
            }
        }

        internal static string stSelectOnePolygon1 {
            get {
                return ResourceManager.GetString("stSelectOnePolygon1", resourceCulture);
            }
        }

        internal static string stSelectOpeningHole {
            get {
                return ResourceManager.GetString("stSelectOpeningHole", resourceCulture);
            }
        }

        internal static string stSelectTwoLines {
            get {
                return ResourceManager.GetString("stSelectTwoLines", resourceCulture);
            }
        }

        internal static string stSelectTwoSurfaces {
            get {
                return ResourceManager.GetString("stSelectTwoSurfaces", resourceCulture);
            }
        }

        internal static string stSendingJob {
            get {
                return ResourceManager.GetString("stSendingJob", resourceCulture);
            }
        }

        internal static string stSentJob {
            get {
                return ResourceManager.GetString("stSentJob", resourceCulture);
            }
        }

        internal static string stServerError {
            get {
                return ResourceManager.GetString("stServerError", resourceCulture);
            }
        }

        internal static string stSetHoleProps {
            get {
                return ResourceManager.GetString("stSetHoleProps", resourceCulture);
            }
        }

        internal static string stSetLeadinDelay {
            get {
                return ResourceManager.GetString("stSetLeadinDelay", resourceCulture);
            }
        }

        internal static string stSetLeadinID {
            get {
                return ResourceManager.GetString("stSetLeadinID", resourceCulture);
            }
        }

        internal static string stSetPatternProps {
            get {
                return ResourceManager.GetString("stSetPatternProps", resourceCulture);
            }
        }

        internal static string stSetRowProps {
            get {
                return ResourceManager.GetString("stSetRowProps", resourceCulture);
            }
        }

        internal static string stShotplusSaveFilter {
            get {
                return ResourceManager.GetString("stShotplusSaveFilter", resourceCulture);
            }
        }

        internal static string stShotplusi {
            get {
                return ResourceManager.GetString("stShotplusi", resourceCulture);
            }
        }

        internal static string stShowLabelWB {
            get {
                return ResourceManager.GetString("stShowLabelWB", resourceCulture);
            }
        }

        internal static string stShowPalette {
            get {
                return ResourceManager.GetString("stShowPalette", resourceCulture);
            }
        }

        internal static string stShowPanel {
            get {
                return ResourceManager.GetString("stShowPanel", resourceCulture);
            }
        }

        internal static string stShowingFirstTen {
            get {
                return ResourceManager.GetString("stShowingFirstTen", resourceCulture);
            }
        }

        internal static string stSimplePatternTool {
            get {
                return ResourceManager.GetString("stSimplePatternTool", resourceCulture);
            }
        }

        internal static string stSimplePatternToolHint {
            get {
                return ResourceManager.GetString("stSimplePatternToolHint", resourceCulture);
            }
        }

        internal static string stSimplifySurfaceNoneSelected {
            get {
                return ResourceManager.GetString("stSimplifySurfaceNoneSelected", resourceCulture);
            }
        }

        internal static string stSimplifySurfaceNotRotated {
            get {
                return ResourceManager.GetString("stSimplifySurfaceNotRotated", resourceCulture);
            }
        }

        internal static string stSimplifySurfaceUndo {
            get {
                return ResourceManager.GetString("stSimplifySurfaceUndo", resourceCulture);
            }
        }

        internal static string stSiteProducts {
            get {
                return ResourceManager.GetString("stSiteProducts", resourceCulture);
            }
        }

        internal static string stSiteTypeBlastControl {
            get {
                return ResourceManager.GetString("stSiteTypeBlastControl", resourceCulture);
            }
        }

        internal static string stSiteTypeBlastManagement {
            get {
                return ResourceManager.GetString("stSiteTypeBlastManagement", resourceCulture);
            }
        }

        internal static string stSizePassing {
            get {
                return ResourceManager.GetString("stSizePassing", resourceCulture);
            }
        }

        internal static string stSnapshotAppliedRules {
            get {
                return ResourceManager.GetString("stSnapshotAppliedRules", resourceCulture);
            }
        }

        internal static string stSnapshotCreatedHole {
            get {
                return ResourceManager.GetString("stSnapshotCreatedHole", resourceCulture);
            }
        }

        internal static string stSnapshotEdittedHole {
            get {
                return ResourceManager.GetString("stSnapshotEdittedHole", resourceCulture);
            }
        }

        internal static string stSnapshotEdittedHoleEx {
            get {
                return ResourceManager.GetString("stSnapshotEdittedHoleEx", resourceCulture);
            }
        }

        internal static string stSnapshotManuallyLoaded {
            get {
                return ResourceManager.GetString("stSnapshotManuallyLoaded", resourceCulture);
            }
        }

        internal static string stSpacingTooSmall {
            get {
                return ResourceManager.GetString("stSpacingTooSmall", resourceCulture);
            }
        }

        internal static string stSpecificEnergyLegend {
            get {
                return ResourceManager.GetString("stSpecificEnergyLegend", resourceCulture);
            }
        }

        internal static string stStartPath {
            get {
                return ResourceManager.GetString("stStartPath", resourceCulture);
            }
        }

        internal static string stStartTie {
            get {
                return ResourceManager.GetString("stStartTie", resourceCulture);
            }
        }
    }
}
