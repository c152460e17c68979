namespace Lormemex.Cogs
{
    /// <summary>
    /// Defines the addressing mode for a texture.
    /// </summary>
    public enum AddressMode : int
    {
        /// <summary>
        /// Clamp to border.
        /// </summary>
        Clamp = 0,

        /// <summary>
        /// Wrap (repeated).
        /// </summary>
        Wrap = 1,

        /// <summary>
        /// Mirror (the texture is mirrored every other repetition).
        /// </summary>
        Mirror = 2,

        /// <summary>
        /// Border (a user specified color).
        /// </summary>
        Border = 3,
    }
}
