using Lormemex.Cogs.Math;


namespace Lormemex.Cogs.Components
{
    /// <summary>
    /// A Component defining the near limit
    /// </summary>
    public class NearLimitComponent : DynamicComponent
    {
        private float nearPlaneLimit;

        /// <summary>
        /// Get or set the near limit
        /// </summary>
        /// <remarks>
        /// NearPlaneLimit should be minimum the near clipping limit of the <see cref="CogsCameraComponent"/>. For very large areas (relatively to the size of the objects), where near clipping can be ignored this value will have little to no affect.
        /// </remarks>
        public float NearPlaneLimit
        {
            get => runtime.GetField(container, extensionId, componentId, nearPlaneLimitId, ref nearPlaneLimit);
            set => runtime.SetField(container, extensionId, componentId, nearPlaneLimitId, ref nearPlaneLimit, value);
        }

        /// <inheritdoc/>
        public override int GetComponentId() => NearLimitComponent.componentId;

        /// <inheritdoc/>
        public override int GetExtensionId() => NearLimitComponent.extensionId;

        private static readonly int extensionId = 0;
        private static readonly int componentId = 16;

        /// <summary>
        /// This is the only field, so its index is 0. It is the sole argument that ties
        /// NearPlaneLimit to its runtime value.
        /// </summary>
        private static readonly int nearPlaneLimitId = 0;
    }
}
