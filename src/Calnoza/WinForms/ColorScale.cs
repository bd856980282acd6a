using System;
using System.Linq;
using System.Drawing;

namespace Calnoza.WinForms
{
    /// <summary>
    /// Maps values onto a min, mid and max colour scale using only the hue of each end colour. The
    /// field initialisers are always replaced by the constructor.
    /// </summary>
    public class ColorScale
    {
        private readonly Color _MinColor = Color.Red;
        private readonly Color _MidColor = Color.Yellow;
        private readonly Color _MaxColor = Color.Blue;

        public ColorScale(Color minColor, Color midColor, Color maxColor)
        {
            _MinColor = minColor;
            _MidColor = midColor;
            _MaxColor = maxColor;
        }

        /// <summary>
        /// Values below midValue use the min to mid band, everything else uses mid to max. Equal
        /// bounds divide by zero and give infinity or NaN.
        /// </summary>
        public Color ClippedColorInRange(double val, double minValue, double midValue, double maxValue)
        {
            if (val < midValue)
            {
                return ClippedColorInRange((val - minValue) / (midValue - minValue), _MinColor, _MidColor);
            }
            return ClippedColorInRange((val - midValue) / (maxValue - midValue), _MidColor, _MaxColor);
        }

        /// <summary>
        /// val is a 0..1 fraction, and it is clipped to 0..1 and interpolated between the two hues. For
        /// example, yellow (hue 60) to blue (hue 240) gives a hue range of 60..240 degrees, used with
        /// full saturation and brightness. A NaN val passes through both Math.Max
        /// and Math.Min unchanged.
        /// </summary>
        public Color ClippedColorInRange(double val, Color minColor, Color maxColor)
        {
            // Clip out-of-range values to the min and max scales
            val = Math.Max(val, 0.0);
            val = Math.Min(val, 1.0);

            val = minColor.GetHue() + val * (maxColor.GetHue() - minColor.GetHue());

            return ColorFromHSV(val, 1.0, 1.0);
        }

        /// <summary>
        /// Standard HSV to RGB conversion, with hue in degrees and saturation and value in 0..1.
        /// For example, hue 60 gives hi=1 and f=0, so the result is (255,255,0), which is yellow.
        /// </summary>
        public static Color ColorFromHSV(double hue, double saturation, double value)
        {
            int hi = Convert.ToInt32(Math.Floor(hue / 60)) % 6;
            double f = hue / 60 - Math.Floor(hue / 60);

            value *= 255;
            int v = Convert.ToInt32(value);
            int p = Convert.ToInt32(value * (1 - saturation));
            int q = Convert.ToInt32(value * (1 - f * saturation));
            int t = Convert.ToInt32(value * (1 - (1 - f) * saturation));

            if (hi == 0)
                return Color.FromArgb(255, v, t, p);
            else if (hi == 1)
                return Color.FromArgb(255, q, v, p);
            else if (hi == 2)
                return Color.FromArgb(255, p, v, t);
            else if (hi == 3)
                return Color.FromArgb(255, p, q, v);
            else if (hi == 4)
                return Color.FromArgb(255, t, p, v);
            else
                return Color.FromArgb(255, v, p, q);
        }
    }
}
