using System.Drawing;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// A window that floats beside the main form: listed by its caption and images, and closed
    /// by its owner when the owner closes.
    /// </summary>
    public interface IFloatingWindow
    {
        string Caption { get; }
        string SubCaption { get; }
        Bitmap SmallImage { get; }
        Bitmap LargeImage { get; }

        /// <summary>Closes the window even where it would only hide itself.</summary>
        void ForceClose();
    }
}
