/*
 * Carries render flags, a layer, a draw order and an object id as fields 0 to 3 of component 3,
 * each forwarded by reference to runtime.GetField or runtime.SetField. It also adds
 * IsVisibleInMask, which asks ComponentFunctions about the owning container instead.
 */
using Lormemex.Cogs.Interop;

namespace Lormemex.Cogs.Components
{
    /// <summary>
    ///     A Component defining Drawing order and mask
    /// </summary>
    public class RenderComponent : Component
    {
        private RenderFlags renderFlags;

        private RenderLayers layer;

        private int drawOrder;

        private uint objectId;

        /// <summary>
        ///     Get or set <see cref="Lormemex.Cogs.Components.RenderFlags" />
        /// </summary>
        public RenderFlags RenderFlags
        {
            get => runtime.GetField(container, extensionId, componentId, renderFlagsId, ref renderFlags);
            set => runtime.SetField(container, extensionId, componentId, renderFlagsId, ref renderFlags, value);
        }

        /// <summary>
        ///     Get or set <see cref="Lormemex.Cogs.Components.RenderLayers" />
        /// </summary>
        public RenderLayers Layer
        {
            get => runtime.GetField(container, extensionId, componentId, layerId, ref layer);
            set => runtime.SetField(container, extensionId, componentId, layerId, ref layer, value);
        }

        /// <summary>
        ///     Get or set the draw order
        /// </summary>
        public int DrawOrder
        {
            get => runtime.GetField(container, extensionId, componentId, drawOrderId, ref drawOrder);
            set => runtime.SetField(container, extensionId, componentId, drawOrderId, ref drawOrder, value);
        }

        public uint ObjectId
        {
            get => runtime.GetField(container, extensionId, componentId, objectIdId, ref objectId);
            set => runtime.SetField(container, extensionId, componentId, objectIdId, ref objectId, value);
        }

        /// <inheritdoc />
        public override int GetComponentId() => componentId;

        /// <inheritdoc />
        public override int GetExtensionId() => extensionId;

        /// <summary>
        /// Passes the mask cast to int and the container's InternalId, not the stored Layer value.
        /// The answer therefore comes from ComponentFunctions.GetVisibility on runtime.Context
        /// rather than from the backing fields read here.
        /// </summary>
        public bool IsVisibleInMask(RenderLayers mask) => ComponentFunctions.GetVisibility(runtime.Context, container.InternalId, (int)mask);

        private static readonly int extensionId = 0;

        /// <summary>
        /// The accessors above read this private static field directly. Subclasses that override
        /// GetComponentId therefore still pass 3 when reading or writing these four properties.
        /// </summary>
        private static readonly int componentId = 3;

        private static readonly int renderFlagsId = 0;

        private static readonly int layerId = 1;

        private static readonly int drawOrderId = 2;

        private static readonly int objectIdId = 3;
    }
}
