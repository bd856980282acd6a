using System;

namespace Galmevo.EVLibrary
{
    /// <summary>
    /// An affine 3D transform built from steps (translate, rotate, scale) that apply in the order
    /// they are added. ReadyToUse must be called after the last step so the inverse is current.
    /// </summary>
    public class T3DTransform
    {
        // Row-major 4x4: p' = M * p (column vector).
        private double[,] _M = Identity();
        private double[,] _Inv = Identity();

        public T3DTransform()
        {
        }

        /// <summary>
        /// The frame of a viewer at eye looking at target with up as near its +Y as it can be: the
        /// eye goes to the origin, the view direction to -Z (as OpenGL looks). readyToUse also
        /// computes the inverse.
        /// </summary>
        public T3DTransform(T3DVector eye, T3DVector target, T3DVector up, bool readyToUse = false)
        {
            T3DVector z = (eye - target).Normalized();
            T3DVector x = up.CrossProduct(z).Normalized();
            T3DVector y = z.CrossProduct(x);
            Translate(-eye.X, -eye.Y, -eye.Z);
            RotateToAxes(x, y, z);
            if (readyToUse) ReadyToUse();
        }

        /// <summary>An up vector for a viewer at eye looking at target: world +Z made square to the view (+Y when looking straight up or down).</summary>
        public static T3DVector CreateUpVector(T3DVector target, T3DVector eye)
        {
            T3DVector d = (target - eye).Normalized();
            T3DVector up = Math.Abs(d.Z) > 0.999 ? T3DVector.YUnitVector : T3DVector.ZUnitVector;
            return (up - up.DotProduct(d) * d).Normalized();
        }

        /// <summary>Takes the steps (and inverse) of another transform.</summary>
        public void AssignData(object anObj, QuateLio.UndoManager.AssignDataType assignType)
        {
            if (anObj is T3DTransform other)
            {
                _M = (double[,])other._M.Clone();
                _Inv = (double[,])other._Inv.Clone();
            }
        }

        private static double[,] Identity()
        {
            var m = new double[4, 4];
            for (int i = 0; i < 4; i++) m[i, i] = 1;
            return m;
        }

        /// <summary>Adds a step applied after the steps already added.</summary>
        private void Then(double[,] step)
        {
            var r = new double[4, 4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++) s += step[i, k] * _M[k, j];
                    r[i, j] = s;
                }
            _M = r;
        }

        public void Reset()
        {
            _M = Identity();
            _Inv = Identity();
        }

        public void Translate(double x, double y, double z)
        {
            var t = Identity();
            t[0, 3] = x; t[1, 3] = y; t[2, 3] = z;
            Then(t);
        }

        public void Translate(T3DVector offset)
        {
            Translate(offset.X, offset.Y, offset.Z);
        }

        public void Scale(double x, double y, double z)
        {
            var t = Identity();
            t[0, 0] = x; t[1, 1] = y; t[2, 2] = z;
            Then(t);
        }

        /// <summary>Anticlockwise rotation about +X by angle radians.</summary>
        public void RotateAboutX(double angle)
        {
            var t = Identity();
            double c = Math.Cos(angle), s = Math.Sin(angle);
            t[1, 1] = c; t[1, 2] = -s; t[2, 1] = s; t[2, 2] = c;
            Then(t);
        }

        public void RotateAboutY(double angle)
        {
            var t = Identity();
            double c = Math.Cos(angle), s = Math.Sin(angle);
            t[0, 0] = c; t[0, 2] = s; t[2, 0] = -s; t[2, 2] = c;
            Then(t);
        }

        public void RotateAboutZ(double angle)
        {
            var t = Identity();
            double c = Math.Cos(angle), s = Math.Sin(angle);
            t[0, 0] = c; t[0, 1] = -s; t[1, 0] = s; t[1, 1] = c;
            Then(t);
        }

        /// <summary>Computes the inverse of the steps added so far.</summary>
        /// <summary>Turns space so the given unit axes become X, Y and Z.</summary>
        public void RotateToAxes(T3DVector x, T3DVector y, T3DVector z)
        {
            var t = Identity();
            t[0, 0] = x.X; t[0, 1] = x.Y; t[0, 2] = x.Z;
            t[1, 0] = y.X; t[1, 1] = y.Y; t[1, 2] = y.Z;
            t[2, 0] = z.X; t[2, 1] = z.Y; t[2, 2] = z.Z;
            Then(t);
        }

        public void ReadyToUse()
        {
            // The upper 3x3 block is inverted by its adjugate; the translation follows from it.
            double a = _M[0, 0], b = _M[0, 1], c = _M[0, 2];
            double d = _M[1, 0], e = _M[1, 1], f = _M[1, 2];
            double g = _M[2, 0], h = _M[2, 1], k = _M[2, 2];
            double det = a * (e * k - f * h) - b * (d * k - f * g) + c * (d * h - e * g);
            var inv = Identity();
            if (Math.Abs(det) > 1e-300)
            {
                inv[0, 0] = (e * k - f * h) / det; inv[0, 1] = (c * h - b * k) / det; inv[0, 2] = (b * f - c * e) / det;
                inv[1, 0] = (f * g - d * k) / det; inv[1, 1] = (a * k - c * g) / det; inv[1, 2] = (c * d - a * f) / det;
                inv[2, 0] = (d * h - e * g) / det; inv[2, 1] = (b * g - a * h) / det; inv[2, 2] = (a * e - b * d) / det;
                for (int i = 0; i < 3; i++)
                    inv[i, 3] = -(inv[i, 0] * _M[0, 3] + inv[i, 1] * _M[1, 3] + inv[i, 2] * _M[2, 3]);
            }
            _Inv = inv;
        }

        private static T3DVector Apply(double[,] m, T3DVector p)
        {
            return new T3DVector(
                m[0, 0] * p.X + m[0, 1] * p.Y + m[0, 2] * p.Z + m[0, 3],
                m[1, 0] * p.X + m[1, 1] * p.Y + m[1, 2] * p.Z + m[1, 3],
                m[2, 0] * p.X + m[2, 1] * p.Y + m[2, 2] * p.Z + m[2, 3]);
        }

        /// <summary>The transformed copy of p.</summary>
        public T3DVector Transform(T3DVector p) => Apply(_M, p);

        /// <summary>One coefficient of the transform matrix (row, column; p' = M * p).</summary>
        public double MatrixCoeff(int row, int col) => _M[row, col];

        /// <summary>A copy of the transform matrix.</summary>
        public T3DTransMatrix Matrix
        {
            get
            {
                var m = new T3DTransMatrix();
                Array.Copy(_M, m._Coef, 16);
                return m;
            }
        }

        /// <summary>Makes the transform the given matrix and readies it (and its inverse) for use.</summary>
        public void AssignMatrix(T3DTransMatrix matrix)
        {
            _M = (double[,])matrix._Coef.Clone();
            ReadyToUse();
        }

        /// <summary>The point that this transform takes to p.</summary>
        public T3DVector Invert(T3DVector p) => Apply(_Inv, p);

        /// <summary>Transforms p in place.</summary>
        public void ApplyTransform(T3DVector p)
        {
            p.AssignValues(Apply(_M, p));
        }

        /// <summary>Takes p back through the transform, in place.</summary>
        public void ApplyInversion(T3DVector p)
        {
            p.AssignValues(Apply(_Inv, p));
        }
    }
}
