/*
 * Fits the three Swebrec parameters by bounded nonlinear least squares with Math.NET's
 * trust-region Newton-CG minimizer. PassingPercent evaluates the curve for all sizes, and
 * Derivatives supplies its Jacobian. The parameter vector is ordered (exponent, median size,
 * maximum size), and Solve reorders it on return. The starting point and bounds come from the
 * data: a median read off the linearly interpolated curve, and the largest bin size.
 */
using System;
using MathNet.Numerics.Interpolation;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.Optimization;
using MathNet.Numerics.Optimization.TrustRegion;
using System.Linq;

namespace Galmevo.Fragmentation.Fitting.Swebrec
{
    static class SwebrecMethod
    {
        
        public static (double MaximumFragmentSize, double MedianFragmentSize, double UndulationParameter) Solve(double[] binSizes, double[] cumulativePercents)
        {
            var x = Vector<double>.Build.DenseOfArray(binSizes);
            var y = Vector<double>.Build.DenseOfArray(cumulativePercents);

            IObjectiveModel objectiveFunction = ObjectiveFunction.NonlinearModel(PassingPercent, Derivatives, x, y);
            
            // Prepending (0, 0) lets percents below the first bin interpolate from the origin;
            // InterpolateSorted expects the percents in ascending order. Example: percents 0.3 and
            // 0.7 at sizes 10 and 30 give a median of 20.
            var d50 = LinearSpline.InterpolateSorted(new[] { 0.0 }.Concat(cumulativePercents).ToArray(), new[] { 0.0 }.Concat(binSizes).ToArray()).Interpolate(0.5);
            var maximumBinSize = binSizes.Last();

            var initialGuess = new[] { 10.0, d50, maximumBinSize * 2.5 };
            // The maximum size is kept just above the largest bin, so ln(xmax/x) stays positive
            // for every bin. The median is held within a factor of two of the interpolated one.
            var lowerBound = new[] { 0.0, d50 / 2, maximumBinSize + 0.0001 };
            var upperBound = new[] { 20.0, d50 * 2, maximumBinSize * 5 };
            
            var solverFunction = new TrustRegionNewtonCGMinimizer(1e-8, 1e-8, 1e-8, 1e-8, 100);
           
            var beta = solverFunction.FindMinimum(objectiveFunction, initialGuess, lowerBound, upperBound).ModelInfoAtMinimum.Point;
                      
            return (beta[2], beta[1], beta[0]);
        }

        private static Vector<double> PassingPercent(Vector<double> beta, Vector<double> x)
        {
            var beta1 = beta[0];
            var beta2 = beta[1];
            var beta3 = beta[2];

            var t1 = (beta3 / x).PointwiseLog();
            var t2 = Math.Log(beta3 / beta2);

            return 1 / (1 + (t1 / t2).PointwisePower(beta1));
        }

        private static Matrix<double> Derivatives(Vector<double> beta, Vector<double> x)
        {
            // This method is the first derivative of the passing percent 
            var beta1 = beta[0];
            var beta2 = beta[1];
            var beta3 = beta[2];

            var m = Matrix<double>.Build.Dense(x.Count, 3);

            for (var i = 0; i < x.Count; i++)
            {
                var t1 = Math.Log(beta3 / x[i]);
                var t2 = Math.Log(beta3 / beta2);
                var t3 = Math.Log(x[i] / beta2);
                var t4 = -Math.Pow(Math.Pow(t1 / t2, beta1) + 1, -2);
                
                m[i, 0] = Math.Pow(t1 / t2, beta1) * Math.Log(t1 / t2) * t4;
                m[i, 1] = Math.Pow(t1, beta1) * t4 * beta1 / beta2 / Math.Pow(t2, beta1 + 1);
                m[i, 2] = Math.Pow(t1, beta1 - 1) * t3 * t4 * beta1 / beta3 / Math.Pow(t2, beta1 + 1);
            }

            return m;
        } 
    }
}
