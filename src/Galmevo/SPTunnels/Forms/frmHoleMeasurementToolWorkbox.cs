/*
 * Measures the straight-line distance between two blast holes and shows both in an OpenGL view. A
 * point is taken at the chosen depth down the From hole, and the To hole is matched at that
 * point's elevation. InitialiseData, and later layer or preference notifications, rebuild the two
 * hole combos from the blast in BlastContext. Each combo change runs HoleChanged, which recentres
 * the view and calls RefreshViews. RefreshViews rebuilds a private entity owner holding both holes
 * and a labelled line, and the GL control draws that owner through GetViewObjects. Add to Plan
 * puts the last measured line into the blast in one undo transaction. A user close only hides the
 * form, so the same instance is shown again.
 */
using DevExpress.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuateLio;
using Calnoza.Utils;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Tools;
using Galmevo.SPTunnels.ViewObjects;
using Galmevo.WinForms;
using Galmevo.SPTunnels.Entities;
using Galmevo.SPTunnels.Properties;
using System.Linq;

namespace Galmevo.SPTunnels.Forms
{
	/// <summary>
	/// IFormTranslationCheck lets the form be shown for its text alone, and INotifyObserver lets
	/// layer and preference notifications reach Notification once Shown has registered it.
	/// </summary>
	public class frmHoleMeasurementToolWorkbox : DevExpress.XtraEditors.XtraForm, IFormTranslationCheck, INotifyObserver
	{
		/// <summary>
		/// Updated only by BlastChanged, which compares it with the blast in the context to detect
		/// a switch.
		/// </summary>
		private SPTBlast _Blast;
		/// <summary>
		/// Holds only this form's display entities; it is cleared and refilled on each refresh, and
		/// both the view and printing read from it.
		/// </summary>
		private readonly HoleMeasurementWorkboxEntityOwner _EntityOwner;
		/// <summary>
		/// Set through the Tool property; the user-close path closes it before hiding.
		/// </summary>
		private BaseTool _Tool;
		/// <summary>
		/// Passed to every simple hole view object that GetViewObjects creates.
		/// </summary>
		private readonly Set<SPHoleVisibilityType> _VisibilityOptions;
		/// <summary>
		/// In internal length units; zero stands for no result and keeps Add to Plan disabled.
		/// </summary>
		private double _LastDistance;
		/// <summary>
		/// Both end points are non-null only after a refresh that found a distance; Add to Plan
		/// reuses them.
		/// </summary>
		private T3DVector _LastFromPointDownHole;
		private T3DVector _LastToPointDownHole;
		/// <summary>
		/// Linked to the GL control in Load; its tools are added in Shown.
		/// </summary>
		private readonly ToolManager _ToolManager;
		/// <summary>
		/// Read from the combos by HoleChanged; the null checks in this form treat null as no hole
		/// chosen.
		/// </summary>
		private SPTHole _FromHole;
		private SPTHole _ToHole;
		/// <summary>
		/// Set by the GL control's Load; paint and resize do nothing until it is true.
		/// </summary>
		private bool _FormLoaded;
		/// <summary>
		/// Set by GetNumTranslationViews; the lifecycle handlers return early while it is true.
		/// </summary>
		private bool _TransCheck;
		/// <summary>
		/// Remembers the form's position and size in Load and saves them in FormClosing.
		/// </summary>
		private readonly UserInterfacePrefsMgr _UIPrefs;

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private Galmevo.EVLibrary.EVOpenGLControl glControl;
		private DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.BarButtonItem mnuZoomAllTool;
		private DevExpress.XtraBars.BarButtonItem mnuZoomInTool;
		private DevExpress.XtraBars.BarButtonItem mnuZoomOutTool;
		private DevExpress.XtraBars.BarButtonItem mnuUndoZoomTool;
		private DevExpress.Utils.ImageCollection imageCollection1;
		private DevExpress.XtraBars.BarButtonItem mnuPrint;
		private DevExpress.XtraBars.BarButtonItem mnuCopy;
		private DevExpress.XtraBars.BarButtonItem mnuMeasure;
		private DevExpress.XtraBars.BarButtonItem mnuZoomPan;
		private DevExpress.XtraBars.Bar bar1;
		private DevExpress.XtraEditors.ComboBoxEdit cbFromHole;
		private DevExpress.XtraEditors.SpinEdit spinAtDepth;
		private DevExpress.XtraBars.PopupMenu popupMenuTools;
		private DevExpress.XtraBars.BarButtonItem mnuNullTool;
		private DevExpress.XtraBars.BarButtonItem mnuViewPlanView;
		private DevExpress.XtraBars.BarButtonItem mnuTextBigger;
		private DevExpress.XtraBars.BarButtonItem mnuTextSmaller;
		private DevExpress.XtraBars.BarCheckItem mnuGrid;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraBars.StandaloneBarDockControl standaloneBarDockControl1;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		private DevExpress.XtraEditors.ComboBoxEdit cbToHole;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.SimpleButton btnAddToPlan;
		private DevExpress.XtraEditors.LabelControl labelDistance;
		private DevExpress.XtraBars.BarButtonItem mnu3DRotateTool;
		private DevExpress.XtraBars.BarButtonItem mnuViewResetOrientation;
		private DevExpress.XtraEditors.LabelControl labelStatus;
		/// <summary>
		/// Index 0 is design and index 1 is the surveyed path; item 1 is disabled for holes without
		/// survey data.
		/// </summary>
		private DevExpress.XtraEditors.RadioGroup radioGroupToHoleMode;
		private DevExpress.XtraEditors.RadioGroup radioGroupFromHoleMode;
		/// <summary>
		/// Shares a radio group with checkFromHole, so exactly one of them marks which combo
		/// SelectedHole fills next.
		/// </summary>
		private DevExpress.XtraEditors.CheckEdit checkToHole;
		private DevExpress.XtraEditors.CheckEdit checkFromHole;
		private DevExpress.XtraEditors.PanelControl panelControl3;
		private DevExpress.XtraEditors.CheckEdit checkDefaultActual;
		private DevExpress.XtraEditors.CheckEdit checkDefaultDesign;
		private DevExpress.XtraEditors.LabelControl labelControl1;

		/// <summary>
		/// The tool manager, the GL control and the entity owner are linked here before anything is
		/// drawn.
		/// </summary>
		private void frmHoleMeasurementToolWorkbox_Load(object sender, EventArgs e)
		{
			// In a translation check the form is shown only for its text, so the view and tool
			// setup are skipped.
			if (_TransCheck)
				return;
			this._UIPrefs.RememberForm(UIPrefsFormResize.PositionAndSize);
			UIEditControlsMgr.SetUIEditors(this);

			radioGroupFromHoleMode.SelectedIndex = 0;
			radioGroupToHoleMode.SelectedIndex = 0;
			SetDepthEditor(spinAtDepth);

			// The tool manager needs its entity owner, edit view and bar manager before Shown adds
			// tools to it.
			glControl.ToolManager = _ToolManager;

			_ToolManager.EntityOwner = _EntityOwner;
			_ToolManager.EditView = glControl;
			_ToolManager._BarManager = barManager1;

			glControl.DataOwner = _EntityOwner;
			glControl.Perspective = false;
			glControl.Zoomable = ZoomMode.Full;
			glControl.GridMode = EVGridMode.None;
			glControl.SimpleGridSpacing = 2.0;

			glControl.SetViewPlanDown();
			// With this delegate the control draws this form's entities through GetViewObjects
			// instead of its own default.
			glControl.GetViewObjectsDelegate = GetViewObjects;
			_EntityOwner.AttachView(glControl);
		}

