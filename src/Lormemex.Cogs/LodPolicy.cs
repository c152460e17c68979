namespace Lormemex.Cogs
{
    /// <summary>
    /// Defines the LOD policy the system use to select the detail level to use when
    /// doing rendering.
    /// </summary>
    public enum LodPolicy : int
    {
        /// <summary>
        /// Always select the highest detail level.  The most expensive option.
        /// </summary>
        None = 0x00,

        /// <summary>
        /// Select the detail level based on the distance from the camera to the
        /// bounding volume center of the node.  This will distort detail per distance
        /// for a node scaled non-uniformly (e.g very long or thin meshes).
        /// </summary>
        CenterDistance = 0x01,

        /// <summary>
        /// Select the detail level based on distance-to-camera based on the projected
        /// size (e.g. geometric error) of the highest detail node.  This option
        /// attempts to adopt correctly for a non-uniformly scaled node, unlike
        /// CenterDistance.
        /// </summary>
        GeometricTolerance = 0x02,

        /// <summary>
        /// Same as CenterDistance, but if the center distance is larger than N
        /// bounding volume diagonals, always select the lowest detail level.  The
        /// best of both worlds for large non-uniformly scaled models like pipelines.
        /// </summary>
        LargeModelPredicate = 0x03,
    }
}
