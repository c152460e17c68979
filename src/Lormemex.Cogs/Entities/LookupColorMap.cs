/*
 * Holds only a MaterialComponent, with no transform or scene component; SingleColorMap has the
 * same shape.
 */
using Lormemex.Cogs.Components;

namespace Lormemex.Cogs
{
  public class LookupColorMap : Entity
  {
    public LookupColorMap()
      : base()
    {
      MaterialComponent = Components.Create<MaterialComponent>();
    }

    public MaterialComponent MaterialComponent { get; }
  }
}
