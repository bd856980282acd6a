/*
 * Solves a station position from two resection triangles whose circles each pass through the
 * station. The constructor passes both circle centres and radii to an SPSolutionTriangle.
 * TestGeometry then rejects pairs whose circles nearly coincide or whose solution geometry fails,
 * and CalcMeanPoint finds the station in plan and sets its height. That height is the mean of
 * three trigonometric estimates, one per control point, and their spread becomes Residual.
 */
using System;
using System.Linq;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Classes
{
    public class SPNewResection
    {
        /// <summary>
        /// _Tri1.P2 is treated as the middle of the three control points. Name, Station and
        /// Primitive all read it, and the height estimates use _Tri1.P1, _Tri1.P2 and _Tri2.P2.
        /// </summary>
        private SPResectionTriangle  _Tri1;
        private SPResectionTriangle  _Tri2;
        private double               _InstrumentHeight;
        /// <summary>
        /// Starts at 1900, the only value StatusOkay accepts. TestGeometry and CalcMeanPoint can
        /// only move it to 1911; nothing here sets it back.
        /// </summary>
        private int                  _iStatus = 1900;
        private string               _sStatus;
        private SPSolutionTriangle   _Solution;
        private double               _Residual;

        public int iStatus
        {
            get { return _iStatus; }
        }

        public string sStatus
        {
            get { return _sStatus; }
        }

        public SPSolutionTriangle Solution
        {
            get { return _Solution; }
        }

        public string Name
        {
            get { return _Tri1.P2.Name; }
        }

        public T3DVector Station
        {
            get { return _Tri1.P2.Station; }
        }

        public SPResectionPrimitive Primitive
        {
            get { return _Tri1.P2; }
        }

        public double Residual
        {
            get { return _Residual; }
        }

        public SPNewResection(SPResectionTriangle t1, SPResectionTriangle t2, double instrumentHeight)
        {
            _Tri1            = t1;
            _Tri2            = t2;
            _InstrumentHeight = instrumentHeight;
            // The solution triangle is built once, from the circle each triangle computed in its
            // own constructor.
            _Solution         = new SPSolutionTriangle(_Tri1.Centre, _Tri2.Centre, _Tri1.Radius, _Tri2.Radius);
        }

        public override string ToString()
        {
            return $"{_Tri1.P1.Name}-{_Tri1.P2.Name}-{_Tri2.P2.Name}";
        }

        /// <summary>
        /// True when the two circles nearly coincide. For radii 100 and 95 with centres 15 apart,
        /// 15 &lt; 95/5 = 19 and |100 - 95| = 5 &lt; 10, so the pair is rejected.
        /// </summary>
        private bool AreOnCircumCircle()
        {
            return T3DVector.Distance2D(_Tri1.Centre, _Tri2.Centre) < Math.Min(_Tri1.Radius, _Tri2.Radius) / 5.0f &&
                   Math.Abs(_Tri1.Radius - _Tri2.Radius) < 0.1 * _Tri1.Radius;
        }

        public bool StatusOkay()
        {
            return iStatus == 1900;
        }

        private void AddLogEvent(string ResVal, string val)
        {
            LogFile.Instance.AddActiveLog($"{"Solution"} {ResVal} {val}");
        }
        
        /// <summary>
        /// With numDigits &gt; 0 the value is printed with that many decimals. Otherwise it is
        /// truncated to an integer, so -1 with 1952 logs "Solution &lt;text&gt; 1952".
        /// </summary>
        private void AddLogEvent(string ResVal, int numDigits, double val)
        {
            if ( numDigits > 0 )
                LogFile.Instance.AddActiveLog(string.Format("{0} {1} {2:F" + numDigits + "}", "Reverse", ResVal, val));
            else
                LogFile.Instance.AddActiveLog($"{"Solution"} {ResVal} {Convert.ToInt32(Math.Truncate(val)):d}");
        }

        private void AddLogEvent(string ResVal1, T3DVector aPt)
        {
            LogFile.Instance.AddActiveLog($"{"Solution"} {ResVal1} ({aPt.X:f3}, {aPt.Y:f3}, {aPt.Z:f3})");
        }

        /// <summary>
        /// Height of the unknown point seen from a control point: pt1.Z + TargetHeight -
        /// cot(vertAngle) * horizontal distance - instrument height. Only X and Y of pt2 are read.
        /// For pt1.Z = 100, target 1.5, instrument 1.6, distance 50 and vertAngle = PI/4, tan(PI/4)
        /// = 1, giving 100 + 1.5 - 50 - 1.6 = 49.9.
        /// </summary>
        private double CalcZ(T3DVector pt1, T3DVector pt2, double vertAngle, double TargetHeight)
        {
            double diffX = pt1.X - pt2.X;
            double diffY = pt1.Y - pt2.Y;

            double distXY = Math.Sqrt(diffX*diffX + diffY*diffY);

            double newZ = pt1.Z + TargetHeight - Math.Tan(Math.PI/2.0 - vertAngle)*distXY - _InstrumentHeight;
            return newZ;
        }

        /// <summary>
        /// Overwrites p.Z in place with the mean of the three estimates. CalcZ never reads p.Z, so
        /// the result does not depend on p's previous height.
        /// </summary>
        private void AdjustElevation(T3DVector p)
        {
            double Z1 = CalcZ(_Tri1.P1.Station, p, _Tri1.P1.Reading.VertAngle(), _Tri1.P1.TargetHeight);
            double Z2 = CalcZ(_Tri1.P2.Station, p, _Tri1.P2.Reading.VertAngle(), _Tri1.P2.TargetHeight);
            double Z3 = CalcZ(_Tri2.P2.Station, p, _Tri2.P2.Reading.VertAngle(), _Tri2.P2.TargetHeight);

            p.Z = (Z1 + Z2 + Z3) / 3.0;
            AddLogEvent(StrResources.stResections1938, p);
        }

        /// <summary>
        /// Spread of the three height estimates. For 10.02, 10.05 and 9.99 it is 10.05 - 9.99 =
        /// 0.06.
        /// </summary>
        private double GetResidual(T3DVector p)
        {
            double Z1 = CalcZ(_Tri1.P1.Station, p, _Tri1.P1.Reading.VertAngle(), _Tri1.P1.TargetHeight);
            double Z2 = CalcZ(_Tri1.P2.Station, p, _Tri1.P2.Reading.VertAngle(), _Tri1.P2.TargetHeight);
            double Z3 = CalcZ(_Tri2.P2.Station, p, _Tri2.P2.Reading.VertAngle(), _Tri2.P2.TargetHeight);

            double[] nums = new[] {Z1, Z2, Z3};

            return nums.Max() - nums.Min();
        }

        /// <summary>
        /// Seeds FindMissingVertex with the first triangle's silent station estimate. On null it
        /// marks 1911, logs, zeroes Residual and returns null, which callers skip. Otherwise it
        /// fills Residual first and then sets p.Z; the order does not change the residual, because
        /// CalcZ ignores p.Z.
        /// </summary>
        public T3DVector CalcMeanPoint()
        {
            T3DVector p = _Solution.FindMissingVertex(_Tri1.GetMeanStationEstimate(true));
            if ( p == null )
            {
                SetStatus(1911, StrResources.stResections1911);
                AddLogEvent(StrResources.stResections1952, ToString());
                _Residual = 0.0;
            }
            else
            {
                _Residual = GetResidual(p);
                AdjustElevation(p);
            }
            return p;
        }

        private void SetStatus(int n, string s)
        {
            _iStatus = n;
            _sStatus = s;
        }

        /// <summary>
        /// Returns true exactly when it has just set status 1911. A false result leaves the status
        /// as it was, which the calculator then reads through StatusOkay.
        /// </summary>
        public bool TestGeometry()
        {
            if ( AreOnCircumCircle() )
            {
                SetStatus(1911, StrResources.stResections1911);
                AddLogEvent(StrResources.stResections1952, _Tri1.P1.Name + "-" + _Tri1.P2.Name + "-" + _Tri2.P2.Name);
                return true;
            }

            if ( _Solution.TestGeometry() )
            {
                SetStatus(1911, StrResources.stResections1911);
                AddLogEvent(StrResources.stResections1952, -1, 1952);
                return true;
            }

            return false;
        }
    }
}
