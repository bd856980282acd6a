/*
 * Holds an open path as a list of Points plus a style string that doubles as its colour. Its
 * binary layout (style, Int32 count, Points) matches Polygon's, so only the type tag 'Q' written
 * by ShapeList tells them apart. The JSON form is a polyline of coordinates only.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Galmevo.Shotplus.BlisData
{
    public class Polyline: IShape
    {
        public Polyline(Stream stream, int version)
        {
            ReadFromStream(stream, version);
        }
        public Polyline(BinaryReader br, int version)
        {
            ReadFromStream(br, version);
        }
        /// <summary>
        /// The list is stored by reference, so later changes the caller makes to it show up in the
        /// polyline.
        /// </summary>
        public Polyline(List<Point> points, string style)
        {
            Style = style;
            Points = points;
        }
        public Polyline(List<Point> points)
        {
            Style = "";
            Points = points;
        }

        /// <summary>
        /// An index outside 0..Count-1 throws. The setter copies only Lat, Lng and Label into the
        /// stored Point.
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

        public string Color
        {
            get
            {
                return Style;
            }
        }

        public char ShapeType()
        {
            return 'Q';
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
        /// Layout: Style string, Int32 vertex count, then each Point. ReadFromStream has to mirror
        /// this order.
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
        /// A fresh list is built on every read, and each vertex is read under the same version,
        /// which decides whether TextSize and Angle are present.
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

        public List<Point> Points { get; private set; }

        /// <summary>
        /// An empty Style falls back to defaultStyle. The title is always name, since the polyline
        /// has no label of its own, and markerType is not used.
        /// </summary>
        public string ToJSON(string defaultStyle, string name, string description, string markerType)
        {
            var coordinates = new StringBuilder();
            var first = true;
            var color = string.IsNullOrEmpty(Style) ? defaultStyle : Style;
            foreach (var pt in Points)
            {
                if (first) first = false;
                else coordinates.Append(", ");
                coordinates.Append(string.Format(CultureInfo.InvariantCulture, "{{ \"lat\": {0}, \"long\": {1} }}", pt.Lat, pt.Lng));
            }
            return string.Format(CultureInfo.InvariantCulture, "{{ \"style\": \"polyline\", \"color\": \"{3}\", \"title\": \"{0}\", \"content\": \"{1}\", \"coords\": [ {2} ] }}", name, description, coordinates, color);
        }
    }
}
