/*
 * Converts between UTM easting and northing in metres and latitude and longitude in degrees, for
 * one zone and hemisphere fixed when the object is built. The constructor sets the WGS 84
 * ellipsoid, the 0.9996 scale, the false easting and northing, and the zone's central meridian in
 * radians. Both conversion methods are truncated series expansions that read these properties on
 * every call. The properties are settable, but changing ZoneNumber later does not recompute
 * CentralMeridian.
 */
using System;

namespace Galmevo.EVLibrary.Coordinates
{
    public class EVUTMCalc
    {
        /// <summary>
        /// These match the WGS 84 spheroid (semi-major axis in metres and inverse flattening) that
        /// WKTTransform uses as its source system.
        /// </summary>
        public const double RECIPROCAL_FLAT = 298.257223563;
        public const double EQ_RADIUS = 6378137.0;
        public const double SCALING = 0.9996;

        public bool NorthHemisphere { get; set; }
        public double FalseNorthing { get; set; }
        public double FalseEasting { get; set; }
        public int ZoneNumber { get; set; }

        public double ReciporcalFlattening { get; set; }
        public double EquatorialRadius { get; set; }
        public double Scaling { get; set; }

        public double CentralMeridian { get; set; }


        /// <summary>
        /// Both branches reduce to 6 * zone - 183 degrees, converted to radians. Zone 30 gives -3°,
        /// zone 31 gives 3°, and zone 55 gives 147°.
        /// </summary>
        public EVUTMCalc(int zone, bool north)
        {
            ReciporcalFlattening = RECIPROCAL_FLAT;
            EquatorialRadius = EQ_RADIUS;
            Scaling = SCALING;

            NorthHemisphere = north;
            FalseNorthing = 0;
            if (!north)
            {
                // Southern northings are offset by ten million metres so they stay positive.
                // UtmToGeo subtracts the same value before inverting.
                FalseNorthing = 10000000;
            }
            ZoneNumber = zone;
            if (zone <= 30)
            {
                CentralMeridian = -(3 + 6 * (30 - zone)) * Math.PI / 180;
            }
            else
            {
                CentralMeridian = (3 + 6 * (zone - 31)) * Math.PI / 180;
            }
            FalseEasting = 500000;
        }

        /// <summary>
        /// Inverts the projection by first recovering the footprint latitude, the latitude whose
        /// meridian arc equals the scaled northing. It then corrects that latitude and finds the
        /// longitude from the scaled easting offset. Both results are returned in degrees.
        /// </summary>
        public void UtmToGeo(double easting, double northing, out double latitude, out double longitude)
        {
            double e;
            double e2;
            double e3;
            double Nn;
            double T1;
            double C1;
            double R1;
            double D;
            double gaba;

            double f = 1 / ReciporcalFlattening;

            // Despite its name, e is the first eccentricity squared, f(2 - f), which is about
            // 0.00669 for WGS 84. e2 and e3 are its second and third powers.
            e = f * (2 - f);
            e2 = e * e;
            e3 = e2 * e;

            // Shift the origin
            gaba = (northing - FalseNorthing) / Scaling;

            // Ul is the rectifying latitude: the meridian arc length divided by the radius times
            // the series factor for an arc of one radian.
            double Ul = gaba / (EquatorialRadius * (1 - e / 4 - 3 * e2 / 64 - 5 * e3 / 256));
            double m = (1 - Math.Sqrt(1 - e)) / (1 + Math.Sqrt(1 - e));

            // This series in sin 2Ul to sin 8Ul, with coefficients in powers of m, turns the
            // rectifying latitude into the footprint latitude in radians.
            double FootprintLatitude = Ul +
                ((3 * m / 2 - 27 * m * m * m / 32) * Math.Sin(2 * Ul)) +
                ((21 * m * m / 16 - 55 * m * m * m * m / 32) * Math.Sin(4 * Ul)) +
                ((151 * m * m * m / 96) * Math.Sin(6 * Ul)) +
                ((1097 * m * m * m * m / 512) * Math.Sin(8 * Ul));

            C1 = e * (1 - e * e);
            T1 = C1 * Math.Cos(FootprintLatitude) * Math.Cos(FootprintLatitude);
            R1 = Math.Tan(FootprintLatitude) * Math.Tan(FootprintLatitude);
            // D is the meridian radius of curvature, a(1 - e²)/(1 - e² sin²φ)^1.5, evaluated at
            // the footprint latitude. Here e already holds e².
            D = EquatorialRadius * (1 - e) / Math.Pow((1 - (e * Math.Sin(FootprintLatitude) * Math.Sin(FootprintLatitude))), 1.5);

            // Nn is the prime vertical radius of curvature at the footprint latitude.
            Nn = EquatorialRadius / Math.Sqrt(1 - e * Math.Sin(FootprintLatitude) * Math.Sin(FootprintLatitude));

            // theta is the distance east of the central meridian, in units of Nn, with the scale
            // factor removed.
            double theta = (easting - FalseEasting) / Nn / Scaling;

            latitude = (FootprintLatitude - ((Nn * Math.Tan(FootprintLatitude) / D) *
                 ((theta * theta / 2) - ((5 + 3 * R1 + 10 * T1 - 4 * T1 * T1 - 9 * C1) * theta * theta * theta * theta / 24) +
                 ((61 + 90 * R1 + 298 * T1 + 45 * R1 * R1 - 3 * T1 * T1 - 252 * C1) * theta * theta * theta * theta * theta * theta / 720))))
                 * 180 / Math.PI;

            // The series yields the longitude offset in radians. It is added to CentralMeridian
            // before being converted to degrees.
            longitude = (CentralMeridian + ((theta - ((1 + 2 * R1 + T1) * theta * theta * theta / 6) +
                 ((5 - 2 * T1 + 28 * R1 - 3 * T1 * T1 + 8 * C1 + 24 * R1 * R1) * theta * theta * theta * theta * theta / 120)) / Math.Cos(FootprintLatitude)))
                 * 180 / Math.PI;
        }

