/*
 * Measures how far the cursor lies to one side of a picked polyline segment and passes that offset
 * to the line-offset dialog, which builds and commits the offset entity. OnClick opens the dialog,
 * and each left click snaps to an entity and selects it when it is a plain polyline. With mouse
 * entry on, a first click on a polyline starts a measurement. Every mouse move then recomputes the
 * offset through CreateEntity, and a second click asks the dialog to add the entity. While a
 * measurement runs, AfterRender draws a tape measure from the start point to the cursor.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Calnoza;
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Forms;
using Galmevo.SPCommon.Classes;
using Galmevo.WinForms;
using OpenTK.Graphics.OpenGL;
using Galmevo.SPCommon.Properties;
using C5;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using QuateLio;
using QuateLio;

namespace Galmevo.SPCommon.Tools
{
	public class LineOffsetTool : BaseTool
	{
		/// <summary>
		/// Polyline hit by the last left click; polygons and other entities leave it null, so
		/// measurements only run against open polylines.
		/// </summary>
		private PolylineClass _SnappedTo;
		/// <summary>
		/// Created on the first OnClick and reused afterwards; ClearProject drops it so the next
		/// OnClick builds one for the new owner.
		/// </summary>
		private frmLineOffsetToolDlg _Workbox;
		private bool _UseMouse = false;
		/// <summary>
		/// True between the first and second click of a mouse measurement.
		/// </summary>
		private bool _Active = false;
		private T3DVector _StartCoords = new T3DVector();
		private T3DVector _CurrentCoords = new T3DVector();
		private PolarVector _Vector = new PolarVector();
		private Point _MouseStart;
		private Point _MouseEnd;
		private int _SnappedToGrip = -1;

		public LineOffsetTool()
			: base()
		{
			this._ToolType = ToolMode.Design;
			this._ToolName = StrResources.stLineOffsetTool;
			this._ToolHint = StrResources.stLineOffsetToolHint;
		}

		public LineOffsetTool(BarButtonItem button)
			: base(button)
		{
			this._ToolType = ToolMode.Design;
			this._ToolName = StrResources.stLineOffsetTool;
			this._ToolHint = StrResources.stLineOffsetToolHint;
		}

		public override Cursor Cursor
		{
			get { return Cursors.Arrow; }
		}

		public PolylineClass SnappedTo
		{
			get { return _SnappedTo; }
			set { _SnappedTo = value; }
		}

		public bool Active
		{
			get { return _Active; }
		}

		public bool UseMouse
		{
			get { return _UseMouse; }
			set { SetUseMouse(value); }
		}

		/// <summary>
		/// Rebuilds the menu on each call: a close-tool item, the named zoom and view items taken
		/// from the manager's bar items, and a last item with no handler here that starts a
		/// separate group.
		/// </summary>
		public override void PopulatePopupMenu(PopupMenu popup)
		{
			popup.ClearLinks();

			BarItem mnuItem = new BarButtonItem(this._Manager._BarManager, StrResources.stCloseTool);
			mnuItem.ItemClick += new ItemClickEventHandler(mnuClose_Click);
			popup.AddItem(mnuItem);

			popup.AddItem(_Manager._BarManager.Items["mnuViewAll"]);
			popup.AddItem(_Manager._BarManager.Items["mnuZoomAllTool"]);
			popup.AddItem(_Manager._BarManager.Items["mnuZoomInTool"]);
			popup.AddItem(_Manager._BarManager.Items["mnuZoomOutTool"]);
			popup.AddItem(_Manager._BarManager.Items["mnuUndoZoomTool"]);
			SafeAddPopupItem(popup,"mnuViewSetBlastOrientation");
			SafeAddPopupItem(popup, "mnuViewResetOrientation","mnuViewBlastView");

			mnuItem = new BarButtonItem(this._Manager._BarManager, StrResources.stCloseMenu);
			BarItemLink mnuItemx = popup.AddItem(mnuItem);
			mnuItemx.BeginGroup = true;
		}

		public override void OnClick()
		{
			if (_Workbox == null)
				_Workbox = new frmLineOffsetToolDlg(_Manager.EntityOwner as SPBlast, this);
			_Workbox.Owner = AppUtils.MainForm;
			_Workbox.Show();
			_Manager.EntityOwner.SelectNone();
			_Manager.EntityOwner.LayerManager.DefaultLayer.Visible = true;
		}

		/// <summary>
		/// Hides the dialog rather than disposing it so OnClick can show it again, and posts a
		/// display-polygon notification with no polygon, as SetUseMouse does when mouse entry is
		/// turned off.
		/// </summary>
		public override void Closing()
		{
			_SnappedTo = null;
			_Workbox?.Hide();

			NotificationMgr.PostNotification(new NotificationDisplayPolygon(null, Color.Red));
		}

		/// <summary>Ends this tool through its manager (the dialog closes the tool this way).</summary>
		public void Close()
		{
			_Manager.CloseTool(this);
		}

		public override void AfterRender(EVOpenGLControl glcontrol)
		{
			if (!_Active || _SnappedTo == null)
				return;

			// Screen points are recomputed from world coordinates every frame, so the tape measure
			// follows pans and zooms.
			_MouseStart = _Manager.EditView.WorldToScreen(_StartCoords);
			_MouseEnd = _Manager.EditView.WorldToScreen(_CurrentCoords);
			_Manager.EditView.DrawTapeMeasure(_MouseStart, _MouseEnd);
		}

		public override void ClearProject()
		{
			_Workbox = null;
		}

		public override void MouseDown(MouseEventArgs e)
		{
			int x = e.X;
			int y = e.Y;

			if (e.Button == MouseButtons.Left)
			{
				T3DVector coords = this._Manager.EditView.ScreenToWorld(e.Location);

				// TargetObject does not allow picking not selectable layers, so
				// we need to do a wider search
				bool oldSelectedOnly = SnapSelectedOnly;
				base.Manager.SetSnapSelectedOnly(false);
				SnapToTarget(x, y, coords);
				base.Manager.SetSnapSelectedOnly(oldSelectedOnly);

				PolylineClass line = _TargetObject?.Entity as PolylineClass;
				if (line != null && line.PolylineType == PolylineClassType.Polyline)
				{
					_SnappedTo = line;
				}
				else
				{
					_SnappedTo = null;
				}
				_SnappedToGrip = _TargetGrip;

				if (_SnappedTo != null && !_SnappedTo.Selected)
				{
					_Manager.EntityOwner.SelectNone();
					_SnappedTo.Selected = true;

					NotificationMgr.PostNotification(new NotificationSelectionChanged());
				}

				if (_UseMouse)
				{
					// Second click: the cursor becomes the final point and the dialog commits its
					// current entity. The start is then reset to that point and the label goes
					// back to zero.
					if (_Active)
					{
						_CurrentCoords.AssignData(coords);
						this._Active = false;
						SetProgressStatus(0, "");
						_Manager.EditView.RefreshViewImmediate(null);
						_StartCoords.AssignData(_CurrentCoords);
						_Workbox.AddEntity();
						_Workbox.SetOffsetDistanceLabel(0);
					}
					else
					{
						if (_SnappedTo != null)
						{
							_Vector.AssignStart(coords);
							_StartCoords.AssignData(coords);
							_Active = true;
							_CurrentCoords.AssignData(coords);
							_Vector.AssignEnd(coords);

							SetProgressStatus(0, "End Line Offset Tool");
							_MouseEnd = e.Location;
						}
					}
					_MouseStart = e.Location;
				}
				_Workbox.UpdateStatus();
			}
		}

		/// <summary>
		/// Runs only during a mouse measurement; each move updates the cursor point and rebuilds
		/// the dialog's preview from the offset to the snapped polyline.
		/// </summary>
		public override void MouseMove(MouseEventArgs e)
		{
			if (_Active && _UseMouse)
			{
				_TargetObject = null;

				int x = e.X;
				int y = e.Y;
				_Manager.EditView.ScreenToWorld(x, y, _CurrentCoords);
				_Vector.AssignEnd(_CurrentCoords);
				_MouseEnd = new Point(x, y);
				_Manager.EditView.RefreshViewImmediate(null);

				if (_SnappedTo != null)
					CreateEntity(_SnappedTo, _StartCoords, _CurrentCoords);
			}
		}

		/// <summary>
		/// While measuring, cancel stops the measurement and clears the dialog's preview; when
		/// idle, only Escape closes the tool.
		/// </summary>
		public override void OnCancelEntry(bool esc)
		{
			if (_Active)
			{
				this._Active = false;
				SetProgressStatus(0, "");
				_Manager.EditView.RefreshViewImmediate(null);
				_Workbox.ClearEntity();
			}
			else
			{
				if (esc)
				{
					this._Manager.CloseTool(this);
					_Manager.EditView.RefreshViewImmediate(null);
				}
			}
		}

		public void SelectionChanged()
		{
			_Manager.EditView.RefreshViewImmediate(null);
		}

		private void SetUseMouse(bool value)
		{
			_UseMouse = value;

			if (!_UseMouse)
			{
				_Active = false;

				NotificationMgr.PostNotification(new NotificationDisplayPolygon(null, Color.Red));
			}
		}

		/// <summary>
		/// Finds the segment that holds the start point by its distance along the line. It then
		/// measures the cursor's distance and side relative to that segment and passes both to the
		/// dialog.
		/// </summary>
		private void CreateEntity(PolylineClass line, T3DVector startCoords, T3DVector currentCoords)
		{
			EVPolyline polyline = new EVPolyline(line.PolylineType == PolylineClassType.Polygon, line.CoordsList);

			double distanceAlong = polyline.FindDistanceAlongToPoint2D(startCoords);
			int indx = polyline.GetSegmentIndex(distanceAlong);
			// A start within 0.1 of the last vertex is forced onto the final segment, Count - 2;
			// with four vertices that is segment 2, from vertex 2 to vertex 3.
			if ((startCoords - polyline.CoordsList[polyline.CoordsList.Count - 1]).Magnitude2D() < 0.1)
				indx = polyline.CoordsList.Count - 2;

			if (indx < 0 || indx >= polyline.CoordsList.Count - 1)
			{
				_Workbox.ClearEntity();
				SetProgressStatus(0, UnitsMgr.DisplayStrWithUnits(0, UnitType.Length, "f2"));
				return;
			}

			var currentCoord = currentCoords;

			var lineCoord1 = polyline.CoordsList[indx];
			var lineCoord2 = polyline.CoordsList[indx + 1];

			// The offset is taken from the cursor, not from the start point, and isRight tells the
			// dialog which side of the segment to build on.
			var offset = EVGeometricAlgor.DistancePointToLine(currentCoord, lineCoord1, lineCoord2);
			var isRight = EVGeometricAlgor.IsRight(currentCoord, lineCoord1, lineCoord2);

			_Workbox.SetOffsetDistanceLabel(offset);

			_Workbox.CalculateEntity(line, offset, isRight);
		}

		/// <summary>
		/// Tests in the XY plane whether p0 projects onto segment p1-p2; t is the projection length
		/// along the segment. For p1 (0,0), p2 (10,0) and p0 (12,5), t is 120 / 10 = 12, which
		/// exceeds 10, so the result is false. Segments shorter than 0.01 return false.
		/// </summary>
		public static bool IsWithinLineSegment(T3DVector p0, T3DVector p1, T3DVector p2)
		{
			// Vector from P1 to P2
			var v = p2 - p1;
			v.Z = 0; // Not considering Z coordinate

			// Vector from P1 to P0
			var w = p0 - p1;
			w.Z = 0; // Not considering Z coordinate

			double c1 = v.Magnitude2D();

			if (c1 < 0.01)
				return false;

			double t = T3DVector.DotProduct(w, v) / c1;

			return t >= 0.0 && t <= c1;
		}

		/// <summary>
		/// Returns the XY distance from p0 to the nearest point of segment p1-p2. For p1 (0,0), p2
		/// (10,0) and p0 (4,3), t = 40 / 10 = 4 lies inside, so the result is |4*0 - 3*10| / 10 =
		/// 3. For p0 (-2,1), t = -2 and the result is the distance to p1, about 2.24.
		/// </summary>
		public static double DistancePointToLineSegment(T3DVector p0, T3DVector p1, T3DVector p2)
		{
			// Vector from P1 to P2
			var v = p2 - p1;
			v.Z = 0; // Not considering Z coordinate

			// Vector from P1 to P0
			var w = p0 - p1;
			w.Z = 0; // Not considering Z coordinate

			double c1 = v.Magnitude2D();

			if (c1 < 0.01)
				// P1 and P2 coincide
				return w.Magnitude2D(); 

			double t = T3DVector.DotProduct(w, v) / c1;

			if (t <= 0.0)
				// P0 projects outside segment before P1
				return T3DVector.Distance2D(p0, p1); 

			if (t >= c1)
				// P0 projects outside segment after P2
				return T3DVector.Distance2D(p0, p2); 

			// P0 projects within segment
			return Math.Abs(w.X * v.Y - w.Y * v.X) / c1; 
		}
	}
}
