namespace Galmevo.SPCommon.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class StrResources {
        
        internal static string stMoveCopyEntities {
            get {
                return ResourceManager.GetString("stMoveCopyEntities", resourceCulture);
            }
        }
        
        internal static string stMovedHole {
            get {
                return ResourceManager.GetString("stMovedHole", resourceCulture);
            }
        }
        
        internal static string stMoveHolesContainsLoggedDets {
            get {
                return ResourceManager.GetString("stMoveHolesContainsLoggedDets", resourceCulture);
            }
        }
        
        internal static string stMoveHolesCopyingKpis {
            get {
                return ResourceManager.GetString("stMoveHolesCopyingKpis", resourceCulture);
            }
        }
        
        internal static string stMoveHolesCopyingTags {
            get {
                return ResourceManager.GetString("stMoveHolesCopyingTags", resourceCulture);
            }
        }
        
        internal static string stMoveHolesCreatePlan {
            get {
                return ResourceManager.GetString("stMoveHolesCreatePlan", resourceCulture);
            }
        }
        
        internal static string stMoveHolesMismatchedTypes {
            get {
                return ResourceManager.GetString("stMoveHolesMismatchedTypes", resourceCulture);
            }
        }
        
        internal static string stMoveHolesMoveHoles {
            get {
                return ResourceManager.GetString("stMoveHolesMoveHoles", resourceCulture);
            }
        }
        
        internal static string stMoveHolesMovingHoles {
            get {
                return ResourceManager.GetString("stMoveHolesMovingHoles", resourceCulture);
            }
        }
        
        internal static string stMoveHolesPlanNotReady {
            get {
                return ResourceManager.GetString("stMoveHolesPlanNotReady", resourceCulture);
            }
        }
        
        internal static string stMoveHolesSavingMovedHolesFile {
            get {
                return ResourceManager.GetString("stMoveHolesSavingMovedHolesFile", resourceCulture);
            }
        }
        
        internal static string stMoveHolesSavingOriginalFile {
            get {
                return ResourceManager.GetString("stMoveHolesSavingOriginalFile", resourceCulture);
            }
        }
        
        internal static string stMoveHolesSuccess {
            get {
                return ResourceManager.GetString("stMoveHolesSuccess", resourceCulture);
            }
        }
        
        internal static string stMoveHolesUploading {
            get {
                return ResourceManager.GetString("stMoveHolesUploading", resourceCulture);
            }
        }
        
        internal static string stMoveHolesUploadKpis {
            get {
                return ResourceManager.GetString("stMoveHolesUploadKpis", resourceCulture);
            }
        }
        
        internal static string stMoveHolesUploadTags {
            get {
                return ResourceManager.GetString("stMoveHolesUploadTags", resourceCulture);
            }
        }
        
        internal static string stMS3DCaption {
            get {
                return ResourceManager.GetString("stMS3DCaption", resourceCulture);
            }
        }
        
        internal static string stMS3DExportHoles {
            get {
                return ResourceManager.GetString("stMS3DExportHoles", resourceCulture);
            }
        }
        
        internal static string stMSD {
            get {
                return ResourceManager.GetString("stMSD", resourceCulture);
            }
        }
        
        internal static string stMSDAbbrev {
            get {
                return ResourceManager.GetString("stMSDAbbrev", resourceCulture);
            }
        }
        
        internal static string stMswAutoDominantFrequency {
            get {
                return ResourceManager.GetString("stMswAutoDominantFrequency", resourceCulture);
            }
        }
        
        internal static string stMswAutoPpv {
            get {
                return ResourceManager.GetString("stMswAutoPpv", resourceCulture);
            }
        }
        
        internal static string stMswAutoWarning1 {
            get {
                return ResourceManager.GetString("stMswAutoWarning1", resourceCulture);
            }
        }
        
        internal static string stMswAutoWarning2 {
            get {
                return ResourceManager.GetString("stMswAutoWarning2", resourceCulture);
            }
        }
        
        internal static string stMswAutoxAxisLabel {
            get {
                return ResourceManager.GetString("stMswAutoxAxisLabel", resourceCulture);
            }
        }
        
        internal static string stMswAutoyAxisLabel {
            get {
                return ResourceManager.GetString("stMswAutoyAxisLabel", resourceCulture);
            }
        }
        
