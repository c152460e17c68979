/*
 * Builds an overlay entity from transform, scene, overlay and sprite render components, each
 * created once in the constructor and held read-only.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class Overlay : Entity
  {
    public Overlay()
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      OverlayComponent = Components.Create<OverlayComponent>();
      // Has the same layout as Billboard, with OverlayComponent in place of BillboardComponent.
      SpriteRenderComponent = Components.Create<SpriteRenderComponent>();
    }

    public TransformComponent TransformComponent { get; }
    public SceneComponent SceneComponent { get; }
    public OverlayComponent OverlayComponent { get; }
    public SpriteRenderComponent SpriteRenderComponent { get; }
  }
}
