/*
 * Edits one hole's explosive loading in a modal dialog: a grid of decks bound to the loading's
 * deck list, and a loading chart that draws the same object. The static Execute overloads each
 * work out which HoleLoading to edit and pass it to one private Execute, which fills the form's
 * fields and shows the dialog. Every edit changes the live loading in place, recomputes Grade as
 * length minus subdrill, refreshes the grid and chart, and sets _Changed. A clone taken at load is
 * copied back if the dialog is cancelled. Option bits, the loading type and feature switches
 * decide which columns and buttons appear, and UpdateControls locks editing when the dialog is
 * read-only or a profile rule is chosen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calnoza.WinForms;
using DevExpress.Utils.Behaviors;
using DevExpress.Utils.Menu;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Galmevo.RMLibrary;
using SHOTPlus.Services;
using DevExpress.XtraGrid.Views.Base;
using QuateLio;
using Galmevo.EVLibrary;
using Galmevo.CommonDesign.Classes;
using Galmevo.CommonDesign.Controls;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.WinForms;
using Galmevo.CommonDesign.Properties;

namespace Galmevo.CommonDesign.Forms
{
	/// <summary>
	/// Form that allows the user to edit hole loadings
	/// </summary>
	public partial class frmEditExplLoadingDlg : XtraForm, IFormTranslationCheck
	{
		private HoleLoading _SaveLoading; //hole loading to  restore to if cancel is pressed
		private HoleLoading _Loading; //hole loading being edited
		public HoleLoading Loading { get { return _Loading; } set { _Loading = value; } }
		/// <summary>
		/// Pick lists that feed the explosive lookup editor and the cord upline combo; the
		/// explosive list is rebuilt whenever the CPEX-only filter changes.
		/// </summary>
		private PickList _ExplPickList;
		private PickList _CordPickList;

		/// <summary>
		/// Bitmask built from the EL_ constants below; each feature is tested with a bitwise AND
		/// against one flag.
		/// </summary>
		private int _Options;
		private UserInterfacePrefsMgr _UIPrefs;
		/// <summary>
		/// Zero means the length is free; any positive value is written back into the loading after
		/// every edit that could change the length.
		/// </summary>
		private double _FixedLength; //template fixed length when editing blasthole in design
		List<BaseEntity> _UpdateObjs; //objects that need updating when apply is pressed
		/// <summary>
		/// Set once Apply has pushed the edited loading to the update objects, so a later cancel
		/// knows those objects must be invalidated again after the loading is restored.
		/// </summary>
		private bool _Applied;

		private RepositoryItem _EmptyEditor;

		/// <summary>
		/// Set true if data has been changed
		/// </summary>
		private bool _Changed;

		/// <summary>
		/// Passed through to the chart; if it is a BaseHole, it also gets the edited loading as its
		/// template on OK.
		/// </summary>
		private IBlastHoleData _HoleData;
		/// <summary>
		/// Subtracted from the loading length to give Grade; stays 0 for overloads that don't
		/// supply a hole.
		/// </summary>
		private double _SubDrill;

		/// <summary>
		/// Display only explosives with CPEX approval
		/// </summary>
		private bool _CpexOnly;
		/// <summary>
		/// Candidate profile rules; when null, no profile combo items are built and Execute returns
		/// no selected profile.
		/// </summary>
		private List<MwdProfileAlternative> _ProfileRules;
		/// <summary>
		/// Currently selected profile rule; while it is non-null, UpdateControls disables all
		/// loading edits and covers the grid and diagram.
		/// </summary>
		private MwdProfileAlternative _ProfileRule;

		/// <summary>
		/// Edits either the actual or the design loading of the hole, depending on
		/// useActualLoading, and takes the subdrill from the hole's design subdrill; a null hole
		/// yields a null loading, so nothing is shown and false is returned.
		/// </summary>
		public static bool Execute(IWin32Window parent, BaseHole hole, bool useActualLoading, int options, List<BaseEntity> updateObjs, string caption = null, IBlastHoleData holeData = null)
		{
			MwdProfileAlternative selectedProfile;
			return Execute(parent, useActualLoading ? hole?.ActualLoading : hole?.Loading, options, updateObjs, out selectedProfile, caption, holeData, hole?.DesignSubDrill ?? 0);
		}

		/// <summary>
		/// Edit the hole loading in design.  Use updateObjs to pass in the holes to update, only when changes are applied for a batch.
		/// </summary>
		public static bool Execute(IWin32Window parent, HoleDesignData hole, int options, List<BaseEntity> updateObjs, string caption = null, IBlastHoleData holeData = null)
		{
			MwdProfileAlternative selectedProfile;
			// Same path as above, but the subdrill comes from the design data's Subdrill.
			return Execute(parent, hole?.Loading, options, updateObjs, out selectedProfile, caption, holeData, hole?.Subdrill ?? 0);
		}

		/// <summary>
		/// Unwraps the interface's loading; no subdrill is known here, so Grade ends up equal to
		/// the full length.
		/// </summary>
		public static bool Execute(IWin32Window parent, IHoleLoading loading, int options, List<BaseEntity> updateObjs, string caption = null, IBlastHoleData holeData = null)
		{
			MwdProfileAlternative selectedProfile;
			return Execute(parent, loading?.Loading, options, updateObjs, out selectedProfile, caption, holeData);
		}

		public static bool Execute(IWin32Window parent, HoleLoading loading, int options, List<BaseEntity> updateObjs, string caption = null, IBlastHoleData holeData = null)
		{
			MwdProfileAlternative selectedProfile;
			return Execute(parent, loading, options, updateObjs, out selectedProfile, caption, holeData);
		}

		/// <summary>
		/// Public entry point for callers that offer MWD profile rules; on OK, selectedProfile
		/// receives the rule picked in the combo.
		/// </summary>
		public static bool Execute(IWin32Window parent, HoleLoading loading, int options, List<BaseEntity> updateObjs, out MwdProfileAlternative selectedProfile, string caption = null, IBlastHoleData holeData = null, bool cpexOnly = false, MwdProfileAlternative profileLoading = null, List<MwdProfileAlternative> profileRules = null)
		{
			return Execute(parent, loading, options, updateObjs, out selectedProfile, caption, holeData, 0, cpexOnly, profileLoading, profileRules);
		}

		/// <summary>
		/// Shared core of every overload: configures a fresh form, shows it modally and reports the
		/// result. A null loading skips the dialog entirely and returns false.
		/// </summary>
		private static bool Execute(IWin32Window parent, HoleLoading loading, int options, List<BaseEntity> updateObjs, out MwdProfileAlternative selectedProfile, string caption, IBlastHoleData holeData, double subdrill, bool cpexOnly = false, MwdProfileAlternative profileLoading = null, List<MwdProfileAlternative> profileRules = null)
		{
			bool cancelled = false;
			selectedProfile = null;

			if (loading != null)
			{
				using (var frm = new frmEditExplLoadingDlg())
				{
					frm.Loading = loading;
					frm._HoleData = holeData;
					frm._Options = options;
					frm._SubDrill = subdrill;
					frm._UpdateObjs = updateObjs;
					frm._ProfileRule = profileLoading;
					frm._ProfileRules = profileRules;
					if (caption != null)
					{
						frm.Text = caption;
					}

					frm._CpexOnly = cpexOnly;

					// Despite its name, the variable is true only when the dialog closed with OK,
					// and that value is what Execute returns.
					cancelled = frm.ShowDialog(parent) == DialogResult.OK;

					// A profile is handed back only when the caller supplied rules, so other
					// callers always see null.
					if (cancelled && frm._ProfileRules != null)
					{
						selectedProfile = frm._ProfileRule;
					}

				}
			}

			return cancelled;
		}

		private string _SearchDir = "";
		private string _FileName = "Save.load";
		/// <summary>
		/// Highest intercept number the user may reach; the constructor may raise it depending on
		/// the product variant and feature flags.
		/// </summary>
		private int _MaxStrata = CDDefinitions.MAX_STRATA_PRM;

		//Constants for options used with LoadCaption()
		public const int EL_READ_ONLY = 0x0001;
		public const int EL_SHOW_INTERCEPTS = 0x0002;	//include strata field and show strata on loading diagram
		public const int EL_SHOW_RL = 0x0004;			//show RL on loading diagram
		public const int EL_SHOW_WATER = 0x0008;		//show water on loading diagram
		public const int EL_INC_TIES = 0x0010;			//delay firing tie view and edit controls
		public const int EL_FIXED_LENGTH = 0x0020;		//don't allow length to be changed from designed value
		public const int EL_FIXED_DIAMETER = 0x0040;	//don't allow diameter to be changed
		public const int EL_USE_TABLES = 0x00080;		//show and use tables
		public const int EL_SHOW_GRADE = 0x00100;		//show grade on loading diagram
		public const int EL_USE_MWD = 0x000200;			// Use MWD
		public const int EL_USE_LIMITS = 0x000400;		// Use deck limits

		private List<string> webGenInitiators = new List<string> { "I-KON PLUGIN" };
		private List<string> webGenBoosters = new List<string> { "PENTEX W 16 - 454", "PENTEX W 8 - 227" };
		/// <summary>
		/// Sets up the designer controls and decides the strata limit; the loading itself is only
		/// read later in Form1_Load, after Execute has assigned it.
		/// </summary>
		public frmEditExplLoadingDlg()
		{
			InitializeComponent();

			// Binds the lookup's single display column to PickListItem.Name, replacing whatever
			// field name the resources supplied.
			repositoryExplLookup.Columns[0].FieldName = nameof(PickListItem.Name);

			_UIPrefs = new UserInterfacePrefsMgr(this);

			// The checks run in order and the last match wins, so enabling 24 intercepts overrides
			// the 12-intercept limit.
			if (SPFeatures.Variant == SPFeatures.SPVariant.ShotplusGalmevo
				|| SPFeatures.Allow12Intercepts)
			{
				_MaxStrata = CDDefinitions.MAX_STRATA_GALMEVO;
			}

			if (SPFeatures.Allow24Intercepts)
			{
				_MaxStrata = CDDefinitions.MAX_STRATA;
			}
		}

		/// <summary>
		/// Builds the whole UI from the loading and the options. It runs after Execute has set the
		/// fields, so all option tests see their final values.
		/// </summary>
		void Form1_Load(object sender, EventArgs e)
		{
			_UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
			// Properties are remembered by their name strings, so renaming _SearchDir or _FileName
			// would stop those values persisting between sessions.
			_UIPrefs.RememberProperty(this, "_LastISXRID");
			_UIPrefs.RememberProperty(this, "_LastDRXXRID");
			_UIPrefs.RememberProperty(this, "_SearchDir");
			_UIPrefs.RememberProperty(this, "_FileName");

			bool isWireless = BlastContext.Context.SPDefaultValues.IsWireless();

			loadingChart1.StrataColors = BlastContext.Context.SPDefaultValues.HorizonDefinedColours.Colors;

			bool isHybrid = BlastContext.Context.SPDesignData != null && BlastContext.Context.SPDesignData.AllowSubMSTiming;

			//Make sure edit labels and options tab are visible
			UIEditControlsMgr.SetUIEditor(gridExplView);
			// Apply is offered only when there are objects to push changes to.
			btnApply.Visible = _UpdateObjs != null;

			//Create empty editor for the log relative weight column
			_EmptyEditor = new RepositoryItem();
			gridExpl.RepositoryItems.Add(_EmptyEditor);

			btnCopyClipboard.Visible = _Loading != null;

			if (_Loading != null)
			{
				//Take a copy of the loading in case user cancels changes
				_SaveLoading = (HoleLoading)_Loading.Clone();

				// The dialog was opened without intercept support but the loading already has
				// strata. The user must either strip the segments or back out.
				if (((_Options & EL_SHOW_INTERCEPTS) == 0) && _Loading.ContainsStrata())
				{
					if (XtraMessageBox.Show(StrResources.stConfAdvStrataDelete, StrResources.stEditLoadingDisabled, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
					{
						_Loading.RemoveSegments();
					}
					else
					{
						// Asks for the dialog to close as cancelled; the remaining setup below
						// still runs in this handler.
						DialogResult = DialogResult.Cancel;
					}
				}

				// Fills one combo entry per allowed intercept, so combo index s stands for
				// FirstIntercept s + 1. Names of 20 characters or more fall back to a letter, e.g.
				// s = 2 gives 'C'.
				for (int s = 0; s < _MaxStrata; s++)
				{
					string interceptName = BlastContext.Context.SPDefaultValues.InterceptNames[s];

					if (interceptName.Length < 20)
					{
						cbxFirstIntercept.Properties.Items.Add(interceptName);
					}
					else
					{
						cbxFirstIntercept.Properties.Items.Add((char)('A' + s));
					}
				}

				//Hide edit and display controls that aren't usefull
				if (_Loading.LoadingType == HoleLoadingType.Design)
				{

					// Column indexes follow the order of the view's column list: 2 is strata, 3
					// explosive, 12 pillow, 14 upline, 15 target PF. EL_INC_TIES equals 16, which
					// indexes the comment column.
					gridExplView.Columns[2].Visible = true;
					gridExplView.Columns[12].Visible = SPFeatures.AdvLoadingRules;
					gridExplView.Columns[15].Visible = false;
					gridExplView.Columns[EL_INC_TIES].Visible = false;

					//Hide the strata selection buttons and edit
					btnStrata.Visible = false;
					btnTables.Visible = false;
					btnProfile.Visible = false;
					gridExplView.Columns[3].Width = 165;

					labelFirstIntercept.Visible = false;
					cbxFirstIntercept.Visible = false;
				}
				else if (_Loading.LoadingType == HoleLoadingType.Actual)
				{
					gridExplView.Columns[2].Visible = true;
					gridExplView.Columns[12].Visible = true;
					gridExplView.Columns[EL_INC_TIES].Visible = false;
					btnStrata.Visible = true;
					btnTables.Visible = true;
					btnProfile.Visible = true;
					labelFirstIntercept.Visible = true;
					cbxFirstIntercept.Visible = true;
					// Converts the 1-based intercept number to a combo index. Setting it fires
					// cbxFirstIntercept_SelectedIndexChanged, which marks the loading changed
					// until _Changed is reset at the end of this method.
					cbxFirstIntercept.SelectedIndex = _Loading.FirstIntercept - 1;

					cbxProfileRule.Visible = true;
					labelControl13.Visible = true;
				}
				else
				{
					// Any loading type other than design or actual gets a cut-down grid with most
					// editing columns hidden.
					gridExplView.Columns[1].Visible = false;
					gridExplView.Columns[2].Visible = false;
					gridExplView.Columns[5].Visible = false;
					gridExplView.Columns[6].Visible = false;
					gridExplView.Columns[7].Visible = false;
					gridExplView.Columns[10].Visible = false;
					gridExplView.Columns[11].Visible = false;
					gridExplView.Columns[12].Visible = false;
					gridExplView.Columns[13].Visible = false;
					gridExplView.Columns[14].Visible = false;
					gridExplView.Columns[15].Visible = false;
					gridExplView.Columns[EL_INC_TIES].Visible = true;
					btnStrata.Visible = false;
					btnTables.Visible = false;
					btnProfile.Visible = false;
					labelFirstIntercept.Visible = false;
					cbxFirstIntercept.Visible = false;
				}

				if ((_Options & EL_USE_TABLES) == 0)
				{
					btnTables.Visible = false;
				}

				if ((_Options & EL_USE_MWD) == 0)
				{
					btnProfile.Visible = false;
					gridExplView.OptionsView.ShowDetailButtons = false;
				}

				// Whatever the branches above decided, the profile button always ends up hidden
				// here.
				btnProfile.Visible = false;
				if ((_Options & EL_SHOW_INTERCEPTS) == 0)
				{
					gridExplView.Columns[2].Visible = false;
					btnStrata.Visible = false;
					labelFirstIntercept.Visible = false;
					cbxFirstIntercept.Visible = false;
				}

				//hide the set hole diameter button
				if ((_Options & EL_FIXED_DIAMETER) != 0)
				{
					btnSetDiam.Visible = false;
				}

				//Show diagram preferences from config
				loadingChart1.SetOptions(BlastContext.Context.SPDefaultValues.LoadingChartPrefs);

				//Show diagram details
				if ((_Options & EL_SHOW_INTERCEPTS) != 0)
				{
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
				}

				// Fix the length if requested
				if ((_Options & EL_FIXED_LENGTH) != 0)
				{
					_FixedLength = _Loading.Length;
				}

				// Grade is the loading length less subdrill, e.g. length 12.0 and subdrill 1.5
				// give 10.5. Every handler that can change the length repeats this step.
				_Loading.Grade = _Loading.Length - _SubDrill;
				if (_CpexOnly)
				{
					_ExplPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetExplosives | RMPickListMgr.GetCpexOnly, false, false);
				}
				else
				{
					_ExplPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetExplosives, false, false);
				}
				_ExplPickList.MoveGRIDToTop(1, ExplResource.GRID_STEMMING);

				_CordPickList =
					BlastContext.Context.PickLists.GetPickList(
						RMPickListMgr.GetDetCords, false, false);

				// Without advanced loading rules, the tolerance, weight tolerance, max weight and
				// pillow columns are hidden even if they were shown above.
				if (SPFeatures.AdvLoadingRules == false)
				{
					gridExplView.Columns[5].Visible = false;
					gridExplView.Columns[7].Visible = false;
					gridExplView.Columns[8].Visible = false;
					gridExplView.Columns[12].Visible = false;
				}

				// Inserts a "no cord" entry at the start, so combo index 0 corresponds to a
				// loading with no cord tracing.
				_CordPickList.AddItemAtStart($"< {StrResources.stNoCordUpline} >", "", "", "", true, false);
				_CordPickList.FillList(cbxCordTrace.Properties.Items);

				// Setting the index fires cbxCordTrace_SelectedIndexChanged, which resolves the
				// cord resource back into the loading and sets _Changed.
				if (_Loading.CordTracing == null)
				{
					cbxCordTrace.SelectedIndex = 0;
				}
				else
				{
					cbxCordTrace.SelectedIndex = PickListItem.SearchPickList(cbxCordTrace.Properties.Items, _Loading.CordTracing.GetGRID());
				}

				checkOnlyCpexExplosives.Checked = _CpexOnly;

				repositoryExplLookup.DataSource = _ExplPickList.Items;

				gridExpl.DataSource = _Loading.Decks;
				loadingChart1.Loading = _Loading;
				loadingChart1.SetHoleData(_HoleData);

				// Index 0 is the "No profile loading" entry with a null payload; only rules marked
				// InUse follow it.
				if (_ProfileRules != null)
				{
					cbxProfileRule.Properties.Items.Add(new ListItemHelper<MwdProfileAlternative>("No profile loading", null));

					foreach (var rule in _ProfileRules)
					{
						if (rule.InUse)
						{
							cbxProfileRule.Properties.Items.Add(new ListItemHelper<MwdProfileAlternative>(rule.Name, rule));
						}
					}
				}

				// Selecting the entry fires cbxProfileRule_SelectedIndexChanged, which copies its
				// payload back into _ProfileRule and calls UpdateControls.
				cbxProfileRule.SelectedIndex = ListItemHelperBase<string, MwdProfileAlternative>.FindInList(cbxProfileRule.Properties.Items, _ProfileRule);

				UpdateControls();

				if ((_Options & EL_READ_ONLY) != 0)
				{
					Text = Text + $@" ({StrResources.stReadOnly})";
				}

				// The selection changes above ran handlers that set _Changed, so it is cleared
				// here and only later user edits count as changes.
				_Changed = false;
			}
		}

		/// <summary>
		/// Enables or disables the editing controls to match the read-only flag, the selected
		/// profile rule and the deck count. It is called after every structural change to the
		/// loading.
		/// </summary>
		public void UpdateControls(bool refreshGridIS = true)
		{
			if ((_Options & EL_READ_ONLY) != 0 || _ProfileRule != null)
			{
				btnAddDeck.Enabled = false;
				btnAddDeckBefore.Enabled = false;
				btnDeleteDeck.Enabled = false;
				btnVary.Enabled = false;
				btnStrata.Enabled = false;
				cbxFirstIntercept.Enabled = false;
				gridExplView.OptionsBehavior.Editable = false;
				btnLoad.Enabled = false;
				btnApply.Enabled = false;
				btnTables.Enabled = false;
				btnProfile.Enabled = false;
				cbxCordTrace.Enabled = false;

				// When locked only because of a profile rule, the profile combo stays enabled so
				// the user can switch back to "No profile loading" and unlock editing.
				if (_ProfileRule == null)
				{
					cbxProfileRule.Enabled = false;
				}
			}
			else
			{
				btnAddDeck.Enabled = true;
				btnDeleteDeck.Enabled = true;
				btnAddDeckBefore.Enabled = true;
				cbxFirstIntercept.Enabled = true;
				// Varying or making strata of a deck needs at least two decks.
				btnVary.Enabled = _Loading.NumDecks > 1;
				btnStrata.Enabled = _Loading.NumDecks > 1;
				btnProfile.Enabled = true;

				gridExplView.OptionsBehavior.Editable = true;

				btnLoad.Enabled = true;
				cbxCordTrace.Enabled = true;
				cbxProfileRule.Enabled = true;
			}

			// Hide views when a profile rule is selected, it doesn't make sense to show them
			panelHideGrid.Visible = _ProfileRule != null;
			panelHideDiagram.Visible = _ProfileRule != null;

			gridExplView.Columns[14].Visible = _Loading.CordTracing != null;

			btnCopyClipboard.Visible = _Loading != null;
		}

		/// <summary>
		/// Runs after any grid cell edit: it restores a fixed length, recomputes Grade, then
		/// refreshes both views, because a deck change can alter derived values on other rows and
		/// in the chart.
		/// </summary>
		private void gridExplView_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			if (_FixedLength > 0)
			{
				_Loading.Length = _FixedLength;
			}

			_Loading.Grade = _Loading.Length - _SubDrill;

			gridExplView.RefreshData();
			loadingChart1.Refresh();
			_Changed = true;
		}

		/// <summary>
		/// Shared by the pillow, decoupled and upline check editors. Posting the editor commits the
		/// toggle to the deck immediately, so CellValueChanged fires without the user leaving the
		/// cell.
		/// </summary>
		private void repositoryStdCheckEdit_CheckedChanged(object sender, EventArgs e)
		{
			gridExplView.PostEditor();
		}

		private void repositoryItemLookUpEdit1_EditValueChanged(object sender, EventArgs e)
		{
			gridExplView.PostEditor();
		}

		private void gridExpl_Enter(object sender, EventArgs e)
		{
			UpdateDiagram(true);
		}

		private void gridIS_Enter(object sender, EventArgs e)
		{
			UpdateDiagram(false);
		}

		/// <summary>
		/// For vertical holes, only one side of the chart carries data: explosive details when
		/// showExpl is true, initiation details otherwise. Non-vertical holes show both sides.
		/// </summary>
		private void UpdateDiagram(bool showExpl)
		{
			if (loadingChart1.HolesAreVertical())
			{
				if (showExpl)
				{
					loadingChart1.ISDataPosition = LoadDiaShowPosition.DontShow;
					loadingChart1.ExplDataPosition = LoadDiaShowPosition.ShowOnRight;
				}
				else
				{
					loadingChart1.ISDataPosition = LoadDiaShowPosition.ShowOnLeft;
					loadingChart1.ExplDataPosition = LoadDiaShowPosition.DontShow;
				}
			}
			else
			{
				loadingChart1.ISDataPosition = LoadDiaShowPosition.ShowOnLeft;
				loadingChart1.ExplDataPosition = LoadDiaShowPosition.ShowOnRight;
			}

			loadingChart1.Refresh();
		}


		/// <summary>
		/// Int32.MinValue is the grid's invalid row handle, meaning no row is focused; each deck
		/// button returns early in that case.
		/// </summary>
		private void btnVary_Click(object sender, EventArgs e)
		{
			if (gridExplView.FocusedRowHandle == Int32.MinValue) return;
			HoleLoadingDeck deck = gridExplView.GetRow(gridExplView.FocusedRowHandle) as HoleLoadingDeck;
			_Loading.SetVariableDeck(deck);

			gridExplView.RefreshData();
			loadingChart1.Refresh();
			UpdateControls();
			_Changed = true;
		}

		/// <summary>
		/// Toggles the focused deck as a strata deck. The top deck (index 0) is refused.
		/// </summary>
		private void btnStrata_Click(object sender, EventArgs e)
		{
			if (gridExplView.FocusedRowHandle == Int32.MinValue) return;
			HoleLoadingDeck deck = gridExplView.GetRow(gridExplView.FocusedRowHandle) as HoleLoadingDeck;
			if (deck.DeckInx == 0)
			{
				XtraMessageBox.Show(StrResources.stTopDeckNeverStrata, StrResources.stLoadingEdit, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			if (deck.Strata == 0)
			{
				// Strata are numbered from FirstIntercept up to _MaxStrata. With a maximum of 12
				// and FirstIntercept 3, the limit is 10, so a new stratum is allowed while there
				// are at most 9. This is the same bound cbxFirstIntercept_SelectedIndexChanged
				// enforces.
				if (_Loading.StrataCount < _MaxStrata + 1 - _Loading.FirstIntercept)
				{
					_Loading.SetStrata(deck, true);
				}
				else
				{
					XtraMessageBox.Show(StrResources.stTooManyStrata, StrResources.stLoadingEdit, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			else
			{
				_Loading.SetStrata(deck, false);
			}

			gridExplView.RefreshData();
			loadingChart1.Refresh();
			UpdateControls();
			_Changed = true;
		}

		/// <summary>
		/// Inserts a standard deck just after the focused one, at DeckInx + 1, once the MAX_DECKS
		/// limit has been checked.
		/// </summary>
		private void btnAddDeck_Click(object sender, EventArgs e)
		{
			if (gridExplView.FocusedRowHandle == Int32.MinValue) return;
			HoleLoadingDeck deck = gridExplView.GetRow(gridExplView.FocusedRowHandle) as HoleLoadingDeck;

			int newFocusedHandle = gridExplView.FocusedRowHandle;
			if (_Loading.NumDecks >= CDDefinitions.MAX_DECKS)
			{
				XtraMessageBox.Show(StrResources.stTooManyDecks, StrResources.stLoadingEdit, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			_Loading.AddDeck(deck.DeckInx + 1, HoleDeckType.Standard);

			_Loading.Grade = _Loading.Length - _SubDrill;

			gridExplView.RefreshData();
			// Moves focus onto the inserted row, which sits one handle below the previously
			// focused deck.
			gridExplView.FocusedRowHandle = newFocusedHandle + 1;

			loadingChart1.Refresh();
			UpdateControls();
			_Changed = true;
		}

		/// <summary>
		/// Inserts a standard deck at the focused deck's own index, pushing that deck down.
		/// </summary>
		private void btnAddDeckBefore_Click(object sender, EventArgs e)
		{
			if (gridExplView.FocusedRowHandle == Int32.MinValue) return;
			HoleLoadingDeck deck = gridExplView.GetRow(gridExplView.FocusedRowHandle) as HoleLoadingDeck;

			int newFocusedHandle = gridExplView.FocusedRowHandle;
			if (_Loading.NumDecks >= CDDefinitions.MAX_DECKS)
			{
				XtraMessageBox.Show(StrResources.stTooManyDecks, StrResources.stLoadingEdit, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			_Loading.AddDeck(deck.DeckInx, HoleDeckType.Standard);

			_Loading.Grade = _Loading.Length - _SubDrill;

			gridExplView.RefreshData();
			// Keeps the same row handle, which now holds the newly inserted deck.
			gridExplView.FocusedRowHandle = newFocusedHandle;

			loadingChart1.Refresh();
			UpdateControls();
			_Changed = true;
		}

		/// <summary>
		/// Removes the focused deck. The last remaining deck can't be removed: answering Yes
		/// empties it instead, and No or Cancel leaves it untouched. The loading is still marked
		/// changed in every case.
		/// </summary>
		private void btnDeleteDeck_Click(object sender, EventArgs e)
		{
			if (gridExplView.FocusedRowHandle == Int32.MinValue) return;
			HoleLoadingDeck deck = gridExplView.GetRow(gridExplView.FocusedRowHandle) as HoleLoadingDeck;
			if (_Loading.NumDecks == 1)
			{
				if (XtraMessageBox.Show(StrResources.stCantDeleteLastDeck, StrResources.stLoadingEdit, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation) == DialogResult.Yes)
				{
					deck.Empty();

				}
			}
			else
			{
				_Loading.DeleteDeck(deck);
			}

			if (_FixedLength > 0)
			{
				_Loading.Length = _FixedLength;
			}

			_Loading.Grade = _Loading.Length - _SubDrill;

			gridExplView.RefreshData();

			loadingChart1.Refresh();
			// Deleting a deck can change FirstIntercept, so the combo is re-synced. This fires its
			// handler, which writes the value back.
			cbxFirstIntercept.SelectedIndex = _Loading.FirstIntercept - 1;

			UpdateControls();
			_Changed = true;
		}

		private void frmEditLoadingDlg_Shown(object sender, EventArgs e)
		{
			AnalyticsService.Instance.TrackFormView(this);
		}

		private void frmEditLoadingDlg_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Cancel, including closing via the title bar, copies the clone's data back into the
			// same loading object, so callers holding that reference see the original state.
			if (DialogResult == DialogResult.Cancel)
			{
				//Set the loading back to the original conditions
				_Loading.AssignData(_SaveLoading);

				//Re-load all the effected hole loadings back to the original state
				if (_UpdateObjs != null && _UpdateObjs.Count > 0 && _Applied)
				{
					// After an Apply, the update objects were redrawn with the edited loading.
					// Invalidating them again redraws them from the restored data, and the first
					// object's owner refreshes all views.
					foreach (BaseEntity obj in _UpdateObjs)
					{
						obj.Invalidate(UndoOperation.UndoOperationType.Edit);
					}

					_UpdateObjs[0].Owner.RefreshViews(false);
				}
			}
		}

		/// <summary>
		/// Validates the loading before the dialog closes with OK. Any check can keep the form open
		/// by setting e.Cancel; for cancel, only the unsaved-changes prompt applies.
		/// </summary>
		private void frmEditLoadingDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (_Loading == null) return;
			if (DialogResult == DialogResult.Cancel)
			{
				// Declining the prompt keeps the dialog open; nothing is restored until FormClosed
				// actually runs.
				if (_Changed && XtraMessageBox.Show(this, StrResources.YouAreClosing, Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
				{
					e.Cancel = true;
				}

				return;
			}

			if (DialogResult == DialogResult.Cancel) return;

			// Mixed initiation modes always produce a warning, but closing is blocked only when
			// hybrid IS is not enabled in the design data.
			if (_Loading.ContainsMixedInitModes())
			{
				XtraMessageBox.Show(StrResources.stMixedEBSWarn);
				if (BlastContext.Context.SPDesignData?.EnableHybridIS != true)
				{
					e.Cancel = true;
				}
			}

			// On wireless systems, a loading that mixes DRX units can't be accepted.
			if (BlastContext.Context.SPDefaultValues.IsWireless() && _Loading.ContainsMixedDrx())
			{
				XtraMessageBox.Show(StrResources.stMixedDRXWarn);
				e.Cancel = true;
			}

			bool isWireless = BlastContext.Context.SPDefaultValues.IsWireless();

			// The steps from here run even when an earlier check has already set e.Cancel. Booster
			// and DRX data are kept only for EBS selectors on a wireless system and cleared for
			// every other initiation point.
			foreach (var item in _Loading.InitPoints)
			{
				if (!isWireless || item.Selector == null || !item.Selector.IsEBS())
				{
					item.BoosterID = null;
					item.Drx = null;
					item.DrxID = null;
				}
			}

			if (_Changed)
			{
				//Delete any decks with less than 1mm of loading.
				_Loading.DeleteZeroDecks(CDDefinitions.SMALL_DIFF);
			}

			//Make sure loading is valid
			string reason;
			// On a failed check, the user picks Ignore (value 1) to close anyway or Cancel (value
			// 0) to keep editing. Either way the method returns here, so the template update and
			// preference save below are skipped.
			if (_Loading.VerifyLoading(out reason) == false)
			{
				if (MessageBoxEnh.Show($"{StrResources.stDeckWarning} {reason}", StrResources.stLoadingWarning, null, MessageBoxIcon.Warning, new MessageBoxEnhButton[]
				{
					new MessageBoxEnhButton(StrResources.stIgnore, 1, StrResources.stIgnoreLoadWarnHint, true, false),
					new MessageBoxEnhButton(StrResources.stCancel, 0, StrResources.stCancelLoadWarnHint, false, true)
				}) == 0)
				{
					e.Cancel = true;
				}

				return;
			}

			//Update template
			if (_Changed)
			{
				// A changed loading is no longer tied to its template and becomes a manual
				// loading, which is then assigned as the hole's own template when the hole data is
				// a BaseHole.
				_Loading.ClearTemplate();
				_Loading.SetManualLoading(false);
				if (_HoleData is BaseHole)
				{
					(_HoleData as BaseHole).LoadingTemplate = _Loading;
				}

				_Loading.ConfirmLimits();
			}


			// Persists the remembered form position, size and properties, but only on a successful
			// close that passes verification.
			_UIPrefs.Save();
		}

		/// <summary>
		/// Rejects a first intercept that would push the last stratum past _MaxStrata. With a
		/// maximum of 12 and 10 strata, index 3 (intercept 4) gives 13 and is refused.
		/// </summary>
		private void cbxFirstIntercept_SelectedIndexChanged(object sender, EventArgs e)
		{
			if ((_Loading.StrataCount + cbxFirstIntercept.SelectedIndex) > _MaxStrata)
			{
				XtraMessageBox.Show(StrResources.stTooManyStrataOffset, StrResources.stLoadingEdit, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				// Putting the old index back re-enters this handler with a value that passes the
				// check.
				cbxFirstIntercept.SelectedIndex = _Loading.FirstIntercept - 1;
				return;
			}

			_Loading.FirstIntercept = cbxFirstIntercept.SelectedIndex + 1;
			gridExplView.RefreshData();
			loadingChart1.Refresh();
			_Changed = true;
		}

		/// <summary>
		/// Opens the loading tables editor on the same loading object. Table decks are checked
		/// first, and on OK PF is disabled for table decks and the length and grade rules are
		/// reapplied.
		/// </summary>
		private void btnTables_Click(object sender, EventArgs e)
		{
			_Loading.CheckTableDecks();
			using (frmLoadingTablesDlg frm = new frmLoadingTablesDlg())
			{
				frm.Loading = _Loading;
				frm.Readonly = (_Options & EL_READ_ONLY) != 0;
				if (frm.ShowDialog(this) == DialogResult.OK)
				{
					_Loading.DisablePFOnTables();
					if (_FixedLength > 0)
					{
						_Loading.Length = _FixedLength;
					}

					_Loading.Grade = _Loading.Length - _SubDrill;
					_Changed = true;
				}
			}

			gridExplView.RefreshData();
			loadingChart1.Refresh();
		}

		/// <summary>
		/// Edits the focused deck's trigger distance, minimum length above toe and alternate rule
		/// loadings. The two scalar values are written back only on OK; the refresh shows any
		/// change in the alternates' detail rows.
		/// </summary>
		private void btnProfile_Click(object sender, EventArgs e)
		{
			if (gridExplView.FocusedRowHandle == Int32.MinValue) return;
			HoleLoadingDeck deck = gridExplView.GetRow(gridExplView.FocusedRowHandle) as HoleLoadingDeck;
			double minLengthAboveToe = deck.MinDeckLength;
			double triggerDist = deck.TriggerDist;
			if (frmDeckProfileRulesDlg.Execute(this, deck.Explosive, ref triggerDist, ref minLengthAboveToe, deck.AlternateRuleLoadings))
			{
				deck.MinDeckLength = minLengthAboveToe;
				deck.TriggerDist = triggerDist;
				_Changed = true;
			}

			gridExplView.RefreshData();
			loadingChart1.Refresh();
		}

		/// <summary>
		/// Replaces the loading's contents from a file and remembers the folder and file name for
		/// the next open or save.
		/// </summary>
		private void btnLoad_Click(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(_SearchDir))
			{
				openFileLoading.InitialDirectory = _SearchDir;
			}

			openFileLoading.FileName = _FileName;
			HoleLoadingType loadType = _Loading.LoadingType;

			if (openFileLoading.ShowDialog(this) == DialogResult.OK)
			{
				_SearchDir = Path.GetDirectoryName(openFileLoading.FileName);
				_FileName = Path.GetFileName(openFileLoading.FileName);
				_Loading.LoadFromFile(openFileLoading.FileName, BlastContext.Context.Resources);

				//Make sure the loading type stays as it was when we called the dialog
				_Loading.LoadingType = loadType;

				// Rebinding the grid makes it pick up the deck list as it stands after the load.
				gridExpl.DataSource = _Loading.Decks;
				gridExpl.RefreshDataSource();

				loadingChart1.Refresh();

				UpdateControls();
				_Changed = true;
			}
		}

		/// <summary>
		/// Writes the current loading to a file. Saving does not mark the loading as changed.
		/// </summary>
		private void btnSave_Click(object sender, EventArgs e)
		{
			if (!string.IsNullOrEmpty(_SearchDir))
			{
				saveFileLoading.InitialDirectory = _SearchDir;
			}

			saveFileLoading.FileName = _FileName;

			if (saveFileLoading.ShowDialog(this) == DialogResult.OK)
			{
				_SearchDir = Path.GetDirectoryName(saveFileLoading.FileName);
				_FileName = Path.GetFileName(saveFileLoading.FileName);
				_Loading.SaveToFile(saveFileLoading.FileName, BlastContext.Context.Resources);
			}
		}

		private void gridExplView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			if (e.FocusedRowHandle == Int32.MinValue) return;
			HoleLoadingDeck deck = gridExplView.GetRow(e.FocusedRowHandle) as HoleLoadingDeck;
		}

		/// <summary>
		/// Asks for a diameter in the user's display units and accepts only numbers strictly
		/// between 0 and 1000, e.g. "115" passes, "0" or "abc" shows an error. The value is
		/// converted to internal units before it is stored.
		/// </summary>
		private void btnSetDiam_Click(object sender, EventArgs e)
		{
			string newDiam = "";
			if (InputBoxEnh.Show(string.Format(StrResources.stEnterNewDia, UnitsMgr.UnitStr(UnitType.Diameter)), StrResources.stSetTemplateDia,
				MessageBoxButtons.OKCancel, MessageBoxIcon.Question, out newDiam) == DialogResult.OK)
			{
				if (double.TryParse(newDiam, out double newDiamVal) && newDiamVal > 0 && newDiamVal < 1000)
				{
					_Loading.Diameter = UnitsMgr.ConvertExternal(newDiamVal, UnitType.Diameter);
					gridExpl.RefreshDataSource();
					loadingChart1.Refresh();
				}
				else
				{
					XtraMessageBox.Show(StrResources.stInvalidDiameter);
				}
			}
		}

		/// <summary>
		/// Apply the loading to the drawings
		/// </summary>
		private void btnApply_Click(object sender, EventArgs e)
		{
			//make sure the loading is in a valid state before applying, some settings
			//might not have been set until leaving the control.
			if (_Changed)
			{
				// Zero-length decks are removed before applying, so the drawings never receive
				// them.
				_Loading.DeleteZeroDecks(CDDefinitions.SMALL_DIFF);
				gridExpl.RefreshDataSource();
				gridExplView.RefreshData();
				gridExpl.Refresh();
				loadingChart1.Refresh();
				UpdateControls();
			}

			//Apply the loading to the blastview
			if (_UpdateObjs != null && _UpdateObjs.Count > 0)
			{
				// Each object is invalidated as an undoable edit, then one refresh through the
				// first object's owner redraws the views.
				foreach (BaseEntity obj in _UpdateObjs)
				{
					obj.Invalidate(UndoOperation.UndoOperationType.Edit);
				}

				_UpdateObjs[0].Owner.RefreshViews(false);
				_Applied = true;
			}
		}

		/// <summary>
		/// Tries the metafile form first and falls back to CopyToClipboard if that throws.
		/// </summary>
		private void btnCopyClipboard_Click(object sender, EventArgs e)
		{
			try
			{
				loadingChart1.CopyMetafileToClipboard();
			}
			catch (Exception)
			{
				loadingChart1.CopyToClipboard();
			}
		}

		/// <summary>
		/// Resolves the selected pick-list item's XRID to a resource and stores it as the cord
		/// tracing. The upline column is shown only when a cord resource was resolved.
		/// </summary>
		private void cbxCordTrace_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (BlastContext.Context == null || _Loading == null)
			{
				return;
			}

			_Loading.CordTracing = (ISResource)BlastContext.Context.Resources.GetResource((cbxCordTrace.SelectedItem as PickListItem).XRID);

			gridExplView.Columns[14].Visible = _Loading.CordTracing != null;

			UpdateDiagram(true);
			_Changed = true;
			SetComboBackground(sender as ComboBoxEdit);
		}

		/// <summary>
		/// Returns true when the tolerance editors should be hidden: for an invalid row handle or a
		/// non-explosive deck.
		/// </summary>
		private bool NeedToExplTolerances(int row)
		{
			if (row == Int32.MinValue)
			{
				return true;
			}

			HoleLoadingDeck deck = gridExplView.GetRow(row) as HoleLoadingDeck;
			return deck.IsNonExplosive;
		}

		/// <summary>
		/// Picks the editor for each cell per row, so the same column can offer an editor on one
		/// deck and the read-only, item-less radio group (EmptyEditor) on another.
		/// </summary>
		private void gridExplView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			// Negative handles aren't data rows, and handles past RowCount - 1 don't exist, so
			// they keep the column's default editor.
			if ((e.RowHandle == Int32.MinValue) || (e.RowHandle < 0) ||
				(e.RowHandle > gridExplView.RowCount - 1))
			{
				return;
			}

			if (e.Column.FieldName == "DisplayMaxWeight")
			{
				if (NeedToExplTolerances(e.RowHandle))
				{
					e.RepositoryItem = EmptyEditor;
				}
				else { e.RepositoryItem = repositoryEditMaxWeight; }
			}

			if (e.Column.FieldName == "DisplayWeightTolerance")
			{
				if (NeedToExplTolerances(e.RowHandle))
				{
					e.RepositoryItem = EmptyEditor;
				}
				else { e.RepositoryItem = repositoryEditWTol; }
			}

			// Decoupled can be set only on packaged explosives that are not stemming.
			if (e.Column.FieldName == "Decoupled")
			{
				if (NeedToHideDecoupledCheckbox(e.RowHandle))
				{
					e.RepositoryItem = EmptyEditor;
				}
				else { e.RepositoryItem = repositoryStdCheckEdit; }
			}

			// Target PF applies only to variable decks that carry explosive.
			if (e.Column.FieldName == "TargetPF")
			{
				if (NeedToHidePF(e.RowHandle))
				{
					e.RepositoryItem = EmptyEditor;
				}
				else { e.RepositoryItem = repositoryEditPF; }
			}

			// Column 11 is density. Compressible explosives get the button editor that opens the
			// density curve; others get a plain read-only text editor. The row handle is mapped to
			// the index in the deck list first, because the two don't have to match.
			if (e.Column.AbsoluteIndex == 11)
			{
				if (_Loading.Decks[gridExplView.GetDataSourceRowIndex(e.RowHandle)].Explosive.IsCompressible())
				{
					e.RepositoryItem = repositoryItemDensityBtn;
				}
				else
				{
					e.RepositoryItem = repositoryItemDensity;
				}
			}
		}

		/// <summary>
		/// Returns true to hide the decoupled checkbox: for an invalid row handle, unpackaged
		/// explosives or stemming.
		/// </summary>
		private bool NeedToHideDecoupledCheckbox(int row)
		{
			if (row == Int32.MinValue)
			{
				return true;
			}

			HoleLoadingDeck deck = gridExplView.GetRow(row) as HoleLoadingDeck;
			return deck.Explosive.Packaged == false || deck.Explosive.Stemming;
		}

		/// <summary>
		/// Returns true to hide target PF: for an invalid row handle, fixed-length decks or
		/// non-explosive decks.
		/// </summary>
		private bool NeedToHidePF(int row)
		{
			if (row == Int32.MinValue)
			{
				return true;
			}

			HoleLoadingDeck deck = gridExplView.GetRow(row) as HoleLoadingDeck;
			return deck.Variable == false || deck.IsNonExplosive;
		}

		/// <summary>
		/// The dialog exposes a single view for translation checking, shown modelessly.
		/// </summary>
		public int GetNumTranslationViews()
		{
			return 1;
		}

		public void ShowTranslationView(int view)
		{
			Show();
		}

		/// <summary>
		/// Custom painting for two columns: the density text turns red when the deck is out of
		/// range for a compressible explosive, and the explosive cell gets a red marker when the
		/// explosive is not valid in Cosmos.
		/// </summary>
		private void gridExplView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			if (e.RowHandle == Int32.MinValue ||
				e.RowHandle < 0 ||
				e.RowHandle > gridExplView.RowCount - 1)
			{
				return;
			}

			if (e.Column.AbsoluteIndex == 11 && _Loading.Decks[gridExplView.GetDataSourceRowIndex(e.RowHandle)].Explosive.IsCompressible())
			{
				var avgDensity = _Loading.Decks[gridExplView.GetDataSourceRowIndex(e.RowHandle)].Explosive.AverageDensity(_Loading.Decks[gridExplView.GetDataSourceRowIndex(e.RowHandle)].Depth, out var minDiameterBurstLimit);

				// Red means the deck sits deeper than the explosive's maximum depth or is narrower
				// than the minimum diameter that AverageDensity returns for that depth.
				if (_Loading.Decks[gridExplView.GetDataSourceRowIndex(e.RowHandle)].Depth > _Loading.Decks[gridExplView.GetDataSourceRowIndex(e.RowHandle)].Explosive.MaxDepth ||
					_Loading.Decks[gridExplView.GetDataSourceRowIndex(e.RowHandle)].Diameter < minDiameterBurstLimit)
				{
					e.Appearance.ForeColor = Color.Red;
				}
			}

			// Column 3 is the explosive. The cell is painted fully by hand: a translucent red
			// fill, the text, then a bold red X just after the text. Handled stops the grid
			// drawing over it.
			if (e.Column.AbsoluteIndex == 3 && !_Loading.Decks[gridExplView.GetDataSourceRowIndex(e.RowHandle)].Explosive.IsValidCosmos)
			{
				Brush b = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
				e.Graphics.FillRectangle(b, e.Bounds);
				e.Graphics.DrawString(e.DisplayText, Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
				e.Graphics.DrawString("X", new Font(Font, FontStyle.Bold), Brushes.Red, e.Bounds.X + e.Graphics.MeasureString(e.DisplayText, Font).Width + 1, e.Bounds.Y);
				e.Handled = true;
			}
		}

		/// <summary>
		/// Opens the density curve for the focused deck's explosive at that deck's depth, passing
		/// along any verification message.
		/// </summary>
		private void repositoryItemDensityBtn_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			if (_Loading == null || gridExplView.FocusedRowHandle == Int32.MinValue ||
				gridExplView.FocusedRowHandle < 0 ||
				gridExplView.FocusedRowHandle > gridExplView.RowCount - 1)
			{
				return;
			}

			ExplResource expl = _Loading.Decks[gridExplView.GetDataSourceRowIndex(gridExplView.FocusedRowHandle)].Explosive;
			// Only the reason text is used here; the pass or fail result of VerifyLoading is
			// ignored.
			_Loading.VerifyLoading(out string reason);
			frmExplDensityCurve.Execute(this, expl, _Loading.Decks[gridExplView.GetDataSourceRowIndex(gridExplView.FocusedRowHandle)].Depth, reason);
		}

		/// <summary>
		/// Rebuilds the explosive pick list with or without the CPEX filter and rebinds the lookup.
		/// Existing deck values are left as they are.
		/// </summary>
		private void checkOnlyCpexIdexExplosives_CheckedChanged(object sender, EventArgs e)
		{
			_CpexOnly = checkOnlyCpexExplosives.Checked;

			if (_CpexOnly)
			{
				_ExplPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetExplosives | RMPickListMgr.GetCpexOnly, false, false);
			}
			else
			{
				_ExplPickList = BlastContext.Context.PickLists.GetPickList(RMPickListMgr.GetExplosives, false, false);
			}

			repositoryExplLookup.DataSource = _ExplPickList.Items;
		}

		/// <summary>
		/// Marks lookup entries not sourced from Cosmos with the same tint and X used in the grid's
		/// explosive column.
		/// </summary>
		private void repositoryExplLookup_CustomDrawCell(object sender, LookUpCustomDrawCellArgs e)
		{
			var item = e.Row as PickListItem;
			if (item?.FromCosmos == false)
			{
				Brush b = new SolidBrush(Color.FromArgb(31, 255, 0, 0));
				e.Graphics.FillRectangle(b, e.Bounds);
				e.Graphics.DrawString(e.DisplayText, Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
				e.Graphics.DrawString("X", new Font(Font, FontStyle.Bold), Brushes.Red, e.Bounds.X + e.Graphics.MeasureString(e.DisplayText, Font).Width + 1, e.Bounds.Y);
				e.Handled = true;
			}
		}

		/// <summary>
		/// Applies the same non-Cosmos marking to items in the cord upline drop-down.
		/// </summary>
		private void cbxCordTrace_DrawItem(object sender, ListBoxDrawItemEventArgs e)
		{
			var item = e.Item as PickListItem;
			if (item?.FromCosmos == false)
			{
				using (Brush b = new SolidBrush(Color.FromArgb(31, 255, 0, 0)))
				{
					e.Graphics.FillRectangle(b, e.Bounds);
				}
				var s = e.Item.ToString();
				e.Graphics.DrawString(s, Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
				e.Graphics.DrawString("X", new Font(Font, FontStyle.Bold), Brushes.Red, e.Bounds.X + e.Graphics.MeasureString(s, Font).Width + 1, e.Bounds.Y);
				e.Handled = true;
			}
		}

		/// <summary>
		/// The closed combo turns pink when its selected item is not from Cosmos and white
		/// otherwise.
		/// </summary>
		private void SetComboBackground(ComboBoxEdit combo)
		{
			combo.Properties.Appearance.BackColor = (combo?.SelectedItem as PickListItem)?.FromCosmos == false ? Color.FromArgb(255, 255, 128, 128) : Color.White;
		}

		/// <summary>
		/// The "No profile loading" entry has a null payload, so choosing it unlocks editing again
		/// through UpdateControls.
		/// </summary>
		private void cbxProfileRule_SelectedIndexChanged(object sender, EventArgs e)
		{
			_ProfileRule = (cbxProfileRule.SelectedItem as ListItemHelper<MwdProfileAlternative>).Payload;
			UpdateControls();
		}
	}
}
