/*
 * Pairs an ImageType value for a diffuse map with a MaterialInstance, stored as fields 0 and 1 of
 * component 34 in extension 0. Both properties only forward their backing fields by reference to
 * runtime.GetField and runtime.SetField.
 */
using Lormemex.Cogs.Resources;

namespace Lormemex.Cogs.Components
{
    public class TextureGeneratorComponent : Component
    {
        private ImageType diffuseMap;

        private MaterialInstance material;

        public ImageType DiffuseMap
        {
            get => runtime.GetField(container, extensionId, componentId, diffuseMapId, ref diffuseMap);
            set => runtime.SetField(container, extensionId, componentId, diffuseMapId, ref diffuseMap, value);
        }

        public MaterialInstance Material
        {
            get => runtime.GetField(container, extensionId, componentId, materialId, ref material);
            set => runtime.SetField(container, extensionId, componentId, materialId, ref material, value);
        }

        /// <inheritdoc/>
        public override int GetComponentId() => componentId;

        /// <inheritdoc/>
        public override int GetExtensionId() => extensionId;

        private static readonly int extensionId = 0;
        /// <summary>
        /// No other component in these files uses id 34.
        /// </summary>
        private static readonly int componentId = 34;

        private static readonly int diffuseMapId = 0;
        private static readonly int materialId = 1;
    }
}
