using System;
using System.Collections.Generic;
using System.Linq;
using Galmevo.EVLibrary;

/*
	SPTCurveHorseshoeCalc.CurveHorseshoe consists of a curved horseshoe profile with 4 strings of holes
	
	here the variables:
		h2   h1
		|    |
		p---p  p   <- Slow lower arc above floor
	  p       p
	 p         p   <- Slow upper arc
	p     V     p<- h1
	p           p
	p           p<- h2 height of tangent
	p           p
	p           p
	q----------q<- floor  qqqqqqqqqqqqqqqq
	|    w     |
	
	or with an offset, where 4 strings of holes fall onto square curves
	 h2       h1
	 |        |
	 p---p    p
	p  /  p   p <- outside r1 arc
   p |      p  p <- inside r1 arc
	p|      p p <- offset line
	p       s  p
	p       p p  p
	p       p  q--p
	qqqqqqqqqqqqq
	   w

	possible issues: h1 depth needs to be deep enough so offset works, or h1-r1 = max height where the two arcs meet.
	probably a similar issue on the other curved horseshoe
*/

namespace Galmevo.SPTunnels.Classes
{
	public class SPTCurveHorseshoeCalc
	{ 
		public SPTCurveHorseshoeCalc() { }
		//////////////////////////////////////////////////////////////////////////////////////////////
		//CurveHorseshoe class:
		//////////////////////////////////////////////////////////////////////////////////////////////
		public class CurveHorseshoe
		{
			protected double _h1;
			protected double _h2;
			protected double _r1;
			protected double _r2;
			protected double _w;
			protected double _x1;
			protected double _y1;
			protected double _x2;
			protected double _y2;
			protected double _xc;
			protected double _yc;
			protected double _xd; //inner curve centre
			protected double _yd;			
			/// <summary>
			/// Public and overwritten by each hole-placement call. It holds the spacing from the
			/// most recent call.
			/// </summary>
			public double _AchievedSpacing;

			/// <summary>
			/// Curve horseshoe based on two elevated arcs and a floor, measures w, curve heights 
			/// are h and the two curve radii are r
			/// </summary>
			/// <param name="h1">height of one curve</param>
			/// <param name="h2">height of other curve</param>
			/// <param name="r1">curve radius of one curve</param>
			/// <param name="r2">curve radius of other curve, r1 should be >= r2</param>
			/// <param name="w">maximum horizontal width of headings</param>
			public CurveHorseshoe(double h1, double h2, double r1, double r2, double w)
			{
				InternalSet(h1, h2, r1, r2, w);
			}

			public static bool ValidSettings(double h1, double h2, double r1, double r2, double w)
			{
				try {
					// The instance is built only so its constructor runs; the result is not used.
					// Since Math.Sqrt returns NaN instead of throwing, an impossible shape can
					// still pass this check.
					var CallerID = new CurveHorseshoe(h1, h2, r1, r2, w);
					return true;
				}
				catch (Exception) {
					return false;
				}
			}

			protected void InternalSet(double h1, double h2, double r1, double r2, double w)
			{
				_h1 = h1;
				_h2 = h2;
				_r1 = r1;
				_r2 = r2;
				_w = w;
				CalculateValues();
			}

			protected virtual void CalculateValues()
			{
				//intersection point with lower arc and x axis
				IntersectionLowerArcFloor();
				//intersection point of two arcs
				IntersectionOfTwoArcs();
				//centre of upper arc
				CentreOfUpperArc();
				CentreOfLowerArc();
			}

			private void IntersectionLowerArcFloor()
			{
				_x1 = _w / 2.0;
				_y1 = 0;
			}

			private void IntersectionOfTwoArcs()
			{
				// Half-width where the upper arc meets height h1 - r1 above its centre. This needs
				// r1 >= |h1 - r1|, otherwise Sqrt returns NaN.
				_x2 = System.Math.Sqrt(_r1 * _r1 - ((_h1 - _r1) * (_h1 - _r1)));
				_y2 = _h2;
			}

			private void CentreOfUpperArc()
			{
				_xc = 0;
				_yc = _h1 + _h2 - _r1;
			}

