/*
 * Exposes a marker point set's settings as properties: a smoothing flag, an array of positions, a
 * point size with two clamp bounds, an outline width and two colours. They use field ids 0 to 7
 * under extension 0 and component 26. Each getter calls runtime.GetField and each setter calls
 * runtime.SetField, passing the matching backing field by ref. Field ids are scoped by component
 * id, so DiffuseColor here is field 6 under component 26, while MaterialComponent's DiffuseColor
 * is field 2 under component 10.
 */
using System;
using Lormemex.Cogs.Math;


//COGS_FILE_CREATION_BEGIN lowlevel
namespace Lormemex.Cogs.Components
{
	public class MarkerPointSetComponent : Component
	{
		private static readonly int extensionId = 0;
		private static readonly int componentId = 26;

		private static readonly int smoothId = 0;
		private static readonly int positionsId = 1;
		private static readonly int pointSizeId = 2;
		/// <summary>
		/// The two clamp bounds are separate floats. Nothing here keeps PointSizeClampMin at or
		/// below PointSizeClampMax, or keeps PointSize between them.
		/// </summary>
		private static readonly int pointSizeClampMinId = 3;
		private static readonly int pointSizeClampMaxId = 4;
		private static readonly int outlineId = 5;
		private static readonly int diffuseColorId = 6;
		private static readonly int outlineColorId = 7;

		bool smooth;
		/// <summary>
		/// positions starts null until a setter or the runtime assigns it through the ref
		/// parameter.
		/// </summary>
		Lormemex.Cogs.Math.Vector3[] positions;
		float pointSize;
		float pointSizeClampMin;
		float pointSizeClampMax;
		float outline;
		Lormemex.Cogs.Math.Vector4 diffuseColor;
		Lormemex.Cogs.Math.Vector4 outlineColor;

		public MarkerPointSetComponent()
		{
		}

		public bool Smooth
		{
			get { return runtime.GetField<bool>(container, extensionId, componentId, smoothId, ref smooth); }
			set { runtime.SetField<bool>(container, extensionId, componentId, smoothId, ref smooth, value); }
		}

		/// <summary>
		/// The setter forwards any Vector3 array, including an empty one, with no length check.
		/// </summary>
		public Lormemex.Cogs.Math.Vector3[] Positions
		{
			get { return runtime.GetField<Lormemex.Cogs.Math.Vector3[]>(container, extensionId, componentId, positionsId, ref positions); }
			set { runtime.SetField<Lormemex.Cogs.Math.Vector3[]>(container, extensionId, componentId, positionsId, ref positions, value); }
		}

		public float PointSize
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, pointSizeId, ref pointSize); }
			set { runtime.SetField<float>(container, extensionId, componentId, pointSizeId, ref pointSize, value); }
		}

		public float PointSizeClampMin
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, pointSizeClampMinId, ref pointSizeClampMin); }
			set { runtime.SetField<float>(container, extensionId, componentId, pointSizeClampMinId, ref pointSizeClampMin, value); }
		}

		public float PointSizeClampMax
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, pointSizeClampMaxId, ref pointSizeClampMax); }
			set { runtime.SetField<float>(container, extensionId, componentId, pointSizeClampMaxId, ref pointSizeClampMax, value); }
		}

		public float Outline
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, outlineId, ref outline); }
			set { runtime.SetField<float>(container, extensionId, componentId, outlineId, ref outline, value); }
		}

		/// <summary>
		/// DiffuseColor and OutlineColor share a type but use different field ids, 6 and 7, so each
		/// colour is kept in its own slot.
		/// </summary>
		public Lormemex.Cogs.Math.Vector4 DiffuseColor
		{
			get { return runtime.GetField<Lormemex.Cogs.Math.Vector4>(container, extensionId, componentId, diffuseColorId, ref diffuseColor); }
			set { runtime.SetField<Lormemex.Cogs.Math.Vector4>(container, extensionId, componentId, diffuseColorId, ref diffuseColor, value); }
		}

		public Lormemex.Cogs.Math.Vector4 OutlineColor
		{
			get { return runtime.GetField<Lormemex.Cogs.Math.Vector4>(container, extensionId, componentId, outlineColorId, ref outlineColor); }
			set { runtime.SetField<Lormemex.Cogs.Math.Vector4>(container, extensionId, componentId, outlineColorId, ref outlineColor, value); }
		}

		/// <summary>
		/// Returns 26, the component id each accessor here passes.
		/// </summary>
		public override int GetComponentId()
		{
			return componentId;
		}

		/// <summary>
		/// Returns 0, the extension id each accessor here passes.
		/// </summary>
		public override int GetExtensionId()
		{
			return extensionId;
		}
	}
}
//COGS_FILE_CREATION_END
