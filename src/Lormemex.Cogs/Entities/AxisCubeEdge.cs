/*
 * Builds an axis cube edge entity whose constructor creates seven components, pairing a mesh with
 * a sub-mesh renderer and text with a sprite renderer, and keeps a typed reference to each.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class AxisCubeEdge : Entity
  {
    public AxisCubeEdge()
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      MeshComponent = Components.Create<MeshComponent>();
      SubMeshRenderComponent = Components.Create<SubMeshRenderComponent>();
      // Created after the mesh pair; DepthAxis also creates AnnotationAxisComponent alongside the
      // same text and sprite components.
      AnnotationAxisComponent = Components.Create<AnnotationAxisComponent>();
      TextComponent = Components.Create<TextComponent>();
      SpriteRenderComponent = Components.Create<SpriteRenderComponent>();
    }

    public TransformComponent TransformComponent { get; }
    public SceneComponent SceneComponent { get; }
    public MeshComponent MeshComponent { get; }
    public SubMeshRenderComponent SubMeshRenderComponent { get; }
    public AnnotationAxisComponent AnnotationAxisComponent { get; }
    public TextComponent TextComponent { get; }
    public SpriteRenderComponent SpriteRenderComponent { get; }
  }
}
