/*
 * Represents one arc of the profile by its centre, radius and signed sweep, and derives its start
 * and end points from a start angle that the owning model sets. The model calls First on the first
 * segment and Calculate with the predecessor on each later one. Changing the centre, radius or
 * degrees asks the model to recalculate the whole chain. Setting an end point first fits a new
 * centre through both points. Stored Y and sweep signs are flipped against the public properties
 * by the model's direction constants.
 */
using System;

namespace Galmevo.SPTunnels.RadiusEditor
{
    public class Segment
    {
        private RadiusEditorModel _Model;
        private bool _Straight;
        private double _CentreX;
        private double _CentreY;
        private double _Radius;
        private double _Degrees;
        /// <summary>
        /// Radius minus the distance from this centre to the previous segment's end; zero for the
        /// first segment.
        /// </summary>
        private double _RadiusError;

        private double _StartX;
        private double _StartY;
        private double _EndX;
        private double _EndY;

        private double _StartAngle;
        private int _Position;

        public bool Straight
        {
            get
            {
                return _Straight;
            }
            set
            {
                _Straight = value;
            }
        }

        /// <summary>
        /// Uses the stored sweep, which is negative for positive user degrees while ANGLE_DIRECTION
        /// is -1; e.g. radius 5 and 30 user degrees give about -2.62.
        /// </summary>
        public double ArcLength
        {
            get
            {
                return _Radius * _Degrees * Math.PI / 180.0;
            }
        }

        /// <summary>
        /// centreY is stored as given, so callers pass stored Y, while degrees arrive in user sign
        /// and are flipped here. The start angle stays START_ANGLE until the model chains the
        /// segment.
        /// </summary>
        public Segment(RadiusEditorModel model, bool straight, double centreX, double centreY, double radius, double degrees)
        {
            _Model = model;
            _Straight = straight;
            _CentreX = centreX;
            _CentreY = centreY;
            _Radius = radius;
            _Degrees = degrees * RadiusEditorModel.ANGLE_DIRECTION;
            _RadiusError = 0;
            _StartAngle = RadiusEditorModel.START_ANGLE;

            CalculatePoints();
        }

        public void Calculate(Segment previous, int position)
        {
            // A shared centre means the same circle continues, so this segment starts where the
            // previous arc ended.
            if (_CentreX == previous._CentreX && _CentreY == previous._CentreY)
            {
                _StartAngle = previous.EndAngle;
            }
            else
            {
                double dy = (previous._EndY - _CentreY);
                double dx = (previous._EndX - _CentreX);

                // Points from this centre to the previous end, kept in 0 to 360; e.g. an end at
                // (3, 4) from the origin gives about 53.13.
                _StartAngle = Math.Atan2(dy, dx)*180/Math.PI;

                if (_StartAngle < 0.0) _StartAngle += 360.0;
            }
            _Position = position;
            CalculatePoints();
            // Positive when the previous end lies inside this circle; e.g. radius 5 and an end 4.5
            // away give 0.5, which Valid rejects.
            _RadiusError = _Radius - Math.Sqrt(Math.Pow(previous._EndY - _CentreY, 2.0) + Math.Pow(previous._EndX - _CentreX, 2.0));
        }

        public void First()
        {
            _RadiusError = 0.0;
            _Position = 0;
            // Places the start on x = 0. For a nonzero centre X, the radius is raised to at least
            // its magnitude so Asin stays in range. E.g. centre X 3 and radius 5 give 270 - 36.87
            // = 233.13, so start X is 3 + 5·cos(233.13°) = 0 and start Y is 4 below the stored
            // centre.
            if (_CentreX == 0)
            {
                _StartAngle = RadiusEditorModel.START_ANGLE;
            }
            else
            {
                if (Math.Abs(_CentreX) > _Radius) _Radius = Math.Abs(_CentreX);
                _StartAngle = RadiusEditorModel.START_ANGLE - Math.Asin(_CentreX/_Radius)*180/Math.PI;
            }
            CalculatePoints();
        }

        private void CalculatePoints()
        {
            // Both points come from the stored centre and angles, so they are in stored Y.
            _StartX = _CentreX + _Radius * Math.Cos(_StartAngle * Math.PI / 180.0);
            _StartY = _CentreY + _Radius * Math.Sin(_StartAngle * Math.PI / 180.0);
            _EndX = _CentreX + _Radius * Math.Cos(EndAngle * Math.PI / 180.0);
            _EndY = _CentreY + _Radius * Math.Sin(EndAngle * Math.PI / 180.0);
        }

