/*
 * A point entity that adds a bearing and a radius, which give it two grips: the stored base point
 * and a tip computed from them on each call. Moving grip 0 is left to the base class. Any other
 * grip turns the arrow, after recording an edit undo. AssignData, Clone, ReadXml and WriteXml
 * carry Bearing and Radius on top of the base data.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Calnoza.Utils.IO;
using QuateLio;
using static QuateLio.UndoManager;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// A north arrow: it stands at Coords and points along Bearing (radians) with length Radius.
    /// Grip 0 moves it; grip 1, its tip, turns it with the radius held.
    /// </summary>
    [XSerializable]
    public class NorthPointClass : BasePoint
    {
        public NorthPointClass()
        {
        }

        public NorthPointClass(T3DVector coords, double bearing, double radius, ILayer layer)
        {
            _Coords.AssignValues(coords);
            Bearing = bearing;
            Radius = radius;
            Layer = layer;
        }

        public double Bearing { get; set; }

        /// <summary>
        /// ReadXml uses the same default, so a file without Radius gives the value of a fresh
        /// object.
        /// </summary>
        public double Radius { get; set; } = 10.0;

        /// <summary>The tip of the arrow.</summary>
        public T3DVector EndPoint()
        {
            // Returns a new vector on every call, so the tip is never stored and cannot be edited
            // in place.
            return new PolarVector(_Coords, Bearing, Math.PI / 2, Radius).GetEndPoint();
        }

        public override IEnumerable<T3DVector> Grips()
        {
            yield return _Coords;
            yield return EndPoint();
        }

        public override int GripCount() => 2;

        /// <summary>
        /// Any grip other than 0 gives the tip.
        /// </summary>
        public override T3DVector GetGrip(int grip) => grip == 0 ? _Coords : EndPoint();

        public override void Move(T3DVector offset, int grip)
        {
            if (grip == 0)
            {
                base.Move(offset, grip);
                return;
            }
            // Recorded before Bearing changes. With no owner, no undo is recorded.
            _Owner?.UndoManager.MarkForEditUndo(this);
            // Built without the base point, so the end here is the tip measured from Coords.
            // Adding the offset therefore moves the tip the way the drag does.
            PolarVector pv = new PolarVector(Bearing, Math.PI / 2, Radius);
            T3DVector end = pv.GetEndPoint();
            end.AddVector(offset);
            pv.AssignEnd(end);
            // Only the bearing is taken and Radius stays the same, so dragging the tip farther out
            // turns the arrow without lengthening it.
            Bearing = pv.HorzAngle();
        }

        public override IViewObject GetViewObject(IDataView viewer)
        {
            return viewer is EVOpenGLControl ? new EVNorthPointViewObj(this, viewer) : null;
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            if (!(anObj is NorthPointClass other))
                throw new ArgumentException("Attempted AssignData from non NorthPointClass object");
            base.AssignData(anObj, assignType);
            Bearing = other.Bearing;
            Radius = other.Radius;
        }

        public override object Clone()
        {
            var clone = new NorthPointClass();
            clone.AssignData(this, AssignDataType.Clone);
            return clone;
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            if (reader is XmlExtendedReader xr)
            {
                Bearing = xr.ReadDouble("Bearing", 0.0);
                Radius = xr.ReadDouble("Radius", 10.0);
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            if (writer is XmlExtendedWriter xw)
            {
                xw.WriteValue("Bearing", Bearing);
                xw.WriteValue("Radius", Radius);
            }
        }
    }
}
