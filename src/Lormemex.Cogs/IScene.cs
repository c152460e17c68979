/*
 * Scene contract for camera control, picking, projection and bounding boxes. The camera pose is
 * set through separate position, orientation, focal distance, viewport height and field-of-view
 * properties, or through SetCameraTarget with an up vector. CameraChanged reports changes with its
 * own event args. Origin is double precision, while the camera values are single-precision floats.
 */
using System;
using System.Collections.Generic;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
    public interface IScene
    {
        event EventHandler<CameraChangedEventArgs> CameraChanged;

        void BeginCameraUpdate();

        void EndCameraUpdate();

        Camera Camera { get; }

        Vector3 CameraPosition { get; set; }

        Quaternion CameraOrientation { get; set; }

        float CameraFocalDistance { get; set; }

        float CameraViewportHeight { get; set; }

        float CameraFieldOfView { get; set; }

        ProjectionMode ProjectionMode { get; set; }

        bool EnableAutomaticClippingPlaneAdjustment { get; set; }

        float CameraNearDistance { get; set; }

        float CameraFarDistance { get; set; }

        Vector3d Origin { get; set; }

        float CameraNearPlaneLimit { get; set; }

        bool Animating { get; set; }

        void SetCameraTarget(Vector3 position, Vector3 upVector);

        /// <summary>
        /// One form returns the coordinates; the other returns a bool and writes them to an out
        /// parameter.
        /// </summary>
        Vector3 GetProjectedCoordinates(Vector3 normal, Vector3 position, Vector2 point);

        bool GetProjectedCoordinates(Vector3 normal, Vector3 position, Vector2 point, out Vector3 coordinates);

        /// <summary>
        /// Picks from a screen location or from a ray given by position, orientation, length and
        /// radius, each in a single-result and an all-results form.
        /// </summary>
        PickInfo GetPickInfo(Vector2 location, PickingFlags pickingFlags);

        IEnumerable<PickInfo> GetPickInfoAll(Vector2 location, PickingFlags pickingFlags);

        PickInfo GetPickInfoFromRay(Vector3 position, Quaternion orientation,
            float rayLength, float radius, PickingFlags pickingFlags);

        IEnumerable<PickInfo> GetPickInfoAllFromRay(Vector3 position, Quaternion orientation,
            float rayLength, float radius, PickingFlags pickingFlags);

        /// <summary>
        /// Overloads narrow the pick by a Type, a generic Entity subtype or a list of types, and
        /// most of them fill ref coordinates. The Full form can also return an embedded id.
        /// </summary>
        Entity GetPickedEntity(Vector2 location);

        Entity GetPickedEntity(Vector2 location, Type type);

        Entity GetPickedEntity(Vector2 location, ref Vector3 coordinates);

        Entity GetPickedEntityFull(Vector2 location, ref Vector3 coordinates);

        Entity GetPickedEntityFull(Vector2 location, ref Vector3 coordinates, ref int embeddedId);

        T GetPickedEntity<T>(Vector2 location, ref Vector3 coordinates) where T : Entity;

        Entity GetPickedEntity(Vector2 location, Type type, ref Vector3 coordinates);

        /// <summary>
        /// Returns picked entity with given coordinates if query is on selection level
        /// </summary>
        Entity GetPickedEntity(Vector2 location, ref Vector3 coordinates, IEnumerable<Type> types);

        float GetTrajectoryDepthAtPosition(Entity entity, Vector3 coordinates);

        float GetClosestPoints(Entity entityA, Entity entityB, ref Vector3 positionA, ref Vector3 positionB);

        BoundingBox CalculateBoundingBox(Entity entity);

        /// <summary>
        /// CameraState.View calls this with a zero margin vector and fits the camera to the result.
        /// </summary>
        BoundingBox CalculateBoundingBox(IEnumerable<Entity> entities, Vector3 margins);

        BoundingBox CalculateAdjustedBoundingBox(IEnumerable<Entity> entities, Vector3 margins);

        void ViewAll();

        void View(IEnumerable<Entity> entities);
    }
}
