/*
 * Holds a single labelled latitude/longitude point with a text size and angle. It is the vertex
 * type that Line, Polyline and Polygon store and serialize, and it can also stand alone as a
 * shape. Binary output always carries the text size and angle, while reading skips them for
 * version 1 data and keeps the defaults of 1.0 and 0.
 */
using System.Globalization;
using System.IO;

namespace Galmevo.Shotplus.BlisData
{
    public class Point: IShape
    {
        /// <summary>
        /// TextSize is set before reading so version 1 data, which has no text size, ends up with
        /// 1.0. Angle keeps its default of 0.
        /// </summary>
        public Point(Stream stream, int version)
        {
            TextSize = 1.0f;
            ReadFromStream(stream, version);
        }
        public Point(BinaryReader br, int version)
        {
            TextSize = 1.0f;
            Angle = 0;
            ReadFromStream(br, version);
        }
        public Point(double lat, double lng, string label, float textSize, float angle)
        {
            Lat = lat;
            Lng = lng;
            Label = label;
            TextSize = textSize;
            Angle = angle;
        }
        public Point(double lat, double lng, string label)
        {
            Lat = lat;
            Lng = lng;
            Label = label;
            TextSize = 1.0f;
            Angle = 0;
        }
        public Point(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
            Label = "";
            TextSize = 1.0f;
            Angle = 0;
        }

        /// <summary>
        /// A point is its own only vertex, so the index is ignored. The setter copies only Lat, Lng
        /// and Label.
        /// </summary>
        public Point this[int i]
        {
            get
            {
                return this;
            }
            set
            {
                Lat = value.Lat;
                Lng = value.Lng;
                Label = value.Label;
            }
        }

        public int Count
        {
            get
            {
                return 1;
            }
        }

        public char ShapeType()
        {
            return 'P';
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
        /// Layout: Lat and Lng as 8-byte doubles, Label as a length-prefixed string, then TextSize
        /// and Angle as 4-byte floats. Because the last two are always written, the data has to be
        /// read back with a version above 1. A null Label throws.
        /// </summary>
        public void WriteToStream(BinaryWriter bw)
        {
            bw.Write(Lat);
            bw.Write(Lng);
            bw.Write(Label);
            bw.Write(TextSize);
            bw.Write(Angle);
        }

        public void ReadFromStream(BinaryReader br, int version)
        {
            Lat = br.ReadDouble();
            Lng = br.ReadDouble();
            Label = br.ReadString();
            // For version 1 data the stream ends the point after Label. Reading version 2 data as
            // version 1 would leave 8 bytes unread and misalign whatever follows.
            if (version > 1)
            {
                TextSize = br.ReadSingle();
                Angle = br.ReadSingle();
            }
        }

        public double Lat { get; set; }
        public double Lng { get; set; }
        public float TextSize { get; set; }
        public float Angle { get; set; }
        public string Label { get; set; }
        /// <summary>
        /// A constant white colour, independent of any style.
        /// </summary>
        public string Color
        {
            get
            {
                return "#ffffff";
            }
        }
        
        /// <summary>
        /// defaultStyle is not used. The title falls back to name when Label is empty, and
        /// markerType becomes the icon.
        /// </summary>
        public string ToJSON(string defaultStyle, string name, string description, string markerType)
        {
            return string.Format(CultureInfo.InvariantCulture, "{{ \"style\": \"point\", \"lat\": {0}, \"long\": {1}, \"title\": \"{2}\", \"content\": \"{3}\", \"icon\": \"{4}\" }}", Lat, Lng, string.IsNullOrEmpty(Label) ? name : Label, description, markerType);
        }
        
        public string ToJSON(string defaultStyle, string name, string description, string markerType, int created)
        {
            return string.Format(CultureInfo.InvariantCulture, "{{ \"style\": \"point\", \"lat\": {0}, \"long\": {1}, \"title\": \"{2}\", \"content\": \"{3}\", \"icon\": \"{4}\", \"created\": {5} }}", Lat, Lng, string.IsNullOrEmpty(Label) ? name : Label, description, markerType, created);
        }

        /// <summary>
        /// elevation is inserted without quotes, so it must already be a numeric literal. For
        /// example, "12.5" produces "z": 12.5.
        /// </summary>
        public string ToJSON(string defaultStyle, string name, string description, string markerType, int created, string elevation)
        {
            return string.Format(CultureInfo.InvariantCulture, "{{ \"style\": \"point\", \"lat\": {0}, \"long\": {1}, \"title\": \"{2}\", \"content\": \"{3}\", \"icon\": \"{4}\", \"created\": {5}, \"z\": {6} }}", Lat, Lng, string.IsNullOrEmpty(Label) ? name : Label, description, markerType, created, elevation);
        }
    }
}
