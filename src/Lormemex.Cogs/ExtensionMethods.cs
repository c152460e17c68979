/*
 * Converts between Math.Color and Math.Vector4, keeping R, G, B, A in X, Y, Z, W order.
 */
using System;

namespace Lormemex.Cogs
{
  internal static class ExtensionMethods
  {
    public static float[] ToFloatArray(this Math.Color color)
    {
      return new[] { color.R, color.G, color.B, color.A };
    }

    public static Math.Vector4 ToVector4(this Math.Color color)
    {
      var v = color.ToFloatArray();
      return new Math.Vector4(v[0], v[1], v[2], v[3]);
    }

    public static Math.Color ToColor(this Math.Vector4 color)
    {
      // W, which ToVector4 fills from A, is passed first; each component is scaled by 255 and
      // truncated, so 0.5 gives 127.
      return Math.Color.FromArgb((int)(color.W * 255f), (int)(color.X * 255f), (int)(color.Y * 255f), (int)(color.Z * 255f));
    }
  }
}
