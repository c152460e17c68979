/*
 * Builds a sky dome entity from transform, scene, mesh generator, mesh and mesh render components,
 * created in the constructor and held read-only.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class SkyDome : Entity
  {
    public SkyDome()
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      // The generator is created before the mesh here, whereas Cone, Cube and Sphere create it
      // after the mesh render component.
      MeshGeneratorComponent = Components.Create<MeshGeneratorComponent>();
      MeshComponent = Components.Create<MeshComponent>();
      MeshRenderComponent = Components.Create<MeshRenderComponent>();
    }

    public TransformComponent TransformComponent { get; }
    public SceneComponent SceneComponent { get; }
    public MeshGeneratorComponent MeshGeneratorComponent { get; }
    public MeshComponent MeshComponent { get; }
    public MeshRenderComponent MeshRenderComponent { get; }
  }
}
