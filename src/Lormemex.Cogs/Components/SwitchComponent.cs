namespace Lormemex.Cogs.Components
{
    /// <summary>
    /// This component allows us to more easily implement functionality that behaves like the OSG Switch node.
    /// </summary>
    public class SwitchComponent : DynamicComponent
    {
        /// <summary>
        /// Selects one child to show. This class does no range check, so any int, including a
        /// negative one, is passed to the runtime as is.
        /// </summary>
        private int whichChild;

        /// <summary>
        /// Gets or sets which child will be visible.
        /// </summary>
        public int WhichChild
        {
            get => runtime.GetField(container, extensionId, componentId, whichChildId, ref whichChild);
            set => runtime.SetField(container, extensionId, componentId, whichChildId, ref whichChild, value);
        }

        /// <summary>
        /// Get <see cref="DynamicComponent"/> id.
        /// </summary>
        /// <returns></returns>
        public override int GetComponentId() => componentId;

        /// <summary>
        /// Get <see cref="DynamicComponent"/> extension id.
        /// </summary>
        /// <returns></returns>
        public override int GetExtensionId() => extensionId;

        /// <summary>
        /// Extension 0, component 39. WhichChild is the single field, at index 0.
        /// </summary>
        private static readonly int extensionId = 0;
        private static readonly int componentId = 39;

        private static readonly int whichChildId = 0;
    }
}
