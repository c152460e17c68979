using System;
using System.Collections.Generic;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs.Runtime
{
    /// <summary>
    /// The scene of a context: its camera, picking and bounds.
    /// </summary>
    internal class CogsScene : IScene
    {
        private IntPtr context;
        private GenericRuntime runtime;
        private EntityCollection sceneCollection;

        public CogsScene(IntPtr context, GenericRuntime runtime)
        {
            this.context = context;
            this.runtime = runtime;
            runtime.Initialized += (sender, ea) => Initialize();
        }

        /// <summary>
        /// Wraps the camera that the engine creates with each context.
        /// </summary>
        public void Initialize()
        {
            sceneCollection = runtime.CreateEntityCollection("Scene");
            Camera = sceneCollection.GetEntityWrapper<Camera>("Camera", false);
        }

        public Camera Camera { get; private set; }

        public Vector3d Origin { get; set; }

        public event EventHandler<CameraChangedEventArgs> CameraChanged;

        public void BeginCameraUpdate() { throw new NotImplementedException(); }

        public void EndCameraUpdate() { throw new NotImplementedException(); }

        public Vector3 CameraPosition { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public Quaternion CameraOrientation { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public float CameraFocalDistance { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public float CameraViewportHeight { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public float CameraFieldOfView { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public ProjectionMode ProjectionMode { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public bool EnableAutomaticClippingPlaneAdjustment { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public float CameraNearDistance { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public float CameraFarDistance { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public float CameraNearPlaneLimit { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public bool Animating { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public void SetCameraTarget(Vector3 position, Vector3 upVector) { throw new NotImplementedException(); }

        public Vector3 GetProjectedCoordinates(Vector3 normal, Vector3 position, Vector2 point) { throw new NotImplementedException(); }

        public bool GetProjectedCoordinates(Vector3 normal, Vector3 position, Vector2 point, out Vector3 coordinates) { throw new NotImplementedException(); }

        public PickInfo GetPickInfo(Vector2 location, PickingFlags pickingFlags) { throw new NotImplementedException(); }

        public IEnumerable<PickInfo> GetPickInfoAll(Vector2 location, PickingFlags pickingFlags) { throw new NotImplementedException(); }

        public PickInfo GetPickInfoFromRay(Vector3 position, Quaternion orientation, float rayLength, float radius, PickingFlags pickingFlags) { throw new NotImplementedException(); }

        public IEnumerable<PickInfo> GetPickInfoAllFromRay(Vector3 position, Quaternion orientation, float rayLength, float radius, PickingFlags pickingFlags) { throw new NotImplementedException(); }

        public Entity GetPickedEntity(Vector2 location) { throw new NotImplementedException(); }

        public Entity GetPickedEntity(Vector2 location, Type type) { throw new NotImplementedException(); }

        public Entity GetPickedEntity(Vector2 location, ref Vector3 coordinates) { throw new NotImplementedException(); }

        public Entity GetPickedEntityFull(Vector2 location, ref Vector3 coordinates) { throw new NotImplementedException(); }

        public Entity GetPickedEntityFull(Vector2 location, ref Vector3 coordinates, ref int embeddedId) { throw new NotImplementedException(); }

        public T GetPickedEntity<T>(Vector2 location, ref Vector3 coordinates) where T : Entity { throw new NotImplementedException(); }

        public Entity GetPickedEntity(Vector2 location, Type type, ref Vector3 coordinates) { throw new NotImplementedException(); }

        public Entity GetPickedEntity(Vector2 location, ref Vector3 coordinates, IEnumerable<Type> types) { throw new NotImplementedException(); }

        public float GetTrajectoryDepthAtPosition(Entity entity, Vector3 coordinates) { throw new NotImplementedException(); }

        public float GetClosestPoints(Entity entityA, Entity entityB, ref Vector3 positionA, ref Vector3 positionB) { throw new NotImplementedException(); }

        public BoundingBox CalculateBoundingBox(Entity entity) { throw new NotImplementedException(); }

        public BoundingBox CalculateBoundingBox(IEnumerable<Entity> entities, Vector3 margins) { throw new NotImplementedException(); }

        public BoundingBox CalculateAdjustedBoundingBox(IEnumerable<Entity> entities, Vector3 margins) { throw new NotImplementedException(); }

        public void ViewAll() { throw new NotImplementedException(); }

        public void View(IEnumerable<Entity> entities) { throw new NotImplementedException(); }
    }
}
