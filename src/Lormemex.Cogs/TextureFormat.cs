namespace Lormemex.Cogs
{
    /// <summary>
    /// Pixel formats of textures loaded from memory.
    /// </summary>
    public enum TextureFormat : int
    {
        /// <summary>
        /// The zero default names no pixel layout.
        /// </summary>
        Unknown = 0,
        R8,
        R8G8,
        R8G8B8,
        R8G8B8A8,
        R32Float,
        R32G32B32A32Float,
    }
}
