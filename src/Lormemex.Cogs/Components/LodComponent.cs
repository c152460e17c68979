/*
 * Exposes four level-of-detail settings as properties that forward to runtime.GetField and
 * runtime.SetField under extension 0 and component 8. Their field ids are 0 to 3, matching the
 * backing fields in order. Each accessor passes its backing field by ref, and GetComponentId and
 * GetExtensionId return the same two class-wide ids.
 */
using Lormemex.Cogs.Math;


//COGS_FILE_CREATION_BEGIN lowlevel
namespace Lormemex.Cogs.Components
{
	public class LodComponent : Component
	{
		private static readonly int extensionId = 0;
		private static readonly int componentId = 8;

		private static readonly int thresholdsId = 0;
		private static readonly int policyId = 1;
		private static readonly int geometricToleranceId = 2;
		private static readonly int separateHierarchiesId = 3;

		float[] thresholds;
		LodPolicy policy;
		float geometricTolerance;
		bool separateHierarchies;

		public LodComponent()
		{
		}

		/// <summary>
		/// thresholds starts null. No length or ordering of the values is checked here, so any
		/// array, including an empty one, goes straight to SetField as the same array reference.
		/// </summary>
		public float[] Thresholds
		{
			get { return runtime.GetField<float[]>(container, extensionId, componentId, thresholdsId, ref thresholds); }
			set { runtime.SetField<float[]>(container, extensionId, componentId, thresholdsId, ref thresholds, value); }
		}

		public LodPolicy Policy
		{
			get { return runtime.GetField<LodPolicy>(container, extensionId, componentId, policyId, ref policy); }
			set { runtime.SetField<LodPolicy>(container, extensionId, componentId, policyId, ref policy, value); }
		}

		public float GeometricTolerance
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, geometricToleranceId, ref geometricTolerance); }
			set { runtime.SetField<float>(container, extensionId, componentId, geometricToleranceId, ref geometricTolerance, value); }
		}

		public bool SeparateHierarchies
		{
			get { return runtime.GetField<bool>(container, extensionId, componentId, separateHierarchiesId, ref separateHierarchies); }
			set { runtime.SetField<bool>(container, extensionId, componentId, separateHierarchiesId, ref separateHierarchies, value); }
		}

		/// <summary>
		/// Returns 8, the component id each accessor here passes.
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
