/*
 * Places a monitor point where the user left-clicks in the edit view. MouseDown converts the click
 * from screen to world coordinates, passes them through SnapToTarget, and hands them to MarkPoint,
 * which adds the point on layer 29 inside one undo transaction. MouseStill only updates snapping
 * while the mouse rests. The right-click menu offers close, a coordinates toggle and
 * view-orientation items, and BeforePopup syncs the toggle with the manager's setting before it is
 * shown.
 */
using DevExpress.XtraBars;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon
{
	public class SPMonitorPointTool : BaseTool
	{
		public SPMonitorPointTool()
		{
			_ToolType = ToolMode.Design;
			_ToolName = StrResources.stMonitorPointTool;
			_ToolHint = StrResources.stMonitorPointToolHint;
		}

		public SPMonitorPointTool(BarButtonItem button)
			: base(button)
		{
			_ToolType = ToolMode.Design;
			_ToolName = StrResources.stMonitorPointTool;
			_ToolHint = StrResources.stMonitorPointToolHint;
		}

		public override System.Windows.Forms.Cursor Cursor
		{
			// Each read builds a new stream and a new Cursor from the embedded MonitorTool
			// resource bytes, so every caller gets a fresh cursor object.
			get
			{
				var cursorStream = new System.IO.MemoryStream(Properties.Resources.MonitorTool);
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

			SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
			SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");

			item = new BarButtonItem(_Manager._BarManager, StrResources.stCloseMenu);
			popup.AddItem(item);
		}

		public override void BeforePopup(PopupMenu menu)
		{
			// _mnuCoords is only created in PopulatePopupMenu, so this relies on the menu having
			// been populated before it pops up.
			_mnuCoords.Checked = _Manager.ShowCoordinates;
		}

		public override void MouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				var coords = new T3DVector();
				_Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, coords);
				SnapToTarget(e.Location, coords);
				MarkPoint(coords);
			}
		}
		public override void MouseStill(System.Windows.Forms.MouseEventArgs e)
		{
			// MouseStill can arrive before the manager, view or owning document exists, so it does
			// nothing until all three are set.
			if (_Manager == null || _Manager.EditView == null || _Manager.EntityOwner == null)
				return;
			base.MouseStill(e);

			SnapToTarget(e.Location);
		}
		public override void MouseMove(System.Windows.Forms.MouseEventArgs e)
		{
		}

		public override void MouseUp(System.Windows.Forms.MouseEventArgs e)
		{
		}

		public override void MouseClick(System.Windows.Forms.MouseEventArgs e)
		{
		}

		public override void OnClick()
		{
			// Activating the tool makes layer 29 visible, which is the layer MarkPoint puts new
			// points on, so placed points show up.
			EnsureLayerVisible(29, true);
		}

		public override void MarkPoint(T3DVector coords)
		{
			// Creation, adding and undo marking sit in one transaction, so a single undo removes
			// the whole point.
			_Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stAddMonitorPoint);
			var point = new SPMonitorPointClass(coords, _Manager.EntityOwner.LayerManager.LayerByID(29));
			if (_Manager.EntityOwner is SPBlast)
			{
				// Only an SPBlast owner hands out the next monitor-point ID; for other owners the
				// point keeps the ID its constructor gave it.
				point.ID = (_Manager.EntityOwner as SPBlast).GetNextMonitorPtID();
			}
			_Manager.EntityOwner.AddEntity(point, false);
			_Manager.EntityOwner.UndoManager.MarkForAddUndo(point);
			_Manager.EntityOwner.UndoManager.CommitTransaction();
			// The placed location becomes the view's mouse reference point before the views are
			// redrawn.
			_Manager.EditView.SetMouseRefPoint(coords);
			_Manager.EntityOwner.RefreshViews(false);
		}
	}
}