        internal static string stMswCalculatingIteration {
            get {
                return ResourceManager.GetString("stMswCalculatingIteration", resourceCulture);
            }
        }
        
        internal static string stMswChargePerInterval {
            get {
                return ResourceManager.GetString("stMswChargePerInterval", resourceCulture);
            }
        }
        
        internal static string stMswDummyHoles {
            get {
                return ResourceManager.GetString("stMswDummyHoles", resourceCulture);
            }
        }
        
        internal static string stMswHoleIdsContainSpace {
            get {
                return ResourceManager.GetString("stMswHoleIdsContainSpace", resourceCulture);
            }
        }
        
        internal static string stMswSeedFileNameHasSpace {
            get {
                return ResourceManager.GetString("stMswSeedFileNameHasSpace", resourceCulture);
            }
        }
        
        internal static string stMswValidateDuplicateSeedDistance {
            get {
                return ResourceManager.GetString("stMswValidateDuplicateSeedDistance", resourceCulture);
            }
        }
        
        internal static string stMswValidationError1 {
            get {
                return ResourceManager.GetString("stMswValidationError1", resourceCulture);
            }
        }
        
        internal static string stMswValidationError2 {
            get {
                return ResourceManager.GetString("stMswValidationError2", resourceCulture);
            }
        }
        
        internal static string stMswWarningChargePerInterval {
            get {
                return ResourceManager.GetString("stMswWarningChargePerInterval", resourceCulture);
            }
        }
        
        internal static string stMultiConnect {
            get {
                return ResourceManager.GetString("stMultiConnect", resourceCulture);
            }
        }
        
        internal static string stMustExtendGID {
            get {
                return ResourceManager.GetString("stMustExtendGID", resourceCulture);
            }
        }
        
        internal static string stMustSpecifyDrill {
            get {
                return ResourceManager.GetString("stMustSpecifyDrill", resourceCulture);
            }
        }
        
        internal static string stMwdDampPressure {
            get {
                return ResourceManager.GetString("stMwdDampPressure", resourceCulture);
            }
        }
        
        internal static string stMwdFeedForce {
            get {
                return ResourceManager.GetString("stMwdFeedForce", resourceCulture);
            }
        }
        
        internal static string stMwdFeedPressure {
            get {
                return ResourceManager.GetString("stMwdFeedPressure", resourceCulture);
            }
        }
        
        internal static string stMwdFeedVibration {
            get {
                return ResourceManager.GetString("stMwdFeedVibration", resourceCulture);
            }
        }
        
        internal static string stMwdFlushFlow {
            get {
                return ResourceManager.GetString("stMwdFlushFlow", resourceCulture);
            }
        }
        
        internal static string stMwdFlushPressure {
            get {
                return ResourceManager.GetString("stMwdFlushPressure", resourceCulture);
            }
        }
        
        internal static string stMwdHydraulPowUsage {
            get {
                return ResourceManager.GetString("stMwdHydraulPowUsage", resourceCulture);
            }
        }
        
        internal static string stMwdPenetrRate {
            get {
                return ResourceManager.GetString("stMwdPenetrRate", resourceCulture);
            }
        }
        
        internal static string stMwdPercPressure {
            get {
                return ResourceManager.GetString("stMwdPercPressure", resourceCulture);
            }
        }
        
        internal static string stMwdRockDrillVibration {
            get {
                return ResourceManager.GetString("stMwdRockDrillVibration", resourceCulture);
            }
        }
        
        internal static string stMwdRotFlow {
            get {
                return ResourceManager.GetString("stMwdRotFlow", resourceCulture);
            }
        }
        
        internal static string stMwdRotPressure {
            get {
                return ResourceManager.GetString("stMwdRotPressure", resourceCulture);
            }
        }
        
        internal static string stMwdRotSpeed {
            get {
                return ResourceManager.GetString("stMwdRotSpeed", resourceCulture);
            }
        }
        
        internal static string stMwdTotPowUsage {
            get {
                return ResourceManager.GetString("stMwdTotPowUsage", resourceCulture);
            }
        }
        
        internal static string stMwdWaterPowUsage {
            get {
                return ResourceManager.GetString("stMwdWaterPowUsage", resourceCulture);
            }
        }
        
