using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmevo.EVLibrary.Classes
{
    /// <summary>A least squares regression in 2D
    /// </summary>
    public class OrthogonalLinearRegression2D
    {
        public static bool USE_QR_DECOMPOSITION = false;

        /// <summary>Get the best fit plane for the data
        /// </summary>
        public static void Solve(List<T3DVector> data, out T3DVector normal, out T3DVector centroid)
        {
            if (data.Count == 0)
                throw new Exception(Properties.strResources.stGeomAlgorInsufficientPoints);
            else if (data.Count < 3)
            {
                normal = new T3DVector();
                centroid = new T3DVector();
                return;
            }
            
            // This assumes that the points are in a planar surface
            centroid = new T3DVector();
            foreach (T3DVector pt in data)
                centroid.AddVector(pt);
            // Only X and Y are used below, so the fit is in plan view and Z plays no part in the
            // direction.
            centroid.Scale(1f / (double)data.Count);

            // Create the data matrix with the offset removed
            double[,] dataMat = new double[2, data.Count];
            for (int i = 0; i < data.Count; i++)
            {
                T3DVector point = data[i];
                dataMat[0, i] = point.X - centroid.X;
                dataMat[1, i] = point.Y - centroid.Y;
            }

            // Covariance matrix
            double[,] m = new double[2, 2];
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    double d = 0;
                    for (int k = 0; k < data.Count; k++)
                        d += dataMat[i, k] * dataMat[j, k];
                    m[i, j] = d;
                }
            }

            if (USE_QR_DECOMPOSITION) // Was used for troubleshooting performance
            {
                double[] vals = QRDecomposition.Eigenvalues(m);
                // The larger eigenvalue gives the direction of greatest spread, which is the
                // fitted line direction in XY.
                normal = (vals[0] > vals[1]) ? QRDecomposition.GetEigenVector(QRDecomposition.GetDelta(m, vals[0])) :
                                         QRDecomposition.GetEigenVector(QRDecomposition.GetDelta(m, vals[1]));
            }
            else // The original c# conversion of a fortran JACOBI iteration program
            {
                double[] eigenValues;
                double[,] eigenVectors;
                int eigenNRot;

                EigenJacobiProgram.Eigen_Jacobi(m, out eigenValues, out eigenVectors, 45, out eigenNRot);

                // Jacobi does not sort its results; the column for the smaller eigenvalue is
                // picked, which is across the spread of the points.
                normal = (eigenValues[0] < eigenValues[1]) ? (new T3DVector(eigenVectors[0, 0], eigenVectors[1, 0], 0f)) :
                                     (new T3DVector(eigenVectors[0, 1], eigenVectors[1, 1], 0f));
            }
        }
    }
}
