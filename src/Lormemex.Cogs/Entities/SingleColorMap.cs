/*
 * Holds only a MaterialComponent, with no transform or scene component, matching LookupColorMap.
 */
using Lormemex.Cogs.Components;

namespace Lormemex.Cogs
{
  public class SingleColorMap : Entity
  {
    public SingleColorMap()
      : base()
    {
      MaterialComponent = Components.Create<MaterialComponent>();
    }

    public MaterialComponent MaterialComponent { get; }
  }
}