        internal static string stNegativeInvalid {
            get {
                return ResourceManager.GetString("stNegativeInvalid", resourceCulture);
            }
        }
        
        internal static string stNegativeVolume {
            get {
                return ResourceManager.GetString("stNegativeVolume", resourceCulture);
            }
        }
        
        internal static string stNewEBSLeadin {
            get {
                return ResourceManager.GetString("stNewEBSLeadin", resourceCulture);
            }
        }
        
        internal static string stNewEBSOpeningPoint {
            get {
                return ResourceManager.GetString("stNewEBSOpeningPoint", resourceCulture);
            }
        }
        
        internal static string stNewLeadin {
            get {
                return ResourceManager.GetString("stNewLeadin", resourceCulture);
            }
        }
        
        internal static string stNo {
            get {
                return ResourceManager.GetString("stNo", resourceCulture);
            }
        }
        
        internal static string stNoBackfillProductSpecified {
            get {
                return ResourceManager.GetString("stNoBackfillProductSpecified", resourceCulture);
            }
        }
        
        internal static string stNoBaseCaseSelected {
            get {
                return ResourceManager.GetString("stNoBaseCaseSelected", resourceCulture);
            }
        }
        
        internal static string stNoBooster {
            get {
                return ResourceManager.GetString("stNoBooster", resourceCulture);
            }
        }
        
        internal static string stNoBoretrakData {
            get {
                return ResourceManager.GetString("stNoBoretrakData", resourceCulture);
            }
        }
        
        internal static string stNoCachedSites {
            get {
                return ResourceManager.GetString("stNoCachedSites", resourceCulture);
            }
        }
        
        internal static string stNoConnection {
            get {
                return ResourceManager.GetString("stNoConnection", resourceCulture);
            }
        }
        
        internal static string stNoCordTracingInHole {
            get {
                return ResourceManager.GetString("stNoCordTracingInHole", resourceCulture);
            }
        }
        
        internal static string stNoCordTracingInRule {
            get {
                return ResourceManager.GetString("stNoCordTracingInRule", resourceCulture);
            }
        }
        
        internal static string stNoCorrectionForArrivalTime {
            get {
                return ResourceManager.GetString("stNoCorrectionForArrivalTime", resourceCulture);
            }
        }
        
        internal static string stNoCustomersLinked {
            get {
                return ResourceManager.GetString("stNoCustomersLinked", resourceCulture);
            }
        }
        
        internal static string stNoDependentHoles {
            get {
                return ResourceManager.GetString("stNoDependentHoles", resourceCulture);
            }
        }
        
        internal static string stNoDetInHole {
            get {
                return ResourceManager.GetString("stNoDetInHole", resourceCulture);
            }
        }
        
        internal static string stNoDets {
            get {
                return ResourceManager.GetString("stNoDets", resourceCulture);
            }
        }
        
        internal static string stNoDomains {
            get {
                return ResourceManager.GetString("stNoDomains", resourceCulture);
            }
        }
        
        internal static string stNoDrillSpecified {
            get {
                return ResourceManager.GetString("stNoDrillSpecified", resourceCulture);
            }
        }
        
        internal static string stNoDuplsFound {
            get {
                return ResourceManager.GetString("stNoDuplsFound", resourceCulture);
            }
        }
        
        internal static string stNoEncAdjust {
            get {
                return ResourceManager.GetString("stNoEncAdjust", resourceCulture);
            }
        }
        
        internal static string stNoFrontRowDrill {
            get {
                return ResourceManager.GetString("stNoFrontRowDrill", resourceCulture);
            }
        }
        
        internal static string stNoGoldetAtConnPt {
            get {
                return ResourceManager.GetString("stNoGoldetAtConnPt", resourceCulture);
            }
        }
        
        internal static string stNoGoldetAtHole {
            get {
                return ResourceManager.GetString("stNoGoldetAtHole", resourceCulture);
            }
        }
        
        internal static string stNoHoleMatchingDet {
            get {
                return ResourceManager.GetString("stNoHoleMatchingDet", resourceCulture);
            }
        }
        
        internal static string stNoHoles {
            get {
                return ResourceManager.GetString("stNoHoles", resourceCulture);
            }
        }
        
        internal static string stNoHolesSelected {
            get {
                return ResourceManager.GetString("stNoHolesSelected", resourceCulture);
            }
        }
        
