/*
 * Builds a camera entity whose constructor creates a transform, a scene component and a camera
 * component, and exposes them through get-only properties that are fixed after construction.
 */
using Lormemex.Cogs.Components;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
  public class Camera : Entity
  {
    public Camera()
      : base()
    {
      TransformComponent = Components.Create<TransformComponent>();
      SceneComponent = Components.Create<SceneComponent>();
      CameraComponent = Components.Create<CameraComponent>();
    }

    public TransformComponent TransformComponent { get; }
    public SceneComponent SceneComponent { get; }
    public CameraComponent CameraComponent { get; }
  }
}
