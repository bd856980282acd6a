/*
 * A mutable double-precision 3D vector, used both as a point and as a direction, with arithmetic,
 * distances, projections, rotations, unit conversion, XML persistence and octree-leaf support.
 * Many operations come in two forms: in-place mutators such as AddVector, SubVector, Scale and
 * Normalize change this instance, while copying forms such as Add, Sub, Multiply, UnitVector and
 * the operators build a new vector and leave the operands alone. The three protected fields are
 * the only state, and static helpers and instance methods read them directly. Subclasses extend
 * copying and XML through the virtual AssignData, Clone, ReadXml and WriteXml.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using Calnoza.Utils.IO;
using Calnoza.Utils;
using QuateLio;
using static QuateLio.UndoManager;
using Galmevo.WinForms;

namespace Galmevo.EVLibrary
{
    [XSerializable]
    public class T3DVector : ICloneable, IXmlSerializable, IOctreeLeaf
    {
        /// <summary>
        /// Stored in internal units; the Real properties and the text methods convert through
        /// UnitsMgr on the way out and in. The fields are protected, so subclasses and other
        /// T3DVector instances can write them directly, as AddToVector does on its argument.
        /// </summary>
        protected double xCoord;
        protected double yCoord;
        protected double zCoord;

        public double X { get { return xCoord; } set { xCoord = value; } }
        public double Y { get { return yCoord; } set { yCoord = value; } }
        public double Z { get { return zCoord; } set { zCoord = value; } }

        // soft Real values
        public double RealX { get { return UnitsMgr.Convert(xCoord, UnitType.Length); } set { xCoord = UnitsMgr.ConvertExternal(value, UnitType.Length); } }
        /// <summary>
        /// As with RealX, the getter converts the stored value with UnitsMgr.Convert and the setter
        /// converts back with ConvertExternal, so a value written and read back goes through both
        /// conversions.
        /// </summary>
        public double RealY { get { return UnitsMgr.Convert(yCoord, UnitType.Length); } set { yCoord = UnitsMgr.ConvertExternal(value, UnitType.Length); } }
        public double RealZ { get { return UnitsMgr.Convert(zCoord, UnitType.Length); } set { zCoord = UnitsMgr.ConvertExternal(value, UnitType.Length); } }

        /// <summary>
        /// Leaves all three components at zero, the default for double fields.
        /// </summary>
        public T3DVector()
        {
        }

        public T3DVector(double ax, double ay, double az)
        {
            xCoord = ax;
            yCoord = ay;
            zCoord = az;
        }

        public T3DVector(T3DVector aPt)
        {
            xCoord = aPt.X;
            yCoord = aPt.Y;
            zCoord = aPt.Z;
        }

        /// <summary>
        /// Builds the displacement from aPt1 to aPt2: for aPt1=(1,2,3) and aPt2=(4,6,3) the result
        /// is (3,4,0), and swapping the arguments flips the sign.
        /// </summary>
        public T3DVector(T3DVector aPt1, T3DVector aPt2)
        {
            xCoord = aPt2.X - aPt1.X;
            yCoord = aPt2.Y - aPt1.Y;
            zCoord = aPt2.Z - aPt1.Z;
        }

        // public static methods
        public static T3DVector ZeroVector { get { return new T3DVector(0, 0, 0); } }

        /// <summary>
        /// Each of these getters returns a new instance, so a caller may mutate the result without
        /// affecting later reads.
        /// </summary>
        public static T3DVector XUnitVector { get { return new T3DVector(1, 0, 0); } }
        public static T3DVector YUnitVector { get { return new T3DVector(0, 1, 0); } }
        public static T3DVector ZUnitVector { get { return new T3DVector(0, 0, 1); } }

        /// <summary>
        /// Copies left and adds right into the copy, so neither argument changes.
        /// </summary>
        public static T3DVector Add(T3DVector left, T3DVector right)
        {
            T3DVector result = new T3DVector(left);
            result.AddVector(right);
            return result;
        }

        public static T3DVector Subtract(T3DVector left, T3DVector right)
        {
            T3DVector result = new T3DVector(left);
            result.SubVector(right);
            return result;
        }

        /// <summary>
        /// Ignores Z, giving the distance between the points projected onto the XY plane.
        /// </summary>
        public static double Distance2D(T3DVector apt, T3DVector bpt)
        {
            return System.Math.Sqrt(System.Math.Pow(apt.X - bpt.X, 2) + System.Math.Pow(apt.Y - bpt.Y, 2));
        }

        public static double Distance3D(T3DVector apt, T3DVector bpt)
        {
            return System.Math.Sqrt(System.Math.Pow(apt.X - bpt.X, 2) + System.Math.Pow(apt.Y - bpt.Y, 2) + System.Math.Pow(apt.Z - bpt.Z, 2));
        }

        /// <summary>
        /// Uses the same sum as Distance3D without the square root; comparing these values orders
        /// pairs the same way as comparing the distances.
        /// </summary>
        public static double Distance3DSquared(T3DVector apt, T3DVector bpt)
        {
            return (System.Math.Pow(apt.X - bpt.X, 2) + System.Math.Pow(apt.Y - bpt.Y, 2) + System.Math.Pow(apt.Z - bpt.Z, 2));
        }

        /// <summary>
        /// Right-handed component formula: XUnitVector crossed with YUnitVector gives (0,0,1), and
        /// swapping the arguments negates the result.
        /// </summary>
        public static T3DVector CrossProduct(T3DVector aVector, T3DVector bVector)
        {
            return new T3DVector(aVector.yCoord * bVector.zCoord - aVector.zCoord * bVector.yCoord,
                                 aVector.zCoord * bVector.xCoord - aVector.xCoord * bVector.zCoord,
                                 aVector.xCoord * bVector.yCoord - aVector.yCoord * bVector.xCoord);
        }

        public static double DotProduct(T3DVector aVector, T3DVector bVector)
        {
            return aVector.xCoord * bVector.xCoord + aVector.yCoord * bVector.yCoord + aVector.zCoord * bVector.zCoord;
        }

        /// <summary>
        /// Returns the component of aVector along bVector: bVector is reduced to direction cosines,
        /// the dot product with them gives the signed length, and that length scales the cosines
        /// back up. For a=(3,4,0) and b=(2,0,0) the cosines are (1,0,0), the length is 3 and the
        /// result is (3,0,0). A zero-length bVector returns an unchanged copy of aVector.
        /// </summary>
        public static T3DVector Project(T3DVector aVector, T3DVector bVector)
        {
            double magnTo, dirCosX, dirCosY, dirCosZ;

            magnTo = bVector.Magnitude();

            if (magnTo > 0)
            {
                dirCosX = bVector.X / magnTo;
                dirCosY = bVector.Y / magnTo;
                dirCosZ = bVector.Z / magnTo;

                magnTo = aVector.X * dirCosX + aVector.Y * dirCosY + aVector.Z * dirCosZ;
                return new T3DVector(dirCosX * magnTo, dirCosY * magnTo, dirCosZ * magnTo);
            }
            else
                return new T3DVector(aVector);
        }

        /// <summary>
        /// Linear blend with alpha clamped to the segment: alpha at or below 0 returns a clone of
        /// apt, and alpha above 1 returns a clone of bpt. Alpha of exactly 1 goes through the
        /// formula, which also yields bpt. For alpha=0.25 between (0,0,0) and (4,8,0) the result is
        /// (1,2,0).
        /// </summary>
        public static T3DVector FindIntermediate(T3DVector apt, T3DVector bpt, double alpha)
        {
            if (alpha <= 0)
                return (T3DVector)apt.Clone();

            if (alpha > 1)
                return (T3DVector)bpt.Clone();

            T3DVector p = new T3DVector(apt.X * (1.0 - alpha) + bpt.X * alpha, apt.Y * (1.0 - alpha) + bpt.Y * alpha, apt.Z * (1.0 - alpha) + bpt.Z * alpha);
            return p;
        }

        /// <summary>
        /// Same blend without clamping, so alpha outside 0..1 extrapolates past either end;
        /// alpha=1.5 between (0,0,0) and (4,0,0) gives (6,0,0).
        /// </summary>
        public static T3DVector FindIntermediateFull(T3DVector apt, T3DVector bpt, double alpha)
        {
            T3DVector p = new T3DVector(apt.X * (1.0 - alpha) + bpt.X * alpha, apt.Y * (1.0 - alpha) + bpt.Y * alpha, apt.Z * (1.0 - alpha) + bpt.Z * alpha);
            return p;
        }

        /// <summary>
        /// Turns a distance along the segment into alpha = step / length. For (0,0,0) to (10,0,0),
        /// step 4 gives alpha 0.4 and the point (4,0,0), while step 15 gives alpha 1.5 and clamps
        /// to bpt. Points closer than 1e-06 give alpha 0 and return apt, which avoids dividing by a
        /// near-zero length.
        /// </summary>
        public static T3DVector FindIntermediateAtStep(T3DVector apt, T3DVector bpt, double step)
        {
            double d = Distance3D(apt, bpt);
            double alpha = d < 1e-06 ? 0 : step / d;
            return FindIntermediate(apt, bpt, alpha);
        }

        /// <summary>
        /// Works as FindIntermediateAtStep but without clamping: step 15 on the same segment yields
        /// (15,0,0).
        /// </summary>
        public static T3DVector FindIntermediateAtStepFull(T3DVector apt, T3DVector bpt, double step)
        {
            double d = Distance3D(apt, bpt);
            double alpha = d < 1e-06 ? 0 : step / d;
            return FindIntermediateFull(apt, bpt, alpha);
        }

        // instance methods

        public void Zero()
        {
            AssignValues(0, 0, 0);
        }

        /// <summary>
        /// This overload is virtual and Zero calls it, so an override also applies to Zero.
        /// </summary>
        virtual public void AssignValues(double ax, double ay, double az)
        {
            xCoord = ax;
            yCoord = ay;
            zCoord = az;
        }

        virtual public void AssignValues(T3DVector v)
        {
            xCoord = v.X;
            yCoord = v.Y;
            zCoord = v.Z;
        }

        public static T3DVector operator +(T3DVector a, T3DVector b)
        {
            return new T3DVector(a.xCoord + b.xCoord, a.yCoord + b.yCoord, a.zCoord + b.zCoord);
        }

        public static T3DVector operator -(T3DVector a, T3DVector b)
        {
            return new T3DVector(a.xCoord - b.xCoord, a.yCoord - b.yCoord, a.zCoord - b.zCoord);
        }

        /// <summary>
        /// Only scalar-on-the-left is defined, so write 2.0 * v; v * 2.0 has no matching operator
        /// here.
        /// </summary>
        public static T3DVector operator *(double a, T3DVector b)
        {
            return new T3DVector(a * b.xCoord, a * b.yCoord, a * b.zCoord);
        }

        public void SetToXUnit()
        {
            xCoord = 1;
            yCoord = 0;
            zCoord = 0;
        }

        public void SetToYUnit()
        {
            xCoord = 0;
            yCoord = 1;
            zCoord = 0;
        }

        public void SetToZUnit()
        {
            xCoord = 0;
            yCoord = 0;
            zCoord = 1;
        }

        /// <summary>
        /// Compares the absolute cosine of the angle between the vectors with 1, so opposite
        /// directions also count as parallel. Tolerance bounds the cosine, not the angle. If either
        /// vector has zero length the result is false.
        /// </summary>
        public bool Parallel(T3DVector aVector, double Tolerance)
        {
            double magnProds = aVector.Magnitude() * this.Magnitude();
            if (magnProds == 0)
                return false;
            double cosTheta = System.Math.Abs(this.DotProduct(aVector) / magnProds);
            return (System.Math.Abs(cosTheta - 1) < Tolerance);
        }

        /// <summary>
        /// True when the absolute cosine is below Tolerance. For (1,0,0) and (1,1,0) the cosine is
        /// about 0.707, so only a Tolerance above that accepts them. A zero-length vector gives
        /// false rather than counting as perpendicular to everything.
        /// </summary>
        public bool Perpendicular(T3DVector aVector, double Tolerance)
        {
            double magnProds = aVector.Magnitude() * this.Magnitude();
            if (magnProds == 0)
                return false;
            double cosTheta = System.Math.Abs(this.DotProduct(aVector) / magnProds);
            return (cosTheta < Tolerance);
        }

        public void AddVector(T3DVector VectorToAdd)
        {
            xCoord += VectorToAdd.xCoord;
            yCoord += VectorToAdd.yCoord;
            zCoord += VectorToAdd.zCoord;
        }

        public void AddOffset(double x, double y, double z)
        {
            xCoord += x;
            yCoord += y;
            zCoord += z;
        }

        public T3DVector Add(T3DVector vect)
        {
            T3DVector result = new T3DVector(this);
            result.AddVector(vect);
            return result;
        }

        public T3DVector Add(double x, double y, double z)
        {
            T3DVector result = new T3DVector(this);
            result.AddOffset(x, y, z);
            return result;
        }

        /// <summary>
        /// Mutates the argument, not this: VectorToAdd becomes VectorToAdd + this.
        /// </summary>
        public void AddToVector(T3DVector VectorToAdd)
        {
            VectorToAdd.xCoord += this.X;
            VectorToAdd.yCoord += this.Y;
            VectorToAdd.zCoord += this.Z;
        }

        public void SubVector(T3DVector VectorToSub)
        {
            xCoord -= VectorToSub.xCoord;
            yCoord -= VectorToSub.yCoord;
            zCoord -= VectorToSub.zCoord;
        }

        public T3DVector Sub(T3DVector vect)
        {
            T3DVector result = new T3DVector(this);
            result.SubVector(vect);
            return result;
        }

        /// <summary>
        /// Mutates the argument, the reverse of SubVector: VectorFromSub becomes VectorFromSub -
        /// this.
        /// </summary>
        public void SubFromVector(T3DVector VectorFromSub)
        {
            VectorFromSub.xCoord -= this.X;
            VectorFromSub.yCoord -= this.Y;
            VectorFromSub.zCoord -= this.Z;
        }

        public void Scale(double ScaleFactor)
        {
            xCoord *= ScaleFactor;
            yCoord *= ScaleFactor;
            zCoord *= ScaleFactor;
        }

        /// <summary>
        /// Returns a scaled copy; Scale does the same in place.
        /// </summary>
        public T3DVector Multiply(double ScaleFactor)
        {
            T3DVector result = new T3DVector(this);
            result.X *= ScaleFactor;
            result.Y *= ScaleFactor;
            result.Z *= ScaleFactor;
            return result;
        }

        public static double MagnitudeSqr(T3DVector v)
        {
            return v.xCoord * v.xCoord + v.yCoord * v.yCoord + v.zCoord * v.zCoord;
        }

        public double MagnitudeSqr()
        {
            return xCoord * xCoord + yCoord * yCoord + zCoord * zCoord;
        }

        public double Magnitude()
        {
            return System.Math.Sqrt(this.MagnitudeSqr());
        }

        public double Magnitude2D()
        {
            return System.Math.Sqrt(xCoord * xCoord + yCoord * yCoord);
        }

        /// <summary>
        /// Angle from the +Z axis in radians: 0 straight up, PI/2 in the XY plane and PI straight
        /// down. A Z of exactly zero returns PI/2 at once, which also covers the all-zero vector.
        /// </summary>
        public double VertAngle()
        {
            if (this.zCoord == 0) return System.Math.PI / 2;
            return System.Math.Atan2(System.Math.Sqrt(xCoord * xCoord + yCoord * yCoord), zCoord);
        }

        /// <summary>
        /// Atan2(x, y) measures from +Y toward +X, so (0,1,0) gives 0 and (1,0,0) gives PI/2, with
        /// results in -PI..PI.
        /// </summary>
        public double HorzAngle()
        {
            return System.Math.Atan2(xCoord, yCoord);
        }

        public double MagnOfDifference(T3DVector aVector)
        {
            return T3DVector.Magnitude(this.X - aVector.X, this.Y - aVector.Y, this.Z - aVector.Z);
        }

        /// <summary>
        /// Returns a normalized copy; a zero vector stays zero instead of being divided by zero.
        /// </summary>
        public T3DVector Normalized()
        {
            T3DVector result = new T3DVector(xCoord, yCoord, zCoord);
            result.Normalize();
            return result;
        }

        public void Normalize()
        {
            double magn = this.Magnitude();
            if (magn != 0)
                Scale(1.0 / magn);
        }

        /// <summary>
        /// Rescales to length scale, so (3,4,0) with scale 10 becomes (6,8,0). Zero-length vectors
        /// are left unchanged.
        /// </summary>
        public void Normalize(double scale)
        {
            double magn = this.Magnitude();
            if (magn != 0)
                Scale(scale / magn);
        }

        public T3DVector UnitVector()
        {
            T3DVector result = new T3DVector(this);
            double magn = this.Magnitude();

            if (magn != 0)
                result.Scale(1.0 / magn);
            return result;
        }

        public T3DVector UnitVector(double scale)
        {
            T3DVector result = new T3DVector(this);
            double magn = this.Magnitude();

            if (magn != 0)
                result.Scale(scale / magn);
            return result;
        }

        public double DotProduct(T3DVector aVector)
        {
            return (this.xCoord * aVector.xCoord
                + this.yCoord * aVector.yCoord
                + this.zCoord * aVector.zCoord);
        }

        /// <summary>The cross product with the polar vector's displacement.</summary>
        public T3DVector CrossProduct(PolarVector aVector)
        {
            return CrossProduct(new T3DVector(aVector.X, aVector.Y, aVector.Z));
        }

        public T3DVector CrossProduct(T3DVector aVector)
        {
            return new T3DVector(yCoord * aVector.zCoord - zCoord * aVector.yCoord,
                                 zCoord * aVector.xCoord - xCoord * aVector.zCoord,
                                 xCoord * aVector.yCoord - yCoord * aVector.xCoord);
        }

        /// <summary>
        /// Rotates this in place about axis by angle in radians using Rodrigues' form: the part
        /// along the unit axis k is kept, the perpendicular part is scaled by cos, and k cross this
        /// is scaled by sin. Example: (1,0,0) about (0,0,1) by PI/2 gives a parallel part of 0, a
        /// perpendicular part of 0 and a cross part of (0,1,0), so the result is (0,1,0). An
        /// all-zero axis leaves k zero, so the result is this scaled by cos(angle).
        /// </summary>
        public void Rotate(T3DVector axis, double angle)
        {
            T3DVector k = new T3DVector();
            T3DVector v1 = new T3DVector();
            T3DVector v2 = new T3DVector();

            k.AssignData(axis);
            k.Normalize();
            v2.AssignData(k);

            double v1mag = k.DotProduct(this);
            k.Scale(v1mag);
            v1.AssignData(this);
            v1.SubVector(k);
            v1.Scale(System.Math.Cos(angle));

            // v2 still holds the unit axis, and this has not been written yet; the cross product
            // has to come before AssignData overwrites this.
            v2 = v2.CrossProduct(this);
            v2.Scale(System.Math.Sin(angle));

            // The result is the parallel part, plus the cos-scaled perpendicular part, plus the
            // sin-scaled cross part.
            AssignData(k);
            AddVector(v1);
            AddVector(v2);
        }

        /// <summary>
        /// Performs the same Rodrigues rotation as Rotate, written with the + and - operators,
        /// which allocate temporary vectors.
        /// </summary>
        public void RotateNew(T3DVector axis, double angle)
        {
            T3DVector k = new T3DVector(axis);
            k.Normalize();

            T3DVector v2 = new T3DVector(k);

            double v1mag = DotProduct(k, this);

            k.Scale(v1mag);
            T3DVector v1 = this - k;
            v1.Scale(System.Math.Cos(angle));

            v2 = v2.CrossProduct(this);
            v2.Scale(System.Math.Sin(angle));

            AssignData(k + v1 + v2);
        }

        public void Rotate2(T3DVector axis, double angle)
        {
            // Builds a T3DTransMatrix arbitrary-axis rotation with the negated angle and applies
            // it to this in place.
            T3DTransMatrix m = T3DTransMatrix.CreateArbitraryRotate(axis, -angle);
            m.ApplyTo(this);
        }

        /// <summary>
        /// Writes the unit vector into Result and leaves this unchanged; a zero vector writes zero
        /// into Result.
        /// </summary>
        public void SetUnitVector(T3DVector Result)
        {
            double Magn = this.Magnitude();
            if (Magn != 0)
            {
                Result.xCoord = xCoord / Magn;
                Result.yCoord = yCoord / Magn;
                Result.zCoord = zCoord / Magn;
            }
            else
                Result.Zero();
        }

        /// <summary>
        /// Performs the same projection as the static Project but writes it into Result. A zero
        /// aVector copies this into Result.
        /// </summary>
        public void ProjectOnto(T3DVector aVector, T3DVector Result)
        {
            double magn = aVector.Magnitude();
            double dirCosX, dirCosY, dirCosZ;

            if (magn > 0)
            {
                dirCosX = aVector.X / magn;
                dirCosY = aVector.Y / magn;
                dirCosZ = aVector.Z / magn;

                magn = this.X * dirCosX + this.Y * dirCosY + this.Z * dirCosZ;
                Result.AssignValues(dirCosX * magn, dirCosY * magn, dirCosZ * magn);
            }
            else
                Result.AssignData(this);
        }

        /// <summary>
        /// Writes the component of this perpendicular to aVector into Result; a zero aVector gives
        /// zero rather than this.
        /// </summary>
        /// <summary>The part of this vector at right angles to aVector.</summary>
        public T3DVector NormalTo(T3DVector aVector)
        {
            T3DVector result = new T3DVector();
            NormalTo(aVector, result);
            return result;
        }

        /// <summary>
        /// Subtracts the projection onto aVector from this. For this=(3,4,0) and aVector=(1,0,0)
        /// the projection length is 3, so Result becomes (0,4,0).
        /// </summary>
        public void NormalTo(T3DVector aVector, T3DVector Result)
        {
            double magn = aVector.Magnitude();
            double dirCosX, dirCosY, dirCosZ;

            if (magn > 0)
            {
                dirCosX = aVector.X / magn;
                dirCosY = aVector.Y / magn;
                dirCosZ = aVector.Z / magn;

                magn = this.X * dirCosX + this.Y * dirCosY + this.Z * dirCosZ;
                Result.AssignValues(this.X - dirCosX * magn, this.Y - dirCosY * magn, this.Z - dirCosZ * magn);
            }
            else
                Result.Zero();
        }

        /// <summary>
        /// Tests each component with strict less-than, so the accepted region is a cube, not a
        /// sphere: (0,0,0) and (0.9,0.9,0.9) are equal with Tolerance 1. This method does not
        /// override object.Equals.
        /// </summary>
        public bool Equals(T3DVector aVector, double Tolerance)
        {
            return (System.Math.Abs(xCoord - aVector.xCoord) < Tolerance)
                && (System.Math.Abs(yCoord - aVector.yCoord) < Tolerance)
                && (System.Math.Abs(zCoord - aVector.zCoord) < Tolerance);
        }

        public static bool Equals(T3DVector aVector, T3DVector bVector, double Tolerance)
        {
            return aVector.Equals(bVector, Tolerance);
        }

        /// <summary>
        /// FormatStr receives the three components after UnitsMgr length conversion as {0}, {1} and
        /// {2}.
        /// </summary>
        public string asTextFmt(string FormatStr)
        {
            return string.Format(FormatStr, UnitsMgr.Convert(xCoord, UnitType.Length), UnitsMgr.Convert(yCoord, UnitType.Length), UnitsMgr.Convert(zCoord, UnitType.Length));
        }

        public string asText()
        {
            return asTextFmt("{0:F1},{1:F1},{2:F1}");
        }

        public override String ToString()
        {
            return asTextFmt("EVLibrary.T3DVector {0:F2},{1:F2},{2:F2}");
        }

        public string asCoordsText()
        {
            return UIEditControlsMgr.ShowCoords(null, X, Y, Z);
        }

        public static double Magnitude(double ax, double ay, double az)
        {
            return System.Math.Sqrt(ax * ax + ay * ay + az * az);
        }
        /// <summary>
        /// Narrows each component to float, so any precision beyond single precision is lost.
        /// </summary>
        public OpenTK.Vector3 ToVector3()
        {
            return new OpenTK.Vector3((float)xCoord, (float)yCoord, (float)zCoord);
        }

        // default implementations 
        public virtual void AssignData(object anObj)
        {
            AssignData(anObj, AssignDataType.Clone);
        }

        /// <summary>
        /// Copies only the coordinates and ignores assignType. Throws ArgumentException unless
        /// anObj is a T3DVector or a subclass instance.
        /// </summary>
        public virtual void AssignData(object anObj, AssignDataType assignType)
        {
            T3DVector pt = anObj as T3DVector;

            if (pt == null)
                throw (new System.ArgumentException("Attempted AssignData from non T3DVector object"));

            X = pt.xCoord;
            Y = pt.yCoord;
            Z = pt.zCoord;
        }

        public static T3DVector FromVector3(OpenTK.Vector3 v)
        {
            return new T3DVector(v.X, v.Y, v.Z);
        }

        /// <summary>
        /// Builds a plain T3DVector; subclasses override this so the copy keeps their type and
        /// extra data.
        /// </summary>
        public virtual object Clone()
        {
            T3DVector v = new T3DVector();
            v.AssignData(this, AssignDataType.Clone);
            return v;
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Expects the reader to be an XmlExtendedReader and reads x, y and z in the same order
        /// that WriteXml writes them.
        /// </summary>
        public virtual void ReadXml(System.Xml.XmlReader reader)
        {
            XmlExtendedReader xr = reader as XmlExtendedReader;
            xCoord = xr.ReadDouble("x");
            yCoord = xr.ReadDouble("y");
            zCoord = xr.ReadDouble("z");
        }

        public virtual void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlExtendedWriter xw = writer as XmlExtendedWriter;

            xw.WriteValue("x", xCoord);
            xw.WriteValue("y", yCoord);
            xw.WriteValue("z", zCoord);
        }

        #endregion

        /// <summary>
        /// Hands the octree the vector itself as the stored object.
        /// </summary>
        public virtual object LeafObject { get { return this; } }

        /// <summary>The point as a position for the sound manager.</summary>
        public SoundLocation ToSoundLocation()
        {
            return new SoundLocation(X, Y, Z);
        }

        /// <summary>
        /// Rescales to unit length only when the squared length differs from 1 by more than 2*eps.
        /// A vector that is already unit length skips the square root and the divisions.
        /// </summary>
        public void normalize()
        {
            double eps = 2.220446049250313e-16;
            double lenSq = X * X + Y * Y + Z * Z;
            double absDiff = lenSq - 1.0;

            if (absDiff > 2 * eps || absDiff < -(2 * eps))
            {
                double len = System.Math.Sqrt(lenSq);
                xCoord /= len;
                yCoord /= len;
                zCoord /= len;
            }
        }

        /** In-place implementation of subtraction. More efficient than creating new T3DVector objects due to
         * reduced memory allocations
         *
         * @param v1
         * @param v2
         */

        public void AssignFromSub(T3DVector v1, T3DVector v2)
        {
            // Each component reads both inputs before writing that same component, so v1 or v2 may
            // be this.
            xCoord = v1.xCoord - v2.xCoord;
            yCoord = v1.yCoord - v2.yCoord;
            zCoord = v1.zCoord - v2.zCoord;
        }

        /** In-place implementation of cross-product. More efficient than creating new T3DVector objects due to
         * reduced memory allocations
         *
         * @param v1
         * @param v2
         */
        public void AssignFromCross(T3DVector v1, T3DVector v2)
        {
            // Computes all three results into locals before writing, so v1 or v2 may be this
            // without corrupting the result.
            double x = v1.yCoord * v2.zCoord - v1.zCoord * v2.yCoord;
            double y = v1.zCoord * v2.xCoord - v1.xCoord * v2.zCoord;
            double z = v1.xCoord * v2.yCoord - v1.yCoord * v2.xCoord;
            xCoord = x;
            yCoord = y;
            zCoord = z;
        }
    }
}
