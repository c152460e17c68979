/*
 * Lists five curve shapes: linear and four in-out easing variants.
 */
namespace Lormemex.Cogs.Animation
{
    public enum AnimationCurveType
    {
        Linear,
        InOutQuad,
        InOutCubic,
        InOutElastic,
        InOutBack,
    }
}
