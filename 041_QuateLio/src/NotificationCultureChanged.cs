/*
 * A notification type that carries no data of its own.
 */
using Calnoza.Utils;
using Calnoza.WinForms;

namespace QuateLio
{
  public class NotificationCultureChanged : NotificationMessage
  {
    public NotificationCultureChanged() : base()
    {
    }
  }
}
