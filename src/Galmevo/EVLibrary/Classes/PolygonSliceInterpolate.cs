using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.EVLibrary.Classes
{
    /// <summary>Have a list of polygon slices and interpolate between them
    /// to make a smooth surface boundary
    /// </summary>
    public class PolygonSliceInterpolate
    {
        readonly List<PolygonSlice> _Slices = new List<PolygonSlice>();

        public PolygonSliceInterpolate()
        {
        }

        /// <summary>Add a polygon as a slice
        /// </summary>
        public void AddPolygonSlice(EVPolyline poly)
        {
            // Every point is flattened to the mean Z, so the slice elevation is the average height
            // of the outline, and the caller's polyline is changed in place.
            double elevation = poly.CoordsList.Average(x => x.Z);
            poly.CoordsList.ForEach(x => x.Z = elevation);
            // Both slices being clockwise is what lets the node walk in Interpolate step round
            // both outlines in the same direction.
            poly.MakeClockwise();

            AddSorted(new PolygonSlice(elevation, poly));
        }

        /// <summary>Add a set of points with an elevation as a slice
        /// </summary>
        public void AddPolygonSlice(double elevation, List<T3DVector> points)
        {
            EVPolyline polyline = new EVPolyline(true, points.Select(x => new T3DVector(x.X, x.Y, elevation)));
            polyline.MakeClockwise();

            AddSorted(new PolygonSlice(elevation, polyline));
        }
        
        /// <summary>
        /// Get the interpolated slice at any elevation using the slices
        /// </summary>
        public EVPolyline GetInterpolatedSlice(double elevation)
        {
            // Do some exception checks
            if (_Slices.Count == 0)
                return null;
            if (_Slices.Count == 1)
                return _Slices[0].Polygon;
            if (elevation < _Slices[0].Elevation)
                return _Slices[0].Polygon;
            if (elevation > _Slices[_Slices.Count-1].Elevation)
                return _Slices[_Slices.Count-1].Polygon;

            // Slices compare on elevation rounded to 0.1, so a query within 0.05 of a stored slice
            // returns that slice rather than a blend.
            int next = _Slices.BinarySearch(new PolygonSlice(elevation, null));
            if (next >= 0)
                return _Slices[next].Polygon;

            // Between two slices, so interpolate
            next = ~next;
            // After the range checks above, the complement is always between 1 and Count-1, so
            // next-1 is the slice just below and next the slice just above.
            return InterpolateAtElevation(_Slices[next], _Slices[next-1], elevation);
        }

        /// <summary>Insert an item, keeping them sorted
        /// </summary>
        void AddSorted(PolygonSlice item)
        {
            if (_Slices.Count == 0)
            {
                _Slices.Add(item);
                return;
            }
            else
            {
                // Appending when the new key is at or above the last key keeps the common case of
                // rising elevations cheap; equal keys go after the existing ones.
                if (_Slices[_Slices.Count - 1].CompareTo(item) <= 0)
                {
                    _Slices.Add(item);
                    return;
                }
                if (_Slices[0].CompareTo(item) >= 0)
                {
                    _Slices.Insert(0, item);
                    return;
                }

                int index = _Slices.BinarySearch(item);
                if (index < 0)
                    index = ~index;
                _Slices.Insert(index, item);
                return;
            }
        }

        /// <summary>
        /// Return an interpolated polygon using the closest slices at either side of the elevation
        /// we have been passed
        /// </summary>
        EVPolyline InterpolateAtElevation(
            PolygonSlice upperSlice,
            PolygonSlice lowerSlice,
            double elevation)
        {
            // The fraction is measured from the lower slice, for example slices at 10.0 and 20.0
            // queried at 12.5 give 0.25; the divisor is never zero because equal keys were matched
            // earlier.
            double alpha = (elevation - lowerSlice.Elevation) / (upperSlice.Elevation - lowerSlice.Elevation);

            // Get the points for interpolating
            T3DVector upperCentroid = EVGeometricAlgor.Centroid(upperSlice.Polygon.CoordsList);
            T3DVector lowerCentroid = EVGeometricAlgor.Centroid(lowerSlice.Polygon.CoordsList);

            // Sync the ordering of the slices
            EVPolyline upperSync = (EVPolyline)upperSlice.Polygon.Clone();
            // The lower outline is shifted onto the upper centroid so the nearest-node matching
            // compares shapes and not positions.
            T3DVector offset = lowerCentroid - upperCentroid;
            EVPolyline lowerSync = SubtractOffset(lowerSlice.Polygon, offset);

            // Reversing one outline keeps both in the same winding after the shift and copy.
            if (EVGeometricAlgor.PolygonIsClockwise(upperSync.CoordsList) != EVGeometricAlgor.PolygonIsClockwise(lowerSync.CoordsList))
                upperSync.Reverse();

            /* Add a more dense set of points to the slices
             * This is because the user may be picking slices and not outlining the slices
             * This will give us a better match when we do the interpolation routine below
             */
            EVGeometricAlgor.SetPolygonMinSpacing(upperSync.CoordsList, 0.5);
            EVGeometricAlgor.SetPolygonMinSpacing(lowerSync.CoordsList, 0.5);

            /* This is the magic interpolate command.
             * We have two sets of nodes - one for the remote reference and one for the
             * local. Go through all of the remote nodes and for each find the closest
             * to it in the local set
             */
            List<T3DVector> polyOut = Interpolate(upperSync, lowerSync, alpha);

            // Return it in its correct position
            return AddOffset(new EVPolyline(true, polyOut), offset, 1f - alpha);
        }

        /// <summary>
        /// Return the input polygon after subtracting the offset from all the points
        /// </summary>
        EVPolyline SubtractOffset(EVPolyline source, T3DVector offset)
        {
            return new EVPolyline(true, source.CoordsList.Select(x => x - offset));
        }

        /// <summary>
        /// Return the input polygon after adding the offset to all the points
        /// </summary>
        EVPolyline AddOffset(EVPolyline source, T3DVector offset, double alpha)
        {
            return new EVPolyline(true, source.CoordsList.Select(x => x + alpha * offset));
        }

        /// <summary>
        /// Attempt to interpolate between two point sets by finding the closest node on the target profile to each node on the
        /// remote and inserting interpolated nodes
        /// </summary>
        List<T3DVector> Interpolate(EVPolyline profile1, EVPolyline profile2, double alpha)
        {
            // Find the closest node in polyOut to polyIn[0]
            int idx1 = 0;
            // This stays -1 only when profile2 is empty, and the indexing below would then throw.
            int idx2 = -1;
            double minDist = double.MaxValue;
            for (int i = 0; i < profile2.CoordsList.Count; i++)
            {
                double dist = T3DVector.Distance3D(profile2.CoordsList[i], profile1.CoordsList[idx1]);
                if (dist < minDist)
                {
                    minDist = dist;
                    idx2 = i;
                }
            }

            List<T3DVector> polyOut = new List<T3DVector>() { T3DVector.FindIntermediate(profile2.CoordsList[idx2], profile1.CoordsList[idx1], alpha) };

            // Find the shortest edge from that closest node to add
            // If there is a match for the next node in list one then add it
            // If there is a match for the next node in list 2 then add that
            int processed1 = 0;
            int processed2 = 0;
            // Each step moves forward one node on one outline, so the loop runs exactly Count1 +
            // Count2 times and outputs that many points plus the starting point.
            while (processed1 < profile1.CoordsList.Count || processed2 < profile2.CoordsList.Count)
            {
                int index1Next = (idx1 + 1) % profile1.CoordsList.Count;
                int index2Next = (idx2 + 1) % profile2.CoordsList.Count;

                bool incorporateNext2 = false;

                if (processed1 == profile1.CoordsList.Count) // So incorporate points from list2
                    incorporateNext2 = true;
                else if (processed2 == profile2.CoordsList.Count) // So incorporate next from list 1
                    incorporateNext2 = false;
                else if (T3DVector.Distance3D(profile1.CoordsList[idx1], profile2.CoordsList[index2Next]) <
                    T3DVector.Distance3D(profile1.CoordsList[index1Next], profile2.CoordsList[idx2]))
                    incorporateNext2 = true;

                if (incorporateNext2)
                {
                    // Add polyin2[index2Next] to the output
                    polyOut.Add(T3DVector.FindIntermediate(profile2.CoordsList[index2Next], profile1.CoordsList[idx1], alpha));
                    idx2 = index2Next;
                    processed2++;
                }
                else
                {
                    polyOut.Add(T3DVector.FindIntermediate(profile2.CoordsList[idx2], profile1.CoordsList[index1Next], alpha));
                    idx1 = index1Next;
                    processed1++;
                }
            }
            return polyOut;
        }


        /// <summary>
        /// A self sorting container class for the polygons
        /// </summary>
        public class PolygonSlice : IComparable
        {
            readonly int _ElevationKey;
            readonly EVPolyline _Polygon;

            public PolygonSlice(double elevation, EVPolyline polygon)
            {
                // Elevations are held as tenths, so 12.34 and 12.26 both become 123 and are
                // treated as the same slice.
                _ElevationKey = (int)Math.Round(elevation * 10);  // So we can use integer equality for sorting and don't have problems with doubles
                _Polygon = polygon;
            }


            public double Elevation { get { return _ElevationKey / 10d; } }
            public EVPolyline Polygon { get { return _Polygon; } }



            public int CompareTo(object obj)
            {
                // Throws if obj is not a PolygonSlice, because the cast then gives null.
                return _ElevationKey.CompareTo((obj as PolygonSlice)._ElevationKey);
            }
        }
    }
}
