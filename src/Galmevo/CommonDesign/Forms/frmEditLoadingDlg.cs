/*
 * Runs a modal dialog for editing one hole's explosive loading. Every public Execute overload
 * funnels into the private Execute, which builds the form, assigns the loading, option flags, hole
 * data, subdrill and update list to fields, shows the form modally and reports whether OK was
 * pressed and whether timing changed. Form1_Load then keeps a clone of the loading and sets grid
 * column visibility, buttons and chart display from the loading type and the option bits. It binds
 * the pick lists, decks and sorted initiation points to the grids and chart. It clears the change
 * flags last, so the set-up steps do not count as user edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Calnoza.Utils;
using Calnoza.WinForms;
using DevExpress.Utils;
using DevExpress.Utils.Behaviors;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Galmevo.CommonDesign.Controls;
using Galmevo.CommonDesign.Forms;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary;
using QuateLio;
using Galmevo.WinForms;
using Galmevo.CommonDesign.Properties;


namespace Galmevo.CommonDesign.Forms
{
    public partial class frmEditLoadingDlg : XtraForm, IFormTranslationCheck
    {
        /// <summary>
        /// Each option is a distinct power of two, so callers OR them into one int and the form
        /// tests each with (_Options &amp; flag). For example, EL_SHOW_INTERCEPTS | EL_SHOW_WATER =
        /// 2 | 8 = 10 turns on both the intercept display and the water display.
        /// </summary>
        public const int EL_READ_ONLY = 1;
        public const int EL_SHOW_INTERCEPTS = 2;
        public const int EL_SHOW_RL = 4;
        public const int EL_SHOW_WATER = 8;
        public const int EL_INC_TIES = 16;
        public const int EL_FIXED_LENGTH = 32;
        public const int EL_FIXED_DIAMETER = 64;
        public const int EL_USE_TABLES = 128;
        public const int EL_SHOW_GRADE = 256;
        public const int EL_USE_MWD = 512;
        public const int EL_USE_LIMITS = 1024;
        public const int EL_LFACTOR_READONLY = 2048;

        /// <summary>
        /// Clone of the loading, taken in Form1_Load before any strata segments are removed, so it
        /// still holds the loading as it was passed in.
        /// </summary>
        HoleLoading _SaveLoading;
        /// <summary>
        /// The loading being edited in place: its Decks list is bound directly to gridExpl, and it
        /// is also handed to loadingChart1.
        /// </summary>
        HoleLoading _Loading;
        /// <summary>
        /// These pick lists are filled by GetPickLists in Form1_Load, and their Items become the
        /// data sources of the lookup editors and the cord trace combo.
        /// </summary>
        PickList _ExplPickList;
        PickList _PrimerPickList;
        PickList _ISPickList;
        PickList _CordPickList;
        PickList _DrxPickList;
        /// <summary>
        /// Bitwise combination of the EL_ flags, set by Execute before the form is shown.
        /// </summary>
        int _Options;
        UserInterfacePrefsMgr _UIPrefs;
        /// <summary>
        /// Set to the loading's length only when EL_FIXED_LENGTH is in the options; otherwise it
        /// keeps its default of zero.
        /// </summary>
        double _FixedLength;
        /// <summary>
        /// When this is null the Apply button is hidden in Form1_Load.
        /// </summary>
        List<BaseEntity> _UpdateObjs;
        bool _Applied;
        RepositoryItem _EmptyEditor;
        /// <summary>
        /// Both flags are reset at the end of Form1_Load, and _TimingChanged is passed back to the
        /// caller through Execute's timingChange out parameter.
        /// </summary>
        bool _Changed;
        bool _TimingChanged;
        IBlastHoleData _HoleData;
        /// <summary>
        /// Taken from the hole's DesignSubDrill or Subdrill, and 0 for the overloads that receive
        /// no hole.
        /// </summary>
        double _SubDrill;
        /// <summary>
        /// Sets the initial checked state of checkOnlyCpexExplosives in Form1_Load.
        /// </summary>
        bool _CpexOnly;
        /// <summary>
        /// Created in the constructor over gridISView to control which of its hidden columns are
        /// shown.
        /// </summary>
        GridViewColumnVisibilityManager gridISViewVisibilityManager;

        private IContainer components;
        private GridControl gridExpl;
        private GridView gridExplView;
        private GridControl gridIS;
        private GridView gridISView;
        private GridColumn gridColumn1;
        private GridColumn gridColumn2;
        private GridColumn gridColumn3;
        private GridColumn gridColumn4;
        private GridColumn gridColumn5;
        private GridColumn gridColumn6;
        private GridColumn gridColumn7;
        private GridColumn gridColumn8;
        private GridColumn gridColumn9;
        private GridColumn gridColumn10;
        private GridColumn gridColumn11;
        private RepositoryItemCheckEdit repositoryCheckVary;
        private RepositoryItemImageComboBox repositoryImagesStrata;
        private ImageCollection imageCollection1;
        private RepositoryItemCheckEdit repositoryStdCheckEdit;
        private RepositoryItemLookUpEdit repositoryExplLookup;
        private SimpleButton btnVary;
        private SimpleButton btnStrata;
        private SimpleButton btnAddDeck;
        private SimpleButton btnDeleteDeck;
        private SimpleButton btnTopPrime;
        private SimpleButton btnMidPrime;
        private SimpleButton btnBotPrime;
        private SimpleButton btnGradePrime;
        private SimpleButton btnDeleteInit;
        private SimpleButton btnAddInit;
        private RepositoryItemSpinEdit repositoryEditLength;
        private RepositoryItemSpinEdit repositoryEditTol;
        private RepositoryItemSpinEdit repositoryEditWeight;
        private RepositoryItemSpinEdit repositoryItemEditItems;
        private RepositoryItemSpinEdit repositoryItemEditLF;
        private GridColumn colIdx;
        private GridColumn colInitiator;
        private GridColumn colDepth;
        private GridColumn colBooster;
        private GridColumn colNumber;
        private GridColumn colDelay;
        private GridColumn colOffset;
        private RepositoryItemLookUpEdit repositoryInitiatorLookUp;
        private RepositoryItemSpinEdit repositoryEditDepth;
        private RepositoryItemLookUpEdit repositoryLookUpPrimer;
        private RepositoryItemSpinEdit repositoryEditCount;
        private RepositoryItemSpinEdit repositoryEditDelay;
        private RepositoryItemSpinEdit repositoryEditOffset;
        private LoadingChart loadingChart1;
        private SimpleButton btnTables;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private LabelControl labelFirstIntercept;
        private ComboBoxEdit cbxFirstIntercept;
        private SimpleButton btnAddDeckBefore;
        private SimpleButton btnSave;
        private SimpleButton btnLoad;
        private OpenFileDialog openFileLoading;
        private SaveFileDialog saveFileLoading;
        private SimpleButton btnSetDiam;
        private RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private RepositoryItemImageEdit repositoryItemImageEdit1;
        private SimpleButton btnApply;
        private SimpleButton btnCopyClipboard;
        private ComboBoxEdit cbxCordTrace;
        private RadioGroup rgpGoldDet;
        private LabelControl labelControl1;
        private GridColumn gridColumn19;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private LabelControl labelControl2;
        private GridColumn gridColumn20;
        private RepositoryItemRadioGroup EmptyEditor;
        private GridColumn gridColumn21;
        private RepositoryItemSpinEdit repositoryEditPF;
        private SimpleButton btnProfile;
        private GridView gridView1;
        private GridColumn gridColumn22;
        private GridColumn gridColumn23;
        private GridColumn gridColumn24;
        private GridColumn gridColumn25;
        private RepositoryItemButtonEdit repositoryItemDensityBtn;
        private RepositoryItemTextEdit repositoryItemDensity;
        private GridColumn colIkonID;
        private GridColumn colDrx;
        private RepositoryItemLookUpEdit repositoryDrxLookup;
        private BehaviorManager behaviorManager1;
        private GridColumn colDrxID;
        private GridColumn colBoosterID;
        private CheckEdit checkOnlyCpexExplosives;
        private GridColumn gridColumn12;
        private RepositoryItemSpinEdit repositoryEditWTol;
        private GridColumn gridColumn13;
        private RepositoryItemSpinEdit repositoryEditMaxWeight;

        /// <summary>
        /// These four fields are registered with _UIPrefs by name in Form1_Load. Because the names
        /// are passed as strings, renaming a field must be matched there.
        /// </summary>
        String _SearchDir = "";                        // the default search directory
        String _FileName = "Save.load";                           // the default file name
        String _LastISXRID = "";
        String _LastDRXXRID = "";

        public HoleLoading Loading
        {
            get { return _Loading; }
            set { _Loading = value; }
        }
        /// <summary>
        /// Upper bound on the number of intercept names offered in cbxFirstIntercept; the
        /// constructor raises it according to feature settings.
        /// </summary>
        int _MaxStrata = CDDefinitions.MAX_STRATA_PRM;

        

        public frmEditLoadingDlg()
        {
            InitializeComponent();

            // A chained assignment that makes all three lookup editors use the "Name" field for
            // their first column.
            repositoryInitiatorLookUp.Columns[0].FieldName = repositoryLookUpPrimer.Columns[0].FieldName
                                                                  = repositoryExplLookup.Columns[0].FieldName = "Name";
            _UIPrefs = new UserInterfacePrefsMgr(this);             // create the UI prefs for remembering screen position

            // The 24-intercept check comes second, so when both feature conditions hold,
            // MAX_STRATA wins over MAX_STRATA_GALMEVO.
            if (SPFeatures.Variant == SPFeatures.SPVariant.ShotplusGalmevo || SPFeatures.Allow12Intercepts)
            {
                _MaxStrata = CDDefinitions.MAX_STRATA_GALMEVO;
            }

            if (SPFeatures.Allow24Intercepts)
            {
                _MaxStrata = CDDefinitions.MAX_STRATA;
            }

            // select hidden columns to be visualised
            gridISViewVisibilityManager = new GridViewColumnVisibilityManager(gridISView);

            
        }

        /// <summary>
        /// Chooses the hole's ActualLoading or its design Loading. A null hole yields a null
        /// loading, so the core Execute returns false without showing anything. Subdrill falls back
        /// to 0 when the hole is null.
        /// </summary>
        public static bool Execute(IWin32Window parent, BaseHole hole, bool useActualLoading, int options,
                                   List<BaseEntity> updateObjs, out bool timingChange, String caption = null,
                                   IBlastHoleData holeData = null)
        {
            return Execute(parent, useActualLoading ? hole?.ActualLoading : hole?.Loading, options, updateObjs, caption,
                           holeData, hole?.DesignSubDrill ?? 0, out timingChange);
        }

        /// <summary>
        /// Sets noInit to true, so the initiation controls are hidden before display. The timing
        /// change result is received and then discarded.
        /// </summary>
        public static bool ExecuteNoInit(IWin32Window parent, HoleDesignData hole, int options, List<BaseEntity> updateObjs, String caption = null, IBlastHoleData holeData = null)
        {
            return Execute(parent, hole?.Loading, options, updateObjs, caption,
                           holeData, hole?.Subdrill ?? 0, out var timingChanged,false,true);
        }
        /// <summary>
        /// Unwraps the HoleLoading from the interface, passes subdrill 0 and ignores the timing
        /// result.
        /// </summary>
        public static bool Execute(IWin32Window parent, IHoleLoading loading, int options,
                           List<BaseEntity> updateObjs, String caption = null, IBlastHoleData holeData = null)
        {
            return Execute(parent, loading?.Loading, options, updateObjs , caption, holeData, 0, out _);
        }

        public static bool Execute(IWin32Window parent, HoleLoading loading, int options,
                                   List<BaseEntity> updateObjs, String caption = null, IBlastHoleData holeData = null)
        {
            return Execute(parent, loading, options, updateObjs, caption, holeData, 0, out _);
        }

        /// <summary>
        /// Same as the overload above, but lets the caller restrict the dialog to Cpex explosives.
        /// </summary>
        public static bool Execute(IWin32Window parent, HoleLoading loading, int options,
                                   List<BaseEntity> updateObjs, String caption = null, IBlastHoleData holeData = null, bool cpexOnly = false)
        {
            return Execute(parent, loading, options, updateObjs, caption, holeData, 0, out _,cpexOnly);
        }


        /// <summary>
        /// Core launcher that all the overloads above call.
        /// </summary>
        static bool Execute(IWin32Window parent, HoleLoading loading, int options, 
                            List<BaseEntity> updateObjs, String caption, IBlastHoleData holeData, double subdrill, out bool timingChange,bool cpexOnly=false,bool noInit=false)
        {
            bool retValue = false;
            timingChange = false;

            // With no loading there is no dialog: the method returns false and timingChange stays
            // false.
            if (loading != null)
            {
                // The using block disposes the form only after _TimingChanged has been read.
                using (frmEditLoadingDlg frmEditLoading = new frmEditLoadingDlg())
                {
                    frmEditLoading.Loading = loading;
                    frmEditLoading._HoleData = holeData;
                    frmEditLoading._Options = options;
                    frmEditLoading._SubDrill = subdrill;
                    frmEditLoading._UpdateObjs = updateObjs;

                    if (caption != null)
                        frmEditLoading.Text = caption;
                    frmEditLoading._CpexOnly = cpexOnly;
                    // This runs before ShowDialog, so the controls are already hidden when
                    // Form1_Load configures the rest of the form.
                    if (noInit)
                        frmEditLoading.HideISControls();
                    // Only DialogResult.OK counts as success; Cancel or closing the window returns
                    // false.
                    retValue = frmEditLoading.ShowDialog(parent) == DialogResult.OK;
                    timingChange = frmEditLoading._TimingChanged;
                }
            }

            return retValue;
        }



        List<String> webGenInitiators = new List<string>() { "I-KON W" };
        List<String> webGenBoosters = new List<string>() { "PENTEX W 16 - 454", "PENTEX W 8 - 227" };
        private void Form1_Load(object sender, EventArgs e)
        {
            // Restores position and size, then persists the listed private fields by name across
            // sessions.
            _UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
			_UIPrefs.RememberProperty(this, "_LastISXRID");
			_UIPrefs.RememberProperty(this, "_LastDRXXRID");
			_UIPrefs.RememberProperty(this, "_SearchDir");
			_UIPrefs.RememberProperty(this, "_FileName");

            // The wireless setting is passed to GetPickLists further down to choose which pick
            // lists to build.
            bool isWireless = BlastContext.Context.SPDefaultValues.IsWireless();
            loadingChart1.StrataColors = BlastContext.Context.SPDefaultValues.HorizonDefinedColours.Colors;

            // When there is no design data, sub-millisecond timing is treated as off.
            bool allowSubMSTiming = BlastContext.Context.SPDesignData != null &&
                                    BlastContext.Context.SPDesignData.AllowSubMSTiming;

            // The Tag on the delay and offset columns and editors selects which time display key
            // they use, so all four must agree.
            colDelay.Tag = repositoryEditDelay.Tag = colOffset.Tag = repositoryEditOffset.Tag =
                    allowSubMSTiming ? "EBSDELAY_TIME_SUBMILLISECOND" : "EBSDELAY_TIME";

            UIEditControlsMgr.SetUIEditor(gridExplView);
            UIEditControlsMgr.SetUIEditor(gridISView);

            // Apply is offered only when the caller supplied objects to update.
            btnApply.Visible = _UpdateObjs != null;

            // a dummy cell editor so that the editor selected is always set back to empty when
            // we are updating
            _EmptyEditor = new RepositoryItem();
            // A bare RepositoryItem is registered with the grid so that it can serve as a blank
            // editor for cells.
            gridExpl.RepositoryItems.Add(_EmptyEditor);
            btnCopyClipboard.Visible = _Loading != null;

            if (_Loading != null)
            {
                // The clone is taken before RemoveSegments below, so _SaveLoading keeps any strata
                // that the user agrees to delete.
                _SaveLoading = (HoleLoading)_Loading.Clone();

                // A loading that contains strata cannot be edited while intercepts are hidden. OK
                // strips the segments. Cancel sets DialogResult to Cancel, which closes the modal
                // form, although the rest of Load still runs.
                if ((_Options & EL_SHOW_INTERCEPTS) == 0 && _Loading.ContainsStrata())
                {
                    if (XtraMessageBox.Show(StrResources.stConfAdvStrataDelete, StrResources.stEditLoadingDisabled,
                                        MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        _Loading.RemoveSegments();
                    }
                    else
                    {
                        DialogResult = DialogResult.Cancel;
                    }
                }

                // Names shorter than 20 characters are used as they are; longer ones are replaced
                // by a letter built from the index, e.g. strata 0 gives 'A' and strata 2 gives
                // 'C'.
                for (int strata = 0; strata < _MaxStrata; strata++)
                {
                    String name = BlastContext.Context.SPDefaultValues.InterceptNames[strata];

                    if (name.Length < 20)
                        cbxFirstIntercept.Properties.Items.Add(name);
                    else
                        cbxFirstIntercept.Properties.Items.Add((Char)(((int)'A') + strata));
                }

                // Columns are addressed by position, so reordering the grid's columns changes
                // which column each of these lines affects.
                if (_Loading.LoadingType == HoleLoadingType.Design)
                {
                    gridExplView.Columns[2].Visible = true;
                    gridExplView.Columns[11].Visible = SPFeatures.AdvLoadingRules;
                    gridExplView.Columns[15].Visible = false;
                    gridExplView.Columns[16].Visible = false;
                    gridExplView.Columns[10].OptionsColumn.ReadOnly = 
                        (_Options & EL_LFACTOR_READONLY) != 0;
                    btnStrata.Visible = false;
                    btnTables.Visible = false;
                    btnProfile.Visible = false;
                    gridExplView.Columns[3].Width = 165;

                    // For a strata loading that has been manually edited, the vary button and
                    // column 1 are hidden.
                    if (_Loading.ManuallyEditted && _Loading.IsStrataLoading)
                    {
                        btnVary.Visible = false;
                        gridExplView.Columns[1].Visible = false;
                    }

                    labelFirstIntercept.Visible = false;
                    cbxFirstIntercept.Visible = false;
                }
                

                else if (_Loading.LoadingType == HoleLoadingType.Actual)
                {
                    gridExplView.Columns[2].Visible = true;
                    gridExplView.Columns[11].Visible = true;
                    gridExplView.Columns[16].Visible = false;


                    btnStrata.Visible = true;
                    btnTables.Visible = true;
                    btnProfile.Visible = true;

                    labelFirstIntercept.Visible = true;
                    cbxFirstIntercept.Visible = true;

                    // FirstIntercept is 1-based while the combo index is 0-based, so
                    // FirstIntercept 1 selects index 0, the first name added above.
                    cbxFirstIntercept.SelectedIndex = _Loading.FirstIntercept - 1;
                    gridExplView.Columns[10].OptionsColumn.ReadOnly =
                        (_Options & EL_LFACTOR_READONLY) != 0;
                }

                else
                {
                    // Any loading type other than Design or Actual gets a reduced layout that
                    // hides most columns and shows only column 16 among those set here.
                    gridExplView.Columns[1].Visible = false;
                    gridExplView.Columns[2].Visible = false;
                    gridExplView.Columns[5].Visible = false;
                    gridExplView.Columns[7].Visible = false;
                    gridExplView.Columns[8].Visible = false;
                    gridExplView.Columns[10].Visible = false;
                    gridExplView.Columns[11].Visible = false;
                    gridExplView.Columns[12].Visible = false;
                    gridExplView.Columns[13].Visible = false;
                    gridExplView.Columns[14].Visible = false;
                    gridExplView.Columns[15].Visible = false;
                    gridExplView.Columns[16].Visible = true;

                    btnStrata.Visible = false;
                    btnTables.Visible = false;
                    btnProfile.Visible = false;

                    labelFirstIntercept.Visible = false;
                    cbxFirstIntercept.Visible = false;
                }

                // remove all buttons above this when there, if flag isn't set
                if ((_Options & EL_USE_TABLES) == 0)
                {
                    btnTables.Visible = false;
                }

                // remove all buttons above this when there, if flag isn't set
                if ((_Options & EL_USE_MWD) == 0)
                {
                    // Without the MWD option, the profile button and the grid's detail expand
                    // buttons are both removed.
                    btnProfile.Visible = false;
                    gridExplView.OptionsView.ShowDetailButtons = false;
                }

                // remove all controls that are not apropriate when the intercepts are not to be handled
                if ((_Options & EL_SHOW_INTERCEPTS) == 0)
                {
                    // This repeats the intercept hiding for every loading type, including Actual,
                    // which showed these controls above.
                    gridExplView.Columns[2].Visible = false;
                    gridExplView.Columns[11].Visible = false;
                    btnStrata.Visible = false;
                    labelFirstIntercept.Visible = false;
                    cbxFirstIntercept.Visible = false;
                }

                if ((_Options & EL_FIXED_DIAMETER) != 0)
                {
                    btnSetDiam.Visible = false;
                }

                loadingChart1.SetOptions(BlastContext.Context.SPDefaultValues.LoadingChartPrefs);

                if ((_Options & EL_SHOW_INTERCEPTS) != 0)
                {
                    // The chart's intercept and RL labels, water and grade display follow the same
                    // option bits as the grid.
                    loadingChart1.InterceptPosition = LoadDiaShowPosition.ShowOnLeft;
                }
                else
                {
                    loadingChart1.InterceptPosition = LoadDiaShowPosition.DontShow;
                }

                if ((_Options & EL_SHOW_RL) != 0)
                {
                    loadingChart1.RLPosition = LoadDiaShowPosition.ShowOnRight;
                }
                else
                {
                    loadingChart1.RLPosition = LoadDiaShowPosition.DontShow;
                }

                if ((_Options & EL_SHOW_WATER) != 0)
                {
                    loadingChart1.ShowWater = true;
                }
                else
                {
                    loadingChart1.ShowWater = false;
                }

                if ((_Options & EL_SHOW_GRADE) == 0)
                {
                    loadingChart1.ShowGrade = false;
                    btnGradePrime.Visible = false;
                }

                if ((_Options & EL_FIXED_LENGTH) != 0)
                {
                    // Records the starting length so it can serve as the fixed length for this
                    // loading.
                    _FixedLength = _Loading.Length;
                }

                if (!SPFeatures.AdvLoadingRules)
                {
                    // Without advanced loading rules these columns are hidden even where a branch
                    // above made them visible, such as column 11 for Actual.
                    gridExplView.Columns[5].Visible = false;
                    gridExplView.Columns[7].Visible = false;
                    gridExplView.Columns[8].Visible = false;
                    gridExplView.Columns[11].Visible = false;
                }

                // Must run before the FillList and DataSource lines below, which read the pick
                // lists it builds.
                GetPickLists(isWireless, BlastContext.Context.SPDefaultValues.IsDragonDet());

                _CordPickList.FillList(cbxCordTrace.Properties.Items);

                // With no cord tracing set, the first list item is selected; otherwise the item
                // whose GRID matches is searched for.
                if (_Loading.CordTracing == null)
                {
                    cbxCordTrace.SelectedIndex = 0;
                }
                else
                {
                    cbxCordTrace.SelectedIndex = PickListItem.SearchPickList(cbxCordTrace.Properties.Items, _Loading.CordTracing.GetGRID());
                }

                checkOnlyCpexExplosives.Checked = _CpexOnly;
                // The CollarTieUp enum value is used directly as the radio group index, so their
                // orders must match.
                rgpGoldDet.SelectedIndex = (int)_Loading.CollarTieUp;

                repositoryExplLookup.DataSource = _ExplPickList.Items;
                repositoryInitiatorLookUp.DataSource = _ISPickList.Items;
                repositoryLookUpPrimer.DataSource = _PrimerPickList.Items;
                repositoryDrxLookup.DataSource = _DrxPickList.Items;
                // Decks are bound directly to the grid, so edits in the grid change _Loading
                // itself; _SaveLoading is the separate clone.
                gridExpl.DataSource = _Loading.Decks;
                // The initiation grid is bound to the list returned by GetSortedInitPoints(true).
                gridIS.DataSource = _Loading.GetSortedInitPoints(true);

                loadingChart1.Loading = _Loading;
                loadingChart1.SetHoleData(_HoleData);

                // Refreshes the controls from the fully configured state with the argument true.
                UpdateControls(true);

                // Cleared after all the set-up above, so the programmatic assignments are not
                // reported as user changes.
                _Changed = false;
                _TimingChanged = false;
            }
        }
    }
}
