using System;

using Lormemex.Cogs.Interop;
using Lormemex.Cogs.Resources;

namespace Lormemex.Cogs.Components
{
    /// <summary>
    /// Assigns an asset to an entity
    /// </summary>
    /// <seealso cref="Lormemex.Cogs.Component" />
    public class AssetComponent : Component
    {
        /// <summary>
        /// Every property passes this extension ID and the component ID below to the runtime, and
        /// the two overrides at the end return them. Changing either value moves all eight
        /// properties to a different component at once.
        /// </summary>
        private static readonly int extensionId = 0;
        /// <summary>
        /// The component IDs under extension 0 in these files are all different (0, 13, 14, 31, 33,
        /// 42, 43, 44). A second class with the same ID would share the key that the field calls
        /// use.
        /// </summary>
        private static readonly int componentId = 13;

        /// <summary>
        /// The asset ID
        /// </summary>
        private static readonly int assetId = 0;
        /// <summary>
        /// The flags ID
        /// </summary>
        private static readonly int flagsId = 1;
        /// <summary>
        /// The tolerance ID
        /// </summary>
        private static readonly int toleranceId = 2;
        /// <summary>
        /// The minimum distance ID
        /// </summary>
        private static readonly int minDistanceId = 3;
        /// <summary>
        /// The priority ID
        /// </summary>
        private static readonly int priorityId = 4;
        /// <summary>
        /// The freeze lod ID
        /// </summary>
        private static readonly int freezeLodId = 5;
        /// <summary>
        /// The force tolerance ID
        /// </summary>
        private static readonly int forceToleranceId = 6;
        /// <summary>
        /// The material ID
        /// </summary>
        private static readonly int materialId = 7;

        /// <summary>
        /// The asset
        /// </summary>
        private Resources.Asset asset;

        /// <summary>
        /// The flags
        /// </summary>
        private AssetFlags flags;

        /// <summary>
        /// The tolerance
        /// </summary>
        private float tolerance;

        /// <summary>
        /// The minimum distance
        /// </summary>
        private float minDistance;

        /// <summary>
        /// The priority
        /// </summary>
        private float priority;

        /// <summary>
        /// The freeze lod
        /// </summary>
        private bool freezeLod;

        /// <summary>
        /// The force tolerance
        /// </summary>
        private bool forceTolerance;

        /// <summary>
        /// The material
        /// </summary>
        private MaterialInstance material;

        /// <summary>
        /// Gets or sets the asset.
        /// </summary>
        /// <value>
        /// The asset.
        /// </value>
        public Resources.Asset Asset
        {
            // The field IDs 0 to 7 are the only thing that tells these properties apart in the
            // runtime call, so each property needs its own ID. The getter passes the backing field
            // by ref and returns what GetField returns.
            get { return runtime.GetField ( container, extensionId, componentId, assetId, ref asset ); }
            // The setter passes the backing field by ref together with the new value. Any caching
            // happens inside the runtime call, not in this class.
            set { runtime.SetField ( container, extensionId, componentId, assetId, ref asset, value ); }

        }

        /// <summary>
        /// Gets or sets the flags.
        /// </summary>
        /// <value>
        /// The flags.
        /// </value>
        public AssetFlags Flags
        {
            // GetField and SetField are generic over the field type, so the enum, float, bool and
            // reference fields below all use the same call shape.
            get { return runtime.GetField ( container, extensionId, componentId, flagsId, ref flags ); }
            set { runtime.SetField ( container, extensionId, componentId, flagsId, ref flags, value ); }
        }

        /// <summary>
        /// Gets or sets the tolerance.
        /// </summary>
        /// <value>
        /// The tolerance.
        /// </value>
        public float Tolerance
        {
            get { return runtime.GetField ( container, extensionId, componentId, toleranceId, ref tolerance ); }
            set { runtime.SetField ( container, extensionId, componentId, toleranceId, ref tolerance, value ); }
        }

        /// <summary>
        /// Gets or sets the minimum distance.
        /// </summary>
        /// <value>
        /// The minimum distance.
        /// </value>
        public float MinDistance
        {
            get { return runtime.GetField ( container, extensionId, componentId, minDistanceId, ref minDistance ); }
            set { runtime.SetField ( container, extensionId, componentId, minDistanceId, ref minDistance, value ); }
        }

        /// <summary>
        /// Gets or sets the priority.
        /// </summary>
        /// <value>
        /// The priority.
        /// </value>
        public float Priority
        {
            get { return runtime.GetField ( container, extensionId, componentId, priorityId, ref priority ); }
            set { runtime.SetField ( container, extensionId, componentId, priorityId, ref priority, value ); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [freeze lod].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [freeze lod]; otherwise, <c>false</c>.
        /// </value>
        public bool FreezeLod
        {
            get { return runtime.GetField ( container, extensionId, componentId, freezeLodId, ref freezeLod ); }
            set { runtime.SetField ( container, extensionId, componentId, freezeLodId, ref freezeLod, value ); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [force tolerance].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [force tolerance]; otherwise, <c>false</c>.
        /// </value>
        public bool ForceTolerance
        {
            get { return runtime.GetField ( container, extensionId, componentId, forceToleranceId, ref forceTolerance ); }
            set { runtime.SetField ( container, extensionId, componentId, forceToleranceId, ref forceTolerance, value ); }
        }

        /// <summary>
        /// Gets or sets the material.
        /// </summary>
        /// <value>
        /// The material.
        /// </value>
        public MaterialInstance Material
        {
            // The material is field 7 here but field 1 in CellSetComponent, because field IDs only
            // count within a single component.
            get { return runtime.GetField ( container, extensionId, componentId, materialId, ref material ); }
            set { runtime.SetField ( container, extensionId, componentId, materialId, ref material, value ); }
        }

        /// <summary>
        /// Gets the component ID.
        /// </summary>
        /// <returns>Component ID of this component.</returns>
        public override int GetComponentId ()
        {
            // This must equal the componentId used in the field calls above, or the base class and
            // the properties will point at different components.
            return componentId;
        }

        /// <summary>
        /// Gets the extension ID.
        /// </summary>
        /// <returns>Extension ID this component belongs to.</returns>
        public override int GetExtensionId ()
        {
            // This must equal the extensionId used in the field calls above, for the same reason.
            return extensionId;
        }
    }
}
