using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Math
{
    /// <summary>
    /// Color with single precision components in the range [0, 1].
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Color
    {
        public float R;
        public float G;
        public float B;
        public float A;

        public Color(float r, float g, float b, float a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public static readonly Color White = new Color(1, 1, 1, 1);

        /// <summary>
        /// Creates a color from 8-bit alpha, red, green and blue components.
        /// </summary>
        public static Color FromArgb(int a, int r, int g, int b)
        {
            // Components are divided by 255 without clamping, so values outside 0..255 give
            // components outside [0, 1]; 128 gives about 0.502.
            return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
        }
    }
}
