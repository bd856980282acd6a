/*
 * Empty NotificationMessage subclass; only its type distinguishes this notification from others.
 */
namespace Calnoza.WinForms {
  public class NotifyPreferencesUpdated : NotificationMessage {
    public NotifyPreferencesUpdated() {
    }
  }
}
