using System;

namespace Calnoza.Utils {
    /// <summary>
    /// Curve fitter Class.
    /// </summary>
    public class CurveFit {
        /// <summary>
        /// Function interface 
        /// </summary>
        public delegate double FunctionOfX(double x, double[] Param);
        /// <summary>
        /// The FunctionFit Method finds the least squares fit of a function to a set of points (x,y).
        /// It uses the Levenberg-Marquardt method.
        /// </summary>
        /// <param name="functn">An instance of a delegate pointing to the
        /// nonlinear function f(x) to fit to the data.
        /// It must take two parameters: Function(double x, double[] Param)</param>
        /// <param name="x">The x-values of the data to be fit to;
        /// an array of type <see cref="T:System.Double"/>.</param>
        /// <param name="y">The y-values of the data to be fit to; an array of
        /// type <see cref="T:System.Double"/>.</param>
        /// <param name="param">The M coefficients [a1...aM] of the function, given x,
        /// p is calculated to minimize sum (y[i] - f(x[i]))^2 summed
        /// from 1 to N; an array of type <see cref="T:System.Double"/>.</param>
        /// <param name="delta">The approximate change in the a's as the result of the initial guesses made in
        /// the calculation of the Chi-squared matrix (RMat) which is the sum of the
        /// partial derivatives with respect to each of the N experimental points, of the coefficients
        /// of the Marquart Chi**2 minimizing equation; an
        /// array of type <see cref="T:System.Double"/>.</param>
        public static void FunctionFit(FunctionOfX functn, double[] x, double[] y, ref double[] param, double[] delta) {
            // The instance works directly on the caller's param array, so the copy-back below
            // rewrites the same values.
            CurveFit fit = new CurveFit(functn, x, y, param, delta);
            fit.FunctionFit();
            for (int i = 0; i < fit._param.Length; i++) {
                param[i] = fit._param[i];
            }
        }

        private FunctionOfX _Function; //function to fit
        private double[] _x; //x-term of function
        private double[] _y; //y-term of function
        private double[] _delta; //initial increments of PvalData
        private double[] _param; //coefficient values array
        private double flambda = 0.01; //init lambda
        private double chisq = 1;
        private double chisq1;

        private CurveFit(FunctionOfX functn, double[] x, double[] y, double[] param, double[] delta) {
            _Function = functn;
            _x = x;
            _y = y;
            _delta = delta;
            _param = param;
        }

        private void FunctionFit() {
            // Iteration stops once chi-squared changes by no more than 0.1 percent between steps,
            // or after 100 rounds.
            double ax = 0.1; // % tolerance in percent
            flambda = 0.01; // lambda
            chisq = 1;
            // With chisq1 = 0 and chisq = 1 the first test gives |1 - 0| * 100 = 100 > 0.1, so at
            // least one Iterate runs.
            chisq1 = 0; //ensure enters loop
            const int maxptnrounds = 100; //max number iterations
            for (int nptnround = 0; (Math.Abs(1 - chisq1 / chisq) * 100 > ax) && (nptnround < maxptnrounds); nptnround++) {
                Iterate();
            }
        }
        /// <summary>
        /// Returns the <see cref="T:System.Double"/> determinant of a matrix.
        /// </summary>
        /// <param name="Mat">A <see cref="T:System.Double[,]"/> two-dimensional array.</param>
        /// <returns>A<see cref="T:System.Double"/> determinant.</returns>
        public static double Det(double[,] Mat) {
            double[,] MatCopy;
            int UpperBound1, UpperBound2;

            try {
                MatCopy = (double[,])Mat.Clone();
                UpperBound1 = Mat.GetUpperBound(0);
                UpperBound2 = Mat.GetUpperBound(1);
            } catch {
                throw new Exception("is null");
            }

            if (UpperBound1 != UpperBound2) {
                throw new Exception("Not square");
            }

            int i, j, k;
            // N is the last index, not the size: a 3x3 matrix gives N = 2.
            int N = UpperBound1;
            double det = 1;
            double swapValue, factor;

            for (k = 0; k <= N; k++) {
                // On a zero pivot, the row is searched for a nonzero entry in a later column, that
                // column is swapped in, and the sign is flipped.
                if (MatCopy[k, k] == 0) {
                    j = k;
                    while ((j < N) && (MatCopy[k, j] == 0)) {
                        j = j + 1;
                    }
                    // If no later column in this row is nonzero, the matrix is singular and the
                    // determinant is 0.
                    if (MatCopy[k, j] == 0) {
                        return 0;
                    }

                    for (i = k; i <= N; i++) {
                        swapValue = MatCopy[i, j];
                        MatCopy[i, j] = MatCopy[i, k];
                        MatCopy[i, k] = swapValue;
                    }
                    det = -det;
                }
                factor = MatCopy[k, k];
                det = det * factor;
                if (k < N) {
                    for (i = k + 1; i <= N; i++) {
                        for (j = k + 1; j <= N; j++) {
                            // Elimination below the pivot leaves an upper triangle, whose diagonal
                            // product, gathered in det, is the determinant.
                            MatCopy[i, j] = MatCopy[i, j] - MatCopy[i, k] * (MatCopy[k, j] / factor);
                        }
                    }
                }
            }
            return det;
        }

