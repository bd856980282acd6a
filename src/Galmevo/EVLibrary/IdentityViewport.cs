/*
 * Base print viewport that maps world coordinates to page points by rounding X and Y, with print
 * scale and user scale of 1 and no Z rotation. It holds the print state that subclasses reuse or
 * override: the black-and-white flag, the layer-colour flag and the print font.
 */
using System;
using System.Drawing;

using DevExpress.XtraPrinting;

using QuateLio;
using Galmevo.WinForms;

namespace Galmevo.EVLibrary
{
    public class IdentityViewport : IDisposable, IScalePrintViewport
    {
        protected bool _BlackAndWhite;
        protected Font _SaveTextPrintFont;
        protected bool _UseLayerColor = true;
        protected Font _PrintFont = new Font("Tahoma", 8);

        public IdentityViewport() : base() { }

        public virtual Point WorldToRect(T3DVector coords, Rectangle rect)
        {
            // The rect argument is ignored and Z is dropped, so (12.6, 3.4) maps to (13, 3).
            return new Point(Convert.ToInt32(coords.X), Convert.ToInt32(coords.Y));
        }

        public virtual Font TextPrintFont { get { return _PrintFont; } set { _PrintFont = value; } }

        public virtual void SetPrintScale(double printScale, Size paperSize)
        {
        }

        public virtual double UserScale { get { return 1; } }

        public virtual double PrintScale { get { return 1; } }

        public virtual double ZRotateAngle { get { return (0); } }

        public virtual bool BlackAndWhite { get { return (_BlackAndWhite); } set { _BlackAndWhite = value; } }

        public virtual bool UseLayerColor { get { return (_UseLayerColor); } set { _UseLayerColor = value; } }

        public virtual Color CheckPrintColor(Color color)
        {
            // In black-and-white mode every colour is passed through ColorToGray.
            return (BlackAndWhite ? QuateLio.Utilities.ColorToGray(color) : color);
        }

        public void SetPrintRegion(Rectangle screenRect, Rectangle marginBounds, double pageHeightmm)
        {
        }

        public void SaveTextPrintFont()
        {
            // Stores only the font reference; RestoreTextPrintFont puts that same instance back,
            // so Save must run before a temporary font is swapped in.
            _SaveTextPrintFont = _PrintFont;
        }

        public void RestoreTextPrintFont()
        {
            _PrintFont = _SaveTextPrintFont;
        }

        public void Dispose()
        {
            // Disposes whichever font is current in _PrintFont at the time of the call.
            _PrintFont.Dispose();
        }
    }
}
