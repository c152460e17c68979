/*
 * Builds one face of an axis cube: the constructor creates transform, scene, material, mesh and
 * sub-mesh render components and holds each in a get-only property.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class AxisCubeFace : Entity
  {
    public AxisCubeFace()
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      MaterialComponent = Components.Create<MaterialComponent>();
      MeshComponent = Components.Create<MeshComponent>();
      // Uses SubMeshRenderComponent rather than MeshRenderComponent, as AxisCubeEdge, DepthAxis
      // and HighlightSection also do.
      SubMeshRenderComponent = Components.Create<SubMeshRenderComponent>();
    }

    public TransformComponent TransformComponent { get; }
    public SceneComponent SceneComponent { get; }
    public MaterialComponent MaterialComponent { get; }
    public MeshComponent MeshComponent { get; }
    public SubMeshRenderComponent SubMeshRenderComponent { get; }
  }
}
