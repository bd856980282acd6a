/*
 * Holds a three-component double vector or point and the arithmetic used on it. In-place mutators
 * such as AddVector, SubVector, Scale, Normalize and AssignValues change this instance. Add, Sub,
 * Multiply, UnitVector and the static helpers copy first and return a new Vector3D. Other
 * ICoordinate values are read through their X, Y and Z properties, while AddToVector and
 * SubFromVector write into the argument instead of this instance. Angle, projection and rotation
 * methods build on DotProduct, CrossProduct and Magnitude, and BinarySave and BinaryLoad move the
 * three components as consecutive doubles in X, Y, Z order.
 */
using System;
using System.IO;

namespace Galmevo.Blis.Coordinates
{
    public class Vector3D : ICoordinate
    {
        protected double _X;
        protected double _Y;
        protected double _Z;

        public double X
        { get { return _X; } set { _X = value; } }
        
        public double Y
        { get { return _Y; } set { _Y = value; } }
        
        public double Z
        { get { return _Z; } set { _Z = value; } }

        public Vector3D() { }
        
        public Vector3D(double ax, double ay, double az) { _X = ax; _Y = ay; _Z = az; }

        public Vector3D(ICoordinate aPt) { _X = aPt.X; _Y = aPt.Y; _Z = aPt.Z; }

        /// <summary>
        /// Builds the displacement from aPt1 to aPt2, that is aPt2 minus aPt1; for example (1,2,3)
        /// to (4,6,3) gives (3,4,0).
        /// </summary>
        public Vector3D(ICoordinate aPt1, ICoordinate aPt2)
        {
            _X = aPt2.X - aPt1.X;
            _Y = aPt2.Y - aPt1.Y;
            _Z = aPt2.Z - aPt1.Z;
        }

        /// <summary>
        /// Copies up to three leading elements; a shorter array leaves the remaining components at
        /// 0 and extra elements are ignored, so {5} gives (5,0,0).
        /// </summary>
        public Vector3D(double[] pt)
        {
            if (pt.Length > 0)
                _X = pt[0];
            if (pt.Length > 1)
                _Y = pt[1];
            if (pt.Length > 2)
                _Z = pt[2];
        }

        /// <summary>
        /// Each access creates a fresh instance, so callers may mutate the result without affecting
        /// later reads.
        /// </summary>
        public static Vector3D ZeroVector => new Vector3D(0.0d, 0.0d, 0.0d);

        public static Vector3D XUnitVector => new Vector3D(1.0d, 0.0d, 0.0d);

        public static Vector3D YUnitVector => new Vector3D(0.0d, 1.0d, 0.0d);

        public static Vector3D ZUnitVector => new Vector3D(0.0d, 0.0d, 1.0d);

        public void Zero() => this.AssignValues(0.0d, 0.0d, 0.0d);

        public virtual void AssignValues(double ax, double ay, double az)
        {
            this._X = ax;
            this._Y = ay;
            this._Z = az;
        }

        /// <summary>
        /// Unlike the array constructor, components past the array's end keep their current values
        /// rather than becoming 0: {5,6} applied to (1,2,3) gives (5,6,3).
        /// </summary>
        public virtual void AssignValues(double[] pt)
        {
            if (pt.Length > 0)
                this._X = pt[0];
            if (pt.Length > 1)
                this._Y = pt[1];
            if (pt.Length <= 2)
                return;
            this._Z = pt[2];
        }

        public void SetToXUnit()
        {
            this._X = 1.0d;
            this._Y = 0.0d;
            this._Z = 0.0d;
        }

        public void SetToYUnit()
        {
            this._X = 0.0d;
            this._Y = 1.0d;
            this._Z = 0.0d;
        }

        public void SetToZUnit()
        {
            this._X = 0.0d;
            this._Y = 0.0d;
            this._Z = 1.0d;
        }

