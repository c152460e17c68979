using System;
namespace Lormemex.Cogs
{
    [Flags]
    public enum AssetFlags
    {
        None = 0,
        InstantiateOnDemand = 0x1 << 0,
        RelativePaths = 0x1 << 1,
        OverrideMaterial = 0x1 << 2,
    }

    /// <summary>
    /// Public flags use bits 0 to 5. ClearScene and NoDefault sit at bits 16 and 17, clear of them.
    /// </summary>
    [Flags]
    public enum AssetLoadFlags
    {
        None = 0x0,
        ForceSynchronous = 0x1 << 0,
        Reload = 0x1 << 1,
        AutoReload = 0x1 << 2,
        NoDefaultName = 0x1 << 3,
        ForceUnique = 0x1 << 4,
        DoNotCache = 0x1 << 5,

        // GenericRuntime flags, not supposed to be used directly
        ClearScene = 0x1 << 16,
        NoDefault = 0x1 << 17,
    }

    [Flags]
    public enum AssetWriteFlags
    {
        None = 0,

        /// Write the actual geometry when writing out the asset.
        Geometry = 0x1 << 0,

        /// Make the xml output readable.
        PrettyPrint = 0x1 << 1,

        /// Remove extended attributes not (yet) xml representable.
        Strip = 0x1 << 2,

        /// Compress geometry data areas for better data storage.
        Compress = 0x1 << 3,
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
