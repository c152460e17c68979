/*
 * Builds a procedural sky entity from transform, scene, mesh, mesh render and procedural sky
 * components, created in the constructor and kept in get-only properties.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class ProceduralSky : Entity
  {
    public ProceduralSky()
    : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      MeshComponent = Components.Create<MeshComponent>();
      MeshRenderComponent = Components.Create<MeshRenderComponent>();
      // Unlike SkyDome, this entity has no MeshGeneratorComponent, and the ProceduralSkyComponent
      // is created last, after the mesh and its renderer.
      ProceduralSkyComponent = Components.Create<ProceduralSkyComponent>();
    }

    public TransformComponent TransformComponent { get; }
    public SceneComponent SceneComponent { get; }
    public MeshComponent MeshComponent { get; }
    public MeshRenderComponent MeshRenderComponent { get; }
    public ProceduralSkyComponent ProceduralSkyComponent { get; }
  }
}