        internal static string stNoHolesWithinPolygon {
            get {
                return ResourceManager.GetString("stNoHolesWithinPolygon", resourceCulture);
            }
        }
        
        internal static string stNoID {
            get {
                return ResourceManager.GetString("stNoID", resourceCulture);
            }
        }
        
        internal static string stNoIndepHoles {
            get {
                return ResourceManager.GetString("stNoIndepHoles", resourceCulture);
            }
        }
        
        internal static string stNoJobToDo {
            get {
                return ResourceManager.GetString("stNoJobToDo", resourceCulture);
            }
        }
        
        internal static string stNoLeadinDefined {
            get {
                return ResourceManager.GetString("stNoLeadinDefined", resourceCulture);
            }
        }
        
        internal static string stNoLog {
            get {
                return ResourceManager.GetString("stNoLog", resourceCulture);
            }
        }
        
        internal static string stNoLogDets {
            get {
                return ResourceManager.GetString("stNoLogDets", resourceCulture);
            }
        }
        
        internal static string stNoLogDrx {
            get {
                return ResourceManager.GetString("stNoLogDrx", resourceCulture);
            }
        }
        
        internal static string stNoMoreStationIDs {
            get {
                return ResourceManager.GetString("stNoMoreStationIDs", resourceCulture);
            }
        }
        
        internal static string stNonBulkProductsNotSupportedByCosmos {
            get {
                return ResourceManager.GetString("stNonBulkProductsNotSupportedByCosmos", resourceCulture);
            }
        }
        
        internal static string stNone {
            get {
                return ResourceManager.GetString("stNone", resourceCulture);
            }
        }
        
        internal static string stNonEBSIntervalProb {
            get {
                return ResourceManager.GetString("stNonEBSIntervalProb", resourceCulture);
            }
        }
        
        internal static string stNoneDefined {
            get {
                return ResourceManager.GetString("stNoneDefined", resourceCulture);
            }
        }
        
        internal static string stNoneSelected {
            get {
                return ResourceManager.GetString("stNoneSelected", resourceCulture);
            }
        }
        
        internal static string stNoPattern {
            get {
                return ResourceManager.GetString("stNoPattern", resourceCulture);
            }
        }
        
        internal static string stNoPointsSelected {
            get {
                return ResourceManager.GetString("stNoPointsSelected", resourceCulture);
            }
        }
        
        internal static string stNoPolylinesPolygonsSelected {
            get {
                return ResourceManager.GetString("stNoPolylinesPolygonsSelected", resourceCulture);
            }
        }
        
        internal static string stNoPrimaryDrill {
            get {
                return ResourceManager.GetString("stNoPrimaryDrill", resourceCulture);
            }
        }
        
        internal static string stNoProfileAvailable {
            get {
                return ResourceManager.GetString("stNoProfileAvailable", resourceCulture);
            }
        }
        
        internal static string stNoReloadMode {
            get {
                return ResourceManager.GetString("stNoReloadMode", resourceCulture);
            }
        }
        
        internal static string stNoReply {
            get {
                return ResourceManager.GetString("stNoReply", resourceCulture);
            }
        }
        
        internal static string stNorth {
            get {
                return ResourceManager.GetString("stNorth", resourceCulture);
            }
        }
        
        internal static string stNorthing {
            get {
                return ResourceManager.GetString("stNorthing", resourceCulture);
            }
        }
        
        internal static string stNoSeedsDefined {
            get {
                return ResourceManager.GetString("stNoSeedsDefined", resourceCulture);
            }
        }
        
        internal static string stNotASupportedFile {
            get {
                return ResourceManager.GetString("stNotASupportedFile", resourceCulture);
            }
        }
        
        internal static string stNotAvailable {
            get {
                return ResourceManager.GetString("stNotAvailable", resourceCulture);
            }
        }
        
        internal static string stNotConnected {
            get {
                return ResourceManager.GetString("stNotConnected", resourceCulture);
            }
        }
        
        internal static string stNotDefined {
            get {
                return ResourceManager.GetString("stNotDefined", resourceCulture);
            }
        }
        
        internal static string stNotDrilled {
            get {
                return ResourceManager.GetString("stNotDrilled", resourceCulture);
            }
        }
        
