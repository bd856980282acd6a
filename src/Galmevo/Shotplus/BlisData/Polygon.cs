/*
 * Holds a closed shape as a list of Points plus a style string that doubles as its colour. It
 * serializes as the style, an Int32 count, then each Point, and reads back the same layout using
 * the given version for every vertex. The JSON form lists vertex coordinates only, takes its title
 * from the name argument, and can append extra string properties.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Galmevo.Shotplus.BlisData
{
    public class Polygon: IShape
    {
        public Polygon(Stream stream, int version)
        {
            ReadFromStream(stream, version);
        }
        public Polygon(BinaryReader br, int version)
        {
            ReadFromStream(br, version);
        }
        /// <summary>
        /// The list is stored as given, not copied, so later changes the caller makes to it show up
        /// in the polygon.
        /// </summary>
        public Polygon(List<Point> points, string style)
        {
            Style = style;
            Points = points;
        }
        public Polygon(List<Point> points)
        {
            Style = "";
            Points = points;
        }

        /// <summary>
        /// An index outside 0..Count-1 throws. The setter copies Lat, Lng and Label into the stored
        /// Point, so TextSize and Angle keep their values.
        /// </summary>
        public Point this[int i]
        {
            get
            {
                return Points[i];
            }
            set
            {
                Points[i].Lng = value.Lng;
                Points[i].Lat = value.Lat;
                Points[i].Label = value.Label;
            }
        }

        public int Count
        {
            get
            {
                return Points.Count;
            }
        }

        public char ShapeType()
        {
            return 'G';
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
        /// Layout: Style string, Int32 vertex count, then each Point in list order. An empty list
        /// writes a count of 0 and no vertex data.
        /// </summary>
        public void WriteToStream(BinaryWriter bw)
        {
            bw.Write(Style);
            bw.Write(Points.Count);
            foreach(var p in Points)
            {
                p.WriteToStream(bw);
            }
        }

        /// <summary>
        /// A new list replaces the old one before reading, so the polygon never mixes old and newly
        /// read vertices. A count of 0 or below adds nothing.
        /// </summary>
        public void ReadFromStream(BinaryReader br, int version)
        {
            Style = br.ReadString();
            Points = new List<Point>();
            int count = br.ReadInt32();
            while (count-- > 0)
            {
                Points.Add(new Point(br, version));
            }
        }

        public string Style { get; private set; }

        /// <summary>
        /// The setter is internal, so other classes in this assembly can swap the whole vertex
        /// list.
        /// </summary>
        public List<Point> Points { get; internal set; }

        public string Color
        {
            get
            {
                return Style;
            }
        }

        public string ToJSON(string defaultStyle, string name, string description, string markerType)
        {
            return ToJSON(defaultStyle, name, description, markerType, null);
        }

        /// <summary>
        /// Null or empty input comes back unchanged. Both double and single quotes are replaced by
        /// a backslash and a double quote; for example, it's becomes it\"s.
        /// </summary>
        private static string JavaScriptStringEncode(string s)
        {
            if (string.IsNullOrEmpty(s)) return s;
            return s.Replace("\"", "\\\"")
                    .Replace("'", "\\\"");
        }

        /// <summary>
        /// Vertex labels and TextSize are not emitted, and the title is always name. The outer
        /// string.Format calls carry no culture, but the numbers are already formatted with
        /// InvariantCulture in the coordinate loop and the remaining arguments are strings, so
        /// locale does not change the output.
        /// </summary>
        public string ToJSON(string defaultStyle, string name, string description, string markerType, Dictionary<string, string> extra)
        {
            var coordinates = new StringBuilder();
            var first = true;
            var color = string.IsNullOrEmpty(Style) ? defaultStyle : Style;
            foreach(var pt in Points)
            {
                if (first) first = false;
                else coordinates.Append(", ");
                coordinates.Append(string.Format(CultureInfo.InvariantCulture, "{{ \"lat\": {0}, \"long\": {1} }}", pt.Lat, pt.Lng));
            }
            if(extra != null)
            {
                var extras = "";
                foreach(var key in extra.Keys)
                {
                    // Each entry adds a string-valued property after coords. For example, {"id":
                    // "7"} adds , "id": "7" before the closing brace.
                    extras += string.Format(CultureInfo.InvariantCulture, ", \"{0}\": \"{1}\"", JavaScriptStringEncode(key), JavaScriptStringEncode(extra[key]));
                }
                return string.Format("{{ \"style\": \"polygon\", \"color\": \"{3}\", \"title\": \"{0}\", \"content\": \"{1}\", \"coords\": [ {2} ]{4} }}", name, description, coordinates, color, extras);
            }
            return string.Format("{{ \"style\": \"polygon\", \"color\": \"{3}\", \"title\": \"{0}\", \"content\": \"{1}\", \"coords\": [ {2} ] }}", name, description, coordinates, color);
        }
    }
}