        /// <summary>
        /// Compares |a·b| / (|a||b|), the absolute cosine of the angle, with 1, so opposite
        /// directions also count as parallel: (1,0,0) and (-2,0,0) give |-2/2| - 1 = 0, below any
        /// positive tolerance. A zero-length vector on either side yields false.
        /// </summary>
        public bool Parallel(Vector3D aVector, double Tolerance)
        {
            double magnitudeProduct = aVector.Magnitude() * this.Magnitude();
            return magnitudeProduct != 0.0d && Math.Abs(Math.Abs(this.DotProduct(aVector) / magnitudeProduct) - 1.0d) < Tolerance;
        }

        /// <summary>
        /// True when the absolute cosine is below Tolerance; as in Parallel, a zero-length vector
        /// on either side yields false instead of dividing by zero.
        /// </summary>
        public bool Perpendicular(Vector3D aVector, double Tolerance)
        {
            double magnitudeProduct = aVector.Magnitude() * this.Magnitude();
            return magnitudeProduct != 0.0d && Math.Abs(this.DotProduct(aVector) / magnitudeProduct) < Tolerance;
        }

        public void AddVector(ICoordinate VectorToAdd)
        {
            this._X += VectorToAdd.X;
            this._Y += VectorToAdd.Y;
            this._Z += VectorToAdd.Z;
        }

        public void AddOffset(double x, double y, double z)
        {
            this._X += x;
            this._Y += y;
            this._Z += z;
        }

        public Vector3D Add(ICoordinate vect)
        {
            Vector3D vector3D = new Vector3D(this);
            vector3D.AddVector(vect);
            return vector3D;
        }

        public Vector3D Add(double x, double y, double z)
        {
            Vector3D vector3D = new Vector3D(this);
            vector3D.AddOffset(x, y, z);
            return vector3D;
        }

        /// <summary>
        /// Writes into the argument, not this instance: the argument gains this vector's components
        /// and this vector is left as it was.
        /// </summary>
        public void AddToVector(ICoordinate VectorToAdd)
        {
            VectorToAdd.X += this.X;
            VectorToAdd.Y += this.Y;
            VectorToAdd.Z += this.Z;
        }

        public void SubVector(ICoordinate VectorToSub)
        {
            this._X -= VectorToSub.X;
            this._Y -= VectorToSub.Y;
            this._Z -= VectorToSub.Z;
        }

        public void SubVector(double ax, double ay, double az)
        {
            this._X -= ax;
            this._Y -= ay;
            this._Z -= az;
        }

        public Vector3D Sub(Vector3D vect)
        {
            Vector3D vector3D = new Vector3D(this);
            vector3D.SubVector(vect);
            return vector3D;
        }

        public Vector3D Sub(double ax, double ay, double az)
        {
            Vector3D vector3D = new Vector3D(this);
            vector3D.SubVector(ax, ay, az);
            return vector3D;
        }

        /// <summary>
        /// Also writes into the argument, subtracting this vector from it; this instance is
        /// unchanged.
        /// </summary>
        public void SubFromVector(ICoordinate VectorFromSub)
        {
            VectorFromSub.X -= this.X;
            VectorFromSub.Y -= this.Y;
            VectorFromSub.Z -= this.Z;
        }

        public void Scale(double ScaleFactor)
        {
            this._X *= ScaleFactor;
            this._Y *= ScaleFactor;
            this._Z *= ScaleFactor;
        }

        public void Scale(double sx, double sy, double sz)
        {
            this._X *= sx;
            this._Y *= sy;
            this._Z *= sz;
        }

        /// <summary>
        /// Returns a scaled copy and leaves this instance unchanged, unlike Scale.
        /// </summary>
        public Vector3D Multiply(double ScaleFactor)
        {
            Vector3D vector3D = new Vector3D(this);
            vector3D.X *= ScaleFactor;
            vector3D.Y *= ScaleFactor;
            vector3D.Z *= ScaleFactor;
            return vector3D;
        }

        public double MagnitudeSqr() => this._X * this._X + this._Y * this._Y + this._Z * this._Z;

        public double Magnitude() => Math.Sqrt(this.MagnitudeSqr());

