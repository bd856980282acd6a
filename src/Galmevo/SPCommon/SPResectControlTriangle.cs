/*
 * Builds a resection point from two control triangles that share a station. The constructor takes
 * the triangles' centres as survey points and their radii as the two reading lengths, and caches
 * the three distinct stations with their vertical angles and target heights. CalcPoints sets each
 * reading's bearing from the base line plus _AngleB or _AngleC, computes the two end points, then
 * puts the readings back as they were. CalcMeanPoint averages those points, mirrors both angles
 * and recomputes when the mean lands on the shared station, then derives the elevation and its
 * spread from the three cached stations.
 */
using System;

namespace Galmevo.SPCommon
{
    using System.Linq;
    using EVLibrary;
    using Properties;

    public class SPResectControlTriangle : SPControlTriangle
    {
        #region “Data”

        /// <summary>
        /// Per-station caches used by CalcZ: suffix 1 is aTri's first station, 2common is the
        /// station both triangles share (taken from aTri.Station2), and 3 is bTri's second station.
        /// </summary>
        private double fVAngle1;
        private double fVAngle2common;
        private double fVangle3;

        private double fStHt1;
        private double fStHt2common;
        private double fStHt3;

        private T3DVector fSt1 = new T3DVector();
        private T3DVector fSt2common = new T3DVector();
        private T3DVector fSt3 = new T3DVector();

        #endregion

        public SPResectControlTriangle()
        {

        }

        public SPResectControlTriangle(SPControlTriangle aTri, SPControlTriangle bTri, int noVal, double instrumentHeight) : base(instrumentHeight)
        {
            InternalCreate(aTri, bTri, noVal, instrumentHeight);
        }

        private void InternalCreate(SPControlTriangle aTri, SPControlTriangle bTri, int noVal, double instrumentHeight)
        {
            SetName(noVal);
            // The two triangle centres become the survey points, so the resection is solved
            // against the centres rather than the stations themselves.
            SetSurveyPts(aTri.Centre, bTri.Centre, 0, 0);

            fSt1.AssignData(aTri.Station1);
            fSt2common.AssignData(aTri.Station2);
            // Only bTri's second station is taken; the shared station is always read from aTri.
            fSt3.AssignData(bTri.Station2);

            // Cache Something
            fVAngle1 = aTri.Reading1.VertAngle();
            fVAngle2common = aTri.Reading2.VertAngle();
            fVangle3 = bTri.Reading2.VertAngle();

            fStHt1 = aTri.S1TargetHt;
            fStHt2common = aTri.S2TargetHt;
            fStHt3 = bTri.S2TargetHt;

            // Bearing is already here weird

            Reading1.Length = aTri.Radius;
            // Reading lengths are the triangle radii, so each end point lies on the circle around
            // its own centre.
            Reading2.Length = bTri.Radius;

            Reading1.AssignStart(Station1);
            Reading2.AssignStart(Station2);

            // Keep the vertical angle straight for now
            Reading1.SetVertAngle(Math.PI / 2);
            // With π/2 the zenith flip in CalcPoints gives π − π/2 = π/2, so the angle is
            // unchanged and the end points stay level with their start height.
            Reading2.SetVertAngle(Math.PI / 2);

            // Must be set before CalcPoints, which subtracts it from both end points.
            _InstrumentHeight = instrumentHeight;

            this.CalcSides();
            this.CalcAngles();
            // CalcPoints reads _Base, _AngleB and _AngleC, so it runs after the side and angle
            // steps.
            this.CalcPoints();
        }

        private double CalcZ(T3DVector pt1, T3DVector pt2, double vertAngle, double TargetHeight)
        {
            var dx = pt1.X - pt2.X;
            var dy = pt1.Y - pt2.Y;

            var dxy = Math.Sqrt(dx * dx + dy * dy);

            // Elevation estimate from one station: its Z plus target height, less the rise tan(π/2
            // − vertAngle) over the horizontal distance, less instrument height. With vertAngle
            // π/4 and a horizontal distance of 10 the rise is 10; with π/2 it is 0, giving Z +
            // target − instrument height. pt2's Z is never read, so only its X and Y matter.
            return pt1.Z + TargetHeight - Math.Tan((Math.PI / 2) - vertAngle) * dxy - _InstrumentHeight;
        }

        /*
        ** Although the resect station location is in a plane, in actuality, there are three nominal heights, one 
        ** projected from each of the three control triangle locations. In EVLibrary version 1 corrections were actually
        ** made to station heights, cached and then finally applied as location adjustment. This has hopefully not
        ** been critical because station heights play a very minor role in analysis.
        */
        private void AdjustElevation(T3DVector p)
        {
            var adj1 = CalcZ(fSt1, p, fVAngle1, fStHt1);
            var adj2 = CalcZ(fSt2common, p, fVAngle2common, fStHt2common);
            var adj3 = CalcZ(fSt3, p, fVangle3, fStHt3);
            // Mean of the three estimates, so 101.2, 100.9 and 101.0 give 101.033.
            p.Z = (adj1 + adj2 + adj3) / 3;
            AddPtEvent(StrResources.stResections1938, p);
        }

