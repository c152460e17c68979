using System;
namespace Lormemex.Cogs
{
    /// <summary>
    /// Defines the different blending modes.
    /// </summary>
    public enum BlendMode : int
    {
        /// <summary>
        /// Standard blending mode, with BlendSrcAlpha and BlendInvSrcAlpha as
        /// source and destination blend respectively.
        /// </summary>
        Blend = 0x0,

        /// <summary>
        /// Additive blending mode, with blend source and destination set to
        /// BlendOne.
        /// </summary>
        Add = 0x1,

        /// <summary>
        /// Standard blending mode with pre-multiplied alpha, with the blend
        /// source set to BlendOne and destination set to BlendInvSrcAlpha.
        /// </summary>
        PremultipliedBlend = 0x2,

        /// <summary>
        /// This mode has no effect unless multi-sample anti-aliasing is active.
        /// </summary>
        AlphaToCoverage = 0x3,

        /// <summary>
        /// No blending.
        /// </summary>
        None = 0x4,

        Zero = 0x5,

        One_One_Zero_InverseSourceAlpha = 0x6,

        InverseSourceAlpha_SourceAlpha = 0x7,
    }

    /// <summary>
    /// Default is bit 0 and stays distinct from None, which is 0.
    /// </summary>
    [Flags]
    public enum MaterialFlags : int
    {
        None = 0x0,
        Default = 0x1 << 0,

        MasterTransparency = 0x1 << 1,
        Backdrop = 0x1 << 2,
        OverrideColor = 0x1 << 3,
        OverrideAlpha = 0x1 << 4,
        OverrideTextures = 0x1 << 5,
        OverrideProperties = 0x1 << 6,

        /// <summary>
        /// 0xf8 is bits 3 through 7. That covers OverrideColor, OverrideAlpha, OverrideTextures and
        /// OverrideProperties, plus bit 7, which has no named member.
        /// </summary>
        Override = 0xf8,

        /// <summary>
        /// Sprite starts at bit 8, so it lies outside Override.
        /// </summary>
        Sprite = 0x1 << 8,

        CustomBucket = 0x1 << 9,
    }
}
