/*
 * Lets the user place a single reference point. A left click converts the cursor to world
 * coordinates, and MarkPoint adds a reference point on the Reference layer as one undoable step.
 * The tool then closes itself.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Calnoza.WinForms;
using Galmevo.EVLibrary;
using QuateLio;
using QuateLio;
using Galmevo.WinForms;
using OpenTK.Graphics.OpenGL;
using C5;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Galmevo.SPCommon;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Tools
{
	public class ReferencePointTool : BaseTool
	{
		public ReferencePointTool()
			: base()
		{
			this._ToolType = ToolMode.Design;
			this._ToolName = StrResources.stReferencePointTool;
			this._ToolHint = StrResources.stReferencePointToolHint;
		}

		public ReferencePointTool(BarButtonItem button)
			: base(button)
		{
			this._ToolType = ToolMode.Design;
			this._ToolName = StrResources.stReferencePointTool;
			this._ToolHint = StrResources.stReferencePointToolHint;
		}

		public override Cursor Cursor
		{
			get
			{
				// A new cursor is built from the embedded resource bytes on every read of this
				// property.
				Stream s = new MemoryStream(Properties.Resources.PointTool);
				return new Cursor(s);
			}
		}

		public override void PopulatePopupMenu(PopupMenu popup)
		{
			popup.ClearLinks();

			BarButtonItem mnuItem = new BarButtonItem(this._Manager._BarManager, StrResources.stCloseTool);
			mnuItem.ItemClick += new ItemClickEventHandler(mnuClose_Click);
			popup.AddItem(mnuItem);

			// The coordinates check item is recreated with the menu; BeforePopup reads it, so the
			// menu must be built before BeforePopup runs.
			_mnuCoords = new BarCheckItem(_Manager._BarManager,false);
			_mnuCoords.Caption = StrResources.stCoordsBox;
			_mnuCoords.ItemClick += new ItemClickEventHandler(mnuCoords_Click);
			popup.AddItem(_mnuCoords);
			SafeAddPopupItem(popup,"mnuViewSetBlastOrientation");
			SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");

			mnuItem = new BarButtonItem(this._Manager._BarManager, StrResources.stCloseMenu);
			popup.AddItem(mnuItem);
		}

		public override void BeforePopup(PopupMenu menu)
		{
			_mnuCoords.Checked = _Manager.ShowCoordinates;
		}

		public override void MouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				T3DVector coords = new T3DVector();
				this._Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, coords);
				MarkPoint(coords);
				// Closing right after the first point makes the tool one-shot.
				_Manager.CloseTool(this);
				this._Manager.EditView.RefreshViewImmediate(null);
			}
		}

		/// <summary>
		/// These handlers do nothing, replacing any base handling for hovering, moving, releasing
		/// and clicking.
		/// </summary>
		public override void MouseStill(MouseEventArgs e)
		{
		}

		public override void MouseMove(MouseEventArgs e){}
		public override void MouseUp(MouseEventArgs e) { }
		public override void MouseClick(MouseEventArgs e) { }
		public override void OnClick() { }

		public override void MarkPoint(T3DVector coords)
		{
			// The point's layer is made visible so the new point shows, and the add is wrapped in
			// a transaction so undo removes it in one step.
			SPCommon.Classes.ReferencePointClass rp = new Classes.ReferencePointClass(coords, this._Manager.EntityOwner.LayerManager.LayerByID((int)Layers.Reference));
			rp.Layer.Visible = true;
			_Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stAddReferencePoint);
			_Manager.EntityOwner.AddEntity(rp, false);
			_Manager.EntityOwner.UndoManager.MarkForAddUndo(rp);
			_Manager.EntityOwner.UndoManager.CommitTransaction();
			_Manager.EntityOwner.RefreshViews();
		}
	}
}
