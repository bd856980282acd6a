/*
 * Supplies the program's user-facing texts as read-only static string properties, one per resource
 * key. Every getter passes its own property name, as a string literal, to
 * ResourceManager.GetString together with the shared resourceCulture field, so all of them read
 * from one resource set in one culture. Nothing is cached: each read repeats the lookup, so a
 * change to resourceCulture or to the resource data shows on the next access. No call order is
 * needed, except that ResourceManager must be usable before the first property is read, since
 * every getter dereferences it.
 */
namespace Galmevo.SPCommon.Properties {
    internal partial class StrResources {
        
        /// <summary>
        /// Returns the text stored under the key stBoretrakTool. The literal key must stay spelled
        /// exactly like the resource entry, because renaming the property alone does not change the
        /// key it looks up.
        /// </summary>
        internal static string stBoretrakTool {
            get {
                // GetString receives the key and the culture. With the standard
                // System.Resources.ResourceManager it searches the requested culture, then that
                // culture's parents, then the neutral resources, and returns the first match it
                // finds.
                return ResourceManager.GetString("stBoretrakTool", resourceCulture);
            }
        }
        
        /// <summary>
        /// Paired by name with stBoretrakTool but looked up on its own. Each getter makes its own
        /// GetString call, so one of the pair can resolve while the other does not if only one
        /// entry exists for the current culture.
        /// </summary>
        internal static string stBoretrakToolHint {
            get {
                return ResourceManager.GetString("stBoretrakToolHint", resourceCulture);
            }
        }
        
        /// <summary>
        /// With the standard ResourceManager, a key with no entry in any culture gives null rather
        /// than an exception. A caller that concatenates or measures this value should be ready for
        /// null.
        /// </summary>
        internal static string stBoundaryOnly {
            get {
                return ResourceManager.GetString("stBoundaryOnly", resourceCulture);
            }
        }
        
