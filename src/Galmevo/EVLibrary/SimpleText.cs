/*
 * A point entity that carries a text with its point size and font style. It adds no geometry of
 * its own: moving and position come from the base point's _Coords. This class supplies the status
 * text, information lines and copy text, plus the extra fields for AssignData, Clone and XML.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using Calnoza.Utils.IO;
using QuateLio;
using static QuateLio.UndoManager;

namespace Galmevo.EVLibrary
{
    /// <summary>A text at one place, drawn at a constant size on screen (points) whatever the zoom.</summary>
    [XSerializable]
    public class SimpleText : BasePoint
    {
        public SimpleText()
        {
        }

        public SimpleText(T3DVector coords, ILayer layer)
        {
            _Coords.AssignValues(coords);
            Layer = layer;
        }

        public SimpleText(T3DVector coords, ILayer layer, string text)
            : this(coords, layer)
        {
            Text = text;
        }

        /// <summary>
        /// These defaults match those ReadXml uses, so missing attributes give the values of a
        /// fresh object.
        /// </summary>
        public string Text { get; set; } = "";

        /// <summary>Font size in points.</summary>
        public float TextSize { get; set; } = 10f;

        public FontStyle TextStyle { get; set; } = FontStyle.Regular;

        public override IViewObject GetViewObject(IDataView viewer)
        {
            return viewer is EVOpenGLControl ? new EVSimpleTextViewObj(this, viewer) : null;
        }

        /// <summary>
        /// The status line is the text alone.
        /// </summary>
        public override string GetStatusString() => Text;

        public override void AddInformation(List<string> info, int grip)
        {
            info.Add(Text);
            info.Add(_Coords.asCoordsText());
            base.AddInformation(info, grip);
        }

        public override string CopyText()
        {
            // Same tab-separated layout as PointClass: (1, 2, 3) with text Hi gives 1.000, 2.000,
            // 3.000 and Hi, separated by tabs.
            return string.Format("{0:f3}\t{1:f3}\t{2:f3}\t{3}", _Coords.X, _Coords.Y, _Coords.Z, Text);
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            if (!(anObj is SimpleText other))
                throw new ArgumentException("Attempted AssignData from non SimpleText object");
            base.AssignData(anObj, assignType);
            Text = other.Text;
            TextSize = other.TextSize;
            TextStyle = other.TextStyle;
        }

        public override object Clone()
        {
            var clone = new SimpleText();
            clone.AssignData(this, AssignDataType.Clone);
            return clone;
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            if (reader is XmlExtendedReader xr)
            {
                Text = xr.ReadString("Text", "");
                // Size is stored as a double and narrowed back to a float.
                TextSize = (float)xr.ReadDouble("Size", 10.0);
                // The style is kept as the integer value of the FontStyle flags; for example, Bold
                // | Italic is 1 | 2 = 3.
                TextStyle = (FontStyle)xr.ReadInt("Style", (int)FontStyle.Regular);
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            if (writer is XmlExtendedWriter xw)
            {
                // Text is always written, even when it is empty.
                xw.WriteValue("Text", Text);
                xw.WriteValue("Size", (double)TextSize);
                xw.WriteValue("Style", (int)TextStyle);
            }
        }
    }
}
