/*
 * Exposes the inputs of a generated shape as properties: a shape kind, a sample count, a Vector3
 * size, and an arc start and end. They use field ids 0 to 4 under extension 0 and component 7.
 * Each accessor forwards to runtime.GetField or runtime.SetField, passing its backing field by
 * ref. None of the values is checked or derived here.
 */
using System;
using Lormemex.Cogs.Math;


//COGS_FILE_CREATION_BEGIN lowlevel
namespace Lormemex.Cogs.Components
{
	public class MeshGeneratorComponent : Component
	{
		private static readonly int extensionId = 0;
		private static readonly int componentId = 7;

		private static readonly int shapeId = 0;
		private static readonly int samplesId = 1;
		private static readonly int sizeId = 2;
		private static readonly int arcStartId = 3;
		private static readonly int arcEndId = 4;

		ShapeType shape;
		int samples;
		Lormemex.Cogs.Math.Vector3 size;
		float arcStart;
		float arcEnd;

		public MeshGeneratorComponent()
		{
		}

		public ShapeType Shape
		{
			get { return runtime.GetField<ShapeType>(container, extensionId, componentId, shapeId, ref shape); }
			set { runtime.SetField<ShapeType>(container, extensionId, componentId, shapeId, ref shape, value); }
		}

		/// <summary>
		/// Samples is a signed int with no check, so zero or a negative count is forwarded as
		/// given.
		/// </summary>
		public int Samples
		{
			get { return runtime.GetField<int>(container, extensionId, componentId, samplesId, ref samples); }
			set { runtime.SetField<int>(container, extensionId, componentId, samplesId, ref samples, value); }
		}

		public Lormemex.Cogs.Math.Vector3 Size
		{
			get { return runtime.GetField<Lormemex.Cogs.Math.Vector3>(container, extensionId, componentId, sizeId, ref size); }
			set { runtime.SetField<Lormemex.Cogs.Math.Vector3>(container, extensionId, componentId, sizeId, ref size, value); }
		}

		/// <summary>
		/// ArcStart and ArcEnd are independent floats. Nothing here requires ArcStart to be below
		/// ArcEnd, so a pair such as 3 and 1 is stored as given.
		/// </summary>
		public float ArcStart
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, arcStartId, ref arcStart); }
			set { runtime.SetField<float>(container, extensionId, componentId, arcStartId, ref arcStart, value); }
		}

		public float ArcEnd
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, arcEndId, ref arcEnd); }
			set { runtime.SetField<float>(container, extensionId, componentId, arcEndId, ref arcEnd, value); }
		}

		/// <summary>
		/// Returns 7, the component id each accessor here passes.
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
