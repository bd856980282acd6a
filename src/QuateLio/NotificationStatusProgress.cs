using System;
using Calnoza.WinForms;

namespace QuateLio
{
    /// <summary>
    /// User interface controls like user controls and progress dialogs,
    /// can recieve these events via an NotificationEventHost, first create
    /// a NotificationEventHost and then call the RegisterEvents
    /// function for the controls concerned.
    /// 
    /// NotificationEventHost mbNotificationEvents = new NotificationEventHost( this );
    /// mbNotificationEvents.RegisterEvents( m_StopControlsControl );
    /// 
    /// FO UI Progress dialogs expand on this
    /// 
    /// </summary>
    public class NotificationStatusProgress : NotificationMessage
    {
        /// <summary>
        /// Carries a progress value and status text. It supersedes earlier notifications of the
        /// same kind.
        /// </summary>
        public double _Progess;
        public string _Status;

        public NotificationStatusProgress(double progess, string status)
        {
            _Progess = progess;
            _Status = status;
            // Set so that only the latest progress state counts.
            Supercedes = true;
        }
    }
}
