using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using QuateLio;
using System;

namespace Galmevo.SPCommon
{
    public class SPControlTriangle
    {
        private bool _Disabled;                 // true if disabled

        /// <summary>
        /// Tolerances are in radians: 0.5 deg for the sum of the angles, and 1.0 length unit for
        /// the base length check.
        /// </summary>
        protected static double ANGLE_TOL_VALUE = Math.PI / 180 / 2;        // 0.5 deg
        protected static double LEN_TOL_VALUE = 1.0;
        /// <summary>
        /// Corrections below 0.01 deg are treated as zero.
        /// </summary>
        protected static double SMALL_ANGLE = 0.01 / 180 * Math.PI;        // 0.01 deg

        private T3DVector _Station1;            // first check star
        private T3DVector _Station2;            // second check star
        private string _S1Name = string.Empty;
        public string S1Name 
        { 
            get { return _S1Name; } 
            set { _S1Name = value; }
        }

        public bool Disabled => _Disabled;
        public T3DVector Station1 => _Station1;
        public T3DVector Station2 => _Station2;
        public SurveyReading Reading1 => _Reading1;
        public SurveyReading Reading2 => _Reading2;
        public double InstrumentHeight
        {
            get { return _InstrumentHeight; }
            set { _InstrumentHeight = value; }
        }
        public T3DVector Centre => _Centre;
        public bool LinkedToNext => _LinkedToNext;
        public int LinkIndex => _LinkIndex;
        public double Radius => _Radius;
        public int iStatus => _iStatus;
        public string sStatus => _sStatus;
        public double HorizCorr => _HorizCorr;
        public double Residual => _Residual;

        protected T3DVector _Centre;            // calculated centre of triangle
        protected T3DVector Pt1;                 // position of first visited point
        protected T3DVector Pt2;                 // position of second visited point
        protected string _Name;

        private SurveyReading _Reading1;        // first instrument reading
        private SurveyReading _Reading2;        // second instrument reading
        public double S1TargetHt;               // height of control target line of site
        public double S2TargetHt;               // height of control target line of site
        protected double _InstrumentHeight;     // height of instrument

        protected double _AngleA;               // calculated A angle of triangle (between l and m)
        protected double _AngleB;               // calculated B angle of triangle (between l and k)
        protected double _AngleC;               // calculated C angle of triangle (between k and m)
        private double _SideA;                  // length of triangle side (between l and m)
        private double _SideB;                  // length of triangle side (between l and k)
        private double _SideC;                  // length of triangle side (between k and m)
        private double _Radius;                 // radius of triangle
        private double _HorizCorr;               // Check Tri horizontal correction found
        private int _iStatus;                   // coded return value of SPControlTriangle object.  
        private string _sStatus;
        private bool _LinkedToNext;             // true if next triangle has been linked to this triangle
        private int _LinkIndex;                 // index of next linked triangle
        protected double _Residual;             // residual vertical error in results

        protected PolarVector _Base = new PolarVector();        // vector between stations

        public SPControlTriangle()
        {
            SetSurveyPtsAndReading(null, null, null, null, 0, 0);

            SetStatus(1900, Properties.StrResources.stResections1900);
        }

        public SPControlTriangle(double instrumentHeight)
        {
            SetSurveyPtsAndReading(null, null, null, null, 0, 0);

            SetStatus(1900, Properties.StrResources.stResections1900);
            _InstrumentHeight = instrumentHeight;
        }

        public virtual void SetName(int val)
        {
            // The prefix set here starts every log line for this triangle. It stays null until
            // SetName is called.
            _Name = string.Format($"Tri {val:d} : ");
        }

        /// <summary>
        /// Returns null unless CalcPoints produced both points. The residual is updated as a side
        /// effect.
        /// </summary>
        public virtual T3DVector CalcMeanPoint()     // used by calibration process
        {
            if (Pt1 != null && Pt2 != null)
            {
                T3DVector meanPt = new T3DVector();

                SetResidual();
                SetMean(meanPt);

                AddPtEvent(Properties.StrResources.stResections1936, meanPt);

                return meanPt;
            }
            return null;
        }