        internal static string stNoTemplate {
            get {
                return ResourceManager.GetString("stNoTemplate", resourceCulture);
            }
        }
        
        internal static string stNoTemplateSelected {
            get {
                return ResourceManager.GetString("stNoTemplateSelected", resourceCulture);
            }
        }
        
        internal static string stNotEnoughPoints {
            get {
                return ResourceManager.GetString("stNotEnoughPoints", resourceCulture);
            }
        }
        
        internal static string stNotFinancial {
            get {
                return ResourceManager.GetString("stNotFinancial", resourceCulture);
            }
        }
        
        internal static string stNothingToExport {
            get {
                return ResourceManager.GetString("stNothingToExport", resourceCulture);
            }
        }
        
        internal static string stNothingToProcess {
            get {
                return ResourceManager.GetString("stNothingToProcess", resourceCulture);
            }
        }
        
        internal static string stNotInUse {
            get {
                return ResourceManager.GetString("stNotInUse", resourceCulture);
            }
        }
        
        internal static string stNotLogged {
            get {
                return ResourceManager.GetString("stNotLogged", resourceCulture);
            }
        }
        
        internal static string stNotProg {
            get {
                return ResourceManager.GetString("stNotProg", resourceCulture);
            }
        }
        
        internal static string stNotProgrammed {
            get {
                return ResourceManager.GetString("stNotProgrammed", resourceCulture);
            }
        }
        
        internal static string stNotRunning {
            get {
                return ResourceManager.GetString("stNotRunning", resourceCulture);
            }
        }
        
        internal static string stNotSelected {
            get {
                return ResourceManager.GetString("stNotSelected", resourceCulture);
            }
        }
        
        internal static string stNotSurfaceRegistered {
            get {
                return ResourceManager.GetString("stNotSurfaceRegistered", resourceCulture);
            }
        }
        
        internal static string stNotTested {
            get {
                return ResourceManager.GetString("stNotTested", resourceCulture);
            }
        }
        
        internal static string stNotToScale {
            get {
                return ResourceManager.GetString("stNotToScale", resourceCulture);
            }
        }
        
        internal static string stNotUpdated {
            get {
                return ResourceManager.GetString("stNotUpdated", resourceCulture);
            }
        }
        
        internal static string stNotValidInstantel {
            get {
                return ResourceManager.GetString("stNotValidInstantel", resourceCulture);
            }
        }
        
        internal static string stNoUpdatesToSend {
            get {
                return ResourceManager.GetString("stNoUpdatesToSend", resourceCulture);
            }
        }
        
        internal static string stNumbered {
            get {
                return ResourceManager.GetString("stNumbered", resourceCulture);
            }
        }
        
        internal static string stNumberOfHoles {
            get {
                return ResourceManager.GetString("stNumberOfHoles", resourceCulture);
            }
        }
        
        internal static string stNumConnectDets {
            get {
                return ResourceManager.GetString("stNumConnectDets", resourceCulture);
            }
        }
        
        internal static string stNumConnHoles {
            get {
                return ResourceManager.GetString("stNumConnHoles", resourceCulture);
            }
        }
        
        internal static string stNumDecksIs {
            get {
                return ResourceManager.GetString("stNumDecksIs", resourceCulture);
            }
        }
        
        internal static string stNumDesignedDetons {
            get {
                return ResourceManager.GetString("stNumDesignedDetons", resourceCulture);
            }
        }
        
        internal static string stNumDesignedDetonsSuffixLimitExceeded {
            get {
                return ResourceManager.GetString("stNumDesignedDetonsSuffixLimitExceeded", resourceCulture);
            }
        }
        
        internal static string stNumDetons {
            get {
                return ResourceManager.GetString("stNumDetons", resourceCulture);
            }
        }
        
        internal static string stNumEncodedDetons {
            get {
                return ResourceManager.GetString("stNumEncodedDetons", resourceCulture);
            }
        }
        
        internal static string stNumEncoderDets {
            get {
                return ResourceManager.GetString("stNumEncoderDets", resourceCulture);
            }
        }
        
        internal static string stNumHolesIs {
            get {
                return ResourceManager.GetString("stNumHolesIs", resourceCulture);
            }
        }
        
        internal static string stNumLoggedDetons {
            get {
                return ResourceManager.GetString("stNumLoggedDetons", resourceCulture);
            }
        }
        
