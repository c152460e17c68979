/*
 * Builds a text entity from transform, scene, text and sprite render components, each created once
 * in the constructor and exposed read-only.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class Text : Entity
  {
    public Text()
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      // TextComponent is paired with SpriteRenderComponent here, as it is on AxisCubeEdge and
      // DepthAxis.
      TextComponent = Components.Create<TextComponent>();
      SpriteRenderComponent = Components.Create<SpriteRenderComponent>();
    }

    public TransformComponent TransformComponent { get; }
    public SceneComponent SceneComponent { get; }
    public TextComponent TextComponent { get; }
    public SpriteRenderComponent SpriteRenderComponent { get; }
  }
}
