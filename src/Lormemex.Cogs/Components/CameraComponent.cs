using System;

using Lormemex.Cogs.Interop;
using Lormemex.Cogs.Math;
using Lormemex.Cogs.Resources;

namespace Lormemex.Cogs.Components
{
    /// <summary>
    /// Specifies how a camera entity renders to its target texture.  The camera's transformation defines the position
    /// and orientation that the image will project from.
    /// </summary>
    /// <seealso cref="Lormemex.Cogs.Component" />
    public class CameraComponent : Component
    {
        /// <summary>
        /// Extension 0 is shared with the other components here. componentId (9) is what separates
        /// the camera's fields in the runtime calls.
        /// </summary>
        private static readonly int extensionId = 0;
        private static readonly int componentId = 9;

        /// <summary>
        /// Field IDs 0 to 21 follow the order of the backing fields declared below. Each one is
        /// sent with extensionId and componentId to select the field.
        /// </summary>
        private static readonly int layerMaskId = 0;
        private static readonly int lightingMaskId = 1;
        private static readonly int focalDistanceId = 2;
        private static readonly int fieldOfViewId = 3;
        private static readonly int orthoHeightId = 4;
        private static readonly int exposureId = 5;
        private static readonly int discardThresholdId = 6;
        private static readonly int keepThresholdId = 7;
        private static readonly int viewportOriginId = 8;
        private static readonly int viewportSizeId = 9;
        private static readonly int subsetMinId = 10;
        private static readonly int subsetMaxId = 11;
        private static readonly int nearDistanceId = 12;
        private static readonly int farDistanceId = 13;
        private static readonly int nearPlaneLimitId = 14;
        private static readonly int farPlaneLimitId = 15;
        private static readonly int enableClippingPlaneAdjustmentId = 16;
        private static readonly int projectionModeId = 17;
        private static readonly int renderTextureId = 18;
        private static readonly int renderPipelineId = 19;
        private static readonly int environmentId = 20;
        private static readonly int flagsId = 21;

        /// <summary>
        /// These are per-instance backing fields. The shown code touches them only by passing them
        /// by ref to runtime.GetField and runtime.SetField.
        /// </summary>
        private RenderLayers layerMask;
        private LightingLayers lightingMask;
        private float focalDistance;
        private float fieldOfView;
        private float orthoHeight;
        private float exposure;
        private float discardThreshold;
        private float keepThreshold;
        private Vector2 viewportOrigin;
        private Vector2 viewportSize;
        private Vector2 subsetMin;
        private Vector2 subsetMax;
        private float nearDistance;
        private float farDistance;
        private float nearPlaneLimit;
        private float farPlaneLimit;
        private bool enableClippingPlaneAdjustment;
        private ProjectionMode projectionMode;
        private Texture renderTexture;
        private string renderPipeline;
        private Entity environment;
        private CameraFlags flags;

        /// <summary>
        /// Gets or sets a bitmask of RenderLayers.  Any renderable entity aflags.WhiteList & this value != 0 or
        /// (~flags.Blacklist & layer_mask) != 0 will be rendered.
        /// </summary>
        public RenderLayers LayerMask
        {
            // The whole bitmask is passed through. Combining RenderLayers flags is left to the
            // caller.
            get { return runtime.GetField ( container, extensionId, componentId, layerMaskId, ref layerMask ); }
            set { runtime.SetField ( container, extensionId, componentId, layerMaskId, ref layerMask, value ); }
        }

        /// <summary>
        /// Gets or sets a bitmask of lighting layers.  Any entity that can be lit whose lighting layers & this value
        /// != 0 will be lit.  If this value is 0, all supported lights will light the entity.
        /// </summary>
        public LightingLayers LightingMask
        {
            get { return runtime.GetField ( container, extensionId, componentId, lightingMaskId, ref lightingMask ); }
            set { runtime.SetField ( container, extensionId, componentId, lightingMaskId, ref lightingMask, value ); }
        }

