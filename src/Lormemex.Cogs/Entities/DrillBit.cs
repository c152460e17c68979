/*
 * Builds a drill bit entity from transform, scene, model, trajectory-aligned and material
 * components, all created in the constructor and held in get-only properties.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class DrillBit : Entity
  {
    public DrillBit()
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      ModelComponent = Components.Create<ModelComponent>();
      // No other entity here has a TrajectoryAlignedComponent. Unlike ModelEntity, this entity
      // carries a ModelComponent but no RenderComponent.
      TrajectoryAlignedComponent = Components.Create<TrajectoryAlignedComponent>();
      MaterialComponent = Components.Create<MaterialComponent>();
    }

    public TransformComponent TransformComponent { get;  }
    public SceneComponent SceneComponent { get; }
    public ModelComponent ModelComponent { get; }
    public TrajectoryAlignedComponent TrajectoryAlignedComponent { get; }
    public MaterialComponent MaterialComponent { get; }
  }
}
