/*
 * Assembles an entity whose constructor creates a transform, scene, asset and render component
 * through Components.Create, each kept in a get-only property fixed for the entity's lifetime.
 */
using Lormemex.Cogs.Components;
namespace Lormemex.Cogs
{
    public class Asset : Entity
    {
        public Asset()
        {
            TransformComponent = Components.Create<TransformComponent>();
            SceneComponent = Components.Create<SceneComponent>();
            AssetComponent = Components.Create<AssetComponent>();
            // This takes a RenderComponent, where Annotation uses a SpriteRenderComponent.
            RenderComponent = Components.Create<RenderComponent>();
        }

        public TransformComponent TransformComponent { get; }

        public SceneComponent SceneComponent { get; }

        public AssetComponent AssetComponent { get; }

        public RenderComponent RenderComponent { get; }
    }
}
