/*
 * A DevExpress user control that shows display options for a blast's holes as check boxes, two
 * checked lists of hole and material types, and collapsible layout groups. The owner arrives
 * either through Initialise, which only stores it, or through the DataOwner setter, which goes to
 * SetBlast. SetBlast re-attaches visibility items, rebuilds both type lists, enables the check
 * boxes by whether an owner is present, and restores the flag indicator size and selected flag
 * tab. On load the control registers with NotificationMgr and reads the owner's visibility state
 * into its check items. GetLayoutString and SetLayoutString save and restore six groups' expanded
 * flags as lines in one fixed order.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Calnoza.WinForms;
using Calnoza.WinForms.WinControls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCosmos;

namespace Galmevo.SPCommon.Forms
{
    public partial class ucViewCustomData : DevExpress.XtraEditors.XtraUserControl, IDataView, INotifyObserver, IucTranslationCheck
    {
        private const double INDICATOR_SCALE = 2;

        /// <summary>
        /// Current owner of the hole visibility settings, set by Initialise or SetBlast. When it is
        /// null, SetBlast disables the check boxes it visits and both type lists stay empty.
        /// </summary>
        private IHoleVisibilityOwner _HoleOwner;
        private ToolManager _ToolManager;
        private bool _Updating;

        private IContainer components;
        private CheckEdit checkHoldID;
        private CheckEdit checkDepth;
        private CheckEdit checkAngle;
        private CheckEdit checkDiameter;
        private CheckEdit checkInholeNom;
        private CheckEdit checkInholeDelayNum;
        private CheckEdit checkSequence;
        private CheckEdit checkSurfaceNominal;
        private CheckEdit checkDippedTrack;
        private CheckEdit checkTemperature;
        private CheckEdit checkExplosivesPerHole;
        private CheckEdit checkExplosivesPerDeck;
        private CheckEdit checkDeckSequence;
        private CheckEdit checkHoleCollar;
        private CheckEdit checkGradePoint;
        private CheckEdit checkDesignTrack;
        private CheckEdit checkHoleDeviation;
        private CheckEdit checkProfile;
        private CheckEdit checkBearing;
        private CheckEdit checkElevation;
        private CheckEdit checkCharges;
        private CheckEdit chkHoleLegend;
        private CheckEdit chkTieLegend;
        private CheckEdit chkGrid;
        private CheckEdit chkAxes;
        private CheckEdit checkBurdenMarker;
        private PanelControl panelHoleLegend;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlGroup layoutControlGroupHoleLegend;
        private LayoutControlItem layoutControlGeneral;
        private PanelControl panelFlags;
        private CheckEdit checkBlueFlag;
        private CheckEdit checkOrangeFlag;
        private CheckEdit checkGreenFlag;
        private CheckEdit checkRedFlag;
        private LayoutControlGroup layoutControlGroupFlags;
        private LayoutControlItem layoutControlItem5;
        private PanelControl panelGeneral;
        private CheckEdit chkHoleStateLegend;
        private LayoutControlGroup layoutControlGroupGeneral;
        private LayoutControlItem layoutControlItem6;
        private CheckEdit chkIkonId;
        private CheckEdit checkActualCharges;
        private CheckEdit checkFragmentationPrediction;
        private CheckEdit checkFlagsGenericAll;
        private CheckEdit checkSpecificEnergy;
        private CheckEdit chkGridLabels;
        private CheckEdit checkMwdIndicator;
        private CheckEdit checkAsDrilled;
        private PanelControl panelControlHoleTrack;
        private EmptySpaceItem emptySpaceItem1;
        private LayoutControlGroup layoutControlGroupHoleTrack;
        private LayoutControlItem layoutControlItem11;
        private CheckEdit checkActualBurdenMarker;
        private CheckEdit checkEdit7;
        private CheckEdit checkEdit5;
        private CheckEdit checkEdit4;
        private CheckEdit checkEdit3;
        private CheckEdit checkEdit2;
        private CheckEdit checkEdit1;
        private CheckEdit checkActualHoleCollar;
        private LabelControl labelControl11;
        private LabelControl labelControl10;
        private LabelControl labelControl9;
        private LabelControl labelControl8;
        private LabelControl labelControl7;
        private LabelControl labelControl6;
        private LabelControl labelControl5;
        private LabelControl labelControl4;
        private LabelControl labelControl3;
        private LabelControl labelControl2;
        private LabelControl labelControl1;
        private PanelControl panelIntercepts;
        private CheckEdit checkAllIntercepts;
        private CheckEdit checkInterceptL;
        private CheckEdit checkInterceptK;
        private CheckEdit checkInterceptJ;
        private CheckEdit checkInterceptI;
        private CheckEdit checkInterceptH;
        private CheckEdit checkInterceptG;
        private CheckEdit checkInterceptF;
        private CheckEdit checkInterceptE;
        private CheckEdit checkInterceptD;
        private CheckEdit checkInterceptC;
        private CheckEdit checkInterceptB;
        private CheckEdit checkInterceptA;
        private LayoutControlGroup layoutControlGroupIntercepts;
        private LayoutControlItem layoutControlIntercepts;
        private CheckEdit checkInterceptLabels;
        private CheckEdit checkProgramTime;
        private CheckEdit checkBestCollar;
        private CheckEdit checkBestTrack;
        private LabelControl labelControl12;
        private CheckEdit checkInterceptX;
        private CheckEdit checkInterceptW;
        private CheckEdit checkInterceptV;
        private CheckEdit checkInterceptU;
        private CheckEdit checkInterceptT;
        private CheckEdit checkInterceptS;
        private CheckEdit checkInterceptR;
        private CheckEdit checkInterceptQ;
        private CheckEdit checkInterceptP;
        private CheckEdit checkInterceptO;
        private CheckEdit checkInterceptN;
        private CheckEdit checkInterceptM;
        private PanelControl panelAutoSurfaces;
        private CheckEdit checkAutoDrilled;
        private CheckEdit checkAutoGrade;
        private CheckEdit checkAutoDipped;
        private CheckEdit checkAutoDesign;
        private LayoutControlGroup layoutControlGroupAutoSurfaces;
        private LayoutControlItem layoutControlItem1;
        private CheckEdit checkDrawCoal;
        private CheckEdit checkStemming;
        private CheckEdit checkHoleToeRL;
        private CheckEdit checkSubdrill;
        private CheckEdit checkAutoFirstLength;
        private CheckEdit checkFlagsMaterialTypesAll;
        private CheckEdit checkFlagsHoleTypesAll;
        private LabelControl labelControl13;
        private CheckEdit checkFlagsLegend;
        private ClickableTrackBarControl clickableTrackBarControl1;
        private CheckedListBoxControl checkListHoleTypes;
        private CheckedListBoxControl checkListMaterialTypes;
        private CheckEdit checkAutoChargeToe;
        private CheckEdit checkHasComments;
        private CheckEdit checkFrontRowAngle;
        private PanelControl panelFlagsIndicatorSize;
        private XtraTabControl XtraTabControlFlags;
        private XtraTabPage TSFlagsLoadingState;
        private XtraTabPage TSFlagsEbsExceptions;
        private PanelControl panelControl1;
        private LabelControl labelControl14;
        private ComboBoxEdit comboBoxFlagTypeSelector;
        private CheckEdit chkAllIkonExceptions;
        private CheckEdit chkExtraHole;
        private CheckEdit chkBlockedHole;
        private CheckEdit chkExtraDet;
        private CheckEdit chkNotDrilled;
        private CheckEdit chkMissingDet;
        private CheckEdit chkNoLog;
        private CheckEdit chkDeletedDet;
        private XtraTabPage TSFlagsMaterialTypes;
        private XtraTabPage TSFlagsHoleTypes;
        private XtraTabPage TSFlagsGeneric;
        private CheckEdit checkFlagsHoleStateLoaded;
        private CheckEdit checkFlagsHoleStateAbandoned;
        private CheckEdit checkFlagsHoleStateNotDrilled;
        private CheckEdit checkFlagsHoleStateStemmed;
        private CheckEdit checkFlagsHoleStateDesigned;
        private CheckEdit checkFlagsHoleStatePartiallyLoaded;
        private CheckEdit checkFlagsHoleStateMeasured;
        private CheckEdit checkFlagsHoleStateDrilled;


        public ucViewCustomData()
        {
            InitializeComponent();
        }

        #region Interface Implementation

        /// <summary>
        /// Identifier returned by UniqueID until a caller assigns a different one.
        /// </summary>
        private string _UniqueId = "VIEW_CUSTOM_DATA";

        /// <exclude />
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string UniqueID
        {
            get { return _UniqueId; }

            set { _UniqueId = value; }
        }

        /// <exclude />
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IEntityOwner DataOwner
        {
            // The getter casts the stored owner, so it returns null if that owner does not also
            // implement IEntityOwner. The setter goes through SetBlast, which casts the other way;
            // an IEntityOwner that is not an IHoleVisibilityOwner is stored as null.
            get { return _HoleOwner as IEntityOwner; }

            set { SetBlast(value); }
        }

        /// <exclude />
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ToolManager ToolManager
        {
            get { return _ToolManager; }

            // Only stores the manager; nothing on the control is refreshed, and _EditView reads
            // through it on each access.
            set
            {
                _ToolManager = value;
            }
        }

        private IEditView _EditView
        {
            // Null when no tool manager has been assigned, rather than throwing.
            get { return _ToolManager?.EditView; }
        }

        private SPBlast Blast
        {
            // Null whenever the owner is missing or is not an SPBlast; the list builders and the
            // indicator-size step check this before using blast data.
            get
            {
                return _HoleOwner as SPBlast;
            }
        }

        private void ucViewCustomData_Load(object sender, EventArgs e)
        {
            // In the designer, skipping this avoids registering with NotificationMgr and touching
            // owner data that does not exist there.
            if (DesignMode)
                return;

            NotificationMgr.RegisterObserver(this);

            HideUnwantedOptions();

            // The owner may not be set yet at load time, for example when DataOwner is assigned
            // after the control is shown, so this step is skipped then.
            if (_HoleOwner != null)
                _HoleOwner.HoleVisibilityMgr.SetAllCheckItems();

            // Lists are filled before UpdateEnableState runs, so enable rules act on the filled
            // lists.
            SetUpNames();
            UpdateEnableState();
            UpdateFirstLengthControl();

            XtraTabControlFlags.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
        }

        /// <exclude />
        public void Initialise(IHoleVisibilityOwner holeVisibilityOwner, ToolManager toolManager)
        {
            // Unlike the DataOwner setter, this does not call SetBlast, so lists and enable states
            // are not refreshed until Load or a later SetBlast.
            _HoleOwner = holeVisibilityOwner;
            _ToolManager = toolManager;
        }

        /// <exclude />
        public string GetLayoutString()
        {
            // One line per group in the order SetLayoutString reads them, each written as "True"
            // or "False"; a layout with only the first group expanded gives "True", then five
            // "False" lines, each followed by Environment.NewLine.
            StringBuilder str = new StringBuilder();

            str.AppendLine((layoutControlGroupGeneral.Expanded.ToString()));
            str.AppendLine((layoutControlGroupHoleLegend.Expanded.ToString()));
            str.AppendLine((layoutControlGroupHoleTrack.Expanded.ToString()));
            str.AppendLine((layoutControlGroupFlags.Expanded.ToString()));
            str.AppendLine((layoutControlGroupAutoSurfaces.Expanded.ToString()));
            str.AppendLine((layoutControlGroupIntercepts.Expanded.ToString()));

            return str.ToString();
        }

        /// <exclude />
        public void SetLayoutString(string str)
        {
            // A null or empty string leaves every group's expanded state as it is.
            if (string.IsNullOrEmpty(str))
                return;

            // ReadLine returns null after the last line, so a string with fewer than six lines
            // updates only the first groups and leaves the rest unchanged. Blank lines are
            // skipped, but any other text that bool.Parse does not accept as True or False throws
            // FormatException.
            StringReader stream = new StringReader(str);
            string value = stream.ReadLine();

            if (!string.IsNullOrEmpty(value))
                layoutControlGroupGeneral.Expanded = bool.Parse(value);

            // The groups must be read in the same order GetLayoutString wrote them; reordering
            // either method shifts each saved state onto the wrong group.
            value = stream.ReadLine();
            if (!string.IsNullOrEmpty(value))
                layoutControlGroupHoleLegend.Expanded = bool.Parse(value);

            value = stream.ReadLine();
            if (!string.IsNullOrEmpty(value))
                layoutControlGroupHoleTrack.Expanded = bool.Parse(value);

            value = stream.ReadLine();
            if (!string.IsNullOrEmpty(value))
                layoutControlGroupFlags.Expanded = bool.Parse(value);

            value = stream.ReadLine();
            if (!string.IsNullOrEmpty(value))
                layoutControlGroupAutoSurfaces.Expanded = bool.Parse(value);

            value = stream.ReadLine();
            if (!string.IsNullOrEmpty(value))
                layoutControlGroupIntercepts.Expanded = bool.Parse(value);
        }

        #endregion


        private void SetBlast(IEntityOwner owner)
        {
            // Assigning DataOwner in the designer has no effect.
            if (DesignMode)
                return;

            // An owner that does not implement IHoleVisibilityOwner becomes null here, which
            // disables the check boxes below just as a null owner does.
            _HoleOwner = owner as IHoleVisibilityOwner;

            // Visibility items are attached before the lists are rebuilt, so SetUpNames reads
            // check states from the new owner's HoleVisibilityMgr.
            AttachHoleVisibilityItems();

            SetUpNames();

            // Only CheckEdit controls that are direct children of this control or of the five
            // panels below are enabled or disabled here; controls nested deeper, or in other
            // panels, are left as they are by these loops.
            foreach (Control ctrl in Controls)
                if (ctrl is CheckEdit)
                    ctrl.Enabled = (_HoleOwner != null);

            foreach (Control ctrl in panelHoleLegend.Controls)
                if (ctrl is CheckEdit)
                    ctrl.Enabled = (_HoleOwner != null);

            foreach (Control ctrl in panelGeneral.Controls)
                if (ctrl is CheckEdit)
                    ctrl.Enabled = (_HoleOwner != null);

            foreach (Control ctrl in panelFlags.Controls)
                if (ctrl is CheckEdit)
                    ctrl.Enabled = (_HoleOwner != null);

            foreach (Control ctrl in panelIntercepts.Controls)
                if (ctrl is CheckEdit)
                    ctrl.Enabled = (_HoleOwner != null);

            foreach (Control ctrl in panelAutoSurfaces.Controls)
                if (ctrl is CheckEdit)
                    ctrl.Enabled = (_HoleOwner != null);

            // The indicator size comes from SPBlast user settings, so an owner of any other type
            // keeps the current size.
            if (Blast != null)
            {
                SetIndicatorSize(Blast.UserSettings.HoleFlagsIndicatorSize);
            }

            // The combo box index and the tab page index are set to the same value, so the combo
            // box's item order must match the tab pages' order.
            comboBoxFlagTypeSelector.SelectedIndex = GetSelectedFlagType();
            XtraTabControlFlags.SelectedTabPageIndex = comboBoxFlagTypeSelector.SelectedIndex;

            // Runs last, after the owner, lists and selected flag tab are all in place.
            UpdateEnableState();
        }


        #region PopulateCheckListBoxes

        /// <summary>
        /// Set up Material and Hole Type names in the dialog
        /// </summary>
        private void SetUpNames()
        {
            // Both lists are rebuilt from the current owner each time this runs, on load and on
            // every SetBlast.
            PopulateHoleTypeList();
            PopulateMaterialTypeList();
        }

        private void PopulateHoleTypeList()
        {
            // Clearing first keeps repeated calls from adding duplicate items, and leaves an empty
            // list when there is no SPBlast.
            checkListHoleTypes.Items.Clear();

            if (Blast == null)
                return;

            // Type numbers run from 1 to MAX_HOLE_TYPES, while HoleDefaults is indexed from zero,
            // so type 1 reads HoleDefaults[0].
            for (int i = 1; i <= CDDefinitions.MAX_HOLE_TYPES; i++)
            {
                // _HoleOwner is cast to SPBlast. An owner that is not an SPBlast has already
                // returned above, leaving the list empty.
                ListBoxHoleType item = new ListBoxHoleType(i, (_HoleOwner as SPBlast).SPDesignData.HoleDefaults[i - 1].Name);
                // A type with no FlagsVisibilityType value is added unchecked; otherwise its check
                // comes from the owner's visibility manager.
                bool checkState = item.FlagsVisibilityType.HasValue ? _HoleOwner.HoleVisibilityMgr.IsVisible(item.FlagsVisibilityType.Value) : false;
                checkListHoleTypes.Items.Add(new CheckedListBoxItem(item, checkState));
            }

            checkListHoleTypes.MultiColumn = true;
            // Called after every item is added, so the "all" box reflects the complete list.
            SetHoleTypeCheckAll();
        }

        private void PopulateMaterialTypeList()
        {
            checkListMaterialTypes.Items.Clear();

            if (Blast == null)
                return;

            for (int i = 1; i <= CDDefinitions.MAX_MATERIAL_TYPES; i++)
            {
                // Same 1-based numbering as hole types: material type 1 reads MaterialTypes[0].
                ListBoxMaterialType item = new ListBoxMaterialType(i, (_HoleOwner as SPBlast).SPDefaultValues.MaterialTypes[i - 1]);
                // Material types with no VisibilityType value start unchecked.
                bool checkState = item.VisibilityType.HasValue ? _HoleOwner.HoleVisibilityMgr.IsVisible(item.VisibilityType.Value) : false;
                checkListMaterialTypes.Items.Add(new CheckedListBoxItem(item, checkState));
            }

            checkListMaterialTypes.MultiColumn = true;
            // Syncs the material "all" box with the finished list.
            SetMaterialTypeCheckAll();
        }

        private void SetHoleTypeCheckAll()
        {
            // Checked only when every item is checked; with 3 of 5 types checked it is unchecked.
            // An empty list gives 0 equal to 0, so the box is checked when there is no SPBlast.
            checkFlagsHoleTypesAll.Checked = (checkListHoleTypes.CheckedItemsCount == checkListHoleTypes.ItemCount);
        }

        private void SetMaterialTypeCheckAll()
        {
            // Same rule as for hole types, including being checked when the list is empty.
            checkFlagsMaterialTypesAll.Checked = (checkListMaterialTypes.CheckedItemsCount == checkListMaterialTypes.ItemCount);
        }
        #endregion
    }
}