			private void CentreOfLowerArc()
			{

				double distpq = System.Math.Sqrt(((_x2 - _x1) * (_x2 - _x1)) + ((_y2 - _y1) * (_y2 - _y1)));
				// Offset from the chord midpoint to the arc centre, by Pythagoras. When r2 is less
				// than half the chord, the root is NaN and nothing is thrown, so ValidSettings
				// still returns true.
				double h = System.Math.Sqrt((_r2 * _r2) - ((distpq / 2.0) * (distpq / 2.0)));
				// Moves along the perpendicular to the chord toward the inside of the profile. For
				// example, with p1=(5,0), p2=(4,3) and r2=5, the centre comes out at about (1.9,
				// 0.4).
				_xd = ((_x1 + _x2) / 2.0) + h * (_y1 - _y2) / distpq;
				_yd = ((_y1 + _y2) / 2.0) + h * (_x2 - _x1) / distpq;
			}

			protected double SubtendedLowerAngle()
			{
				//subtended angle of the corner between two curves
				double dist = System.Math.Sqrt(((_x2 - _x1) * (_x2 - _x1)) + ((_y2 - _y1) * (_y2 - _y1)));
				// Central angle from the chord: 2*asin(c/(2r)). This gives NaN if the chord is
				// longer than 2*r2.
				var result= System.Math.Asin(dist / 2.0 / _r2) * 2.0;
				return result;
			}

			protected double SubtendedUpperAngle()
			{
				double ang;
				//details of tail holes & upper corner segments
				if (_y2 > _yc)
				{
					//intersection point of r1 and x axis is between r1 arc and r2 arc,upper angle is an interior angle
					ang = System.Math.Atan2(_y2 - _yc, _x2 - _xc);					
					// When the join point lies above the upper centre, the upper arc spans less
					// than a half circle. Its angle is pi minus twice the elevation of the join.
					return System.Math.PI - 2.0 * ang;
				}
				else
				{
					//intersection point of r1 and x axis is NOT between r1 and r2 arcs
					ang = System.Math.Atan2(_yc - _y2, _x2 - _xc);
					// When the join lies below the centre, the arc spans more than a half circle.
					return System.Math.PI + 2.0 * ang;
				}
			}

			protected virtual double GetPartialPerimeterLength()
			{
				return _r1 * SubtendedUpperAngle() + 2.0 * _r2 * SubtendedLowerAngle();
			}

			public T3DVector LeftMarker
			{
				//left marker of tail deck
				get
				{
					return new T3DVector(-_w / 2.0, 0, 0);
				}
			}

			public Galmevo.EVLibrary.T3DVector RightMarker
			{
				//right marker of tail deck
				get
				{
					return new T3DVector(_w / 2.0, 0, 0);
				}
			}

			public double ProfileMaxHeight()
			{
				return _h1 + _h2;
			}

			public IEnumerable<T3DVector> MakePerimeter(double angStep)
			{
				//start with both left and right corner holes
				yield return new T3DVector(-_w / 2.0, 0, 0);
				yield return new T3DVector(_w / 2.0, 0, 0);
				//then lower curve and straight sides
				double lowerAngle = SubtendedLowerAngle();
				double upperAngle = SubtendedUpperAngle();
				double ang = angStep;
				double x, y;
				//lower curve and straight sides
				do
				{
					EVGeometricAlgor.RotatePointAroundCentre(_w / 2.0, 0, _xd, _yd, ang, out x, out y);
					// Only points at or below h2 are kept, so the right lower arc stops where the
					// upper arc takes over.
					if (y <= _h2)
					{
						yield return new T3DVector(x, y, 0);
					}
					ang += angStep;
				} while (ang < lowerAngle);
				//upper curve
				ang = 0;
				do
				{
					EVGeometricAlgor.RotatePointAroundCentre(_x2, _y2, _xc, _yc, ang, out x, out y);
					yield return new T3DVector(x, y, 0);
					ang += angStep;
				} while (ang < upperAngle);
				//left lower curve
				ang = 0;
				do
				{
					EVGeometricAlgor.RotatePointAroundCentre(-_x2, _y2, -_xd, _yd, ang, out x, out y);
					yield return new T3DVector(x, y, 0);
					ang += angStep;
				} while (ang < lowerAngle);
			}

