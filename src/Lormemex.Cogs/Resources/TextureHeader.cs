namespace Lormemex.Cogs.Resources
{
    /// <summary>
    /// Header information of a texture file, read by an <see cref="ITextureLoader"/> before the texture itself.
    /// </summary>
    public class TextureHeader
    {
    }
}
