/*
 * Builds a sphere entity whose constructor creates transform, scene, mesh, mesh render, mesh
 * generator, Lod and material components and keeps each in a get-only property.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class Sphere : Entity
  {
    public Sphere()
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      MeshComponent = Components.Create<MeshComponent>();
      MeshRenderComponent = Components.Create<MeshRenderComponent>();
      // Uses the same component types in the same order as Cone and Cube, so the three entities
      // differ only in their type.
      MeshGeneratorComponent = Components.Create<MeshGeneratorComponent>();
      LodComponent = Components.Create<LodComponent>();
      MaterialComponent = Components.Create<MaterialComponent>();
    }

    public TransformComponent TransformComponent { get; }
    public SceneComponent SceneComponent { get; }
    public MeshComponent MeshComponent { get; }
    public MeshRenderComponent MeshRenderComponent { get; }
    public MeshGeneratorComponent MeshGeneratorComponent { get; }
    public LodComponent LodComponent { get; }
    public MaterialComponent MaterialComponent { get; }
  }
}