        public virtual void CalcPoints()
        {
            Pt1 = null;
            Pt2 = null;
            // Points are computed only for status 1900 or 1904. Any other status leaves Pt1 and
            // Pt2 null.
            if (_iStatus == 1900 || _iStatus == 1904)
            {

                // We need to have a valid tri and have status with no errors else no point was found

                // calculate along B to C direction we are looking towards C
                // if station B is on the left of base line then label this Pt1
                // else it is c and pt1 is pt2

                double save_h_angle;
                double save_h_angle2;

                save_h_angle = _Reading1.HorzAngle();
                save_h_angle2 = _Reading2.HorzAngle();

                // The readings are temporarily repointed to start at the stations and turned to
                // face the instrument. The measured horizontal angles are saved first and restored
                // at the end, so only StartPt and the vertical angle remain changed afterwards.
                _Reading1.AssignStart(_Station1);
                _Reading2.AssignStart(_Station2);

                // Station1 sights from the base bearing turned by AngleB. Station2 sights from the
                // reverse bearing (base + PI) turned by AngleC.
                _Reading1.SetHorzAngle(EVGeometricAlgor.AngleAdd(_Base.HorzAngle(), _AngleB));
                double angX = EVGeometricAlgor.AngleAdd(_Base.HorzAngle(), Math.PI);
                _Reading2.SetHorzAngle(EVGeometricAlgor.AngleAdd(angX, _AngleC));

                // Reversing the sight direction mirrors the zenith angle about horizontal. It is
                // applied again further down to put it back.
                _Reading1.SetVertAngle((Math.PI - _Reading1.VertAngle()));
                _Reading2.SetVertAngle((Math.PI - _Reading2.VertAngle()));

                // The target height is added before the end point is projected, and subtracted
                // again after the return pass. The two changes must stay paired.
                _Reading1.StartPt.Z = _Reading1.StartPt.Z + S1TargetHt;
                _Reading2.StartPt.Z = _Reading2.StartPt.Z + S2TargetHt;

                Pt1 = new T3DVector();
                _Reading1.GetEndPoint(Pt1);
                Pt2 = new T3DVector();
                _Reading2.GetEndPoint(Pt2);

                // The instrument height is removed so the reported points sit at ground or peg
                // level.
                Pt1.Z = Pt1.Z - _InstrumentHeight;   // adjust reported results for height of relevant peggs
                Pt2.Z = Pt2.Z - _InstrumentHeight;
                // log events

                AddPtEvent(Properties.StrResources.stResections1929, Pt1);
                AddPtEvent(Properties.StrResources.stResections1930, Pt2);

                // calculate along C to B direction we are looking towards B

                _Reading1.SetHorzAngle(EVGeometricAlgor.AngleAdd(_Reading1.HorzAngle(), Math.PI));
                _Reading2.SetHorzAngle(EVGeometricAlgor.AngleAdd(_Reading2.HorzAngle(), Math.PI));

                _Reading1.SetVertAngle((Math.PI - _Reading1.VertAngle()));
                _Reading2.SetVertAngle((Math.PI - _Reading2.VertAngle()));

                _Reading1.StartPt.Z = _Reading1.StartPt.Z - S1TargetHt;
                _Reading2.StartPt.Z = _Reading2.StartPt.Z - S2TargetHt;

                // Correction = computed back-bearing minus the measured angle, averaged over both
                // readings. Each value is zeroed below 0.01 deg so noise does not show up as a
                // correction.
                angX = EVGeometricAlgor.AngleAdd(_Reading1.HorzAngle(), -save_h_angle);
                double angX2 = EVGeometricAlgor.AngleAdd(_Reading2.HorzAngle(), -save_h_angle2);

                if (Math.Abs(angX) < SMALL_ANGLE)
                    angX = 0;
                if (Math.Abs(angX2) < SMALL_ANGLE)
                    angX2 = 0;

                _HorizCorr = (angX + angX2) / 2;
                if (Math.Abs(_HorizCorr) < SMALL_ANGLE)
                    _HorizCorr = 0;

                AddLogEvent(Properties.StrResources.stResections1937, 2, _HorizCorr);

                _Reading1.SetHorzAngle(save_h_angle);
                _Reading2.SetHorzAngle(save_h_angle2);
            }
        }

