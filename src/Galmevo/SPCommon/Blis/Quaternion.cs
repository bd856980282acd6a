using System;
using Galmevo.EVLibrary;

namespace Galmevo.SPCommon.Blis
{
    /// <summary>Rotations given as axis and angle (the form X3D viewpoints take).</summary>
    public static class Quaternion
    {
        /// <summary>
        /// The rotation (axis, angle in radians) that turns the default X3D camera (looking along
        /// -Z with +Y up) to look from camera at centre with the given up direction.
        /// </summary>
        public static void Convert_Camera_Model(T3DVector camera, T3DVector centre, T3DVector up, out T3DVector axis, out double angle)
        {
            T3DVector f = Unit(centre - camera);
            T3DVector r = Unit(f.CrossProduct(up));
            T3DVector u = r.CrossProduct(f);
            // rotation matrix whose columns are the camera's x (right), y (up) and z (back) axes
            double m00 = r.X, m01 = u.X, m02 = -f.X;
            double m10 = r.Y, m11 = u.Y, m12 = -f.Y;
            double m20 = r.Z, m21 = u.Z, m22 = -f.Z;
            // to a unit quaternion (w, x, y, z), then to axis and angle
            double w, x, y, z, trace = m00 + m11 + m22;
            if (trace > 0)
            {
                double s = Math.Sqrt(trace + 1) * 2;
                w = s / 4; x = (m21 - m12) / s; y = (m02 - m20) / s; z = (m10 - m01) / s;
            }
            else if (m00 > m11 && m00 > m22)
            {
                double s = Math.Sqrt(1 + m00 - m11 - m22) * 2;
                w = (m21 - m12) / s; x = s / 4; y = (m01 + m10) / s; z = (m02 + m20) / s;
            }
            else if (m11 > m22)
            {
                double s = Math.Sqrt(1 + m11 - m00 - m22) * 2;
                w = (m02 - m20) / s; x = (m01 + m10) / s; y = s / 4; z = (m12 + m21) / s;
            }
            else
            {
                double s = Math.Sqrt(1 + m22 - m00 - m11) * 2;
                w = (m10 - m01) / s; x = (m02 + m20) / s; y = (m12 + m21) / s; z = s / 4;
            }
            angle = 2 * Math.Acos(Math.Max(-1, Math.Min(1, w)));
            double sinHalf = Math.Sqrt(Math.Max(0, 1 - w * w));
            axis = sinHalf < 1e-9 ? new T3DVector(0, 0, 1) : new T3DVector(x / sinHalf, y / sinHalf, z / sinHalf);
        }

        private static T3DVector Unit(T3DVector v)
        {
            double m = v.Magnitude();
            return m > 0 ? new T3DVector(v.X / m, v.Y / m, v.Z / m) : new T3DVector(0, 0, -1);
        }
    }
}
