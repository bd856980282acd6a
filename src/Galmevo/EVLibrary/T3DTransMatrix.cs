using System;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// A 4x4 transformation matrix (row-major, column vectors) applied to T3DVector points.
    /// </summary>
    public class T3DTransMatrix
    {
        private readonly double[,] _M = new double[4, 4];

        public T3DTransMatrix()
        {
            for (int i = 0; i < 4; i++) _M[i, i] = 1.0;
        }

        /// <summary>The coefficients (row, column), written through.</summary>
        public double[,] _Coef => _M;

        /// <summary>Adds a turn of angle radians about Z after the matrix's present steps (the sense of CreateArbitraryRotate about +Z).</summary>
        public void Zrotation(double angle)
        {
            T3DTransMatrix r = CreateArbitraryRotate(T3DVector.ZUnitVector, angle);
            var m = new double[4, 4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++) m[i, j] += r._M[i, k] * _M[k, j];
            Array.Copy(m, _M, 16);
        }

        public double this[int row, int col]
        {
            get { return _M[row, col]; }
            set { _M[row, col] = value; }
        }

        /// <summary>
        /// Rotation of the axes by angle (radians) about an axis through the origin (Rodrigues'
        /// formula): applied to a point it turns the point clockwise by angle when looking down
        /// the axis, the opposite of T3DVector.Rotate, which is why Rotate2 negates the angle.
        /// </summary>
        public static T3DTransMatrix CreateArbitraryRotate(T3DVector axis, double angle)
        {
            double len = Math.Sqrt(axis.X * axis.X + axis.Y * axis.Y + axis.Z * axis.Z);
            double x = axis.X / len, y = axis.Y / len, z = axis.Z / len;
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1.0 - c;
            T3DTransMatrix m = new T3DTransMatrix();
            m[0, 0] = t * x * x + c; m[0, 1] = t * x * y + s * z; m[0, 2] = t * x * z - s * y;
            m[1, 0] = t * x * y - s * z; m[1, 1] = t * y * y + c; m[1, 2] = t * y * z + s * x;
            m[2, 0] = t * x * z + s * y; m[2, 1] = t * y * z - s * x; m[2, 2] = t * z * z + c;
            return m;
        }

        /// <summary>Transforms the point in place.</summary>
        public void ApplyTo(T3DVector p)
        {
            double x = _M[0, 0] * p.X + _M[0, 1] * p.Y + _M[0, 2] * p.Z + _M[0, 3];
            double y = _M[1, 0] * p.X + _M[1, 1] * p.Y + _M[1, 2] * p.Z + _M[1, 3];
            double z = _M[2, 0] * p.X + _M[2, 1] * p.Y + _M[2, 2] * p.Z + _M[2, 3];
            p.X = x; p.Y = y; p.Z = z;
        }
    }
}