        /// <summary>
        /// Every getter passes resourceCulture unchanged. With the standard ResourceManager a null
        /// culture means the current UI culture of the calling thread, so the same property can
        /// return different texts on threads with different UI cultures.
        /// </summary>
        internal static string stBoundsLayerName {
            get {
                return ResourceManager.GetString("stBoundsLayerName", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every property here it has only a get accessor, so callers cannot replace the text
        /// at run time. Changing it means editing the resource entry named stBrokenEncSeq.
        /// </summary>
        internal static string stBrokenEncSeq {
            get {
                return ResourceManager.GetString("stBrokenEncSeq", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three stBuildPointCloud keys share a prefix only by naming. The class has no
        /// grouping, so each needs its own resource entry for every culture it should be translated
        /// into.
        /// </summary>
        internal static string stBuildPointCloudNewLayer {
            get {
                return ResourceManager.GetString("stBuildPointCloudNewLayer", resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked case of culture fallback with the standard ResourceManager: if resourceCulture is
        /// fr-CA and only fr and neutral entries exist for this key, GetString tries fr-CA, then
        /// fr, and returns the fr text.
        /// </summary>
        internal static string stBuildPointCloudNoSurfacesSelected {
            get {
                return ResourceManager.GetString("stBuildPointCloudNoSurfacesSelected", resourceCulture);
            }
        }
        
        /// <summary>
        /// The value is read again on every access. A caller that stores it in a field keeps the
        /// text of the culture in force at that moment, and will not follow a later change of
        /// resourceCulture.
        /// </summary>
        internal static string stBuildPointCloudUndo {
            get {
                return ResourceManager.GetString("stBuildPointCloudUndo", resourceCulture);
            }
        }
        
        /// <summary>
        /// stBulk and stBulkStemming are distinct keys. GetString matches the whole key, so a
        /// lookup of stBulk never returns the stBulkStemming text, even though one name begins with
        /// the other.
        /// </summary>
        internal static string stBulk {
            get {
                return ResourceManager.GetString("stBulk", resourceCulture);
            }
        }
        
        internal static string stBulkStemming {
            get {
                return ResourceManager.GetString("stBulkStemming", resourceCulture);
            }
        }
        
        /// <summary>
        /// The five stBullseyeLayer properties each look up one key. Adding a sixth layer text
        /// needs both a new entry in the resources and a new property here with the matching
        /// literal.
        /// </summary>
        internal static string stBullseyeLayerAxes {
            get {
                return ResourceManager.GetString("stBullseyeLayerAxes", resourceCulture);
            }
        }
        
        internal static string stBullseyeLayerBullseye {
            get {
                return ResourceManager.GetString("stBullseyeLayerBullseye", resourceCulture);
            }
        }
        
        internal static string stBullseyeLayerGroup {
            get {
                return ResourceManager.GetString("stBullseyeLayerGroup", resourceCulture);
            }
        }
        
        internal static string stBullseyeLayerHoleTrack {
            get {
                return ResourceManager.GetString("stBullseyeLayerHoleTrack", resourceCulture);
            }
        }
        
        internal static string stBullseyeLayerTolerance {
            get {
                return ResourceManager.GetString("stBullseyeLayerTolerance", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys are compared as written. With the standard ResourceManager, case matters unless its
        /// IgnoreCase flag is set, so an entry named stbullseyeview would not satisfy this lookup.
        /// </summary>
        internal static string stBullseyeView {
            get {
                return ResourceManager.GetString("stBullseyeView", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three stBurdenCheck texts are returned as stored. This class does not pick between
        /// over, under and within, so that choice, and any number shown with it, belongs to the
        /// caller.
        /// </summary>
        internal static string stBurdenCheckOverBurden {
            get {
                return ResourceManager.GetString("stBurdenCheckOverBurden", resourceCulture);
            }
        }
        
        internal static string stBurdenCheckUnderBurden {
            get {
                return ResourceManager.GetString("stBurdenCheckUnderBurden", resourceCulture);
            }
        }
        
        internal static string stBurdenCheckWithinBurden {
            get {
                return ResourceManager.GetString("stBurdenCheckWithinBurden", resourceCulture);
            }
        }
        
        /// <summary>
        /// stBurdenProfile is a single key with no variants. The getter takes no argument, so it
        /// cannot select among profile kinds or add a value to the text.
        /// </summary>
        internal static string stBurdenProfile {
            get {
                return ResourceManager.GetString("stBurdenProfile", resourceCulture);
            }
        }
        
        /// <summary>
        /// A heading is fetched the same way as a message. Nothing here trims, pads or changes
        /// case, so the layout of the heading comes entirely from the stored text.
        /// </summary>
        internal static string stBurdenReliefReportHeading {
            get {
                return ResourceManager.GetString("stBurdenReliefReportHeading", resourceCulture);
            }
        }
        
        internal static string stBurdenTooSmall {
            get {
                return ResourceManager.GetString("stBurdenTooSmall", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter has no logic beyond the lookup. Changing the tool title is therefore an edit
        /// to the resource entry stButtCheckToolName, not a code change.
        /// </summary>
        internal static string stButtCheckToolName {
            get {
                return ResourceManager.GetString("stButtCheckToolName", resourceCulture);
            }
        }
        
        /// <summary>
        /// A file-type text such as stCablessFiles is returned raw. No separators or extensions are
        /// added here, so whatever a caller needs in the string must already be in the stored
        /// value.
        /// </summary>
        internal static string stCablessFiles {
            get {
                return ResourceManager.GetString("stCablessFiles", resourceCulture);
            }
        }
        
        /// <summary>
        /// stCalculate and stCalculating share a stem, but each call resolves only its own key. A
        /// translation added for one does not cover the other.
        /// </summary>
        internal static string stCalculate {
            get {
                return ResourceManager.GetString("stCalculate", resourceCulture);
            }
        }
        
        internal static string stCalculating {
            get {
                return ResourceManager.GetString("stCalculating", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three stCalculation properties are independent lookups that return display text
        /// only. They hold no calculation and do not affect which calculation runs.
        /// </summary>
        internal static string stCalculationAngleOfInitiation {
            get {
                return ResourceManager.GetString("stCalculationAngleOfInitiation", resourceCulture);
            }
        }
        
        internal static string stCalculationBurdenRelief {
            get {
                return ResourceManager.GetString("stCalculationBurdenRelief", resourceCulture);
            }
        }
        
        internal static string stCalculationFirstMovement {
            get {
                return ResourceManager.GetString("stCalculationFirstMovement", resourceCulture);
            }
        }
        
        /// <summary>
        /// stCancel and stCancelEntry are separate entries. Reading stCancel performs one lookup
        /// and never consults the longer key.
        /// </summary>
        internal static string stCancel {
            get {
                return ResourceManager.GetString("stCancel", resourceCulture);
            }
        }
        
        internal static string stCancelEntry {
            get {
                return ResourceManager.GetString("stCancelEntry", resourceCulture);
            }
        }
        
        /// <summary>
        /// An error text fetched here carries no exception or status code. Code that shows it still
        /// decides whether to log, retry or stop.
        /// </summary>
        internal static string stCannotLog {
            get {
                return ResourceManager.GetString("stCannotLog", resourceCulture);
            }
        }
        
        internal static string stCannotRunReadObj {
            get {
                return ResourceManager.GetString("stCannotRunReadObj", resourceCulture);
            }
        }
        
        internal static string stCannotSave {
            get {
                return ResourceManager.GetString("stCannotSave", resourceCulture);
            }
        }
        
        /// <summary>
        /// No lock is taken in this getter or any other. Concurrent reads rely on the standard
        /// ResourceManager, whose GetString may be called from several threads at once.
        /// </summary>
        internal static string stCannotSaveExcel {
            get {
                return ResourceManager.GetString("stCannotSaveExcel", resourceCulture);
            }
        }
        
        /// <summary>
        /// stCantAddExtraDet only supplies wording. The getter returns the same text whatever the
        /// state of the data, so whether an extra item can be added is decided by the caller.
        /// </summary>
        internal static string stCantAddExtraDet {
            get {
                return ResourceManager.GetString("stCantAddExtraDet", resourceCulture);
            }
        }
        
        internal static string stCantAddExtraHole {
            get {
                return ResourceManager.GetString("stCantAddExtraHole", resourceCulture);
            }
        }
        
        /// <summary>
        /// stCantAddExtraHoleBadId is its own key, not a suffix rule applied to stCantAddExtraHole.
        /// The two texts are stored and translated separately.
        /// </summary>
        internal static string stCantAddExtraHoleBadId {
            get {
                return ResourceManager.GetString("stCantAddExtraHoleBadId", resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns text only and enforces nothing on released data. The getter reads nothing but
        /// the resource set.
        /// </summary>
        internal static string stCantChangeReleased {
            get {
                return ResourceManager.GetString("stCantChangeReleased", resourceCulture);
            }
        }
        
        internal static string stCantDeleteFromHole {
            get {
                return ResourceManager.GetString("stCantDeleteFromHole", resourceCulture);
            }
        }
        
        /// <summary>
        /// Names keep their exact mix of case, as in stCantEditGrpEBSLeadins. The literal passed to
        /// GetString must match the entry character for character under the default case-sensitive
        /// lookup.
        /// </summary>
        internal static string stCantEditGrpEBSLeadins {
            get {
                return ResourceManager.GetString("stCantEditGrpEBSLeadins", resourceCulture);
            }
        }
        
        internal static string stCantEditLoggedDets {
            get {
                return ResourceManager.GetString("stCantEditLoggedDets", resourceCulture);
            }
        }
        
        internal static string stCantEditPoly {
            get {
                return ResourceManager.GetString("stCantEditPoly", resourceCulture);
            }
        }
        
        internal static string stCantEditVibPoly {
            get {
                return ResourceManager.GetString("stCantEditVibPoly", resourceCulture);
            }
        }
        
        internal static string stCantFlagDeleted {
            get {
                return ResourceManager.GetString("stCantFlagDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        /// stCantLogin and stCannotLog are unrelated keys despite the similar words. Each resolves
        /// to its own entry.
        /// </summary>
        internal static string stCantLogin {
            get {
                return ResourceManager.GetString("stCantLogin", resourceCulture);
            }
        }
        
        internal static string stCantRefreshFolders {
            get {
                return ResourceManager.GetString("stCantRefreshFolders", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key stCantSetGoldet is used exactly as it stands in both the property name and the
        /// literal. Changing one without the other makes the lookup miss.
        /// </summary>
        internal static string stCantSetGoldet {
            get {
                return ResourceManager.GetString("stCantSetGoldet", resourceCulture);
            }
        }
        
        internal static string stCaptureImage {
            get {
                return ResourceManager.GetString("stCaptureImage", resourceCulture);
            }
        }
        
        internal static string stCapVoltsLow {
            get {
                return ResourceManager.GetString("stCapVoltsLow", resourceCulture);
            }
        }
        
        internal static string stCarlsonBoretrakFiles {
            get {
                return ResourceManager.GetString("stCarlsonBoretrakFiles", resourceCulture);
            }
        }
        
        /// <summary>
        /// stCartridges is one key for one stored text, returned unchanged. Nothing adjusts it by
        /// count, so a caller that needs another grammatical form must read another key.
        /// </summary>
        internal static string stCartridges {
            get {
                return ResourceManager.GetString("stCartridges", resourceCulture);
            }
        }
        
        /// <summary>
        /// The seven stCblast properties are independent. Code that shows several of them makes one
        /// GetString call per text it reads.
        /// </summary>
        internal static string stCblastErrorDeckLengths {
            get {
                return ResourceManager.GetString("stCblastErrorDeckLengths", resourceCulture);
            }
        }
        
        internal static string stCblastErrorInFormat {
            get {
                return ResourceManager.GetString("stCblastErrorInFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// The digits in stCblastErrorTop20 are part of the key, not a parameter. The getter takes
        /// no argument and cannot vary any number in the text.
        /// </summary>
        internal static string stCblastErrorTop20 {
            get {
                return ResourceManager.GetString("stCblastErrorTop20", resourceCulture);
            }
        }
        
        internal static string stCblastImport {
            get {
                return ResourceManager.GetString("stCblastImport", resourceCulture);
            }
        }
        
        internal static string stCblastImportSuccessful {
            get {
                return ResourceManager.GetString("stCblastImportSuccessful", resourceCulture);
            }
        }
        
        internal static string stCblastSetAll {
            get {
                return ResourceManager.GetString("stCblastSetAll", resourceCulture);
            }
        }
        
        internal static string stCblastUnableToOpenFile {
            get {
                return ResourceManager.GetString("stCblastUnableToOpenFile", resourceCulture);
            }
        }
        
        /// <summary>
        /// The stCh properties form the largest run in the class, but each still returns a single
        /// text. Any order of display is set by the code that reads them, not here.
        /// </summary>
        internal static string stChAbandoned {
            get {
                return ResourceManager.GetString("stChAbandoned", resourceCulture);
            }
        }
        
        /// <summary>
        /// stChActualLoading and stChLoading are separate entries. The getter for one never reads
        /// the other.
        /// </summary>
        internal static string stChActualLoading {
            get {
                return ResourceManager.GetString("stChActualLoading", resourceCulture);
            }
        }
        
        internal static string stChAdjustedDesignLength {
            get {
                return ResourceManager.GetString("stChAdjustedDesignLength", resourceCulture);
            }
        }
        
        internal static string stChAngle {
            get {
                return ResourceManager.GetString("stChAngle", resourceCulture);
            }
        }
        
        /// <summary>
        /// stCharge, stCharged and stCharges are three separate keys. The lookup does no stemming
        /// or pluralising, so each form needs its own entry per culture.
        /// </summary>
        internal static string stCharge {
            get {
                return ResourceManager.GetString("stCharge", resourceCulture);
            }
        }
        
        internal static string stCharged {
            get {
                return ResourceManager.GetString("stCharged", resourceCulture);
            }
        }
        
        /// <summary>
        /// stChargeMassPerFoot and stChargeMassPerMetre are both plain lookups. This class holds no
        /// unit setting and does not choose between them, leaving that choice to the caller.
        /// </summary>
        internal static string stChargeMassPerFoot {
            get {
                return ResourceManager.GetString("stChargeMassPerFoot", resourceCulture);
            }
        }
        
        internal static string stChargeMassPerMetre {
            get {
                return ResourceManager.GetString("stChargeMassPerMetre", resourceCulture);
            }
        }
        
        internal static string stChargenum {
            get {
                return ResourceManager.GetString("stChargenum", resourceCulture);
            }
        }
        
        internal static string stCharges {
            get {
                return ResourceManager.GetString("stCharges", resourceCulture);
            }
        }
        
        internal static string stChargeWeight {
            get {
                return ResourceManager.GetString("stChargeWeight", resourceCulture);
            }
        }
        
        /// <summary>
        /// The A and B suffixes are literal parts of two keys. Nothing links them here, so
        /// translating one leaves the other to fall back on its own.
        /// </summary>
        internal static string stChargeWeightScalingA {
            get {
                return ResourceManager.GetString("stChargeWeightScalingA", resourceCulture);
            }
        }
        
        internal static string stChargeWeightScalingB {
            get {
                return ResourceManager.GetString("stChargeWeightScalingB", resourceCulture);
            }
        }
        
        internal static string stCharging {
            get {
                return ResourceManager.GetString("stCharging", resourceCulture);
            }
        }
        
        internal static string stChBearing {
            get {
                return ResourceManager.GetString("stChBearing", resourceCulture);
            }
        }
        
        internal static string stChCollar {
            get {
                return ResourceManager.GetString("stChCollar", resourceCulture);
            }
        }
        
        internal static string stChComment {
            get {
                return ResourceManager.GetString("stChComment", resourceCulture);
            }
        }
        
        internal static string stChDesignLength {
            get {
                return ResourceManager.GetString("stChDesignLength", resourceCulture);
            }
        }
        
        internal static string stChDiameter {
            get {
                return ResourceManager.GetString("stChDiameter", resourceCulture);
            }
        }
        
        internal static string stChDipLength {
            get {
                return ResourceManager.GetString("stChDipLength", resourceCulture);
            }
        }
        
        internal static string stChDrillLength {
            get {
                return ResourceManager.GetString("stChDrillLength", resourceCulture);
            }
        }
        
        /// <summary>
        /// A progress text such as stCheckingComplexity is fetched anew on each read. Reading it
        /// inside a loop repeats the lookup on every pass, so a caller that updates a status often
        /// may keep the string in a local first.
        /// </summary>
        internal static string stCheckingComplexity {
            get {
                return ResourceManager.GetString("stCheckingComplexity", resourceCulture);
            }
        }
        
        internal static string stCheckingTemplate {
            get {
                return ResourceManager.GetString("stCheckingTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        /// Each stCh getter takes no argument, so a caption such as stChGammaLog cannot carry a
        /// unit or a value. Any such detail is joined on by the caller.
        /// </summary>
        internal static string stChGammaLog {
            get {
                return ResourceManager.GetString("stChGammaLog", resourceCulture);
            }
        }
        
        internal static string stChGradeRL {
            get {
                return ResourceManager.GetString("stChGradeRL", resourceCulture);
            }
        }
        
        internal static string stChHoleType {
            get {
                return ResourceManager.GetString("stChHoleType", resourceCulture);
            }
        }
        
        internal static string stChIntercepts {
            get {
                return ResourceManager.GetString("stChIntercepts", resourceCulture);
            }
        }
        
        internal static string stChLength {
            get {
                return ResourceManager.GetString("stChLength", resourceCulture);
            }
        }
        
        internal static string stChLoading {
            get {
                return ResourceManager.GetString("stChLoading", resourceCulture);
            }
        }
        
        internal static string stChMaterialType {
            get {
                return ResourceManager.GetString("stChMaterialType", resourceCulture);
            }
        }
        
        internal static string stChMisfire {
            get {
                return ResourceManager.GetString("stChMisfire", resourceCulture);
            }
        }
        
        internal static string stChNewHole {
            get {
                return ResourceManager.GetString("stChNewHole", resourceCulture);
            }
        }
        
        internal static string stChNotDrilled {
            get {
                return ResourceManager.GetString("stChNotDrilled", resourceCulture);
            }
        }
        
        internal static string stChooseHoleType {
            get {
                return ResourceManager.GetString("stChooseHoleType", resourceCulture);
            }
        }
        
        internal static string stChSpecificEnergy {
            get {
                return ResourceManager.GetString("stChSpecificEnergy", resourceCulture);
            }
        }
        
        internal static string stChSubDrill {
            get {
                return ResourceManager.GetString("stChSubDrill", resourceCulture);
            }
        }
        
        internal static string stChTemperature {
            get {
                return ResourceManager.GetString("stChTemperature", resourceCulture);
            }
        }
        
        internal static string stChWater {
            get {
                return ResourceManager.GetString("stChWater", resourceCulture);
            }
        }
        
        internal static string stChWetSides {
            get {
                return ResourceManager.GetString("stChWetSides", resourceCulture);
            }
        }
        
        internal static string stChWetState {
            get {
                return ResourceManager.GetString("stChWetState", resourceCulture);
            }
        }
        
        /// <summary>
        /// The stClear texts are only labels or prompts. Reading them clears nothing, since the
        /// getter has no side effect beyond the resource lookup.
        /// </summary>
        internal static string stClearActuals {
            get {
                return ResourceManager.GetString("stClearActuals", resourceCulture);
            }
        }
        
        internal static string stClearDetIds {
            get {
                return ResourceManager.GetString("stClearDetIds", resourceCulture);
            }
        }
        
        internal static string stClearIkonFlags {
            get {
                return ResourceManager.GetString("stClearIkonFlags", resourceCulture);
            }
        }
        
        internal static string stClearManualIntercepts {
            get {
                return ResourceManager.GetString("stClearManualIntercepts", resourceCulture);
            }
        }
        
        internal static string stClearProfileLogs {
            get {
                return ResourceManager.GetString("stClearProfileLogs", resourceCulture);
            }
        }
        
        internal static string stClearRules {
            get {
                return ResourceManager.GetString("stClearRules", resourceCulture);
            }
        }
        
        internal static string stClearSpecificEnergy {
            get {
                return ResourceManager.GetString("stClearSpecificEnergy", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reading stClientOutOfDate checks no version. It only returns the stored message; the
        /// test that leads to showing it lies with the caller.
        /// </summary>
        internal static string stClientOutOfDate {
            get {
                return ResourceManager.GetString("stClientOutOfDate", resourceCulture);
            }
        }
        
        internal static string stClipSurfaceNoneSelected {
            get {
                return ResourceManager.GetString("stClipSurfaceNoneSelected", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three stClipSurface keys are resolved one by one. stClipSurfaceUndo is a text only
        /// and registers no undo step.
        /// </summary>
        internal static string stClipSurfaceNotEnoughPoints {
            get {
                return ResourceManager.GetString("stClipSurfaceNotEnoughPoints", resourceCulture);
            }
        }
        
        internal static string stClipSurfaceUndo {
            get {
                return ResourceManager.GetString("stClipSurfaceUndo", resourceCulture);
            }
        }
        
        internal static string stCloseMenu {
            get {
                return ResourceManager.GetString("stCloseMenu", resourceCulture);
            }
        }
        
        /// <summary>
        /// stCloseOption1 to stCloseOption3 and stCloseOptionHint1 to stCloseOptionHint3 are six
        /// fixed keys. The number sits in the literal, so code that indexes options must map 1, 2
        /// and 3 to these properties itself, and a fourth option needs two new properties.
        /// </summary>
        internal static string stCloseOption1 {
            get {
                return ResourceManager.GetString("stCloseOption1", resourceCulture);
            }
        }
        
        internal static string stCloseOption2 {
            get {
                return ResourceManager.GetString("stCloseOption2", resourceCulture);
            }
        }
        
        internal static string stCloseOption3 {
            get {
                return ResourceManager.GetString("stCloseOption3", resourceCulture);
            }
        }
        
        internal static string stCloseOptionHint1 {
            get {
                return ResourceManager.GetString("stCloseOptionHint1", resourceCulture);
            }
        }
        
        internal static string stCloseOptionHint2 {
            get {
                return ResourceManager.GetString("stCloseOptionHint2", resourceCulture);
            }
        }
        
        internal static string stCloseOptionHint3 {
            get {
                return ResourceManager.GetString("stCloseOptionHint3", resourceCulture);
            }
        }
        
        /// <summary>
        /// stCloseTool and stCloseMenu differ only in their stored text. Both follow the same
        /// culture rule through resourceCulture.
        /// </summary>
        internal static string stCloseTool {
            get {
                return ResourceManager.GetString("stCloseTool", resourceCulture);
            }
        }
        
        internal static string stCoarse {
            get {
                return ResourceManager.GetString("stCoarse", resourceCulture);
            }
        }
        
        internal static string stCollar {
            get {
                return ResourceManager.GetString("stCollar", resourceCulture);
            }
        }
        
        /// <summary>
        /// stCollarXY and stCollar are separate keys. The getter does not append coordinates, so
        /// any X and Y values shown beside this text are added by the caller.
        /// </summary>
        internal static string stCollarXY {
            get {
                return ResourceManager.GetString("stCollarXY", resourceCulture);
            }
        }
        
        /// <summary>
        /// stCommaDelimitedTextFiles is returned as one string. No comma splitting or filter
        /// parsing takes place in this property.
        /// </summary>
        internal static string stCommaDelimitedTextFiles {
            get {
                return ResourceManager.GetString("stCommaDelimitedTextFiles", resourceCulture);
            }
        }
        
        internal static string stComment {
            get {
                return ResourceManager.GetString("stComment", resourceCulture);
            }
        }
        
        internal static string stCommentHistory {
            get {
                return ResourceManager.GetString("stCommentHistory", resourceCulture);
            }
        }
        
        /// <summary>
        /// stCommError and stCommWarning return text only. The severity in their names is not
        /// encoded in the value, so the caller picks the icon or log level.
        /// </summary>
        internal static string stCommError {
            get {
                return ResourceManager.GetString("stCommError", resourceCulture);
            }
        }
        
        internal static string stCommWarning {
            get {
                return ResourceManager.GetString("stCommWarning", resourceCulture);
            }
        }
        
        /// <summary>
        /// The literal stConfilictingGID matches the property name letter for letter. The resource
        /// entry has to use this same spelling for the lookup to succeed.
        /// </summary>
        internal static string stConfilictingGID {
            get {
                return ResourceManager.GetString("stConfilictingGID", resourceCulture);
            }
        }
        
        /// <summary>
        /// stConfirm, stConfirmation and the stConfirm prompts that follow are distinct entries.
        /// GetString never falls back from a longer key to a shorter key that prefixes it.
        /// </summary>
        internal static string stConfirm {
            get {
                return ResourceManager.GetString("stConfirm", resourceCulture);
            }
        }
        
        internal static string stConfirmation {
            get {
                return ResourceManager.GetString("stConfirmation", resourceCulture);
            }
        }
        
        internal static string stConfirmBlastID {
            get {
                return ResourceManager.GetString("stConfirmBlastID", resourceCulture);
            }
        }
        
        internal static string stConfirmBlastIdChanged {
            get {
                return ResourceManager.GetString("stConfirmBlastIdChanged", resourceCulture);
            }
        }
        
        internal static string stConfirmClearHistories {
            get {
                return ResourceManager.GetString("stConfirmClearHistories", resourceCulture);
            }
        }
        
        /// <summary>
        /// Only the prompt text is returned. Reading stConfirmClearSpatialTransform leaves any
        /// transform untouched.
        /// </summary>
        internal static string stConfirmClearSpatialTransform {
            get {
                return ResourceManager.GetString("stConfirmClearSpatialTransform", resourceCulture);
            }
        }
        
        /// <summary>
        /// A confirmation prompt returned here shows no dialog and records no answer. The caller
        /// displays it and acts on the reply.
        /// </summary>
        internal static string stConfirmDelete {
            get {
                return ResourceManager.GetString("stConfirmDelete", resourceCulture);
            }
        }
        
        internal static string stConfirmDeleteDetIds {
            get {
                return ResourceManager.GetString("stConfirmDeleteDetIds", resourceCulture);
            }
        }
        
        internal static string stConfirmDeleteFile {
            get {
                return ResourceManager.GetString("stConfirmDeleteFile", resourceCulture);
            }
        }
        
        internal static string stConfirmDeleteLicence {
            get {
                return ResourceManager.GetString("stConfirmDeleteLicence", resourceCulture);
            }
        }
        
        internal static string stConfirmDeleteSelector {
            get {
                return ResourceManager.GetString("stConfirmDeleteSelector", resourceCulture);
            }
        }
        
        internal static string stConfirmDeleteTemplate {
            get {
                return ResourceManager.GetString("stConfirmDeleteTemplate", resourceCulture);
            }
        }
        
        internal static string stConfirmExitTags {
            get {
                return ResourceManager.GetString("stConfirmExitTags", resourceCulture);
            }
        }
        
        internal static string stConfirmExportUndefinedDelays {
            get {
                return ResourceManager.GetString("stConfirmExportUndefinedDelays", resourceCulture);
            }
        }
        
        /// <summary>
        /// stConfirmLoggerTimeOut carries no timeout value. The getter has no parameter, so any
        /// duration shown must already be in the text or be added by the caller.
        /// </summary>
        internal static string stConfirmLoggerTimeOut {
            get {
                return ResourceManager.GetString("stConfirmLoggerTimeOut", resourceCulture);
            }
        }
        
        internal static string stConfirmOverwriteIntercepts {
            get {
                return ResourceManager.GetString("stConfirmOverwriteIntercepts", resourceCulture);
            }
        }
        
        internal static string stConfirmProductSubstitution {
            get {
                return ResourceManager.GetString("stConfirmProductSubstitution", resourceCulture);
            }
        }
        
        internal static string stConfirmSave {
            get {
                return ResourceManager.GetString("stConfirmSave", resourceCulture);
            }
        }
        
        internal static string stConfirmUpdateTemplate {
            get {
                return ResourceManager.GetString("stConfirmUpdateTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        /// stConnected is returned whether or not anything is connected. The property reads no
        /// connection state.
        /// </summary>
        internal static string stConnected {
            get {
                return ResourceManager.GetString("stConnected", resourceCulture);
            }
        }
        
        internal static string stConnectSingleHole {
            get {
                return ResourceManager.GetString("stConnectSingleHole", resourceCulture);
            }
        }
        
        internal static string stConnPoint {
            get {
                return ResourceManager.GetString("stConnPoint", resourceCulture);
            }
        }
        
        internal static string stConstructJob {
            get {
                return ResourceManager.GetString("stConstructJob", resourceCulture);
            }
        }
        
        /// <summary>
        /// A status text like stContactingServer costs one resource lookup per read and opens no
        /// network connection.
        /// </summary>
        internal static string stContactingServer {
            get {
                return ResourceManager.GetString("stContactingServer", resourceCulture);
            }
        }
        
        internal static string stContinue {
            get {
                return ResourceManager.GetString("stContinue", resourceCulture);
            }
        }
        
        internal static string stContours {
            get {
                return ResourceManager.GetString("stContours", resourceCulture);
            }
        }
        
        internal static string stConvertCircles {
            get {
                return ResourceManager.GetString("stConvertCircles", resourceCulture);
            }
        }
        
        internal static string stConvertDummyHoles {
            get {
                return ResourceManager.GetString("stConvertDummyHoles", resourceCulture);
            }
        }
        
        /// <summary>
        /// stConvertPyroToEbsBadTimes and stConvertPyroToEbsNothingToDo are outcome messages for
        /// one action, but they are fetched independently. The getter cannot tell which case
        /// occurred.
        /// </summary>
        internal static string stConvertPyroToEbsBadTimes {
            get {
                return ResourceManager.GetString("stConvertPyroToEbsBadTimes", resourceCulture);
            }
        }
        
        internal static string stConvertPyroToEbsNothingToDo {
            get {
                return ResourceManager.GetString("stConvertPyroToEbsNothingToDo", resourceCulture);
            }
        }
        
        internal static string stConvertStrataToFloor {
            get {
                return ResourceManager.GetString("stConvertStrataToFloor", resourceCulture);
            }
        }
        
        internal static string stConvertToDummy {
            get {
                return ResourceManager.GetString("stConvertToDummy", resourceCulture);
            }
        }
        
        internal static string stConvertToEBS {
            get {
                return ResourceManager.GetString("stConvertToEBS", resourceCulture);
            }
        }
        
        internal static string stCoordsBox {
            get {
                return ResourceManager.GetString("stCoordsBox", resourceCulture);
            }
        }
        
        internal static string stCopyProfileLog {
            get {
                return ResourceManager.GetString("stCopyProfileLog", resourceCulture);
            }
        }
        
        /// <summary>
        /// The three stCopyRegisteredSurface choices and the plural stCopyRegisteredSurfaces are
        /// four separate keys. A prompt offering Cancel, New and Original reads three of them, in
        /// whatever order it lays them out.
        /// </summary>
        internal static string stCopyRegisteredSurfaceCancel {
            get {
                return ResourceManager.GetString("stCopyRegisteredSurfaceCancel", resourceCulture);
            }
        }
        
        internal static string stCopyRegisteredSurfaceNew {
            get {
                return ResourceManager.GetString("stCopyRegisteredSurfaceNew", resourceCulture);
            }
        }
        
        internal static string stCopyRegisteredSurfaceOriginal {
            get {
                return ResourceManager.GetString("stCopyRegisteredSurfaceOriginal", resourceCulture);
            }
        }
        
        internal static string stCopyRegisteredSurfaces {
            get {
                return ResourceManager.GetString("stCopyRegisteredSurfaces", resourceCulture);
            }
        }
        
        internal static string stCopyTagsWarning {
            get {
                return ResourceManager.GetString("stCopyTagsWarning", resourceCulture);
            }
        }
        
        internal static string stCorrectionForArrivalTime {
            get {
                return ResourceManager.GetString("stCorrectionForArrivalTime", resourceCulture);
            }
        }
        
        /// <summary>
        /// The stCosmos run begins here. Each property is still one GetString call with its own
        /// name as the key, and reading stCosmosAccessTokenExpired neither checks nor renews any
        /// token.
        /// </summary>
        internal static string stCosmosAccessTokenExpired {
            get {
                return ResourceManager.GetString("stCosmosAccessTokenExpired", resourceCulture);
            }
        }
        
        internal static string stCosmosAddPlanNote {
            get {
                return ResourceManager.GetString("stCosmosAddPlanNote", resourceCulture);
            }
        }
        
        internal static string stCosmosApiUnhandledException {
            get {
                return ResourceManager.GetString("stCosmosApiUnhandledException", resourceCulture);
            }
        }
        
        internal static string stCosmosAuthenticating {
            get {
                return ResourceManager.GetString("stCosmosAuthenticating", resourceCulture);
            }
        }
        
        internal static string stCosmosAvmActualValidation {
            get {
                return ResourceManager.GetString("stCosmosAvmActualValidation", resourceCulture);
            }
        }
        
        internal static string stCosmosAvmCancelJob {
            get {
                return ResourceManager.GetString("stCosmosAvmCancelJob", resourceCulture);
            }
        }
        
        internal static string stCosmosAvmCheckingSiteAccess {
            get {
                return ResourceManager.GetString("stCosmosAvmCheckingSiteAccess", resourceCulture);
            }
        }
        
        /// <summary>
        /// stCosmosAvmGetJobList is a status text. Reading it sends no request and returns nothing
        /// but the stored string.
        /// </summary>
        internal static string stCosmosAvmGetJobList {
            get {
                return ResourceManager.GetString("stCosmosAvmGetJobList", resourceCulture);
            }
        }
        
        internal static string stCosmosAvmHolesWithIncompleteActuals {
            get {
                return ResourceManager.GetString("stCosmosAvmHolesWithIncompleteActuals", resourceCulture);
            }
        }
        
        internal static string stCosmosAvmInvalidBlastLayout {
            get {
                return ResourceManager.GetString("stCosmosAvmInvalidBlastLayout", resourceCulture);
            }
        }
        
        internal static string stCosmosAvmViewHolesWithIncomplete {
            get {
                return ResourceManager.GetString("stCosmosAvmViewHolesWithIncomplete", resourceCulture);
            }
        }
        
        internal static string stCosmosCheckingOnline {
            get {
                return ResourceManager.GetString("stCosmosCheckingOnline", resourceCulture);
            }
        }
        
        internal static string stCosmosConfirmDeleteBlast {
            get {
                return ResourceManager.GetString("stCosmosConfirmDeleteBlast", resourceCulture);
            }
        }
        
        /// <summary>
        /// stCosmosDeckActualValidation0Fmt and stCosmosDeckActualValidation0Fmt1 are two keys. The
        /// getter returns the stored text without applying string.Format, so any placeholders in it
        /// stay until a caller formats them.
        /// </summary>
        internal static string stCosmosDeckActualValidation0Fmt {
            get {
                return ResourceManager.GetString("stCosmosDeckActualValidation0Fmt", resourceCulture);
            }
        }
        
        internal static string stCosmosDeckActualValidation0Fmt1 {
            get {
                return ResourceManager.GetString("stCosmosDeckActualValidation0Fmt1", resourceCulture);
            }
        }
        
        /// <summary>
        /// stCosmosDeckActualValidation1 to 7 are seven fixed properties. A caller that picks one
        /// by number must map the number to the property itself, since this class offers no indexed
        /// access.
        /// </summary>
        internal static string stCosmosDeckActualValidation1 {
            get {
                return ResourceManager.GetString("stCosmosDeckActualValidation1", resourceCulture);
            }
        }
        
        internal static string stCosmosDeckActualValidation2 {
            get {
                return ResourceManager.GetString("stCosmosDeckActualValidation2", resourceCulture);
            }
        }
        
        internal static string stCosmosDeckActualValidation3 {
            get {
                return ResourceManager.GetString("stCosmosDeckActualValidation3", resourceCulture);
            }
        }
        
        internal static string stCosmosDeckActualValidation4 {
            get {
                return ResourceManager.GetString("stCosmosDeckActualValidation4", resourceCulture);
            }
        }
        
        internal static string stCosmosDeckActualValidation5 {
            get {
                return ResourceManager.GetString("stCosmosDeckActualValidation5", resourceCulture);
            }
        }
        
        internal static string stCosmosDeckActualValidation6 {
            get {
                return ResourceManager.GetString("stCosmosDeckActualValidation6", resourceCulture);
            }
        }
        
        internal static string stCosmosDeckActualValidation7 {
            get {
                return ResourceManager.GetString("stCosmosDeckActualValidation7", resourceCulture);
            }
        }
        
        /// <summary>
        /// stCosmosDeleteBlast, its Cancel and Confirm variants and stCosmosConfirmDeleteBlast are
        /// all separate entries. A dialog built from them reads each one, and reading none of them
        /// deletes anything.
        /// </summary>
        internal static string stCosmosDeleteBlast {
            get {
                return ResourceManager.GetString("stCosmosDeleteBlast", resourceCulture);
            }
        }
        
        internal static string stCosmosDeleteBlastCancel {
            get {
                return ResourceManager.GetString("stCosmosDeleteBlastCancel", resourceCulture);
            }
        }
        
        internal static string stCosmosDeleteBlastConfirm {
            get {
                return ResourceManager.GetString("stCosmosDeleteBlastConfirm", resourceCulture);
            }
        }
        
        internal static string stCosmosDeleted {
            get {
                return ResourceManager.GetString("stCosmosDeleted", resourceCulture);
            }
        }
        
        internal static string stCosmosDone {
            get {
                return ResourceManager.GetString("stCosmosDone", resourceCulture);
            }
        }
        
        /// <summary>
        /// stCosmosDuplicateCollarAfterImport is a message only. The getter does no duplicate
        /// search over collars.
        /// </summary>
        internal static string stCosmosDuplicateCollarAfterImport {
            get {
                return ResourceManager.GetString("stCosmosDuplicateCollarAfterImport", resourceCulture);
            }
        }
        
        internal static string stCosmosEditPlanNote {
            get {
                return ResourceManager.GetString("stCosmosEditPlanNote", resourceCulture);
            }
        }
        
        internal static string stCosmosExportBackfill {
            get {
                return ResourceManager.GetString("stCosmosExportBackfill", resourceCulture);
            }
        }
        
        internal static string stCosmosExportBadWetState {
            get {
                return ResourceManager.GetString("stCosmosExportBadWetState", resourceCulture);
            }
        }
        
        /// <summary>
        /// stCosmosExportCollarsOutOfBounds and the same name with a trailing 1 are different keys.
        /// The trailing digit is part of the key rather than an index.
        /// </summary>
        internal static string stCosmosExportCollarsOutOfBounds {
            get {
                return ResourceManager.GetString("stCosmosExportCollarsOutOfBounds", resourceCulture);
            }
        }
        
        internal static string stCosmosExportCollarsOutOfBounds1 {
            get {
                return ResourceManager.GetString("stCosmosExportCollarsOutOfBounds1", resourceCulture);
            }
        }
        
        internal static string stCosmosExportDeckActualsProblemsProceed {
            get {
                return ResourceManager.GetString("stCosmosExportDeckActualsProblemsProceed", resourceCulture);
            }
        }
        
        internal static string stCosmosExportDeletedPlan {
            get {
                return ResourceManager.GetString("stCosmosExportDeletedPlan", resourceCulture);
            }
        }
        
        /// <summary>
        /// The design options 1 to 3 each have a text key and a Hint key, six entries in all. Each
        /// is resolved separately, so an option can show translated while its hint falls back to
        /// the neutral text.
        /// </summary>
        internal static string stCosmosExportDesignOption1 {
            get {
                return ResourceManager.GetString("stCosmosExportDesignOption1", resourceCulture);
            }
        }
        
        internal static string stCosmosExportDesignOption1Hint {
            get {
                return ResourceManager.GetString("stCosmosExportDesignOption1Hint", resourceCulture);
            }
        }
        
        internal static string stCosmosExportDesignOption2 {
            get {
                return ResourceManager.GetString("stCosmosExportDesignOption2", resourceCulture);
            }
        }
        
        internal static string stCosmosExportDesignOption2Hint {
            get {
                return ResourceManager.GetString("stCosmosExportDesignOption2Hint", resourceCulture);
            }
        }
        
        internal static string stCosmosExportDesignOption3 {
            get {
                return ResourceManager.GetString("stCosmosExportDesignOption3", resourceCulture);
            }
        }
        
        internal static string stCosmosExportDesignOption3Hint {
            get {
                return ResourceManager.GetString("stCosmosExportDesignOption3Hint", resourceCulture);
            }
        }
        
        internal static string stCosmosExportDrillOption1Hint {
            get {
                return ResourceManager.GetString("stCosmosExportDrillOption1Hint", resourceCulture);
            }
        }
        
        internal static string stCosmosExportDrillOption2Hint {
            get {
                return ResourceManager.GetString("stCosmosExportDrillOption2Hint", resourceCulture);
            }
        }
        
        internal static string stCosmosExportDuplicateDeckActuals {
            get {
                return ResourceManager.GetString("stCosmosExportDuplicateDeckActuals", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reading stCosmosExportFatalErrorLoadingRules raises nothing. The word Fatal is only in
        /// the key, and stopping the export is up to the caller.
        /// </summary>
        internal static string stCosmosExportFatalErrorLoadingRules {
            get {
                return ResourceManager.GetString("stCosmosExportFatalErrorLoadingRules", resourceCulture);
            }
        }
        
        internal static string stCosmosExportGettingProductData {
            get {
                return ResourceManager.GetString("stCosmosExportGettingProductData", resourceCulture);
            }
        }
        
        /// <summary>
        /// The limit behind stCosmosExportHolesWithExcessiveComments is not held in this getter.
        /// The property returns only the message, so changing the limit does not involve this code.
        /// </summary>
        internal static string stCosmosExportHolesWithExcessiveComments {
            get {
                return ResourceManager.GetString("stCosmosExportHolesWithExcessiveComments", resourceCulture);
            }
        }
        
        internal static string stCosmosExportIncompleteDrillData {
            get {
                return ResourceManager.GetString("stCosmosExportIncompleteDrillData", resourceCulture);
            }
        }
        
        /// <summary>
        /// stCosmosExporting1 to stCosmosExporting4 are four keys with the step number built into
        /// each literal. A progress display that walks through the steps reads them one at a time.
        /// </summary>
        internal static string stCosmosExporting1 {
            get {
                return ResourceManager.GetString("stCosmosExporting1", resourceCulture);
            }
        }
        
        internal static string stCosmosExporting2 {
            get {
                return ResourceManager.GetString("stCosmosExporting2", resourceCulture);
            }
        }
        
        internal static string stCosmosExporting3 {
            get {
                return ResourceManager.GetString("stCosmosExporting3", resourceCulture);
            }
        }
        
        /// <summary>
        /// The class ends with this property. A new text should follow the same pattern: a get-only
        /// static property whose literal key equals its name, placed by case-insensitive
        /// alphabetical order like the entries above.
        /// </summary>
        internal static string stCosmosExporting4 {
            get {
                return ResourceManager.GetString("stCosmosExporting4", resourceCulture);
            }
        }
    }
}
