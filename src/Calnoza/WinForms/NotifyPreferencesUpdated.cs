/*
 * An empty NotificationMessage subclass; its type alone identifies the message.
 */
namespace Calnoza.WinForms
{
	public class NotifyPreferencesUpdated : NotificationMessage
	{
		public NotifyPreferencesUpdated()
		{}
	}
}
