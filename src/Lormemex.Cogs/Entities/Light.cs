/*
 * Builds a light entity from transform, scene and light components, created in the constructor and
 * held in properties that cannot be reassigned afterwards.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class Light : Entity
  {
    public Light()
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      LightComponent = Components.Create<LightComponent>();
    }

    public TransformComponent TransformComponent { get; }
    public SceneComponent SceneComponent { get; }
    public LightComponent LightComponent { get; }
  }
}