        protected void SetResidual()
        {
            // The residual is the height difference between the two solved instrument points. With
            // only one point or none it is zero.
            if (Pt1 == null && Pt2 == null)
            {
                _Residual = 0;
            }
            else if (Pt1 != null && Pt2 != null)
            {
                _Residual = Math.Abs(Pt1.Z - Pt2.Z);
            }
            else
            {
                _Residual = 0;
            }
        }

        /// <summary>
        /// If only one point exists, it is copied. If neither exists, p is left unchanged.
        /// </summary>
        protected void SetMean(T3DVector p)
        {
            if (Pt1 == null && Pt2 == null)
                return;

            if (Pt1 != null && Pt2 != null)
            {
                p.X = (Pt1.X + Pt2.X) / 2;
                p.Y = (Pt1.Y + Pt2.Y) / 2;
                p.Z = (Pt1.Z + Pt2.Z) / 2;
            }
            else if (Pt1 == null)
            {
                p.X = Pt2.X;
                p.Y = Pt2.Y;
                p.Z = Pt2.Z;
            }
            else
            {
                p.X = Pt1.X;
                p.Y = Pt1.Y;
                p.Z = Pt1.Z;
            }
        }

        public void SetSurveyPt(T3DVector aPoint, string stName, double targetHeight)
        {
            _Station1 = new T3DVector();
            if (aPoint != null)
            {
                _Station1.AssignData(aPoint);
            }
            _S1Name = stName;
            S1TargetHt = targetHeight;
        }

        public double S1TargetHtX
        {
            get { return UnitsMgr.Convert(S1TargetHt, UnitType.Length); }
            set { S1TargetHt = UnitsMgr.ConvertExternal(value, UnitType.Length); }
        }

        private void SetSurveyReadings(SurveyReading aReading, SurveyReading bReading)
        {
            _Reading1 = new SurveyReading(aReading);
            _Reading2 = new SurveyReading(bReading);
            if (_Station1 != null)
            {
                _Reading1.AssignStart(_Station1);
            }
            if (_Station2 != null)
            {
                _Reading2.AssignStart(_Station2);
            }
        }

        private void SetSurveyPtsAndReading(
            T3DVector aPoint,
            T3DVector bPoint,
            SurveyReading aReading,
            SurveyReading bReading,
            double targetHeight1,
            double targetHeight2
            )
        {
            SetSurveyPts(aPoint, bPoint, targetHeight1, targetHeight2);
            SetSurveyReadings(aReading, bReading);

            _LinkedToNext = false;
            _LinkIndex = -1;

            // Values are recomputed only when both stations and both readings are supplied. The
            // constructors pass nulls, so a new triangle holds status 1900 with no geometry.
            if (aPoint != null && bPoint != null && aReading != null && bReading != null)
            {
                RecalcAllValues();
            }
        }

        protected void SetSurveyPts(T3DVector aPoint, T3DVector bPoint, double targetHeight1, double targetHeight2)
        {
            _Station1 = new T3DVector();
            if (aPoint != null)
            {
                _Station1.AssignData(aPoint);
            }
            _Station2 = new T3DVector();
            if (bPoint != null)
            {
                _Station2.AssignData(bPoint);
            }
            S1TargetHt = targetHeight1;
            S2TargetHt = targetHeight2;
        }

        public void SetSurveyReading(SurveyReading aReading)
        {
            _Reading1 = new SurveyReading(aReading);
        }

        /// <summary>
        /// The reading and point are stored by reference, not copied. Later changes made through
        /// the caller's objects show here, and CalcPoints changes the reading it holds.
        /// </summary>
        public void ConnectToNextTri(T3DVector aPoint, SurveyReading aReading, double targetHeight, int index)
        {
            _LinkedToNext = true;
            _LinkIndex = index;
            AddLogEvent(Properties.StrResources.stResections1949, 1, index);

            _Reading2 = aReading;
            _Station2 = aPoint;
            S2TargetHt = targetHeight;
        }

