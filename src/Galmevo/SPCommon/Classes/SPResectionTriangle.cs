/*
 * Models one triangle of a resection: two control points, each with a reading taken from the
 * unknown instrument station. The constructor derives the circle through both points and the
 * station from the angle the two readings subtend, and SPNewResection intersects these circles.
 * GetMeanStationEstimate instead solves the station from horizontal distances by the law of
 * cosines. It works back from each point, averages the two results, and records a height residual
 * and an orientation correction. TestValid sets the status that GetMeanStationEstimate checks
 * before solving.
 */
using System;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;
using QuateLio;

namespace Galmevo.SPCommon.Classes
{
    public class SPResectionTriangle
    {
        private static double ANGLE_TOL_VALUE = 0.008726646259971648;   // 0.5 deg
        private static double SMALL_ANGLE     = 0.00017453292519943296; // 0.01 deg

        /// <summary>
        /// Replaced in CalcCentre by the line from P1 to P2. Its horizontal length and bearing
        /// drive every later calculation here.
        /// </summary>
        private          PolarVector              _Base = new PolarVector ();
        private          SPResectionPrimitive     _P1;
        private          SPResectionPrimitive     _P2;
        private readonly double                   _InstrumentHeight;
        private          bool                     _Disabled;
        private          double                   _Radius;
        private          T3DVector                _Centre;
        private          double                   _HorizCorr;
        /// <summary>
        /// 1900 until TestValid or a caller-visible check changes it. GetMeanStationEstimate solves
        /// only for 1900 or 1904.
        /// </summary>
        private          int                      _iStatus = 1900;
        private          string                   _sStatus;
        private          double                   _Residual;

        public string Name
        {
            get { return _P1.Name + ("-" + _P2.Name); }
        }

        public SPResectionPrimitive P1
        {
            get { return _P1; }
        }

        public SPResectionPrimitive P2
        {
            get { return _P2; }
        }

        public bool Disabled
        {
            get { return _Disabled; }
            set { _Disabled = value; }
        }

        public T3DVector Centre
        {
            get { return _Centre; }
        }

        public double Radius
        {
            get { return _Radius; }
        }

        public double HorizCorr
        {
            get { return _HorizCorr; }
            set { _HorizCorr = value; }
        }

        public T3DVector Station
        {
            get { return _P1.Station; }
        }

        public double Residual
        {
            get { return _Residual; }
        }

        public int iStatus
        {
            get { return _iStatus; }
        }

        public string sStatus
        {
            get { return _sStatus; }
        }

