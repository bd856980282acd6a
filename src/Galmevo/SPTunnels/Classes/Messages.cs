#region Using directives

using System;
using Calnoza.WinForms;

#endregion

namespace Galmevo.SPTunnels.Classes
{
    /// <summary>
    /// Void calc has changed, so inform anybody who cares.
    /// </summary>
    public class NotificationVoidCalcChanged : NotificationMessage
    {
    }

    /// <summary>
    /// Notification message indicating visualisation of events must take place (e.g. overbreak movements).
    /// Similar to SPCommon.NotificationVisualiseEvent, but should be caught by different forms.
    /// </summary>
    public class NotificationBreakoutVisualiseEvent : SPCommon.NotificationVisualiseEvent
    {
        /// <summary>
        /// Parameterless form, needed for the base class's default construction.
        /// </summary>
        public NotificationBreakoutVisualiseEvent()
        {
        }

        public NotificationBreakoutVisualiseEvent(double nominalTime)
            : base(nominalTime)
        {
        }
    }

    /// <summary>
    /// A blast had been renamed by the project manager.
    /// </summary>
    public class NotificationBlastRenamed : NotificationMessage
    {
        /// <summary>
        /// The renamed blast. It is null when the parameterless constructor is used.
        /// </summary>
        public SPTBlast Blast;

        public NotificationBlastRenamed()
        {
        }

        public NotificationBlastRenamed(SPTBlast blast)
        {
            Blast = blast;
        }
    }

    /// <summary>
    /// End Plane variable had changed.
    /// </summary>
    public class NotificationEndPlaneChanged : NotificationMessage
    {
    }

    /// <summary>
    /// The ProjectManager data has changed.
    /// </summary>
    public class NotificationUpdateProjectManager : NotificationMessage
    {
    }

    /// <summary>
    /// The blast tunnel profile has changed.
    /// </summary>
    public class NotificationProfileChanged : NotificationMessage
    {
    }

    /// <summary>
    /// Inform that the visibility of the project has changed
    /// </summary>
    public class NotifyProjectVisibilityChanged : NotificationMessage
    {
        /// <summary>
        /// Defaults to visible when it is built without an argument.
        /// </summary>
        public bool Visible = true;

        public NotifyProjectVisibilityChanged()
        {
        }

        public NotifyProjectVisibilityChanged(bool visible)
        {
            Visible = visible;
        }
    }

}
