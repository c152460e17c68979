/*
 * Holds one camera pose: position, orientation, focal distance, field of view and viewport height,
 * plus a derived target point and wrapped horizontal and vertical angles. Constructors build the
 * pose from explicit values, from a position looking at a target, or from an orbit around a
 * target, with CameraHelper doing the geometry. View and ViewOrthographic keep the orientation and
 * move the camera back until a bounding box fits. SetCurrentCamera and FromCurrentCamera copy the
 * five core values to and from an IScene.
 */
using System;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs.Animation
{
    public class CameraState
    {
        /// <summary>
        /// Defaults are an identity orientation, a quarter-pi (45 degree) field of view and a
        /// viewport height of 2; position and focal distance stay zero and no derived properties
        /// are computed.
        /// </summary>
        public CameraState()
        {
            this.Orientation = Quaternion.Identity;
            FieldOfView = (float)(0.25d * System.Math.PI);
            ViewportHeight = 2;
        }

        /// <summary>
        /// Stores the pose as given, then calls UpdateDerivedProperties so that Target and both
        /// angles agree with it.
        /// </summary>
        public CameraState(Vector3 position, Quaternion orientation, float focalDistance, float fieldOfView = (float)(0.25d * System.Math.PI), float viewportHeight = 2)
        {
            Position = position;
            Orientation = orientation;
            FocalDistance = focalDistance;
            FieldOfView = fieldOfView;
            ViewportHeight = viewportHeight;
            UpdateDerivedProperties();
        }

        /// <summary>
        /// LookAt also yields the distance from position to target, which becomes the focal
        /// distance; the angles are read back from the resulting orientation and wrapped.
        /// </summary>
        public CameraState(Vector3 position, Vector3 target) : this()
        {
            Position = position;
            Target = target;
            float distance;
            Orientation = CameraHelper.LookAt(position, target, out distance);
            FocalDistance = distance;
            HorizontalAngle = CameraHelper.GetHorizontalAngle(Orientation);
            VerticalAngle = CameraHelper.GetVerticalAngle(Orientation);
            HorizontalAngle = MathHelper.WrapAngle(HorizontalAngle);
            VerticalAngle = MathHelper.WrapAngle(VerticalAngle);
            ViewportHeight = CameraHelper.GetViewportHeight((float)(0.5d * System.Math.PI), FocalDistance);
        }

        /// <summary>
        /// Orbit form: the orientation comes from the angles, and CameraHelper places the position
        /// from that orientation, the distance and the target. The angles are stored as passed,
        /// without wrapping.
        /// </summary>
        public CameraState(Vector3 target, float horizontalAngle, float verticalAngle, float focalDistance) : this()
        {
            Target = target;
            HorizontalAngle = horizontalAngle;
            VerticalAngle = verticalAngle;
            FocalDistance = focalDistance;
            Orientation = CameraHelper.GetOrientation(horizontalAngle, verticalAngle);
            Position = CameraHelper.GetCameraPosition(Orientation, focalDistance, target);
            ViewportHeight = CameraHelper.GetViewportHeight((float)(0.5d * System.Math.PI), FocalDistance);
        }

        public Vector3 Position { get; set; }
        public Quaternion Orientation { get; set; }
        public float FocalDistance { get; set; }
        public float ViewportHeight { get; set; }
        public float FieldOfView { get; set; }

        public Vector3 Target { get; set; }
        public float HorizontalAngle { get; set; }
        public float VerticalAngle { get; set; }

        /// <summary>
        /// Recomputes Target and both angles from Position, Orientation and FocalDistance. Call it
        /// after setting those three directly, because their setters do not do this.
        /// </summary>
        public void UpdateDerivedProperties()
        {
            Target = CameraHelper.GetTargetPosition(Position, Orientation, FocalDistance);
            HorizontalAngle = CameraHelper.GetHorizontalAngle(Orientation);
            VerticalAngle = CameraHelper.GetVerticalAngle(Orientation);
            HorizontalAngle = MathHelper.WrapAngle(HorizontalAngle);
            VerticalAngle = MathHelper.WrapAngle(VerticalAngle);
        }

        public void View(IScene scene, System.Collections.Generic.IEnumerable<Entity> entities, float viewportWidth = 0, float viewportHeight = 0)
        {
            BoundingBox boundingBox = scene.CalculateBoundingBox(entities, new Vector3());
            View(boundingBox, viewportWidth, viewportHeight);
        }

        /// <summary>
        /// Keeps the orientation and moves Position back so the sphere around the box's diagonal
        /// fits the field of view. An empty box changes nothing, and Target and the angles are not
        /// refreshed.
        /// </summary>
        public void View(BoundingBox boundingBox, float viewportWidth = 0, float viewportHeight = 0)
        {
            if (boundingBox.IsEmpty())
            {
                return;
            }

            float aspect = 1;
            if (viewportWidth > 0 && viewportHeight > 0)
            {
                aspect = viewportWidth / viewportHeight;
            }

            Vector3 cameraForward = Vector3.Transform(-Vector3.UnitZ, Orientation);

            Vector3 center = boundingBox.Center;
            Vector3 size = boundingBox.Size;


            // Half the box diagonal, enlarged for portrait viewports. A size of (2,2,1) gives 1.5,
            // and with aspect 0.5 it becomes 3.
            float radius = size.Length / 2 / (aspect < 1.0f ? aspect : 1.0f);
            Vector3 x = -cameraForward;
            x.Normalize();

            // The distance at which that radius fills half the field of view. With radius 1.5 and
            // the default quarter-pi field, tan(pi/8) is about 0.414, which gives about 3.62.
            float offset = radius / (float)System.Math.Tan(FieldOfView / 2d);

            Position = center + x * offset;

            float length = (Position - center).Length;
            FocalDistance = length;
        }

        public void ViewOrthographic(IScene scene, System.Collections.Generic.IEnumerable<Entity> entities, float viewportWidth = 0, float viewportHeight = 0)
        {
            BoundingBox boundingBox = scene.CalculateBoundingBox(entities, new Vector3());
            if (boundingBox.IsEmpty())
            {
                return;
            }
            // With the numbers above, a FocalDistance of 3.62 gives a viewport height of 2 × 3.62
            // × 0.414, about 3.0, which is twice the radius.
            View(boundingBox, viewportWidth, viewportHeight);

            // The box fits the viewport as it fits the perspective view at the focal distance.
            ViewportHeight = 2 * FocalDistance * (float)System.Math.Tan(FieldOfView / 2d);
        }

        /// <summary>
        /// Changes only the angles and the orientation; Position and Target keep their old values.
        /// </summary>
        public void SetOrientation(float horizontalAngle, float verticalAngle)
        {
            HorizontalAngle = horizontalAngle;
            VerticalAngle = verticalAngle;
            Orientation = CameraHelper.GetOrientation(horizontalAngle, verticalAngle);
        }

        public static CameraState FromCurrentCamera(IScene scene, bool wrap = true)
        {
            return new CameraState(scene.CameraPosition, scene.CameraOrientation, scene.CameraFocalDistance, scene.CameraFieldOfView, scene.CameraViewportHeight);
        }

        public void SetCurrentCamera(IScene scene)
        {
            scene.CameraPosition = Position;
            scene.CameraOrientation = Orientation;
            scene.CameraFocalDistance = FocalDistance;
            scene.CameraFieldOfView = FieldOfView;
            scene.CameraViewportHeight = ViewportHeight;
        }

        public static Vector3 GetCurrentTargetPosition(IScene scene)
        {
            return CameraHelper.GetTargetPosition(scene.CameraPosition, scene.CameraOrientation, scene.CameraFocalDistance);
        }
    }
}
