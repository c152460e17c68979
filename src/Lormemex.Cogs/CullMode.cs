namespace Lormemex.Cogs
{
    /// <summary>
    /// Defines the cull mode.
    /// </summary>
    public enum CullMode : int
    {
        /// <summary>
        /// None, let the renderer decide.
        /// </summary>
        None = 0x0,

        /// <summary>
        /// Back face culling.
        /// </summary>
        Back = 0x1,

        /// <summary>
        /// Front face culling.
        /// </summary>
        Front = 0x2
    }
}
