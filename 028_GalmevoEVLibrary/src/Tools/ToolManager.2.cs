using Calnoza.WinForms;

namespace Galmevo.EVLibrary
{
    public partial class ToolManager : INotifyObserver
    {
        /// <summary>Passes a notification on to the running tool when that tool observes notifications.</summary>
        public void Notification(NotificationMessage anObject)
        {
            (ActiveTool as INotifyObserver)?.Notification(anObject);
        }
    }
}
