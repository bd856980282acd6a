/*
 * A modal dialog for editing one or more blasthole entities. The static Execute creates the form,
 * gives it the entity list, the owner and a read-only flag, shows it over a parent window, and
 * returns true only when it closes with OK. The constructor builds the designer controls first and
 * then a preferences manager bound to the form. The many private bool fields hold editing state
 * shared by the form's handlers. Execute sets its fields only after the constructor has finished,
 * so the constructor cannot use the entities, blast or read-only flag; code that needs them has to
 * run once the form is loading or showing.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using Calnoza.WinForms;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraTab;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Forms;
using Galmevo.WinForms;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Controls;
using Cosmos.HoleLogic.DesignAdjustments;
namespace Galmevo.SPCommon.Forms
{
    /// <summary>
    /// Edit details about a blasthole(s), including design and loading details
    /// </summary>
    public partial class frmEditHoleDlg : XtraForm, IFormTranslationCheck
    {
        
        /// <summary>
        /// Readonly, so it can only be set in the constructor. It is created after
        /// InitializeComponent, so every designer control already exists when the manager receives
        /// the form.
        /// </summary>
        private readonly UserInterfacePrefsMgr _UIPrefs;
        /// <summary>
        /// Holds the caller's list reference as Execute passes it, with no null or empty check. The
        /// caller and this form therefore share the same list and the same BaseEntity objects.
        /// </summary>
        private List<BaseEntity> _Entities;
        /// <summary>
        /// Starts false, as do the other bool state fields without an initializer. Nothing in the
        /// constructor or Execute changes them, so each remains false until a handler sets it.
        /// </summary>
        private bool _ManualChange;    // If the user making the change is specifying specific values
        private bool _AvoidRules;      // If the design rules are to be applied or not
        /// <summary>
        /// No initializer, so it is false when the dialog opens. Only code that runs after
        /// construction can lock the design.
        /// </summary>
        private bool _DesignLocked;
        private bool _HasActualCharging;  // If one or more of the holes being edited have Actual charging records
        private bool _HasActualLoading;  // If one or more of the holes being edited have Actual loading records
        /// <summary>
        /// Filled by an "as" cast in Execute. It is null when the owner passed in is null or is not
        /// an SPBlast, so any code that reads it must allow for null.
        /// </summary>
        private SPBlast _SPBlast;
        private bool _WasManuallyEditted; // If the actual values were manually changed
        private bool _TimingEditted; // If the NPV was entered by the user instead of calculated.
        /// <summary>
        /// Starts null. Neither the constructor nor Execute creates it, so it has no value until
        /// the form itself builds a font.
        /// </summary>
        private Font _ItalicFont;
        private bool _HasLoggedDets;     // Check to lock things if we have logged Electronic dets
        /// <summary>
        /// Copied from Execute's readOnly argument before the dialog is shown. It is still false
        /// while the constructor runs.
        /// </summary>
        private bool _ReadOnly;      // Read only
        private bool _IsWetEditted;
        private bool _MaintainGradeRL;   // If true when saving, maintain grade RL rather than bench height
        private bool _AllowISChanges;  // If the InstrumentTransform is allowed to be changed
        /// <summary>
        /// Field initializers run before the constructor body, so this is already true while
        /// InitializeComponent creates controls and wires events. Any change event raised during
        /// that setup therefore sees the flag set. It stays true until code that runs later sets it
        /// false.
        /// </summary>
        private bool _Setup = true;  // preventing event handling / multiple event calls while setting up the first values on the form

        /// <summary>
        /// The container used in the standard WinForms designer pattern for non-visual components
        /// that InitializeComponent creates alongside the controls.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private SimpleButton btnCancel;
        private SimpleButton btnOK;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage xtraTabGeneral;
        private XtraTabPage xtraTabDrillData;
        private XtraTabPage xtraTabStrata;
        private XtraTabPage xtraTabLoading;
        private GroupControl groupControl2;
        private TextEdit editID;
        private LabelControl labelControl1;
        private LabelControl labelControl3;
        private LabelControl labelControl2;
        private SimpleButton btnEditLoading;
        private SimpleButton btnEmpty;
        private SimpleButton simpleButton2;
        private LabelControl labelControl10;
        private LabelControl labelControl11;
        private ComboBoxEdit comboBoxEdit4;
        private CheckEdit checkEdit4;
        private SpinEdit spinEdit6;
        private CheckEdit chkManual;
        private LabelControl labelControl20;
        /// <summary>
        /// The intercept spin edits run from A to X, 24 letters in all. Most of them sit beside a
        /// labIntercept?Unit label field with the same letter, and the form also declares 24
        /// chkImported check boxes. The shown code does not say how the letters and the numbers
        /// relate.
        /// </summary>
        private SpinEdit editInterceptJ;
        private LabelControl labelControl21;
        private SpinEdit editInterceptI;
        private LabelControl labelInterI;
        private SpinEdit editInterceptH;
        private LabelControl labelInterH;
        private SpinEdit editInterceptG;
        private LabelControl labelInterG;
        private SpinEdit editInterceptF;
        private LabelControl labelInterF;
        private SpinEdit editInterceptE;
        private LabelControl labelInterD;
        private SpinEdit editInterceptD;
        private LabelControl labelInterC;
        private SpinEdit editInterceptC;
        private LabelControl labelInterB;
        private SpinEdit editInterceptB;
        private LabelControl labelInterA;
        private SpinEdit editInterceptA;
        private SimpleButton btnLoadingFactor;
        private SimpleButton btnApplyRules;
        private LoadingChart loadingChart;
        private LabelControl labTemplateName;
        private ucGroupComboEdit cbxMaterialType;
        private ucGroupComboEdit cbxHoleType;
        private LabelControl labInterceptAUnit;
        private LabelControl labInterceptJUnit;
        private LabelControl labInterceptIUnit;
        private LabelControl labInterceptHUnit;
        private LabelControl labInterceptGUnit;
        private LabelControl labInterceptFUnit;
        private LabelControl labInterceptEUnit;
        private LabelControl labInterceptDUnit;
        private LabelControl labInterceptCUnit;
        private LabelControl labInterceptBUnit;
        private LabelControl labelControl34;
        private SimpleButton btnApply;
        private LabelControl labInterceptLUnit;
        private LabelControl labelControl36;
        private SpinEdit editInterceptL;
        private LabelControl labInterceptKUnit;
        private LabelControl labelControl33;
        private SpinEdit editInterceptK;
        private SimpleButton btnGamma;
        private SimpleButton btnClearGamma;
        private LabelControl labelControl22;
        private SimpleButton btnEBSOffsets;
        private CheckEdit checkRedFlag;
        private CheckEdit checkOrangeFlag;
        private CheckEdit checkGreenFlag;
        private CheckEdit checkBlueFlag;
        private SimpleButton btnInterceptHistories;
        private PanelControl panelControl1;
        private SimpleButton btnDesignHistory;
        private ucGroupSpinEdit editSpecificEnergy;
        private LabelControl labelControl38;
        private LabelControl labelControl7;
        /// <summary>
        /// A grid with one view and two columns, one named for time and one for action.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridHistory;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTime;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAction;
        private CheckEdit chkShowActualLoading;
        private LabelControl labelControl24;
        private CheckEdit chkImported12;
        private CheckEdit chkImported11;
        private CheckEdit chkImported10;
        private CheckEdit chkImported9;
        private CheckEdit chkImported8;
        private CheckEdit chkImported7;
        private CheckEdit chkImported6;
        private CheckEdit chkImported5;
        private CheckEdit chkImported4;
        private CheckEdit chkImported3;
        private CheckEdit chkImported2;
        private CheckEdit chkImported1;
        private XtraScrollableControl xtraScrollableControl1;
        private CheckEdit chkImported24;
        private SpinEdit editInterceptM;
        private CheckEdit chkImported23;
        private LabelControl labelControl39;
        private CheckEdit chkImported22;
        private SpinEdit editInterceptN;
        private CheckEdit chkImported21;
        private LabelControl labelControl41;
        private CheckEdit chkImported20;
        private SpinEdit editInterceptO;
        private CheckEdit chkImported19;
        private LabelControl labelControl44;
        private CheckEdit chkImported18;
        private SpinEdit editInterceptP;
        private CheckEdit chkImported17;
        private LabelControl labelControl45;
        private CheckEdit chkImported16;
        private SpinEdit editInterceptQ;
        private CheckEdit chkImported15;
        private LabelControl labelControl46;
        private CheckEdit chkImported14;
        private SpinEdit editInterceptR;
        private CheckEdit chkImported13;
        private LabelControl labelControl47;
        private SpinEdit editInterceptS;
        private LabelControl labelControl48;
        private SpinEdit editInterceptT;
        private LabelControl labelControl49;
        private SpinEdit editInterceptU;
        private LabelControl labelControl50;
        private LabelControl labInterceptXUnit;
        private SpinEdit editInterceptV;
        private LabelControl labelControl52;
        private LabelControl labelControl53;
        private SpinEdit editInterceptX;
        private LabelControl labInterceptMUnit;
        private LabelControl labInterceptWUnit;
        private LabelControl labInterceptNUnit;
        private LabelControl labelControl57;
        private LabelControl labInterceptOUnit;
        private SpinEdit editInterceptW;
        private LabelControl labInterceptPUnit;
        private LabelControl labInterceptVUnit;
        private LabelControl labInterceptQUnit;
        private LabelControl labInterceptUUnit;
        private LabelControl labInterceptRUnit;
        private LabelControl labInterceptTUnit;
        private LabelControl labInterceptSUnit;
        private GroupControl groupControl3;
        /// <summary>
        /// A plain ComboBoxEdit, unlike the material and hole type selectors, which are the
        /// ucGroupComboEdit user control.
        /// </summary>
        private ComboBoxEdit cbxIgnoreIntercepts;
        private LabelControl labelControl51;
        private LabelControl labIgnoreMixed;
        private GroupControl grpRedrill;
        private LabelControl labelControl55;
        /// <summary>
        /// Sits in the grpRedrill group next to a combo box and a list box. Only the declarations
        /// are shown, so how the three interact cannot be stated.
        /// </summary>
        private CheckEdit chkRedrill;
        private ComboBoxEdit cbxRedrillOf;
        private ListBoxControl lbBoxRedrills;
        private LabelControl labelControl14;
        private PanelControl panelControl3;
        private PanelControl panelControl4;
        private PanelControl panelControl5;
        private XtraTabPage xtraTabDesign;
        private LabelControl labDesignState;
        private GroupControl groupControl4;
        private LabelControl labelControl15;
        /// <summary>
        /// Most design values on the design tab use the ucGroupSpinEdit user control instead of a
        /// plain SpinEdit, and many of them have a lab*Unit label next to them.
        /// </summary>
        private ucGroupSpinEdit editDesignDiameter;
        private LabelControl labDesignDiameterUnit;
        private LabelControl labelControl29;
        private LabelControl labelControl28;
        private LabelControl labelControl27;
        private ucGroupSpinEdit editDesignBench;
        private ucGroupSpinEdit editDesignSubdrill;
        private ucGroupSpinEdit editDesignRL;
        private LabelControl labelControl31;
        private LabelControl labelControl30;
        private ucGroupSpinEdit editDesignAngle;
        private PanelControl panelControl2;
        private SimpleButton btnDrillMethodMixed;
        private ucGroupComboEdit cbxDrillFloor;
        private RadioGroup rgbDrillMethod;
        private ucGroupSpinEdit editDesignBearing;
        private CheckEdit chkMaintainPlane;
        private LabelControl labDesignBenchUnit;
        private CheckEdit chkFixBench;
        private LabelControl labDesignSubdrillUnit;
        private LabelControl labDesignGradeRLUnit;
        private LabelControl labelControl23;
        private LabelControl labelControl37;
        private LabelControl labelControl40;
        private GroupControl groupControl1;
        private GroupControl groupControl5;
        private SimpleButton btnDesignCoordsNull;
        private ucCoordsEdit designCoordsEdit;
        private ucGroupSpinEdit editDesignLength;
        private LabelControl labelControl32;
        private LabelControl labDesignLengthUnit;
        private LabelControl labelControl12;
        private ucCheckEdit ucCheckNotDrilled;
        /// <summary>
        /// The drill data fields come in pairs of textDrillDesign* and editDrill* for X, Y, Z, toe
        /// X, Y and Z, length, angle, bearing and diameter. Many pairs also have a labDrill*Unit
        /// label.
        /// </summary>
        private ucGroupSpinEdit textDrillDesignX;
        private ucGroupSpinEdit editDrillX;
        private LabelControl labDrillXUnit;
        private LabelControl labelControl17;
        private LabelControl labelControl67;
        private LabelControl labelControl6;
        private ucGroupSpinEdit textDrillDesignToeZ;
        private ucGroupSpinEdit editDrillToeZ;
        private LabelControl labDrillToeZUnit;
        private LabelControl labelControl66;
        private ucGroupSpinEdit textDrillDesignAngle;
        private ucGroupSpinEdit editDrillAngle;
        private LabelControl labelControl61;
        private LabelControl labelControl62;
        private ucGroupSpinEdit textDrillDesignLength;
        private ucGroupSpinEdit editDrillLength;
        private LabelControl labDrillLengthUnit;
        private LabelControl labelControl60;
        private ucGroupSpinEdit textDrillDesignToeY;
        private ucGroupSpinEdit editDrillToeY;
        private LabelControl labDrillToeYUnit;
        private LabelControl labelControl58;
        private ucGroupSpinEdit textDrillDesignToeX;
        private ucGroupSpinEdit editDrillToeX;
        private LabelControl labDrillToeXUnit;
        private LabelControl labelControl43;
        private ucGroupSpinEdit textDrillDesignZ;
        private ucGroupSpinEdit editDrillZ;
        private LabelControl labDrillZUnit;
        private LabelControl labelControl35;
        private ucGroupSpinEdit textDrillDesignY;
        private ucGroupSpinEdit editDrillY;
        private LabelControl labDrillYUnit;
        private LabelControl labelControl25;
        private SimpleButton btnDrillMultiple;
        private XtraTabPage xtraTabMeasure;
        /// <summary>
        /// The measure tab pairs measTextDesign* fields with editMeasured* fields for X, Y, Z,
        /// diameter and length. measTextDesignFirstLength has no editMeasured partner among the
        /// fields.
        /// </summary>
        private ucGroupSpinEdit measTextDesignFirstLength;
        private LabelControl labMeasFirstLengthUnit;
        private LabelControl labelControl80;
        private ucGroupSpinEdit measTextDesignLength;
        private ucGroupSpinEdit editMeasuredLength;
        private LabelControl labMeasureLengthUnit;
        private LabelControl labelControl78;
        private ucGroupSpinEdit measTextDesignDia;
        private ucGroupSpinEdit editMeasuredDia;
        private LabelControl labMeasDiaUnit;
        private LabelControl labelControl76;
        private ucGroupSpinEdit measTextDesignZ;
        private ucGroupSpinEdit editMeasuredZ;
        private LabelControl labMeasuredZUnit;
        private LabelControl labelControl74;
        private ucGroupSpinEdit measTextDesignY;
        private ucGroupSpinEdit editMeasuredY;
        private LabelControl labMeasuredYUnit;
        private LabelControl labelControl72;
        private ucGroupSpinEdit measTextDesignX;
        private ucGroupSpinEdit editMeasuredX;
        private LabelControl labMeasuredXUnit;
        private LabelControl labelControl70;
        private LabelControl labelControl68;
        private LabelControl labelControl69;
        private LabelControl labelControl16;
        /// <summary>
        /// ucCheckEdit is a different type from the DevExpress CheckEdit used elsewhere on the
        /// form. It is used for the potential misfire, abandoned and not-drilled flags.
        /// </summary>
        private ucCheckEdit ucPotentialMisfire;
        private LabelControl labelControl13;
        private ucCheckEdit ucCheckAbandoned;
        private LabelControl labelControl4;
        private LabelControl labelControl5;
        private LabelControl labelControl8;
        private LabelControl labTempUnit;
        private LabelControl labWetSideUnit;
        private ucGroupSpinEdit editWater;
        private LabelControl labWaterUnit;
        private ucGroupSpinEdit editWetSides;
        private ucGroupSpinEdit editTemp;
        private CheckEdit chkIsWet;
        private ucGroupSpinEdit textDrillDesignDia;
        private ucGroupSpinEdit editDrillDia;
        private LabelControl labDrillDiaUnit;
        private LabelControl labelControl54;
        private ucGroupSpinEdit textDrillDesignBearing;
        private ucGroupSpinEdit editDrillBearing;
        private LabelControl labelControl63;
        private LabelControl labelControl64;
        private SimpleButton btnMeasuresMultiple;
        private LabelControl labelControl9;
        private ucGroupSpinEdit editDesignAdjustedLength;
        private LabelControl labelControl18;
        private LabelControl labUpdatedDesignUnit;
        private PanelControl panelControl6;
        private LabelControl labelEbsLong;
        private LabelControl labelEbsLat;
        private LabelControl labelControl59;
        private LabelControl labelControl65;
        private LabelControl labelCosmosLong;
        private LabelControl labelCosmosLat;
        private LabelControl labelControl26;
        private LabelControl labelControl19;
        private LabelControl labelControl56;
        private LabelControl labelControl42;
        private LabelControl labelConflict;
        private LabelControl labelWaterAfterStandoff;
        private LabelControl labelWaterAfterBackfill;
        /// <summary>
        /// One of two PictureEdit controls, one beside the design diameter and one beside the drill
        /// diameter. Each sits among its own panel controls.
        /// </summary>
        private PictureEdit pictureDiameterWarning;
        private PanelControl panelControl7;
        private PanelControl panelControl8;
        private PictureEdit pictureDrillDiameterWarning;

        /// <summary>
        /// Static method of display this dialogue
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="owner"></param>
        /// <param name="entities"></param>
        /// <param name="readOnly"></param>
        /// <returns></returns>
        public static bool Execute(IWin32Window parent, IEntityOwner owner, List<BaseEntity> entities, bool readOnly)
        {
            // The using block disposes the dialog whenever this method exits, whether it returns
            // normally or ShowDialog throws. The result is computed inside the block, so it never
            // comes from a disposed form.
            using (var dlg = new frmEditHoleDlg())
            {
                // These assignments run after the constructor and before ShowDialog. Handlers for
                // the form's load and show events can therefore see them, but InitializeComponent
                // cannot. The list is stored as the same reference, not copied.
                dlg._Entities = entities;
                // An owner of any other type, or a null owner, leaves _SPBlast null without an
                // exception. The dialog still opens.
                dlg._SPBlast = owner as SPBlast;
                // Stored before the form is shown, so the flag already has its final value when
                // the controls are first filled.
                dlg._ReadOnly = readOnly;

                // ShowDialog blocks until the form closes. Only DialogResult.OK returns true.
                // Cancel, or closing the modal form with its close box, which WinForms reports as
                // Cancel, returns false. Whether the entities were changed when false is returned
                // depends on the form's own handlers.
                return dlg.ShowDialog(parent) == DialogResult.OK;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="frmEditHoleDlg" /> class.
        /// </summary>
        public frmEditHoleDlg()
        {
            // This call is required by the designer.
            InitializeComponent();
            // This has to follow InitializeComponent, because the manager receives a form whose
            // controls already exist. The field is readonly, so this constructor is the only place
            // it can be set.
            _UIPrefs = new UserInterfacePrefsMgr(this);
        }
    }
}
