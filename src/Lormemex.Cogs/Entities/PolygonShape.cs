/*
 * Builds a polygon shape entity whose constructor creates transform, scene, mesh, mesh render,
 * shape and material components and holds each in a get-only property.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class PolygonShape : Entity
  {
    public PolygonShape()
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      MeshComponent = Components.Create<MeshComponent>();
      MeshRenderComponent = Components.Create<MeshRenderComponent>();
      // LineShape creates the identical set of component types in the same order, so the two
      // classes differ only in their type.
      ShapeComponent = Components.Create<ShapeComponent>();
      MaterialComponent = Components.Create<MaterialComponent>();
    }

    public TransformComponent TransformComponent { get; }
    public SceneComponent SceneComponent { get; }
    public MeshComponent MeshComponent { get; }
    public MeshRenderComponent MeshRenderComponent { get; }
    public ShapeComponent ShapeComponent { get; }
    public MaterialComponent MaterialComponent { get; }
  }
}
