/*
 * Splits one horizontal slice of the blast face into a region for each front-row hole and measures
 * the area of each region. Create finds where each hole passes through the slice elevation and
 * orients the face contour against the first such hole. It then casts a ray onto the contour from
 * each hole and from the midpoint between each neighbouring pair, and reorders those hits so they
 * run monotonically along the contour. Each hole's polygon is built from its point, its side rays
 * and the face vertices between them, keyed by hole Guid and read back through GetRegion and
 * GetArea.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.EVLibrary;
using Galmevo.SPCommon.Classes;
using QuateLio;

namespace Galmevo.SPCommon.Classes
{
	public class FrontRowBurdenLevel
	{
		/// <summary>
		/// The result for one hole at this level: the hole's point at the elevation, plus Region
		/// and Area, which stay null and 0 until CalculateRegions fills them.
		/// </summary>
		public class Result
		{
			private readonly SPHole _Hole;
			private readonly T3DVector _Point;
			private List<T3DVector> _Polygon;
			private double _Area;

			public Result() { }
			public Result(SPHole hole, T3DVector point) : this()
			{
				this._Hole = hole;
				this._Point = point;
			}

			public SPHole Hole { get { return this._Hole; } }

			public T3DVector Point { get { return this._Point; } }

			public double Area { get { return this._Area; } set { this._Area = value; } }

			public List<T3DVector> Region { get { return this._Polygon; } set { this._Polygon = value; } }
		}

		/// <summary>
		/// One ray, cast from a hole point or from the midpoint between a hole and the next,
		/// meeting the face contour. Its position along the contour is SegmentStart, the vertex
		/// index that starts the hit segment, plus SegmentFraction.
		/// </summary>
		private class HoleFaceIntercepts : IComparable<HoleFaceIntercepts>
		{
			/// <summary>
			/// Index into the ordered hole list; for a mid ray it is the earlier hole of the pair.
			/// </summary>
			public int HoleIndex;
			public bool IsMid;
			public T3DVector Source;
			public T3DVector Intercept;
			public int SegmentStart;
			public double SegmentFraction;

			/// <summary>
			/// Orders by segment first and then by fraction within it, so (3, 0.9) comes before (4,
			/// 0.1).
			/// </summary>
			public int CompareTo(HoleFaceIntercepts other)
			{
				if (this.SegmentStart == other.SegmentStart)
					return this.SegmentFraction.CompareTo(other.SegmentFraction);
				return this.SegmentStart.CompareTo(other.SegmentStart);
			}

			public override string ToString()
			{
				return $"{HoleIndex}: {SegmentStart}, {SegmentFraction:f2}";
			}

			/// <summary>
			/// Exchanges only the contour-hit data. HoleIndex, IsMid and Source stay with their
			/// object, so a ray's source can end up paired with another ray's hit.
			/// </summary>
			public void Swap(HoleFaceIntercepts other)
			{
				var otherIntercept = other.Intercept;
				other.Intercept = Intercept;
				Intercept = otherIntercept;

				var otherSegmentStart = other.SegmentStart;
				other.SegmentStart = SegmentStart;
				SegmentStart = otherSegmentStart;

				var otherSegmentFraction = other.SegmentFraction;
				other.SegmentFraction = SegmentFraction;
				SegmentFraction = otherSegmentFraction;
			}
		}

		private double _Elevation;
		private bool _UseBoretrak;
		/// <summary>
		/// Keyed by hole Guid; holds only the holes that reach this elevation and yield a point on
		/// it.
		/// </summary>
		private Dictionary<Guid, FrontRowBurdenLevel.Result> _Results;
		private List<T3DVector> _FaceContour;
		private List<SPHole> _OrderedHoleList;
		private List<HoleFaceIntercepts> _HoleFaceIntercepts;

		public FrontRowBurdenLevel() { }

		/// <summary>
		/// Creates and fills a FrontRowBurdenLevel
		/// </summary>
		/// <param name="elevation"></param>
		/// <param name="useBoretrak">true to use Boretrak holes, false otherwise</param>
		/// <param name="orderedHoles">the holes in order along the face</param>
		/// <param name="faceContourLevel">the face contour at this elevation</param>
		/// <returns>the filled record</returns>
		public static FrontRowBurdenLevel Create(double elevation, bool useBoretrak, List<SPHole> orderedHoles, List<T3DVector> faceContourLevel)
		{
			// find those holes which live within this level
			var results = new Dictionary<Guid, FrontRowBurdenLevel.Result>();

			var longestLengthGuid = Guid.Empty;
			foreach (var hole in orderedHoles)
			{
				// Holes whose grade point lies above this elevation are left out of the level.
				if (elevation < hole.GradePt.Z)
					continue;

				var pos = hole.CalculatePointAtElevation(elevation, useBoretrak);

				if (null == pos)
					continue;

				// add the data
				results.Add(hole.Guid, new FrontRowBurdenLevel.Result(hole, pos));
				// The first hole kept, in face order, becomes the reference for orienting the
				// contour.
				if (longestLengthGuid == Guid.Empty)
					longestLengthGuid = hole.Guid;
			}

			// No hole reaches this slice, so the caller gets no level.
			if (results.Count == 0)
				return null;

			// Reverses the contour, which is the caller's list changed in place, when the
			// reference hole is strictly nearer its first vertex, so that the hole ends up nearer
			// the last vertex.
			if (T3DVector.Distance3D(results[longestLengthGuid].Point, faceContourLevel[0]) <
			    T3DVector.Distance3D(results[longestLengthGuid].Point, faceContourLevel[faceContourLevel.Count - 1]))
				faceContourLevel.Reverse();

			var retval = new FrontRowBurdenLevel
			{
				_Elevation = elevation,
				_UseBoretrak = useBoretrak,
				_Results = results,
				_FaceContour = faceContourLevel,
				_OrderedHoleList = orderedHoles,
			};

			// The intercepts must be built and ordered before CalculateRegions, which reads them.
			retval._HoleFaceIntercepts = retval.GetHoleFaceIntercepts();
			retval.OrderHoleFaceIntercepts();

			retval.CalculateRegions(results);

			return retval;
		}

		#region Properties

		public double Elevation { get { return this._Elevation; } }
		/// <summary>
		/// The hole points in face order, followed by the face contour vertices.
		/// </summary>
		public IEnumerable<T3DVector> Polygon { get { return this._OrderedHoleList.Select(x => this._Results.ContainsKey(x.Guid) ? this._Results[x.Guid].Point : null).Where(x => null != x).Concat(this._FaceContour); } }
		public IEnumerable<T3DVector> Contour { get { return this._FaceContour; } }

		#endregion

		#region Methods
		/// <summary>
		/// Returns null for a hole absent from this level or one whose region could not be built.
		/// </summary>
		public List<T3DVector> GetRegion(SPHole hole)
		{
			if (!this._Results.ContainsKey(hole.Guid))
				return null;
			return this._Results[hole.Guid]?.Region;
		}

		/// <summary>
		/// Text for displaying to the user
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Shows the elevation in the user's length units.
			return string.Format("Level: {0:F2}", UnitsMgr.Convert(this._Elevation, UnitType.Length));
		}

		/// <summary>
		/// Gets the area for the specified hole
		/// </summary>
		/// <param name="hole"></param>
		/// <returns></returns>
		public double GetArea(SPHole hole)
		{
			// Absent holes give 0, so summing areas across levels counts only the slices a hole
			// reaches.
			if (!this._Results.ContainsKey(hole.Guid))
				return 0;
			return this._Results[hole.Guid].Area;
		}
		#endregion

		/// <summary>
		/// Gets the point in the middle of the two bearings
		/// </summary>
		/// <param name="firstBearing"></param>
		/// <param name="secondBearing"></param>
		/// <returns></returns>
		private T3DVector MidBearing(double firstBearing, double secondBearing)
		{
			// Bearings use sine for X and cosine for Y. The mean of the two unit vectors is not
			// normalised: bearings 0 and π/2 give (0.5, 0.5, 0), and opposite bearings give a zero
			// vector.
			var firstVec = new T3DVector(Math.Sin(firstBearing), Math.Cos(firstBearing), 0);
			var secondVec = new T3DVector(Math.Sin(secondBearing), Math.Cos(secondBearing), 0);
			var mid = 0.5 * (firstVec + secondVec);

			return mid;
		}

		/// <summary>
		/// Order the hole face intercepts so that each point is next to its neighbours
		/// </summary>
		private void OrderHoleFaceIntercepts()
		{
			// Each pass swaps the hits of adjacent intercepts whenever the earlier one lies before
			// the later one on the contour, and passes repeat until one makes no swap. The objects
			// keep their order while their hits end up in decreasing contour position; hits (3,
			// 0.2) then (5, 0.1) are exchanged.
			bool affected;
			do
			{
				affected = false;

				for (var i = 0; i < this._HoleFaceIntercepts.Count - 1; i++)
				{
					var intercept = this._HoleFaceIntercepts[i];
					var nextIntercept = this._HoleFaceIntercepts[i + 1];

					if (intercept.CompareTo(nextIntercept) >= 0)
						continue;

					intercept.Swap(nextIntercept);

					affected = true;
				}
			} while (affected);
		}


		// hole, mid, segment start, segment dist
		private List<HoleFaceIntercepts> GetHoleFaceIntercepts()
		{
			var faceContour = new EVPolyline(false, this._FaceContour);
			var retval = new List<HoleFaceIntercepts>();

			int segmentStart;
			double segmentFraction;

			for (var i = 0; i < this._OrderedHoleList.Count; i++)
			{
				var hole = this._OrderedHoleList[i];
				var holeSource = hole.CalculatePointAtElevation(this._Elevation, this._UseBoretrak);

				// A hole with no point at this elevation gets neither its own ray nor the mid ray
				// to the next hole.
				if (null == holeSource)
					continue;

				// Casts a ray from the hole's point along its SliceDir; a hole whose ray misses
				// the contour gets no own intercept.
				var holeIntercept = faceContour.FindIntersection2D(new PolarVector(holeSource, hole.SliceDir, Math.PI / 2, 1.0), out segmentStart, out segmentFraction);
				if (null != holeIntercept)
				{
					retval.Add(new HoleFaceIntercepts
					{
						HoleIndex = i,
						IsMid = false,
						Source = holeSource,
						Intercept = holeIntercept,
						SegmentStart = segmentStart,
						SegmentFraction = segmentFraction,
					});
				}

				// The last hole has no following neighbour, so it gets no mid ray.
				if (i == this._OrderedHoleList.Count - 1)
					continue;

				var nextHole = this._OrderedHoleList[i + 1];
				var nextHoleSource = nextHole.CalculatePointAtElevation(this._Elevation, this._UseBoretrak);
				if (null == nextHoleSource)
					continue;

				// The mid ray starts halfway between the two hole points and runs along the
				// averaged bearing.
				var midStart = T3DVector.FindIntermediate(holeSource, nextHoleSource, 0.5);
				var midBearing = this.MidBearing(hole.SliceDir, nextHole.SliceDir);

				var midIntercept = faceContour.FindIntersection2D(new PolarVector(midStart, midStart + midBearing), out segmentStart, out segmentFraction);
				if (null != midIntercept)
				{
					retval.Add(new HoleFaceIntercepts
					{
						HoleIndex = i,
						IsMid = true,
						Source = midStart,
						Intercept = midIntercept,
						SegmentStart = segmentStart,
						SegmentFraction = segmentFraction,
					});
				}
			}

			return retval;
		}

		/// <summary>
		/// Calculate the polygons each hole occupies
		/// </summary>
		/// <param name="results"></param>
		private void CalculateRegions(Dictionary<Guid, FrontRowBurdenLevel.Result> results)
		{
			var faceContour = new EVPolyline(false, this._FaceContour);

			for (var i = 0; i < this._OrderedHoleList.Count; i++)
			{
				var hole = this._OrderedHoleList[i];
				// Only holes kept in the results get a region, but i still counts every ordered
				// hole, so it matches HoleIndex.
				if (results.ContainsKey(hole.Guid))
				{
					var holeResult = results[hole.Guid];
					holeResult.Region = CalculateRegion(i, faceContour);
					if (null != holeResult.Region)
						holeResult.Area = Math.Abs(EVGeometricAlgor.Get2DArea(holeResult.Region));
				}
			}
		}

		/// <summary>
		/// Builds the polygon in this order: the hole point, then the previous side (the mid source
		/// and its hit, or the hole's own hit), then the face vertices between the two sides, then
		/// the next side (the mid hit and the mid source, or the own hit).
		/// </summary>
		private List<T3DVector> CalculateRegion(int index, EVPolyline contour)
		{
			var hole = this._OrderedHoleList[index];
			var intercept = hole.CalculatePointAtElevation(this._Elevation, this._UseBoretrak);
			if (null == intercept)
				return null;
			// The value -1 matches no HoleIndex, so the first hole finds no previous mid ray.
			var prev = index > 0 ? index - 1 : -1;
			var next = index < this._OrderedHoleList.Count - 1 ? index + 1 : -1;
			var retval = new List<T3DVector>() { intercept };
			var segmentStartNext = -1;
			var segmentStartPrev = -1;

			var prevHoleIntercepts = this._HoleFaceIntercepts.FirstOrDefault(x => x.HoleIndex == prev && x.IsMid);
			// The mid ray between this hole and the next is stored under this hole's index.
			var nextHoleIntercepts = this._HoleFaceIntercepts.FirstOrDefault(x => x.HoleIndex == index && x.IsMid);

			var holeIntercepts = this._HoleFaceIntercepts.FirstOrDefault(x => x.HoleIndex == index && !x.IsMid);

			if (null != prevHoleIntercepts)
			{
				retval.Add(prevHoleIntercepts.Source);
				retval.Add(prevHoleIntercepts.Intercept);

				segmentStartPrev = prevHoleIntercepts.SegmentStart;
			}

			// Falls back to the hole's own intercept when there is no previous mid ray.
			if (segmentStartPrev == -1 && null != holeIntercepts)
			{
				retval.Add(holeIntercepts.Intercept);
				segmentStartPrev = holeIntercepts.SegmentStart;
			}

			// The face vertices go after the previous side's points.
			var insertAt = retval.Count;

			if (next != -1)
			{
				if (null != nextHoleIntercepts)
				{
					retval.Add(nextHoleIntercepts.Intercept);
					retval.Add(nextHoleIntercepts.Source);

					segmentStartNext = nextHoleIntercepts.SegmentStart;
				}
			}

			if (segmentStartNext == -1 && null != holeIntercepts)
			{
				retval.Add(holeIntercepts.Intercept);
				segmentStartNext = holeIntercepts.SegmentStart;
			}

			// The face vertices between the two side intercepts are inserted between the previous
			// side's points and the next side's, so the polygon runs around its boundary without
			// crossing itself.
			if (segmentStartNext != -1 || segmentStartPrev != -1)
			{
				if (segmentStartNext == -1)
				{
					// no segments for hole ahead so use everything from this holes' segment until the preceeding holes' segment
					retval.InsertRange(insertAt, contour.CoordsList.Skip(segmentStartPrev + 1));
				}
				else if (segmentStartPrev == -1)
				{
					// no segments for this hole so use everything back to the next holes' segment
					retval.InsertRange(insertAt, contour.CoordsList.Take(segmentStartNext));
				}
				else
				{
					// Takes the vertices after the previous side's segment, up to and including
					// the next side's start vertex: prev 2 and next 5 give vertices 3, 4, 5. When
					// next lies before prev, the same span is walked backwards: next 2 and prev 5
					// give 5, 4, 3.
					if (segmentStartNext < segmentStartPrev)
					{
						// this hole crosses part of the face and the list needs to be reversed
						retval.InsertRange(insertAt,
							contour.CoordsList.Skip(segmentStartNext + 1).Take(segmentStartPrev - segmentStartNext).Reverse());
					}
					else
					{
						retval.InsertRange(insertAt,
							contour.CoordsList.Skip(segmentStartPrev + 1).Take(segmentStartNext - segmentStartPrev));
					}
				}
			}

			return retval;
		}
	}
}
