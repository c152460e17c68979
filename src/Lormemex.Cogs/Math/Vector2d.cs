using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Math
{
    /// <summary>
    /// Two component double precision vector, laid out as the engine's dvec2.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Vector2d
    {
        /// <summary>
        /// Field order X, Y is the layout of the engine's dvec2.
        /// </summary>
        public double X;
        public double Y;

        public Vector2d(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
