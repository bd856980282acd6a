/*
 * Sets up the design-mode select tool for merge zones, taking its name and hint from the string
 * resources and enabling its right-click menu items by the current owner and selection. Both
 * constructors set the same three fields, and the second passes the toolbar button on to the
 * SelectTool base. The lock and unlock handlers act only when the manager's owner is a
 * MergeZoneEntityOwner.
 */
using DevExpress.XtraBars;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.MergeZone {
  internal class SPMergeZoneSelectTool : SelectTool {

    /// <summary>
    /// Null when the owner is not a MergeZoneEntityOwner.
    /// </summary>
    private MergeZoneEntityOwner _EntityOwner {
      get {
        return _Manager.EntityOwner as MergeZoneEntityOwner;
      }
    }

    public SPMergeZoneSelectTool() {
      _ToolType = ToolMode.Design;
      _ToolName = StrResources.stMergeZoneSelectTool;
      _ToolHint = StrResources.stMergeZoneSelectToolHint;
    }

    public SPMergeZoneSelectTool(BarButtonItem button) : base(button) {
      _ToolType = ToolMode.Design;
      _ToolName = StrResources.stMergeZoneSelectTool;
      _ToolHint = StrResources.stMergeZoneSelectToolHint;
    }

    /// <summary>
    /// Edit, delete, lock and unlock need a selection. The select commands need only an owner.
    /// </summary>
    public override void BeforePopup(PopupMenu menu) {
      // For example, with an owner and nothing selected, only the five select commands are
      // enabled; with no owner, every item is disabled.
      _biEdit.Enabled = _Manager.EntityOwner != null && _Manager.EntityOwner.SelectionCount > 0;
      _biDelete.Enabled = _Manager.EntityOwner != null && _Manager.EntityOwner.SelectionCount > 0;
      _biLock.Enabled = _Manager.EntityOwner != null && _Manager.EntityOwner.SelectionCount > 0;
      _biUnLock.Enabled = _Manager.EntityOwner != null && _Manager.EntityOwner.SelectionCount > 0;
      _biSelectAll.Enabled = _Manager.EntityOwner != null;
      _biSelectInvert.Enabled = _Manager.EntityOwner != null;
      _biSelectNone.Enabled = _Manager.EntityOwner != null;
      _biSelectExact.Enabled = _Manager.EntityOwner != null;
      _biSelectLike.Enabled = _Manager.EntityOwner != null;
    }

    /// <summary>
    /// Returns without a message when the owner is of another type.
    /// </summary>
    private void mnuLockHoles_Click(object sender, System.EventArgs e) {
      if (_EntityOwner == null) {
        return;
      }

      // SetLockSelected only invalidates, so views are refreshed here as well.
      _EntityOwner.SetLockSelected(true);
      // _Manager.EntityOwner is the same object that _EntityOwner casts, so the refresh reaches
      // the merge-zone owner's views.
      _Manager.EntityOwner.RefreshViews();
    }

    private void mnuUnlockHoles_Click(object sender, System.EventArgs e) {
      if (_EntityOwner == null) {
        return;
      }


      // Unlocks the selection and then refreshes in the same way as the lock handler.
      _EntityOwner.SetLockSelected(false);
      _Manager.EntityOwner.RefreshViews();
    }

  }
}
