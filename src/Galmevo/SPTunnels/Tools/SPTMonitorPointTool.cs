/*
 * Places a monitor point where the user marks, records the add as one named undo transaction, then
 * moves the mouse reference point there and redraws.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace Galmevo.SPTunnels.Tools
{
    public class SPTMonitorPointTool : Galmevo.SPCommon.SPMonitorPointTool
    {
        public SPTMonitorPointTool() : base()
        {            
        }

        public SPTMonitorPointTool(BarButtonItem button) : base(button)
        {            
        }

        public override void MarkPoint(EVLibrary.T3DVector coords)
        {            
            _Manager.EntityOwner.UndoManager.BeginTransaction(Properties.strResources.stAddMonitorPoint);

            SPCommon.SPMonitorPointClass pt = new SPCommon.SPMonitorPointClass(coords, _Manager.EntityOwner.LayerManager.LayerByID(29));
            // Only an SPTProject owner hands out the next monitor point ID; for other owners the
            // point keeps the ID its constructor gave.
            if (_Manager.EntityOwner is SPTProject) pt.ID = (_Manager.EntityOwner as SPTProject).GetNextMonitorPtID();
            _Manager.EntityOwner.AddEntity(pt, false);
            // Marked before the commit, so undoing this transaction removes the point.
            _Manager.EntityOwner.UndoManager.MarkForAddUndo(pt);
            _Manager.EntityOwner.UndoManager.CommitTransaction();

            _Manager.EditView.SetMouseRefPoint(coords);
            _Manager.EntityOwner.RefreshViews();
        }
    }
}
