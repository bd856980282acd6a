/*
 * Lets the main window treat the timing window as a floating window, captioned by its title and
 * its blast, with no images, closed directly.
 */
using System.Drawing;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Forms
{
    /// <summary>The timing window as one of the main window's floating windows.</summary>
    public partial class frmTimingCalculation : IFloatingWindow
    {
        public string Caption { get { return Text; } }

        /// <summary>
        /// Empty rather than null while no blast is set.
        /// </summary>
        public string SubCaption { get { return _DataOwner != null ? _DataOwner.ToString() : string.Empty; } }

        public Bitmap SmallImage { get { return null; } }

        public Bitmap LargeImage { get { return null; } }

        public void ForceClose()
        {
            Close();
        }
    }
}