        /// <summary>
        /// Angle in radians from the +Z axis: 0 straight up, π/2 in the XY plane, π straight down.
        /// The Z == 0 branch returns π/2 directly, which also covers the zero vector.
        /// </summary>
        public double VertAngle() => this._Z == 0.0d ? 1.5707963267948966d : Math.Atan2(Math.Sqrt(this._X * this._X + this._Y * this._Y), this._Z);

        /// <summary>
        /// Horizontal direction from Atan2(X, Y), so it is measured from +Y toward +X: (0,1,0)
        /// gives 0 and (1,0,0) gives π/2, with results in -π to π.
        /// </summary>
        public double HorzAngle() => Math.Atan2(this._X, this._Y);

        public double MagnOfDifference(ICoordinate aVector) => Vector3D.Magnitude(this.X - aVector.X, this.Y - aVector.Y, this.Z - aVector.Z);

        public static double Magnitude(double ax, double ay, double az) => Math.Sqrt(ax * ax + ay * ay + az * az);

        /// <summary>
        /// A zero vector is left unchanged rather than divided by zero, so afterwards the magnitude
        /// is 1 (up to rounding) or 0.
        /// </summary>
        public void Normalize()
        {
            double magnitude = Magnitude();
            if (magnitude == 0.0d)
                return;
            this.Scale(1.0d / magnitude);
        }

        /// <summary>
        /// Rescales to length scale: (3,4,0) with scale 10 has magnitude 5, so each component is
        /// multiplied by 2, giving (6,8,0); a zero vector stays zero.
        /// </summary>
        public void Normalize(double scale)
        {
            double magnitude = this.Magnitude();
            if (magnitude == 0.0d)
                return;
            this.Scale(scale / magnitude);
        }

        /// <summary>
        /// Copy-returning form of Normalize; a zero vector yields a zero copy.
        /// </summary>
        public Vector3D UnitVector()
        {
            Vector3D vector3D = new Vector3D(this);
            double magnitude = this.Magnitude();
            if (magnitude != 0.0d)
                vector3D.Scale(1.0d / magnitude);
            return vector3D;
        }

        public Vector3D UnitVector(double scale)
        {
            Vector3D vector3D = new Vector3D(this);
            double magnitude = this.Magnitude();
            if (magnitude != 0.0d)
                vector3D.Scale(scale / magnitude);
            return vector3D;
        }

        public double DotProduct(ICoordinate aVector) => this._X * aVector.X + this._Y * aVector.Y + this._Z * aVector.Z;

        public static Vector3D Add(ICoordinate left, ICoordinate right)
        {
            Vector3D vector3D = new Vector3D(left);
            vector3D.AddVector(right);
            return vector3D;
        }

        public static Vector3D Subtract(ICoordinate left, ICoordinate right)
        {
            Vector3D vector3D = new Vector3D(left);
            vector3D.SubVector(right);
            return vector3D;
        }

        public Vector3D CrossProduct(ICoordinate aVector) => new Vector3D(this._Y * aVector.Z - this._Z * aVector.Y, this._Z * aVector.X - this._X * aVector.Z, this._X * aVector.Y - this._Y * aVector.X);

        public static Vector3D CrossProduct(ICoordinate aVector, ICoordinate bVector) => new Vector3D(aVector.Y * bVector.Z - aVector.Z * bVector.Y, aVector.Z * bVector.X - aVector.X * bVector.Z, aVector.X * bVector.Y - aVector.Y * bVector.X);

        public static double DotProduct(ICoordinate aVector, ICoordinate bVector) => aVector.X * bVector.X + aVector.Y * bVector.Y + aVector.Z * bVector.Z;

