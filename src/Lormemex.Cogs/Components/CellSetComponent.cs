using System.Runtime.InteropServices;

using Lormemex.Cogs.Interop;
using Lormemex.Cogs.Math;
using Lormemex.Cogs.Resources;

namespace Lormemex.Cogs.Components
{
    /// <summary>
    /// Defines a cell set
    /// </summary>
    public class CellSetComponent : Component
    {
        private static readonly int extensionId = 0;
        private static readonly int componentId = 42;
        private static readonly int cellsId = 0;
        private static readonly int materialId = 1;
        /// <summary>
        /// The cells array starts as null until a value is set or written through GetField.
        /// </summary>
        private Vector3[] cells;
        private MaterialInstance material;

        /// <summary>
        /// Defines the cell set cells. Each Vector's X and Y represents the cells indexed bounding grid
        /// and its Z is elevation above <see cref="Vector3.Oriental"/>. 
        /// Rendering order of cells is not guaranteed.
        /// </summary>
        /// <value>
        /// The cells.
        /// </value>
        public Vector3[] Cells
        {
            // The getter throws away GetField's return value. Callers get whatever array GetField
            // wrote into cells, or null if it wrote nothing.
            get { _ = runtime.GetField ( container, extensionId, componentId, cellsId, ref cells ); return cells; }
            // The cells only reach the runtime when a whole array is assigned to Cells. This
            // setter is the only place that passes them on.
            set { runtime.SetField ( container, extensionId, componentId, cellsId, ref cells, value ); }
        }

        /// <summary>
        /// Material to use for rendering. Renders using the geometry material id 0.
        /// </summary>
        /// <value>
        /// The material.
        /// </value>
        public MaterialInstance Material
        {
            get { _ = runtime.GetField ( container, extensionId, componentId, materialId, ref material ); return material; }
            set { runtime.SetField ( container, extensionId, componentId, materialId, ref material, value ); }
        }

        /// <summary>
        /// Gets the component ID.
        /// </summary>
        /// <returns>
        /// Component ID of this component.
        /// </returns>
        public override int GetComponentId ()
        {
            return componentId;
        }

        /// <summary>
        /// Gets the extension ID.
        /// </summary>
        /// <returns>
        /// Extension ID this component belongs to.
        /// </returns>
        public override int GetExtensionId ()
        {
            return extensionId;
        }
    }
}
