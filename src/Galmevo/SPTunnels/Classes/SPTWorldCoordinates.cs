/*
 * Maps points from a tunnel's local frame into world coordinates. It locates a point at
 * DistanceAlongLine on the ProjectLine polyline and orients the frame along that segment. In world
 * mode GetValidTransform must run before TransformPoint, because TransformPoint only applies the
 * stored transform; in local mode points are copied unchanged. The transform itself is neither
 * saved to XML nor copied by AssignData, so after loading or copying it is rebuilt only by
 * GetValidTransform.
 */
using Calnoza.Utils;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using static QuateLio.UndoManager;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using static System.Math;

namespace Galmevo.SPTunnels.Classes
{
    [XSerializable]
    public class SPTWorldCoordinates : IXmlSerializable, ICloneable
    {
        // Must only be changed by assigning values
        private double _Camber;
        private double _DistanceAlongLine;
        private T3DVector _TunnelLineOffset = new T3DVector();
        private List<T3DVector> _ProjectLine = new List<T3DVector>();
        private T3DTransform _Transform = new T3DTransform();
        /// <summary>
        /// Starts in local mode, where TransformPoint copies points unchanged.
        /// </summary>
        private bool _UseLocalCoordinates = true;
        private double _StartingChainage;

        #region Constructors

        public SPTWorldCoordinates()
        {
            _Transform.ReadyToUse();
        }

        #endregion

        #region Properties

        public double Camber { get => _Camber; set => _Camber = value; }
        public double DistanceAlongLine { get => _DistanceAlongLine; set => _DistanceAlongLine = value; }
        public T3DVector TunnelLineOffset => _TunnelLineOffset;
        public List<T3DVector> ProjectLine => _ProjectLine;
        public T3DTransform Transform => _Transform;
        public bool UseLocalCoordinates { get => _UseLocalCoordinates; set => _UseLocalCoordinates = value; }
        public double StartingChainage { get => _StartingChainage; set => _StartingChainage = value; }
        #endregion

        /// <summary>
        /// In local mode the transform is reset to identity. In world mode it is rebuilt, but if no
        /// origin can be found the previous transform is kept, and this returns false.
        /// </summary>
        public bool GetValidTransform()
        {
            // Local mode replaces the transform object rather than changing the old one, so a
            // caller still holding the previous Transform reference keeps the old transform.
            if (_UseLocalCoordinates)
            {
                _Transform = new T3DTransform();
                _Transform.ReadyToUse();
                return true;
            }
            else
            {
                // The project line is walked twice, once inside CalculateTransform and once here,
                // only to report whether an origin exists.
                CalculateTransform();
                return GetProjectOrigin(new T3DVector(), out _, out _);
            }
        }

        public void TransformPoint(T3DVector aPt, T3DVector ResPt)
        {
            if (_UseLocalCoordinates)
                ResPt.AssignData(aPt);
            else
                ResPt.AssignData(_Transform.Transform(aPt));
        }

        public void GetExtents(T3DRectPrism extents)
        {
            // Adds only the project line points to the given extents. It does not clear them
            // first, and an empty line leaves them unchanged.
            foreach (var item in _ProjectLine)
            {
                extents.Include(item);
            }
        }

        /// <summary>
        /// Gives a bearing measured clockwise from +Y (north) from the X and Y deltas. For example
        /// a=1, b=0 gives PI/2 (east). When |a| &lt; 0.0001 the result is 0 or PI, and b=0 gives
        /// PI.
        /// </summary>
        private double CalcBearing(double a, double b)
        {
            if (Abs(a) < 0.0001)
            {
                if (Sign(b) > 0)
                    return 0.0;
                else
                    return PI;
            }
            else
                return (PI / 2) - Atan2(b, a);
        }

