/*
 * Refines a Rosin-Rammler fit by Gauss-Newton least squares on the untransformed percents. The
 * public Solve packs the inputs into vectors, runs the private iteration from a starting guess for
 * (characteristic size, uniformity index), and turns any exception into SolveResult.Failure. That
 * includes the one thrown after 100 steps without convergence. Each step builds residuals and a
 * Jacobian from the per-point helpers, solves the normal equations and keeps the best parameters
 * seen.
 */
using System;
using MathNet.Numerics.LinearAlgebra;
using Galmevo.Fragmentation.Fitting.Common;

namespace Galmevo.Fragmentation.Fitting.RosinRammler.Ols
{
    static class GaussNewtonMethod
    {
        public static SolveResult Solve(double[] binSizes, double[] cumulativePercents, double initialCharacteristicSize, double initialUniformityIndex, double tolerance = 0.00000001)
        {
            var bInit = Vector<double>.Build.DenseOfArray(new[] { initialCharacteristicSize, initialUniformityIndex });
            // Sizes become a one-column matrix, so each row is the single input of one data point.
            var x = Vector<double>.Build.DenseOfArray(binSizes).ToColumnMatrix();

            // This vector holds the percent passing values associated with binSizes.
            var y = Vector<double>.Build.DenseOfArray(cumulativePercents); 

            try
            {
                var (characteristicSize, uniformityIndex) = Solve(bInit, x, y, tolerance, 100);
                return new SolveResult(characteristicSize, uniformityIndex, FitStatus.Success);
            }
            catch (Exception)
            {
                return SolveResult.Failure;
            }
        }

        private static (double, double) Solve(Vector<double> bInit, Matrix<double> x, Vector<double> y, double tolerance, int maxIter)
        {
            Vector<double> b = bInit.Clone(), bBest = bInit.Clone();

            var residuals = CalculateResiduals(b, x, y);
            var sumOfSquaredError = residuals.PointwisePower(2).Sum();

            for (var i = 0; i < maxIter; i++)
            {
                var jacobian = CalculateJacobian(b, x, y);
                // Normal-equation step (JᵀJ)⁻¹Jᵀr, with J holding the residual derivatives from
                // CalculatePartialDifferentialEquation.
                var diff = (jacobian.Transpose() * jacobian).Inverse() * jacobian.Transpose() * residuals;

                b -= diff;
                residuals = CalculateResiduals(b, x, y);
                var oldSumOfSquaredError = sumOfSquaredError;
                sumOfSquaredError = residuals.PointwisePower(2).Sum();

                // bBest changes only when the error drops, so a step that worsens the fit is not
                // returned.
                if (oldSumOfSquaredError > sumOfSquaredError)
                    bBest = b.Clone();

                // Stops once the error shrinks by less than a factor of 1 + tolerance, including
                // when it grows. For example, old 1.0 and new 0.99999999995 give a ratio below 1 +
                // 1e-8. A zero error gives an infinite or NaN ratio, which never passes this test.
                if(oldSumOfSquaredError / sumOfSquaredError < (1 + tolerance))
                    return (bBest[0], bBest[1]);
            }
            throw new Exception($"Failed to converage on solution afer {maxIter} iterations");
        }

        private static double CalculateResidual(Vector<double> b, Vector<double> x, double y)
        {
            // Equation 10f of Towards better d50 estimations
            var p = 1 - Math.Exp(-Math.Pow(x[0] / b[0], b[1]));
            return y - p;
        }

        private static (double, double) CalculatePartialDifferentialEquation(Vector<double> b, Vector<double> x, double y)
        {
            // These are derivatives of the residual y - p with respect to characteristic size and
            // index, each the negative of the model's derivative. That sign is why Solve subtracts
            // the step.
            var partialDifferentialB_a = b[1] * Math.Pow(x[0], b[1]) * Math.Exp(-Math.Pow(x[0] / b[0], b[1])) /
                                          Math.Pow(b[0], b[1] + 1);
            var partialDifferentialB_b = -Math.Exp(-Math.Pow(x[0] / b[0], b[1])) * Math.Pow(x[0] / b[0], b[1]) *
                                          Math.Log(x[0] / b[0]);

            return (partialDifferentialB_a, partialDifferentialB_b);
        }

        private static Matrix<double> CalculateJacobian(Vector<double> b, Matrix<double> x, Vector<double> y)
        {
            var jacobian = Matrix<double>.Build.Dense(y.Count, 2);
            for(var row = 0; row < jacobian.RowCount; row++)
            {
                var (partialDifferentialB_a, partialDifferentialB_b) = CalculatePartialDifferentialEquation(b, x.Row(row), y[row]);
                jacobian.SetRow(row, new[]{ partialDifferentialB_a, partialDifferentialB_b });
            }

            return jacobian;
        }

        private static Vector<double> CalculateResiduals(Vector<double> b, Matrix<double> x, Vector<double> y)
        {
            // SameAs gives a vector of y's length to fill with residuals.
            var residuals = Vector<double>.Build.SameAs(y);
            for (var i = 0; i < residuals.Count; i++)
                residuals[i] = CalculateResidual(b, x.Row(i), y[i]);

            return residuals;
        }
    }
}
