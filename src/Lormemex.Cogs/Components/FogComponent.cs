/*
 * Stores one fog effect's Vector4 color, float distance, float amount and enabled flag. Each value
 * goes through runtime.GetField and runtime.SetField with the container, extension 0, component
 * 12, field ids 0 to 3 and the backing field by reference.
 */
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs.Components
{
   /// <summary>
   /// There can be multiple components to include multiple fog effects.
   /// </summary>
   public class FogComponent : Component
   {
      private static readonly int extensionId = 0;
      private static readonly int componentId = 12;
      /// <summary>
      /// Field ids follow declaration order. Distance and Amount take any float, since no range is
      /// enforced before SetField.
      /// </summary>
      private static readonly int colorId = 0;
      private static readonly int distanceId = 1;
      private static readonly int amountId = 2;
      private static readonly int enabledId = 3;

      private Vector4 color;

      public Vector4 Color
      {
         get => runtime.GetField<Vector4>(container, extensionId, componentId, colorId, ref color);
         set => runtime.SetField<Vector4>(container, extensionId, componentId, colorId, ref color, value);
      }

      private float distance;

      public float Distance
      {
         get => runtime.GetField<float>(container, extensionId, componentId, distanceId, ref distance);
         set => runtime.SetField<float>(container, extensionId, componentId, distanceId, ref distance, value);
      }

      private float amount;

      public float Amount
      {
         get => runtime.GetField<float>(container, extensionId, componentId, amountId, ref amount);
         set => runtime.SetField<float>(container, extensionId, componentId, amountId, ref amount, value);
      }

      /// <summary>
      /// Setting Enabled to false leaves Color, Distance and Amount untouched.
      /// </summary>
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
