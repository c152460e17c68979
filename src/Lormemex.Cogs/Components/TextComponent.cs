/*
 * Holds text labels as fields 0 to 6 of component 20: arrays of strings, positions and colours,
 * one shared colour, a positioning mode, and vertical and horizontal alignment. Each accessor
 * forwards its backing field by reference, with those ids, to runtime.GetField or
 * runtime.SetField. Nothing in the class ties the lengths of the three arrays together.
 */
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs.Components
{
    public class TextComponent : Component
    {
        private string[] texts;

        private Vector3[] positions;

        private Vector4[] colors;

        private Vector4 color;

        private PositionMode positioningMode;

        private VerticalAlignment verticalAlignment;

        private HorizontalJustification horizontalJustification;

        /// <summary>
        /// Changing an element of the returned array makes no SetField call, and the same holds for
        /// Positions and Colors. Assign a new array so the update goes through the setter.
        /// </summary>
        public string[] Texts
        {
            get => runtime.GetField(container, extensionId, componentId, textsId, ref texts);
            set => runtime.SetField(container, extensionId, componentId, textsId, ref texts, value);
        }

        public Vector3[] Positions
        {
            get => runtime.GetField(container, extensionId, componentId, positionsId, ref positions);
            set => runtime.SetField(container, extensionId, componentId, positionsId, ref positions, value);
        }
        
        public Vector4[] Colors
        {
            get => runtime.GetField(container, extensionId, componentId, colorsId, ref colors);
            set => runtime.SetField(container, extensionId, componentId, colorsId, ref colors, value);
        }

        /// <summary>
        /// A single Vector4 at id 3, separate from the per-entry Colors array at id 2.
        /// </summary>
        public Vector4 Color
        {
            get => runtime.GetField(container, extensionId, componentId, colorId, ref color);
            set => runtime.SetField(container, extensionId, componentId, colorId, ref color, value);
        }

        /// <summary>
        /// Named PositioningMode but typed as the PositionMode enum, which OverlayComponent exposes
        /// under the name PositionMode.
        /// </summary>
        public PositionMode PositioningMode
        {
            get => runtime.GetField(container, extensionId, componentId, positioningModeId, ref positioningMode);
            set => runtime.SetField(container, extensionId, componentId, positioningModeId, ref positioningMode, value);
        }

        public VerticalAlignment VerticalAlignment
        {
            get => runtime.GetField(container, extensionId, componentId, verticalAlignmentId, ref verticalAlignment);
            set => runtime.SetField(container, extensionId, componentId, verticalAlignmentId, ref verticalAlignment, value);
        }

        public HorizontalJustification HorizontalJustification
        {
            get => runtime.GetField(container, extensionId, componentId, horizontalJustificationId, ref horizontalJustification);
            set => runtime.SetField(container, extensionId, componentId, horizontalJustificationId, ref horizontalJustification, value);
        }

        /// <inheritdoc/>
        public override int GetComponentId() => TextComponent.componentId;

        /// <inheritdoc/>
        public override int GetExtensionId() => TextComponent.extensionId;

        private static readonly int extensionId = 0;
        private static readonly int componentId = 20;

        /// <summary>
        /// Ids 0 to 6 follow the order of the backing fields, and each must stay with its own
        /// property.
        /// </summary>
        private static readonly int textsId = 0;
        private static readonly int positionsId = 1;
        private static readonly int colorsId = 2;
        private static readonly int colorId = 3;
        private static readonly int positioningModeId = 4;
        private static readonly int verticalAlignmentId = 5;
        private static readonly int horizontalJustificationId = 6;

    }
}