        /// <summary>
        /// Gets or sets a value to set up a non-pinhole camera (much higher than near distance, smaller than far
        /// distance).  If this value is 0, a pinhole camera is used.
        /// </summary>
        public float FocalDistance
        {
            get { return runtime.GetField ( container, extensionId, componentId, focalDistanceId, ref focalDistance ); }
            set { runtime.SetField ( container, extensionId, componentId, focalDistanceId, ref focalDistance, value ); }
        }

        /// <summary>
        /// Gets or sets the vertical Field of View if this is a perspective camera in degrees.  This is the maximum
        /// angle a camera can see (when the view direction is perpendicular to the Field of View direction).
        /// Vertical Field of View is set to 20 degrees by default.
        /// Vertical Field of View is clamped between 0 and 179 degrees exclusive (the camera cannot see a full
        /// hemisphere or fisheye view).
        /// </summary>
        public float FieldOfView
        {
            // This accessor does no clamping. The documented range is not enforced before the
            // value reaches the runtime.
            get { return runtime.GetField ( container, extensionId, componentId, fieldOfViewId, ref fieldOfView ); }
            set { runtime.SetField ( container, extensionId, componentId, fieldOfViewId, ref fieldOfView, value ); }
        }

        /// <summary>
        /// Gets or sets the height of the orthogonal camera box if this is an orthogonal camera.
        /// </summary>
        public float OrthoHeight
        {
            get { return runtime.GetField ( container, extensionId, componentId, orthoHeightId, ref orthoHeight ); }
            set { runtime.SetField ( container, extensionId, componentId, orthoHeightId, ref orthoHeight, value ); }
        }

        /// <summary>
        /// Gets or sets the amount by which to increase (> 0) or decrease (< 0) the color intensity of rendered output.
        /// If this value &lt; 0, exposure = (2 ^ Exposure).  Otherwise, exposure = Exposure.
        /// </summary>
        public float Exposure
        {
            // Exposure is stored as given. No power-of-two mapping is applied in this accessor.
            get { return runtime.GetField ( container, extensionId, componentId, exposureId, ref exposure ); }
            set { runtime.SetField ( container, extensionId, componentId, exposureId, ref exposure, value ); }
        }

        /// <summary>
        /// Gets or sets the minimum value any discarded fragment must have to be 'discarded' (or omitted from the
        /// transparency render pass).  This value has nothing to do with transparency and the discard transparency
        /// settings that governs the transparency rendering and whether a fragment is discarded before it is
        /// transformed, basically when it has 0 alpha.
        /// </summary>
        public float DiscardThreshold
        {
            get { return runtime.GetField ( container, extensionId, componentId, discardThresholdId, ref discardThreshold ); }
            set { runtime.SetField ( container, extensionId, componentId, discardThresholdId, ref discardThreshold, value ); }
        }

        /// <summary>
        /// Gets or sets the minimum value any kept fragment must have to be 'kept' (or included in the standard render
        /// pass).  This value has nothing to do with transparency and the discard transparency settings that governs
        /// the transparency rendering and whether a fragment is discarded before it is transformed, basically when it
        /// has 0 alpha.
        /// </summary>
        public float KeepThreshold
        {
            get { return runtime.GetField ( container, extensionId, componentId, keepThresholdId, ref keepThreshold ); }
            set { runtime.SetField ( container, extensionId, componentId, keepThresholdId, ref keepThreshold, value ); }
        }

        /// <summary>
        /// Gets or sets the origin of the viewport (normalized between -1.0 and 1.0).  This is the fraction of the
        /// render texture from the left (the origin's X coordinate) and the bottom (the origin’s Y coordinate).  This
        /// value must be less than the sum of the viewport origin value and the viewport size.
        /// 
        /// Negative values will width the viewport to extend out from the left and/or bottom of the screen. Similarly,
        /// values that extend above &gt; 1.0 will cause the viewport to be partly rendered off screen.
        /// </summary>
        public Vector2 ViewportOrigin
        {
            // The relation between ViewportOrigin and ViewportSize is not checked here. Each is
            // written on its own.
            get { return runtime.GetField ( container, extensionId, componentId, viewportOriginId, ref viewportOrigin ); }
            set { runtime.SetField ( container, extensionId, componentId, viewportOriginId, ref viewportOrigin, value ); }
        }