			public IEnumerable<T3DVector> GetFloorHoles(double desiredSpacing, double offsetFromSides, double offsetFromFloor, double xoffset)
			{
				//find sensibly nearest spacing from desired
				double totalLength = _w - 2.0 * offsetFromSides + 2 * xoffset;
				// Convert.ToInt32 rounds half to even, so 2.5 gives 2 and 3.5 gives 4.
				int numHoles = System.Convert.ToInt32(totalLength / desiredSpacing);
				// Tries one extra hole if that brings the spacing closer to the desired one. If
				// Convert.ToInt32 rounds to 0, the first division gives infinity, so numHoles
				// becomes 1.
				if (System.Math.Abs(totalLength / numHoles - desiredSpacing) > System.Math.Abs(totalLength / (numHoles + 1) - desiredSpacing))
				{
					numHoles++;
				}
				_AchievedSpacing = totalLength / numHoles;
				// One more hole than intervals, so that both ends get a hole. For example, a
				// length of 4 at spacing 1 gives 5 holes.
				numHoles += 1;  //fudge so that we always have an end hole
				for (int i = 0; i < numHoles; i++)
				{
					yield return new T3DVector(-_w / 2.0 - xoffset + offsetFromSides + _AchievedSpacing * i, offsetFromFloor, 0);
				}
			}
		}

		//////////////////////////////////////////////////////////////////////////////////////////////
		//CurveHorseshoeOffset class:
		//////////////////////////////////////////////////////////////////////////////////////////////
		public class CurveHorseshoeOffset : CurveHorseshoe
		{
			protected double _Offset; //offset from the edge
			protected double _xq;
			protected double _yq;
			protected double _xr;
			protected double _yr;
			protected double _xr1;
			protected double _yr1;
			protected double _xu;
			protected double _yu;
			protected double _xu1;
			protected double _yu1;
			protected double _xs;
			protected double _ys;

			public CurveHorseshoeOffset(double h1, double h2, double r1, double r2, double w, double offset):
					base(h1, h2, r1, r2, w)
			{
				_Offset = offset;
				// The base constructor already ran CalculateValues through the virtual call while
				// _Offset was still 0. The values are computed again here with the real offset.
				CalculateValues();
			}

			public static bool ValidSettings(double h1, double h2, double r1, double r2, double w, double offset)
			{
				try {
					// An offset larger than either radius would make an inset radius negative.
					if ((offset > r1) || (offset > r2)) { return false; }
					var CallerID = new CurveHorseshoeOffset(h1, h2, r1, r2, w, offset);
					return true;
				}
				catch (Exception) {
					return false;
				}
			}

			protected override void CalculateValues()
			{
				base.CalculateValues();
				//lower curve
				double ax = (_x1 - _xd) / _r2;
				double ay = (_y1 - _yd) / _r2;
				_xq = _xd + ax * (_r2 - _Offset);
				_yq = _yd + ay * (_r2 - _Offset);
				//marker for tail holes
				_xs = _x1 - _Offset;
				_ys = 0;
				//upper curve
				ax = (_x2 - _xd) / _r2;
				ay = (_y2 - _yd) / _r2;
				_xr = _xd + ax * (_r2 - _Offset);
				_yr = _yd + ay * (_r2 - _Offset);
				ax = (_x2 - _xc) / _r1;
				ay = (_y2 - _yc) / _r1;
				_xu = _xc + ax * (_r1 - _Offset);
				_yu = _yc + ay * (_r1 - _Offset);
				//solve quadratic
				// dx and dy are a point at offset from centre
				double A = (_xu - _xc) * (_xu - _xc) + (_yu - _yc) * (_yu - _yc);
				double B = 2 * ((_xu - _xc) * (_xc - _xd) + (_yu - _yc) * (_yc - _yd));
				double CC = (_xc - _xd) * (_xc - _xd) + (_yc - _yd) * (_yc - _yd) - ((_r2 - _Offset) * (_r2 - _Offset));
				// Takes the larger root of the quadratic, the far crossing of the ray from the
				// upper centre through u with the inset lower arc. A negative discriminant gives
				// NaN, not an exception.
				double t = (-B + System.Math.Sqrt(((B * B) - 4 * A * CC))) / (2 * A);
				_xu1 = t * (_xu - _xc) + _xc;
				_yu1 = t * (_yu - _yc) + _yc;
				//solve quadratic
				A = ((_xr - _xd) * (_xr - _xd) + (_yr - _yd) * (_yr - _yd));
				B = 2 * (((_xr - _xd) * (_xd - _xc)) + ((_yr - _yd) * (_yd - _yc)));
				CC = ((_xd - _xc) * (_xd - _xc) + (_yd - _yc) * (_yd - _yc)) - ((_r1 - _Offset) * (_r1 - _Offset));
				// Same as above, with the roles of the arcs swapped: the ray runs from the lower
				// centre through r and meets the inset upper arc.
				t = (-B + System.Math.Sqrt(((B * B) - 4 * A * CC))) / (2 * A);
				_xr1 = t * (_xr - _xd) + _xd;
				_yr1 = t * (_yr - _yd) + _yd;
			}

