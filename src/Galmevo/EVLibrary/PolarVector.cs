using System;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// A ray from a start point: unit direction (a, b, c) and a length. Bearing is measured from +Y
    /// towards +X and the vertical angle from +Z, as T3DVector.HorzAngle and VertAngle do.
    /// </summary>
    public class PolarVector : ICloneable
    {
        public T3DVector StartPt = new T3DVector();
        public double a;
        public double b;
        public double c;
        public double Length;

        public PolarVector()
        {
        }

        /// <summary>The displacement s along the vector's unit direction.</summary>
        public static T3DVector operator *(double s, PolarVector v)
        {
            return new T3DVector(s * v.a, s * v.b, s * v.c);
        }

        public PolarVector(PolarVector other)
        {
            StartPt = new T3DVector(other.StartPt);
            a = other.a; b = other.b; c = other.c;
            Length = other.Length;
        }

        public PolarVector(T3DVector start, T3DVector end)
        {
            AssignStart(start);
            AssignEnd(end);
        }

        public PolarVector(double bearing, double vertAngle, double length)
        {
            AssignFromAngles(bearing, vertAngle, length);
        }

        /// <summary>A unit vector from start at the given angles.</summary>
        public PolarVector(T3DVector start, double bearing, double vertAngle)
            : this(start, bearing, vertAngle, 1)
        {
        }

        public PolarVector(T3DVector start, double bearing, double vertAngle, double length)
        {
            AssignStart(start);
            AssignFromAngles(bearing, vertAngle, length);
        }

        /// <summary>A vector from the origin along the displacement (its length the displacement's).</summary>
        public PolarVector(T3DVector direction)
        {
            AssignValues(new T3DVector(0, 0, 0), direction);
        }

        public double Magnitude => Length;

        /// <summary>The displacement's components.</summary>
        public double X => a * Length;
        public double Y => b * Length;
        public double Z => c * Length;

        /// <summary>The dot product of the unit direction with v.</summary>
        public double DotProduct(T3DVector v)
        {
            return a * v.X + b * v.Y + c * v.Z;
        }

        /// <summary>Sets result to the displacement with its part along normal taken away (the displacement within the plane normal to it).</summary>
        public void NormalTo(T3DVector normal, T3DVector result)
        {
            double nl = Math.Sqrt(normal.X * normal.X + normal.Y * normal.Y + normal.Z * normal.Z);
            double nx = nl > 0 ? normal.X / nl : 0, ny = nl > 0 ? normal.Y / nl : 0, nz = nl > 0 ? normal.Z / nl : 0;
            double d = X * nx + Y * ny + Z * nz;
            result.AssignValues(X - d * nx, Y - d * ny, Z - d * nz);
        }

        /// <summary>The length of the displacement in plan.</summary>
        public double HorzLength()
        {
            return Math.Sqrt(a * a + b * b) * Length;
        }

        /// <summary>Sets the direction and length from a displacement, keeping the start.</summary>
        public void AssignValues(T3DVector direction)
        {
            AssignEnd(StartPt + direction);
        }

        /// <summary>The displacement as an OpenTK vector.</summary>
        public OpenTK.Vector3 ToVector3()
        {
            return new OpenTK.Vector3((float)X, (float)Y, (float)Z);
        }

        public T3DVector EndPoint() => GetEndPoint();

        public void AssignStart(T3DVector start)
        {
            StartPt = new T3DVector(start);
        }

        /// <summary>Points the vector at the end point, keeping the start.</summary>
        public void AssignEnd(T3DVector end)
        {
            double dx = end.X - StartPt.X, dy = end.Y - StartPt.Y, dz = end.Z - StartPt.Z;
            Length = Math.Sqrt(dx * dx + dy * dy + dz * dz);
            if (Length > 0)
            {
                a = dx / Length; b = dy / Length; c = dz / Length;
            }
            else
            {
                a = b = c = 0;
            }
        }

        public void AssignFromAngles(double bearing, double vertAngle, double length)
        {
            a = Math.Sin(vertAngle) * Math.Sin(bearing);
            b = Math.Sin(vertAngle) * Math.Cos(bearing);
            c = Math.Cos(vertAngle);
            Length = length;
        }

        /// <summary>Sets the start point and the direction and length from a displacement.</summary>
        public void AssignValues(T3DVector start, T3DVector direction)
        {
            AssignStart(start);
            AssignEnd(start + direction);
        }

        public double HorzAngle()
        {
            return Math.Atan2(a, b);
        }

        public double VertAngle()
        {
            return Math.Atan2(Math.Sqrt(a * a + b * b), c);
        }

        public T3DVector GetPointAtDist(double dist)
        {
            return new T3DVector(StartPt.X + a * dist, StartPt.Y + b * dist, StartPt.Z + c * dist);
        }

        public T3DVector GetEndPoint()
        {
            return GetPointAtDist(Length);
        }

        public void GetEndPoint(T3DVector result)
        {
            result.AssignValues(GetPointAtDist(Length));
        }

        /// <summary>The displacement from start to end.</summary>
        public T3DVector ToVector()
        {
            return new T3DVector(a * Length, b * Length, c * Length);
        }

        /// <summary>The cross product of the displacement with the vector.</summary>
        public T3DVector CrossProduct(T3DVector aVector)
        {
            return ToVector().CrossProduct(aVector);
        }

        /// <summary>Makes the vector one unit long, keeping its start and direction.</summary>
        public void Normalize()
        {
            if (Length != 0)
                Length = 1;
        }

        public object Clone()
        {
            return new PolarVector(this);
        }
    }
}
