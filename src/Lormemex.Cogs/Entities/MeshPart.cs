/*
 * Builds a mesh part entity with transform, scene, mesh and mesh render components but no
 * material; MeshPartWithMaterial adds a MaterialComponent to the same set.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class MeshPart : Entity
  {
    public MeshPart()
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      MeshComponent = Components.Create<MeshComponent>();
      MeshRenderComponent = Components.Create<MeshRenderComponent>();
    }

    public TransformComponent TransformComponent { get; }
    public SceneComponent SceneComponent { get; }
    public MeshComponent MeshComponent { get; }
    public MeshRenderComponent MeshRenderComponent { get; }
  }
}
