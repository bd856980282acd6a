/*
 * Extends the selection tool with an optional extra right-click menu entry. The entry's click
 * behaviour is supplied from outside through a settable handler.
 */
using Galmevo.EVLibrary;
using DevExpress.XtraBars;
using Galmevo.SPTunnels.Properties;

namespace Galmevo.SPTunnels.Tools
{
    class OverviewSelectTool : SelectTool
    {
        private ItemClickEventHandler _UseSelectedAsTunnelLineHandler = null;

        public OverviewSelectTool() : base()
        {
        }

        public OverviewSelectTool(BarButtonItem button)
            : base(button)
        {
        }

        public ItemClickEventHandler UseSelectedAsTunnelLineHandler
        {
            get {return _UseSelectedAsTunnelLineHandler; }
            set {_UseSelectedAsTunnelLineHandler = value;}
        }

        public override void PopulatePopupMenu(PopupMenu popup)
        {
            base.PopulatePopupMenu(popup);

            // The entry is added only when a handler has been assigned. It appears after the base
            // items because the base menu is built first.
            if (_UseSelectedAsTunnelLineHandler != null)
            {
                BarItem menuItem = new BarButtonItem(_Manager._BarManager, strResources.stUseSelectedAsTunnelLine);
                menuItem.ItemClick += _UseSelectedAsTunnelLineHandler;
                popup.AddItem(menuItem);
            }
        }
    }
}