        internal static string stNumLoggedDets {
            get {
                return ResourceManager.GetString("stNumLoggedDets", resourceCulture);
            }
        }
        
        internal static string stObjectDeselected {
            get {
                return ResourceManager.GetString("stObjectDeselected", resourceCulture);
            }
        }
        
        internal static string stObjectSelected {
            get {
                return ResourceManager.GetString("stObjectSelected", resourceCulture);
            }
        }
        
        internal static string stObtainingCustomerList {
            get {
                return ResourceManager.GetString("stObtainingCustomerList", resourceCulture);
            }
        }
        
        internal static string stOk {
            get {
                return ResourceManager.GetString("stOk", resourceCulture);
            }
        }
        
        internal static string stOpenError {
            get {
                return ResourceManager.GetString("stOpenError", resourceCulture);
            }
        }
        
        internal static string stOperationFailedDueToServerErrorWithMessageCheckTheLogForMoreInformation {
            get {
                return ResourceManager.GetString("stOperationFailedDueToServerErrorWithMessageCheckTheLogForMoreInformation", resourceCulture);
            }
        }
        
        internal static string stOperationFailedDueToServerErrorWithStackTrace {
            get {
                return ResourceManager.GetString("stOperationFailedDueToServerErrorWithStackTrace", resourceCulture);
            }
        }
        
        internal static string stOperationFailedWithMessageCheckTheLogForMoreInformation {
            get {
                return ResourceManager.GetString("stOperationFailedWithMessageCheckTheLogForMoreInformation", resourceCulture);
            }
        }
        
        internal static string stOperationFailedWithStackTrace {
            get {
                return ResourceManager.GetString("stOperationFailedWithStackTrace", resourceCulture);
            }
        }
        
        internal static string stOPitDevFiles {
            get {
                return ResourceManager.GetString("stOPitDevFiles", resourceCulture);
            }
        }
        
        internal static string stOrange {
            get {
                return ResourceManager.GetString("stOrange", resourceCulture);
            }
        }
        
        internal static string stGalmevo {
            get {
                return ResourceManager.GetString("stGalmevo", resourceCulture);
            }
        }
        
        internal static string stOther {
            get {
                return ResourceManager.GetString("stOther", resourceCulture);
            }
        }
        
        internal static string stOutOfDateApp {
            get {
                return ResourceManager.GetString("stOutOfDateApp", resourceCulture);
            }
        }
        
        internal static string stOverdrill {
            get {
                return ResourceManager.GetString("stOverdrill", resourceCulture);
            }
        }
        
        internal static string stOverdrilled {
            get {
                return ResourceManager.GetString("stOverdrilled", resourceCulture);
            }
        }
        
        internal static string stOverdrillTolerance {
            get {
                return ResourceManager.GetString("stOverdrillTolerance", resourceCulture);
            }
        }
        
        internal static string stOverwriteExistingHoleTime {
            get {
                return ResourceManager.GetString("stOverwriteExistingHoleTime", resourceCulture);
            }
        }
        
        internal static string stOverwriteTemplate {
            get {
                return ResourceManager.GetString("stOverwriteTemplate", resourceCulture);
            }
        }
        
        internal static string stPackaged {
            get {
                return ResourceManager.GetString("stPackaged", resourceCulture);
            }
        }
        
        internal static string stPackRowErrorNoBaselines {
            get {
                return ResourceManager.GetString("stPackRowErrorNoBaselines", resourceCulture);
            }
        }
        
        internal static string stPackRowErrorNoFrontBurden {
            get {
                return ResourceManager.GetString("stPackRowErrorNoFrontBurden", resourceCulture);
            }
        }
        
        internal static string stPackRowErrorNoHoleType {
            get {
                return ResourceManager.GetString("stPackRowErrorNoHoleType", resourceCulture);
            }
        }
        
        internal static string stPackRowErrorNoRows {
            get {
                return ResourceManager.GetString("stPackRowErrorNoRows", resourceCulture);
            }
        }
        
        internal static string stPackRowMaxDesignBurden {
            get {
                return ResourceManager.GetString("stPackRowMaxDesignBurden", resourceCulture);
            }
        }
        
        internal static string stPackRowMinDesignBurden {
            get {
                return ResourceManager.GetString("stPackRowMinDesignBurden", resourceCulture);
            }
        }
        
