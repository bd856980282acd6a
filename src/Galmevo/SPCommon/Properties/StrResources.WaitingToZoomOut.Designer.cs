namespace Galmevo.SPCommon.Properties {
    internal partial class StrResources {

        internal static string stWaitingForMeas {
            get {
                return ResourceManager.GetString("stWaitingForMeas", resourceCulture);
            }
        }

        internal static string stWaitingForReady {
            get {
                return ResourceManager.GetString("stWaitingForReady", resourceCulture);
            }
        }

        internal static string stWarning {
            get {
                return ResourceManager.GetString("stWarning", resourceCulture);
            }
        }

        internal static string stWarnReadOnly {
            get {
                return ResourceManager.GetString("stWarnReadOnly", resourceCulture);
            }
        }

        internal static string stWarnTooManySurf {
            get {
                return ResourceManager.GetString("stWarnTooManySurf", resourceCulture);
            }
        }

        internal static string stWater {
            get {
                return ResourceManager.GetString("stWater", resourceCulture);
            }
        }

        internal static string stWaterConfictWarning {
            get {
                return ResourceManager.GetString("stWaterConfictWarning", resourceCulture);
            }
        }

        internal static string stWaterConfictWarningPlural {
            get {
                return ResourceManager.GetString("stWaterConfictWarningPlural", resourceCulture);
            }
        }

        internal static string stWaterConfictWarningThis {
            get {
                return ResourceManager.GetString("stWaterConfictWarningThis", resourceCulture);
            }
        }

        internal static string stWaterHistory {
            get {
                return ResourceManager.GetString("stWaterHistory", resourceCulture);
            }
        }

        internal static string stWaterRelBackfill {
            get {
                return ResourceManager.GetString("stWaterRelBackfill", resourceCulture);
            }
        }

        internal static string stWaterRelConflict {
            get {
                return ResourceManager.GetString("stWaterRelConflict", resourceCulture);
            }
        }

        internal static string stWaterRelLength {
            get {
                return ResourceManager.GetString("stWaterRelLength", resourceCulture);
            }
        }

        internal static string stWaterRelStandoff {
            get {
                return ResourceManager.GetString("stWaterRelStandoff", resourceCulture);
            }
        }

        internal static string stWaveformFiles {
            get {
                return ResourceManager.GetString("stWaveformFiles", resourceCulture);
            }
        }

        internal static string stWebGen100Encoder {
            get {
                return ResourceManager.GetString("stWebGen100Encoder", resourceCulture);
            }
        }

        internal static string stWebGen200Encoder {
            get {
                return ResourceManager.GetString("stWebGen200Encoder", resourceCulture);
            }
        }

        internal static string stWebGenBadFile {
            get {
                return ResourceManager.GetString("stWebGenBadFile", resourceCulture);
            }
        }

        internal static string stWebGenBadFileCaption {
            get {
                return ResourceManager.GetString("stWebGenBadFileCaption", resourceCulture);
            }
        }

        internal static string stWebGenBadFingerprint {
            get {
                return ResourceManager.GetString("stWebGenBadFingerprint", resourceCulture);
            }
        }

        internal static string stWebGenBadFingerprintCaption {
            get {
                return ResourceManager.GetString("stWebGenBadFingerprintCaption", resourceCulture);
            }
        }

        internal static string stWebGenExportFileInUse {
            get {
                return ResourceManager.GetString("stWebGenExportFileInUse", resourceCulture);
            }
        }

        internal static string stWebGenExportTitle {
            get {
                return ResourceManager.GetString("stWebGenExportTitle", resourceCulture);
            }
        }

        internal static string stWebGenFiles {
            get {
                return ResourceManager.GetString("stWebGenFiles", resourceCulture);
            }
        }

        internal static string stWebGenHoleException {
            get {
                return ResourceManager.GetString("stWebGenHoleException", resourceCulture);
            }
        }

        internal static string stWebGenImportErrorCaption {
            get {
                return ResourceManager.GetString("stWebGenImportErrorCaption", resourceCulture);
            }
        }

        internal static string stWebGenImportTitle {
            get {
                return ResourceManager.GetString("stWebGenImportTitle", resourceCulture);
            }
        }

        internal static string stWebGenNoLeadins {
            get {
                return ResourceManager.GetString("stWebGenNoLeadins", resourceCulture);
            }
        }

        internal static string stWebGenPrimerException {
            get {
                return ResourceManager.GetString("stWebGenPrimerException", resourceCulture);
            }
        }

        internal static string stWebGenStatusDataError {
            get {
                return ResourceManager.GetString("stWebGenStatusDataError", resourceCulture);
            }
        }

        internal static string stWebGenStatusDetonatorTestOk {
            get {
                return ResourceManager.GetString("stWebGenStatusDetonatorTestOk", resourceCulture);
            }
        }

        internal static string stWebGenStatusFaultyFuseheadTest {
            get {
                return ResourceManager.GetString("stWebGenStatusFaultyFuseheadTest", resourceCulture);
            }
        }

        internal static string stWebGenStatusSelfTestFailure {
            get {
                return ResourceManager.GetString("stWebGenStatusSelfTestFailure", resourceCulture);
            }
        }

        internal static string stWebGenStatusUndefinedError {
            get {
                return ResourceManager.GetString("stWebGenStatusUndefinedError", resourceCulture);
            }
        }

        internal static string stWebGenTooManyLeadins {
            get {
                return ResourceManager.GetString("stWebGenTooManyLeadins", resourceCulture);
            }
        }

        internal static string stWebServiceConnector {
            get {
                return ResourceManager.GetString("stWebServiceConnector", resourceCulture);
            }
        }

        internal static string stWEBSLeadinStatus {
            get {
                return ResourceManager.GetString("stWEBSLeadinStatus", resourceCulture);
            }
        }

        internal static string stWeight {
            get {
                return ResourceManager.GetString("stWeight", resourceCulture);
            }
        }

        internal static string stWest {
            get {
                return ResourceManager.GetString("stWest", resourceCulture);
            }
        }

        internal static string stWet {
            get {
                return ResourceManager.GetString("stWet", resourceCulture);
            }
        }

        internal static string stWetSideCompatibility {
            get {
                return ResourceManager.GetString("stWetSideCompatibility", resourceCulture);
            }
        }

        internal static string stWetSides {
            get {
                return ResourceManager.GetString("stWetSides", resourceCulture);
            }
        }

        internal static string stWetSidesHistory {
            get {
                return ResourceManager.GetString("stWetSidesHistory", resourceCulture);
            }
        }

        internal static string stWetState {
            get {
                return ResourceManager.GetString("stWetState", resourceCulture);
            }
        }

        internal static string stWetUnknown {
            get {
                return ResourceManager.GetString("stWetUnknown", resourceCulture);
            }
        }

        internal static string stWindowMgrCaption {
            get {
                return ResourceManager.GetString("stWindowMgrCaption", resourceCulture);
            }
        }

        internal static string stWindowMgrDetails {
            get {
                return ResourceManager.GetString("stWindowMgrDetails", resourceCulture);
            }
        }

        internal static string stWirelessExportForbiddenHoleName {
            get {
                return ResourceManager.GetString("stWirelessExportForbiddenHoleName", resourceCulture);
            }
        }

        internal static string stWouldYouLikeToProceed {
            get {
                return ResourceManager.GetString("stWouldYouLikeToProceed", resourceCulture);
            }
        }

        internal static string stXAngle {
            get {
                return ResourceManager.GetString("stXAngle", resourceCulture);
            }
        }

        internal static string stXmlFiles {
            get {
                return ResourceManager.GetString("stXmlFiles", resourceCulture);
            }
        }

        internal static string stYAngle {
            get {
                return ResourceManager.GetString("stYAngle", resourceCulture);
            }
        }

        internal static string stYes {
            get {
                return ResourceManager.GetString("stYes", resourceCulture);
            }
        }

        internal static string stYouMustSelectLinesOfTwoPoints {
            get {
                return ResourceManager.GetString("stYouMustSelectLinesOfTwoPoints", resourceCulture);
            }
        }

        internal static string stYouMustSelectOnePolygon {
            get {
                return ResourceManager.GetString("stYouMustSelectOnePolygon", resourceCulture);
            }
        }

        internal static string stYouMustSelectOnePolyline {
            get {
                return ResourceManager.GetString("stYouMustSelectOnePolyline", resourceCulture);
            }
        }

        internal static string stZenDeskApplicationLogTooLarge {
            get {
                return ResourceManager.GetString("stZenDeskApplicationLogTooLarge", resourceCulture);
            }
        }

        internal static string stZenDeskAttachmentTotalTooLarge {
            get {
                return ResourceManager.GetString("stZenDeskAttachmentTotalTooLarge", resourceCulture);
            }
        }

        internal static string stZenDeskConfirmFileSave {
            get {
                return ResourceManager.GetString("stZenDeskConfirmFileSave", resourceCulture);
            }
        }

        internal static string stZenDeskConfirmFileSaveNotSaved {
            get {
                return ResourceManager.GetString("stZenDeskConfirmFileSaveNotSaved", resourceCulture);
            }
        }

        internal static string stZenDeskNoProjectOpen {
            get {
                return ResourceManager.GetString("stZenDeskNoProjectOpen", resourceCulture);
            }
        }

        internal static string stZenDeskScreenshotTooLarge {
            get {
                return ResourceManager.GetString("stZenDeskScreenshotTooLarge", resourceCulture);
            }
        }

        internal static string stZenDeskSessionLogTooLarge {
            get {
                return ResourceManager.GetString("stZenDeskSessionLogTooLarge", resourceCulture);
            }
        }

        internal static string stZenDeskSpFileTooLarge {
            get {
                return ResourceManager.GetString("stZenDeskSpFileTooLarge", resourceCulture);
            }
        }

        internal static string stZoomAll {
            get {
                return ResourceManager.GetString("stZoomAll", resourceCulture);
            }
        }

        internal static string stZoomIn {
            get {
                return ResourceManager.GetString("stZoomIn", resourceCulture);
            }
        }

        internal static string stZoomOut {
            get {
                return ResourceManager.GetString("stZoomOut", resourceCulture);
            }
        }
    }
}
