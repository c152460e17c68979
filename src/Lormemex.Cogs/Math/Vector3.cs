using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Math
{
    /// <summary>
    /// Three component single precision vector, laid out as the engine's vec3.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Vector3
    {
        /// <summary>
        /// The fields must stay X, Y, Z with nothing added, since the sequential layout has to
        /// match the engine's vec3.
        /// </summary>
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static readonly Vector3 Zero = new Vector3(0, 0, 0);

        public static readonly Vector3 UnitZ = new Vector3(0, 0, 1);

        /// <summary>
        /// Gets the length of the vector.
        /// </summary>
        public float Length => (float)System.Math.Sqrt(X * X + Y * Y + Z * Z);

        /// <summary>
        /// Scales the vector to unit length in place.
        /// </summary>
        public void Normalize()
        {
            float length = Length;
            // A zero vector is left as it is, since dividing by a zero length would give NaN
            // components.
            if (length > 0)
            {
                X /= length;
                Y /= length;
                Z /= length;
            }
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            // t is not clamped: 0 gives a, 1 gives b, and other values extrapolate, e.g. a
            // (0,0,0), b (2,0,0), t 1.5 gives (3,0,0).
            return a + (b - a) * t;
        }

        public static void Lerp(ref Vector3 a, ref Vector3 b, float t, ref Vector3 result)
        {
            result = Lerp(a, b, t);
        }

        /// <summary>
        /// Rotates a vector by a quaternion.
        /// </summary>
        public static Vector3 Transform(Vector3 v, Quaternion q)
        {
            // v' = v + 2w (u x v) + 2 u x (u x v), u = (q.X, q.Y, q.Z)
            var u = new Vector3(q.X, q.Y, q.Z);
            var uv = Cross(u, v);
            var uuv = Cross(u, uv);
            // This is a pure rotation only when q is unit length; any other q also scales the
            // result.
            return v + uv * (2 * q.W) + uuv * 2;
        }

        internal static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        internal static float Dot(Vector3 a, Vector3 b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        public static Vector3 operator -(Vector3 v) => new Vector3(-v.X, -v.Y, -v.Z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

        public static Vector3 operator *(Vector3 v, float s) => new Vector3(v.X * s, v.Y * s, v.Z * s);

        public static Vector3 operator *(float s, Vector3 v) => v * s;

        public override string ToString() => $"({X}, {Y}, {Z})";
    }
}