        public void SetResidual(T3DVector p)
        {
            var adj1 = CalcZ(fSt1, p, fVAngle1, fStHt1);
            var adj2 = CalcZ(fSt2common, p, fVAngle2common, fStHt2common);
            var adj3 = CalcZ(fSt3, p, fVangle3, fStHt3);
            var adjustments = new[] { adj1, adj2, adj3 };
            // Spread of the same three estimates, so 101.2, 100.9 and 101.0 give 0.3; running this
            // before AdjustElevation changes nothing, since CalcZ ignores p.Z.
            _Residual = adjustments.Max() - adjustments.Min();
        }

        /// <summary>
        /// True when the point's X and Y are strictly within LEN_TOL_VALUE of the shared station; Z
        /// is not compared.
        /// </summary>
        private bool MatchStation(T3DVector val)
        {
            // Don't know what side a incoming triangle is on. Just match it to either of the common elements
            return (val.X < fSt2common.X + LEN_TOL_VALUE && val.X > fSt2common.X - LEN_TOL_VALUE) &&
               (val.Y < fSt2common.Y + LEN_TOL_VALUE && val.Y > fSt2common.Y - LEN_TOL_VALUE);
        }
        public override T3DVector CalcMeanPoint()
        {
            // Both points stay null unless CalcPoints ran with an accepted status, and then null
            // is returned.
            if (Pt1 != null && Pt2 != null)
            {
                T3DVector p = new T3DVector();
                SetMean(p);

                // A mean on the shared station counts as degenerate: negating both angles mirrors
                // the two readings about the base line, and the points and mean are then
                // recomputed.
                if (MatchStation(p))
                {// Degenerate Case 
                    _AngleB = -_AngleB;
                    _AngleC = -_AngleC;
                    this.CalcPoints();
                    SetMean(p);
                    AddLogEvent(StrResources.stResections1939, 0, 0);
                }

                SetResidual(p);
                AdjustElevation(p);
                AddPtEvent(StrResources.stResections1936, p);
                return p;
            }
            return null;
        }
            
        public override void SetName(int val)
        {
            // For val 7 the name is "Resection : 7".
            _Name = string.Format("Resection : {0:d}", val);
        }

        /// <summary>
        /// Based on presumed triangle orientation. Actual triangle orientation may be incorrect for some tag lines. This will fix
        /// the orientation after calculation. This is a deviation from how it was done in Legacy.
        /// </summary>
        public override void CalcPoints()
        {
            Pt1 = null;
            Pt2 = null;
            // Any other status leaves Pt1 and Pt2 null, which makes CalcMeanPoint return null.
            if ((iStatus == 1900) ||
                (iStatus == 1904))
            {
                // save current states of readings
                var saveHora1 = Reading1.HorzAngle();
                // Horizontal angles are saved so the readings can be returned to them at the end;
                // each temporary change below is undone after the end points are taken.
                var saveHora2 = Reading2.HorzAngle();

                Reading1.AssignStart(Station1);
                Reading2.AssignStart(Station2);

                var b = _Base.HorzAngle();

                Reading1.SetHorzAngle(EVGeometricAlgor.AngleAdd(b, _AngleB)); // Note: Legacy code did not check hor angle vs quadrant for this first one
                var rAngle2 = EVGeometricAlgor.AngleAdd(b, Math.PI);
                // Reading2 starts from the other end of the base, hence the extra π: with a base
                // bearing of 0 and _AngleC of 0.5 its bearing is π + 0.5.
                Reading2.SetHorzAngle(EVGeometricAlgor.AngleAdd(rAngle2, _AngleC));
                // Calculate points as though in original orientation

                Reading1.SetVertAngle(Math.PI - Reading1.VertAngle());
                Reading2.SetVertAngle(Math.PI - Reading2.VertAngle());

                // At present Vert angle should be 90° non-theodolite scope mode for colocated heights
                // If resect are stored as colocated, then add targets heights as though nominal 90°
                Reading1.StartPt.Z += S1TargetHt;
                // Target heights are put on the start points only while end points are computed
                // and are taken off again below.
                Reading2.StartPt.Z += S2TargetHt;

                Pt1 = new T3DVector();
                Reading1.GetEndPoint(Pt1);
                Pt2 = new T3DVector();
                Reading2.GetEndPoint(Pt2);

                // Now subtract what we added
                Pt1.Z -= _InstrumentHeight;
                // End points are brought down by the instrument height.
                Pt2.Z -= _InstrumentHeight;
                AddPtEvent(StrResources.stResections1929, Pt1);
                AddPtEvent(StrResources.stResections1930, Pt2);

                // rotate 180° Station triangle that is on the wrong site (wrong end of the survey tag line).

                Reading1.SetHorzAngle(EVGeometricAlgor.AngleAdd(Reading1.HorzAngle(), Math.PI));
                Reading2.SetHorzAngle(EVGeometricAlgor.AngleAdd(Reading2.HorzAngle(), Math.PI));

                // Back-out the Zenith back-out
                Reading1.SetVertAngle(Math.PI - Reading1.VertAngle());
                Reading2.SetVertAngle(Math.PI - Reading2.VertAngle());

                // back-out the target actual height assumption
                Reading1.StartPt.Z -= S1TargetHt;
                Reading2.StartPt.Z -= S2TargetHt;

                Reading1.SetHorzAngle(saveHora1);
                // Readings leave with the horizontal angles they had on entry, whatever was set
                // above.
                Reading2.SetHorzAngle(saveHora2);
            }
        }

    }
}
