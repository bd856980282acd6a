/*
 * Keeps each point's input position (Local) beside a derived position (World), and supplies
 * Mercator transforms from longitude/latitude degrees into a 256-unit world square or into tile
 * pixel space. A WorldCoords is built with only Local set from its input, so CalcWorld or
 * CalcWorldUsingInverse must run before World holds a result. InflateExtent reads only World.
 * ApplyUnitsScale and TransformLocal change only Local, so World goes stale until it is
 * recomputed. The three transform classes share one projection formula; the pixel variant also
 * scales by 2^zoom and subtracts the tile's pixel origin.
 */
using System;
using System.Linq;
using System.IO;

namespace Galmevo.Blis.Coordinates
{
    /// <summary>
    /// Collection of coordinates associated with a point.
    /// on entry, the _world coordinates are temporary
    /// </summary>
    public class WorldCoords
    {
        public Vector3D Local { get;set; }
        public Vector3D World { get; set; }

        public WorldCoords() 
        {
            // uses Vector3D to match structure of WorldCoords retrieved from BlisML
            Local = new Vector3D();
            World = new Vector3D();
        }
        public WorldCoords(double x, double y, double z) 
        {
            Local = new Vector3D(x, y, z);
            World = new Vector3D();
        }
        public WorldCoords(ICoordinate coords)        //Always create World coords
        {
            Local = new Vector3D(coords);
            World = new Vector3D();
        }
        /// <summary>
        /// Overwrites World from the current Local; call it again after any later change to Local.
        /// </summary>
        public void CalcWorld(ITransform trans)              //Always create World coords
        {
            trans.Transform(Local, World);
        }
        public void CalcWorldUsingInverse(ITransform trans)              //Always create World coords
        {
            trans.Inverse(Local, World);
        }

        public void TransformLocal(ITransform trans)   //Transform the local coordinates
        {
            trans.Transform(Local, Local);
        }

        public void TransformWorld(ITransform trans)   //Transform the world coordinates
        {
            trans.Transform(World, World);
        }

        /// <summary>
        /// Only Local is scaled; World keeps its old value until CalcWorld runs again.
        /// </summary>
        public void ApplyUnitsScale(double scale)
        {
            Local.Scale(scale);
        }

        /// <summary>
        /// Writes Local then World; BinaryLoad reads them in the same order, so the two methods
        /// must change together.
        /// </summary>
        public void BinarySave(BinaryWriter bw)
        {
            Local.BinarySave(bw);
            World.BinarySave(bw);
        }
        public void BinaryLoad(BinaryReader br, int format)
        {
            Local.BinaryLoad(br, format);
            World.BinaryLoad(br, format);
        }

        public virtual void InflateExtent(ref double minx, ref double maxx, ref double miny, ref double maxy)
        {
            if (World.X < minx) minx = World.X;
            if (World.X > maxx) maxx = World.X;
            if (World.Y < miny) miny = World.Y;
            if (World.Y > maxy) maxy = World.Y;
        }

        /// <summary>
        /// Grows the box by a margin on each side of the point. For example, World.X = 100 with
        /// offsetX = 5 lowers minx to at most 95 and raises maxx to at least 105.
        /// </summary>
        public virtual void InflateExtent(ref double minx, ref double maxx, ref double miny, ref double maxy, double offsetX, double offsetY)
        {
            if (World.X - offsetX < minx) minx = World.X - offsetX;
            if (World.X + offsetX > maxx) maxx = World.X + offsetX;
            if (World.Y - offsetY < miny) miny = World.Y - offsetY;
            if (World.Y + offsetY > maxy) maxy = World.Y + offsetY;
        }
    }


    /// <summary>
    /// This transforms input WGS84 data to Mercator world space, in the range [0,256) on each axis, this is in degrees
    /// </summary>
    public class WGS84ToWorldTransform: ITransform
    {
        public WGS84ToWorldTransform()
        {
        }

