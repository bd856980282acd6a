/*
 * Point3D holds three doubles and is used both as a point and as a vector; most instance methods
 * change the point in place, while the static helpers and the overloads without a result argument
 * return new points. The Real properties convert through UnitsMgr when read and written, and Z is
 * also multiplied by UnitsMgr.ZDirection, whereas X, Y and Z expose the stored values unchanged.
 * Overloads that take a result argument write into a point the caller supplies; Rotate relies on
 * this when it uses CrossProduct, Normalize, DotProduct and Scale on temporary points. Equality
 * and hashing use exact coordinates, while CompareTo orders by magnitude only.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Calnoza.Utils.IO;

using QuateLio;

namespace Galmevo.WinForms {
	[XSerializable]
	public class Point3D : IXmlSerializable, IComparable, ICloneable {
		private double _x;
		private double _y;
		private double _z;

		#region Accessors
		public double RealX {
			get {
				return UnitsMgr.Convert(_x, UnitType.Length);
			}
			set {
				_x = UnitsMgr.ConvertExternal(value, UnitType.Length);
			}
		}

		public double RealY {
			get {
				return UnitsMgr.Convert(_y, UnitType.Length);
			}
			set {
				_y = UnitsMgr.ConvertExternal(value, UnitType.Length);
			}
		}

		public double RealZ {
			get {
				// ZDirection is applied before conversion in both the getter and the setter, so it
				// affects both the value shown and the value stored.
				return UnitsMgr.Convert(_z * UnitsMgr.ZDirection, UnitType.Length);
			}
			set {
				_z = UnitsMgr.ConvertExternal(value * UnitsMgr.ZDirection, UnitType.Length);
			}
		}

		public double X {
			get {
				return _x;
			}
			set {
				_x = value;
			}
		}

		public double Y {
			get {
				return _y;
			}
			set {
				_y = value;
			}
		}

		public double Z {
			get {
				return _z;
			}
			set {
				_z = value;
			}
		}
		#endregion

		#region Constructors
		public Point3D() {
			X = 0.0;
			Y = 0.0;
			Z = 0.0;
		}

		public Point3D(Point3D apt) {
			if (apt != null)
				SetPoint(apt.X, apt.Y, apt.Z);
			else
				SetPoint(0.0, 0.0, 0.0);
		}

		public Point3D(int x, int y, int z) {
			SetPoint(Convert.ToDouble(x), Convert.ToDouble(y), Convert.ToDouble(z));
		}

		public Point3D(double x, double y, double z) {
			SetPoint(x, y, z);
		}

		/// <summary>
		/// Builds the vector from origin to final: origin (1,2,3) and final (4,6,3) give (3,4,0).
		/// If either point is null, the result is the zero vector.
		/// </summary>
		public Point3D(Point3D origin, Point3D final) {
			if ((origin != null) && (final != null)) {
				SetPoint(final.X - origin.X, final.Y - origin.Y, final.Z - origin.Z);
			} else {
				SetPoint(0.0, 0.0, 0.0);
			}
		}

		// Find intermediate point
		// alpha - 0.0 = Point1, 0.5 = halfway, 1.0 = Point2
		public static Point3D FindIntermediate(Point3D p1, Point3D p2, double alpha) {
			if ((p1 == null) || (p2 == null)) {
				throw new ArgumentNullException("Point3D.FindIntermediate null point parameter used");
			}

			// Alpha is not clamped, so values outside 0..1 extrapolate. For p1 (0,0,0), p2
			// (10,0,0) and alpha 0.25 the result is (2.5,0,0); alpha 2 gives (20,0,0).
			return new Point3D((p1.X + alpha * (p2.X - p1.X)), (p1.Y + alpha * (p2.Y - p1.Y)), (p1.Z + alpha * (p2.Z - p1.Z)));
		}

		public static double Distance3D(Point3D p1, Point3D p2) {
			return Math.Sqrt(Math.Pow(p2.X - p1.X, 2.0) + Math.Pow(p2.Y - p1.Y, 2.0) + Math.Pow(p2.Z - p1.Z, 2.0));
		}

		public static double Distance2DPlan(Point3D p1, Point3D p2) {
			return Math.Sqrt(Math.Pow(p2.X - p1.X, 2.0) + Math.Pow(p2.Y - p1.Y, 2.0));
		}

		/// <summary>
		/// The elevation distance uses X and Z and ignores Y.
		/// </summary>
		public static double Distance2DElev(Point3D p1, Point3D p2) {
			return Math.Sqrt(Math.Pow(p2.X - p1.X, 2.0) + Math.Pow(p2.Z - p1.Z, 2.0));
		}

		public static Point3D XUnitVector() {
			return new Point3D(1, 0, 0);
		}

		public static Point3D YUnitVector() {
			return new Point3D(0, 1, 0);
		}

		public static Point3D ZUnitVector() {
			return new Point3D(0, 0, 1);
		}

		public static Point3D ZeroVector() {
			return new Point3D(0, 0, 0);
		}
		#endregion

		#region Class Methods

		public void SetPoint(double x, double y, double z) {
			_x = x;
			_y = y;
			_z = z;
		}

		public void SetPoint(Point3D point) {
			if (point == null) {
				throw new ArgumentNullException("Point3D.SetPoint null point parameter used");
			}

			_x = point.X;
			_y = point.Y;
			_z = point.Z;
		}

		public void Zero() {
			_x = 0.0;
			_y = 0.0;
			_z = 0.0;
		}

		public void Add(int x, int y, int z) {
			_x += Convert.ToDouble(x);
			_y += Convert.ToDouble(y);
			_z += Convert.ToDouble(z);
		}

		public void Add(double x, double y, double z) {
			_x += x;
			_y += y;
			_z += z;
		}

		public void Add(Point3D offset) {
			if (offset == null) {
				throw new ArgumentNullException("Point3D.Add null offset parameter used");
			}

			_x += offset.X;
			_y += offset.Y;
			_z += offset.Z;
		}

		public void Subtract(int x, int y, int z) {
			_x -= Convert.ToDouble(x);
			_y -= Convert.ToDouble(y);
			_z -= Convert.ToDouble(z);
		}

		public void Subtract(double x, double y, double z) {
			_x -= x;
			_y -= y;
			_z -= z;
		}

		public void Subtract(Point3D offset) {
			if (offset == null) {
				throw new ArgumentNullException("Point3D.Substract null offset parameter used");
			}

			_x -= offset.X;
			_y -= offset.Y;
			_z -= offset.Z;
		}

		/// <summary>
		/// A zero-length vector is left unchanged instead of being divided by zero.
		/// </summary>
		public void Normalize() {
			double mag = Magnitude();

			if (mag != 0.0) {
				// Divide each element by magnitude
				_x /= mag;
				_y /= mag;
				_z /= mag;
			}
		}

		public double Magnitude() {
			return Math.Sqrt(MagnitudeSqr());
		}

		public double MagnitudeSqr() {
			return (_x * _x) + (_y * _y) + (_z * _z);
		}

		public double DistanceTo(Point3D p) {
			if (p == null) {
				throw new ArgumentNullException("Point3D.DistancTo null point parameter used");
			}

			return Math.Sqrt(Math.Pow((p.X - _x), 2.0) + Math.Pow((p.Y - _y), 2.0) + Math.Pow((p.Z - _z), 2.0));
		}

		public override string ToString() {
			return ToString("{0:0.0###},{1:0.0###},{2:0.0###}");
		}

		public string ToString(string formatStr) {
			return String.Format(formatStr, _x, _y, _z);
		}

		public override bool Equals(Object obj) {
			Point3D testAPt = obj as Point3D;

			// Coordinates are compared exactly, so values that differ only by rounding (0.1+0.2
			// against 0.3) are not equal.
			return ((testAPt != null) && (_x == testAPt.X) && (_y == testAPt.Y) && (_z == testAPt.Z));
		}

		/// <summary>
		/// The hash is based on the coordinates, so two equal points have the same hash, and
		/// hashed collections treat them as one key.
		/// </summary>
		public override int GetHashCode() {
			unchecked {
				// Adding 0.0 turns -0.0 into +0.0. Because Equals treats -0.0 and 0.0 as equal,
				// this keeps their hashes the same too.
				int hash = (_x + 0.0).GetHashCode();
				hash = hash * 31 + (_y + 0.0).GetHashCode();
				hash = hash * 31 + (_z + 0.0).GetHashCode();
				return hash;
			}
		}

		public void AssignData(object anObj) {
			Point3D temp = anObj as Point3D;

			if (temp != null) {
				_x = temp._x;
				_y = temp._y;
				_z = temp._z;
			} else {
				throw new ArgumentException("Attempted AssignData from non Point3D object");
			}
		}

		public void Scale(double m) {
			_x = _x * m;
			_y = _y * m;
			_z = _z * m;
		}

		/// <summary>
		/// A null vector yields 0 here, and a zero vector in CrossProduct, rather than an
		/// exception.
		/// </summary>
		public double DotProduct(Point3D aVector) {
			if (aVector == null) {
				return 0.0;
			}

			// Calculate dot product
			return _x * aVector.X + _y * aVector.Y + _z * aVector.Z;
		}

		public Point3D CrossProduct(Point3D aVector) {
			if (aVector == null) {
				return new Point3D(0, 0, 0);
			}

			// Calculate X-Product
			double x = _y * aVector.Z - _z * aVector.Y;
			double y = _z * aVector.X - _x * aVector.Z;
			double z = _x * aVector.Y - _y * aVector.X;

			return new Point3D(x, y, z);
		}

		/// <summary>
		/// All three components are computed into locals before result is written, so result may be
		/// this or aVector; Rotate calls X.CrossProduct(this, X).
		/// </summary>
		public void CrossProduct(Point3D aVector, Point3D result) {
			if (result == null) {
				throw new ArgumentNullException("Point3D.CrossProduct invalid null result point passed");
			}

			if (aVector == null) {
				result.SetPoint(0.0, 0.0, 0.0);
				return;
			}

			// Calculate X-Product
			double x = _y * aVector.Z - _z * aVector.Y;
			double y = _z * aVector.X - _x * aVector.Z;
			double z = _x * aVector.Y - _y * aVector.X;

			result.SetPoint(x, y, z);
		}

		public bool IsPerpendicularTo(Point3D aVector, double Tolerance) {
			if (aVector == null) {
				return false;
			}

			// The quotient below is the cosine of the angle between the vectors. If either vector
			// has zero length, both the perpendicular and the parallel test return false.
			double mag = aVector.Magnitude() * Magnitude();

			if (mag == 0) {
				return false;
			}

			double dot = Math.Abs(DotProduct(aVector) / mag);

			return (dot < Tolerance);
		}

		public bool IsParallelTo(Point3D aVector, double Tolerance) {
			if (aVector == null) {
				return false;
			}

			double mag = aVector.Magnitude() * Magnitude();

			if (mag == 0) {
				return false;
			}

			double dot = Math.Abs(DotProduct(aVector) / mag);    	// Ignore sign
			// Direction is ignored: (1,0,0) and (-2,0,0) give |cos| = 1, so they count as
			// parallel.
			return (Math.Abs(dot - 1.0) < Tolerance); 		// if dot near 1 then parallel!
		}

		public void ProjectOnto(Point3D aVector, Point3D result) {
			if (result == null) {
				throw new ArgumentNullException("Point3D.ProjectOnto invalid null result point passed");
			}

			if (aVector == null) {
				throw new ArgumentNullException("Point3D.ProjectOnto invalid null vector point passed");
			}

			//	Calculate Projection of this vector onto aVector and store in result
			double x, y, z, magAVector;

			magAVector = aVector.Magnitude();

			// Normalizes aVector to u, takes the scalar s = this·u and stores s·u. Projecting
			// (3,4,0) onto (2,0,0) gives u (1,0,0), s 3 and result (3,0,0). A zero-length aVector
			// copies this unchanged.
			if (magAVector > 0.0) {
				x = aVector.X / magAVector;
				y = aVector.Y / magAVector;
				z = aVector.Z / magAVector;

				magAVector = _x * x + _y * y + _z * z;

				result.SetPoint(x *= magAVector, y *= magAVector, z *= magAVector);
			} else
				result.SetPoint(this);
		}

		public Point3D ProjectOnto(Point3D aVector) {
			Point3D result = new Point3D();

			ProjectOnto(aVector, result);

			return result;
		}

		public void NormalTo(Point3D aVector, Point3D result) {
			if (result == null) {
				throw new ArgumentNullException("Point3D.NormalTo invalid null result point passed");
			}

			if (aVector == null) {
				throw new ArgumentNullException("Point3D.NormalTo invalid null vector point passed");
			}

			//	Calculate Normal to aVector and store in result
			double x, y, z, magAVector;

			magAVector = aVector.Magnitude();

			if (magAVector > 0.0) {
				x = aVector.X / magAVector;
				y = aVector.Y / magAVector;
				z = aVector.Z / magAVector;

				magAVector = _x * x + _y * y + _z * z;

				// Subtracts the projection from this: (3,4,0) against (2,0,0) leaves (0,4,0).
				// Unlike ProjectOnto, a zero-length aVector gives the zero vector.
				result.SetPoint(_x - (x *= magAVector), _y - (y *= magAVector), _z - (z *= magAVector));
			} else
				result.Zero();
		}

		public Point3D NormalTo(Point3D aVector) {
			Point3D result = new Point3D();

			NormalTo(aVector, result);

			return result;
		}

		/// <summary>
		/// Rotates by angle in radians about axis as (a·v)a + cos θ(v − (a·v)a) + sin θ(a × v),
		/// where a is the normalized axis. Every term is built from the current value before
		/// SetPoint overwrites it. Rotating (1,0,0) about (0,0,1) by π/2: the parallel part is 0,
		/// the cos term is 0 and a × v is (0,1,0), so the result is (0,1,0).
		/// </summary>
		public void Rotate(Point3D axis, double angle) {
			if (axis == null) {
				throw new ArgumentNullException("Point3D.Rotate invalid null axis point passed");
			}

			double dot;
			Point3D AxisVector = new Point3D(axis);
			AxisVector.Normalize();

			Point3D X = new Point3D(AxisVector);
			dot = AxisVector.DotProduct(this);
			AxisVector.Scale(dot);

			Point3D Y = new Point3D(this);
			Y.Subtract(AxisVector);
			Y.Scale(Math.Cos(angle));

			X.CrossProduct(this, X);
			X.Scale(Math.Sin(angle));

			// set to projection onto axisVector
			SetPoint(AxisVector);
			// add in rotated segment
			Add(Y);
			// add in rotated perpendicular
			Add(X);
		}

		/// <summary>
		/// Gives the angle from the +Z axis in radians: (1,0,1) gives π/4. A z of zero returns π/2
		/// directly, including for the zero vector.
		/// </summary>
		public double VertAngle() {
			if (_z == 0f) {
				return (Math.PI / 2.0);
			}

			return (Math.Atan2(Math.Sqrt(Math.Pow(_x, 2.0) + Math.Pow(_y, 2.0)), _z));
		}

		/// <summary>
		/// X and Y are swapped in Atan2, so the angle is measured from +Y towards +X: (0,1,0) gives
		/// 0 and (1,0,0) gives π/2.
		/// </summary>
		public double HorizontalAngle() {
			return Math.Atan2(_x, _y);
		}
		#endregion

		#region Persistant Storage

		public XmlSchema GetSchema() {
			return null;
		}

		/// <summary>
		/// Expects an XmlExtendedReader, and WriteXml expects an XmlExtendedWriter; each coordinate
		/// is read by element name with 0.0 passed as the fallback.
		/// </summary>
		public void ReadXml(System.Xml.XmlReader reader) {
			var xr = reader as XmlExtendedReader;

			_x = xr.ReadDouble("X", 0.0);
			_y = xr.ReadDouble("Y", 0.0);
			_z = xr.ReadDouble("Z", 0.0);
		}

		public void WriteXml(System.Xml.XmlWriter writer) {
			var xw = writer as XmlExtendedWriter;

			xw.WriteValue("X", _x);
			xw.WriteValue("Y", _y);
			xw.WriteValue("Z", _z);
		}
		#endregion

		#region IComparable

		/// <summary>
		/// Orders by length only, so (3,0,0) and (0,3,0) compare as 0 while Equals is false. A null
		/// object sorts before this point, and any non-Point3D object sorts after it.
		/// </summary>
		public int CompareTo(object obj) {
			Point3D temp = obj as Point3D;

			if (temp != null) {
				return Magnitude().CompareTo(temp.Magnitude());
			} else if (obj == null) {
				return 1;
			} else {
				return -1;
			}
		}
		#endregion

		/// <summary>
		/// AssignData copies the three fields into a new point, so the clone shares no state with
		/// this one.
		/// </summary>
		public object Clone() {
			Point3D pt = new Point3D();
			pt.AssignData(this);

			return pt;
		}
	}
}
