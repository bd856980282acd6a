/*
 * Converts between WGS84 longitude and latitude in degrees and spherical Mercator coordinates on a
 * 256-unit square, where X runs from 0 at longitude -180 to 256 at +180 and Y increases southward
 * from 128 at the equator. Each class pairs Transform with an Inverse that undoes it. The pixel
 * variant then scales by 2^zoom and shifts by a tile origin, while the other two use the same
 * unscaled formulas. Every class reports a conversion factor of 1 and metric units.
 */
using System;

namespace Galmevo.Blis.Coordinates
{
    public class WGS84ToWorldTransform : ITransform
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WGS84ToWorldTransform"/> class.
        /// </summary>
        public WGS84ToWorldTransform()
        {
        }

        /// <summary>
        /// Transforms the specified WGS84 coordinate to world coordinates.
        /// </summary>
        /// <param name="wgs">The WGS84 coordinate.</param>
        /// <param name="world">The world.</param>
        public void Transform(ICoordinate wgs, ICoordinate world)
        {
            // Longitude maps linearly, e.g. 0 gives 128 and 90 gives 192.
            world.X = (wgs.X * 128.0 / 180.0) + 128.0;
            // Mercator y in degrees: latitude 0 gives tan(pi/4) = 1 and a log of 0, so world Y is
            // 128. At latitude -90 the tangent is 0 and the log is negative infinity, so Y becomes
            // positive infinity.
            double z = Math.Log(Math.Tan(((90.0 + wgs.Y) * Math.PI) / 360.0)) / (Math.PI / 180.0);
            world.Y = 128.0 - (z * 128.0 / 180.0);
        }

        public void Inverse(ICoordinate world, ICoordinate wgs)
        {
            wgs.X = (world.X - 128.0) / 128.0 * 180.0;
            double z = (128.0 - world.Y) / 128.0 * 180.0;
            // Exp followed by atan reverses the log-tangent step, turning the degree value back
            // into latitude; z = 0 returns latitude 0.
            wgs.Y = 180.0 / Math.PI * (2.0 * Math.Atan(Math.Exp(z * Math.PI / 180.0)) - (Math.PI / 2.0));


        }

        public double ConversionFactor { get { return 1.0; } }

        public HemisphereType Hemisphere { get { return HemisphereType.Either; } }

        public bool IsMetric { get { return true; } }

        public string UnitStr { get { return "m"; } }
    }

    public class WGS84ToPixelTransform : ITransform
    {
        private double _Zoom;
        private double _TileX;
        private double _TileY;
        public WGS84ToPixelTransform(int zoom, int tileX, int tileY)
        {
            // Example: zoom 3 gives a factor of 8, and tileX 2 gives an offset of 512.
            _Zoom = Math.Pow(2.0, zoom);
            _TileX = 256.0 * (tileX);
            _TileY = 256.0 * (tileY);
        }
        /// <summary>
        /// Transforms the specified WGS84 coordinate to tile pixel coordinates.
        /// </summary>
        /// <param name="wgs">The WGS84 coordinate.</param>
        /// <param name="world">The world.</param>
        public void Transform(ICoordinate wgs, ICoordinate world)
        {
            world.X = (wgs.X * 128.0 / 180.0) + 128.0;
            double z = Math.Log(Math.Tan(((90.0 + wgs.Y) * Math.PI) / 360.0)) / (Math.PI / 180.0);
            world.Y = 128.0 - (z * 128.0 / 180.0);

            // Scales the 256-unit world to the full map at this zoom, then subtracts the tile's
            // top-left corner so the result is relative to the tile. Example: zoom 1, tile (1, 0),
            // longitude 0 gives 128 * 2 - 256 = 0, the tile's left edge.
            world.X = world.X * _Zoom - _TileX;
            world.Y = world.Y * _Zoom - _TileY;
        }

        public void Inverse(ICoordinate world, ICoordinate wgs)
        {
            // Adds the tile offset back and divides by the zoom factor before applying the same
            // inverse as the unscaled transforms.
            wgs.X = (((world.X+_TileX)/_Zoom) - 128.0) / 128.0 * 180.0;
            double z = (128.0 - ((world.Y+_TileY)/_Zoom)) / 128.0 * 180.0;
            wgs.Y = 180.0 / Math.PI * (2.0 * Math.Atan(Math.Exp(z * Math.PI / 180.0)) - (Math.PI / 2.0));


        }

        public double ConversionFactor { get { return 1.0; } }

        public HemisphereType Hemisphere { get { return HemisphereType.Either; } }

        public bool IsMetric { get { return true; } }

        public string UnitStr { get { return "m"; } }
    }


    public class WGS84ToGoogleWorldTransform : ITransform
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WGS84ToGoogleWorldTransform"/> class.
        /// </summary>
        public WGS84ToGoogleWorldTransform()
        {
        }

        /// <summary>
        /// Transforms the specified WGS84 coordinate to world coordinates.
        /// </summary>
        /// <param name="wgs">The WGS84 coordinate.</param>
        /// <param name="world">The world.</param>
        public void Transform(ICoordinate wgs, ICoordinate world)
        {
            world.X = (wgs.X * 128.0 / 180.0) + 128.0;
            double z = Math.Log(Math.Tan(((90.0 + wgs.Y) * Math.PI) / 360.0)) / (Math.PI / 180.0);
            world.Y = 128.0 - (z * 128.0 / 180.0);
        }

        public void Inverse(ICoordinate world, ICoordinate wgs)
        {
            wgs.X = (world.X - 128.0) / 128.0 * 180.0;
            double z = (128.0 - world.Y) / 128.0 * 180.0;
            wgs.Y = 180.0 / Math.PI * (2.0 * Math.Atan(Math.Exp(z * Math.PI / 180.0)) - (Math.PI / 2.0));


        }

        public double ConversionFactor { get { return 1.0; } }

        public HemisphereType Hemisphere { get { return HemisphereType.Either; } }

        public bool IsMetric { get { return true; } }

        public string UnitStr { get { return "m"; } }
    }
}
