using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Math
{
    /// <summary>
    /// Three component double precision vector, laid out as the engine's dvec3.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Vector3d
    {
        /// <summary>
        /// The fields must stay X, Y, Z to match the engine's dvec3 layout.
        /// </summary>
        public double X;
        public double Y;
        public double Z;

        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static readonly Vector3d Zero = new Vector3d(0, 0, 0);

        /// <summary>
        /// Rotates a vector by a quaternion.
        /// </summary>
        public static void Transform(ref Vector3d v, ref Quaternion q, out Vector3d result)
        {
            double x = q.X, y = q.Y, z = q.Z, w = q.W;
            // t = 2 (u x v), v' = v + w t + u x t
            double tx = 2 * (y * v.Z - z * v.Y);
            double ty = 2 * (z * v.X - x * v.Z);
            double tz = 2 * (x * v.Y - y * v.X);
            // The whole result is built before it is assigned, so result may be the same variable
            // as v.
            result = new Vector3d(
                v.X + w * tx + (y * tz - z * ty),
                v.Y + w * ty + (z * tx - x * tz),
                v.Z + w * tz + (x * ty - y * tx));
        }

        public static void Add(ref Vector3d a, ref Vector3d b, out Vector3d result)
        {
            // result may be the same variable as a or b, which UpdateParentTransform relies on.
            result = new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }
    }
}