			public IEnumerable<T3DVector> GetIntersectionPoints()
			{
				yield return new T3DVector(_xs, _ys, 0.0);
				yield return new T3DVector(_xq, _yq, 0.0);
				yield return new T3DVector(_xr1, _yr1, 0.0);
				yield return new T3DVector(_xu1, _yu1, 0.0);
			}

			public IEnumerable<T3DVector> GetPerimeterPoints(double desiredSpacing, double offsetFromFloor, bool stopAt, double stopHeight)
			{
				const double TOLERANCE = 0.1;
				double stopPerim = 0.0; //some compilers cannot deal with not initialized values
				double perimToStopAt;
				double distCovered;
				if (stopAt)
				{
					double distToOffset = GetPerimeterLengthToHeight(offsetFromFloor);
					stopPerim = GetPerimeterLengthToHeight(stopHeight);
					distCovered = stopPerim - distToOffset;
					perimToStopAt = distToOffset;
				}
				else
				{
					distCovered = GetPartialPerimeterLength();
					double distToOffset = GetPerimeterLengthToHeight(offsetFromFloor);
					perimToStopAt = distToOffset;
					distCovered -= 2 * distToOffset;
				}
				//find sensibly nearest number of holes from desired spacing
				int numHoles = System.Convert.ToInt32(distCovered / desiredSpacing);
				if (numHoles == 0) { numHoles = 1;}
				if (System.Math.Abs(distCovered / numHoles - desiredSpacing) > System.Math.Abs(distCovered / (numHoles + 1) - desiredSpacing))
				{
					numHoles++;
				}
				_AchievedSpacing = distCovered / numHoles;
				// A spacing below 0.1 falls back to the desired spacing, so the stepping loop
				// always moves forward.
				if (System.Math.Abs(_AchievedSpacing) < 0.1) { 
					_AchievedSpacing = desiredSpacing; 
				}
				//Stop after achieving a fixed height
				if (stopAt)
				{
					// Side-only mode puts holes on both walls, with one more per side than
					// intervals.
					numHoles = (numHoles + 1) * 2;  //times two for the two side heading rills
				}
				else
				{
					numHoles += 1;  //fudge so that we always have an end hole
				}
				double perim, x, y;
				if (stopAt)
				{
					//holes are placed along sides of headings
					perim = perimToStopAt;
					do
					{
						GetPointAroundPerimeter(perim, out x, out y);
						yield return new T3DVector(x, y, 0.0);
						yield return new T3DVector(-x, y, 0.0);
						perim += _AchievedSpacing;
					} while (perim <= stopPerim + TOLERANCE);
				}
				else
				{
					//holes are placed from the roof to the floor
					perim = perimToStopAt;
					// Each pass places a mirrored pair, so the pairs cover half the count. An odd
					// count leaves one hole for the crown.
					for (int i = 0; i < numHoles / 2; i++)
					{
						// The outputs are swapped into y and x names, but the emitted vector is
						// still (x, y).
						GetPointAroundPerimeter(perim, out y, out x);
						yield return new T3DVector(y, x, 0.0);
						yield return new T3DVector(-y, x, 0.0);
						perim += _AchievedSpacing;
					}
					//add a final peak hole if odd number of holes
					if (numHoles % 2 == 1)
						yield return new T3DVector(0.0, ProfileMaxHeight() - _Offset, 0.0);
				}
			}


			protected override double GetPartialPerimeterLength()
			{
				double result;
				result = ((_r1 - _Offset) * SubtendedUpperAngle()) +
						 ((2.0 * (_r2 - _Offset)) * SubtendedLowerAngle()) +
						 2.0 * LowerChordLength() + 2.0 * UpperChordLength();
				return result;
			}

			private double LowerChordLength()
			{
				//this is the length of the chord formed by the inside edge of the lower curve at points q and s
				double dist1
					= ((_xq - _xs) * (_xq - _xs)) + ((_yq - _ys) * (_yq - _ys));
				return System.Math.Sqrt(dist1);
			}

			private double UpperChordLength()
			{
				//this is the length of the chord between points r and u, negative when r lies above u
				double dist1 = ((_xr - _xu) * (_xr - _xu)) + ((_yr - _yu) * (_yr - _yu));
				if (!(_yr > _yu)) {
					return System.Math.Sqrt(dist1);
				}
				else {
					return -System.Math.Sqrt(dist1);
				}
			}

