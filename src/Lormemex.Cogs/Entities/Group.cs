/*
 * Builds the plainest scene entity here: it has only a transform and a scene component and no
 * renderable component of its own.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class Group : Entity
  {
    public Group()
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
    }

    public TransformComponent TransformComponent { get; }
    public SceneComponent SceneComponent { get; }
  }
}
