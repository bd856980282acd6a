using DevExpress.XtraBars;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Fragmentation
{
    /// <summary>
    /// The select tool of the fragmentation map. The map only shows results, so its entities are
    /// picked and selected but not edited, deleted or locked from the tool's menu.
    /// </summary>
    internal class FragmentationMapSelectTool : SelectTool
    {
        public FragmentationMapSelectTool(BarButtonItem button) : base(button)
        {
            AllowEdits = false;
        }

        public override void BeforePopup(PopupMenu menu)
        {
            base.BeforePopup(menu);
            _biEdit.Enabled = false;
            _biDelete.Enabled = false;
            _biLock.Enabled = false;
            _biUnLock.Enabled = false;
        }
    }
}
