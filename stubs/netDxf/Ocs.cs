// Part of the netDxf stand-in (netDxf is not served): the DXF arbitrary axis algorithm, moving a
// point between world coordinates and the object coordinate system of an extrusion direction.
using System;

namespace netDxf
{
    internal static class Ocs
    {
        private static void Axes(Vector3 normal, out Vector3 ax, out Vector3 ay, out Vector3 az)
        {
            double len = Math.Sqrt(normal.X * normal.X + normal.Y * normal.Y + normal.Z * normal.Z);
            az = len == 0 ? new Vector3(0, 0, 1) : new Vector3(normal.X / len, normal.Y / len, normal.Z / len);
            ax = Math.Abs(az.X) < 1.0 / 64 && Math.Abs(az.Y) < 1.0 / 64
                ? Cross(new Vector3(0, 1, 0), az)
                : Cross(new Vector3(0, 0, 1), az);
            double lx = Math.Sqrt(ax.X * ax.X + ax.Y * ax.Y + ax.Z * ax.Z);
            ax = new Vector3(ax.X / lx, ax.Y / lx, ax.Z / lx);
            ay = Cross(az, ax);
        }

        private static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        private static double Dot(Vector3 a, Vector3 b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        public static Vector3 ToOcs(Vector3 world, Vector3 normal)
        {
            Axes(normal, out var ax, out var ay, out var az);
            return new Vector3(Dot(world, ax), Dot(world, ay), Dot(world, az));
        }

        public static Vector3 ToWorld(Vector3 ocs, Vector3 normal)
        {
            Axes(normal, out var ax, out var ay, out var az);
            return new Vector3(
                ocs.X * ax.X + ocs.Y * ay.X + ocs.Z * az.X,
                ocs.X * ax.Y + ocs.Y * ay.Y + ocs.Z * az.Y,
                ocs.X * ax.Z + ocs.Y * ay.Z + ocs.Z * az.Z);
        }
    }
}
