namespace Lormemex.Cogs.Components
{
    /// <summary>
    /// The ScriptComponent allows scripts to be attached to entities.
    /// </summary>
    public class ScriptComponent : Component
    {
        /// <summary>
        /// The script text and its flags are stored as fields 0 and 1 of component 29, extension 0.
        /// </summary>
        private string source;
        private ScriptFlags flags;

        /// <summary>
        /// Gets or sets the source code.
        /// </summary>
        /// <value>
        /// The source code.
        /// </value>
        public string Source
        {
            get => runtime.GetField(container, extensionId, componentId, sourceId, ref source);
            set => runtime.SetField(container, extensionId, componentId, sourceId, ref source, value);
        }

        /// <summary>
        /// Gets or sets the flags.
        /// </summary>
        /// <value>
        /// The flags.
        /// </value>
        public ScriptFlags Flags
        {
            get => runtime.GetField(container, extensionId, componentId, flagsId, ref flags);
            set => runtime.SetField(container, extensionId, componentId, flagsId, ref flags, value);
        }

        /// <inheritdoc/>
        public override int GetComponentId() => componentId;

        /// <inheritdoc/>
        public override int GetExtensionId() => extensionId;

        /// <summary>
        /// Each index must stay matched to its property, since the index alone tells Source and
        /// Flags apart in the runtime calls.
        /// </summary>
        private static readonly int extensionId = 0;
        private static readonly int componentId = 29;

        private static readonly int sourceId = 0;
        private static readonly int flagsId = 1;
    }
}
