/*
 * Stores fourteen settings. They are five Entity references (trajectory, extrusion, data set,
 * color map and highlight target), sizing values (radius, diameter scale and segment count), a
 * highlight start and end, an active flag, and a start and end depth with a flag to cover the
 * entire trajectory. Every property reads through runtime.GetField and writes through
 * runtime.SetField, passing the container, extension 0, component 15, its own field id from 0 to
 * 13 and its backing field by reference. The accessors do no validation or derivation.
 */
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs.Components
{
   /// <summary>
   /// Based on plain Component, so no per-frame or lifecycle hooks are available to override.
   /// </summary>
   public class ExtrusionComponent : Component
   {
      /// <summary>
      /// These two ids, together with each field id, form the address every accessor hands the
      /// runtime. GetComponentId and GetExtensionId return the same values.
      /// </summary>
      private static readonly int extensionId = 0;
      private static readonly int componentId = 15;
      /// <summary>
      /// Field ids follow declaration order from 0 through 13. Keep each id unique and paired with
      /// its own backing field, or a property will read or write another field's slot.
      /// </summary>
      private static readonly int trajectoryId = 0;
      private static readonly int extrusionId = 1;
      private static readonly int dataSetId = 2;
      private static readonly int colorMapId = 3;
      private static readonly int radiusId = 4;
      private static readonly int diameterScaleId = 5;
      private static readonly int numSegmentsId = 6;
      private static readonly int highlightTargetId = 7;
      private static readonly int highlightStartId = 8;
      private static readonly int highlightEndId = 9;
      private static readonly int activeId = 10;
      private static readonly int coverEntireTrajectoryId = 11;
      private static readonly int startDepthId = 12;
      private static readonly int endDepthId = 13;

      /// <summary>
      /// Entity reference. Extrusion, DataSet, ColorMap and HighlightTarget below are stored the
      /// same way, with no null check before SetField.
      /// </summary>
      private Entity trajectory;
      public Entity Trajectory
      {
         get => runtime.GetField<Entity>(container, extensionId, componentId, trajectoryId, ref trajectory);
         set => runtime.SetField<Entity>(container, extensionId, componentId, trajectoryId, ref trajectory, value);
      }

      private Entity extrusion;
      public Entity Extrusion
      {
         get => runtime.GetField<Entity>(container, extensionId, componentId, extrusionId, ref extrusion);
         set => runtime.SetField<Entity>(container, extensionId, componentId, extrusionId, ref extrusion, value);
      }

      private Entity dataSet;
      public Entity DataSet
      {
         get => runtime.GetField<Entity>(container, extensionId, componentId, dataSetId, ref dataSet);
         set => runtime.SetField<Entity>(container, extensionId, componentId, dataSetId, ref dataSet, value);
      }

      private Entity colorMap;
      public Entity ColorMap
      {
         get => runtime.GetField<Entity>(container, extensionId, componentId, colorMapId, ref colorMap);
         set => runtime.SetField<Entity>(container, extensionId, componentId, colorMapId, ref colorMap, value);
      }

      /// <summary>
      /// Radius and DiameterScale are separate floats; neither setter adjusts the other.
      /// </summary>
      private float radius;
      public float Radius
      {
         get => runtime.GetField<float>(container, extensionId, componentId, radiusId, ref radius);
         set => runtime.SetField<float>(container, extensionId, componentId, radiusId, ref radius, value);
      }

      private float diameterScale;
      public float DiameterScale
      {
         get => runtime.GetField<float>(container, extensionId, componentId, diameterScaleId, ref diameterScale);
         set => runtime.SetField<float>(container, extensionId, componentId, diameterScaleId, ref diameterScale, value);
      }

      /// <summary>
      /// The field is unsigned, so a negative segment count cannot be stored. Zero is accepted,
      /// since nothing here checks a minimum.
      /// </summary>
      private uint numSegments;
      public uint NumSegments
      {
         get => runtime.GetField<uint>(container, extensionId, componentId, numSegmentsId, ref numSegments);
         set => runtime.SetField<uint>(container, extensionId, componentId, numSegmentsId, ref numSegments, value);
      }

      private Entity highlightTarget;
      public Entity HighlightTarget
      {
         get => runtime.GetField<Entity>(container, extensionId, componentId, highlightTargetId, ref highlightTarget);
         set => runtime.SetField<Entity>(container, extensionId, componentId, highlightTargetId, ref highlightTarget, value);
      }

      /// <summary>
      /// HighlightStart and HighlightEnd are independent floats with no ordering check, so a
      /// reversed range is stored as given.
      /// </summary>
      private float highlightStart;
      public float HighlightStart
      {
         get => runtime.GetField<float>(container, extensionId, componentId, highlightStartId, ref highlightStart);
         set => runtime.SetField<float>(container, extensionId, componentId, highlightStartId, ref highlightStart, value);
      }

      private float highlightEnd;
      public float HighlightEnd
      {
         get => runtime.GetField<float>(container, extensionId, componentId, highlightEndId, ref highlightEnd);
         set => runtime.SetField<float>(container, extensionId, componentId, highlightEndId, ref highlightEnd, value);
      }

      private bool active;
      public bool Active
      {
         get => runtime.GetField<bool>(container, extensionId, componentId, activeId, ref active);
         set => runtime.SetField<bool>(container, extensionId, componentId, activeId, ref active, value);
      }

      /// <summary>
      /// Stored alongside StartDepth and EndDepth. Setting this flag leaves both depths unchanged,
      /// and setting a depth leaves the flag unchanged.
      /// </summary>
      private bool coverEntireTrajectory;
      public bool CoverEntireTrajectory
      {
         get => runtime.GetField<bool>(container, extensionId, componentId, coverEntireTrajectoryId, ref coverEntireTrajectory);
         set => runtime.SetField<bool>(container, extensionId, componentId, coverEntireTrajectoryId, ref coverEntireTrajectory, value);
      }

      private float startDepth;
      public float StartDepth
      {
         get => runtime.GetField<float>(container, extensionId, componentId, startDepthId, ref startDepth);
         set => runtime.SetField<float>(container, extensionId, componentId, startDepthId, ref startDepth, value);
      }

      private float endDepth;
      public float EndDepth
      {
         get => runtime.GetField<float>(container, extensionId, componentId, endDepthId, ref endDepth);
         set => runtime.SetField<float>(container, extensionId, componentId, endDepthId, ref endDepth, value);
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
