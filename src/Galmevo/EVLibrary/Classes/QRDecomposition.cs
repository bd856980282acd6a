/*
 * Provides small dense-matrix helpers and an unshifted QR iteration for eigenvalues. Eigenvalues
 * repeatedly factors the matrix with the Householder routine MatDecomposeQR and multiplies R·Q. It
 * stops when everything below the diagonal is within 1e-8, then reads the diagonal. GetDelta forms
 * covariance − λI. GetEigenVector solves one row of that for a 2×2 case, giving a direction in the
 * XY plane. Every matrix helper returns a new array and leaves its inputs unchanged.
 */
using System;

namespace Galmevo.EVLibrary.Classes
{
    /// <summary>QRDecomposition class extracted from gripe class library
    /// </summary>
    class QRDecomposition
    {
        /// <summary>Get the eigen vector - here only the main value is required, so only
        /// the lowest delta is used
        /// </summary>
        public static T3DVector GetEigenVector(double[,] delta)
        {
            // Each row (a,b) of C − λI must satisfy a·x + b·y = 0, so fixing x = 1 gives y = −a/b.
            // Row 0 is used unless its b is at most 1e-5, in which case row 1 is used. Example: C
            // = [[2,1],[1,2]] and λ = 3 give row (−1,1), so y = 1 and the vector (1,1,0) is passed
            // through Normalized.
            if (Math.Abs(delta[0, 1]) > 0.00001)
                return (new T3DVector(1, -delta[0, 0] / delta[0, 1], 0)).Normalized();
            else
                return (new T3DVector(1, -delta[1, 0] / delta[1, 1], 0)).Normalized();
        }

        /// <summary>Get the matrix used to solve for the correct eigen vector
        /// </summary>
        public static double[,] GetDelta(double[,] covariance, double lambda)
        {
            // The copy and scaled identity are fresh arrays, so the covariance passed in is not
            // modified.
            return MatAdd(MatCopy(covariance), MatScale(MatIdentity(covariance.GetLength(0)), -lambda));
        }

        public static double[] Eigenvalues(double[,] A)
        {
            int size = A.GetLength(0);
            double[,] Ak = MatCopy(A);
            // Each R·Q is similar to the previous matrix, so the eigenvalues are kept while the
            // lower triangle shrinks. If 1000 passes do not reach the tolerance, the method
            // throws.
            for (int count = 0; count < 1000; count++)
            {
                double[,] Q;
                double[,] R;

                // Get the QR decomposition
                MatDecomposeQR(Ak, out Q, out R, false);

                // And for the next iteration
                Ak = MatProduct(R, Q);

                bool isTri = MatIsUpperTri(Ak, 1e-8);
                if (isTri)
                {
                    double[] lambda = new double[size]; // the eigenvalues

                    for (int i = 0; i < size; i++)
                        lambda[i] = Ak[i, i];

                    return lambda;
                }
            }
            throw new Exception("no convergence ");
        }

        /// <summary>QR Decomposition
        /// </summary>
        public static void MatDecomposeQR(double[,] mat, out double[,] q, out double[,] r, bool standardize)
        {
            int rows = mat.GetLength(0);
            int columns = mat.GetLength(1);

            // A non-square input only writes a message; the loops that follow use the row count
            // alone.
            if (rows != columns)
                Console.WriteLine("M not square ");

            // qT collects H0·H1·… and rWork becomes …·H1·H0·mat. Each H is symmetric and
            // orthogonal, so qT·rWork equals mat.
            double[,] qT = MatIdentity(rows);
            double[,] rWork = MatCopy(mat);
            for (int c = 0; c < rows - 1; ++c)
            {
                double[,] qH;
                double[,] qWork = MatIdentity(rows);

                double[] z = new double[rows - c];
                int k = 0;
                for (int i = c; i < rows; ++i)
                    z[k++] = rWork[i, c];

                double normVec = VecNorm(z);
                // A zero column is already reduced; the reflector for it is the identity.
                if (normVec == 0)
                    continue;
                // Matching the sign of normVec to z[0] keeps z[0] + normVec away from
                // cancellation.
                if (z[0] < 0)
                    normVec = -normVec;

                // The Householder vector is z + normVec·e1, divided by its first component. The
                // loop gives the lower entries, and the next step sets the first entry to exactly
                // 1.
                double[] e = new double[z.Length];
                for (int i = 0; i < e.Length; ++i)
                    e[i] = z[i] / (z[0] + normVec);

                // New step
                e[0] = 1f;
                // e.Length == z.Length
                qH = MatIdentity(e.Length);

                double vecDot = VecDot(e, e);
                // e and eT are (rows - c) x 1
                double[,] eMat = VecToMat(e, e.Length, 1);
                double[,] eTMat = VecToMat(e, 1, e.Length);

                // MatIdentity is for the non-standardized case
                double[,] ett = MatProduct(eMat, eTMat);
                // Forms the reflector I − 2·e·eᵀ/(e·e), which maps z onto a multiple of the first
                // unit vector and zeroes the entries below row c.
                for (int i = 0; i < qH.GetLength(0); i++)
                    for (int j = 0; j < qH.GetLength(1); j++)
                        qH[i, j] -= ((2f / vecDot) * ett[i, j]);

                // subSize equals c, so the reflector sits in the bottom-right block of an identity
                // and leaves the first c rows and columns alone.
                int subSize = rows - qH.GetLength(0);
                for (int i = 0; i < qH.GetLength(0); ++i)
                    for (int j = 0; j < qH.GetLength(1); ++j)
                        qWork[i + subSize, j + subSize] = qH[i, j];

                // The order matters: Q accumulates reflectors on the right, while R receives each
                // new reflector on the left.
                qT = MatProduct(qT, qWork);
                rWork = MatProduct(qWork, rWork);
            }

            // Turn the non-standardized results into a standardized format
            // where the R diagonal is all +ve values
            // Only if the value at the [i,i] is negative will a -1 appear in 
            // the unit matrix
            // It is equivalent to multiplying R * 1,  and Q * 1
            if (standardize)
            {
                // S is diagonal with entries ±1 and is its own inverse, so (Q·S)·(S·R) still
                // equals Q·R.
                double[,] sMat = new double[rows, rows];
                for (int i = 0; i < rows; i++)
                {
                    if (rWork[i, i] < 0)
                        sMat[i, i] = -1f;
                    else
                        sMat[i, i] = 1f;
                }

                qT = MatProduct(qT, sMat);
                rWork = MatProduct(sMat, rWork);
            }
            q = qT;
            r = rWork;
        }

