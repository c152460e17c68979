/*
 * Stores the inputs for an instanced draw: a Mesh, a MaterialInstance, a start index and vertex
 * count, a start instance and instance count, and a PrimitiveType. Each property forwards to
 * runtime.GetField or runtime.SetField with the container, extension 0, component 41, a field id
 * from 0 to 6 and its backing field by reference. Resource references, counts and the enum all
 * travel the same generic path.
 */
using Lormemex.Cogs.Resources;

namespace Lormemex.Cogs.Components
{
   /// <summary>
   /// The instanced mesh render component is a drawable component used to draw instances of meshes.
   /// </summary>
   public class InstancedMeshRenderComponent : RenderComponent
   {
      /// <summary>
      /// The accessors and both overrides share these ids; changing them changes which component
      /// the runtime is asked about.
      /// </summary>
      private static readonly int extensionId = 0;
      private static readonly int componentId = 41;
      /// <summary>
      /// Field ids 0 to 6 follow declaration order and must stay paired with their own backing
      /// fields.
      /// </summary>
      private static readonly int instanceMeshId = 0;
      private static readonly int materialId = 1;
      private static readonly int startIndexId = 2;
      private static readonly int vertexCountId = 3;
      private static readonly int startInstanceId = 4;
      private static readonly int instanceCountId = 5;
      private static readonly int primitiveTypeId = 6;

      private Mesh instanceMesh;
      public Mesh InstanceMesh
      {
         get => runtime.GetField<Mesh>(container, extensionId, componentId, instanceMeshId, ref instanceMesh);
         set => runtime.SetField<Mesh>(container, extensionId, componentId, instanceMeshId, ref instanceMesh, value);
      }

      private MaterialInstance material;
      public MaterialInstance Material
      {
         get => runtime.GetField<MaterialInstance>(container, extensionId, componentId, materialId, ref material);
         set => runtime.SetField<MaterialInstance>(container, extensionId, componentId, materialId, ref material, value);
      }

      /// <summary>
      /// StartIndex and VertexCount are unsigned and independent. Nothing here checks them against
      /// InstanceMesh, so a range beyond the mesh is stored unchanged.
      /// </summary>
      private uint startIndex;
      public uint StartIndex
      {
         get => runtime.GetField<uint>(container, extensionId, componentId, startIndexId, ref startIndex);
         set => runtime.SetField<uint>(container, extensionId, componentId, startIndexId, ref startIndex, value);
      }

      private uint vertexCount;
      public uint VertexCount
      {
         get => runtime.GetField<uint>(container, extensionId, componentId, vertexCountId, ref vertexCount);
         set => runtime.SetField<uint>(container, extensionId, componentId, vertexCountId, ref vertexCount, value);
      }

      /// <summary>
      /// StartInstance and InstanceCount are stored separately. An InstanceCount of zero is
      /// accepted, since no minimum is checked.
      /// </summary>
      private uint startInstance;
      public uint StartInstance
      {
         get => runtime.GetField<uint>(container, extensionId, componentId, startInstanceId, ref startInstance);
         set => runtime.SetField<uint>(container, extensionId, componentId, startInstanceId, ref startInstance, value);
      }

      private uint instanceCount;
      public uint InstanceCount
      {
         get => runtime.GetField<uint>(container, extensionId, componentId, instanceCountId, ref instanceCount);
         set => runtime.SetField<uint>(container, extensionId, componentId, instanceCountId, ref instanceCount, value);
      }

      /// <summary>
      /// Enum-typed field sent through the same generic call; an undefined enum value is not
      /// rejected here.
      /// </summary>
      private PrimitiveType primitiveType;
      public PrimitiveType PrimitiveType
      {
         get => runtime.GetField<PrimitiveType>(container, extensionId, componentId, primitiveTypeId, ref primitiveType);
         set => runtime.SetField<PrimitiveType>(container, extensionId, componentId, primitiveTypeId, ref primitiveType, value);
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
