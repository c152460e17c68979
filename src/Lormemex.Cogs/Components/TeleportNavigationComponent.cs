/*
 * Holds teleport settings for an entity: an action name, an aim entity, a beam offset and
 * rotation, a coordinate flag and a teleport offset, stored as fields 0 to 5 of component 25. Each
 * accessor forwards its backing field by reference, with those ids, to runtime.GetField or
 * runtime.SetField and does nothing else.
 */
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs.Components
{
    public class TeleportNavigationComponent : DynamicComponent
    {
        private string actionTeleport;

        private Entity aimEntity;

        private Vector3 beamOffset;

        private Quaternion beamRotation;

        private bool useCoordinate;

        private Vector3 teleportOffset;

        public string ActionTeleport
        {
            get => runtime.GetField(container, extensionId, componentId, actionTeleportId, ref actionTeleport);
            set => runtime.SetField(container, extensionId, componentId, actionTeleportId, ref actionTeleport, value);
        }

        /// <summary>
        /// Stores an Entity reference, whereas PickingBeamComponent keeps its picked entity as a
        /// ulong.
        /// </summary>
        public Entity AimEntity
        {
            get => runtime.GetField(container, extensionId, componentId, aimEntityId, ref aimEntity);
            set => runtime.SetField(container, extensionId, componentId, aimEntityId, ref aimEntity, value);
        }

        /// <summary>
        /// These beam fields share names and types with PickingBeamComponent's, but here they use
        /// ids 2 and 3 rather than 0 and 1. Their ids therefore can't be copied between the two
        /// classes.
        /// </summary>
        public Vector3 BeamOffset
        {
            get => runtime.GetField(container, extensionId, componentId, beamOffsetId, ref beamOffset);
            set => runtime.SetField(container, extensionId, componentId, beamOffsetId, ref beamOffset, value);
        }

        public Quaternion BeamRotation
        {
            get => runtime.GetField(container, extensionId, componentId, beamRotationId, ref beamRotation);
            set => runtime.SetField(container, extensionId, componentId, beamRotationId, ref beamRotation, value);
        }

        public bool UseCoordinate
        {
            get => runtime.GetField(container, extensionId, componentId, useCoordinateId, ref useCoordinate);
            set => runtime.SetField(container, extensionId, componentId, useCoordinateId, ref useCoordinate, value);
        }

        public Vector3 TeleportOffset
        {
            get => runtime.GetField(container, extensionId, componentId, teleportOffsetId, ref teleportOffset);
            set => runtime.SetField(container, extensionId, componentId, teleportOffsetId, ref teleportOffset, value);
        }

        /// <inheritdoc />
        public override int GetComponentId() => componentId;

        /// <inheritdoc />
        public override int GetExtensionId() => extensionId;

        private static readonly int extensionId = 0;
        private static readonly int componentId = 25;

        private static readonly int actionTeleportId = 0;
        private static readonly int aimEntityId = 1;
        private static readonly int beamOffsetId = 2;
        private static readonly int beamRotationId = 3;
        private static readonly int useCoordinateId = 4;
        /// <summary>
        /// The ids follow the declaration order of the backing fields, 0 through 5.
        /// </summary>
        private static readonly int teleportOffsetId = 5;
    }
}
