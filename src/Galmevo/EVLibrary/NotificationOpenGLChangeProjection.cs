using Calnoza.WinForms;

namespace Galmevo.EVLibrary
{
    /// <summary>Posted by a 3D view when its projection changed, so that views synchronised with it follow.</summary>
    public class NotificationOpenGLChangeProjection : NotificationMessage
    {
        public readonly EVOpenGLControl _glControl;

        public NotificationOpenGLChangeProjection(EVOpenGLControl glControl)
            : base()
        {
            _glControl = glControl;
        }
    }
}
