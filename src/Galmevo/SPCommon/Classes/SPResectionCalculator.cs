/*
 * Turns control-point observations into station estimates by two routes. Construction links each
 * enabled point to the next in a closed ring to form triangles, then disables any triangle that
 * fails its validity test. The distance route asks each enabled triangle for its own station
 * estimate. The resection route pairs neighbouring triangles into SPNewResection objects, rebuilt
 * on every call, and asks each for a solved point. Null estimates are dropped, and GetStatus and
 * MeanHorizCorrection summarise the triangles and resections afterwards.
 */
using System;
using System.Collections.Generic;
using Calnoza.Utils.IO;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Properties;

namespace Galmevo.SPCommon.Classes
{
    public class SPResectionCalculator
    {
        private readonly double                              _InstrumentHeight;
        private readonly List<SPResectionPrimitive>          _Points;
        /// <summary>
        /// Filled once by the constructor. Triangles are switched off through their Disabled flag
        /// rather than removed.
        /// </summary>
        private readonly List<SPResectionTriangle>           _Triangles = new List<SPResectionTriangle>();
        /// <summary>
        /// Cleared and refilled by every SetupResections call. It holds only resections that passed
        /// TestGeometry at the time they were added.
        /// </summary>
        private readonly List<SPNewResection>                _Resections = new List<SPNewResection>();

        public List<SPResectionTriangle> Triangles
        {
            get { return _Triangles; }
        }

        public List<SPNewResection> Resections
        {
            get { return _Resections; }
        }

        /// <summary>
        /// Triangles are built and tested here, so the points list must be complete and its
        /// Disabled flags set before construction. Later changes to the points are not picked up.
        /// </summary>
        public SPResectionCalculator(List<SPResectionPrimitive> points, double instrumentHeight)
        {
            _Points   = points;
            _InstrumentHeight = instrumentHeight;
            SetupTriangles();
        }


        /// <summary>
        /// Same flow as CalculateFromResection, but each point is kept with the resection that
        /// produced it. The list can therefore be shorter than Resections when a solve fails.
        /// </summary>
        public List<Tuple<SPNewResection, T3DVector>> CalculateReportDataFromResection()
        {
            LogFile.Instance.AddActiveLog(" ");
            LogFile.Instance.AddActiveLog(StrResources.stResectionFromDistance);
            LogFile.Instance.AddActiveLog("------------------------------------------------------------- ");

            SetupResections();
            List<Tuple<SPNewResection, T3DVector>> retval2 = new List<Tuple<SPNewResection, T3DVector>>();

            foreach ( SPNewResection resection in _Resections )
            {
                T3DVector retval = resection.CalcMeanPoint();

                if ( retval == null )
                    continue;
                
                retval2.Add(new Tuple<SPNewResection, T3DVector> (resection, retval));
            }

            return retval2;
        }

        /// <summary>
        /// Rebuilds the resections and returns the solved point of each. Failed solves are skipped,
        /// so indexes do not line up with Resections.
        /// </summary>
        public List<T3DVector> CalculateFromResection()
        {
            LogFile.Instance.AddActiveLog(" ");
            LogFile.Instance.AddActiveLog(StrResources.stResectionFromDistance);
            LogFile.Instance.AddActiveLog("------------------------------------------------------------- ");

            SetupResections();
            List<T3DVector> retval = new List<T3DVector>();

            foreach ( SPNewResection resection in _Resections )
            {
                T3DVector temp2 = resection.CalcMeanPoint();

                if ( temp2 == null )
                    continue;

                retval.Add(temp2);
            }

            return retval;
        } 
        
        
        /// <summary>
        /// Keeps each distance-based estimate with its triangle. Disabled triangles and triangles
        /// whose status blocks a solve are left out.
        /// </summary>
        public List<Tuple<SPResectionTriangle, T3DVector>> CalculateReportDataFromDistance()
        {
            LogFile.Instance.AddActiveLog(" ");
            LogFile.Instance.AddActiveLog(StrResources.stResectionFromResection);
            LogFile.Instance.AddActiveLog("------------------------------------------------------------- ");

            List<Tuple<SPResectionTriangle, T3DVector>> retval2 = new List<Tuple<SPResectionTriangle, T3DVector>>();

            foreach (SPResectionTriangle triangle in _Triangles)
            {
                if ( triangle.Disabled )
                    continue;

                T3DVector retval = triangle.GetMeanStationEstimate(false);

                if ( retval == null )
                    continue;

                retval2.Add(new Tuple<SPResectionTriangle, T3DVector>(triangle, retval)); 
            }

            return retval2;
        }

        /// <summary>
        /// Calls GetMeanStationEstimate non-silently, so each triangle also logs its two partial
        /// stations and its horizontal correction. The returned list skips disabled and unsolvable
        /// triangles.
        /// </summary>
        public List<T3DVector> CalculateFromDistance()
        {
            LogFile.Instance.AddActiveLog(" ");
            LogFile.Instance.AddActiveLog(StrResources.stResectionFromResection);
            LogFile.Instance.AddActiveLog("------------------------------------------------------------- ");

            List<T3DVector>retval = new List<T3DVector>();

            foreach ( SPResectionTriangle triangle in _Triangles )
            {
                if ( triangle.Disabled )
                    continue;

                T3DVector temp1 = triangle.GetMeanStationEstimate(false);
                
                if ( temp1 == null )
                    continue;

                retval.Add(temp1);
            }

            return retval;
        }

