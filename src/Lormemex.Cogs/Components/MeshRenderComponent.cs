/*
 * Exposes a material instance, a start index, a vertex count and a primitive type as properties
 * under extension 0 and component 4, with field ids 0 to 3. Unlike the other classes in this set,
 * it derives from RenderComponent rather than Component. Its getters and setters still forward to
 * runtime.GetField and runtime.SetField, passing the matching backing field by ref.
 */
using Lormemex.Cogs.Math;


//COGS_FILE_CREATION_BEGIN lowlevel
namespace Lormemex.Cogs.Components
{
	public class MeshRenderComponent : RenderComponent
	{
		private static readonly int extensionId = 0;
		private static readonly int componentId = 4;

		private static readonly int materialId = 0;
		private static readonly int startIndexId = 1;
		private static readonly int vertexCountId = 2;
		private static readonly int primitiveTypeId = 3;

		Lormemex.Cogs.Resources.MaterialInstance material;
		uint startIndex;
		uint vertexCount;
		PrimitiveType primitiveType;

		public MeshRenderComponent()
		{
		}

		public Lormemex.Cogs.Resources.MaterialInstance Material
		{
			get { return runtime.GetField<Lormemex.Cogs.Resources.MaterialInstance>(container, extensionId, componentId, materialId, ref material); }
			set { runtime.SetField<Lormemex.Cogs.Resources.MaterialInstance>(container, extensionId, componentId, materialId, ref material, value); }
		}

		/// <summary>
		/// StartIndex and VertexCount are uints and are not checked against each other. A pair such
		/// as start 100 with count 50 is forwarded exactly as set.
		/// </summary>
		public uint StartIndex
		{
			get { return runtime.GetField<uint>(container, extensionId, componentId, startIndexId, ref startIndex); }
			set { runtime.SetField<uint>(container, extensionId, componentId, startIndexId, ref startIndex, value); }
		}

		public uint VertexCount
		{
			get { return runtime.GetField<uint>(container, extensionId, componentId, vertexCountId, ref vertexCount); }
			set { runtime.SetField<uint>(container, extensionId, componentId, vertexCountId, ref vertexCount, value); }
		}

		public PrimitiveType PrimitiveType
		{
			get { return runtime.GetField<PrimitiveType>(container, extensionId, componentId, primitiveTypeId, ref primitiveType); }
			set { runtime.SetField<PrimitiveType>(container, extensionId, componentId, primitiveTypeId, ref primitiveType, value); }
		}

		/// <summary>
		/// Returns 4, the component id every accessor in this class passes.
		/// </summary>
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
//COGS_FILE_CREATION_END
