/*
 * Exposes a single sun-direction vector as field 0 of component 32 in extension 0. Both accessors
 * forward the backing field by reference to the runtime with those three ids.
 */
using Lormemex.Cogs.Interop;
using Lormemex.Cogs.Math;
namespace Lormemex.Cogs.Components
{
    public class ProceduralSkyComponent : DynamicComponent
    {
        private Vector3 sunDirection;

        public Vector3 SunDirection
        {
            get => runtime.GetField(container, extensionId, componentId, sunDirectionId, ref sunDirection);
            set => runtime.SetField(container, extensionId, componentId, sunDirectionId, ref sunDirection, value);
        }

        /// <inheritdoc/>
        public override int GetComponentId() => componentId;

        /// <inheritdoc/>
        public override int GetExtensionId() => extensionId;

        private static readonly int extensionId = 0;
        /// <summary>
        /// No other component in these files uses id 32.
        /// </summary>
        private static readonly int componentId = 32;

        private static readonly int sunDirectionId = 0;
    }
}
