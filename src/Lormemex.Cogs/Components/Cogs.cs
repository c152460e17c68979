/*
 * Exposes typed properties over component data held by a native runtime, and provides easing-based
 * animations, with camera animation as the concrete case. The field-backed properties of the four
 * component classes work the same way. Each calls runtime.GetField or runtime.SetField with the
 * class's extension id, component id and field id, and passes its private field by reference.
 * TrajectoryComponent adds depth-based interpolation over its arrays, and TransformComponent adds
 * matrix queries that call ComponentFunctions directly. In the animation part, an Animation is
 * meant to get Init after being added to a manager, then Update with a time value, then Completed.
 * CameraAnimation eases that time through AnimationCurveFunctions and hands the eased fraction to
 * a delegate that writes camera values into the scene.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Lormemex.Cogs.Interop;
using Lormemex.Cogs.Math;
using Lormemex.Cogs.Components;

namespace Lormemex.Cogs.Components
{
    /// <summary>
    /// Holds a pair of parallel arrays, depth keys in Indexes and points in Positions, under
    /// component id 14 with five fields. GetPositionAt maps a depth to a point by searching Indexes
    /// and blending the two neighbouring Positions entries.
    /// </summary>
    public class TrajectoryComponent : Component
    {
        /// <summary>
        /// GetPositionAt treats this as the depth key for the same-numbered entry in positions, and
        /// searches it with BinarySearch, so it must be in ascending order.
        /// </summary>
        private float[] indexes;
        private Vector3[] positions;
        private Vector3 startRadialAnchor;
        private Vector3 stopRadialAnchor;
        private float anchorStickyness;

        /// <summary>
        /// Together with the component id, this is passed to every runtime call to pick out which
        /// component's fields are addressed. The per-field ids below then pick the field within it.
        /// </summary>
        private static readonly int extensionId = 0;
        private static readonly int componentId = 14;
        // Count: 5
        private static readonly int indexesId = 0;
        /// <summary>
        /// The field ids run from 0 to 4 in declaration order, matching the count noted above; each
        /// property passes its own id alongside the shared extension and component ids.
        /// </summary>
        private static readonly int positionsId = 1;
        private static readonly int startRadialAnchorId = 2;
        private static readonly int stopRadialAnchorId = 3;
        private static readonly int anchorStickynessId = 4;

        /// <summary>
        /// Each read goes through the runtime instead of returning the field directly; the backing
        /// field is handed over by reference on both get and set.
        /// </summary>
        public float[] Indexes { 
            get
            {
                return runtime.GetField<float[]>(container, extensionId, componentId, indexesId, ref indexes);
            }
            set
            {
                runtime.SetField<float[]>(container, extensionId, componentId, indexesId, ref indexes, value);
            }
        }

        /// <summary>
        /// Indexed in step with Indexes by GetPositionAt, so the two arrays are expected to have
        /// matching lengths.
        /// </summary>
        public Vector3[] Positions { 
            get
            {
                return runtime.GetField<Vector3[]>(container, extensionId, componentId, positionsId, ref positions);
            }
            set
            {
                runtime.SetField<Vector3[]>(container, extensionId, componentId, positionsId, ref positions, value);
            }
        }

        /// <summary>
        /// The non-array Vector3 properties call GetField and SetField without an explicit type
        /// argument, letting it be inferred from the ref field and value.
        /// </summary>
        public Vector3 StartRadialAnchor { 
            get
            {
                return runtime.GetField(container, extensionId, componentId, startRadialAnchorId, ref startRadialAnchor);
            }
            set
            {
                runtime.SetField(container, extensionId, componentId, startRadialAnchorId, ref startRadialAnchor, value);
            }
        }

        public Vector3 StopRadialAnchor { 
            get
            {
                return runtime.GetField(container, extensionId, componentId, stopRadialAnchorId, ref stopRadialAnchor);
            }
            set
            {
                runtime.SetField(container, extensionId, componentId, stopRadialAnchorId, ref stopRadialAnchor, value);
            }
        }

        /// <summary>
        /// Stored as a single float field with id 4, the last of this component's five fields.
        /// </summary>
        public float AnchorStickyness { 
            get
            {
                return runtime.GetField<float>(container, extensionId, componentId, anchorStickynessId, ref anchorStickyness);
            }
            set
            {
                runtime.SetField<float>(container, extensionId, componentId, anchorStickynessId, ref anchorStickyness, value);
            }
        }

        /// <summary>
        /// Returns the static component id so base-class code can identify this type without
        /// knowing the subclass.
        /// </summary>
        public override int GetComponentId()
        {
            return componentId;
        }

        public override int GetExtensionId()
        {
            return extensionId;
        }
        // Helpers

        public Vector3 GetPositionAt (float measuredDepth)
        {
            // Every property read goes through the runtime, so both arrays are fetched once here
            // and reused for the whole lookup.
            var positions = Positions;
            var depths = Indexes;

            // With no points there is nothing to blend, so the zero vector is returned before
            // First or Last are called on the arrays.
            if (positions.Length == 0)
                return Vector3.Zero;

            var minDepth = depths.First();
            var maxDepth = depths.Last();

            // Depths outside the covered range are clamped. With depths {0, 10, 20}, a depth of -5
            // returns the first point and 25 returns the last. A depth equal to either end also
            // returns that end point directly.
            if (measuredDepth <= minDepth)
                return positions.First();

            if (measuredDepth >= maxDepth)
                return positions.Last();


            // List.BinarySearch returns the index of an exact match, or the bitwise complement of
            // the index of the first larger element when there is none. With depths {0, 10, 20},
            // 10 gives 1 and 15 gives ~2.
            var index = depths.ToList().BinarySearch(measuredDepth);

            // Undoing the complement turns a miss into the index of the first depth above the
            // query. The query then lies between index - 1 and index, and 15 becomes 2.
            if (index < 0)
                index = ~index;

            // Guards the index - 1 lookups below from going negative.
            if (index == 0)
                return positions.First();

            // indices of reported values are stored in 'index' and 'index - 1'

            // get the relative location of measuredDepth between the above mentioned indices
            var md1 = depths[index];
            var md0 = depths[index - 1];

            // md_t is the fraction of the way from md0 to md1. For 15 with neighbours 10 and 20 it
            // is 0.5. For an exact hit on 10 at index 1, md0 is 0 and md1 is 10, so md_t is 1 and
            // the result is exactly positions[1].
            var md_diff = md1 - md0;
            var md_t = (measuredDepth - md0) / md_diff;

            Vector3 pos = default(Vector3);

            var p0 = positions[index - 1];
            var p1 = positions[index];
            // The ref overload writes the blend p0 + (p1 - p0) * md_t into pos. pos is declared
            // beforehand so it can be passed by reference, and halfway between (0,0,0) and
            // (0,0,10) gives (0,0,5).
            Vector3.Lerp(ref p0, ref p1, md_t, ref pos);

            return pos;
        }
    }


    /// <summary>
    /// Wraps component id 0 with six fields, from double-precision Coordinates through to a
    /// bit-flag word. It adds LocalTransform and WorldTransform, which compute matrices through
    /// ComponentFunctions rather than reading a stored field.
    /// </summary>
    public class TransformComponent : Component
    {
        /// <summary>
        /// Vector3d keeps double precision, unlike the single-precision Position, Rotation and
        /// Scale fields beside it.
        /// </summary>
        private Vector3d coordinates;
        private Vector3 position;
        private Quaternion rotation;
        private Vector3 scale;
        /// <summary>
        /// Backs the stored Transform field; LocalTransform and WorldTransform do not read or
        /// update it.
        /// </summary>
        private Matrix4 transform;
        private uint transformFlags;

        private static readonly int extensionId = 0;
        private static readonly int componentId = 0;
        // Count: 6
        private static readonly int coordinatesId = 0;
        private static readonly int positionId = 1;
        private static readonly int rotationId = 2;
        private static readonly int scaleId = 3;
        private static readonly int transformId = 4;
        private static readonly int transformFlagsId = 5;

        /// <summary>
        /// Follows the same runtime pattern as the other properties, with coordinatesId 0 and an
        /// explicit Vector3d type argument.
        /// </summary>
        public Vector3d Coordinates { 
            get
            {
                return runtime.GetField<Vector3d>(container, extensionId, componentId, coordinatesId, ref coordinates);
            }
            set
            {
                runtime.SetField<Vector3d>(container, extensionId, componentId, coordinatesId, ref coordinates, value);
            }
        }

        public Vector3 Position { 
            get
            {
                return runtime.GetField(container, extensionId, componentId, positionId, ref position);
            }
            set
            {
                runtime.SetField(container, extensionId, componentId, positionId, ref position, value);
            }
        }

        public Quaternion Rotation { 
            get
            {
                return runtime.GetField<Quaternion>(container, extensionId, componentId, rotationId, ref rotation);
            }
            set
            {
                runtime.SetField<Quaternion>(container, extensionId, componentId, rotationId, ref rotation, value);
            }
        }

        public Vector3 Scale { 
            get
            {
                return runtime.GetField(container, extensionId, componentId, scaleId, ref scale);
            }
            set
            {
                runtime.SetField(container, extensionId, componentId, scaleId, ref scale, value);
            }
        }

        public Matrix4 Transform { 
            get
            {
                return runtime.GetField<Matrix4>(container, extensionId, componentId, transformId, ref transform);
            }
            set
            {
                runtime.SetField<Matrix4>(container, extensionId, componentId, transformId, ref transform, value);
            }
        }

        /// <summary>
        /// Stored as a raw uint, so any meaning of individual bits is left to the code that reads
        /// it.
        /// </summary>
        public uint TransformFlags { 
            get
            {
                return runtime.GetField<uint>(container, extensionId, componentId, transformFlagsId, ref transformFlags);
            }
            set
            {
                runtime.SetField<uint>(container, extensionId, componentId, transformFlagsId, ref transformFlags, value);
            }
        }

        public override int GetComponentId()
        {
            return componentId;
        }

        public override int GetExtensionId()
        {
            return extensionId;
        }
        // Helpers

        /// <summary>
        /// Gets the local transform matrix, relative to the parent entity
        /// </summary>
        public Matrix4 LocalTransform
        {
            get
            {
                // m starts as the identity and is passed by reference to the native call, which is
                // given the runtime context and the entity's internal id. If that call leaves m
                // untouched, the caller gets the identity matrix back.
                var m = Matrix4.Identity;
                // Nothing is cached, so every read of LocalTransform makes a fresh native call.
                ComponentFunctions.GetLocalTransform(runtime.Context, container.InternalId, ref m);
                return m;
            }
        }

        /// <summary>
        /// Gets the world transform matrix, relative to the scene origo.
        /// </summary>
        public Matrix4 WorldTransform
        {
            get
            {
                // Same pattern as LocalTransform but through GetWorldTransform; it is recomputed
                // on every read and never stored in the transform field.
                var m = Matrix4.Identity;
                ComponentFunctions.GetWorldTransform(runtime.Context, container.InternalId, ref m);
                return m;
            }
        }
    }


    /// <summary>
    /// Wraps component id 33, which has twenty fields with ids 0 through 19 in declaration order.
    /// They include a reference to another Entity as Trajectory, per-depth arrays, flags and scalar
    /// settings. Each property is a plain runtime pass-through with no checks on values.
    /// </summary>
    public class VariableExtrusionComponent : Component
    {
        /// <summary>
        /// An entity reference stored as a component field, read and written through GetField and
        /// SetField with Entity as the type argument.
        /// </summary>
        private Entity trajectory;
        private Vector2[] profile;
        /// <summary>
        /// Depths, Twist and Morph are separate float arrays in the runtime. Nothing here ties
        /// their lengths to each other.
        /// </summary>
        private float[] depths;
        private float[] twist;
        private float[] morph;
        private Vector3[] crossSection;
        private Vector3[] morphCrossSection;
        private bool useTwist;
        private bool useMorph;
        private bool useOffset;
        private float angle;
        private bool enableRotation;
        private bool useSimpleRotation;
        private float depthOffset;
        private float radiusScale;
        private float creaseAngle;
        /// <summary>
        /// The only int field in this component, carried as id 16.
        /// </summary>
        private int segmentCount;
        private bool closed;
        private Vector2 textureScale;
        private Vector2 textureOffset;

        private static readonly int extensionId = 0;
        private static readonly int componentId = 33;
        // Count: 20
        private static readonly int trajectoryId = 0;
        private static readonly int profileId = 1;
        private static readonly int depthsId = 2;
        private static readonly int twistId = 3;
        private static readonly int morphId = 4;
        private static readonly int crossSectionId = 5;
        private static readonly int morphCrossSectionId = 6;
        private static readonly int useTwistId = 7;
        private static readonly int useMorphId = 8;
        private static readonly int useOffsetId = 9;
        private static readonly int angleId = 10;
        private static readonly int enableRotationId = 11;
        private static readonly int useSimpleRotationId = 12;
        private static readonly int depthOffsetId = 13;
        private static readonly int radiusScaleId = 14;
        private static readonly int creaseAngleId = 15;
        private static readonly int segmentCountId = 16;
        private static readonly int closedId = 17;
        private static readonly int textureScaleId = 18;
        private static readonly int textureOffsetId = 19;

        /// <summary>
        /// Returns whatever Entity the runtime reports for field 0, with no validation here.
        /// </summary>
        public Entity Trajectory { 
            get
            {
                return runtime.GetField<Entity>(container, extensionId, componentId, trajectoryId, ref trajectory);
            }
            set
            {
                runtime.SetField<Entity>(container, extensionId, componentId, trajectoryId, ref trajectory, value);
            }
        }

        public Vector2[] Profile { 
            get
            {
                return runtime.GetField<Vector2[]>(container, extensionId, componentId, profileId, ref profile);
            }
            set
            {
                runtime.SetField<Vector2[]>(container, extensionId, componentId, profileId, ref profile, value);
            }
        }

        public float[] Depths { 
            get
            {
                return runtime.GetField<float[]>(container, extensionId, componentId, depthsId, ref depths);
            }
            set
            {
                runtime.SetField<float[]>(container, extensionId, componentId, depthsId, ref depths, value);
            }
        }

        public float[] Twist { 
            get
            {
                return runtime.GetField<float[]>(container, extensionId, componentId, twistId, ref twist);
            }
            set
            {
                runtime.SetField<float[]>(container, extensionId, componentId, twistId, ref twist, value);
            }
        }

        public float[] Morph { 
            get
            {
                return runtime.GetField<float[]>(container, extensionId, componentId, morphId, ref morph);
            }
            set
            {
                runtime.SetField<float[]>(container, extensionId, componentId, morphId, ref morph, value);
            }
        }

        /// <summary>
        /// Vector3 arrays use the explicit generic form, while the single Vector3 properties
        /// elsewhere rely on type inference.
        /// </summary>
        public Vector3[] CrossSection { 
            get
            {
                return runtime.GetField<Vector3[]>(container, extensionId, componentId, crossSectionId, ref crossSection);
            }
            set
            {
                runtime.SetField<Vector3[]>(container, extensionId, componentId, crossSectionId, ref crossSection, value);
            }
        }

        public Vector3[] MorphCrossSection { 
            get
            {
                return runtime.GetField<Vector3[]>(container, extensionId, componentId, morphCrossSectionId, ref morphCrossSection);
            }
            set
            {
                runtime.SetField<Vector3[]>(container, extensionId, componentId, morphCrossSectionId, ref morphCrossSection, value);
            }
        }

        public bool UseTwist { 
            get
            {
                return runtime.GetField<bool>(container, extensionId, componentId, useTwistId, ref useTwist);
            }
            set
            {
                runtime.SetField<bool>(container, extensionId, componentId, useTwistId, ref useTwist, value);
            }
        }

        public bool UseMorph { 
            get
            {
                return runtime.GetField<bool>(container, extensionId, componentId, useMorphId, ref useMorph);
            }
            set
            {
                runtime.SetField<bool>(container, extensionId, componentId, useMorphId, ref useMorph, value);
            }
        }

        public bool UseOffset { 
            get
            {
                return runtime.GetField<bool>(container, extensionId, componentId, useOffsetId, ref useOffset);
            }
            set
            {
                runtime.SetField<bool>(container, extensionId, componentId, useOffsetId, ref useOffset, value);
            }
        }

        public float Angle { 
            get
            {
                return runtime.GetField<float>(container, extensionId, componentId, angleId, ref angle);
            }
            set
            {
                runtime.SetField<float>(container, extensionId, componentId, angleId, ref angle, value);
            }
        }

        public bool EnableRotation { 
            get
            {
                return runtime.GetField<bool>(container, extensionId, componentId, enableRotationId, ref enableRotation);
            }
            set
            {
                runtime.SetField<bool>(container, extensionId, componentId, enableRotationId, ref enableRotation, value);
            }
        }

        public bool UseSimpleRotation { 
            get
            {
                return runtime.GetField<bool>(container, extensionId, componentId, useSimpleRotationId, ref useSimpleRotation);
            }
            set
            {
                runtime.SetField<bool>(container, extensionId, componentId, useSimpleRotationId, ref useSimpleRotation, value);
            }
        }

        public float DepthOffset { 
            get
            {
                return runtime.GetField<float>(container, extensionId, componentId, depthOffsetId, ref depthOffset);
            }
            set
            {
                runtime.SetField<float>(container, extensionId, componentId, depthOffsetId, ref depthOffset, value);
            }
        }

        public float RadiusScale { 
            get
            {
                return runtime.GetField<float>(container, extensionId, componentId, radiusScaleId, ref radiusScale);
            }
            set
            {
                runtime.SetField<float>(container, extensionId, componentId, radiusScaleId, ref radiusScale, value);
            }
        }

        public float CreaseAngle { 
            get
            {
                return runtime.GetField<float>(container, extensionId, componentId, creaseAngleId, ref creaseAngle);
            }
            set
            {
                runtime.SetField<float>(container, extensionId, componentId, creaseAngleId, ref creaseAngle, value);
            }
        }

        /// <summary>
        /// Passed through unchanged, so zero or negative counts reach the runtime as given.
        /// </summary>
        public int SegmentCount { 
            get
            {
                return runtime.GetField<int>(container, extensionId, componentId, segmentCountId, ref segmentCount);
            }
            set
            {
                runtime.SetField<int>(container, extensionId, componentId, segmentCountId, ref segmentCount, value);
            }
        }

        public bool Closed { 
            get
            {
                return runtime.GetField<bool>(container, extensionId, componentId, closedId, ref closed);
            }
            set
            {
                runtime.SetField<bool>(container, extensionId, componentId, closedId, ref closed, value);
            }
        }

        /// <summary>
        /// TextureScale and TextureOffset are the last two fields, ids 18 and 19, completing the
        /// count of 20.
        /// </summary>
        public Vector2 TextureScale { 
            get
            {
                return runtime.GetField<Vector2>(container, extensionId, componentId, textureScaleId, ref textureScale);
            }
            set
            {
                runtime.SetField<Vector2>(container, extensionId, componentId, textureScaleId, ref textureScale, value);
            }
        }

        public Vector2 TextureOffset { 
            get
            {
                return runtime.GetField<Vector2>(container, extensionId, componentId, textureOffsetId, ref textureOffset);
            }
            set
            {
                runtime.SetField<Vector2>(container, extensionId, componentId, textureOffsetId, ref textureOffset, value);
            }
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


    /// <summary>
    /// Wraps component id 31 with twelve fields. Four of them are Entity references (extrusion,
    /// data set, color map and highlight target), and the rest are a highlight range, an axis, a
    /// scale and four flags.
    /// </summary>
    public class ZipComponent : Component
    {
        /// <summary>
        /// Holds an entity reference as a component field, like the other three Entity fields that
        /// follow.
        /// </summary>
        private Entity extrusion;
        private Entity dataSet;
        private Entity colorMap;
        private Entity highlightTarget;
        private float highlightStart;
        private float highlightEnd;
        private Vector3 axis;
        private float scale;
        private bool enableFill;
        private bool enableOutline;
        private bool useTrajectoryOrientedAxis;
        private bool active;

        private static readonly int extensionId = 0;
        private static readonly int componentId = 31;
        // Count: 12
        private static readonly int extrusionId = 0;
        private static readonly int dataSetId = 1;
        private static readonly int colorMapId = 2;
        private static readonly int highlightTargetId = 3;
        private static readonly int highlightStartId = 4;
        private static readonly int highlightEndId = 5;
        private static readonly int axisId = 6;
        private static readonly int scaleId = 7;
        private static readonly int enableFillId = 8;
        private static readonly int enableOutlineId = 9;
        private static readonly int useTrajectoryOrientedAxisId = 10;
        private static readonly int activeId = 11;

        public Entity Extrusion { 
            get
            {
                return runtime.GetField<Entity>(container, extensionId, componentId, extrusionId, ref extrusion);
            }
            set
            {
                runtime.SetField<Entity>(container, extensionId, componentId, extrusionId, ref extrusion, value);
            }
        }

        public Entity DataSet { 
            get
            {
                return runtime.GetField<Entity>(container, extensionId, componentId, dataSetId, ref dataSet);
            }
            set
            {
                runtime.SetField<Entity>(container, extensionId, componentId, dataSetId, ref dataSet, value);
            }
        }

        public Entity ColorMap { 
            get
            {
                return runtime.GetField<Entity>(container, extensionId, componentId, colorMapId, ref colorMap);
            }
            set
            {
                runtime.SetField<Entity>(container, extensionId, componentId, colorMapId, ref colorMap, value);
            }
        }

        public Entity HighlightTarget { 
            get
            {
                return runtime.GetField<Entity>(container, extensionId, componentId, highlightTargetId, ref highlightTarget);
            }
            set
            {
                runtime.SetField<Entity>(container, extensionId, componentId, highlightTargetId, ref highlightTarget, value);
            }
        }

        /// <summary>
        /// HighlightStart and HighlightEnd are separate floats, and nothing here enforces that
        /// start is below end.
        /// </summary>
        public float HighlightStart { 
            get
            {
                return runtime.GetField<float>(container, extensionId, componentId, highlightStartId, ref highlightStart);
            }
            set
            {
                runtime.SetField<float>(container, extensionId, componentId, highlightStartId, ref highlightStart, value);
            }
        }

        public float HighlightEnd { 
            get
            {
                return runtime.GetField<float>(container, extensionId, componentId, highlightEndId, ref highlightEnd);
            }
            set
            {
                runtime.SetField<float>(container, extensionId, componentId, highlightEndId, ref highlightEnd, value);
            }
        }

        /// <summary>
        /// Uses type inference from the Vector3 backing field, like the other single-vector
        /// properties in this file.
        /// </summary>
        public Vector3 Axis { 
            get
            {
                return runtime.GetField(container, extensionId, componentId, axisId, ref axis);
            }
            set
            {
                runtime.SetField(container, extensionId, componentId, axisId, ref axis, value);
            }
        }

        public float Scale { 
            get
            {
                return runtime.GetField<float>(container, extensionId, componentId, scaleId, ref scale);
            }
            set
            {
                runtime.SetField<float>(container, extensionId, componentId, scaleId, ref scale, value);
            }
        }

        public bool EnableFill { 
            get
            {
                return runtime.GetField<bool>(container, extensionId, componentId, enableFillId, ref enableFill);
            }
            set
            {
                runtime.SetField<bool>(container, extensionId, componentId, enableFillId, ref enableFill, value);
            }
        }

        public bool EnableOutline { 
            get
            {
                return runtime.GetField<bool>(container, extensionId, componentId, enableOutlineId, ref enableOutline);
            }
            set
            {
                runtime.SetField<bool>(container, extensionId, componentId, enableOutlineId, ref enableOutline, value);
            }
        }

        public bool UseTrajectoryOrientedAxis { 
            get
            {
                return runtime.GetField<bool>(container, extensionId, componentId, useTrajectoryOrientedAxisId, ref useTrajectoryOrientedAxis);
            }
            set
            {
                runtime.SetField<bool>(container, extensionId, componentId, useTrajectoryOrientedAxisId, ref useTrajectoryOrientedAxis, value);
            }
        }

        /// <summary>
        /// Active is the last field, id 11, which matches the noted count of 12.
        /// </summary>
        public bool Active { 
            get
            {
                return runtime.GetField<bool>(container, extensionId, componentId, activeId, ref active);
            }
            set
            {
                runtime.SetField<bool>(container, extensionId, componentId, activeId, ref active, value);
            }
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

namespace Lormemex.Cogs.Animation
{
    /// <summary>
    /// Base for animations driven by an outside caller: it holds timing values and a curve choice,
    /// and declares Init, Update and Completed hooks for subclasses. Only Update must be
    /// overridden.
    /// </summary>
    public abstract class Animation
    {
        /// <summary>
        /// Every animation starts with InOutQuad easing unless a caller or subclass changes
        /// AnimationCurveType.
        /// </summary>
        public Animation()
        {
            AnimationCurveType = AnimationCurveType.InOutQuad;
        }
        #region properties

        /// <summary>
        /// The (runtime) startTime of the animation.
        /// </summary>
        public double StartTime { get; set; }
        /// <summary>
        /// The duration of the animation.
        /// </summary>
        public double Duration { get; set; }



        /// <summary>
        /// Read by subclasses in Update to pick the easing function; the base class itself never
        /// uses it.
        /// </summary>
        public AnimationCurveType AnimationCurveType
        {
            get;set;
        }
        #endregion

        /* Method to be called for initializing after added to manager */
        public virtual void Init() { }

        /// <summary>
        /// CameraAnimation passes this value straight in as the curve parameter, so a value running
        /// from 0 to 1 moves the eased result from start to end.
        /// </summary>
        public abstract void Update(double time);

        /// <summary>
        /// Does nothing by default, so subclasses only override it when they need work at the end.
        /// </summary>
        public virtual void Completed() { }
    }

    /// <summary>
    /// Carries the finished animation, plus whether it ended by a manual stop; that flag is false
    /// unless the constructor is told otherwise.
    /// </summary>
    public class AnimationCompletedEventArgs : EventArgs
    {
        public AnimationCompletedEventArgs(Animation animation, bool manualStop = false)
        {
            Animation = animation;
            ManualStop = manualStop;
        }
        public Animation Animation { get; private set; }

        public bool ManualStop { get; private set; }
    }

    public static class AnimationCurveFunctions
    {
        /// <summary>
        /// Plain interpolation with no clamping. From 0 to 8 at t = 0.25 it gives 2, and a t above
        /// 1 runs past end.
        /// </summary>
        public static double Linear (double start, double end, double t)
        {
            return start + (end - start) * t;
        }

        /// <summary>
        /// Before the halfway point the offset grows as 2t², and after it the curve mirrors that
        /// from the end. At t = 0.25 it gives 0.125 of the range, at t = 0.75 it gives 0.875, and
        /// both branches meet at 0.5.
        /// </summary>
        public static double InOutQuad(double start, double end, double t)
        {
            if ( t < 0.5 ) 
                return start + t * t * 2 * (end - start);

            return end - (end - start) * (1 - t) * (1 - t) * 2;
        }

        /// <summary>
        /// Same shape as InOutQuad but cubic with factor 4. At t = 0.25 it gives 0.0625 of the
        /// range, at t = 0.5 it gives 0.5, and at t = 0.75 it gives 0.9375.
        /// </summary>
        public static double InOutCubic(double start, double end, double t)
        {
            if ( t < 0.5 ) 
                return start + t * t * t * 4 * (end - start);

            return end - (end - start) * (1 - t) * (1 - t) * (1 - t) * 4;
        }

        /// <summary>
        /// Uses the start, change and duration form with the duration fixed at 1. The parameter t
        /// is rescaled and shifted in place by compound assignments, so each later use inside an
        /// expression sees the updated value.
        /// </summary>
        public static double InOutElastic(double start, double end, double t)
        {
            double b = start;
            double c = end - start;
            double d = 1;

            // After this division t runs over 0 to 2 for an input of 0 to 1, and an input of
            // exactly 1 returns the end value without evaluating the oscillation.
            if ((t /= d / 2) == 2) return b + c;
            // The period p is 0.45, and s is a quarter of it, so at the scaled midpoint the sine
            // argument is (0 - s) * 2π / p = -π/2.
            double p = d * (.3 * 1.5);
            double a = c;
            double s = p / 4;

            // The first half grows the oscillation as 2^(10(t-1)) and halves it with a negative
            // sign, so the wobble builds up towards the middle.
            if (t < 1) return -.5 * (a * System.Math.Pow(2, 10 * (t -= 1)) * System.Math.Sin((t * d - s) * (2 * System.Math.PI) / p)) + b;
            // The second half damps the oscillation as 2^(-10(t-1)). At the midpoint, t - 1 is 0
            // and the sine is -1, giving c * -0.5 + c + b, which is exactly halfway between start
            // and end.
            return a * System.Math.Pow(2, -10 * (t -= 1)) * System.Math.Sin((t * d - s) * (2 * System.Math.PI) / p) * .5 + c + b;

        }

        /// <summary>
        /// Eases in and out with overshoot. s starts at 1.70158 and is multiplied by 1.525 inside
        /// whichever branch runs, so each call uses about 2.595. Because s is a local and only one
        /// branch returns, the scaling happens once per call.
        /// </summary>
        public static double InOutBack(double start, double end, double t)
        {
            double b = start;
            double c = end - start;
            double d = 1;

            double s = 1.70158;
            // While scaled t is below 1, the term t²((s+1)t - s) is negative until t passes
            // s/(s+1), about 0.72, so the value first dips below start. At scaled t = 1 the second
            // branch gives exactly the midpoint.
            if ((t /= d / 2) < 1) return c / 2 * (t * t * (((s *= (1.525)) + 1) * t - s)) + b;
            return c / 2 * ((t -= 2) * t * (((s *= (1.525)) + 1) * t + s) + 2) + b;
        }
    }

    /// <summary>
    /// Camera Animation. Animates between two camera states.
    /// 
    /// By default, only position, orientation and field of view of the camera is animated. 
    /// To animate between more properties, add an Action delegate to extend or replace the animation functionality.
    /// 
    /// Use this for further customization of the animation actions
    /// </summary>
    public class CameraAnimation : Animation
    {
        /// <summary>
        /// Every camera property below reads and writes this scene directly, so CameraAnimation
        /// keeps no camera values of its own apart from Start and End.
        /// </summary>
        IScene scene;
        public CameraAnimation(IScene scene)
        {
            this.scene = scene;
            // Installs the default interpolation, which callers may replace before the animation
            // runs.
            Action = this.DefaultAction;

            Duration = 1;
            // Start and End are both captured from the camera as it is at construction time. Until
            // End is reassigned, the animation blends between equal states and leaves the camera
            // where it is.
            Start = CameraState.FromCurrentCamera(scene, true);
            End = CameraState.FromCurrentCamera(scene, true);
        }


        /// <summary>
        /// Start and End are the two states DefaultAction blends between; they are read on every
        /// Update through the action.
        /// </summary>
        public CameraState Start { set; get; }
        public CameraState End { set; get; }
        /// <summary>
        /// Setting this moves the scene camera immediately. The same holds for Orientation,
        /// FocalDistance, ViewportHeight and FieldOfView.
        /// </summary>
        public Vector3 Position
        {
            get { return scene.CameraPosition; }
            set { scene.CameraPosition = value; }
        }
        public Quaternion Orientation
        {
            get { return scene.CameraOrientation; }
            set { scene.CameraOrientation = value; }
        }

        public float FocalDistance
        {
            get { return scene.CameraFocalDistance; }
            set { scene.CameraFocalDistance = value; }
        }
        public float ViewportHeight
        {
            get { return scene.CameraViewportHeight; }
            set { scene.CameraViewportHeight = value; }
        }

        public float FieldOfView
        {
            get { return scene.CameraFieldOfView; }
            set { scene.CameraFieldOfView = value; }
        }

        /// <summary>
        /// Optional hook: Init calls it only when it is set.
        /// </summary>
        public Action<CameraAnimation> InitAction { set; get; }
        /// <summary>
        /// Update calls this without a null check, so it must stay assigned. Replacing it lets
        /// custom code drive any camera values from the eased fraction.
        /// </summary>
        public Action<CameraAnimation, float> Action { set; get; }

        /// <summary>
        /// Optional hook run by Completed when set.
        /// </summary>
        public Action<CameraAnimation> CompletedAction { set; get; }

        public override void Init()
        {
            if(InitAction != null)
                InitAction(this);
        }

        public override void Completed()
        {
            if(CompletedAction != null)
                CompletedAction(this);
        }

        /// <summary>
        /// The raw time is turned into an eased fraction by running the chosen curve from 0 to 1.
        /// For example, InOutQuad at time 0.25 yields 0.125, and a curve type not listed in the
        /// switch leaves t at 0.
        /// </summary>
        public override void Update(double time)
        {
            var t = 0.0;
            switch(AnimationCurveType)
            {
                case AnimationCurveType.Linear: {
                    t = AnimationCurveFunctions.Linear(0,1,time);
                    break;
                }
                case AnimationCurveType.InOutQuad: {
                    t = AnimationCurveFunctions.InOutQuad(0, 1, time);
                    break;
                }

                case AnimationCurveType.InOutCubic:
                {
                    t = AnimationCurveFunctions.InOutCubic(0, 1, time);
                    break;
                }
                case AnimationCurveType.InOutElastic:
                {
                    t = AnimationCurveFunctions.InOutElastic(0, 1, time);
                    break;
                }
                case AnimationCurveType.InOutBack:
                {
                    t = AnimationCurveFunctions.InOutBack(0, 1, time);
                    break;
                }
            }

            // The eased value is narrowed to float because the action and the vector and scalar
            // lerps work in single precision.
            Action(this, (float)t);
        }

        /// <summary>
        /// Default animation action.
        /// The action should be of type Action&lt;CameraAnimation, float&gt;
        /// 
        /// The time argument will be in the [0,1] interval if started with Play().
        /// </summary>
        void DefaultAction(CameraAnimation camera, float t)
        {
            // Each camera value moves independently by the same fraction. Orientation uses
            // spherical interpolation so the rotation changes smoothly, and field of view from 60
            // to 90 at t = 0.5 becomes 75. The elastic and back curves can push t outside 0 to 1,
            // which carries the camera past Start or End.
            camera.Position = Vector3.Lerp(camera.Start.Position, camera.End.Position, t);
            camera.Orientation = Quaternion.Slerp(camera.Start.Orientation, camera.End.Orientation, t);
            camera.FocalDistance = MathHelper.Lerp(camera.Start.FocalDistance, camera.End.FocalDistance, t);
            camera.ViewportHeight = MathHelper.Lerp(camera.Start.ViewportHeight, camera.End.ViewportHeight, t);
            camera.FieldOfView = MathHelper.Lerp(camera.Start.FieldOfView, camera.End.FieldOfView, t);
        }
    }
}
