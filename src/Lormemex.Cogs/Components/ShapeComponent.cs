using Lormemex.Cogs.Math;

namespace Lormemex.Cogs.Components
{
    /// <summary>
    /// A shape component that can be used to visualize polylines.
    /// </summary>
    public class ShapeComponent : Component
    {
        /// <summary>
        /// Positions, normals, texture coordinates and indexes are separate arrays. Nothing in this
        /// class checks that their lengths agree or that the indexes stay within the positions
        /// array.
        /// </summary>
        private Vector3[] positions;

        private Vector3[] normals;

        private Vector2[] texCoords;

        private int[] indexes;

        private ShapePrimitiveType primitiveType;

        /// <summary>
        /// Get or set the positions.
        /// </summary>
        public Vector3[] Positions
        {
            get => runtime.GetField(container, extensionId, componentId, positionsId, ref positions);
            set => runtime.SetField(container, extensionId, componentId, positionsId, ref positions, value);
        }

        /// <summary>
        /// Get or set the normals.
        /// </summary>
        public Vector3[] Normals
        {
            get => runtime.GetField(container, extensionId, componentId, normalsId, ref normals);
            set => runtime.SetField(container, extensionId, componentId, normalsId, ref normals, value);
        }

        /// <summary>
        /// Get or set the texture coordinates.
        /// </summary>
        public Vector2[] TexCoords
        {
            get => runtime.GetField(container, extensionId, componentId, texCoordsId, ref texCoords);
            set => runtime.SetField(container, extensionId, componentId, texCoordsId, ref texCoords, value);
        }

        /// <summary>
        /// Gets or sets the indexes.
        /// </summary>
        public int[] Indexes
        {
            get => runtime.GetField(container, extensionId, componentId, indexesId, ref indexes);
            set => runtime.SetField(container, extensionId, componentId, indexesId, ref indexes, value);
        }

        /// <summary>
        /// Gets or sets the type of the primitive.
        /// </summary>
        public ShapePrimitiveType PrimitiveType
        {
            get => runtime.GetField(container, extensionId, componentId, primitiveTypeId, ref primitiveType);
            set => runtime.SetField(container, extensionId, componentId, primitiveTypeId, ref primitiveType, value);
        }

        /// <inheritdoc/>
        public override int GetComponentId() => componentId;

        /// <inheritdoc/>
        public override int GetExtensionId() => extensionId;

        /// <summary>
        /// Extension 0, component 23. The five fields take indexes 0 to 4 in declaration order, and
        /// each index must stay matched to its property.
        /// </summary>
        private static readonly int extensionId = 0;
        private static readonly int componentId = 23;

        private static readonly int positionsId = 0;
        private static readonly int normalsId = 1;
        private static readonly int texCoordsId = 2;
        private static readonly int indexesId = 3;
        private static readonly int primitiveTypeId = 4;
    }
}
