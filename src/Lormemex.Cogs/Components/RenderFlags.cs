using System;

namespace Lormemex.Cogs.Components
{
    /// <summary>
    /// Flags that control how an entity is rendered.
    /// </summary>
    [Flags]
    public enum RenderFlags : int
    {
        None = 0,
        /// <summary>
        /// Each flag occupies its own bit, so flags combine with bitwise OR. For example,
        /// CastShadows | Custom is 0x5.
        /// </summary>
        CastShadows = 0x1 << 0,
        DisableCulling = 0x1 << 1,
        Custom = 0x1 << 2,
    }

    /// <summary>
    /// Render layers; a camera's layer mask selects the layers it draws.
    /// </summary>
    [Flags]
    public enum RenderLayers : int
    {
        None = 0,
        Default = 0x1 << 0,
        Overlay = 0x1 << 1,
        Annotations = 0x1 << 2,
        /// <summary>
        /// ~0 is -1, which sets every bit, including layers not named here.
        /// </summary>
        All = ~0,
    }
}
