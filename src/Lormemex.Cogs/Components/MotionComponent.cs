using Lormemex.Cogs.Math;
namespace Lormemex.Cogs.Components
{
    /// <summary>
    /// Used to represent constant linear and angular velocity.
    /// </summary>
    public class MotionComponent : DynamicComponent
    {
        private Vector3 velocity;

        private Vector3 angularVelocity;

        /// <summary>
        /// Get or set constant linear velocity on entities that contain this Component.
        /// </summary>
        public Vector3 Velocity
        {
            get => runtime.GetField(container, extensionId, componentId, velocityId, ref velocity);
            set => runtime.SetField(container, extensionId, componentId, velocityId, ref velocity, value);
        }

        /// <summary>
        /// Get or set angular velocity on entities that contain this Component.
        /// </summary>
        public Vector3 AngularVelocity
        {
            get => runtime.GetField(container, extensionId, componentId, angularVelocityId, ref angularVelocity);
            set => runtime.SetField(container, extensionId, componentId, angularVelocityId, ref angularVelocity, value);
        }

        /// <inheritdoc />
        public override int GetComponentId() => componentId;

        /// <inheritdoc />
        public override int GetExtensionId() => extensionId;

        private static readonly int extensionId = 0;
        private static readonly int componentId = 22;

        /// <summary>
        /// Index 0 is linear velocity and 1 is angular velocity. Swapping them would swap which
        /// value each property reads and writes, because only the index distinguishes the two
        /// accessors.
        /// </summary>
        private static readonly int velocityId = 0;
        private static readonly int angularVelocityId = 1;
    }
}
