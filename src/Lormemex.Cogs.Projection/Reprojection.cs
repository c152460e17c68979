using System;
using Lormemex.Cogs.Math;
using Vector3D = Lormemex.Cogs.Math.Vector3d;

namespace Lormemex.Cogs.Projection
{
    /// <summary>
    /// Class to map from one projection to another
    /// </summary>
    public class Reprojection : IProjection
    {
        private ProjectionSystem source;
        private ProjectionSystem destination;

        /// <summary>
        /// Construct a reprojection between two spatial reference system
        /// </summary>
        /// <param name="sourceSRS">Source spatial reference system</param>
        /// <param name="destinationSRS">Destination spatial reference system</param>
        public Reprojection(string sourceSRS, string destinationSRS)
        {
            source = new ProjectionSystem(sourceSRS);
            destination = new ProjectionSystem(destinationSRS);
        }

        public Reprojection(ProjectionSystem source, ProjectionSystem destination)
        {
            this.source = source;
            this.destination = destination;
        }

        /// <summary>
        /// Read access to source spatial reference system
        /// </summary>
        public string SourceSRS
        {
            get
            {
                return source.SpatialReferenceSystem;
            }
        }

        /// <summary>
        /// Read access to destination spatial reference system
        /// </summary>
        public string SpatialReferenceSystem
        {
            get
            {
                return destination.SpatialReferenceSystem;
            }
        }

        /// <summary>
        /// Scale parameter when switching from one tiling system to another
        /// </summary>
        public double WorldScale
        {
            get
            {
                // Ratio of destination to source scale. For example, 2 / 4 gives 0.5. A zero
                // source scale gives infinity or NaN, not an exception.
                return destination.WorldScale / source.WorldScale;
            }
        }

        /// <summary>
        /// Set spatial reference system of destination
        /// </summary>
        /// <param name="referenceSystem">String like "EPSG:4326" for example</param>
        public void SetSpatialReferenceSystem(string referenceSystem)
        {
            // Replaces only the destination. Source and SourceSRS stay as they were.
            destination = new ProjectionSystem(referenceSystem);
        }

        /// <summary>
        /// Project coordinate from source to destination
        /// </summary>
        /// <param name="sourceCoordinate">Source coordinate</param>
        /// <returns>Projected coordinate</returns>
        public Vector3D Project(Vector3D sourceCoordinate)
        {
            // Source coordinates are first unprojected to lat/long, the common frame, and only
            // then projected into the destination. Reversing the steps mixes the two systems.
            Vector3D latLong = source.Unproject(sourceCoordinate);
            return destination.Project(latLong);
        }

        /// <summary>
        /// Unproject coordinate from destination to source
        /// </summary>
        /// <param name="destinationCoordinate">Destination coordinate</param>
        /// <returns>Unprojected coordinate</returns>
        public Vector3D Unproject(Vector3D destinationCoordinate)
        {
            // This is the inverse of Project, so the roles swap: the destination is unprojected
            // and the source projects the result.
            Vector3D latLong = destination.Unproject(destinationCoordinate);
            return source.Project(latLong);
        }
    }
}
