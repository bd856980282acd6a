using DevExpress.XtraBars;
using Galmevo.EVLibrary;

namespace Galmevo.ShotPlus
{
    /// <summary>
    /// The main window's select tool: the library's select tool whose context menu the main window
    /// extends. After the tool's own entries the main window adds its hole and polyline entries,
    /// then its recent tools, and last sets which of its entries show for the current selection.
    /// </summary>
    public class SPMainSelectTool : SelectTool
    {
        private readonly AfterPopulatePopupDelegate _AfterPopulate;
        private readonly BeforePopupDelegate _BeforePopup;
        private readonly AfterPopulatePopupDelegate _LastPopulate;

        public SPMainSelectTool(BarButtonItem button, AfterPopulatePopupDelegate afterPopulate, BeforePopupDelegate beforePopup, AfterPopulatePopupDelegate lastPopulate)
            : base(button)
        {
            _AfterPopulate = afterPopulate;
            _BeforePopup = beforePopup;
            _LastPopulate = lastPopulate;
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            base.PopulatePopupMenu(popup);
            _AfterPopulate?.Invoke(_Manager._BarManager, popup);
            _LastPopulate?.Invoke(_Manager._BarManager, popup);
            // The before-popup handler reads the items made by the after-populate handler.
            _BeforePopup?.Invoke(_Manager._BarManager, popup);
        }
    }
}
