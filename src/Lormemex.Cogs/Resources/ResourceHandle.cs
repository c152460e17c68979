namespace Lormemex.Cogs.Resources
{
    /// <summary>
    /// Base class of the handles to resources held by the engine.
    /// </summary>
    public class ResourceHandle
    {
        /// <summary>
        /// Gets the engine's id of the resource; -1 when it has none.
        /// </summary>
        public int ResourceId { get; internal set; } = -1;

        /// <summary>
        /// Gets a value indicating whether the resource has been loaded.
        /// </summary>
        public bool Loaded { get; internal set; }

        /// <summary>
        /// Gets the <see cref="IResources"/> that owns the resource.
        /// </summary>
        public IResources Resources { get; internal set; }
    }
}
