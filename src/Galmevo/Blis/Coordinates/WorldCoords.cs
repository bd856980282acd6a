/*
 * Pairs a local coordinate with a world coordinate derived from it through an ITransform. World
 * reflects Local only after CalcWorld or CalcWorldUsingInverse has run, while TransformLocal and
 * TransformWorld rewrite one coordinate in place. The extent methods read only World, so they give
 * a meaningful bounding box only once world values are computed. Saving writes Local then World,
 * and loading reads them back in that same order.
 */
using System.IO;

namespace Galmevo.Blis.Coordinates
{
    /// <summary>
    /// Holds a local coordinate and its calculated world coordinate.
    /// </summary>
    public class WorldCoords
    {
        public Vector3D Local { get; set; }
        public Vector3D World { get; set; }

        public WorldCoords()
        {
            Local = new Vector3D();
            World = new Vector3D();
        }

        public WorldCoords(double x, double y, double z)
        {
            Local = new Vector3D(x, y, z);
            World = new Vector3D();
        }

        public WorldCoords(ICoordinate coords)
        {
            Local = new Vector3D(coords);
            World = new Vector3D();
        }

        public void CalcWorld(ITransform trans)
        {
            trans.Transform(Local, World);
        }

        public void CalcWorldUsingInverse(ITransform trans)
        {
            trans.Inverse(Local, World);
        }

        public void TransformLocal(ITransform trans)
        {
            // Local is both source and destination, so the transform writes back into the object
            // it reads from.
            trans.Transform(Local, Local);
        }

        public void TransformWorld(ITransform trans)
        {
            trans.Transform(World, World);
        }

        public void ApplyUnitsScale(double scale)
        {
            // Only Local is scaled, so World must be recalculated afterwards to pick up the
            // change.
            Local.Scale(scale);
        }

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
            // Each bound is checked on its own; with bounds seeded at Double.MaxValue and
            // Double.MinValue, as the extent methods in MapData do, the first point sets all four.
            if (World.X < minx) minx = World.X;
            if (World.X > maxx) maxx = World.X;
            if (World.Y < miny) miny = World.Y;
            if (World.Y > maxy) maxy = World.Y;
        }

        public virtual void InflateExtent(ref double minx, ref double maxx, ref double miny, ref double maxy, double offsetX, double offsetY)
        {
            // Grows the box by the offsets on both sides, e.g. World.X 10 with offsetX 2 covers 8
            // to 12.
            if (World.X - offsetX < minx) minx = World.X - offsetX;
            if (World.X + offsetX > maxx) maxx = World.X + offsetX;
            if (World.Y - offsetY < miny) miny = World.Y - offsetY;
            if (World.Y + offsetY > maxy) maxy = World.Y + offsetY;
        }
    }
}
