/*
 * Texture loader contract whose Load takes an optional TextureHeader, null when omitted.
 */
namespace Lormemex.Cogs.Resources
{
    public interface ITextureLoader
    {
        bool CanLoad(string fileName);
        TextureHeader LoadHeader(string fileName);
        Texture Load(string fileName, TextureHeader header = null);
    }
}
