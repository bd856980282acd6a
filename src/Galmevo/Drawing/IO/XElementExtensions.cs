/*
 * Reads and writes System.Drawing points, sizes, rectangles and colours as child XML elements of a
 * parent XElement. Each reader finds a named child and throws InvalidFileFormatException when it
 * is absent, except the SizeElement overload that takes a default. Each writer builds the same
 * shape its reader expects: X/Y or Width/Height attributes, a rectangle as nested "Location" and
 * "Size" children, and a colour as element text produced by ColorSerializer. A value written by an
 * Add method can therefore be read back with the matching reader and the same name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Linq;
using Galmevo.Common.IO;

namespace Galmevo.Drawing.IO
{
    /// <summary>
    /// Contains extension method for use with the XElement class.
    /// </summary>
    /// <remarks>
    /// This defines non-standard reader/writer methods for use with the XElement class.
    /// These methods work with drawing and colour objects.
    /// </remarks>
    public static class XElementExtensions
    {
        #region Readers

        /// <summary>
        /// The error names both the parent element and the missing child to help locate the fault
        /// in the file.
        /// </summary>
        public static Point PointElement(this XElement element, XName name)
        {
            var point = element.Element(name);
            if (point == null)
                throw new InvalidFileFormatException(string.Format("'{0}' is missing '{1}' point element.", element.Name, name));

            int x = point.IntAttribute("X");
            int y = point.IntAttribute("Y");

            return new Point(x, y);
        }

        public static PointF PointFElement(this XElement element, XName name)
        {
            XElement point = element.Element(name);
            if (point == null)
                throw new InvalidFileFormatException(string.Format("'{0}' is missing '{1}' point element.", element.Name, name));

            float x = point.FloatAttribute("X");
            float y = point.FloatAttribute("Y");

            return new PointF(x, y);
        }

        /// <summary>
        /// Reads the list shape that AddPoints writes.
        /// </summary>
        public static PointF[] PointFsElement(this XElement element, XName name)
        {
            var points = element.Element(name);
            if (points == null)
                throw new InvalidFileFormatException(String.Format("'{0}' is missing '{1}' points element.", element.Name, name));

            List<PointF> pointList = new List<PointF>();
            // Every child element is read whatever its name, so the "Point" name that AddPoints
            // writes is not checked here.
            foreach (var point in points.Elements())
            {
                var x = point.FloatAttribute("X");
                var y = point.FloatAttribute("Y");
                pointList.Add(new PointF(x, y));
            }

            // An empty list gives null rather than an empty array. A null or empty sequence passed
            // to AddPoints therefore reads back as null.
            if (pointList.Count == 0)
                return null;

            return pointList.ToArray();
        }

        public static Size SizeElement(this XElement element, XName name)
        {
            XElement size = element.Element(name);
            if (size == null)
                throw new InvalidFileFormatException(string.Format("'{0}' is missing '{1}' size element.", element.Name, name));

            int width = size.IntAttribute("Width");
            int height = size.IntAttribute("Height");

            return new Size(width, height);
        }

        /// <summary>
        /// Unlike the other readers, a missing child is not an error; the caller's default is
        /// returned instead. A child that is present still has to carry both attributes.
        /// </summary>
        public static Size SizeElement(this XElement element, string name, Size defaultSize)
        {
            var size = element.Element(name);
            if (size == null)
                return defaultSize;

            int width = size.IntAttribute("Width");
            int height = size.IntAttribute("Height");

            return new Size(width, height);
        }

        public static SizeF SizeFElement(this XElement element, XName name)
        {
            XElement size = element.Element(name);
            if (size == null)
                throw new InvalidFileFormatException(string.Format("'{0}' is missing '{1}' size element.", element.Name, name));

            float width = size.FloatAttribute("Width");
            float height = size.FloatAttribute("Height");

            return new SizeF(width, height);
        }

        /// <summary>
        /// Reads the shape AddRectangle writes. A missing "Location" or "Size" child throws through
        /// PointElement or SizeElement, and the error then names the rectangle element as the
        /// parent.
        /// </summary>
        public static Rectangle RectangleElement(this XElement element, XName name)
        {
            XElement rectangle = element.Element(name);
            if (rectangle == null)
                throw new InvalidFileFormatException(string.Format("'{0}' is missing '{1}' rectangle element.", element.Name, name));

            Point location = rectangle.PointElement("Location");
            Size size = rectangle.SizeElement("Size");

            return new Rectangle(location, size);
        }

        /// <summary>
        /// The element text is parsed by ColorSerializer, so text that is not in its tagged form
        /// throws ArgumentException rather than InvalidFileFormatException.
        /// </summary>
        public static Color ColorElement(this XElement element, XName name)
        {
            var color = element.StringElement(name, false);
            return ColorSerializer.Deserialize(color);
        }

        #endregion Readers

        #region Writers

        /// <summary>
        /// Writes the X/Y attribute form that PointElement and PointFElement read.
        /// </summary>
        public static void AddPoint(this XElement element, XName name, Point point)
        {
            element.Add(new XElement(name,
                    new XAttribute("X", point.X),
                    new XAttribute("Y", point.Y)
                ));
        }

        public static void AddPoint(this XElement element, XName name, PointF point)
        {
            element.Add(new XElement(name,
                    new XAttribute("X", point.X),
                    new XAttribute("Y", point.Y)
                ));
        }

        /// <summary>
        /// The container element is always added, even when points is null or empty. Reading that
        /// empty container back gives null.
        /// </summary>
        public static void AddPoints(this XElement element, XName name, IEnumerable<PointF> points)
        {             
            XElement pointsElement = new XElement(name);
            if (points != null)
            {
                foreach (var point in points)
                {
                    // Each point becomes a child named "Point" holding X and Y attributes.
                    pointsElement.AddPoint("Point", point);
                }
            }
            element.Add(pointsElement);
        }

        public static void AddSize(this XElement element, XName name, Size size)
        {
            element.Add(new XElement(name,
                    new XAttribute("Width", size.Width),
                    new XAttribute("Height", size.Height)
                ));
        }

        public static void AddSize(this XElement element, XName name, SizeF size)
        {
            element.Add(new XElement(name,
                    new XAttribute("Width", size.Width),
                    new XAttribute("Height", size.Height)
                ));
        }

        /// <summary>
        /// Nests the location and size as "Location" and "Size" children, the names
        /// RectangleElement looks up.
        /// </summary>
        public static void AddRectangle(this XElement element, XName name, Rectangle rectangle)
        {
            var rec = new XElement(name);
            rec.AddPoint("Location", rectangle.Location);
            rec.AddSize("Size", rectangle.Size);

            element.Add(rec);
        }

        /// <summary>
        /// Stores the colour as the element's text, using the tagged form that ColorElement parses
        /// back.
        /// </summary>
        public static void AddColor(this XElement element, XName name, Color color)
        {
            var value = ColorSerializer.Serialize(color);
            var colorElement = new XElement(name, value);

            element.Add(colorElement);
        }

        #endregion Writers
    }
}
