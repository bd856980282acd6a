using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Calnoza.Utils
{
    /// <summary>
    /// A generic base matrix class.
    /// This is generic because
    /// sometimes we need to use doubles, othertimes longs.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class BaseMatrix<T>
    {
        /// <summary>
        /// Storage is a dense row-major array sized once in the constructor; the dimensions never
        /// change afterwards.
        /// </summary>
        protected int _Nrows;
        protected int _Ncols;
        protected T[,] _M;

        public int NumRows { get { return _Nrows; } }
        public int NumColumns { get { return _Ncols; } }

        /// <summary>
        /// Negative sizes make the array allocation throw; zero sizes give an empty matrix that
        /// every loop here skips.
        /// </summary>
        public BaseMatrix(int nrows, int ncols)
        {
            _Nrows = nrows;
            _Ncols = ncols;
            _M = new T[nrows, ncols];
        }

        /// <summary>
        /// Gets or sets the element at a specified row and column index.
        /// </summary>
        /// <param name="row">index of row</param>
        /// <param name="column">index of column</param>
        /// <returns></returns>
        public T this[int row, int column]
        {
            // Indices are zero based and are not range checked here beyond what the array itself
            // enforces.
            get { return _M[row, column]; }
            set { _M[row, column] = value; }
        }

        #region Row Column methods

        /// <summary>
        /// Get array copy of row indexed by rowIndex.
        /// Will return a T[] the numcols long.
        /// </summary>
        /// <param name="rowIndex">index of row</param>
        /// <returns></returns>
        public T[] GetRow(int rowIndex)
        {
            // Returns a fresh array, so changing it does not alter the matrix.
            T[] row = new T[_Ncols];
            for (int i = 0; i < _Ncols; i++)
            {
                row[i] = _M[rowIndex, i];
            }
            return row;
        }

        public void SetRow(int rowIndex, T[] value)
        {
            // The whole row is replaced, and the value array must be exactly one row long.
            if (value.Length != _Ncols)
                throw new InvalidOperationException("Row array length doesnt match matrix size");
            for (int i = 0; i < value.Length; i++)
            {
                _M[rowIndex, i] = value[i];
            }
        }

        /// <summary>
        /// Get array copy of column indexed by columnIndex.
        /// Will return T[] the numrows long.
        /// </summary>
        /// <param name="columnIndex">colummn index zero based </param>
        /// <returns></returns>
        public T[] GetColumn(int columnIndex)
        {
            T[] column = new T[_Nrows];
            for (int i = 0; i < _Nrows; i++)
            {
                column[i] = _M[i, columnIndex];
            }
            return column;
        }

        public void SetColumn(int columnIndex, T[] value)
        {
            if (value.Length != _Nrows)
                throw new InvalidOperationException("Column array length doesnt match matrix size");
            for (int i = 0; i < value.Length; i++)
            {
                _M[i, columnIndex] = value[i];
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Swap rows and columns.
        /// </summary>
        /// <returns></returns>
        public BaseMatrix<T> Transpose()
        {
            // Builds a new BaseMatrix of swapped dimensions, so a MatrixOfDouble caller gets the
            // base type back rather than a MatrixOfDouble.
            BaseMatrix<T> ans = new BaseMatrix<T>(_Ncols, _Nrows);
            for (int i = 0; i < _Nrows; i++)
            {
                for (int j = 0; j < _Ncols; j++)
                {
                    ans[j, i] = _M[i, j];
                }
            }
            return ans;
        }
        public override bool Equals(object obj)
        {
            // Equality is by reference only; two matrices with equal contents still compare
            // unequal.
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Test for square matrix.
        /// </summary>
        /// <returns></returns>
        public bool IsSquareMatrix()
        {
            return (_Ncols == _Nrows);
        }
        #endregion
    }
    /// <summary>
    /// A concrete implementation of BaseMatrix for doubles.  Used to
    /// solve the equations.
    /// </summary>
    public class MatrixOfDouble : BaseMatrix<double>
    {
        /// <summary>
        /// L, U and the row permutation are built lazily on first use and cached. Writing elements
        /// afterwards is detected against a copy taken when they were built, and they are rebuilt.
        /// </summary>
        MatrixOfDouble _L;
        MatrixOfDouble _U;
        int[] _Pi;
        double[,] _LUSource;  //copy of elements the factors were built from
        /// <summary>
        /// Starts at 1 and flips sign on every real row swap in MakeLU. After three swaps it is -1.
        /// </summary>
        double _DetOfP = 1;  //determinat of permutation matrix
        /// <summary>
        /// For debugging only - return matrix as a string.
        /// </summary>
        public string asString
        {
            get { return GetString(); }
            set { SetString(value); }
        }

        /// <summary>
        /// Calles base constructor. 
        /// </summary>
        /// <param name="nrows"></param>
        /// <param name="ncols"></param>
        public MatrixOfDouble(int nrows, int ncols)
            : base(nrows, ncols)
        { }
        /// <summary>
        /// Test for lower triangle matrix.
        /// </summary>
        /// <returns></returns>
        public bool IsLowerTriangle()
        {
            if (!IsSquareMatrix())
                return false;
            for (int j = 0; j < _Ncols; j++)
            {
                // Despite the name, this checks that everything above the diagonal is zero, i.e. a
                // lower-triangular shape.
                for (int i = j + 1; i < _Ncols; i++)
                {
                    if (_M[j, i] != 0)
                        return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Test for upper triangle matrix.
        /// </summary>
        /// <returns></returns>
        public bool IsUpperTriangle()
        {
            if (!IsSquareMatrix())
                return false;
            for (int i = 0; i < _Nrows; i++)
            {
                for (int j = 0; j < i; j++)
                {
                    if (_M[i, j] != 0)
                        return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Test for diagonal matrix.
        /// </summary>
        /// <returns></returns>
        public bool IsDiagonalMatrix()
        {
            if (!IsSquareMatrix())
                return false;
            for (int i = 0; i < _Nrows; i++)
            {
                for (int j = 0; j < _Ncols; j++)
                {
                    if (i != j)
                    {
                        if (_M[i, j] != 0)
                            return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Test for identity matrix.
        /// </summary>
        /// <returns></returns>
        public bool IsIdentityMatrix()
        {
            if (!IsSquareMatrix())
                return false;
            for (int i = 0; i < _Nrows; i++)
            {
                for (int j = 0; j < _Ncols; j++)
                {
                    double v = 0;
                    if (i == j)
                        v = 1;
                    // Uses exact floating point comparison, so 0.9999999 on the diagonal fails.
                    if (_M[i, j] != v)
                        return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Test for same on Transpose.
        /// </summary>
        /// <returns></returns>
        public bool IsSymetricMatrix()
        {
            if (!IsSquareMatrix())
                return false;
            // Only the strictly lower half is visited; each pair is compared once against its
            // mirror.
            for (int i = 0; i < _Nrows; i++)
                for (int j = 0; j < i; j++)
                    if (_M[i, j] != _M[j, i])
                        return false;
            return true;
        }
        /// <summary>
        /// Test if in zero matrix.
        /// </summary>
        /// <returns></returns>
        public bool IsZeroMatrix()
        {
            // A non-square matrix can pass this test.
            for (int i = 0; i < _Nrows; i++)
                for (int j = 0; j < _Ncols; j++)
                    if (_M[i, j] != 0)
                        return false;
            return true;
        }

        /// <summary>
        /// Make a duplicate matrix.
        /// </summary>
        /// <returns></returns>
        public MatrixOfDouble Duplicate()
        {
            // An element copy that does not carry the cached LU factors over.
            MatrixOfDouble ans = new MatrixOfDouble(this._Nrows, this._Ncols); ;
            for (int i = 0; i < _Nrows; i++)
                for (int j = 0; j < _Ncols; j++)
                    ans[i, j] = _M[i, j];
            return ans;
        }
        /// <summary>
        /// Uses LU decomposition and solves Ax=b.
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public double[] SolveWith(double[] v)
        {
            if (_Nrows != _Ncols)
                throw new InvalidOperationException("The matrix is not square!");
            if (_Nrows != v.Length)
                throw new InvalidOperationException("Wrong number of results in solution vector!");
            if (!FactorsCurrent())
                MakeLU();
            double[] b = new double[_Nrows];
            // Reorders the right-hand side by the row permutation from MakeLU so it matches the
            // swapped rows of L and U.
            for (int i = 0; i < _Nrows; i++)
                b[i] = v[_Pi[i]];
            // Solves Lz = Pb, then Ux = z.
            double[] z = SubsForth(_L, b);
            double[] x = SubsBack(_U, z);
            return x;
        }
        /// <summary>
        /// Use LU decomp to calc A^-1.
        /// </summary>
        /// <returns></returns>
        public MatrixOfDouble Invert()
        {
            // Each column of the inverse is the solution for the matching identity column. For
            // 3x3, three solves reuse one factorisation.
            if (_L == null)
                MakeLU();
            MatrixOfDouble ans = new MatrixOfDouble(_Nrows, _Ncols);
            for (int i = 0; i < _Nrows; i++)
            {
                double[] vector = new double[_Nrows];
                vector[i] = 1;
                double[] x = SolveWith(vector);
                ans.SetColumn(i, x);
            }
            return ans;
        }
        /// <summary>
        /// Eval determinant | A | = |P| x |U|
        /// Take advantage of sparsity of L.
        /// </summary>
        /// <returns></returns>
        public double Determinant()
        {
            // MakeLU throws for a singular matrix, whose determinant is 0.
            if (!FactorsCurrent())
                try { MakeLU(); }
                catch (MatrixException) { return 0; }
            // The determinant is the permutation sign times the product of U's diagonal; L has a
            // unit diagonal, so it adds nothing.
            double ans = _DetOfP;
            for (int i = 0; i < _Nrows; i++)
                ans *= _U[i, i];
            return ans;
        }
        /// <summary>
        /// Test for two matricies being identical (within a tolerance).
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="tol"></param>
        /// <returns></returns>
        public bool AreSame(MatrixOfDouble a, MatrixOfDouble b, double tol)
        {
            // Compares the two arguments only; the instance it is called on plays no part.
            if (a._Nrows != b._Nrows || a._Ncols != b._Ncols)
                throw new InvalidOperationException("Matrix size mismatch");
            for (int x = 0; x < a._Nrows; x++)
                for (int y = 0; y < a._Ncols; y++)
                    if (Math.Abs(a[x, y] - b[x, y]) > tol)
                        return false;
            return true;
        }
        public override string ToString()
        {
            string s = "{";
            for (int rows = 0; rows < _Nrows; rows++)
            {
                s += "{";
                for (int cols = 0; cols < _Ncols; cols++)
                {
                    if (cols > 0)
                        s += ",";
                    s += _M[rows, cols].ToString();
                    // Shows at most seven columns and seven rows, then appends "..", to keep debug
                    // text short.
                    if (cols > 5)
                    {
                        s += "..";
                        break;
                    }

                }
                s += "} ";
                if (rows > 5)
                {
                    s += "..";
                    break;
                }
            }
            s += "}";
            return string.Format("MatrixOfDouble {0}x{1} {2}", _Nrows, _Ncols, s);
        }
        /// <summary>
        /// Return string representing matrix.
        /// </summary>
        /// <returns></returns>
        private string GetString()
        {
            StringBuilder sb = new StringBuilder();
            for (int rows = 0; rows < _Nrows; rows++)
            {
                if (rows > 0) sb.Append(",");
                sb.Append("[");
                for (int cols = 0; cols < _Ncols; cols++)
                {
                    if (cols > 0)
                        sb.Append(",");
                    // XmlConvert writes culture-invariant numbers, so the text parses the same
                    // under any locale.
                    sb.Append(XmlConvert.ToString(_M[rows, cols]));
                }
                sb.Append("]");
            }
            return sb.ToString();
        }

        /// <summary>
        /// SetString.
        /// </summary>
        /// <param name="s"></param>
        private void SetString(string s)
        {
            // Expects the GetString format "[a,b],[c,d]". Splitting on ']' gives one chunk per row
            // with a leading comma on all but the first.
            string[] words = s.Split(']');
            int c = 0;
            foreach (string wd1 in words)
            {
                if (c >= _Nrows)
                    break;
                string wd = wd1.Trim().Replace(" ", "");
                // An empty chunk still uses up a row, so blank rows leave that row's values
                // unchanged.
                if (wd.Length == 0)
                {
                    c++;
                    continue;
                }
                if (wd[0] == ',')
                {
                    wd = wd.Remove(0, 1);
                }
                if (wd[0] == '[')
                {
                    wd = wd.Remove(0, 1);
                }
                if (wd[wd.Length - 1] == ']')
                {
                    wd = wd.Remove(wd.Length - 1, 1);
                }
                string[] shingles = wd.Split(',');
                int cc = 0;
                foreach (string xx in shingles)
                {
                    // Extra rows or columns beyond the matrix size are ignored.
                    if (cc >= _Ncols)
                        break;
                    try
                    {
                        // Unparsable numbers are skipped silently; that element keeps its old
                        // value and the column counter still advances.
                        double t = XmlConvert.ToDouble(xx.Trim());
                        _M[c, cc] = t;
                    }
                    catch { }
                    cc++;
                }
                c++;
            }
        }

        #region Helper methods for LU decomposition
        private bool FactorsCurrent()
        {
            if (_LUSource == null)
                return false;
            for (int i = 0; i < _Nrows; i++)
                for (int j = 0; j < _Ncols; j++)
                    if (!_M[i, j].Equals(_LUSource[i, j]))
                        return false;
            return true;
        }
        /// <summary>
        /// Perform LU decomp on the matrix.
        /// Used by routines that solve Ax=b
        /// </summary>
        private void MakeLU()
        {
            // Partial pivoting Doolittle: L starts as identity, U as a copy, and the permutation
            // as 0..n-1.
            if (!IsSquareMatrix())
                throw new InvalidOperationException("The matrix is not square!");
            _LUSource = null;
            _DetOfP = 1;
            _L = IdentityMatrix(_Nrows, _Ncols);
            _U = this.Duplicate(); //just take a copy
            _Pi = new int[_Nrows];
            for (int i = 0; i < _Nrows; i++)
                _Pi[i] = i;
            // Check for singularity and do operations on U
            double max = 0;
            int maxi = 0;
            int maxid = 0;
            // Only the first n-1 columns are pivoted. A zero in the last diagonal of U is not
            // caught here and shows up later as division by zero or an infinite result.
            for (int z = 0; z < _Ncols - 1; z++)
            {
                max = 0;

                for (int j = z; j < _Nrows; j++)//all iterations after row z
                {
                    if (Math.Abs(_U[j, z]) > max)//test for coefficient that is largest
                    {
                        max = Math.Abs(_U[j, z]);
                        maxi = j;
                    }
                }
                // A column with all zeros from the pivot row down means no usable pivot, so the
                // matrix is singular.
                if (max == 0)
                    throw new MatrixException("The matrix is singular!");

                //swap entire rows of U and _Pi if maxi is not the same as i
                maxid = _Pi[z];
                _Pi[z] = _Pi[maxi];
                _Pi[maxi] = maxid;
               
                // Only the already computed multipliers left of the diagonal move with the row
                // swap; the unit diagonal stays in place.
                for (int q = 0; q < z; q++)
                {
                    //swap all prior rows of L
                    double dupl = _L[z, q];
                    _L[z, q] = _L[maxi, q];
                    _L[maxi, q] = dupl;
                    
                }
                // Counts only real swaps, so the determinant sign stays correct.
                if (z != maxi)
                    _DetOfP *= -1;
                for (int i = 0; i < _Ncols; i++)
                {
                    //swap entire rows of U where they are not the same
                    double dup = _U[z, i];
                    _U[z, i] = _U[maxi, i];
                    _U[maxi, i] = dup;

                }
                //only part of row z and column z of U is not destroyed by max method above

                //make L and subtract nec pivot rows
                for (int s = z + 1; s < _Nrows; s++)
                {
                    // Elimination multiplier. For a pivot of 2 and an entry below of 6, it is 3,
                    // and 3 times the pivot row is subtracted.
                    _L[s, z] = _U[s, z] / _U[z, z];
                    for (int t = z; t < _Ncols; t++)
                    {
                        _U[s, t] = _U[s, t] - _L[s, z] * _U[z, t];
                    }

                }

            }
            _LUSource = (double[,])_M.Clone();
        }
        #endregion

        #region operator overloads
        /// <summary>
        /// Addition.
        /// </summary>
        /// <param name="pMatrix1"></param>
        /// <param name="pMatrix2"></param>
        /// <returns></returns>
        public static MatrixOfDouble operator +(MatrixOfDouble pMatrix1, MatrixOfDouble pMatrix2)
        {
            if (pMatrix1._Nrows != pMatrix2._Nrows || pMatrix1._Ncols != pMatrix2._Ncols)
                throw new InvalidOperationException("Matrix size mismatch for add operator");

            MatrixOfDouble retMatrix = new MatrixOfDouble(pMatrix1._Nrows, pMatrix1._Ncols);
            for (int i = 0; i < pMatrix1._Nrows; i++)
            {
                for (int j = 0; j < pMatrix1._Ncols; j++)
                {
                    retMatrix[i, j] = pMatrix1[i, j] + pMatrix2[i, j];
                }
            }
            return retMatrix;
        }

        /// <summary>
        /// scalar multiplication
        /// </summary>
        /// <param name="scalarValue"></param>
        /// <param name="pMatrix"></param>
        /// <returns></returns>
        public static MatrixOfDouble operator *(double scalarValue, MatrixOfDouble pMatrix)
        {
            MatrixOfDouble retMatrix = new MatrixOfDouble(pMatrix._Nrows, pMatrix._Ncols);
            for (int i = 0; i < pMatrix._Nrows; i++)
            {
                for (int j = 0; j < pMatrix._Ncols; j++)
                {
                    retMatrix[i, j] = pMatrix[i, j] * scalarValue;
                }
            }
            return retMatrix;
        }

        /// <summary>
        /// Matrix substraction, sizes must be the same.
        /// </summary>
        /// <param name="pMatrix1"></param>
        /// <param name="pMatrix2"></param>
        /// <returns></returns>
        public static MatrixOfDouble operator -(MatrixOfDouble pMatrix1, MatrixOfDouble pMatrix2)
        {
            if (pMatrix1.NumRows != pMatrix2.NumRows || pMatrix1.NumColumns != pMatrix2.NumColumns)
                throw new InvalidOperationException("Matrix size mismatch for subtract operator");
            // Subtraction is done as adding the matrix scaled by -1, which allocates two temporary
            // matrices.
            return pMatrix1 + -1 * pMatrix2;
        }

        /// <summary>
        /// changes sign of all elements
        /// </summary>
        /// <param name="pMatrix"></param>
        /// <returns></returns>
        public static MatrixOfDouble operator -(MatrixOfDouble pMatrix)
        {
            return -1 * pMatrix;
        }

        /// <summary>
        /// matrix/matrix multiply.
        /// </summary>
        /// <param name="pMatrix1"></param>
        /// <param name="pMatrix2"></param>
        /// <returns></returns>
        public static MatrixOfDouble operator *(MatrixOfDouble pMatrix1, MatrixOfDouble pMatrix2)
        {
            if (pMatrix1.NumColumns != pMatrix2.NumRows)
                throw new InvalidOperationException("Matrix size mismatch for multiply operator");
            MatrixOfDouble retMatrix = new MatrixOfDouble(pMatrix1.NumRows, pMatrix2.NumColumns);
            // Copies each column once for every row, so the cost is higher than indexing directly;
            // the result is the same.
            for (int r = 0; r < pMatrix1.NumRows; r++)
            {
                double[] row = pMatrix1.GetRow(r);
                for (int c = 0; c < pMatrix2.NumColumns; c++)
                {
                    double[] col = pMatrix2.GetColumn(c);
                    double sum = 0;
                    for (int i = 0; i < row.Length; i++)
                    {
                        sum += row[i] * col[i];
                    }
                    retMatrix[r, c] = sum;
                }
            }
            return retMatrix;
        }
        #endregion

        #region static methods
        /// <summary>
        /// Forward substitution with a lower triangular matrix.
        /// </summary>
        /// <param name="A"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static double[] SubsForth(MatrixOfDouble A, double[] b)
        {
            // Factorises A as a side effect if needed, even though only A's own lower triangle and
            // diagonal are then used.
            if (A._L == null)
                A.MakeLU();
            int n = A._Nrows;
            double[] x = new double[n];
            for (int i = 0; i < n; i++)
            {
                x[i] = b[i];
                for (int j = 0; j < i; j++)
                {
                    x[i] -= A[i, j] * x[j];
                }
                // Divides by the diagonal, so a zero there gives Infinity or NaN rather than an
                // exception.
                x[i] = x[i] / A[i, i];
            }
            return x;
        }

        /// <summary>
        /// Back substitution with an upper triangular matrix.
        /// </summary>
        /// <param name="A"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static double[] SubsBack(MatrixOfDouble A, double[] b)
        {
            if (A._L == null)
                A.MakeLU();
            int n = A._Nrows;
            double[] x = new double[n];
            // Walks from the last row upward, so each x[j] with j > i is ready before it is used.
            for (int i = n - 1; i > -1; i--)
            {
                x[i] = b[i];
                for (int j = n - 1; j > i; j--)
                {
                    x[i] -= A[i, j] * x[j];
                }
                x[i] = x[i] / A[i, i];
            }
            return x;
        }

        /// <summary>
        /// Fill matrix with 0's
        /// </summary>
        /// <param name="iRows"></param>
        /// <param name="iCols"></param>
        /// <returns></returns>
        public static MatrixOfDouble ZeroMatrix(int iRows, int iCols)
        {
            MatrixOfDouble ans = new MatrixOfDouble(iRows, iCols);
            for (int i = 0; i < iRows; i++)
            {
                for (int j = 0; j < iCols; j++)
                {
                    ans[i, j] = 0;
                }
            }
            return ans;
        }

        /// <summary>
        /// Fill with 1.0 on the diagonal extending to the smallest of rows and cols.
        /// </summary>
        /// <param name="iRows"></param>
        /// <param name="iCols"></param>
        /// <returns></returns>
        public static MatrixOfDouble IdentityMatrix(int iRows, int iCols)
        {
            MatrixOfDouble ans = ZeroMatrix(iRows, iCols);
            // For non-square sizes the ones stop at the shorter side; a 2x3 matrix gets ones at
            // (0,0) and (1,1).
            for (int i = 0; i < Math.Min(iRows, iCols); i++)
            {
                ans[i, i] = 1;
            }
            return ans;
        }

        /// <summary>
        /// Return a matrix filled with random vaues between -dispersion and +dispersion.
        /// </summary>
        /// <param name="nRows"></param>
        /// <param name="nCols"></param>
        /// <param name="dispersion"></param>
        /// <returns></returns>
        public static MatrixOfDouble Random(int nRows, int nCols, int dispersion)
        {
            // A new unseeded Random per call; calls made close together may give identical
            // matrices.
            Random t = new Random();
            MatrixOfDouble ans = new MatrixOfDouble(nRows, nCols);
            for (int i = 0; i < nRows; i++)
                for (int j = 0; j < nCols; j++)
                    ans[i, j] = t.Next(-dispersion, dispersion);
            return ans;
        }
        #endregion



    }


    public class MatrixException : Exception 
    { 
        public MatrixException(string msg) : base(msg) {}
    } 

}