        internal static string stPackRowNominalDesignBurden {
            get {
                return ResourceManager.GetString("stPackRowNominalDesignBurden", resourceCulture);
            }
        }
        
        internal static string stPackRowsDifferentHoleTypes {
            get {
                return ResourceManager.GetString("stPackRowsDifferentHoleTypes", resourceCulture);
            }
        }
        
        internal static string stPackRowSelectedRow {
            get {
                return ResourceManager.GetString("stPackRowSelectedRow", resourceCulture);
            }
        }
        
        internal static string stPackRowsNoBurdenSelected {
            get {
                return ResourceManager.GetString("stPackRowsNoBurdenSelected", resourceCulture);
            }
        }
        
        internal static string stPackRowsNoValue {
            get {
                return ResourceManager.GetString("stPackRowsNoValue", resourceCulture);
            }
        }
        
        internal static string stPackRowsPackManualTransaction {
            get {
                return ResourceManager.GetString("stPackRowsPackManualTransaction", resourceCulture);
            }
        }
        
        internal static string stPackRowsPackTransaction {
            get {
                return ResourceManager.GetString("stPackRowsPackTransaction", resourceCulture);
            }
        }
        
        internal static string stPackRowsTool {
            get {
                return ResourceManager.GetString("stPackRowsTool", resourceCulture);
            }
        }
        
        internal static string stPackRowsToolHint {
            get {
                return ResourceManager.GetString("stPackRowsToolHint", resourceCulture);
            }
        }
        
        internal static string stPage {
            get {
                return ResourceManager.GetString("stPage", resourceCulture);
            }
        }
        
        internal static string stParticleAcceleration {
            get {
                return ResourceManager.GetString("stParticleAcceleration", resourceCulture);
            }
        }
        
        internal static string stParticleDisplacement {
            get {
                return ResourceManager.GetString("stParticleDisplacement", resourceCulture);
            }
        }
        
        internal static string stParticleVelocity {
            get {
                return ResourceManager.GetString("stParticleVelocity", resourceCulture);
            }
        }
        
        internal static string stPathDuplHoles {
            get {
                return ResourceManager.GetString("stPathDuplHoles", resourceCulture);
            }
        }
        
        internal static string stPdfFiles {
            get {
                return ResourceManager.GetString("stPdfFiles", resourceCulture);
            }
        }
        
        internal static string stPdfPropertiesSubject {
            get {
                return ResourceManager.GetString("stPdfPropertiesSubject", resourceCulture);
            }
        }
        
        internal static string stPercentPassing {
            get {
                return ResourceManager.GetString("stPercentPassing", resourceCulture);
            }
        }
        
        internal static string stPercentPassing1 {
            get {
                return ResourceManager.GetString("stPercentPassing1", resourceCulture);
            }
        }
        
        internal static string stPF {
            get {
                return ResourceManager.GetString("stPF", resourceCulture);
            }
        }
        
        internal static string stPFData {
            get {
                return ResourceManager.GetString("stPFData", resourceCulture);
            }
        }
        
        internal static string stPhotoRealistic {
            get {
                return ResourceManager.GetString("stPhotoRealistic", resourceCulture);
            }
        }
        
        internal static string stPitch {
            get {
                return ResourceManager.GetString("stPitch", resourceCulture);
            }
        }
        
        internal static string stPleaseEnterValid {
            get {
                return ResourceManager.GetString("stPleaseEnterValid", resourceCulture);
            }
        }
        
        internal static string stPleaseSelEBSID {
            get {
                return ResourceManager.GetString("stPleaseSelEBSID", resourceCulture);
            }
        }
        
        internal static string stPleaseSelectCategories {
            get {
                return ResourceManager.GetString("stPleaseSelectCategories", resourceCulture);
            }
        }
        
        internal static string stPleaseSelectPlan {
            get {
                return ResourceManager.GetString("stPleaseSelectPlan", resourceCulture);
            }
        }
        
        internal static string stPlsChooseEBS {
            get {
                return ResourceManager.GetString("stPlsChooseEBS", resourceCulture);
            }
        }
        
        internal static string stPlsSelectTemplates {
            get {
                return ResourceManager.GetString("stPlsSelectTemplates", resourceCulture);
            }
        }
        
