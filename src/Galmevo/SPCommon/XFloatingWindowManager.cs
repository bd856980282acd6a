/*
 * Snapshots the location, size, state and visibility of each floating window that is a Form, and
 * reads or writes these snapshots as one XML list named Windows.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon
{
	/// <summary>
	/// Description of XFloatingWindowManager.
	/// </summary>
    [XSerializable]
    public class XFloatingWindowManager : IXmlSerializable
	{
        private List<XFloatingWindow> _windows = new List<XFloatingWindow>();

        public XFloatingWindowManager(List<IFloatingWindow> windows)
        {
            foreach (var win in windows)
            {
                // A window that is not a Form is skipped, so the list can be shorter than the
                // input.
                var window = win as Form;
                if (window != null)
                {
                    _windows.Add(new XFloatingWindow(new Rectangle(window.Location, window.Size), window.WindowState, window.Visible));
                }
            }
        }

        #region Xml

        public XmlSchema GetSchema()
        {
            return (null);
        }

        public void ReadXml(XmlReader reader)
        {
            var xReader = reader as XmlExtendedReader;

            // Entries read here land only in this object's list; nothing in this class applies
            // them back to any form.
            xReader.ReadList("Windows", _windows);
        }

        public void WriteXml(XmlWriter writer)
        {
            var xWriter = writer as XmlExtendedWriter;

            xWriter.WriteList("Windows", _windows);
        }
        #endregion
    }
}
