/*
 * Builds a 50 by 30 height field that compares two kinds of tunnel scan profile, and serves it to
 * a heat map through IHeatMapData. ResetSurface must run first: it stores the scan, the two
 * profile types and the blast profile, clears earlier results, and either records a
 * MissingDataMessage or calls CalculateHeightFieldByProfile. That method casts rays from the blast
 * profile centroid at each section offset, triangulates the right-minus-left distance differences
 * over angle and offset, and samples the triangulation onto _Data within _Extents. A second
 * builder, CalculateHeightFieldBySurface, samples two cylindrical triangulations of the sections
 * instead. GetX, GetY, GetZ, MinZ, MaxZ and GetTextureCoords then read the grid and its extents.
 */
using System;
using System.Collections.Generic;

using Galmevo.EVLibrary;
using Galmevo.SPTunnels.Controls;

namespace Galmevo.SPTunnels.Classes
{
   public class SPTScanContourPlotOwner : IHeatMapData
   {
      /// <summary>
      /// Grid size of the sampled surface; samples are spaced Extent/NUM_X and Extent/NUM_Y apart,
      /// so the last sample stops one step short of the maximum.
      /// </summary>
      const int NUM_X = 50;
      const int NUM_Y = 30;

      List<T3DVector> _BlastProfile;
      T3DVector _MidPoint;
      double _ScanHeightAboveFloor;

      SPTTunnelScan _Scan;
      SPTTunnelScanProfileType _LeftType;
      SPTTunnelScanProfileType _RightType;

      List<SPTTunnelScanProfile> _LeftSections;
      List<SPTTunnelScanProfile> _RightSections;
      T3DRectPrism _Extents;

      //
      // After the height field is calculated this holds the surface
      //
      double[,] _Data;
      /// <summary>
      /// The range is 0 to 1 until a surface is sampled, and ResetSurface restores that default.
      /// </summary>
      double _MinZ, _MaxZ = 1;


      /// <summary>
      /// Empty while data is available; otherwise it holds the localized reason the surface could
      /// not be built, possibly several lines.
      /// </summary>
      string _MissingDataMessage="";

      public SPTScanContourPlotOwner()
      {
      }

      public string MissingDataMessage
      {
         get { return _MissingDataMessage; }
      }


      /// <summary>
      /// Yields the offset of each left-type section, or nothing until ResetSurface has found left
      /// sections.
      /// </summary>
      public IEnumerable<double> Offsets()
      {
         if (_LeftSections == null)
            yield break;
         foreach (SPTTunnelScanProfile section in _LeftSections)
         {
            yield return section.Offset;
         }
      }


      public void ResetSurface(SPTTunnelScan scan, SPTTunnelScanProfileType leftType, SPTTunnelScanProfileType rightType, BlastSummary blast)
      {
         _Scan = scan;
         _LeftType = leftType;
         _RightType = rightType;

         _BlastProfile = blast == null ? null : blast._Profile;
         _ScanHeightAboveFloor = blast == null ? 0 : blast._ScanHeightFromFloor;

         // Every earlier result is cleared first, so an early return below leaves ValidData false
         // and the default Z range.
         _Data = null;
         _Extents = null;

         _LeftSections = null;
         _RightSections = null;
         _MissingDataMessage = "";
         _MinZ = 0;
         _MaxZ = 1;

         if (_Scan == null)
         {
            _MissingDataMessage = Properties.strResources.stScanContourNoScan;
            return;
         }
         List<SPTTunnelScanProfile> scanLeft = _Scan.GetCollection(leftType);
         if (scanLeft != null && scanLeft.Count > 0)
         {
            // The list is copied, so later additions to the scan's collection are not seen here.
            _LeftSections = new List<SPTTunnelScanProfile>(scanLeft);
         }
         List<SPTTunnelScanProfile> scanRight = _Scan.GetCollection(rightType);
         if (scanRight != null && scanRight.Count > 0)
         {
            _RightSections = new List<SPTTunnelScanProfile>(scanRight);
         }
         // Both profile types are needed; each missing one adds its own line to the message, and
         // no surface is built.
         if (_LeftSections == null || _RightSections == null)
         {
            //
            // We should have both types of sections if we are to calculate a difference, but we won't create a crash
            //
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (_LeftSections == null)
            {
               sb.AppendLine(string.Format(Properties.strResources.stTunnelSectionViewMissing,
                  ProfileTypePair.SPTTunnelScanProfileTypeToString(leftType)));
            }
            if (_RightSections == null)
            {
               sb.AppendLine(string.Format(Properties.strResources.stTunnelSectionViewMissing,
                  ProfileTypePair.SPTTunnelScanProfileTypeToString(rightType)));
            }
            _MissingDataMessage = sb.ToString();
            return;
         }
         CalculateHeightFieldByProfile();
      }

