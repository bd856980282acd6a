/*
 * Lets the user view and edit an OldHoleLoadingRules object in a modal tabbed dialog. It has a
 * page of ordered legacy rules, a page of criteria rules, a strata-rule page and an
 * initiation-rule page. Execute takes a snapshot of the caller's object and can open an undo
 * transaction. It then shows the form, and on cancel assigns the snapshot back, because the grids
 * are bound straight to the object's own lists and every edit lands there at once. Most handlers
 * change a list, set _Updated and then call an Update…Table method, which clamps the stored
 * selection index, refocuses the grid row and refreshes the matching chart. The selection is held
 * in _SelectedRule, shared by legacy and criteria rules, and in _SelectedStrataRule and
 * _SelectedInitRule. FormClosing rejects OK while legacy rule names are blank or duplicated, and
 * on cancel asks for confirmation when _Updated is set.
 */
using Calnoza.Utils;
using Calnoza.WinForms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Controls;
using Galmevo.CommonDesign.Initiation;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.CommonDesign.Properties;
using Galmevo.EVLibrary;
using Galmevo.RMLibrary.Forms;
using QuateLio;
using Galmevo.WinForms;
using Galmevo.WinForms.Classes;
using SHOTPlus.Services;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Galmevo.CommonDesign.Forms
{
	/// <summary>
	/// Dialog for viewing and editing an OldHoleLoadingRules instance in place. The caller's object
	/// is changed directly while the dialog is open, so Execute is responsible for restoring it
	/// when the user cancels.
	/// </summary>
	public class frmEditOldLoadingRules : XtraForm, IFormTranslationCheck
	{
		/// <summary>
		/// The object under edit. Execute assigns it before ShowDialog, and Load returns early when
		/// it is null. The other handlers index into its lists without checking it first.
		/// </summary>
		private OldHoleLoadingRules _LoadingRules;
		/// <summary>
		/// Set from Execute's readOnly argument. Shown disables the editing buttons with it. The
		/// Update…Table methods also fold it into their Enabled tests, and btnEditLoading_Click
		/// passes it on as option bit 1.
		/// </summary>
		private bool _ReadOnly;
		/// <summary>
		/// Index into Rules on the legacy page, or into LoadingRules.Rules on the criteria page,
		/// with -1 meaning no selection. It is written by focus-change handlers and by add, move
		/// and delete handlers, and it is clamped into range by UpdateRuleTable and
		/// UpdateGUIRuleTable.
		/// </summary>
		private int _SelectedRule = -1;
		/// <summary>
		/// Index into LoadingRules.StrataRules, or -1 when there are none. It is clamped by
		/// UpdateStrataRuleTable and read by the strata add, edit, delete and swap handlers.
		/// </summary>
		private int _SelectedStrataRule = -1;
		/// <summary>
		/// Created in the constructor. Shown registers _SearchDir, _FileName and _InitFileName with
		/// it by name string, so those strings and the field names must stay in step.
		/// </summary>
		private readonly UserInterfacePrefsMgr _UIPrefs;
		/// <summary>
		/// Folder shared by the save and load dialogs for both .rules and .irules files. While it
		/// is empty, the dialogs are left at their own default folder.
		/// </summary>
		private string _SearchDir = "";
		/// <summary>
		/// Default name offered in the .rules dialogs. After every accepted save or load it is
		/// replaced by the chosen file name without its folder.
		/// </summary>
		private string _FileName = "Save.rules";
		/// <summary>
		/// Index into InitiationRules.InitRules, or -1. Only gridViewInitRules_FocusedRowChanged
		/// and the add and edit handlers set it, so it keeps its last value while no row is
		/// focused.
		/// </summary>
		private int _SelectedInitRule = -1;
		/// <summary>
		/// Default name offered in the .irules dialogs, updated like _FileName.
		/// </summary>
		private string _InitFileName = "Save.irules";
		/// <summary>
		/// Preferred diameter from Execute. Zero means none was given. A positive value is written
		/// into each legacy rule's loading as the rule gains focus, and it is also passed to the
		/// test dialog.
		/// </summary>
		private double _PreferedDia;
		/// <summary>
		/// Preferred length. It follows the same zero-means-none rule as _PreferedDia.
		/// </summary>
		private double _PreferedLength;
		/// <summary>
		/// Preferred grade. It follows the same zero-means-none rule as _PreferedDia.
		/// </summary>
		private double _PreferedGrade;
		/// <summary>
		/// Set by every handler that changes rule data. FormClosing reads it to decide whether a
		/// cancel needs confirming, and nothing in this class clears it again.
		/// </summary>
		private bool _Updated;
		private List<HoleLoadingRule> _Rules;
		/// <summary>
		/// Alias of _LoadingRules.LoadingRules.Rules. UpdateGUIRuleTable reassigns it on each call,
		/// and the criteria handlers index it with _SelectedRule.
		/// </summary>
		private List<HoleLoadingRule2> _GuiRules;
		/// <summary>
		/// Alias of _LoadingRules.LoadingRules.StrataRules. UpdateStrataRuleTable reassigns it, and
		/// the strata handlers index it with _SelectedStrataRule.
		/// </summary>
		private List<HoleLoadingRule2> _StrataRules;
		/// <summary>
		/// Product-swap type handed to every frmSwapProducts call. Execute overwrites the default
		/// only for the two blaster models it checks.
		/// </summary>
		private Galmevo.RMLibrary.Forms.WebGenType _WebGenType = Galmevo.RMLibrary.Forms.WebGenType.NotWenGen;

		/// <summary>
		/// Named value for Execute's readOnly argument, so callers can pass a name instead of a
		/// bare true.
		/// </summary>
		public const bool OPTION_READONLY = true;

		/// <summary>
		/// Named value for Execute's readOnly argument meaning the rules may be edited.
		/// </summary>
		public const bool OPTION_EDITABLE = false;

		/// <summary>
		/// Container that the three loading charts are created into. Dispose releases it together
		/// with them.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private LoadingChart loadingChart1;
		private SimpleButton btnOK;
		private SimpleButton btnCancel;
		private SimpleButton btnTest;
		private SimpleButton btnOptions;
		private SimpleButton btnLoad;
		private SimpleButton btnSave;
		private SimpleButton btnCopyClipboard;
		private PanelControl panelControl1;
		private SimpleButton btnSwap;
		private SimpleButton btnClear;
		private LabelControl labelControl1;
		private DevExpress.XtraGrid.GridControl gridOldRules;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewLoadingRules;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
		private SimpleButton btnNewRule;
		private DevExpress.XtraGrid.GridControl gridOldConditions;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewConditions;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
		private SimpleButton btnEditRule;
		private SimpleButton btnEditLoading;
		private SimpleButton btnDeleteRule;
		private SimpleButton btnMoveUp;
		private SimpleButton btnMoveDown;
		private LabelControl labelControl2;
		private SimpleButton btnNewCondition;
		private SimpleButton btnDeleteCondition;
		private SimpleButton editCondition;
		private SimpleButton btnMwdAlternateLoading;
		private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
		private PanelControl panelControl2;
		private PanelControl panelControl3;
		private SimpleButton btmSwapInitProducts;
		private SimpleButton btnClearInit;
		private LabelControl labelControl3;
		private DevExpress.XtraGrid.GridControl gridInitRules;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewInitRules;
		private DevExpress.XtraGrid.Columns.GridColumn colHoleType;
		private DevExpress.XtraGrid.Columns.GridColumn colDiameter;
		private DevExpress.XtraGrid.Columns.GridColumn colTemperature;
		private DevExpress.XtraGrid.Columns.GridColumn colNumCharges;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
		private SimpleButton btnNewInitRule;
		private SimpleButton btnEditInitRule;
		private SimpleButton btnDeleteInitRule;
		private SimpleButton btnLoadInitRules;
		private SimpleButton btnSaveInitRules;
		private SimpleButton btnCopyInitChart;
		private DevExpress.XtraGrid.Columns.GridColumn colHorizon;
		private SimpleButton btnAddRange;
		private SimpleButton btnDeleteRange;
		private SimpleButton btnEditRange;
		private LabelControl labelControl5;
		private DevExpress.XtraGrid.GridControl gridRanges;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewRanges;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
		/// <summary>
		/// Initiation chart. UpdateRuleDetails sets its Rule and SelectedRange, and
		/// gridViewRanges_FocusedRowChanged moves SelectedRange as the range focus changes.
		/// </summary>
		public DesignInitiationChart InitChart1;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
		private SimpleButton btnSwapGUIProducts;
		private SimpleButton btnClearGUI;
		private LabelControl labelControl4;
		private DevExpress.XtraGrid.GridControl gridGUIRules;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewGUIRules;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit3;
		private SimpleButton btnAddGUIRule;
		private SimpleButton btnEditGUIRule;
		private SimpleButton btnDeleteGUIRule;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
		private LoadingChart loadingChart2;
		private SimpleButton simpleButton1;
		private PanelControl panelControl4;
		private PanelControl panelControl5;
		private SimpleButton btnMWD;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
		private DevExpress.XtraGrid.GridControl gridStrataRules;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewStrataRules;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn14;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn15;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn16;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn17;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn18;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn20;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit4;
		private LabelControl labelControl6;
		private LoadingChart loadingChart3;
		private SimpleButton simpleButton9;
		private PanelControl panelControl6;
		private SimpleButton btnNewStrataRule;
		private SimpleButton btnDeleteStrataRule;
		private SimpleButton btnEditStrataRule;
		private SimpleButton btnStrataClear;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
		private SimpleButton btnMaxDepth;
		private SimpleButton btnStrataSwapProducts;
		private DevExpress.XtraGrid.Columns.GridColumn colRuleNumber;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn11;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn12;
		private SimpleButton btnEditLoadingTolerances;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn13;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn19;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnTablePresent;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn21;
		/// <summary>
		/// Overlay panel on the legacy chart. It is made visible only while the focused legacy rule
		/// has a ProfileLoading.
		/// </summary>
		private Panel panelHileGrid;
		private Label label1;

		/// <summary>
		/// Opens the dialog over the rules of a blast that has no preferred hole dimensions.
		/// </summary>
		public static bool Execute(IWin32Window owner, OldHoleLoadingRules loadingRules, IUndoManager undoMgr, bool readOnly = false)
		{
			// Zeros mean no preferred diameter, length or grade, so focusing a rule leaves its
			// stored loading sizes untouched.
			return Execute(owner, loadingRules, undoMgr, readOnly, 0, 0, 0);
		}

		/// <summary>
		/// Opens the dialog modally over the given rules and returns true only when the user closes
		/// it with OK. With readOnly false and an undo manager supplied, edits are wrapped in an
		/// undo transaction. With readOnly false, on cancel they are rolled back from a snapshot.
		/// </summary>
		public static bool Execute(IWin32Window owner, OldHoleLoadingRules loadingRules, IUndoManager undoMgr, bool readOnly, double preferedDia, double preferedLength, double preferedGrade)
		{
			// The using block disposes the form once ShowDialog returns. Every change has by then
			// already been written into the caller's loadingRules object.
			using (frmEditOldLoadingRules frmEditOldLoadingRules = new frmEditOldLoadingRules())
			{
				// The transaction is opened and the rules marked before anything is edited, so the
				// undo manager records their state before the dialog starts.
				if (!readOnly && undoMgr != null)
				{
					undoMgr.BeginTransaction(StrResources.Editloadingrules);
					undoMgr.MarkForEditUndo(loadingRules);
				}
				// A clone is taken before the form touches the rules. It is the only copy of the
				// pre-edit state this method can assign back on cancel.
				OldHoleLoadingRules loadingRules2 = (OldHoleLoadingRules)loadingRules.Clone();
				frmEditOldLoadingRules._LoadingRules = loadingRules;
				frmEditOldLoadingRules._ReadOnly = readOnly;
				frmEditOldLoadingRules._PreferedDia = preferedDia;
				frmEditOldLoadingRules._PreferedLength = preferedLength;
				frmEditOldLoadingRules._PreferedGrade = preferedGrade;
				// Product-swap dialogs receive _WebGenType. It stays NotSpecified unless the
				// configured blaster model is one of the two WebGen types.
				if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_100)
				{
					frmEditOldLoadingRules._WebGenType = Galmevo.RMLibrary.Forms.WebGenType.WebGen100;
				}
				else if (BlastContext.Context.SPDefaultValues.EBSBlasterModel == CDDefinitions.EBSBlasterType.WEBGEN_200)
				{
					frmEditOldLoadingRules._WebGenType = Galmevo.RMLibrary.Forms.WebGenType.WebGen200;
				}
				// ShowDialog returns only after FormClosing lets the close proceed. A rejected OK
				// keeps the dialog open rather than returning here.
				if (frmEditOldLoadingRules.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK)
				{
					// The commit tests the same condition as the BeginTransaction call, so a
					// transaction is committed only when one was opened.
					if (!readOnly && undoMgr != null)
					{
						undoMgr.CommitTransaction();
					}
					return true;
				}
				// On cancel the transaction is aborted and the snapshot is assigned back. Without
				// the assign, edits made in place through the form would survive the cancel.
				if (!readOnly)
				{
					if (undoMgr != null)
					{
						undoMgr.AbortTransaction();
					}
					loadingRules.AssignData(loadingRules2, UndoManager.AssignDataType.Undo);
				}
				return false;
			}
		}

		/// <summary>
		/// The designer controls must exist before anything else, because _UIPrefs is constructed
		/// with this form.
		/// </summary>
		public frmEditOldLoadingRules()
		{
			InitializeComponent();
			// Nothing is remembered or restored here. Shown registers the fields and FormClosing
			// saves them.
			this._UIPrefs = new UserInterfacePrefsMgr(this);
		}

		/// <summary>
		/// Only one set of loading rules is shown at a time. The legacy ordered rules appear when
		/// UseGUIRules is false, otherwise the criteria and strata rules.
		/// </summary>
		private void frmEditOldLoadingRules_Load(object sender, EventArgs e)
		{
			if (this._LoadingRules == null)
			{
				// With no rules object there is nothing to bind, and every handler below assumes
				// _LoadingRules is set.
				return;
			}
			// All three loading charts take the same horizon colour set, so strata draw alike on
			// every page.
			this.loadingChart1.StrataColors = BlastContext.Context.SPDefaultValues.HorizonDefinedColours.Colors;
			this.loadingChart2.StrataColors = BlastContext.Context.SPDefaultValues.HorizonDefinedColours.Colors;
			this.loadingChart3.StrataColors = BlastContext.Context.SPDefaultValues.HorizonDefinedColours.Colors;
			if (this._LoadingRules.UseGUIRules)
			{
				this.xtraTabPage1.PageVisible = false;
				this.xtraTabPage3.PageVisible = true;
				// The strata page is shown only in the Alpha test configuration. Its grid is still
				// filled by UpdateStrataRuleTable either way.
				this.xtraTabPage4.PageVisible = (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Alpha);
				// Tab indexes follow the TabPages order (page1, page3, page4, page2), so index 1
				// is the criteria-rules page.
				this.xtraTabControl1.SelectedTabPageIndex = 1;
				// UpdateGUIRuleTable and UpdateStrataRuleTable bind their own grids, unlike the
				// legacy branch below, which binds gridOldRules before refreshing.
				this.UpdateGUIRuleTable();
				this.UpdateStrataRuleTable();
			}
			else
			{
				this.xtraTabPage1.PageVisible = true;
				this.xtraTabPage3.PageVisible = false;
				this.xtraTabPage4.PageVisible = false;
				// The grid is bound to the live Rules list. Its Description column is an editable
				// text cell limited to 50 characters, so names typed in the grid change the rules
				// directly. That is why the names are checked again on close.
				this.gridOldRules.DataSource = this._LoadingRules.Rules;
				this.xtraTabControl1.SelectedTabPageIndex = 0;
				this.UpdateRuleTable();
			}
			// Initiation rules are sorted and renumbered before binding, so the RuleNumber column
			// matches the row order from the start.
			this._LoadingRules.InitiationRules.InitRules.Sort();
			this._LoadingRules.InitiationRules.SetRuleNumbers();
			this.gridInitRules.DataSource = this._LoadingRules.InitiationRules.InitRules;
			this.UpdateInitRuleTable();
		}

		/// <summary>
		/// Restores persisted search folder and file names, applies read-only state and feature
		/// switches, and warns when rules were adjusted.
		/// </summary>
		private void frmEditOldLoadingRules_Shown(object sender, EventArgs e)
		{
			// Logs the form view as soon as it is shown. The call does not depend on the rule
			// data.
			AnalyticsService.Instance.TrackFormView(this);
			// The remembered fields are written back by _UIPrefs.Save when the form closes without
			// being cancelled.
			this._UIPrefs.RememberProperty(this, "_SearchDir");
			this._UIPrefs.RememberProperty(this, "_FileName");
			this._UIPrefs.RememberProperty(this, "_InitFileName");
			if (this._ReadOnly)
			{
				// The title keeps its current text and gets the read-only label appended in
				// parentheses.
				base.Text = this.Text + " (" + StrResources.Readonly + ")";
				this.btnNewRule.Enabled = false;
				this.btnEditRule.Enabled = false;
				this.btnDeleteRule.Enabled = false;
				this.btnMoveDown.Enabled = false;
				this.btnMoveUp.Enabled = false;
				// In read-only mode the loading button stays enabled but is relabelled as a view
				// action. The loading editor then receives bit 1 and opens without editing.
				this.btnEditLoading.Text = StrResources.stViewloading;
				this.btnNewCondition.Enabled = false;
				this.editCondition.Enabled = false;
				this.btnDeleteCondition.Enabled = false;
				this.btnOptions.Visible = false;
				this.btnLoad.Enabled = false;
				this.btnMwdAlternateLoading.Enabled = false;
				this.btnNewInitRule.Enabled = false;
				this.btnEditInitRule.Enabled = false;
				this.btnDeleteInitRule.Enabled = false;
				this.btnAddRange.Enabled = false;
				this.btnEditRange.Enabled = false;
				this.btnDeleteRange.Enabled = false;
				this.btnLoadInitRules.Enabled = false;
			}
			if (!SPFeatures.UseMWD)
			{
				// This applies whether or not the form is read-only. Without the MWD feature the
				// alternatives editor cannot be reached from the legacy page.
				this.btnMwdAlternateLoading.Enabled = false;
			}
			// The chart options are applied before ShowInferredValues is forced off, so the stored
			// preferences cannot turn inferred values on here.
			this.loadingChart1.SetOptions(BlastContext.Context.SPDefaultValues.LoadingChartPrefs);
			this.loadingChart1.ShowInferredValues = false;
			if (!SPFeatures.UseHorizons)
			{
				// Without horizons the legacy chart hides its intercept display.
				this.loadingChart1.InterceptPosition = LoadDiaShowPosition.DontShow;
			}
			if (!SPFeatures.AdvLoadingRules)
			{
				this.btnOptions.Visible = false;
			}
			// A non-zero result from RulesAjusted means the rules were changed on the way in. The
			// warning can contain links, which open through the shell.
			if (this._LoadingRules.RulesAjusted() != 0)
			{
				XtraMessageBoxArgs messageBoxArgs = new XtraMessageBoxArgs
				{
					Owner = this,
					Icon = Resources.BlastIQ_Warning,
					Buttons = Galmevo.WinForms.Classes.XtraMessageBoxHelpers.GetMessageBoxButtons(MessageBoxButtons.OK),
					AllowHtmlText = DevExpress.Utils.DefaultBoolean.True,
					Caption = StrResources.stWarning,
					Text = StrResources.stGuiRulesUpdated
				};
				messageBoxArgs.HyperlinkClick += delegate(object sender2, DevExpress.Utils.HyperlinkClickEventArgs ee)
				{
					Process.Start(ee.Link);
				};
				XtraMessageBox.Show(messageBoxArgs);
			}
		}

		private void btnOptions_Click(object sender, EventArgs e)
		{
			// Opens the shared settings editor at the section named "HoleLoadingRules". Its result
			// is ignored and nothing on this form is refreshed afterwards.
			AppSettingsMgr.EditData("HoleLoadingRules");
		}

		/// <summary>
		/// Re-binds the legacy rule grid and keeps _SelectedRule in range. For example, with 3
		/// rules and _SelectedRule 5 it becomes 2, and with -1 it becomes 0. An empty list clears
		/// the chart and sets the selection to -1.
		/// </summary>
		private void UpdateRuleTable()
		{
			// The grid is refreshed before the count is read, so the focus set below refers to
			// rows that match the current list.
			this.gridViewLoadingRules.RefreshData();
			if (this._LoadingRules.Count == 0)
			{
				// An empty list clears the chart and the selection. The condition grid is then
				// emptied, because no rule row is focused.
				this.loadingChart1.Loading = null;
				this._SelectedRule = -1;
				this.UpdateConditionTable();
			}
			else
			{
				if (this._SelectedRule > this._LoadingRules.Count - 1)
				{
					this._SelectedRule = this._LoadingRules.Count - 1;
				}
				if (this._SelectedRule < 0 && this._LoadingRules.Count > 0)
				{
					this._SelectedRule = 0;
				}
				// GetRowHandle turns the list index into a grid handle. The focus change that
				// follows may also raise gridView1_FocusedRowChanged.
				this.gridViewLoadingRules.FocusedRowHandle = this.gridViewLoadingRules.GetRowHandle(this._SelectedRule);
				// -2147483648 is int.MinValue, the grid's invalid row handle, meaning no row is
				// focused. The same test is used throughout this form.
				if (this.gridViewLoadingRules.FocusedRowHandle == -2147483648)
				{
					this.loadingChart1.Loading = null;
				}
				else
				{
					// The focused row handle is converted back to a list index, because handles
					// are grid positions rather than indexes into Rules.
					this.loadingChart1.Loading = this._LoadingRules.Rules[this.gridViewLoadingRules.GetDataSourceRowIndex(this.gridViewLoadingRules.FocusedRowHandle)].Loading;
				}
			}
			// The editing buttons need both a rule and an editable form.
			this.btnEditRule.Enabled = (!this._ReadOnly && this._LoadingRules.Rules.Count > 0);
			this.btnDeleteRule.Enabled = (!this._ReadOnly && this._LoadingRules.Rules.Count > 0);
			this.btnMoveDown.Enabled = (!this._ReadOnly && this._LoadingRules.Rules.Count > 0);
			this.btnMoveUp.Enabled = (!this._ReadOnly && this._LoadingRules.Rules.Count > 0);
			// The loading button needs only a rule, because in read-only mode it opens a viewer.
			this.btnEditLoading.Enabled = (this._LoadingRules.Rules.Count > 0);
			this.loadingChart1.Refresh();
			this.gridOldRules.Refresh();
			this.UpdateConditionTable();
			// The copy button is shown only while the chart has something to copy.
			this.btnCopyClipboard.Visible = (this.loadingChart1.Loading != null);
		}

		/// <summary>
		/// Shows the conditions of the focused legacy rule. The condition buttons start disabled
		/// and are enabled only when a rule is focused and the form is editable.
		/// </summary>
		private void UpdateConditionTable()
		{
			this.btnNewCondition.Enabled = false;
			this.editCondition.Enabled = false;
			this.btnDeleteCondition.Enabled = false;
			if (this.gridViewLoadingRules.FocusedRowHandle == -2147483648 || this._LoadingRules.Rules.Count == 0)
			{
				this.gridOldConditions.DataSource = null;
				this.gridViewConditions.RefreshData();
				this.gridOldConditions.Refresh();
				return;
			}
			// The conditions come from the rule at the focused row, converted to a list index.
			int dataSourceRowIndex = this.gridViewLoadingRules.GetDataSourceRowIndex(this.gridViewLoadingRules.FocusedRowHandle);
			this.gridOldConditions.DataSource = this._LoadingRules.Rules[dataSourceRowIndex].Conditions;
			this.gridViewConditions.RefreshData();
			if (this._LoadingRules.Count > 0)
			{
				this.btnNewCondition.Enabled = !this._ReadOnly;
				// Editing or deleting a condition also needs at least one condition in the focused
				// rule.
				this.editCondition.Enabled = (!this._ReadOnly && this._LoadingRules.Rules[dataSourceRowIndex].Conditions.Count > 0);
				this.btnDeleteCondition.Enabled = (!this._ReadOnly && this._LoadingRules.Rules[dataSourceRowIndex].Conditions.Count > 0);
			}
			this.btnCopyClipboard.Visible = (this.loadingChart1.Loading != null);
			this.gridOldConditions.Refresh();
		}

		/// <summary>
		/// Same clamping as UpdateRuleTable, applied to the initiation rules. UpdateRuleDetails
		/// then refreshes the range list and chart for the focused rule.
		/// </summary>
		private void UpdateInitRuleTable()
		{
			// The grid is refreshed before the count is read, so GetRowHandle sees current rows.
			// For example, 4 rules with _SelectedInitRule 7 clamp to 3.
			this.gridViewInitRules.RefreshData();
			if (this._LoadingRules.InitiationRules.InitRules.Count == 0)
			{
				this._SelectedInitRule = -1;
				this.UpdateRuleDetails();
			}
			else
			{
				if (this._SelectedInitRule > this._LoadingRules.InitiationRules.InitRules.Count - 1)
				{
					this._SelectedInitRule = this._LoadingRules.InitiationRules.InitRules.Count - 1;
				}
				if (this._SelectedInitRule < 0 && this._LoadingRules.InitiationRules.InitRules.Count > 0)
				{
					this._SelectedInitRule = 0;
				}
				// Moving the focus can raise gridViewInitRules_FocusedRowChanged, which also calls
				// UpdateRuleDetails. The explicit call at the end covers the case where the focus
				// does not change.
				this.gridViewInitRules.FocusedRowHandle = this.gridViewInitRules.GetRowHandle(this._SelectedInitRule);
			}
			this.btnEditInitRule.Enabled = (!this._ReadOnly && this._LoadingRules.InitiationRules.InitRules.Count > 0);
			this.btnDeleteInitRule.Enabled = (!this._ReadOnly && this._LoadingRules.InitiationRules.InitRules.Count > 0);
			this.btnEditInitRule.Enabled = (this._LoadingRules.InitiationRules.InitRules.Count > 0);
			this.gridInitRules.Refresh();
			// This always runs last, so the range grid and chart follow the final focus even when
			// no focus event fired.
			this.UpdateRuleDetails();
		}

		/// <summary>
		/// Binds the ranges of the focused initiation rule and points the chart at that rule. The
		/// ranges are sorted first, so the grid order and the chart's SelectedRange index refer to
		/// the same list.
		/// </summary>
		private void UpdateRuleDetails()
		{
			this.btnAddRange.Enabled = false;
			this.btnEditRange.Enabled = false;
			this.btnDeleteRange.Enabled = false;
			// With no initiation rule focused, the range grid and chart are cleared and every
			// range button stays disabled.
			if (this.gridViewInitRules.FocusedRowHandle == -2147483648)
			{
				this.gridRanges.DataSource = null;
				this.gridViewRanges.RefreshData();
				this.InitChart1.Rule = null;
				return;
			}
			int dataSourceRowIndex = this.gridViewInitRules.GetDataSourceRowIndex(this.gridViewInitRules.FocusedRowHandle);
			// Two sorts run. Ranges.Sort orders the list itself, and the rule's SortRanges is
			// called after it.
			this._LoadingRules.InitiationRules.InitRules[dataSourceRowIndex].Ranges.Sort();
			this._LoadingRules.InitiationRules.InitRules[dataSourceRowIndex].SortRanges();
			this.gridRanges.DataSource = this._LoadingRules.InitiationRules.InitRules[dataSourceRowIndex].Ranges;
			this.gridViewRanges.RefreshData();
			// Adding a range needs only a focused rule and an editable form. Edit and delete below
			// also need an existing range.
			this.btnAddRange.Enabled = !this._ReadOnly;
			this.btnDeleteRange.Enabled = false;
			this.btnEditRange.Enabled = false;
			if (this._LoadingRules.InitiationRules.InitRules[dataSourceRowIndex].Ranges.Count > 0)
			{
				this.btnDeleteRange.Enabled = !this._ReadOnly;
				this.btnEditRange.Enabled = !this._ReadOnly;
			}
			this.InitChart1.Rule = this._LoadingRules.InitiationRules.InitRules[dataSourceRowIndex];
			if (this.gridViewRanges.FocusedRowHandle != -2147483648)
			{
				// The focused range row is converted to a list index, so the chart highlights the
				// same range the grid shows.
				this.InitChart1.SelectedRange = this.gridViewRanges.GetDataSourceRowIndex(this.gridViewRanges.FocusedRowHandle);
			}
			else
			{
				// With no focused range the chart highlights the first one.
				this.InitChart1.SelectedRange = 0;
			}
			this.InitChart1.Refresh();
		}

		/// <summary>
		/// Finds the first legacy rule whose name is blank or repeats another name, ignoring case.
		/// Blank names are checked first. For a duplicate, the second occurrence is returned, so
		/// the first keeps its name. For example, names "A","b","a" give the handle of row 2.
		/// Returns false with rowHandle -1 when every name is unique.
		/// </summary>
		private bool InvalidLoadingRuleNameFound(out int rowHandle)
		{
			// For a blank name the list index itself is returned. The duplicate path below
			// converts indexes with GetRowHandle before returning one.
			rowHandle = this._LoadingRules.Rules.FindIndex((HoleLoadingRule x) => string.IsNullOrWhiteSpace(x.Description));
			if (rowHandle == -1)
			{
				// Each rule is paired with its grid row handle, so the duplicate found can be
				// focused directly by FormClosing.
				var grouping = this._LoadingRules.Rules
					.Select((HoleLoadingRule x, int i) => new { Name = x.Description, RowHandle = this.gridViewLoadingRules.GetRowHandle(i) })
					.GroupBy(x => x.Name, StringComparer.OrdinalIgnoreCase)
					.Where(x => x.Count() > 1)
					.FirstOrDefault();
				// Skip(1) passes over the first member of the first duplicate group. For
				// "A","b","a" the group is {"A","a"}, and row 2 is returned.
				rowHandle = ((grouping != null) ? grouping.Skip(1).Select(x => x.RowHandle).First() : -1);
			}
			return rowHandle > -1;
		}

		/// <summary>
		/// AddRule appends the new rule at the end. When the user chose to copy the selected rule,
		/// it is filled from that rule. Otherwise it gets the first free default name.
		/// </summary>
		private void btnNewRule_Click(object sender, EventArgs e)
		{
			// AddRule has already appended the rule before any prompt, so a rule is added whether
			// or not the copy option is chosen.
			HoleLoadingRule holeLoadingRule = this._LoadingRules.AddRule();
			bool belowSelected = false;
			// The copy-or-position prompt appears only when a rule is selected. With nothing
			// selected, the new rule gets a default name and stays at the end.
			if (this._SelectedRule > -1 && frmConfirmNewLoadingRuleDlg.Execute(this, out belowSelected))
			{
				// All data is copied from the selected rule. Only the description is then replaced
				// with the copy-of label.
				holeLoadingRule.AssignData(this._LoadingRules.Rules[this._SelectedRule], UndoManager.AssignDataType.Undo);
				holeLoadingRule.Description = string.Format(StrResources.stCopyOfItem, this._LoadingRules.Rules[this._SelectedRule].Description);
			}
			else
			{
				// Default names are tried in the order base, "base 2", "base 3", and so on,
				// compared case-insensitively, so a new rule never collides with an existing name.
				string name = StrResources.stNewRuleDescrirption;
				// Numbering starts at 2. For example, if the base name and "base 2" both exist,
				// the loop tries "base 2" next and settles on "base 3".
				int nameNumber = 2;
				while (Enumerable.Any<HoleLoadingRule>(this._LoadingRules.Rules, (HoleLoadingRule x) => string.Equals(x.Description, name, StringComparison.OrdinalIgnoreCase)))
				{
					name = string.Format("{0} {1}", StrResources.stNewRuleDescrirption, nameNumber++);
				}
				holeLoadingRule.Description = name;
			}
			// When belowSelected is set, the appended rule is moved to just after the selected rule. Rule
			// order matters for the legacy rules. If the selection is already the last rule, the
			// rule stays where it is.
			if (belowSelected && this._SelectedRule != this._LoadingRules.Rules.Count - 1)
			{
				// The new rule is the last item, so removing the last item and reinserting it
				// moves it. For example, with 4 rules and rule 1 selected, it goes from index 4 to
				// index 2, and the selection becomes 2.
				this._LoadingRules.Rules.RemoveAt(this._LoadingRules.Rules.Count - 1);
				this._LoadingRules.Rules.Insert(this._SelectedRule + 1, holeLoadingRule);
				this._SelectedRule++;
			}
			else
			{
				// Otherwise the selection moves to the appended rule at the end, and
				// UpdateRuleTable focuses it.
				this._SelectedRule = this._LoadingRules.Count - 1;
			}
			this.UpdateRuleTable();
			this._Updated = true;
		}

		private void btnMoveUp_Click(object sender, EventArgs e)
		{
			if (this.gridViewLoadingRules.FocusedRowHandle == -2147483648)
			{
				return;
			}
			int dataSourceRowIndex = this.gridViewLoadingRules.GetDataSourceRowIndex(this.gridViewLoadingRules.FocusedRowHandle);
			// Selection follows the moved rule only when MoveUp reports that a move happened, for
			// example when the first row cannot move up.
			if (this._LoadingRules.MoveUp(dataSourceRowIndex))
			{
				// The rule now sits one row higher, so the selection is moved with it before the
				// grid is refocused.
				this._SelectedRule = dataSourceRowIndex - 1;
				this.UpdateRuleTable();
			}
			this._Updated = true;
		}

		private void btnMoveDown_Click(object sender, EventArgs e)
		{
			if (this.gridViewLoadingRules.FocusedRowHandle == -2147483648)
			{
				return;
			}
			int dataSourceRowIndex = this.gridViewLoadingRules.GetDataSourceRowIndex(this.gridViewLoadingRules.FocusedRowHandle);
			if (this._LoadingRules.MoveDown(dataSourceRowIndex))
			{
				// The rule now sits one row lower. The selection follows it and the table
				// refocuses that row.
				this._SelectedRule = dataSourceRowIndex + 1;
				this.UpdateRuleTable();
				this._Updated = true;
			}
		}

		private void btnEditRule_Click(object sender, EventArgs e)
		{
			if (this.gridViewLoadingRules.FocusedRowHandle == -2147483648)
			{
				return;
			}
			// The current description fills the rename dialog, which hands back the edited text
			// through the ref parameter.
			string description = this._LoadingRules.Rules[this.gridViewLoadingRules.GetDataSourceRowIndex(this.gridViewLoadingRules.FocusedRowHandle)].Description;
			if (frmEditLoadingNameDlg.Execute(this, ref description))
			{
				// The focused row is resolved again after the dialog. The grid focus does not
				// change while the dialog is modal, so this is the same rule.
				this._LoadingRules.Rules[this.gridViewLoadingRules.GetDataSourceRowIndex(this.gridViewLoadingRules.FocusedRowHandle)].Description = description;
				this.UpdateRuleTable();
				this._Updated = true;
			}
		}

		private void btnDeleteRule_Click(object sender, EventArgs e)
		{
			if (this.gridViewLoadingRules.FocusedRowHandle == -2147483648)
			{
				return;
			}
			if (XtraMessageBox.Show(this, StrResources.stConfirmDelete, StrResources.stConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
			{
				int dataSourceRowIndex = this.gridViewLoadingRules.GetDataSourceRowIndex(this.gridViewLoadingRules.FocusedRowHandle);
				// DeleteRule reports whether a rule was removed. _SelectedRule is left as it was
				// and clamped by UpdateRuleTable. For example, deleting the last of 3 rules with
				// selection 2 moves the selection to 1.
				if (this._LoadingRules.DeleteRule(dataSourceRowIndex))
				{
					this.UpdateRuleTable();
					this._Updated = true;
				}
			}
		}

		/// <summary>
		/// Builds the option bits for the loading editor from enabled features: 256 for advanced
		/// rules, 512 for MWD, 2|128|256 for horizons, 1024 for BML and 1 for read-only. Horizons
		/// set 256 as well, so it is on whenever either feature is.
		/// </summary>
		private void btnEditLoading_Click(object sender, EventArgs e)
		{
			if (this.gridViewLoadingRules.FocusedRowHandle == -2147483648)
			{
				return;
			}
			int dataSourceRowIndex = this.gridViewLoadingRules.GetDataSourceRowIndex(this.gridViewLoadingRules.FocusedRowHandle);
			int options = 0;
			if (SPFeatures.AdvLoadingRules)
			{
				options |= 256;
			}
			if (SPFeatures.UseMWD)
			{
				options |= 512;
			}
			if (SPFeatures.UseHorizons)
			{
				options = (options | 2 | 128 | 256);
			}
			if (SPFeatures.UseBML)
			{
				options |= 1024;
			}
			if (this._ReadOnly)
			{
				options |= 1;
			}
			MwdProfileAlternative mwdProfileAlternative;
			// The editor receives the rule's own Loading object and changes it directly. The rule
			// description is passed as the caption, with the current ProfileLoading and the
			// alternatives list, and the chosen alternative comes back through the out parameter.
			if (frmEditExplLoadingDlg.Execute(this, this._LoadingRules.Rules[dataSourceRowIndex].Loading, options, (List<BaseEntity>)null, out mwdProfileAlternative, this._LoadingRules.Rules[dataSourceRowIndex].Description, (IBlastHoleData)null, false, this._LoadingRules.Rules[dataSourceRowIndex].ProfileLoading, this._LoadingRules.ProfileAlternatives))
			{
				// The MWD profile loading returned by the editor is kept only while profile
				// alternatives exist. Otherwise the rule's profile link is cleared.
				if (this._LoadingRules.ProfileAlternatives.Count > 0)
				{
					this._LoadingRules.Rules[dataSourceRowIndex].ProfileLoading = mwdProfileAlternative;
				}
				else
				{
					this._LoadingRules.Rules[dataSourceRowIndex].ProfileLoading = null;
				}
				// The profile overlay tracks the rule's profile link as it stands after the edit.
				this.panelHileGrid.Visible = (this._LoadingRules.Rules[dataSourceRowIndex].ProfileLoading != null);
				this._Updated = true;
			}
			// The chart and grid are refreshed even after a cancel, because the loading object is
			// shared with the editor.
			this.loadingChart1.Refresh();
			this.gridOldRules.RefreshDataSource();
		}

		/// <summary>
		/// Tracks the focused legacy rule. When preferred diameter, grade or length values above
		/// zero were passed in, they are written into the rule's loading, so the chart draws it at
		/// those sizes. Zero leaves the stored value unchanged.
		/// </summary>
		private void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			if (e.FocusedRowHandle != -2147483648)
			{
				// The handle is turned into a list index. The range check below guards the list
				// access, since the index can lie outside the list.
				this._SelectedRule = this.gridViewLoadingRules.GetDataSourceRowIndex(e.FocusedRowHandle);
				if (this._SelectedRule > -1 && this._SelectedRule < this._LoadingRules.Rules.Count)
				{
					if (this._PreferedDia > 0.0)
					{
						// Preferred values are written into the rule's stored loading, not into a
						// copy, and _Updated is not set by these writes.
						this._LoadingRules.Rules[this._SelectedRule].Loading.Diameter = this._PreferedDia;
					}
					if (this._PreferedGrade > 0.0)
					{
						this._LoadingRules.Rules[this._SelectedRule].Loading.Grade = this._PreferedGrade;
					}
					if (this._PreferedLength > 0.0)
					{
						this._LoadingRules.Rules[this._SelectedRule].Loading.Length = this._PreferedLength;
					}
					// The chart is given the rule's own loading object, so later edits to that
					// loading show up when the chart refreshes.
					this.loadingChart1.Loading = this._LoadingRules.Rules[this._SelectedRule].Loading;
				}
				else
				{
					this.loadingChart1.Loading = null;
				}
			}
			else
			{
				this.loadingChart1.Loading = null;
			}
			// The profile panel is shown only for a valid selection whose rule has a profile
			// loading.
			this.panelHileGrid.Visible = (this._SelectedRule > -1 && this._SelectedRule < this._LoadingRules.Rules.Count && this._LoadingRules.Rules[this._SelectedRule].ProfileLoading != null);
			this.loadingChart1.Refresh();
			// The condition grid is rebound to the newly focused rule on every focus change.
			this.UpdateConditionTable();
		}

		private void btnNewCondition_Click(object sender, EventArgs e)
		{
			if (this.gridViewLoadingRules.FocusedRowHandle == -2147483648)
			{
				return;
			}
			// The decision dialog opens with an empty value, hole length as the data field and
			// greater-than as the comparison.
			string fieldLabel = "";
			string value = "";
			RuleDataValue dataLabel = RuleDataValue.HoleLength;
			RuleCondition conditionType = RuleCondition.rcGreaterThan;
			if (frmEditLoadingDecisionDlg.Execute(this, ref fieldLabel, ref dataLabel, ref conditionType, ref value, false))
			{
				HoleLoadingRule holeLoadingRule = this._LoadingRules.Rules[this.gridViewLoadingRules.GetDataSourceRowIndex(this.gridViewLoadingRules.FocusedRowHandle)];
				// The rule builds the condition from the three values the dialog returns.
				holeLoadingRule.AddCondition(dataLabel, conditionType, value);
				this.UpdateConditionTable();
				this._Updated = true;
			}
		}

		private void editCondition_Click(object sender, EventArgs e)
		{
			// Conditions are looked up through _SelectedRule, so a stale index past the end of the
			// rule list is rejected here.
			if (this.gridViewConditions.FocusedRowHandle == -2147483648 || this._SelectedRule >= this._LoadingRules.Count)
			{
				return;
			}
			// Condition rows are converted to list indexes into the Conditions of the rule at
			// _SelectedRule.
			int dataSourceRowIndex = this.gridViewConditions.GetDataSourceRowIndex(this.gridViewConditions.FocusedRowHandle);
			string fieldLabel = "";
			// The dialog is filled from the stored condition. The three values are written back
			// only when it returns true.
			string text = this._LoadingRules.Rules[this._SelectedRule].Conditions[dataSourceRowIndex].Value;
			RuleDataValue dataValueType = this._LoadingRules.Rules[this._SelectedRule].Conditions[dataSourceRowIndex].DataValueType;
			RuleCondition conditionType = this._LoadingRules.Rules[this._SelectedRule].Conditions[dataSourceRowIndex].ConditionType;
			if (frmEditLoadingDecisionDlg.Execute(this, ref fieldLabel, ref dataValueType, ref conditionType, ref text, false))
			{
				this._LoadingRules.Rules[this._SelectedRule].Conditions[dataSourceRowIndex].Value = text;
				this._LoadingRules.Rules[this._SelectedRule].Conditions[dataSourceRowIndex].ConditionType = conditionType;
				this._LoadingRules.Rules[this._SelectedRule].Conditions[dataSourceRowIndex].DataValueType = dataValueType;
				this.UpdateConditionTable();
				this._Updated = true;
			}
		}

		private void btnDeleteCondition_Click(object sender, EventArgs e)
		{
			if (this.gridViewConditions.FocusedRowHandle == -2147483648 || this._SelectedRule >= this._LoadingRules.Count)
			{
				return;
			}
			// DeleteCondition reports whether a condition was removed. Only then is the grid
			// refreshed and the change flagged. No confirmation is asked.
			if (this._LoadingRules.Rules[this._SelectedRule].DeleteCondition(this.gridViewConditions.GetDataSourceRowIndex(this.gridViewConditions.FocusedRowHandle)))
			{
				this.UpdateConditionTable();
				this._Updated = true;
			}
		}

		/// <summary>
		/// When no preferred diameter was given, the selected rule's diameter is used and kept for
		/// later tests.
		/// </summary>
		private void btnTest_Click(object sender, EventArgs e)
		{
			// This applies only on the legacy page with a valid selection. Once _PreferedDia is
			// set, later focus changes also write that diameter into other rules' loadings.
			if (this._PreferedDia == 0.0 && !this._LoadingRules.UseGUIRules && this._SelectedRule > -1 && this._SelectedRule < this._LoadingRules.Rules.Count)
			{
				this._PreferedDia = this._LoadingRules.Rules[this._SelectedRule].Loading.Diameter;
			}
			// The test dialog is given the whole rules object and the three preferred values,
			// where zero means not set.
			frmTestRulesDlg.Execute(this, this._LoadingRules, this._PreferedDia, this._PreferedLength, this._PreferedGrade);
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog saveFileDialog = new SaveFileDialog())
			{
				if (!string.IsNullOrEmpty(this._SearchDir))
				{
					saveFileDialog.InitialDirectory = this._SearchDir;
				}
				// DefaultExt appends .rules when the user types a name without an extension.
				saveFileDialog.DefaultExt = "rules";
				saveFileDialog.Title = StrResources.stSaveLoadingRuleCaption;
				saveFileDialog.Filter = QuateLio.Utilities.BuildFilterAllFiles(StrResources.stSaveLoadingRulesFileType, "*.rules");
				saveFileDialog.FileName = this._FileName;
				if (saveFileDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					// The folder and file name are remembered before the file is written, so a
					// failing save still updates them for the next dialog.
					this._SearchDir = Path.GetDirectoryName(saveFileDialog.FileName);
					this._FileName = Path.GetFileName(saveFileDialog.FileName);
					// Resources from the blast context are passed to the save together with the
					// file path.
					this._LoadingRules.SaveToFile(saveFileDialog.FileName, BlastContext.Context.Resources);
				}
			}
		}

		/// <summary>
		/// Loading a file replaces the rules in place. The rule kind in the file can differ from
		/// the one shown before, so the tabs and grids are rebuilt for that kind, and rule numbers
		/// are reassigned.
		/// </summary>
		private void btnLoad_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				if (!string.IsNullOrEmpty(this._SearchDir))
				{
					openFileDialog.InitialDirectory = this._SearchDir;
				}
				openFileDialog.FileName = this._FileName;
				openFileDialog.DefaultExt = "rules";
				openFileDialog.Title = StrResources.stLoadLoadingRuleCaption;
				openFileDialog.Filter = QuateLio.Utilities.BuildFilterAllFiles(StrResources.stSaveLoadingRulesFileType, "*.rules");
				if (openFileDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					this._SearchDir = Path.GetDirectoryName(openFileDialog.FileName);
					this._FileName = Path.GetFileName(openFileDialog.FileName);
					// The file replaces the data inside the same object the caller passed. A
					// cancel therefore still assigns Execute's snapshot back over it.
					this._LoadingRules.LoadFromFile(openFileDialog.FileName, BlastContext.Context.Resources);
					// Rule numbers are reassigned so the RuleNumber column counts the loaded rules
					// in order.
					this._LoadingRules.InitiationRules.SetRuleNumbers();
					if (this._LoadingRules.UseGUIRules)
					{
						this.xtraTabPage1.PageVisible = false;
						this.xtraTabPage3.PageVisible = true;
						this.xtraTabPage4.PageVisible = (AppUtils.AppTestConfiguration == AppUtils.TestConfiguration.Alpha);
					}
					else
					{
						this.xtraTabPage1.PageVisible = true;
						this.xtraTabPage3.PageVisible = false;
						this.xtraTabPage4.PageVisible = false;
					}
					if (!this._LoadingRules.UseGUIRules)
					{
						this.gridOldRules.DataSource = this._LoadingRules.Rules;
						this.gridOldRules.RefreshDataSource();
						this.xtraTabControl1.SelectedTabPageIndex = 0;
						// UpdateRuleTable clamps and focuses first. The selection and chart are
						// then set to the first rule directly.
						this.UpdateRuleTable();
						this.loadingChart1.Loading = null;
						this._SelectedRule = 0;
						if (this._LoadingRules.Rules.Count > 0)
						{
							this.loadingChart1.Loading = this._LoadingRules.Rules[this._SelectedRule].Loading;
						}
						this.loadingChart1.Refresh();
					}
					else
					{
						// Both criteria grids are rebound, because the loaded object may hold new
						// list instances.
						this.gridGUIRules.DataSource = this._LoadingRules.LoadingRules.Rules;
						this.gridGUIRules.RefreshDataSource();
						this.gridStrataRules.DataSource = this._LoadingRules.LoadingRules.StrataRules;
						this.gridStrataRules.RefreshDataSource();
						this.xtraTabControl1.SelectedTabPageIndex = 1;
						this.UpdateGUIRuleTable();
						this.UpdateStrataRuleTable();
						this.loadingChart2.Loading = null;
						this._SelectedRule = 0;
						if (this._LoadingRules.LoadingRules.Rules.Count > 0)
						{
							// Criteria rules are charted through GetLoadingExample rather than
							// through a stored Loading property.
							this.loadingChart2.Loading = this._LoadingRules.LoadingRules.Rules[this._SelectedRule].GetLoadingExample();
						}
						this.loadingChart2.Refresh();
					}
					// Initiation rules come from the same file, so their grid is rebound and
					// refreshed in every case.
					this.gridInitRules.DataSource = this._LoadingRules.InitiationRules.InitRules;
					this.gridInitRules.RefreshDataSource();
					this.UpdateInitRuleTable();
					this._Updated = true;
				}
			}
		}

		/// <summary>
		/// Cancel asks for confirmation only if something changed. OK is blocked, and the offending
		/// row focused, while any legacy rule has a blank or duplicate name. Preferences are saved
		/// only when the close goes ahead.
		/// </summary>
		private void frmEditOldLoadingRules_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this._LoadingRules != null)
			{
				// Cancel covers the Cancel button, the Escape key through CancelButton, and
				// closing the window, all of which leave the dialog result at Cancel.
				if (base.DialogResult == System.Windows.Forms.DialogResult.Cancel)
				{
					// The confirmation appears only after a change. Any answer other than OK keeps
					// the dialog open.
					if (this._Updated && XtraMessageBox.Show(this, StrResources.YouAreClosing, StrResources.Editloadingrules, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.OK)
					{
						e.Cancel = true;
					}
				}
				else
				{
					int rowHandle;
					// Any other result is treated as an OK attempt and must pass the name check.
					if (this.InvalidLoadingRuleNameFound(out rowHandle))
					{
						XtraMessageBox.Show(this, StrResources.stAllLoadingRulesMustHaveAUniqueName, StrResources.stError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						// The offending row is focused so the user can correct the name in the
						// grid.
						this.gridViewLoadingRules.FocusedRowHandle = rowHandle;
						e.Cancel = true;
					}
				}
				if (!e.Cancel)
				{
					// The remembered folder and file names are saved only when the form is
					// actually closing.
					this._UIPrefs.Save();
				}
			}
		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			// All legacy rules are cleared without confirmation. The empty branch of
			// UpdateRuleTable then clears the chart and the selection.
			this._LoadingRules.Clear();
			this.gridOldRules.RefreshDataSource();
			this.UpdateRuleTable();
			this._Updated = true;
		}

		/// <summary>
		/// A new initiation rule needs a rule type. Pyrotechnic-only setups get the pyro type
		/// without asking. Otherwise the user picks one, and backing out of that choice abandons
		/// the new rule.
		/// </summary>
		private void btnNewInitRule_Click(object sender, EventArgs e)
		{
			// The type check below runs only while RulesType still holds the constructor default
			// of 0.
			HoleInitiationRule NewRule = new HoleInitiationRule();
			if (NewRule.RulesType == 0)
			{
				if (SPFeatures.PyrotechnicsOnly)
				{
					// Pyrotechnic-only setups skip the type dialog and always get the pyro type.
					NewRule.RulesType = InitiationRules.RULE_TYPE_PYRO;
				}
				else
				{
					int rulesType = 0;
					// If the type dialog is cancelled, the method returns before anything is
					// added, selected or flagged.
					if (!frmEditRulesTypeDlg.Execute(this, ref rulesType))
					{
						return;
					}
					NewRule.RulesType = rulesType;
					if (NewRule.RulesType == InitiationRules.RULE_TYPE_DRX)
					{
						// The DRX type is still accepted when no WebGen blaster is configured. The
						// user only gets a message.
						if (BlastContext.Context.SPDefaultValues.EBSBlasterModel != CDDefinitions.EBSBlasterType.WEBGEN_100 && BlastContext.Context.SPDefaultValues.EBSBlasterModel != CDDefinitions.EBSBlasterType.WEBGEN_200)
						{
							XtraMessageBox.Show(StrResources.stInvalidWebGenMode);
						}
					}
				}
			}
			// Optionally copies the focused rule's settings. Ranges are cloned, so editing the new
			// rule does not change the source rule.
			if (this.gridViewInitRules.FocusedRowHandle != -2147483648 && this._SelectedInitRule > -1 && XtraMessageBox.Show(this, StrResources.stCopyNewRule, StrResources.stNewRule, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				// The source of the copy is the rule at _SelectedInitRule. That index is only
				// updated while a row is focused.
				HoleInitiationRule holeInitiationRule = this._LoadingRules.InitiationRules.InitRules[this._SelectedInitRule];
				NewRule.CollarTieUp = holeInitiationRule.CollarTieUp;
				NewRule.CordTracing = holeInitiationRule.CordTracing;
				NewRule.MinDiameter = holeInitiationRule.MinDiameter;
				NewRule.MaxDiameter = holeInitiationRule.MaxDiameter;
				NewRule.HoleType = holeInitiationRule.HoleType;
				NewRule.Horizon = holeInitiationRule.Horizon;
				NewRule.NumberCharges = holeInitiationRule.NumberCharges;
				NewRule.Temperature = holeInitiationRule.Temperature;
				holeInitiationRule.Ranges.ForEach(delegate(DesignInitiationRange x)
				{
					NewRule.Ranges.Add((DesignInitiationRange)x.Clone());
				});
			}
			// The existing rules are passed to the dialog with the new rule, so the dialog can
			// compare against them. Ranges are consolidated and sorted only when the rule is
			// accepted.
			if (frmEditInitiationRuleDlg.Execute(this, NewRule, this._LoadingRules.InitiationRules.InitRules))
			{
				// Overlapping or adjacent ranges are consolidated first, then sorted, before the
				// rule joins the list.
				NewRule.ConsolidateRanges();
				NewRule.SortRanges();
				// AddRule decides where the rule goes. IndexOf below finds its position
				// afterwards.
				this._LoadingRules.InitiationRules.AddRule(NewRule);
				this.gridInitRules.RefreshDataSource();
			}
			// IndexOf gives -1 when the dialog was cancelled, and UpdateInitRuleTable then clamps
			// the selection to 0.
			this._SelectedInitRule = this._LoadingRules.InitiationRules.InitRules.IndexOf(NewRule);
			// Numbers are reassigned after every change, so the RuleNumber column stays
			// consecutive.
			this._LoadingRules.InitiationRules.SetRuleNumbers();
			this.UpdateInitRuleTable();
			this._Updated = true;
		}

		/// <summary>
		/// The rule is taken out of the list while its clone is edited, so the list handed to the
		/// dialog contains only the other rules. On OK the edited data is copied into the original
		/// object and it is re-added through AddRule. On cancel it is put back at its old index.
		/// </summary>
		private void btnEditInitRule_Click(object sender, EventArgs e)
		{
			if (this.gridViewInitRules.FocusedRowHandle == -2147483648)
			{
				return;
			}
			// The rule is held by reference before removal. The OK branch copies into this same
			// object, so any outside reference to it stays valid.
			HoleInitiationRule holeInitiationRule = this._LoadingRules.InitiationRules.InitRules[this._SelectedInitRule];
			this._LoadingRules.InitiationRules.InitRules.Remove(holeInitiationRule);
			// Only the clone is handed to the dialog, so cancelling leaves the original data
			// untouched.
			HoleInitiationRule holeInitiationRule2 = (HoleInitiationRule)holeInitiationRule.Clone();
			if (frmEditInitiationRuleDlg.Execute(this, holeInitiationRule2, this._LoadingRules.InitiationRules.InitRules))
			{
				// The accepted values are copied from the clone into the original instance.
				holeInitiationRule.AssignData(holeInitiationRule2, UndoManager.AssignDataType.Clone);
				holeInitiationRule.ConsolidateRanges();
				holeInitiationRule.SortRanges();
				this._LoadingRules.InitiationRules.AddRule(holeInitiationRule);
				this._SelectedInitRule = this._LoadingRules.InitiationRules.InitRules.IndexOf(holeInitiationRule);
				this._LoadingRules.InitiationRules.SetRuleNumbers();
				this.UpdateInitRuleTable();
				this._Updated = true;
				return;
			}
			// On cancel the rule goes back to the index it was taken from, and the numbering is
			// rebuilt.
			this._LoadingRules.InitiationRules.InitRules.Insert(this._SelectedInitRule, holeInitiationRule);
			this._LoadingRules.InitiationRules.SetRuleNumbers();
		}

		private void btnDeleteInitRule_Click(object sender, EventArgs e)
		{
			if (this.gridViewInitRules.FocusedRowHandle == -2147483648)
			{
				return;
			}
			if (XtraMessageBox.Show(this, StrResources.stConfirmDelete, StrResources.stConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
			{
				int dataSourceRowIndex = this.gridViewInitRules.GetDataSourceRowIndex(this.gridViewInitRules.FocusedRowHandle);
				// DeleteRule reports success. On success the numbers are rebuilt and the table
				// clamps the selection.
				if (this._LoadingRules.InitiationRules.DeleteRule(dataSourceRowIndex))
				{
					this._LoadingRules.InitiationRules.SetRuleNumbers();
					this.UpdateInitRuleTable();
					this._Updated = true;
				}
			}
		}

		private void gridViewInitRules_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			if (e.FocusedRowHandle != -2147483648)
			{
				// The index is stored only for a real row. UpdateRuleDetails runs either way and
				// clears the details when nothing is focused.
				this._SelectedInitRule = this.gridViewInitRules.GetDataSourceRowIndex(e.FocusedRowHandle);
			}
			this.UpdateRuleDetails();
		}

		/// <summary>
		/// A new range starts as a copy of the focused range, with its points cloned, so the copy's
		/// points are independent of the source. It is added only when the dialog is accepted.
		/// </summary>
		private void btnAddRange_Click(object sender, EventArgs e)
		{
			if (this.gridViewInitRules.FocusedRowHandle == -2147483648)
			{
				return;
			}
			// The target is the rule at _SelectedInitRule, and the grid focus check above makes
			// sure a rule is focused.
			HoleInitiationRule holeInitiationRule = this._LoadingRules.InitiationRules.InitRules[this._SelectedInitRule];
			// A new range starts empty unless a range is focused, in which case its charge index,
			// length limits and points are copied.
			DesignInitiationRange designInitiationRange = new DesignInitiationRange();
			if (this.gridViewRanges.FocusedRowHandle != -2147483648 && holeInitiationRule.Ranges.Count > 0)
			{
				int dataSourceRowIndex = this.gridViewRanges.GetDataSourceRowIndex(this.gridViewRanges.FocusedRowHandle);
				DesignInitiationRange designInitiationRange2 = holeInitiationRule.Ranges[dataSourceRowIndex];
				designInitiationRange.ChargeInx = designInitiationRange2.ChargeInx;
				designInitiationRange.MaxLength = designInitiationRange2.MaxLength;
				designInitiationRange.MinLength = designInitiationRange2.MinLength;
				foreach (DesignInitiationPt designInitiationPt in designInitiationRange2.Points)
				{
					designInitiationRange.Points.Add((DesignInitiationPt)designInitiationPt.Clone());
				}
			}
			// The true argument marks this as a new range. The rule's existing ranges are passed
			// so the dialog can compare against them.
			if (frmEditDesignRangeDlg.Execute(this, holeInitiationRule.RulesType, holeInitiationRule.NumberCharges, designInitiationRange, true, holeInitiationRule.Ranges))
			{
				// The range is appended and then sorted into place. The details refresh rebinds
				// the grid and chart.
				holeInitiationRule.Ranges.Add(designInitiationRange);
				holeInitiationRule.SortRanges();
				this.UpdateRuleDetails();
				this._Updated = true;
			}
		}

		private void btnEditRange_Click(object sender, EventArgs e)
		{
			if (this.gridViewRanges.FocusedRowHandle == -2147483648 || this._SelectedInitRule >= this._LoadingRules.InitiationRules.InitRules.Count)
			{
				return;
			}
			int dataSourceRowIndex = this.gridViewRanges.GetDataSourceRowIndex(this.gridViewRanges.FocusedRowHandle);
			HoleInitiationRule holeInitiationRule = this._LoadingRules.InitiationRules.InitRules[this._SelectedInitRule];
			DesignInitiationRange designRange = holeInitiationRule.Ranges[dataSourceRowIndex];
			// The focused range object is edited directly, and false tells the dialog it is an
			// existing range. The ranges are re-sorted only after OK.
			if (frmEditDesignRangeDlg.Execute(this, holeInitiationRule.RulesType, holeInitiationRule.NumberCharges, designRange, false, holeInitiationRule.Ranges))
			{
				holeInitiationRule.SortRanges();
				this.UpdateRuleDetails();
				this._Updated = true;
			}
		}

		private void btnDeleteRange_Click(object sender, EventArgs e)
		{
			if (this.gridViewRanges.FocusedRowHandle == -2147483648 || this._SelectedInitRule >= this._LoadingRules.InitiationRules.InitRules.Count)
			{
				return;
			}
			int dataSourceRowIndex = this.gridViewRanges.GetDataSourceRowIndex(this.gridViewRanges.FocusedRowHandle);
			HoleInitiationRule holeInitiationRule = this._LoadingRules.InitiationRules.InitRules[this._SelectedInitRule];
			// The range is removed without confirmation, and the remaining ranges are re-sorted.
			holeInitiationRule.Ranges.RemoveAt(dataSourceRowIndex);
			holeInitiationRule.SortRanges();
			this.UpdateRuleDetails();
			this._Updated = true;
		}

		private void btnSaveInitRules_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog saveFileDialog = new SaveFileDialog())
			{
				if (!string.IsNullOrEmpty(this._SearchDir))
				{
					saveFileDialog.InitialDirectory = this._SearchDir;
				}
				// DefaultExt appends .irules to names typed without an extension.
				saveFileDialog.DefaultExt = "irules";
				saveFileDialog.Title = StrResources.stSaveInitiationRuleCaption;
				saveFileDialog.Filter = QuateLio.Utilities.BuildFilterAllFiles(StrResources.stSaveInitiationRulesFileType, "*.irules");
				saveFileDialog.FileName = this._InitFileName;
				if (saveFileDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					// The folder is shared with the .rules dialogs. Only the initiation file name
					// is remembered separately.
					this._SearchDir = Path.GetDirectoryName(saveFileDialog.FileName);
					this._InitFileName = Path.GetFileName(saveFileDialog.FileName);
					this._LoadingRules.InitiationRules.SaveToFile(saveFileDialog.FileName, BlastContext.Context.Resources);
				}
			}
		}

		private void btnLoadInitRules_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog openFileDialog = new OpenFileDialog())
			{
				if (!string.IsNullOrEmpty(this._SearchDir))
				{
					openFileDialog.InitialDirectory = this._SearchDir;
				}
				openFileDialog.DefaultExt = "irules";
				openFileDialog.Title = StrResources.stLoadInitiationRuleCaption;
				openFileDialog.Filter = QuateLio.Utilities.BuildFilterAllFiles(StrResources.stSaveInitiationRulesFileType, "*.irules");
				openFileDialog.FileName = this._InitFileName;
				if (openFileDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					this._SearchDir = Path.GetDirectoryName(openFileDialog.FileName);
					this._InitFileName = Path.GetFileName(openFileDialog.FileName);
					// Only the initiation rules are replaced. The loading rules in the same object
					// are left as they were.
					this._LoadingRules.InitiationRules.LoadFromFile(openFileDialog.FileName, BlastContext.Context.Resources);
					this._LoadingRules.InitiationRules.SetRuleNumbers();
					this.gridInitRules.DataSource = this._LoadingRules.InitiationRules.InitRules;
					this.gridInitRules.RefreshDataSource();
					this.UpdateInitRuleTable();
					// The details are refreshed after the table, so the range grid follows the
					// final focus.
					this.UpdateRuleDetails();
					this._Updated = true;
				}
			}
		}

		private void btnClearInit_Click(object sender, EventArgs e)
		{
			// Initiation rules are cleared without confirmation. The details are refreshed before
			// and after the table update.
			this._LoadingRules.InitiationRules.ClearInitiationRules();
			this.gridInitRules.RefreshDataSource();
			this.UpdateRuleDetails();
			this.UpdateInitRuleTable();
			this._Updated = true;
		}

		/// <summary>
		/// frmSwapProducts sets allRules when the swap should apply to every rule. It is passed on as
		/// index -1. Otherwise only the focused rule is changed, or rule 0 when nothing is focused.
		/// </summary>
		private void btnSwap_Click(object sender, EventArgs e)
		{
			// With no focused row the swap targets rule 0 unless the dialog asks for all rules.
			int dataSourceRowIndex = 0;
			if (this.gridViewLoadingRules.FocusedRowHandle != -2147483648)
			{
				dataSourceRowIndex = this.gridViewLoadingRules.GetDataSourceRowIndex(this.gridViewLoadingRules.FocusedRowHandle);
			}
			string productType;
			string productTypeToSwap;
			bool allRules;
			// Passing -1 as the type filter leaves the product list unfiltered.
			if (Galmevo.RMLibrary.Forms.frmSwapProducts.Execute(this, BlastContext.Context.PickLists, out productType, out productTypeToSwap, out allRules, -1, this._WebGenType))
			{
				if (allRules)
				{
					dataSourceRowIndex = -1;
				}
				// The index is either a list index or -1 for all rules, as set above.
				this._LoadingRules.SwapProducts(productType, productTypeToSwap, dataSourceRowIndex);
				this._Updated = true;
			}
		}

		private void gridViewRanges_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			if (this.gridViewRanges.FocusedRowHandle != -2147483648)
			{
				// Only the chart highlight moves. The range buttons keep the state set by
				// UpdateRuleDetails.
				this.InitChart1.SelectedRange = this.gridViewRanges.GetDataSourceRowIndex(this.gridViewRanges.FocusedRowHandle);
			}
		}

		/// <summary>
		/// A metafile copy is tried first, and on any exception the chart falls back to its plain
		/// copy.
		/// </summary>
		private void btnCopyClipboard_Click(object sender, EventArgs e)
		{
			try
			{
				// The metafile copy is tried first. If it throws, the catch below falls back to
				// the plain copy.
				this.loadingChart1.CopyMetafileToClipboard();
				return;
			}
			catch (Exception)
			{
				this.loadingChart1.CopyToClipboard();
				return;
			}
		}

		private void btnCopyInitChart_Click(object sender, EventArgs e)
		{
			try
			{
				// Same metafile-then-plain fallback as btnCopyClipboard_Click, applied to the
				// initiation chart.
				this.InitChart1.CopyMetafileToClipboard();
				return;
			}
			catch (Exception)
			{
				this.InitChart1.CopyToClipboard();
				return;
			}
		}

		private void btnSwapInitProducts_Click(object sender, EventArgs e)
		{
			if (this.gridViewInitRules.FocusedRowHandle == -2147483648)
			{
				// A focused rule is required, because its RulesType filters the products offered
				// in the swap dialog.
				XtraMessageBox.Show(this, StrResources.stNoInitRules, StrResources.stSwapInitProducts, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			int dataSourceRowIndex = this.gridViewInitRules.GetDataSourceRowIndex(this.gridViewInitRules.FocusedRowHandle);
			string productType;
			string productTypeToSwap;
			bool allRules;
			// The swap list is filtered by the focused rule's RulesType, unlike the loading swaps,
			// which pass -1.
			if (Galmevo.RMLibrary.Forms.frmSwapProducts.Execute(this, BlastContext.Context.PickLists, out productType, out productTypeToSwap, out allRules, this._LoadingRules.InitiationRules.InitRules[dataSourceRowIndex].RulesType, this._WebGenType))
			{
				if (allRules)
				{
					dataSourceRowIndex = -1;
				}
				// After the swap the chart is redrawn, because the focused rule's ranges may show
				// the swapped products.
				this._LoadingRules.InitiationRules.SwapProducts(productType, productTypeToSwap, dataSourceRowIndex);
				this.InitChart1.Refresh();
				this._Updated = true;
			}
		}

		/// <summary>
		/// The alternatives are deep-cloned first, so a cancelled edit can be copied back.
		/// Afterwards every rule's profile reference is looked up again by Id in the current list,
		/// so the rules point at objects in that list. An Id that is no longer present becomes
		/// null.
		/// </summary>
		private void btnMwdAlternateLoading_Click(object sender, EventArgs e)
		{
			// A deep clone keeps the pre-edit values apart from the list that the dialog edits.
			List<MwdProfileAlternative> priorValues = CalnozaUtils.DeepCloneList<MwdProfileAlternative>(this._LoadingRules.ProfileAlternatives);
			// This dialog is called with true for both flags. btnMWDClick_Click passes false for
			// the first flag.
			if (frmMwdAlternateRulesDlg.Execute(this, this._LoadingRules.ProfileAlternatives, true, true))
			{
				this._Updated = true;
			}
			else
			{
				// On cancel the saved values are copied back into the live list, so the list
				// object itself stays the same.
				CalnozaUtils.DeepCopyList<MwdProfileAlternative>(this._LoadingRules.ProfileAlternatives, priorValues);
			}
			// Re-linking runs after both OK and cancel, so rule references point at objects in the
			// current list.
			using (List<HoleLoadingRule2>.Enumerator enumerator = this._LoadingRules.LoadingRules.Rules.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					HoleLoadingRule2 rule = enumerator.Current;
					if (rule.ProfileAlternative != null)
					{
						// Matching is by Id. If no alternative with that Id remains,
						// FirstOrDefault returns null and the link is cleared.
						rule.ProfileAlternative = Enumerable.FirstOrDefault<MwdProfileAlternative>(this._LoadingRules.ProfileAlternatives, (MwdProfileAlternative x) => x.Id == rule.ProfileAlternative.Id);
					}
				}
			}
			using (List<HoleLoadingRule>.Enumerator enumerator2 = this._LoadingRules.Rules.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					HoleLoadingRule rule = enumerator2.Current;
					if (rule.ProfileLoading != null)
					{
						// Legacy rules are re-linked the same way through their ProfileLoading
						// reference.
						rule.ProfileLoading = Enumerable.FirstOrDefault<MwdProfileAlternative>(this._LoadingRules.ProfileAlternatives, (MwdProfileAlternative x) => x.Id == rule.ProfileLoading.Id);
					}
				}
			}
		}

		public int GetNumTranslationViews()
		{
			// Reports one translation view to the IFormTranslationCheck caller.
			return 1;
		}

		public void ShowTranslationView(int view)
		{
			// The view index is ignored. Show displays the form modelessly.
			this.Show();
		}

		private void gridInitRules_DoubleClick(object sender, EventArgs e)
		{
			// A double-click routes to the edit handler, which returns at once when no initiation
			// row is focused.
			this.btnEditInitRule_Click(sender, e);
		}

		private void gridRanges_DoubleClick(object sender, EventArgs e)
		{
			// A double-click routes to the range edit handler, which checks the focused range and
			// selected rule first.
			this.btnEditRange_Click(sender, e);
		}

		/// <summary>
		/// The GUI rules share _SelectedRule with the legacy rules. Only one of the two rule sets
		/// is visible at a time, depending on UseGUIRules.
		/// </summary>
		private void UpdateGUIRuleTable()
		{
			// The alias is re-read on each call, so _GuiRules always matches the list held by the
			// object, including after a load or a depth change.
			this._GuiRules = this._LoadingRules.LoadingRules.Rules;
			this.gridGUIRules.DataSource = this._GuiRules;
			this.gridViewGUIRules.RefreshData();
			if (this._GuiRules.Count == 0)
			{
				this._SelectedRule = -1;
			}
			else
			{
				if (this._SelectedRule > this._GuiRules.Count - 1)
				{
					this._SelectedRule = this._GuiRules.Count - 1;
				}
				if (this._SelectedRule < 0 && this._GuiRules.Count > 0)
				{
					this._SelectedRule = 0;
				}
				// As in the other tables, setting the focus can raise
				// gridViewGUIRules_FocusedRowChanged, which redraws loadingChart2.
				this.gridViewGUIRules.FocusedRowHandle = this.gridViewGUIRules.GetRowHandle(this._SelectedRule);
			}
			this.btnEditGUIRule.Enabled = (!this._ReadOnly && this._GuiRules.Count > 0);
			this.btnDeleteGUIRule.Enabled = (!this._ReadOnly && this._GuiRules.Count > 0);
			this.gridGUIRules.Refresh();
		}

		private void btnAddGUIRule_Click(object sender, EventArgs e)
		{
			// A new criteria rule starts from defaults unless the user agrees to copy the selected
			// one.
			HoleLoadingRule2 holeLoadingRule = new HoleLoadingRule2();
			if (this._SelectedRule > -1 && XtraMessageBox.Show(this, StrResources.stCopyNewRule, StrResources.stNewRule, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				// A copied rule needs a fresh RuleID, so it is not confused with its source.
				holeLoadingRule.AssignData(this._GuiRules[this._SelectedRule], UndoManager.AssignDataType.Undo);
				holeLoadingRule.RuleID = Guid.NewGuid();
				holeLoadingRule.RuleName = string.Format(StrResources.stCopyOfItem, this._GuiRules[this._SelectedRule].RuleName);
			}
			// The dialog receives the existing criteria rules and the MWD alternatives. The rule
			// is added only when it returns true.
			if (frmEditGUIRuleDlg.Execute(this, holeLoadingRule, this._LoadingRules.LoadingRules.Rules, this._LoadingRules.ProfileAlternatives))
			{
				// AddRule appends, so Count - 1 on the next line is the new rule until Sort
				// reorders the list.
				this._LoadingRules.LoadingRules.AddRule(holeLoadingRule);
				// The new rule is selected by its index before Sort runs, so after sorting the
				// selection may point at a different rule.
				this._SelectedRule = this._LoadingRules.LoadingRules.Rules.Count - 1;
				this._LoadingRules.LoadingRules.Sort();
				this.UpdateGUIRuleTable();
				this._Updated = true;
			}
		}

		private void btnClearGUI_Click(object sender, EventArgs e)
		{
			// Clear(false) is used here and Clear(true) in btnStrataClear_Click. This handler
			// refreshes only the criteria table.
			this._LoadingRules.LoadingRules.Clear(false);
			this.UpdateGUIRuleTable();
			this._Updated = true;
		}

		/// <summary>
		/// Same remove, edit the clone, then re-add or reinsert pattern as btnEditInitRule_Click,
		/// applied to criteria rules. After OK the list is re-sorted instead of the rule going back
		/// to its old index.
		/// </summary>
		private void btnEditGUIRule_Click(object sender, EventArgs e)
		{
			if (this.gridViewGUIRules.FocusedRowHandle == -2147483648 || this._SelectedRule >= this._GuiRules.Count)
			{
				return;
			}
			// The rule is fetched through _SelectedRule, which the check above keeps below the
			// list count.
			HoleLoadingRule2 holeLoadingRule = this._GuiRules[this._SelectedRule];
			// Removing the rule means the dialog's list excludes it, so the rule is not compared
			// with itself.
			this._LoadingRules.LoadingRules.Rules.Remove(holeLoadingRule);
			HoleLoadingRule2 holeLoadingRule2 = (HoleLoadingRule2)holeLoadingRule.Clone();
			if (frmEditGUIRuleDlg.Execute(this, holeLoadingRule2, this._LoadingRules.LoadingRules.Rules, this._LoadingRules.ProfileAlternatives))
			{
				// The edited values are copied into the original instance before it is added back
				// and the list is re-sorted.
				holeLoadingRule.AssignData(holeLoadingRule2, UndoManager.AssignDataType.Clone);
				this._LoadingRules.LoadingRules.Rules.Add(holeLoadingRule);
				this._LoadingRules.LoadingRules.Sort();
				this.UpdateGUIRuleTable();
				this._Updated = true;
				// After the edit the chart shows the edited rule, even though sorting may have
				// moved it elsewhere in the grid.
				this.loadingChart2.Loading = holeLoadingRule.GetLoadingExample();
				this.loadingChart2.DrawCollar = true;
				this.loadingChart2.DrawToe = true;
				this.loadingChart2.Refresh();
				return;
			}
			// On cancel the rule goes back at its old index, and the table is not refreshed.
			this._LoadingRules.LoadingRules.Rules.Insert(this._SelectedRule, holeLoadingRule);
		}

		private void btnDeleteGUIRule_Click(object sender, EventArgs e)
		{
			if (this.gridViewGUIRules.FocusedRowHandle == -2147483648)
			{
				return;
			}
			if (XtraMessageBox.Show(this, StrResources.stConfirmDelete, StrResources.stConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
			{
				int dataSourceRowIndex = this.gridViewGUIRules.GetDataSourceRowIndex(this.gridViewGUIRules.FocusedRowHandle);
				// DeleteRule reports success. The list is re-sorted and the selection clamped
				// before the chart is updated.
				if (this._LoadingRules.LoadingRules.DeleteRule(dataSourceRowIndex))
				{
					this._LoadingRules.LoadingRules.Sort();
					this.UpdateGUIRuleTable();
					if (this._SelectedRule > -1)
					{
						// After clamping, the chart shows whichever rule now sits at
						// _SelectedRule.
						this.loadingChart2.Loading = this._LoadingRules.LoadingRules.Rules[this._SelectedRule].GetLoadingExample();
					}
					else
					{
						this.loadingChart2.Loading = null;
					}
					this.loadingChart2.Refresh();
					this._Updated = true;
				}
			}
		}

		/// <summary>
		/// Shared by the criteria and strata pages. The page currently shown decides which grid's
		/// focused row is used and whether the swap targets strata rules. Both charts are refreshed
		/// afterwards, because either list may have changed.
		/// </summary>
		private void btnSwapGUIProducts_Click(object sender, EventArgs e)
		{
			int ruleIndex = 0;
			bool strataRule = false;
			// Index 1 is the criteria page. Any other page is handled as the strata page, which is
			// the only other page that reaches this handler.
			if (this.xtraTabControl1.SelectedTabPageIndex == 1)
			{
				if (this.gridViewGUIRules.FocusedRowHandle != -2147483648)
				{
					ruleIndex = this.gridViewGUIRules.GetDataSourceRowIndex(this.gridViewGUIRules.FocusedRowHandle);
				}
			}
			else
			{
				if (this.gridViewStrataRules.FocusedRowHandle != -2147483648)
				{
					ruleIndex = this.gridViewStrataRules.GetDataSourceRowIndex(this.gridViewStrataRules.FocusedRowHandle);
				}
				strataRule = true;
			}
			string productType;
			string productTypeToSwap;
			bool allRules;
			// The type filter is -1 here, as for the legacy swap, so all products are offered.
			if (Galmevo.RMLibrary.Forms.frmSwapProducts.Execute(this, BlastContext.Context.PickLists, out productType, out productTypeToSwap, out allRules, -1, this._WebGenType))
			{
				if (allRules)
				{
					ruleIndex = -1;
				}
				// strataRule chooses which list SwapProducts works on. An index of -1 applies the
				// swap to every rule in that list.
				this._LoadingRules.LoadingRules.SwapProducts(productType, productTypeToSwap, ruleIndex, strataRule);
				this._Updated = true;
			}
			// Both charts are reloaded whether or not the swap went ahead, so each shows its
			// focused rule's current example.
			if (this.gridViewGUIRules.FocusedRowHandle != -2147483648)
			{
				this._SelectedRule = this.gridViewGUIRules.GetDataSourceRowIndex(this.gridViewGUIRules.FocusedRowHandle);
				if (this._SelectedRule > -1)
				{
					this.loadingChart2.Loading = this._LoadingRules.LoadingRules.Rules[this._SelectedRule].GetLoadingExample();
				}
				else
				{
					this.loadingChart2.Loading = null;
				}
			}
			this.loadingChart2.Refresh();
			if (this.gridViewStrataRules.FocusedRowHandle != -2147483648)
			{
				this._SelectedStrataRule = this.gridViewStrataRules.GetDataSourceRowIndex(this.gridViewStrataRules.FocusedRowHandle);
				if (this._SelectedStrataRule > -1)
				{
					this.loadingChart3.Loading = this._LoadingRules.LoadingRules.StrataRules[this._SelectedStrataRule].GetLoadingExample();
				}
				else
				{
					this.loadingChart3.Loading = null;
				}
			}
			this.loadingChart3.Refresh();
		}

		private void gridViewGUIRules_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			if (e.FocusedRowHandle != -2147483648)
			{
				// The handle is turned into a list index, and only the criteria chart is updated
				// from it.
				this._SelectedRule = this.gridViewGUIRules.GetDataSourceRowIndex(e.FocusedRowHandle);
				if (this._SelectedRule > -1)
				{
					this.loadingChart2.Loading = this._LoadingRules.LoadingRules.Rules[this._SelectedRule].GetLoadingExample();
				}
				else
				{
					this.loadingChart2.Loading = null;
				}
				// Collar and toe drawing are switched on each time a criteria rule gains focus.
				this.loadingChart2.DrawCollar = true;
				this.loadingChart2.DrawToe = true;
			}
			this.loadingChart2.Refresh();
		}

		private void chkStrata_CheckedChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Undo here keeps the original alternative objects and copies their saved values back into
		/// them, so references already held by rules stay valid after a cancel.
		/// </summary>
		private void btnMWDClick_Click(object sender, EventArgs e)
		{
			// Each entry keeps the original object together with a clone of its values, so a
			// cancel can restore the same instances.
			List<frmEditOldLoadingRules.UndoData> undos = new List<frmEditOldLoadingRules.UndoData>();
			this._LoadingRules.ProfileAlternatives.ForEach(delegate(MwdProfileAlternative x)
			{
				undos.Add(new frmEditOldLoadingRules.UndoData
				{
					Original = x,
					Values = (MwdProfileAlternative)x.Clone()
				});
			});
			// Alternatives are edited in place in the live list, with false as the first flag.
			if (frmMwdAlternateRulesDlg.Execute(this, this._LoadingRules.ProfileAlternatives, false, true))
			{
				this._Updated = true;
				// Criteria rules are checked by reference. Any link to an alternative no longer in
				// the list is cleared.
				using (List<HoleLoadingRule2>.Enumerator enumerator = this._GuiRules.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						HoleLoadingRule2 holeLoadingRule = enumerator.Current;
						// On OK, rules that point at an alternative removed in the dialog lose
						// that link.
						if (holeLoadingRule.ProfileAlternative != null && !this._LoadingRules.ProfileAlternatives.Contains(holeLoadingRule.ProfileAlternative))
						{
							holeLoadingRule.ProfileAlternative = null;
						}
					}
				}
				// Legacy rules are checked the same way through their ProfileLoading references.
				using (List<HoleLoadingRule>.Enumerator enumerator2 = this._LoadingRules.Rules.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						HoleLoadingRule holeLoadingRule2 = enumerator2.Current;
						if (holeLoadingRule2.ProfileLoading != null && !this._LoadingRules.ProfileAlternatives.Contains(holeLoadingRule2.ProfileLoading))
						{
							holeLoadingRule2.ProfileLoading = null;
						}
					}
				}
				// The criteria table is refreshed so the profile column reflects any cleared
				// links.
				this.UpdateGUIRuleTable();
				return;
			}
			// On cancel the list is rebuilt in its original order. Alternatives added in the
			// dialog are dropped and removed ones come back.
			this._LoadingRules.ProfileAlternatives.Clear();
			undos.ForEach(delegate(frmEditOldLoadingRules.UndoData x)
			{
				this._LoadingRules.ProfileAlternatives.Add(x.Original);
				// The saved values are copied back into each original object, undoing edits made
				// in the dialog.
				x.Original.AssignData(x.Values);
			});
		}

		private void UpdateStrataRuleTable()
		{
			// Same clamp-and-focus pattern as UpdateGUIRuleTable, applied to the strata list and
			// _SelectedStrataRule.
			this._StrataRules = this._LoadingRules.LoadingRules.StrataRules;
			this.gridStrataRules.DataSource = this._StrataRules;
			this.gridViewStrataRules.RefreshData();
			if (this._StrataRules.Count == 0)
			{
				this._SelectedStrataRule = -1;
			}
			else
			{
				if (this._SelectedStrataRule > this._StrataRules.Count - 1)
				{
					this._SelectedStrataRule = this._StrataRules.Count - 1;
				}
				if (this._SelectedStrataRule < 0 && this._StrataRules.Count > 0)
				{
					this._SelectedStrataRule = 0;
				}
				// Setting the focus can raise gridViewStrataRules_FocusedRowChanged, which redraws
				// loadingChart3.
				this.gridViewStrataRules.FocusedRowHandle = this.gridViewStrataRules.GetRowHandle(this._SelectedStrataRule);
			}
			this.btnEditStrataRule.Enabled = (!this._ReadOnly && this._StrataRules.Count > 0);
			this.btnDeleteStrataRule.Enabled = (!this._ReadOnly && this._StrataRules.Count > 0);
			this.gridStrataRules.Refresh();
		}

		private void btnStrataClear_Click(object sender, EventArgs e)
		{
			// Clear(true) is used for strata rules, in contrast to the criteria clear, and it asks
			// for no confirmation.
			this._LoadingRules.LoadingRules.Clear(true);
			this.UpdateStrataRuleTable();
			this._Updated = true;
		}

		/// <summary>
		/// The suggested depth is the first criteria rule's example length, or 50 when there are no
		/// rules. The entry is converted from display units and must satisfy 0 &lt; depth &lt;=
		/// 500.
		/// </summary>
		private void btnMaxDepth_Click(object sender, EventArgs e)
		{
			// 50 is the suggestion used when there are no criteria rules. Otherwise the first
			// rule's example length is offered.
			double maxDepth = 50.0;
			if (this._LoadingRules.LoadingRules.Rules.Count > 0)
			{
				maxDepth = this._LoadingRules.LoadingRules.Rules[0].GetLoadingExample().Length;
			}
			// The dialog shows and edits the value in the units tied to the "HOLE_LENGTH" key.
			if (frmDoubleInput.Execute(this, "Max hole depth", "HOLE_LENGTH", ref maxDepth))
			{
				// The entry is converted from display units before the range check, so the limits
				// apply to the converted value. For example, 0 or 600 after conversion is
				// rejected.
				maxDepth = QuateLio.UnitsMgr.ConvertExternal(maxDepth, QuateLio.UnitType.Length);
				if (maxDepth <= 0.0 || maxDepth > 500.0)
				{
					XtraMessageBox.Show(this, StrResources.stInvalidDepthRange, StrResources.stInvalidDepth);
					return;
				}
				// SetMaxDepth changes the rules, so both grids are rebound and the first criteria
				// rule is charted.
				this._LoadingRules.LoadingRules.SetMaxDepth(maxDepth);
				this._Updated = true;
				this.gridGUIRules.DataSource = this._LoadingRules.LoadingRules.Rules;
				this.gridGUIRules.RefreshDataSource();
				this.gridStrataRules.DataSource = this._LoadingRules.LoadingRules.StrataRules;
				this.gridStrataRules.RefreshDataSource();
				this.xtraTabControl1.SelectedTabPageIndex = 1;
				this.UpdateGUIRuleTable();
				this.UpdateStrataRuleTable();
				this.loadingChart2.Loading = null;
				// The selection is reset to the first criteria rule after UpdateGUIRuleTable has
				// clamped it.
				this._SelectedRule = 0;
				if (this._LoadingRules.LoadingRules.Rules.Count > 0)
				{
					this.loadingChart2.Loading = this._LoadingRules.LoadingRules.Rules[this._SelectedRule].GetLoadingExample();
				}
				this.loadingChart2.Refresh();
			}
		}

		private void gridViewStrataRules_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			if (e.FocusedRowHandle != -2147483648)
			{
				// The handle is turned into a strata list index, and only loadingChart3 is
				// updated.
				this._SelectedStrataRule = this.gridViewStrataRules.GetDataSourceRowIndex(e.FocusedRowHandle);
				if (this._SelectedStrataRule > -1)
				{
					this.loadingChart3.Loading = this._LoadingRules.LoadingRules.StrataRules[this._SelectedStrataRule].GetLoadingExample();
				}
				else
				{
					this.loadingChart3.Loading = null;
				}
				this.loadingChart3.DrawCollar = true;
				this.loadingChart3.DrawToe = true;
			}
			this.loadingChart3.Refresh();
		}

		/// <summary>
		/// New strata rules are flagged with StrataLoading before any copy. The copy's AssignData
		/// may overwrite that flag with the source's value.
		/// </summary>
		private void btnNewStrataRule_Click(object sender, EventArgs e)
		{
			HoleLoadingRule2 holeLoadingRule = new HoleLoadingRule2();
			holeLoadingRule.StrataLoading = true;
			if (this._SelectedStrataRule > -1 && XtraMessageBox.Show(this, StrResources.stCopyNewRule, StrResources.stNewRule, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				holeLoadingRule.AssignData(this._StrataRules[this._SelectedStrataRule], UndoManager.AssignDataType.Undo);
				holeLoadingRule.RuleID = Guid.NewGuid();
				holeLoadingRule.RuleName = string.Format(StrResources.stCopyOfItem, this._StrataRules[this._SelectedStrataRule].RuleName);
			}
			if (frmEditGUIRuleDlg.Execute(this, holeLoadingRule, this._LoadingRules.LoadingRules.StrataRules, this._LoadingRules.ProfileAlternatives))
			{
				// AddStrataRule appends, so Count - 1 is the new rule until Sort reorders the
				// list.
				this._LoadingRules.LoadingRules.AddStrataRule(holeLoadingRule);
				this._SelectedStrataRule = this._LoadingRules.LoadingRules.StrataRules.Count - 1;
				// Sort is called on the whole LoadingRules object, so the selection index set
				// above may point at another rule afterwards.
				this._LoadingRules.LoadingRules.Sort();
				this.UpdateStrataRuleTable();
				this._Updated = true;
			}
		}

		private void simpleButton2_Click(object sender, EventArgs e)
		{
			// The strata swap button reuses the shared handler. With the strata page selected, the
			// page index is not 1, so the swap targets strata rules.
			this.btnSwapGUIProducts_Click(sender, e);
		}

		/// <summary>
		/// Strata counterpart of btnEditGUIRule_Click: the rule is removed while its clone is
		/// edited, then re-added and sorted on OK, or reinserted at its old index on cancel.
		/// </summary>
		private void btnEditStrataRule_Click(object sender, EventArgs e)
		{
			if (this.gridViewStrataRules.FocusedRowHandle == -2147483648 || this._SelectedStrataRule >= this._StrataRules.Count)
			{
				return;
			}
			// The rule is taken through _SelectedStrataRule, which the check above keeps below the
			// list count.
			HoleLoadingRule2 holeLoadingRule = this._StrataRules[this._SelectedStrataRule];
			this._LoadingRules.LoadingRules.StrataRules.Remove(holeLoadingRule);
			HoleLoadingRule2 holeLoadingRule2 = (HoleLoadingRule2)holeLoadingRule.Clone();
			if (frmEditGUIRuleDlg.Execute(this, holeLoadingRule2, this._LoadingRules.LoadingRules.StrataRules, this._LoadingRules.ProfileAlternatives))
			{
				// The accepted values are copied into the original instance, which is then
				// re-added and the list re-sorted.
				holeLoadingRule.AssignData(holeLoadingRule2, UndoManager.AssignDataType.Clone);
				this._LoadingRules.LoadingRules.StrataRules.Add(holeLoadingRule);
				this._LoadingRules.LoadingRules.Sort();
				this.UpdateStrataRuleTable();
				this._Updated = true;
				this.loadingChart3.Loading = holeLoadingRule.GetLoadingExample();
				this.loadingChart3.DrawCollar = true;
				this.loadingChart3.DrawToe = true;
				this.loadingChart3.Refresh();
				return;
			}
			// On cancel the rule goes back at its previous index without a table refresh.
			this._LoadingRules.LoadingRules.StrataRules.Insert(this._SelectedStrataRule, holeLoadingRule);
		}

		private void btnDeleteStrataRule_Click(object sender, EventArgs e)
		{
			if (this.gridViewStrataRules.FocusedRowHandle == -2147483648)
			{
				return;
			}
			if (XtraMessageBox.Show(this, StrResources.stConfirmDelete, StrResources.stConfirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
			{
				int dataSourceRowIndex = this.gridViewStrataRules.GetDataSourceRowIndex(this.gridViewStrataRules.FocusedRowHandle);
				// DeleteStrataRule reports success. The list is re-sorted and the selection
				// clamped before the strata chart is reloaded.
				if (this._LoadingRules.LoadingRules.DeleteStrataRule(dataSourceRowIndex))
				{
					this._LoadingRules.LoadingRules.Sort();
					this.UpdateStrataRuleTable();
					if (this._SelectedStrataRule > -1)
					{
						this.loadingChart3.Loading = this._LoadingRules.LoadingRules.StrataRules[this._SelectedStrataRule].GetLoadingExample();
					}
					else
					{
						this.loadingChart3.Loading = null;
					}
					this.loadingChart3.Refresh();
					this._Updated = true;
				}
			}
		}

		/// <summary>
		/// The tolerances are global settings, so all views are invalidated and refreshed. The
		/// context is marked modified only when the settings dialog returns OK.
		/// </summary>
		private void btnEditLoadingTolerances_Click(object sender, EventArgs e)
		{
			if (AppSettingsMgr.EditData("Tolerances") == System.Windows.Forms.DialogResult.OK)
			{
				BlastContext.Context.SetModified();
			}
			// All views are invalidated and refreshed even when the settings dialog is cancelled.
			BlastContext.Context.Invalidate(SPInvalidationSet.INVLD_ALL);
			BlastContext.Context.RefreshViews(false);
		}

		protected override void Dispose(bool disposing)
		{
			// The components container holds the three loading charts, so disposing it releases
			// them with the form.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and lays out every control. ApplyResources supplies captions, sizes and positions
		/// from the form's resources, so those are not set in code. Event wiring is also here, and
		/// some names differ from their handlers: btnMWD calls btnMWDClick_Click,
		/// btnStrataSwapProducts calls simpleButton2_Click, and btmSwapInitProducts calls
		/// btnSwapInitProducts_Click. The tab order is page1, page3, page4, page2, which is what
		/// the SelectedTabPageIndex values assume. btnOK and btnCancel close the dialog through
		/// their DialogResult values, and AcceptButton and CancelButton map Enter and Escape to
		/// them.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditOldLoadingRules));
			this.loadingChart1 = new LoadingChart(this.components);
			this.panelHileGrid = new Panel();
			this.label1 = new Label();
			this.btnCopyClipboard = new SimpleButton();
			this.btnOK = new SimpleButton();
			this.btnCancel = new SimpleButton();
			this.btnTest = new SimpleButton();
			this.btnOptions = new SimpleButton();
			this.btnLoad = new SimpleButton();
			this.btnSave = new SimpleButton();
			this.panelControl1 = new PanelControl();
			this.btnMwdAlternateLoading = new SimpleButton();
			this.btnSwap = new SimpleButton();
			this.btnClear = new SimpleButton();
			this.labelControl1 = new LabelControl();
			this.gridOldRules = new DevExpress.XtraGrid.GridControl();
			this.gridViewLoadingRules = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnTablePresent = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.gridColumn21 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.btnNewRule = new SimpleButton();
			this.gridOldConditions = new DevExpress.XtraGrid.GridControl();
			this.gridViewConditions = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.btnEditRule = new SimpleButton();
			this.btnEditLoading = new SimpleButton();
			this.btnDeleteRule = new SimpleButton();
			this.btnMoveUp = new SimpleButton();
			this.btnMoveDown = new SimpleButton();
			this.labelControl2 = new LabelControl();
			this.btnNewCondition = new SimpleButton();
			this.btnDeleteCondition = new SimpleButton();
			this.editCondition = new SimpleButton();
			this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
			this.gridGUIRules = new DevExpress.XtraGrid.GridControl();
			this.gridViewGUIRules = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn11 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn13 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn19 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTextEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.panelControl4 = new PanelControl();
			this.btnMaxDepth = new SimpleButton();
			this.btnMWD = new SimpleButton();
			this.btnAddGUIRule = new SimpleButton();
			this.btnDeleteGUIRule = new SimpleButton();
			this.btnSwapGUIProducts = new SimpleButton();
			this.btnEditGUIRule = new SimpleButton();
			this.btnClearGUI = new SimpleButton();
			this.labelControl4 = new LabelControl();
			this.loadingChart2 = new LoadingChart(this.components);
			this.simpleButton1 = new SimpleButton();
			this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
			this.gridStrataRules = new DevExpress.XtraGrid.GridControl();
			this.gridViewStrataRules = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn14 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn15 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn16 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn12 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn17 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn18 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn20 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTextEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.labelControl6 = new LabelControl();
			this.panelControl6 = new PanelControl();
			this.btnStrataSwapProducts = new SimpleButton();
			this.btnNewStrataRule = new SimpleButton();
			this.btnDeleteStrataRule = new SimpleButton();
			this.btnEditStrataRule = new SimpleButton();
			this.btnStrataClear = new SimpleButton();
			this.loadingChart3 = new LoadingChart(this.components);
			this.simpleButton9 = new SimpleButton();
			this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
			this.panelControl3 = new PanelControl();
			this.panelControl5 = new PanelControl();
			this.btnEditRange = new SimpleButton();
			this.btnAddRange = new SimpleButton();
			this.btnSaveInitRules = new SimpleButton();
			this.btnDeleteRange = new SimpleButton();
			this.btnLoadInitRules = new SimpleButton();
			this.labelControl5 = new LabelControl();
			this.gridRanges = new DevExpress.XtraGrid.GridControl();
			this.gridViewRanges = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.btmSwapInitProducts = new SimpleButton();
			this.btnClearInit = new SimpleButton();
			this.labelControl3 = new LabelControl();
			this.gridInitRules = new DevExpress.XtraGrid.GridControl();
			this.gridViewInitRules = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colRuleNumber = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colHoleType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDiameter = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colTemperature = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colHorizon = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colNumCharges = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.btnNewInitRule = new SimpleButton();
			this.btnEditInitRule = new SimpleButton();
			this.btnDeleteInitRule = new SimpleButton();
			this.InitChart1 = new DesignInitiationChart();
			this.btnCopyInitChart = new SimpleButton();
			this.panelControl2 = new PanelControl();
			this.btnEditLoadingTolerances = new SimpleButton();
			this.loadingChart1.SuspendLayout();
			this.panelHileGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridOldRules)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewLoadingRules)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridOldConditions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewConditions)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
			this.xtraTabControl1.SuspendLayout();
			this.xtraTabPage1.SuspendLayout();
			this.xtraTabPage3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridGUIRules)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewGUIRules)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
			this.panelControl4.SuspendLayout();
			this.loadingChart2.SuspendLayout();
			this.xtraTabPage4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridStrataRules)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewStrataRules)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl6)).BeginInit();
			this.panelControl6.SuspendLayout();
			this.loadingChart3.SuspendLayout();
			this.xtraTabPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
			this.panelControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl5)).BeginInit();
			this.panelControl5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridRanges)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewRanges)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridInitRules)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewInitRules)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
			this.InitChart1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			this.SuspendLayout();
			// 
			// loadingChart1
			// 
			this.loadingChart1.ActualInitiators = null;
			this.loadingChart1.Controls.Add(this.panelHileGrid);
			this.loadingChart1.Controls.Add(this.btnCopyClipboard);
			this.loadingChart1.DepthPosition = LoadDiaShowPosition.ShowOnLeft;
			resources.ApplyResources(this.loadingChart1, "loadingChart1");
			this.loadingChart1.DrawCollar = true;
			this.loadingChart1.DrawToe = true;
			this.loadingChart1.ExplDataPosition = LoadDiaShowPosition.ShowOnRight;
			this.loadingChart1.ExternalLength = 0.0;
			this.loadingChart1.HoleID = null;
			this.loadingChart1.InterceptPosition = LoadDiaShowPosition.ShowOnLeft;
			this.loadingChart1.ISDataPosition = LoadDiaShowPosition.ShowOnLeft;
			this.loadingChart1.Loading = null;
			this.loadingChart1.Name = "loadingChart1";
			this.loadingChart1.Printing = false;
			this.loadingChart1.Reporting = false;
			this.loadingChart1.RLPosition = LoadDiaShowPosition.DontShow;
			this.loadingChart1.SelectedHorizon = 0;
			this.loadingChart1.ShowActual = false;
			this.loadingChart1.ShowDiameter = true;
			this.loadingChart1.ShowExpl = true;
			this.loadingChart1.ShowGrade = true;
			this.loadingChart1.ShowHoleID = true;
			this.loadingChart1.ShowInferredValues = false;
			this.loadingChart1.ShowIS = true;
			this.loadingChart1.ShowPF = true;
			this.loadingChart1.ShowState = false;
			this.loadingChart1.ShowWater = true;
			this.loadingChart1.WaterAmt = 0.0;
			this.loadingChart1.WaterConflict = false;
			this.loadingChart1.WaterStart = 0.0;
			this.loadingChart1.WetSides = 0.0;
			// 
			// panelHileGrid
			// 
			resources.ApplyResources(this.panelHileGrid, "panelHileGrid");
			this.panelHileGrid.Controls.Add(this.label1);
			this.panelHileGrid.Name = "panelHileGrid";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// btnCopyClipboard
			// 
			resources.ApplyResources(this.btnCopyClipboard, "btnCopyClipboard");
			this.btnCopyClipboard.ImageOptions.Image = Resources.OR2746_icons_Copy;
			this.btnCopyClipboard.Name = "btnCopyClipboard";
			this.btnCopyClipboard.Click += new EventHandler(this.btnCopyClipboard_Click);
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Name = "btnOK";
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			// 
			// btnTest
			// 
			resources.ApplyResources(this.btnTest, "btnTest");
			this.btnTest.Name = "btnTest";
			this.btnTest.Click += new EventHandler(this.btnTest_Click);
			// 
			// btnOptions
			// 
			resources.ApplyResources(this.btnOptions, "btnOptions");
			this.btnOptions.Name = "btnOptions";
			this.btnOptions.Click += new EventHandler(this.btnOptions_Click);
			// 
			// btnLoad
			// 
			resources.ApplyResources(this.btnLoad, "btnLoad");
			this.btnLoad.Name = "btnLoad";
			this.btnLoad.Click += new EventHandler(this.btnLoad_Click);
			// 
			// btnSave
			// 
			resources.ApplyResources(this.btnSave, "btnSave");
			this.btnSave.Name = "btnSave";
			this.btnSave.Click += new EventHandler(this.btnSave_Click);
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.btnMwdAlternateLoading);
			this.panelControl1.Controls.Add(this.btnSwap);
			this.panelControl1.Controls.Add(this.btnClear);
			this.panelControl1.Controls.Add(this.labelControl1);
			this.panelControl1.Controls.Add(this.gridOldRules);
			this.panelControl1.Controls.Add(this.btnNewRule);
			this.panelControl1.Controls.Add(this.gridOldConditions);
			this.panelControl1.Controls.Add(this.btnEditRule);
			this.panelControl1.Controls.Add(this.btnEditLoading);
			this.panelControl1.Controls.Add(this.btnDeleteRule);
			this.panelControl1.Controls.Add(this.btnMoveUp);
			this.panelControl1.Controls.Add(this.btnMoveDown);
			this.panelControl1.Controls.Add(this.labelControl2);
			this.panelControl1.Controls.Add(this.btnNewCondition);
			this.panelControl1.Controls.Add(this.btnDeleteCondition);
			this.panelControl1.Controls.Add(this.editCondition);
			resources.ApplyResources(this.panelControl1, "panelControl1");
			this.panelControl1.Name = "panelControl1";
			// 
			// btnMwdAlternateLoading
			// 
			resources.ApplyResources(this.btnMwdAlternateLoading, "btnMwdAlternateLoading");
			this.btnMwdAlternateLoading.Name = "btnMwdAlternateLoading";
			this.btnMwdAlternateLoading.Click += new EventHandler(this.btnMwdAlternateLoading_Click);
			// 
			// btnSwap
			// 
			resources.ApplyResources(this.btnSwap, "btnSwap");
			this.btnSwap.Name = "btnSwap";
			this.btnSwap.Click += new EventHandler(this.btnSwap_Click);
			// 
			// btnClear
			// 
			resources.ApplyResources(this.btnClear, "btnClear");
			this.btnClear.Name = "btnClear";
			this.btnClear.Click += new EventHandler(this.btnClear_Click);
			// 
			// labelControl1
			// 
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			// 
			// gridOldRules
			// 
			resources.ApplyResources(this.gridOldRules, "gridOldRules");
			this.gridOldRules.MainView = this.gridViewLoadingRules;
			this.gridOldRules.Name = "gridOldRules";
			this.gridOldRules.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemTextEdit1, this.repositoryItemCheckEdit1 });
			this.gridOldRules.TabStop = false;
			this.gridOldRules.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridViewLoadingRules });
			// 
			// gridViewLoadingRules
			// 
			this.gridViewLoadingRules.Appearance.FocusedCell.BackColor = Color.FromArgb(192, 192, 255);
			this.gridViewLoadingRules.Appearance.FocusedCell.Options.UseBackColor = true;
			this.gridViewLoadingRules.Appearance.FocusedRow.BackColor = Color.FromArgb(128, 128, 255);
			this.gridViewLoadingRules.Appearance.FocusedRow.ForeColor = Color.White;
			this.gridViewLoadingRules.Appearance.FocusedRow.Options.UseBackColor = true;
			this.gridViewLoadingRules.Appearance.HideSelectionRow.BackColor = Color.FromArgb(192, 192, 255);
			this.gridViewLoadingRules.Appearance.HideSelectionRow.ForeColor = Color.White;
			this.gridViewLoadingRules.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.gridViewLoadingRules.Appearance.SelectedRow.BackColor = Color.FromArgb(128, 128, 255);
			this.gridViewLoadingRules.Appearance.SelectedRow.Options.UseBackColor = true;
			this.gridViewLoadingRules.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gridColumnTablePresent, this.gridColumn1, this.gridColumn21 });
			this.gridViewLoadingRules.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
			this.gridViewLoadingRules.GridControl = this.gridOldRules;
			this.gridViewLoadingRules.Name = "gridViewLoadingRules";
			this.gridViewLoadingRules.OptionsBehavior.AutoPopulateColumns = false;
			this.gridViewLoadingRules.OptionsBehavior.FocusLeaveOnTab = true;
			this.gridViewLoadingRules.OptionsCustomization.AllowColumnMoving = false;
			this.gridViewLoadingRules.OptionsCustomization.AllowColumnResizing = false;
			this.gridViewLoadingRules.OptionsCustomization.AllowFilter = false;
			this.gridViewLoadingRules.OptionsCustomization.AllowGroup = false;
			this.gridViewLoadingRules.OptionsCustomization.AllowSort = false;
			this.gridViewLoadingRules.OptionsSelection.UseIndicatorForSelection = false;
			this.gridViewLoadingRules.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
			this.gridViewLoadingRules.OptionsView.ShowDetailButtons = false;
			this.gridViewLoadingRules.OptionsView.ShowGroupPanel = false;
			this.gridViewLoadingRules.OptionsView.ShowIndicator = false;
			this.gridViewLoadingRules.FocusedRowChanged += new FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
			// 
			// gridColumnTablePresent
			// 
			resources.ApplyResources(this.gridColumnTablePresent, "gridColumnTablePresent");
			this.gridColumnTablePresent.ColumnEdit = this.repositoryItemCheckEdit1;
			this.gridColumnTablePresent.FieldName = "HasTablePresent";
			this.gridColumnTablePresent.Name = "gridColumnTablePresent";
			this.gridColumnTablePresent.OptionsColumn.AllowEdit = false;
			this.gridColumnTablePresent.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumnTablePresent.OptionsColumn.ReadOnly = true;
			// 
			// repositoryItemCheckEdit1
			// 
			resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
			this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
			// 
			// gridColumn1
			// 
			resources.ApplyResources(this.gridColumn1, "gridColumn1");
			this.gridColumn1.ColumnEdit = this.repositoryItemTextEdit1;
			this.gridColumn1.FieldName = "Description";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.OptionsColumn.AllowSize = false;
			// 
			// repositoryItemTextEdit1
			// 
			resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
			this.repositoryItemTextEdit1.MaxLength = 50;
			this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
			// 
			// gridColumn21
			// 
			resources.ApplyResources(this.gridColumn21, "gridColumn21");
			this.gridColumn21.FieldName = "ProfileRuleDescription";
			this.gridColumn21.Name = "gridColumn21";
			this.gridColumn21.OptionsColumn.AllowSize = false;
			// 
			// btnNewRule
			// 
			resources.ApplyResources(this.btnNewRule, "btnNewRule");
			this.btnNewRule.Name = "btnNewRule";
			this.btnNewRule.Click += new EventHandler(this.btnNewRule_Click);
			// 
			// gridOldConditions
			// 
			resources.ApplyResources(this.gridOldConditions, "gridOldConditions");
			this.gridOldConditions.MainView = this.gridViewConditions;
			this.gridOldConditions.Name = "gridOldConditions";
			this.gridOldConditions.TabStop = false;
			this.gridOldConditions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridViewConditions });
			// 
			// gridViewConditions
			// 
			this.gridViewConditions.Appearance.FocusedCell.BackColor = Color.FromArgb(192, 192, 255);
			this.gridViewConditions.Appearance.FocusedCell.Options.UseBackColor = true;
			this.gridViewConditions.Appearance.FocusedRow.BackColor = Color.FromArgb(192, 192, 255);
			this.gridViewConditions.Appearance.FocusedRow.Options.UseBackColor = true;
			this.gridViewConditions.Appearance.HideSelectionRow.BackColor = Color.FromArgb(192, 192, 255);
			this.gridViewConditions.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.gridViewConditions.Appearance.SelectedRow.BackColor = Color.FromArgb(192, 192, 255);
			this.gridViewConditions.Appearance.SelectedRow.Options.UseBackColor = true;
			this.gridViewConditions.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gridColumn2 });
			this.gridViewConditions.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
			this.gridViewConditions.GridControl = this.gridOldConditions;
			this.gridViewConditions.Name = "gridViewConditions";
			this.gridViewConditions.OptionsBehavior.AutoPopulateColumns = false;
			this.gridViewConditions.OptionsBehavior.Editable = false;
			this.gridViewConditions.OptionsBehavior.FocusLeaveOnTab = true;
			this.gridViewConditions.OptionsCustomization.AllowColumnMoving = false;
			this.gridViewConditions.OptionsCustomization.AllowColumnResizing = false;
			this.gridViewConditions.OptionsCustomization.AllowFilter = false;
			this.gridViewConditions.OptionsCustomization.AllowGroup = false;
			this.gridViewConditions.OptionsCustomization.AllowSort = false;
			this.gridViewConditions.OptionsView.ShowDetailButtons = false;
			this.gridViewConditions.OptionsView.ShowGroupPanel = false;
			this.gridViewConditions.OptionsView.ShowIndicator = false;
			// 
			// gridColumn2
			// 
			resources.ApplyResources(this.gridColumn2, "gridColumn2");
			this.gridColumn2.FieldName = "DisplayCondition";
			this.gridColumn2.Name = "gridColumn2";
			// 
			// btnEditRule
			// 
			resources.ApplyResources(this.btnEditRule, "btnEditRule");
			this.btnEditRule.Name = "btnEditRule";
			this.btnEditRule.Click += new EventHandler(this.btnEditRule_Click);
			// 
			// btnEditLoading
			// 
			resources.ApplyResources(this.btnEditLoading, "btnEditLoading");
			this.btnEditLoading.Name = "btnEditLoading";
			this.btnEditLoading.Click += new EventHandler(this.btnEditLoading_Click);
			// 
			// btnDeleteRule
			// 
			resources.ApplyResources(this.btnDeleteRule, "btnDeleteRule");
			this.btnDeleteRule.Name = "btnDeleteRule";
			this.btnDeleteRule.Click += new EventHandler(this.btnDeleteRule_Click);
			// 
			// btnMoveUp
			// 
			resources.ApplyResources(this.btnMoveUp, "btnMoveUp");
			this.btnMoveUp.Name = "btnMoveUp";
			this.btnMoveUp.Click += new EventHandler(this.btnMoveUp_Click);
			// 
			// btnMoveDown
			// 
			resources.ApplyResources(this.btnMoveDown, "btnMoveDown");
			this.btnMoveDown.Name = "btnMoveDown";
			this.btnMoveDown.Click += new EventHandler(this.btnMoveDown_Click);
			// 
			// labelControl2
			// 
			resources.ApplyResources(this.labelControl2, "labelControl2");
			this.labelControl2.Name = "labelControl2";
			// 
			// btnNewCondition
			// 
			resources.ApplyResources(this.btnNewCondition, "btnNewCondition");
			this.btnNewCondition.Name = "btnNewCondition";
			this.btnNewCondition.Click += new EventHandler(this.btnNewCondition_Click);
			// 
			// btnDeleteCondition
			// 
			resources.ApplyResources(this.btnDeleteCondition, "btnDeleteCondition");
			this.btnDeleteCondition.Name = "btnDeleteCondition";
			this.btnDeleteCondition.Click += new EventHandler(this.btnDeleteCondition_Click);
			// 
			// editCondition
			// 
			resources.ApplyResources(this.editCondition, "editCondition");
			this.editCondition.Name = "editCondition";
			this.editCondition.Click += new EventHandler(this.editCondition_Click);
			// 
			// xtraTabControl1
			// 
			this.xtraTabControl1.Appearance.BackColor = SystemColors.ButtonFace;
			this.xtraTabControl1.Appearance.Options.UseBackColor = true;
			resources.ApplyResources(this.xtraTabControl1, "xtraTabControl1");
			this.xtraTabControl1.Name = "xtraTabControl1";
			this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
			this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.xtraTabPage1, this.xtraTabPage3, this.xtraTabPage4, this.xtraTabPage2 });
			// 
			// xtraTabPage1
			// 
			this.xtraTabPage1.Appearance.PageClient.BackColor = SystemColors.ButtonFace;
			this.xtraTabPage1.Appearance.PageClient.Options.UseBackColor = true;
			this.xtraTabPage1.Controls.Add(this.panelControl1);
			this.xtraTabPage1.Controls.Add(this.loadingChart1);
			this.xtraTabPage1.Name = "xtraTabPage1";
			resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
			// 
			// xtraTabPage3
			// 
			this.xtraTabPage3.Controls.Add(this.gridGUIRules);
			this.xtraTabPage3.Controls.Add(this.panelControl4);
			this.xtraTabPage3.Controls.Add(this.labelControl4);
			this.xtraTabPage3.Controls.Add(this.loadingChart2);
			this.xtraTabPage3.Name = "xtraTabPage3";
			this.xtraTabPage3.PageVisible = false;
			resources.ApplyResources(this.xtraTabPage3, "xtraTabPage3");
			// 
			// gridGUIRules
			// 
			resources.ApplyResources(this.gridGUIRules, "gridGUIRules");
			this.gridGUIRules.MainView = this.gridViewGUIRules;
			this.gridGUIRules.Name = "gridGUIRules";
			this.gridGUIRules.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemTextEdit3 });
			this.gridGUIRules.TabStop = false;
			this.gridGUIRules.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridViewGUIRules });
			// 
			// gridViewGUIRules
			// 
			this.gridViewGUIRules.Appearance.FocusedCell.BackColor = Color.FromArgb(192, 192, 255);
			this.gridViewGUIRules.Appearance.FocusedCell.Options.UseBackColor = true;
			this.gridViewGUIRules.Appearance.FocusedRow.BackColor = Color.FromArgb(128, 128, 255);
			this.gridViewGUIRules.Appearance.FocusedRow.ForeColor = Color.White;
			this.gridViewGUIRules.Appearance.FocusedRow.Options.UseBackColor = true;
			this.gridViewGUIRules.Appearance.HideSelectionRow.BackColor = Color.FromArgb(192, 192, 255);
			this.gridViewGUIRules.Appearance.HideSelectionRow.ForeColor = Color.White;
			this.gridViewGUIRules.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.gridViewGUIRules.Appearance.SelectedRow.BackColor = Color.FromArgb(128, 128, 255);
			this.gridViewGUIRules.Appearance.SelectedRow.Options.UseBackColor = true;
			this.gridViewGUIRules.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gridColumn8, this.gridColumn5, this.gridColumn9, this.gridColumn6, this.gridColumn11, this.gridColumn7, this.gridColumn13, this.gridColumn19 });
			this.gridViewGUIRules.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
			this.gridViewGUIRules.GridControl = this.gridGUIRules;
			this.gridViewGUIRules.Name = "gridViewGUIRules";
			this.gridViewGUIRules.OptionsBehavior.AutoPopulateColumns = false;
			this.gridViewGUIRules.OptionsBehavior.Editable = false;
			this.gridViewGUIRules.OptionsBehavior.FocusLeaveOnTab = true;
			this.gridViewGUIRules.OptionsCustomization.AllowColumnMoving = false;
			this.gridViewGUIRules.OptionsCustomization.AllowColumnResizing = false;
			this.gridViewGUIRules.OptionsCustomization.AllowFilter = false;
			this.gridViewGUIRules.OptionsCustomization.AllowGroup = false;
			this.gridViewGUIRules.OptionsCustomization.AllowSort = false;
			this.gridViewGUIRules.OptionsSelection.UseIndicatorForSelection = false;
			this.gridViewGUIRules.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
			this.gridViewGUIRules.OptionsView.ShowDetailButtons = false;
			this.gridViewGUIRules.OptionsView.ShowGroupPanel = false;
			this.gridViewGUIRules.OptionsView.ShowIndicator = false;
			this.gridViewGUIRules.FocusedRowChanged += new FocusedRowChangedEventHandler(this.gridViewGUIRules_FocusedRowChanged);
			// 
			// gridColumn8
			// 
			resources.ApplyResources(this.gridColumn8, "gridColumn8");
			this.gridColumn8.FieldName = "RuleName";
			this.gridColumn8.Name = "gridColumn8";
			// 
			// gridColumn5
			// 
			this.gridColumn5.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn5.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.gridColumn5, "gridColumn5");
			this.gridColumn5.FieldName = "DisplayHoleType";
			this.gridColumn5.Name = "gridColumn5";
			// 
			// gridColumn9
			// 
			this.gridColumn9.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn9.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.gridColumn9, "gridColumn9");
			this.gridColumn9.FieldName = "DisplayMatType";
			this.gridColumn9.Name = "gridColumn9";
			// 
			// gridColumn6
			// 
			resources.ApplyResources(this.gridColumn6, "gridColumn6");
			this.gridColumn6.FieldName = "DisplayDiameter";
			this.gridColumn6.Name = "gridColumn6";
			// 
			// gridColumn11
			// 
			resources.ApplyResources(this.gridColumn11, "gridColumn11");
			this.gridColumn11.FieldName = "DisplayTemp";
			this.gridColumn11.Name = "gridColumn11";
			// 
			// gridColumn7
			// 
			resources.ApplyResources(this.gridColumn7, "gridColumn7");
			this.gridColumn7.FieldName = "DisplayWaterState";
			this.gridColumn7.Name = "gridColumn7";
			// 
			// gridColumn13
			// 
			resources.ApplyResources(this.gridColumn13, "gridColumn13");
			this.gridColumn13.FieldName = "LengthRange";
			this.gridColumn13.Name = "gridColumn13";
			// 
			// gridColumn19
			// 
			resources.ApplyResources(this.gridColumn19, "gridColumn19");
			this.gridColumn19.FieldName = "ProfileLoadingRuleName";
			this.gridColumn19.Name = "gridColumn19";
			// 
			// repositoryItemTextEdit3
			// 
			resources.ApplyResources(this.repositoryItemTextEdit3, "repositoryItemTextEdit3");
			this.repositoryItemTextEdit3.MaxLength = 50;
			this.repositoryItemTextEdit3.Name = "repositoryItemTextEdit3";
			// 
			// panelControl4
			// 
			this.panelControl4.Controls.Add(this.btnMaxDepth);
			this.panelControl4.Controls.Add(this.btnMWD);
			this.panelControl4.Controls.Add(this.btnAddGUIRule);
			this.panelControl4.Controls.Add(this.btnDeleteGUIRule);
			this.panelControl4.Controls.Add(this.btnSwapGUIProducts);
			this.panelControl4.Controls.Add(this.btnEditGUIRule);
			this.panelControl4.Controls.Add(this.btnClearGUI);
			resources.ApplyResources(this.panelControl4, "panelControl4");
			this.panelControl4.Name = "panelControl4";
			// 
			// btnMaxDepth
			// 
			resources.ApplyResources(this.btnMaxDepth, "btnMaxDepth");
			this.btnMaxDepth.Name = "btnMaxDepth";
			this.btnMaxDepth.Click += new EventHandler(this.btnMaxDepth_Click);
			// 
			// btnMWD
			// 
			resources.ApplyResources(this.btnMWD, "btnMWD");
			this.btnMWD.Name = "btnMWD";
			this.btnMWD.Click += new EventHandler(this.btnMWDClick_Click);
			// 
			// btnAddGUIRule
			// 
			resources.ApplyResources(this.btnAddGUIRule, "btnAddGUIRule");
			this.btnAddGUIRule.Name = "btnAddGUIRule";
			this.btnAddGUIRule.Click += new EventHandler(this.btnAddGUIRule_Click);
			// 
			// btnDeleteGUIRule
			// 
			resources.ApplyResources(this.btnDeleteGUIRule, "btnDeleteGUIRule");
			this.btnDeleteGUIRule.Name = "btnDeleteGUIRule";
			this.btnDeleteGUIRule.Click += new EventHandler(this.btnDeleteGUIRule_Click);
			// 
			// btnSwapGUIProducts
			// 
			resources.ApplyResources(this.btnSwapGUIProducts, "btnSwapGUIProducts");
			this.btnSwapGUIProducts.Name = "btnSwapGUIProducts";
			this.btnSwapGUIProducts.Click += new EventHandler(this.btnSwapGUIProducts_Click);
			// 
			// btnEditGUIRule
			// 
			resources.ApplyResources(this.btnEditGUIRule, "btnEditGUIRule");
			this.btnEditGUIRule.Name = "btnEditGUIRule";
			this.btnEditGUIRule.Click += new EventHandler(this.btnEditGUIRule_Click);
			// 
			// btnClearGUI
			// 
			resources.ApplyResources(this.btnClearGUI, "btnClearGUI");
			this.btnClearGUI.Name = "btnClearGUI";
			this.btnClearGUI.Click += new EventHandler(this.btnClearGUI_Click);
			// 
			// labelControl4
			// 
			resources.ApplyResources(this.labelControl4, "labelControl4");
			this.labelControl4.Name = "labelControl4";
			// 
			// loadingChart2
			// 
			this.loadingChart2.ActualInitiators = null;
			this.loadingChart2.Controls.Add(this.simpleButton1);
			this.loadingChart2.DepthPosition = LoadDiaShowPosition.ShowOnLeft;
			resources.ApplyResources(this.loadingChart2, "loadingChart2");
			this.loadingChart2.DrawCollar = true;
			this.loadingChart2.DrawToe = true;
			this.loadingChart2.ExplDataPosition = LoadDiaShowPosition.ShowOnRight;
			this.loadingChart2.ExternalLength = 0.0;
			this.loadingChart2.HoleID = null;
			this.loadingChart2.InterceptPosition = LoadDiaShowPosition.ShowOnLeft;
			this.loadingChart2.ISDataPosition = LoadDiaShowPosition.ShowOnLeft;
			this.loadingChart2.Loading = null;
			this.loadingChart2.Name = "loadingChart2";
			this.loadingChart2.Printing = false;
			this.loadingChart2.Reporting = false;
			this.loadingChart2.RLPosition = LoadDiaShowPosition.DontShow;
			this.loadingChart2.SelectedHorizon = 0;
			this.loadingChart2.ShowActual = false;
			this.loadingChart2.ShowDiameter = true;
			this.loadingChart2.ShowExpl = true;
			this.loadingChart2.ShowGrade = false;
			this.loadingChart2.ShowHoleID = false;
			this.loadingChart2.ShowInferredValues = false;
			this.loadingChart2.ShowIS = false;
			this.loadingChart2.ShowPF = false;
			this.loadingChart2.ShowState = false;
			this.loadingChart2.ShowWater = false;
			this.loadingChart2.WaterAmt = 0.0;
			this.loadingChart2.WaterConflict = false;
			this.loadingChart2.WaterStart = 0.0;
			this.loadingChart2.WetSides = 0.0;
			// 
			// simpleButton1
			// 
			resources.ApplyResources(this.simpleButton1, "simpleButton1");
			this.simpleButton1.ImageOptions.Image = Resources.OR2746_icons_Copy;
			this.simpleButton1.Name = "simpleButton1";
			// 
			// xtraTabPage4
			// 
			this.xtraTabPage4.Controls.Add(this.gridStrataRules);
			this.xtraTabPage4.Controls.Add(this.labelControl6);
			this.xtraTabPage4.Controls.Add(this.panelControl6);
			this.xtraTabPage4.Controls.Add(this.loadingChart3);
			this.xtraTabPage4.Name = "xtraTabPage4";
			resources.ApplyResources(this.xtraTabPage4, "xtraTabPage4");
			// 
			// gridStrataRules
			// 
			resources.ApplyResources(this.gridStrataRules, "gridStrataRules");
			this.gridStrataRules.MainView = this.gridViewStrataRules;
			this.gridStrataRules.Name = "gridStrataRules";
			this.gridStrataRules.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemTextEdit4 });
			this.gridStrataRules.TabStop = false;
			this.gridStrataRules.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridViewStrataRules });
			// 
			// gridViewStrataRules
			// 
			this.gridViewStrataRules.Appearance.FocusedCell.BackColor = Color.FromArgb(192, 192, 255);
			this.gridViewStrataRules.Appearance.FocusedCell.Options.UseBackColor = true;
			this.gridViewStrataRules.Appearance.FocusedRow.BackColor = Color.FromArgb(128, 128, 255);
			this.gridViewStrataRules.Appearance.FocusedRow.ForeColor = Color.White;
			this.gridViewStrataRules.Appearance.FocusedRow.Options.UseBackColor = true;
			this.gridViewStrataRules.Appearance.HideSelectionRow.BackColor = Color.FromArgb(192, 192, 255);
			this.gridViewStrataRules.Appearance.HideSelectionRow.ForeColor = Color.White;
			this.gridViewStrataRules.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.gridViewStrataRules.Appearance.SelectedRow.BackColor = Color.FromArgb(128, 128, 255);
			this.gridViewStrataRules.Appearance.SelectedRow.Options.UseBackColor = true;
			this.gridViewStrataRules.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gridColumn10, this.gridColumn14, this.gridColumn15, this.gridColumn16, this.gridColumn12, this.gridColumn17, this.gridColumn18, this.gridColumn20 });
			this.gridViewStrataRules.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
			this.gridViewStrataRules.GridControl = this.gridStrataRules;
			this.gridViewStrataRules.Name = "gridViewStrataRules";
			this.gridViewStrataRules.OptionsBehavior.AutoPopulateColumns = false;
			this.gridViewStrataRules.OptionsBehavior.Editable = false;
			this.gridViewStrataRules.OptionsBehavior.FocusLeaveOnTab = true;
			this.gridViewStrataRules.OptionsCustomization.AllowColumnMoving = false;
			this.gridViewStrataRules.OptionsCustomization.AllowColumnResizing = false;
			this.gridViewStrataRules.OptionsCustomization.AllowFilter = false;
			this.gridViewStrataRules.OptionsCustomization.AllowGroup = false;
			this.gridViewStrataRules.OptionsCustomization.AllowSort = false;
			this.gridViewStrataRules.OptionsSelection.UseIndicatorForSelection = false;
			this.gridViewStrataRules.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
			this.gridViewStrataRules.OptionsView.ShowDetailButtons = false;
			this.gridViewStrataRules.OptionsView.ShowGroupPanel = false;
			this.gridViewStrataRules.OptionsView.ShowIndicator = false;
			this.gridViewStrataRules.FocusedRowChanged += new FocusedRowChangedEventHandler(this.gridViewStrataRules_FocusedRowChanged);
			// 
			// gridColumn10
			// 
			resources.ApplyResources(this.gridColumn10, "gridColumn10");
			this.gridColumn10.FieldName = "RuleName";
			this.gridColumn10.Name = "gridColumn10";
			// 
			// gridColumn14
			// 
			this.gridColumn14.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn14.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.gridColumn14, "gridColumn14");
			this.gridColumn14.FieldName = "DisplayHoleType";
			this.gridColumn14.Name = "gridColumn14";
			// 
			// gridColumn15
			// 
			this.gridColumn15.AppearanceCell.Options.UseTextOptions = true;
			this.gridColumn15.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.gridColumn15, "gridColumn15");
			this.gridColumn15.FieldName = "DisplayMatType";
			this.gridColumn15.Name = "gridColumn15";
			// 
			// gridColumn16
			// 
			resources.ApplyResources(this.gridColumn16, "gridColumn16");
			this.gridColumn16.FieldName = "DisplayDiameter";
			this.gridColumn16.Name = "gridColumn16";
			// 
			// gridColumn12
			// 
			resources.ApplyResources(this.gridColumn12, "gridColumn12");
			this.gridColumn12.FieldName = "DisplayTemp";
			this.gridColumn12.Name = "gridColumn12";
			// 
			// gridColumn17
			// 
			resources.ApplyResources(this.gridColumn17, "gridColumn17");
			this.gridColumn17.FieldName = "DisplayWaterState";
			this.gridColumn17.Name = "gridColumn17";
			// 
			// gridColumn18
			// 
			resources.ApplyResources(this.gridColumn18, "gridColumn18");
			this.gridColumn18.FieldName = "DisplayHorizon";
			this.gridColumn18.Name = "gridColumn18";
			// 
			// gridColumn20
			// 
			resources.ApplyResources(this.gridColumn20, "gridColumn20");
			this.gridColumn20.FieldName = "DisplaySDOB";
			this.gridColumn20.Name = "gridColumn20";
			// 
			// repositoryItemTextEdit4
			// 
			resources.ApplyResources(this.repositoryItemTextEdit4, "repositoryItemTextEdit4");
			this.repositoryItemTextEdit4.MaxLength = 50;
			this.repositoryItemTextEdit4.Name = "repositoryItemTextEdit4";
			// 
			// labelControl6
			// 
			resources.ApplyResources(this.labelControl6, "labelControl6");
			this.labelControl6.Name = "labelControl6";
			// 
			// panelControl6
			// 
			this.panelControl6.Controls.Add(this.btnStrataSwapProducts);
			this.panelControl6.Controls.Add(this.btnNewStrataRule);
			this.panelControl6.Controls.Add(this.btnDeleteStrataRule);
			this.panelControl6.Controls.Add(this.btnEditStrataRule);
			this.panelControl6.Controls.Add(this.btnStrataClear);
			resources.ApplyResources(this.panelControl6, "panelControl6");
			this.panelControl6.Name = "panelControl6";
			// 
			// btnStrataSwapProducts
			// 
			resources.ApplyResources(this.btnStrataSwapProducts, "btnStrataSwapProducts");
			this.btnStrataSwapProducts.Name = "btnStrataSwapProducts";
			this.btnStrataSwapProducts.Click += new EventHandler(this.simpleButton2_Click);
			// 
			// btnNewStrataRule
			// 
			resources.ApplyResources(this.btnNewStrataRule, "btnNewStrataRule");
			this.btnNewStrataRule.Name = "btnNewStrataRule";
			this.btnNewStrataRule.Click += new EventHandler(this.btnNewStrataRule_Click);
			// 
			// btnDeleteStrataRule
			// 
			resources.ApplyResources(this.btnDeleteStrataRule, "btnDeleteStrataRule");
			this.btnDeleteStrataRule.Name = "btnDeleteStrataRule";
			this.btnDeleteStrataRule.Click += new EventHandler(this.btnDeleteStrataRule_Click);
			// 
			// btnEditStrataRule
			// 
			resources.ApplyResources(this.btnEditStrataRule, "btnEditStrataRule");
			this.btnEditStrataRule.Name = "btnEditStrataRule";
			this.btnEditStrataRule.Click += new EventHandler(this.btnEditStrataRule_Click);
			// 
			// btnStrataClear
			// 
			resources.ApplyResources(this.btnStrataClear, "btnStrataClear");
			this.btnStrataClear.Name = "btnStrataClear";
			this.btnStrataClear.Click += new EventHandler(this.btnStrataClear_Click);
			// 
			// loadingChart3
			// 
			this.loadingChart3.ActualInitiators = null;
			this.loadingChart3.Controls.Add(this.simpleButton9);
			this.loadingChart3.DepthPosition = LoadDiaShowPosition.ShowOnLeft;
			resources.ApplyResources(this.loadingChart3, "loadingChart3");
			this.loadingChart3.DrawCollar = true;
			this.loadingChart3.DrawToe = true;
			this.loadingChart3.ExplDataPosition = LoadDiaShowPosition.ShowOnRight;
			this.loadingChart3.ExternalLength = 0.0;
			this.loadingChart3.HoleID = null;
			this.loadingChart3.InterceptPosition = LoadDiaShowPosition.ShowOnLeft;
			this.loadingChart3.ISDataPosition = LoadDiaShowPosition.ShowOnLeft;
			this.loadingChart3.Loading = null;
			this.loadingChart3.Name = "loadingChart3";
			this.loadingChart3.Printing = false;
			this.loadingChart3.Reporting = false;
			this.loadingChart3.RLPosition = LoadDiaShowPosition.DontShow;
			this.loadingChart3.SelectedHorizon = 0;
			this.loadingChart3.ShowActual = false;
			this.loadingChart3.ShowDiameter = true;
			this.loadingChart3.ShowExpl = true;
			this.loadingChart3.ShowGrade = false;
			this.loadingChart3.ShowHoleID = false;
			this.loadingChart3.ShowInferredValues = false;
			this.loadingChart3.ShowIS = false;
			this.loadingChart3.ShowPF = false;
			this.loadingChart3.ShowState = false;
			this.loadingChart3.ShowWater = false;
			this.loadingChart3.WaterAmt = 0.0;
			this.loadingChart3.WaterConflict = false;
			this.loadingChart3.WaterStart = 0.0;
			this.loadingChart3.WetSides = 0.0;
			// 
			// simpleButton9
			// 
			resources.ApplyResources(this.simpleButton9, "simpleButton9");
			this.simpleButton9.ImageOptions.Image = Resources.OR2746_icons_Copy;
			this.simpleButton9.Name = "simpleButton9";
			// 
			// xtraTabPage2
			// 
			this.xtraTabPage2.Controls.Add(this.panelControl3);
			this.xtraTabPage2.Controls.Add(this.InitChart1);
			this.xtraTabPage2.Name = "xtraTabPage2";
			resources.ApplyResources(this.xtraTabPage2, "xtraTabPage2");
			// 
			// panelControl3
			// 
			this.panelControl3.Controls.Add(this.panelControl5);
			this.panelControl3.Controls.Add(this.labelControl5);
			this.panelControl3.Controls.Add(this.gridRanges);
			this.panelControl3.Controls.Add(this.btmSwapInitProducts);
			this.panelControl3.Controls.Add(this.btnClearInit);
			this.panelControl3.Controls.Add(this.labelControl3);
			this.panelControl3.Controls.Add(this.gridInitRules);
			this.panelControl3.Controls.Add(this.btnNewInitRule);
			this.panelControl3.Controls.Add(this.btnEditInitRule);
			this.panelControl3.Controls.Add(this.btnDeleteInitRule);
			resources.ApplyResources(this.panelControl3, "panelControl3");
			this.panelControl3.Name = "panelControl3";
			// 
			// panelControl5
			// 
			this.panelControl5.Controls.Add(this.btnEditRange);
			this.panelControl5.Controls.Add(this.btnAddRange);
			this.panelControl5.Controls.Add(this.btnSaveInitRules);
			this.panelControl5.Controls.Add(this.btnDeleteRange);
			this.panelControl5.Controls.Add(this.btnLoadInitRules);
			resources.ApplyResources(this.panelControl5, "panelControl5");
			this.panelControl5.Name = "panelControl5";
			// 
			// btnEditRange
			// 
			resources.ApplyResources(this.btnEditRange, "btnEditRange");
			this.btnEditRange.Name = "btnEditRange";
			this.btnEditRange.Click += new EventHandler(this.btnEditRange_Click);
			// 
			// btnAddRange
			// 
			resources.ApplyResources(this.btnAddRange, "btnAddRange");
			this.btnAddRange.Name = "btnAddRange";
			this.btnAddRange.Click += new EventHandler(this.btnAddRange_Click);
			// 
			// btnSaveInitRules
			// 
			resources.ApplyResources(this.btnSaveInitRules, "btnSaveInitRules");
			this.btnSaveInitRules.Name = "btnSaveInitRules";
			this.btnSaveInitRules.Click += new EventHandler(this.btnSaveInitRules_Click);
			// 
			// btnDeleteRange
			// 
			resources.ApplyResources(this.btnDeleteRange, "btnDeleteRange");
			this.btnDeleteRange.Name = "btnDeleteRange";
			this.btnDeleteRange.Click += new EventHandler(this.btnDeleteRange_Click);
			// 
			// btnLoadInitRules
			// 
			resources.ApplyResources(this.btnLoadInitRules, "btnLoadInitRules");
			this.btnLoadInitRules.Name = "btnLoadInitRules";
			this.btnLoadInitRules.Click += new EventHandler(this.btnLoadInitRules_Click);
			// 
			// labelControl5
			// 
			resources.ApplyResources(this.labelControl5, "labelControl5");
			this.labelControl5.Name = "labelControl5";
			// 
			// gridRanges
			// 
			resources.ApplyResources(this.gridRanges, "gridRanges");
			this.gridRanges.MainView = this.gridViewRanges;
			this.gridRanges.Name = "gridRanges";
			this.gridRanges.TabStop = false;
			this.gridRanges.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridViewRanges });
			this.gridRanges.DoubleClick += new EventHandler(this.gridRanges_DoubleClick);
			// 
			// gridViewRanges
			// 
			this.gridViewRanges.Appearance.FocusedCell.BackColor = Color.FromArgb(192, 192, 255);
			this.gridViewRanges.Appearance.FocusedCell.Options.UseBackColor = true;
			this.gridViewRanges.Appearance.FocusedRow.BackColor = Color.FromArgb(192, 192, 255);
			this.gridViewRanges.Appearance.FocusedRow.Options.UseBackColor = true;
			this.gridViewRanges.Appearance.HideSelectionRow.BackColor = Color.FromArgb(192, 192, 255);
			this.gridViewRanges.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.gridViewRanges.Appearance.SelectedRow.BackColor = Color.FromArgb(192, 192, 255);
			this.gridViewRanges.Appearance.SelectedRow.Options.UseBackColor = true;
			this.gridViewRanges.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.gridColumn3, this.gridColumn4 });
			this.gridViewRanges.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
			this.gridViewRanges.GridControl = this.gridRanges;
			this.gridViewRanges.Name = "gridViewRanges";
			this.gridViewRanges.OptionsBehavior.AutoPopulateColumns = false;
			this.gridViewRanges.OptionsBehavior.Editable = false;
			this.gridViewRanges.OptionsBehavior.FocusLeaveOnTab = true;
			this.gridViewRanges.OptionsCustomization.AllowColumnMoving = false;
			this.gridViewRanges.OptionsCustomization.AllowColumnResizing = false;
			this.gridViewRanges.OptionsCustomization.AllowFilter = false;
			this.gridViewRanges.OptionsCustomization.AllowGroup = false;
			this.gridViewRanges.OptionsCustomization.AllowSort = false;
			this.gridViewRanges.OptionsView.ShowDetailButtons = false;
			this.gridViewRanges.OptionsView.ShowGroupPanel = false;
			this.gridViewRanges.OptionsView.ShowIndicator = false;
			this.gridViewRanges.FocusedRowChanged += new FocusedRowChangedEventHandler(this.gridViewRanges_FocusedRowChanged);
			// 
			// gridColumn3
			// 
			resources.ApplyResources(this.gridColumn3, "gridColumn3");
			this.gridColumn3.FieldName = "ChargeLabel";
			this.gridColumn3.Name = "gridColumn3";
			// 
			// gridColumn4
			// 
			resources.ApplyResources(this.gridColumn4, "gridColumn4");
			this.gridColumn4.FieldName = "ConditionsStr";
			this.gridColumn4.Name = "gridColumn4";
			// 
			// btmSwapInitProducts
			// 
			resources.ApplyResources(this.btmSwapInitProducts, "btmSwapInitProducts");
			this.btmSwapInitProducts.Name = "btmSwapInitProducts";
			this.btmSwapInitProducts.Click += new EventHandler(this.btnSwapInitProducts_Click);
			// 
			// btnClearInit
			// 
			resources.ApplyResources(this.btnClearInit, "btnClearInit");
			this.btnClearInit.Name = "btnClearInit";
			this.btnClearInit.Click += new EventHandler(this.btnClearInit_Click);
			// 
			// labelControl3
			// 
			resources.ApplyResources(this.labelControl3, "labelControl3");
			this.labelControl3.Name = "labelControl3";
			// 
			// gridInitRules
			// 
			resources.ApplyResources(this.gridInitRules, "gridInitRules");
			this.gridInitRules.MainView = this.gridViewInitRules;
			this.gridInitRules.Name = "gridInitRules";
			this.gridInitRules.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemTextEdit2 });
			this.gridInitRules.TabStop = false;
			this.gridInitRules.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridViewInitRules });
			this.gridInitRules.DoubleClick += new EventHandler(this.gridInitRules_DoubleClick);
			// 
			// gridViewInitRules
			// 
			this.gridViewInitRules.Appearance.FocusedCell.BackColor = Color.FromArgb(192, 192, 255);
			this.gridViewInitRules.Appearance.FocusedCell.Options.UseBackColor = true;
			this.gridViewInitRules.Appearance.FocusedRow.BackColor = Color.FromArgb(128, 128, 255);
			this.gridViewInitRules.Appearance.FocusedRow.ForeColor = Color.White;
			this.gridViewInitRules.Appearance.FocusedRow.Options.UseBackColor = true;
			this.gridViewInitRules.Appearance.HideSelectionRow.BackColor = Color.FromArgb(192, 192, 255);
			this.gridViewInitRules.Appearance.HideSelectionRow.ForeColor = Color.White;
			this.gridViewInitRules.Appearance.HideSelectionRow.Options.UseBackColor = true;
			this.gridViewInitRules.Appearance.SelectedRow.BackColor = Color.FromArgb(128, 128, 255);
			this.gridViewInitRules.Appearance.SelectedRow.Options.UseBackColor = true;
			this.gridViewInitRules.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.colRuleNumber, this.colHoleType, this.colDiameter, this.colTemperature, this.colHorizon, this.colNumCharges });
			this.gridViewInitRules.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
			this.gridViewInitRules.GridControl = this.gridInitRules;
			this.gridViewInitRules.Name = "gridViewInitRules";
			this.gridViewInitRules.OptionsBehavior.AutoPopulateColumns = false;
			this.gridViewInitRules.OptionsBehavior.Editable = false;
			this.gridViewInitRules.OptionsBehavior.FocusLeaveOnTab = true;
			this.gridViewInitRules.OptionsCustomization.AllowColumnMoving = false;
			this.gridViewInitRules.OptionsCustomization.AllowColumnResizing = false;
			this.gridViewInitRules.OptionsCustomization.AllowFilter = false;
			this.gridViewInitRules.OptionsCustomization.AllowGroup = false;
			this.gridViewInitRules.OptionsCustomization.AllowSort = false;
			this.gridViewInitRules.OptionsSelection.UseIndicatorForSelection = false;
			this.gridViewInitRules.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
			this.gridViewInitRules.OptionsView.ShowDetailButtons = false;
			this.gridViewInitRules.OptionsView.ShowGroupPanel = false;
			this.gridViewInitRules.OptionsView.ShowIndicator = false;
			this.gridViewInitRules.FocusedRowChanged += new FocusedRowChangedEventHandler(this.gridViewInitRules_FocusedRowChanged);
			// 
			// colRuleNumber
			// 
			resources.ApplyResources(this.colRuleNumber, "colRuleNumber");
			this.colRuleNumber.FieldName = "RuleNumber";
			this.colRuleNumber.Name = "colRuleNumber";
			// 
			// colHoleType
			// 
			this.colHoleType.AppearanceCell.Options.UseTextOptions = true;
			this.colHoleType.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.colHoleType, "colHoleType");
			this.colHoleType.FieldName = "DisplayHoleType";
			this.colHoleType.Name = "colHoleType";
			// 
			// colDiameter
			// 
			resources.ApplyResources(this.colDiameter, "colDiameter");
			this.colDiameter.FieldName = "DisplayDiameter";
			this.colDiameter.Name = "colDiameter";
			// 
			// colTemperature
			// 
			resources.ApplyResources(this.colTemperature, "colTemperature");
			this.colTemperature.FieldName = "DisplayTemperature";
			this.colTemperature.Name = "colTemperature";
			// 
			// colHorizon
			// 
			resources.ApplyResources(this.colHorizon, "colHorizon");
			this.colHorizon.FieldName = "DisplayHorizon";
			this.colHorizon.Name = "colHorizon";
			// 
			// colNumCharges
			// 
			this.colNumCharges.AppearanceCell.Options.UseTextOptions = true;
			this.colNumCharges.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			resources.ApplyResources(this.colNumCharges, "colNumCharges");
			this.colNumCharges.FieldName = "NumberCharges";
			this.colNumCharges.Name = "colNumCharges";
			// 
			// repositoryItemTextEdit2
			// 
			resources.ApplyResources(this.repositoryItemTextEdit2, "repositoryItemTextEdit2");
			this.repositoryItemTextEdit2.MaxLength = 50;
			this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
			// 
			// btnNewInitRule
			// 
			resources.ApplyResources(this.btnNewInitRule, "btnNewInitRule");
			this.btnNewInitRule.Name = "btnNewInitRule";
			this.btnNewInitRule.Click += new EventHandler(this.btnNewInitRule_Click);
			// 
			// btnEditInitRule
			// 
			resources.ApplyResources(this.btnEditInitRule, "btnEditInitRule");
			this.btnEditInitRule.Name = "btnEditInitRule";
			this.btnEditInitRule.Click += new EventHandler(this.btnEditInitRule_Click);
			// 
			// btnDeleteInitRule
			// 
			resources.ApplyResources(this.btnDeleteInitRule, "btnDeleteInitRule");
			this.btnDeleteInitRule.Name = "btnDeleteInitRule";
			this.btnDeleteInitRule.Click += new EventHandler(this.btnDeleteInitRule_Click);
			// 
			// InitChart1
			// 
			this.InitChart1.Controls.Add(this.btnCopyInitChart);
			resources.ApplyResources(this.InitChart1, "InitChart1");
			this.InitChart1.Name = "InitChart1";
			this.InitChart1.Rule = null;
			this.InitChart1.SelectedRange = -1;
			// 
			// btnCopyInitChart
			// 
			resources.ApplyResources(this.btnCopyInitChart, "btnCopyInitChart");
			this.btnCopyInitChart.ImageOptions.Image = Resources.OR2746_icons_Copy;
			this.btnCopyInitChart.Name = "btnCopyInitChart";
			this.btnCopyInitChart.Click += new EventHandler(this.btnCopyInitChart_Click);
			// 
			// panelControl2
			// 
			this.panelControl2.Controls.Add(this.btnEditLoadingTolerances);
			this.panelControl2.Controls.Add(this.btnOptions);
			this.panelControl2.Controls.Add(this.btnOK);
			this.panelControl2.Controls.Add(this.btnLoad);
			this.panelControl2.Controls.Add(this.btnCancel);
			this.panelControl2.Controls.Add(this.btnSave);
			this.panelControl2.Controls.Add(this.btnTest);
			resources.ApplyResources(this.panelControl2, "panelControl2");
			this.panelControl2.Name = "panelControl2";
			// 
			// btnEditLoadingTolerances
			// 
			resources.ApplyResources(this.btnEditLoadingTolerances, "btnEditLoadingTolerances");
			this.btnEditLoadingTolerances.Name = "btnEditLoadingTolerances";
			this.btnEditLoadingTolerances.Click += new EventHandler(this.btnEditLoadingTolerances_Click);
			// 
			// frmEditOldLoadingRules
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.xtraTabControl1);
			this.Controls.Add(this.panelControl2);
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEditOldLoadingRules";
			this.ShowInTaskbar = false;
			this.FormClosing += new FormClosingEventHandler(this.frmEditOldLoadingRules_FormClosing);
			this.Load += new EventHandler(this.frmEditOldLoadingRules_Load);
			this.Shown += new EventHandler(this.frmEditOldLoadingRules_Shown);
			this.loadingChart1.ResumeLayout(false);
			this.panelHileGrid.ResumeLayout(false);
			this.panelHileGrid.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.panelControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridOldRules)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewLoadingRules)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridOldConditions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewConditions)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
			this.xtraTabControl1.ResumeLayout(false);
			this.xtraTabPage1.ResumeLayout(false);
			this.xtraTabPage3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridGUIRules)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewGUIRules)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
			this.panelControl4.ResumeLayout(false);
			this.loadingChart2.ResumeLayout(false);
			this.xtraTabPage4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridStrataRules)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewStrataRules)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl6)).EndInit();
			this.panelControl6.ResumeLayout(false);
			this.loadingChart3.ResumeLayout(false);
			this.xtraTabPage2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
			this.panelControl3.ResumeLayout(false);
			this.panelControl3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl5)).EndInit();
			this.panelControl5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridRanges)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewRanges)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridInitRules)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewInitRules)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
			this.InitChart1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Forwards the interface's Hide to the form's own Hide.
		/// </summary>
		void IFormTranslationCheck.Hide()
		{
			base.Hide();
		}

		/// <summary>
		/// Forwards to the form's Close, so FormClosing and its name check and confirmation still
		/// run.
		/// </summary>
		void IFormTranslationCheck.Close()
		{
			base.Close();
		}

		/// <summary>
		/// Exposes the form's screen position through the interface, both for reading and for
		/// writing.
		/// </summary>
		Point IFormTranslationCheck.Location
		{
			get
			{
				return base.Location;
			}
			set
			{
				base.Location = value;
			}
		}

		/// <summary>
		/// Pairs an alternative object with a clone of its values, so btnMWDClick_Click can restore
		/// the values into the same instance.
		/// </summary>
		private class UndoData
		{
			/// <summary>
			/// The instance put back into ProfileAlternatives on cancel, so rules that reference it
			/// still find it in the list.
			/// </summary>
			public MwdProfileAlternative Original { get; set; }

			/// <summary>
			/// A clone taken before the dialog. Its data is assigned back into Original when the
			/// edit is cancelled.
			/// </summary>
			public MwdProfileAlternative Values { get; set; }
		}
	}
}