        /// <summary>
        /// Walks the polyline, subtracting each segment's length from the remaining distance until
        /// the distance falls inside a segment, then interpolates. For example, with points
        /// (0,0,0), (10,0,0), (10,10,0) and a distance of 15, the first segment takes 10 and leaves
        /// 5, which is half of the second segment, giving origin (10,5,0), bearing 0 and dip 0.
        /// Fewer than two points, or a distance past the end, returns false with zero bearing and
        /// dip.
        /// </summary>
        private bool GetProjectOrigin(T3DVector origin, out double bearing, out double dip)
        {
            if (_ProjectLine.Count < 2)
            {
                bearing = 0.0;
                dip = 0.0;
                return false;
            }

            double lDistance = _DistanceAlongLine;
            double lDip = 0;
            double lDipDirection = 0;
            for (int i = 0; i < _ProjectLine.Count - 1; i++)
            {
                var startPt = _ProjectLine[i];
                var endPt = _ProjectLine[i + 1];
                var delX = endPt.X - startPt.X;
                var delY = endPt.Y - startPt.Y;
                var delZ = endPt.Z - startPt.Z;
                var segLen = Sqrt((delX * delX) + (delY * delY) + (delZ * delZ));

                // Zero-length segments do not update the dip and direction, so they keep the
                // values of the last segment with length.
                if (segLen > 0.0001)
                {
                    lDip = Atan2(delZ, Sqrt((delX * delX) + (delY * delY)));
                    lDipDirection = CalcBearing(delX, delY);
                }

                if (lDistance <= segLen)
                {
                    // When the origin lands on a zero-length segment, the start point is used and
                    // the orientation comes from the previous segment, or 0 if every earlier
                    // segment had no length.
                    if (Abs(segLen) < 0.0001)
                    {
                        origin.AssignData(startPt);
                        bearing = lDipDirection;
                        dip = lDip;
                        return true;
                    }
                    // A negative distance gives a negative ratio on the first segment, placing the
                    // origin before its start point.
                    var theRatio = lDistance / segLen;
                    origin.AssignValues(startPt.X + (delX * theRatio),
                                 startPt.Y + (delY * theRatio),
                                 startPt.Z + (delZ * theRatio));

                    bearing = CalcBearing(delX, delY);
                    dip = Atan2(delZ, Sqrt((delX * delX) + (delY * delY)));
                    return true;
                }
                else
                    lDistance -= segLen;
            }

            bearing = 0.0;
            dip = 0.0;
            return false;
        }

        /// <summary>
        /// Calculate Camber and Leveling Transform for MappingLevel
        /// </summary>
        private void CalculateTransform()
        {
            // If no origin is found, _Transform is left untouched and keeps its previous value.
            double lDip, lDipDirection;
            T3DVector lOrigin = new T3DVector();
            if (GetProjectOrigin(lOrigin, out lDipDirection, out lDip))
            {
                _Transform = new T3DTransform();
                // The calls are made in this order: shift by the tunnel line offset in X and Y,
                // turn a quarter turn about X, apply camber about Y, dip about X, bearing about Z,
                // then move to the origin. Rotations do not commute, so reordering them changes
                // the result.
                _Transform.Translate(-_TunnelLineOffset.X, -_TunnelLineOffset.Y, 0.0);
                _Transform.RotateAboutX(PI/2);
                _Transform.RotateAboutY(-_Camber);
                _Transform.RotateAboutX(lDip);
                _Transform.RotateAboutZ(-lDipDirection);
                _Transform.Translate(lOrigin.X, lOrigin.Y, lOrigin.Z);

                _Transform.ReadyToUse();
            }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var item = reader as XmlExtendedReader;

            _Camber = item.ReadDouble("Camber", _Camber);
            _DistanceAlongLine = item.ReadDouble("DistanceAlongLine", _DistanceAlongLine);
            // TunnelLineOffset is replaced by the object read, and the transform is not read, so
            // it keeps its old value until GetValidTransform runs.
            _TunnelLineOffset = item.ReadObjectValue("TunnelLineOffset") as T3DVector;
            item.ReadList("ProjectLine", _ProjectLine);
            _UseLocalCoordinates = item.ReadBool("UseLocalCoordinates", _UseLocalCoordinates);
            _StartingChainage = item.ReadDouble("StartingChainage", _StartingChainage);
        }

        public void WriteXml(XmlWriter writer)
        {
            var item = writer as XmlExtendedWriter;

            item.WriteValue("Camber", _Camber);
            item.WriteValue("DistanceAlongLine", _DistanceAlongLine);
            item.WriteValue("TunnelLineOffset", _TunnelLineOffset);
            item.WriteList("ProjectLine", _ProjectLine);
            item.WriteValue("UseLocalCoordinates", _UseLocalCoordinates);
            item.WriteValue("StartingChainage", _StartingChainage);
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            var copy = new SPTWorldCoordinates();
            copy.AssignData(this);

            return copy;
        }

        public void AssignData(object anObj, AssignDataType assignType)
        {
            if (!(anObj is SPTWorldCoordinates theObj)) throw new ArgumentException("Attempted AssignData from non SPTWorldCoordinates object");

            _Camber = theObj._Camber;
            _DistanceAlongLine = theObj._DistanceAlongLine;
            // The offset vector and the line are copied through T3DVector.Clone and
            // CalnozaUtils.DeepCloneList rather than by reference; _Transform is not copied, so
            // the target keeps its own.
            _TunnelLineOffset = theObj._TunnelLineOffset.Clone() as T3DVector;
            _ProjectLine = CalnozaUtils.DeepCloneList<T3DVector>(theObj._ProjectLine);
            _UseLocalCoordinates = theObj._UseLocalCoordinates;
            _StartingChainage = theObj._StartingChainage;
        }

        public void AssignData(object anObj)
        {
            AssignData(anObj, AssignDataType.Clone);
        }


        #endregion

    }

}
