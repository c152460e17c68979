namespace Lormemex.Cogs.Interaction
{
    /// <summary>
    /// A navigation mode of the runtime's camera, supplied by the framework that hosts the runtime.
    /// </summary>
    public interface INavigationMode
    {
    }
}
