using System;
using Lormemex.Cogs.Math;
using Vector2D = Lormemex.Cogs.Math.Vector2d;
using Vector3D = Lormemex.Cogs.Math.Vector3d;

namespace Lormemex.Cogs.Projection
{
    /// <summary>
    /// Projection between latitude/longitude (or a source system) and a destination coordinate system
    /// </summary>
    public interface IProjection
    {
        /// <summary>
        /// Project coordinate to the destination system
        /// </summary>
        Vector3D Project(Vector3D coordinate);

        /// <summary>
        /// Unproject coordinate from the destination system
        /// </summary>
        Vector3D Unproject(Vector3D coordinate);
    }

    /// <summary>
    /// Extension methods for projection classes
    /// </summary>
    public static class IProjectionExtensions
    {
        /// <summary>
        /// Project x/y coordinate from source to destination
        /// </summary>
        /// <param name="projection">IProjection instance</param>
        /// <param name="sourceCoordinate">Source coordinate</param>
        /// <returns>Projected coordinate</returns>
        public static Vector2D Project(this IProjection projection, Vector2D sourceCoordinate) {

            // Z is fixed at 0, so implementations always see zero height on this path.
            Vector3D source = new Vector3D(sourceCoordinate.X, sourceCoordinate.Y, 0);
            Vector3D dest = projection.Project(source);
            // The returned Z is discarded; a 2D caller gets only X and Y whatever the projection
            // does with height.
            return new Vector2D(dest.X, dest.Y);
        }


        /// <summary>
        /// Unproject x/y coordinate from destination to source
        /// </summary>
        /// <param name="projection">IProjection instance</param>
        /// <param name="destinationCoordinate">Destination coordinate</param>
        /// <returns>Unprojected coordinate</returns>
        public static Vector2D Unproject(this IProjection projection, Vector2D destinationCoordinate) {

            // Same for the inverse: zero height goes in and Z is dropped from the result.
            Vector3D destination = new Vector3D(destinationCoordinate.X, destinationCoordinate.Y, 0);
            Vector3D source = projection.Unproject(destination);
            return new Vector2D(source.X, source.Y);
        }

    }
}
