/*
 * Implements IProjection by keeping one pair of delegates chosen from an EPSG code. Code 4326
 * multiplies degrees by WorldScale, 27700 uses the BritishNationalGrid conversions, and every
 * other code, after 900913 is remapped to 3857, is built from WKT through ProjNet. Both
 * constructors call SetSpatialReferenceSystem, so the delegates are set before Project or
 * Unproject can run. Calling it again replaces the delegates and resets WorldScale.
 */
using Lormemex.Cogs.Math;
using System;
using System.Collections.Generic;
using System.Globalization;
using Vector2D = Lormemex.Cogs.Math.Vector2d;
using Vector3D = Lormemex.Cogs.Math.Vector3d;

namespace Lormemex.Cogs.Projection
{
    /// <summary>
    /// Class to encapsulate the concept of projected tiling system
    /// </summary>
    public class ProjectionSystem : IProjection
    {
        /// <summary>
        /// Equals 1.0 for every code except 4326, where SetupEPSG_4326 overwrites it.
        /// </summary>
        public double WorldScale { get; private set; } = 1.0;
        public Dictionary<string, string> WktZones { get; private set; }= new Dictionary<string, string>();

        /// <summary>
        /// Static, so a single reader serves every instance.
        /// </summary>
        private static SridReader sridReader = new SridReader();
        /// <summary>
        /// Converts from WGS84 longitude/latitude into this system. Its partner converts back. Both
        /// are replaced together by the Setup methods.
        /// </summary>
        private Func<Vector3D, Vector3D> fromLatLong;
        private Func<Vector3D, Vector3D> toLatLong;
        private int spatialReferenceId = 4326; // Assume WGS84 lat/long as default


        public ProjectionSystem(string referenceSystem)
        {
            SetSpatialReferenceSystem(referenceSystem);
        }

        public ProjectionSystem(int referenceSystemId)
        {
            SetSpatialReferenceSystem(referenceSystemId);
        }

        public string SpatialReferenceSystem
        {
            get
            {
                // After the 900913 remap this reports "EPSG:3857".
                return string.Format("EPSG:{0}", spatialReferenceId);
            }
        }

        /// <summary>
        /// Project latitude/longitude coordinate to tile coordinate
        /// using the projection system
        /// </summary>
        /// <param name="latLong">Coordinate in lat/long</param>
        /// <returns>Coordinate in the projection system's coordinate system</returns>
        public Vector3D Project(Vector3D latLong)
        {
            return fromLatLong(latLong);
        }

        /// <summary>
        /// Unproject tile coordinate to latitude/longitude
        /// using the projection system
        /// </summary>
        /// <param name="position">Tile position</param>
        /// <returns>Geographical position in lat/long</returns>
        public Vector3D Unproject(Vector3D position)
        {
            return toLatLong(position);
        }

        /// <summary>
        /// Set spatial reference system from string
        /// </summary>
        /// <param name="referenceSystem">String like "EPSG:4326" for example</param>
        public void SetSpatialReferenceSystem(string referenceSystem)
        {
            if (referenceSystem.StartsWith("EPSG:"))
            {
                // "EPSG:27700" yields 27700. A suffix that is not numeric makes int.Parse throw a
                // FormatException.
                int epsgCode = GetEpsgCode(referenceSystem);
                SetSpatialReferenceSystem(epsgCode);
            }
            else
            {
                throw new ArgumentException("Invalid zone: " + referenceSystem, "referenceSystem");
            }
        }

        /// <summary>
        /// Set spatial reference system by EPSG code
        /// </summary>
        /// <param name="referenceSystemId">EPSG code</param>
        public void SetSpatialReferenceSystem(int referenceSystemId)
        {
            spatialReferenceId = referenceSystemId;
            // Resetting here keeps a scale from an earlier 4326 setup from carrying over to
            // another system.
            WorldScale = 1.0;

            // Setup lat/long
            if (spatialReferenceId == 4326)
            {
                SetupEPSG_4326();
                return;
            }
            // Setup British National Grid
            else if (spatialReferenceId == 27700)
            {
                SetupBritishNationalGrid();
                return;
            }
            // Setup Spherical Mercator
            else if (spatialReferenceId == 900913)
            {
                // Google Spherical Mercator coordinate system is 3857
                spatialReferenceId = 3857;
            }
            // Setup using WKT from the SRID reader
            string wkt = sridReader.GetWktByID(spatialReferenceId);
            // Reached for 3857 and any other code except 4326 and 27700. The reader must know the
            // code, and ProjNet must be able to parse the WKT it returns.
            SetupWkt(wkt);
        }

        private void SetupEPSG_4326()
        {
            WorldScale = 110574.2727;

            // WorldScale is read when the delegate is called, not when it is created. A longitude
            // of 1.0° becomes 110574.2727 and Z is untouched.
            fromLatLong = position => {
                double scale = WorldScale;
                return new Vector3D(
                    position.X * scale,
                    position.Y * scale,
                    position.Z
                );
            };
            toLatLong = position => {
                // Divides by the same factor, so the two delegates invert each other exactly up to
                // rounding.
                double scale = 1.0 / WorldScale;
                return new Vector3D(
                    position.X * scale,
                    position.Y * scale,
                    position.Z
                );
            };
        }



        private void SetupBritishNationalGrid()
        {
            // These methods read the static IgnoreProjectionZ on every call, so that setting
            // affects all 27700 instances.
            fromLatLong = BritishNationalGrid.Wgs84ToOsgb36Projected;
            toLatLong = BritishNationalGrid.Osgb36ProjectedToWgs84;
        }


        private void SetupWkt(string wkt)
        {
            ProjNet.CoordinateSystems.Transformations.CoordinateTransformationFactory ctfac = new ProjNet.CoordinateSystems.Transformations.CoordinateTransformationFactory();
            ProjNet.CoordinateSystems.CoordinateSystemFactory cfac = new ProjNet.CoordinateSystems.CoordinateSystemFactory();

            ProjNet.CoordinateSystems.GeographicCoordinateSystem wgs84 = ProjNet.CoordinateSystems.GeographicCoordinateSystem.WGS84;
            ProjNet.CoordinateSystems.CoordinateSystem local = cfac.CreateFromWkt(wkt);

            // Both directions are built once here and captured by the delegates, so repeated calls
            // skip parsing the WKT.
            ProjNet.CoordinateSystems.Transformations.ICoordinateTransformation wgsToLocal = ctfac.CreateFromCoordinateSystems(wgs84, local);
            ProjNet.CoordinateSystems.Transformations.ICoordinateTransformation localToWgs = ctfac.CreateFromCoordinateSystems(local, wgs84);

            fromLatLong = position => {
                // Only X and Y go through ProjNet, and Z is copied through unchanged.
                var points = new double[] { position.X, position.Y };
                var xy = wgsToLocal.MathTransform.Transform(points);
                return new Vector3D(xy[0], xy[1], position.Z);
            };
            toLatLong = position => {
                var points = new double[] { position.X, position.Y };
                var xy = localToWgs.MathTransform.Transform(points);
                return new Vector3D(xy[0], xy[1], position.Z);
            };
        }


        private int GetEpsgCode(string spatialReferenceSystem)
        {
            // Takes everything after the five-character "EPSG:" prefix. The invariant culture
            // makes parsing independent of the machine's locale.
            return int.Parse(spatialReferenceSystem.Substring(5, spatialReferenceSystem.Length - 5), CultureInfo.InvariantCulture);
        }
    }
}
