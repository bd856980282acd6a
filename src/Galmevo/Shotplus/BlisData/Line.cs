/*
 * Holds a two-point line segment with a style string (also reported as its colour) and a label. It
 * serializes as Style, From, To and Label in that order and renders as a JSON line with two
 * coordinates. The version passed to the read paths goes only to the two Point readers.
 */
using System.Globalization;
using System.IO;

namespace Galmevo.Shotplus.BlisData
{
    public class Line: IShape
    {
        public Line(Stream stream, int version)
        {
            ReadFromStream(stream, version);
        }
        public Line(BinaryReader br, int version)
        {
            ReadFromStream(br, version);
        }
        public Line(Point from, Point to, string style, string label)
        {
            Style = style;
            From = from;
            To = to;
            Label = label;
        }
        /// <summary>
        /// Label is set to an empty string rather than left null, because
        /// BinaryWriter.Write(string) throws on null when the line is saved.
        /// </summary>
        public Line(Point from, Point to, string style)
        {
            Style = style;
            From = from;
            To = to;
            Label = "";
        }

        /// <summary>
        /// Index 0 maps to From and any other index (1, -1, 7) maps to To. The setter copies Lat,
        /// Lng and Label into the existing Point object, so TextSize and Angle stay unchanged, and
        /// other holders of that Point see the change.
        /// </summary>
        public Point this[int i]
        {
            get
            {
                if (i == 0)
                    return From;
                else
                    return To;
            }
            set
            {
                if (i == 0)
                {
                    From.Lng = value.Lng;
                    From.Lat = value.Lat;
                    From.Label = value.Label;
                }
                else
                {
                    To.Lng = value.Lng;
                    To.Lat = value.Lat;
                    To.Label = value.Label;
                }
            }
        }

        public int Count
        {
            get
            {
                return 2;
            }
        }

        public string Color
        {
            get
            {
                return Style;
            }
        }

        public char ShapeType()
        {
            return 'L';
        }

        public void WriteToStream(Stream stream)
        {
            var bw = new System.IO.BinaryWriter(stream);
            WriteToStream(bw);
        }

        public void ReadFromStream(Stream stream, int version)
        {
            var br = new System.IO.BinaryReader(stream);
            ReadFromStream(br, version);
        }

        /// <summary>
        /// The field order here has to match ReadFromStream exactly. A null Style or Label throws
        /// when written.
        /// </summary>
        public void WriteToStream(BinaryWriter bw)
        {
            bw.Write(Style);
            From.WriteToStream(bw);
            To.WriteToStream(bw);
            bw.Write(Label);
        }

        /// <summary>
        /// The version decides whether each endpoint also reads TextSize and Angle, so it has to
        /// match the version the data was written under, or every later field is misaligned.
        /// </summary>
        public void ReadFromStream(BinaryReader br, int version)
        {
            Style = br.ReadString();
            From = new Point(br, version);
            To = new Point(br, version);
            Label = br.ReadString();
        }

        public byte[] ToArray()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                WriteToStream(ms);
                return ms.ToArray();
            }
        }

        public string Style { get; private set; }

        public Point From { get; private set; }

        public Point To { get; private set; }

        public string Label { get; private set; }

        public string ToJSON(string defaultStyle, string name, string description, string markerType)
        {
            // An empty or null Style falls back to the caller's defaultStyle, and an empty Label
            // falls back to name for the title.
            var color = string.IsNullOrEmpty(Style) ? defaultStyle : Style;
            // InvariantCulture keeps a dot as the decimal separator, so a latitude of -33.5 prints
            // as -33.5 in every locale.
            return string.Format(CultureInfo.InvariantCulture, "{{ \"style\": \"line\", \"color\": \"{2}\", \"title\": \"{0}\", \"content\": \"{1}\", \"coords\": [ {{ \"lat\": {3}, \"long\": {4} }}, {{ \"lat\": {5}, \"long\": {6} }} ] }}", string.IsNullOrEmpty(Label) ? name : Label, description, color, From.Lat, From.Lng, To.Lat, To.Lng);
        }
    }
}
