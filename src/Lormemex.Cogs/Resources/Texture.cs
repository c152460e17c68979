namespace Lormemex.Cogs.Resources
{
    /// <summary>
    /// A texture held by the engine.
    /// </summary>
    public class Texture : TextureHandle
    {
    }
}