        public static double[,] MatIdentity(int n)
        {
            double[,] I = new double[n, n];
            for (int i = 0; i < n; ++i)
                I[i, i] = 1;
            return I;
        }

        public static double[,] MatCopy(double[,] m)
        {
            int nRows = m.GetLength(0);
            int nCols = m.GetLength(1);
            double[,] result = new double[nRows, nCols];
            for (int i = 0; i < nRows; ++i)
                for (int j = 0; j < nCols; ++j)
                    result[i, j] = m[i, j];
            return result;
        }

        public static double[,] MatProduct(double[,] matA, double[,] matB)
        {
            int nRows1 = matA.GetLength(0);
            int nCols1 = matA.GetLength(1);

            int nRows2 = matB.GetLength(0);
            int nCols2 = matB.GetLength(1);
            // Requires the column count of A to equal the row count of B; the result is rows(A) ×
            // cols(B).
            if (nCols1 != nRows2)
                throw new Exception("Non-conformable matrices");

            double[,] result = new double[nRows1, nCols2];
            for (int i = 0; i < nRows1; ++i)
                for (int j = 0; j < nCols2; ++j)
                    for (int k = 0; k < nCols1; ++k)
                        result[i, j] += matA[i, k] * matB[k, j];
            return result;
        }

        /// <summary>
        /// Checks only entries strictly below the diagonal against the tolerance.
        /// </summary>
        public static bool MatIsUpperTri(double[,] mat, double tol)
        {
            int rows = mat.GetLength(0);
            for (int i = 0; i < rows; ++i)
                for (int j = 0; j < i; ++j)
                    if (Math.Abs(mat[i, j]) > tol)
                        return false;
            return true;
        }

        public static double[,] MatAdd(double[,] a, double[,] b)
        {
            if (a.GetLength(0) != b.GetLength(0) || a.GetLength(1) != b.GetLength(1))
                throw new ArgumentException("a and b not the same dimensions");

            int nRows = a.GetLength(0);
            int nCols = a.GetLength(1);
            double[,] result = new double[nRows, nCols];
            for (int i = 0; i < nRows; ++i)
            {
                for (int j = 0; j < nCols; ++j)
                {
                    result[i, j] = a[i, j] + b[i, j];
                }
            }
            return result;
        }

        public static double[,] MatScale(double[,] a, double scale)
        {
            int nRows = a.GetLength(0);
            int nCols = a.GetLength(1);
            double[,] result = new double[nRows, nCols];
            for (int i = 0; i < nRows; ++i)
            {
                for (int j = 0; j < nCols; ++j)
                {
                    result[i, j] = scale * a[i, j];
                }
            }
            return result;
        }

        public static double VecDot(double[] v1, double[] v2)
        {
            double sum = 0;
            // Uses v1's length, so v2 must be at least as long.
            int length = v1.Length;
            for (int i = 0; i < length; ++i)
                sum += v1[i] * v2[i];
            return sum;
        }

        public static double VecNorm(double[] vec)
        {
            int size = vec.Length;
            double sum = 0.0;
            for (int i = 0; i < size; ++i) sum += vec[i] * vec[i];
            return Math.Sqrt(sum);
        }

        /// <summary>
        /// Fills row by row, reading nRows·nCols entries from vec in order.
        /// </summary>
        public static double[,] VecToMat(double[] vec, int nRows, int nCols)
        {
            double[,] result = new double[nRows, nCols];
            int k = 0;
            for (int i = 0; i < nRows; ++i)
                for (int j = 0; j < nCols; ++j)
                    result[i, j] = vec[k++];
            return result;
        }

        public static void VecShow(double[] vec, int dec, int wid)
        {
            for (int i = 0; i < vec.Length; ++i)
            {
                double x = vec[i];
                // Magnitudes below 1e-8 print as zero, so there is no "-0.000".
                if (Math.Abs(x) < 1.0E-8) x = 0.0;
                Console.Write((x.ToString("F" + dec)).PadLeft(wid));
            }
            Console.WriteLine("");
        }
    }
} // ns
