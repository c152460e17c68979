using Lormemex.Cogs.Math;

namespace Lormemex.Cogs.Components
{
    /// <summary>
    /// Used to align objects onto a trajectory.
    /// </summary>
    public class TrajectoryAlignedComponent : DynamicComponent
    {
        /// <summary>
        /// Trajectory is an entity reference held at field 0. Depth and Rotation are fields 1 and
        /// 2.
        /// </summary>
        private Entity trajectory;

        private float depth;

        private Quaternion rotation;

        /// <summary>
        /// Get or set the trajectory that the object must be aligned to.
        /// </summary>
        public Entity Trajectory
        {
            get => runtime.GetField(container, extensionId, componentId, trajectoryId, ref trajectory);
            set => runtime.SetField(container, extensionId, componentId, trajectoryId, ref trajectory, value);
        }

        /// <summary>
        /// Get or set the depth.
        /// </summary>
        public float Depth
        {
            get => runtime.GetField(container, extensionId, componentId, depthId, ref depth);
            set => runtime.SetField(container, extensionId, componentId, depthId, ref depth, value);
        }

        /// <summary>
        /// Get or set the rotation.
        /// </summary>
        public Quaternion Rotation
        {
            get => runtime.GetField(container, extensionId, componentId, rotationId, ref rotation);
            set => runtime.SetField(container, extensionId, componentId, rotationId, ref rotation, value);
        }

        /// <inheritdoc />
        public override int GetComponentId() => componentId;

        /// <inheritdoc />
        public override int GetExtensionId() => extensionId;

        /// <summary>
        /// Extension 0, component 30. Each field index must stay paired with its property, because
        /// it is the only argument that differs between the accessors.
        /// </summary>
        private static readonly int extensionId = 0;
        private static readonly int componentId = 30;

        private static readonly int trajectoryId = 0;
        private static readonly int depthId = 1;
        private static readonly int rotationId = 2;
    }
}
