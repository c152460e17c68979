/*
 * Carries seventeen depth-axis settings: a trajectory Entity, an axis vector, paired major and
 * minor intervals and distances, a radius, a unit scale and unit text, start and end measured
 * depths, several boolean switches, a color and a maximum size. Each property is a thin
 * pass-through: the getter calls runtime.GetField and the setter runtime.SetField, with the
 * container, extension 0, component 35, the property's own field id and its backing field by
 * reference. No accessor validates or derives anything, so no range or consistency rule between
 * related values is enforced at this layer.
 */
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs.Components
{
   /// <summary>
   /// Derives from plain Component, so unlike the DynamicComponent-based types it has no Initialize
   /// or Update hooks to override.
   /// </summary>
   public class DepthAxisComponent : Component
   {
      /// <summary>
      /// Shared by every accessor and returned by the overrides at the end of the class. Changing
      /// either value redirects all seventeen properties to a different component in the runtime
      /// calls.
      /// </summary>
      private static readonly int extensionId = 0;
      private static readonly int componentId = 35;
      /// <summary>
      /// Field ids run contiguously from 0 to 16 in declaration order, one per property. GetField
      /// and SetField receive both the id and the backing field, so a mismatch would pair one
      /// property's id with another property's storage.
      /// </summary>
      private static readonly int trajectoryId = 0;
      private static readonly int axisId = 1;
      private static readonly int majorIntervalId = 2;
      private static readonly int minorIntervalId = 3;
      private static readonly int majorDistanceId = 4;
      private static readonly int minorDistanceId = 5;
      private static readonly int radiusId = 6;
      private static readonly int unitScaleId = 7;
      private static readonly int unitOfMeasurementId = 8;
      private static readonly int startMeasuredDepthId = 9;
      private static readonly int endMeasuredDepthId = 10;
      private static readonly int endpointsInclusiveId = 11;
      private static readonly int enableMinorTextId = 12;
      private static readonly int diffuseColorId = 13;
      private static readonly int useTrajectoryOrientedAxisId = 14;
      private static readonly int enableMaxSizeId = 15;
      private static readonly int maxSizeId = 16;

      /// <summary>
      /// Entity-typed, yet it goes through the same GetField and SetField path as the plain values,
      /// with no null check here.
      /// </summary>
      private Entity trajectory;
      public Entity Trajectory
      {
         get => runtime.GetField<Entity>(container, extensionId, componentId, trajectoryId, ref trajectory);
         set => runtime.SetField<Entity>(container, extensionId, componentId, trajectoryId, ref trajectory, value);
      }

      /// <summary>
      /// Axis is a Vector3 while DiffuseColor below is a Vector4. The generic type argument
      /// therefore differs per property and must equal the backing field's type, or the ref
      /// argument will not compile.
      /// </summary>
      private Vector3 axis;
      public Vector3 Axis
      {
         get => runtime.GetField<Vector3>(container, extensionId, componentId, axisId, ref axis);
         set => runtime.SetField<Vector3>(container, extensionId, componentId, axisId, ref axis, value);
      }

      /// <summary>
      /// Major and minor values come as two float pairs, intervals and distances. Nothing here
      /// requires the minor value to be smaller or either to be positive, so zero or negative input
      /// reaches the runtime unchanged.
      /// </summary>
      private float majorInterval;
      public float MajorInterval
      {
         get => runtime.GetField<float>(container, extensionId, componentId, majorIntervalId, ref majorInterval);
         set => runtime.SetField<float>(container, extensionId, componentId, majorIntervalId, ref majorInterval, value);
      }

      private float minorInterval;
      public float MinorInterval
      {
         get => runtime.GetField<float>(container, extensionId, componentId, minorIntervalId, ref minorInterval);
         set => runtime.SetField<float>(container, extensionId, componentId, minorIntervalId, ref minorInterval, value);
      }

      private float majorDistance;
      public float MajorDistance
      {
         get => runtime.GetField<float>(container, extensionId, componentId, majorDistanceId, ref majorDistance);
         set => runtime.SetField<float>(container, extensionId, componentId, majorDistanceId, ref majorDistance, value);
      }

      private float minorDistance;
      public float MinorDistance
      {
         get => runtime.GetField<float>(container, extensionId, componentId, minorDistanceId, ref minorDistance);
         set => runtime.SetField<float>(container, extensionId, componentId, minorDistanceId, ref minorDistance, value);
      }

      private float radius;
      public float Radius
      {
         get => runtime.GetField<float>(container, extensionId, componentId, radiusId, ref radius);
         set => runtime.SetField<float>(container, extensionId, componentId, radiusId, ref radius, value);
      }

      /// <summary>
      /// UnitScale is a float and UnitOfMeasurement a string, stored as separate fields; setting
      /// one does not update the other.
      /// </summary>
      private float unitScale;
      public float UnitScale
      {
         get => runtime.GetField<float>(container, extensionId, componentId, unitScaleId, ref unitScale);
         set => runtime.SetField<float>(container, extensionId, componentId, unitScaleId, ref unitScale, value);
      }

      /// <summary>
      /// A null or empty string is passed to SetField as given, without any fallback.
      /// </summary>
      private string unitOfMeasurement;
      public string UnitOfMeasurement
      {
         get => runtime.GetField<string>(container, extensionId, componentId, unitOfMeasurementId, ref unitOfMeasurement);
         set => runtime.SetField<string>(container, extensionId, componentId, unitOfMeasurementId, ref unitOfMeasurement, value);
      }

      /// <summary>
      /// Start and end depths are independent floats with no ordering check, so an end value below
      /// the start is stored as is.
      /// </summary>
      private float startMeasuredDepth;
      public float StartMeasuredDepth
      {
         get => runtime.GetField<float>(container, extensionId, componentId, startMeasuredDepthId, ref startMeasuredDepth);
         set => runtime.SetField<float>(container, extensionId, componentId, startMeasuredDepthId, ref startMeasuredDepth, value);
      }

      private float endMeasuredDepth;
      public float EndMeasuredDepth
      {
         get => runtime.GetField<float>(container, extensionId, componentId, endMeasuredDepthId, ref endMeasuredDepth);
         set => runtime.SetField<float>(container, extensionId, componentId, endMeasuredDepthId, ref endMeasuredDepth, value);
      }

      /// <summary>
      /// This flag and EnableMinorText are read and written like the other fields. No property here
      /// reads another, so toggling a flag changes only its own field.
      /// </summary>
      private bool endpointsInclusive;
      public bool EndpointsInclusive
      {
         get => runtime.GetField<bool>(container, extensionId, componentId, endpointsInclusiveId, ref endpointsInclusive);
         set => runtime.SetField<bool>(container, extensionId, componentId, endpointsInclusiveId, ref endpointsInclusive, value);
      }

      private bool enableMinorText;
      public bool EnableMinorText
      {
         get => runtime.GetField<bool>(container, extensionId, componentId, enableMinorTextId, ref enableMinorText);
         set => runtime.SetField<bool>(container, extensionId, componentId, enableMinorTextId, ref enableMinorText, value);
      }

      /// <summary>
      /// Vector4 color stored as one value; its components are not clamped or normalized here.
      /// </summary>
      private Vector4 diffuseColor;
      public Vector4 DiffuseColor
      {
         get => runtime.GetField<Vector4>(container, extensionId, componentId, diffuseColorId, ref diffuseColor);
         set => runtime.SetField<Vector4>(container, extensionId, componentId, diffuseColorId, ref diffuseColor, value);
      }

      /// <summary>
      /// Stored separately from Axis; setting this flag neither clears nor recomputes Axis.
      /// </summary>
      private bool useTrajectoryOrientedAxis;
      public bool UseTrajectoryOrientedAxis
      {
         get => runtime.GetField<bool>(container, extensionId, componentId, useTrajectoryOrientedAxisId, ref useTrajectoryOrientedAxis);
         set => runtime.SetField<bool>(container, extensionId, componentId, useTrajectoryOrientedAxisId, ref useTrajectoryOrientedAxis, value);
      }

      /// <summary>
      /// EnableMaxSize and MaxSize form a flag-and-value pair kept as two fields; writing MaxSize
      /// does not switch the flag on.
      /// </summary>
      private bool enableMaxSize;
      public bool EnableMaxSize
      {
         get => runtime.GetField<bool>(container, extensionId, componentId, enableMaxSizeId, ref enableMaxSize);
         set => runtime.SetField<bool>(container, extensionId, componentId, enableMaxSizeId, ref enableMaxSize, value);
      }

      private float maxSize;
      public float MaxSize
      {
         get => runtime.GetField<float>(container, extensionId, componentId, maxSizeId, ref maxSize);
         set => runtime.SetField<float>(container, extensionId, componentId, maxSizeId, ref maxSize, value);
      }
      /// <summary>
      /// Both overrides return the same static ids that the accessors pass, so what the class
      /// reports about itself matches the fields it addresses.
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
