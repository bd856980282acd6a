/*
 * Holds a 4×4 affine matrix in row-vector form: a point (x,y,z,1) is multiplied on the left, so
 * row 3 carries the translation. Identity, Translation, Scaling, the axis rotations and the
 * three-vector constructor fill _Coef; MultiplyBy composes another matrix onto it, and Transform
 * or ApplyTo apply it to points. _InvCoef, read by Inverse, is filled by CalcInverse, which only
 * the three-vector constructor calls, and reset to identity by Identity. The other builders leave
 * it as it was, so CalcInverse has to run after them before Inverse gives matching results.
 */
using System;

namespace Galmevo.Blis.Coordinates
{
    public class VectorTransform3D : ITransform
    {
        /// <summary>
        /// Indexed [row, column]; column 3 is set to (0,0,0,1) by the builders, and MultiplyBy
        /// never writes it.
        /// </summary>
        public double[,] _Coef = new double[4, 4];
        public double[,] _InvCoef = new double[4, 4];

        public VectorTransform3D()
        {
        }

        /// <summary>
        /// Places v1, v2 and v3 in columns 0 to 2, so Transform returns (v1·p, v2·p, v3·p); for
        /// orthonormal vectors this expresses p in the frame they span, and Inverse maps back.
        /// CalcInverse throws InvalidOperationException if elimination runs out of nonzero pivots.
        /// </summary>
        public VectorTransform3D(ICoordinate v1, ICoordinate v2, ICoordinate v3)
        {
            this._Coef[0, 0] = v1.X;
            this._Coef[1, 0] = v1.Y;
            this._Coef[2, 0] = v1.Z;
            this._Coef[3, 0] = 0.0d;
            this._Coef[0, 1] = v2.X;
            this._Coef[1, 1] = v2.Y;
            this._Coef[2, 1] = v2.Z;
            this._Coef[3, 1] = 0.0d;
            this._Coef[0, 2] = v3.X;
            this._Coef[1, 2] = v3.Y;
            this._Coef[2, 2] = v3.Z;
            this._Coef[3, 2] = 0.0d;
            this._Coef[0, 3] = 0.0d;
            this._Coef[1, 3] = 0.0d;
            this._Coef[2, 3] = 0.0d;
            this._Coef[3, 3] = 1d;
            this.CalcInverse();
        }

        /// <summary>
        /// Fixed values reported through the transform interface; they do not depend on the matrix
        /// contents.
        /// </summary>
        public double ConversionFactor => 1d;

        public HemisphereType Hemisphere => HemisphereType.Either;

        public bool IsMetric => true;

        public string UnitStr => "m";

        /// <summary>
        /// Resets both _Coef and _InvCoef to identity, so Inverse agrees with Transform right after
        /// this call.
        /// </summary>
        public void Identity()
        {
            for (int index1 = 0; index1 < 4; ++index1)
            {
                for (int index2 = 0; index2 < 4; ++index2)
                {
                    if (index1 == index2)
                        this._Coef[index1, index2] = 1d;
                    else
                        this._Coef[index1, index2] = 0.0d;
                }
            }
            for (int index3 = 0; index3 < 4; ++index3)
            {
                for (int index4 = 0; index4 < 4; ++index4)
                {
                    if (index3 == index4)
                        this._InvCoef[index3, index4] = 1d;
                    else
                        this._InvCoef[index3, index4] = 0.0d;
                }
            }
        }

        /// <summary>
        /// Clears only _Coef; _InvCoef keeps its previous contents.
        /// </summary>
        public void Zero()
        {
            for (int index1 = 0; index1 < 4; ++index1)
            {
                for (int index2 = 0; index2 < 4; ++index2)
                    this._Coef[index1, index2] = 0.0d;
            }
        }

        /// <summary>
        /// Emits all 16 entries row by row on a single line, each with three decimals followed by a
        /// tab.
        /// </summary>
        public override string ToString()
        {
            string str = "";
            for (int index1 = 0; index1 < 4; ++index1)
            {
                for (int index2 = 0; index2 < 4; ++index2)
                    str = str + this._Coef[index1, index2].ToString("f3") + "\t";
            }
            return str;
        }

