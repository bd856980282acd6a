/*
 * Serializes a heterogeneous list of shapes into one binary block: an Int32 format version, an
 * Int32 shape count, then each shape's one-character tag followed by its own body. Reading uses
 * the version from that header, not one supplied by the caller, and turns each tag back into a
 * Point, Polygon, Polyline or Line. ToJSON joins each shape's JSON into one array.
 */
using System.Collections.Generic;
using System.IO;

namespace Galmevo.Shotplus.BlisData
{
    public class ShapeList
    {
        /// <summary>
        /// Written as the header of every list. Version 2 means each Point carries TextSize and
        /// Angle, which is what Point.WriteToStream always writes.
        /// </summary>
        public const int CurrentVersion = 2;

        public ShapeList()
        {
            Shapes = new List<IShape>();
        }
        /// <summary>
        /// The given list is used as is. If it is read-only, Add throws.
        /// </summary>
        public ShapeList(IList<IShape> shapes)
        {
            Shapes = shapes;
        }
        public ShapeList(Stream stream)
        {
            ReadFromStream(stream);
        }
        public ShapeList(BinaryReader br)
        {
            ReadFromStream(br);
        }

        public void WriteToStream(Stream stream)
        {
            var bw = new System.IO.BinaryWriter(stream);
            WriteToStream(bw);
        }

        /// <summary>
        /// The tag goes through BinaryWriter.Write(char), which writes the UTF-8 form of the
        /// character, one byte for these ASCII tags, and ReadChar decodes it the same way.
        /// </summary>
        public void WriteToStream(BinaryWriter bw)
        {
            bw.Write(CurrentVersion);
            bw.Write(Shapes.Count);
            foreach (var shape in Shapes)
            {
                bw.Write(shape.ShapeType());
                shape.WriteToStream(bw);
            }
        }

        public byte[] ToArray()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                WriteToStream(ms);
                return ms.ToArray();
            }
        }
        
        /// <summary>
        /// The 'S' tag has no case in GetShape, so a ShapeList written as a shape could not be read
        /// back.
        /// </summary>
        public char ShapeType()
        {
            return 'S';
        }
        
        private IShape GetShape(char shapeType, Stream stream, int version)
        {
            switch (shapeType)
            {
                case 'P':
                    return new Point(stream, version);
                case 'G':
                    return new Polygon(stream, version);
                case 'Q':
                    return new Polyline(stream, version);
                case 'L':
                    return new Line(stream, version);
            }
            return null;
        }

        /// <summary>
        /// An unknown tag returns null, and that null goes into Shapes. The bytes of that shape are
        /// not consumed, so every later shape is read from the wrong offset.
        /// </summary>
        private IShape GetShape(char shapeType, BinaryReader br, int version)
        {
            switch (shapeType)
            {
                case 'P':
                    return new Point(br, version);
                case 'G':
                    return new Polygon(br, version);
                case 'Q':
                    return new Polyline(br, version);
                case 'L':
                    return new Line(br, version);
            }
            return null;
        }

        /// <summary>
        /// The version argument is not used for decoding, because the overload it calls replaces it
        /// with the version read from the header.
        /// </summary>
        public void ReadFromStream(Stream stream, int version)
        {
            Shapes = new List<IShape>();
            var br = new System.IO.BinaryReader(stream);
            ReadFromStream(br, version);
        }
        public void ReadFromStream(BinaryReader br, int version)
        {
            Shapes = new List<IShape>();
            // The header value overrides the argument. For example, data written with header 1 is
            // read as version 1 even when 2 is passed in.
            version = br.ReadInt32();
            int count = br.ReadInt32();
            while (count-- > 0)
            {
                char ch = br.ReadChar();
                Shapes.Add(GetShape(ch, br, version));
            }
        }
        public void ReadFromStream(Stream stream)
        {
            Shapes = new List<IShape>();
            var br = new System.IO.BinaryReader(stream);
            ReadFromStream(br);
        }
        public void ReadFromStream(BinaryReader br)
        {            
            Shapes = new List<IShape>();
            // A header of 1 makes every Point read skip TextSize and Angle. A header of 2 or more
            // reads them.
            var version = br.ReadInt32();
            int count = br.ReadInt32();
            while (count-- > 0)
            {
                char ch = br.ReadChar();
                Shapes.Add(GetShape(ch, br, version));
            }
        }

        public void Add(IShape shape)
        {
            Shapes.Add(shape);
        }

        public IList<IShape> Shapes { get; private set; }

        /// <summary>
        /// Every shape gets the same name, description and markerType. An empty list gives "[  ]",
        /// and a null entry, such as one left by an unknown tag, throws when its ToJSON is called.
        /// </summary>
        public string ToJSON(string defaultStyle, string name, string description, string markerType)
        {
            var sb = "";
            foreach(var shape in Shapes)
            {
                if (sb != "") sb += ", ";
                sb += shape.ToJSON(defaultStyle, name, description, markerType);
            }
            return string.Format("[ {0} ]", sb);
        }

    }
}
