namespace Lormemex.Cogs.Resources
{
    /// <summary>
    /// An instance of a material held by the engine.
    /// </summary>
    public class MaterialInstance : MaterialInstanceHandle
    {
    }
}
