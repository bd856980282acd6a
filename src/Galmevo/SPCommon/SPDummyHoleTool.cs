/*
 * Places SPConnectionPoint entities on layer 91 where the user presses the left button in the edit
 * view, one undo transaction per point. A left mouse-down turns the screen position into world
 * coordinates, gives them to SnapToTarget and then to MarkPoint. MarkPoint adds the point, records
 * the undo entry, moves the mouse reference point and refreshes the views. MouseStill also calls
 * SnapToTarget, while move, up and click events do nothing. PopulatePopupMenu builds the
 * right-click menu, and BeforePopup sets the tick of its coordinates check item.
 */
using DevExpress.XtraBars;
using Galmevo.EVLibrary;
using QuateLio;
using Galmevo.SPCommon.Properties;
using System.Windows.Forms;

namespace Galmevo.SPCommon
    {
    public class SPDummyHoleTool : BaseTool
        {
        public SPDummyHoleTool()
            {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stDummyHoleTool;
            _ToolHint = StrResources.stDummyHoleToolHint;
            }

        public SPDummyHoleTool(DevExpress.XtraBars.BarButtonItem button)
            : base(button)
            {
            _ToolType = ToolMode.Design;
            _ToolName = StrResources.stDummyHoleTool;
            _ToolHint = StrResources.stDummyHoleToolHint;
            }

        public override Cursor Cursor
            {
            get
                {
                // A new Cursor is built from the embedded resource bytes every time this property
                // is read.
                System.IO.Stream cursorStream = new System.IO.MemoryStream(Properties.Resources.DummyHoleTool);
                return new Cursor(cursorStream);
                }
            }

        public override void PopulatePopupMenu(PopupMenu popup)
            {
            // Clearing first means repeated calls rebuild the menu instead of appending duplicate
            // items.
            popup.ClearLinks();
            BarItem mnu = new BarButtonItem(_Manager._BarManager, StrResources.stCloseTool);
            mnu.ItemClick += new ItemClickEventHandler(mnuClose_Click);
            popup.AddItem(mnu);

            // The check item is kept in _mnuCoords so BeforePopup can set its tick. BeforePopup
            // therefore needs this method to have run first.
            _mnuCoords = new DevExpress.XtraBars.BarCheckItem(_Manager._BarManager, false);
            _mnuCoords.Caption = StrResources.stCoordsBox;
            _mnuCoords.ItemClick += new ItemClickEventHandler(mnuCoords_Click);
            popup.AddItem(_mnuCoords);

            SafeAddPopupItem(popup, "mnuViewSetBlastOrientation");
            SafeAddPopupItem(popup, "mnuViewResetOrientation", "mnuViewBlastView");

            // This last item gets no click handler here.
            mnu = new BarButtonItem(_Manager._BarManager, StrResources.stCloseMenu);
            popup.AddItem(mnu);
            }

        public override void BeforePopup(PopupMenu menu)
            {
            _mnuCoords.Checked = _Manager.ShowCoordinates;
            }

        public override void MouseDown(MouseEventArgs e)
            {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                // ScreenToWorld writes into the vector passed in. That same vector is then given
                // to SnapToTarget before MarkPoint stores it.
                T3DVector worldCoords = new T3DVector();
                _Manager.EditView.ScreenToWorld(e.Location.X, e.Location.Y, worldCoords);
                SnapToTarget(e.Location, worldCoords);
                MarkPoint(worldCoords);
                }
            }

        public override void MouseStill(MouseEventArgs e)
            {
            // Returns before the base handler while there is no manager, edit view or entity owner
            // to work with.
            if ((_Manager == null) || (_Manager.EditView == null) || (_Manager.EntityOwner == null))
                {
                return;
                }

            base.MouseStill(e);

            SnapToTarget(e.Location);
            }

        /// <summary>
        /// These empty overrides keep the base class handlers for move, up and click from running,
        /// so only MouseDown places points.
        /// </summary>
        public override void MouseMove(MouseEventArgs e)
            {
            }

        public override void MouseUp(MouseEventArgs e)
            {
            }

        public override void MouseClick(MouseEventArgs e)
            {
            }

        public override void OnClick()
            {
            // Makes layer 91 visible when the tool is picked. This is the same layer MarkPoint
            // adds points to.
            EnsureLayerVisible(91, true);
            }

        public override void MarkPoint(T3DVector coords)
            {
            // AddEntity and MarkForAddUndo both sit between BeginTransaction and
            // CommitTransaction, so the new point is recorded under the stAddDummyHole
            // transaction.
            _Manager.EntityOwner.UndoManager.BeginTransaction(StrResources.stAddDummyHole);
            SPConnectionPoint connectionPoint = new SPConnectionPoint(coords, _Manager.EntityOwner.LayerManager.LayerByID(91));
            _Manager.EntityOwner.AddEntity(connectionPoint, false);
            _Manager.EntityOwner.UndoManager.MarkForAddUndo(connectionPoint);
            _Manager.EntityOwner.UndoManager.CommitTransaction();
            // After the commit, the placed world point becomes the edit view's mouse reference
            // point, and then the views are refreshed.
            _Manager.EditView.SetMouseRefPoint(coords);
            _Manager.EntityOwner.RefreshViews(false);
            }
        }
    }