        protected void AddLogEvent(string ResVal, int numDigits, double val)
        {
            if (numDigits > 0)
            {
                // numDigits at or below zero logs the value as a truncated integer, for example
                // for status codes.
                LogFile.Instance.AddActiveLog(string.Format("{0} {1} {2:F" + numDigits.ToString() + "}", _Name, ResVal, val));
            }
            else // format integer
            {

                LogFile.Instance.AddActiveLog(string.Format("{0} {1} {2:d}", _Name, ResVal, Convert.ToInt32(Math.Truncate(val))));
            }
        }

        protected void AddPtEvent(string ResVal1, T3DVector aPt)
        {
            if (aPt == null)
                return;

            LogFile.Instance.AddActiveLog(string.Format("{0} {1} ({2:f3}, {3:f3}, {4:f3})", _Name, ResVal1, aPt.X, aPt.Y, aPt.Z));
        }

        public void Reset()
        {
            _Radius = 0;
            _HorizCorr = 0;
            _AngleA = 0;
            _AngleB = 0;
            _AngleC = 0;
            _SideA = 0;
            _SideB = 0;
            _SideC = 0;
            _Centre = null;

            SetStatus(1900, Properties.StrResources.stResections1900);

            Pt1 = null;
            Pt2 = null;
        }

        protected void CalcSides()
        {
            // Sides are computed only from a clean status. Each missing input overwrites the
            // status, so the last check that fails wins.
            if (_iStatus != 1900)
                return;

            if (_Station1 != null)
            {
                _Base.AssignStart(_Station1);
            }
            else
            {
                SetStatus(1901, Properties.StrResources.stResections1901);
            }

            if (_Station2 != null)
            {
                _Base.AssignEnd(_Station2);
            }
            else
            {
                SetStatus(1902, Properties.StrResources.stResections1902);
            }

            if (_Base != null)
            {
                _SideA = _Base.HorzLength();
            }

            if (_Reading2 != null)
            {
                _SideB = _Reading2.HorzLength();
                // If the horizontal length is zero, the slope length is used instead. This covers
                // a reading stored with length but no usable horizontal part.
                if ((_SideB == 0) && (_Reading2.Length > 0))
                    _SideB = _Reading2.Length;
            }
            else
            {
                SetStatus(1903, Properties.StrResources.stResections1903);
            }

            if (_Reading1 != null)
            {
                _SideC = _Reading1.HorzLength();
                if ((_SideC == 0) && (_Reading1.Length > 0))
                    _SideC = _Reading1.Length;
            }
            else
            {
                SetStatus(1904, Properties.StrResources.stResections1904);
            }

            if ((_SideB == 0) || (_SideC == 0))
            {
                SetStatus(1905, Properties.StrResources.stResections1905);
            }

            if (_SideA == 0)
            {
                SetStatus(1907, Properties.StrResources.stResections1907);
            }

            if (_Station1 != null)
                AddPtEvent(Properties.StrResources.stResections1943, _Station1);
            if (_Station2 != null)
                AddPtEvent(Properties.StrResources.stResections1944, _Station2);

            AddLogEvent(Properties.StrResources.stResections1923, 2, _SideA);
            AddLogEvent(Properties.StrResources.stResections1940, 2, _Base.Length);
            AddLogEvent(Properties.StrResources.stResections1924, 2, _SideB);
            if (_Reading2 != null)
                AddLogEvent(Properties.StrResources.stResections1941, 2, _Reading2.Length);
            AddLogEvent(Properties.StrResources.stResections1925, 2, _SideC);
            if (_Reading1 != null)
                AddLogEvent(Properties.StrResources.stResections1942, 2, _Reading1.Length);
            AddLogEvent(Properties.StrResources.stResections1932, -1, _iStatus);
        }

