/*
 * Models one segment of a closed profile: a straight line when the radius is zero, otherwise a
 * circular arc of that radius from a start point to an end point. Every change to a point or the
 * radius reruns CalculateCentre, which finds the arc's centre, its apex and the angle it spans, or
 * flags an error. Those derived values feed the angle properties, the hit test in Contains and the
 * bounding box in Extent. When no centre exists, these fall back to zero or to the start point.
 */
using System;
using System.Linq;
using Galmevo.EVLibrary;

namespace Galmevo.SPTunnels.RadiusEditor
{
    public class RadiusSegment
    {
        private RadiusSegmentEditorModel _Model;
        private double _StartX, _StartY;
        private double _EndX, _EndY;
        private double _Radius;
        private bool _RadiusError;
        private double _EnclosedAngle;
        /// <summary>
        /// Both stay null for a straight segment or a failed calculation. _External is the point on
        /// the arc halfway along it and serves only the bounding box.
        /// </summary>
        private T3DVector _Centre = null, _External = null;

        public RadiusSegment(RadiusSegmentEditorModel model, double startX, double startY, double endX, double endY, double radius)
        {
            _Model = model;
            _StartX = startX;
            _StartY = startY;
            _EndX = endX;
            _EndY = endY;
            _Radius = radius;
            _RadiusError = false;

            CalculatePoints();
        }

        private void CalculatePoints()
        {
            // The error flag is the inverse of CalculateCentre's success, so it is refreshed on
            // each recalculation.
            _RadiusError = ! CalculateCentre();
        }

        public override bool Equals(Object s)
        {
            if ((s == null) || (!(s is RadiusSegment)))
                return false;

            RadiusSegment r = (RadiusSegment)s;

            // Only the start point and radius are compared; the end point is left out. The single
            // & evaluates all three comparisons.
            return (_StartX == r._StartX) &
                   (_StartY == r._StartY) &
                   (_Radius == r._Radius);
        }

        public override int GetHashCode()
        {
            return (int) (_StartX + _StartY + _EndX + _EndY + _Radius);
        }

        private double Min(double[] candidates)
        {
            // An empty array yields Double.MaxValue; Max likewise yields Double.MinValue.
            double res = Double.MaxValue;

            foreach (double candidate in candidates)
            {
                res = Math.Min(candidate, res);
            }
            return res;
        }

        private double Max(double[] candidates)
        {
            double res = Double.MinValue;

            foreach (double candidate in candidates)
            {
                res = Math.Max(candidate, res);
            }
            return res;
        }

        /// <summary>
        /// Euclidean distance between two points in the plane.
        /// </summary>
        public static double Distance(double x1, double y1, double x2, double y2)
        {
            return Math.Sqrt(Math.Pow(Math.Abs(x1 - x2), 2) + Math.Pow(Math.Abs(y1 - y2), 2));
        }

        public bool Contains(double x, double y)
        {
            // Without a centre there is no arc to hit, so straight and failed segments never
            // match.
            if (_Centre == null)
                return false;

            double angle  = Math.Atan2(y - _Centre.Y, x - _Centre.X);
            double radius = EVGeometricAlgor.Distance2D(new T3DVector(x, y, 0), _Centre);
            double delta  = angle - StartAngle;
            if (delta < 0)
                delta += 2 * Math.PI;

            // The angle measured from the start angle is brought into [0, 2pi) and compared with
            // the sweep. A hit also has to lie within 10% of the radius from the arc.
            return (delta <= SweepAngle) &&
                   Math.Abs(radius - _Radius) < (_Radius * 0.1);
        }

        public double StartX
        {
            get { return _StartX; }
            set
            {
                // Recalculates only when the value changes. EndX and EndY recalculate on every
                // assignment, which RadiusSegmentEditorModel.Calculate performs for each segment.
                if (_StartX != value)
                {
                    _StartX = value;
                    CalculatePoints();
                }
            }
        }

        public double StartY
        {
            get { return _StartY; }
            set
            {
                if (_StartY != value)
                {
                    _StartY = value;
                    CalculatePoints();
                }
            }
        }