        /// <summary>
        /// Rotates in place about axis by angle radians: the part along the unit axis is kept, the
        /// perpendicular part is scaled by cos(angle), and axis × this scaled by sin(angle) is
        /// added. The cross product is taken before this instance is overwritten, so the step order
        /// matters. Example: (1,0,0) about (0,0,1) by π/2 gives parallel part 0, perpendicular part
        /// (1,0,0)·cos ≈ 0 and cross (0,1,0), so the result is (0,1,0). A zero axis leaves this
        /// vector scaled by cos(angle).
        /// </summary>
        public void Rotate(ICoordinate axis, double angle)
        {
            Vector3D vector3D1 = new Vector3D();
            Vector3D vector3D2 = new Vector3D();
            Vector3D vector3D3 = new Vector3D();
            vector3D1.AssignData(axis);
            vector3D1.Normalize();
            vector3D3.AssignData(vector3D1);
            double axisComponent = vector3D1.DotProduct(this);
            vector3D1.Scale(axisComponent);
            vector3D2.AssignData(this);
            vector3D2.SubVector(vector3D1);
            vector3D2.Scale(Math.Cos(angle));
            Vector3D vector3D4 = vector3D3.CrossProduct(this);
            vector3D4.Scale(Math.Sin(angle));
            this.AssignData(vector3D1);
            this.AddVector(vector3D2);
            this.AddVector(vector3D4);
        }

        /// <summary>
        /// Writes this vector's unit direction into Result without changing this instance; a zero
        /// vector writes (0,0,0).
        /// </summary>
        public void SetUnitVector(ICoordinate Result)
        {
            double magnitude = this.Magnitude();
            if (magnitude != 0.0d)
            {
                Result.X = this._X / magnitude;
                Result.Y = this._Y / magnitude;
                Result.Z = this._Z / magnitude;
            }
            else
            {
                Result.X = 0.0d;
                Result.Y = 0.0d;
                Result.Z = 0.0d;
            }
        }

        /// <summary>
        /// Puts the component of this vector along aVector into Result, as the unit direction of
        /// aVector times this·unit. Example: (3,4,0) onto (2,0,0) gives unit (1,0,0), component 3,
        /// Result (3,0,0). A zero-length aVector copies this vector into Result unchanged.
        /// </summary>
        public void ProjectOnto(Vector3D aVector, Vector3D Result)
        {
            double magnitude = aVector.Magnitude();
            if (magnitude > 0.0d)
            {
                double unitX = aVector.X / magnitude;
                double unitY = aVector.Y / magnitude;
                double unitZ = aVector.Z / magnitude;
                double component = this.X * unitX + this.Y * unitY + this.Z * unitZ;
                Result.AssignValues(unitX * component, unitY * component, unitZ * component);
            }
            else
                Result.AssignData(this);
        }

        /// <summary>
        /// Static counterpart of ProjectOnto returning a new vector, with the same fallback of a
        /// copy of aVector when bVector has zero length.
        /// </summary>
        public static Vector3D Project(Vector3D aVector, Vector3D bVector)
        {
            double magnitude = bVector.Magnitude();
            if (magnitude > 0.0d)
            {
                double unitX = bVector.X / magnitude;
                double unitY = bVector.Y / magnitude;
                double unitZ = bVector.Z / magnitude;
                double component = aVector.X * unitX + aVector.Y * unitY + aVector.Z * unitZ;
                return new Vector3D(unitX * component, unitY * component, unitZ * component);
            }
            return new Vector3D(aVector);
        }

        /// <summary>
        /// Puts the part of this vector perpendicular to aVector into Result, this minus its
        /// projection: (3,4,0) against (2,0,0) gives (0,4,0). Unlike ProjectOnto, a zero-length
        /// aVector yields a zero Result.
        /// </summary>
        public void NormalTo(Vector3D aVector, Vector3D Result)
        {
            double magnitude = aVector.Magnitude();
            if (magnitude > 0.0d)
            {
                double unitX = aVector.X / magnitude;
                double unitY = aVector.Y / magnitude;
                double unitZ = aVector.Z / magnitude;
                double component = this.X * unitX + this.Y * unitY + this.Z * unitZ;
                Result.AssignValues(this.X - unitX * component, this.Y - unitY * component, this.Z - unitZ * component);
            }
            else
                Result.Zero();
        }

