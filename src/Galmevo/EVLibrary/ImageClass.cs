using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;
using Calnoza.Utils.IO;
using QuateLio;
using static QuateLio.UndoManager;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// A picture lying in the model: its top-left corner is Coords, it faces along Normal, xAxis
    /// runs along its top edge over its width and yAxis up its left edge over its height. Grip 1
    /// (top right) widens it keeping its aspect; grip 2 (bottom left) turns it about Coords.
    /// </summary>
    [XSerializable]
    public class ImageClass : BasePoint
    {
        // World width a new picture gets until it is stretched.
        private const double DefaultWidth = 10.0;

        private T3DVector _Normal = new T3DVector(0, 0, 1);
        private T3DVector _XAxis = new T3DVector(DefaultWidth, 0, 0);
        private T3DVector _YAxis = new T3DVector(0, DefaultWidth, 0);
        private Image _Image;

        public ImageClass()
        {
        }

        public ImageClass(T3DVector coords, T3DVector normal, T3DVector upVector, ILayer layer)
        {
            _Coords.AssignValues(coords);
            _Normal.AssignValues(normal);
            _Normal.Normalize();
            T3DVector up = new T3DVector(upVector);
            up.Normalize();
            T3DVector x = up.CrossProduct(_Normal);
            if (x.Magnitude() < 1e-12) x = new T3DVector(1, 0, 0);
            x.Normalize();
            x.Scale(DefaultWidth);
            _XAxis = x;
            up.Scale(DefaultWidth);
            _YAxis = up;
            Layer = layer;
        }

        /// <summary>The picture; setting it makes the height follow its aspect.</summary>
        public Image Image
        {
            get { return _Image; }
            set
            {
                _Image = value;
                if (_Image != null && _Image.Width > 0)
                {
                    _YAxis.Normalize();
                    _YAxis.Scale(_XAxis.Magnitude() * _Image.Height / _Image.Width);
                }
                InvalidateDisplay();
            }
        }

        /// <summary>Width of the picture in pixels.</summary>
        public int Width => _Image != null ? _Image.Width : 1;

        /// <summary>Height of the picture in pixels.</summary>
        public int Height => _Image != null ? _Image.Height : 1;

        public T3DVector Normal => _Normal;

        public T3DVector xAxis => _XAxis;

        public T3DVector yAxis => _YAxis;

        public override IEnumerable<T3DVector> Grips()
        {
            yield return _Coords;
            yield return _Coords.Add(_XAxis);
            yield return _Coords.Sub(_YAxis);
        }

        public override int GripCount() => 3;

        public override T3DVector GetGrip(int grip)
        {
            if (grip == 1) return _Coords.Add(_XAxis);
            if (grip == 2) return _Coords.Sub(_YAxis);
            return _Coords;
        }

        public override void Move(T3DVector offset, int grip)
        {
            if (grip == 0)
            {
                base.Move(offset, grip);
                return;
            }
            _Owner?.UndoManager.MarkForEditUndo(this);
            if (grip == 1)
            {
                // Only the part of the offset along the top edge widens it; the height keeps the aspect.
                T3DVector proj = new T3DVector();
                offset.ProjectOnto(_XAxis, proj);
                _XAxis.AddVector(proj);
                _YAxis.Normalize();
                _YAxis.Scale(_XAxis.Magnitude() * Height / Width);
            }
            else
            {
                // The left edge turns to follow the grip with its length held; the top edge stays square to it.
                T3DVector down = new T3DVector(_YAxis);
                down.Scale(-1);
                down.AddVector(offset);
                if (down.Magnitude() < 1e-12) return;
                down.Scale(_YAxis.Magnitude() / down.Magnitude());
                T3DVector x = _Normal.CrossProduct(down);
                x.Normalize();
                x.Scale(_XAxis.Magnitude());
                _XAxis = x;
                down.Scale(-1);
                _YAxis = down;
            }
            InvalidateDisplay();
        }

        public override IEnumerable<T3DVector> GetExtentPoints()
        {
            yield return _Coords;
            yield return _Coords.Add(_XAxis);
            yield return _Coords.Sub(_YAxis);
            yield return T3DVector.Subtract(_Coords.Add(_XAxis), _YAxis);
        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            return viewer is EVOpenGLControl ? new EVImageViewObj(this, viewer) : null;
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            if (!(anObj is ImageClass other))
                throw new ArgumentException("Attempted AssignData from non ImageClass object");
            base.AssignData(anObj, assignType);
            _Normal.AssignValues(other._Normal);
            _XAxis.AssignValues(other._XAxis);
            _YAxis.AssignValues(other._YAxis);
            _Image = other._Image;
        }

        public override object Clone()
        {
            var clone = new ImageClass();
            clone.AssignData(this, AssignDataType.Clone);
            return clone;
        }

        /// <summary>Reads the placement and the picture (PNG in base 64).</summary>
        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            if (reader is XmlExtendedReader xr)
            {
                if (xr.ReadObjectValue("Normal") is T3DVector n) _Normal = n;
                if (xr.ReadObjectValue("XAxis") is T3DVector x) _XAxis = x;
                if (xr.ReadObjectValue("YAxis") is T3DVector y) _YAxis = y;
                string data = xr.ReadString("Image", null);
                if (!string.IsNullOrEmpty(data))
                {
                    using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(data)))
                        _Image = new Bitmap(Image.FromStream(ms));
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            if (writer is XmlExtendedWriter xw)
            {
                xw.WriteValue("Normal", _Normal);
                xw.WriteValue("XAxis", _XAxis);
                xw.WriteValue("YAxis", _YAxis);
                if (_Image != null)
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        _Image.Save(ms, ImageFormat.Png);
                        xw.WriteValue("Image", Convert.ToBase64String(ms.ToArray()));
                    }
                }
            }
        }
    }
}
