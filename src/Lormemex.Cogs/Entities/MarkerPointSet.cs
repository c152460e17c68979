/*
 * Builds a marker point set entity from transform, scene, marker point set, mesh and mesh render
 * components, each created once in the constructor.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class MarkerPointSet : Entity
  {
    public MarkerPointSet()
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      // The marker point set component is created before the mesh and its renderer, and this
      // entity has no MaterialComponent.
      MarkerPointSetComponent = Components.Create<MarkerPointSetComponent>();
      MeshComponent = Components.Create<MeshComponent>();
      MeshRenderComponent = Components.Create<MeshRenderComponent>();
    }

    public TransformComponent TransformComponent { get; }
    public SceneComponent SceneComponent { get; }
    public MarkerPointSetComponent MarkerPointSetComponent { get; }
    public MeshComponent MeshComponent { get; }
    public MeshRenderComponent MeshRenderComponent { get; }
  }
}