      /// <summary>
      /// Each point is mapped into the tunnel line's local frame with InvTransformPoint before
      /// averaging, so the centroid is in tunnel coordinates.
      /// </summary>
      private T3DVector TransformedCentroid(List<T3DVector> poly)
      {
         List<T3DVector> centred = new List<T3DVector>();

         foreach (T3DVector vector in poly)
         {
            centred.Add(_Scan.TunnelLine.InvTransformPoint(vector));
         }
         return EVGeometricAlgor.Centroid(centred);
      }

      /// <summary>
      /// Triangulates all points of the given sections in cylindrical form: X is the angle, Y is
      /// the negated local Z, and the elevation is the radius. Returns null when there are no
      /// sections, no section with a profile, or no points.
      /// </summary>
      private EVDelaunay CreateDelaunay(List<SPTTunnelScanProfile> profiles)
      {
         if (profiles.Count == 0)
            return null;

         double offset = 0;
         int profileCount = 0;
         foreach (SPTTunnelScanProfile profile in profiles)
         {
            if (profile != null && profile.Profile != null)
            {
               offset += TransformedCentroid(profile.Profile).Y;
               ++profileCount;
            }
         }
         if (profileCount == 0)
            return null;

         // The mean local centroid Y over all usable sections becomes the axis height, and
         // subtracting it centres the angles and radii on that axis. For example, centroid Ys of 2
         // and 4 give an avgY of 3.
         double avgY = offset / profileCount;
         List<T3DVector> cyls = new List<T3DVector>();

         foreach (SPTTunnelScanProfile profile in profiles)
         {
            if (profile != null && profile.Profile != null)
            {
               foreach (T3DVector vector in profile.Profile)
               {
                  T3DVector trans = _Scan.TunnelLine.InvTransformPoint(vector);
                  trans.Y -= avgY;
                  // The arguments are X then Y, so angle 0 lies along local +Y and positive angles
                  // turn toward +X.
                  double theta = Math.Atan2(trans.X, trans.Y);
                  double r = Math.Sqrt(trans.X * trans.X + trans.Y * trans.Y);
                  cyls.Add(new T3DVector(theta, -trans.Z, r));
               }
            }
         }
         if (cyls.Count == 0)
            return null;

         return new EVDelaunay(cyls, false);
      }

      /// <summary>
      /// Return the extents of the intersection of two delaunay profiles, in cylindrical space, or null if there is no intersection
      /// </summary>
      private T3DRectPrism ExtentsIntersection(EVDelaunay left, EVDelaunay right)
      {
         T3DRectPrism leftProfile = new T3DRectPrism();
         left.GetExtents(leftProfile);
         T3DRectPrism rightProfile = new T3DRectPrism();
         right.GetExtents(rightProfile);

         // When IntersectionXY reports overlap, the left extents object is what is returned.
         if (leftProfile.IntersectionXY(rightProfile))
            return leftProfile;
         
         return null;
      }