        /// <summary>
        /// Replaces this matrix with this × aMatrix; with row vectors that applies this transform
        /// first and aMatrix second. Only columns 0 to 2 are computed and copied back, so column 3
        /// keeps its values, and _InvCoef is not updated. The product goes to a temporary because
        /// each result entry reads the old rows of this matrix.
        /// </summary>
        public void MultiplyBy(VectorTransform3D aMatrix)
        {
            double[,] numArray = new double[4, 4];
            for (int index1 = 0; index1 < 4; ++index1)
            {
                for (int index2 = 0; index2 < 3; ++index2)
                {
                    numArray[index1, index2] = 0.0d;
                    for (int index3 = 0; index3 < 4; ++index3)
                        numArray[index1, index2] += this._Coef[index1, index3] * aMatrix._Coef[index3, index2];
                }
            }
            for (int index4 = 0; index4 < 4; ++index4)
            {
                for (int index5 = 0; index5 < 3; ++index5)
                    this._Coef[index4, index5] = numArray[index4, index5];
            }
        }

        /// <summary>
        /// Identity first, then the offset goes into row 3, which Transform adds after the linear
        /// part: (1,2,3) with offset (10,0,0) becomes (11,2,3). Identity leaves _InvCoef at
        /// identity, not at the opposite offset.
        /// </summary>
        public void Translation(double ax, double ay, double az)
        {
            this.Identity();
            this._Coef[3, 0] = ax;
            this._Coef[3, 1] = ay;
            this._Coef[3, 2] = az;
        }

        public void Scaling(double ax, double ay, double az)
        {
            this.Zero();
            this._Coef[0, 0] = ax;
            this._Coef[1, 1] = ay;
            this._Coef[2, 2] = az;
            this._Coef[3, 3] = 1d;
        }

        /// <summary>
        /// Appends the scaling after what trans already does: a trans holding Translation(1,0,0)
        /// then scaled by 2 sends the origin to (2,0,0), not (1,0,0).
        /// </summary>
        public static void Scale(VectorTransform3D trans, double ax, double ay, double az)
        {
            VectorTransform3D aMatrix = new VectorTransform3D();
            aMatrix.Scaling(ax, ay, az);
            trans.MultiplyBy(aMatrix);
        }

        /// <summary>
        /// Appends a translation after the existing transform through MultiplyBy; _InvCoef of trans
        /// is left as it was.
        /// </summary>
        public static void Translate(VectorTransform3D trans, double ax, double ay, double az)
        {
            VectorTransform3D aMatrix = new VectorTransform3D();
            aMatrix.Translation(ax, ay, az);
            trans.MultiplyBy(aMatrix);
        }

        /// <summary>
        /// Right-handed rotation about +X by angle radians: y' = y cos − z sin, z' = y sin + z cos,
        /// so π/2 turns (0,1,0) into (0,0,1). Each rotation builder overwrites _Coef instead of
        /// composing.
        /// </summary>
        public void Xrotation(double angle)
        {
            this.Zero();
            this._Coef[0, 0] = 1d;
            this._Coef[1, 1] = Math.Cos(angle);
            this._Coef[2, 2] = this._Coef[1, 1];
            this._Coef[1, 2] = Math.Sin(angle);
            this._Coef[2, 1] = -this._Coef[1, 2];
            this._Coef[3, 3] = 1d;
        }

        /// <summary>
        /// Rotation about +Y: x' = x cos + z sin, z' = −x sin + z cos, so π/2 turns (0,0,1) into
        /// (1,0,0).
        /// </summary>
        public void Yrotation(double angle)
        {
            this.Zero();
            this._Coef[1, 1] = 1d;
            this._Coef[0, 0] = Math.Cos(angle);
            this._Coef[2, 2] = this._Coef[0, 0];
            this._Coef[2, 0] = Math.Sin(angle);
            this._Coef[0, 2] = -this._Coef[2, 0];
            this._Coef[3, 3] = 1d;
        }

        /// <summary>
        /// Rotation about +Z: x' = x cos − y sin, y' = x sin + y cos, so π/2 turns (1,0,0) into
        /// (0,1,0).
        /// </summary>
        public void Zrotation(double angle)
        {
            this.Zero();
            this._Coef[2, 2] = 1d;
            this._Coef[0, 0] = Math.Cos(angle);
            this._Coef[1, 1] = this._Coef[0, 0];
            this._Coef[0, 1] = Math.Sin(angle);
            this._Coef[1, 0] = -this._Coef[0, 1];
            this._Coef[3, 3] = 1d;
        }

