/*
 * Exposes a material's rendering settings as thirty-seven properties under extension 0 and
 * component 10, with field ids 0 to 36 laid out in the same order as the backing fields. Every
 * getter calls runtime.GetField and every setter calls runtime.SetField, each passing the
 * container, both class-wide ids, its own field id and its backing field by ref. The settings
 * cover colours, primitive drawing, depth and blend state, lighting, three texture maps with
 * scales, and override flags. Nothing here checks ranges or relations between properties, so any
 * combination is passed to the runtime exactly as set.
 */
using System;
using Lormemex.Cogs.Math;


//COGS_FILE_CREATION_BEGIN lowlevel
namespace Lormemex.Cogs.Components
{
	public class MaterialComponent : Component
	{
		/// <summary>
		/// Component id 10 differs from MeshRenderComponent's 4. So field 0 here (Material) and
		/// field 0 there address different slots, even though both properties are named Material.
		/// </summary>
		private static readonly int extensionId = 0;
		private static readonly int componentId = 10;

		/// <summary>
		/// The ids are explicit numbers, not positions. A new field needs an unused number such as
		/// 37, because reusing an existing number would make two properties read and write one
		/// slot.
		/// </summary>
		private static readonly int materialId = 0;
		private static readonly int drawOrderId = 1;
		private static readonly int diffuseColorId = 2;
		private static readonly int emissiveColorId = 3;
		private static readonly int specularColorId = 4;
		private static readonly int specularPowerId = 5;
		private static readonly int ambientColorId = 6;
		private static readonly int transparencyId = 7;
		private static readonly int vertexColorId = 8;
		private static readonly int primitiveTypeId = 9;
		private static readonly int lineWidthId = 10;
		private static readonly int stippleFactorId = 11;
		private static readonly int stipplePatternId = 12;
		private static readonly int pointSizeId = 13;
		private static readonly int cullModeId = 14;
		private static readonly int depthWriteEnabledId = 15;
		private static readonly int depthTestEnabledId = 16;
		private static readonly int depthTestAlwaysPassId = 17;
		private static readonly int depthBiasEnableId = 18;
		private static readonly int depthBiasConstantId = 19;
		private static readonly int depthBiasSlopeId = 20;
		private static readonly int depthBiasClampId = 21;
		private static readonly int blendModeId = 22;
		private static readonly int enableLightingId = 23;
		private static readonly int shadowReceiverId = 24;
		private static readonly int diffuseMapScaleId = 25;
		private static readonly int diffuseMapId = 26;
		private static readonly int diffuseAddressModeId = 27;
		private static readonly int normalMapId = 28;
		private static readonly int normalMapScaleId = 29;
		private static readonly int normalMapFactorId = 30;
		private static readonly int specularMapId = 31;
		private static readonly int specularMapScaleId = 32;
		private static readonly int enableOverrideId = 33;
		private static readonly int enableColorOverrideId = 34;
		private static readonly int enableAlphaOverrideId = 35;
		private static readonly int enableTextureOverrideId = 36;

		/// <summary>
		/// material is an Entity reference, unlike the MaterialInstance-typed field of the same
		/// name in MeshRenderComponent. It starts null.
		/// </summary>
		Entity material;
		int drawOrder;
		Lormemex.Cogs.Math.Vector4 diffuseColor;
		Lormemex.Cogs.Math.Vector4 emissiveColor;
		Lormemex.Cogs.Math.Vector4 specularColor;
		float specularPower;
		Lormemex.Cogs.Math.Vector4 ambientColor;
		float transparency;
		bool vertexColor;
		PrimitiveType primitiveType;
		float lineWidth;
		/// <summary>
		/// Stipple factor and pattern are the only unsigned fields, so a negative value cannot be
		/// set through their properties.
		/// </summary>
		uint stippleFactor;
		uint stipplePattern;
		float pointSize;
		CullMode cullMode;
		/// <summary>
		/// The depth flags are separate booleans. DepthTestAlwaysPass can be true while
		/// DepthTestEnabled is false, for example, and nothing in this class reconciles them.
		/// </summary>
		bool depthWriteEnabled;
		bool depthTestEnabled;
		bool depthTestAlwaysPass;
		bool depthBiasEnable;
		float depthBiasConstant;
		float depthBiasSlope;
		float depthBiasClamp;
		BlendMode blendMode;
		bool enableLighting;
		bool shadowReceiver;
		/// <summary>
		/// Each texture map has its own Vector2 scale field. The diffuse map also has an address
		/// mode and the normal map a float factor, while the specular map has neither.
		/// </summary>
		Lormemex.Cogs.Math.Vector2 diffuseMapScale;
		/// <summary>
		/// The three Texture fields start null, so a map stays unset until a setter or the runtime
		/// fills it through the ref parameter.
		/// </summary>
		Lormemex.Cogs.Resources.Texture diffuseMap;
		AddressMode diffuseAddressMode;
		Lormemex.Cogs.Resources.Texture normalMap;
		Lormemex.Cogs.Math.Vector2 normalMapScale;
		float normalMapFactor;
		Lormemex.Cogs.Resources.Texture specularMap;
		Lormemex.Cogs.Math.Vector2 specularMapScale;
		/// <summary>
		/// There are four override flags: a general one plus separate ones for colour, alpha and
		/// texture. Setting one passes only its own field id, so this code never changes the other
		/// three.
		/// </summary>
		bool enableOverride;
		bool enableColorOverride;
		bool enableAlphaOverride;
		bool enableTextureOverride;