      private void CalculateHeightFieldByProfile()
      {
         //
         // Calculate the difference (left-right) of the distance of a set of rays from the blast profile
         // to the ScanSection profiles
         //

         if (_BlastProfile == null || _BlastProfile.Count == 0)
         {
            _Data = null;
            _MissingDataMessage = Properties.strResources.stScanContourNoProfile;
            return;
         }

         // The blast profile centroid is the origin of every ray, and it is kept for
         // GetTextureCoords.
         _MidPoint = EVGeometricAlgor.Centroid(_BlastProfile);
         List<T3DVector> cyls = new List<T3DVector>();
         // The scan's collection is read again rather than _LeftSections. Each left section is
         // paired with the right section at the same offset, and is skipped when GetSection finds
         // none.
         List<SPTTunnelScanProfile> left = _Scan.GetCollection(_LeftType);
         foreach (SPTTunnelScanProfile profileLeft in left)
         {
            SPTTunnelScanProfile profileRight = _Scan.GetSection(_RightType, profileLeft.Offset);
            if (profileRight == null)
               continue;

            List<T3DVector> profLeft = new List<T3DVector>();
            foreach (T3DVector vector in profileLeft.Profile)
            {
               profLeft.Add(_Scan.TunnelLine.InvTransformPoint(vector));
            }
            List<T3DVector> profRight = new List<T3DVector>();
            foreach (T3DVector vector in profileRight.Profile)
            {
               profRight.Add(_Scan.TunnelLine.InvTransformPoint(vector));
            }

            // Sweeps one full turn in 0.1 radian steps, giving 63 rays from -PI/2 up to just under
            // 1.5 PI.
            for (double ang = -Math.PI / 2; ang < Math.PI * 1.5; ang += 0.1)
            {
               double cos_ang = Math.Cos(ang), sin_ang = Math.Sin(ang);
                  
               double leftDist = EVGeometricAlgor.DistanceToIntercept(profLeft, _MidPoint, cos_ang, sin_ang);
               double rightDist = EVGeometricAlgor.DistanceToIntercept(profRight, _MidPoint, cos_ang, sin_ang);
               // A ray is kept only when both profiles are hit, since double.MaxValue marks a
               // miss. The angle becomes degrees with 0 at ang = PI/2: ang = -PI/2 gives 180 and
               // ang = PI gives -90, so X runs from 180 down to about -180. Y is the section
               // offset and Z is rightDist - leftDist.
               if (leftDist != double.MaxValue && rightDist != double.MaxValue)
                  cyls.Add(new T3DVector((Math.PI / 2 - ang) * 360 / (2 * Math.PI), profileLeft.Offset, rightDist - leftDist));
            }
         }
         // No ray hit both profiles at any shared offset, so nothing is triangulated and _Data
         // stays null.
         if (cyls.Count == 0)
         {
            _MissingDataMessage = Properties.strResources.stScanContourNoOverlap;
            return;
         }
         _Data = new double[NUM_X, NUM_Y];
         // The range starts inverted so the first sampled elevation sets both ends; cells with no
         // elevation are not counted.
         _MinZ = double.MaxValue;
         _MaxZ = double.MinValue;

         EVDelaunay delaunay = new EVDelaunay(cyls, false);
         _Extents = new T3DRectPrism();
         delaunay.GetExtents(_Extents);

         // pos carries the triangle found for the previous sample into the next search, as
         // described in CalculateHeightFieldBySurface.
         int pos = -1;
         for (int i = 0; i < NUM_X; i++)
         {
            // With extents from -180 to 180, i = 1 gives x = -172.8.
            double x = _Extents.MinX + i * _Extents.XExtent / NUM_X;
            for (int j = 0; j < NUM_Y; j++)
            {
               double y = _Extents.MinY + j * _Extents.YExtent / NUM_Y;

               T3DVector vector = new T3DVector(x, y, 0);
               if (delaunay.CalcElevationSpecial(vector, ref pos))
               {
                  _MinZ = Math.Min(_MinZ, vector.Z);
                  _MaxZ = Math.Max(_MaxZ, vector.Z);
                  _Data[i, j] = vector.Z;
               }
               else
               {
                  // double.MinValue marks a grid cell outside the triangulation.
                  _Data[i, j] = double.MinValue;
               }
            }
         }
      }

      /// <summary>
      /// Maps a world point to heat-map coordinates as fractions of _Extents: the horizontal
      /// fraction comes from its angle around _MidPoint, and the vertical fraction from its negated
      /// Z.
      /// </summary>
      public bool GetTextureCoords(T3DVector p, out float x, out float y)
      {
         if (_Scan == null || _Extents == null)
         {
            x = 0;
            y = 0;
            return false;
         }
         // Uses _MidPoint and _Extents from the last calculation, so it needs a completed surface;
         // a missing scan or missing extents are checked.
         T3DVector vector = _Scan.LineVectorTransform.Invert(p);

         // theta lies in (-PI, PI], so t = 90 minus theta in degrees lies in [-90, 270). Folding
         // values above 180 gives the same (-180, 180] range as the X values built by
         // CalculateHeightFieldByProfile. For example, theta = -PI/2 gives t = 180, and theta =
         // -3PI/4 gives 225 and then -135.
         double theta = Math.Atan2(vector.Y - _MidPoint.Y, vector.X - _MidPoint.X);
         double t = (Math.PI / 2 - theta) * 360 / (2 * Math.PI);
         if (t > 180)
            t -= 360;

         x = Convert.ToSingle((t - _Extents.MinX) / (_Extents.MaxX - _Extents.MinX));
         y = Convert.ToSingle((-vector.Z - _Extents.MinY) / (_Extents.MaxY - _Extents.MinY));
         return true;
      }