        /// <summary>
        /// Applies the matrix in place; all three results are computed before any component is
        /// written, so every result reads the unchanged input.
        /// </summary>
        public void ApplyTo(Vector3D aVector)
        {
            double x = this._Coef[0, 0] * aVector.X + this._Coef[1, 0] * aVector.Y + this._Coef[2, 0] * aVector.Z + this._Coef[3, 0];
            double y = this._Coef[0, 1] * aVector.X + this._Coef[1, 1] * aVector.Y + this._Coef[2, 1] * aVector.Z + this._Coef[3, 1];
            double z = this._Coef[0, 2] * aVector.X + this._Coef[1, 2] * aVector.Y + this._Coef[2, 2] * aVector.Z + this._Coef[3, 2];
            aVector.X = x;
            aVector.Y = y;
            aVector.Z = z;
        }

        /// <summary>
        /// Same arithmetic as ApplyTo, writing into Result; because the new values are held in
        /// locals first, aVector and Result may be the same object.
        /// </summary>
        public void Transform(ICoordinate aVector, ICoordinate Result)
        {
            double x = this._Coef[0, 0] * aVector.X + this._Coef[1, 0] * aVector.Y + this._Coef[2, 0] * aVector.Z + this._Coef[3, 0];
            double y = this._Coef[0, 1] * aVector.X + this._Coef[1, 1] * aVector.Y + this._Coef[2, 1] * aVector.Z + this._Coef[3, 1];
            double z = this._Coef[0, 2] * aVector.X + this._Coef[1, 2] * aVector.Y + this._Coef[2, 2] * aVector.Z + this._Coef[3, 2];
            Result.X = x;
            Result.Y = y;
            Result.Z = z;
        }

        /// <summary>
        /// Uses _InvCoef, so the result matches the inverse of _Coef only if CalcInverse or
        /// Identity has run since _Coef last changed.
        /// </summary>
        public void Inverse(ICoordinate aVector, ICoordinate Result)
        {
            double x = this._InvCoef[0, 0] * aVector.X + this._InvCoef[1, 0] * aVector.Y + this._InvCoef[2, 0] * aVector.Z + this._InvCoef[3, 0];
            double y = this._InvCoef[0, 1] * aVector.X + this._InvCoef[1, 1] * aVector.Y + this._InvCoef[2, 1] * aVector.Z + this._InvCoef[3, 1];
            double z = this._InvCoef[0, 2] * aVector.X + this._InvCoef[1, 2] * aVector.Y + this._InvCoef[2, 2] * aVector.Z + this._InvCoef[3, 2];
            Result.X = x;
            Result.Y = y;
            Result.Z = z;
        }

