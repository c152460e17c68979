namespace Lormemex.Cogs.Resources
{
    /// <summary>
    /// A material held by the engine.
    /// </summary>
    public class Material : MaterialHandle
    {
    }
}
