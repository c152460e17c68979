/*
 * Converts between camera orientations and a heading and tilt angle pair, and between camera
 * position, target and distance. Each conversion goes through one forward direction, the camera's
 * -Z axis rotated by the orientation, so GetCameraPosition and GetTargetPosition undo each other
 * for the same orientation and distance.
 */
namespace Lormemex.Cogs.Math
{
    /// <summary>
    /// Camera orientation helpers. The camera looks along its -Z axis; the world's up axis is Z.
    /// The horizontal angle turns the camera about the world Z axis, the vertical angle tilts it
    /// from looking straight down (0) towards the horizon (PI / 2).
    /// </summary>
    public static class CameraHelper
    {
        private static Vector3 Forward(Quaternion orientation)
        {
            return Vector3.Transform(-Vector3.UnitZ, orientation);
        }

        public static Quaternion GetOrientation(float horizontalAngle, float verticalAngle)
        {
            var horizontal = Quaternion.FromAxisAngle(Vector3.UnitZ, horizontalAngle);
            var vertical = Quaternion.FromAxisAngle(new Vector3(1, 0, 0), verticalAngle);
            // Applies the tilt about X first, then the turn about Z. A tilt of PI/2 moves forward
            // from -Z to +Y, and a turn by h then gives (-sin h, cos h, 0).
            Quaternion.Multiply(ref horizontal, ref vertical, out var result);
            return result;
        }

        public static float GetHorizontalAngle(Quaternion orientation)
        {
            var forward = Forward(orientation);
            // Inverts that formula: atan2(sin h, cos h) = h. When the camera looks straight down
            // or up, X and Y are near zero and the heading carries no information.
            return (float)System.Math.Atan2(-forward.X, forward.Y);
        }

        public static float GetVerticalAngle(Quaternion orientation)
        {
            var forward = Forward(orientation);
            return (float)System.Math.Atan2(System.Math.Sqrt(forward.X * forward.X + forward.Y * forward.Y), -forward.Z);
        }

        public static Quaternion LookAt(Vector3 position, Vector3 target, out float distance)
        {
            var direction = target - position;
            distance = direction.Length;
            float horizontal = (float)System.Math.Atan2(-direction.X, direction.Y);
            float vertical = (float)System.Math.Atan2(System.Math.Sqrt(direction.X * direction.X + direction.Y * direction.Y), -direction.Z);
            return GetOrientation(horizontal, vertical);
        }

        public static float GetViewportHeight(float fieldOfView, float distance)
        {
            // A field of view of PI/2 at distance 10 gives 2 * 10 * tan(PI/4) = 20.
            return 2 * distance * (float)System.Math.Tan(fieldOfView / 2);
        }

        public static Vector3 GetCameraPosition(Quaternion orientation, float distance, Vector3 target)
        {
            return target - Forward(orientation) * distance;
        }

        public static Vector3 GetTargetPosition(Vector3 position, Quaternion orientation, float distance)
        {
            return position + Forward(orientation) * distance;
        }
    }
}