        internal static string stPointNofM {
            get {
                return ResourceManager.GetString("stPointNofM", resourceCulture);
            }
        }
        
        internal static string stPositionBottom {
            get {
                return ResourceManager.GetString("stPositionBottom", resourceCulture);
            }
        }
        
        internal static string stPositionCustom {
            get {
                return ResourceManager.GetString("stPositionCustom", resourceCulture);
            }
        }
        
        internal static string stPositionGrade {
            get {
                return ResourceManager.GetString("stPositionGrade", resourceCulture);
            }
        }
        
        internal static string stPositionMiddle {
            get {
                return ResourceManager.GetString("stPositionMiddle", resourceCulture);
            }
        }
        
        internal static string stPositionTop {
            get {
                return ResourceManager.GetString("stPositionTop", resourceCulture);
            }
        }
        
        internal static string stPositiveVolume {
            get {
                return ResourceManager.GetString("stPositiveVolume", resourceCulture);
            }
        }
        
        internal static string stPotentialMisfire {
            get {
                return ResourceManager.GetString("stPotentialMisfire", resourceCulture);
            }
        }
        
        internal static string stPpv {
            get {
                return ResourceManager.GetString("stPpv", resourceCulture);
            }
        }
        
        internal static string stPredictedAirblast {
            get {
                return ResourceManager.GetString("stPredictedAirblast", resourceCulture);
            }
        }
        
        internal static string stPredictedAirblastOrVibrationMayBeInvalidWarning {
            get {
                return ResourceManager.GetString("stPredictedAirblastOrVibrationMayBeInvalidWarning", resourceCulture);
            }
        }
        
        internal static string stPredictedAirblastWithAsterisk {
            get {
                return ResourceManager.GetString("stPredictedAirblastWithAsterisk", resourceCulture);
            }
        }
        
        internal static string stPredictedVibration {
            get {
                return ResourceManager.GetString("stPredictedVibration", resourceCulture);
            }
        }
        
        internal static string stPredictedVibrationWithAsterisk {
            get {
                return ResourceManager.GetString("stPredictedVibrationWithAsterisk", resourceCulture);
            }
        }
        
        internal static string stPreparingCharts {
            get {
                return ResourceManager.GetString("stPreparingCharts", resourceCulture);
            }
        }
        
        internal static string stPreparingData {
            get {
                return ResourceManager.GetString("stPreparingData", resourceCulture);
            }
        }
        
        internal static string stPressAdd {
            get {
                return ResourceManager.GetString("stPressAdd", resourceCulture);
            }
        }
        
        internal static string stPressure {
            get {
                return ResourceManager.GetString("stPressure", resourceCulture);
            }
        }
        
        internal static string stPrintArea {
            get {
                return ResourceManager.GetString("stPrintArea", resourceCulture);
            }
        }
        
        internal static string stPrintMgrTool {
            get {
                return ResourceManager.GetString("stPrintMgrTool", resourceCulture);
            }
        }
        
        internal static string stPrintMgrToolHint {
            get {
                return ResourceManager.GetString("stPrintMgrToolHint", resourceCulture);
            }
        }
        
        internal static string stPrintOptions {
            get {
                return ResourceManager.GetString("stPrintOptions", resourceCulture);
            }
        }
        
        internal static string stPrintPlanTitle {
            get {
                return ResourceManager.GetString("stPrintPlanTitle", resourceCulture);
            }
        }
        
        internal static string stPrintTitles {
            get {
                return ResourceManager.GetString("stPrintTitles", resourceCulture);
            }
        }
        
        internal static string stPriorFiring {
            get {
                return ResourceManager.GetString("stPriorFiring", resourceCulture);
            }
        }
        
        internal static string stProbeFiles {
            get {
                return ResourceManager.GetString("stProbeFiles", resourceCulture);
            }
        }
        
        internal static string stProblemsImportStrata {
            get {
                return ResourceManager.GetString("stProblemsImportStrata", resourceCulture);
            }
        }
        
        internal static string stProblemTemplateFile {
            get {
                return ResourceManager.GetString("stProblemTemplateFile", resourceCulture);
            }
        }
        
        internal static string stProduct {
            get {
                return ResourceManager.GetString("stProduct", resourceCulture);
            }
        }
    }
}
