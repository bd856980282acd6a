using Calnoza.WinForms;

namespace Galmevo.EVLibrary
{
    /// <summary>Posted when the project's data changed as a whole (e.g. after an import or a cloud update), so that windows showing it refresh.</summary>
    public class NotificationProjectChanged : NotificationMessage
    {
        public NotificationProjectChanged()
            : this(false)
        {
        }

        /// <param name="imported">True when the change came from reading data in.</param>
        public NotificationProjectChanged(bool imported)
            : base()
        {
            Imported = imported;
        }

        public bool Imported { get; }
    }
}