		/// <summary>
		/// Shown is raised only the first time a form is displayed, so tools are added and the
		/// observer registered once for each instance, even though a user close only hides the
		/// form.
		/// </summary>
		private void frmHoleMeasurementToolWorkbox_Shown(object sender, EventArgs e)
		{
			SHOTPlus.Services.AnalyticsService.Instance.TrackFormView(this);
			// Without a blast context the tools and notifications are not set up.
			if (BlastContext.Context == null)
				return;

			if (_TransCheck)
				return;

			SetAllTools();
			_ToolManager.SetStates();

			// The background follows the user preference each time this runs.
			glControl.BlackBackground = AppUtils.UserData.asBool("General/BlackBackground");

			NotificationMgr.RegisterObserver(this);
		}

		private void frmHoleMeasurementToolWorkbox_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (_TransCheck)
				return;
			this._UIPrefs.Save();

			// A user close only hides the form and keeps the observer registered, so the same
			// instance can be shown again; any other close reason unregisters it.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.Hide();
				// This line needs the form to have an Owner.
				this.Owner.Focus();

				// Closes any tool that is still in use so it does not stay active while the form
				// is hidden.
				_Tool?.Close();
			}
			else
				NotificationMgr.UnRegisterObserver(this);
		}

		/// <summary>
		/// Constant false: the workbox never reports itself read-only or in an undo.
		/// </summary>
		public bool Readonly => false;

		public bool InUndo => false;

		/// <summary>
		/// Write-only; the stored tool is used only by the close handler.
		/// </summary>
		public BaseTool Tool
		{
			set => _Tool = value;
		}

		/// <summary>
		/// Setting a hole fills the combo that belongs to the checked radio and then moves the
		/// check to the other one, so successive selections fill From and To in turn.
		/// </summary>
		public SPTHole SelectedHole
		{
			// Returns the hole in the combo that the next assignment will fill.
			get => checkToHole.Checked ? _ToHole : _FromHole;
			set
			{
				if (value != null)
				{
					if (checkToHole.Checked)
					{
						// When the index changes, the combo's SelectedIndexChanged handler runs
						// and calls HoleChanged, so the view follows each assignment.
						cbToHole.SelectedIndex = ListItemHelperBase<string, SPTHole>.FindInList(cbToHole.Properties.Items, value);
						checkFromHole.Checked = true;
					}
					else
					{
						cbFromHole.SelectedIndex = ListItemHelperBase<string, SPTHole>.FindInList(cbFromHole.Properties.Items, value);
						checkToHole.Checked = true;
					}
				}
			}
		}

		/// <summary>
		/// The cast relies on the items being ListItemHelper&lt;SPTHole&gt;, which PopulateHoleList
		/// adds; with nothing selected it returns null.
		/// </summary>
		private SPTHole HoleFromComboBox(DevExpress.XtraEditors.ComboBoxEdit box)
		{
			var curr = (ListItemHelper<SPTHole>)box.SelectedItem;
			return curr?.Payload;
		}

		/// <summary>
		/// The context menu is set before tools are added, and the null tool becomes both the
		/// default and the current tool, so the view starts with no active tool.
		/// </summary>
		private void SetAllTools()
		{
			_ToolManager.ContextMenu = popupMenuTools;
			glControl._ViewportChanged += _ToolManager.ViewportChanged;
			_ToolManager.AddTool(new NullTool(mnuNullTool));
			_ToolManager.AddTool(MakePrintMgrTool());
			_ToolManager.AddTool(new EVZoomAllTool(mnuZoomAllTool));
			_ToolManager.AddTool(new EVPanTool(mnuZoomPan));
			_ToolManager.AddTool(new EVZoomAllTool(mnuZoomAllTool));
			_ToolManager.AddTool(new EVZoomInTool(mnuZoomInTool));
			_ToolManager.AddTool(new EVZoomOutTool(mnuZoomOutTool));
			_ToolManager.AddTool(new EVUndoZoomTool(mnuUndoZoomTool));
			_ToolManager.AddTool(new EVRotate3DTool(mnu3DRotateTool));
			_ToolManager.AddTool(new MeasurementTool(mnuMeasure, false));
			_ToolManager.AddTool(new EVGridTool(mnuGrid));
			_ToolManager.DefaultTool = _ToolManager.ToolFromButton(mnuNullTool);
			_ToolManager.CurrentTool = _ToolManager.DefaultTool;
		}

		/// <summary>
		/// Printing draws entities through PrintRenderBeta and the grid through
		/// AfterPrintRenderBeta; the print title is the form caption.
		/// </summary>
		private Galmevo.SPCommon.Tools.SPPrintMgrTool MakePrintMgrTool()
		{
			var ptool = new SPPrintMgrTool(mnuPrint, (SPPrintMgrTool.AfterPrintDelegate)null, PrintRenderBeta, AfterPrintRenderBeta, this);
			ptool.Title = Text;
			return ptool;
		}

		private void SetDepthEditor(DevExpress.XtraEditors.SpinEdit spinEdit)
		{
		}


		/// <summary>
		/// BlastChanged(true) runs first because SelectedHole finds holes by looking them up in the
		/// rebuilt combos; a blast must be in the context.
		/// </summary>
		public void InitialiseData()
		{
			BlastChanged(true);
			// Each selected hole is passed in order, so with two selected holes the first fills
			// one combo and the second fills the other.
			foreach (var hole in _Blast.Selected())
			{
				if (hole is SPTHole)
				{
					SelectedHole = hole as SPTHole;
				}
			}
		}

		private void BlastChanged(bool repopulate)
		{
			// A different blast in the context forces the hole lists to be rebuilt even when the
			// caller asked for no repopulation.
			repopulate |= _Blast != BlastContext.Context as SPTBlast;
			// PopulateHoleList reads _Blast.HoleCount, so the context must hold an SPTBlast by
			// this point.
			_Blast = BlastContext.Context as SPTBlast;

			// The view and button state are updated only when the lists were rebuilt.
			if (PopulateHoleList(repopulate))
			{
				RefreshViews();
				UpdateEnableState();
			}
		}

		/// <summary>
		/// Display entities are rebuilt first, then the layers are invalidated and the views
		/// redrawn so the new entities appear.
		/// </summary>
		public void RefreshViews(bool inUndo = false)
		{
			PrepareScreenObjects();
			_EntityOwner.LayerManager.Invalidate(SPInvalidationSet.INVLD_LAYERS);
			_EntityOwner.RefreshViews();
		}

		/// <summary>
		/// Example: with 12 holes in the blast, 12 items in the From combo and repopulate false,
		/// nothing changes and false is returned.
		/// </summary>
		private bool PopulateHoleList(bool repopulate)
		{
			// The lists are left alone only when no rebuild was asked for and the item count still
			// equals the blast's hole count; a false return stops the caller from refreshing the
			// view.
			if (!repopulate && cbFromHole.Properties.Items.Count == _Blast.HoleCount)
				return false;

			// The old selected indexes are kept and reused after the rebuild, so a selection
			// follows its position in the sorted list rather than the hole it pointed to.
			int fromIndex = cbFromHole.SelectedIndex;
			int toIndex = cbToHole.SelectedIndex;
			// Holes that are not SPTHole are skipped; the rest are sorted with CompareHoleID and
			// shown by HoleID, with the hole as payload.
			var temp = _Blast.Holes()
				.OfType<SPTHole>()
				.OrderBy(x => x, Comparer<SPTHole>.Create(SPBaseBlast.CompareHoleID))
				.Select(x => new ListItemHelper<SPTHole>(x.HoleID, x))
				.ToList();

			cbFromHole.Properties.Items.Clear();
			cbFromHole.Properties.Items.AddRange(temp.ToArray());
			cbToHole.Properties.Items.Clear();
			cbToHole.Properties.Items.AddRange(temp.ToArray());

			// An index that is negative or past the end of the new list falls back to the first
			// hole.
			if (fromIndex < cbFromHole.Properties.Items.Count && fromIndex >= 0)
				cbFromHole.SelectedIndex = fromIndex;
			else
				cbFromHole.SelectedIndex = 0;

			// Example: a saved To index of 7 with only 5 holes now falls back to 0.
			if (toIndex < cbToHole.Properties.Items.Count && toIndex >= 0)
				cbToHole.SelectedIndex = toIndex;
			else
				cbToHole.SelectedIndex = 0;

			// Called directly so _FromHole, _ToHole and the view match the rebuilt lists.
			HoleChanged();
			return true;
		}

		private void UpdateEnableState()
		{
			// Add to Plan needs two different holes and a non-zero last distance.
			btnAddToPlan.Enabled = _ToHole != null && _FromHole != null &&
				_ToHole != _FromHole && _LastDistance != 0.0;
		}

		/// <summary>
		/// Reads both combos into the hole fields and corrects the mode radios. It then recentres
		/// the view, and when both holes are set it also sets the depth range and scale and
		/// refreshes.
		/// </summary>
		private void HoleChanged()
		{
			_FromHole = HoleFromComboBox(cbFromHole);
			if (_FromHole != null)
			{
				// A hole without survey data is forced back to design mode, and the surveyed
				// option is disabled, so mode 1 is only chosen for holes that have that data.
				if (!_FromHole.HasBoretrakData())
				{
					radioGroupFromHoleMode.SelectedIndex = 0;
				}
				// Items[1] relies on each mode radio having the two items added in
				// InitializeComponent.
				radioGroupFromHoleMode.Properties.Items[1].Enabled = _FromHole.HasBoretrakData();
			}

			_ToHole = HoleFromComboBox(cbToHole);
			if (_ToHole != null)
			{
				if (!_ToHole.HasBoretrakData())
				{
					radioGroupToHoleMode.SelectedIndex = 0;
				}
				radioGroupToHoleMode.Properties.Items[1].Enabled = _ToHole.HasBoretrakData();
			}

			// The view centres on the mid point of a hole's collar and toe, or on the mid point
			// between both holes' centres when both are chosen; with no holes it centres on a
			// default vector.
			T3DVector worldCentre;
			// FindIntermediate at 0.5 gives the mid point; for example, collar (0,0,0) and toe
			// (0,0,-10) give (0,0,-5).
			if (_FromHole != null && _ToHole == null)
				worldCentre = new T3DVector(
					T3DVector.FindIntermediate(_FromHole.Coords, _FromHole.ToePt, 0.5)
				);
			else if (_FromHole == null && _ToHole != null)
				worldCentre = new T3DVector(
					T3DVector.FindIntermediate(_ToHole.Coords, _ToHole.ToePt, 0.5)
				);
			else if (_FromHole != null && _ToHole != null)
				worldCentre = T3DVector.FindIntermediate(
					T3DVector.FindIntermediate(_FromHole.Coords, _FromHole.ToePt, 0.5),
					T3DVector.FindIntermediate(_ToHole.Coords, _ToHole.ToePt, 0.5),
				0.5);
			else
				worldCentre = new T3DVector();

			// The centre is set before OrthoScale and SetupViewport, which then applies both.
			glControl.Viewport.WorldCentre = worldCentre;

			if (_FromHole != null && _ToHole != null)
			{
				// The depth spinner is capped at the From hole's length in display units, because
				// the depth is measured along that hole.
				spinAtDepth.Properties.MaxValue =
					Convert.ToDecimal(_FromHole.Length.Convert(UnitType.Length));

				// The view width is twice the collar distance with a floor of 5; for example,
				// collars 4 apart give a scale of 8, and collars 1 apart give 5.
				glControl.Viewport.OrthoScale = Math.Max(
					T3DVector.Distance3D(_ToHole.Coords, _FromHole.Coords) * 2, 5);

				glControl.SetupViewport();
				RefreshViews();
				UpdateEnableState();
			}
			SetDepthEditor(spinAtDepth);
		}

		/// <summary>
		/// The To hole and then the From hole are added as simple holes on the SHOT layer, and then
		/// the measured line is worked out from the current depth and modes.
		/// </summary>
		private void PrepareScreenObjects()
		{
			_EntityOwner.ClearEntities();

			if (_ToHole != null)
			{
				var sph = new SPTSimpleHole(_ToHole);
				// Layer is cleared before it is set, so the entity is detached from any earlier
				// layer before being put on the SHOT layer.
				sph.Layer = null;
				sph.Layer = _EntityOwner.LayerManager.LayerByID((int)SPLayerType.SHOT);
				_EntityOwner.AddEntity(sph, false);

				// Cleared after adding so the holes draw unselected.
				sph.Selected = false;
			}

			if (_FromHole != null)
			{
				var sph = new SPTSimpleHole(_FromHole);
				sph.Layer = null;
				sph.Layer = _EntityOwner.LayerManager.LayerByID((int)SPLayerType.SHOT);
				_EntityOwner.AddEntity(sph, false);

				sph.Selected = false;
			}

			if (_ToHole != null && _FromHole != null)
			{
				// Get the From point
				var atDepth = GetAtDepth();
				// The From point is found along the From hole's own path at the chosen depth,
				// using the surveyed path when the From mode is 1 and the design line otherwise.
				_LastFromPointDownHole = GetPointDownHole(_FromHole, atDepth, radioGroupFromHoleMode.SelectedIndex == 1);
				_LastToPointDownHole = null;

				// Match it's elevation
				if (_LastFromPointDownHole != null)
				{
					// The To point is matched to the From point's elevation rather than taken at
					// the same depth, so the measured line is level and the depth value applies
					// only to the From hole.
					_LastToPointDownHole = GetPointAtElevation(_ToHole, _LastFromPointDownHole.Z, radioGroupToHoleMode.SelectedIndex == 1);
				}

				// A null To point is reported only when the To hole gives a reason; a missing From
				// point leaves the status empty and only the distance label shows there is no
				// result.
				if (_LastToPointDownHole == null && _ToHole.LastError != null)
				{
					labelStatus.Text = _ToHole.LastError;
				}
				else
				{
					// No error
					labelStatus.Text = "";
				}

				if (_LastFromPointDownHole != null && _LastToPointDownHole != null)
				{
					// Straight 3D distance between the two points; for example, points at (0,0,-5)
					// and (3,4,-5) give 5. It stays in internal units and is converted only for
					// display.
					_LastDistance = T3DVector.Distance3D(_LastFromPointDownHole, _LastToPointDownHole);

					// This line lives only in the workbox's own owner on the Links layer; Add to
					// Plan builds a separate line for the blast.
					var taggedLine = new TaggedLineClass(_LastFromPointDownHole, _LastToPointDownHole,
						_EntityOwner.LayerManager.LayerByID((int)SPLayerType.Links));
					taggedLine.DisplayText = string.Format(strResources.stHoleMeasurementToolDistanceFormat,
						_LastDistance.Convert(UnitType.Length), UnitsMgr.UnitStr(UnitType.Length));

					_EntityOwner.AddEntity(taggedLine, false);
					taggedLine.Selected = false;

					labelDistance.Text = string.Format(strResources.stHoleMeasurementToolDistanceFormat,
						_LastDistance.Convert(UnitType.Length), UnitsMgr.UnitStr(UnitType.Length));
				}
				else
				{
					// Resetting to zero also disables Add to Plan through UpdateEnableState, which
					// treats a zero distance as no result.
					_LastDistance = 0;
					labelDistance.Text = strResources.stHoleMeasurementToolNoDistance;
				}
			}
			else
			{
				labelDistance.Text = strResources.stHoleMeasurementToolNoDistance;
			}
		}


		/// <summary>
		/// Evaluated lazily as the view enumerates it; only visible entities yield view objects.
		/// </summary>
		public IEnumerable<EVBaseViewObject> GetViewObjects(IDataView view)
		{
			foreach (var entity in _EntityOwner.Entities().Where(x => x.IsVisible()))
			{
				if (entity is SPTSimpleHole sph)
				{
					// Simple holes get a view object that applies this form's visibility options;
					// other entities make their own.
					yield return new SPTSimpleHoleViewObj(sph, view, _VisibilityOptions);
				}
				else
					yield return (EVBaseViewObject)entity.GetViewObject(view);
			}
		}

		/// <summary>
		/// In surveyed mode a hole without survey data gives null, which PrepareScreenObjects shows
		/// as no distance.
		/// </summary>
		private T3DVector GetPointDownHole(SPTHole hole, double depth, bool isActual)
		{
			if (isActual)
			{
				if (hole.HasBoretrakData())
				{
					return _FromHole.GetPointDownHole(GetAtDepth(), true);
				}
				return null;
			}
			else
			{
				// Design mode steps the given depth along the straight line from the design
				// collar, or the collar when there is no design collar, toward the toe.
				var p = T3DVector.FindIntermediateAtStep(
					hole.DesignCoords ?? hole.Coords,
					hole.ToePt, depth);
				return p;
			}
		}

		/// <summary>
		/// A null result in design mode is explained through the hole's LastError, which
		/// PrepareScreenObjects puts in the status label.
		/// </summary>
		private T3DVector GetPointAtElevation(SPTHole hole, double elevation, bool isActual)
		{
			if (isActual)
			{
				if (hole.HasBoretrakData())
				{
					return hole.CalculatePointAtElevation(elevation, true);
				}
				else
				{
					return null;
				}
			}
			else
			{
				return hole.CalculatePointAtElevation(elevation, false);
			}
		}

		/// <summary>
		/// Used both to find the From point and, converted back to display units, for the depth
		/// shown in the tag of the added line.
		/// </summary>
		private double GetAtDepth()
		{
			// The spinner value is in display units and is converted to internal units before use.
			return UnitsMgr.ConvertExternal(Convert.ToDouble(spinAtDepth.Value), UnitType.Length);
		}

		/// <summary>
		/// The From mode is first reset to the default chosen by the Design and Surveyed checks,
		/// and then HoleChanged falls back to design for a hole without survey data.
		/// </summary>
		private void comboHoleIDs_SelectedIndexChanged(object sender, EventArgs e)
		{
			// When the Design default is not checked, surveyed (1) is chosen, including when
			// neither default check is set.
			radioGroupFromHoleMode.SelectedIndex = checkDefaultDesign.Checked ? 0 : 1;
			HoleChanged();
		}

		/// <summary>
		/// Any depth change recomputes the From point, the matched To point and the distance.
		/// </summary>
		private void spinAtDepth_EditValueChanged(object sender, EventArgs e)
		{
			RefreshViews();
			UpdateEnableState();
		}

		private void mnuTextBigger_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			glControl.IncreaseFontSize();
		}

		private void mnuTextSmaller_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			glControl.DecreaseFontSize();
		}

		private void frmHoleMeasurementToolWorkbox_VisibleChanged(object sender, EventArgs e)
		{
			if (_TransCheck)
				return;
			// Paired with the Disconnect below, so the console stays linked to the GL control only
			// while the form is visible.
			if (Visible)
			{
				// Each time the form is shown the depth returns to zero.
				spinAtDepth.EditValue = 0;
				OpenGLTestConsole.Connect(glControl);
			}
			else
				OpenGLTestConsole.Disconnect();
		}

		/// <summary>
		/// Close raises FormClosing with a user close, so this button hides the form.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Same as the From combo handler, applied to the To mode radio.
		/// </summary>
		private void cbToHole_SelectedIndexChanged(object sender, EventArgs e)
		{
			radioGroupToHoleMode.SelectedIndex = checkDefaultDesign.Checked ? 0 : 1;
			HoleChanged();
		}

		/// <summary>
		/// Writes nothing when either end point is missing and shows a message instead.
		/// </summary>
		private void btnAddToPlan_Click(object sender, EventArgs e)
		{
			// The line to add is rebuilt on the blast's default layer from the last computed
			// points, so it reflects the most recent refresh.
			if (_LastFromPointDownHole != null && _LastToPointDownHole != null)
			{
				var taggedLine = new TaggedLineClass(_LastFromPointDownHole, _LastToPointDownHole, _Blast.LayerManager.DefaultLayer);
				// The tag shows the distance and the depth, each converted to display units and
				// followed by the unit name.
				taggedLine.DisplayText = string.Format(strResources.stHoleMeasurementLineTagFormat, _LastDistance.Convert(UnitType.Length), UnitsMgr.UnitStr(UnitType.Length), GetAtDepth().Convert(UnitType.Length), UnitsMgr.UnitStr(UnitType.Length));

				// The add, undo mark, layer visibility and dirty flag are grouped in one undo
				// transaction; on any exception the transaction is aborted and the exception
				// rethrown.
				_Blast.UndoManager.BeginTransaction(strResources.stHoleMeasurementUndoDescription);
				try
				{
					_Blast.AddEntity(taggedLine, false);
					_Blast.UndoManager.MarkForAddUndo(taggedLine);
					// The default layer is made visible so the added line can be seen in the plan.
					_Blast.LayerManager.DefaultLayer.Visible = true;
					_Blast.IsDirty = true;
					_Blast.UndoManager.CommitTransaction();
				}
				catch (Exception) { _Blast.UndoManager.AbortTransaction(); throw; }
				// Runs only when the transaction committed without an exception.
				_Blast.RefreshViews();
			}
			else
			{
				DevExpress.XtraEditors.XtraMessageBox.Show(strResources.stHoleMeasurementNoLineToAdd);
			}
		}

		private void mnuCopy_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			glControl.CopyToClipboard();
		}

		/// <summary>
		/// Example: with a range of 0 to 12, spinning up at 12 sets 0 and spinning down at 0 sets
		/// 12; Handled stops the normal step from also applying.
		/// </summary>
		private void spinAtDepth_Spin(object sender, DevExpress.XtraEditors.Controls.SpinEventArgs e)
		{
			DevExpress.XtraEditors.SpinEdit spinner = sender as DevExpress.XtraEditors.SpinEdit;

			// Spinning past either end wraps to the other end of the range instead of stopping.
			if (e.IsSpinUp && spinner.Value == spinner.Properties.MaxValue)
			{
				spinner.EditValue = spinner.Properties.MinValue;
				e.Handled = true;
			}
			if (!e.IsSpinUp && spinner.Value == spinner.Properties.MinValue)
			{
				spinner.EditValue = spinner.Properties.MaxValue;
				e.Handled = true;
			}
		}

		/// <summary>
		/// DoPaint draws the view only after the GL control's Load has set up the viewport.
		/// </summary>
		private void evOpenGLControl1_Paint(object sender, PaintEventArgs e)
		{
			// Painting and resizing are ignored until the GL control has loaded and set up its
			// viewport.
			if (!_FormLoaded)
			{
				return;
			}
			glControl.DoPaint();
		}

		private void evOpenGLControl1_Load(object sender, EventArgs e)
		{
			if (_TransCheck)
				return;
			_FormLoaded = true;
			glControl.SetupViewport();
		}

		/// <summary>
		/// The viewport is resized to the new window and the control is invalidated so it repaints.
		/// </summary>
		private void evOpenGLControl1_Resize(object sender, EventArgs e)
		{
			if (!_FormLoaded)
			{
				return;
			}

			glControl.ResizeWindow();
			glControl.Invalidate();
		}

		#region FormTranslationCheck
		public int GetNumTranslationViews()
		{
			// Asking for translation views sets the flag that makes the load, show, close and
			// visibility handlers return early.
			_TransCheck = true;
			return 1;
		}
		/// <summary>
		/// There is only one view, so the index is ignored; the form is shown with _TransCheck
		/// already set.
		/// </summary>
		public void ShowTranslationView(int view)
		{
			Show();
		}
		#endregion

		#region Observer
		public void Notification(NotificationMessage anObject)
		{
			// Layer and preference updates refresh the lists only when needed; a preference update
			// then forces a full rebuild so unit changes reach the hole lists and labels.
			if (anObject is NotifyLayersUpdated || anObject is NotifyPreferencesUpdated)
			{
				BlastChanged(false);
			}
			if (anObject is NotifyPreferencesUpdated)
			{
				BlastChanged(true);
			}
		}
		#endregion

		/// <summary>
		/// Switching either mode recomputes the end points and the distance.
		/// </summary>
		private void radioGroupFromHoleMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshViews();
		}

		private void radioGroupToHoleMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			RefreshViews();
		}

		/// <summary>
		/// Setting both radios to 0 raises their change handlers, and each handler refreshes the
		/// view.
		/// </summary>
		private void checkDefaultDesign_CheckedChanged(object sender, EventArgs e)
		{
			if (checkDefaultDesign.Checked)
			{
				radioGroupFromHoleMode.SelectedIndex = 0;
				radioGroupToHoleMode.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Checking Surveyed moves each radio to 1 only where HoleChanged left that option enabled.
		/// </summary>
		private void checkDefaultActual_CheckedChanged(object sender, EventArgs e)
		{
			if (checkDefaultActual.Checked)
			{
				// Surveyed mode is chosen only for holes whose surveyed option is enabled, so
				// holes without survey data stay on design.
				if (radioGroupFromHoleMode.Properties.Items[1].Enabled)
				{
					radioGroupFromHoleMode.SelectedIndex = 1;
				}
				if (radioGroupToHoleMode.Properties.Items[1].Enabled)
				{
					radioGroupToHoleMode.SelectedIndex = 1;
				}
			}
		}

		/// <summary>
		/// Each entity on a visible layer prints itself at the given pixels per metre, in the order
		/// the owner returns them.
		/// </summary>
		public void PrintRenderBeta(Graphics gr, Rectangle marginBounds, IScalePrintViewport viewport, IEntityOwner entityOwner, float pixelPerM)
		{
			// Only entities on visible layers are printed.
			var visibleEntities = _EntityOwner.Entities()
				.Where(x => x.Layer.Visible);
			foreach (BaseEntity b in visibleEntities)
			{
				b.PrintRender(gr, marginBounds, viewport, pixelPerM);
			}
		}

		/// <summary>
		/// The grid is printed after the entities and only while it is shown on screen.
		/// </summary>
		public void AfterPrintRenderBeta(Graphics gr, RectangleF rect, IScalePrintViewport viewport, float textSize, int logoHeight, bool screenPrint, int startY)
		{
			if (glControl.ShowGrid)
			{
				glControl.PrintGrid(gr, rect, glControl);
			}
		}

		/// <summary>
		/// Disposes the designer's component container, which holds the bar manager, the popup menu
		/// and the image collection.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The designer code wires every event handler used above; the From combo uses
		/// comboHoleIDs_SelectedIndexChanged. The Design and Surveyed default checks share
		/// RadioGroupIndex 1 and the From and To checks share 0, so only one check of each pair is
		/// set.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmHoleMeasurementToolWorkbox));
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.glControl = new Galmevo.EVLibrary.EVOpenGLControl();
			this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
			this.popupMenuTools = new DevExpress.XtraBars.PopupMenu(this.components);
			this.bar1 = new DevExpress.XtraBars.Bar();
			this.mnuPrint = new DevExpress.XtraBars.BarButtonItem();
			this.mnuCopy = new DevExpress.XtraBars.BarButtonItem();
			this.mnuZoomAllTool = new DevExpress.XtraBars.BarButtonItem();
			this.mnuZoomInTool = new DevExpress.XtraBars.BarButtonItem();
			this.mnuZoomOutTool = new DevExpress.XtraBars.BarButtonItem();
			this.mnuZoomPan = new DevExpress.XtraBars.BarButtonItem();
			this.mnu3DRotateTool = new DevExpress.XtraBars.BarButtonItem();
			this.mnuUndoZoomTool = new DevExpress.XtraBars.BarButtonItem();
			this.mnuMeasure = new DevExpress.XtraBars.BarButtonItem();
			this.mnuGrid = new DevExpress.XtraBars.BarCheckItem();
			this.mnuTextBigger = new DevExpress.XtraBars.BarButtonItem();
			this.mnuTextSmaller = new DevExpress.XtraBars.BarButtonItem();
			this.standaloneBarDockControl1 = new DevExpress.XtraBars.StandaloneBarDockControl();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
			this.mnuNullTool = new DevExpress.XtraBars.BarButtonItem();
			this.mnuViewPlanView = new DevExpress.XtraBars.BarButtonItem();
			this.mnuViewResetOrientation = new DevExpress.XtraBars.BarButtonItem();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
			this.checkDefaultActual = new DevExpress.XtraEditors.CheckEdit();
			this.checkDefaultDesign = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.radioGroupToHoleMode = new DevExpress.XtraEditors.RadioGroup();
			this.radioGroupFromHoleMode = new DevExpress.XtraEditors.RadioGroup();
			this.checkToHole = new DevExpress.XtraEditors.CheckEdit();
			this.checkFromHole = new DevExpress.XtraEditors.CheckEdit();
			this.labelStatus = new DevExpress.XtraEditors.LabelControl();
			this.btnAddToPlan = new DevExpress.XtraEditors.SimpleButton();
			this.labelDistance = new DevExpress.XtraEditors.LabelControl();
			this.label1 = new System.Windows.Forms.Label();
			this.cbToHole = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.cbFromHole = new DevExpress.XtraEditors.ComboBoxEdit();
			this.spinAtDepth = new DevExpress.XtraEditors.SpinEdit();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
			this.panelControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkDefaultActual.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkDefaultDesign.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radioGroupToHoleMode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radioGroupFromHoleMode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkToHole.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkFromHole.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbToHole.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbFromHole.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spinAtDepth.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// glControl
			// 
			this.glControl.AllowTabSelected = false;
			this.glControl.BackColor = System.Drawing.Color.White;
			this.glControl.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.glControl, "glControl");
			this.glControl.GridMode = Galmevo.EVLibrary.EVGridMode.Simple;
			this.glControl.Name = "glControl";
			this.glControl.Perspective = false;
			this.barManager1.SetPopupContextMenu(this.glControl, this.popupMenuTools);
			this.glControl.ShowAxes = true;
			this.glControl.ViewCursor = System.Windows.Forms.Cursors.Default;
			this.glControl.VSync = false;
			this.glControl.Load += new System.EventHandler(this.evOpenGLControl1_Load);
			this.glControl.Paint += new System.Windows.Forms.PaintEventHandler(this.evOpenGLControl1_Paint);
			this.glControl.Resize += new System.EventHandler(this.evOpenGLControl1_Resize);
			// 
			// barManager1
			// 
			this.barManager1.AllowCustomization = false;
			this.barManager1.AllowQuickCustomization = false;
			this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
			this.bar1});
			this.barManager1.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
			((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories"))),
			((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("barManager1.Categories1")))});
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.DockControls.Add(this.standaloneBarDockControl1);
			this.barManager1.Form = this;
			this.barManager1.Images = this.imageCollection1;
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
			this.mnuZoomAllTool,
			this.mnuZoomInTool,
			this.mnuZoomOutTool,
			this.mnuUndoZoomTool,
			this.mnuPrint,
			this.mnuCopy,
			this.mnuMeasure,
			this.mnuZoomPan,
			this.mnuNullTool,
			this.mnuViewPlanView,
			this.mnuTextBigger,
			this.mnuTextSmaller,
			this.mnuGrid,
			this.mnu3DRotateTool,
			this.mnuViewResetOrientation});
			this.barManager1.MaxItemId = 18;
			// 
			// popupMenuTools
			// 
			this.popupMenuTools.Manager = this.barManager1;
			this.popupMenuTools.Name = "popupMenuTools";
			// 
			// bar1
			// 
			this.bar1.BarName = "Custom 2";
			this.bar1.DockCol = 0;
			this.bar1.DockRow = 0;
			this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
			this.bar1.FloatLocation = new System.Drawing.Point(134, 176);
			this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuPrint),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuCopy),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomAllTool, true),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomInTool),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomOutTool),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuZoomPan),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnu3DRotateTool),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuUndoZoomTool),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuMeasure, true),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuGrid),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuTextBigger),
			new DevExpress.XtraBars.LinkPersistInfo(this.mnuTextSmaller)});
			this.bar1.OptionsBar.AllowQuickCustomization = false;
			this.bar1.OptionsBar.DisableCustomization = true;
			this.bar1.OptionsBar.DrawDragBorder = false;
			this.bar1.OptionsBar.UseWholeRow = true;
			this.bar1.StandaloneBarDockControl = this.standaloneBarDockControl1;
			resources.ApplyResources(this.bar1, "bar1");
			// 
			// mnuPrint
			// 
			resources.ApplyResources(this.mnuPrint, "mnuPrint");
			this.mnuPrint.CategoryGuid = new System.Guid("c6ab42bc-5aa0-4cf7-aa6c-924d0db43707");
			this.mnuPrint.Id = 4;
			this.mnuPrint.ImageOptions.DisabledImageIndex = 7;
			this.mnuPrint.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuPrint.ImageOptions.ImageIndex")));
			this.mnuPrint.Name = "mnuPrint";
			// 
			// mnuCopy
			// 
			resources.ApplyResources(this.mnuCopy, "mnuCopy");
			this.mnuCopy.CategoryGuid = new System.Guid("c6ab42bc-5aa0-4cf7-aa6c-924d0db43707");
			this.mnuCopy.Id = 5;
			this.mnuCopy.ImageOptions.DisabledImageIndex = 25;
			this.mnuCopy.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuCopy.ImageOptions.ImageIndex")));
			this.mnuCopy.Name = "mnuCopy";
			this.mnuCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuCopy_ItemClick);
			// 
			// mnuZoomAllTool
			// 
			resources.ApplyResources(this.mnuZoomAllTool, "mnuZoomAllTool");
			this.mnuZoomAllTool.CategoryGuid = new System.Guid("eddd5ce5-de63-4d00-b5f5-f6726ac19fc6");
			this.mnuZoomAllTool.Id = 0;
			this.mnuZoomAllTool.ImageOptions.DisabledImageIndex = 8;
			this.mnuZoomAllTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomAllTool.ImageOptions.ImageIndex")));
			this.mnuZoomAllTool.Name = "mnuZoomAllTool";
			// 
			// mnuZoomInTool
			// 
			resources.ApplyResources(this.mnuZoomInTool, "mnuZoomInTool");
			this.mnuZoomInTool.CategoryGuid = new System.Guid("eddd5ce5-de63-4d00-b5f5-f6726ac19fc6");
			this.mnuZoomInTool.Id = 1;
			this.mnuZoomInTool.ImageOptions.DisabledImageIndex = 9;
			this.mnuZoomInTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomInTool.ImageOptions.ImageIndex")));
			this.mnuZoomInTool.Name = "mnuZoomInTool";
			// 
			// mnuZoomOutTool
			// 
			resources.ApplyResources(this.mnuZoomOutTool, "mnuZoomOutTool");
			this.mnuZoomOutTool.CategoryGuid = new System.Guid("eddd5ce5-de63-4d00-b5f5-f6726ac19fc6");
			this.mnuZoomOutTool.Id = 2;
			this.mnuZoomOutTool.ImageOptions.DisabledImageIndex = 11;
			this.mnuZoomOutTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomOutTool.ImageOptions.ImageIndex")));
			this.mnuZoomOutTool.Name = "mnuZoomOutTool";
			// 
			// mnuZoomPan
			// 
			resources.ApplyResources(this.mnuZoomPan, "mnuZoomPan");
			this.mnuZoomPan.CategoryGuid = new System.Guid("eddd5ce5-de63-4d00-b5f5-f6726ac19fc6");
			this.mnuZoomPan.Id = 8;
			this.mnuZoomPan.ImageOptions.DisabledImageIndex = 19;
			this.mnuZoomPan.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuZoomPan.ImageOptions.ImageIndex")));
			this.mnuZoomPan.Name = "mnuZoomPan";
			// 
			// mnu3DRotateTool
			// 
			resources.ApplyResources(this.mnu3DRotateTool, "mnu3DRotateTool");
			this.mnu3DRotateTool.CategoryGuid = new System.Guid("eddd5ce5-de63-4d00-b5f5-f6726ac19fc6");
			this.mnu3DRotateTool.Id = 16;
			this.mnu3DRotateTool.ImageOptions.DisabledImageIndex = 23;
			this.mnu3DRotateTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnu3DRotateTool.ImageOptions.ImageIndex")));
			this.mnu3DRotateTool.Name = "mnu3DRotateTool";
			// 
			// mnuUndoZoomTool
			// 
			resources.ApplyResources(this.mnuUndoZoomTool, "mnuUndoZoomTool");
			this.mnuUndoZoomTool.CategoryGuid = new System.Guid("eddd5ce5-de63-4d00-b5f5-f6726ac19fc6");
			this.mnuUndoZoomTool.Id = 3;
			this.mnuUndoZoomTool.ImageOptions.DisabledImageIndex = 10;
			this.mnuUndoZoomTool.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuUndoZoomTool.ImageOptions.ImageIndex")));
			this.mnuUndoZoomTool.Name = "mnuUndoZoomTool";
			// 
			// mnuMeasure
			// 
			resources.ApplyResources(this.mnuMeasure, "mnuMeasure");
			this.mnuMeasure.CategoryGuid = new System.Guid("c6ab42bc-5aa0-4cf7-aa6c-924d0db43707");
			this.mnuMeasure.Id = 6;
			this.mnuMeasure.ImageOptions.DisabledImageIndex = 15;
			this.mnuMeasure.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuMeasure.ImageOptions.ImageIndex")));
			this.mnuMeasure.Name = "mnuMeasure";
			// 
			// mnuGrid
			// 
			resources.ApplyResources(this.mnuGrid, "mnuGrid");
			this.mnuGrid.CategoryGuid = new System.Guid("c6ab42bc-5aa0-4cf7-aa6c-924d0db43707");
			this.mnuGrid.Id = 15;
			this.mnuGrid.ImageOptions.DisabledImageIndex = 13;
			this.mnuGrid.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuGrid.ImageOptions.ImageIndex")));
			this.mnuGrid.Name = "mnuGrid";
			// 
			// mnuTextBigger
			// 
			resources.ApplyResources(this.mnuTextBigger, "mnuTextBigger");
			this.mnuTextBigger.CategoryGuid = new System.Guid("c6ab42bc-5aa0-4cf7-aa6c-924d0db43707");
			this.mnuTextBigger.Id = 13;
			this.mnuTextBigger.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuTextBigger.ImageOptions.ImageIndex")));
			this.mnuTextBigger.Name = "mnuTextBigger";
			this.mnuTextBigger.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTextBigger_ItemClick);
			// 
			// mnuTextSmaller
			// 
			resources.ApplyResources(this.mnuTextSmaller, "mnuTextSmaller");
			this.mnuTextSmaller.CategoryGuid = new System.Guid("c6ab42bc-5aa0-4cf7-aa6c-924d0db43707");
			this.mnuTextSmaller.Id = 14;
			this.mnuTextSmaller.ImageOptions.ImageIndex = ((int)(resources.GetObject("mnuTextSmaller.ImageOptions.ImageIndex")));
			this.mnuTextSmaller.Name = "mnuTextSmaller";
			this.mnuTextSmaller.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mnuTextSmaller_ItemClick);
			// 
			// standaloneBarDockControl1
			// 
			this.standaloneBarDockControl1.CausesValidation = false;
			resources.ApplyResources(this.standaloneBarDockControl1, "standaloneBarDockControl1");
			this.standaloneBarDockControl1.Manager = this.barManager1;
			this.standaloneBarDockControl1.Name = "standaloneBarDockControl1";
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
			this.barDockControlTop.Manager = this.barManager1;
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
			this.barDockControlBottom.Manager = this.barManager1;
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
			this.barDockControlLeft.Manager = this.barManager1;
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
			this.barDockControlRight.Manager = this.barManager1;
			// 
			// imageCollection1
			// 
			resources.ApplyResources(this.imageCollection1, "imageCollection1");
			this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
			this.imageCollection1.Images.SetKeyName(0, "OR2746_icons_Copy.png");
			this.imageCollection1.Images.SetKeyName(1, "OR2746_icons_Print.png");
			this.imageCollection1.Images.SetKeyName(2, "OR2746_icons_ZoomArea.png");
			this.imageCollection1.Images.SetKeyName(3, "OR2746_icons_ZoomIn.png");
			this.imageCollection1.Images.SetKeyName(4, "OR2746_icons_ZoomLast.png");
			this.imageCollection1.Images.SetKeyName(5, "OR2746_icons_ZoomOut.png");
			this.imageCollection1.Images.SetKeyName(6, "OR2746_icons_Copy_disabled.png");
			this.imageCollection1.Images.SetKeyName(7, "OR2746_icons_Print_disabled.png");
			this.imageCollection1.Images.SetKeyName(8, "OR2746_icons_ZoomArea_disabled.png");
			this.imageCollection1.Images.SetKeyName(9, "OR2746_icons_ZoomIn_disabled.png");
			this.imageCollection1.Images.SetKeyName(10, "OR2746_icons_ZoomLast_disabled.png");
			this.imageCollection1.Images.SetKeyName(11, "OR2746_icons_ZoomOut_disabled.png");
			this.imageCollection1.Images.SetKeyName(12, "OR2746_Icons_Grid.png");
			this.imageCollection1.Images.SetKeyName(13, "OR2746_Icons_Grid_disabled.png");
			this.imageCollection1.Images.SetKeyName(14, "OR2746_icons_Measure.png");
			this.imageCollection1.Images.SetKeyName(15, "OR2746_icons_Measure_disabled.png");
			this.imageCollection1.Images.SetKeyName(16, "OR2746_icons_Undo.png");
			this.imageCollection1.Images.SetKeyName(17, "OR2746_icons_Undo_disabled.png");
			this.imageCollection1.Images.SetKeyName(18, "OR2746_icons_Hand.png");
			this.imageCollection1.Images.SetKeyName(19, "OR2746_icons_Hand_disabled.png");
			this.imageCollection1.Images.SetKeyName(20, "OR2746_Icons_Textbigger.png");
			this.imageCollection1.Images.SetKeyName(21, "OR2746_Icons_Textsmaller.png");
			this.imageCollection1.Images.SetKeyName(22, "OR2746_icons_Rotate3D.png");
			this.imageCollection1.Images.SetKeyName(23, "OR2746_icons_Rotate3D_disabled.png");
			this.imageCollection1.Images.SetKeyName(24, "OR2746_icons_Paste.png");
			this.imageCollection1.Images.SetKeyName(25, "OR2746_icons_Paste_disabled.png");
			// 
			// mnuNullTool
			// 
			resources.ApplyResources(this.mnuNullTool, "mnuNullTool");
			this.mnuNullTool.Id = 11;
			this.mnuNullTool.Name = "mnuNullTool";
			// 
			// mnuViewPlanView
			// 
			resources.ApplyResources(this.mnuViewPlanView, "mnuViewPlanView");
			this.mnuViewPlanView.CategoryGuid = new System.Guid("eddd5ce5-de63-4d00-b5f5-f6726ac19fc6");
			this.mnuViewPlanView.Id = 12;
			this.mnuViewPlanView.Name = "mnuViewPlanView";
			// 
			// mnuViewResetOrientation
			// 
			resources.ApplyResources(this.mnuViewResetOrientation, "mnuViewResetOrientation");
			this.mnuViewResetOrientation.CategoryGuid = new System.Guid("eddd5ce5-de63-4d00-b5f5-f6726ac19fc6");
			this.mnuViewResetOrientation.Id = 17;
			this.mnuViewResetOrientation.Name = "mnuViewResetOrientation";
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.panelControl3);
			this.panelControl1.Controls.Add(this.radioGroupToHoleMode);
			this.panelControl1.Controls.Add(this.radioGroupFromHoleMode);
			this.panelControl1.Controls.Add(this.checkToHole);
			this.panelControl1.Controls.Add(this.checkFromHole);
			this.panelControl1.Controls.Add(this.labelStatus);
			this.panelControl1.Controls.Add(this.btnAddToPlan);
			this.panelControl1.Controls.Add(this.labelDistance);
			this.panelControl1.Controls.Add(this.label1);
			this.panelControl1.Controls.Add(this.cbToHole);
			this.panelControl1.Controls.Add(this.labelControl2);
			this.panelControl1.Controls.Add(this.cbFromHole);
			this.panelControl1.Controls.Add(this.btnOK);
			this.panelControl1.Controls.Add(this.spinAtDepth);
			resources.ApplyResources(this.panelControl1, "panelControl1");
			this.panelControl1.Name = "panelControl1";
			// 
			// panelControl3
			// 
			this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.panelControl3.Controls.Add(this.checkDefaultActual);
			this.panelControl3.Controls.Add(this.checkDefaultDesign);
			this.panelControl3.Controls.Add(this.labelControl1);
			resources.ApplyResources(this.panelControl3, "panelControl3");
			this.panelControl3.Name = "panelControl3";
			// 
			// checkDefaultActual
			// 
			resources.ApplyResources(this.checkDefaultActual, "checkDefaultActual");
			this.checkDefaultActual.MenuManager = this.barManager1;
			this.checkDefaultActual.Name = "checkDefaultActual";
			this.checkDefaultActual.Properties.Caption = resources.GetString("checkDefaultActual.Properties.Caption");
			this.checkDefaultActual.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
			this.checkDefaultActual.Properties.RadioGroupIndex = 1;
			this.checkDefaultActual.TabStop = false;
			this.checkDefaultActual.CheckedChanged += new System.EventHandler(this.checkDefaultActual_CheckedChanged);
			// 
			// checkDefaultDesign
			// 
			resources.ApplyResources(this.checkDefaultDesign, "checkDefaultDesign");
			this.checkDefaultDesign.MenuManager = this.barManager1;
			this.checkDefaultDesign.Name = "checkDefaultDesign";
			this.checkDefaultDesign.Properties.Caption = resources.GetString("checkDefaultDesign.Properties.Caption");
			this.checkDefaultDesign.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
			this.checkDefaultDesign.Properties.RadioGroupIndex = 1;
			this.checkDefaultDesign.CheckedChanged += new System.EventHandler(this.checkDefaultDesign_CheckedChanged);
			// 
			// labelControl1
			// 
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			// 
			// radioGroupToHoleMode
			// 
			resources.ApplyResources(this.radioGroupToHoleMode, "radioGroupToHoleMode");
			this.radioGroupToHoleMode.MenuManager = this.barManager1;
			this.radioGroupToHoleMode.Name = "radioGroupToHoleMode";
			this.radioGroupToHoleMode.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.radioGroupToHoleMode.Properties.Appearance.Options.UseBackColor = true;
			this.radioGroupToHoleMode.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
			new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroupToHoleMode.Properties.Items"), resources.GetString("radioGroupToHoleMode.Properties.Items1")),
			new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroupToHoleMode.Properties.Items2"), resources.GetString("radioGroupToHoleMode.Properties.Items3"))});
			this.radioGroupToHoleMode.SelectedIndexChanged += new System.EventHandler(this.radioGroupToHoleMode_SelectedIndexChanged);
			// 
			// radioGroupFromHoleMode
			// 
			resources.ApplyResources(this.radioGroupFromHoleMode, "radioGroupFromHoleMode");
			this.radioGroupFromHoleMode.MenuManager = this.barManager1;
			this.radioGroupFromHoleMode.Name = "radioGroupFromHoleMode";
			this.radioGroupFromHoleMode.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.radioGroupFromHoleMode.Properties.Appearance.Options.UseBackColor = true;
			this.radioGroupFromHoleMode.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
			new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroupFromHoleMode.Properties.Items"), resources.GetString("radioGroupFromHoleMode.Properties.Items1")),
			new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroupFromHoleMode.Properties.Items2"), resources.GetString("radioGroupFromHoleMode.Properties.Items3"))});
			this.radioGroupFromHoleMode.SelectedIndexChanged += new System.EventHandler(this.radioGroupFromHoleMode_SelectedIndexChanged);
			// 
			// checkToHole
			// 
			resources.ApplyResources(this.checkToHole, "checkToHole");
			this.checkToHole.MenuManager = this.barManager1;
			this.checkToHole.Name = "checkToHole";
			this.checkToHole.Properties.Caption = resources.GetString("checkToHole.Properties.Caption");
			this.checkToHole.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
			this.checkToHole.Properties.RadioGroupIndex = 0;
			this.checkToHole.TabStop = false;
			// 
			// checkFromHole
			// 
			resources.ApplyResources(this.checkFromHole, "checkFromHole");
			this.checkFromHole.MenuManager = this.barManager1;
			this.checkFromHole.Name = "checkFromHole";
			this.checkFromHole.Properties.Caption = resources.GetString("checkFromHole.Properties.Caption");
			this.checkFromHole.Properties.CheckBoxOptions.Style = DevExpress.XtraEditors.Controls.CheckBoxStyle.Radio;
			this.checkFromHole.Properties.RadioGroupIndex = 0;
			// 
			// labelStatus
			// 
			resources.ApplyResources(this.labelStatus, "labelStatus");
			this.labelStatus.Appearance.ForeColor = System.Drawing.Color.Maroon;
			this.labelStatus.Appearance.Options.UseForeColor = true;
			this.labelStatus.Appearance.Options.UseTextOptions = true;
			this.labelStatus.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.labelStatus.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.labelStatus.Name = "labelStatus";
			// 
			// btnAddToPlan
			// 
			resources.ApplyResources(this.btnAddToPlan, "btnAddToPlan");
			this.btnAddToPlan.Name = "btnAddToPlan";
			this.btnAddToPlan.Click += new System.EventHandler(this.btnAddToPlan_Click);
			// 
			// labelDistance
			// 
			this.labelDistance.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("labelDistance.Appearance.Font")));
			this.labelDistance.Appearance.ForeColor = System.Drawing.Color.Maroon;
			this.labelDistance.Appearance.Options.UseFont = true;
			this.labelDistance.Appearance.Options.UseForeColor = true;
			resources.ApplyResources(this.labelDistance, "labelDistance");
			this.labelDistance.Name = "labelDistance";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// cbToHole
			// 
			resources.ApplyResources(this.cbToHole, "cbToHole");
			this.cbToHole.MenuManager = this.barManager1;
			this.cbToHole.Name = "cbToHole";
			this.cbToHole.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbToHole.Properties.Buttons"))))});
			this.cbToHole.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbToHole.SelectedIndexChanged += new System.EventHandler(this.cbToHole_SelectedIndexChanged);
			// 
			// labelControl2
			// 
			resources.ApplyResources(this.labelControl2, "labelControl2");
			this.labelControl2.Name = "labelControl2";
			// 
			// cbFromHole
			// 
			resources.ApplyResources(this.cbFromHole, "cbFromHole");
			this.cbFromHole.MenuManager = this.barManager1;
			this.cbFromHole.Name = "cbFromHole";
			this.cbFromHole.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbFromHole.Properties.Buttons"))))});
			this.cbFromHole.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbFromHole.SelectedIndexChanged += new System.EventHandler(this.comboHoleIDs_SelectedIndexChanged);
			// 
			// spinAtDepth
			// 
			resources.ApplyResources(this.spinAtDepth, "spinAtDepth");
			this.spinAtDepth.MenuManager = this.barManager1;
			this.spinAtDepth.Name = "spinAtDepth";
			this.spinAtDepth.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.spinAtDepth.Properties.DisplayFormat.FormatString = "f1";
			this.spinAtDepth.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinAtDepth.Properties.EditFormat.FormatString = "f1";
			this.spinAtDepth.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.spinAtDepth.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
			this.spinAtDepth.Properties.Mask.EditMask = resources.GetString("spinAtDepth.Properties.Mask.EditMask");
			this.spinAtDepth.Properties.MaxValue = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.spinAtDepth.Tag = "DEPTH";
			this.spinAtDepth.Spin += new DevExpress.XtraEditors.Controls.SpinEventHandler(this.spinAtDepth_Spin);
			this.spinAtDepth.EditValueChanged += new System.EventHandler(this.spinAtDepth_EditValueChanged);
			// 
			// panelControl2
			// 
			this.panelControl2.Controls.Add(this.glControl);
			this.panelControl2.Controls.Add(this.standaloneBarDockControl1);
			resources.ApplyResources(this.panelControl2, "panelControl2");
			this.panelControl2.Name = "panelControl2";
			// 
			// frmHoleMeasurementToolWorkbox
			// 
			this.AcceptButton = this.btnOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelControl2);
			this.Controls.Add(this.panelControl1);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.IconOptions.ShowIcon = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmHoleMeasurementToolWorkbox";
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmHoleMeasurementToolWorkbox_FormClosing);
			this.Load += new System.EventHandler(this.frmHoleMeasurementToolWorkbox_Load);
			this.Shown += new System.EventHandler(this.frmHoleMeasurementToolWorkbox_Shown);
			this.VisibleChanged += new System.EventHandler(this.frmHoleMeasurementToolWorkbox_VisibleChanged);
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.popupMenuTools)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.panelControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
			this.panelControl3.ResumeLayout(false);
			this.panelControl3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.checkDefaultActual.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkDefaultDesign.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radioGroupToHoleMode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radioGroupFromHoleMode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkToHole.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkFromHole.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbToHole.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbFromHole.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spinAtDepth.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
