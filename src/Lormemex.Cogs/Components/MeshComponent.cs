/*
 * Wraps a single mesh resource reference as MeshHandle. MeshHandle forwards to runtime.GetField
 * and runtime.SetField under extension 0, component 2 and field 0, passing meshHandle by ref. The
 * backing field starts null, and the two override methods return the same two ids.
 */
using Lormemex.Cogs.Math;


//COGS_FILE_CREATION_BEGIN lowlevel
namespace Lormemex.Cogs.Components
{
	public class MeshComponent : Component
	{
		private static readonly int extensionId = 0;
		private static readonly int componentId = 2;

		private static readonly int meshHandleId = 0;

		Lormemex.Cogs.Resources.Mesh meshHandle;

		public MeshComponent()
		{
		}

		public Lormemex.Cogs.Resources.Mesh MeshHandle
		{
			get { return runtime.GetField<Lormemex.Cogs.Resources.Mesh>(container, extensionId, componentId, meshHandleId, ref meshHandle); }
			set { runtime.SetField<Lormemex.Cogs.Resources.Mesh>(container, extensionId, componentId, meshHandleId, ref meshHandle, value); }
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
//COGS_FILE_CREATION_END
