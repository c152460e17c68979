namespace Lormemex.Cogs
{
    /// <summary>
    /// Defines how vertices are assembled into primitives.
    /// </summary>
    public enum PrimitiveType : int
    {
        TriangleList = 0,
        TriangleStrip,
        LineList,
        LineStrip,
        PointList,
    }

    /// <summary>
    /// Defines the primitives a shape is made of.
    /// </summary>
    public enum ShapePrimitiveType : int
    {
        /// <summary>
        /// Members match PrimitiveType one for one and in order, so a cast between the two keeps
        /// the meaning.
        /// </summary>
        TriangleList = 0,
        TriangleStrip,
        LineList,
        LineStrip,
        PointList,
    }

    /// <summary>
    /// Defines the shape a mesh generator creates.
    /// </summary>
    public enum ShapeType : int
    {
        /// <summary>
        /// None is 0, the value of a ShapeType that was never set.
        /// </summary>
        None = 0,
        Cube,
        Sphere,
        Cone,
        Cylinder,
        Plane,
    }
}
