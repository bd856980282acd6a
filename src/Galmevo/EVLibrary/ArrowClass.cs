/*
 * An arrow entity whose two ends are held vectors: the start is its origin and grip 0, and the end
 * is grip 1. Moves, transforms, undo copies and XML all act on both ends, and it gets a view
 * object only in the OpenGL view.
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
    /// <summary>An arrow from a start point to an end point, its head at the end; the ends are its grips.</summary>
    [XSerializable]
    public class ArrowClass : BaseEntity
    {
        /// <summary>
        /// The setters, the constructor and AssignData call AssignValues on these vectors rather
        /// than assigning the fields; ReadXml is the one place that assigns them. Grips and GetGrip
        /// return these same vector objects.
        /// </summary>
        private T3DVector _StartCoords = new T3DVector(0, 0, 0);
        private T3DVector _EndCoords = new T3DVector(0, 0, 0);

        public ArrowClass()
        {
        }

        public ArrowClass(T3DVector start, T3DVector end, ILayer layer)
        {
            _StartCoords.AssignValues(start);
            _EndCoords.AssignValues(end);
            Layer = layer;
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

        /// <summary>
        /// Straight-line distance between the ends in three dimensions.
        /// </summary>
        public double Length => T3DVector.Distance3D(_StartCoords, _EndCoords);

        /// <summary>Length of the head's sides, in screen pixels at the view's scale.</summary>
        public double HeadSize { get; set; } = 5;


        public override T3DVector GetOrigin() => _StartCoords;

        public override IEnumerable<T3DVector> Grips()
        {
            yield return _StartCoords;
            yield return _EndCoords;
        }

        public override int GripCount() => 2;

        /// <summary>
        /// Any grip number other than 1 gives the start.
        /// </summary>
        public override T3DVector GetGrip(int grip) => grip == 1 ? _EndCoords : _StartCoords;

        public override IEnumerable<Classes.SimpleLineSegment> GetLineSegments()
        {
            yield return new Classes.SimpleLineSegment(_StartCoords, _EndCoords);
        }

        /// <summary>Moves one end (grip 0 or 1), or the whole line when grip is -1.</summary>
        public override void Move(T3DVector offset, int grip)
        {
            // Grip 0 moves only the start and grip 1 only the end; -1, or any other number, moves
            // both ends.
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

        /// <summary>
        /// Other viewers get no view object for the arrow.
        /// </summary>
        public override IViewObject GetViewObject(IDataView viewer)
        {
            return viewer is EVOpenGLControl ? new EVArrowViewObj(this, viewer) : null;
        }

        public override void AddInformation(List<string> info, int grip)
        {
            // The start and then the end coordinates come before the base entity's lines.
            info.Add(_StartCoords.asCoordsText());
            info.Add(_EndCoords.asCoordsText());
            base.AddInformation(info, grip);
        }

        public override void AssignData(object anObj, AssignDataType assignType)
        {
            if (!(anObj is ArrowClass other))
                throw new ArgumentException("Attempted AssignData from non ArrowClass object");
            base.AssignData(anObj, assignType);
            _StartCoords.AssignValues(other._StartCoords);
            _EndCoords.AssignValues(other._EndCoords);
            HeadSize = other.HeadSize;
        }

        public override object Clone()
        {
            var clone = new ArrowClass();
            clone.AssignData(this, AssignDataType.Clone);
            return clone;
        }

        public override void ReadXml(XmlReader reader)
        {
            base.ReadXml(reader);
            if (reader is XmlExtendedReader xr)
            {
                // An end is only replaced when the file holds a vector under its name; otherwise
                // the vector already held stays. A missing HeadSize reads as 5, the property's
                // default.
                if (xr.ReadObjectValue("Start") is T3DVector s) _StartCoords = s;
                if (xr.ReadObjectValue("End") is T3DVector e) _EndCoords = e;
                HeadSize = xr.ReadDouble("HeadSize", 5);
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            if (writer is XmlExtendedWriter xw)
            {
                xw.WriteValue("Start", _StartCoords);
                xw.WriteValue("End", _EndCoords);
                xw.WriteValue("HeadSize", HeadSize);
            }
        }
    }
}
