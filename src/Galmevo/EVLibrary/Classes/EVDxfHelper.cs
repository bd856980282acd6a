using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Xml;
using QuateLio;

namespace Galmevo.EVLibrary.Classes
{
    /// <summary>
    /// DXF text helpers shared by the readers and writers: group output, the AutoCAD colour
    /// index (ACI) table and the nearest index to a colour, layer names, the arbitrary axis
    /// algorithm of object coordinate systems, and the entities the library writes itself.
    /// </summary>
    public static class EVDxfHelper
    {
        /// <summary>The layer weight a DXF layer gets when its table gives none (the library's 1).</summary>
        public const int DEF_LAYER_LINE_WEIGHT = 1;

        /// <summary>Colour index meaning "by layer".</summary>
        private const int BYLAYER = 256;

        /// <summary>Colours given in turn to the layers an import creates.</summary>
        public static readonly Color[] LAYER_COLORS =
        {
            Color.Red, Color.Yellow, Color.Lime, Color.Cyan, Color.Blue, Color.Magenta,
            Color.Orange, Color.DarkGreen, Color.Purple, Color.Brown, Color.SteelBlue, Color.Olive
        };

        /// <summary>The 256 colours of the AutoCAD colour index; built by Initialise.</summary>
        public static Color[] ACI { get; private set; } = BuildAci();

        /// <summary>A layer's line style, colour and weight as read from a DXF layer table.</summary>
        public class DXFLayerDef
        {
            public BaseLayer.LayerLineStyle LineStyle { get; }
            public Color Color { get; }
            public int LineWeight { get; }

            public DXFLayerDef(BaseLayer.LayerLineStyle lineStyle, Color color, int lineWeight = DEF_LAYER_LINE_WEIGHT)
            {
                LineStyle = lineStyle;
                Color = color;
                LineWeight = lineWeight;
            }
        }

        /// <summary>Makes the colour table ready before a file is read or written.</summary>
        public static void Initialise()
        {
            if (ACI == null || ACI.Length != 256) ACI = BuildAci();
        }

        /// <summary>
        /// Indices 1-9 are the fixed colours, 10-249 run through 24 hues in steps of 15 degrees,
        /// each with five brightnesses, full (even index) and half saturated (odd index), and
        /// 250-255 are greys.
        /// </summary>
        private static Color[] BuildAci()
        {
            Color[] aci = new Color[256];
            aci[0] = Color.Black;
            aci[1] = Color.FromArgb(255, 0, 0);
            aci[2] = Color.FromArgb(255, 255, 0);
            aci[3] = Color.FromArgb(0, 255, 0);
            aci[4] = Color.FromArgb(0, 255, 255);
            aci[5] = Color.FromArgb(0, 0, 255);
            aci[6] = Color.FromArgb(255, 0, 255);
            aci[7] = Color.FromArgb(255, 255, 255);
            aci[8] = Color.FromArgb(128, 128, 128);
            aci[9] = Color.FromArgb(192, 192, 192);
            int[] values = { 255, 165, 127, 76, 38 };
            for (int i = 10; i < 250; i++)
            {
                double hue = (i / 10 - 1) * 15.0;
                int sub = i % 10;
                aci[i] = FromHsv(hue, sub % 2 == 0 ? 1.0 : 0.5, values[sub / 2]);
            }
            int[] greys = { 51, 80, 105, 130, 190, 255 };
            for (int i = 0; i < greys.Length; i++) aci[250 + i] = Color.FromArgb(greys[i], greys[i], greys[i]);
            return aci;
        }

        private static Color FromHsv(double hue, double saturation, int value)
        {
            double h = hue / 60.0;
            int sector = (int)Math.Floor(h) % 6;
            double f = h - Math.Floor(h);
            double v = value;
            double p = v * (1 - saturation);
            double q = v * (1 - saturation * f);
            double t = v * (1 - saturation * (1 - f));
            double r, g, b;
            switch (sector)
            {
                case 0: r = v; g = t; b = p; break;
                case 1: r = q; g = v; b = p; break;
                case 2: r = p; g = v; b = t; break;
                case 3: r = p; g = q; b = v; break;
                case 4: r = t; g = p; b = v; break;
                default: r = v; g = p; b = q; break;
            }
            return Color.FromArgb((int)Math.Round(r), (int)Math.Round(g), (int)Math.Round(b));
        }