		/// <summary>
		/// The constructor does no setup, and the backing fields keep their language defaults until
		/// the first accessor call.
		/// </summary>
		public MaterialComponent()
		{
		}

		/// <summary>
		/// Example: reading Material calls GetField&lt;Entity&gt; with extension 0, component 10,
		/// field 0 and a ref to material.
		/// </summary>
		public Entity Material
		{
			get { return runtime.GetField<Entity>(container, extensionId, componentId, materialId, ref material); }
			set { runtime.SetField<Entity>(container, extensionId, componentId, materialId, ref material, value); }
		}

		/// <summary>
		/// DrawOrder is a signed int, so negative orders are accepted as well as positive ones.
		/// </summary>
		public int DrawOrder
		{
			get { return runtime.GetField<int>(container, extensionId, componentId, drawOrderId, ref drawOrder); }
			set { runtime.SetField<int>(container, extensionId, componentId, drawOrderId, ref drawOrder, value); }
		}

		public Lormemex.Cogs.Math.Vector4 DiffuseColor
		{
			get { return runtime.GetField<Lormemex.Cogs.Math.Vector4>(container, extensionId, componentId, diffuseColorId, ref diffuseColor); }
			set { runtime.SetField<Lormemex.Cogs.Math.Vector4>(container, extensionId, componentId, diffuseColorId, ref diffuseColor, value); }
		}

		public Lormemex.Cogs.Math.Vector4 EmissiveColor
		{
			get { return runtime.GetField<Lormemex.Cogs.Math.Vector4>(container, extensionId, componentId, emissiveColorId, ref emissiveColor); }
			set { runtime.SetField<Lormemex.Cogs.Math.Vector4>(container, extensionId, componentId, emissiveColorId, ref emissiveColor, value); }
		}

		public Lormemex.Cogs.Math.Vector4 SpecularColor
		{
			get { return runtime.GetField<Lormemex.Cogs.Math.Vector4>(container, extensionId, componentId, specularColorId, ref specularColor); }
			set { runtime.SetField<Lormemex.Cogs.Math.Vector4>(container, extensionId, componentId, specularColorId, ref specularColor, value); }
		}