        /// <summary>
        /// Gets or sets the size of the viewport (normalized between 0 and 1).  This is the fraction of the render
        /// texture that the viewport will cover.  The viewport origin value must be less than the sum of the viewport
        /// origin value and this value.
        /// 
        /// Values that extend above &gt; 1.0 will cause the viewport to be partly rendered off screen.
        /// </summary>
        public Vector2 ViewportSize
        {
            // Sizes above 1 or below 0 are passed through unchanged.
            get { return runtime.GetField ( container, extensionId, componentId, viewportSizeId, ref viewportSize ); }
            set { runtime.SetField ( container, extensionId, componentId, viewportSizeId, ref viewportSize, value ); }
        }

        /// <summary>
        /// Gets or sets the lower bound of the part of the screen to render (normalized between -1 and 1).
        /// </summary>
        public Vector2 SubsetMin
        {
            // SubsetMin and SubsetMax are written independently. Nothing here checks that min
            // stays below max.
            get { return runtime.GetField ( container, extensionId, componentId, subsetMinId, ref subsetMin ); }
            set { runtime.SetField ( container, extensionId, componentId, subsetMinId, ref subsetMin, value ); }
        }

        /// <summary>
        /// Gets or sets the upper bound of the part of the screen to render (normalized between -1 and 1)
        /// </summary>
        public Vector2 SubsetMax
        {
            get { return runtime.GetField ( container, extensionId, componentId, subsetMaxId, ref subsetMax ); }
            set { runtime.SetField ( container, extensionId, componentId, subsetMaxId, ref subsetMax, value ); }
        }

        /// <summary>
        /// Gets or sets the distance from the camera to the near clipping plane.  This is the closest distance that the
        /// camera may be from any renderable entity. Nothing closer than this entity will be rendered.
        /// </summary>
        public float NearDistance
        {
            // NearDistance is not compared with FarDistance in these accessors.
            get { return runtime.GetField ( container, extensionId, componentId, nearDistanceId, ref nearDistance ); }
            set { runtime.SetField ( container, extensionId, componentId, nearDistanceId, ref nearDistance, value ); }
        }

        /// <summary>
        /// Gets or sets the distance from the camera to the far clipping plane. This is the farthest distance that the
        /// camera may be from any renderable entity. Nothing farther than this entity will be rendered.
        /// </summary>
        public float FarDistance
        {
            get { return runtime.GetField ( container, extensionId, componentId, farDistanceId, ref farDistance ); }
            set { runtime.SetField ( container, extensionId, componentId, farDistanceId, ref farDistance, value ); }
        }

        /// <summary>
        /// Gets or sets the minimum near plane distance when clipping adjustment is enabled.
        /// </summary>
        public float NearPlaneLimit
        {
            // NearPlaneLimit and FarPlaneLimit are stored whether or not
            // EnableClippingPlaneAdjustment is set.
            get { return runtime.GetField ( container, extensionId, componentId, nearPlaneLimitId, ref nearPlaneLimit ); }
            set { runtime.SetField ( container, extensionId, componentId, nearPlaneLimitId, ref nearPlaneLimit, value ); }
        }

