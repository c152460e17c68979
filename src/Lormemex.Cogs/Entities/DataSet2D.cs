/*
 * Holds one DataSet2DComponent and, like DataSet, creates no transform or scene component.
 */
using Lormemex.Cogs.Components;

namespace Lormemex.Cogs
{
  public class DataSet2D : Entity
  {
    public DataSet2D()
      : base()
    {
      DataSet2DComponent = Components.Create<DataSet2DComponent>();
    }

    public DataSet2DComponent DataSet2DComponent { get; }
  }
}
