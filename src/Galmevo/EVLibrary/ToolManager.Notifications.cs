using Calnoza.WinForms;

namespace Galmevo.EVLibrary
{
    public partial class ToolManager : INotifyObserver
    {
        /// <summary>Passes a notification on to the running tool when that tool observes notifications, and a refresh of the tools' owner to the current tool.</summary>
        public void Notification(NotificationMessage anObject)
        {
            (ActiveTool as INotifyObserver)?.Notification(anObject);
            if (anObject is NotifyOwnerRefreshed refreshed && refreshed.Owner == EntityOwner)
                CurrentTool?.NotifyOwnerRefreshed();
        }
    }
}
