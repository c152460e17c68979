/*
 * Builds a model entity from transform, scene, model, render and material components, created in
 * the constructor and exposed through get-only properties.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class ModelEntity : Entity
  {
    public ModelEntity()
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      ModelComponent = Components.Create<ModelComponent>();
      // Uses the general RenderComponent, which no other entity in this folder creates; the
      // mesh-based entities use MeshRenderComponent or SubMeshRenderComponent instead.
      RenderComponent = Components.Create<RenderComponent>();
      MaterialComponent = Components.Create<MaterialComponent>();
    }

    public TransformComponent TransformComponent { get; }
    public SceneComponent SceneComponent { get; }
    public ModelComponent ModelComponent { get; }
    public RenderComponent RenderComponent { get; }
    public MaterialComponent MaterialComponent { get; }
  }
}