		public float SpecularPower
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, specularPowerId, ref specularPower); }
			set { runtime.SetField<float>(container, extensionId, componentId, specularPowerId, ref specularPower, value); }
		}

		public Lormemex.Cogs.Math.Vector4 AmbientColor
		{
			get { return runtime.GetField<Lormemex.Cogs.Math.Vector4>(container, extensionId, componentId, ambientColorId, ref ambientColor); }
			set { runtime.SetField<Lormemex.Cogs.Math.Vector4>(container, extensionId, componentId, ambientColorId, ref ambientColor, value); }
		}

		/// <summary>
		/// Transparency is a plain float with no clamp here. A value such as 1.5 or -0.2 is
		/// forwarded unchanged.
		/// </summary>
		public float Transparency
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, transparencyId, ref transparency); }
			set { runtime.SetField<float>(container, extensionId, componentId, transparencyId, ref transparency, value); }
		}

		public bool VertexColor
		{
			get { return runtime.GetField<bool>(container, extensionId, componentId, vertexColorId, ref vertexColor); }
			set { runtime.SetField<bool>(container, extensionId, componentId, vertexColorId, ref vertexColor, value); }
		}

		/// <summary>
		/// This uses the same enum type as MeshRenderComponent.PrimitiveType but a separate slot:
		/// field 9 under component 10 here, versus field 3 under component 4 there.
		/// </summary>
		public PrimitiveType PrimitiveType
		{
			get { return runtime.GetField<PrimitiveType>(container, extensionId, componentId, primitiveTypeId, ref primitiveType); }
			set { runtime.SetField<PrimitiveType>(container, extensionId, componentId, primitiveTypeId, ref primitiveType, value); }
		}

		public float LineWidth
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, lineWidthId, ref lineWidth); }
			set { runtime.SetField<float>(container, extensionId, componentId, lineWidthId, ref lineWidth, value); }
		}

		public uint StippleFactor
		{
			get { return runtime.GetField<uint>(container, extensionId, componentId, stippleFactorId, ref stippleFactor); }
			set { runtime.SetField<uint>(container, extensionId, componentId, stippleFactorId, ref stippleFactor, value); }
		}

		/// <summary>
		/// The pattern is stored as a whole uint with no masking or bit checks in this class.
		/// </summary>
		public uint StipplePattern
		{
			get { return runtime.GetField<uint>(container, extensionId, componentId, stipplePatternId, ref stipplePattern); }
			set { runtime.SetField<uint>(container, extensionId, componentId, stipplePatternId, ref stipplePattern, value); }
		}

		/// <summary>
		/// It shares its name with MarkerPointSetComponent.PointSize but is field 13 under
		/// component 10, not field 2 under component 26.
		/// </summary>
		public float PointSize
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, pointSizeId, ref pointSize); }
			set { runtime.SetField<float>(container, extensionId, componentId, pointSizeId, ref pointSize, value); }
		}

		/// <summary>
		/// CullMode, BlendMode and DiffuseAddressMode are enum-typed. Any value of the enum's
		/// underlying type, including one cast from an integer outside the named members, can reach
		/// SetField.
		/// </summary>
		public CullMode CullMode
		{
			get { return runtime.GetField<CullMode>(container, extensionId, componentId, cullModeId, ref cullMode); }
			set { runtime.SetField<CullMode>(container, extensionId, componentId, cullModeId, ref cullMode, value); }
		}

		public bool DepthWriteEnabled
		{
			get { return runtime.GetField<bool>(container, extensionId, componentId, depthWriteEnabledId, ref depthWriteEnabled); }
			set { runtime.SetField<bool>(container, extensionId, componentId, depthWriteEnabledId, ref depthWriteEnabled, value); }
		}

		public bool DepthTestEnabled
		{
			get { return runtime.GetField<bool>(container, extensionId, componentId, depthTestEnabledId, ref depthTestEnabled); }
			set { runtime.SetField<bool>(container, extensionId, componentId, depthTestEnabledId, ref depthTestEnabled, value); }
		}

		public bool DepthTestAlwaysPass
		{
			get { return runtime.GetField<bool>(container, extensionId, componentId, depthTestAlwaysPassId, ref depthTestAlwaysPass); }
			set { runtime.SetField<bool>(container, extensionId, componentId, depthTestAlwaysPassId, ref depthTestAlwaysPass, value); }
		}

		public bool DepthBiasEnable
		{
			get { return runtime.GetField<bool>(container, extensionId, componentId, depthBiasEnableId, ref depthBiasEnable); }
			set { runtime.SetField<bool>(container, extensionId, componentId, depthBiasEnableId, ref depthBiasEnable, value); }
		}

		/// <summary>
		/// DepthBiasConstant, DepthBiasSlope and DepthBiasClamp can be set whether DepthBiasEnable
		/// is true or false; this class does not gate them.
		/// </summary>
		public float DepthBiasConstant
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, depthBiasConstantId, ref depthBiasConstant); }
			set { runtime.SetField<float>(container, extensionId, componentId, depthBiasConstantId, ref depthBiasConstant, value); }
		}

		public float DepthBiasSlope
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, depthBiasSlopeId, ref depthBiasSlope); }
			set { runtime.SetField<float>(container, extensionId, componentId, depthBiasSlopeId, ref depthBiasSlope, value); }
		}

		public float DepthBiasClamp
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, depthBiasClampId, ref depthBiasClamp); }
			set { runtime.SetField<float>(container, extensionId, componentId, depthBiasClampId, ref depthBiasClamp, value); }
		}

		public BlendMode BlendMode
		{
			get { return runtime.GetField<BlendMode>(container, extensionId, componentId, blendModeId, ref blendMode); }
			set { runtime.SetField<BlendMode>(container, extensionId, componentId, blendModeId, ref blendMode, value); }
		}

		/// <summary>
		/// EnableLighting and ShadowReceiver are independent flags with their own slots, 23 and 24.
		/// </summary>
		public bool EnableLighting
		{
			get { return runtime.GetField<bool>(container, extensionId, componentId, enableLightingId, ref enableLighting); }
			set { runtime.SetField<bool>(container, extensionId, componentId, enableLightingId, ref enableLighting, value); }
		}

		public bool ShadowReceiver
		{
			get { return runtime.GetField<bool>(container, extensionId, componentId, shadowReceiverId, ref shadowReceiver); }
			set { runtime.SetField<bool>(container, extensionId, componentId, shadowReceiverId, ref shadowReceiver, value); }
		}

		public Lormemex.Cogs.Math.Vector2 DiffuseMapScale
		{
			get { return runtime.GetField<Lormemex.Cogs.Math.Vector2>(container, extensionId, componentId, diffuseMapScaleId, ref diffuseMapScale); }
			set { runtime.SetField<Lormemex.Cogs.Math.Vector2>(container, extensionId, componentId, diffuseMapScaleId, ref diffuseMapScale, value); }
		}

		/// <summary>
		/// Texture properties take a reference that may be null, and a null value is passed to
		/// SetField like any other.
		/// </summary>
		public Lormemex.Cogs.Resources.Texture DiffuseMap
		{
			get { return runtime.GetField<Lormemex.Cogs.Resources.Texture>(container, extensionId, componentId, diffuseMapId, ref diffuseMap); }
			set { runtime.SetField<Lormemex.Cogs.Resources.Texture>(container, extensionId, componentId, diffuseMapId, ref diffuseMap, value); }
		}

		public AddressMode DiffuseAddressMode
		{
			get { return runtime.GetField<AddressMode>(container, extensionId, componentId, diffuseAddressModeId, ref diffuseAddressMode); }
			set { runtime.SetField<AddressMode>(container, extensionId, componentId, diffuseAddressModeId, ref diffuseAddressMode, value); }
		}

		public Lormemex.Cogs.Resources.Texture NormalMap
		{
			get { return runtime.GetField<Lormemex.Cogs.Resources.Texture>(container, extensionId, componentId, normalMapId, ref normalMap); }
			set { runtime.SetField<Lormemex.Cogs.Resources.Texture>(container, extensionId, componentId, normalMapId, ref normalMap, value); }
		}

		public Lormemex.Cogs.Math.Vector2 NormalMapScale
		{
			get { return runtime.GetField<Lormemex.Cogs.Math.Vector2>(container, extensionId, componentId, normalMapScaleId, ref normalMapScale); }
			set { runtime.SetField<Lormemex.Cogs.Math.Vector2>(container, extensionId, componentId, normalMapScaleId, ref normalMapScale, value); }
		}

		/// <summary>
		/// NormalMapFactor is a float with no range check here, so zero or negative factors are
		/// forwarded as given.
		/// </summary>
		public float NormalMapFactor
		{
			get { return runtime.GetField<float>(container, extensionId, componentId, normalMapFactorId, ref normalMapFactor); }
			set { runtime.SetField<float>(container, extensionId, componentId, normalMapFactorId, ref normalMapFactor, value); }
		}

		public Lormemex.Cogs.Resources.Texture SpecularMap
		{
			get { return runtime.GetField<Lormemex.Cogs.Resources.Texture>(container, extensionId, componentId, specularMapId, ref specularMap); }
			set { runtime.SetField<Lormemex.Cogs.Resources.Texture>(container, extensionId, componentId, specularMapId, ref specularMap, value); }
		}

		public Lormemex.Cogs.Math.Vector2 SpecularMapScale
		{
			get { return runtime.GetField<Lormemex.Cogs.Math.Vector2>(container, extensionId, componentId, specularMapScaleId, ref specularMapScale); }
			set { runtime.SetField<Lormemex.Cogs.Math.Vector2>(container, extensionId, componentId, specularMapScaleId, ref specularMapScale, value); }
		}

		/// <summary>
		/// EnableOverride is field 33. Its three sibling flags follow at 34 to 36, the highest ids
		/// in this class.
		/// </summary>
		public bool EnableOverride
		{
			get { return runtime.GetField<bool>(container, extensionId, componentId, enableOverrideId, ref enableOverride); }
			set { runtime.SetField<bool>(container, extensionId, componentId, enableOverrideId, ref enableOverride, value); }
		}

		public bool EnableColorOverride
		{
			get { return runtime.GetField<bool>(container, extensionId, componentId, enableColorOverrideId, ref enableColorOverride); }
			set { runtime.SetField<bool>(container, extensionId, componentId, enableColorOverrideId, ref enableColorOverride, value); }
		}

		public bool EnableAlphaOverride
		{
			get { return runtime.GetField<bool>(container, extensionId, componentId, enableAlphaOverrideId, ref enableAlphaOverride); }
			set { runtime.SetField<bool>(container, extensionId, componentId, enableAlphaOverrideId, ref enableAlphaOverride, value); }
		}

		public bool EnableTextureOverride
		{
			get { return runtime.GetField<bool>(container, extensionId, componentId, enableTextureOverrideId, ref enableTextureOverride); }
			set { runtime.SetField<bool>(container, extensionId, componentId, enableTextureOverrideId, ref enableTextureOverride, value); }
		}

		/// <summary>
		/// Returns 10, the component id every accessor in this class passes.
		/// </summary>
		public override int GetComponentId()
		{
			return componentId;
		}

		/// <summary>
		/// Returns 0, the extension id every accessor in this class passes.
		/// </summary>
		public override int GetExtensionId()
		{
			return extensionId;
		}
	}
}
//COGS_FILE_CREATION_END
