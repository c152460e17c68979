using System.Collections.Generic;

using Lormemex.Cogs.Interop;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs.Components
{
    /// <summary>
    /// Represents a 3D indicator with x, y and z axis using tick markers along each axis indicating their length.
    /// </summary>
    /// <seealso cref="Lormemex.Cogs.DynamicComponent" />
    public class AxisCubeComponent : DynamicComponent
    {
        /// <summary>
        /// Every accessor in this class passes this extension ID together with componentId and a
        /// field ID. GetExtensionId returns the same static, so the accessors and the override
        /// always agree.
        /// </summary>
        private static readonly int extensionId = 0;
        /// <summary>
        /// All three components here use extension 0. This value (27) is what separates the axis
        /// cube's fields from the billboard's (18) and the camera's (9) in the runtime calls.
        /// </summary>
        private static readonly int componentId = 27;

        /// <summary>
        /// The minimum corner ID
        /// </summary>
        private static readonly int minCornerId = 0;

        /// <summary>
        /// The maximum corner ID
        /// </summary>
        private static readonly int maxCornerId = 1;

        /// <summary>
        /// The z scale ID
        /// </summary>
        private static readonly int zScaleId = 2;

        /// <summary>
        /// The maximum axis values ID
        /// </summary>
        private static readonly int maxAxisValuesId = 3;

        /// <summary>
        /// The axis titles ID
        /// </summary>
        private static readonly int axisTitlesId = 4;

        /// <summary>
        /// The unit names ID
        /// </summary>
        private static readonly int unitNamesId = 5;

        /// <summary>
        /// The unit scales ID
        /// </summary>
        private static readonly int unitScalesId = 6;

        /// <summary>
        /// The use axis annotations ID
        /// </summary>
        private static readonly int useAxisAnnotationsId = 7;

        /// <summary>
        /// The automatic adjust to largest dimension ID
        /// </summary>
        private static readonly int autoAdjustToLargestDimensionId = 8;

        /// <summary>
        /// The automatic nodes ID
        /// </summary>
        private static readonly int autoNodesId = 9;

        /// <summary>
        /// The automatic adjust margin ID
        /// </summary>
        private static readonly int autoAdjustMarginId = 10;

        /// <summary>
        /// The tick size offset ID
        /// </summary>
        private static readonly int tickSizeOffsetId = 11;

        /// <summary>
        /// The text color ID
        /// </summary>
        private static readonly int textColorId = 12;

        /// <summary>
        /// The top quad material ID
        /// </summary>
        private static readonly int topQuadMaterialId = 13;

        /// <summary>
        /// The bottom quad material ID
        /// </summary>
        private static readonly int bottomQuadMaterialId = 14;

        /// <summary>
        /// The front quad material ID
        /// </summary>
        private static readonly int frontQuadMaterialId = 15;

        /// <summary>
        /// The back quad material ID
        /// </summary>
        private static readonly int backQuadMaterialId = 16;

        /// <summary>
        /// The right quad material ID
        /// </summary>
        private static readonly int rightQuadMaterialId = 17;

        /// <summary>
        /// The left quad material ID
        /// </summary>
        private static readonly int leftQuadMaterialId = 18;

        /// <summary>
        /// The minimum boundary for the axis
        /// </summary>
        private Vector3 minCorner;

        /// <summary>
        /// The maximum boundary for the axis
        /// </summary>
        private Vector3 maxCorner;

        /// <summary>
        /// The z scale compared to x and y
        /// </summary>
        private float zScale;

        /// <summary>
        /// The maximum axis values
        /// </summary>
        private int maxAxisValues;

        /// <summary>
        /// The axis titles
        /// </summary>
        private string [] axisTitles;

        /// <summary>
        /// The unit names
        /// </summary>
        private string [] unitNames;

        /// <summary>
        /// The unit scales
        /// </summary>
        private Vector3 unitScales;

        /// <summary>
        /// The use axis annotations
        /// </summary>
        private bool useAxisAnnotations;

        /// <summary>
        /// The automatic adjust to largest dimension
        /// </summary>
        private bool autoAdjustToLargestDimension;

        /// <summary>
        /// The automatic nodes
        /// </summary>
        private IEnumerable<Entity> autoNodes;

        /// <summary>
        /// The automatic adjust margin
        /// </summary>
        private Vector3 autoAdjustMargin;

        /// <summary>
        /// The tick size offset
        /// </summary>
        private float tickSizeOffset;

        /// <summary>
        /// The text color
        /// </summary>
        private Vector4 textColor;

        /// <summary>
        /// The top quad material
        /// </summary>
        private Entity topQuadMaterial;

        /// <summary>
        /// The bottom quad material
        /// </summary>
        private Entity bottomQuadMaterial;

        /// <summary>
        /// The front quad material
        /// </summary>
        private Entity frontQuadMaterial;

        /// <summary>
        /// The back quad material
        /// </summary>
        private Entity backQuadMaterial;

        /// <summary>
        /// The right quad material
        /// </summary>
        private Entity rightQuadMaterial;

        /// <summary>
        /// The left quad material
        /// </summary>
        private Entity leftQuadMaterial;

        /// <summary>
        /// Gets or sets the minimum corner of the AxisCube
        /// </summary>
        /// <value>
        /// The minimum corner of the axis.
        /// </value>
        public Vector3 MinCorner
        {
            // The backing field is passed by ref, so the runtime call may write into minCorner as
            // well as return a value. The field ID, not the property name, selects which field is
            // read.
            get { return runtime.GetField ( container, extensionId, componentId, minCornerId, ref minCorner ); }
            // The getter and setter must pass the same field ID. Otherwise a value written here
            // would be read back through a different ID.
            set { runtime.SetField ( container, extensionId, componentId, minCornerId, ref minCorner, value ); }
        }

        /// <summary>
        /// Gets or sets the maximum corner of the AxisCube
        /// </summary>
        /// <value>
        /// The maximum corner of the axis.
        /// </value>
        public Vector3 MaxCorner
        {
            // No ordering between MinCorner and MaxCorner is checked in these accessors. Each
            // corner is passed through on its own.
            get { return runtime.GetField ( container, extensionId, componentId, maxCornerId, ref maxCorner ); }
            set { runtime.SetField ( container, extensionId, componentId, maxCornerId, ref maxCorner, value ); }
        }

        /// <summary>
        /// Gets or sets the z scale relative to x and y.
        /// </summary>
        /// <value>
        /// The z scale.
        /// </value>
        public float ZScale
        {
            // ZScale is handed to the runtime as given. This accessor checks neither zero nor
            // negative values.
            get { return runtime.GetField ( container, extensionId, componentId, zScaleId, ref zScale ); }
            set { runtime.SetField ( container, extensionId, componentId, zScaleId, ref zScale, value ); }
        }

        /// <summary>
        /// Gets or sets the maximum amount of values to plot.
        /// </summary>
        /// <value>
        /// The maximum axis values.
        /// </value>
        public int MaxAxisValues
        {
            // No range check happens here, so zero or negative counts reach the runtime call
            // unchanged.
            get { return runtime.GetField ( container, extensionId, componentId, maxAxisValuesId, ref maxAxisValues ); }
            set { runtime.SetField ( container, extensionId, componentId, maxAxisValuesId, ref maxAxisValues, value ); }
        }

        /// <summary>
        /// Gets or sets the axis titles.
        /// </summary>
        /// <value>
        /// The axis titles.
        /// </value>
        public string [] AxisTitles
        {
            // The array reference is passed straight through. Its length is not checked against
            // the three axes, and null is not rejected here.
            get { return runtime.GetField ( container, extensionId, componentId, axisTitlesId, ref axisTitles ); }
            set { runtime.SetField ( container, extensionId, componentId, axisTitlesId, ref axisTitles, value ); }
        }

        /// <summary>
        /// Gets or sets the unit names.
        /// </summary>
        /// <value>
        /// The unit names.
        /// </value>
        public string [] UnitNames
        {
            // As with AxisTitles, this array is neither length-checked nor null-checked in this
            // accessor.
            get { return runtime.GetField ( container, extensionId, componentId, unitNamesId, ref unitNames ); }
            set { runtime.SetField ( container, extensionId, componentId, unitNamesId, ref unitNames, value ); }
        }

        /// <summary>
        /// Gets or sets the unit scales.
        /// </summary>
        /// <value>
        /// The unit scales.
        /// </value>
        public Vector3 UnitScales
        {
            // One float per component of the Vector3. The accessor applies no scaling itself.
            get { return runtime.GetField ( container, extensionId, componentId, unitScalesId, ref unitScales ); }
            set { runtime.SetField ( container, extensionId, componentId, unitScalesId, ref unitScales, value ); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use axis annotations or not.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use axis annotations]; otherwise, <c>false</c>.
        /// </value>
        public bool UseAxisAnnotations
        {
            get { return runtime.GetField ( container, extensionId, componentId, useAxisAnnotationsId, ref useAxisAnnotations ); }
            set { runtime.SetField ( container, extensionId, componentId, useAxisAnnotationsId, ref useAxisAnnotations, value ); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to adjust to largest dimension.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [automatic adjust to largest dimension]; otherwise, <c>false</c>.
        /// </value>
        public bool AutoAdjustToLargestDimension
        {
            // This flag and AutoNodes and AutoAdjustMargin below use consecutive field IDs 8, 9
            // and 10. Keep them in step if the IDs are renumbered.
            get { return runtime.GetField ( container, extensionId, componentId, autoAdjustToLargestDimensionId, ref autoAdjustToLargestDimension ); }
            set { runtime.SetField ( container, extensionId, componentId, autoAdjustToLargestDimensionId, ref autoAdjustToLargestDimension, value ); }
        }

        /// <summary>
        /// Gets or sets the automatic nodes to use for calculation of the cubes dimensions.
        /// </summary>
        /// <value>
        /// The automatic nodes.
        /// </value>
        public IEnumerable<Entity> AutoNodes
        {
            // The sequence is passed as the declared IEnumerable<Entity>. A null or empty sequence
            // reaches the runtime call unchanged.
            get { return runtime.GetField ( container, extensionId, componentId, autoNodesId, ref autoNodes ); }
            set { runtime.SetField ( container, extensionId, componentId, autoNodesId, ref autoNodes, value ); }
        }

        /// <summary>
        /// Gets or sets the automatic adjust margin around the nodes used for calculation.
        /// </summary>
        /// <value>
        /// The automatic adjust margin.
        /// </value>
        public Vector3 AutoAdjustMargin
        {
            // The margin is a Vector3, so each axis can take its own value. Nothing here forbids
            // negative components.
            get { return runtime.GetField ( container, extensionId, componentId, autoAdjustMarginId, ref autoAdjustMargin ); }
            set { runtime.SetField ( container, extensionId, componentId, autoAdjustMarginId, ref autoAdjustMargin, value ); }
        }

        /// <summary>
        /// Gets or sets the tick size offset allows increase past the quad dimensions.
        /// </summary>
        /// <value>
        /// The tick size offset.
        /// </value>
        public float TickSizeOffset
        {
            // TickSizeOffset has no range check in this accessor.
            get { return runtime.GetField ( container, extensionId, componentId, tickSizeOffsetId, ref tickSizeOffset ); }
            set { runtime.SetField ( container, extensionId, componentId, tickSizeOffsetId, ref tickSizeOffset, value ); }
        }

        /// <summary>
        /// Gets or sets the color of the text.
        /// </summary>
        /// <value>
        /// The color of the text.
        /// </value>
        public Vector4 TextColor
        {
            get { return runtime.GetField ( container, extensionId, componentId, textColorId, ref textColor ); }
            set { runtime.SetField ( container, extensionId, componentId, textColorId, ref textColor, value ); }
        }

        /// <summary>
        /// Gets or sets the entity that contains material to apply to the top quad.
        /// </summary>
        /// <value>
        /// The top quad entity with attached material component.
        /// </value>
        public Entity TopQuadMaterial
        {
            // The six quad material properties differ only in field ID (13 to 18). Swapping two
            // IDs would swap which face each material entity is attached to.
            get { return runtime.GetField ( container, extensionId, componentId, topQuadMaterialId, ref topQuadMaterial ); }
            set { runtime.SetField ( container, extensionId, componentId, topQuadMaterialId, ref topQuadMaterial, value ); }
        }

        /// <summary>
        /// Gets or sets the entity that contains material to apply to the bottom quad.
        /// </summary>
        /// <remarks>
        /// We recommend to have a value of 1 in alpha since transparency is not supported.
        /// </remarks>
        /// <value>
        /// The bottom quad entity with attached material component.
        /// </value>
        public Entity BottomQuadMaterial
        {
            get { return runtime.GetField ( container, extensionId, componentId, bottomQuadMaterialId, ref bottomQuadMaterial ); }
            set { runtime.SetField ( container, extensionId, componentId, bottomQuadMaterialId, ref bottomQuadMaterial, value ); }
        }

        /// <summary>
        /// Gets or sets the entity that contains material to apply to the front quad.
        /// </summary>
        /// <value>
        /// The front quad entity with attached material component.
        /// </value>
        public Entity FrontQuadMaterial
        {
            get { return runtime.GetField ( container, extensionId, componentId, frontQuadMaterialId, ref frontQuadMaterial ); }
            set { runtime.SetField ( container, extensionId, componentId, frontQuadMaterialId, ref frontQuadMaterial, value ); }
        }

        /// <summary>
        /// Gets or sets the entity that contains material to apply to the back quad.
        /// </summary>
        /// <value>
        /// The back quad entity with attached material component.
        /// </value>
        public Entity BackQuadMaterial
        {
            get { return runtime.GetField ( container, extensionId, componentId, backQuadMaterialId, ref backQuadMaterial ); }
            set { runtime.SetField ( container, extensionId, componentId, backQuadMaterialId, ref backQuadMaterial, value ); }
        }

        /// <summary>
        /// Gets or sets the entity that contains material to apply to the right quad.
        /// </summary>
        /// <value>
        /// The right quad entity with attached material component.
        /// </value>
        public Entity RightQuadMaterial
        {
            get { return runtime.GetField ( container, extensionId, componentId, rightQuadMaterialId, ref rightQuadMaterial ); }
            set { runtime.SetField ( container, extensionId, componentId, rightQuadMaterialId, ref rightQuadMaterial, value ); }
        }

        /// <summary>
        /// Gets or sets the entity that contains material to apply to the left quad.
        /// </summary>
        /// <value>
        /// The left quad entity with attached material component.
        /// </value>
        public Entity LeftQuadMaterial
        {
            get { return runtime.GetField ( container, extensionId, componentId, leftQuadMaterialId, ref leftQuadMaterial ); }
            set { runtime.SetField ( container, extensionId, componentId, leftQuadMaterialId, ref leftQuadMaterial, value ); }
        }

        /// <summary>
        /// Gets the component ID.
        /// </summary>
        /// <returns>Component ID of this component.</returns>
        public override int GetComponentId ()
        {
            // This is the same static componentId used in every accessor call above, so the
            // reported ID cannot differ from the one used for field access.
            return componentId;
        }

        /// <summary>
        /// Gets the extension ID.
        /// </summary>
        /// <returns>Extension ID this component belongs to.</returns>
        public override int GetExtensionId ()
        {
            // This is the same static extensionId the accessors pass.
            return extensionId;
        }
    }
}
