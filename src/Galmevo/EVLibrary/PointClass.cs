/*
 * A point entity that stores one coordinate vector and an optional display text. Move,
 * TransformMove and AssignData change that vector in place, after the base class has done its
 * part. AssignData, Clone, ReadXml and WriteXml carry the text alongside the vector. GetOrigin and
 * Coords hand out the stored vector itself.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Calnoza.Utils.IO;
using QuateLio;
using static QuateLio.UndoManager;

namespace Galmevo.EVLibrary
{
    /// <summary>A single point on a layer, with an optional text shown beside it.</summary>
    [XSerializable]
    public class PointClass : BaseEntity, ICoordinate
    {
        private T3DVector _Coords = new T3DVector(0, 0, 0);

        public PointClass()
        {
        }

        public PointClass(T3DVector coords, ILayer layer)
        {
            _Coords.AssignValues(coords);
            Layer = layer;
        }

        public T3DVector Coords
        {
            get { return _Coords; }
            // Copies the values into the stored vector, so references already handed out stay
            // current.
            set { _Coords.AssignValues(value); }
        }

        /// <summary>Text drawn beside the point when its layer shows labels.</summary>
        public string DisplayText { get; set; }

        public override T3DVector GetOrigin() => _Coords;

        public override void Move(T3DVector offset, int grip)
        {
            // Every grip moves the single point; the grip number is only passed on to the base.
            base.Move(offset, grip);
            _Coords.AddOffset(offset.X, offset.Y, offset.Z);
        }

        public override void TransformMove(T3DTransform aMoveTrans, double scale, double angle, T3DTransform rotate, bool provUndo)
        {
            base.TransformMove(aMoveTrans, scale, angle, rotate, provUndo);
            // The transform is applied to the stored vector in place.
            aMoveTrans.ApplyTransform(_Coords);
        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            return viewer is EVOpenGLControl ? new EVPointViewObj(this, viewer) : null;
        }

        public override string GetStatusString()
        {
            return Galmevo.EVLibrary.Properties.strResources.stPointTool + " " + _Coords.asCoordsText();
        }

        public override void AddInformation(List<string> info, int grip)
        {
            info.Add(_Coords.asCoordsText());
            // A null or empty text adds no line.
            if (!string.IsNullOrEmpty(DisplayText)) info.Add(DisplayText);
            base.AddInformation(info, grip);
        }

        public override string CopyText()
        {
            // Tab-separated with three decimals. Coordinates (1.5, 2, 0) with text A give 1.500,
            // 2.000, 0.000 and A, separated by tabs. A null text leaves the last field empty.
            return string.Format("{0:f3}\t{1:f3}\t{2:f3}\t{3}", _Coords.X, _Coords.Y, _Coords.Z, DisplayText);
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            if (!(anObj is PointClass other))
                throw new ArgumentException("Attempted AssignData from non PointClass object");
            // The type check runs before the base copy, so a wrong type changes nothing.
            base.AssignData(anObj, assignType);
            _Coords.AssignValues(other._Coords);
            DisplayText = other.DisplayText;
        }

        public override object Clone()
        {
            var clone = new PointClass();
            clone.AssignData(this, AssignDataType.Clone);
            return clone;
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            if (reader is XmlExtendedReader xr)
            {
                // Unlike the setter, this replaces the vector with the one read. When Coords is
                // absent, the old vector stays.
                if (xr.ReadObjectValue("Coords") is T3DVector p) _Coords = p;
                // A missing Text gives null.
                DisplayText = xr.ReadString("Text", null);
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            if (writer is XmlExtendedWriter xw)
            {
                xw.WriteValue("Coords", _Coords);
                // A null text is not written, so it reads back as null. An empty string is
                // written.
                if (DisplayText != null) xw.WriteValue("Text", DisplayText);
            }
        }
    }
}
