/*
 * Exposes a light's settings as seventeen typed properties, each of which forwards to
 * runtime.GetField or runtime.SetField. Each call passes the container, the class-wide extension
 * id 0 and component id 11, a per-property field id, and the matching private backing field by
 * ref. Those three numbers together pick the slot being read or written, so a property's behaviour
 * rests entirely on which field id it passes. GetComponentId and GetExtensionId report the same
 * two class-wide constants that every accessor uses. No property adds logic of its own beyond the
 * forwarding call.
 */
using System.Collections.Generic;
using System;
using Lormemex.Cogs.Math;


//COGS_FILE_CREATION_BEGIN lowlevel
namespace Lormemex.Cogs.Components
{
	public class LightComponent : Component
	{
		/// <summary>
		/// Every accessor in this class passes these two values. Changing either one moves all
		/// seventeen properties to a different slot, and the two override methods at the bottom
		/// return these same numbers.
		/// </summary>
		private static readonly int extensionId = 0;
		private static readonly int componentId = 11;

		/// <summary>
		/// Field ids run 0 to 16 in the same order as the backing fields below. Each must stay
		/// unique within this class, since two properties passing the same id would address the
		/// same slot.
		/// </summary>
		private static readonly int lightColorId = 0;
		private static readonly int lightTypeId = 1;
		private static readonly int lightingLayerId = 2;
		private static readonly int intensityId = 3;
		private static readonly int rangeId = 4;
		private static readonly int shadowNearPlaneId = 5;
		private static readonly int enabledId = 6;
		private static readonly int castShadowsId = 7;
		private static readonly int tightShadowBoundsId = 8;
		private static readonly int dynamicCascadeCountId = 9;
		private static readonly int shadowSampleBiasId = 10;
		private static readonly int shadowBiasId = 11;
		private static readonly int shadowSlopedBiasId = 12;
		private static readonly int shadowBiasClampId = 13;
		private static readonly int lodReferenceId = 14;
		private static readonly int camerasId = 15;
		private static readonly int shadowIntensityOffsetId = 16;

		/// <summary>
		/// The backing fields are handed to the runtime by ref on every get and set, so those calls
		/// can read or overwrite them. Before any call they hold language defaults: a zero vector,
		/// the zero enum values, 0f, false and null.
		/// </summary>
		Math.Vector4 lightColor;
		LightType lightType;
		LightingLayers lightingLayer;
		float intensity;
		float range;
		float shadowNearPlane;
		bool enabled;
		bool castShadows;
		bool tightShadowBounds;
		bool dynamicCascadeCount;
		float shadowSampleBias;
		float shadowBias;
		float shadowSlopedBias;
		float shadowBiasClamp;
		/// <summary>
		/// lodReference and cameras are the only reference-typed backing fields here, and both
		/// start null.
		/// </summary>
		Entity lodReference;
		IEnumerable<Entity> cameras;
		float shadowIntensityOffset;

		/// <summary>
		/// The constructor does no setup. The accessors rely on runtime and container, which are
		/// not declared in this class.
		/// </summary>
		public LightComponent()
		{
		}

		/// <summary>
		/// Example: reading LightColor calls GetField with extension 0, component 11, field 0 and a
		/// ref to lightColor. Setting it calls SetField with the same keys plus the new value.
		/// </summary>
		public Math.Vector4 LightColor
		{
			get { return runtime.GetField<Math.Vector4>(container, extensionId, componentId, lightColorId, ref lightColor); }
			set { runtime.SetField<Math.Vector4>(container, extensionId, componentId, lightColorId, ref lightColor, value); }
		}

		public LightType LightType
		{
			get { return runtime.GetField<LightType>(container, extensionId, componentId, lightTypeId, ref lightType); }
			set { runtime.SetField<LightType>(container, extensionId, componentId, lightTypeId, ref lightType, value); }
		}

		public LightingLayers LightingLayer
		{
			get { return runtime.GetField<LightingLayers>(container, extensionId, componentId, lightingLayerId, ref lightingLayer); }
			set { runtime.SetField<LightingLayers>(container, extensionId, componentId, lightingLayerId, ref lightingLayer, value); }
		}

