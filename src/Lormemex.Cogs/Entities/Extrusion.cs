/*
 * Builds an extrusion entity whose constructor creates transform, scene, mesh, mesh render,
 * extrusion and material components and keeps a typed reference to each.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class Extrusion : Entity
  {
    public Extrusion()
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      MeshComponent = Components.Create<MeshComponent>();
      MeshRenderComponent = Components.Create<MeshRenderComponent>();
      // HighlightSection also creates an ExtrusionComponent, but pairs it with a ZipComponent and
      // uses a SubMeshRenderComponent instead of a MeshRenderComponent.
      ExtrusionComponent = Components.Create<ExtrusionComponent>();
      MaterialComponent = Components.Create<MaterialComponent>();
    }

    public TransformComponent TransformComponent { get; }
    public SceneComponent SceneComponent { get; }
    public MeshComponent MeshComponent { get; }
    public MeshRenderComponent MeshRenderComponent { get; }
    public ExtrusionComponent ExtrusionComponent { get; }
    public MaterialComponent MaterialComponent { get; }
  }
}
