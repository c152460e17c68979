/*
 * Builds a depth axis entity from nine components, more than any other entity here: transform and
 * scene, a mesh drawn by a sub-mesh renderer, the depth axis and annotation axis components, and
 * text drawn as a sprite with a font selector.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class DepthAxis : Entity
  {
    public DepthAxis()
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      MeshComponent = Components.Create<MeshComponent>();
      SubMeshRenderComponent = Components.Create<SubMeshRenderComponent>();
      DepthAxisComponent = Components.Create<DepthAxisComponent>();
      AnnotationAxisComponent = Components.Create<AnnotationAxisComponent>();
      TextComponent = Components.Create<TextComponent>();
      // AxisCube also creates a FontSelectorComponent, while AxisCubeEdge has the text and sprite
      // components but no font selector.
      FontSelectorComponent = Components.Create<FontSelectorComponent>();
      SpriteRenderComponent = Components.Create<SpriteRenderComponent>();
    }

    public TransformComponent TransformComponent { get; }
    public SceneComponent SceneComponent { get; }
    public MeshComponent MeshComponent { get; }
    public SubMeshRenderComponent SubMeshRenderComponent { get; }
    public DepthAxisComponent DepthAxisComponent { get; }
    public AnnotationAxisComponent AnnotationAxisComponent { get; }
    public TextComponent TextComponent { get; }
    public FontSelectorComponent FontSelectorComponent { get; }
    public SpriteRenderComponent SpriteRenderComponent { get; }
  }
}