        /// <summary>
        /// Multipliys two matricies  A * B = C.
        /// </summary>
        /// <param name="a">A <see cref="T:System.Double[,]"/> matrix to mutiply.</param>
        /// <param name="b">A <see cref="T:System.Double[,]"/> matrix to mutiply.</param>
        /// <returns>A <see cref="T:System.Double[,]"/> matrix product.</returns>
        public static double[,] MatrixMultiply(double[,] a, double[,] b) {
            // The inner size is not checked; b must have at least a.GetLength(1) rows or indexing
            // throws.
            double[,] c = new double[a.GetLength(0), b.GetLength(1)];

            for (int i = 0; i < a.GetLength(0); ++i) {
                for (int k = 0; k < c.GetLength(1); ++k) {
                    c[i, k] = 0;
                    for (int j = 0; j < a.GetLength(1); ++j) {
                        c[i, k] += a[i, j] * b[j, k];
                    }
                }
            }

            return c;
        }

        /// <summary>
        /// Inverts a square <see cref="T:System.Double[,]"/> matrix.
        /// </summary>
        /// <param name="Mat">The input <see cref="T:System.Double[,]"/> square matrix.</param>
        /// <returns>>The output <see cref="T:System.Double[,]"/> matrix of the same size as the input.</returns>
        public static double[,] MatrixInvert(double[,] Mat, out double determinant) {
            double[,] A;
            int UpperBound1, UpperBound2;

            try {
                UpperBound1 = Mat.GetUpperBound(0);
                UpperBound2 = Mat.GetUpperBound(1);
                A = (double[,])Mat.Clone();
            } catch {
                throw new Exception("Mat null");
            }

            if (UpperBound1 != UpperBound2) {
                throw new Exception("not square");
            }

            // Exact zero alone is rejected; nearly singular matrices pass on to the elimination
            // below.
            determinant = Det(Mat);
            if (determinant == 0) {
                throw new Exception("determinant zero");
            }


            int I, J, K;
            int N = UpperBound1;
            int M = UpperBound2;
            double[,] invrs = new double[N + 1, N + 1];
            for (K = 0; K <= N; K++) {
                for (J = 0; J <= N; J++) {
                    invrs[J, K] = 0;
                }
                invrs[K, K] = 1;
            }

            //==========================================================================
            //   Invert matrix
            //==========================================================================

            for (K = 0; K <= N; K++) {

                // A near-zero pivot is patched by adding a later column with a usable entry to
                // column K in both A and the result.
                if (Math.Abs(A[K, K]) < 1e-10) { // This is a kluge!
                    for (I = K + 1; I <= N; I++) {
                        if ((I != K) && (Math.Abs(A[K, I]) > 1.0e-10)) {
                            for (J = 0; J <= N; J++) {
                                A[J, K] = A[J, K] + A[J, I];
                                invrs[J, K] = invrs[J, K] + invrs[J, I];
                            }
                            break;
                        }
                    }
                    // This is a continuation of the kluge!
                }
                // Scale the pivot column to 1, then clear column K from every other column,
                // applying the same operations to invrs.
                double pivotInverse = 1 / A[K, K];
                for (J = 0; J <= N; J++) {
                    A[J, K] = pivotInverse * A[J, K];
                    invrs[J, K] = pivotInverse * invrs[J, K];
                }
                for (I = 0; I <= N; I++) {
                    if (I != K) {
                        double dmm = A[K, I];
                        for (J = 0; J <= N; J++) {
                            A[J, I] = A[J, I] - dmm * A[J, K];
                            invrs[J, I] = invrs[J, I] - dmm * invrs[J, K];
                        }
                    }
                }
            }
            return invrs;
        }

