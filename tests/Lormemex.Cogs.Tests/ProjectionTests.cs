/*
 * Checks the map projections against known coordinates. It covers the British National Grid on a
 * published example, a reprojection from latitude-longitude to that grid and back, and UTM zones
 * read from their EPSG codes. It also covers rejection of unknown systems, latitude and longitude
 * text formats, and proj4 strings. Each expected value has an explicit tolerance, which is looser
 * where a datum shift or a round trip adds error.
 */
using System;
using Lormemex.Cogs.Math;
using Lormemex.Cogs.Projection;
using Xunit;

namespace Lormemex.Cogs.Tests
{
    public class ProjectionTests
    {
        // Ordnance Survey worked example: OSGB36 52°39'27.2531"N 1°43'4.5177"E is E 651409.903, N 313177.270.
        private static readonly double ExampleLat = BritishNationalGrid.DegMinSecToDecimal(52, 39, 27.2531);
        /// <summary>
        /// DegMinSecToDecimal adds minutes over 60 and seconds over 3600: 1 + 43/60 + 4.5177/3600
        /// is about 1.71792 degrees.
        /// </summary>
        private static readonly double ExampleLon = BritishNationalGrid.DegMinSecToDecimal(1, 43, 4.5177);

        [Fact]
        public void BritishNationalGridProjectsTheOrdnanceSurveyExampleAndBack()
        {
            // Vectors are (longitude, latitude, height). Projected directly on the OSGB36 datum,
            // the result must match the example to 1 cm.
            var projected = BritishNationalGrid.Project(new Vector3d(ExampleLon, ExampleLat, 0), BritishNationalGrid.Datum.OSGB36);
            Assert.Equal(651409.903, projected.X, 0.01);
            Assert.Equal(313177.270, projected.Y, 0.01);

            // Passing through WGS84 and back onto the grid adds the datum shift's error, so only 1
            // m is required here. The inverse must then return the WGS84 point to 1e-5 degrees.
            var wgs84 = BritishNationalGrid.Osgb36ToWgs84(new Vector3d(ExampleLon, ExampleLat, 0));
            var grid = BritishNationalGrid.Wgs84ToOsgb36Projected(wgs84);
            Assert.Equal(651409.903, grid.X, 1.0);
            Assert.Equal(313177.270, grid.Y, 1.0);

            var back = BritishNationalGrid.Osgb36ProjectedToWgs84(grid);
            Assert.Equal(wgs84.X, back.X, 1e-5);
            Assert.Equal(wgs84.Y, back.Y, 1e-5);
        }

        [Fact]
        public void ReprojectionFromLatLongToBritishNationalGridAndBack()
        {
            var reprojection = new Reprojection("EPSG:4326", "EPSG:27700");
            var latLong = new ProjectionSystem(4326);
            // The source point is first run through EPSG:4326. Reprojection must then give the
            // same grid point as the direct WGS84 conversion, with height 10 passed through
            // unchanged.
            var source = latLong.Project(new Vector3d(-1.5, 53.0, 10));

            var grid = reprojection.Project(source);
            var expected = BritishNationalGrid.Wgs84ToOsgb36Projected(new Vector3d(-1.5, 53.0, 10));
            Assert.Equal(expected.X, grid.X, 1e-6);
            Assert.Equal(expected.Y, grid.Y, 1e-6);
            Assert.Equal(10, grid.Z);

            var back = reprojection.Unproject(grid);
            Assert.Equal(source.X, back.X, 1e-2);
            Assert.Equal(source.Y, back.Y, 1e-2);
            Assert.Equal("EPSG:27700", reprojection.SpatialReferenceSystem);
        }

        [Fact]
        public void ProjectionSystemReadsUtmZoneFromSridData()
        {
            IProjection utm = new ProjectionSystem("EPSG:32632");

            // A point on zone 32's central meridian, at 9 degrees east, lands on the 500000 m
            // false easting.
            var onMeridian = utm.Project(new Vector2d(9, 60));
            Assert.Equal(500000, onMeridian.X, 0.01);
            Assert.Equal(6651411.19, onMeridian.Y, 0.01);

            var offMeridian = utm.Project(new Vector3d(10.75, 59.9, 5));
            Assert.Equal(597897.81, offMeridian.X, 0.01);
            Assert.Equal(6641568.11, offMeridian.Y, 0.01);

            // Unprojecting the off-meridian point must restore its longitude and latitude to 1e-7
            // degrees.
            var back = utm.Unproject(offMeridian);
            Assert.Equal(10.75, back.X, 1e-7);
            Assert.Equal(59.9, back.Y, 1e-7);

            // UTM 30N has its central meridian at 3 degrees west: the same point 1.75 degrees east of it.
            var zone30 = new ProjectionSystem("EPSG:32630").Project(new Vector2d(-1.25, 59.9));
            Assert.Equal(597897.81, zone30.X, 0.01);
            Assert.Equal(6641568.11, zone30.Y, 0.01);
        }

        [Fact]
        public void UnknownSpatialReferenceSystemsAreRejected()
        {
            // Both an SRID number with no known system and a name that is not an EPSG code throw
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => new ProjectionSystem(12345));
            Assert.Throws<ArgumentException>(() => new ProjectionSystem("WGS84"));
        }

        [Fact]
        public void LatLongConverterFormatsHemispheresAndMinutes()
        {
            // Worked: 60.5 is 60 degrees plus 0.5*60 = 30.0 minutes, so 6030.0N. For -10.25 the
            // degrees are padded to three digits as 010, with 15.0 minutes, west. -33.50205667
            // gives 30.1234 minutes, south. 59.2583333 splits into 15 minutes 30.0000 seconds.
            // 10.51 gives 30.6 minutes, shown as 30' 36.000".
            Assert.Equal("6030.0N", LatLongConverter.LatitudeToDDMMpM(60.5));
            Assert.Equal("01015.0W", LatLongConverter.LongitudeToDDMMpM(-10.25));
            Assert.Equal("3330.1234S", LatLongConverter.LatitudeToDDMMpMMMM(-33.50205667));
            Assert.Equal("591530.0000N", LatLongConverter.LatitudeToDDMMSSpSSSS(59.25833333333));
            Assert.Equal("10° 30' 36.000\" E", LatLongConverter.LongitudeToGPS(10.51));
        }

        [Fact]
        public void Proj4FormatProviderKnowsLatLongAndUtm()
        {
            Assert.Equal("+proj=longlat +ellps=WGS84 +datum=WGS84 +no_defs", Proj4FormatProvider.GetFormat("EPSG:4326"));
            Assert.Equal("+proj=utm +zone=32 +ellps=WGS84 +datum=WGS84 +units=m +no_defs", Proj4FormatProvider.GetFormat("EPSG:32632"));
            // EPSG:27700 has no proj4 string here and throws NotImplementedException.
            Assert.Throws<NotImplementedException>(() => Proj4FormatProvider.GetFormat("EPSG:27700"));
        }
    }
}
