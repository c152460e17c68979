/*
 * Builds a Lod entity that carries a transform, a scene component and a LodComponent, the same
 * LodComponent type that Cone, Cube, Sphere and Trajectory also create.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class Lod : Entity
  {
    public Lod()
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      LodComponent = Components.Create<LodComponent>();
    }

    public TransformComponent TransformComponent { get; }
    public SceneComponent SceneComponent { get; }
    public LodComponent LodComponent { get; }
  }
}
