/*
 * Models a line through an ordered list of 3D points that may be closed, so a closed line also
 * runs from its last point back to its first. Distances along the line are summed segment lengths,
 * and most queries walk the segments from the first point, subtracting each length until the
 * target falls inside one. The point list is shared state: simplifying, reversing, cloning and XML
 * reading replace or reorder it, and every query reads it. An exception type below builds its
 * messages from a resource string.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Calnoza;
using Calnoza.Utils;
using Calnoza.Utils.IO;
using System.Drawing;
namespace Galmevo.EVLibrary
{
	#region EVPolyline

	[XSerializable]
	public class EVPolyline : IXmlSerializable, ICloneable, ICoordinateList
	{
		/// <summary>
		/// Returns the internal list itself, not a copy, so callers who edit it change this
		/// polyline.
		/// </summary>
		public List<T3DVector> CoordsList { get { return _Points; } }

		#region Private Data
		private List<T3DVector> _Points = new();
		/// <summary>
		/// Set only by constructors, AssignData and ReadXml; the Closed property has no setter.
		/// </summary>
		private bool _Closed;
		#endregion

		#region Properties
		/// <summary>
		/// Not copied by Clone and not written by WriteXml, so clones and reloaded lines are black.
		/// </summary>
		public Color DrawingColor { get; set; } = Color.Black;
		public bool Closed { get { return _Closed; } }
		#endregion

		#region Constructors

		public EVPolyline() { }

		public EVPolyline(bool closed)
		{
			_Closed = closed;
		}

		public EVPolyline(bool closed, IEnumerable<T3DVector> points) : this(closed)
		{
			_Points.AddRange(points);
		}

		/// <summary>
		/// Builds an open two-point line.
		/// </summary>
		public EVPolyline(T3DVector p1, T3DVector p2)
		{
			_Points.Add(p1);
			_Points.Add(p2);
		}
		#endregion

		#region Polyline functions

		/// <summary>A polyline through copies of the points, every one at elevation z.</summary>
		public static EVPolyline UseAverageZ(bool closed, IEnumerable<T3DVector> points, double z)
		{
			EVPolyline result = new EVPolyline(closed);
			foreach (T3DVector p in points)
				result._Points.Add(new T3DVector(p.X, p.Y, z));
			return result;
		}

		/// <summary>The segments joining each point to the next; a closed polyline's last point joins its first.</summary>
		public IEnumerable<Tuple<T3DVector, T3DVector>> LineSegments()
		{
			// A closed line gets one extra segment: 3 closed points give segments 0-1, 1-2 and
			// 2-0.
			int count = _Closed ? _Points.Count : _Points.Count - 1;
			if (_Points.Count < 2)
				yield break;
			for (int i = 0; i < count; i++)
				yield return Tuple.Create(_Points[i], _Points[(i + 1) % _Points.Count]);
		}

		/// <summary>
		/// The point of the polyline nearest pt (closed: the edge back to the first point counts),
		/// with its distance along the line from the first point; null when it has no points.
		/// </summary>
		public T3DVector FindClosestApproach(T3DVector pt, out double distAlong)
		{
			distAlong = 0;
			if (_Points.Count == 0)
				return null;
			// The first point is the starting candidate, and segments must be strictly closer to
			// replace it, so distAlong stays 0 when it wins.
			T3DVector best = new T3DVector(_Points[0]);
			double bestDist = T3DVector.Distance3D(pt, _Points[0]);
			double along = 0;
			// One buffer handed to every segment call; a winning foot is copied because later
			// calls reuse it.
			T3DVector foot = new T3DVector();
			foreach (Tuple<T3DVector, T3DVector> seg in LineSegments())
			{
				double ratio;
				double dist = EVGeometricAlgor.FindClosestApproachSegment(pt, seg.Item1, seg.Item2, foot, out ratio);
				double segLen = T3DVector.Distance3D(seg.Item1, seg.Item2);
				if (dist < bestDist)
				{
					bestDist = dist;
					best = new T3DVector(foot);
					// Example: segments of length 5 and 4, best on the second at ratio 0.5, give 5
					// + 0.5 * 4 = 7.
					distAlong = along + ratio * segLen;
				}
				along += segLen;
			}
			return best;
		}

		/// <summary>Reverses the points where they run anticlockwise in plan.</summary>
		public void MakeClockwise()
		{
			// Two or fewer points have no winding, so they are left alone.
			if (_Points.Count > 2 && !EVGeometricAlgor.PolygonIsClockwise(_Points))
				_Points.Reverse();
		}

		/// <summary>
		/// The nearest point ahead along the ray (in plan, from its start along its direction) where
		/// it meets the polyline, with the index of the segment's first point and how far along that
		/// segment (0..1) it lies; Z is the segment's there. Null when the ray meets none.
		/// </summary>
		public T3DVector FindIntersection2D(PolarVector ray, out int segmentStart, out double segmentFraction)
		{
			segmentStart = -1;
			segmentFraction = 0;
			T3DVector result = null;
			double best = double.MaxValue;
			T3DVector o = ray.StartPt;
			int count = _Closed ? _Points.Count : _Points.Count - 1;
			for (int i = 0; i < count && _Points.Count > 1; i++)
			{
				T3DVector p = _Points[i], q = _Points[(i + 1) % _Points.Count];
				double ex = q.X - p.X, ey = q.Y - p.Y;
				// Cross product of the ray direction (a, b) and the segment; near zero means they
				// are parallel, and such segments, overlapping ones included, are skipped.
				double denom = ray.a * ey - ray.b * ex;
				if (Math.Abs(denom) < 1e-12)
					continue;
				double wx = p.X - o.X, wy = p.Y - o.Y;
				// Solves start + t*(a,b) = p + u*(q - p): t measures along the ray in units of its
				// direction, u along the segment.
				double t = (wx * ey - wy * ex) / denom;
				double u = (wx * ray.b - wy * ray.a) / denom;
				// Keeps only hits ahead of the start and inside the segment; because t must beat
				// the best strictly, a tie keeps the earlier segment.
				if (t < 0 || u < 0 || u > 1 || t >= best)
					continue;
				best = t;
				segmentStart = i;
				segmentFraction = u;
				result = new T3DVector(p.X + u * ex, p.Y + u * ey, p.Z + u * (q.Z - p.Z));
			}
			return result;
		}

		public double LineLength()
		{
			double length;
			// A closed line adds the edge from the last point to the first; no points, or one
			// point, give 0.
			if (_Closed)
			{
				length = 0f;
				for (int i = 0; i < _Points.Count; i++)
				{
					length += T3DVector.Distance3D(_Points[i],
											_Points[(i + 1) % _Points.Count]);
				}
			}
			else
			{
				length = 0f;
				for (int i = 0; i < _Points.Count - 1; i++)
				{
					length += T3DVector.Distance3D(_Points[i], _Points[i + 1]);
				}
			}
			return length;
		}

		public T3DVector MidPoint(out double angle)
		{
			return FindPointAlong(LineLength() / 2, out angle);
		}

		public T3DVector FindPointAlong(double dist, out double angle)
		{
			angle = 0;
			// Allows up to 0.1 past the length; angle is the plan direction of the segment, in
			// radians from the X axis.
			if (dist < 0 || dist > LineLength() + 0.1 || _Points.Count < 2) return null;
			if (dist == 0)
			{
				angle = Math.Atan2(_Points[1].Y - _Points[0].Y,
								_Points[1].X - _Points[0].X);
				return new T3DVector(_Points[0]);
			}

			double l = dist;
			// Walks every segment counted by LineLength, including the closing segment of a
			// closed polyline.
			int segCount = _Closed ? _Points.Count : _Points.Count - 1;
			for (int i = 0; i < segCount; i++)
			{
				int next = (i + 1) % _Points.Count;
				double segLenLeft = T3DVector.Distance3D(_Points[i], _Points[next]);
				// The comparison is strict, so a distance landing exactly on a vertex is placed at
				// the start of the next segment.
				if (l < segLenLeft)
				{
					double deltaY = _Points[next].Y - _Points[i].Y;
					double deltaX = _Points[next].X - _Points[i].X;
					angle = Math.Atan2(deltaY, deltaX);
					return T3DVector.FindIntermediate(_Points[i], _Points[next],
													l / segLenLeft);
				}
				l = l - segLenLeft;
			}

			// Only a remainder under 0.001 past the end returns the final vertex (the first point
			// for a closed line); larger overshoots that passed the 0.1 check return null.
			if (Math.Abs(l) < 0.001)
			{
				int i = segCount - 1;
				int next = (i + 1) % _Points.Count;
				double segLenLeft = T3DVector.Distance3D(_Points[i], _Points[next]);
				double deltaY = _Points[next].Y - _Points[i].Y;
				double deltaX = _Points[next].X - _Points[i].X;
				angle = Math.Atan2(deltaY, deltaX);
				return new T3DVector(_Points[next]);
			}
			return null;
		}

		public T3DVector GetStartOfSegment(double dist)
		{
			// A distance at or past the length returns the start of the second-to-last point,
			// which needs at least two points.
			if (dist <= 0) return new T3DVector(_Points[0]);
			if (dist >= LineLength()) return new T3DVector(_Points[_Points.Count - 2]);

			double l = dist;
			int segCount = _Closed ? _Points.Count : _Points.Count - 1;
			for (int i = 0; i < segCount; i++)
			{
				double segLenLeft = T3DVector.Distance3D(_Points[i], _Points[(i + 1) % _Points.Count]);
				if (l < segLenLeft)
				{
					return new T3DVector(_Points[i]);
				}
				l -= segLenLeft;
			}
			return new T3DVector(_Points[_Points.Count - 2]);
		}
		public void GetAngles(double dist, out int segment,
						out double horzAngle, out double elevAngle, out double length)
		{
			T3DVector v;
			// Each branch reports the segment index, its plan and elevation angles and its own
			// length, from the vector built from the segment's two points.
			if (dist <= 0)
			{
				segment = 0;
				v = new T3DVector(_Points[0], _Points[1]);
				horzAngle = v.HorzAngle();
				elevAngle = Math.PI / 2 - v.VertAngle();
				length = v.Magnitude();
				return;
			}
			if (dist >= LineLength())
			{
				segment = _Points.Count - 2;
				v = new T3DVector(_Points[_Points.Count - 2],
								_Points[_Points.Count - 1]);
				horzAngle = v.HorzAngle();
				elevAngle = Math.PI / 2 - v.VertAngle();
				length = v.Magnitude();
				return;
			}

			double l = dist;
			int segCount = _Closed ? _Points.Count : _Points.Count - 1;
			for (int i = 0; i < segCount; i++)
			{
				int next = (i + 1) % _Points.Count;
				double segLenLeft = T3DVector.Distance3D(_Points[i], _Points[next]);
				if (l < segLenLeft)
				{
					segment = i;
					v = new T3DVector(_Points[i], _Points[next]);
					horzAngle = v.HorzAngle();
					elevAngle = Math.PI / 2 - v.VertAngle();
					length = v.Magnitude();
					return;
				}
				l -= segLenLeft;
			}
			// Reached only if the walk finds no segment; it reports segment 0, zero angles and the
			// whole line's length.
			segment = 0;
			horzAngle = 0;
			elevAngle = 0;
			length = LineLength();
			return;
		}

		public T3DTransform MakeLCSTransform(double distance)
		{
			T3DTransform ret = new T3DTransform();

			// Only the segment and its angles are used; the transform is placed at that segment's
			// start point, not at the point at distance.
			GetAngles(distance, out int segment, out double horzAngle, out double elevAngle, out _);

			ret.RotateAboutY(-elevAngle);
			ret.RotateAboutZ(Math.PI / 2 - horzAngle);
			ret.Translate(_Points[segment].X, _Points[segment].Y, _Points[segment].Z);
			ret.ReadyToUse();
			return ret;
		}

		/// <summary>
		/// Returns how far the distance lies past the start of its segment, ignoring a closing
		/// segment.
		/// </summary>
		public double GetDistanceAlongSegment(double dist)
		{
			// Zero and negative distances come back unchanged.
			if (dist <= 0) return dist;
			double seg = 0;
			double distLeft = dist;
			for (int i = 0; i < _Points.Count - 1; i++)
			{
				seg = T3DVector.Distance3D(_Points[i], _Points[i + 1]);
				if (distLeft < seg) return distLeft;
				distLeft -= seg;
			}
			// Past the end, the offset is measured from the start of the last segment: segments 3
			// and 4 with dist 9 leave 2, returning 6.
			return distLeft + seg;
		}

		/// <summary>
		/// Find the distance along the polyline to the perpendicular project;
		/// Assume that 'point' has the same z coordinate as the poles.
		/// </summary>
		/// <summary>As FindDistanceAlongToPoint, in plan: Z of the line and of the point is left out.</summary>
		public double FindDistanceAlongToPoint2D(T3DVector point)
		{
			// The closed flag is copied, but FindDistanceAlongToPoint never walks a closing
			// segment.
			EVPolyline flat = new EVPolyline(_Closed);
			foreach (T3DVector p in _Points) flat._Points.Add(new T3DVector(p.X, p.Y, 0));
			return flat.FindDistanceAlongToPoint(new T3DVector(point.X, point.Y, 0));
		}

		/// <summary>The distance along the line to the point of it nearest pt.</summary>
		public double FindDistanceAlongToClosestApproach(T3DVector pt)
		{
			FindClosestApproach(pt, out double distAlong);
			return distAlong;
		}

		/// <summary>The index of the first point of the segment holding the distance along the line (the last segment past its end).</summary>
		public int GetSegmentIndex(double dist)
		{
			// A distance exactly at a vertex maps to the next segment; no points, or one point,
			// return 0.
			double l = dist;
			for (int i = 0; i < _Points.Count - 1; i++)
			{
				double seg = T3DVector.Distance3D(_Points[i], _Points[i + 1]);
				if (l < seg) return i;
				l -= seg;
			}
			return Math.Max(0, _Points.Count - 2);
		}

		/// <summary>Turns the line round: its points run from the last to the first.</summary>
		public void Reverse()
		{
			_Points.Reverse();
		}

		/// <summary>
		/// The along-distance to the point's projection on the first segment whose ratio is at most
		/// 1, or -1 when it lies before the start or past the end.
		/// </summary>
		public double FindDistanceAlongToPoint(T3DVector point)
		{
			T3DVector closeP = new();
			double projectRatio;
			double dist = 0;
			for (int i = 0; i < _Points.Count - 1; i++)
			{
				double segment = EVGeometricAlgor.Distance3D(_Points[i], _Points[i + 1]);
				EVGeometricAlgor.FindClosestApproach3D(point, _Points[i], _Points[i + 1], closeP, out projectRatio);
				// A projection before the first point means the point lies behind the line's
				// start.
				if (i == 0 && projectRatio < 0) return -1;
				if (projectRatio <= 1)
				{
					// Example: segments of 10 and 10, ratio 1.3 on the first then 0.4 on the
					// second, give 10 + 0.4 * 10 = 14.
					return dist + projectRatio * segment;
				}
				dist += segment;
			}
			// no linear proj;
			return -1;
		}

		private void AssignData(object anObj)
		{
			EVPolyline aLine = anObj as EVPolyline;
			if (aLine == null)
			{
				throw new ArgumentException("Attempted AssignData from non EVPolyline object");
			}
			_Closed = aLine._Closed;
			// Deep-clones the points so the copy and the source never share T3DVector objects.
			_Points = CalnozaUtils.DeepCloneList<T3DVector>(aLine._Points);
		}

		public object Clone()
		{
			EVPolyline result = new();
			result.AssignData(this);
			return result;
		}

		/// <summary>
		/// One line per point with X, Y and Z tab-separated to three decimals, and no trailing
		/// newline; an empty line gives "".
		/// </summary>
		public string CopyText()
		{
			string ret = "";
			foreach (T3DVector vect in _Points)
			{
				if (ret != "") ret += Environment.NewLine;
				ret += string.Format("{0:f3}\t{1:f3}\t{2:f3}", vect.X, vect.Y, vect.Z);
			}
			return ret;
		}

		public string CopyTextSpecial(int nTabs)
		{
			// Writes X and Y relative to the first point, with nTabs tabs between them, and drops
			// Z.
			string form = "{0:f3}" + new string('\t', nTabs) + "{1:f3}";
			string ret = "";
			foreach (T3DVector pt in _Points)
			{
				if (ret != "") ret += Environment.NewLine;
				// Example: points (10,5) and (12,8) with nTabs 2 give "0.000\t\t0.000" and
				// "2.000\t\t3.000".
				T3DVector newPt = pt - _Points[0];
				ret += string.Format(form, newPt.X, newPt.Y);
			}
			return ret;
		}
		#region Simplify

		/// <summary>
		/// Find the perpendicular distance of p1 from line p0-p2.
		/// </summary>
		private double SegmentPerpendicularDistance(T3DVector p0, T3DVector p1, T3DVector p2)
		{
			// The cross product's magnitude over |w| is the distance from p1 to the line through
			// p0 and p2.
			T3DVector w = p2 - p0;
			T3DVector v = p1 - p0;
			T3DVector c = T3DVector.CrossProduct(w, v);
			// Covers collinear points and p2 equal to p0; the latter also avoids dividing by a
			// zero |w|.
			if (c.Magnitude() < .00001)
				return 0;
			double dist = c.Magnitude() / w.Magnitude();
			return dist;
		}

		/// <summary>
		/// Simplify the polyline by an amount repeatedly until you cant't achive the tolerance
		/// or the line cannot be simplied.
		/// </summary>
		public void SimplifyPerpendicularDistance(double tol, int repeat)
		{
			// Stops once a pass removes nothing; a repeat of zero or less changes nothing.
			int count = _Points.Count;
			for (int i = 0; i < repeat; i++)
			{
				SimplifyPerpendicularDistance(tol);
				if (_Points.Count == count)
					break;
				count = _Points.Count;
			}
		}

		/// <summary>
		/// Simplify the polyline by an amount.
		/// </summary>
		public void SimplifyPerpendicularDistance(double tol)
		{
			if (_Points.Count < 3)
				return;
			if (_Closed)
			{
				SimplifyPerpendicularDistance_Polygon(tol);
			}
			else
			{
				SimplifyPerpendicularDistance_Polyline(tol);
			}
		}

		private void SimplifyPerpendicularDistance_Polygon(double tol)
		{
			// Polygons are replaced by what CleanPolygon returns for the tolerance.
			List<T3DVector> simplified = Clipper.ClipperInterface.CleanPolygon(_Points,tol);
			_Points.Clear();
			_Points.AddRange(simplified);
		}

		/// <summary>
		/// Greedy pass over triples: a middle point within tol of the chord is dropped, otherwise
		/// it is kept and the window slides by one.
		/// </summary>
		private void SimplifyPerpendicularDistance_Polyline(double tol)
		{
			List<T3DVector> result = new List<T3DVector>();
			int index = 0;
			T3DVector p0, p1, p2, p;
			p0 = _Points[index];
			p1 = _Points[index + 1];
			p2 = _Points[index + 2];
			result.Add(p0);
			while (true)
			{
				double dist = SegmentPerpendicularDistance(p0, p1, p2);
				// Example: for A..E with B near chord AC and D far from CE, the result is A, C, D,
				// with E appended after the loop.
				if (dist < tol)
				{
					result.Add(p2);
					p0 = p2;
					index += 2;
					// The loop ends when fewer than three points remain from index.
					if (index > _Points.Count - 3) // no more
						break;
					p1 = _Points[index + 1];
					p2 = _Points[index + 2];
					continue;
				}
				else
				{
					result.Add(p1);
					p0 = p1;
					p1 = p2;
					index++;
					if (index > _Points.Count - 3) // no more
						break;
					p2 = _Points[index + 2];
					continue;
				}
			}
			// The last point is always kept, appended unless the result already ends with it.
			if (result[result.Count - 1] != _Points[_Points.Count - 1])
				result.Add(_Points[_Points.Count - 1]);
			_Points.Clear();
			_Points.AddRange(result);
		}

		#endregion

		#endregion

		#region IXmlSerializable Members

		/// <summary>
		/// Returning null is the usual IXmlSerializable answer when no schema is supplied.
		/// </summary>
		public XmlSchema GetSchema()
		{
			return (null);
		}

		public void ReadXml(XmlReader reader)
		{
			// Needs the program's extended reader; any other XmlReader makes the as-cast null. A
			// missing Closed value keeps the current flag.
			XmlExtendedReader aReader = reader as XmlExtendedReader;
			_Closed = aReader.ReadBool("Closed", _Closed);
			aReader.ReadList("Coords", _Points);
		}

		/// <summary>
		/// Element names match ReadXml, so written lines can be read back; DrawingColor is not
		/// stored.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			XmlExtendedWriter aWriter = writer as XmlExtendedWriter;
			aWriter.WriteValue("Closed", _Closed);
			aWriter.WriteList("Coords", _Points);
		}

		#endregion
	}
	#endregion EVPolyline

	#region Delaunay Exceptions
	/// <summary>
	/// All three constructors start the message with the same resource string; given messages
	/// follow after " - ".
	/// </summary>
	public class ERotatedDelaunayInvalidMethod : Exception
	{
		public ERotatedDelaunayInvalidMethod()
			: base(Properties.strResources.stRotatedDelaunayException) { }

		public ERotatedDelaunayInvalidMethod(string message)
			: base(string.Format("{0} - {1}",
						Properties.strResources.stRotatedDelaunayException, message))
		{ }

		public ERotatedDelaunayInvalidMethod(string message, Exception inner)
			: base(string.Format("{0} - {1}",
					Properties.strResources.stRotatedDelaunayException, message), inner)
		{ }
	}
	#endregion

}