        /// <summary>The colour index (1-255) nearest in RGB to the colour.</summary>
        public static int GetBestColor(Color color)
        {
            Initialise();
            int best = 7;
            int bestDist = int.MaxValue;
            for (int i = 1; i < 256; i++)
            {
                int dr = ACI[i].R - color.R, dg = ACI[i].G - color.G, db = ACI[i].B - color.B;
                int dist = dr * dr + dg * dg + db * db;
                if (dist < bestDist)
                {
                    bestDist = dist;
                    best = i;
                }
            }
            return best;
        }

        #region Layer names

        /// <summary>Spaces are written as the DXF unicode escape \U+0020.</summary>
        public static string EncodeSpaces(string name)
        {
            return name?.Replace(" ", "\\U+0020");
        }

        /// <summary>Turns every \U+XXXX escape of a DXF name back into its character.</summary>
        public static string DecodeSpaces(string name)
        {
            if (name == null || name.IndexOf("\\U+", StringComparison.OrdinalIgnoreCase) < 0) return name;
            StringBuilder sb = new StringBuilder();
            int i = 0;
            while (i < name.Length)
            {
                if (i + 7 <= name.Length && name[i] == '\\' && (name[i + 1] == 'U' || name[i + 1] == 'u') && name[i + 2] == '+'
                    && int.TryParse(name.Substring(i + 3, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int code))
                {
                    sb.Append((char)code);
                    i += 7;
                }
                else
                {
                    sb.Append(name[i]);
                    i++;
                }
            }
            return sb.ToString();
        }

        /// <summary>A layer name DXF accepts: the characters DXF forbids become '_', spaces are encoded.</summary>
        public static string ValidDxfLayerName(string name)
        {
            if (string.IsNullOrEmpty(name)) return "0";
            StringBuilder sb = new StringBuilder(name.Length);
            foreach (char c in name.Trim())
            {
                sb.Append("<>/\\\":;?*|=,`".IndexOf(c) >= 0 ? '_' : c);
            }
            return EncodeSpaces(sb.ToString());
        }

        #endregion

        #region Object coordinate systems

        /// <summary>
        /// The DXF arbitrary axis algorithm: the matrix whose columns are the object X axis, Y
        /// axis and the normal, so it takes object coordinates to world coordinates.
        /// </summary>
        public static T3DTransMatrix CalcArbitraryAxes(T3DVector normal)
        {
            T3DVector n = normal.Normalized();
            T3DVector ax;
            if (Math.Abs(n.X) < 1.0 / 64.0 && Math.Abs(n.Y) < 1.0 / 64.0)
            {
                ax = Cross(new T3DVector(0, 1, 0), n);
            }
            else
            {
                ax = Cross(new T3DVector(0, 0, 1), n);
            }
            ax = ax.Normalized();
            T3DVector ay = Cross(n, ax).Normalized();
            T3DTransMatrix m = new T3DTransMatrix();
            m[0, 0] = ax.X; m[0, 1] = ay.X; m[0, 2] = n.X;
            m[1, 0] = ax.Y; m[1, 1] = ay.Y; m[1, 2] = n.Y;
            m[2, 0] = ax.Z; m[2, 1] = ay.Z; m[2, 2] = n.Z;
            return m;
        }

        private static T3DVector Cross(T3DVector a, T3DVector b)
        {
            return new T3DVector(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        /// <summary>World point to the object coordinates of the normal (the transpose of CalcArbitraryAxes).</summary>
        private static T3DVector WorldToObject(T3DVector p, T3DVector normal)
        {
            T3DTransMatrix m = CalcArbitraryAxes(normal);
            return new T3DVector(
                m[0, 0] * p.X + m[1, 0] * p.Y + m[2, 0] * p.Z,
                m[0, 1] * p.X + m[1, 1] * p.Y + m[2, 1] * p.Z,
                m[0, 2] * p.X + m[1, 2] * p.Y + m[2, 2] * p.Z);
        }

        #endregion

        #region Writing

        public static void WriteGroup(StringBuilder sb, int igroup, string value)
        {
            sb.Append(igroup.ToString(CultureInfo.InvariantCulture).PadLeft(3)).Append("\r\n");
            sb.Append(value).Append("\r\n");
        }

        public static void WriteGroup(StringBuilder sb, int igroup, int value)
        {
            WriteGroup(sb, igroup, value.ToString(CultureInfo.InvariantCulture));
        }

        private static string Length(double value)
        {
            return XmlConvert.ToString(UnitsMgr.Convert(value, UnitType.Length));
        }

        private static void WriteHeader(StringBuilder sb, string entity, string layerName, int bestColor)
        {
            WriteGroup(sb, 0, entity);
            WriteGroup(sb, 8, ValidDxfLayerName(layerName));
            if (bestColor != BYLAYER) WriteGroup(sb, 62, bestColor);
        }

        private static void WritePoint(StringBuilder sb, int baseGroup, T3DVector p)
        {
            WriteGroup(sb, baseGroup, Length(p.X));
            WriteGroup(sb, baseGroup + 10, Length(p.Y));
            WriteGroup(sb, baseGroup + 20, Length(p.Z));
        }

        private static void WriteNormal(StringBuilder sb, T3DVector normal)
        {
            WriteGroup(sb, 210, XmlConvert.ToString(normal.X));
            WriteGroup(sb, 220, XmlConvert.ToString(normal.Y));
            WriteGroup(sb, 230, XmlConvert.ToString(normal.Z));
        }

        /// <summary>
        /// Writes the entity with the colour index nearest its own colour, or by layer when the
        /// layer colours are used; false when the entity writes no DXF.
        /// </summary>
        public static bool WriteDXFEntity(StringBuilder sb, BaseEntity entity, bool useLayerColours)
        {
            int bestColor = useLayerColours ? BYLAYER : GetBestColor(entity.GetColor(false, false));
            return entity.WriteDXF(sb, bestColor);
        }

        /// <summary>A CIRCLE; the centre is written in the object coordinates of the normal.</summary>
        public static void WriteDxfCircle(StringBuilder sb, string layerName, int bestColor, T3DVector centre, double radius, T3DVector normal)
        {
            WriteHeader(sb, "CIRCLE", layerName, bestColor);
            WritePoint(sb, 10, WorldToObject(centre, normal));
            WriteGroup(sb, 40, Length(radius));
            WriteNormal(sb, normal);
        }

        /// <summary>An ARC; the angles (radians) are written in degrees.</summary>
        public static void WriteDxfArc(StringBuilder sb, string layerName, int bestColor, T3DVector centre, double radius, double startAngle, double endAngle, T3DVector normal)
        {
            WriteHeader(sb, "ARC", layerName, bestColor);
            WritePoint(sb, 10, WorldToObject(centre, normal));
            WriteGroup(sb, 40, Length(radius));
            WriteGroup(sb, 50, XmlConvert.ToString(UnitsMgr.Convert(startAngle, UnitType.Angle)));
            WriteGroup(sb, 51, XmlConvert.ToString(UnitsMgr.Convert(endAngle, UnitType.Angle)));
            WriteNormal(sb, normal);
        }

        /// <summary>A 3D POLYLINE with its VERTEX entities and SEQEND.</summary>
        public static void WriteDxfPolyline(StringBuilder sb, string layerName, int bestColor, List<T3DVector> points, bool closed)
        {
            WriteHeader(sb, "POLYLINE", layerName, bestColor);
            WriteGroup(sb, 66, "1");
            WriteGroup(sb, 70, closed ? "9" : "8");
            foreach (T3DVector p in points)
            {
                WriteGroup(sb, 0, "VERTEX");
                WriteGroup(sb, 8, ValidDxfLayerName(layerName));
                WritePoint(sb, 10, p);
                WriteGroup(sb, 70, "32");
            }
            WriteGroup(sb, 0, "SEQEND");
        }

        /// <summary>A LINE of the given thickness (group 39).</summary>
        public static void WriteDXFLineSegment(StringBuilder sb, string layerName, int bestColor, T3DVector start, T3DVector end, int thickness)
        {
            WriteHeader(sb, "LINE", layerName, bestColor);
            WriteGroup(sb, 39, thickness);
            WritePoint(sb, 10, start);
            WritePoint(sb, 11, end);
        }

        #endregion
    }
}
