namespace Lormemex.Cogs
{
    /// <summary>
    /// Defines the built-in images.
    /// </summary>
    public enum ImageType : int
    {
        /// <summary>
        /// Standard check board texture (smooth)
        /// </summary>
        CheckerBoard = 0x1,

        /// <summary>
        /// Colorful check board texture (not so smooth)
        /// </summary>
        ColorfulCheckerBoard = 0x2,

        /// <summary>
        /// 3 By 3 Dirt texture
        /// </summary>
        Dirt = 0x3,

        /// <summary>
        /// 3 By 3 Steel texture
        /// </summary>
        Steel = 0x4,

        /// <summary>
        /// 3D direction vector color cube.
        /// </summary>
        ColorCube = 0x5,

        /// <summary>
        /// Values jump from 0x06 to 0x08, leaving 0x07 unused here.
        /// </summary>
        Sky = 0x06,

        SkyRadiance = 0x08,

        SkyIrradiance = 0x09,

        SkyAmbientIrradiance = 0x0A,

        SubseaRadiance = 0x0B,

        GradientRainbow = 0x0C,
        GradientHeat = 0x0D,

        /// <summary>
        /// No image specified.
        /// </summary>
        None = 0x0,
    }

    /// <summary>
    /// All is -1, which sets every bit of an int and so covers any layer, while None is 0.
    /// </summary>
    public enum LightingLayers : int
    {
        None = 0x00,
        Default = 0x01,
        All = -1,
    }
}
