/*
 * Gives an implementer a read-write integer render layer.
 */
namespace Lormemex.Cogs
{
    public interface IRenderLayer
    {
        int RenderLayer { get; set; }
    }
}
