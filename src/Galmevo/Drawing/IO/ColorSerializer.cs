/*
 * Converts a Color to a tagged string and parses it back. Serialize picks one of two layouts: a
 * named colour keeps its name, and any other colour is written as four numeric channels.
 * Deserialize reads the tag before the colon to choose the matching parser, so text written by
 * Serialize reads back with its name or channel values.
 */
using System;
using System.Drawing;

namespace Galmevo.Drawing.IO
{
    /// <summary>
    /// Provides methods for converting color objects to and from string representations.
    /// </summary>
    public static class ColorSerializer
    {
        private const string NameFormat = "NamedColor";
        private const string ArgbFormat = "ARGBColor";

        /// <summary>
        /// A colour that matches a known name but was built from channel values is not a named
        /// colour, so it takes the ARGB layout. For example, Color.FromArgb(255, 10, 20, 30) gives
        /// "ARGBColor:255,10,20,30".
        /// </summary>
        public static string Serialize(Color color)
        {
            if (color.IsNamedColor)
            {
                // Named color
                return string.Format("{0}:{1}", NameFormat, color.Name);
            }

            // ARGB color
            return string.Format("{0}:{1},{2},{3},{4}", ArgbFormat, color.A, color.R, color.G, color.B);
        }

        public static Color Deserialize(string color)
        {
            if (color == null)
                throw new ArgumentNullException();

            // The string must contain exactly one colon; "NamedColor:Red" splits into the tag and
            // the payload.
            var parts = color.Split(new[] { ':' });
            if (parts.Length != 2)
                throw new ArgumentException("Color string is not valid.");

            switch (parts[0])
            {
                case NameFormat:
                    // An unrecognised name does not throw here; Color.FromName returns a colour
                    // with that name and zero channel values.
                    return Color.FromName(parts[1]);

                case ArgbFormat:
                    var channels = parts[1].Split(new[] { ',' });
                    if (channels.Length != 4)
                        throw new ArgumentException("ARGB color is not in the correct format.");

                    // Each channel must parse into a byte, so a value such as "256" throws
                    // OverflowException and a non-number throws FormatException.
                    byte a = byte.Parse(channels[0]);
                    byte r = byte.Parse(channels[1]);
                    byte g = byte.Parse(channels[2]);
                    byte b = byte.Parse(channels[3]);

                    return Color.FromArgb(a, r, g, b);
            }

            // A tag matching neither constant falls out of the switch to this throw.
            throw new ArgumentException("Invalid color string format.");
        }
    }
}
