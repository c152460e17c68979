/*
 * Assembles a billboard entity from transform, scene, billboard and sprite render components, each
 * created once in the constructor and exposed through a read-only property.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class Billboard : Entity
  {
    public Billboard()
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      BillboardComponent = Components.Create<BillboardComponent>();
      // Overlay and Text also use sprite rendering, each pairing it with its own content
      // component.
      SpriteRenderComponent = Components.Create<SpriteRenderComponent>();
    }

    public TransformComponent TransformComponent { get; }
    public SceneComponent SceneComponent { get; }
    public BillboardComponent BillboardComponent { get; }
    public SpriteRenderComponent SpriteRenderComponent { get; }
  }
}
