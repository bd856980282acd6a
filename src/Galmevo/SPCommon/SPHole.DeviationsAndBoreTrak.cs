/*
 * Works out measured hole geometry for a blast hole: how far the hole strays horizontally from its
 * design line at three depths, a markout position shifted along its row, and the measured length,
 * angle and bearing taken from boretrack survey data. Adding boretrack data derives the measured
 * values from the survey end point relative to the collar and locks the collar. It then refreshes
 * best-available data and toe points and rebuilds the development profile for first-row holes;
 * removing the data clears all of these. Profiles are computed against the blast-face surface
 * triangulation, and changing the slice direction discards them. The average depth, bearing and
 * angle use boretrack values when present and hole values otherwise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Calnoza.WinForms;
using Galmevo.CommonDesign;
using Galmevo.CommonDesign.Initiation;
using Galmevo.CommonDesign.Interfaces;
using Galmevo.EVLibrary;
using Galmevo.EVLibrary.Classes;
using System.Linq;
using Calnoza.Utils.IO;

namespace Galmevo.SPCommon
{
    public partial class SPHole : BaseHole, ILoadingRulesHoleData, IInitiationRulesHoleData, IVoronoiHole
    {
        /// <summary>
        /// Samples three depths and, at each, takes the horizontal XY distance between the points
        /// GetDesignPointDownHole returns with and without its second argument. The stemming
        /// deviation is sampled at a fixed 3 m, not at stemmingDepth. Example: grade depth 12 gives
        /// middle depth 3 + 9/2 = 7.5.
        /// </summary>
        private void GetDrillDeviations(out double stemmingDepth, out double middleDepth, out double gradeDepth, out double stemmingDeviate, out double middleDeviate, out double gradeDeviate)
        {
            stemmingDepth = StemmingDepth();

            var holeDepth = GetHoleDepth(true);
            // Grade depth falls back from adjusted design length to design length to 12, then is
            // capped at the hole depth; e.g. hole depth 10 with design 12 gives 10.
            gradeDepth = Math.Min(holeDepth, AdjustedDesignLength ?? DesignLength ?? 12);

            middleDepth = 3 + (gradeDepth - 3) / 2; //half way between 3m and the grade depth

            var localPoint = GetDesignPointDownHole(3);
            var worldPoint = GetDesignPointDownHole(3, true);
            // With no design point at 3 m, all three deviations are reported as zero.
            if (localPoint == null || worldPoint == null)
            {
                stemmingDeviate = 0;
                middleDeviate = 0;
                gradeDeviate = 0;
                return;
            }
            stemmingDeviate = Math.Sqrt(Math.Pow(worldPoint.X - localPoint.X, 2) + Math.Pow(worldPoint.Y - localPoint.Y, 2));

            localPoint = GetDesignPointDownHole(middleDepth);
            worldPoint = GetDesignPointDownHole(middleDepth, true);
            middleDeviate = Math.Sqrt(Math.Pow(worldPoint.X - localPoint.X, 2) + Math.Pow(worldPoint.Y - localPoint.Y, 2));

            localPoint = GetDesignPointDownHole(gradeDepth);
            worldPoint = GetDesignPointDownHole(gradeDepth, true);
            gradeDeviate = Math.Sqrt(Math.Pow(worldPoint.X - localPoint.X, 2) + Math.Pow(worldPoint.Y - localPoint.Y, 2));
        }

        /// <summary>
        /// apply the "along the row" (distance axis) component of MarkoutOffsetAlongRow.
        /// The setting is added to the row-local distance. The new point is drape-checked
        /// against the bench surface through SurfaceMgr.DrapePointOnBench so the output
        /// elevation stays on the pad.
        /// </summary>
        private void ApplyMarkoutRowOffset(BaseLineObj line, ref double distance, ref double offset, ref double elevation)
        {
            // The setting defaults to 0, and zero leaves all three coordinates untouched.
            double rowOffset = AppUtils.UserData.asDouble("Surveying/MarkoutOffsetAlongRow", 0);
            if (rowOffset == 0) return;

            // The shifted point is converted to world coordinates in the scratch vector only so it
            // can be draped; just its Z is kept, so distance and offset stay row-local.
            T3DVector dummy = new T3DVector();
            distance += rowOffset;
            line.GetWorldCoord(distance, offset, elevation, dummy);
            ((SPBlast)Owner).SurfaceMgr.DrapePointOnBench(dummy);
            elevation = dummy.Z;
        }

        private T3DVector GetMarkoutXYZ()
        {
            // Starts from a copy of Coords so the hole's own coordinates are not changed. The
            // result holds row-local distance, offset and elevation from the hole's row or the
            // blast's first baseline, not world XYZ.
            T3DVector retPoint = new T3DVector(Coords);
            double dist, off, elev;

            if (Row != null)
                {
                Row.GetLocalCoords(retPoint, out dist, out off, out elev);
                ApplyMarkoutRowOffset(Row, ref dist, ref off, ref elev);
                retPoint.AssignValues(dist, off, elev);
            }
            else if (((SPBlast)Owner).Baselines.Count > 0)
               {
                BaseLineObj bl = ((SPBlast)Owner).Baselines[0];
                bl.GetLocalCoords(retPoint, out dist, out off, out elev);
                ApplyMarkoutRowOffset(bl, ref dist, ref off, ref elev);
                retPoint.AssignValues(dist, off, elev);
            }
            else
            {
                // With neither a row nor any baseline, a default vector is returned instead of the
                // hole's coordinates.
                return new T3DVector();
            }

            return retPoint;
        }

        /// <summary>
        /// A row that is not an SPRow is handled like no row, so the blast computes the offsets
        /// from the hole coordinates.
        /// </summary>
        public void GetMarkoutOffsets(out double distance, out double offset)
        {
            SPRow row = Row as SPRow;
            if (row != null)
            {
                row.GetMarkoutOffsets(Coords, out distance, out offset);
            }
            else
            {
                ((SPBlast)Owner).GetHoleMarkoutOffsets(Coords, out distance, out offset);
            }
        }

        /// <summary>
        /// Depth excludes backfill; a loaded boretrack length takes precedence over the hole
        /// length.
        /// </summary>
        private double GetAverageDepth()
        {
            if (_Boretrack != null) {return _Boretrack.Length - Backfill;}
            return Length - Backfill;
        }

        private double GetAverageBearing()
        {
            if (_Boretrack != null) { return _Boretrack.AverageBearing(); }
            return Bearing;
        }

        private double GetAverageAngle()
        {
            if (_Boretrack != null) { return _Boretrack.AverageAngle(); }
            return Angle;
        }

        protected override List<T3DVector> GetCoordsList()
        {
            return base.GetCoordsList();
		}


        /// <summary>
        /// Re-calcualte the profile along the hole
        /// </summary>
        public void RebuildProfile()
        {
            //calculate the profile against the base design
            if (BlastContext.Context.SurfaceMgr.SurfaceByID(SPSurfaceType.BlastFace) is SPSurfaceClass surface)
            {
                // Both profiles are computed against the blast-face triangulation; when that
                // surface is missing nothing is recalculated and the calculated flag is left as it
                // was.
                EVDelaunay aface = surface.Delaunay;
            
                //calculate the profile against the base surface
                _BaseProfile?.CalcProfile(aface, false, false);

                //calculate the profile against the development surface
                if (_DevProfile == null && HasBoretrakData())
                {
                    // A development profile is only built here lazily, when boretrak data exists
                    // and none is held yet; its edit vertical burden profile is created if the
                    // calculation left it empty.
                    _DevProfile = new SPProfile();
                    _DevProfile.SetOwner(this, true);
                    _DevProfile.CalcProfile(aface, HasBoretrakData(), true);
                    if (_DevProfile.EditVertProfile == null || _DevProfile.EditVertProfile.Count == 0)
                    {
                        _DevProfile.CreateEditVertBurdenProfile();
                    }
                }
                else
                {
                    // Existing development profiles are recalculated with the third argument
                    // false, unlike the first build.
                    _DevProfile?.CalcProfile(aface, HasBoretrakData(), false);
                }
                _ProfileIsCalced = true;
            }
        }

        /// <summary>
        /// create a dev profile for this hole - this is done when a hole boretrak is loaded.
        /// </summary>
        private void CreateDevProfile(EVDelaunay AFace)
        {
            // After calculating, the edit burden data, profile and triangulation are cleared,
            // leaving an owned profile object to be filled by later recalculation.
            _DevProfile = new SPProfile();
            _DevProfile.SetOwner(this, true);
            _DevProfile.CalcProfile(AFace, true, true);
            _DevProfile.ClearEditVertBurdenData();
            _DevProfile.ClearProfile(true);
            _DevProfile.ClearDelaunay();
        }

        /// <summary>
        /// delete the dev profile for this hole, called when boretrack data is removed
        /// </summary>
        private void DeleteDevProfile()
        {
            _DevProfile = null;
        }

        public override void SetSliceDir(double sliceDir)
        {
			base.SetSliceDir(sliceDir);
            // Profiles depend on the slice direction, so they are dropped and must be rebuilt.
            DeleteProfiles();
        }

        public void SetBoretrakAzimuth( int azimuth )
        {
            // Without loaded boretrack data the azimuth has nothing to apply to.
            if ( _Boretrack == null )
              return;

            EnterUpdatedMode( true );
            _Boretrack.Azimuth = azimuth;
            MeasuredLength= _Boretrack.Length;
            T3DVector EndPnt = _Boretrack.EndPoint();
            if ( EndPnt == null )
            {
                // With no survey end point, design angle and bearing are copied only when both are
                // set; otherwise the measured values keep their old state.
                if ( ( DesignAngle != null ) && ( DesignBearing != null ) )
                {
                    MeasuredAngle = DesignAngle.Value;
                    MeasuredBearing = DesignBearing.Value;
                }
            }
            else
            {
                // SubVector turns the end point into its offset from the collar.
                EndPnt.SubVector( _Coords );
                // Tilt from vertical is asin(horizontal offset of the end point from the collar /
                // measured length), e.g. offset 3 and length 6 gives asin(0.5) = 30°. As in
                // AddBoreTrakData, a zero length or a ratio above 1 is taken as vertical.
                if ( MeasuredLength.Value == 0 )
                    MeasuredAngle = 0;
                else
                {
                    double sinTemp = Math.Sqrt( EndPnt.X * EndPnt.X + EndPnt.Y * EndPnt.Y ) / MeasuredLength.Value;
                    MeasuredAngle = Math.Abs( sinTemp ) > 1 ? 0 : Math.Asin( sinTemp );
                }
                // Bearing is measured clockwise from +Y: offset (1,0) gives π/2, (0,1) gives 0,
                // and (-1,-1) gives 5π/4. The result lies in [-π/2, 3π/2) and is not normalised.
                MeasuredBearing = ( Math.PI / 2 - Math.Atan2( EndPnt.Y, EndPnt.X ) );
            }

            // The slice direction follows the measured bearing whenever one is set.
            if (MeasuredBearing != null) SliceDir = MeasuredBearing.Value;
            UpdateBestAvailableData( );
            InvalidateDisplay();
            Owner.IsDirty = true;
        }

        public void AddBoreTrakData(SPBoreTrack rawData)
        {
            EnterUpdatedMode(true);
            _Boretrack = rawData;
            MeasuredLength= _Boretrack.Length;
            // Loading a survey locks the collar; RemoveBoreTrakData unlocks it only if no drilled
            // or measured coordinates remain.
            _CollarLocked = true;
            T3DVector EndPnt = _Boretrack.EndPoint();
            if (EndPnt == null)
            {
                if ((DesignAngle != null) && (DesignBearing != null))
                {
                    MeasuredAngle = DesignAngle.Value;
                    MeasuredBearing = DesignBearing.Value;
                }
            }
            else
            {
                EndPnt.SubVector(_Coords);
                // Same derivation as SetBoretrakAzimuth, with the length read from the boretrack
                // itself.
                if (_Boretrack.Length == 0)
                    MeasuredAngle = 0;
                else
                {
                    double sinTemp = Math.Sqrt(EndPnt.X * EndPnt.X + EndPnt.Y * EndPnt.Y) / _Boretrack.Length;
                    MeasuredAngle = Math.Abs(sinTemp) > 1 ? 0 : Math.Asin(sinTemp);
                }

                MeasuredBearing = (Math.PI / 2 - Math.Atan2(EndPnt.Y, EndPnt.X));
            }

            UpdateBestAvailableData(withUpdate:true);
            CalcToePoints();
            // Any old development profile is discarded. Only holes in row number 1 with a baseline
            // and a blast-face surface get a new one here; other holes get one later through
            // RebuildProfile.
            DeleteDevProfile();
            if(Row != null && Row.Baseline != null && Row.GetRowNum() == 1)
            {
                SPSurfaceClass surface =  BlastContext.Context.SurfaceMgr.SurfaceByID(SPSurfaceType.BlastFace) as SPSurfaceClass;
                if (surface != null)
                    CreateDevProfile(surface.Delaunay);
            }
            CalculateAverageHoleData(false);
            InvalidateDisplay();
            Owner.IsDirty = true;
        }

        public void RemoveBoreTrakData()
        {
            // Returns without changes when HasBoretrakData reports no data, so measured values and
            // the dev profile stay as they are.
            if (!HasBoretrakData())
                return;

            if (_DevProfile != null)
                _DevProfile = null;

            if (_Boretrack != null)
                _Boretrack = null;

            MeasuredAngle = null;
            MeasuredLength = null;
            MeasuredBearing = null;
            // FirstLength is cleared along with the measured values, so best-available data falls
            // back to design or drilled data.
            FirstLength = null;
            _CollarLocked = (_DrilledCoords != null || _MeasuredCoords != null);
            UpdateBestAvailableData(withUpdate:true);
            // The slice direction reverts to the design bearing only when one exists; otherwise it
            // keeps the last measured bearing.
            if (DesignBearing != null) SliceDir = DesignBearing.Value;
            InvalidateDisplay();
            Owner.IsDirty = true;
        }

    }
}
