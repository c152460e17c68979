/*
 * Exposes a picking beam's offset, rotation, two colours, active flag, last picked entity and last
 * picked position as seven properties with no logic of their own. Every accessor passes extension
 * id 0, component id 28, its own field id and its private backing field by reference to
 * runtime.GetField or runtime.SetField. The backing field, the property and its id in the table at
 * the end of the class must therefore stay paired.
 */
using Lormemex.Cogs.Math; 

namespace Lormemex.Cogs.Components
{
    public class PickingBeamComponent : DynamicComponent
    {
        private Vector3 beamOffset;

        private Quaternion beamRotation;

        private Vector4 diffuseColor;

        private Vector4 emissiveColor;

        private bool active;

        private ulong lastPickedEntity;

        private Vector3d lastPickedPos;

        /// <summary>
        /// Beam offset in scene relative space.
        /// </summary>
        public Vector3 BeamOffset
        {
            get => runtime.GetField(container, extensionId, componentId, beamOffsetId, ref beamOffset);
            set => runtime.SetField(container, extensionId, componentId, beamOffsetId, ref beamOffset, value);
        }

        /// <summary>
        /// Beam rotation in scene relative space.
        /// </summary>
        public Quaternion BeamRotation
        {
            get => runtime.GetField(container, extensionId, componentId, beamRotationId, ref beamRotation);
            set => runtime.SetField(container, extensionId, componentId, beamRotationId, ref beamRotation, value);
        }

        public Vector4 DiffuseColor
        {
            get => runtime.GetField(container, extensionId, componentId, diffuseColorId, ref diffuseColor);
            set => runtime.SetField(container, extensionId, componentId, diffuseColorId, ref diffuseColor, value);
        }
        
        public Vector4 EmissiveColor
        {
            get => runtime.GetField(container, extensionId, componentId, emissiveColorId, ref emissiveColor);
            set => runtime.SetField(container, extensionId, componentId, emissiveColorId, ref emissiveColor, value);
        }

        /// <summary>
        /// Indicates if the pointing beam is active or not.
        /// </summary>
        public bool Active
        {
            get => runtime.GetField(container, extensionId, componentId, activeId, ref active);
            set => runtime.SetField(container, extensionId, componentId, activeId, ref active, value);
        }

        /// <summary>
        /// Holds the last picked entity as a raw ulong, not as an Entity reference like the
        /// Entity-typed properties of other components in these files.
        /// </summary>
        public ulong LastPickedEntity
        {
            get => runtime.GetField(container, extensionId, componentId, lastPickedEntityId, ref lastPickedEntity);
            set => runtime.SetField(container, extensionId, componentId, lastPickedEntityId, ref lastPickedEntity, value);
        }

        /// <summary>
        /// Uses Vector3d, while BeamOffset uses Vector3.
        /// </summary>
        public Vector3d LastPickedPos
        {
            get => runtime.GetField(container, extensionId, componentId, lastPickedPosId, ref lastPickedPos);
            set => runtime.SetField(container, extensionId, componentId, lastPickedPosId, ref lastPickedPos, value);
        }

        /// <inheritdoc/>
        public override int GetComponentId() => componentId;

        /// <inheritdoc/>
        public override int GetExtensionId() => extensionId;

        private static readonly int extensionId = 0;
        /// <summary>
        /// GetComponentId returns this value, and every accessor passes it as well. No other
        /// component in these files uses 28.
        /// </summary>
        private static readonly int componentId = 28;

        /// <summary>
        /// The field ids run from 0 to 6 in the order the backing fields are declared. If two
        /// properties shared one id, both would pass that same id to the runtime.
        /// </summary>
        private static readonly int beamOffsetId = 0;
        private static readonly int beamRotationId = 1;
        private static readonly int diffuseColorId = 2;
        private static readonly int emissiveColorId = 3;
        private static readonly int activeId = 4;
        private static readonly int lastPickedEntityId = 5;
        private static readonly int lastPickedPosId = 6;
    }
}
