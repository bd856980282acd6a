/*
 * Projects between WGS 84 longitude and latitude and a grid coordinate system given as WKT text,
 * using ProjNet. Transform runs the forward math transform and Inverse runs its inverse. Z is
 * never taken from the projection; it is the altitude shifted by a constant elevation offset. The
 * parameterless constructor leaves no transformation, so SetupTransform must run before either
 * method, or they throw InvalidOperationException.
 */
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;

using System;

namespace Galmevo.EVLibrary.Coordinates
{
    public class WKTTransform : IEVGeoTransform
    {
        private ICoordinateTransformation _CoordTransformation;
        private double elOffset;

        public WKTTransform()
        { }

        public WKTTransform(String wkt, double? elevationOffset)
        {
            elOffset = 0;
            if (elevationOffset != null)
            {
                elOffset = (double)elevationOffset;
            }

            SetupTransform(wkt);
        }

        public void SetupTransform(String wkt)
        {
            CoordinateSystemFactory CoordFact = new CoordinateSystemFactory();

            // The source system is always geographic WGS 84 in degrees with a Greenwich prime
            // meridian.
            CoordinateSystem geoWGS84 = CoordFact.CreateFromWkt(
                    "GEOGCS[\"WGS 84\",DATUM[\"WGS_1984\",SPHEROID[\"WGS 84\",6378137,298.257223563,AUTHORITY[\"EPSG\",\"7030\"]],AUTHORITY[\"EPSG\",\"6326\"]],PRIMEM[\"Greenwich\",0,AUTHORITY[\"EPSG\",\"8901\"]],UNIT[\"degree\",0.01745329251994328,AUTHORITY[\"EPSG\",\"9122\"]],AUTHORITY[\"EPSG\",\"4326\"]]"
                );

            // Invalid WKT text makes the ProjNet factory throw, and the exception reaches the
            // caller.
            CoordinateSystem gridSystem = CoordFact.CreateFromWkt(wkt);


            CoordinateTransformationFactory transFactory
                = new CoordinateTransformationFactory();

            _CoordTransformation = transFactory.CreateFromCoordinateSystems(geoWGS84, gridSystem);
        }

        public string Name { get; set; }

        public void Transform(EVGeoCoordinate geo, T3DVector local)
        {
            if (this._CoordTransformation == null)
                throw new InvalidOperationException();

            // ProjNet takes geographic points in longitude, latitude order.
            double[] pnt = new double[] { geo.Longitude, geo.Latitude, geo.Altitude };

            double[] EN = this._CoordTransformation.MathTransform.Transform(pnt);

            local.X = EN[0];
            local.Y = EN[1];
            // Only the horizontal result is used; Z comes from altitude minus the offset, not from
            // EN[2].
            local.Z = geo.Altitude - elOffset;

        }

        public void Inverse(T3DVector local, EVGeoCoordinate geo)
        {
            if (this._CoordTransformation == null)
                throw new InvalidOperationException();


            double[] pnt = new double[] { local.X, local.Y, local.Z };

            // The inverse math transform is requested again on every call.
            double[] EN = this._CoordTransformation.MathTransform.Inverse().Transform(pnt);

            geo.Longitude = EN[0];
            geo.Latitude = EN[1];
            geo.Altitude = local.Z + elOffset;
        }
    }
}
