using System;
using System.ComponentModel;

using Lormemex.Cogs.Design;
using Lormemex.Cogs.Interop;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs.Components
{
    /// <summary>
    /// Specializes the appearance of an entity that hold a <see cref="AnnotationAxisComponent"/> component.
    /// </summary>
    /// <seealso cref="Lormemex.Cogs.Component" />
    public class AnnotationAxisComponent : Component
    {
        /// <summary>
        /// Extension 0 and component 36 go with every field access, together with field ids 0 to 4,
        /// to name this component's fields in the runtime.
        /// </summary>
        private static readonly int extensionId = 0;
        private static readonly int componentId = 36;

        /// <summary>
        /// The axis annotation strings ID
        /// </summary>
        private static readonly int stringsId = 0;

        /// <summary>
        /// The positions ID
        /// </summary>
        private static readonly int positionsId = 1;

        /// <summary>
        /// The distance ID
        /// </summary>
        private static readonly int distanceId = 2;

        /// <summary>
        /// The view dependent anchor ID
        /// </summary>
        private static readonly int viewDependentAnchorId = 3;

        /// <summary>
        /// The view dependent anchor reference ID
        /// </summary>
        private static readonly int viewDependentAnchorReferenceId = 4;

        /// <summary>
        /// The strings affected by this component.
        /// </summary>
        private string[] strings;

        /// <summary>
        /// The strings positions affected by this component.
        /// </summary>
        private Vector3[] positions;

        /// <summary>
        /// The distance in space offset relative to position.
        /// </summary>
        private float distance;

        /// <summary>
        /// If the <see cref="AnnotationAxisComponent"/> has view dependant anchors or not.
        /// </summary>
        private bool viewDependentAnchor;

        /// <summary>
        /// View dependent configuration has this coordinate reference.
        /// </summary>
        /// <remarks>View by default is on top of globe, thus use <see cref="Vector3.Oriental"/>.</remarks>
        private Vector3 viewDependentAnchorReference;

        /// <summary>
        /// Current Axis Component Text Array.
        /// </summary>
        [TypeConverter(typeof(ExpandableCollectionConverter))]
        public string[] Strings
        {
            // Every accessor goes through the runtime and passes its private field by reference,
            // so Container and Runtime must be set first, which happens when the component is
            // added to an entity.
            get { return runtime.GetField ( container, extensionId, componentId, stringsId, ref strings ); }
            set { runtime.SetField ( container, extensionId, componentId, stringsId, ref strings, value ); }
        }

        /// <summary>
        /// Current Axis Component Position Array.
        /// </summary>
        [TypeConverter ( typeof ( ExpandableCollectionConverter ) )]
        public Vector3 [] Positions
        {
            // Same ids as Strings, but with field id 1.
            get { return runtime.GetField ( container, extensionId, componentId, positionsId, ref positions ); }
            set { runtime.SetField ( container, extensionId, componentId, positionsId, ref positions, value ); }
        }

        /// <summary>
        /// Gets or sets the distance. Note anchor offsets are only applied once. If you need continuous update use
        /// relative position offsets.
        /// </summary>
        /// <value>
        /// The distance.
        /// </value>
        public float Distance {
            // Field id 2. Per the summary, the offset applies once.
            get { return runtime.GetField ( container, extensionId, componentId, distanceId, ref distance ); }
            set { runtime.SetField ( container, extensionId, componentId, distanceId, ref distance, value ); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the anchors are view dependent.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the anchors are view dependent; otherwise, <c>false</c>.
        /// </value>
        public bool ViewDependentAnchor
        {
            // Field id 3.
            get { return runtime.GetField ( container, extensionId, componentId, viewDependentAnchorId, ref viewDependentAnchor ); }
            set { runtime.SetField ( container, extensionId, componentId, viewDependentAnchorId, ref viewDependentAnchor, value ); }
        }

        /// <summary>
        /// Gets or sets the view dependent anchor reference.
        /// </summary>
        /// <value>
        /// The view dependent anchor reference.
        /// </value>
        public Vector3 ViewDependentAnchorReference
        {
            // Field id 4. Used together with ViewDependentAnchor.
            get { return runtime.GetField (container, extensionId, componentId, viewDependentAnchorReferenceId, ref viewDependentAnchorReference ); }
            set { runtime.SetField ( container, extensionId, componentId, viewDependentAnchorReferenceId, ref viewDependentAnchorReference, value ); }
        }

        /// <summary>
		/// Gets the component ID.
		/// </summary>
		/// <returns>Component ID of this component.</returns>
		public override int GetComponentId ()
        {
            // Tells the runtime which component type this is. It must stay 36 to match the ids
            // used by the field accessors.
            return componentId;
        }

        /// <summary>
		/// Gets the extension ID.
		/// </summary>
		/// <returns>Extension ID this component belongs to.</returns>
		public override int GetExtensionId ()
        {
            // Extension 0, the same value passed with every field access above.
            return extensionId;
        }
    }
}