			private void SolvePointAlongLowerChord(double distAlong, out double x, out double y)
			{
				SolvePointAlongLine(_xs, _ys, _xq, _yq, distAlong, out x, out y);
			}

			private void SolvePointAlongLine(double x1, double y1, double x2, double y2, double distAlong,
							out double x, out double y)
			{
				double dist1 = ((x2 - x1) * (x2 - x1)) + ((y2 - y1) * (y2 - y1));
				double totlen = System.Math.Sqrt(dist1);
				if (totlen < 0.001)
				{
					x = x1;
					y = y1;
					return;
				}
				x = x1 + (x2 - x1) * distAlong / totlen;
				y = y1 + (y2 - y1) * distAlong / totlen;
			}

			private void SolveLowerArcInterceptAtHeight(double height, out double x, out double y)
			{
				SolveArcInterceptAtHeight(_xd, _yd, _r2, height, out x, out y);
			}

			private void SolveUpperArcInterceptAtHeight(double height, out double x, out double y)
			{
				SolveArcInterceptAtHeight(_xc, _yc, _r1, height, out x, out y);
			}

			private void SolveArcInterceptAtHeight(double xc, double yc, double radius, double height, 
					out double x, out double y) {
				// Intercept on the inset circle, right side only. Heights outside the circle give
				// NaN.
				double dist1 = (radius - _Offset) * (radius - _Offset) - ((height - yc) * (height - yc));
				x = xc + System.Math.Sqrt(dist1);
				y = height;
			}

			private void GetPointAroundPerimeter(double distAround, out double x, out double y)
			{
				//traverse counter-clockwise from point q - tail holes are from points q-s
				//or from point q then down around the arc to r, u then between t and point c 
				//to position.
				//get the point distAround from point q around the arc
				//get the point distAlong from the perimeter from 
				//point q, point s, point q, point u at floor, point c
				double distAlongPerim = distAround;
				double distQS = LowerChordLength();
				// Distances are measured from s. The chord s-q comes first, then the lower arc,
				// the straight section and the upper arc.
				if (distAlongPerim < distQS)
				{
					//tail holes
					SolvePointAlongLowerChord(distAlongPerim, out x, out y);
					return;
				}
				distAlongPerim -= distQS;
				// The normal path applies when u is not below r. Otherwise the inset arcs cross,
				// and the route uses the crossing points u1 and r1 instead.
				if (_yu >= _yr)
				{
					double subtAngle = SubtendedLowerAngle();
					double lowerArcLen = (_r2 - _Offset) * subtAngle;
					if (distAlongPerim < lowerArcLen)
					{
						//distance along is on lower arc
						EVGeometricAlgor.RotatePointAroundCentre(_xq, _yq, _xd, _yd,
								distAlongPerim / (_r2 - _Offset), out x, out y);
						return;
					}
					else
					{
						distAlongPerim -= (_r2 - _Offset) * subtAngle;
						double straightLen = UpperChordLength();
						if (distAlongPerim < straightLen)
						{
							//distance along is on straight section between lower arc and upper arc
							double xdist = _xu - _xr;
							double ydist = _yu - _yr;
							x = _xr + xdist * distAlongPerim / straightLen;
							y = _yr + ydist * distAlongPerim / straightLen;
							return;
						}
						distAlongPerim -= straightLen;
						subtAngle = SubtendedUpperAngle();
						double upperArcLen = (_r1 - _Offset) * subtAngle;
						if (distAlongPerim < upperArcLen)
						{
							//distance along is on upper arc
							EVGeometricAlgor.RotatePointAroundCentre(_xu, _yu, _xc, _yc,
							distAlongPerim / (_r1 - _Offset), out x, out y);
							return;
						}
					}
				}				
				else
				{   //this is a backup to the original algorithm for going around the perimeter. 
					//It works around the tighter tolerances that are applicable when section width is much larger than the height.
					double upperCentreAngle = System.Math.Atan2(_yu1 - _yd, _xu1 - _xd) + 2 * System.Math.PI;
					double lowerCentreAngle = System.Math.Atan2(_yq - _yd, _xq - _xd) + 2 * System.Math.PI;
					double bigOffsetCurveArcLen = (_r2 - _Offset) * (upperCentreAngle - lowerCentreAngle);
					if (distAlongPerim < bigOffsetCurveArcLen)
					{
						//distance along is on lower arc
						EVGeometricAlgor.RotatePointAroundCentre(_xq, _yq, _xd, _yd,
						distAlongPerim / (_r2 - _Offset), out x, out y);
						return;
					}
					distAlongPerim -= bigOffsetCurveArcLen;
					//straight section
					double distStraightSection =
						System.Math.Sqrt(System.Math.Pow(_xr1 - _xu1, 2) + System.Math.Pow(_yr1 - _yu1, 2));
					if (distAlongPerim < distStraightSection)
					{
						//distance along is on straight section
						SolvePointAlongLine(_xu1, _yu1, _xr1, _yr1, distAlongPerim, out x, out y);
						return;
					}
					distAlongPerim -= distStraightSection;
					//distance along round upper curve
					EVGeometricAlgor.RotatePointAroundCentre(_xr1, _yr1, _xc, _yc,
					distAlongPerim / (_r1 - _Offset), out x, out y);
					return;
				}

				// Reached only when the distance runs past the end of the upper arc on the normal
				// path.
				throw new System.ArgumentException("curve horseshoe: too far around perimeter");
			}