        public void CalcAngles()
        {
            CalcSides();

            try
            {
                double delta;
                bool bAngl;
                double angl = 0;
                // 1905, which means a zero reading length, still goes ahead. The half-angle blocks
                // below then leave AngleB and AngleC at zero rather than dividing by a zero side.
                if (_iStatus == 1900 || _iStatus == 1905)			// 1900 OK, 1905 if just the targets are wrong 
                {
                    // calculate delta angle - between the two horizontal angles

                    // this is the angle subtended by the check star triangle between 
                    // the two check stars as seen from the instrument at e or m

                    delta = Math.Abs(_Reading2.HorzAngle() - _Reading1.HorzAngle());
                    AddLogEvent(Properties.StrResources.stResections1946, 2, delta);

                    // if delta > PI, the triangle is counter clockwise.

                    if (delta > Math.PI && delta <= 2 * Math.PI)
                    {
                        bAngl = true;
                        delta = EVGeometricAlgor.AngleAdd(2 * Math.PI, -delta);
                    }
                    else
                    {
                        bAngl = false;
                    }

                    /* There are several cases that need to be considered here ......
                     * 
                     * 1. When looking in c to e direction the Tri  is normally found to be properly counter-clockwise
                     *     that is E is to the left and above M, and  the Horz angle to E is less than the Horz Angle to M  
                     *  2. Sometimes the TS is repositioned when looking in the other direction, (ie m to e) the Tri will still be counter-clockwise
                     *   
                     *  Previously, we were using the Cartesian Trig coords so the horz angle to E was 180 to reduce 0 and 
                     *  ie the bearing to E was greater than the bearing to M. Which meant that the overall tri appeared clockwise
                     *   
                     *  Now, the Trilon coords are used to measure the horzontal bearing of Survey Reading 1 so that case 1,2 is opposite and 
                     *  so the triangle appears Clockwise.
                     * 
                     *  case 3. whereas previously the TSManaged coords were the same as the Cartesian trig orientation. The new trilon coords used 
                     *  now, rotate horz angles anti-clockwise from true north (0 to 360 from N to S to W). 
                     *  ***** To test this use SC007 Resections test, Case A3, A5 ie facing the same direction, but rotating the TS head so that 
                     *  reenter 34 to the right, then predicting a point and doing 102, followed by R444, this now sets 
                     *  it back tp TSManaged format 
                     *  originally it picks up E339, has the problem, and then gets 3 bars on the extreme left ie the look ahead is not working
                     * 
                     *  case 4. Also, looking from the other star to the base of the Tri also appears to have same kind of problems.
                     * 
                     *  So to fix, simple back check, if H1 > H2, then the bAngl is the opposite, ie instead of Cartesian case 1,2 which holds true, 
                     *  we have case 3, 4 and now in this instance we flip bAngl and everything then works.
                     */

                    if (_Reading1.HorzAngle() > _Reading2.HorzAngle())
                        bAngl = !bAngl;

                    _AngleB = 0;    // initialise these values to zero in case of error
                    if (_SideA != 0 && _SideC != 0 && _SideB != 0)
                    {
                        double temp1 = (_SideA + _SideB + _SideC) / 2;
                        double temp2 = (temp1 - _SideA) * (temp1 - _SideC);
                        double temp3 = temp1 * (temp1 - _SideB);

                        if (temp3 != 0)  // avoid divide by zero
                        {
                            // Half-angle formula from the semi-perimeter s: tan(B/2) =
                            // sqrt((s-a)(s-c) / (s(s-b))). Example: sides 3, 4, 5 give s = 6. For
                            // the angle opposite 5, tan = sqrt(3*2 / (6*1)) = 1, so the angle is
                            // 90 deg. Abs keeps rounding noise from giving a NaN root.
                            double temp4 = Math.Sqrt(Math.Abs(temp2 / temp3));
                            _AngleB = 2 * Math.Atan(temp4);
                            // AngleB and AngleC are given opposite signs, chosen by bAngl, so
                            // CalcPoints can turn each reading off the base line towards the same
                            // side.
                            if (bAngl)
                                _AngleB = -_AngleB;
                        }
                    }

                    _AngleC = 0;
                    if (_SideB != 0 && _SideA != 0 && _SideC != 0)
                    {
                        double temp1 = (_SideA + _SideB + _SideC) / 2;
                        double temp2 = (temp1 - _SideA) * (temp1 - _SideB);
                        double temp3 = temp1 * (temp1 - _SideC);

                        if (temp3 != 0)  // avoid divide by zero
                        {
                            double temp4 = Math.Sqrt(Math.Abs(temp2 / temp3));
                            _AngleC = 2 * Math.Atan(temp4);
                            if (!bAngl)
                                _AngleC = -_AngleC;
                        }
                    }

                    // _AngleA is the angle between the two signals (either Evolution or Ranged laser) 
                    // with both measured from the instrument at E or M respectively
                    // if there is a significant angle between the two signals then _AngleA is that angle
                    // Otherwise, the triangle is resolved in 3 dimensions from SideA, SideB and SideC

                    if (delta != 0)
                    {
                        _AngleA = delta;
                    }
                    else
                    {
                        _AngleA = Math.PI - Math.Abs(_AngleB) - Math.Abs(_AngleC);
                    }

                    // The range check runs only when the two sightings gave a real angle. If
                    // AngleA came from the sides instead, the angles sum to PI by construction and
                    // there is nothing to test.
                    if (delta != 0 && _AngleA != 0)
                    {
                        // Do a serious Range check
                        bool bAnglFailed = true;

                        angl = _AngleA + Math.Abs(_AngleB) + Math.Abs(_AngleC);
                        if (Math.Abs(angl - Math.PI) > ANGLE_TOL_VALUE)
                            bAnglFailed = false;

                        // Cosine rule: the base length is recomputed from the two reading lengths
                        // and AngleA, then compared with the surveyed base within LEN_TOL_VALUE.
                        double aCheck = Math.Sqrt((_SideC * _SideC) + (_SideB * _SideB) - (2 * _SideC * _SideB * Math.Cos(_AngleA)));
                        if (Math.Abs(aCheck - _SideA) > LEN_TOL_VALUE)
                            bAnglFailed = false;

                        // log an error 

                        if (!bAnglFailed)
                        {
                            SetStatus(1917, Properties.StrResources.stResections1917);
                        }
                    }

                    AddLogEvent(Properties.StrResources.stResections1920, 2, _AngleA * 180 / Math.PI);
                    AddLogEvent(Properties.StrResources.stResections1921, 2, Math.Abs(_AngleB * 180 / Math.PI));
                    AddLogEvent(Properties.StrResources.stResections1922, 2, Math.Abs(_AngleC * 180 / Math.PI));
                    AddLogEvent(Properties.StrResources.stResections1945, 2, (angl * 180 / Math.PI));
                    AddLogEvent(Properties.StrResources.stResections1932, -1, _iStatus);
                }
            }
            catch (DivideByZeroException)
            {
                SetStatus(1912, Properties.StrResources.stResections1912);
                AddLogEvent(Properties.StrResources.stResections1932, -1, _iStatus);

            }
        }

