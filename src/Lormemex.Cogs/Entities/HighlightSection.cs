/*
 * Builds a highlight section entity from seven components: transform and scene, a mesh drawn by a
 * sub-mesh renderer, zip and extrusion components, and a material, each kept in a get-only
 * property.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class HighlightSection : Entity
  {
    public HighlightSection()
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      MeshComponent = Components.Create<MeshComponent>();
      SubMeshRenderComponent = Components.Create<SubMeshRenderComponent>();
      // ZipComponent is created before ExtrusionComponent, and no other entity in this folder
      // creates it.
      ZipComponent = Components.Create<ZipComponent>();
      ExtrusionComponent = Components.Create<ExtrusionComponent>();
      MaterialComponent = Components.Create<MaterialComponent>();
    }

    public TransformComponent TransformComponent { get; }
    public SceneComponent SceneComponent { get; }
    public MeshComponent MeshComponent { get; }
    public SubMeshRenderComponent SubMeshRenderComponent { get; }
    public ZipComponent ZipComponent { get; }
    public ExtrusionComponent ExtrusionComponent { get; }
    public MaterialComponent MaterialComponent { get; }
  }
}
