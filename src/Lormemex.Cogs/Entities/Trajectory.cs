/*
 * Builds a trajectory entity from Lod, transform, scene and trajectory components, all created in
 * the constructor and held in get-only properties.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class Trajectory : Entity
  {
    public Trajectory()
    : base()
    {
      // This is created first, before the transform, while every other entity here that has a
      // transform creates the transform first.
      LodComponent = Components.Create<LodComponent>();
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      TrajectoryComponent = Components.Create<TrajectoryComponent>();
    }

    public LodComponent LodComponent { get; }
    public TransformComponent TransformComponent { get; }
    public SceneComponent SceneComponent { get; }
    public TrajectoryComponent TrajectoryComponent { get; }
  }
}