        public void CalcCentre()
        {
            _Centre = null;
            // 1906 and 1910 are accepted here as well as 1900 and 1905. They are set nowhere in
            // this class.
            if (_iStatus == 1900 || _iStatus == 1905 || _iStatus == 1906 || _iStatus == 1910)
            {
                double ang;
                double delta = Math.Abs(_Reading1.HorzAngle() - _Reading2.HorzAngle());
                if (delta > Math.PI && delta < 2 * Math.PI)
                {
                    delta = 2 * Math.PI - delta;
                }
                double lbase = _Base.HorzLength();
                // Circumradius from the inscribed-angle rule, R = base / (2 sin delta). A delta of
                // zero or PI makes this divide by zero and gives Infinity, not an exception.
                _Radius = lbase / (2 * Math.Sin(delta));
                // The centre lies at 90 deg minus delta from the base line at each station. The
                // sign follows the turn direction found in ang.
                double angl = Math.PI / 2 - delta;

                SurveyReading EReadng = new SurveyReading();
                SurveyReading MReadng = new SurveyReading();

                ang = EVGeometricAlgor.AngleAdd(_Reading2.HorzAngle(), -_Reading1.HorzAngle());

                EReadng.AssignStart(_Station1);
                MReadng.AssignStart(_Station2);

                EReadng.Length = _Radius;
                MReadng.Length = _Radius;

                if (ang > Math.PI && ang < (2 * Math.PI))
                {
                    EReadng.SetHorzAngle(EVGeometricAlgor.AngleAdd(_Base.HorzAngle(), -angl));
                }
                else
                {
                    EReadng.SetHorzAngle(EVGeometricAlgor.AngleAdd(_Base.HorzAngle(), angl));
                }
                if (ang > 0 && ang < Math.PI)
                {
                    MReadng.SetHorzAngle(EVGeometricAlgor.AngleAdd(_Base.HorzAngle(), -angl + Math.PI));
                }
                else
                {
                    MReadng.SetHorzAngle(EVGeometricAlgor.AngleAdd(_Base.HorzAngle(), angl + Math.PI));
                }

                T3DVector EPt = EReadng.GetEndPoint();
                T3DVector MPt = MReadng.GetEndPoint();

                // Both station projections should land on the centre, so their average is taken to
                // absorb disagreement between them.
                _Centre = new T3DVector((EPt.X + MPt.X) / 2,
                                       (EPt.Y + MPt.Y) / 2,
                                       (EPt.Z + MPt.Z) / 2);

                AddPtEvent(Properties.StrResources.stResections1931, _Centre);
            }
        }