        public override bool Equals(object s)
        {
            if (s == null || !(s is Segment))
            {
                return false;
            }
            Segment seg = (Segment)s;

            // Compares only defining values, so two segments placed differently in a chain can
            // still be equal.
            return _Straight == seg._Straight && _CentreX == seg._CentreX && _CentreY == seg._CentreY && _Radius == seg._Radius && _Degrees == seg._Degrees;
        }

        public override int GetHashCode()
        {
            return (int)(_CentreX + _CentreY + _Radius + _Degrees);
        }
        
        private double Min(double[] candidates)
        {
            double min = 1e99;
            foreach(double d in candidates)
            {
                if (d < min) min = d;
            }
            return min;
        }

        /// <summary>
        /// Shifts the angle by whole turns to the first value not below the lower bound, then tests
        /// it strictly against the upper one. E.g. with start 270 and end 240, 250 is crossed,
        /// while 180 becomes 540 and is not.
        /// </summary>
        private bool Crosses(double angle)
        {
            double lo = Math.Min(_StartAngle, EndAngle);
            double hi = Math.Max(_StartAngle, EndAngle);
            double a = angle + 360.0 * Math.Ceiling((lo - angle) / 360.0);
            return a < hi;
        }

        private double Max(double[] candidates)
        {
            double max = -1e99;
            foreach (double d in candidates)
            {
                if (d > max) max = d;
            }
            return max;
        }

        private void Recalculate()
        {
            _Model.Calculate();
        }

        public static double Distance(double x1, double y1, double x2, double y2)
        {
            return Math.Sqrt(Math.Pow(Math.Abs(x1 - x2),2) + Math.Pow(Math.Abs(y1 - y2),2));
        }

        /// <summary>
        /// Refits the circle after an end point moves, putting the centre one radius from both
        /// points on one side of the chord. If the half-chord exceeds the radius, the radius grows
        /// to it and the centre lands on the chord's midpoint. E.g. end (0, 0), start (6, 0) and
        /// radius 5 give half-chord 3, gamma acos(0.6), beta 0 and candidates (3, 4) and (3, -4).
        /// </summary>
        private void UpdatedPoints()
        {
            // x - center of chord
            double x = _EndX + (_StartX - _EndX)/2;
            double y = _EndY + (_StartY - _EndY)/2;
            double d = Distance(_StartX, _StartY, x, y);

            // Circle centre is this many units away from chord centre
            double H = Math.Sqrt(_Radius * Radius + d * d);

            // Ensure radius is large enough
            if (d > _Radius) _Radius = d;

            // angle from x to centre
            double gamma = Math.Acos(d / _Radius);
            // angle from chord
            double beta = Math.Atan2(_StartY - _EndY, _StartX - _EndX);

            // Wrapping theta into one turn leaves its cosine and sine unchanged.
            double theta = gamma + beta;
            if (theta < 0) theta += (Math.PI * 2);
            if (theta > (Math.PI * 2)) theta -= (Math.PI * 2);
            // Two possibilities, rotate one way or other from chord

            double x1 = _EndX + _Radius * Math.Cos(theta);
            double y1 = _EndY + _Radius * Math.Sin(theta);

            double x2 = _EndX + _Radius * Math.Cos(beta - gamma);
            double y2 = _EndY + _Radius * Math.Sin(beta - gamma);

            // Choose the closest point

            if (Distance(_CentreX, _CentreY, x1, y1) < Distance(_CentreX, _CentreY, x2, y2))
            {
                // Keeping the candidate nearer the old centre keeps the arc on the same side of
                // the chord.
                _CentreX = x1;
                _CentreY = y1;
            }
            else
            {
                _CentreX = x2;
                _CentreY = y2;
            }

            _StartAngle = Math.Atan2(_StartY - _CentreY, _StartX - _CentreX) * 180/Math.PI;
            if (_StartAngle < 0) _StartAngle += 360;
            double _EndAngle = Math.Atan2(_EndY - _CentreY, _EndX - _CentreX) * 180 / Math.PI;
            if (_EndAngle < 0) _EndAngle += 360;


            // The sweep keeps the sign of the stored degrees by adding or removing a full turn;
            // e.g. angles 300 and 330 with negative degrees give -330.
            double sweep = _EndAngle - _StartAngle;
            if (_Degrees < 0 && sweep > 0) sweep -= 360;
            else if (_Degrees > 0 && sweep < 0) sweep += 360;
            _Degrees = sweep;
            // The chain rerun recomputes start angles and points, so only the new centre, radius
            // and degrees carry over from here.
            Recalculate();
        }
        /// <summary>
        /// Pie-slice hit test. y arrives in public form, the angle around the centre must lie
        /// between the start and end angles for the current direction, and the distance must not
        /// exceed the radius.
        /// </summary>
        public bool Contains(double x, double y)
        {
            double ydash = y*RadiusEditorModel.Y_DIRECTION - _CentreY;
            double xdash = x - _CentreX;
            double angle = Math.Atan2(ydash, xdash) * 180/Math.PI;
            if (angle < 0) angle += 360;

            if (RadiusEditorModel.ANGLE_DIRECTION == 1 && (angle < _StartAngle || angle > EndAngle))
            {
                return false;
            }
            if (RadiusEditorModel.ANGLE_DIRECTION == -1 && (angle > _StartAngle || angle < EndAngle))
            {
                return false;
            }

            double radius = Math.Sqrt(ydash*ydash + xdash*xdash);
            if (radius > _Radius) return false;


            return true;
        }

