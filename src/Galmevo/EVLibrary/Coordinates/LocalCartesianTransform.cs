/*
 * Maps between a local easting and northing grid and geographic longitude and latitude with a 2D
 * affine transform, plus a constant elevation offset. The forward coefficients a to f give lon = a
 * + c·X + d·Y and lat = b + e·X + f·Y. aa to ff hold the inverse of that map, from the inverted
 * 2×2 matrix. One constructor fits the coefficients to three control point pairs and the other
 * takes them directly. When IsValid is false, Transform and Inverse write zeros and leave Z or
 * altitude untouched.
 */
using Calnoza.Utils;

namespace Galmevo.EVLibrary.Coordinates
{
    public class LocalCartesianTransform : IEVGeoTransform
    {
        /// <summary>
        /// a to f map local to geographic, aa to ff map geographic to local, and elOffset is
        /// subtracted from altitude to give local Z.
        /// </summary>
        private double a, b, c, d, e, f, elOffset, aa, bb, cc, dd, ee, ff;
        private bool _isValid = false;
        public bool IsValid => _isValid;

        public double A => a;
        public double B => b;
        public double C => c;
        public double D => d;
        public double E => e;
        public double F => f;
        public double Adash => aa;
        public double Bdash => bb;
        public double Cdash => cc;
        public double Ddash => dd;
        public double Edash => ee;
        public double Fdash => ff;

        public double ElevationToAltOffset => elOffset;

        public LocalCartesianTransform(double? lat1, double? long1, double? lat2, double? long2, double? lat3, double? long3,
                                       double? easting1, double? northing1, double? easting2, double? northing2,
                                       double? easting3, double? northing3, double? elevationOffset)
        {
            // All twelve coordinates are required, or the object stays invalid. A null
            // elevationOffset means 0.
            if (long1 != null && long2 != null && long3 != null && lat1 != null && lat2 != null && lat3 != null &&
                easting1 != null && easting2 != null && easting3 != null && northing1 != null && northing2 != null && northing3 != null)
            {

                elOffset = 0;
                if (elevationOffset != null)
                {
                    elOffset = (double)elevationOffset;
                }


                try
                {
                    double[] geoValues = new double[6] { (double)long1, (double)lat1, (double)long2, (double)lat2, (double)long3, (double)lat3 };

                    // The unknowns are the four linear terms followed by lon and lat at point 1.
                    // The rows pair lon and lat equations, built from offsets relative to point 1.
                    // For example, (0,0)→(10,20), (1,0)→(11,20) and (0,1)→(10,21) solve to 1, 0,
                    // 0, 1, 10, 20.
                    MatrixOfDouble A = new MatrixOfDouble(6, 6);
                    A.SetRow(0, new double[6] { 0, 0, 0, 0, 1, 0 });
                    A.SetRow(1, new double[6] { 0, 0, 0, 0, 0, 1 });
                    A.SetRow(2, new double[6] { (double)easting2 - (double)easting1, (double)northing2 - (double)northing1, 0, 0, 1, 0 });
                    A.SetRow(3, new double[6] { 0, 0, (double)easting2 - (double)easting1, (double)northing2 - (double)northing1, 0, 1 });
                    A.SetRow(4, new double[6] { (double)easting3 - (double)easting1, (double)northing3 - (double)northing1, 0, 0, 1, 0 });
                    A.SetRow(5, new double[6] { 0, 0, (double)easting3 - (double)easting1, (double)northing3 - (double)northing1, 0, 1 });
                    double[] x = A.SolveWith(geoValues);

                    // This moves the constant terms from point 1 to the grid origin. In the
                    // example above, a = 10 and b = 20.
                    a = x[4] - x[0] * (double)easting1 - x[1] * (double)northing1;
                    b = x[5] - x[2] * (double)easting1 - x[3] * (double)northing1;

                    c = x[0];
                    d = x[1];
                    e = x[2];
                    f = x[3];

                    // Det is the negative of the matrix determinant, so the signs below give the
                    // true inverse. Three collinear points make it zero and leave the object
                    // invalid.
                    double Det = e * d - c * f;
                    if (Det != 0)
                    {
                        aa = (a * f - d * b) / Det;
                        bb = (c * b - e * a) / Det;

                        cc = -f / Det;
                        dd = d / Det;
                        ee = e / Det;
                        ff = -c / Det;
                        _isValid = true;
                    }
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Takes the forward coefficients a, b, c, d, e, f directly, in local-to-geographic order,
        /// and derives the inverse the same way.
        /// </summary>
        public LocalCartesianTransform(double? p1, double? p2, double? p3, double? p4, double? p5, double? p6, double? elevationOffset)
        {
            if (p1 != null && p2 != null && p3 != null && p4 != null && p5 != null && p6 != null)
            {
                elOffset = 0;
                if (elevationOffset != null)
                {
                    elOffset = (double)elevationOffset;
                }

                a = (double)p1;
                b = (double)p2;
                c = (double)p3;
                d = (double)p4;
                e = (double)p5;
                f = (double)p6;

                double Det = e * d - c * f;
                if (Det != 0)
                {
                    aa = (a * f - d * b) / Det;
                    bb = (c * b - e * a) / Det;

                    cc = -f / Det;
                    dd = d / Det;
                    ee = e / Det;
                    ff = -c / Det;
                    _isValid = true;
                }
            }
        }
        public string Name { get; set; }

        /// <summary>
        /// Geographic to local uses the inverse coefficients. In the three-point example, X = lon -
        /// 10 and Y = lat - 20.
        /// </summary>
        public void Transform(EVGeoCoordinate geo, T3DVector local)
        {
            local.X = 0;
            local.Y = 0;
            if (_isValid)
            {
                local.X = aa + cc * geo.Longitude + dd * geo.Latitude;
                local.Y = bb + ee * geo.Longitude + ff * geo.Latitude;
                local.Z = geo.Altitude - elOffset;
            }
        }

        /// <summary>
        /// Local to geographic uses the forward coefficients directly, and restores altitude by
        /// adding the elevation offset back.
        /// </summary>
        public void Inverse(T3DVector local, EVGeoCoordinate geo)
        {
            geo.Longitude = 0;
            geo.Latitude = 0;
            if (_isValid)
            {
                geo.Longitude = a + c * local.X + d * local.Y;
                geo.Latitude = b + e * local.X + f * local.Y;
                geo.Altitude = local.Z + elOffset;
            }
        }
    }
}
