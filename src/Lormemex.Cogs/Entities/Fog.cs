/*
 * Builds a fog entity from a transform, a scene component and a fog component, each created once
 * in the constructor and exposed read-only.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class Fog : Entity
  {
    public Fog()
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      FogComponent = Components.Create<FogComponent>();
    }

    public TransformComponent TransformComponent { get; }
    public SceneComponent SceneComponent { get; }
    public FogComponent FogComponent { get; }
  }
}
