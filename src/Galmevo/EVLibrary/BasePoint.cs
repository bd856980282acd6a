using System;
using System.Collections.Generic;
using System.Xml;
using Calnoza.Utils.IO;
using QuateLio;
using static QuateLio.UndoManager;

namespace Galmevo.EVLibrary
{
    /// <summary>An entity that stands at one place (a node, hole or survey station): its coordinates move, transform, copy and save with it.</summary>
    public abstract class BasePoint : BaseEntity, ICoordinate
    {
        protected T3DVector _Coords = new T3DVector(0, 0, 0);

        protected BasePoint()
        {
        }

        /// <summary>A point at the given place, on the given layer.</summary>
        protected BasePoint(T3DVector coords, ILayer layer)
        {
            _Coords.AssignValues(coords);
            Layer = layer;
        }

        public T3DVector Coords
        {
            get { return _Coords; }
            set { SetCoords(value); }
        }

        /// <summary>Takes the given place's values.</summary>
        protected virtual void SetCoords(T3DVector coords)
        {
            _Coords.AssignValues(coords);
        }

        public override T3DVector GetOrigin() => _Coords;

        /// <summary>Shifts the point, then lets it follow the move (a hole takes its new collar and is drilled again).</summary>
        public override void Move(T3DVector offset, int grip)
        {
            base.Move(offset, grip);
            _Coords.AddOffset(offset.X, offset.Y, offset.Z);
            AfterMove();
        }

        public override void TransformMove(T3DTransform aMoveTrans, double scale, double angle, T3DTransform rotate, bool provUndo)
        {
            base.TransformMove(aMoveTrans, scale, angle, rotate, provUndo);
            aMoveTrans.ApplyTransform(_Coords);
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            base.AssignData(anObj, assignType);
            if (anObj is BasePoint other) _Coords.AssignValues(other._Coords);
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            if (reader is XmlExtendedReader xr)
            {
                if (xr.ReadObjectValue("Coords") is T3DVector p) _Coords = p;
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            if (writer is XmlExtendedWriter xw)
            {
                xw.WriteValue("Coords", _Coords);
            }
        }
    }
}
