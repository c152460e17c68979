/*
 * Adds no fields and only reports component id 6. The inherited render properties still pass
 * RenderComponent's id 3 to the runtime.
 */
using Lormemex.Cogs.Interop;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs.Components
{
    public class SpriteRenderComponent : RenderComponent
    {
        /// <inheritdoc />
        override public int GetComponentId() => componentId;

        /// <inheritdoc />
        override public int GetExtensionId() => extensionId;

        private static readonly int extensionId = 0;
        private static readonly int componentId = 6;
    }
}
