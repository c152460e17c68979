using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Math
{
    /// <summary>
    /// Axis aligned bounding box. A box whose Min exceeds its Max is empty.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BoundingBox
    {
        public Vector3 Min;
        public Vector3 Max;

        public Vector3 Center => (Min + Max) * 0.5f;

        public Vector3 Size => Max - Min;

        public bool IsEmpty()
        {
            // Equal Min and Max is not empty, so a single point or flat box counts as non-empty.
            return Min.X > Max.X || Min.Y > Max.Y || Min.Z > Max.Z;
        }
    }
}
