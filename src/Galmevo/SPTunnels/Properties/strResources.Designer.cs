// The module's string resource class: its callers across 016 read these names; the .resx beside it
// holds the texts (written from this file by ../shared/resx-from-designer).
namespace Galmevo.SPTunnels.Properties {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class strResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal strResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Galmevo.SPTunnels.Properties.strResources", typeof(strResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error has occurred.
        /// </summary>
        internal static string StAnErrorHasOccurred {
            get {
                return ResourceManager.GetString("StAnErrorHasOccurred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drill holes along lines.
        /// </summary>
        internal static string StDrillHolesAlongLines {
            get {
                return ResourceManager.GetString("StDrillHolesAlongLines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 3D file.
        /// </summary>
        internal static string st3DFile {
            get {
                return ResourceManager.GetString("st3DFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Points Along Line.
        /// </summary>
        internal static string stAddAlongLine {
            get {
                return ResourceManager.GetString("stAddAlongLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add arc to profile.
        /// </summary>
        internal static string stAddArcToProfile {
            get {
                return ResourceManager.GetString("stAddArcToProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Points at Positions in List.
        /// </summary>
        internal static string stAddAtPoints {
            get {
                return ResourceManager.GetString("stAddAtPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add custom profile.
        /// </summary>
        internal static string stAddCustomProfile {
            get {
                return ResourceManager.GetString("stAddCustomProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Harness.
        /// </summary>
        internal static string stAddHarness {
            get {
                return ResourceManager.GetString("stAddHarness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Hole.
        /// </summary>
        internal static string stAddHole {
            get {
                return ResourceManager.GetString("stAddHole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add holes along line.
        /// </summary>
        internal static string stAddHolesAlongLine {
            get {
                return ResourceManager.GetString("stAddHolesAlongLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Holes to Circle.
        /// </summary>
        internal static string stAddHolesToCircle {
            get {
                return ResourceManager.GetString("stAddHolesToCircle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Reference/Clearance.
        /// </summary>
        internal static string stAddMonitorPoint {
            get {
                return ResourceManager.GetString("stAddMonitorPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Points.
        /// </summary>
        internal static string stAddPoints {
            get {
                return ResourceManager.GetString("stAddPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add points at intersections.
        /// </summary>
        internal static string stAddPointsAtIntersections {
            get {
                return ResourceManager.GetString("stAddPointsAtIntersections", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add PolyLines.
        /// </summary>
        internal static string stAddPolyLines {
            get {
                return ResourceManager.GetString("stAddPolyLines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add profile.
        /// </summary>
        internal static string stAddProfile {
            get {
                return ResourceManager.GetString("stAddProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add spiral.
        /// </summary>
        internal static string stAddSpiral {
            get {
                return ResourceManager.GetString("stAddSpiral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Added points at intersections: {0}.
        /// </summary>
        internal static string stAddedPointsAtIntersections {
            get {
                return ResourceManager.GetString("stAddedPointsAtIntersections", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to After empty.
        /// </summary>
        internal static string stAfterEmpty {
            get {
                return ResourceManager.GetString("stAfterEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Air.
        /// </summary>
        internal static string stAir {
            get {
                return ResourceManager.GetString("stAir", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Files.
        /// </summary>
        internal static string stAllFiles {
            get {
                return ResourceManager.GetString("stAllFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Items.
        /// </summary>
        internal static string stAllItems {
            get {
                return ResourceManager.GetString("stAllItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading applied {0}.|Holes loaded: {1}.
        /// </summary>
        internal static string stApplyRulesResult {
            get {
                return ResourceManager.GetString("stApplyRulesResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Arc complete.
        /// </summary>
        internal static string stArcComplete {
            get {
                return ResourceManager.GetString("stArcComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Arch roof profile format: {0}, {1}, {2}.
        /// </summary>
        internal static string stArchRoofProfileFormat {
            get {
                return ResourceManager.GetString("stArchRoofProfileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Arch roof profile status: {0}, {1}, {2}.
        /// </summary>
        internal static string stArchRoofProfileStatus {
            get {
                return ResourceManager.GetString("stArchRoofProfileStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure?.
        /// </summary>
        internal static string stAreYouSure {
            get {
                return ResourceManager.GetString("stAreYouSure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Area of polygon: {0}.
        /// </summary>
        internal static string stAreaOfPolygon {
            get {
                return ResourceManager.GetString("stAreaOfPolygon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled connect.
        /// </summary>
        internal static string stAsDrilledConnect {
            get {
                return ResourceManager.GetString("stAsDrilledConnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled connect to hole.
        /// </summary>
        internal static string stAsDrilledConnectToHole {
            get {
                return ResourceManager.GetString("stAsDrilledConnectToHole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled disconnect.
        /// </summary>
        internal static string stAsDrilledDisconnect {
            get {
                return ResourceManager.GetString("stAsDrilledDisconnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled end tool.
        /// </summary>
        internal static string stAsDrilledEndTool {
            get {
                return ResourceManager.GetString("stAsDrilledEndTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled import holes.
        /// </summary>
        internal static string stAsDrilledImportHoles {
            get {
                return ResourceManager.GetString("stAsDrilledImportHoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled invalid file format 1.
        /// </summary>
        internal static string stAsDrilledInvalidFileFormat1 {
            get {
                return ResourceManager.GetString("stAsDrilledInvalidFileFormat1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled layer as drilled holes.
        /// </summary>
        internal static string stAsDrilledLayerAsDrilledHoles {
            get {
                return ResourceManager.GetString("stAsDrilledLayerAsDrilledHoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled layer design holes.
        /// </summary>
        internal static string stAsDrilledLayerDesignHoles {
            get {
                return ResourceManager.GetString("stAsDrilledLayerDesignHoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled layer group.
        /// </summary>
        internal static string stAsDrilledLayerGroup {
            get {
                return ResourceManager.GetString("stAsDrilledLayerGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled layer name.
        /// </summary>
        internal static string stAsDrilledLayerName {
            get {
                return ResourceManager.GetString("stAsDrilledLayerName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled layer points.
        /// </summary>
        internal static string stAsDrilledLayerPoints {
            get {
                return ResourceManager.GetString("stAsDrilledLayerPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled layer profile.
        /// </summary>
        internal static string stAsDrilledLayerProfile {
            get {
                return ResourceManager.GetString("stAsDrilledLayerProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled point end.
        /// </summary>
        internal static string stAsDrilledPointEnd {
            get {
                return ResourceManager.GetString("stAsDrilledPointEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled point hole.
        /// </summary>
        internal static string stAsDrilledPointHole {
            get {
                return ResourceManager.GetString("stAsDrilledPointHole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled point start.
        /// </summary>
        internal static string stAsDrilledPointStart {
            get {
                return ResourceManager.GetString("stAsDrilledPointStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled point tool.
        /// </summary>
        internal static string stAsDrilledPointTool {
            get {
                return ResourceManager.GetString("stAsDrilledPointTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled point tool hint.
        /// </summary>
        internal static string stAsDrilledPointToolHint {
            get {
                return ResourceManager.GetString("stAsDrilledPointToolHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled save changes.
        /// </summary>
        internal static string stAsDrilledSaveChanges {
            get {
                return ResourceManager.GetString("stAsDrilledSaveChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled start tool.
        /// </summary>
        internal static string stAsDrilledStartTool {
            get {
                return ResourceManager.GetString("stAsDrilledStartTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled start tool 1.
        /// </summary>
        internal static string stAsDrilledStartTool1 {
            get {
                return ResourceManager.GetString("stAsDrilledStartTool1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled tool.
        /// </summary>
        internal static string stAsDrilledTool {
            get {
                return ResourceManager.GetString("stAsDrilledTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to As drilled tool hint.
        /// </summary>
        internal static string stAsDrilledToolHint {
            get {
                return ResourceManager.GetString("stAsDrilledToolHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Author.
        /// </summary>
        internal static string stAuthor {
            get {
                return ResourceManager.GetString("stAuthor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Baseline point names cannot be blank.
        /// </summary>
        internal static string stBadBaselineName {
            get {
                return ResourceManager.GetString("stBadBaselineName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Baselining Tool.
        /// </summary>
        internal static string stBaselineTool {
            get {
                return ResourceManager.GetString("stBaselineTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Show or hide information about the slope survey baselining operation.
        /// </summary>
        internal static string stBaselineToolHint {
            get {
                return ResourceManager.GetString("stBaselineToolHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blast coordinates: {0}, {1}, {2}, {3}.
        /// </summary>
        internal static string stBlastCoordinates {
            get {
                return ResourceManager.GetString("stBlastCoordinates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blast IQ invalid products.
        /// </summary>
        internal static string stBlastIQInvalidProducts {
            get {
                return ResourceManager.GetString("stBlastIQInvalidProducts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prediction Model is not available..
        /// </summary>
        internal static string stBlastIQNotAvail {
            get {
                return ResourceManager.GetString("stBlastIQNotAvail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blast IQ update products.
        /// </summary>
        internal static string stBlastIQUpdateProducts {
            get {
                return ResourceManager.GetString("stBlastIQUpdateProducts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blast name exists.
        /// </summary>
        internal static string stBlastNameExists {
            get {
                return ResourceManager.GetString("stBlastNameExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blast volume.
        /// </summary>
        internal static string stBlastVolume {
            get {
                return ResourceManager.GetString("stBlastVolume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blast volume by holes.
        /// </summary>
        internal static string stBlastVolumeByHoles {
            get {
                return ResourceManager.GetString("stBlastVolumeByHoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blis downloading.
        /// </summary>
        internal static string stBlisDownloading {
            get {
                return ResourceManager.GetString("stBlisDownloading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blis must save file.
        /// </summary>
        internal static string stBlisMustSaveFile {
            get {
                return ResourceManager.GetString("stBlisMustSaveFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blis upload blast file failed.
        /// </summary>
        internal static string stBlisUploadBlastFileFailed {
            get {
                return ResourceManager.GetString("stBlisUploadBlastFileFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blis upload to blis success.
        /// </summary>
        internal static string stBlisUploadToBlisSuccess {
            get {
                return ResourceManager.GetString("stBlisUploadToBlisSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blis uploading.
        /// </summary>
        internal static string stBlisUploading {
            get {
                return ResourceManager.GetString("stBlisUploading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Breakout visualise.
        /// </summary>
        internal static string stBreakoutVisualise {
            get {
                return ResourceManager.GetString("stBreakoutVisualise", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bulk.
        /// </summary>
        internal static string stBulk {
            get {
                return ResourceManager.GetString("stBulk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculating.
        /// </summary>
        internal static string stCalculating {
            get {
                return ResourceManager.GetString("stCalculating", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string stCancel {
            get {
                return ResourceManager.GetString("stCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel entry.
        /// </summary>
        internal static string stCancelEntry {
            get {
                return ResourceManager.GetString("stCancelEntry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel tip.
        /// </summary>
        internal static string stCancelTip {
            get {
                return ResourceManager.GetString("stCancelTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot edit profile.
        /// </summary>
        internal static string stCannotEditProfile {
            get {
                return ResourceManager.GetString("stCannotEditProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cartridges.
        /// </summary>
        internal static string stCartridges {
            get {
                return ResourceManager.GetString("stCartridges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chainage format: {0}, {1}.
        /// </summary>
        internal static string stChainageFormat {
            get {
                return ResourceManager.GetString("stChainageFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear as drilled tool.
        /// </summary>
        internal static string stClearAsDrilledTool {
            get {
                return ResourceManager.GetString("stClearAsDrilledTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear as drilled tool hint.
        /// </summary>
        internal static string stClearAsDrilledToolHint {
            get {
                return ResourceManager.GetString("stClearAsDrilledToolHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear roman numerals.
        /// </summary>
        internal static string stClearRomanNumerals {
            get {
                return ResourceManager.GetString("stClearRomanNumerals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clear rules.
        /// </summary>
        internal static string stClearRules {
            get {
                return ResourceManager.GetString("stClearRules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close menu.
        /// </summary>
        internal static string stCloseMenu {
            get {
                return ResourceManager.GetString("stCloseMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close tool.
        /// </summary>
        internal static string stCloseTool {
            get {
                return ResourceManager.GetString("stCloseTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collar layer name.
        /// </summary>
        internal static string stCollarLayerName {
            get {
                return ResourceManager.GetString("stCollarLayerName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Common delay add text.
        /// </summary>
        internal static string stCommonDelayAddText {
            get {
                return ResourceManager.GetString("stCommonDelayAddText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Common delay clear text.
        /// </summary>
        internal static string stCommonDelayClearText {
            get {
                return ResourceManager.GetString("stCommonDelayClearText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Common delay link.
        /// </summary>
        internal static string stCommonDelayLink {
            get {
                return ResourceManager.GetString("stCommonDelayLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Common delay link info: {0}, {1}.
        /// </summary>
        internal static string stCommonDelayLinkInfo {
            get {
                return ResourceManager.GetString("stCommonDelayLinkInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Common delay tool.
        /// </summary>
        internal static string stCommonDelayTool {
            get {
                return ResourceManager.GetString("stCommonDelayTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Common delay tool end.
        /// </summary>
        internal static string stCommonDelayToolEnd {
            get {
                return ResourceManager.GetString("stCommonDelayToolEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Common delay tool hint.
        /// </summary>
        internal static string stCommonDelayToolHint {
            get {
                return ResourceManager.GetString("stCommonDelayToolHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Common delay tool start.
        /// </summary>
        internal static string stCommonDelayToolStart {
            get {
                return ResourceManager.GetString("stCommonDelayToolStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Common delay undo.
        /// </summary>
        internal static string stCommonDelayUndo {
            get {
                return ResourceManager.GetString("stCommonDelayUndo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirm delete.
        /// </summary>
        internal static string stConfirmDelete {
            get {
                return ResourceManager.GetString("stConfirmDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirm delete template.
        /// </summary>
        internal static string stConfirmDeleteTemplate {
            get {
                return ResourceManager.GetString("stConfirmDeleteTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirmation.
        /// </summary>
        internal static string stConfirmation {
            get {
                return ResourceManager.GetString("stConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert as drilled to hole.
        /// </summary>
        internal static string stConvertAsDrilledToHole {
            get {
                return ResourceManager.GetString("stConvertAsDrilledToHole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert circles.
        /// </summary>
        internal static string stConvertCircles {
            get {
                return ResourceManager.GetString("stConvertCircles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert dummy holes.
        /// </summary>
        internal static string stConvertDummyHoles {
            get {
                return ResourceManager.GetString("stConvertDummyHoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert polyline to profile.
        /// </summary>
        internal static string stConvertPolylineToProfile {
            get {
                return ResourceManager.GetString("stConvertPolylineToProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convert to points.
        /// </summary>
        internal static string stConvertToPoints {
            get {
                return ResourceManager.GetString("stConvertToPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Converting file.
        /// </summary>
        internal static string stConvertingFile {
            get {
                return ResourceManager.GetString("stConvertingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coords box.
        /// </summary>
        internal static string stCoordsBox {
            get {
                return ResourceManager.GetString("stCoordsBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cosmos product imported: {0}, {1}, {2}.
        /// </summary>
        internal static string stCosmosProductImported {
            get {
                return ResourceManager.GetString("stCosmosProductImported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cosmos product imported 2: {0}, {1}, {2}.
        /// </summary>
        internal static string stCosmosProductImported2 {
            get {
                return ResourceManager.GetString("stCosmosProductImported2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cosmos product imported 3: {0}, {1}, {2}.
        /// </summary>
        internal static string stCosmosProductImported3 {
            get {
                return ResourceManager.GetString("stCosmosProductImported3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cosmos product imported 4: {0}, {1}, {2}.
        /// </summary>
        internal static string stCosmosProductImported4 {
            get {
                return ResourceManager.GetString("stCosmosProductImported4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cosmos product validation.
        /// </summary>
        internal static string stCosmosProductValidation {
            get {
                return ResourceManager.GetString("stCosmosProductValidation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cosmos products.
        /// </summary>
        internal static string stCosmosProducts {
            get {
                return ResourceManager.GetString("stCosmosProducts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cosmos unreachable.
        /// </summary>
        internal static string stCosmosUnreachable {
            get {
                return ResourceManager.GetString("stCosmosUnreachable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cost group 1.
        /// </summary>
        internal static string stCostGroup1 {
            get {
                return ResourceManager.GetString("stCostGroup1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cost group 2.
        /// </summary>
        internal static string stCostGroup2 {
            get {
                return ResourceManager.GetString("stCostGroup2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cost group 3.
        /// </summary>
        internal static string stCostGroup3 {
            get {
                return ResourceManager.GetString("stCostGroup3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cost group 4.
        /// </summary>
        internal static string stCostGroup4 {
            get {
                return ResourceManager.GetString("stCostGroup4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cost title 1.
        /// </summary>
        internal static string stCostTitle1 {
            get {
                return ResourceManager.GetString("stCostTitle1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cost title 2.
        /// </summary>
        internal static string stCostTitle2 {
            get {
                return ResourceManager.GetString("stCostTitle2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cost title 2 a.
        /// </summary>
        internal static string stCostTitle2a {
            get {
                return ResourceManager.GetString("stCostTitle2a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cost title 3.
        /// </summary>
        internal static string stCostTitle3 {
            get {
                return ResourceManager.GetString("stCostTitle3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cost title 3 a.
        /// </summary>
        internal static string stCostTitle3a {
            get {
                return ResourceManager.GetString("stCostTitle3a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cost title 4.
        /// </summary>
        internal static string stCostTitle4 {
            get {
                return ResourceManager.GetString("stCostTitle4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cost title 4 a.
        /// </summary>
        internal static string stCostTitle4a {
            get {
                return ResourceManager.GetString("stCostTitle4a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cost title 5.
        /// </summary>
        internal static string stCostTitle5 {
            get {
                return ResourceManager.GetString("stCostTitle5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cost title 5 a.
        /// </summary>
        internal static string stCostTitle5a {
            get {
                return ResourceManager.GetString("stCostTitle5a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cost title 6.
        /// </summary>
        internal static string stCostTitle6 {
            get {
                return ResourceManager.GetString("stCostTitle6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cost title 6 a.
        /// </summary>
        internal static string stCostTitle6a {
            get {
                return ResourceManager.GetString("stCostTitle6a", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cost title 7.
        /// </summary>
        internal static string stCostTitle7 {
            get {
                return ResourceManager.GetString("stCostTitle7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Country list products: {0}.
        /// </summary>
        internal static string stCountryListProducts {
            get {
                return ResourceManager.GetString("stCountryListProducts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Country products.
        /// </summary>
        internal static string stCountryProducts {
            get {
                return ResourceManager.GetString("stCountryProducts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create mirror image undo.
        /// </summary>
        internal static string stCreateMirrorImageUndo {
            get {
                return ResourceManager.GetString("stCreateMirrorImageUndo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Created new file.
        /// </summary>
        internal static string stCreatedNewFile {
            get {
                return ResourceManager.GetString("stCreatedNewFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delimited Text Files.
        /// </summary>
        internal static string stCsvFiles {
            get {
                return ResourceManager.GetString("stCsvFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Curve horseshoe profile format: {0}, {1}, {2}, {3}, {4}.
        /// </summary>
        internal static string stCurveHorseshoeProfileFormat {
            get {
                return ResourceManager.GetString("stCurveHorseshoeProfileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Curve horseshoe profile status: {0}, {1}, {2}, {3}, {4}.
        /// </summary>
        internal static string stCurveHorseshoeProfileStatus {
            get {
                return ResourceManager.GetString("stCurveHorseshoeProfileStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom profile.
        /// </summary>
        internal static string stCustomProfile {
            get {
                return ResourceManager.GetString("stCustomProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom profile no end point.
        /// </summary>
        internal static string stCustomProfileNoEndPoint {
            get {
                return ResourceManager.GetString("stCustomProfileNoEndPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom profile no profile.
        /// </summary>
        internal static string stCustomProfileNoProfile {
            get {
                return ResourceManager.GetString("stCustomProfileNoProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom profile tool.
        /// </summary>
        internal static string stCustomProfileTool {
            get {
                return ResourceManager.GetString("stCustomProfileTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom profile tool hint.
        /// </summary>
        internal static string stCustomProfileToolHint {
            get {
                return ResourceManager.GetString("stCustomProfileToolHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut author.
        /// </summary>
        internal static string stCutAuthor {
            get {
                return ResourceManager.GetString("stCutAuthor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut description.
        /// </summary>
        internal static string stCutDescription {
            get {
                return ResourceManager.GetString("stCutDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut editor title.
        /// </summary>
        internal static string stCutEditorTitle {
            get {
                return ResourceManager.GetString("stCutEditorTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut metric cut area: {0}, {1}.
        /// </summary>
        internal static string stCutMetricCutArea {
            get {
                return ResourceManager.GetString("stCutMetricCutArea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut metric minimum delay: {0}, {1}.
        /// </summary>
        internal static string stCutMetricMinimumDelay {
            get {
                return ResourceManager.GetString("stCutMetricMinimumDelay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut template.
        /// </summary>
        internal static string stCutTemplate {
            get {
                return ResourceManager.GetString("stCutTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut title.
        /// </summary>
        internal static string stCutTitle {
            get {
                return ResourceManager.GetString("stCutTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut tool.
        /// </summary>
        internal static string stCutTool {
            get {
                return ResourceManager.GetString("stCutTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut tool converting legacy files.
        /// </summary>
        internal static string stCutToolConvertingLegacyFiles {
            get {
                return ResourceManager.GetString("stCutToolConvertingLegacyFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut tool hint.
        /// </summary>
        internal static string stCutToolHint {
            get {
                return ResourceManager.GetString("stCutToolHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut tool importing files.
        /// </summary>
        internal static string stCutToolImportingFiles {
            get {
                return ResourceManager.GetString("stCutToolImportingFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CycAD Files (*.MES).
        /// </summary>
        internal static string stCycadFiles {
            get {
                return ResourceManager.GetString("stCycadFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Completed exporting input layers..
        /// </summary>
        internal static string stDXFCompletedExport {
            get {
                return ResourceManager.GetString("stDXFCompletedExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Completed importing features..
        /// </summary>
        internal static string stDXFCompletedImport {
            get {
                return ResourceManager.GetString("stDXFCompletedImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create Point Cloud.
        /// </summary>
        internal static string stDXFCreatePointCloud {
            get {
                return ResourceManager.GetString("stDXFCreatePointCloud", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create a point cloud from all the points in the DXF..
        /// </summary>
        internal static string stDXFCreatePointCloudHint {
            get {
                return ResourceManager.GetString("stDXFCreatePointCloudHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Don&amp;apos;t Create Point Cloud.
        /// </summary>
        internal static string stDXFDontCreatePointCloud {
            get {
                return ResourceManager.GetString("stDXFDontCreatePointCloud", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do not create a point cloud from all the points in the DXF..
        /// </summary>
        internal static string stDXFDontCreatePointCloudHint {
            get {
                return ResourceManager.GetString("stDXFDontCreatePointCloudHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to eof.
        /// </summary>
        internal static string stDXFEofError {
            get {
                return ResourceManager.GetString("stDXFEofError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DXF Export.
        /// </summary>
        internal static string stDXFExport {
            get {
                return ResourceManager.GetString("stDXFExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DXF Files.
        /// </summary>
        internal static string stDXFExportDXFFiles {
            get {
                return ResourceManager.GetString("stDXFExportDXFFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to format error.
        /// </summary>
        internal static string stDXFFormatError {
            get {
                return ResourceManager.GetString("stDXFFormatError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DXF Import.
        /// </summary>
        internal static string stDXFImport {
            get {
                return ResourceManager.GetString("stDXFImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DXF import caption.
        /// </summary>
        internal static string stDXFImportCaption {
            get {
                return ResourceManager.GetString("stDXFImportCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DXF import result: {0}, {1}, {2}, {3}.
        /// </summary>
        internal static string stDXFImportResult {
            get {
                return ResourceManager.GetString("stDXFImportResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to invalid number.
        /// </summary>
        internal static string stDXFInvalidNumber {
            get {
                return ResourceManager.GetString("stDXFInvalidNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to read error.
        /// </summary>
        internal static string stDXFReadError {
            get {
                return ResourceManager.GetString("stDXFReadError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reading data after points entity.
        /// </summary>
        internal static string stDXFReadManyPoints {
            get {
                return ResourceManager.GetString("stDXFReadManyPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo DXF Import.
        /// </summary>
        internal static string stDXFUndoImport {
            get {
                return ResourceManager.GetString("stDXFUndoImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        internal static string stDate {
            get {
                return ResourceManager.GetString("stDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default Site.
        /// </summary>
        internal static string stDefaultSite {
            get {
                return ResourceManager.GetString("stDefaultSite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete monitor point.
        /// </summary>
        internal static string stDeleteMonitorPoint {
            get {
                return ResourceManager.GetString("stDeleteMonitorPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deleted.
        /// </summary>
        internal static string stDeleted {
            get {
                return ResourceManager.GetString("stDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        internal static string stDescription {
            get {
                return ResourceManager.GetString("stDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drill holes aligned with lines.
        /// </summary>
        internal static string stDrillHolesAlignedWithLines {
            get {
                return ResourceManager.GetString("stDrillHolesAlignedWithLines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drill length too long.
        /// </summary>
        internal static string stDrillLengthTooLong {
            get {
                return ResourceManager.GetString("stDrillLengthTooLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drilling per blasted volume.
        /// </summary>
        internal static string stDrillingPerBlastedVolume {
            get {
                return ResourceManager.GetString("stDrillingPerBlastedVolume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drilling per blasted volume format: {0}, {1}, {2}.
        /// </summary>
        internal static string stDrillingPerBlastedVolumeFormat {
            get {
                return ResourceManager.GetString("stDrillingPerBlastedVolumeFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of duplicated Hole ID and Coordinates combinations is: {0}.
        /// </summary>
        internal static string stDuplHoleCordsCount {
            get {
                return ResourceManager.GetString("stDuplHoleCordsCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dxf files.
        /// </summary>
        internal static string stDxfFiles {
            get {
                return ResourceManager.GetString("stDxfFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duplicated mesh face found: Inner exception: {0}.
        /// </summary>
        internal static string stDxfImportNotSupported {
            get {
                return ResourceManager.GetString("stDxfImportNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EDEV no delay num selected.
        /// </summary>
        internal static string stEDEVNoDelayNumSelected {
            get {
                return ResourceManager.GetString("stEDEVNoDelayNumSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EDEV no node selected.
        /// </summary>
        internal static string stEDEVNoNodeSelected {
            get {
                return ResourceManager.GetString("stEDEVNoNodeSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EDEV no product selected.
        /// </summary>
        internal static string stEDEVNoProductSelected {
            get {
                return ResourceManager.GetString("stEDEVNoProductSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EDEV you are currently editing.
        /// </summary>
        internal static string stEDEVYouAreCurrentlyEditing {
            get {
                return ResourceManager.GetString("stEDEVYouAreCurrentlyEditing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EDEV you are currently editing short.
        /// </summary>
        internal static string stEDEVYouAreCurrentlyEditingShort {
            get {
                return ResourceManager.GetString("stEDEVYouAreCurrentlyEditingShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edev confirm change mode.
        /// </summary>
        internal static string stEdevConfirmChangeMode {
            get {
                return ResourceManager.GetString("stEdevConfirmChangeMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edev decking mode warning.
        /// </summary>
        internal static string stEdevDeckingModeWarning {
            get {
                return ResourceManager.GetString("stEdevDeckingModeWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edev deleted rows.
        /// </summary>
        internal static string stEdevDeletedRows {
            get {
                return ResourceManager.GetString("stEdevDeletedRows", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edev exceed max delay.
        /// </summary>
        internal static string stEdevExceedMaxDelay {
            get {
                return ResourceManager.GetString("stEdevExceedMaxDelay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edev file already exists.
        /// </summary>
        internal static string stEdevFileAlreadyExists {
            get {
                return ResourceManager.GetString("stEdevFileAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edev invalid delay ID.
        /// </summary>
        internal static string stEdevInvalidDelayID {
            get {
                return ResourceManager.GetString("stEdevInvalidDelayID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edev invalid file format.
        /// </summary>
        internal static string stEdevInvalidFileFormat {
            get {
                return ResourceManager.GetString("stEdevInvalidFileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edev loading tool.
        /// </summary>
        internal static string stEdevLoadingTool {
            get {
                return ResourceManager.GetString("stEdevLoadingTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edev undo clear delay nums.
        /// </summary>
        internal static string stEdevUndoClearDelayNums {
            get {
                return ResourceManager.GetString("stEdevUndoClearDelayNums", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edev undo load edev in hole.
        /// </summary>
        internal static string stEdevUndoLoadEdevInHole {
            get {
                return ResourceManager.GetString("stEdevUndoLoadEdevInHole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Baseline.
        /// </summary>
        internal static string stEditBaseline {
            get {
                return ResourceManager.GetString("stEditBaseline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit cut details.
        /// </summary>
        internal static string stEditCutDetails {
            get {
                return ResourceManager.GetString("stEditCutDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit group baselines.
        /// </summary>
        internal static string stEditGroupBaselines {
            get {
                return ResourceManager.GetString("stEditGroupBaselines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit group holes.
        /// </summary>
        internal static string stEditGroupHoles {
            get {
                return ResourceManager.GetString("stEditGroupHoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit group profile objects.
        /// </summary>
        internal static string stEditGroupProfileObjects {
            get {
                return ResourceManager.GetString("stEditGroupProfileObjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit hole.
        /// </summary>
        internal static string stEditHole {
            get {
                return ResourceManager.GetString("stEditHole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit hole types.
        /// </summary>
        internal static string stEditHoleTypes {
            get {
                return ResourceManager.GetString("stEditHoleTypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit left marker.
        /// </summary>
        internal static string stEditLeftMarker {
            get {
                return ResourceManager.GetString("stEditLeftMarker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit loading.
        /// </summary>
        internal static string stEditLoading {
            get {
                return ResourceManager.GetString("stEditLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit monitor point.
        /// </summary>
        internal static string stEditMonitorPoint {
            get {
                return ResourceManager.GetString("stEditMonitorPoint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit profile.
        /// </summary>
        internal static string stEditProfile {
            get {
                return ResourceManager.GetString("stEditProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit profile details.
        /// </summary>
        internal static string stEditProfileDetails {
            get {
                return ResourceManager.GetString("stEditProfileDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit project header.
        /// </summary>
        internal static string stEditProjectHeader {
            get {
                return ResourceManager.GetString("stEditProjectHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit right marker.
        /// </summary>
        internal static string stEditRightMarker {
            get {
                return ResourceManager.GetString("stEditRightMarker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ellipse profile format: {0}, {1}.
        /// </summary>
        internal static string stEllipseProfileFormat {
            get {
                return ResourceManager.GetString("stEllipseProfileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ellipse profile status: {0}, {1}.
        /// </summary>
        internal static string stEllipseProfileStatus {
            get {
                return ResourceManager.GetString("stEllipseProfileStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Empty.
        /// </summary>
        internal static string stEmpty {
            get {
                return ResourceManager.GetString("stEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Empty holes.
        /// </summary>
        internal static string stEmptyHoles {
            get {
                return ResourceManager.GetString("stEmptyHoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End plane apply.
        /// </summary>
        internal static string stEndPlaneApply {
            get {
                return ResourceManager.GetString("stEndPlaneApply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End plane apply hint.
        /// </summary>
        internal static string stEndPlaneApplyHint {
            get {
                return ResourceManager.GetString("stEndPlaneApplyHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End plane confirm exit.
        /// </summary>
        internal static string stEndPlaneConfirmExit {
            get {
                return ResourceManager.GetString("stEndPlaneConfirmExit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End plane discard.
        /// </summary>
        internal static string stEndPlaneDiscard {
            get {
                return ResourceManager.GetString("stEndPlaneDiscard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End plane discard hint.
        /// </summary>
        internal static string stEndPlaneDiscardHint {
            get {
                return ResourceManager.GetString("stEndPlaneDiscardHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End plane hole length exceedance.
        /// </summary>
        internal static string stEndPlaneHoleLengthExceedance {
            get {
                return ResourceManager.GetString("stEndPlaneHoleLengthExceedance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End plane layer end plane.
        /// </summary>
        internal static string stEndPlaneLayerEndPlane {
            get {
                return ResourceManager.GetString("stEndPlaneLayerEndPlane", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End plane layer grid.
        /// </summary>
        internal static string stEndPlaneLayerGrid {
            get {
                return ResourceManager.GetString("stEndPlaneLayerGrid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End plane layer group.
        /// </summary>
        internal static string stEndPlaneLayerGroup {
            get {
                return ResourceManager.GetString("stEndPlaneLayerGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End plane layer origin.
        /// </summary>
        internal static string stEndPlaneLayerOrigin {
            get {
                return ResourceManager.GetString("stEndPlaneLayerOrigin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End plane layer profile.
        /// </summary>
        internal static string stEndPlaneLayerProfile {
            get {
                return ResourceManager.GetString("stEndPlaneLayerProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End plane save.
        /// </summary>
        internal static string stEndPlaneSave {
            get {
                return ResourceManager.GetString("stEndPlaneSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End plane save hint.
        /// </summary>
        internal static string stEndPlaneSaveHint {
            get {
                return ResourceManager.GetString("stEndPlaneSaveHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End plane status.
        /// </summary>
        internal static string stEndPlaneStatus {
            get {
                return ResourceManager.GetString("stEndPlaneStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End plane Z offset.
        /// </summary>
        internal static string stEndPlaneZOffset {
            get {
                return ResourceManager.GetString("stEndPlaneZOffset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Energy factor.
        /// </summary>
        internal static string stEnergyFactor {
            get {
                return ResourceManager.GetString("stEnergyFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter blast name.
        /// </summary>
        internal static string stEnterBlastName {
            get {
                return ResourceManager.GetString("stEnterBlastName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter loading factor.
        /// </summary>
        internal static string stEnterLoadingFactor {
            get {
                return ResourceManager.GetString("stEnterLoadingFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter round type.
        /// </summary>
        internal static string stEnterRoundType {
            get {
                return ResourceManager.GetString("stEnterRoundType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter value.
        /// </summary>
        internal static string stEnterValue {
            get {
                return ResourceManager.GetString("stEnterValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error.
        /// </summary>
        internal static string stError {
            get {
                return ResourceManager.GetString("stError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Error reading file.
        /// </summary>
        internal static string stErrorReadingFile {
            get {
                return ResourceManager.GetString("stErrorReadingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Except hole type.
        /// </summary>
        internal static string stExceptHoleType {
            get {
                return ResourceManager.GetString("stExceptHoleType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Except toe burden.
        /// </summary>
        internal static string stExceptToeBurden {
            get {
                return ResourceManager.GetString("stExceptToeBurden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exception powder factor.
        /// </summary>
        internal static string stExceptionPowderFactor {
            get {
                return ResourceManager.GetString("stExceptionPowderFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exception toe burden: {0}.
        /// </summary>
        internal static string stExceptionToeBurden {
            get {
                return ResourceManager.GetString("stExceptionToeBurden", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exception view.
        /// </summary>
        internal static string stExceptionView {
            get {
                return ResourceManager.GetString("stExceptionView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exception window.
        /// </summary>
        internal static string stExceptionWindow {
            get {
                return ResourceManager.GetString("stExceptionWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export actual as loaded.
        /// </summary>
        internal static string stExportActualAsLoaded {
            get {
                return ResourceManager.GetString("stExportActualAsLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export actual deck weight.
        /// </summary>
        internal static string stExportActualDeckWeight {
            get {
                return ResourceManager.GetString("stExportActualDeckWeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export actual design length.
        /// </summary>
        internal static string stExportActualDesignLength {
            get {
                return ResourceManager.GetString("stExportActualDesignLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export actual stemming.
        /// </summary>
        internal static string stExportActualStemming {
            get {
                return ResourceManager.GetString("stExportActualStemming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export amount of water.
        /// </summary>
        internal static string stExportAmountOfWater {
            get {
                return ResourceManager.GetString("stExportAmountOfWater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export angle.
        /// </summary>
        internal static string stExportAngle {
            get {
                return ResourceManager.GetString("stExportAngle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export author.
        /// </summary>
        internal static string stExportAuthor {
            get {
                return ResourceManager.GetString("stExportAuthor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export backfill.
        /// </summary>
        internal static string stExportBackfill {
            get {
                return ResourceManager.GetString("stExportBackfill", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export bearing.
        /// </summary>
        internal static string stExportBearing {
            get {
                return ResourceManager.GetString("stExportBearing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export comment.
        /// </summary>
        internal static string stExportComment {
            get {
                return ResourceManager.GetString("stExportComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export coordinates.
        /// </summary>
        internal static string stExportCoordinates {
            get {
                return ResourceManager.GetString("stExportCoordinates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export date.
        /// </summary>
        internal static string stExportDate {
            get {
                return ResourceManager.GetString("stExportDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export deck contents.
        /// </summary>
        internal static string stExportDeckContents {
            get {
                return ResourceManager.GetString("stExportDeckContents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export deck length.
        /// </summary>
        internal static string stExportDeckLength {
            get {
                return ResourceManager.GetString("stExportDeckLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export deck weight.
        /// </summary>
        internal static string stExportDeckWeight {
            get {
                return ResourceManager.GetString("stExportDeckWeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export decks.
        /// </summary>
        internal static string stExportDecks {
            get {
                return ResourceManager.GetString("stExportDecks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export depth to water.
        /// </summary>
        internal static string stExportDepthToWater {
            get {
                return ResourceManager.GetString("stExportDepthToWater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export description.
        /// </summary>
        internal static string stExportDescription {
            get {
                return ResourceManager.GetString("stExportDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export det delay.
        /// </summary>
        internal static string stExportDetDelay {
            get {
                return ResourceManager.GetString("stExportDetDelay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export det depth.
        /// </summary>
        internal static string stExportDetDepth {
            get {
                return ResourceManager.GetString("stExportDetDepth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export det serial.
        /// </summary>
        internal static string stExportDetSerial {
            get {
                return ResourceManager.GetString("stExportDetSerial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export diameter.
        /// </summary>
        internal static string stExportDiameter {
            get {
                return ResourceManager.GetString("stExportDiameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export dip length.
        /// </summary>
        internal static string stExportDipLength {
            get {
                return ResourceManager.GetString("stExportDipLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export EBS det data.
        /// </summary>
        internal static string stExportEBSDetData {
            get {
                return ResourceManager.GetString("stExportEBSDetData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export EBS initiation points.
        /// </summary>
        internal static string stExportEBSInitiationPoints {
            get {
                return ResourceManager.GetString("stExportEBSInitiationPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export hole data.
        /// </summary>
        internal static string stExportHoleData {
            get {
                return ResourceManager.GetString("stExportHoleData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export hole time.
        /// </summary>
        internal static string stExportHoleTime {
            get {
                return ResourceManager.GetString("stExportHoleTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export hole type.
        /// </summary>
        internal static string stExportHoleType {
            get {
                return ResourceManager.GetString("stExportHoleType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export hole type text.
        /// </summary>
        internal static string stExportHoleTypeText {
            get {
                return ResourceManager.GetString("stExportHoleTypeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export hole weight.
        /// </summary>
        internal static string stExportHoleWeight {
            get {
                return ResourceManager.GetString("stExportHoleWeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export horizontal angle.
        /// </summary>
        internal static string stExportHorizontalAngle {
            get {
                return ResourceManager.GetString("stExportHorizontalAngle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export iredes duplicate hole id.
        /// </summary>
        internal static string stExportIredesDuplicateHoleId {
            get {
                return ResourceManager.GetString("stExportIredesDuplicateHoleId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export iredes missing hole id.
        /// </summary>
        internal static string stExportIredesMissingHoleId {
            get {
                return ResourceManager.GetString("stExportIredesMissingHoleId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export iredes zero hole id.
        /// </summary>
        internal static string stExportIredesZeroHoleId {
            get {
                return ResourceManager.GetString("stExportIredesZeroHoleId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export layer.
        /// </summary>
        internal static string stExportLayer {
            get {
                return ResourceManager.GetString("stExportLayer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export length.
        /// </summary>
        internal static string stExportLength {
            get {
                return ResourceManager.GetString("stExportLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export loading.
        /// </summary>
        internal static string stExportLoading {
            get {
                return ResourceManager.GetString("stExportLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export material type.
        /// </summary>
        internal static string stExportMaterialType {
            get {
                return ResourceManager.GetString("stExportMaterialType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export no project open.
        /// </summary>
        internal static string stExportNoProjectOpen {
            get {
                return ResourceManager.GetString("stExportNoProjectOpen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export redrill.
        /// </summary>
        internal static string stExportRedrill {
            get {
                return ResourceManager.GetString("stExportRedrill", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export specific energy.
        /// </summary>
        internal static string stExportSpecificEnergy {
            get {
                return ResourceManager.GetString("stExportSpecificEnergy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export subdrill.
        /// </summary>
        internal static string stExportSubdrill {
            get {
                return ResourceManager.GetString("stExportSubdrill", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export temperature.
        /// </summary>
        internal static string stExportTemperature {
            get {
                return ResourceManager.GetString("stExportTemperature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export title.
        /// </summary>
        internal static string stExportTitle {
            get {
                return ResourceManager.GetString("stExportTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export toe coordinates.
        /// </summary>
        internal static string stExportToeCoordinates {
            get {
                return ResourceManager.GetString("stExportToeCoordinates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export toe X.
        /// </summary>
        internal static string stExportToeX {
            get {
                return ResourceManager.GetString("stExportToeX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export toe Y.
        /// </summary>
        internal static string stExportToeY {
            get {
                return ResourceManager.GetString("stExportToeY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export toe Z.
        /// </summary>
        internal static string stExportToeZ {
            get {
                return ResourceManager.GetString("stExportToeZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export vertical angle.
        /// </summary>
        internal static string stExportVerticalAngle {
            get {
                return ResourceManager.GetString("stExportVerticalAngle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export wet dry.
        /// </summary>
        internal static string stExportWetDry {
            get {
                return ResourceManager.GetString("stExportWetDry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export wet sides.
        /// </summary>
        internal static string stExportWetSides {
            get {
                return ResourceManager.GetString("stExportWetSides", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export world coordinates.
        /// </summary>
        internal static string stExportWorldCoordinates {
            get {
                return ResourceManager.GetString("stExportWorldCoordinates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export world X.
        /// </summary>
        internal static string stExportWorldX {
            get {
                return ResourceManager.GetString("stExportWorldX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export world Y.
        /// </summary>
        internal static string stExportWorldY {
            get {
                return ResourceManager.GetString("stExportWorldY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export world Z.
        /// </summary>
        internal static string stExportWorldZ {
            get {
                return ResourceManager.GetString("stExportWorldZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Face plane generator.
        /// </summary>
        internal static string stFacePlaneGenerator {
            get {
                return ResourceManager.GetString("stFacePlaneGenerator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Face plane status.
        /// </summary>
        internal static string stFacePlaneStatus {
            get {
                return ResourceManager.GetString("stFacePlaneStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed delete file.
        /// </summary>
        internal static string stFailedDeleteFile {
            get {
                return ResourceManager.GetString("stFailedDeleteFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed file import.
        /// </summary>
        internal static string stFailedFileImport {
            get {
                return ResourceManager.GetString("stFailedFileImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to convert cut file.
        /// </summary>
        internal static string stFailedToConvertCutFile {
            get {
                return ResourceManager.GetString("stFailedToConvertCutFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to convert profile file.
        /// </summary>
        internal static string stFailedToConvertProfileFile {
            get {
                return ResourceManager.GetString("stFailedToConvertProfileFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Failed to read blast.
        /// </summary>
        internal static string stFailedToReadBlast {
            get {
                return ResourceManager.GetString("stFailedToReadBlast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File access error.
        /// </summary>
        internal static string stFileAccessError {
            get {
                return ResourceManager.GetString("stFileAccessError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File does not exist.
        /// </summary>
        internal static string stFileDoesNotExist {
            get {
                return ResourceManager.GetString("stFileDoesNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File is not type: {0}.
        /// </summary>
        internal static string stFileIsNotType {
            get {
                return ResourceManager.GetString("stFileIsNotType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File saved.
        /// </summary>
        internal static string stFileSaved {
            get {
                return ResourceManager.GetString("stFileSaved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File type not supported.
        /// </summary>
        internal static string stFileTypeNotSupported {
            get {
                return ResourceManager.GetString("stFileTypeNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filename.
        /// </summary>
        internal static string stFilename {
            get {
                return ResourceManager.GetString("stFilename", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter all files.
        /// </summary>
        internal static string stFilterAllFiles {
            get {
                return ResourceManager.GetString("stFilterAllFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter template files.
        /// </summary>
        internal static string stFilterTemplateFiles {
            get {
                return ResourceManager.GetString("stFilterTemplateFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter text files.
        /// </summary>
        internal static string stFilterTextFiles {
            get {
                return ResourceManager.GetString("stFilterTextFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to For new projects.
        /// </summary>
        internal static string stForNewProjects {
            get {
                return ResourceManager.GetString("stForNewProjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Group entities.
        /// </summary>
        internal static string stGroupEntities {
            get {
                return ResourceManager.GetString("stGroupEntities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Half round profile format: {0}, {1}.
        /// </summary>
        internal static string stHalfRoundProfileFormat {
            get {
                return ResourceManager.GetString("stHalfRoundProfileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Half round profile status: {0}, {1}.
        /// </summary>
        internal static string stHalfRoundProfileStatus {
            get {
                return ResourceManager.GetString("stHalfRoundProfileStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Heatmap no data to display.
        /// </summary>
        internal static string stHeatmapNoDataToDisplay {
            get {
                return ResourceManager.GetString("stHeatmapNoDataToDisplay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Heatmap rainbow.
        /// </summary>
        internal static string stHeatmapRainbow {
            get {
                return ResourceManager.GetString("stHeatmapRainbow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Heatmap saturation.
        /// </summary>
        internal static string stHeatmapSaturation {
            get {
                return ResourceManager.GetString("stHeatmapSaturation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole angle is 90 degrees: {0}.
        /// </summary>
        internal static string stHoleAngleIs90degrees {
            get {
                return ResourceManager.GetString("stHoleAngleIs90degrees", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole group name.
        /// </summary>
        internal static string stHoleGroupName {
            get {
                return ResourceManager.GetString("stHoleGroupName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole info 0: {0}, {1}.
        /// </summary>
        internal static string stHoleInfo0 {
            get {
                return ResourceManager.GetString("stHoleInfo0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole info 1: {0}.
        /// </summary>
        internal static string stHoleInfo1 {
            get {
                return ResourceManager.GetString("stHoleInfo1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole info 10.
        /// </summary>
        internal static string stHoleInfo10 {
            get {
                return ResourceManager.GetString("stHoleInfo10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole info 11: {0}, {1}, {2}, {3}.
        /// </summary>
        internal static string stHoleInfo11 {
            get {
                return ResourceManager.GetString("stHoleInfo11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole info 111: {0}, {1}, {2}.
        /// </summary>
        internal static string stHoleInfo111 {
            get {
                return ResourceManager.GetString("stHoleInfo111", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole info 112: {0}, {1}, {2}, {3}.
        /// </summary>
        internal static string stHoleInfo112 {
            get {
                return ResourceManager.GetString("stHoleInfo112", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole info 12: {0}, {1}, {2}, {3}.
        /// </summary>
        internal static string stHoleInfo12 {
            get {
                return ResourceManager.GetString("stHoleInfo12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole info 13.
        /// </summary>
        internal static string stHoleInfo13 {
            get {
                return ResourceManager.GetString("stHoleInfo13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole info 14.
        /// </summary>
        internal static string stHoleInfo14 {
            get {
                return ResourceManager.GetString("stHoleInfo14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole info 17.
        /// </summary>
        internal static string stHoleInfo17 {
            get {
                return ResourceManager.GetString("stHoleInfo17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole info 2: {0}, {1}.
        /// </summary>
        internal static string stHoleInfo2 {
            get {
                return ResourceManager.GetString("stHoleInfo2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole info 3: {0}.
        /// </summary>
        internal static string stHoleInfo3 {
            get {
                return ResourceManager.GetString("stHoleInfo3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole invalid angle: {0}.
        /// </summary>
        internal static string stHoleInvalidAngle {
            get {
                return ResourceManager.GetString("stHoleInvalidAngle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole invalid elevation above hole: {0}, {1}, {2}.
        /// </summary>
        internal static string stHoleInvalidElevationAboveHole {
            get {
                return ResourceManager.GetString("stHoleInvalidElevationAboveHole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole invalid elevation below hole: {0}, {1}, {2}.
        /// </summary>
        internal static string stHoleInvalidElevationBelowHole {
            get {
                return ResourceManager.GetString("stHoleInvalidElevationBelowHole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole legend angle.
        /// </summary>
        internal static string stHoleLegendAngle {
            get {
                return ResourceManager.GetString("stHoleLegendAngle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole legend bearing.
        /// </summary>
        internal static string stHoleLegendBearing {
            get {
                return ResourceManager.GetString("stHoleLegendBearing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole legend deck weight.
        /// </summary>
        internal static string stHoleLegendDeckWeight {
            get {
                return ResourceManager.GetString("stHoleLegendDeckWeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole legend decks.
        /// </summary>
        internal static string stHoleLegendDecks {
            get {
                return ResourceManager.GetString("stHoleLegendDecks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole legend delay num.
        /// </summary>
        internal static string stHoleLegendDelayNum {
            get {
                return ResourceManager.GetString("stHoleLegendDelayNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole legend depth.
        /// </summary>
        internal static string stHoleLegendDepth {
            get {
                return ResourceManager.GetString("stHoleLegendDepth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole legend diam.
        /// </summary>
        internal static string stHoleLegendDiam {
            get {
                return ResourceManager.GetString("stHoleLegendDiam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole legend hole ID.
        /// </summary>
        internal static string stHoleLegendHoleID {
            get {
                return ResourceManager.GetString("stHoleLegendHoleID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole legend horizontal angle.
        /// </summary>
        internal static string stHoleLegendHorizontalAngle {
            get {
                return ResourceManager.GetString("stHoleLegendHorizontalAngle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole legend in hole.
        /// </summary>
        internal static string stHoleLegendInHole {
            get {
                return ResourceManager.GetString("stHoleLegendInHole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole legend item count.
        /// </summary>
        internal static string stHoleLegendItemCount {
            get {
                return ResourceManager.GetString("stHoleLegendItemCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole legend sequence.
        /// </summary>
        internal static string stHoleLegendSequence {
            get {
                return ResourceManager.GetString("stHoleLegendSequence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole legend surface delay.
        /// </summary>
        internal static string stHoleLegendSurfaceDelay {
            get {
                return ResourceManager.GetString("stHoleLegendSurfaceDelay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole legend vertical angle.
        /// </summary>
        internal static string stHoleLegendVerticalAngle {
            get {
                return ResourceManager.GetString("stHoleLegendVerticalAngle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole length.
        /// </summary>
        internal static string stHoleLength {
            get {
                return ResourceManager.GetString("stHoleLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole measurement layer.
        /// </summary>
        internal static string stHoleMeasurementLayer {
            get {
                return ResourceManager.GetString("stHoleMeasurementLayer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole measurement layer group.
        /// </summary>
        internal static string stHoleMeasurementLayerGroup {
            get {
                return ResourceManager.GetString("stHoleMeasurementLayerGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole measurement line tag format: {0}, {1}, {2}, {3}.
        /// </summary>
        internal static string stHoleMeasurementLineTagFormat {
            get {
                return ResourceManager.GetString("stHoleMeasurementLineTagFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole measurement no line to add.
        /// </summary>
        internal static string stHoleMeasurementNoLineToAdd {
            get {
                return ResourceManager.GetString("stHoleMeasurementNoLineToAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole measurement tool.
        /// </summary>
        internal static string stHoleMeasurementTool {
            get {
                return ResourceManager.GetString("stHoleMeasurementTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole measurement tool distance format: {0}, {1}.
        /// </summary>
        internal static string stHoleMeasurementToolDistanceFormat {
            get {
                return ResourceManager.GetString("stHoleMeasurementToolDistanceFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole measurement tool hint.
        /// </summary>
        internal static string stHoleMeasurementToolHint {
            get {
                return ResourceManager.GetString("stHoleMeasurementToolHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole measurement tool no distance.
        /// </summary>
        internal static string stHoleMeasurementToolNoDistance {
            get {
                return ResourceManager.GetString("stHoleMeasurementToolNoDistance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole measurement undo description.
        /// </summary>
        internal static string stHoleMeasurementUndoDescription {
            get {
                return ResourceManager.GetString("stHoleMeasurementUndoDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole status: {0}, {1}, {2}, {3}, {4}, {5}, {6}.
        /// </summary>
        internal static string stHoleStatus {
            get {
                return ResourceManager.GetString("stHoleStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole status 1: {0}, {1}, {2}, {3}, {4}, {5}, {6}.
        /// </summary>
        internal static string stHoleStatus1 {
            get {
                return ResourceManager.GetString("stHoleStatus1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole table.
        /// </summary>
        internal static string stHoleTable {
            get {
                return ResourceManager.GetString("stHoleTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole tool.
        /// </summary>
        internal static string stHoleTool {
            get {
                return ResourceManager.GetString("stHoleTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole tool hint.
        /// </summary>
        internal static string stHoleToolHint {
            get {
                return ResourceManager.GetString("stHoleToolHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hole types.
        /// </summary>
        internal static string stHoleTypes {
            get {
                return ResourceManager.GetString("stHoleTypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Holes.
        /// </summary>
        internal static string stHoles {
            get {
                return ResourceManager.GetString("stHoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Holes added: {0}.
        /// </summary>
        internal static string stHolesAdded {
            get {
                return ResourceManager.GetString("stHolesAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Holes added at points: {0}.
        /// </summary>
        internal static string stHolesAddedAtPoints {
            get {
                return ResourceManager.GetString("stHolesAddedAtPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Holes not firing.
        /// </summary>
        internal static string stHolesNotFiring {
            get {
                return ResourceManager.GetString("stHolesNotFiring", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Holes per area.
        /// </summary>
        internal static string stHolesPerArea {
            get {
                return ResourceManager.GetString("stHolesPerArea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Holes per area format: {0}, {1}.
        /// </summary>
        internal static string stHolesPerAreaFormat {
            get {
                return ResourceManager.GetString("stHolesPerAreaFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Holes with zero diameter.
        /// </summary>
        internal static string stHolesWithZeroDiameter {
            get {
                return ResourceManager.GetString("stHolesWithZeroDiameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Horseshoe profile format: {0}, {1}.
        /// </summary>
        internal static string stHorseshoeProfileFormat {
            get {
                return ResourceManager.GetString("stHorseshoeProfileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Horseshoe profile status: {0}, {1}.
        /// </summary>
        internal static string stHorseshoeProfileStatus {
            get {
                return ResourceManager.GetString("stHorseshoeProfileStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import anoto.
        /// </summary>
        internal static string stImportAnoto {
            get {
                return ResourceManager.GetString("stImportAnoto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import as drilled entities.
        /// </summary>
        internal static string stImportAsDrilledEntities {
            get {
                return ResourceManager.GetString("stImportAsDrilledEntities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import blastholes.
        /// </summary>
        internal static string stImportBlastholes {
            get {
                return ResourceManager.GetString("stImportBlastholes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import clear column.
        /// </summary>
        internal static string stImportClearColumn {
            get {
                return ResourceManager.GetString("stImportClearColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import clear column hint.
        /// </summary>
        internal static string stImportClearColumnHint {
            get {
                return ResourceManager.GetString("stImportClearColumnHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import coordinates conflicting water measurements.
        /// </summary>
        internal static string stImportCoordinatesConflictingWaterMeasurements {
            get {
                return ResourceManager.GetString("stImportCoordinatesConflictingWaterMeasurements", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import coordinates missing.
        /// </summary>
        internal static string stImportCoordinatesMissing {
            get {
                return ResourceManager.GetString("stImportCoordinatesMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import coordinates missing on new hole: {0}.
        /// </summary>
        internal static string stImportCoordinatesMissingOnNewHole {
            get {
                return ResourceManager.GetString("stImportCoordinatesMissingOnNewHole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import coordinates or ID missing.
        /// </summary>
        internal static string stImportCoordinatesOrIDMissing {
            get {
                return ResourceManager.GetString("stImportCoordinatesOrIDMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import coordinates toe not fully defined.
        /// </summary>
        internal static string stImportCoordinatesToeNotFullyDefined {
            get {
                return ResourceManager.GetString("stImportCoordinatesToeNotFullyDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import csv profile.
        /// </summary>
        internal static string stImportCsvProfile {
            get {
                return ResourceManager.GetString("stImportCsvProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import custom radius profile.
        /// </summary>
        internal static string stImportCustomRadiusProfile {
            get {
                return ResourceManager.GetString("stImportCustomRadiusProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import cut templates.
        /// </summary>
        internal static string stImportCutTemplates {
            get {
                return ResourceManager.GetString("stImportCutTemplates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import deck weights not last.
        /// </summary>
        internal static string stImportDeckWeightsNotLast {
            get {
                return ResourceManager.GetString("stImportDeckWeightsNotLast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import dxf profile.
        /// </summary>
        internal static string stImportDxfProfile {
            get {
                return ResourceManager.GetString("stImportDxfProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import field less than one: {0}.
        /// </summary>
        internal static string stImportFieldLessThanOne {
            get {
                return ResourceManager.GetString("stImportFieldLessThanOne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import hole status: {0}, {1}.
        /// </summary>
        internal static string stImportHoleStatus {
            get {
                return ResourceManager.GetString("stImportHoleStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import invalid field: {0}.
        /// </summary>
        internal static string stImportInvalidField {
            get {
                return ResourceManager.GetString("stImportInvalidField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import iredes confirm 1.
        /// </summary>
        internal static string stImportIredesConfirm1 {
            get {
                return ResourceManager.GetString("stImportIredesConfirm1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import iredes error duplicate: {0}.
        /// </summary>
        internal static string stImportIredesErrorDuplicate {
            get {
                return ResourceManager.GetString("stImportIredesErrorDuplicate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import iredes file.
        /// </summary>
        internal static string stImportIredesFile {
            get {
                return ResourceManager.GetString("stImportIredesFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import iredes file error 2.
        /// </summary>
        internal static string stImportIredesFileError2 {
            get {
                return ResourceManager.GetString("stImportIredesFileError2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import iredes profile available.
        /// </summary>
        internal static string stImportIredesProfileAvailable {
            get {
                return ResourceManager.GetString("stImportIredesProfileAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import layer group.
        /// </summary>
        internal static string stImportLayerGroup {
            get {
                return ResourceManager.GetString("stImportLayerGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import layer group name.
        /// </summary>
        internal static string stImportLayerGroupName {
            get {
                return ResourceManager.GetString("stImportLayerGroupName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import legacy templates.
        /// </summary>
        internal static string stImportLegacyTemplates {
            get {
                return ResourceManager.GetString("stImportLegacyTemplates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import negative field: {0}.
        /// </summary>
        internal static string stImportNegativeField {
            get {
                return ResourceManager.GetString("stImportNegativeField", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import point status: {0}.
        /// </summary>
        internal static string stImportPointStatus {
            get {
                return ResourceManager.GetString("stImportPointStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import points.
        /// </summary>
        internal static string stImportPoints {
            get {
                return ResourceManager.GetString("stImportPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import points files.
        /// </summary>
        internal static string stImportPointsFiles {
            get {
                return ResourceManager.GetString("stImportPointsFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import polyline.
        /// </summary>
        internal static string stImportPolyline {
            get {
                return ResourceManager.GetString("stImportPolyline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import polyline status: {0}.
        /// </summary>
        internal static string stImportPolylineStatus {
            get {
                return ResourceManager.GetString("stImportPolylineStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import skip column.
        /// </summary>
        internal static string stImportSkipColumn {
            get {
                return ResourceManager.GetString("stImportSkipColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import spu holes.
        /// </summary>
        internal static string stImportSpuHoles {
            get {
                return ResourceManager.GetString("stImportSpuHoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import surpac blastholes.
        /// </summary>
        internal static string stImportSurpacBlastholes {
            get {
                return ResourceManager.GetString("stImportSurpacBlastholes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import surpac entities.
        /// </summary>
        internal static string stImportSurpacEntities {
            get {
                return ResourceManager.GetString("stImportSurpacEntities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import surpac error.
        /// </summary>
        internal static string stImportSurpacError {
            get {
                return ResourceManager.GetString("stImportSurpacError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import surpac file.
        /// </summary>
        internal static string stImportSurpacFile {
            get {
                return ResourceManager.GetString("stImportSurpacFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import surpac strings.
        /// </summary>
        internal static string stImportSurpacStrings {
            get {
                return ResourceManager.GetString("stImportSurpacStrings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import surpac surfaces.
        /// </summary>
        internal static string stImportSurpacSurfaces {
            get {
                return ResourceManager.GetString("stImportSurpacSurfaces", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import validate error caption.
        /// </summary>
        internal static string stImportValidateErrorCaption {
            get {
                return ResourceManager.GetString("stImportValidateErrorCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import validate no type.
        /// </summary>
        internal static string stImportValidateNoType {
            get {
                return ResourceManager.GetString("stImportValidateNoType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import validation error: {0}, {1}.
        /// </summary>
        internal static string stImportValidationError {
            get {
                return ResourceManager.GetString("stImportValidationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import xml profile.
        /// </summary>
        internal static string stImportXmlProfile {
            get {
                return ResourceManager.GetString("stImportXmlProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Importing.
        /// </summary>
        internal static string stImporting {
            get {
                return ResourceManager.GetString("stImporting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inhole det loading instructions.
        /// </summary>
        internal static string stInholeDetLoadingInstructions {
            get {
                return ResourceManager.GetString("stInholeDetLoadingInstructions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inhole edev loading tool.
        /// </summary>
        internal static string stInholeEdevLoadingTool {
            get {
                return ResourceManager.GetString("stInholeEdevLoadingTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inhole edev loading tool hint.
        /// </summary>
        internal static string stInholeEdevLoadingToolHint {
            get {
                return ResourceManager.GetString("stInholeEdevLoadingToolHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid chainage.
        /// </summary>
        internal static string stInvalidChainage {
            get {
                return ResourceManager.GetString("stInvalidChainage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid file radius segment.
        /// </summary>
        internal static string stInvalidFileRadiusSegment {
            get {
                return ResourceManager.GetString("stInvalidFileRadiusSegment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid loading factor.
        /// </summary>
        internal static string stInvalidLoadingFactor {
            get {
                return ResourceManager.GetString("stInvalidLoadingFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid ncvib project id.
        /// </summary>
        internal static string stInvalidNcvibProjectId {
            get {
                return ResourceManager.GetString("stInvalidNcvibProjectId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid str file.
        /// </summary>
        internal static string stInvalidStrFile {
            get {
                return ResourceManager.GetString("stInvalidStrFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid template name.
        /// </summary>
        internal static string stInvalidTemplateName {
            get {
                return ResourceManager.GetString("stInvalidTemplateName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Iredes file error append.
        /// </summary>
        internal static string stIredesFileErrorAppend {
            get {
                return ResourceManager.GetString("stIredesFileErrorAppend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Iredes file error export.
        /// </summary>
        internal static string stIredesFileErrorExport {
            get {
                return ResourceManager.GetString("stIredesFileErrorExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Iredes file error zero length.
        /// </summary>
        internal static string stIredesFileErrorZeroLength {
            get {
                return ResourceManager.GetString("stIredesFileErrorZeroLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Iredes files.
        /// </summary>
        internal static string stIredesFiles {
            get {
                return ResourceManager.GetString("stIredesFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Iredes hole length exceedance.
        /// </summary>
        internal static string stIredesHoleLengthExceedance {
            get {
                return ResourceManager.GetString("stIredesHoleLengthExceedance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Iredes import plan file.
        /// </summary>
        internal static string stIredesImportPlanFile {
            get {
                return ResourceManager.GetString("stIredesImportPlanFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Iredes missing drill plan.
        /// </summary>
        internal static string stIredesMissingDrillPlan {
            get {
                return ResourceManager.GetString("stIredesMissingDrillPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Iredes not correct file: {0}.
        /// </summary>
        internal static string stIredesNotCorrectFile {
            get {
                return ResourceManager.GetString("stIredesNotCorrectFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Iredes not drp plan: {0}.
        /// </summary>
        internal static string stIredesNotDrpPlan {
            get {
                return ResourceManager.GetString("stIredesNotDrpPlan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Iredes plan id.
        /// </summary>
        internal static string stIredesPlanId {
            get {
                return ResourceManager.GetString("stIredesPlanId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Iredes profile.
        /// </summary>
        internal static string stIredesProfile {
            get {
                return ResourceManager.GetString("stIredesProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Iredes save dialog caption.
        /// </summary>
        internal static string stIredesSaveDialogCaption {
            get {
                return ResourceManager.GetString("stIredesSaveDialogCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is cosmos reachable.
        /// </summary>
        internal static string stIsCosmosReachable {
            get {
                return ResourceManager.GetString("stIsCosmosReachable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Items.
        /// </summary>
        internal static string stItems {
            get {
                return ResourceManager.GetString("stItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jargon civil string 1.
        /// </summary>
        internal static string stJargonCivilString1 {
            get {
                return ResourceManager.GetString("stJargonCivilString1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jargon civil string 2.
        /// </summary>
        internal static string stJargonCivilString2 {
            get {
                return ResourceManager.GetString("stJargonCivilString2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jargon civil string 3.
        /// </summary>
        internal static string stJargonCivilString3 {
            get {
                return ResourceManager.GetString("stJargonCivilString3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jargon civil string 4.
        /// </summary>
        internal static string stJargonCivilString4 {
            get {
                return ResourceManager.GetString("stJargonCivilString4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jargon mining string 1.
        /// </summary>
        internal static string stJargonMiningString1 {
            get {
                return ResourceManager.GetString("stJargonMiningString1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jargon mining string 2.
        /// </summary>
        internal static string stJargonMiningString2 {
            get {
                return ResourceManager.GetString("stJargonMiningString2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jargon mining string 3.
        /// </summary>
        internal static string stJargonMiningString3 {
            get {
                return ResourceManager.GetString("stJargonMiningString3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jargon mining string 4.
        /// </summary>
        internal static string stJargonMiningString4 {
            get {
                return ResourceManager.GetString("stJargonMiningString4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Join to polyline.
        /// </summary>
        internal static string stJoinToPolyline {
            get {
                return ResourceManager.GetString("stJoinToPolyline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Keep view.
        /// </summary>
        internal static string stKeepView {
            get {
                return ResourceManager.GetString("stKeepView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Layout group name.
        /// </summary>
        internal static string stLayoutGroupName {
            get {
                return ResourceManager.GetString("stLayoutGroupName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Link to harness.
        /// </summary>
        internal static string stLinkToHarness {
            get {
                return ResourceManager.GetString("stLinkToHarness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load.
        /// </summary>
        internal static string stLoad {
            get {
                return ResourceManager.GetString("stLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load all holes.
        /// </summary>
        internal static string stLoadAllHoles {
            get {
                return ResourceManager.GetString("stLoadAllHoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load holes with timing.
        /// </summary>
        internal static string stLoadHolesWithTiming {
            get {
                return ResourceManager.GetString("stLoadHolesWithTiming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Load template confirm.
        /// </summary>
        internal static string stLoadTemplateConfirm {
            get {
                return ResourceManager.GetString("stLoadTemplateConfirm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loaded.
        /// </summary>
        internal static string stLoaded {
            get {
                return ResourceManager.GetString("stLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading.
        /// </summary>
        internal static string stLoading {
            get {
                return ResourceManager.GetString("stLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading tool.
        /// </summary>
        internal static string stLoadingTool {
            get {
                return ResourceManager.GetString("stLoadingTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Loading tool hint.
        /// </summary>
        internal static string stLoadingToolHint {
            get {
                return ResourceManager.GetString("stLoadingToolHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Location.
        /// </summary>
        internal static string stLocation {
            get {
                return ResourceManager.GetString("stLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logout failed.
        /// </summary>
        internal static string stLogoutFailed {
            get {
                return ResourceManager.GetString("stLogoutFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Longitudinal.
        /// </summary>
        internal static string stLongitudinal {
            get {
                return ResourceManager.GetString("stLongitudinal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Longitudinal metric hint.
        /// </summary>
        internal static string stLongitudinalMetricHint {
            get {
                return ResourceManager.GetString("stLongitudinalMetricHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Main baseline name.
        /// </summary>
        internal static string stMainBaselineName {
            get {
                return ResourceManager.GetString("stMainBaselineName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mdcu export validation 1.
        /// </summary>
        internal static string stMdcuExportValidation1 {
            get {
                return ResourceManager.GetString("stMdcuExportValidation1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mdcu export validation 2.
        /// </summary>
        internal static string stMdcuExportValidation2 {
            get {
                return ResourceManager.GetString("stMdcuExportValidation2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mdcu export validation 3.
        /// </summary>
        internal static string stMdcuExportValidation3 {
            get {
                return ResourceManager.GetString("stMdcuExportValidation3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mine.
        /// </summary>
        internal static string stMine {
            get {
                return ResourceManager.GetString("stMine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modified.
        /// </summary>
        internal static string stModified {
            get {
                return ResourceManager.GetString("stModified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Move copy entities.
        /// </summary>
        internal static string stMoveCopyEntities {
            get {
                return ResourceManager.GetString("stMoveCopyEntities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string stName {
            get {
                return ResourceManager.GetString("stName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ncvib authenticate failed.
        /// </summary>
        internal static string stNcvibAuthenticateFailed {
            get {
                return ResourceManager.GetString("stNcvibAuthenticateFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ncvib failed get projects: {0}.
        /// </summary>
        internal static string stNcvibFailedGetProjects {
            get {
                return ResourceManager.GetString("stNcvibFailedGetProjects", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ncvib web service connector.
        /// </summary>
        internal static string stNcvibWebServiceConnector {
            get {
                return ResourceManager.GetString("stNcvibWebServiceConnector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New.
        /// </summary>
        internal static string stNew {
            get {
                return ResourceManager.GetString("stNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New blast design.
        /// </summary>
        internal static string stNewBlastDesign {
            get {
                return ResourceManager.GetString("stNewBlastDesign", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New template.
        /// </summary>
        internal static string stNewTemplate {
            get {
                return ResourceManager.GetString("stNewTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No booster.
        /// </summary>
        internal static string stNoBooster {
            get {
                return ResourceManager.GetString("stNoBooster", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No cached sites.
        /// </summary>
        internal static string stNoCachedSites {
            get {
                return ResourceManager.GetString("stNoCachedSites", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No coordinate transform.
        /// </summary>
        internal static string stNoCoordinateTransform {
            get {
                return ResourceManager.GetString("stNoCoordinateTransform", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No filter.
        /// </summary>
        internal static string stNoFilter {
            get {
                return ResourceManager.GetString("stNoFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No holes added.
        /// </summary>
        internal static string stNoHolesAdded {
            get {
                return ResourceManager.GetString("stNoHolesAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No ikon product available.
        /// </summary>
        internal static string stNoIkonProductAvailable {
            get {
                return ResourceManager.GetString("stNoIkonProductAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No leadin defined.
        /// </summary>
        internal static string stNoLeadinDefined {
            get {
                return ResourceManager.GetString("stNoLeadinDefined", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No line table in file.
        /// </summary>
        internal static string stNoLineTableInFile {
            get {
                return ResourceManager.GetString("stNoLineTableInFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No lines selected to drill along.
        /// </summary>
        internal static string stNoLinesSelectedToDrillAlong {
            get {
                return ResourceManager.GetString("stNoLinesSelectedToDrillAlong", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No objects selected.
        /// </summary>
        internal static string stNoObjectsSelected {
            get {
                return ResourceManager.GetString("stNoObjectsSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No polygons in dxf.
        /// </summary>
        internal static string stNoPolygonsInDxf {
            get {
                return ResourceManager.GetString("stNoPolygonsInDxf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No polygons in XML.
        /// </summary>
        internal static string stNoPolygonsInXML {
            get {
                return ResourceManager.GetString("stNoPolygonsInXML", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No polyline selected.
        /// </summary>
        internal static string stNoPolylineSelected {
            get {
                return ResourceManager.GetString("stNoPolylineSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No polylines in dxf.
        /// </summary>
        internal static string stNoPolylinesInDxf {
            get {
                return ResourceManager.GetString("stNoPolylinesInDxf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No products found.
        /// </summary>
        internal static string stNoProductsFound {
            get {
                return ResourceManager.GetString("stNoProductsFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No round type.
        /// </summary>
        internal static string stNoRoundType {
            get {
                return ResourceManager.GetString("stNoRoundType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None selected.
        /// </summary>
        internal static string stNoneSelected {
            get {
                return ResourceManager.GetString("stNoneSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not A supported file.
        /// </summary>
        internal static string stNotASupportedFile {
            get {
                return ResourceManager.GetString("stNotASupportedFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not applicable.
        /// </summary>
        internal static string stNotApplicable {
            get {
                return ResourceManager.GetString("stNotApplicable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not available.
        /// </summary>
        internal static string stNotAvailable {
            get {
                return ResourceManager.GetString("stNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not to scale.
        /// </summary>
        internal static string stNotToScale {
            get {
                return ResourceManager.GetString("stNotToScale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nothing selected.
        /// </summary>
        internal static string stNothingSelected {
            get {
                return ResourceManager.GetString("stNothingSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Num decks is.
        /// </summary>
        internal static string stNumDecksIs {
            get {
                return ResourceManager.GetString("stNumDecksIs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Num holes is.
        /// </summary>
        internal static string stNumHolesIs {
            get {
                return ResourceManager.GetString("stNumHolesIs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offset longer than drill length.
        /// </summary>
        internal static string stOffsetLongerThanDrillLength {
            get {
                return ResourceManager.GetString("stOffsetLongerThanDrillLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only select one object.
        /// </summary>
        internal static string stOnlySelectOneObject {
            get {
                return ResourceManager.GetString("stOnlySelectOneObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Opened file: {0}.
        /// </summary>
        internal static string stOpenedFile {
            get {
                return ResourceManager.GetString("stOpenedFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overbreak.
        /// </summary>
        internal static string stOverbreak {
            get {
                return ResourceManager.GetString("stOverbreak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overbreak metric hint.
        /// </summary>
        internal static string stOverbreakMetricHint {
            get {
                return ResourceManager.GetString("stOverbreakMetricHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Packaged.
        /// </summary>
        internal static string stPackaged {
            get {
                return ResourceManager.GetString("stPackaged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste selection.
        /// </summary>
        internal static string stPasteSelection {
            get {
                return ResourceManager.GetString("stPasteSelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pdf properties subject.
        /// </summary>
        internal static string stPdfPropertiesSubject {
            get {
                return ResourceManager.GetString("stPdfPropertiesSubject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Performance indicators.
        /// </summary>
        internal static string stPerformanceIndicators {
            get {
                return ResourceManager.GetString("stPerformanceIndicators", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter author.
        /// </summary>
        internal static string stPleaseEnterAuthor {
            get {
                return ResourceManager.GetString("stPleaseEnterAuthor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter name.
        /// </summary>
        internal static string stPleaseEnterName {
            get {
                return ResourceManager.GetString("stPleaseEnterName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter title.
        /// </summary>
        internal static string stPleaseEnterTitle {
            get {
                return ResourceManager.GetString("stPleaseEnterTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please sel template.
        /// </summary>
        internal static string stPleaseSelTemplate {
            get {
                return ResourceManager.GetString("stPleaseSelTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Point nof M: {0}, {1}.
        /// </summary>
        internal static string stPointNofM {
            get {
                return ResourceManager.GetString("stPointNofM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Polyline not enough points.
        /// </summary>
        internal static string stPolylineNotEnoughPoints {
            get {
                return ResourceManager.GetString("stPolylineNotEnoughPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Powder factor.
        /// </summary>
        internal static string stPowderFactor {
            get {
                return ResourceManager.GetString("stPowderFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Powder factor calc not available.
        /// </summary>
        internal static string stPowderFactorCalcNotAvailable {
            get {
                return ResourceManager.GetString("stPowderFactorCalcNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Powder factor tool.
        /// </summary>
        internal static string stPowderFactorTool {
            get {
                return ResourceManager.GetString("stPowderFactorTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Powder factor tool hint.
        /// </summary>
        internal static string stPowderFactorToolHint {
            get {
                return ResourceManager.GetString("stPowderFactorToolHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Product availability.
        /// </summary>
        internal static string stProductAvailability {
            get {
                return ResourceManager.GetString("stProductAvailability", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile arch roof warning 1.
        /// </summary>
        internal static string stProfileArchRoofWarning1 {
            get {
                return ResourceManager.GetString("stProfileArchRoofWarning1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile arch roof warning 2.
        /// </summary>
        internal static string stProfileArchRoofWarning2 {
            get {
                return ResourceManager.GetString("stProfileArchRoofWarning2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile editor title.
        /// </summary>
        internal static string stProfileEditorTitle {
            get {
                return ResourceManager.GetString("stProfileEditorTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile ellipse offset warning.
        /// </summary>
        internal static string stProfileEllipseOffsetWarning {
            get {
                return ResourceManager.GetString("stProfileEllipseOffsetWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile horseshoe warning 1.
        /// </summary>
        internal static string stProfileHorseshoeWarning1 {
            get {
                return ResourceManager.GetString("stProfileHorseshoeWarning1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile horseshoe warning 2.
        /// </summary>
        internal static string stProfileHorseshoeWarning2 {
            get {
                return ResourceManager.GetString("stProfileHorseshoeWarning2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile horseshoe warning 3.
        /// </summary>
        internal static string stProfileHorseshoeWarning3 {
            get {
                return ResourceManager.GetString("stProfileHorseshoeWarning3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile invalid configuration.
        /// </summary>
        internal static string stProfileInvalidConfiguration {
            get {
                return ResourceManager.GetString("stProfileInvalidConfiguration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile layer name.
        /// </summary>
        internal static string stProfileLayerName {
            get {
                return ResourceManager.GetString("stProfileLayerName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile radius tool.
        /// </summary>
        internal static string stProfileRadiusTool {
            get {
                return ResourceManager.GetString("stProfileRadiusTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile radius tool hint.
        /// </summary>
        internal static string stProfileRadiusToolHint {
            get {
                return ResourceManager.GetString("stProfileRadiusToolHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile tool.
        /// </summary>
        internal static string stProfileTool {
            get {
                return ResourceManager.GetString("stProfileTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile tool hint.
        /// </summary>
        internal static string stProfileToolHint {
            get {
                return ResourceManager.GetString("stProfileToolHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project.
        /// </summary>
        internal static string stProject {
            get {
                return ResourceManager.GetString("stProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project blasts.
        /// </summary>
        internal static string stProjectBlasts {
            get {
                return ResourceManager.GetString("stProjectBlasts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project costs.
        /// </summary>
        internal static string stProjectCosts {
            get {
                return ResourceManager.GetString("stProjectCosts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project cuts.
        /// </summary>
        internal static string stProjectCuts {
            get {
                return ResourceManager.GetString("stProjectCuts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project header.
        /// </summary>
        internal static string stProjectHeader {
            get {
                return ResourceManager.GetString("stProjectHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project line format: {0}, {1}.
        /// </summary>
        internal static string stProjectLineFormat {
            get {
                return ResourceManager.GetString("stProjectLineFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project overview.
        /// </summary>
        internal static string stProjectOverview {
            get {
                return ResourceManager.GetString("stProjectOverview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project prefix.
        /// </summary>
        internal static string stProjectPrefix {
            get {
                return ResourceManager.GetString("stProjectPrefix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project profiles.
        /// </summary>
        internal static string stProjectProfiles {
            get {
                return ResourceManager.GetString("stProjectProfiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project properties.
        /// </summary>
        internal static string stProjectProperties {
            get {
                return ResourceManager.GetString("stProjectProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project round types.
        /// </summary>
        internal static string stProjectRoundTypes {
            get {
                return ResourceManager.GetString("stProjectRoundTypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant amount.
        /// </summary>
        internal static string stQuantAmount {
            get {
                return ResourceManager.GetString("stQuantAmount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant delay.
        /// </summary>
        internal static string stQuantDelay {
            get {
                return ResourceManager.GetString("stQuantDelay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant drilling heading.
        /// </summary>
        internal static string stQuantDrillingHeading {
            get {
                return ResourceManager.GetString("stQuantDrillingHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant electronic.
        /// </summary>
        internal static string stQuantElectronic {
            get {
                return ResourceManager.GetString("stQuantElectronic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant explosives heading.
        /// </summary>
        internal static string stQuantExplosivesHeading {
            get {
                return ResourceManager.GetString("stQuantExplosivesHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant hole summary.
        /// </summary>
        internal static string stQuantHoleSummary {
            get {
                return ResourceManager.GetString("stQuantHoleSummary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant init sys heading.
        /// </summary>
        internal static string stQuantInitSysHeading {
            get {
                return ResourceManager.GetString("stQuantInitSysHeading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant item.
        /// </summary>
        internal static string stQuantItem {
            get {
                return ResourceManager.GetString("stQuantItem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant items.
        /// </summary>
        internal static string stQuantItems {
            get {
                return ResourceManager.GetString("stQuantItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant no delay.
        /// </summary>
        internal static string stQuantNoDelay {
            get {
                return ResourceManager.GetString("stQuantNoDelay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant num blast hole sum.
        /// </summary>
        internal static string stQuantNumBlastHoleSum {
            get {
                return ResourceManager.GetString("stQuantNumBlastHoleSum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant num dummy holes.
        /// </summary>
        internal static string stQuantNumDummyHoles {
            get {
                return ResourceManager.GetString("stQuantNumDummyHoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant num holes sum.
        /// </summary>
        internal static string stQuantNumHolesSum {
            get {
                return ResourceManager.GetString("stQuantNumHolesSum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant num ikon.
        /// </summary>
        internal static string stQuantNumIkon {
            get {
                return ResourceManager.GetString("stQuantNumIkon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant num items.
        /// </summary>
        internal static string stQuantNumItems {
            get {
                return ResourceManager.GetString("stQuantNumItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant num no leadin.
        /// </summary>
        internal static string stQuantNumNoLeadin {
            get {
                return ResourceManager.GetString("stQuantNumNoLeadin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant num no logger.
        /// </summary>
        internal static string stQuantNumNoLogger {
            get {
                return ResourceManager.GetString("stQuantNumNoLogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant num not connected.
        /// </summary>
        internal static string stQuantNumNotConnected {
            get {
                return ResourceManager.GetString("stQuantNumNotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant num not firing.
        /// </summary>
        internal static string stQuantNumNotFiring {
            get {
                return ResourceManager.GetString("stQuantNumNotFiring", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant product.
        /// </summary>
        internal static string stQuantProduct {
            get {
                return ResourceManager.GetString("stQuantProduct", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant subtype.
        /// </summary>
        internal static string stQuantSubtype {
            get {
                return ResourceManager.GetString("stQuantSubtype", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant type.
        /// </summary>
        internal static string stQuantType {
            get {
                return ResourceManager.GetString("stQuantType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quant units.
        /// </summary>
        internal static string stQuantUnits {
            get {
                return ResourceManager.GetString("stQuantUnits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radius tool arc missed.
        /// </summary>
        internal static string stRadiusToolArcMissed {
            get {
                return ResourceManager.GetString("stRadiusToolArcMissed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radius tool general exception.
        /// </summary>
        internal static string stRadiusToolGeneralException {
            get {
                return ResourceManager.GetString("stRadiusToolGeneralException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radius tool line segment too small.
        /// </summary>
        internal static string stRadiusToolLineSegmentTooSmall {
            get {
                return ResourceManager.GetString("stRadiusToolLineSegmentTooSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radius tool no valid solution.
        /// </summary>
        internal static string stRadiusToolNoValidSolution {
            get {
                return ResourceManager.GetString("stRadiusToolNoValidSolution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radius tool parallel line segments.
        /// </summary>
        internal static string stRadiusToolParallelLineSegments {
            get {
                return ResourceManager.GetString("stRadiusToolParallelLineSegments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Radius tool radius too small.
        /// </summary>
        internal static string stRadiusToolRadiusTooSmall {
            get {
                return ResourceManager.GetString("stRadiusToolRadiusTooSmall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read N lines.
        /// </summary>
        internal static string stReadNLines {
            get {
                return ResourceManager.GetString("stReadNLines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rebuilding summary.
        /// </summary>
        internal static string stRebuildingSummary {
            get {
                return ResourceManager.GetString("stRebuildingSummary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Redo.
        /// </summary>
        internal static string stRedo {
            get {
                return ResourceManager.GetString("stRedo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reel off.
        /// </summary>
        internal static string stReelOff {
            get {
                return ResourceManager.GetString("stReelOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove timing.
        /// </summary>
        internal static string stRemoveTiming {
            get {
                return ResourceManager.GetString("stRemoveTiming", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report error.
        /// </summary>
        internal static string stReportError {
            get {
                return ResourceManager.GetString("stReportError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report file missing.
        /// </summary>
        internal static string stReportFileMissing {
            get {
                return ResourceManager.GetString("stReportFileMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retrieving data.
        /// </summary>
        internal static string stRetrievingData {
            get {
                return ResourceManager.GetString("stRetrievingData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retrieving site data.
        /// </summary>
        internal static string stRetrievingSiteData {
            get {
                return ResourceManager.GetString("stRetrievingSiteData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Round notes.
        /// </summary>
        internal static string stRoundNotes {
            get {
                return ResourceManager.GetString("stRoundNotes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SPC save caption.
        /// </summary>
        internal static string stSPCSaveCaption {
            get {
                return ResourceManager.GetString("stSPCSaveCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SPP save caption.
        /// </summary>
        internal static string stSPPSaveCaption {
            get {
                return ResourceManager.GetString("stSPPSaveCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to STR file error.
        /// </summary>
        internal static string stSTRFileError {
            get {
                return ResourceManager.GetString("stSTRFileError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Surpac import.
        /// </summary>
        internal static string stSTRImportCaption {
            get {
                return ResourceManager.GetString("stSTRImportCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Imported from {0}: holes {1}, points {2}, lines {3}, polygons {4}..
        /// </summary>
        internal static string stSTRImportResult {
            get {
                return ResourceManager.GetString("stSTRImportResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to STR multiple lines in file.
        /// </summary>
        internal static string stSTRMultipleLinesInFile {
            get {
                return ResourceManager.GetString("stSTRMultipleLinesInFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sandvik files.
        /// </summary>
        internal static string stSandvikFiles {
            get {
                return ResourceManager.GetString("stSandvikFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Save as.
        /// </summary>
        internal static string stSaveAs {
            get {
                return ResourceManager.GetString("stSaveAs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scale.
        /// </summary>
        internal static string stScale {
            get {
                return ResourceManager.GetString("stScale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan contour missing delaunay.
        /// </summary>
        internal static string stScanContourMissingDelaunay {
            get {
                return ResourceManager.GetString("stScanContourMissingDelaunay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan contour no overlap.
        /// </summary>
        internal static string stScanContourNoOverlap {
            get {
                return ResourceManager.GetString("stScanContourNoOverlap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan contour no profile.
        /// </summary>
        internal static string stScanContourNoProfile {
            get {
                return ResourceManager.GetString("stScanContourNoProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan contour no scan.
        /// </summary>
        internal static string stScanContourNoScan {
            get {
                return ResourceManager.GetString("stScanContourNoScan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan contour Y axis.
        /// </summary>
        internal static string stScanContourYAxis {
            get {
                return ResourceManager.GetString("stScanContourYAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan create designed.
        /// </summary>
        internal static string stScanCreateDesigned {
            get {
                return ResourceManager.GetString("stScanCreateDesigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan create drilled.
        /// </summary>
        internal static string stScanCreateDrilled {
            get {
                return ResourceManager.GetString("stScanCreateDrilled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan type as drilled.
        /// </summary>
        internal static string stScanTypeAsDrilled {
            get {
                return ResourceManager.GetString("stScanTypeAsDrilled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan type blasted.
        /// </summary>
        internal static string stScanTypeBlasted {
            get {
                return ResourceManager.GetString("stScanTypeBlasted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan type designed.
        /// </summary>
        internal static string stScanTypeDesigned {
            get {
                return ResourceManager.GetString("stScanTypeDesigned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan type profile.
        /// </summary>
        internal static string stScanTypeProfile {
            get {
                return ResourceManager.GetString("stScanTypeProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Scan type shotcrete.
        /// </summary>
        internal static string stScanTypeShotcrete {
            get {
                return ResourceManager.GetString("stScanTypeShotcrete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Secondary baseline name.
        /// </summary>
        internal static string stSecondaryBaselineName {
            get {
                return ResourceManager.GetString("stSecondaryBaselineName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sel baseline end.
        /// </summary>
        internal static string stSelBaselineEnd {
            get {
                return ResourceManager.GetString("stSelBaselineEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sel baseline start.
        /// </summary>
        internal static string stSelBaselineStart {
            get {
                return ResourceManager.GetString("stSelBaselineStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select A blast IQ country site online: {0}.
        /// </summary>
        internal static string stSelectABlastIQCountrySiteOnline {
            get {
                return ResourceManager.GetString("stSelectABlastIQCountrySiteOnline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select A blast IQ site: {0}.
        /// </summary>
        internal static string stSelectABlastIQSite {
            get {
                return ResourceManager.GetString("stSelectABlastIQSite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select A blast IQ site online: {0}.
        /// </summary>
        internal static string stSelectABlastIQSiteOnline {
            get {
                return ResourceManager.GetString("stSelectABlastIQSiteOnline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select blast IQ site.
        /// </summary>
        internal static string stSelectBlastIQSite {
            get {
                return ResourceManager.GetString("stSelectBlastIQSite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select blast IQ site tip.
        /// </summary>
        internal static string stSelectBlastIQSiteTip {
            get {
                return ResourceManager.GetString("stSelectBlastIQSiteTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select cached country site: {0}.
        /// </summary>
        internal static string stSelectCachedCountrySite {
            get {
                return ResourceManager.GetString("stSelectCachedCountrySite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select country.
        /// </summary>
        internal static string stSelectCountry {
            get {
                return ResourceManager.GetString("stSelectCountry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select one polygon.
        /// </summary>
        internal static string stSelectOnePolygon {
            get {
                return ResourceManager.GetString("stSelectOnePolygon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select one polygon 1.
        /// </summary>
        internal static string stSelectOnePolygon1 {
            get {
                return ResourceManager.GetString("stSelectOnePolygon1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected items: {0}.
        /// </summary>
        internal static string stSelectedItems {
            get {
                return ResourceManager.GetString("stSelectedItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set baseline props.
        /// </summary>
        internal static string stSetBaselineProps {
            get {
                return ResourceManager.GetString("stSetBaselineProps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set hole angles.
        /// </summary>
        internal static string stSetHoleAngles {
            get {
                return ResourceManager.GetString("stSetHoleAngles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set hole props.
        /// </summary>
        internal static string stSetHoleProps {
            get {
                return ResourceManager.GetString("stSetHoleProps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set roman numerals.
        /// </summary>
        internal static string stSetRomanNumerals {
            get {
                return ResourceManager.GetString("stSetRomanNumerals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shell 1.
        /// </summary>
        internal static string stShell1 {
            get {
                return ResourceManager.GetString("stShell1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shell 2.
        /// </summary>
        internal static string stShell2 {
            get {
                return ResourceManager.GetString("stShell2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cut files (*.spc2)|*.spc2.
        /// </summary>
        internal static string stShotplusCutFilter {
            get {
                return ResourceManager.GetString("stShotplusCutFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profile files (*.spp2)|*.spp2.
        /// </summary>
        internal static string stShotplusProfileFilter {
            get {
                return ResourceManager.GetString("stShotplusProfileFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shotplus template filter.
        /// </summary>
        internal static string stShotplusTemplateFilter {
            get {
                return ResourceManager.GetString("stShotplusTemplateFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Simple hole.
        /// </summary>
        internal static string stSimpleHole {
            get {
                return ResourceManager.GetString("stSimpleHole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Site products.
        /// </summary>
        internal static string stSiteProducts {
            get {
                return ResourceManager.GetString("stSiteProducts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Smoothness.
        /// </summary>
        internal static string stSmoothness {
            get {
                return ResourceManager.GetString("stSmoothness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Smoothness metric hint.
        /// </summary>
        internal static string stSmoothnessMetricHint {
            get {
                return ResourceManager.GetString("stSmoothnessMetricHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Square profile format: {0}, {1}.
        /// </summary>
        internal static string stSquareProfileFormat {
            get {
                return ResourceManager.GetString("stSquareProfileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Square profile status: {0}, {1}.
        /// </summary>
        internal static string stSquareProfileStatus {
            get {
                return ResourceManager.GetString("stSquareProfileStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Str files.
        /// </summary>
        internal static string stStrFiles {
            get {
                return ResourceManager.GetString("stStrFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary block blasted volume.
        /// </summary>
        internal static string stSummaryBlockBlastedVolume {
            get {
                return ResourceManager.GetString("stSummaryBlockBlastedVolume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary block design advance.
        /// </summary>
        internal static string stSummaryBlockDesignAdvance {
            get {
                return ResourceManager.GetString("stSummaryBlockDesignAdvance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary block face area.
        /// </summary>
        internal static string stSummaryBlockFaceArea {
            get {
                return ResourceManager.GetString("stSummaryBlockFaceArea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary block headline.
        /// </summary>
        internal static string stSummaryBlockHeadline {
            get {
                return ResourceManager.GetString("stSummaryBlockHeadline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary block hole diameter.
        /// </summary>
        internal static string stSummaryBlockHoleDiameter {
            get {
                return ResourceManager.GetString("stSummaryBlockHoleDiameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary block num void holes.
        /// </summary>
        internal static string stSummaryBlockNumVoidHoles {
            get {
                return ResourceManager.GetString("stSummaryBlockNumVoidHoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary block number of holes.
        /// </summary>
        internal static string stSummaryBlockNumberOfHoles {
            get {
                return ResourceManager.GetString("stSummaryBlockNumberOfHoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Summary block total drilled.
        /// </summary>
        internal static string stSummaryBlockTotalDrilled {
            get {
                return ResourceManager.GetString("stSummaryBlockTotalDrilled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Surpac files.
        /// </summary>
        internal static string stSurpacFiles {
            get {
                return ResourceManager.GetString("stSurpacFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Template duplicate.
        /// </summary>
        internal static string stTemplateDuplicate {
            get {
                return ResourceManager.GetString("stTemplateDuplicate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text file layer.
        /// </summary>
        internal static string stTextFileLayer {
            get {
                return ResourceManager.GetString("stTextFileLayer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text files.
        /// </summary>
        internal static string stTextFiles {
            get {
                return ResourceManager.GetString("stTextFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Text importer.
        /// </summary>
        internal static string stTextImporter {
            get {
                return ResourceManager.GetString("stTextImporter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The selected site does not have any resources configured: {0}.
        /// </summary>
        internal static string stTheSelectedSiteDoesNotHaveAnyResourcesConfigured {
            get {
                return ResourceManager.GetString("stTheSelectedSiteDoesNotHaveAnyResourcesConfigured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This will close.
        /// </summary>
        internal static string stThisWillClose {
            get {
                return ResourceManager.GetString("stThisWillClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Title.
        /// </summary>
        internal static string stTitle {
            get {
                return ResourceManager.GetString("stTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Title author.
        /// </summary>
        internal static string stTitleAuthor {
            get {
                return ResourceManager.GetString("stTitleAuthor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Too many leadins.
        /// </summary>
        internal static string stTooManyLeadins {
            get {
                return ResourceManager.GetString("stTooManyLeadins", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total drilling.
        /// </summary>
        internal static string stTotalDrilling {
            get {
                return ResourceManager.GetString("stTotalDrilling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total no holes.
        /// </summary>
        internal static string stTotalNoHoles {
            get {
                return ResourceManager.GetString("stTotalNoHoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total project feet.
        /// </summary>
        internal static string stTotalProjectFeet {
            get {
                return ResourceManager.GetString("stTotalProjectFeet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total project metres.
        /// </summary>
        internal static string stTotalProjectMetres {
            get {
                return ResourceManager.GetString("stTotalProjectMetres", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total shot holes.
        /// </summary>
        internal static string stTotalShotHoles {
            get {
                return ResourceManager.GetString("stTotalShotHoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total void holes.
        /// </summary>
        internal static string stTotalVoidHoles {
            get {
                return ResourceManager.GetString("stTotalVoidHoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tunnel contour.
        /// </summary>
        internal static string stTunnelContour {
            get {
                return ResourceManager.GetString("stTunnelContour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tunnel cross section.
        /// </summary>
        internal static string stTunnelCrossSection {
            get {
                return ResourceManager.GetString("stTunnelCrossSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tunnel line.
        /// </summary>
        internal static string stTunnelLine {
            get {
                return ResourceManager.GetString("stTunnelLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tunnel profile.
        /// </summary>
        internal static string stTunnelProfile {
            get {
                return ResourceManager.GetString("stTunnelProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tunnel scan conversion failed.
        /// </summary>
        internal static string stTunnelScanConversionFailed {
            get {
                return ResourceManager.GetString("stTunnelScanConversionFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tunnel scan entity.
        /// </summary>
        internal static string stTunnelScanEntity {
            get {
                return ResourceManager.GetString("stTunnelScanEntity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tunnel scan layer blasted.
        /// </summary>
        internal static string stTunnelScanLayerBlasted {
            get {
                return ResourceManager.GetString("stTunnelScanLayerBlasted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tunnel scan layer design holes.
        /// </summary>
        internal static string stTunnelScanLayerDesignHoles {
            get {
                return ResourceManager.GetString("stTunnelScanLayerDesignHoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tunnel scan layer design profile.
        /// </summary>
        internal static string stTunnelScanLayerDesignProfile {
            get {
                return ResourceManager.GetString("stTunnelScanLayerDesignProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tunnel scan layer drilled.
        /// </summary>
        internal static string stTunnelScanLayerDrilled {
            get {
                return ResourceManager.GetString("stTunnelScanLayerDrilled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tunnel scan layer drilled profile.
        /// </summary>
        internal static string stTunnelScanLayerDrilledProfile {
            get {
                return ResourceManager.GetString("stTunnelScanLayerDrilledProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tunnel scan layer profile profile.
        /// </summary>
        internal static string stTunnelScanLayerProfileProfile {
            get {
                return ResourceManager.GetString("stTunnelScanLayerProfileProfile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tunnel scan layer shotcrete.
        /// </summary>
        internal static string stTunnelScanLayerShotcrete {
            get {
                return ResourceManager.GetString("stTunnelScanLayerShotcrete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tunnel scan process scan.
        /// </summary>
        internal static string stTunnelScanProcessScan {
            get {
                return ResourceManager.GetString("stTunnelScanProcessScan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tunnel scan process shotcrete.
        /// </summary>
        internal static string stTunnelScanProcessShotcrete {
            get {
                return ResourceManager.GetString("stTunnelScanProcessShotcrete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tunnel section.
        /// </summary>
        internal static string stTunnelSection {
            get {
                return ResourceManager.GetString("stTunnelSection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tunnel section layer dimensions.
        /// </summary>
        internal static string stTunnelSectionLayerDimensions {
            get {
                return ResourceManager.GetString("stTunnelSectionLayerDimensions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tunnel section view missing: {0}.
        /// </summary>
        internal static string stTunnelSectionViewMissing {
            get {
                return ResourceManager.GetString("stTunnelSectionViewMissing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Un group.
        /// </summary>
        internal static string stUnGroup {
            get {
                return ResourceManager.GetString("stUnGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable open cut file: {0}.
        /// </summary>
        internal static string stUnableOpenCutFile {
            get {
                return ResourceManager.GetString("stUnableOpenCutFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to get products: {0}.
        /// </summary>
        internal static string stUnableToGetProducts {
            get {
                return ResourceManager.GetString("stUnableToGetProducts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to login.
        /// </summary>
        internal static string stUnableToLogin {
            get {
                return ResourceManager.GetString("stUnableToLogin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unable to save products.
        /// </summary>
        internal static string stUnableToSaveProducts {
            get {
                return ResourceManager.GetString("stUnableToSaveProducts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Underbreak.
        /// </summary>
        internal static string stUnderbreak {
            get {
                return ResourceManager.GetString("stUnderbreak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Underbreak metric hint.
        /// </summary>
        internal static string stUnderbreakMetricHint {
            get {
                return ResourceManager.GetString("stUnderbreakMetricHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo.
        /// </summary>
        internal static string stUndo {
            get {
                return ResourceManager.GetString("stUndo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo add baseline.
        /// </summary>
        internal static string stUndoAddBaseline {
            get {
                return ResourceManager.GetString("stUndoAddBaseline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo add cut.
        /// </summary>
        internal static string stUndoAddCut {
            get {
                return ResourceManager.GetString("stUndoAddCut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo add loading.
        /// </summary>
        internal static string stUndoAddLoading {
            get {
                return ResourceManager.GetString("stUndoAddLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo apply rules.
        /// </summary>
        internal static string stUndoApplyRules {
            get {
                return ResourceManager.GetString("stUndoApplyRules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo clear rules.
        /// </summary>
        internal static string stUndoClearRules {
            get {
                return ResourceManager.GetString("stUndoClearRules", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo clip polylines.
        /// </summary>
        internal static string stUndoClipPolylines {
            get {
                return ResourceManager.GetString("stUndoClipPolylines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo convert to polygons.
        /// </summary>
        internal static string stUndoConvertToPolygons {
            get {
                return ResourceManager.GetString("stUndoConvertToPolygons", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo convert to polylines.
        /// </summary>
        internal static string stUndoConvertToPolylines {
            get {
                return ResourceManager.GetString("stUndoConvertToPolylines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo empty hole.
        /// </summary>
        internal static string stUndoEmptyHole {
            get {
                return ResourceManager.GetString("stUndoEmptyHole", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo empty holes.
        /// </summary>
        internal static string stUndoEmptyHoles {
            get {
                return ResourceManager.GetString("stUndoEmptyHoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undo expand polygon.
        /// </summary>
        internal static string stUndoExpandPolygon {
            get {
                return ResourceManager.GetString("stUndoExpandPolygon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ungroup cut holes undo.
        /// </summary>
        internal static string stUngroupCutHolesUndo {
            get {
                return ResourceManager.GetString("stUngroupCutHolesUndo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ungroup entities.
        /// </summary>
        internal static string stUngroupEntities {
            get {
                return ResourceManager.GetString("stUngroupEntities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Boosters.
        /// </summary>
        internal static string stBoosters {
            get {
                return ResourceManager.GetString("stBoosters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Collapse all.
        /// </summary>
        internal static string stCollapseAll {
            get {
                return ResourceManager.GetString("stCollapseAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delay.
        /// </summary>
        internal static string stDelay {
            get {
                return ResourceManager.GetString("stDelay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable all.
        /// </summary>
        internal static string stDisableAll {
            get {
                return ResourceManager.GetString("stDisableAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable all.
        /// </summary>
        internal static string stEnableAll {
            get {
                return ResourceManager.GetString("stEnableAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Expand all.
        /// </summary>
        internal static string stExpandAll {
            get {
                return ResourceManager.GetString("stExpandAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Explosives.
        /// </summary>
        internal static string stExplosives {
            get {
                return ResourceManager.GetString("stExplosives", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initiation.
        /// </summary>
        internal static string stInitiation {
            get {
                return ResourceManager.GetString("stInitiation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Void.
        /// </summary>
        internal static string stHoleTypeVoid {
            get {
                return ResourceManager.GetString("stHoleTypeVoid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deck start.
        /// </summary>
        internal static string stExportDeckStart {
            get {
                return ResourceManager.GetString("stExportDeckStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unkown site.
        /// </summary>
        internal static string stUnkownSite {
            get {
                return ResourceManager.GetString("stUnkownSite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unlink from harness.
        /// </summary>
        internal static string stUnlinkFromHarness {
            get {
                return ResourceManager.GetString("stUnlinkFromHarness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update products.
        /// </summary>
        internal static string stUpdateProducts {
            get {
                return ResourceManager.GetString("stUpdateProducts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update products 2.
        /// </summary>
        internal static string stUpdateProducts2 {
            get {
                return ResourceManager.GetString("stUpdateProducts2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update products 4.
        /// </summary>
        internal static string stUpdateProducts4 {
            get {
                return ResourceManager.GetString("stUpdateProducts4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update products 5.
        /// </summary>
        internal static string stUpdateProducts5 {
            get {
                return ResourceManager.GetString("stUpdateProducts5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update products 6.
        /// </summary>
        internal static string stUpdateProducts6 {
            get {
                return ResourceManager.GetString("stUpdateProducts6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Update products 8.
        /// </summary>
        internal static string stUpdateProducts8 {
            get {
                return ResourceManager.GetString("stUpdateProducts8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use cached country data.
        /// </summary>
        internal static string stUseCachedCountryData {
            get {
                return ResourceManager.GetString("stUseCachedCountryData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use selected as tunnel line.
        /// </summary>
        internal static string stUseSelectedAsTunnelLine {
            get {
                return ResourceManager.GetString("stUseSelectedAsTunnelLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vibration monitors.
        /// </summary>
        internal static string stVibrationMonitors {
            get {
                return ResourceManager.GetString("stVibrationMonitors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vibration trace.
        /// </summary>
        internal static string stVibrationTrace {
            get {
                return ResourceManager.GetString("stVibrationTrace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vibration trace confirm delete.
        /// </summary>
        internal static string stVibrationTraceConfirmDelete {
            get {
                return ResourceManager.GetString("stVibrationTraceConfirmDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vibration trace title 1.
        /// </summary>
        internal static string stVibrationTraceTitle1 {
            get {
                return ResourceManager.GetString("stVibrationTraceTitle1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Vibration trace title 2.
        /// </summary>
        internal static string stVibrationTraceTitle2 {
            get {
                return ResourceManager.GetString("stVibrationTraceTitle2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Void calc firing.
        /// </summary>
        internal static string stVoidCalcFiring {
            get {
                return ResourceManager.GetString("stVoidCalcFiring", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Void calc hole 1.
        /// </summary>
        internal static string stVoidCalcHole1 {
            get {
                return ResourceManager.GetString("stVoidCalcHole1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Void calc hole 2.
        /// </summary>
        internal static string stVoidCalcHole2 {
            get {
                return ResourceManager.GetString("stVoidCalcHole2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Void calc no hole selected.
        /// </summary>
        internal static string stVoidCalcNoHoleSelected {
            get {
                return ResourceManager.GetString("stVoidCalcNoHoleSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Void calc not available.
        /// </summary>
        internal static string stVoidCalcNotAvailable {
            get {
                return ResourceManager.GetString("stVoidCalcNotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Void calc void.
        /// </summary>
        internal static string stVoidCalcVoid {
            get {
                return ResourceManager.GetString("stVoidCalcVoid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Void calculator tool.
        /// </summary>
        internal static string stVoidCalculatorTool {
            get {
                return ResourceManager.GetString("stVoidCalculatorTool", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Void calculator tool hint.
        /// </summary>
        internal static string stVoidCalculatorToolHint {
            get {
                return ResourceManager.GetString("stVoidCalculatorToolHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Volume difference.
        /// </summary>
        internal static string stVolumeDifference {
            get {
                return ResourceManager.GetString("stVolumeDifference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Volume difference percent.
        /// </summary>
        internal static string stVolumeDifferencePercent {
            get {
                return ResourceManager.GetString("stVolumeDifferencePercent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Warning.
        /// </summary>
        internal static string stWarning {
            get {
                return ResourceManager.GetString("stWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wish to save.
        /// </summary>
        internal static string stWishToSave {
            get {
                return ResourceManager.GetString("stWishToSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to XML bever file bad format.
        /// </summary>
        internal static string stXMLBeverFileBadFormat {
            get {
                return ResourceManager.GetString("stXMLBeverFileBadFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to XML file IS not bever.
        /// </summary>
        internal static string stXMLFileISNotBever {
            get {
                return ResourceManager.GetString("stXMLFileISNotBever", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Xml files.
        /// </summary>
        internal static string stXmlFiles {
            get {
                return ResourceManager.GetString("stXmlFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You must select one line or circle.
        /// </summary>
        internal static string stYouMustSelectOneLineOrCircle {
            get {
                return ResourceManager.GetString("stYouMustSelectOneLineOrCircle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zoom all.
        /// </summary>
        internal static string stZoomAll {
            get {
                return ResourceManager.GetString("stZoomAll", resourceCulture);
            }
        }
        
    }
}
