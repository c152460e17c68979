namespace Lormemex.Cogs.Math
{
    /// <summary>
    /// Scalar helper functions.
    /// </summary>
    public static class MathHelper
    {
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        /// <summary>
        /// Wraps an angle in radians into the range (-PI, PI].
        /// </summary>
        public static float WrapAngle(float angle)
        {
            double twoPi = 2 * System.Math.PI;
            double wrapped = System.Math.IEEERemainder(angle, twoPi);
            // IEEERemainder yields values in [-PI, PI]; adding 2 PI maps -PI to PI so the range is
            // (-PI, PI].
            if (wrapped <= -System.Math.PI)
            {
                wrapped += twoPi;
            }
            return (float)wrapped;
        }
    }
}
