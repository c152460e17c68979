namespace Lormemex.Cogs.Layers
{
    /// <summary>
    /// A layer of entities managed by an <see cref="ILayerController"/>.
    /// </summary>
    public class Layer
    {
    }
}
