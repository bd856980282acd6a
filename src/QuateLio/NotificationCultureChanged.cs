using Calnoza.WinForms;

namespace QuateLio
{
    /// <summary>
    /// The notification message indicates that the culture setting
    /// has been changed in the MethodProjectMgr. Any need be that is
    /// interested in this notification must check the culture period
    /// to ensure the desired culture setting and then call the UpdateForms()
    /// method.
    /// </summary>
    public class NotificationCultureChanged : NotificationMessage
    {
    }
}
