using System.Runtime.InteropServices;

using Lormemex.Cogs.Interop;

namespace Lormemex.Cogs.Components
{
    /// <summary>
    /// Scales an entity so its size is at least <see cref="MinSize"/> when rendered through <see cref="Camera"/>
    /// </summary>
    /// <seealso cref="Lormemex.Cogs.DynamicComponent" />
    public class BoundedSizeComponent : DynamicComponent
    {
        private static readonly int extensionId = 0;
        /// <summary>
        /// MinSize uses field 0 and Camera uses field 1, both under component 44.
        /// </summary>
        private static readonly int componentId = 44;
        private static readonly int minSizeId = 0;
        private static readonly int cameraId = 1;
        private float minSize;
        private Entity camera;
        /// <summary>
        /// Gets or sets the minimum size.
        /// </summary>
        /// <value>
        /// The minimum size.
        /// </value>
        public float MinSize
        {
            get
            {
                // The getter throws away GetField's return value and returns minSize instead. It
                // therefore depends on GetField writing the current value into the field through
                // the ref.
                _ = runtime.GetField ( container, extensionId, componentId, minSizeId, ref minSize );
                return minSize;
            }
            set
            {
                runtime.SetField ( container, extensionId, componentId, minSizeId, ref minSize, value );
            }
        }

        /// <summary>
        /// Gets or sets the camera.
        /// </summary>
        /// <value>
        /// The camera.
        /// </value>
        public Entity Camera
        {
            get
            {
                // The same pattern as MinSize: the getter returns camera exactly as GetField left
                // it.
                _ = runtime.GetField ( container, extensionId, componentId, cameraId, ref camera );
                return camera;
            }
            set
            {
                runtime.SetField ( container, extensionId, componentId, cameraId, ref camera, value );
            }
        }

        /// <summary>
        /// Gets the component ID.
        /// </summary>
        /// <returns>Component ID of this component.</returns>
        public override int GetComponentId ()
        {
            return componentId;
        }

        /// <summary>
        /// Gets the extension ID.
        /// </summary>
        /// <returns>Extension ID this component belongs to.</returns>
        public override int GetExtensionId ()
        {
            return extensionId;
        }
    }
}
