/*
 * Exposes a camera Entity, a Vector4 plane, an int plane index and an enabled flag as properties.
 * Every getter calls runtime.GetField and every setter calls runtime.SetField, passing the
 * container, this component's extension and component ids, the property's own field id and its
 * backing field by reference. It derives from DynamicComponent but overrides none of its hooks.
 */
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs.Components
{
   /// <summary>
   /// Clip the scene from a particular camera view along a given world plane.
   /// </summary>
   public class ClippingComponent : DynamicComponent
   {
      /// <summary>
      /// These ids are returned by the two overrides below and sent with every field access, so
      /// changing either one redirects all four properties.
      /// </summary>
      private static readonly int extensionId = 0;
      private static readonly int componentId = 43;
      /// <summary>
      /// Field ids 0 to 3 follow declaration order, one per property. Each accessor pairs its id
      /// with its own backing field, so reusing or swapping an id would make a property read or
      /// write another field's slot.
      /// </summary>
      private static readonly int cameraId = 0;
      private static readonly int clippingPlaneId = 1;
      private static readonly int clippingPlaneIndexId = 2;
      private static readonly int enabledId = 3;

      private Entity camera;

      public Entity Camera
      {
         get => runtime.GetField<Entity>(container, extensionId, componentId, cameraId, ref camera);
         set => runtime.SetField<Entity>(container, extensionId, componentId, cameraId, ref camera, value);
      }

      private Vector4 clippingPlane;

      public Vector4 ClippingPlane
      {
         get => runtime.GetField<Vector4>(container, extensionId, componentId, clippingPlaneId, ref clippingPlane);
         set => runtime.SetField<Vector4>(container, extensionId, componentId, clippingPlaneId, ref clippingPlane, value);
      }

      private int clippingPlaneIndex;

      public int ClippingPlaneIndex
      {
         get => runtime.GetField<int>(container, extensionId, componentId, clippingPlaneIndexId, ref clippingPlaneIndex);
         set => runtime.SetField<int>(container, extensionId, componentId, clippingPlaneIndexId, ref clippingPlaneIndex, value);
      }

      private bool enabled;

      public bool Enabled
      {
         get => runtime.GetField<bool>(container, extensionId, componentId, enabledId, ref enabled);
         set => runtime.SetField<bool>(container, extensionId, componentId, enabledId, ref enabled, value);
      }
      public override int GetComponentId()
      {
         return componentId;
      }

      public override int GetExtensionId()
      {
         return extensionId;
      }
   }
}
