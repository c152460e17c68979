using Lormemex.Cogs.Math;
using Lormemex.Cogs.Resources;

namespace Lormemex.Cogs.Components
{
    /// <summary>
    /// A component for displaying a screen space image.
    /// </summary>
    /// <seealso cref="Component"/>
    public class OverlayComponent : Component
    {
        /// <summary>
        /// Each backing field is passed by ref to the runtime accessors, paired with one of the
        /// field ids declared at the bottom of the class.
        /// </summary>
        private Vector2 size;

        private SizeMode sizeMode;

        private PositionMode positionMode;

        private BlendMode blendMode;

        private Matrix4 imageTransform;

        private Texture image;

        private Vector4 color;

        /// <summary>
        /// Get or set the size of the image.
        /// </summary>
        /// <remarks>
        /// The <see cref="Size"/> property depends on size mode.
        /// </remarks>
        public Vector2 Size
        {
            // Every property reads and writes through the runtime, keyed by extension id,
            // component id and field id. A property reaches the correct value only while its field
            // id matches its position in the runtime's layout.
            get => runtime.GetField(container, extensionId, componentId, sizeId, ref size);
            set => runtime.SetField(container, extensionId, componentId, sizeId, ref size, value);
        }

        /// <summary>
        /// Get or set the <see cref="OverlayComponent.SizeMode"/> used by the overlay. 
        /// </summary>
        /// <remarks>
        /// The <see cref="Size"/> property depends on size mode.
        /// </remarks>
        public SizeMode SizeMode
        {
            get => runtime.GetField(container, extensionId, componentId, sizeModeId, ref sizeMode);
            set => runtime.SetField(container, extensionId, componentId, sizeModeId, ref sizeMode, value);
        }

        /// <summary>
        /// Get or set the Entity's <see cref="OverlayComponent.PositionMode"/> 
        /// </summary>
        public PositionMode PositionMode
        {
            get => runtime.GetField(container, extensionId, componentId, positionModeId, ref positionMode);
            set => runtime.SetField(container, extensionId, componentId, positionModeId, ref positionMode, value);
        }

        /// <summary>
        /// Get or set the Entity's <see cref="OverlayComponent.BlendMode"/> 
        /// </summary>
        public BlendMode BlendMode
        {
            get => runtime.GetField(container, extensionId, componentId, blendModeId, ref blendMode);
            set => runtime.SetField(container, extensionId, componentId, blendModeId, ref blendMode, value);
        }

        /// <summary>
        /// Get or set the transform of the image. 
        /// </summary>
        public Matrix4 ImageTransform
        {
            get => runtime.GetField(container, extensionId, componentId, imageTransformId, ref imageTransform);
            set => runtime.SetField(container, extensionId, componentId, imageTransformId, ref imageTransform, value);
        }

        /// <summary>
        /// Get or set the <see cref="Texture"/> to use.
        /// </summary>
        public Texture Image
        {
            get => runtime.GetField(container, extensionId, componentId, imageId, ref image);
            set => runtime.SetField(container, extensionId, componentId, imageId, ref image, value);
        }

        /// <summary>
        /// Get or set the color for the image.
        /// </summary>
        public Vector4 Color
        {
            get => runtime.GetField(container, extensionId, componentId, colorId, ref color);
            set => runtime.SetField(container, extensionId, componentId, colorId, ref color, value);
        }

        /// <inheritdoc/>
        public override int GetComponentId() => OverlayComponent.componentId;

        /// <inheritdoc/>
        public override int GetExtensionId() => OverlayComponent.extensionId;

        /// <summary>
        /// These two ids are sent with every field access and returned by GetComponentId and
        /// GetExtensionId. Changing either one points this class at a different component type.
        /// </summary>
        private static readonly int extensionId = 0;
        private static readonly int componentId = 19;

        /// <summary>
        /// Field ids run from 0 to 6, one per property. Reusing or swapping a number makes two
        /// properties address the same slot.
        /// </summary>
        private static readonly int sizeId = 0;
        private static readonly int sizeModeId = 1;
        private static readonly int positionModeId = 2;
        private static readonly int blendModeId = 3;
        private static readonly int imageTransformId = 4;
        private static readonly int imageId = 5;
        private static readonly int colorId = 6;

    }
}