        public bool TestGeometry()
        {
            // Returns true when the triangle carries a warning. Triangles that already have a
            // status other than OK are reported as warned without being retested.
            if (_iStatus != 1900)
                return true;        // Dont show these warnings 
                                    // for triangles that already have other warnings
            //  Fail if tri is too long and thin ... AngleA less than 5 deg

            if (_SideA < _SideC / 10 || _SideA < _SideB / 10 || _AngleA < Math.PI * 5 / 180)
            {

                SetStatus(1911, Properties.StrResources.stResections1911);
                AddLogEvent(_sStatus, -1, 1952);
                return true;
            }
            return false;
        }

        public bool TestValid()
        {
            // Status is reset first, so each later check overwrites it. Only the last failure
            // found is kept.
            SetStatus(1900, Properties.StrResources.stResections1900);

            if (_Station1 == null)
                SetStatus(1901, Properties.StrResources.stResections1901);
            if (_Station2 == null)
                SetStatus(1902, Properties.StrResources.stResections1902);

            if (_Reading1 == null)

                SetStatus(1903, Properties.StrResources.stResections1903);
            if (_Reading2 == null)

                SetStatus(1904, Properties.StrResources.stResections1904);

            if (_iStatus == 1900)
            {
                // An all-zero station with an all-zero reading is the default empty state, so it
                // is flagged rather than solved.
                if (_Station1.X == 0 && _Station1.Z == 0 && _Station1.Y == 0 && _Reading1.VertAngle() == 0 && _Reading1.HorzAngle() == 0 && _Reading1.Length == 0)
                    SetStatus(1913, Properties.StrResources.stResections1913);
                if (_Station2 != null && _Station2.X == 0 && _Station2.Z == 0 && _Station2.Y == 0 && _Reading2.VertAngle() == 0 && _Reading2.HorzAngle() == 0 && _Reading2.Length == 0)
                    SetStatus(1914, Properties.StrResources.stResections1914);
            }

            // Sightings less than 2 deg apart (4 x 0.5 deg) are flagged, because the resection
            // angle is too small to resolve.
            if (Math.Abs(_Reading2.HorzAngle() - _Reading1.HorzAngle()) < ANGLE_TOL_VALUE * 4)
                SetStatus(1953, Properties.StrResources.stResections1953);

            // if both the coordinates and the actual measurements are zero we don't even look for errors
            // as it is the default starting state of the object.

            if (_iStatus != 1900)
            {
                AddLogEvent(Properties.StrResources.stResections1914, -1, _iStatus);
                return false;
            }

            return true;
        }

        public void Disable()
        {
            _Disabled = true;
            AddLogEvent(Properties.StrResources.stResections1950, -1, _iStatus);
        }

        public void Enable()
        {
            _Disabled = false;
            AddLogEvent(Properties.StrResources.stResections1951, -1, _iStatus);
        }

        public bool IsDisabled => _Disabled;

        //  Recalc all values in triangle
        private void RecalcAllValues()
        {
            // The order matters: Reset clears the status to 1900, CalcAngles sets the sides and
            // angles that CalcPoints and CalcCentre read, and each later step checks the status
            // left by the earlier ones.
            Reset();
            CalcAngles();
            CalcPoints();
            CalcCentre();
        }

        private void SetStatus(int n, string s)
        {
            _iStatus = n;
            _sStatus = s;
        }
    }
}
