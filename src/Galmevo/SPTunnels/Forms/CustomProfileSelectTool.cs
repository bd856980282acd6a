/*
 * Extends a select tool so its popup menu, after the base entries, offers one extra button that
 * runs a caller-assigned click handler; the handler must be set before the menu is populated.
 */
using DevExpress.XtraBars;
using Galmevo.EVLibrary;

namespace Galmevo.SPTunnels.Forms
{
    internal class CustomProfileSelectTool : SelectTool
    {
        private ItemClickEventHandler _UseSelectedHandler;

        public CustomProfileSelectTool ()
        :base()
        {
        }

        public CustomProfileSelectTool (BarButtonItem button)
            :base(button)
        {
        }

        public ItemClickEventHandler UseSelectedAsTunnelLineHandler
        {
            set { _UseSelectedHandler = value; }
            get { return _UseSelectedHandler; }
        }

        public override void PopulatePopupMenu (PopupMenu popup)
        {
            base.PopulatePopupMenu(popup);

            // With no handler assigned, the popup keeps only the base entries.
            if (_UseSelectedHandler != null)
            {
                BarItem bi = new BarButtonItem(_Manager._BarManager, Galmevo.SPTunnels.Properties.strResources.stConvertPolylineToProfile);
                bi.ItemClick += _UseSelectedHandler;
                popup.AddItem(bi);
            }
        }
    }
}
