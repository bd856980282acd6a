/*
 * Stores one floating window's bounds, window state and visibility, and reads or writes them as
 * named XML values through the extended reader and writer.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;

namespace Galmevo.SPCommon
{
    /// <summary>
    /// Description of XFloatingWindow.
    /// </summary>
    [XSerializable]
    public class XFloatingWindow : IXmlSerializable
    {
        /// <summary>
        /// Public fields, read directly by whatever restores the window.
        /// </summary>
        public Rectangle _Rect;
        public FormWindowState _WindowState;
        public bool _Visible;

        public XFloatingWindow( Rectangle rect, FormWindowState windowState, bool visible)
        {
            _Rect = rect;
            _WindowState = windowState;
            _Visible = visible;
        }

        #region XML for Dialog Window

        public XmlSchema GetSchema()
        {
            return (null);
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // The reader must be an XmlExtendedReader. Otherwise the cast yields null and the
            // first read throws.
            var xReader = reader as XmlExtendedReader;

            // Each missing rectangle value defaults to 0, so an absent entry gives an empty
            // rectangle at the origin. A missing Visible defaults to true.
            _Rect = new Rectangle(new Point(xReader.ReadInt("RectLeft", 0), xReader.ReadInt("RectTop", 0)),
                new Size(xReader.ReadInt("RectWidth", 0), xReader.ReadInt("RectHeight", 0)));
            _WindowState = (FormWindowState)xReader.ReadEnum("WindowState", typeof(FormWindowState));
            _Visible = xReader.ReadBool("Visible", true);
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            var xWriter = writer as XmlExtendedWriter;

            // The names match those read in ReadXml, and the rectangle is stored as left, top,
            // width and height.
            xWriter.WriteValue("RectLeft", _Rect.Left);
            xWriter.WriteValue("RectTop", _Rect.Top);
            xWriter.WriteValue("RectWidth", _Rect.Width);
            xWriter.WriteValue("RectHeight", _Rect.Height);
            xWriter.WriteValue("WindowState", _WindowState);
            xWriter.WriteValue("Visible", _Visible);
        }
        #endregion
    } // End class XFloatingWindow objects

}