        public double Radius
        {
            get { return _Radius; }
            set
            {
                if (_Radius != value)
                {
                    _Radius = value;
                    CalculatePoints();
                }
            }
        }

        public bool RadiusError { get { return _RadiusError; } }

        public double EndX
        {
            get { return _EndX; }
            set { _EndX = value;
                  CalculatePoints(); }
        }

        public double EndY
        {
            get { return _EndY; }
            set { _EndY = value;
                  CalculatePoints(); }
        }

        public double CentreX
        {
            // Zero when there is no centre, that is, for a straight segment or after an error.
            get { return (_Centre != null) ? _Centre.X : 0; }
        }

        public double CentreY
        {
            get { return (_Centre != null) ? _Centre.Y : 0; }
        }

        public double StartAngle
        {
            get
            {
                // Angle of the start point seen from the centre, in radians in (-pi, pi]. The arc
                // runs counter-clockwise from here by SweepAngle, which is also how Contains
                // measures it.
                return (_RadiusError) ? 0 : Math.Atan2(_StartY - _Centre.Y, _StartX - _Centre.X);
            }
        }

        public double SweepAngle
        {
            // Comes from Acos, so it is at most pi, and zero for a straight segment or an error.
            get { return _EnclosedAngle; }
        }

        public Extent Extent
        {
            get
            {
                double ex, ey;

                if (_External != null)
                {
                    ex = _External.X;
                    ey = _External.Y;
                }
                else
                {
                    ex = _StartX;
                    ey = _StartY;
                }

                // Box over the start point, the end point and the apex, passed as x min, x max, y
                // min, y max.
                Extent e = new Extent(
                    Min(new double[] {_StartX, _EndX, ex}), Max(new double[] {_StartX, _EndX, ex}),
                    Min(new double[] {_StartY, _EndY, ey}), Max(new double[] {_StartY, _EndY, ey}));
                return e;
            }
        }

        private bool CalculateCentre()
        {
            try
            {
                _Centre = _External = null;
                _EnclosedAngle = 0;

                double x1 = _StartX;
                double y1 = _StartY;
                double x2 = _EndX;
                double y2 = _EndY;
                double r = _Radius;

                // A zero radius is a valid straight segment with no centre and no sweep.
                if (r == 0)
                    return true;

                double dx = x2 - x1;
                double dy = y2 - y1;

                double d = Math.Sqrt(dx * dx + dy * dy);
                // A start and end closer than 0.1 give no usable chord direction, so this counts
                // as an error.
                if (d < 0.1)
                    return false;

                dx /= d;
                dy /= d;

                // midpoint

                double mx = (x2 + x1) / 2.0;
                double my = (y2 + y1) / 2.0;

                // A chord longer than the diameter cannot lie on the circle.
                if (r < d/2)
                    return false;
                // e is the distance from the chord midpoint to the centre. For example, start
                // (2,2), end (-2,2) and r 5 give d 4 and e = sqrt(25 - 4) ≈ 4.583.
                double e = Math.Sqrt(r * r - d * d / 4);

                // direction of centre
                _Centre = new T3DVector(mx - dy * e, my + dx * e, 0);
                // The centre lies e to the left of the start-to-end direction and the apex r - e
                // to the right. In the example, the centre is (0, -2.583) and the apex (0, 2.417),
                // which is 5 from the centre.
                _External = new T3DVector(mx + dy * (r - e), my - dx * (r - e), 0);

                // calc angle

                T3DVector fromCentreToSource = new T3DVector(x1 - _Centre.X, y1 - _Centre.Y, 0);
                T3DVector fromCentreToDest   = new T3DVector(x2 - _Centre.X, y2 - _Centre.Y, 0);

                fromCentreToSource.Normalize();
                fromCentreToDest.Normalize();

                // Angle between the two unit radii. In the example, the dot product is 17/25 =
                // 0.68, giving about 0.823 rad (47.2 degrees).
                _EnclosedAngle = Math.Acos(fromCentreToSource.DotProduct(fromCentreToDest));

                return true;
            }
            catch (Exception)
            {
                // Any exception is reported as a calculation error instead of propagating.
                return false;
            }
        }
    }
}
