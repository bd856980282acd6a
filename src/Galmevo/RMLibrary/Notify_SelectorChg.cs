/*
 * Notification carrying the selector that changed; the parameterless form, which
 * RMISSelector.Invalidate sends, leaves Selector null.
 */
using Calnoza.WinForms;

namespace Galmevo.RMLibrary
{
    public class Notify_SelectorChg : NotificationMessage
    {
        public RMISSelector Selector { get; set; }

        public Notify_SelectorChg()
        {
            Selector = null;
        }

        public Notify_SelectorChg(RMISSelector selector)
        {
            Selector = selector;
        }
    }
}