        /// <summary>
        /// Component-wise comparison with strict less-than, so a Tolerance of 0 never matches; this
        /// overload is separate from object.Equals.
        /// </summary>
        public bool Equals(ICoordinate aVector, double Tolerance) => Math.Abs(this._X - aVector.X) < Tolerance && Math.Abs(this._Y - aVector.Y) < Tolerance && Math.Abs(this._Z - aVector.Z) < Tolerance;

        public static double Distance3D(ICoordinate apt, ICoordinate bpt) => Math.Sqrt(Math.Pow(apt.X - bpt.X, 2.0d) + Math.Pow(apt.Y - bpt.Y, 2.0d) + Math.Pow(apt.Z - bpt.Z, 2.0d));

        /// <summary>
        /// Linear interpolation from apt at alpha 0 to bpt at alpha 1: apt (0,0,0), bpt (10,0,0),
        /// alpha 0.25 gives (2.5,0,0). Alpha at or below 0 returns a clone of apt, above 1 a clone
        /// of bpt; exactly 1 goes through the formula and lands on bpt.
        /// </summary>
        public static Vector3D FindIntermediate(Vector3D apt, Vector3D bpt, double alpha)
        {
            if (alpha <= 0.0d)
                return (Vector3D)apt.Clone();
            if (alpha > 1.0d)
                return (Vector3D)bpt.Clone();
            return new Vector3D(apt.X * (1.0d - alpha) + bpt.X * alpha, apt.Y * (1.0d - alpha) + bpt.Y * alpha, apt.Z * (1.0d - alpha) + bpt.Z * alpha);
        }

        /// <summary>
        /// Moves step units of distance from apt toward bpt: with a 10-unit gap, step 4 gives alpha
        /// 0.4 and (4,0,0) for the points above. Points closer than 1E-06 give alpha 0 and so a
        /// copy of apt; steps past the far end are clamped to bpt by FindIntermediate.
        /// </summary>
        public static Vector3D FindIntermediateAtStep(Vector3D apt, Vector3D bpt, double step)
        {
            double distance = Vector3D.Distance3D(apt, bpt);
            double alpha = distance < 1E-06d ? 0.0d : step / distance;
            return Vector3D.FindIntermediate(apt, bpt, alpha);
        }

        /// <summary>
        /// FormatStr receives X, Y and Z as {0}, {1} and {2}; no format provider is passed, so the
        /// current culture decides the decimal separator.
        /// </summary>
        public string asTextFmt(string FormatStr) => string.Format(FormatStr, this._X, this._Y, this._Z);

        public string asText() => this.asTextFmt("{0:F1},{1:F1},{2:F1}");

        public override string ToString() => this.asTextFmt("EVLibrary.Vector3D {0:F1},{1:F1},{2:F1}");

        /// <summary>
        /// Copies through the X, Y and Z properties and throws ArgumentException for anything that
        /// does not implement ICoordinate.
        /// </summary>
        public virtual void AssignData(object anObj)
        {
            if (!(anObj is ICoordinate coordinate))
                throw new ArgumentException("Attempted AssignData from non ICoordinate object");
            this.X = coordinate.X;
            this.Y = coordinate.Y;
            this.Z = coordinate.Z;
        }

        /// <summary>
        /// Creates a plain Vector3D, so a subclass that does not override Clone gets a Vector3D
        /// back, not its own type.
        /// </summary>
        public virtual object Clone()
        {
            Vector3D v = new Vector3D();
            v.AssignData(this);
            return v;
        }

        /// <summary>
        /// Writes 24 bytes, X, Y and Z as consecutive doubles, the layout BinaryLoad reads back in
        /// the same order.
        /// </summary>
        public virtual void BinarySave(BinaryWriter bw)
        {
            bw.Write(X);
            bw.Write(Y);
            bw.Write(Z);
        }

        public virtual void BinaryLoad(BinaryReader br, int format)
        {
            X = br.ReadDouble();
            Y = br.ReadDouble();
            Z = br.ReadDouble();
        }
    }
}
