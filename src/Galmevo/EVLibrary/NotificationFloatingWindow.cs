using Calnoza.WinForms;

namespace Galmevo.EVLibrary
{
    /// <summary>A floating window was added or closed: the main window rebuilds its window list.</summary>
    public class NotificationFloatingWindow : NotificationMessage
    {
    }
}
