/*
 * Holds one point as longitude, latitude and altitude. The vector constructor reads X as
 * longitude, Y as latitude and Z as altitude, which is the axis order the transforms below use.
 */
namespace Galmevo.EVLibrary.Coordinates
{
    public class EVGeoCoordinate
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }

        public EVGeoCoordinate() { }

        public EVGeoCoordinate(T3DVector coord)
        {
            Latitude = coord.Y;
            Longitude = coord.X;
            Altitude = coord.Z;
        }

        /// <summary>
        /// The parameter order is longitude first, matching the X, Y, Z order of the vector
        /// constructor.
        /// </summary>
        public EVGeoCoordinate(double longitude, double latitude, double altitude)
        {
            Latitude = latitude;
            Longitude = longitude;
            Altitude = altitude;
        }
    }
}
