namespace Lormemex.Cogs.Resources
{
    /// <summary>
    /// A model held by the engine.
    /// </summary>
    public class Model : ModelHandle
    {
    }
}
