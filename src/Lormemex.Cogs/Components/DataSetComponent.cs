/*
 * Holds two float arrays, Indexes and Values, stored through the runtime under field ids 0 and 1
 * of component 37 in extension 0. Each getter and setter hands the runtime the container, those
 * ids and the backing array by reference. It derives from plain Component rather than
 * DynamicComponent, so it has no lifecycle hooks.
 */
namespace Lormemex.Cogs.Components
{
   /// <summary>
   /// Contains N-value tuples combined with space coordinates.
   /// </summary>
   public class DataSetComponent : Component
   {
      private static readonly int extensionId = 0;
      private static readonly int componentId = 37;
      private static readonly int indexesId = 0;
      private static readonly int valuesId = 1;

      private float[] indexes;

      public float[] Indexes
      {
         get => runtime.GetField<float[]>(container, extensionId, componentId, indexesId, ref indexes);
         set => runtime.SetField<float[]>(container, extensionId, componentId, indexesId, ref indexes, value);
      }

      private float[] values;
      public float[] Values
      {
         get => runtime.GetField<float[]>(container, extensionId, componentId, valuesId, ref values);
         set => runtime.SetField<float[]>(container, extensionId, componentId, valuesId, ref values, value);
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
