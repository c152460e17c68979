namespace Lormemex.Cogs
{
    /// <summary>
    /// Defines the camera projection.
    /// </summary>
    public enum ProjectionMode : int
    {
        /// <summary>
        /// Perspective is 0, so an unset ProjectionMode means perspective.
        /// </summary>
        Perspective = 0,
        Orthographic,
    }

    /// <summary>
    /// Defines the order independent transparency technique.
    /// </summary>
    public enum OrderIndependentTransparencyMode : int
    {
        /// <summary>
        /// Disabled is 0, the value of an unset field.
        /// </summary>
        Disabled = 0,
        Regular,
        HighQuality,
    }
}