        public SPResectionTriangle(SPResectionPrimitive p1, SPResectionPrimitive p2, double instrumentHeight)
        {
            _InstrumentHeight = instrumentHeight;
            _P1               = p1;
            _P2               = p2;
            CalcCentre();
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// The angle between the two readings is the inscribed angle over chord P1-P2. This gives
        /// the radius, and the centre is reached by stepping one radius from each end of the chord
        /// and averaging the two end points.
        /// </summary>
        private void CalcCentre()
        {
            _Base = new PolarVector(_P1.Station, _P2.Station);
            double diffAngle = Math.Abs(_P1.Reading.HorzAngle() - _P2.Reading.HorzAngle());
            // Folds a reflex difference back under PI. For example, 300 degrees becomes 360 - 300
            // = 60 degrees.
            if ( diffAngle > Math.PI && diffAngle < EVGeometricAlgor.PI2 )
                diffAngle = EVGeometricAlgor.PI2 - diffAngle;

            double b = _Base.HorzLength();
            // For b = 100 and diffAngle = 30 degrees, sin = 0.5, so the radius is 100 / (2 * 0.5)
            // = 100. A zero angle difference makes the radius infinite in double arithmetic.
            _Radius = b / (2.0 * Math.Sin(diffAngle));

            // In the isosceles triangle P1, P2, centre, the apex angle is 2 * diffAngle, so each
            // base angle is PI/2 - diffAngle. That is theta, the turn from the chord to the
            // radius.
            double theta  = EVGeometricAlgor.PI_2 - diffAngle;
            double delta1 = EVGeometricAlgor.AngleAdd(_P2.Reading.HorzAngle(), -(_P1.Reading.HorzAngle()));

            SurveyReading v1     = new SurveyReading();
            double        horiz1 = EVGeometricAlgor.AngleAdd(_Base.HorzAngle(), -theta);
            v1.AssignStart(_P1.Station);
            v1.Length = _Radius;
            if ( delta1 > Math.PI && delta1 < EVGeometricAlgor.PI2 )             // this case equals a negative number
                v1.SetHorzAngle(horiz1);
            else
                v1.SetHorzAngle(EVGeometricAlgor.AngleAdd(_Base.HorzAngle(), theta));

            // v2 starts at P2 on the reversed base bearing and turns by theta the opposite way to
            // v1, so both should end at the same centre. The midpoint evens out any difference.
            SurveyReading v2 = new SurveyReading();
            v2.AssignStart(_P2.Station);
            v2.Length = _Radius;
            if ( delta1 > 0 && delta1 < Math.PI )   // rotate by 180 deg
                v2.SetHorzAngle(EVGeometricAlgor.AngleAdd(_Base.HorzAngle(), -theta + Math.PI));
            else
                v2.SetHorzAngle(EVGeometricAlgor.AngleAdd(_Base.HorzAngle(), theta + Math.PI));

            _Centre = T3DVector.FindIntermediate(v1.GetEndPoint(), v2.GetEndPoint(), 0.5);
        }

        /// <summary>
        /// The start is raised by the target height before the end point is taken, and the
        /// instrument height is taken off the result.
        /// </summary>
        private T3DVector CalcPoint(T3DVector station, double horizAngle, double vertAngle, double range, double targetHeight)
        {
            SurveyReading r = new SurveyReading();
            r.AssignStart(station);
            r.AssignFromAngles(horizAngle, vertAngle, range);
            r.StartPt.Z += targetHeight;

            T3DVector pt = r.GetEndPoint();
            pt.Z -= _InstrumentHeight;
            return pt;
        }

        /// <summary>
        /// Any status other than 1900 or 1904 returns null with Residual zeroed. Callers treat that
        /// null as "no estimate".
        /// </summary>
        public T3DVector GetMeanStationEstimate(bool silent)
        {
            if ( _iStatus != 1900 && _iStatus != 1904 )
            {
                _Residual = 0.0;
                return null;
            }

            double r1   = _P1.Reading.HorzLength(); // RADIUS 1
            double base_ = _Base.HorzLength();            // BASE LINE
            double r2   = _P2.Reading.HorzLength(); // RADIUS 2

            // ALL IN THE SAME PLANE
            // THE GEOMETRY RELATIONSHIP IS EQUAL TO A SSS RELATIONSHIP
            double theta1 = Math.Acos((r2 * r2 + r1 * r1 - base_ * base_) / (2.0 * r2 * r1));
            // theta2 is the angle at P1 between the base and the line to the station, and theta3
            // is the same angle at P2. For r1 = 30, r2 = 40 and base = 50, theta2 =
            // acos(1800/3000) = 53.13 degrees and theta3 = acos(3200/4000) = 36.87 degrees.
            double theta2 = Math.Acos((r1 * r1 + base_ * base_ - r2 * r2) / (2.0 * r1 * base_));
            double theta3 = Math.Acos((base_ * base_ + r2 * r2 - r1 * r1) / (2.0 * base_ * r2));

            // adjust picks the side of the base the station lies on. P1 at 10 and P2 at 60 degrees
            // gives delta 50 and adjust +1. P1 at 350 and P2 at 20 gives delta 330, so adjust
            // becomes -1 and delta 30, then P1 > P2 flips it back to +1.
            double delta  = Math.Abs(_P2.Reading.HorzAngle() - _P1.Reading.HorzAngle());
            double adjust = 1.0;
            if ( delta > Math.PI && delta <= EVGeometricAlgor.PI2 )
            {
                adjust = -1.0;
                delta  = EVGeometricAlgor.PI2 - delta;
            }
            if ( _P1.Reading.HorzAngle() > _P2.Reading.HorzAngle() )
                adjust = -adjust;

            // DETERMINE STATION FROM POINT 1
            T3DVector statPly1 = CalcPoint(_P1.Station, EVGeometricAlgor.AngleAdd(_Base.HorzAngle(), adjust * theta2), EVGeometricAlgor.PI - _P1.Reading.VertAngle(), _P1.Reading.Length, _P1.TargetHeight);
            // CalcPoint has already subtracted the instrument height.
            if ( !silent )
                AddLogEvent(StrResources.stResections1929, statPly1);

            // Reverse bearing of the base, from P2 towards P1.
            double inverseAngle = EVGeometricAlgor.AngleAdd(_Base.HorzAngle(), Math.PI);

            // DETERMINE STATION FROM POINT 2
            T3DVector statPly2 = CalcPoint(_P2.Station, EVGeometricAlgor.AngleAdd(inverseAngle, adjust * -theta3), EVGeometricAlgor.PI - _P2.Reading.VertAngle(), _P2.Reading.Length, _P2.TargetHeight);
            if ( !silent )
                AddLogEvent(StrResources.stResections1930, statPly2);

            // Each term is the bearing from the station back to a control point minus that point's
            // measured horizontal angle, which is an orientation correction. The correction is
            // taken for both points and averaged into _HorizCorr.
            inverseAngle = EVGeometricAlgor.AngleAdd(_Base.HorzAngle() + adjust * theta2 + Math.PI, -(_P1.Reading.HorzAngle()));
            double inverseAngle1 = EVGeometricAlgor.AngleAdd(_Base.HorzAngle() - adjust * theta3, -(_P2.Reading.HorzAngle()));
            if ( Math.Abs(inverseAngle) < SMALL_ANGLE )
                inverseAngle = 0.0;
            if ( Math.Abs(inverseAngle1) < SMALL_ANGLE )
                inverseAngle1 = 0.0;

            _HorizCorr = (inverseAngle + inverseAngle1) / 2.0;

            if ( Math.Abs(_HorizCorr) < SMALL_ANGLE )
                _HorizCorr = 0.0;

            if ( !silent )
                AddLogEvent(StrResources.stResections1937, 2, UnitsMgr.Convert(_HorizCorr, UnitType.Angle));

            // The horizontal position is the midpoint of the two partial stations, while the
            // residual keeps only their height disagreement.
            _Residual = Math.Abs(statPly1.Z - statPly2.Z);

            return T3DVector.FindIntermediate(statPly1, statPly2, 0.5);
        }

        private void AddLogEvent(string ResVal, int numDigits, double val)
        {
            if ( numDigits > 0 )
                LogFile.Instance.AddActiveLog(string.Format("{0} {1} {2:F" + numDigits + "}", Name, ResVal, val));
            else
                LogFile.Instance.AddActiveLog($"{Name} {ResVal} {Convert.ToInt32(Math.Truncate(val)):d}");
        }

        private void AddLogEvent(string ResVal1, T3DVector aPt)
        {
            if ( aPt == null )
                return;
            LogFile.Instance.AddActiveLog($"{Name} {ResVal1} ({aPt.X:f3}, {aPt.Y:f3}, {aPt.Z:f3})");
        }

        private void SetStatus(int n, string s)
        {
            _iStatus = n;
            _sStatus = s;
        }

        /// <summary>
        /// Resets to 1900, then each check overwrites the status, so a later failure wins. For
        /// example, with both readings null the status ends at 1904.
        /// </summary>
        public bool TestValid()
        {
            SetStatus(1900, StrResources.stResections1900);

            if ( _P1.Station == null )
                SetStatus(1901, StrResources.stResections1901);
            if ( _P2.Station == null )
                SetStatus(1902, StrResources.stResections1901);
            if ( _P1.Reading == null )
                SetStatus(1903, StrResources.stResections1904);
            if ( _P2.Reading == null )
                SetStatus(1904, StrResources.stResections1904);

            if ( _iStatus == 1900 )
            {
                if ( _P1.Station.X == 0 && _P1.Station.Z == 0 && _P1.Station.Y == 0 &&
                     _P1.Reading.VertAngle() == 0 && _P1.Reading.HorzAngle() == 0 && _P1.Reading.Length == 0 )
                    SetStatus(1913, StrResources.stResections1913);
                if ( _P2.Station != null && _P2.Station.X == 0 && _P2.Station.Z == 0 && _P2.Station.Y == 0 &&
                     _P2.Reading.VertAngle() == 0 && _P2.Reading.HorzAngle() == 0 && _P2.Reading.Length == 0 )
                    SetStatus(1914, StrResources.stResections1914);
            }

            // The readings must differ by at least 4 * 0.5 = 2 degrees.
            if ( Math.Abs(_P2.Reading.HorzAngle() - _P1.Reading.HorzAngle()) < (ANGLE_TOL_VALUE * 4.0) )
                SetStatus(1953, StrResources.stResections1953);

            double r1   = _P1.Reading.HorzLength(); // RADIUS 1
            double base_ = _Base.HorzLength();            // BASE LINE
            double r2   = _P2.Reading.HorzLength(); // RADIUS 2

            // ALL IN THE SAME PLANE
            // THE GEOMETRY RELATIONSHIP IS EQUAL TO A SSS RELATIONSHIP
            double theta1 = Math.Acos((r2 * r2 + r1 * r1 - base_ * base_) / (2.0 * r2 * r1));

            // Rejects bases shorter than a tenth of either distance, and station angles below
            // PI/36 (5 degrees) or above 2.6 rad (about 149 degrees). It sets 1911 and returns
            // true.
            if ( base_ < r1 / 10.0 || base_ < r2 / 10.0 || theta1 < Math.PI / 36.0 || theta1 > 2.6 )
            {
                SetStatus(1911, StrResources.stResections1911);
                AddLogEvent(_sStatus, -1, 1952);
                return true;
            }

            // Any earlier failure is logged and reported as false; only an untouched 1900 status
            // returns true here.
            if ( _iStatus != 1900 )
            {
                AddLogEvent(StrResources.stResections1914, -1, _iStatus);
                return false;
            }

            return true;
        }
    }
}
