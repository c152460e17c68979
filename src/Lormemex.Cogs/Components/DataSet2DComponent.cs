namespace Lormemex.Cogs.Components
{
   /// <summary>
   /// 2D set of values that makes up all or part of a data field.
   /// </summary>
   public class DataSet2DComponent : DynamicComponent
   {
      /// <summary>
      /// Extension 0, component 38 and a field id together address each stored value.
      /// GetComponentId and GetExtensionId must return these same constants, or the accessors and
      /// the reported identity point at different components.
      /// </summary>
      private static readonly int extensionId = 0;
      private static readonly int componentId = 38;
      private static readonly int dataId = 0;
      private static readonly int sizeIId = 1;
      private static readonly int sizeJId = 2;

      private float[] data;
      /// <summary>
      /// Grid data values.
      /// </summary>
      public float[] Data
      {
         get => runtime.GetField<float[]>(container, extensionId, componentId, dataId, ref data);
         set => runtime.SetField<float[]>(container, extensionId, componentId, dataId, ref data, value);
      }

      private int sizeI;
      /// <summary>
      /// Number of values in I-direction.
      /// </summary>
      public int SizeI
      {
         get => runtime.GetField<int>(container, extensionId, componentId, sizeIId, ref sizeI);
         // SizeI, SizeJ and Data each go through their own SetField call with their own id, so
         // changing a size does not touch Data in this class.
         set => runtime.SetField<int>(container, extensionId, componentId, sizeIId, ref sizeI, value);
      }

      private int sizeJ;
      /// <summary>
      /// Number of values in J-direction.
      /// </summary>
      public int SizeJ
      {
         get => runtime.GetField<int>(container, extensionId, componentId, sizeJId, ref sizeJ);
         set => runtime.SetField<int>(container, extensionId, componentId, sizeJId, ref sizeJ, value);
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