        /// <summary>
        /// Gauss-Jordan elimination with full pivoting, done in place on a copy of _Coef held in
        /// _InvCoef. Each pass picks the largest-magnitude entry among rows and columns not yet
        /// used as pivots, swaps its row onto the diagonal, divides that row by the pivot and
        /// clears the column from every other row. The column swaps implied by the row swaps are
        /// undone in reverse order at the end.
        /// </summary>
        public void CalcInverse()
        {
            // Row and column of each pass's pivot, replayed in reverse at the end to undo the
            // swaps.
            int[,] numArray = new int[4, 2];
            // How many times each column has served as pivot; a value above 1 is reported as error
            // 1.
            int[] index1 = new int[4];
            double[] index2 = new double[4];
            for (int index3 = 0; index3 < 4; ++index3)
            {
                for (int index4 = 0; index4 < 4; ++index4)
                    this._InvCoef[index3, index4] = this._Coef[index3, index4];
            }
            double determinant = 1.0d;
            for (int index5 = 0; index5 < 4; ++index5)
                index1[index5] = 0;
            for (int index6 = 0; index6 < 4; ++index6)
            {
                double element = 0.0d;
                int index7 = -1;
                int index8 = -1;
                for (int index9 = 0; index9 < 4; ++index9)
                {
                    if (index1[index9] != 1)
                    {
                        for (int index10 = 0; index10 < 4; ++index10)
                        {
                            if (index1[index10] < 1)
                            {
                                // Strict comparison against a starting value of 0 means a zero
                                // entry is never chosen; if every candidate is 0, no pivot is
                                // found and error 2 is thrown.
                                if (Math.Abs(element) < Math.Abs(this._InvCoef[index9, index10]))
                                {
                                    index8 = index9;
                                    index7 = index10;
                                    element = this._InvCoef[index9, index10];
                                }
                            }
                            else if (index1[index10] > 1)
                                throw new InvalidOperationException("Matrix inversion error 1");
                        }
                    }
                }
                if (index7 == -1)
                    throw new InvalidOperationException("Matrix inversion error 2");
                index1[index7]++;
                if (index8 != index7)
                {
                    determinant = -determinant;
                    for (int index11 = 0; index11 < 4; ++index11)
                    {
                        element = this._InvCoef[index8, index11];
                        this._InvCoef[index8, index11] = this._InvCoef[index7, index11];
                        this._InvCoef[index7, index11] = element;
                    }
                }
                numArray[index6, 0] = index8;
                numArray[index6, 1] = index7;
                index2[index6] = this._InvCoef[index7, index7];
                determinant *= index2[index6];
                // Setting the diagonal to 1 before dividing lets the inverse build in the same
                // storage as the matrix being reduced.
                this._InvCoef[index7, index7] = 1d;
                for (int index12 = 0; index12 < 4; ++index12)
                    this._InvCoef[index7, index12] /= index2[index6];
                for (int index13 = 0; index13 < 4; ++index13)
                {
                    if (index13 != index7)
                    {
                        // The column entry is saved and zeroed before the row update, so that
                        // column of the inverse receives −factor × pivot row.
                        element = this._InvCoef[index13, index7];
                        this._InvCoef[index13, index7] = 0.0d;
                        for (int index14 = 0; index14 < 4; ++index14)
                            this._InvCoef[index13, index14] -= this._InvCoef[index7, index14] * element;
                    }
                }
            }
            // Walks the pivot records from last to first and swaps columns wherever a row
            // interchange happened.
            for (int index15 = 0; index15 < 4; ++index15)
            {
                int index16 = 3 - index15;
                if (numArray[index16, 0] != numArray[index16, 1])
                {
                    int index17 = numArray[index16, 0];
                    int index18 = numArray[index16, 1];
                    for (int index19 = 0; index19 < 4; ++index19)
                    {
                        double swap = this._InvCoef[index19, index17];
                        this._InvCoef[index19, index17] = this._InvCoef[index19, index18];
                        this._InvCoef[index19, index18] = swap;
                    }
                }
            }
        }

        /// <summary>
        /// Determinant of the upper-left 3×3 block only, by cofactor expansion along row 0, so
        /// translation does not affect it; Scaling(2,3,4) gives 24.
        /// </summary>
        public double GetDeterminant() => this._Coef[0, 0] * (this._Coef[1, 1] * this._Coef[2, 2] - this._Coef[2, 1] * this._Coef[1, 2]) - this._Coef[0, 1] * (this._Coef[1, 0] * this._Coef[2, 2] - this._Coef[2, 0] * this._Coef[1, 2]) + this._Coef[0, 2] * (this._Coef[1, 0] * this._Coef[2, 1] - this._Coef[2, 0] * this._Coef[1, 1]);

        /// <summary>
        /// Cube root of that determinant, the uniform factor with the same volume change, and the
        /// same for every coordinate: Scaling(2,2,2) gives 8 and so about 2.
        /// </summary>
        public double GetScaleFactor(ICoordinate coord) => Math.Pow(this.GetDeterminant(), 0.33333333333333331d);

        public object Clone()
        {
            VectorTransform3D t = new VectorTransform3D();
            t.AssignData(this);
            return t;
        }

        /// <summary>
        /// Copies the 16 entries of _Coef only; this instance's _InvCoef is not copied, so a clone
        /// needs CalcInverse before Inverse matches it.
        /// </summary>
        public void AssignData(object anObj)
        {
            if (!(anObj is VectorTransform3D VectorTransform3D))
                throw new ArgumentException("Attempted AssignData from non VectorTransform3D object");
            Array.Copy(VectorTransform3D._Coef, this._Coef, 16);
        }
    }
}
