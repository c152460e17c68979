using Lormemex.Cogs.Interop;
using Lormemex.Cogs.Math;
using Lormemex.Cogs.Resources;

namespace Lormemex.Cogs.Components
{
    /// <summary>
    /// Allows display of an image that is not transformed by the camera, but positioned in screen-space based on the
    /// entity’s transform component.
    /// </summary>
    /// <seealso cref="Lormemex.Cogs.Component" />
    public class BillboardComponent : Component
    {
        /// <summary>
        /// This component shares extension 0 with the other components here. The component ID alone
        /// distinguishes its fields.
        /// </summary>
        private static readonly int extensionId = 0;
        /// <summary>
        /// Every accessor in this class pairs this value with extensionId. GetComponentId returns
        /// the same static.
        /// </summary>
        private static readonly int componentId = 18;

        /// <summary>
        /// The image size ID
        /// </summary>
        private static readonly int imageSizeId = 0;

        /// <summary>
        /// The flip x ID
        /// </summary>
        private static readonly int flipXId = 1;

        /// <summary>
        /// The flip y ID
        /// </summary>
        private static readonly int flipYId = 2;

        /// <summary>
        /// The always on top ID
        /// </summary>
        private static readonly int alwaysOnTopId = 3;

        /// <summary>
        /// The blend mode ID
        /// </summary>
        private static readonly int blendModeId = 4;

        /// <summary>
        /// The horizontal alignment ID
        /// </summary>
        private static readonly int horizontalAlignmentId = 5;

        /// <summary>
        /// The vertical alignment ID
        /// </summary>
        private static readonly int verticalAlignmentId = 6;

        /// <summary>
        /// The image ID
        /// </summary>
        private static readonly int imageId = 7;

        /// <summary>
        /// The color ID
        /// </summary>
        private static readonly int colorId = 8;

        /// <summary>
        /// The size of the image.
        /// </summary>
        private Vector2 imageSize;

        /// <summary>
        /// If the image should be horizontally flipped.
        /// </summary>
        private bool flipX;

        /// <summary>
        /// If the image should be vertically flipped.
        /// </summary>
        private bool flipY;

        /// <summary>
        /// If the image should have priority to be rendered on top.
        /// </summary>
        private bool alwaysOnTop;

        /// <summary>
        /// The blend mode for the image.
        /// </summary>
        private BlendMode blendMode;

        /// <summary>
        /// The horizontal alignment of the image.
        /// </summary>
        private HorizontalAlignment horizontalAlignment;

        /// <summary>
        /// The vertical alignment of the image.
        /// </summary>
        private VerticalAlignment verticalAlignment;

        /// <summary>
        /// The image displayed.
        /// </summary>
        private Texture image;

        /// <summary>
        /// The color tint of the image.
        /// </summary>
        private Vector4 color;

        /// <summary>
        /// Gets or sets the size of the image.
        /// </summary>
        /// <value>
        /// The size of the image.
        /// </value>
        public Vector2 ImageSize
        {
            // The backing field is passed by ref, so the runtime call may update imageSize in
            // place. No check on zero or negative sizes happens here.
            get { return runtime.GetField ( container, extensionId, componentId, imageSizeId, ref imageSize ); }
            set { runtime.SetField ( container, extensionId, componentId, imageSizeId, ref imageSize, value ); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the image should be horizontally flipped.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [flip x]; otherwise, <c>false</c>.
        /// </value>
        public bool FlipX
        {
            // FlipX and FlipY use separate field IDs (1 and 2), so each axis is flipped
            // independently.
            get { return runtime.GetField ( container, extensionId, componentId, flipXId, ref flipX ); }
            set { runtime.SetField ( container, extensionId, componentId, flipXId, ref flipX, value ); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the image should be vertically flipped.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [flip y]; otherwise, <c>false</c>.
        /// </value>
        public bool FlipY
        {
            get { return runtime.GetField ( container, extensionId, componentId, flipYId, ref flipY ); }
            set { runtime.SetField ( container, extensionId, componentId, flipYId, ref flipY, value ); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the image should have priority to be rendered on top.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the image should have priority to be rendered on top; otherwise, <c>false</c>.
        /// </value>
        public bool AlwaysOnTop
        {
            get { return runtime.GetField ( container, extensionId, componentId, alwaysOnTopId, ref alwaysOnTop ); }
            set { runtime.SetField ( container, extensionId, componentId, alwaysOnTopId, ref alwaysOnTop, value ); }
        }

        /// <summary>
        /// Gets or sets the blend mode for the image.
        /// </summary>
        /// <value>
        /// The blend mode.
        /// </value>
        public BlendMode BlendMode
        {
            // The enum value is passed through as is. An undefined BlendMode value is not rejected
            // in this accessor.
            get { return runtime.GetField ( container, extensionId, componentId, blendModeId, ref blendMode ); }
            set { runtime.SetField ( container, extensionId, componentId, blendModeId, ref blendMode, value ); }
        }

        /// <summary>
        /// Gets or sets the horizontal alignment of the image.
        /// </summary>
        /// <value>
        /// The horizontal alignment.
        /// </value>
        public HorizontalAlignment HorizontalAlignment
        {
            get { return runtime.GetField ( container, extensionId, componentId, horizontalAlignmentId, ref horizontalAlignment ); }
            set { runtime.SetField ( container, extensionId, componentId, horizontalAlignmentId, ref horizontalAlignment, value ); }
        }

        /// <summary>
        /// Gets or sets the vertical alignment of the image.
        /// </summary>
        /// <value>
        /// The vertical alignment.
        /// </value>
        public VerticalAlignment VerticalAlignment
        {
            get { return runtime.GetField ( container, extensionId, componentId, verticalAlignmentId, ref verticalAlignment ); }
            set { runtime.SetField ( container, extensionId, componentId, verticalAlignmentId, ref verticalAlignment, value ); }
        }

        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        /// <value>
        /// The image.
        /// </value>
        public Texture Image
        {
            // The texture reference, including null, is handed to the runtime unchanged.
            get { return runtime.GetField ( container, extensionId, componentId, imageId, ref image ); }
            set { runtime.SetField ( container, extensionId, componentId, imageId, ref image, value ); }
        }

        /// <summary>
        /// Gets or sets the color tint of the image.
        /// </summary>
        /// <value>
        /// The color.
        /// </value>
        public Vector4 Color
        {
            // The tint is a Vector4 and is passed through without clamping.
            get { return runtime.GetField ( container, extensionId, componentId, colorId, ref color ); }
            set { runtime.SetField ( container, extensionId, componentId, colorId, ref color, value ); }
        }

        /// <summary>
        /// Gets the component ID.
        /// </summary>
        /// <returns>Component ID of this component.</returns>
        public override int GetComponentId ()
        {
            // This returns the static also used in every accessor call above.
            return componentId;
        }

        /// <summary>
        /// Gets the extension ID.
        /// </summary>
        /// <returns>Extension ID this component belongs to.</returns>
        public override int GetExtensionId ()
        {
            // This returns the static also used in every accessor call above.
            return extensionId;
        }
    }
}
