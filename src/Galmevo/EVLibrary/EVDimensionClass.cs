using System;
using System.Collections.Generic;
using System.Xml;
using Calnoza.Utils.IO;
using QuateLio;
using static QuateLio.UndoManager;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// A measured distance between Coords and EndCoords, drawn as a dimension line with its length;
    /// AdvancedMode draws arrow heads and witness lines.
    /// </summary>
    [XSerializable]
    public class EVDimensionClass : BasePoint
    {
        /// <summary>Length of an arrow head written to DXF, in world units.</summary>
        public const double DXF_HEAD_SIZE = 0.5;

        /// <summary>Sideways spread of a DXF arrow head per unit of its length.</summary>
        public const double DXF_HEAD_RAKE = 0.25;

        /// <summary>Height of a dimension's text written to DXF, in world units (that of an arrow head).</summary>
        public const double DXF_TEXT_HEIGHT = DXF_HEAD_SIZE;

        private T3DVector _EndCoords = new T3DVector(0, 0, 0);

        public EVDimensionClass()
        {
        }

        public EVDimensionClass(T3DVector start, T3DVector end, ILayer layer)
        {
            _Coords.AssignValues(start);
            _EndCoords.AssignValues(end);
            Layer = layer;
        }

        public T3DVector EndCoords
        {
            get { return _EndCoords; }
            set { _EndCoords.AssignValues(value); }
        }

        /// <summary>Both ends, the very points of the dimension.</summary>
        public List<T3DVector> CoordsList => new List<T3DVector> { _Coords, _EndCoords };

        public bool AdvancedMode { get; set; }

        public double Length => EVGeometricAlgor.Distance3D(_Coords, _EndCoords);

        /// <summary>The bearing from the start to the end, radians clockwise from north (+Y).</summary>
        public double Bearing => Math.Atan2(_EndCoords.X - _Coords.X, _EndCoords.Y - _Coords.Y);

        public override IEnumerable<T3DVector> Grips()
        {
            yield return _Coords;
            yield return _EndCoords;
        }

        public override int GripCount() => 2;

        public override T3DVector GetGrip(int grip) => grip == 0 ? _Coords : _EndCoords;

        /// <summary>A grip moves its end; grip -1 moves the whole dimension.</summary>
        public override void Move(T3DVector offset, int grip)
        {
            if (grip == 0)
            {
                base.Move(offset, grip);
                return;
            }
            if (grip < 0) base.Move(offset, 0);
            else _Owner?.UndoManager.MarkForEditUndo(this);
            _EndCoords.AddOffset(offset.X, offset.Y, offset.Z);
        }

        public override void TransformMove(T3DTransform aMoveTrans, double scale, double angle, T3DTransform rotate, bool provUndo)
        {
            base.TransformMove(aMoveTrans, scale, angle, rotate, provUndo);
            aMoveTrans.ApplyTransform(_EndCoords);
        }

        public override IEnumerable<T3DVector> GetExtentPoints() => Grips();

        public override IViewObject GetViewObject(IDataView viewer)
        {
            return viewer is EVOpenGLControl ? new EVDimensionViewObj(this, viewer) : null;
        }

        public override void AddInformation(List<string> info, int grip)
        {
            info.Add(UnitsMgr.DisplayStrWithUnits(Length, UnitType.Length, "f2"));
            base.AddInformation(info, grip);
        }

        public override string CopyText()
        {
            return string.Format("{0:f3}\t{1:f3}\t{2:f3}\t{3:f3}\t{4:f3}\t{5:f3}\t{6:f3}", _Coords.X, _Coords.Y, _Coords.Z,
                _EndCoords.X, _EndCoords.Y, _EndCoords.Z, Length);
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            if (!(anObj is EVDimensionClass other))
                throw new ArgumentException("Attempted AssignData from non EVDimensionClass object");
            base.AssignData(anObj, assignType);
            _EndCoords.AssignValues(other._EndCoords);
            AdvancedMode = other.AdvancedMode;
        }

        public override object Clone()
        {
            var clone = new EVDimensionClass();
            clone.AssignData(this, AssignDataType.Clone);
            return clone;
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            if (reader is XmlExtendedReader xr)
            {
                if (xr.ReadObjectValue("EndCoords") is T3DVector p) _EndCoords = p;
                AdvancedMode = xr.ReadBool("Advanced", false);
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            if (writer is XmlExtendedWriter xw)
            {
                xw.WriteValue("EndCoords", _EndCoords);
                xw.WriteValue("Advanced", AdvancedMode);
            }
        }
    }
}
