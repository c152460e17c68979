namespace Lormemex.Cogs
{
    /// <summary>
    /// Defines the type of light.
    /// </summary>
    public enum LightType : int
    {
        /// <summary>
        /// A directional light, pointing infinitely far
        /// towards a specific direction.
        /// </summary>
        Directional = 0x00,

        /// <summary>
        /// A point light shining from a single position
        /// in all directions.
        /// </summary>
        Point = 0x01,

        /// <summary>
        /// A spot light shining from a specific position
        /// casting a cone towards a specific direction.
        /// </summary>
        Spot = 0x02,
    }
}
