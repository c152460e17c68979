namespace Lormemex.Cogs.Resources
{
    /// <summary>
    /// A mesh held by the engine.
    /// </summary>
    public class Mesh : MeshHandle
    {
    }
}
