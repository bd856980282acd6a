/*
 * Lays out a drilling pattern from two left-clicks: the first fixes the start of the baseline and
 * the second its end, after which AddEntity creates a baseline, its rows and their holes in one
 * undo transaction. OnClick captures the selected polylines as fill boundaries, sets layer lock
 * and visibility, opens the frmAddPatternDlg workbox and reads its settings. SetupPattern turns
 * those settings into the width, depth, row count and hole count fields shared by the live preview
 * and the builder. Between clicks, MouseMove and key presses recompute rowDir and normalDir, and
 * AfterRender draws the outline from them. _Started marks a pending start point and gates cancel,
 * busy state and preview drawing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Galmevo.CommonDesign;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using Galmevo.SPCommon.Forms;
using Galmevo.WinForms;

namespace Galmevo.SPCommon
{
	public class SPPatternTool : BaseTool
	{
		private readonly T3DVector _StartCoords = new T3DVector();
		private readonly T3DVector _CurrentCoords = new T3DVector();
		/// <summary>
		/// Runs from the start point to the current mouse position; its length and angles feed the
		/// status bar, and its direction shapes the preview outline.
		/// </summary>
		private readonly PolarVector _Vector = new PolarVector();
		private readonly HoleDesignData _HoleData;
		private bool _Started;
		/// <summary>
		/// Screen location of the last accepted left click; holding V reuses its x and holding H
		/// reuses its y, locking the pointer to a vertical or horizontal screen line.
		/// </summary>
		private Point _MouseStart;
		private bool _UseBDA;
		private int _NRows;
		private bool _RearBaseline;
		/// <summary>
		/// rowDir and normalDir are the two edge vectors of the preview outline that AfterRender
		/// adds to the start point; they are rebuilt on every mouse move or key event while a start
		/// point is pending.
		/// </summary>
		private readonly T3DVector rowDir = new T3DVector();
		private T3DVector normalDir = new T3DVector();
		/// <summary>
		/// Never assigned anywhere but here, so SetupPattern always takes the BDA row count from
		/// the hole defaults.
		/// </summary>
		private readonly int _BDANRows = -1;
		/// <summary>
		/// Baseline length from the dialog; the value -1 means the dragged vector length is used
		/// instead. _Depth is signed: negative puts the rows behind a rear baseline.
		/// </summary>
		private double _Width = 30.0f;
		private double _Depth = 12.0f;
		/// <summary>
		/// Polylines that were selected when the tool was activated; they are handed to
		/// AddHolesAlongRow for every row.
		/// </summary>
		private List<BasePolyline> _FillPolys;
		private int _NHoles;
		private frmAddPatternDlg _Workbox;
		protected DevExpress.XtraBars.BarButtonItem _mnuCancel;

		public SPPatternTool()
		{
			_ToolType = ToolMode.Design;
			_ToolName = StrResources.stSimplePatternTool;
			_ToolHint = StrResources.stSimplePatternToolHint;

			_HoleData = new HoleDesignData();
		}

		public SPPatternTool(DevExpress.XtraBars.BarButtonItem button)
			: base(button)
		{
			_ToolType = ToolMode.Design;
			_ToolName = StrResources.stSimplePatternTool;
			_ToolHint = StrResources.stSimplePatternToolHint;

			_HoleData = new HoleDesignData();
		}

		public override System.Windows.Forms.Cursor Cursor
		{
			get
			{
				var cursorStream = new System.IO.MemoryStream(Properties.Resources.SPPatternTool);
				return new System.Windows.Forms.Cursor(cursorStream);
			}
		}

		public override void PopulatePopupMenu(PopupMenu popup)
		{
			popup.ClearLinks();

			BarItem item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseTool);
			item.ItemClick += mnuClose_Click;
			popup.AddItem(item);

			_mnuCoords = new BarCheckItem(_Manager._BarManager, false);
			_mnuCoords.Caption = StrResources.stCoordsBox;
			_mnuCoords.ItemClick += mnuCoords_Click;
			popup.AddItem(_mnuCoords);

			item = new BarButtonItem(_Manager._BarManager, StrResources.stSetPatternProps);
			item.ItemClick += mnuData_Click;
			popup.AddItem(item);

			_mnuCancel = new BarButtonItem(_Manager._BarManager, StrResources.stCancelEntry);
			_mnuCancel.ItemClick += mnuCancelEntry_Click;
			popup.AddItem(_mnuCancel);

			item = new BarButtonItem(_Manager._BarManager, StrResources.stResetOrientation);
			item.ItemClick += mnuResetView_Click;
			popup.AddItem(item);

			SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
			SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");

			item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseMenu);
			popup.AddItem(item);
		}

		public override void BeforePopup(PopupMenu menu)
		{
			_mnuCoords.Checked = _Manager.ShowCoordinates;
			_mnuCancel.Enabled = _Started;
		}

		/// <summary>
		/// Re-reads the workbox settings into the pattern fields and repaints the view at once, so
		/// the preview reflects them.
		/// </summary>
		public void UpdateTool()
		{
			SetupPattern();
			_Manager.EditView.RefreshViewImmediate(null);
		}

		/// <summary>
		/// Does nothing until OnClick has created the workbox. If GetHoleData rejects the settings,
		/// the workbox is shown again and the previous field values stay in effect.
		/// </summary>
		private void SetupPattern()
		{
			if (_Workbox == null)
				return;

			if (!_Workbox.GetHoleData(_HoleData, out _UseBDA, out _NRows))
			{
				_Workbox.Visible = true;
				return;
			}
			if (_HoleData.BaselineWidth)
			{
				// With baseline width the -1 value tells MouseMove to use the dragged length, and
				// _NHoles is set to 0.
				_Width = -1.0f;
				_NHoles = 0;
			}
			else
			{
				// Width spans first hole to last: spacing 4 with 6 holes gives 4 × 5 = 20.
				_Width = _HoleData.Spacing * (_HoleData.NHoles - 1);
				_NHoles = _HoleData.NHoles;
			}

			if (_UseBDA)
			{
				// This assumes the owner is an SPBlast; depth and row count come from the hole
				// defaults rather than the dialog.
				var drilldata = (_Manager.EntityOwner as SPBlast).SPDesignData.HoleDefaults;
				_RearBaseline = (!drilldata.BDAFrontBaseline);
				_Depth = drilldata.GetPatternWidth();
				if (_BDANRows < 0)
					_NRows = drilldata.GetNRows();
				else
					_NRows = _BDANRows;
				_RearBaseline = _HoleData.RearBaseline;
			}
			else
			{
				// Depth spans first row to last: burden 3.5 with 4 rows gives 3.5 × 3 = 10.5.
				_Depth = _HoleData.Burden * (_HoleData.NRows - 1);
				_RearBaseline = _HoleData.RearBaseline;
				_NRows = _HoleData.NRows;
			}
			// A negative depth flips the preview to the other side of the baseline; AddEntity uses
			// the absolute value for the row offset.
			if (_RearBaseline)
				_Depth = -_Depth;
		}

		public override void OnClick()
		{
			_Started = false;
			// The selection is captured once here, so selecting other polylines later does not
			// change the fill boundaries.
			_FillPolys = _Manager.EntityOwner.Selected().OfType<BasePolyline>().ToList();

			// AddEntity puts baselines on layer 12 and rows on layer 14; layer 14 is left unlocked
			// and shown.
			EnsureLayerLocked(2, false);
			EnsureLayerLocked(12, false);
			EnsureLayerLocked(14, false);
			EnsureLayerVisible(2, false);
			EnsureLayerVisible(12, false);
			EnsureLayerVisible(14, true);
			SetProgressStatus(0, StrResources.stSelStartPattern);
			// The workbox is told whether any captured polyline is a surface type.
			_Workbox = new frmAddPatternDlg(_Manager.EntityOwner, this, _FillPolys.Any(p => p.PolylineType == PolylineClassType.plSurface));
			_Workbox.Show(Calnoza.WinForms.AppUtils.MainForm);
			SetupPattern();
		}

		private void mnuData_Click(object sender, EventArgs e)
		{
			// Shows the existing workbox again instead of creating a new one.
			_Workbox.Visible = true;
		}

		private void mnuCancelEntry_Click(object sender, EventArgs e)
		{
			OnCancelEntry(false);
		}

		private void mnuResetView_Click(object sender, EventArgs e)
		{
			if (_Manager.EditView is EVOpenGLControl)
			{
				(_Manager.EditView as EVOpenGLControl).SetViewPlanDown();

				(_Manager.EditView as EVOpenGLControl).Invalidate();
				(_Manager.EditView as EVOpenGLControl).Refresh();
			}
		}

		/// <summary>
		/// The first cancel only drops a pending start point; the tool closes only on an Esc cancel
		/// with nothing pending. The menu's cancel passes false, so it never closes the tool.
		/// </summary>
		public override void OnCancelEntry(bool esc)
		{
			if (_Started)
			{
				_Started = false;
				SetProgressStatus(0, "");
				_Manager.EditView.RefreshViewImmediate(null);
			}
			else
				if (esc)
				{
					_Manager.CloseTool(this);
					_Manager.EditView.RefreshViewImmediate(null);
				}
		}

		public override void Closing()
		{
			_Started = false;
			SetProgressStatus(0, "");
			// Nulling the workbox makes later SetupPattern calls return at once.
			if (_Workbox != null)
			{
				_Workbox.Close();
				_Workbox = null;
			}
			_Manager.EditView.RefreshViewImmediate(null);
		}

		public override void MouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			// Clicks are ignored while the workbox reports invalid settings; this needs OnClick to
			// have created the workbox.
			if (_Workbox.SettingsValid)
			{
				if (e.Button == System.Windows.Forms.MouseButtons.Left)
				{
					var coords = new T3DVector();
					var x = e.X;
					var y = e.Y;
					if (IsKeyPressed(System.Windows.Forms.Keys.V))
						x = _MouseStart.X;
					if (IsKeyPressed(System.Windows.Forms.Keys.H))
						y = _MouseStart.Y;
					_Manager.EditView.ScreenToWorld(x, y, coords);
					// V and H locks are applied to the screen position before conversion, and
					// snapping afterwards.
					SnapToTarget(e.Location, coords);
					if (_Started)
					{
						// Second click: the settings are read again so the pattern uses the latest
						// workbox values, then AddEntity builds it and the pending state is
						// cleared.
						_CurrentCoords.AssignData(coords);
						SetupPattern();
						AddEntity();
						_Started = false;
						SetProgressStatus(0, "");
						_Manager.EditView.RefreshViewImmediate(null);
						_StartCoords.AssignData(_CurrentCoords);
					}
					else
					{
						// First click: start and current coordinates coincide until the mouse
						// moves.
						_Vector.AssignStart(coords);
						_StartCoords.AssignData(coords);
						_Started = true;
						_CurrentCoords.AssignData(coords);
						SetProgressStatus(0, StrResources.stSelEndPattern);
					}
					// Recorded after either click, so the V and H locks refer to the most recent
					// click.
					_MouseStart = e.Location;
				}
			}
		}

		public override void MouseStill(System.Windows.Forms.MouseEventArgs e)
		{
			if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
				return;
			base.MouseStill(e);

			SnapToTarget(e.Location);
		}

		/// <summary>
		/// While a start point is pending, this tracks the pointer and rebuilds the preview edges.
		/// Example: in baseline-width mode with a dragged length of 25, rowDir is scaled to 25;
		/// otherwise it is scaled to _Width. A width of 0 leaves rowDir unscaled.
		/// </summary>
		public override void MouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			if (_Started)
			{
				_TargetObject = null;
				var x = e.X;
				var y = e.Y;
				if (IsKeyPressed(System.Windows.Forms.Keys.V))
					x = _MouseStart.X;
				if (IsKeyPressed(System.Windows.Forms.Keys.H))
					y = _MouseStart.Y;
				_Manager.EditView.ScreenToWorld(x, y, _CurrentCoords);
				_Vector.AssignEnd(_CurrentCoords);
				_Manager.EditView.RefreshViewImmediate(null);
				SetProgressStatus(0, UIEditControlsMgr.ShowVector("", _Vector.Length, _Vector.HorzAngle(), _Vector.VertAngle() - (Math.PI / 2.0)));
				var width = _Width;
				if (_Width < 0.0f)
					width = _Vector.Length;
				var depth = _Depth;
				_Vector.NormalTo(_Manager.EditView.ScreenNormal, rowDir);
				if (width > 0)
					rowDir.Normalize(width);
				// Z × _Vector is horizontal and perpendicular to the drag direction; scaling by
				// the signed depth points it toward the side where the rows go.
				normalDir = T3DVector.ZUnitVector.CrossProduct(_Vector);
				normalDir.Normalize(depth);

				_Manager.EditView.RefreshViewImmediate(null);
			}
		}

		/// <summary>
		/// Same computation as MouseMove, but it reads the cursor position directly, so pressing or
		/// releasing V or H re-applies the lock without moving the mouse.
		/// </summary>
		private void RedrawOutline()
		{
			if (_Started)
			{
				_TargetObject = null;
				var mouseLocation = (_Manager.EditView as System.Windows.Forms.Control).PointToClient(System.Windows.Forms.Cursor.Position);
				var x = mouseLocation.X;
				var y = mouseLocation.Y;
				if (IsKeyPressed(System.Windows.Forms.Keys.V))
					x = _MouseStart.X;
				if (IsKeyPressed(System.Windows.Forms.Keys.H))
					y = _MouseStart.Y;
				_Manager.EditView.ScreenToWorld(x, y, _CurrentCoords);
				_Vector.AssignEnd(_CurrentCoords);
				_Manager.EditView.RefreshViewImmediate(null);
				SetProgressStatus(0, UIEditControlsMgr.ShowVector("", _Vector.Length, _Vector.HorzAngle(), _Vector.VertAngle() - (Math.PI / 2.0)));
				var width = _Width;
				if (_Width < 0.0f)
					width = _Vector.Length;
				var depth = _Depth;
				_Vector.NormalTo(_Manager.EditView.ScreenNormal, rowDir);
				if (width > 0)
					rowDir.Normalize(width);
				normalDir = T3DVector.ZUnitVector.CrossProduct(_Vector);
				normalDir.Normalize(depth);

				_Manager.EditView.RefreshViewImmediate(null);
			}
		}

		public override void KeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			RedrawOutline();
		}

		public override void KeyUp(System.Windows.Forms.KeyEventArgs e)
		{
			RedrawOutline();
		}

		public override void AfterRender(EVOpenGLControl glcontrol)
		{
			// The outline runs start, start+rowDir, start+rowDir+normalDir, start+normalDir and
			// back to start, converted to screen points.
			if (_Started)
			{
				var start = _Manager.EditView.WorldToScreen(_StartCoords);
				var line1 = _Manager.EditView.WorldToScreen(_StartCoords.Add(rowDir));
				var line2 = _Manager.EditView.WorldToScreen(_StartCoords.Add(rowDir).Add(normalDir));
				var line3 = _Manager.EditView.WorldToScreen(_StartCoords.Add(normalDir));
				var end = _Manager.EditView.WorldToScreen(_StartCoords);

				var line = new Point[] { start, line1, line2, line3, end };
				_Manager.EditView.DrawPolyline(new List<Point>(line), 4);
			}
		}

		public override void MouseUp(System.Windows.Forms.MouseEventArgs e)
		{
		}

		public override void MouseClick(System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void AddEntity()
		{
			// Each failed check shows a message and returns before any transaction starts, so
			// nothing is added; MouseDown still clears the pending state afterwards.
			if (_HoleData.Spacing < 0.01)
			{
				XtraMessageBox.Show(StrResources.stSpacingTooSmall);
				return;
			}
			if (_HoleData.Burden < 0.01)
			{
				XtraMessageBox.Show(StrResources.stBurdenTooSmall);
				return;
			}
			if (_HoleData.NHoles < 1 || _HoleData.NRows < 1)
			{
				XtraMessageBox.Show(StrResources.stNoPattern);
				return;
			}

			if (BlastContext.Context.SPDesignData.HoleDefaults.PrimaryDesignData().DrillDiameter < CDDefinitions.MIN_DIAMETER)
			{
				XtraMessageBox.Show(StrResources.stNoPrimaryDrill);
				return;
			}

			_Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stUndoAddPattern);
			try
			{

				// Baseline end point: unless baseline width is chosen, the drag direction is kept
				// but its length is set to _Width, then the start is added back. Example: start
				// (0,0), click (10,0), width 20 gives an end of (20,0).
				var vec = _CurrentCoords.Sub(_StartCoords);

				if (!_HoleData.BaselineWidth) //... otherwise use the actual vector for spread
				{
					vec.Normalize(_Width);
				}
				vec.AddVector(_StartCoords);
				var blines = new BaselineDesignData();
				// Only the first baseline of the blast keeps the default name.
				if ((_Manager.EntityOwner as SPBlast).Baselines.Count > 0)
					blines.Name = StrResources.stSecondaryBaselineName;
				blines.LeftMarkerName = (_Manager.EntityOwner as SPBlast).SPDefaultValues.LeftMarkerID;
				blines.RightMarkerName = (_Manager.EntityOwner as SPBlast).SPDefaultValues.RightMarkerID;
				blines.Stagger = _HoleData.Staggered;
				blines.RearBaseline = _HoleData.RearBaseline;
				// A rear baseline offsets its rows by the negative depth, e.g. depth 10.5 gives a
				// RowOffset of -10.5.
				if (_RearBaseline)
					blines.RowOffset = -Math.Abs(_Depth);
				var baseline = new SPBaseline(_StartCoords, vec, blines);
				if (_UseBDA)
					baseline.IgnoreBaselineStagger = true;
				baseline.Layer = _Manager.EntityOwner.LayerManager.LayerByID(12);
				_Manager.EntityOwner.AddEntity(baseline, false);
				baseline.Invalidate(QuateLio.UndoOperation.UndoOperationType.Edit);

				_Manager.EntityOwner.UndoManager.MarkForAddUndo(baseline);

				// The next hole ID is passed by ref through RelabelHoles for each row and written
				// back after the loop, so the next pattern continues the numbering.
				var realID = (_Manager.EntityOwner as SPBlast).SPDesignData.NextHoleID;
				for (var n = 0; n < _NRows; n++)
				{
					var row = new SPRow();
					row.Layer = _Manager.EntityOwner.LayerManager.LayerByID(14);
					_Manager.EntityOwner.AddEntity(row, false);
					_Manager.EntityOwner.UndoManager.MarkForAddUndo(row);

					// Each row is named with the prefix part of the hole ID its first relabelled
					// hole will get.
					BaseHole.SplitHoleID(realID, out var pre, out var separator, out string post);
					row.ID = pre;
					row.RevLabelOrder = (_Manager.EntityOwner as SPBlast).SPDesignData.LabelFromRight;
					row.LabelStep = (_Manager.EntityOwner as SPBlast).SPDesignData.LabelStep;

					row.LeftOfs = 0.0;
					row.RightOfs = 0.0;


					HoleDesignData drilldata;

					// In BDA mode each row gets its own data from the hole defaults for index n;
					// fill, drill-from-bench, drill method and grade still come from the dialog.
					if (_UseBDA) //we are using BDA
					{
						var dd = (_Manager.EntityOwner as SPBlast).SPDesignData.HoleDefaults;
						drilldata = dd.GetDomainDataForRow(n);
						drilldata.FillPolygon = _HoleData.FillPolygon;
						drilldata.DrillFromBench = _HoleData.DrillFromBench;
						drilldata.DrillMethod = _HoleData.DrillMethod;
						drilldata.GradeRL = _HoleData.GradeRL;

						row.Staggered = drilldata.Staggered;
						// Only the first row gets zero burden; each later row gets the burden from
						// the data in use.
						if (n == 0)
							row.Burden = 0.0f;
						else
							row.Burden = drilldata.Burden;
						row.Spacing = drilldata.Spacing;
						row.HoleOfs = _HoleData.HoleOffset;
						row.SquareOpts = _HoleData.SquareOpts;
					}
					else
					{
						drilldata = _HoleData; //we are using the standard settings

						row.Staggered = drilldata.Staggered;
						if (n == 0)
							row.Burden = 0.0f;
						else
							row.Burden = _HoleData.Burden;
						row.Spacing = drilldata.Spacing;
						row.HoleOfs = _HoleData.HoleOffset;
						row.SquareOpts = _HoleData.SquareOpts;
					}
					baseline.AddRow(row);
					// Each row is positioned right after it is attached and before holes are added
					// along it.
					baseline.UpdateRowPositions(n, false, true, _NRows);	//Need this to get the pattern to work

					row.Invalidate(QuateLio.UndoOperation.UndoOperationType.Edit);

					// Holes take a bearing 90 degrees from the row's horizontal angle.
					drilldata.Bearing = row.HorizontalAnglePlus90();
					row.AddHolesAlongRow(_NHoles, true, _FillPolys, drilldata);

					row.RelabelHoles(ref realID, row.RevLabelOrder, row.LabelStep, false);
				}
				(_Manager.EntityOwner as SPBlast).SPDesignData.NextHoleID = realID;

				// In BDA mode the rules are then applied to the selected items.
				if (_UseBDA)
				{
					(_Manager.EntityOwner as SPBlast).ApplyRules(ItemSelection.Selected, out _, out _, out _, out _, false);
				}

			}
			catch
			{
				// On any failure the transaction is aborted and the exception rethrown; the
				// finally block commits only if the transaction is still open.
				_Manager.EntityOwner.UndoManager.AbortTransaction();
				throw;
			}
			finally
			{
				if (_Manager.EntityOwner.UndoManager.InTransaction())
					_Manager.EntityOwner.UndoManager.CommitTransaction();
			}
			// Reached only when the pattern was built; the end point becomes the mouse reference
			// point.
			_Started = false;
			_Manager.EditView.SetMouseRefPoint(_CurrentCoords);
			_Manager.EntityOwner.Invalidate(SPInvalidationSet.INVLD_MARKOUT);
			_Manager.EntityOwner.RefreshViews(false);
		}

		public override bool ToolBusy()
		{
			return _Started;
		}
	}
}
