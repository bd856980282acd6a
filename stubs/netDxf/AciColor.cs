// Stand-in for netDxf's AciColor (netDxf is not served): an AutoCAD Color Index (group code 62)
// with an optional true colour (group code 420), and the standard index-to-RGB palette.
using System;
using System.Drawing;

namespace netDxf
{
    public class AciColor
    {
        private short _Index;
        private byte _R, _G, _B;

        private static readonly byte[][] _IndexRgb = BuildPalette();

        /// <summary>RGB of each index 0..255: 1-9 the named colours, 10-249 hue/value/saturation steps, 250-255 greys.</summary>
        public static byte[][] IndexRgb => _IndexRgb;

        /// <summary>Colour taken from the entity's layer (index 256).</summary>
        public static AciColor ByLayer => new AciColor { _Index = 256 };

        private AciColor()
        {
        }

        public AciColor(short index)
        {
            Index = index;
        }

        /// <summary>A true colour; Index holds the nearest palette entry.</summary>
        public AciColor(Color color)
        {
            _R = color.R;
            _G = color.G;
            _B = color.B;
            UseTrueColor = true;
            _Index = NearestIndex(color.R, color.G, color.B);
        }

        public bool UseTrueColor { get; private set; }

        public short Index
        {
            get { return _Index; }
            // Any short is kept here, but only 0..255 update the RGB bytes, so 256 or a negative
            // index keeps the previous RGB; netDxf's AciColor rejects indexes outside 1..255 with
            // ArgumentOutOfRangeException.
            set
            {
                _Index = value;
                UseTrueColor = false;
                if (value >= 0 && value <= 255)
                {
                    _R = _IndexRgb[value][0];
                    _G = _IndexRgb[value][1];
                    _B = _IndexRgb[value][2];
                }
            }
        }

        /// <summary>ByLayer and ByBlock colours give white.</summary>
        public Color ToColor()
        {
            if (!UseTrueColor && (_Index < 1 || _Index > 255))
                return Color.White;
            return Color.FromArgb(_R, _G, _B);
        }

        internal int TrueColorValue => (_R << 16) | (_G << 8) | _B;

        internal static AciColor FromTrueColorValue(int value)
        {
            return new AciColor(Color.FromArgb((value >> 16) & 0xFF, (value >> 8) & 0xFF, value & 0xFF));
        }

        internal static AciColor FromIndexValue(short index)
        {
            var c = new AciColor();
            c.Index = index;
            return c;
        }

        private static short NearestIndex(byte r, byte g, byte b)
        {
            short best = 7;
            int bestDist = int.MaxValue;
            for (short i = 1; i <= 255; i++)
            {
                int dr = _IndexRgb[i][0] - r, dg = _IndexRgb[i][1] - g, db = _IndexRgb[i][2] - b;
                int d = dr * dr + dg * dg + db * db;
                if (d < bestDist)
                {
                    bestDist = d;
                    best = i;
                }
            }
            return best;
        }

        private static byte[][] BuildPalette()
        {
            var p = new byte[256][];
            p[0] = new byte[] { 0, 0, 0 };
            p[1] = new byte[] { 255, 0, 0 };
            p[2] = new byte[] { 255, 255, 0 };
            p[3] = new byte[] { 0, 255, 0 };
            p[4] = new byte[] { 0, 255, 255 };
            p[5] = new byte[] { 0, 0, 255 };
            p[6] = new byte[] { 255, 0, 255 };
            p[7] = new byte[] { 255, 255, 255 };
            p[8] = new byte[] { 128, 128, 128 };
            p[9] = new byte[] { 192, 192, 192 };
            double[] values = { 255, 165, 127, 76, 38 };
            for (int i = 10; i < 250; i++)
            {
                double hue = (i / 10 - 1) * 15.0;
                double v = values[(i % 10) / 2];
                double min = (i % 2 == 0) ? 0 : v * 0.5;
                int sector = (int)(hue / 60) % 6;
                double frac = (hue - sector * 60) / 60;
                double up = min + (v - min) * frac, down = v - (v - min) * frac;
                double r, g, b;
                switch (sector)
                {
                    case 0: r = v; g = up; b = min; break;
                    case 1: r = down; g = v; b = min; break;
                    case 2: r = min; g = v; b = up; break;
                    case 3: r = min; g = down; b = v; break;
                    case 4: r = up; g = min; b = v; break;
                    default: r = v; g = min; b = down; break;
                }
                p[i] = new[] { (byte)Math.Floor(r), (byte)Math.Floor(g), (byte)Math.Floor(b) };
            }
            byte[] greys = { 51, 91, 132, 173, 214, 255 };
            for (int i = 0; i < 6; i++)
                p[250 + i] = new[] { greys[i], greys[i], greys[i] };
            return p;
        }
    }
}