        /// <summary>
        /// Functions derivative - internal method.
        /// </summary>
        /// <param name="xval">A x value.</param>
        /// <returns>A value.</returns>
        private double[] fderiv(double xval) {
            double[] res = new double[_param.Length];
            for (int i = 0; i < _param.Length; i++) {
                double tmpres;
                double tmpparam = _param[i];
                double tmpdelta = _delta[i];
                _param[i] = tmpparam + tmpdelta;
                tmpres = _Function(xval, _param);
                _param[i] = tmpparam - tmpdelta;
                // Central difference: (f(p+d) - f(p-d)) / 2d per parameter; a zero delta divides
                // by zero.
                res[i] = (tmpres - _Function(xval, _param)) / (2 * tmpdelta);
                // The parameter is restored so later derivatives and callers see the unchanged
                // value.
                _param[i] = tmpparam;
            }
            return res;
        }

        /// <summary>
        /// Functions chisq - internal method.
        /// </summary>
        /// <param name="param">A param.</param>
        /// <returns>A value.</returns>		
        private double fchisq(double[] param) {
            double resid, sum = 0;
            for (int i = 0; i < _x.Length; i++) {
                resid = _y[i] - _Function(_x[i], param);
                sum = sum + resid * resid;
            }
            // Divides by degrees of freedom; with no more points than parameters the denominator
            // is zero or negative.
            return sum / (_x.Length - param.Length);
        }

        /// <summary>
        /// Functions Iterate - internal method.
        /// Performs one iteration.
        /// </summary>
        private void Iterate() {
            // Calculate beta & alpha matricies - ALPHA(J,K), BETA(J), CHISQ
            double determ;
            // Alpha accumulates J^T J (the curvature matrix) and beta accumulates J^T times the
            // residuals, J holding the partial derivatives.
            double[,] alpha = new double[_param.Length, _param.Length];
            double[,] BC = new double[_param.Length, _param.Length];
            double[] beta = new double[_param.Length];
            double[] pfit = new double[_param.Length];

            for (int i = 0; i < _param.Length; i++) {
                beta[i] = 0;
                for (int k = 0; k <= i; k++) {
                    alpha[i, k] = 0;
                }
            }

            for (int i = 0; i < _x.Length; i++) {
                double[] fd;
                double ymfit;
                fd = fderiv(_x[i]);
                ymfit = _y[i] - _Function(_x[i], _param);
                for (int k = 0; k < _param.Length; k++) {
                    beta[k] = beta[k] + ymfit * fd[k];
                    for (int j = 0; j <= k; j++) {
                        alpha[k, j] = alpha[k, j] + fd[k] * fd[j];
                    }
                }
            }

            // Only the lower triangle was summed; mirror it to make alpha symmetric.
            for (int k = 0; k < _param.Length; k++) {
                for (int j = 0; j <= k; j++) {
                    alpha[j, k] = alpha[k, j];
                }
            }

            chisq = fchisq(_param);
            chisq1 = chisq;

            // invert modified curvature matrix to find new parameters 
            while (chisq1 <= chisq) {
                for (int j = 0; j < _param.Length; j++) {
                    for (int k = 0; k < _param.Length; k++) {
                        // Scaling by the diagonal gives unit diagonals, so 1 + lambda below adds
                        // damping relative to each parameter's curvature.
                        BC[j, k] = alpha[j, k] / Math.Sqrt(alpha[j, j] * alpha[k, k]);
                    }
                    BC[j, j] = 1 + flambda;
                }

                BC = MatrixInvert(BC, out determ);
                //Determinant of BC
                if (Math.Abs(determ) < 0.00001) {
                    throw new Exception("Singular matrix");
                }

                for (int j = 0; j < _param.Length; j++) {
                    pfit[j] = _param[j];
                    for (int k = 0; k < _param.Length; k++) {
                        // Undo the diagonal scaling to turn the solved step back into parameter
                        // units.
                        pfit[j] += beta[k] * BC[j, k] / Math.Sqrt(alpha[j, j] * alpha[k, k]);
                    }
                }

                chisq = fchisq(pfit);
                flambda *= 10;
                if (chisq == chisq1) {
                    break;
                }
            }

            for (int j = 0; j < _param.Length; j++) {
                _param[j] = pfit[j];
            }

            // The loop raised lambda once more after the accepted step; divide back so the next
            // iteration starts with less damping.
            flambda /= 10;
        }
    }
}