		public float Intensity
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, intensityId, ref intensity); }
			set { runtime.SetField<float>(container, extensionId, componentId, intensityId, ref intensity, value); }
		}

		public float Range
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, rangeId, ref range); }
			set { runtime.SetField<float>(container, extensionId, componentId, rangeId, ref range, value); }
		}

		public float ShadowNearPlane
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, shadowNearPlaneId, ref shadowNearPlane); }
			set { runtime.SetField<float>(container, extensionId, componentId, shadowNearPlaneId, ref shadowNearPlane, value); }
		}

		public bool Enabled
		{
			get { return runtime.GetField<bool>(container, extensionId, componentId, enabledId, ref enabled); }
			set { runtime.SetField<bool>(container, extensionId, componentId, enabledId, ref enabled, value); }
		}

		public bool CastShadows
		{
			get { return runtime.GetField<bool>(container, extensionId, componentId, castShadowsId, ref castShadows); }
			set { runtime.SetField<bool>(container, extensionId, componentId, castShadowsId, ref castShadows, value); }
		}

		public bool TightShadowBounds
		{
			get { return runtime.GetField<bool>(container, extensionId, componentId, tightShadowBoundsId, ref tightShadowBounds); }
			set { runtime.SetField<bool>(container, extensionId, componentId, tightShadowBoundsId, ref tightShadowBounds, value); }
		}

		public bool DynamicCascadeCount
		{
			get { return runtime.GetField<bool>(container, extensionId, componentId, dynamicCascadeCountId, ref dynamicCascadeCount); }
			set { runtime.SetField<bool>(container, extensionId, componentId, dynamicCascadeCountId, ref dynamicCascadeCount, value); }
		}

		public float ShadowSampleBias
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, shadowSampleBiasId, ref shadowSampleBias); }
			set { runtime.SetField<float>(container, extensionId, componentId, shadowSampleBiasId, ref shadowSampleBias, value); }
		}

		public float ShadowBias
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, shadowBiasId, ref shadowBias); }
			set { runtime.SetField<float>(container, extensionId, componentId, shadowBiasId, ref shadowBias, value); }
		}

		public float ShadowSlopedBias
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, shadowSlopedBiasId, ref shadowSlopedBias); }
			set { runtime.SetField<float>(container, extensionId, componentId, shadowSlopedBiasId, ref shadowSlopedBias, value); }
		}

		public float ShadowBiasClamp
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, shadowBiasClampId, ref shadowBiasClamp); }
			set { runtime.SetField<float>(container, extensionId, componentId, shadowBiasClampId, ref shadowBiasClamp, value); }
		}

		public Entity LodReference
		{
			get { return runtime.GetField<Entity>(container, extensionId, componentId, lodReferenceId, ref lodReference); }
			set { runtime.SetField<Entity>(container, extensionId, componentId, lodReferenceId, ref lodReference, value); }
		}

		/// <summary>
		/// Because the type is IEnumerable&lt;Entity&gt;, the setter accepts any sequence of
		/// entities and the getter offers only enumeration, not indexing or a count property.
		/// </summary>
		public IEnumerable<Entity> Cameras
		{
			get { return runtime.GetField<IEnumerable<Entity>>(container, extensionId, componentId, camerasId, ref cameras); }
			set { runtime.SetField<IEnumerable<Entity>>(container, extensionId, componentId, camerasId, ref cameras, value); }
		}

		public float ShadowIntensityOffset
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, shadowIntensityOffsetId, ref shadowIntensityOffset); }
			set { runtime.SetField<float>(container, extensionId, componentId, shadowIntensityOffsetId, ref shadowIntensityOffset, value); }
		}

		/// <summary>
		/// Returns 11, the same component id that every accessor in this class passes.
		/// </summary>
		public override int GetComponentId()
		{
			return componentId;
		}

		/// <summary>
		/// Returns 0, the same extension id that every accessor in this class passes.
		/// </summary>
		public override int GetExtensionId()
		{
			return extensionId;
		}
	}
}
//COGS_FILE_CREATION_END