        /// <summary>
        /// Longitude maps linearly: -180 gives 0, 0 gives 128 and 90 gives 192. Latitude goes
        /// through ln(tan(45° + lat/2)) in degrees. Latitude 0 gives g = 0 and Y = 128, and Y falls
        /// as latitude rises. At ±90 the tangent is unbounded or zero, so the logarithm diverges.
        /// </summary>
        public void Transform(ICoordinate wgs, ICoordinate world)
        {
            world.X = wgs.X * 128.0 / 180.0 + 128.0;
            double g = Math.Log(Math.Tan((90 + wgs.Y) * Math.PI / 360.0)) / (Math.PI / 180.0);
            world.Y = 128.0 - g * 128.0 / 180.0;
        }
        public void Inverse(ICoordinate world, ICoordinate wgs)
        {
            // Undoes the longitude scaling, then applies 2·atan(e^g) − π/2 to turn the Mercator
            // value back into latitude degrees.
            wgs.X = (world.X - 128.0) / 128.0 * 180.0;
            double g = (128.0 - world.Y) / 128.0 * 180.0;
            wgs.Y = (180.0 / Math.PI) * (2.0 * Math.Atan(Math.Exp(g * Math.PI / 180.0)) - Math.PI / 2.0);
        }

        public double ConversionFactor => 1.0;
        public HemisphereType Hemisphere => HemisphereType.Either;
        public bool IsMetric => true;
        public string UnitStr => "m";
    }
    

    /// <summary>
    /// This transform is for synthesising png tiles.
    /// It produces a pixel range of 2^zoom*256, offset by the position of the tile.
    /// a) from WGS84 to pixels.  <see cref="Transform"/>
    /// OR
    /// b) turn back into WGS84 <see cref="Inverse"/>
    /// </summary>
    public class WGS84ToPixelTransform : ITransform
    {
        double _Zoom;
        double _TileX;
        double _TileY;
        /// <summary>
        /// Pow gives the scale factor, so zoom 3 gives 8; each tile index becomes a pixel offset of
        /// 256 per tile.
        /// </summary>
        public WGS84ToPixelTransform(int zoom, int tileX, int tileY) 
        { 
            _Zoom = Math.Pow(2, zoom);
            _TileX = 256.0 * tileX;
            _TileY = 256.0 * tileY;
        }

        public void Transform(ICoordinate wgs, ICoordinate world)
        {
            world.X = wgs.X * 128.0 / 180.0 + 128.0;
            double g = Math.Log(Math.Tan((90 + wgs.Y) * Math.PI / 360.0)) / (Math.PI / 180.0);
            world.Y = 128.0 - g * 128.0 / 180.0;

            // For zoom 1, tile (1,0) and longitude 0: world X is 128, times 2 is 256, minus 256 is
            // 0, the tile's left edge.
            world.X = world.X * _Zoom - _TileX;
            world.Y = world.Y * _Zoom - _TileY;
        }

        public void Inverse(ICoordinate world, ICoordinate wgs)
        {
            // Adds the tile offset back and divides by the zoom scale before applying the same
            // world-to-degrees inversion.
            wgs.X = (((world.X + _TileX)/_Zoom ) - 128.0) / 128.0 * 180.0;
            double g = (128.0 - ((world.Y + _TileY)/_Zoom)) / 128.0 * 180.0;
            wgs.Y = (180.0 / Math.PI) * (2.0 * Math.Atan(Math.Exp(g * Math.PI / 180.0)) - Math.PI / 2.0);
        }

        public double ConversionFactor => 1.0;
        public HemisphereType Hemisphere => HemisphereType.Either;
        public bool IsMetric => true;
        public string UnitStr => "m";
    }

    /// <summary>
    /// Uses the same formulas as WGS84ToWorldTransform and gives identical results.
    /// </summary>
    public class WGS84ToGoogleWorldTransform : ITransform
    {

        public WGS84ToGoogleWorldTransform()
        {
        }

        public void Transform(ICoordinate wgs, ICoordinate world)
        {
            world.X = wgs.X * 128.0 / 180.0 + 128.0;
            double g = Math.Log(Math.Tan((90 + wgs.Y) * Math.PI / 360.0)) / (Math.PI / 180.0);
            world.Y = 128.0 - g * 128.0 / 180.0;
        }

        public void Inverse(ICoordinate world, ICoordinate wgs)
        {
            wgs.X = (world.X - 128.0) / 128.0 * 180.0;
            double g = (128.0 - world.Y) / 128.0 * 180.0;
            wgs.Y = (180.0 / Math.PI) * (2.0 * Math.Atan(Math.Exp(g * Math.PI / 180.0)) - Math.PI / 2.0);
        }

        /// <summary>
        /// These four members return fixed constants that do not depend on any coordinate.
        /// </summary>
        public double ConversionFactor => 1.0;
        public HemisphereType Hemisphere => HemisphereType.Either;
        public bool IsMetric => true;
        public string UnitStr => "m";
    }

}
