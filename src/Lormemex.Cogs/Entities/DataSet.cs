/*
 * Wraps a single DataSetComponent in an entity that has no transform or scene component.
 */
using Lormemex.Cogs.Components;

namespace Lormemex.Cogs
{
  public class DataSet : Entity
  {
    public DataSet()
      : base()
    {
      DataSetComponent = Components.Create<DataSetComponent>();
    }

    public DataSetComponent DataSetComponent { get; }
  }
}
