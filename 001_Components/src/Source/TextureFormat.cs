using System;

namespace Lormemex.Cogs
{
    /// <summary>
    /// Pixel formats of textures loaded from memory.
    /// </summary>
    public enum TextureFormat : int
    {
        Unknown = 0,
        R8,
        R8G8,
        R8G8B8,
        R8G8B8A8,
        R32Float,
        R32G32B32A32Float,
    }

    [Flags]
    public enum TextureLoadFlags
    {
        None = 0,
        NoMipMaps = 0x1 << 0,
        LinearColorSpace = 0x1 << 1,
    }

    [Flags]
    public enum ModelLoadFlags
    {
        None = 0,
        NeverRelease = 0x1 << 0,
    }
}
