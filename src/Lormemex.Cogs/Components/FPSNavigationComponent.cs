/*
 * Holds fourteen navigation settings: an enable flag and a pitch-enable flag, linear and angular
 * speed limits, six axis names and two action names stored as strings, and pitch and yaw floats.
 * Each property passes the container, extension 0, component 24, its field id from 0 to 13 and its
 * backing field by reference to runtime.GetField or runtime.SetField, with no checks or
 * conversions in between. It derives from DynamicComponent but overrides none of its hooks, so any
 * call to Initialize, Update, PostUpdate or the others reaches the empty base versions.
 */
namespace Lormemex.Cogs.Components
{
   public class FPSNavigationComponent : DynamicComponent
   {
      /// <summary>
      /// Returned by GetExtensionId and GetComponentId and sent with every field access, so
      /// altering either one redirects all fourteen properties.
      /// </summary>
      private static readonly int extensionId = 0;
      private static readonly int componentId = 24;
      /// <summary>
      /// Field ids are contiguous from 0 to 13 in declaration order. Each accessor must use the id
      /// that belongs to its own backing field, because both are passed together to the runtime.
      /// </summary>
      private static readonly int enableId = 0;
      private static readonly int enablePitchId = 1;
      private static readonly int maxLinearSpeedId = 2;
      private static readonly int maxAngularSpeedId = 3;
      private static readonly int axisForwardId = 4;
      private static readonly int axisRightId = 5;
      private static readonly int axisUpId = 6;
      private static readonly int axisDownId = 7;
      private static readonly int axisRotateUpId = 8;
      private static readonly int axisRotateRightId = 9;
      private static readonly int actionRunId = 10;
      private static readonly int actionEnableNavigationId = 11;
      private static readonly int pitchId = 12;
      private static readonly int yawId = 13;

      private bool enable;
      public bool Enable
      {
         get => runtime.GetField<bool>(container, extensionId, componentId, enableId, ref enable);
         set => runtime.SetField<bool>(container, extensionId, componentId, enableId, ref enable, value);
      }

      private bool enablePitch;
      public bool EnablePitch
      {
         get => runtime.GetField<bool>(container, extensionId, componentId, enablePitchId, ref enablePitch);
         set => runtime.SetField<bool>(container, extensionId, componentId, enablePitchId, ref enablePitch, value);
      }

      /// <summary>
      /// Speed limits are plain floats; zero or negative values are stored without clamping.
      /// </summary>
      private float maxLinearSpeed;
      public float MaxLinearSpeed
      {
         get => runtime.GetField<float>(container, extensionId, componentId, maxLinearSpeedId, ref maxLinearSpeed);
         set => runtime.SetField<float>(container, extensionId, componentId, maxLinearSpeedId, ref maxLinearSpeed, value);
      }

      private float maxAngularSpeed;
      public float MaxAngularSpeed
      {
         get => runtime.GetField<float>(container, extensionId, componentId, maxAngularSpeedId, ref maxAngularSpeed);
         set => runtime.SetField<float>(container, extensionId, componentId, maxAngularSpeedId, ref maxAngularSpeed, value);
      }

      /// <summary>
      /// The six Axis properties and the two Action properties are strings passed through as given.
      /// Null, empty or duplicate names are neither rejected nor normalized here.
      /// </summary>
      private string axisForward;
      public string AxisForward
      {
         get => runtime.GetField<string>(container, extensionId, componentId, axisForwardId, ref axisForward);
         set => runtime.SetField<string>(container, extensionId, componentId, axisForwardId, ref axisForward, value);
      }

      private string axisRight;
      public string AxisRight
      {
         get => runtime.GetField<string>(container, extensionId, componentId, axisRightId, ref axisRight);
         set => runtime.SetField<string>(container, extensionId, componentId, axisRightId, ref axisRight, value);
      }

      private string axisUp;
      public string AxisUp
      {
         get => runtime.GetField<string>(container, extensionId, componentId, axisUpId, ref axisUp);
         set => runtime.SetField<string>(container, extensionId, componentId, axisUpId, ref axisUp, value);
      }

      private string axisDown;
      public string AxisDown
      {
         get => runtime.GetField<string>(container, extensionId, componentId, axisDownId, ref axisDown);
         set => runtime.SetField<string>(container, extensionId, componentId, axisDownId, ref axisDown, value);
      }

      private string axisRotateUp;
      public string AxisRotateUp
      {
         get => runtime.GetField<string>(container, extensionId, componentId, axisRotateUpId, ref axisRotateUp);
         set => runtime.SetField<string>(container, extensionId, componentId, axisRotateUpId, ref axisRotateUp, value);
      }

      private string axisRotateRight;
      public string AxisRotateRight
      {
         get => runtime.GetField<string>(container, extensionId, componentId, axisRotateRightId, ref axisRotateRight);
         set => runtime.SetField<string>(container, extensionId, componentId, axisRotateRightId, ref axisRotateRight, value);
      }

      private string actionRun;
      public string ActionRun
      {
         get => runtime.GetField<string>(container, extensionId, componentId, actionRunId, ref actionRun);
         set => runtime.SetField<string>(container, extensionId, componentId, actionRunId, ref actionRun, value);
      }

      private string actionEnableNavigation;
      public string ActionEnableNavigation
      {
         get => runtime.GetField<string>(container, extensionId, componentId, actionEnableNavigationId, ref actionEnableNavigation);
         set => runtime.SetField<string>(container, extensionId, componentId, actionEnableNavigationId, ref actionEnableNavigation, value);
      }

      /// <summary>
      /// Pitch and Yaw are stored like any other field. EnablePitch does not block writes to Pitch
      /// in this class, and the angles are not wrapped or clamped here.
      /// </summary>
      private float pitch;
      public float Pitch
      {
         get => runtime.GetField<float>(container, extensionId, componentId, pitchId, ref pitch);
         set => runtime.SetField<float>(container, extensionId, componentId, pitchId, ref pitch, value);
      }

      private float yaw;
      public float Yaw
      {
         get => runtime.GetField<float>(container, extensionId, componentId, yawId, ref yaw);
         set => runtime.SetField<float>(container, extensionId, componentId, yawId, ref yaw, value);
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
