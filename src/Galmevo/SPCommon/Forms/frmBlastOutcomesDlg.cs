/*
 * Runs a modal dialog for recording the outcome of a blast for one SPBlast project, using
 * DevExpress editors, grids and tab pages. Execute creates the form, assigns the project and an
 * italic font, and shows the form modally. On Load the form restores its remembered position and
 * size; on Shown it writes unit strings into the labels, fills the drill list from the project's
 * hole defaults, binds the vibration and resource lists to their grids, and refreshes the view.
 * Closing with OK calls Save, and a failed save keeps the dialog open. Project must be set before
 * the form is shown, because Shown and FormClosing both read it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;
using Galmevo.SPCommon.Properties;
using QuateLio;
using Galmevo.WinForms;
using SHOTPlus.Services;

namespace Galmevo.SPCommon.Forms
{
    public partial class frmBlastOutcomesDlg : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Italic copy of the vibration grid's font. Execute creates it just before ShowDialog and
        /// disposes it when ShowDialog returns, so it is only valid while the dialog is open. It
        /// stays null when the form is shown some other way than through Execute.
        /// </summary>
        private Font _DisabledFont;

        /// <summary>
        /// Returns true only when the dialog closes with DialogResult.OK. FormClosing cancels an OK
        /// close whose Save fails, so a true result means Save succeeded. Any other close result,
        /// such as Cancel or the window's close box, returns false, and the project may still have
        /// been invalidated by FormClosing.
        /// </summary>
        public static bool Execute(IWin32Window parent, SPBlast project)
        {
            // The using block disposes the form and all its designer components once ShowDialog
            // returns, whatever the result.
            using (frmBlastOutcomesDlg dialog = new frmBlastOutcomesDlg())
            {
                // Must happen before ShowDialog: the Shown handler returns early when no project
                // is set, leaving the drill list and both grids unpopulated.
                dialog.Project = project;
                // The font is derived from the vibration grid's font after InitializeComponent has
                // run in the constructor, so it matches the designer size. The inner using
                // disposes it before the outer using disposes the form.
                using (dialog._DisabledFont = new Font(dialog.gridControlVibration.Font, FontStyle.Italic))
                    return dialog.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// Stores and restores window layout preferences for this form. Load registers what to
        /// remember, and FormClosing saves it.
        /// </summary>
        private UserInterfacePrefsMgr _UIPrefs;

        public frmBlastOutcomesDlg()
        {
            InitializeComponent();
            // Created after InitializeComponent because the manager is given the finished form
            // instance.
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }

        /// <summary>
        /// Backing field for Project. It is not copied, so edits made through the dialog act on the
        /// caller's SPBlast object.
        /// </summary>
        private SPBlast _Project;
        public SPBlast Project
        {
            get { return _Project; }
            set { _Project = value; }
        }

        /// <summary>
        /// Lists bound as data sources to the vibration and resource grids in Shown. The grids
        /// display whatever these fields hold at that moment.
        /// </summary>
        private List<VibrationRecord> _Vibrations;
        private List<ResourceUsage> _Resources;

        /// <summary>
        /// Container for the designer-created components, followed by the controls laid out on the
        /// dialog's tab pages.
        /// </summary>
        private IContainer components;
        private PanelControl panelControl1;
        private SimpleButton btnCancel;
        private SimpleButton btnOK;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage TSHeader;
        private XtraTabPage TSEnvironment;
        private XtraTabPage TSFragmentation;
        private XtraTabPage TSProfile;
        private XtraTabPage TSOverbreak;
        private LabelControl labelControl5;
        private TextEdit textEditRockType;
        private LabelControl labelControl4;
        private TextEdit textEditBlastType;
        private LabelControl labelControl3;
        private TextEdit textEditShotFirer;
        private LabelControl labelControl2;
        private TextEdit textEditOrderNo;
        private LabelControl labelControl1;
        private XtraTabPage TSKpi;
        private XtraTabPage TSBlastDesign;
        private GroupControl groupControl1;
        private SpinEdit spinEditCloudCover;
        private LabelControl labelControl7;
        private TextEdit textEditDirection;
        private LabelControl labelControl10;
        private SpinEdit spinEditWind;
        private LabelControl labelWind;
        private GroupControl groupControl2;
        private GroupControl groupControl3;
        private TextEdit textEditFragmentationGalmevoComment;
        private LabelControl labelControl12;
        private TextEdit textEditFragmentationCustomerComment;
        private LabelControl labelControl11;
        private LabelControl labelControl17;
        private LabelControl labelControl16;
        private SpinEdit spinEditFragmentationgt2;
        private LabelControl labelControl15;
        private SpinEdit spinEditFragmentation1to2;
        private LabelControl labelMaxDimGreaterThan;
        private SpinEdit spinEditFragmentationlt1;
        private LabelControl labelControl13;
        private GroupControl groupControl6;
        private GroupControl groupControl5;
        private GroupControl groupControl4;
        private SpinEdit spinEditHeight;
        private LabelControl labelHeight;
        private SpinEdit spinEditThrow;
        private LabelControl labelThrow;
        private TextEdit textEditProfileComment;
        private LabelControl labelControl22;
        private SpinEdit spinEditDepth;
        private LabelControl labelDepth;
        private SpinEdit spinEditWidth;
        private LabelControl labelWidth;
        private GroupControl groupControl8;
        private GroupControl groupControl7;
        private TextEdit textEditOverbreakComment;
        private LabelControl labelControl23;
        private SpinEdit spinEditBack;
        private LabelControl labelBack;
        private SpinEdit spinEditSide;
        private LabelControl labelSide;
        private GroupControl groupControl9;
        private LabelControl labelControl27;
        private LabelControl labelControl26;
        private LabelControl labelControl34;
        private LabelControl labelControl33;
        private LabelControl labelControl32;
        private TextEdit textEditKPIFiringScheduleComment;
        private TrackBarControl trackBarKPIFiringSchedule;
        private LabelControl labelControl31;
        private TextEdit textEditKPIEnvironmentalsComment;
        private TrackBarControl trackBarKPIEnvironmentals;
        private LabelControl labelControl30;
        private TextEdit textEditKPIDigabilityComment;
        private TrackBarControl trackBarKPIDigability;
        private LabelControl labelControl29;
        private TextEdit textEditKPIFragmentationComment;
        private TrackBarControl trackBarKPIFragmentation;
        private LabelControl labelControl28;
        private TextEdit textEditKPIThrowComment;
        private TrackBarControl trackBarKPIThrow;
        private SimpleButton btnPopulateFromDesign;
        private LabelControl labelSubdrillUnits;
        private LabelControl labelStemmingUnits;
        private LabelControl labelSpacingUnits;
        private LabelControl labelBurdenUnits;
        private LabelControl labelHeightUnits;
        private LabelControl labelDiameterUnits;
        private SpinEdit spinEditSubdrill;
        private LabelControl labelControl41;
        private SpinEdit spinEditStemming;
        private LabelControl labelControl40;
        private SpinEdit spinEditSpacing;
        private LabelControl labelControl39;
        private SpinEdit spinEditBurden;
        private LabelControl labelControl38;
        private SpinEdit spinEditBlastholeHeight;
        private LabelControl labelControl37;
        private SpinEdit spinEditBlastholes;
        private SpinEdit spinEditBlastholeDiameter;
        private LabelControl labelControl36;
        private LabelControl labelControl35;
        private DateEdit dateEditBlastDate;
        private ComboBoxEdit comboBoxDrills;
        private LabelControl labelControl8;
        private LabelControl labelMaxDimLessThanUnit;
        private SpinEdit spinEditFragmentationMaxDimGT;
        private SpinEdit spinEditFragmentationMaxDimLT;
        private LabelControl labelMaxDimGreaterThanUnit;
        private XtraTabPage TSProducts;
        private SimpleButton btnDeleteResource;
        private GridControl gridControlResources;
        private GridView gridViewResources;
        private GridColumn gridColumn1;
        private GridColumn gridColumn2;
        private SimpleButton btnPopulate;
        private DateEdit dateBoretrack;
        private LabelControl labelControl14;
        private TextEdit editBoretracker;
        private LabelControl labelControl18;
        private DateEdit dateSurvey;
        private LabelControl labelControl9;
        private TextEdit editSurveyor;
        private LabelControl labelControl6;
        private TextEdit editEngineer;
        private LabelControl labelControl19;
        private DateEdit dateEditFinishLoading;
        private LabelControl labelControl21;
        private DateEdit dateEditStartLoading;
        private LabelControl labelControl20;
        private LabelControl labelBlastVolumeUnits;
        private SpinEdit spinEditBlastVolume;
        private LabelControl labelControl43;
        private LabelControl labelPowderFactorUnits;
        private SpinEdit spinEditPowderFactor;
        private LabelControl labelControl25;
        private LabelControl labelUnitsMIC;
        private SpinEdit spinEditMIC;
        private LabelControl labelMIC;
        private SimpleButton btnPopulateFromBlast;
        private SimpleButton btnVibrationAddRow;
        private SimpleButton btnVibrationDeleteRow;
        private GridControl gridControlVibration;
        private GridView gridViewVibration;
        private GridColumn gridColumnLocation;
        private GridColumn gridColumnPPV;
        private RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private GridColumn gridColumnAirblast;
        private RepositoryItemSpinEdit repositoryItemSpinEdit2;
        private GridColumn gridColumnDistance;
        private RepositoryItemSpinEdit repositoryItemSpinEdit3;
        private PanelControl panelControl2;
        private GridColumn gridColumn3;
        private RepositoryItemSpinEdit repositoryItemSpinEdit4;
        private RepositoryItemSpinEdit repositoryItemSpinEdit5;
        private PanelControl panelControl3;
        private GroupControl groupControl10;
        private PanelControl panelControl4;
        private LabelControl labelControl53;
        private LabelControl labelControl52;
        /// <summary>
        /// Fields ending in Act mirror the design-value editors and unit labels above. In Shown
        /// each Act units label is given the same unit type as its counterpart, so both columns
        /// always show matching units.
        /// </summary>
        private LabelControl labelUnitsMICAct;
        private SpinEdit spinEditMICAct;
        private SpinEdit spinEditBlastholeDiameterAct;
        private LabelControl labelBlastVolumeUnitsAct;
        private SpinEdit spinEditBlastholesAct;
        private SpinEdit spinEditBlastVolumeAct;
        private SpinEdit spinEditBlastholeHeightAct;
        private LabelControl labelPowderFactorUnitsAct;
        private SpinEdit spinEditPowderFactorAct;
        private SpinEdit spinEditBurdenAct;
        private SpinEdit spinEditSpacingAct;
        private LabelControl labelSubdrillUnitsAct;
        private SpinEdit spinEditStemmingAct;
        private LabelControl labelStemmingUnitsAct;
        private LabelControl labelSpacingUnitsAct;
        private SpinEdit spinEditSubdrillAct;
        private LabelControl labelBurdenUnitsAct;
        private LabelControl labelDiameterUnitsAct;
        private LabelControl labelHeightUnitsAct;
        private TextEdit textEditReconcileReason;
        private CheckEdit checkProductReconcile;
        private LabelControl labelReason;
        private LabelControl labelControl42;
        private ComboBoxEdit comboBlastClass;
        private PanelControl panelControl5;
        private GroupControl groupControl11;
        private ComboBoxEdit comboBoxFumeExtent;
        private ComboBoxEdit comboBoxFumeLevel;
        private LabelControl labelControl45;
        private LabelControl labelControl44;
        private LabelControl labelFumeInstruction;
        private XtraTabPage TSComments;
        private MemoEdit memoEditEvaluationComment;
        private LabelControl labelControl48;
        private MemoEdit memoEditCustomerComment;
        private LabelControl labelControl47;
        private LabelControl labelControl46;
        private LabelControl labelDrillMetresUnitsAct;
        private SpinEdit spinEditDrillMetresAct;
        private LabelControl labelDrillMetresUnits;
        private SpinEdit spinEditDrillMetres;
        private LabelControl labelControl56;
        private SpinEdit spinEditHoleAngleAct;
        private SpinEdit spinEditHoleAngle;
        private LabelControl labelControl51;
        private PanelControl panelControl6;
        private GridColumn gridColumnNoTrigger;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private TextEdit textDescriptor2;
        private LabelControl labelControl50;
        private TextEdit textDescriptor1;
        private LabelControl labelControl49;
        private SimpleButton btnAddProduct;

        private void frmBlastOutcomesDlg_Load(object sender, EventArgs e)
        {
            // Registers position and size (not just position) to be remembered. It runs before the
            // form is first displayed, so restored bounds apply without a visible jump.
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);

            // At this point no project data has been loaded into the editors. Shown calls
            // UpdateEnableState again after UpdateView, and that later call is the one that
            // reflects the project's values.
            UpdateEnableState();
        }

        private void frmBlastOutcomesDlg_Shown(object sender, EventArgs e)
        {
            AnalyticsService.Instance.TrackFormView(this);
            // Applies the shared editor settings to the form's controls before any values are
            // written, so the settings are in place when UpdateView fills the editors.
            UIEditControlsMgr.SetUIEditors(this);

            // Labels with a format resource get the current unit string inserted into the text. If
            // UnitStr(UnitType.Length) returned "m", the wind label would read the resource text
            // with "m" in place of its placeholder. The remaining units labels just wrap the unit
            // string in brackets, giving "(m)".
            labelWind.Text = string.Format(StrResources.stBlastOutcomesWindLabel, UnitsMgr.UnitStr(UnitType.Length));
            // The MIC caption uses the LinearFactor unit, while the MIC units labels below use
            // DeckWeight. Each label is tied to its own unit type.
            labelMIC.Text = string.Format(StrResources.stBlastOutcomesMICLabel, UnitsMgr.UnitStr(UnitType.LinearFactor));
            labelBack.Text = string.Format(StrResources.stBlastOutcomesBackLabel, UnitsMgr.UnitStr(UnitType.Length));
            labelDepth.Text = string.Format(StrResources.stBlastOutcomesDepthLabel, UnitsMgr.UnitStr(UnitType.Length));
            labelHeight.Text = string.Format(StrResources.stBlastOutcomesHeightLabel, UnitsMgr.UnitStr(UnitType.Length));
            labelSide.Text = string.Format(StrResources.stBlastOutcomesSideLabel, UnitsMgr.UnitStr(UnitType.Length));
            labelThrow.Text = string.Format(StrResources.stBlastOutcomesThrowLabel, UnitsMgr.UnitStr(UnitType.Length));
            labelWidth.Text = string.Format(StrResources.stBlastOutcomesWidthLabel, UnitsMgr.UnitStr(UnitType.Length));
            labelDiameterUnits.Text = "(" + UnitsMgr.UnitStr(UnitType.Diameter) + ")";
            labelHeightUnits.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            labelBurdenUnits.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            labelSpacingUnits.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            labelStemmingUnits.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            labelSubdrillUnits.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            labelPowderFactorUnits.Text = "(" + UnitsMgr.UnitStr(UnitType.PF) + ")";
            labelBlastVolumeUnits.Text = "(" + UnitsMgr.UnitStr(UnitType.Volume) + ")";
            labelUnitsMIC.Text = "(" + UnitsMgr.UnitStr(UnitType.DeckWeight) + ")";
            labelDrillMetresUnits.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            labelDiameterUnitsAct.Text = "(" + UnitsMgr.UnitStr(UnitType.Diameter) + ")";
            labelHeightUnitsAct.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            labelBurdenUnitsAct.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            labelSpacingUnitsAct.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            labelStemmingUnitsAct.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            labelSubdrillUnitsAct.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            labelPowderFactorUnitsAct.Text = "(" + UnitsMgr.UnitStr(UnitType.PF) + ")";
            labelBlastVolumeUnitsAct.Text = "(" + UnitsMgr.UnitStr(UnitType.Volume) + ")";
            labelUnitsMICAct.Text = "(" + UnitsMgr.UnitStr(UnitType.DeckWeight) + ")";
            labelDrillMetresUnitsAct.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            // Both maximum-dimension fragmentation limits are shown in length units, the same as
            // the other length fields.
            labelMaxDimLessThanUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";
            labelMaxDimGreaterThanUnit.Text = "(" + UnitsMgr.UnitStr(UnitType.Length) + ")";

            // Sets the upper limit to the clock time when the dialog is shown. A dialog left open
            // past midnight still rejects dates after that moment, but not times within that day.
            dateEditBlastDate.Properties.MaxValue = DateTime.Now; // Don't allow a future date

            // Everything below needs a project. Without one, the units labels are set but the
            // drill list, both grids, UpdateView and the second UpdateEnableState are skipped.
            if (_Project == null)
                return;

            var anyDrills = false;
            // Adds one entry per hole default, in the collection's order, and does not remove
            // duplicates. If two defaults share a name, both appear, so the combo index matches
            // the position in HoleDefaults.
            foreach (HoleDesignData drill in _Project.SPDesignData.HoleDefaults)
            {
                comboBoxDrills.Properties.Items.Add(drill.Name);
                anyDrills = true;
            }

            // Populating from the blast is only possible when there is at least one drill to
            // choose from. With zero hole defaults the button stays disabled and the combo has no
            // selection.
            btnPopulateFromBlast.Enabled = anyDrills;
            if (anyDrills)
                comboBoxDrills.SelectedIndex = 0;

            // The grids are bound only after the project check, so a dialog shown without a
            // project leaves both grids with no data source.
            gridControlVibration.DataSource = _Vibrations;
            gridControlResources.DataSource = _Resources;

            // UpdateView writes the project's values into the editors. UpdateEnableState follows
            // it so that enabled states are worked out from the values just loaded.
            UpdateView();
            UpdateEnableState();
        }

        private void frmBlastOutcomesDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only an OK close tries to save. Cancel and the close box skip Save, but still run
            // the invalidation and preference save below.
            if (DialogResult == DialogResult.OK)
            {
                // When Save returns false, setting e.Cancel keeps the dialog open so the user can
                // correct the input. The project is marked dirty only after a successful save.
                if (!Save())
                    e.Cancel = true;
                else
                    _Project.IsDirty = true;
            }
            // Runs on every closing attempt, including cancelled closes and a close refused
            // because Save failed. Quantities are recalculated from whatever state the project
            // holds after the dialog.
            _Project.Invalidate(SPInvalidationSet.INVLD_QUANTITIES);
            // Persists the window position and size registered in Load. Because it runs on each
            // closing attempt, a refused close also stores the current bounds.
            _UIPrefs.Save();
        }
    }
}
