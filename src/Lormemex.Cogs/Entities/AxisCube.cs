/*
 * Assembles an axis cube entity: the constructor creates five components through the inherited
 * Components collection and exposes each one through a get-only property.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class AxisCube : Entity
  {
    public AxisCube()
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      MaterialComponent = Components.Create<MaterialComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      AxisCubeComponent = Components.Create<AxisCubeComponent>();
      FontSelectorComponent = Components.Create<FontSelectorComponent>();
    }

    /// <summary>
    /// Get-only properties can be assigned only in the constructor, so each component reference
    /// stays fixed for the entity's lifetime.
    /// </summary>
    public TransformComponent TransformComponent { get; }
    public MaterialComponent MaterialComponent { get; }
    public SceneComponent SceneComponent { get; }
    public AxisCubeComponent AxisCubeComponent { get; }
    public FontSelectorComponent FontSelectorComponent { get; }
  }
}
