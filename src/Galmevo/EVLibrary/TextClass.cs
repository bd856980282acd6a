/*
 * Models a text lying on a plane in the model, sized in world units. Text and font are measured in
 * pixels by GDI+ into _TextSizeF, and xAxis and yAxis turn that pixel width-to-height ratio,
 * together with TextSize, Normal and UpVector, into world-space edges of the text's box. Grips,
 * extents, dragging and the view object all work from those two axes, so any change to the text or
 * font must remeasure first. AssignData and ReadXml write the fields directly, without the
 * setters, so they remeasure themselves.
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
    /// <summary>
    /// A text lying in the model: its top-left corner is Coords, it faces along Normal with its
    /// letters upright along UpVector, and its height is TextSize in world units. xAxis runs along
    /// its baseline over its width, yAxis up over its height.
    /// </summary>
    [XSerializable]
    public class TextClass : BasePoint
    {
        /// <summary>
        /// Pixel height of the default font, used only to measure; the world height comes from
        /// TextSize, and the pixel size cancels out in the width-to-height ratio.
        /// </summary>
        private const float FontPixels = 32f;

        private string _Text = "";
        private double _TextSize = 1.0;
        private T3DVector _Normal = new T3DVector(0, 0, 1);
        private T3DVector _UpVector = new T3DVector(0, 1, 0);
        /// <summary>
        /// A font set later replaces this one, and its own size is then used for measuring.
        /// </summary>
        private Font _TextFont = new Font(FontFamily.GenericSansSerif, FontPixels, GraphicsUnit.Pixel);

        /// <summary>Size of the text in TextFont, in pixels; the view draws its texture at this size.</summary>
        internal SizeF _TextSizeF = new SizeF(1, 1);

        /// <summary>
        /// Measures at once so that _TextSizeF matches the empty text, which is measured as a
        /// space, before any axis is asked for.
        /// </summary>
        public TextClass()
        {
            MeasureText();
        }

        public TextClass(T3DVector coords, ILayer layer)
            : this()
        {
            _Coords.AssignValues(coords);
            Layer = layer;
        }

        public TextClass(T3DVector coords, T3DVector normal, T3DVector upVector, ILayer layer)
            : this(coords, layer)
        {
            _Normal.AssignValues(normal);
            _UpVector.AssignValues(upVector);
        }

        public string Text
        {
            get { return _Text; }
            // Null becomes an empty string, and the text is remeasured because the world width of
            // xAxis follows the measured ratio.
            set { _Text = value ?? ""; MeasureText(); InvalidateDisplay(); }
        }

        /// <summary>Height of the text in world units.</summary>
        public double TextSize
        {
            get { return _TextSize; }
            // No remeasure is needed, because the pixel measure does not depend on the world
            // height.
            set { _TextSize = value; InvalidateDisplay(); }
        }

        public Font TextFont
        {
            get { return _TextFont; }
            // A new font changes the measured ratio, so the text is measured again.
            set { _TextFont = value; MeasureText(); InvalidateDisplay(); }
        }

        public T3DVector Normal
        {
            get { return _Normal; }
            set { _Normal.AssignValues(value); InvalidateDisplay(); }
        }

        public T3DVector UpVector
        {
            get { return _UpVector; }
            set { _UpVector.AssignValues(value); InvalidateDisplay(); }
        }

        /// <summary>Plan bearing (radians, clockwise from north) of the text's baseline.</summary>
        public double Bearing => Math.Atan2(xAxis.X, xAxis.Y);

        /// <summary>Along the baseline, as long as the text is wide.</summary>
        public T3DVector xAxis
        {
            get
            {
                // Up crossed with Normal gives the baseline; with the defaults, (0,1,0)×(0,0,1) =
                // (1,0,0). When Up lies along Normal the cross product vanishes, so +X is used
                // instead.
                T3DVector x = _UpVector.CrossProduct(_Normal);
                if (x.Magnitude() < 1e-12) x = new T3DVector(1, 0, 0);
                x.Normalize();
                // The length is height times width over height; for example, TextSize 2 with a
                // 96×32 pixel measure gives a baseline 6 long. Bearing then reads atan2(x.X, x.Y),
                // so (1,0,0) gives π/2, which is east.
                x.Scale(_TextSize * _TextSizeF.Width / _TextSizeF.Height);
                return x;
            }
        }

        /// <summary>Up the letters, as long as the text is high.</summary>
        public T3DVector yAxis
        {
            get
            {
                T3DVector x = xAxis;
                // Normal crossed with the baseline gives the up direction within the text's plane;
                // with the defaults, (0,0,1)×(1,0,0) = (0,1,0). UpVector is used only when the
                // baseline has no length, which happens when TextSize is 0.
                T3DVector y = x.Magnitude() < 1e-12 ? new T3DVector(_UpVector) : _Normal.CrossProduct(x);
                y.Normalize();
                y.Scale(_TextSize);
                return y;
            }
        }

        private void MeasureText()
        {
            using (Bitmap bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // An empty text is measured as a single space, so the measure is never of nothing.
                SizeF size = g.MeasureString(_Text.Length > 0 ? _Text : " ", _TextFont);
                // Both sides are at least 1, so the division by Height in xAxis never divides by
                // zero.
                _TextSizeF = new SizeF(Math.Max(1, size.Width), Math.Max(1, size.Height));
            }
        }

        public override IEnumerable<T3DVector> Grips()
        {
            yield return _Coords;
            // The second grip is the end of the baseline, worked out again on each call, so it
            // follows changes to the text, size and orientation.
            yield return _Coords.Add(xAxis);
        }

        public override int GripCount() => 2;

        /// <summary>
        /// Grip 0 is Coords, and any other number gives the end of the baseline.
        /// </summary>
        public override T3DVector GetGrip(int grip) => grip == 0 ? _Coords : _Coords.Add(xAxis);

        /// <summary>Grip 0 moves the text; grip 1, the end of its baseline, turns it about Coords in its plane.</summary>
        public override void Move(T3DVector offset, int grip)
        {
            if (grip == 0)
            {
                base.Move(offset, grip);
                return;
            }
            // The text is marked for undo before its orientation changes; this happens even when
            // the drag ends up changing nothing.
            _Owner?.UndoManager.MarkForEditUndo(this);
            T3DVector x = xAxis;
            // The dragged grip's new offset from Coords becomes the wanted baseline direction.
            x.AddVector(offset);
            // A grip dropped onto Coords gives no direction, so the orientation is kept.
            if (x.Magnitude() < 1e-12) return;
            // The new Up is Normal crossed with the wanted baseline, so that xAxis points back
            // along it. For example, with the defaults, a baseline of (3,0,0) dragged by (-3,3,0)
            // gives x = (0,3,0) and Up = (-1,0,0), and the baseline then points north. The text's
            // size does not change.
            T3DVector up = _Normal.CrossProduct(x);
            up.Normalize();
            _UpVector.AssignValues(up);
            InvalidateDisplay();
        }

        public override IEnumerable<T3DVector> GetExtentPoints()
        {
            // Coords is the top-left corner, so the box runs along x and down by y.
            T3DVector x = xAxis, y = yAxis;
            yield return _Coords;
            yield return _Coords.Add(x);
            yield return T3DVector.Subtract(_Coords, y);
            yield return T3DVector.Subtract(_Coords.Add(x), y);
        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            // Any view other than the OpenGL control gets null, so the text is drawn there and
            // nowhere else.
            return viewer is EVOpenGLControl ? new EVTextViewObj(this, viewer) : null;
        }

        public override string GetStatusString() => _Text;

        public override void AddInformation(List<string> info, int grip)
        {
            // The text and its corner come before the base's lines.
            info.Add(_Text);
            info.Add(_Coords.asCoordsText());
            base.AddInformation(info, grip);
        }

        public override string CopyText()
        {
            // Gives the corner with three decimals and then the text, separated by tabs.
            return string.Format("{0:f3}\t{1:f3}\t{2:f3}\t{3}", _Coords.X, _Coords.Y, _Coords.Z, _Text);
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            // Copying from any other type throws ArgumentException before anything is changed.
            if (!(anObj is TextClass other))
                throw new ArgumentException("Attempted AssignData from non TextClass object");
            base.AssignData(anObj, assignType);
            _Text = other._Text;
            _TextSize = other._TextSize;
            // The copy uses the same Font object as the source.
            _TextFont = other._TextFont;
            _Normal.AssignValues(other._Normal);
            _UpVector.AssignValues(other._UpVector);
            // The fields were set directly, bypassing the setters, so the text is measured here.
            MeasureText();
        }

        public override object Clone()
        {
            var clone = new TextClass();
            clone.AssignData(this, AssignDataType.Clone);
            return clone;
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            if (reader is XmlExtendedReader xr)
            {
                // A missing Text reads as empty and a missing Size as 1. The font is not stored,
                // so the one already set is kept.
                _Text = xr.ReadString("Text", "");
                _TextSize = xr.ReadDouble("Size", 1.0);
                // When the stored Normal or Up is missing, the current vector is kept.
                if (xr.ReadObjectValue("Normal") is T3DVector n) _Normal = n;
                if (xr.ReadObjectValue("Up") is T3DVector u) _UpVector = u;
                // Remeasures because the text was set without its setter.
                MeasureText();
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            if (writer is XmlExtendedWriter xw)
            {
                xw.WriteValue("Text", _Text);
                xw.WriteValue("Size", _TextSize);
                xw.WriteValue("Normal", _Normal);
                xw.WriteValue("Up", _UpVector);
            }
        }
    }
}