        /// <summary>
        /// Gets or sets the maximum far plane distance when clipping adjustment is enabled.
        /// </summary>
        public float FarPlaneLimit
        {
            get { return runtime.GetField ( container, extensionId, componentId, farPlaneLimitId, ref farPlaneLimit ); }
            set { runtime.SetField ( container, extensionId, componentId, farPlaneLimitId, ref farPlaneLimit, value ); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to enable clipping plane adjustment. If enabled, the NearDistance
        /// and FarDistance will be maintained as a ratio but progressively move farther apart as the camera moves
        /// forward and return to its present values as it moves back.  The maximum and minimum values these clipping
        /// planes may take are NearPlaneLimit and FarPlaneLimit.
        /// </summary>
        public bool EnableClippingPlaneAdjustment
        {
            get { return runtime.GetField ( container, extensionId, componentId, enableClippingPlaneAdjustmentId, ref enableClippingPlaneAdjustment ); }
            set { runtime.SetField ( container, extensionId, componentId, enableClippingPlaneAdjustmentId, ref enableClippingPlaneAdjustment, value ); }
        }

        /// <summary>
        /// Gets or sets the ProjectionMode of this camera to be either orthogonal or perspective.
        /// </summary>
        public ProjectionMode ProjectionMode
        {
            get { return runtime.GetField ( container, extensionId, componentId, projectionModeId, ref projectionMode ); }
            set { runtime.SetField ( container, extensionId, componentId, projectionModeId, ref projectionMode, value ); }
        }
        
        /// <summary>
        /// Gets or sets the texture rendering target this camera component should render to (leave null to use default).
        /// </summary>
        public Texture RenderTexture
        {
            get { return runtime.GetField ( container, extensionId, componentId, renderTextureId, ref renderTexture ); }
            set { runtime.SetField ( container, extensionId, componentId, renderTextureId, ref renderTexture, value ); }
        }

        /// <summary>
        /// Gets or sets the render pipeline this camera uses.  May be "default" for the native COGS rendering pipeline
        /// or NULL for no rendering.
        /// </summary>
        public string RenderPipeline
        {
            // A null string is passed through as is, with no substitution of "default".
            get { return runtime.GetField ( container, extensionId, componentId, renderPipelineId, ref renderPipeline ); }
            set { runtime.SetField ( container, extensionId, componentId, renderPipelineId, ref renderPipeline, value ); }
        }

        /// <summary>
        /// Gets or sets the environment applied to this camera component
        /// </summary>
        public Entity Environment
        {
            get { return runtime.GetField ( container, extensionId, componentId, environmentId, ref environment ); }
            set { runtime.SetField ( container, extensionId, componentId, environmentId, ref environment, value ); }
        }

        /// <summary>
        /// Gets or sets the flags which refine how this camera and the rendering pipeline work.
        /// </summary>
        public CameraFlags Flags
        {
            // The whole CameraFlags value is written at once. Setting one flag means reading
            // Flags, combining and writing it back.
            get { return runtime.GetField ( container, extensionId, componentId, flagsId, ref flags ); }
            set { runtime.SetField ( container, extensionId, componentId, flagsId, ref flags, value ); }
        }

        /// <summary>
        /// Gets the component ID.
        /// </summary>
        /// <returns>Component ID of this component.</returns>
        public override int GetComponentId ()
        {
            // This returns the static also used in every accessor call above.
            return componentId;
        }

        /// <summary>
        /// Gets the extension ID.
        /// </summary>
        /// <returns>Extension ID this component belongs to.</returns>
        public override int GetExtensionId ()
        {
            // This returns the static also used in every accessor call above.
            return extensionId;
        }

        /// <summary>
        /// Gets the 4x4 view matrix for this camera.
        /// </summary>
        public Matrix4 ViewMatrix
        {
            // The view matrix is not backed by a field or runtime.GetField. Every access makes a
            // fresh native call.
            get
            {
                // Starting from identity means the returned matrix is still defined if the native
                // call leaves val unwritten.
                Matrix4 val = Matrix4.Identity;
                // The call is keyed by the container's InternalId, not by extension and component
                // IDs.
                ComponentFunctions.GetViewMatrix ( runtime.Context, container.InternalId, ref val );
                return val;
            }
        }

        /// <summary>
        /// Gets the projection matrix for this camera.  This is always without jittering.
        /// </summary>
        public Matrix4 ProjectionMatrix
        {
            // Like ViewMatrix, this is recomputed on every access and never cached.
            get
            {
                // Starting from identity keeps the result defined if the native call does not
                // write val.
                Matrix4 val = Matrix4.Identity;
                ComponentFunctions.GetProjectionMatrix ( runtime.Context, container.InternalId, ref val );
                return val;
            }
        }
    }
}