			private double GetPerimeterLengthToHeight(double height)
			{
				//from q, round lower arc to s, follow up to u, around r1, then up to r, around lower arc to q
				if (height == 0) { return 0; }
				double position = 0; //absolute that contains current horseshoe edge position.
				if ((height <= _yq) && (_yq > _ys)) {
					//return a fraction of the chord
					return position + (height * LowerChordLength() / (_yq - _ys));
				}
				position += LowerChordLength();
				//angle of lower centre
				double anglq = System.Math.Atan2(_yq - _yd, _xq - _xd);
				double angu = System.Math.Atan2(_yu - _yc, _xu - _xc);
				double angr, dist2r, xr, yr;
				double angr1, yr1, xr1;
				if (_yu > _yr)
				{
					//arcs r and r1 donnot overlap
					if (height <= _yr)
					{
						SolveLowerArcInterceptAtHeight(height, out xr, out yr);
						angr = System.Math.Atan2(yr - _yd, xr - _xd);
						// Wraps the angle so the arc length from q stays positive.
						if (angr < anglq)
						{
							angr += 2 * System.Math.PI;
						}
						return position + ((_r2 - _Offset) * (angr - anglq));
					}
					else
					{
						position += SubtendedLowerAngle() * (_r2 - _Offset);
					}
					dist2r = UpperChordLength();
					if ((dist2r > 0.001) && (height <= _yu))
					{
						return position + ((height - _yr) * dist2r / (_yu - _yr));
					}
					position += dist2r;
					SolveUpperArcInterceptAtHeight(height, out xr1, out yr1);
					angr1 = System.Math.Atan2(yr1 - _yc, xr1 - _xc);
					if (angr1 < angu)
					{
						angr1 += 2 * System.Math.PI;
					}
					return position + ((_r1 - _Offset) * (angr1 - angu));					
				}
				else
				{	//alt code for when rv < rh
					double anglqv = System.Math.Atan2(_yu1 - _yd, _xu1 - _xd);
					double anglrv = System.Math.Atan2(_yr1 - _yc, _xr1 - _xc);
					double xrv2, yrv2, anglrv2, dist2rv;
					if (height <= _yu1)
					{
						double xs, ys;
						SolveLowerArcInterceptAtHeight(height, out xs, out ys);
						double angs = System.Math.Atan2(ys - _yd, xs - _xd);
						// No wrap is applied here, unlike on the other branch.
						return position + ((_r2 - _Offset) * (angs - anglq));
					}
					else
					{
						position += (anglqv - anglq) * (_r2 - _Offset);
					}
					dist2rv = System.Math.Sqrt((_xr1 - _xu1) * (_xr1 - _xu1) + (_yr1 - _yu1) * (_yr1 - _yu1));
					// This compares the height against the top of the straight section.
					if ((dist2rv > 0.001) && (height <= _yr1))
					{
						return position + ((height - _yu1) * dist2rv / (_yr1 - _yu1));
					}
					position += dist2rv;
					SolveUpperArcInterceptAtHeight(height, out xrv2, out yrv2);
					anglrv2 = System.Math.Atan2(yrv2 - _yc, xrv2 - _xc);
					if (anglrv2 < anglrv)
					{
						anglrv2 += 2 * System.Math.PI;
					}
					return position + ((_r1 - _Offset) * (anglrv2 - anglrv));
				}
			}
		}	//end of CurveHorseshoeOffset
	}
}
