/*
 * Finds the eigenvalues and eigenvectors of a symmetric matrix with cyclic Jacobi sweeps. Each
 * sweep first measures the off-diagonal size with Norm and stops once it is exactly zero.
 * Otherwise, for every pair p < q, Symschur2 gives the cosine and sine that zero a[p,q]. The
 * rotation is applied to a from both sides and to evec from the right. The caller's matrix a is
 * changed in place, and its final diagonal becomes eval. The columns of evec hold the matching
 * eigenvectors.
 */
using System;

namespace Galmevo.EVLibrary.Classes
{
    /// <summary>Holds the implements of an Eigen solver using Jacobi iteration
    /// adapted from a fortran implementation found online
    /// </summary>
    class EigenJacobiProgram
    {
        private static double[,] MatIdentity(int n)
        {
            double[,] I = new double[n, n];
            for (int i = 0; i < n; i++)
                I[i, i] = 1d;
            return I;
        }

        /// <summary>
        /// Solves for t, the smaller root of t² + 2τt − 1 = 0, giving a rotation of at most 45°.
        /// Example: A = [[2,1],[1,2]], p=0, q=1 gives τ=0, t=1, c=s=1/√2, and rotating both sides
        /// yields [[1,0],[0,3]]. A zero a[p,q] gives the identity rotation (c=1, s=0).
        /// </summary>
        private static double Symschur2(double[,] A, int p, int q, out double c, out double s)
        {
            double apq = A[p, q];
            if (apq != 0d)
            {
                double tau = (A[q, q] - A[p, p]) / (2f * apq);
                double t;
                if (tau >= 0d)
                    t = 1d / (tau + Hypot(1d, tau));
                else
                    t = -1d / ((-tau) + Hypot(1d, tau));
                double c1 = 1d / Hypot(1d, t);
                c = c1;
                s = t * c1;
            }
            else
            {
                c = 1d;
                s = 0d;
            }
            return Math.Abs(apq);
        }

        /// <summary>
        /// Scales by the larger magnitude so x² + y² cannot overflow. Example: (3,4) gives min 3,
        /// max 4, temp 0.75, 4·√1.5625 = 5. A zero min returns max directly, which also avoids 0/0
        /// when both are zero.
        /// </summary>
        private static double Hypot(double x, double y)
        {
            double absX = Math.Abs(x);
            double absY = Math.Abs(y);
            double min, max;
            if (absX < absY)
            {
                min = absX;
                max = absY;
            }
            else
            {
                min = absY;
                max = absX;
            }

            if (min == 0d)
                return max;
            else
            {
                double temp = min / max;
                return max * Math.Sqrt(1d + temp * temp);
            }
        }

        /// <summary>Apply a Jacobi rotation from the left
        /// </summary>
        private static void Apply_Jacobi_L(double[,] A, int p, int q, double c, double s)
        {
            // Rows p and q become c·row p − s·row q and s·row p + c·row q across every column.
            // Holding the old values in a and b keeps the second row's update from seeing the new
            // row p.
            int m = A.GetLength(1);
            for (int j = 0; j < m; j++)
            {
                double a = A[p, j];
                double b = A[q, j];
                A[p, j] = a * c - b * s;
                A[q, j] = a * s + b * c;
            }
        }

        /// <summary>Apply a Jacobi rotation from the right
        /// </summary>
        private static void Apply_Jacobi_R(double[,] A, int p, int q, double c, double s)
        {
            // Does the same for columns p and q over every row. Applied to evec, this accumulates
            // the product of all rotations, whose columns become eigenvectors.
            int m = A.GetLength(0);
            for (int i = 0; i < m; i++)
            {
                double a = A[i, p];
                double b = A[i, q];
                A[i, p] = a * c - b * s;
                A[i, q] = a * s + b * c;
            }
        }

        /// <summary>
        /// Gives the Frobenius norm of the off-diagonal entries only, with a running scale so
        /// squares cannot overflow. scale is the largest magnitude so far and scaledSum is
        /// Σ(|x|/scale)². Example: entries 3 and 4 give scale 3 and sum 1, then sum 1 + 0.75² =
        /// 1.5625 and scale 4, so 4·1.25 = 5. With no non-zero entries the result is 0·√1 = 0.
        /// </summary>
        private static double Norm(double[,] A)
        {
            int n = A.GetLength(0);
            int m = A.GetLength(1);

            double scale = 0d;
            double scaledSum = 1d;
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < m; j++)
                {
                    double Aij = A[i, j];
                    if (i != j && Aij != 0d)
                    {
                        double absAij = Math.Abs(Aij);
                        if (scale < absAij)
                        {
                            scaledSum = 1d + scaledSum * (scale / absAij) * (scale / absAij);
                            scale = absAij;
                        }
                        else
                        {
                            scaledSum += ((absAij / scale) * (absAij / scale));
                        }
                    }
                }
            }

            double norm = scale * Math.Sqrt(scaledSum);
            return norm;
        }

        public static void Eigen_Jacobi(double[,] a, out double[] eval, out double[,] evec, int max_rot, out int nrot)
        {
            // Dimension the matrix
            int m = a.GetLength(0);
            int n = a.GetLength(1);

            double s_sum = 0;
            eval = new double[m];
            evec = MatIdentity(m);

            int k;
            // k counts whole sweeps, not single rotations. Unless the off-diagonal norm reaches
            // exactly zero, all max_rot sweeps run, and nrot reports k.
            for (k = 0; k < max_rot; k++)
            {
                // Find the size of the off diagonal of the matrix
                double off = Norm(a);

                // If it is small enough then that is the error threshold
                if (off == 0)
                    break;

                // Apply rotations
                for (int p = 0; p < n; p++)
                {
                    for (int q = p + 1; q < n; q++)
                    {
                        // Get the rotation matrix (messy algor for 2d)
                        double c, d;
                        double absApq = Symschur2(a, p, q, out c, out d);
                        s_sum += absApq;

                        // For the left
                        Apply_Jacobi_L(a, p, q, c, d);
                        // For the right
                        Apply_Jacobi_R(a, p, q, c, d);
                        // For the evec matrix - same as the right
                        Apply_Jacobi_R(evec, p, q, c, d);
                    }
                }
            }

            nrot = k;

            // After the sweeps, the rotated diagonal of a holds the eigenvalues, in the same order
            // as the evec columns.
            for (int i = 0; i < n; i++)
            {
                double aii = a[i, i];
                eval[i] = aii;
            }
        }
    }
}
