namespace Lormemex.Cogs.Components
{
    /// <summary>
    /// Scales the scene object's onscreen size to be constant
    /// </summary> 
    public class ScreenSizeComponent : Component
    {
        private Entity camera;

        private float minSize;

        /// <summary>
        /// Get or set the Camera <see cref="CogsCameraComponent" /> to use. If <see langword="null" />, <see cref="CogsViewComponent"/> is used for size calculation.
        /// </summary>
        public Entity Camera
        {
            get => runtime.GetField(container, extensionId, componentId, cameraId, ref camera);
            set => runtime.SetField(container, extensionId, componentId, cameraId, ref camera, value);
        }

        /// <summary>
        /// Gets or sets the minimum size.
        /// </summary>
        /// <value>
        /// The minimum size, measured as a fraction of the screen height.
        /// </value>
        public float MinSize
        {
            // MinSize is a fraction of screen height, so 0.05 means the object keeps at least a
            // twentieth of the screen height.
            get => runtime.GetField(container, extensionId, componentId, minSizeId, ref minSize);
            set => runtime.SetField(container, extensionId, componentId, minSizeId, ref minSize, value);
        }

        /// <inheritdoc/>
        override public int GetComponentId() => componentId;

        /// <inheritdoc/>
        override public int GetExtensionId() => extensionId;

        /// <summary>
        /// Extension 0, component 40. Camera is field 0 and MinSize is field 1.
        /// </summary>
        private static readonly int extensionId = 0;
        private static readonly int componentId = 40;

        private static readonly int cameraId = 0;
        private static readonly int minSizeId = 1;
    }
}
