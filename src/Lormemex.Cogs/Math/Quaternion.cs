/*
 * Stores a rotation as X, Y, Z, W in sequential layout and builds, blends and composes rotations.
 * FromVectorRotation and Slerp finish with Normalize, and FromVectorRotation also reuses
 * FromAxisAngle for its half-turn case.
 */
using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Math
{
    /// <summary>
    /// Rotation quaternion, laid out as the engine's quat (X, Y, Z, W).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Quaternion
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Quaternion(float x, float y, float z, float w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        public static readonly Quaternion Identity = new Quaternion(0, 0, 0, 1);

        /// <summary>
        /// Creates a rotation of <paramref name="angle"/> radians around a unit axis.
        /// </summary>
        internal static Quaternion FromAxisAngle(Vector3 axis, float angle)
        {
            // Uses half the angle, so a turn of PI about Z gives (0, 0, 1, 0).
            float s = (float)System.Math.Sin(angle / 2);
            return new Quaternion(axis.X * s, axis.Y * s, axis.Z * s, (float)System.Math.Cos(angle / 2));
        }

        /// <summary>
        /// Creates the shortest rotation that turns the direction <paramref name="from"/> into <paramref name="to"/>.
        /// </summary>
        public static Quaternion FromVectorRotation(Vector3 from, Vector3 to)
        {
            from.Normalize();
            to.Normalize();
            float dot = Vector3.Dot(from, to);
            // Near-opposite vectors leave both the cross product and 1 + dot near zero, so a half
            // turn about a perpendicular axis is used instead. Y is tried when from lies along X.
            if (dot < -0.999999f)
            {
                var axis = Vector3.Cross(new Vector3(1, 0, 0), from);
                if (axis.Length < 1e-6f)
                {
                    axis = Vector3.Cross(new Vector3(0, 1, 0), from);
                }
                axis.Normalize();
                return FromAxisAngle(axis, (float)System.Math.PI);
            }
            var c = Vector3.Cross(from, to);
            // The cross product is sin θ along the axis and 1 + dot is 1 + cos θ, which normalizes
            // to the half-angle form. Turning X into Y gives (0, 0, 1, 1), then (0, 0, 0.707,
            // 0.707).
            var q = new Quaternion(c.X, c.Y, c.Z, 1 + dot);
            q.Normalize();
            return q;
        }

        internal void Normalize()
        {
            float length = (float)System.Math.Sqrt(X * X + Y * Y + Z * Z + W * W);
            X /= length;
            Y /= length;
            Z /= length;
            W /= length;
        }

        /// <summary>
        /// Spherical interpolation between two rotations.
        /// </summary>
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            double dot = a.X * b.X + a.Y * b.Y + a.Z * b.Z + a.W * b.W;
            // q and -q are the same rotation, so flipping b makes the blend take the shorter arc.
            if (dot < 0)
            {
                b = new Quaternion(-b.X, -b.Y, -b.Z, -b.W);
                dot = -dot;
            }
            double wa, wb;
            // For near-equal rotations sin θ is tiny, so plain linear weights are used, and
            // Normalize below restores unit length.
            if (dot > 0.9995)
            {
                wa = 1 - t;
                wb = t;
            }
            else
            {
                // With dot 0 and t 0.5, θ = PI/2, sin θ = 1, and both weights are about 0.707. t
                // is not clamped.
                double theta = System.Math.Acos(dot);
                double sin = System.Math.Sin(theta);
                wa = System.Math.Sin((1 - t) * theta) / sin;
                wb = System.Math.Sin(t * theta) / sin;
            }
            var q = new Quaternion((float)(wa * a.X + wb * b.X), (float)(wa * a.Y + wb * b.Y),
                (float)(wa * a.Z + wb * b.Z), (float)(wa * a.W + wb * b.W));
            q.Normalize();
            return q;
        }

        /// <summary>
        /// Combines two rotations: <paramref name="result"/> applies <paramref name="b"/> first, then <paramref name="a"/>.
        /// </summary>
        public static void Multiply(ref Quaternion a, ref Quaternion b, out Quaternion result)
        {
            // Every component is computed before result is assigned, so result may be the same
            // variable as a or b.
            result = new Quaternion(
                a.W * b.X + a.X * b.W + a.Y * b.Z - a.Z * b.Y,
                a.W * b.Y - a.X * b.Z + a.Y * b.W + a.Z * b.X,
                a.W * b.Z + a.X * b.Y - a.Y * b.X + a.Z * b.W,
                a.W * b.W - a.X * b.X - a.Y * b.Y - a.Z * b.Z);
        }
    }
}