        public double CentreX
        {
            get
            {
                return _CentreX;
            }

            set
            {
                // Recalculates only on a real change, and each recalculation reruns the whole
                // chain.
                if (_CentreX != value)
                {
                    _CentreX = value;
                    Recalculate();
                }
            }
        }

        public double CentreY
        {
            get
            {
                return _CentreY * RadiusEditorModel.Y_DIRECTION;
            }

            set
            {
                // Compares in public form, so setting the value already shown does nothing.
                if (CentreY != value)
                {
                    _CentreY = value * RadiusEditorModel.Y_DIRECTION;
                    Recalculate();
                }
            }        
        }

        public double Radius
        {
            get
            {
                return _Radius;
            }

            set
            {
                if (_Radius != value)
                {
                    _Radius = value;
                    Recalculate();
                }
            }        
        }

        public double Degrees
        {
            get
            {
                return _Degrees * RadiusEditorModel.ANGLE_DIRECTION;
            }

            set
            {
                if (Degrees != value)
                {
                    _Degrees = value * RadiusEditorModel.ANGLE_DIRECTION;
                    Recalculate();
                }
            }                    
        }

        public double RadiusError
        {
            get
            {
                return _RadiusError;
            }
        }

        public double StartX
        {
            get
            {
                return _StartX;
            }
            // Each end point setter refits the circle through UpdatedPoints, even when the value
            // is unchanged.
            set
            {
                _StartX = value;
                UpdatedPoints();
            }
        }

        public double StartY
        {
            get
            {
                return _StartY * RadiusEditorModel.Y_DIRECTION;
            }
            set
            {
                _StartY = value * RadiusEditorModel.Y_DIRECTION;
                UpdatedPoints();
            }
        }

        public double EndX
        {
            get
            {
                return _EndX;
            }
            set
            {
                _EndX = value;
                 UpdatedPoints();
            }
        }

        public double EndY
        {
            get
            {
                return _EndY * RadiusEditorModel.Y_DIRECTION;
            }
            set
            {
                _EndY = value * RadiusEditorModel.Y_DIRECTION;
                UpdatedPoints();
            }
        }

        public double StartAngle
        {
            get
            {
                return _StartAngle;
            }
        }

        public double EndAngle
        {
            get
            {
                return _StartAngle + _Degrees;
            }
        }

        public int Position
        {
            get
            {
                // One-based for display, while the stored index starts at 0.
                return _Position+1;
            }
        }

        public Extent Extent
        {
            get
            {
                // Gives bounds in stored Y that include the centre, both end points and any
                // leftmost, rightmost, lowest or highest circle point the sweep passes. Directions
                // not passed get ±1e99, so Min and Max ignore them.
                double minX = Crosses(180) ? _CentreX - Radius : 1.0E99;
                double maxX = Crosses(0) ? _CentreX + Radius : -1.0E99;
                double minY = Crosses(270) ? _CentreY - Radius : 1.0E99;
                double maxY = Crosses(90) ? _CentreY + Radius : -1.0E99;

                Extent e = new Extent(Min(new double[] { _StartX, _EndX, _CentreX, minX }),
                                      Max(new double[] { _StartX, _EndX, _CentreX, maxX }),
                                      Min(new double[] { _StartY, _EndY, _CentreY, minY }),
                                      Max(new double[] { _StartY, _EndY, _CentreY, maxY }));
                return e;
            }
        }

    }
}
