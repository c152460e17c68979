/*
 * Builds a cell set entity from transform, scene and cell set components, all created in the
 * constructor.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class CellSet : Entity
  {
    public CellSet() 
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      CellSetComponent = Components.Create<CellSetComponent>();
    }

    /// <summary>
    /// Private setters limit assignment to this class, and only the constructor assigns them.
    /// </summary>
    public TransformComponent TransformComponent { get; private set; }
    public SceneComponent SceneComponent { get; private set; }
    public CellSetComponent CellSetComponent { get; private set; }
  }
}