      /// <summary>
      /// Triangulates each side's sections with CreateDelaunay, samples both over the extents
      /// returned by ExtentsIntersection, and stores the left elevation minus the right.
      /// </summary>
      private void CalculateHeightFieldBySurface()
      {
         _Data = null;

         EVDelaunay leftDelaunay = CreateDelaunay(_LeftSections);
         if (leftDelaunay == null)
         {
            _MissingDataMessage = string.Format(Properties.strResources.stScanContourMissingDelaunay,
               ProfileTypePair.SPTTunnelScanProfileTypeToString(_LeftType));
            return;
         }
         EVDelaunay rightDelaunay = CreateDelaunay(_RightSections);
         if (rightDelaunay == null)
         {
            _MissingDataMessage = string.Format(Properties.strResources.stScanContourMissingDelaunay,
               ProfileTypePair.SPTTunnelScanProfileTypeToString(_RightType));
            return;
         }
         //
         // We've got two lists of Y-sections, each Y-section has 0 to Nx points
         // Form two triangulations of the surface (one left, one right)
         //
         _Extents = ExtentsIntersection(leftDelaunay, rightDelaunay);
         if (_Extents == null)
         {
            _MissingDataMessage = Properties.strResources.stScanContourNoOverlap;
            return;
         }

         _Data = new double[NUM_X, NUM_Y];
         _MinZ = double.MaxValue;
         _MaxZ = double.MinValue;

         //
         // Sample each surface, sucessively using the last index as the starting point
         // O(N) is the order given this use, which is q big improvement on binary searches of an almost unordered list, or
         // a brute force search of the list of points in both surfaces
         //
         int pos = -1;
         for (int i = 0; i < NUM_X; i++)
         {
            double x = _Extents.MinX + i * _Extents.XExtent / NUM_X;
            for (int j = 0; j < NUM_Y; j++)
            {
               double y = _Extents.MinY + j * _Extents.YExtent / NUM_Y;

               T3DVector left = new T3DVector(x, y, 0);
               bool leftFound = leftDelaunay.CalcElevationSpecial(left, ref pos);

               T3DVector right = new T3DVector(x, y, 0);
               bool rightFound = rightDelaunay.CalcElevationSpecial(right, ref pos);
               // A cell gets a value only where both triangulations cover it; otherwise
               // double.MinValue marks it.
               if (leftFound && rightFound)
               {
                  double z = left.Z - right.Z;
                  _MinZ = Math.Min(_MinZ, z);
                  _MaxZ = Math.Max(_MaxZ, z);
                  _Data[i, j] = z;
               }
               else
               {
                  _Data[i, j] = double.MinValue;
               }
            }
         }
      }

      /// <summary>
      /// True only after a surface was sampled; GetZ reads _Data directly, so callers check this
      /// first.
      /// </summary>
      public bool ValidData { get { return _Scan != null && _Data != null; } }

      public int NumX { get { return NUM_X; } }
      public int NumY { get { return NUM_Y; } }
      public double MinZ { get { return _MinZ; } }
      public double MaxZ { get { return _MaxZ; } }
      public double GetZ(int i, int j)
      {
         return _Data[i, j];
      }

      public double GetX(int i)
      {
         // Returns zero when there are no extents or the width is zero, so axis labels still get a
         // number before a surface exists.
         if (_Extents == null || _Extents.XExtent == 0)
            return 0;
         return _Extents.MinX + i * _Extents.XExtent / NUM_X;
      }

      public double GetY(int i)
      {
         if (_Extents == null || _Extents.YExtent == 0)
            return 0;
         return _Extents.MinY + i * _Extents.YExtent / NUM_Y;
      }
   }
}
