namespace Galmevo.SHOTPlusUG
{
    public partial class SPUGMainForm : DevExpress.XtraEditors.XtraForm, System.ComponentModel.ISynchronizeInvoke, Calnoza.WinForms.INotifyObserver
    {
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SPUGMainForm));
            resources.ApplyResources(this.mnuFileExportQuantities, "mnuFileExportQuantities");
            this.mnuFileExportQuantities.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileExportQuantities.Id = 169;
            this.mnuFileExportQuantities.Name = "mnuFileExportQuantities";
            this.mnuFileExportQuantities.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(mnuFileExportQuantities_ItemClick);
            // 
            // mnuFileExportFiringDataCosines
            // 
            resources.ApplyResources(this.mnuFileExportFiringDataCosines, "mnuFileExportFiringDataCosines");
            this.mnuFileExportFiringDataCosines.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileExportFiringDataCosines.Id = 203;
            this.mnuFileExportFiringDataCosines.Name = "mnuFileExportFiringDataCosines";
            this.mnuFileExportFiringDataCosines.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(mnuFileExportFiringDataCosines_ItemClick);
            // 
            // mnuFileExportFiringExtendedCosines
            // 
            resources.ApplyResources(this.mnuFileExportFiringExtendedCosines, "mnuFileExportFiringExtendedCosines");
            this.mnuFileExportFiringExtendedCosines.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileExportFiringExtendedCosines.Id = 204;
            this.mnuFileExportFiringExtendedCosines.Name = "mnuFileExportFiringExtendedCosines";
            this.mnuFileExportFiringExtendedCosines.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(mnuFileExportFiringExtendedCosines_ItemClick);
            // 
            // mnuFileExportShotplusT
            // 
            resources.ApplyResources(this.mnuFileExportShotplusT, "mnuFileExportShotplusT");
            this.mnuFileExportShotplusT.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileExportShotplusT.Id = 208;
            this.mnuFileExportShotplusT.Name = "mnuFileExportShotplusT";
            this.mnuFileExportShotplusT.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(mnuFileExportShotplusT_ItemClick);
            // 
            // mnuFilePrint
            // 
            resources.ApplyResources(this.mnuFilePrint, "mnuFilePrint");
            this.mnuFilePrint.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFilePrint.Id = 39;
            this.mnuFilePrint.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFilePrintReports),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFilePrintPlan),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuFilePrintRings)});
            this.mnuFilePrint.Name = "mnuFilePrint";
            // 
            // mnuFilePrintRings
            // 
            resources.ApplyResources(this.mnuFilePrintRings, "mnuFilePrintRings");
            this.mnuFilePrintRings.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFilePrintRings.Id = 178;
            this.mnuFilePrintRings.Name = "mnuFilePrintRings";
            this.mnuFilePrintRings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(mnuFilePrintRings_ItemClick);
            // 
            // mnuFileExit
            // 
            resources.ApplyResources(this.mnuFileExit, "mnuFileExit");
            this.mnuFileExit.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileExit.Id = 32;
            this.mnuFileExit.Name = "mnuFileExit";
            this.mnuFileExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuFileExit_ItemClick);
            // 
            // mnuFileRecentFiles
            // 
            resources.ApplyResources(this.mnuFileRecentFiles, "mnuFileRecentFiles");
            this.mnuFileRecentFiles.CategoryGuid = new System.Guid("1a52e63b-da4d-45ae-8a7e-56d2267db0e5");
            this.mnuFileRecentFiles.Id = 33;
            this.mnuFileRecentFiles.Name = "mnuFileRecentFiles";
            this.mnuFileRecentFiles.ListItemClick += new DevExpress.XtraBars.ListItemClickEventHandler(MnuFileRecentFiles_ListItemClick);
            // 
            // mnuEdit
            // 
            resources.ApplyResources(this.mnuEdit, "mnuEdit");
            this.mnuEdit.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEdit.Id = MAX_RECENT_FILES;
            this.mnuEdit.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditUndo),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditRedo),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditCut, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditCopy),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditCopyImage),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditPaste),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditSelect, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditEditSelected, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditDelete),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditProgramSettings, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditDisplayUnits),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditTemplates),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditBlastProperties, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditBlastOutcomes),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditResourceCostSchema),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditResourceAvailability)});
            this.mnuEdit.Name = "mnuEdit";
            // 
            // mnuEditCopyImage
            // 
            resources.ApplyResources(this.mnuEditCopyImage, "mnuEditCopyImage");
            this.mnuEditCopyImage.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditCopyImage.Id = 43;
            this.mnuEditCopyImage.Name = "mnuEditCopyImage";
            this.mnuEditCopyImage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(mnuEditCopyImage_ItemClick);
            // 
            // mnuEditSelect
            // 
            resources.ApplyResources(this.mnuEditSelect, "mnuEditSelect");
            this.mnuEditSelect.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditSelect.Id = 44;
            this.mnuEditSelect.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditSelectAll),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditSelectNone),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditSelectLike),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditSelectExact),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditSelectInvert)});
            this.mnuEditSelect.Name = "mnuEditSelect";
            // 
            // mnuEditSelectAll
            // 
            resources.ApplyResources(this.mnuEditSelectAll, "mnuEditSelectAll");
            this.mnuEditSelectAll.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditSelectAll.Id = 87;
            this.mnuEditSelectAll.Name = "mnuEditSelectAll";
            this.mnuEditSelectAll.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuEditSelectAll_ItemClick);
            // 
            // mnuEditSelectNone
            // 
            resources.ApplyResources(this.mnuEditSelectNone, "mnuEditSelectNone");
            this.mnuEditSelectNone.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditSelectNone.Id = 88;
            this.mnuEditSelectNone.Name = "mnuEditSelectNone";
            this.mnuEditSelectNone.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuEditSelectNone_ItemClick);
            // 
            // mnuEditSelectLike
            // 
            resources.ApplyResources(this.mnuEditSelectLike, "mnuEditSelectLike");
            this.mnuEditSelectLike.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditSelectLike.Id = 89;
            this.mnuEditSelectLike.Name = "mnuEditSelectLike";
            this.mnuEditSelectLike.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuEditSelectLike_ItemClick);
            // 
            // mnuEditSelectExact
            // 
            resources.ApplyResources(this.mnuEditSelectExact, "mnuEditSelectExact");
            this.mnuEditSelectExact.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditSelectExact.Id = 90;
            this.mnuEditSelectExact.Name = "mnuEditSelectExact";
            this.mnuEditSelectExact.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuEditSelectExact_ItemClick);
            // 
            // mnuEditSelectInvert
            // 
            resources.ApplyResources(this.mnuEditSelectInvert, "mnuEditSelectInvert");
            this.mnuEditSelectInvert.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditSelectInvert.Id = 91;
            this.mnuEditSelectInvert.Name = "mnuEditSelectInvert";
            this.mnuEditSelectInvert.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuEditSelectInvert_ItemClick);
            // 
            // mnuEditEditSelected
            // 
            resources.ApplyResources(this.mnuEditEditSelected, "mnuEditEditSelected");
            this.mnuEditEditSelected.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditEditSelected.Id = 45;
            this.mnuEditEditSelected.ImageOptions.DisabledImageIndex = 49;
            this.mnuEditEditSelected.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditEditSelected.ImageOptions.ImageIndex")));
            this.mnuEditEditSelected.Name = "mnuEditEditSelected";
            this.mnuEditEditSelected.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuEditEditSelected_ItemClick);
            // 
            // mnuEditProgramSettings
            // 
            resources.ApplyResources(this.mnuEditProgramSettings, "mnuEditProgramSettings");
            this.mnuEditProgramSettings.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditProgramSettings.Id = DOCK_PANEL_HEADER_HEIGHT;
            this.mnuEditProgramSettings.ImageOptions.DisabledImageIndex = 55;
            this.mnuEditProgramSettings.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditProgramSettings.ImageOptions.ImageIndex")));
            this.mnuEditProgramSettings.Name = "mnuEditProgramSettings";
            this.mnuEditProgramSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuEditProgramSettings_ItemClick);
            // 
            // mnuEditDisplayUnits
            // 
            resources.ApplyResources(this.mnuEditDisplayUnits, "mnuEditDisplayUnits");
            this.mnuEditDisplayUnits.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditDisplayUnits.Id = 180;
            this.mnuEditDisplayUnits.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditDisplayUnitsMetric),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuEditDisplayUnitsImperial),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuDisplayUnitsImperialFeetAndInches, true)});
            this.mnuEditDisplayUnits.Name = "mnuEditDisplayUnits";
            // 
            // mnuEditDisplayUnitsMetric
            // 
            resources.ApplyResources(this.mnuEditDisplayUnitsMetric, "mnuEditDisplayUnitsMetric");
            this.mnuEditDisplayUnitsMetric.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditDisplayUnitsMetric.GroupIndex = 202;
            this.mnuEditDisplayUnitsMetric.Id = 183;
            this.mnuEditDisplayUnitsMetric.Name = "mnuEditDisplayUnitsMetric";
            // 
            // mnuEditDisplayUnitsImperial
            // 
            resources.ApplyResources(this.mnuEditDisplayUnitsImperial, "mnuEditDisplayUnitsImperial");
            this.mnuEditDisplayUnitsImperial.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditDisplayUnitsImperial.GroupIndex = 202;
            this.mnuEditDisplayUnitsImperial.Id = 184;
            this.mnuEditDisplayUnitsImperial.Name = "mnuEditDisplayUnitsImperial";
            // 
            // mnuDisplayUnitsImperialFeetAndInches
            // 
            resources.ApplyResources(this.mnuDisplayUnitsImperialFeetAndInches, "mnuDisplayUnitsImperialFeetAndInches");
            this.mnuDisplayUnitsImperialFeetAndInches.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuDisplayUnitsImperialFeetAndInches.Id = 185;
            this.mnuDisplayUnitsImperialFeetAndInches.Name = "mnuDisplayUnitsImperialFeetAndInches";
            // 
            // mnuEditTemplates
            // 
            resources.ApplyResources(this.mnuEditTemplates, "mnuEditTemplates");
            this.mnuEditTemplates.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditTemplates.Id = 188;
            this.mnuEditTemplates.Name = "mnuEditTemplates";
            this.mnuEditTemplates.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(mnuEditTemplates_ItemClick);
            // 
            // mnuEditBlastProperties
            // 
            resources.ApplyResources(this.mnuEditBlastProperties, "mnuEditBlastProperties");
            this.mnuEditBlastProperties.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditBlastProperties.Id = 86;
            this.mnuEditBlastProperties.ImageOptions.DisabledImageIndex = 45;
            this.mnuEditBlastProperties.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditBlastProperties.ImageOptions.ImageIndex")));
            this.mnuEditBlastProperties.Name = "mnuEditBlastProperties";
            this.mnuEditBlastProperties.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuEditBlastProperties_ItemClick);
            // 
            // mnuEditBlastOutcomes
            // 
            resources.ApplyResources(this.mnuEditBlastOutcomes, "mnuEditBlastOutcomes");
            this.mnuEditBlastOutcomes.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditBlastOutcomes.Id = 111;
            this.mnuEditBlastOutcomes.ImageOptions.DisabledImageIndex = 102;
            this.mnuEditBlastOutcomes.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditBlastOutcomes.ImageOptions.ImageIndex")));
            this.mnuEditBlastOutcomes.Name = "mnuEditBlastOutcomes";
            this.mnuEditBlastOutcomes.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuEditBlastOutcomes_ItemClick);
            // 
            // mnuEditResourceCostSchema
            // 
            resources.ApplyResources(this.mnuEditResourceCostSchema, "mnuEditResourceCostSchema");
            this.mnuEditResourceCostSchema.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditResourceCostSchema.Id = 155;
            this.mnuEditResourceCostSchema.ImageOptions.DisabledImageIndex = 117;
            this.mnuEditResourceCostSchema.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditResourceCostSchema.ImageOptions.ImageIndex")));
            this.mnuEditResourceCostSchema.Name = "mnuEditResourceCostSchema";
            this.mnuEditResourceCostSchema.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(mnuEditResourceCostSchema_ItemClick);
            // 
            // mnuEditResourceAvailability
            // 
            resources.ApplyResources(this.mnuEditResourceAvailability, "mnuEditResourceAvailability");
            this.mnuEditResourceAvailability.CategoryGuid = new System.Guid("5157cc5f-1720-4649-adff-922ffc0dd462");
            this.mnuEditResourceAvailability.Id = 92;
            this.mnuEditResourceAvailability.ImageOptions.DisabledImageIndex = 91;
            this.mnuEditResourceAvailability.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEditResourceAvailability.ImageOptions.ImageIndex")));
            this.mnuEditResourceAvailability.Name = "mnuEditResourceAvailability";
            this.mnuEditResourceAvailability.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuEditResourceAvailability_ItemClick);
            // 
            // mnuView
            // 
            resources.ApplyResources(this.mnuView, "mnuView");
            this.mnuView.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnuView.Id = 23;
            this.mnuView.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewViewEverything),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewCollarsOnly),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewReverseDrawOrder),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewLayerManager, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewVisibilityManager),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewWindowManager),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewFilterAndSearch),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewRingManager),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewTimingDependency),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewLoggerAssignment),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewPlanViewWindow, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuViewHoleLoading)});
            this.mnuView.Name = "mnuView";
            this.mnuView.Popup += new System.EventHandler(MnuView_Popup);
            // 
            // mnuViewViewEverything
            // 
            resources.ApplyResources(this.mnuViewViewEverything, "mnuViewViewEverything");
            this.mnuViewViewEverything.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnuViewViewEverything.Id = 94;
            this.mnuViewViewEverything.Name = "mnuViewViewEverything";
            this.mnuViewViewEverything.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuViewViewEverything_ItemClick);
            // 
            // mnuViewCollarsOnly
            // 
            resources.ApplyResources(this.mnuViewCollarsOnly, "mnuViewCollarsOnly");
            this.mnuViewCollarsOnly.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnuViewCollarsOnly.Id = 95;
            this.mnuViewCollarsOnly.Name = "mnuViewCollarsOnly";
            this.mnuViewCollarsOnly.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuViewCollarsOnly_ItemClick);
            // 
            // mnuViewReverseDrawOrder
            // 
            resources.ApplyResources(this.mnuViewReverseDrawOrder, "mnuViewReverseDrawOrder");
            this.mnuViewReverseDrawOrder.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnuViewReverseDrawOrder.Id = 102;
            this.mnuViewReverseDrawOrder.Name = "mnuViewReverseDrawOrder";
            // 
            // mnuViewLayerManager
            // 
            resources.ApplyResources(this.mnuViewLayerManager, "mnuViewLayerManager");
            this.mnuViewLayerManager.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnuViewLayerManager.Id = 99;
            this.mnuViewLayerManager.ImageOptions.DisabledImageIndex = 94;
            this.mnuViewLayerManager.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuViewLayerManager.ImageOptions.ImageIndex")));
            this.mnuViewLayerManager.Name = "mnuViewLayerManager";
            this.mnuViewLayerManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuViewLayerManager_ItemClick);
            // 
            // mnuViewVisibilityManager
            // 
            resources.ApplyResources(this.mnuViewVisibilityManager, "mnuViewVisibilityManager");
            this.mnuViewVisibilityManager.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnuViewVisibilityManager.Id = 100;
            this.mnuViewVisibilityManager.ImageOptions.DisabledImageIndex = 96;
            this.mnuViewVisibilityManager.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuViewVisibilityManager.ImageOptions.ImageIndex")));
            this.mnuViewVisibilityManager.Name = "mnuViewVisibilityManager";
            this.mnuViewVisibilityManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuViewVisibilityManager_ItemClick);
            // 
            // mnuViewWindowManager
            // 
            resources.ApplyResources(this.mnuViewWindowManager, "mnuViewWindowManager");
            this.mnuViewWindowManager.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnuViewWindowManager.Id = 101;
            this.mnuViewWindowManager.ImageOptions.DisabledImageIndex = 98;
            this.mnuViewWindowManager.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuViewWindowManager.ImageOptions.ImageIndex")));
            this.mnuViewWindowManager.Name = "mnuViewWindowManager";
            this.mnuViewWindowManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuViewWindowManager_ItemClick);
            // 
            // mnuViewFilterAndSearch
            // 
            resources.ApplyResources(this.mnuViewFilterAndSearch, "mnuViewFilterAndSearch");
            this.mnuViewFilterAndSearch.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnuViewFilterAndSearch.Id = 186;
            this.mnuViewFilterAndSearch.Name = "mnuViewFilterAndSearch";
            this.mnuViewFilterAndSearch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(mnuViewFilterAndSearch_ItemClick);
            // 
            // mnuViewRingManager
            // 
            resources.ApplyResources(this.mnuViewRingManager, "mnuViewRingManager");
            this.mnuViewRingManager.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnuViewRingManager.Id = 109;
            this.mnuViewRingManager.Name = "mnuViewRingManager";
            this.mnuViewRingManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuViewRingManager_ItemClick);
            // 
            // mnuViewTimingDependency
            // 
            resources.ApplyResources(this.mnuViewTimingDependency, "mnuViewTimingDependency");
            this.mnuViewTimingDependency.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnuViewTimingDependency.Id = 141;
            this.mnuViewTimingDependency.Name = "mnuViewTimingDependency";
            this.mnuViewTimingDependency.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuViewTimingDependency_ItemClick);
            // 
            // mnuViewLoggerAssignment
            // 
            resources.ApplyResources(this.mnuViewLoggerAssignment, "mnuViewLoggerAssignment");
            this.mnuViewLoggerAssignment.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnuViewLoggerAssignment.Id = 154;
            this.mnuViewLoggerAssignment.Name = "mnuViewLoggerAssignment";
            this.mnuViewLoggerAssignment.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(mnuViewLoggerAssignment_ItemClick);
            // 
            // mnuViewPlanViewWindow
            // 
            resources.ApplyResources(this.mnuViewPlanViewWindow, "mnuViewPlanViewWindow");
            this.mnuViewPlanViewWindow.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnuViewPlanViewWindow.Id = 207;
            this.mnuViewPlanViewWindow.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuViewPlanViewWindow.ImageOptions.ImageIndex")));
            this.mnuViewPlanViewWindow.Name = "mnuViewPlanViewWindow";
            this.mnuViewPlanViewWindow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(mnuViewPlanViewWindow_ItemClick);
            // 
            // mnuViewHoleLoading
            // 
            resources.ApplyResources(this.mnuViewHoleLoading, "mnuViewHoleLoading");
            this.mnuViewHoleLoading.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnuViewHoleLoading.CloseRadialMenuOnItemClick = true;
            this.mnuViewHoleLoading.Id = 110;
            this.mnuViewHoleLoading.ImageOptions.DisabledImageIndex = 100;
            this.mnuViewHoleLoading.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuViewHoleLoading.ImageOptions.ImageIndex")));
            this.mnuViewHoleLoading.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.L))));
            this.mnuViewHoleLoading.Name = "mnuViewHoleLoading";
            this.mnuViewHoleLoading.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuViewHoleLoading_ItemClick);
            // 
            // mnuCalculations
            // 
            resources.ApplyResources(this.mnuCalculations, "mnuCalculations");
            this.mnuCalculations.CategoryGuid = new System.Guid("b51e1b89-379e-4fa5-bc99-0261cbcdc898");
            this.mnuCalculations.Id = 24;
            this.mnuCalculations.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCalculationsVisualise),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCalculationsTimingEnvelope),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCalculationsQuantities),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCalculationsProjectCosts),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCalculationsTimingDependency),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCalculationsEbsLoggingReport),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuCalculationsEbsFieldReport)});
            this.mnuCalculations.Name = "mnuCalculations";
            // 
            // mnuCalculationsVisualise
            // 
            resources.ApplyResources(this.mnuCalculationsVisualise, "mnuCalculationsVisualise");
            this.mnuCalculationsVisualise.CategoryGuid = new System.Guid("b51e1b89-379e-4fa5-bc99-0261cbcdc898");
            this.mnuCalculationsVisualise.Id = 114;
            this.mnuCalculationsVisualise.ImageOptions.DisabledImageIndex = 109;
            this.mnuCalculationsVisualise.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuCalculationsVisualise.ImageOptions.ImageIndex")));
            this.mnuCalculationsVisualise.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.V))));
            this.mnuCalculationsVisualise.Name = "mnuCalculationsVisualise";
            this.mnuCalculationsVisualise.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuCalculationsVisualise_ItemClick);
            // 
            // mnuCalculationsTimingEnvelope
            // 
            resources.ApplyResources(this.mnuCalculationsTimingEnvelope, "mnuCalculationsTimingEnvelope");
            this.mnuCalculationsTimingEnvelope.CategoryGuid = new System.Guid("b51e1b89-379e-4fa5-bc99-0261cbcdc898");
            this.mnuCalculationsTimingEnvelope.Id = 115;
            this.mnuCalculationsTimingEnvelope.ImageOptions.DisabledImageIndex = 111;
            this.mnuCalculationsTimingEnvelope.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuCalculationsTimingEnvelope.ImageOptions.ImageIndex")));
            this.mnuCalculationsTimingEnvelope.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.T))));
            this.mnuCalculationsTimingEnvelope.Name = "mnuCalculationsTimingEnvelope";
            this.mnuCalculationsTimingEnvelope.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuCalculationsTimingEnvelope_ItemClick);
            // 
            // mnuCalculationsQuantities
            // 
            resources.ApplyResources(this.mnuCalculationsQuantities, "mnuCalculationsQuantities");
            this.mnuCalculationsQuantities.CategoryGuid = new System.Guid("b51e1b89-379e-4fa5-bc99-0261cbcdc898");
            this.mnuCalculationsQuantities.Id = 112;
            this.mnuCalculationsQuantities.ImageOptions.DisabledImageIndex = 105;
            this.mnuCalculationsQuantities.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuCalculationsQuantities.ImageOptions.ImageIndex")));
            this.mnuCalculationsQuantities.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Q))));
            this.mnuCalculationsQuantities.Name = "mnuCalculationsQuantities";
            this.mnuCalculationsQuantities.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuCalculationsQuantities_ItemClick);
            // 
            // mnuCalculationsProjectCosts
            // 
            resources.ApplyResources(this.mnuCalculationsProjectCosts, "mnuCalculationsProjectCosts");
            this.mnuCalculationsProjectCosts.CategoryGuid = new System.Guid("b51e1b89-379e-4fa5-bc99-0261cbcdc898");
            this.mnuCalculationsProjectCosts.Id = 113;
            this.mnuCalculationsProjectCosts.ImageOptions.DisabledImageIndex = 106;
            this.mnuCalculationsProjectCosts.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuCalculationsProjectCosts.ImageOptions.ImageIndex")));
            this.mnuCalculationsProjectCosts.Name = "mnuCalculationsProjectCosts";
            this.mnuCalculationsProjectCosts.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuCalculationsProjectCosts_ItemClick);
            // 
            // mnuCalculationsTimingDependency
            // 
            resources.ApplyResources(this.mnuCalculationsTimingDependency, "mnuCalculationsTimingDependency");
            this.mnuCalculationsTimingDependency.CategoryGuid = new System.Guid("b51e1b89-379e-4fa5-bc99-0261cbcdc898");
            this.mnuCalculationsTimingDependency.Id = 150;
            this.mnuCalculationsTimingDependency.Name = "mnuCalculationsTimingDependency";
            this.mnuCalculationsTimingDependency.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuCalculationsTimingDependency_ItemClick);
            // 
            // mnuCalculationsEbsLoggingReport
            // 
            resources.ApplyResources(this.mnuCalculationsEbsLoggingReport, "mnuCalculationsEbsLoggingReport");
            this.mnuCalculationsEbsLoggingReport.CategoryGuid = new System.Guid("b51e1b89-379e-4fa5-bc99-0261cbcdc898");
            this.mnuCalculationsEbsLoggingReport.Id = 139;
            this.mnuCalculationsEbsLoggingReport.Name = "mnuCalculationsEbsLoggingReport";
            this.mnuCalculationsEbsLoggingReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuCalculationsEbsLoggingReport_ItemClick);
            // 
            // mnuCalculationsEbsFieldReport
            // 
            resources.ApplyResources(this.mnuCalculationsEbsFieldReport, "mnuCalculationsEbsFieldReport");
            this.mnuCalculationsEbsFieldReport.CategoryGuid = new System.Guid("b51e1b89-379e-4fa5-bc99-0261cbcdc898");
            this.mnuCalculationsEbsFieldReport.Id = 140;
            this.mnuCalculationsEbsFieldReport.ImageOptions.DisabledImageIndex = 112;
            this.mnuCalculationsEbsFieldReport.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuCalculationsEbsFieldReport.ImageOptions.ImageIndex")));
            this.mnuCalculationsEbsFieldReport.Name = "mnuCalculationsEbsFieldReport";
            this.mnuCalculationsEbsFieldReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuCalculationsEbsFieldReport_ItemClick);
            // 
            // mnuTools
            // 
            resources.ApplyResources(this.mnuTools, "mnuTools");
            this.mnuTools.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuTools.Id = 75;
            this.mnuTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsAutoLoading),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvert),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsEbs),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsHoles),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsProducts),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsGeneralFunctions),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsTies),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsReportDesigner, true)});
            this.mnuTools.Name = "mnuTools";
            // 
            // mnuToolsAutoLoading
            // 
            resources.ApplyResources(this.mnuToolsAutoLoading, "mnuToolsAutoLoading");
            this.mnuToolsAutoLoading.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsAutoLoading.Id = 76;
            this.mnuToolsAutoLoading.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsAutoLoadingApply),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsAutoLoadingEdit),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsAutoLoadingClear)});
            this.mnuToolsAutoLoading.Name = "mnuToolsAutoLoading";
            // 
            // mnuToolsAutoLoadingApply
            // 
            resources.ApplyResources(this.mnuToolsAutoLoadingApply, "mnuToolsAutoLoadingApply");
            this.mnuToolsAutoLoadingApply.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsAutoLoadingApply.Id = 77;
            this.mnuToolsAutoLoadingApply.Name = "mnuToolsAutoLoadingApply";
            this.mnuToolsAutoLoadingApply.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuToolsAutoLoadingApply_ItemClick);
            // 
            // mnuToolsAutoLoadingEdit
            // 
            resources.ApplyResources(this.mnuToolsAutoLoadingEdit, "mnuToolsAutoLoadingEdit");
            this.mnuToolsAutoLoadingEdit.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsAutoLoadingEdit.Id = 73;
            this.mnuToolsAutoLoadingEdit.ImageOptions.DisabledImageIndex = 85;
            this.mnuToolsAutoLoadingEdit.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuToolsAutoLoadingEdit.ImageOptions.ImageIndex")));
            this.mnuToolsAutoLoadingEdit.Name = "mnuToolsAutoLoadingEdit";
            this.mnuToolsAutoLoadingEdit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuToolsAutoLoadingEdit_ItemClick);
            // 
            // mnuToolsAutoLoadingClear
            // 
            resources.ApplyResources(this.mnuToolsAutoLoadingClear, "mnuToolsAutoLoadingClear");
            this.mnuToolsAutoLoadingClear.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsAutoLoadingClear.Id = 78;
            this.mnuToolsAutoLoadingClear.Name = "mnuToolsAutoLoadingClear";
            this.mnuToolsAutoLoadingClear.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuToolsAutoLoadingClear_ItemClick);
            // 
            // mnuToolsConvert
            // 
            resources.ApplyResources(this.mnuToolsConvert, "mnuToolsConvert");
            this.mnuToolsConvert.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsConvert.Id = 103;
            this.mnuToolsConvert.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvertSelectedToPoints),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvertSelectedToGroupOfPoints),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvertSelectedToPolyline),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvertSelectedToPolygon),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvertCompositeToPolyline),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvertPolylinesToComposite),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvertSelectedDummyHolesToHoles, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvertHolesToDummyHoles),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvertHolesToPolylines),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvertCirclesToPolygons, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvertPolygonsToPolylines),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvertPolylinesToPolygons),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsConvertLineToHole, true)});
            this.mnuToolsConvert.Name = "mnuToolsConvert";
            // 
            // mnuToolsConvertSelectedToPoints
            // 
            resources.ApplyResources(this.mnuToolsConvertSelectedToPoints, "mnuToolsConvertSelectedToPoints");
            this.mnuToolsConvertSelectedToPoints.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsConvertSelectedToPoints.Id = 116;
            this.mnuToolsConvertSelectedToPoints.Name = "mnuToolsConvertSelectedToPoints";
            this.mnuToolsConvertSelectedToPoints.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuToolsConvertSelectedToPoints_ItemClick);
            // 
            // mnuToolsConvertSelectedToGroupOfPoints
            // 
            resources.ApplyResources(this.mnuToolsConvertSelectedToGroupOfPoints, "mnuToolsConvertSelectedToGroupOfPoints");
            this.mnuToolsConvertSelectedToGroupOfPoints.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsConvertSelectedToGroupOfPoints.Id = 117;
            this.mnuToolsConvertSelectedToGroupOfPoints.Name = "mnuToolsConvertSelectedToGroupOfPoints";
            this.mnuToolsConvertSelectedToGroupOfPoints.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuToolsConvertSelectedToGroupOfPoints_ItemClick);
            // 
            // mnuToolsConvertSelectedToPolyline
            // 
            resources.ApplyResources(this.mnuToolsConvertSelectedToPolyline, "mnuToolsConvertSelectedToPolyline");
            this.mnuToolsConvertSelectedToPolyline.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsConvertSelectedToPolyline.Id = 118;
            this.mnuToolsConvertSelectedToPolyline.Name = "mnuToolsConvertSelectedToPolyline";
            this.mnuToolsConvertSelectedToPolyline.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuToolsConvertSelectedToPolyline_ItemClick);
            // 
            // mnuToolsConvertSelectedToPolygon
            // 
            resources.ApplyResources(this.mnuToolsConvertSelectedToPolygon, "mnuToolsConvertSelectedToPolygon");
            this.mnuToolsConvertSelectedToPolygon.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsConvertSelectedToPolygon.Id = 119;
            this.mnuToolsConvertSelectedToPolygon.Name = "mnuToolsConvertSelectedToPolygon";
            this.mnuToolsConvertSelectedToPolygon.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuToolsConvertSelectedToPolygon_ItemClick);
            // 
            // mnuToolsConvertCompositeToPolyline
            // 
            resources.ApplyResources(this.mnuToolsConvertCompositeToPolyline, "mnuToolsConvertCompositeToPolyline");
            this.mnuToolsConvertCompositeToPolyline.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsConvertCompositeToPolyline.Id = 198;
            this.mnuToolsConvertCompositeToPolyline.Name = "mnuToolsConvertCompositeToPolyline";
            this.mnuToolsConvertCompositeToPolyline.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(mnuToolsConvertCompositeToPolyline_ItemClick);
            // 
            // mnuToolsConvertPolylinesToComposite
            // 
            resources.ApplyResources(this.mnuToolsConvertPolylinesToComposite, "mnuToolsConvertPolylinesToComposite");
            this.mnuToolsConvertPolylinesToComposite.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsConvertPolylinesToComposite.Id = 199;
            this.mnuToolsConvertPolylinesToComposite.Name = "mnuToolsConvertPolylinesToComposite";
            this.mnuToolsConvertPolylinesToComposite.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(mnuToolsConvertPolylinesToComposite_ItemClick);
            // 
            // mnuToolsConvertSelectedDummyHolesToHoles
            // 
            resources.ApplyResources(this.mnuToolsConvertSelectedDummyHolesToHoles, "mnuToolsConvertSelectedDummyHolesToHoles");
            this.mnuToolsConvertSelectedDummyHolesToHoles.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsConvertSelectedDummyHolesToHoles.Id = 120;
            this.mnuToolsConvertSelectedDummyHolesToHoles.Name = "mnuToolsConvertSelectedDummyHolesToHoles";
            this.mnuToolsConvertSelectedDummyHolesToHoles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuToolsConvertSelectedDummyHolesToHoles_ItemClick);
            // 
            // mnuToolsConvertHolesToDummyHoles
            // 
            resources.ApplyResources(this.mnuToolsConvertHolesToDummyHoles, "mnuToolsConvertHolesToDummyHoles");
            this.mnuToolsConvertHolesToDummyHoles.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsConvertHolesToDummyHoles.Id = 121;
            this.mnuToolsConvertHolesToDummyHoles.Name = "mnuToolsConvertHolesToDummyHoles";
            this.mnuToolsConvertHolesToDummyHoles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuToolsConvertHolesToDummyHoles_ItemClick);
            // 
            // mnuToolsConvertHolesToPolylines
            // 
            resources.ApplyResources(this.mnuToolsConvertHolesToPolylines, "mnuToolsConvertHolesToPolylines");
            this.mnuToolsConvertHolesToPolylines.Id = 202;
            this.mnuToolsConvertHolesToPolylines.Name = "mnuToolsConvertHolesToPolylines";
            this.mnuToolsConvertHolesToPolylines.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(mnuToolsConvertHolesToPolylines_ItemClick);
            // 
            // mnuToolsConvertCirclesToPolygons
            // 
            resources.ApplyResources(this.mnuToolsConvertCirclesToPolygons, "mnuToolsConvertCirclesToPolygons");
            this.mnuToolsConvertCirclesToPolygons.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsConvertCirclesToPolygons.Id = 122;
            this.mnuToolsConvertCirclesToPolygons.Name = "mnuToolsConvertCirclesToPolygons";
            this.mnuToolsConvertCirclesToPolygons.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuToolsConvertCirclesToPolygons_ItemClick);
            // 
            // mnuToolsConvertPolygonsToPolylines
            // 
            resources.ApplyResources(this.mnuToolsConvertPolygonsToPolylines, "mnuToolsConvertPolygonsToPolylines");
            this.mnuToolsConvertPolygonsToPolylines.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsConvertPolygonsToPolylines.Id = 123;
            this.mnuToolsConvertPolygonsToPolylines.Name = "mnuToolsConvertPolygonsToPolylines";
            this.mnuToolsConvertPolygonsToPolylines.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuToolsConvertPolygonsToPolylines_ItemClick);
            // 
            // mnuToolsConvertPolylinesToPolygons
            // 
            resources.ApplyResources(this.mnuToolsConvertPolylinesToPolygons, "mnuToolsConvertPolylinesToPolygons");
            this.mnuToolsConvertPolylinesToPolygons.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsConvertPolylinesToPolygons.Id = 124;
            this.mnuToolsConvertPolylinesToPolygons.Name = "mnuToolsConvertPolylinesToPolygons";
            this.mnuToolsConvertPolylinesToPolygons.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MnuToolsConvertPolylinesToPolygons_ItemClick);
            // 
            // mnuToolsConvertLineToHole
            // 
            resources.ApplyResources(this.mnuToolsConvertLineToHole, "mnuToolsConvertLineToHole");
            this.mnuToolsConvertLineToHole.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsConvertLineToHole.Id = 107;
            this.mnuToolsConvertLineToHole.Name = "mnuToolsConvertLineToHole";
            this.mnuToolsConvertLineToHole.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(MenuToolsConvertLineToHole_ItemClick);
            // 
            // mnuToolsEbs
            // 
            resources.ApplyResources(this.mnuToolsEbs, "mnuToolsEbs");
            this.mnuToolsEbs.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsEbs.Id = 125;
            this.mnuToolsEbs.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsEbsAddSubtractTimes),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsEbsAdjustIntervals),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsEbsAddEbsDetonator),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsEbsDeprogramEbs),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsEbsFindIkonId),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsEbsRemoveTiming),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsEbsFindHolesInTimeWindow),
            new DevExpress.XtraBars.LinkPersistInfo(this.mnuToolsEbsPreferences, true)});
            this.mnuToolsEbs.Name = "mnuToolsEbs";
            // 
            // mnuToolsEbsAddSubtractTimes
            // 
            resources.ApplyResources(this.mnuToolsEbsAddSubtractTimes, "mnuToolsEbsAddSubtractTimes");
            this.mnuToolsEbsAddSubtractTimes.CategoryGuid = new System.Guid("773d533f-86cf-49d8-94f1-5f0fb08797e5");
            this.mnuToolsEbsAddSubtractTimes.Id = 156;
            this.mnuToolsEbsAddSubtractTimes.Name = "mnuToolsEbsAddSubtractTimes";
            this.mnuToolsEbsAddSubtractTimes.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(mnuToolsEbsAddSubtractTimes_ItemClick);
            // 
            // mnuToolsEbsAdjustIntervals
            // 
            resources.ApplyResources(this.mnuToolsEbsAdjustIntervals, "mnuToolsEbsAdjustIntervals");
            this.mnuToolsEbsAdjustIntervals.CategoryGuid = new System.Guid("773d533f-86cf-49d8-94f1-5f0fb08797e5");
            this.mnuToolsEbsAdjustIntervals.Id = 157;
            this.mnuToolsEbsAdjustIntervals.Name = "mnuToolsEbsAdjustIntervals";
            this.mnuToolsEbsAdjustIntervals.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(mnuToolsEbsAdjustIntervals_ItemClick);
            // 
            // mnuToolsEbsAddEbsDetonator
            // 
            resources.ApplyResources(this.mnuToolsEbsAddEbsDetonator, "mnuToolsEbsAddEbsDetonator");
            this.mnuToolsEbsAddEbsDetonator.CategoryGuid = new System.Guid("773d533f-86cf-49d8-94f1-5f0fb08797e5");
            this.mnuToolsEbsAddEbsDetonator.Id = 164;
            this.mnuToolsEbsAddEbsDetonator.Name = "mnuToolsEbsAddEbsDetonator";
            this.mnuToolsEbsAddEbsDetonator.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(mnuToolsEbsAddEbsDetonator_ItemClick);
            // 
            // mnuToolsEbsDeprogramEbs
            // 
            resources.ApplyResources(this.mnuToolsEbsDeprogramEbs, "mnuToolsEbsDeprogramEbs");
            this.mnuToolsEbsDeprogramEbs.CategoryGuid = new System.Guid("773d533f-86cf-49d8-94f1-5f0fb08797e5");
            this.mnuToolsEbsDeprogramEbs.Id = 159;
            this.mnuToolsEbsDeprogramEbs.Name = "mnuToolsEbsDeprogramEbs";
            this.mnuToolsEbsDeprogramEbs.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(mnuToolsEbsDeprogramEbs_ItemClick);
            // 
            // mnuToolsEbsFindIkonId
            // 
            resources.ApplyResources(this.mnuToolsEbsFindIkonId, "mnuToolsEbsFindIkonId");
            this.mnuToolsEbsFindIkonId.CategoryGuid = new System.Guid("773d533f-86cf-49d8-94f1-5f0fb08797e5");
            this.mnuToolsEbsFindIkonId.Id = 160;
            this.mnuToolsEbsFindIkonId.Name = "mnuToolsEbsFindIkonId";
            this.mnuToolsEbsFindIkonId.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(mnuToolsEbsFindIkonId_ItemClick);
            // 
            // mnuToolsEbsRemoveTiming
            // 
            resources.ApplyResources(this.mnuToolsEbsRemoveTiming, "mnuToolsEbsRemoveTiming");
            this.mnuToolsEbsRemoveTiming.CategoryGuid = new System.Guid("773d533f-86cf-49d8-94f1-5f0fb08797e5");
            this.mnuToolsEbsRemoveTiming.Id = 162;
        }
    }
}
