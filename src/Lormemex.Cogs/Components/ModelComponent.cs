using Lormemex.Cogs.Resources;


namespace Lormemex.Cogs.Components
{
    /// <summary>
    /// A component for rendering 3D models.
    /// </summary>
    /// <seealso cref="Component"/>
    public class ModelComponent : Component
    {
        /// <summary>
        /// Backing storage for Model. It is only ever passed by ref to the runtime in the accessors
        /// and never read directly in this class.
        /// </summary>
        private Model model;

        private MaterialInstance materialInstance;

        private bool inheritMaterial;

        private bool shareMaterial;

        private bool waitForSubresources;

        /// <summary>
        /// Get or set the <see cref="Model"/> to use for rendering.
        /// </summary>
        public Model Model
        {
            get => runtime.GetField(container, extensionId, componentId, modelId, ref model);
            set => runtime.SetField(container, extensionId, componentId, modelId, ref model, value);
        }

        /// <summary>
        /// Overrides the specified material on the model, if defined. 
        /// </summary>
        public MaterialInstance MaterialInstance
        {
            get => runtime.GetField(container, extensionId, componentId, materialInstanceId, ref materialInstance);
            set => runtime.SetField(container, extensionId, componentId, materialInstanceId, ref materialInstance, value);
        }

        /// <summary>
        /// Get or set if the material of an owner scene is used, if defined.
        /// </summary>
        public bool InheritMaterial
        {
            get => runtime.GetField(container, extensionId, componentId, inheritMaterialId, ref inheritMaterial);
            set => runtime.SetField(container, extensionId, componentId, inheritMaterialId, ref inheritMaterial, value);
        }

        /// <summary>
        /// Get or set if the material is going to be shared between instances of the scene. 
        /// </summary>
        public bool ShareMaterial
        {
            get => runtime.GetField(container, extensionId, componentId, shareMaterialId, ref shareMaterial);
            set => runtime.SetField(container, extensionId, componentId, shareMaterialId, ref shareMaterial, value);
        }

        /// <summary>
        /// Get or set if the model is waiting for subresources to be instantiated.
        /// </summary>
        public bool WaitForSubresources
        {
            get => runtime.GetField(container, extensionId, componentId, waitForSubresourcesId, ref waitForSubresources);
            set => runtime.SetField(container, extensionId, componentId, waitForSubresourcesId, ref waitForSubresources, value);
        }

        /// <inheritdoc/>
        public override int GetComponentId() => ModelComponent.componentId;

        /// <inheritdoc/>
        public override int GetExtensionId() => ModelComponent.extensionId;

        /// <summary>
        /// Extension and component id together identify this component type to the runtime.
        /// GetExtensionId and GetComponentId return these same values.
        /// </summary>
        private static readonly int extensionId = 0;
        private static readonly int componentId = 17;

        /// <summary>
        /// Field indexes run 0 to 4 in the order the properties are declared. Each must stay paired
        /// with its property, since the index is the only argument that differs between the
        /// accessors.
        /// </summary>
        private static readonly int modelId = 0;
        private static readonly int materialInstanceId = 1;
        private static readonly int inheritMaterialId = 2;
        private static readonly int shareMaterialId = 3;
        private static readonly int waitForSubresourcesId = 4;
    }
}
