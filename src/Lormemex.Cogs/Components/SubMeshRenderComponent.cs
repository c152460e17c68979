/*
 * Extends RenderComponent with a material array and a sub-mesh index, stored as fields 0 and 1 of
 * component 5. The inherited render fields keep component 3.
 */
using Lormemex.Cogs.Interop;
using Lormemex.Cogs.Math;
using Lormemex.Cogs.Resources;

namespace Lormemex.Cogs.Components
{
    public class SubMeshRenderComponent : RenderComponent
    {
        private MaterialInstance[] materials;

        private int subMesh;

        /// <summary>
        /// Writing into an element of the returned array makes no SetField call. Assign a whole
        /// array so the change passes through the setter.
        /// </summary>
        public MaterialInstance[] Materials
        {
            get => runtime.GetField(container, extensionId, componentId, materialsId, ref materials);
            set => runtime.SetField(container, extensionId, componentId, materialsId, ref materials, value);
        }

        public int SubMesh
        {
            get => runtime.GetField(container, extensionId, componentId, subMeshId, ref subMesh);
            set => runtime.SetField(container, extensionId, componentId, subMeshId, ref subMesh, value);
        }

        /// <inheritdoc />
        override public int GetComponentId() => componentId;

        /// <inheritdoc />
        override public int GetExtensionId() => extensionId;

        private static readonly int extensionId = 0;
        private static readonly int componentId = 5;

        private static readonly int materialsId = 0;
        private static readonly int subMeshId = 1;
    }
}
