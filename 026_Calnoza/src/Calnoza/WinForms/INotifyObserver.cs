/*
 * Observer contract: implementers receive each NotificationMessage through Notification.
 */
namespace Calnoza.WinForms {
	public interface INotifyObserver {
		void Notification(NotificationMessage anObject);
	}
}
