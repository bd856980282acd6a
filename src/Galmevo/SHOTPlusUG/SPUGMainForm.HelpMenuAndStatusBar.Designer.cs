using Calnoza.WinForms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Galmevo.SHOTPlusUG.Properties;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galmevo.SHOTPlusUG
{
    public partial class SPUGMainForm : XtraForm, ISynchronizeInvoke, INotifyObserver
    {
        #region Methods

        #region Component Designer generated code

        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SPUGMainForm));
            this.mnuToolsEbsRemoveTiming.Name = "mnuToolsEbsRemoveTiming";
            this.mnuToolsEbsRemoveTiming.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsEbsRemoveTiming_ItemClick);
            resources.ApplyResources(this.mnuToolsEbsFindHolesInTimeWindow, "mnuToolsEbsFindHolesInTimeWindow");
            this.mnuToolsEbsFindHolesInTimeWindow.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsEbsFindHolesInTimeWindow.Id = 205;
            this.mnuToolsEbsFindHolesInTimeWindow.Name = "mnuToolsEbsFindHolesInTimeWindow";
            this.mnuToolsEbsFindHolesInTimeWindow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsEbsFindHolesInTimeWindow_ItemClick);
            resources.ApplyResources(this.mnuToolsEbsPreferences, "mnuToolsEbsPreferences");
            this.mnuToolsEbsPreferences.CategoryGuid = new System.Guid("773d533f-86cf-49d8-94f1-5f0fb08797e5");
            this.mnuToolsEbsPreferences.Id = 163;
            this.mnuToolsEbsPreferences.Name = "mnuToolsEbsPreferences";
            this.mnuToolsEbsPreferences.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsEbsPreferences_ItemClick);
            resources.ApplyResources(this.mnuToolsHoles, "mnuToolsHoles");
            this.mnuToolsHoles.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsHoles.Id = 104;
            this.mnuToolsHoles.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.mnuToolsHolesMakeRingFromSelected),
            new LinkPersistInfo(this.barButtonItem1),
            new LinkPersistInfo(this.mnuToolsHolesAddSelectedHolesToRing),
            new LinkPersistInfo(this.mnuToolsHolesReverseHoles),
            new LinkPersistInfo(this.mnuToolsHolesEmpty),
            new LinkPersistInfo(this.mnuToolsHolesRemoveTiming),
            new LinkPersistInfo(this.mnuToolsHolesEditLoading),
            new LinkPersistInfo(this.mnuToolsFindEmptyHole),
            new LinkPersistInfo(this.mnuToolsHolesFindMisfire)});
            this.mnuToolsHoles.Name = "mnuToolsHoles";
            resources.ApplyResources(this.mnuToolsHolesMakeRingFromSelected, "mnuToolsHolesMakeRingFromSelected");
            this.mnuToolsHolesMakeRingFromSelected.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsHolesMakeRingFromSelected.Id = 106;
            this.mnuToolsHolesMakeRingFromSelected.Name = "mnuToolsHolesMakeRingFromSelected";
            this.mnuToolsHolesMakeRingFromSelected.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MenuToolsHolesMakeRingFromSelected_ItemClick);
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 175;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MenuToolsHolesMakePlaneFromSelected_ItemClick);
            resources.ApplyResources(this.mnuToolsHolesAddSelectedHolesToRing, "mnuToolsHolesAddSelectedHolesToRing");
            this.mnuToolsHolesAddSelectedHolesToRing.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsHolesAddSelectedHolesToRing.Id = 151;
            this.mnuToolsHolesAddSelectedHolesToRing.Name = "mnuToolsHolesAddSelectedHolesToRing";
            this.mnuToolsHolesAddSelectedHolesToRing.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuToolsHolesAddSelectedHolesToRing_ItemClick);
            resources.ApplyResources(this.mnuToolsHolesReverseHoles, "mnuToolsHolesReverseHoles");
            this.mnuToolsHolesReverseHoles.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsHolesReverseHoles.Id = 108;
            this.mnuToolsHolesReverseHoles.Name = "mnuToolsHolesReverseHoles";
            this.mnuToolsHolesReverseHoles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MenuToolsHolesReverseHoles_ItemClick);
            resources.ApplyResources(this.mnuToolsHolesEmpty, "mnuToolsHolesEmpty");
            this.mnuToolsHolesEmpty.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsHolesEmpty.Id = 144;
            this.mnuToolsHolesEmpty.Name = "mnuToolsHolesEmpty";
            this.mnuToolsHolesEmpty.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuToolsHolesEmpty_ItemClick);
            resources.ApplyResources(this.mnuToolsHolesRemoveTiming, "mnuToolsHolesRemoveTiming");
            this.mnuToolsHolesRemoveTiming.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsHolesRemoveTiming.Id = 145;
            this.mnuToolsHolesRemoveTiming.Name = "mnuToolsHolesRemoveTiming";
            this.mnuToolsHolesRemoveTiming.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuToolsHolesRemoveTiming_ItemClick);
            resources.ApplyResources(this.mnuToolsHolesEditLoading, "mnuToolsHolesEditLoading");
            this.mnuToolsHolesEditLoading.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsHolesEditLoading.Id = 146;
            this.mnuToolsHolesEditLoading.Name = "mnuToolsHolesEditLoading";
            this.mnuToolsHolesEditLoading.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuToolsHolesEditLoading_ItemClick);
            resources.ApplyResources(this.mnuToolsFindEmptyHole, "mnuToolsFindEmptyHole");
            this.mnuToolsFindEmptyHole.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsFindEmptyHole.Id = 147;
            this.mnuToolsFindEmptyHole.Name = "mnuToolsFindEmptyHole";
            this.mnuToolsFindEmptyHole.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuToolsFindEmptyHole_ItemClick);
            resources.ApplyResources(this.mnuToolsHolesFindMisfire, "mnuToolsHolesFindMisfire");
            this.mnuToolsHolesFindMisfire.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsHolesFindMisfire.Id = 148;
            this.mnuToolsHolesFindMisfire.Name = "mnuToolsHolesFindMisfire";
            this.mnuToolsHolesFindMisfire.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuToolsHolesFindMisfire_ItemClick);
            resources.ApplyResources(this.mnuToolsProducts, "mnuToolsProducts");
            this.mnuToolsProducts.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsProducts.Id = 126;
            this.mnuToolsProducts.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.mnuToolsProductsReadFreshData),
            new LinkPersistInfo(this.mnuToolsProductsRefreshAvailable)});
            this.mnuToolsProducts.Name = "mnuToolsProducts";
            resources.ApplyResources(this.mnuToolsProductsReadFreshData, "mnuToolsProductsReadFreshData");
            this.mnuToolsProductsReadFreshData.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsProductsReadFreshData.Id = 127;
            this.mnuToolsProductsReadFreshData.Name = "mnuToolsProductsReadFreshData";
            this.mnuToolsProductsReadFreshData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuToolsProductsReadFreshData_ItemClick);
            resources.ApplyResources(this.mnuToolsProductsRefreshAvailable, "mnuToolsProductsRefreshAvailable");
            this.mnuToolsProductsRefreshAvailable.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsProductsRefreshAvailable.Id = 128;
            this.mnuToolsProductsRefreshAvailable.Name = "mnuToolsProductsRefreshAvailable";
            this.mnuToolsProductsRefreshAvailable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuToolsProductsRefreshAvailable_ItemClick);
            resources.ApplyResources(this.mnuToolsGeneralFunctions, "mnuToolsGeneralFunctions");
            this.mnuToolsGeneralFunctions.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsGeneralFunctions.Id = 129;
            this.mnuToolsGeneralFunctions.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.mnuToolsGeneralClipPolylines),
            new LinkPersistInfo(this.mnuToolsGeneralCreateCentreOfMass),
            new LinkPersistInfo(this.mnuToolsGeneralExpandPolygon),
            new LinkPersistInfo(this.mnuToolsGeneralMoveCopyEntities)});
            this.mnuToolsGeneralFunctions.Name = "mnuToolsGeneralFunctions";
            resources.ApplyResources(this.mnuToolsGeneralClipPolylines, "mnuToolsGeneralClipPolylines");
            this.mnuToolsGeneralClipPolylines.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsGeneralClipPolylines.Id = 130;
            this.mnuToolsGeneralClipPolylines.Name = "mnuToolsGeneralClipPolylines";
            resources.ApplyResources(this.mnuToolsGeneralCreateCentreOfMass, "mnuToolsGeneralCreateCentreOfMass");
            this.mnuToolsGeneralCreateCentreOfMass.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsGeneralCreateCentreOfMass.Id = 131;
            this.mnuToolsGeneralCreateCentreOfMass.Name = "mnuToolsGeneralCreateCentreOfMass";
            this.mnuToolsGeneralCreateCentreOfMass.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuToolsGeneralCreateCentreOfMass_ItemClick);
            resources.ApplyResources(this.mnuToolsGeneralExpandPolygon, "mnuToolsGeneralExpandPolygon");
            this.mnuToolsGeneralExpandPolygon.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsGeneralExpandPolygon.Id = 132;
            this.mnuToolsGeneralExpandPolygon.Name = "mnuToolsGeneralExpandPolygon";
            this.mnuToolsGeneralExpandPolygon.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuToolsGeneralExpandPolygon_ItemClick);
            resources.ApplyResources(this.mnuToolsGeneralMoveCopyEntities, "mnuToolsGeneralMoveCopyEntities");
            this.mnuToolsGeneralMoveCopyEntities.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsGeneralMoveCopyEntities.Id = 133;
            this.mnuToolsGeneralMoveCopyEntities.Name = "mnuToolsGeneralMoveCopyEntities";
            this.mnuToolsGeneralMoveCopyEntities.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuToolsGeneralMoveCopyEntities_ItemClick);
            resources.ApplyResources(this.mnuToolsTies, "mnuToolsTies");
            this.mnuToolsTies.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsTies.Id = 134;
            this.mnuToolsTies.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.mnuToolsTiesShowPalette),
            new LinkPersistInfo(this.mnuToolsTiesFlipSelectedTies),
            new LinkPersistInfo(this.mnuToolsTiesDeleteTieup)});
            this.mnuToolsTies.Name = "mnuToolsTies";
            resources.ApplyResources(this.mnuToolsTiesShowPalette, "mnuToolsTiesShowPalette");
            this.mnuToolsTiesShowPalette.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsTiesShowPalette.Id = 136;
            this.mnuToolsTiesShowPalette.Name = "mnuToolsTiesShowPalette";
            this.mnuToolsTiesShowPalette.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuToolsTiesShowPalette_ItemClick);
            resources.ApplyResources(this.mnuToolsTiesFlipSelectedTies, "mnuToolsTiesFlipSelectedTies");
            this.mnuToolsTiesFlipSelectedTies.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsTiesFlipSelectedTies.Id = 137;
            this.mnuToolsTiesFlipSelectedTies.Name = "mnuToolsTiesFlipSelectedTies";
            this.mnuToolsTiesFlipSelectedTies.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuToolsTiesFlipSelectedTies_ItemClick);
            resources.ApplyResources(this.mnuToolsTiesDeleteTieup, "mnuToolsTiesDeleteTieup");
            this.mnuToolsTiesDeleteTieup.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsTiesDeleteTieup.Id = 138;
            this.mnuToolsTiesDeleteTieup.Name = "mnuToolsTiesDeleteTieup";
            this.mnuToolsTiesDeleteTieup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuToolsTiesDeleteTieup_ItemClick);
            resources.ApplyResources(this.mnuToolsReportDesigner, "mnuToolsReportDesigner");
            this.mnuToolsReportDesigner.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuToolsReportDesigner.Id = 135;
            this.mnuToolsReportDesigner.Name = "mnuToolsReportDesigner";
            this.mnuToolsReportDesigner.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuToolsReportDesigner_ItemClick);
            resources.ApplyResources(this.mnuHelp, "mnuHelp");
            this.mnuHelp.CategoryGuid = new System.Guid("0b2a846e-ffc3-451a-861d-2f27f0ffe065");
            this.mnuHelp.Id = 14;
            this.mnuHelp.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.mnuHelpContents),
            new LinkPersistInfo(this.mnuHelpAbout),
            new LinkPersistInfo(this.mnuHelpRevisions, true),
            new LinkPersistInfo(this.mnuHelpCheckForUpdates),
            new LinkPersistInfo(this.mnuHelpRequestBlastIqLicence),
            new LinkPersistInfo(this.mnuHelpActivation),
            new LinkPersistInfo(this.mnuHelpManageProductKeys),
            new LinkPersistInfo(this.mnuHelpLogfile, true),
            new LinkPersistInfo(this.mnuHelpOpenGLConsole, true),
            new LinkPersistInfo(this.mnuHelpCheckFormsTranslation),
            new LinkPersistInfo(this.mnuHelpTestMethod),
            new LinkPersistInfo(this.mnuHelpRestoreUILayout, true),
            new LinkPersistInfo(this.mnuHelpCheckFormsTranslation),
            new LinkPersistInfo(this.mnuHelpSendEmailSupport)});
            this.mnuHelp.Name = "mnuHelp";
            resources.ApplyResources(this.mnuHelpContents, "mnuHelpContents");
            this.mnuHelpContents.CategoryGuid = new System.Guid("0b2a846e-ffc3-451a-861d-2f27f0ffe065");
            this.mnuHelpContents.Id = 16;
            this.mnuHelpContents.Name = "mnuHelpContents";
            this.mnuHelpContents.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuHelpContents_ItemClick);
            resources.ApplyResources(this.mnuHelpAbout, "mnuHelpAbout");
            this.mnuHelpAbout.CategoryGuid = new System.Guid("0b2a846e-ffc3-451a-861d-2f27f0ffe065");
            this.mnuHelpAbout.Id = 15;
            this.mnuHelpAbout.Name = "mnuHelpAbout";
            this.mnuHelpAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuHelpAbout_ItemClick);
            resources.ApplyResources(this.mnuHelpRevisions, "mnuHelpRevisions");
            this.mnuHelpRevisions.CategoryGuid = new System.Guid("0b2a846e-ffc3-451a-861d-2f27f0ffe065");
            this.mnuHelpRevisions.Id = 25;
            this.mnuHelpRevisions.Name = "mnuHelpRevisions";
            this.mnuHelpRevisions.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuHelpRevisions_ItemClick);
            resources.ApplyResources(this.mnuHelpCheckForUpdates, "mnuHelpCheckForUpdates");
            this.mnuHelpCheckForUpdates.CategoryGuid = new System.Guid("0b2a846e-ffc3-451a-861d-2f27f0ffe065");
            this.mnuHelpCheckForUpdates.Id = 153;
            this.mnuHelpCheckForUpdates.Name = "mnuHelpCheckForUpdates";
            this.mnuHelpCheckForUpdates.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelpCheckForUpdates_ItemClick);
            resources.ApplyResources(this.mnuHelpRequestBlastIqLicence, "mnuHelpRequestBlastIqLicence");
            this.mnuHelpRequestBlastIqLicence.CategoryGuid = new System.Guid("0b2a846e-ffc3-451a-861d-2f27f0ffe065");
            this.mnuHelpRequestBlastIqLicence.Id = 211;
            this.mnuHelpRequestBlastIqLicence.Name = "mnuHelpRequestBlastIqLicence";
            this.mnuHelpRequestBlastIqLicence.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelpRequestBlastIqLicence_ItemClick);
            resources.ApplyResources(this.mnuHelpActivation, "mnuHelpActivation");
            this.mnuHelpActivation.CategoryGuid = new System.Guid("0b2a846e-ffc3-451a-861d-2f27f0ffe065");
            this.mnuHelpActivation.Id = 26;
            this.mnuHelpActivation.Name = "mnuHelpActivation";
            this.mnuHelpActivation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuHelpActivation_ItemClick);
            resources.ApplyResources(this.mnuHelpManageProductKeys, "mnuHelpManageProductKeys");
            this.mnuHelpManageProductKeys.CategoryGuid = new System.Guid("0b2a846e-ffc3-451a-861d-2f27f0ffe065");
            this.mnuHelpManageProductKeys.Id = 152;
            this.mnuHelpManageProductKeys.Name = "mnuHelpManageProductKeys";
            this.mnuHelpManageProductKeys.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuHelpManageProductKeys_ItemClick);
            resources.ApplyResources(this.mnuHelpLogfile, "mnuHelpLogfile");
            this.mnuHelpLogfile.CategoryGuid = new System.Guid("0b2a846e-ffc3-451a-861d-2f27f0ffe065");
            this.mnuHelpLogfile.Id = 17;
            this.mnuHelpLogfile.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.mnuHelpLogfileDebug),
            new LinkPersistInfo(this.mnuHelpLogfileFind, true),
            new LinkPersistInfo(this.mnuHelpLogfileOpen),
            new LinkPersistInfo(this.mnuHelpLogfileSessionLog)});
            this.mnuHelpLogfile.Name = "mnuHelpLogfile";
            this.mnuHelpLogfile.Popup += new System.EventHandler(this.MnuHelpLogfile_Popup);
            resources.ApplyResources(this.mnuHelpLogfileDebug, "mnuHelpLogfileDebug");
            this.mnuHelpLogfileDebug.CategoryGuid = new System.Guid("0b2a846e-ffc3-451a-861d-2f27f0ffe065");
            this.mnuHelpLogfileDebug.Id = 20;
            this.mnuHelpLogfileDebug.Name = "mnuHelpLogfileDebug";
            this.mnuHelpLogfileDebug.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuHelpLogfileDebug_ItemClick);
            resources.ApplyResources(this.mnuHelpLogfileFind, "mnuHelpLogfileFind");
            this.mnuHelpLogfileFind.CategoryGuid = new System.Guid("0b2a846e-ffc3-451a-861d-2f27f0ffe065");
            this.mnuHelpLogfileFind.Id = 18;
            this.mnuHelpLogfileFind.Name = "mnuHelpLogfileFind";
            this.mnuHelpLogfileFind.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuHelpLogfileFind_ItemClick);
            resources.ApplyResources(this.mnuHelpLogfileOpen, "mnuHelpLogfileOpen");
            this.mnuHelpLogfileOpen.CategoryGuid = new System.Guid("0b2a846e-ffc3-451a-861d-2f27f0ffe065");
            this.mnuHelpLogfileOpen.Id = 19;
            this.mnuHelpLogfileOpen.Name = "mnuHelpLogfileOpen";
            this.mnuHelpLogfileOpen.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuHelpLogfileOpen_ItemClick);
            resources.ApplyResources(this.mnuHelpLogfileSessionLog, "mnuHelpLogfileSessionLog");
            this.mnuHelpLogfileSessionLog.CategoryGuid = new System.Guid("0b2a846e-ffc3-451a-861d-2f27f0ffe065");
            this.mnuHelpLogfileSessionLog.Id = 27;
            this.mnuHelpLogfileSessionLog.Name = "mnuHelpLogfileSessionLog";
            this.mnuHelpLogfileSessionLog.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuHelpLogfileSessionLog_ItemClick);
            resources.ApplyResources(this.mnuHelpOpenGLConsole, "mnuHelpOpenGLConsole");
            this.mnuHelpOpenGLConsole.CategoryGuid = new System.Guid("0b2a846e-ffc3-451a-861d-2f27f0ffe065");
            this.mnuHelpOpenGLConsole.Id = 22;
            this.mnuHelpOpenGLConsole.Name = "mnuHelpOpenGLConsole";
            this.mnuHelpOpenGLConsole.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuHelpOpenGLTestConsole_ItemClick);
            resources.ApplyResources(this.mnuHelpCheckFormsTranslation, "mnuHelpCheckFormsTranslation");
            this.mnuHelpCheckFormsTranslation.CategoryGuid = new System.Guid("0b2a846e-ffc3-451a-861d-2f27f0ffe065");
            this.mnuHelpCheckFormsTranslation.Id = 30;
            this.mnuHelpCheckFormsTranslation.Name = "mnuHelpCheckFormsTranslation";
            this.mnuHelpCheckFormsTranslation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuHelpCheckFormsTranslation_ItemClick);
            resources.ApplyResources(this.mnuHelpTestMethod, "mnuHelpTestMethod");
            this.mnuHelpTestMethod.CategoryGuid = new System.Guid("0b2a846e-ffc3-451a-861d-2f27f0ffe065");
            this.mnuHelpTestMethod.Id = 142;
            this.mnuHelpTestMethod.Name = "mnuHelpTestMethod";
            this.mnuHelpTestMethod.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuHelpTestMethod_ItemClick);
            resources.ApplyResources(this.mnuHelpRestoreUILayout, "mnuHelpRestoreUILayout");
            this.mnuHelpRestoreUILayout.CategoryGuid = new System.Guid("0b2a846e-ffc3-451a-861d-2f27f0ffe065");
            this.mnuHelpRestoreUILayout.Id = 28;
            this.mnuHelpRestoreUILayout.Name = "mnuHelpRestoreUILayout";
            this.mnuHelpRestoreUILayout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuHelpRestoreUILayout_ItemClick);
            resources.ApplyResources(this.mnuHelpSendEmailSupport, "mnuHelpSendEmailSupport");
            this.mnuHelpSendEmailSupport.CategoryGuid = new System.Guid("0b2a846e-ffc3-451a-861d-2f27f0ffe065");
            this.mnuHelpSendEmailSupport.Id = 31;
            this.mnuHelpSendEmailSupport.Name = "mnuHelpSendEmailSupport";
            this.mnuHelpSendEmailSupport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MnuHelpSendEmailSupport_ItemClick);
            this.barStatus.BarName = "Status bar";
            this.barStatus.CanDockStyle = BarCanDockStyle.Bottom;
            this.barStatus.DockCol = 0;
            this.barStatus.DockRow = 0;
            this.barStatus.DockStyle = BarDockStyle.Bottom;
            this.barStatus.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.barStatusModified),
            new LinkPersistInfo(this.barLocationLabel),
            new LinkPersistInfo(this.barProgressBar),
            new LinkPersistInfo(this.barLayerCombo),
            new LinkPersistInfo(this.barStatusLabel),
            new LinkPersistInfo(this.barButtonNotification),
            new LinkPersistInfo(this.barButtonTargetRadius)});
            this.barStatus.OptionsBar.AllowQuickCustomization = false;
            this.barStatus.OptionsBar.DisableClose = true;
            this.barStatus.OptionsBar.DisableCustomization = true;
            this.barStatus.OptionsBar.DrawDragBorder = false;
            this.barStatus.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barStatus, "barStatus");
            this.barStatusModified.AutoSize = BarStaticItemSize.None;
            resources.ApplyResources(this.barStatusModified, "barStatusModified");
            this.barStatusModified.CategoryGuid = new System.Guid("852432b8-6c9f-475e-8c5a-c977fcc7fbed");
            this.barStatusModified.Id = 0;
            this.barStatusModified.ItemAppearance.Normal.Font = ((System.Drawing.Font)(resources.GetObject("barStatusModified.ItemAppearance.Normal.Font")));
            this.barStatusModified.ItemAppearance.Normal.Options.UseFont = true;
            this.barStatusModified.Name = "barStatusModified";
            this.barStatusModified.TextAlignment = System.Drawing.StringAlignment.Center;
            this.barStatusModified.Width = 70;
            this.barLocationLabel.AutoSize = BarStaticItemSize.None;
            resources.ApplyResources(this.barLocationLabel, "barLocationLabel");
            this.barLocationLabel.CategoryGuid = new System.Guid("852432b8-6c9f-475e-8c5a-c977fcc7fbed");
            this.barLocationLabel.Id = 1;
            this.barLocationLabel.Name = "barLocationLabel";
            this.barLocationLabel.TextAlignment = System.Drawing.StringAlignment.Center;
            this.barLocationLabel.Width = 210;
            resources.ApplyResources(this.barProgressBar, "barProgressBar");
            this.barProgressBar.CategoryGuid = new System.Guid("852432b8-6c9f-475e-8c5a-c977fcc7fbed");
            this.barProgressBar.Edit = this.repositoryItemProgressBar1;
            this.barProgressBar.Id = 3;
            this.barProgressBar.Name = "barProgressBar";
            this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
            resources.ApplyResources(this.barLayerCombo, "barLayerCombo");
            this.barLayerCombo.CategoryGuid = new System.Guid("852432b8-6c9f-475e-8c5a-c977fcc7fbed");
            this.barLayerCombo.Edit = this.repositoryItemComboLayers;
            this.barLayerCombo.Id = 49;
            this.barLayerCombo.Name = "barLayerCombo";
            this.barLayerCombo.EditValueChanged += new System.EventHandler(this.LayerCombo_EditValueChanged);
            this.barLayerCombo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.LayerCombo_ItemClick);
            resources.ApplyResources(this.repositoryItemComboLayers, "repositoryItemComboLayers");
            this.repositoryItemComboLayers.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboLayers.Buttons"))))});
            this.repositoryItemComboLayers.Name = "repositoryItemComboLayers";
            this.repositoryItemComboLayers.Sorted = true;
            this.repositoryItemComboLayers.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.barStatusLabel.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            resources.ApplyResources(this.barStatusLabel, "barStatusLabel");
            this.barStatusLabel.CategoryGuid = new System.Guid("852432b8-6c9f-475e-8c5a-c977fcc7fbed");
            this.barStatusLabel.Id = 2;
            this.barStatusLabel.Name = "barStatusLabel";
            this.barStatusLabel.Width = 32;
            resources.ApplyResources(this.barButtonNotification, "barButtonNotification");
            this.barButtonNotification.CategoryGuid = new System.Guid("852432b8-6c9f-475e-8c5a-c977fcc7fbed");
            this.barButtonNotification.Enabled = false;
            this.barButtonNotification.Id = 36;
            this.barButtonNotification.ImageOptions.DisabledImage = ((System.Drawing.Image)(resources.GetObject("barButtonNotification.ImageOptions.DisabledImage")));
            this.barButtonNotification.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonNotification.ImageOptions.Image")));
            this.barButtonNotification.Name = "barButtonNotification";
            this.barButtonNotification.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BarButtonNotification_ItemClick);
            this.barButtonTargetRadius.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.barButtonTargetRadius, "barButtonTargetRadius");
            this.barButtonTargetRadius.CategoryGuid = new System.Guid("852432b8-6c9f-475e-8c5a-c977fcc7fbed");
            this.barButtonTargetRadius.DropDownControl = this.popupControlTargetRadius;
            this.barButtonTargetRadius.Id = 173;
            this.barButtonTargetRadius.ImageOptions.DisabledImage = global::Galmevo.SHOTPlusUG.Properties.Resources.OR3471_Icons_Radius_Search_disabled;
            this.barButtonTargetRadius.ImageOptions.Image = global::Galmevo.SHOTPlusUG.Properties.Resources.OR3471_Icons_Radius_Search;
            this.barButtonTargetRadius.Name = "barButtonTargetRadius";
            this.barButtonTargetRadius.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonTargetRadius_ItemClick);
            this.popupControlTargetRadius.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.popupControlTargetRadius.Controls.Add(this.spinTargetRadius);
            resources.ApplyResources(this.popupControlTargetRadius, "popupControlTargetRadius");
            this.popupControlTargetRadius.Manager = this.barManager1;
            this.popupControlTargetRadius.Name = "popupControlTargetRadius";
            resources.ApplyResources(this.spinTargetRadius, "spinTargetRadius");
            this.spinTargetRadius.MenuManager = this.barManager1;
            this.spinTargetRadius.Name = "spinTargetRadius";
            this.spinTargetRadius.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinTargetRadius.Properties.DisplayFormat.FormatString = "f1";
            this.spinTargetRadius.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinTargetRadius.Properties.EditFormat.FormatString = "f1";
            this.spinTargetRadius.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinTargetRadius.Properties.MaxValue = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.spinTargetRadius.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.spinTargetRadius.EditValueChanged += new System.EventHandler(this.spinTargetRadius_EditValueChanged);
            this.barEBSTools.BarName = "EBS Tools";
            this.barEBSTools.DockCol = 1;
            this.barEBSTools.DockRow = 2;
            this.barEBSTools.DockStyle = BarDockStyle.Top;
            this.barEBSTools.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.mnuEbsLeadinTool),
            new LinkPersistInfo(this.mnuEBSSetTool),
            new LinkPersistInfo(this.mnuEbsDeckSetTool),
            new LinkPersistInfo(this.mnuEbsAdjustTimingTool)});
            this.barEBSTools.Offset = 240;
            this.barEBSTools.OptionsBar.AllowQuickCustomization = false;
            this.barEBSTools.OptionsBar.DisableClose = true;
            this.barEBSTools.OptionsBar.DisableCustomization = true;
            resources.ApplyResources(this.barEBSTools, "barEBSTools");
            this.barEBSTools.VisibleChanged += new System.EventHandler(this.BarStandardButtons_VisibleChanged);
            this.mnuEbsLeadinTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuEbsLeadinTool, "mnuEbsLeadinTool");
            this.mnuEbsLeadinTool.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuEbsLeadinTool.GroupIndex = 2;
            this.mnuEbsLeadinTool.Id = 170;
            this.mnuEbsLeadinTool.ImageOptions.DisabledImageIndex = 79;
            this.mnuEbsLeadinTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEbsLeadinTool.ImageOptions.ImageIndex")));
            this.mnuEbsLeadinTool.Name = "mnuEbsLeadinTool";
            this.mnuEBSSetTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuEBSSetTool, "mnuEBSSetTool");
            this.mnuEBSSetTool.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuEBSSetTool.GroupIndex = 2;
            this.mnuEBSSetTool.Id = 71;
            this.mnuEBSSetTool.ImageOptions.DisabledImageIndex = 77;
            this.mnuEBSSetTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEBSSetTool.ImageOptions.ImageIndex")));
            this.mnuEBSSetTool.Name = "mnuEBSSetTool";
            this.mnuEbsDeckSetTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuEbsDeckSetTool, "mnuEbsDeckSetTool");
            this.mnuEbsDeckSetTool.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuEbsDeckSetTool.GroupIndex = 2;
            this.mnuEbsDeckSetTool.Id = 171;
            this.mnuEbsDeckSetTool.ImageOptions.DisabledImageIndex = 121;
            this.mnuEbsDeckSetTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEbsDeckSetTool.ImageOptions.ImageIndex")));
            this.mnuEbsDeckSetTool.Name = "mnuEbsDeckSetTool";
            this.mnuEbsAdjustTimingTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuEbsAdjustTimingTool, "mnuEbsAdjustTimingTool");
            this.mnuEbsAdjustTimingTool.CategoryGuid = new System.Guid("773d533f-86cf-49d8-94f1-5f0fb08797e5");
            this.mnuEbsAdjustTimingTool.GroupIndex = 2;
            this.mnuEbsAdjustTimingTool.Id = 177;
            this.mnuEbsAdjustTimingTool.ImageOptions.DisabledImageIndex = 126;
            this.mnuEbsAdjustTimingTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEbsAdjustTimingTool.ImageOptions.ImageIndex")));
            this.mnuEbsAdjustTimingTool.Name = "mnuEbsAdjustTimingTool";
            this.barViewTools.BarName = "View tools";
            this.barViewTools.DockCol = 1;
            this.barViewTools.DockRow = 1;
            this.barViewTools.DockStyle = BarDockStyle.Top;
            this.barViewTools.FloatLocation = new System.Drawing.Point(922, 240);
            this.barViewTools.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.mnuEVSelectTool),
            new LinkPersistInfo(this.mnuZoomTool),
            new LinkPersistInfo(this.mnuZoomInTool),
            new LinkPersistInfo(this.mnuZoomOutTool),
            new LinkPersistInfo(this.mnuUndoZoomTool),
            new LinkPersistInfo(this.mnuRotateViewsTool),
            new LinkPersistInfo(this.mnuPanTool),
            new LinkPersistInfo(this.mnuZoomAllTool),
            new LinkPersistInfo(this.mnuNorthTool),
            new LinkPersistInfo(this.mnu3DRotateTool),
            new LinkPersistInfo(this.barLegendEdit),
            new LinkPersistInfo(this.mnuViewGrid),
            new LinkPersistInfo(this.mnuViewHoleIdsAtCollar)});
            this.barViewTools.Offset = 435;
            this.barViewTools.OptionsBar.AllowQuickCustomization = false;
            this.barViewTools.OptionsBar.DisableClose = true;
            this.barViewTools.OptionsBar.DisableCustomization = true;
            resources.ApplyResources(this.barViewTools, "barViewTools");
            this.barViewTools.VisibleChanged += new System.EventHandler(this.BarStandardButtons_VisibleChanged);
            this.mnuEVSelectTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuEVSelectTool, "mnuEVSelectTool");
            this.mnuEVSelectTool.CategoryGuid = new System.Guid("5aa55260-5d27-4dc5-98c9-11c4283d5101");
            this.mnuEVSelectTool.GroupIndex = 2;
            this.mnuEVSelectTool.Id = 47;
            this.mnuEVSelectTool.ImageOptions.DisabledImageIndex = 51;
            this.mnuEVSelectTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuEVSelectTool.ImageOptions.ImageIndex")));
            this.mnuEVSelectTool.Name = "mnuEVSelectTool";
            this.mnuZoomTool.AllowAllUp = true;
            this.mnuZoomTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuZoomTool, "mnuZoomTool");
            this.mnuZoomTool.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnuZoomTool.GroupIndex = 1;
            this.mnuZoomTool.Id = 50;
            this.mnuZoomTool.ImageOptions.DisabledImageIndex = 43;
            this.mnuZoomTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomTool.ImageOptions.ImageIndex")));
            this.mnuZoomTool.Name = "mnuZoomTool";
            resources.ApplyResources(this.mnuZoomInTool, "mnuZoomInTool");
            this.mnuZoomInTool.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnuZoomInTool.Id = 51;
            this.mnuZoomInTool.ImageOptions.DisabledImageIndex = 37;
            this.mnuZoomInTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomInTool.ImageOptions.ImageIndex")));
            this.mnuZoomInTool.Name = "mnuZoomInTool";
            resources.ApplyResources(this.mnuZoomOutTool, "mnuZoomOutTool");
            this.mnuZoomOutTool.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnuZoomOutTool.Id = 52;
            this.mnuZoomOutTool.ImageOptions.DisabledImageIndex = 41;
            this.mnuZoomOutTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomOutTool.ImageOptions.ImageIndex")));
            this.mnuZoomOutTool.Name = "mnuZoomOutTool";
            resources.ApplyResources(this.mnuUndoZoomTool, "mnuUndoZoomTool");
            this.mnuUndoZoomTool.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnuUndoZoomTool.Id = 53;
            this.mnuUndoZoomTool.ImageOptions.DisabledImageIndex = 39;
            this.mnuUndoZoomTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuUndoZoomTool.ImageOptions.ImageIndex")));
            this.mnuUndoZoomTool.Name = "mnuUndoZoomTool";
            resources.ApplyResources(this.mnuRotateViewsTool, "mnuRotateViewsTool");
            this.mnuRotateViewsTool.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnuRotateViewsTool.Id = 54;
            this.mnuRotateViewsTool.ImageOptions.DisabledImageIndex = 29;
            this.mnuRotateViewsTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuRotateViewsTool.ImageOptions.ImageIndex")));
            this.mnuRotateViewsTool.Name = "mnuRotateViewsTool";
            this.mnuPanTool.AllowAllUp = true;
            this.mnuPanTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuPanTool, "mnuPanTool");
            this.mnuPanTool.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnuPanTool.GroupIndex = 1;
            this.mnuPanTool.Id = 55;
            this.mnuPanTool.ImageOptions.DisabledImageIndex = 57;
            this.mnuPanTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPanTool.ImageOptions.ImageIndex")));
            this.mnuPanTool.Name = "mnuPanTool";
            resources.ApplyResources(this.mnuZoomAllTool, "mnuZoomAllTool");
            this.mnuZoomAllTool.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnuZoomAllTool.Id = 56;
            this.mnuZoomAllTool.ImageOptions.DisabledImageIndex = 35;
            this.mnuZoomAllTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomAllTool.ImageOptions.ImageIndex")));
            this.mnuZoomAllTool.Name = "mnuZoomAllTool";
            this.mnuNorthTool.AllowAllUp = true;
            this.mnuNorthTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnuNorthTool, "mnuNorthTool");
            this.mnuNorthTool.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnuNorthTool.GroupIndex = 1;
            this.mnuNorthTool.Id = 58;
            this.mnuNorthTool.ImageOptions.DisabledImageIndex = 27;
            this.mnuNorthTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuNorthTool.ImageOptions.ImageIndex")));
            this.mnuNorthTool.Name = "mnuNorthTool";
            this.mnu3DRotateTool.AllowAllUp = true;
            this.mnu3DRotateTool.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(this.mnu3DRotateTool, "mnu3DRotateTool");
            this.mnu3DRotateTool.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.mnu3DRotateTool.GroupIndex = 1;
            this.mnu3DRotateTool.Id = 57;
            this.mnu3DRotateTool.ImageOptions.DisabledImageIndex = 25;
            this.mnu3DRotateTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnu3DRotateTool.ImageOptions.ImageIndex")));
            this.mnu3DRotateTool.Name = "mnu3DRotateTool";
            this.barLegendEdit.ActAsDropDown = true;
            this.barLegendEdit.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            resources.ApplyResources(this.barLegendEdit, "barLegendEdit");
            this.barLegendEdit.CategoryGuid = new System.Guid("5d800133-189e-4d2b-b096-95e9f8c0872c");
            this.barLegendEdit.DropDownControl = this.popupControlContainer1;
            this.barLegendEdit.Id = 174;
            this.barLegendEdit.ImageOptions.DisabledImageIndex = 124;
            this.barLegendEdit.ImageOptions.ImageIndex = ((int)(resources.GetObject("barLegendEdit.ImageOptions.ImageIndex")));
            this.barLegendEdit.Name = "barLegendEdit";
            this.popupControlContainer1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.popupControlContainer1.Controls.Add(this.btnTextCWise);
            this.popupControlContainer1.Controls.Add(this.btnTextDown);
            this.popupControlContainer1.Controls.Add(this.btnTextAntiCWise);
            this.popupControlContainer1.Controls.Add(this.btnTextRight);
            this.popupControlContainer1.Controls.Add(this.btnTextReset);
            this.popupControlContainer1.Controls.Add(this.btnTextLeft);
            this.popupControlContainer1.Controls.Add(this.btnTextLarger);
            this.popupControlContainer1.Controls.Add(this.btnTextUp);
            this.popupControlContainer1.Controls.Add(this.btnTextSmaller);
            resources.ApplyResources(this.popupControlContainer1, "popupControlContainer1");
            this.popupControlContainer1.Manager = this.barManager1;
            this.popupControlContainer1.Name = "popupControlContainer1";
            this.btnTextCWise.ImageOptions.Image = global::Galmevo.SHOTPlusUG.Properties.Resources.SP_Icon_Rotate_Text_Clockwise;
            this.btnTextCWise.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.btnTextCWise, "btnTextCWise");
            this.btnTextCWise.Name = "btnTextCWise";
            this.btnTextCWise.Click += new System.EventHandler(this.btnTextCWise_Click);
            this.btnTextDown.ImageOptions.Image = global::Galmevo.SHOTPlusUG.Properties.Resources.SP_Icon_Move_Text_Down;
            this.btnTextDown.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.btnTextDown, "btnTextDown");
            this.btnTextDown.Name = "btnTextDown";
            this.btnTextDown.Click += new System.EventHandler(this.btnTextDown_Click);
            this.btnTextAntiCWise.ImageOptions.Image = global::Galmevo.SHOTPlusUG.Properties.Resources.SP_Icon_Rotate_Text_Anticlockwise;
        }

        #endregion

        #endregion
    }
}
