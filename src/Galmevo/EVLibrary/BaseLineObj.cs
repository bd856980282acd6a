using System;
using System.Collections.Generic;
using System.Xml;
using Calnoza.Utils.IO;
using QuateLio;
using static QuateLio.UndoManager;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// A straight line from a start to an end point (rows, baselines, sections), with its own
    /// local frame: X runs horizontally along the line from the start, Y horizontally to its left,
    /// Z up from the start's elevation.
    /// </summary>
    [XSerializable]
    public class BaseLineObj : BaseEntity
    {
        protected T3DVector _StartCoords = new T3DVector(0, 0, 0);
        protected T3DVector _EndCoords = new T3DVector(0, 0, 0);

        public BaseLineObj()
        {
        }

        public BaseLineObj(T3DVector p1, T3DVector p2)
        {
            _StartCoords.AssignValues(p1);
            _EndCoords.AssignValues(p2);
        }

        public BaseLineObj(T3DVector p1, T3DVector p2, ILayer alayer) : this(p1, p2)
        {
            Layer = alayer;
        }

        public T3DVector StartCoords
        {
            get { return _StartCoords; }
            set { _StartCoords.AssignValues(value); }
        }

        public T3DVector EndCoords
        {
            get { return _EndCoords; }
            set { _EndCoords.AssignValues(value); }
        }

        public double Length => T3DVector.Distance3D(_StartCoords, _EndCoords);

        /// <summary>Direction of the line in plan, clockwise from +Y (as T3DVector.HorzAngle).</summary>
        public double HorizontalAngle => new T3DVector(_EndCoords.X - _StartCoords.X, _EndCoords.Y - _StartCoords.Y, _EndCoords.Z - _StartCoords.Z).HorzAngle();

        /// <summary>The plan direction as a bearing from 0 to 2 pi.</summary>
        public double Bearing => NormaliseAngle(HorizontalAngle);

        /// <summary>The bearing at right angles to the line (its right side), from 0 to 2 pi.</summary>
        public double HorizontalAnglePlus90()
        {
            return NormaliseAngle(HorizontalAngle + Math.PI / 2.0);
        }

        /// <summary>Angle of the line above the horizontal (negative when it falls).</summary>
        public double Dip => Math.PI / 2.0 - new T3DVector(_EndCoords.X - _StartCoords.X, _EndCoords.Y - _StartCoords.Y, _EndCoords.Z - _StartCoords.Z).VertAngle();

        private static double NormaliseAngle(double angle)
        {
            angle %= 2.0 * Math.PI;
            return angle < 0 ? angle + 2.0 * Math.PI : angle;
        }

        /// <summary>The transform that takes local coordinates to world coordinates.</summary>
        public T3DTransform MakeLCSTransform()
        {
            T3DTransform ret = new T3DTransform();
            ret.RotateAboutZ(Math.PI / 2.0 - HorizontalAngle);
            ret.Translate(_StartCoords.X, _StartCoords.Y, _StartCoords.Z);
            ret.ReadyToUse();
            return ret;
        }

        /// <summary>A world point in the line's frame: distance along, offset left, height above the start.</summary>
        public void GetLocalCoords(T3DVector point, out double distance, out double offset, out double elevation)
        {
            double a = Math.PI / 2.0 - HorizontalAngle;
            double dx = point.X - _StartCoords.X;
            double dy = point.Y - _StartCoords.Y;

            distance = dx * Math.Cos(a) + dy * Math.Sin(a);
            offset = -dx * Math.Sin(a) + dy * Math.Cos(a);
            elevation = point.Z - _StartCoords.Z;
        }

        public T3DVector GetLocalCoords(T3DVector point)
        {
            GetLocalCoords(point, out double x, out double y, out double z);
            return new T3DVector(x, y, z);
        }

        /// <summary>The distance along the line and the offset from it of a world point.</summary>
        public void GetLocalMeasures(T3DVector point, out double distance, out double offset)
        {
            GetLocalCoords(point, out distance, out offset, out _);
        }

        /// <summary>The world point at the given local coordinates, put into worldPoint.</summary>
        public void GetWorldCoord(double distance, double offset, double elevation, T3DVector worldPoint)
        {
            worldPoint.AssignValues(distance, offset, elevation);
            MakeLCSTransform().ApplyTransform(worldPoint);
        }

        public override T3DVector GetOrigin() => _StartCoords;

        public override IEnumerable<T3DVector> Grips()
        {
            yield return _StartCoords;
            yield return _EndCoords;
        }

        public override int GripCount() => 2;

        public override T3DVector GetGrip(int grip) => grip == 1 ? _EndCoords : _StartCoords;

        public override IEnumerable<Classes.SimpleLineSegment> GetLineSegments()
        {
            yield return new Classes.SimpleLineSegment(_StartCoords, _EndCoords);
        }

        /// <summary>Moves the start (grip 0), the end (grip 1), or the whole line (grip -1).</summary>
        public override void Move(T3DVector offset, int grip)
        {
            base.Move(offset, grip);
            if (grip != 1) _StartCoords.AddOffset(offset.X, offset.Y, offset.Z);
            if (grip != 0) _EndCoords.AddOffset(offset.X, offset.Y, offset.Z);
        }

        public override void TransformMove(T3DTransform aMoveTrans, double scale, double angle, T3DTransform rotate, bool provUndo)
        {
            base.TransformMove(aMoveTrans, scale, angle, rotate, provUndo);
            aMoveTrans.ApplyTransform(_StartCoords);
            aMoveTrans.ApplyTransform(_EndCoords);
        }

        /// <summary>Lines are drawn by the view objects of their subclasses.</summary>
        public override IViewObject GetViewObject(IDataView viewer)
        {
            return null;
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            if (!(anObj is BaseLineObj other))
                throw new ArgumentException("Attempted AssignData from non BaseLineObj object");
            base.AssignData(anObj, assignType);
            _StartCoords.AssignValues(other._StartCoords);
            _EndCoords.AssignValues(other._EndCoords);
        }

        public override object Clone()
        {
            var clone = (BaseLineObj)Activator.CreateInstance(GetType());
            clone.AssignData(this, AssignDataType.Clone);
            return clone;
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            XmlExtendedReader xr = reader as XmlExtendedReader;
            xr.ReadWrapper();
            if (xr.ReadObjectValue("StartCoords") is T3DVector s) _StartCoords = s;
            if (xr.ReadObjectValue("EndCoords") is T3DVector e) _EndCoords = e;
            xr.EndWrapper();
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            XmlExtendedWriter xw = writer as XmlExtendedWriter;
            xw.WriteWrapper("BaseLineObj");
            xw.WriteValue("StartCoords", _StartCoords);
            xw.WriteValue("EndCoords", _EndCoords);
            xw.EndWrapper();
        }
    }
}