        /// <summary>
        /// Projects degrees to metres in this object's zone. It uses no zone check, so longitudes
        /// far from CentralMeridian give growing series error rather than a failure.
        /// </summary>
        public void GeoToUTM(double latitude, double longitude, out double easting, out double northing)
        {
            double Lat;
            double Lon;
            double v;
            double p;
            double a;
            double t;
            double c;
            double jSquared;
            double iSquared;
            double y;

            double f = 1 / ReciporcalFlattening;

            // jSquared is the first eccentricity squared, and iSquared and y are its second and
            // third powers, as in UtmToGeo.
            jSquared = f * (2 - f);
            iSquared = jSquared * jSquared;
            y = iSquared * jSquared;

            // Convert latitude and longitude to radians
            Lat = latitude * Math.PI / 180;
            Lon = longitude * Math.PI / 180;

            // Calc the auxiliary values
            v = 1 / Math.Sqrt(1 - jSquared * Math.Sin(Lat) * Math.Sin(Lat));

            // p is the longitude difference from the central meridian in radians, times cos(lat).
            p = (Lon - CentralMeridian) * Math.Cos(Lat);

            // a is the meridian arc from the equator to Lat, divided by the equatorial radius.
            a = (1 - jSquared / 4 - 3 * iSquared / 64 - 5 * y / 256) * Lat -
                (3 * jSquared / 8 + 3 * iSquared / 32 + 45 * y / 1024) * Math.Sin(2 * Lat) +
                (15 * iSquared / 256 + 45 * y / 1024) * Math.Sin(4 * Lat) -
                (35 * y / 3072) * Math.Sin(6 * Lat);

            t = Math.Tan(Lat) * Math.Tan(Lat);
            // c is the second eccentricity squared, e²/(1 - e²), times cos²(lat).
            c = jSquared / (1 - jSquared) * Math.Cos(Lat) * Math.Cos(Lat);

            // The easting series is symmetric about FalseEasting, so a point on the central
            // meridian gets exactly 500000. The northing that follows adds FalseNorthing to the
            // scaled meridian arc plus its p-series correction.
            easting = FalseEasting + Scaling * EquatorialRadius * v *
                (p + (1 - t - c) * p * p * p / 6 + (5 - 18 * t + t * t) * p * p * p * p * p / 120);

            // Shift origin
            northing = FalseNorthing + Scaling * EquatorialRadius * (a + v * Math.Tan(Lat) *
                ((p * p / 2) +
                (5 - t + 9 * c + 4 * c * c) * p * p * p * p / 24 +
                (61 - 58 * t + t * t) * p * p * p * p * p * p / 720));
        }
    }
}