        #region PRIVATE METHODS

        /// <summary>
        /// Only enabled points take part, and consecutive points form a triangle, with the last one
        /// wrapping round to the first.
        /// </summary>
        private void SetupTriangles()
        {
            LogFile.Instance.AddActiveLog(StrResources.stResectionSetupTriangles);
            LogFile.Instance.AddActiveLog("----------------------------------");

            List<SPResectionPrimitive> controlPoints = new List<SPResectionPrimitive>();
            foreach ( SPResectionPrimitive point in _Points )
            {
                if ( !point.Disabled )
                    controlPoints.Add(point);
            }

            _Triangles.Clear();

            // For enabled points A, B, C the modulo gives A-B, B-C and C-A. For two points it
            // gives A-B and B-A, and for none the list stays empty.
            for (int iPoints = 0; iPoints < controlPoints.Count; iPoints++)
            {
                SPResectionTriangle t = new SPResectionTriangle(controlPoints[iPoints], controlPoints[(iPoints + 1) % controlPoints.Count], _InstrumentHeight);
                _Triangles.Add(t);
                LogFile.Instance.AddActiveLog(StrResources.stResectionAddingTriangle + t.Name);
            }

            TestControlTriangles();
        }

        /// <summary>
        /// Pairs each enabled triangle with the next enabled one, wrapping round. A pair is kept
        /// only if the first triangle's P2 is the same object as the second's P1 and TestGeometry
        /// leaves the status at 1900.
        /// </summary>
        public void SetupResections()
        {
            List<SPResectionTriangle> controlTriangles = new List<SPResectionTriangle>();
            foreach ( SPResectionTriangle triangle in _Triangles )
            {
                if ( !triangle.Disabled )
                    controlTriangles.Add(triangle);
            }

            _Resections.Clear();

            for (int iTriangles = 0; iTriangles < controlTriangles.Count; iTriangles++)
            {
                SPResectionTriangle t1 = controlTriangles[iTriangles];
                SPResectionTriangle t2 = controlTriangles[(iTriangles + 1) % controlTriangles.Count];

                // Skips pairs broken by a disabled triangle. With A-B, B-C, C-A and B-C disabled,
                // A-B/C-A fails (B is not C) and C-A/A-B passes, so one resection C-A-B remains.
                if ( !ReferenceEquals(t1.P2, t2.P1) )
                    continue;

                SPNewResection r = new SPNewResection(t1, t2, _InstrumentHeight);
                // The return value is ignored; StatusOkay decides instead.
                r.TestGeometry();
                if ( r.StatusOkay() )
                {
                    _Resections.Add(r);
                    LogFile.Instance.AddActiveLog(StrResources.stResectionAddSolution + " " + r.ToString());
                }
                else
                    LogFile.Instance.AddActiveLog(StrResources.stResections1956 + " " + r.ToString());
            }
        }

        /// <summary>
        /// TestValid's return value is ignored. Any status other than 1900 disables the triangle,
        /// including the 1911 case where TestValid returns true.
        /// </summary>
        private void TestControlTriangles()
        {
            LogFile.Instance.AddActiveLog(" ");
            LogFile.Instance.AddActiveLog(StrResources.stResectionTriangleStatus);
            LogFile.Instance.AddActiveLog("----------------------------------");

            foreach ( SPResectionTriangle t1 in _Triangles )
            {
                t1.TestValid();
                if ( t1.iStatus == 1900 )
                    continue;
                t1.Disabled = true;
                LogFile.Instance.AddActiveLog(StrResources.stResections1917 + " " + t1.Name);
            }
        }

        /// <summary>
        /// HorizCorr is only filled by GetMeanStationEstimate or its public setter, so call this
        /// after a calculation. Corrections of 0.002 and 0.004 average to 0.003; with no qualifying
        /// triangle it returns 0 rather than dividing by zero.
        /// </summary>
        public double MeanHorizCorrection()
        {
            double theDiff = 0;
            int cnt = 0;
            foreach ( SPResectionTriangle trigger in _Triangles )
            {
                if ( !trigger.Disabled && trigger.iStatus == 1900 )
                {
                    theDiff += trigger.HorizCorr;
                    cnt++;
                }
            }

            return (cnt != 0) ? theDiff/cnt : 0;
        }

        #endregion

        /// <summary>
        /// Reports the first problem in list order, triangles before resections. A resection can
        /// only be non-1900 here if its CalcMeanPoint failed, since SetupResections keeps only 1900
        /// resections. With no problem found it returns 1900 and an empty string.
        /// </summary>
        public void GetStatus(out int iStatus, out string sStatus)
        {
            foreach ( SPResectionTriangle triangle in _Triangles )
            {
                if ( !triangle.Disabled && triangle.iStatus != 1900 )
                {
                    iStatus = triangle.iStatus;
                    sStatus = triangle.sStatus;
                    return;
                }
            }

            foreach ( SPNewResection resection in _Resections )
            {
                if ( resection.iStatus != 1900 )
                {
                    iStatus = resection.iStatus;
                    sStatus = resection.sStatus;
                    return;
                }
            }
            iStatus = 1900;
            sStatus = "";
        }
    }
}
