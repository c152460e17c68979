/*
 * Converts between WGS84 longitude/latitude and British National Grid eastings/northings in
 * metres. Every method is static and works on Vector3D values with X as longitude or easting, Y as
 * latitude or northing, and Z as height. In the forward direction, a WGS84 point goes through
 * ToCartesian, then a seven-parameter Helmert shift, then ToPolar onto the Airy 1830 ellipsoid,
 * and finally the Transverse Mercator series in Project. The reverse direction runs Unproject and
 * then Convert back to WGS84. The projection origin constants and the IgnoreProjectionZ switch are
 * static, so they are shared by every caller.
 */
using System;
using Lormemex.Cogs.Math;
using Vector3D = Lormemex.Cogs.Math.Vector3d;

namespace Lormemex.Cogs.Projection
{
    public class BritishNationalGrid
    {
        /// <summary>
        /// Shape of a reference ellipsoid. The conversion methods derive e² = (a² − b²)/a² and n =
        /// (a − b)/(a + b) from a and b each time they are called.
        /// </summary>
        public class Ellipsoid
        {
            public double a; // semi-major axis
            public double b; // semi-minor axis
            public double f; // flattening of ellipse

            public static Ellipsoid WGS84 = new Ellipsoid
            {
                a = 6378137.0,                      // Major half axis
                b = 6356752.3142,                   // Minor half axis
                f = 1.0 / 298.257223563             // Equivalent to 0.0033528106647474805
            };

            public static Ellipsoid Airy1830 = new Ellipsoid
            {
                a = 6377563.396,                    // Major half axis
                b = 6356256.909,                    // Minor half axis
                f = 1.0 / 299.3249646               // Equivalent to 0.0033408506414970775
            };
        }

        /// <summary>
        /// Parameters of the Helmert shift from WGS84 to this datum. Translations are in metres,
        /// rotations in arc-seconds and scale in parts per million. Because the WGS84 entry is all
        /// zeros, a shift with it changes nothing. Datum does not override Equals, so Convert
        /// recognises WGS84 only as this exact static instance.
        /// </summary>
        public class Datum
        {
            public Ellipsoid ellipsoid;
            public double tx; // x translation
            public double ty; // y translation
            public double tz; // z translation
            public double rx; // x rotation
            public double ry; // y rotation
            public double rz; // z rotation
            public double s;  // scale in definition uses parts per million
            public static Datum WGS84 = new Datum
            {
                ellipsoid = Ellipsoid.WGS84,
                tx = 0.0,
                ty = 0.0,
                tz = 0.0,
                rx = 0.0,
                ry = 0.0,
                rz = 0.0,
                s = 0.0
            };
            // Helmert transform parameters
            public static Datum OSGB36 = new Datum
            {
                ellipsoid = Ellipsoid.Airy1830,
                tx = -446.448,              // metres
                ty = 125.157,
                tz = -542.060,
                rx = -0.1502,               // arc-seconds
                ry = -0.2470,
                rz = -0.8421,
                s = 20.4894                 // parts per million
            };
        }

        /// <summary>
        /// True-origin constants shared by Project and Unproject. Latitude and longitude are in
        /// degrees, and F0 scales both a and b in the series.
        /// </summary>
        private static double scaleFactor = 0.99960127170;
        private static double originLatitude = 49.0;
        private static double originLongitude = -2.0;
        // Easting and northings are given as 0 at the true origin.
        // However, this would lead to negative grid references so we set it to have an offset.
        // So in this implementation, a TG reference of 0/0 would be 400km,-100km
        private static double originEasting = 400000.0;
        private static double originNorthing = -100000.0;

        /// <summary>
        /// Read by the Projected conversion methods. When true, heights pass through unchanged.
        /// When false, the output Z is the ellipsoidal height that comes out of the datum shift.
        /// </summary>
        public static bool IgnoreProjectionZ { get; set; } = true;


        public static Vector3D ProjTest()
        {
            // Converts 52°39'27.2531" to 52 + 39/60 + 27.2531/3600 ≈ 52.6575703 degrees.
            double lat = DegMinSecToDecimal(52.0, 39.0, 27.2531);
            double lon = DegMinSecToDecimal(1.0, 43.0, 4.5177);

            return Project(new Vector3D(lon, lat, 0.0), Datum.OSGB36);
        }






        public static double DegMinSecToDecimal(double degrees, double minutes, double seconds)
        {
            // Adds the parts together with the same sign, so degrees, minutes and seconds must all
            // share the sign of the angle.
            return degrees + minutes / 60.0 + seconds / 3600.0;
        }

        public static void DecimalToDegMinSec(double dec, out double degrees, out double minutes, out double seconds)
        {            
            //Remainders of our input without whole values
            double degreeFraction = System.Math.IEEERemainder(dec, 1.0);
            // IEEERemainder returns a value in [-0.5, 0.5], so a negative remainder is lifted into
            // [0, 1). For example, 52.75 gives -0.25, which becomes 0.75, so degrees is 52. For
            // -1.25 the fraction is 0.75 and degrees is -2.
            if (degreeFraction < 0) degreeFraction += 1.0;
            degrees = dec - degreeFraction;

            //convert seconds to minutes
            double minuteFraction = System.Math.IEEERemainder(degreeFraction, 1.0 / 60.0);
            // The remainder is lifted into [0, 1/60) in the same way. A fraction of 0.75 is an
            // exact multiple of 1/60, so minutes = 45 and seconds = 0.
            if (minuteFraction < 0) minuteFraction += 1.0 / 60.0;

            minutes=(degreeFraction-minuteFraction)*60.0;
            seconds=minuteFraction *3600;
        }

        #region Projection
        /// <summary>
        /// Applies the Transverse Mercator series to longitude/latitude in degrees on the given
        /// datum's ellipsoid and returns (easting, northing, Z). The source must already be
        /// expressed on that datum, which is why callers run Wgs84ToOsgb36 first.
        /// </summary>
        public static Vector3D Project(Vector3D source, Datum datum)
        {
            double N0 = originNorthing;
            double E0 = originEasting;
            double lat = DegreesToRadians(source.Y);
            double lon = DegreesToRadians(source.X);
            double z = source.Z;

            double a = datum.ellipsoid.a, b = datum.ellipsoid.b;
            double eSq = (a * a - b * b) / (a * a);

            double phiO = DegreesToRadians(originLatitude);
            double lamO = DegreesToRadians(originLongitude);

            double F0 = scaleFactor;

            double n = (a - b) / (a + b);
            double n2 = n * n;
            double n3 = n * n * n;

            // v is the radius of curvature in the prime vertical and p is the radius along the
            // meridian, both scaled by F0. etaSq = v/p − 1 measures how far the ellipsoid departs
            // from a sphere at this latitude.
            double v = a * F0 * System.Math.Pow((1 - eSq * System.Math.Sin(lat) * System.Math.Sin(lat)), (-0.5));
            double p = a * F0 * (1 - eSq) * System.Math.Pow((1 - eSq * System.Math.Sin(lat) * System.Math.Sin(lat)), (-1.5));

            double etaSq = v / p - 1.0;

            // M is the meridional arc from the origin latitude to lat, plus the false northing. At
            // lat = 49° every term vanishes, so M = N0 = -100000.
            double M = b * F0 * (
                                (1.0 + n + (5.0 / 4.0) * n2 + (5.0 / 4.0) * n3) * (lat - phiO) -
                                (3.0 * n + 3.0 * n * n + (21.0 / 8.0) * n3) * (System.Math.Sin(lat - phiO) * System.Math.Cos(lat + phiO)) +
                                ((15.0 / 8.0) * n2 + (15.0 / 8.0) * n3) * (System.Math.Sin(2.0 * (lat - phiO)) * System.Math.Cos(2.0 * (lat + phiO))) -
                                (35.0 / 24.0) * n3 * (System.Math.Sin(3.0 * (lat - phiO)) * System.Math.Cos(3.0 * (lat + phiO)))
                                ) + N0;



            double I = v / 2.0 * System.Math.Sin(lat) * System.Math.Cos(lat);

            double II = v / 24.0 * System.Math.Sin(lat) * System.Math.Pow(System.Math.Cos(lat), 3) * (5.0 - System.Math.Tan(lat) * System.Math.Tan(lat) + 9 * etaSq);

            double IIA = v / 720.0 * System.Math.Sin(lat) * System.Math.Pow(System.Math.Cos(lat), 5) * (61.0 - 58.0 * System.Math.Tan(lat) * System.Math.Tan(lat) + System.Math.Pow(System.Math.Tan(lat), 4));

            double III = v * System.Math.Cos(lat);

            double IV = v / 6.0 * System.Math.Pow(System.Math.Cos(lat), 3) * (v / p - System.Math.Tan(lat) * System.Math.Tan(lat));

            double V = v / 120.0 * System.Math.Pow(System.Math.Cos(lat), 5) * (5.0 - 18.0 * System.Math.Tan(lat) * System.Math.Tan(lat) + System.Math.Pow(System.Math.Tan(lat), 4) + 14 * etaSq - 58 * System.Math.Tan(lat) * System.Math.Tan(lat) * etaSq);

            double lam = lon - lamO;
            // lam powers
            double lam2 = lam * lam;
            double lam3 = lam * lam * lam;
            double lam4 = lam2 * lam2;
            double lam5 = lam2 * lam3;
            double lam6 = lam3 * lam3;

            // At the true origin (lon -2°, lat 49°), lam = 0, so the result is (400000, -100000).
            double North = M + I * lam2 + II * lam4 + IIA * lam6;
            double East = E0 + III * lam + IV * lam3 + V * lam5;
            return new Vector3D(East, North, z);
        }

        /// <summary>
        /// Inverts Project. It solves for the latitude whose meridional arc matches the northing,
        /// then applies the inverse series in powers of the easting offset. It returns (longitude,
        /// latitude) in degrees and passes Z through unchanged.
        /// </summary>
        public static Vector3D Unproject(Vector3D eastingNorthingHeight, Datum datum)
        {
            double E = eastingNorthingHeight.X;
            double N = eastingNorthingHeight.Y;
            double z = eastingNorthingHeight.Z;

            double N0 = originNorthing;
            double E0 = originEasting;
            double F0 = scaleFactor;

            double a = datum.ellipsoid.a, b = datum.ellipsoid.b;
            double eSq = (a * a - b * b) / (a * a);

            double n = (a - b) / (a + b);
            double n2 = n * n;
            double n3 = n * n * n;

            double phiO = DegreesToRadians(originLatitude); // 49.0
            double lamO = DegreesToRadians(originLongitude);// -2.0

            // first estimation
            double lat = phiO;

            double ddM = 0.0;
            // Each pass adds the remaining northing error divided by a·F0 to the latitude, then
            // recomputes the arc with the same formula Project uses. The loop stops once the arc
            // is within 0.01 m of N − N0. There is no iteration cap.
            do
            {      

                lat = ((N - N0 - ddM) / (a * F0)) + lat;
                ddM = b*F0 * (
                        (1.0 + n + (5.0 / 4.0) * n2 + (5.0 / 4.0) * n3) * (lat - phiO) -
                        (3.0 * n + 3.0 * n * n + (21.0 / 8.0) * n3) * (System.Math.Sin(lat - phiO) * System.Math.Cos(lat + phiO)) +
                        ((15.0 / 8.0) * n2 + (15.0 / 8.0) * n3) * (System.Math.Sin(2.0 * (lat - phiO)) * System.Math.Cos(2.0 * (lat + phiO))) -
                        (35.0 / 24.0) * n3 * (System.Math.Sin(3.0 * (lat - phiO)) * System.Math.Cos(3.0 * (lat + phiO)))
                        );
            } while (System.Math.Abs(N - N0 - ddM) >= 0.01); // delta m is less than 0.01m

            double v = a * F0 * System.Math.Pow((1 - eSq * System.Math.Sin(lat) * System.Math.Sin(lat)), (-0.5));
            double p = a * F0 * (1 - eSq) * System.Math.Pow((1 - eSq * System.Math.Sin(lat) * System.Math.Sin(lat)), (-1.5));
            double etaSq = v / p - 1.0;

            double t = System.Math.Tan(lat);
            double t2 = t * t;
            double t4 = t2 * t2;
            double t6 = t2 * t4;
            double v3 = v * v * v;
            double v5 = v3 * v * v;
            double v7 = v5 * v * v;

            // VII to IX correct the footpoint latitude by even powers of Ex. X to XIIA give the
            // longitude offset from odd powers of Ex.
            double VII = t / (2.0 * p * v);
            double VIII = t / (24.0 * p * v3) * (5.0 + 3.0 * t2 + etaSq - 9.0 * t2 * etaSq);
            double IX = t / (720.0 * p * v5) * (61.0 + 90.0 * t2 + 45.0 * t4);

            double x = 1.0 / System.Math.Cos(lat);

            double X = x / v;
            double XI = x / (6.0 * v3) * (v / p + 2.0 * t2);
            double XII = x / (120.0 * v5) * (5.0 + 28.0 * t2 + 24.0 * t4);
            double XIIA = x / (5040.0 * v7) * (61.0 + 662.0 * t2 + 1320.0 * t4 + 720.0 * t6);


            // Ex is the easting relative to the central meridian. At E = 400000 it is zero, so the
            // longitude comes back as exactly -2°.
            double Ex = E - E0;

            // Power of Ex
            double ExP2 = Ex * Ex;
            double ExP3 = Ex * ExP2;
            double ExP4 = Ex * ExP3;
            double ExP5 = Ex * ExP4;
            double ExP6 = Ex * ExP5;
            double ExP7 = Ex * ExP6;


            double PhiOut = lat - VII * ExP2 + VIII * ExP4 - IX* ExP6;
            double LambdaOut = lamO + X * Ex - XI * ExP3 + XII * ExP5 - XIIA * ExP7;


            return new Vector3D(RadiansToDegrees(LambdaOut), RadiansToDegrees(PhiOut), z);
        }

        /// <summary>
        /// Shifts a sample WGS84 point to OSGB36, splits it into degrees, minutes and seconds, and
        /// returns its grid projection.
        /// </summary>
        public static Vector3D Test()
        {
            Vector3D tmp = Wgs84ToOsgb36(new Vector3D(-1.150, 54.600, 0.0));
            
            double Latd, Latm, Lats;
            double Lond, Lonm, Lons;
            DecimalToDegMinSec(tmp.Y, out Latd, out Latm, out Lats);
            DecimalToDegMinSec(tmp.X, out Lond, out Lonm, out Lons);

            return Project(tmp, Datum.OSGB36);
        }

        public static Vector3D Wgs84ToOsgb36(Vector3D position)
        {
            return Convert(position, Datum.WGS84, Datum.OSGB36);
        }
        public static Vector3D Osgb36ToWgs84(Vector3D position)
        {
            return Convert(position, Datum.OSGB36, Datum.WGS84);
        }

        /// <summary>
        /// At least one of the two datums must be the WGS84 instance, otherwise an
        /// ArgumentException is thrown. The steps are: geodetic to geocentric on the source
        /// ellipsoid, a Helmert shift, then back to geodetic on the destination ellipsoid.
        /// </summary>
        public static Vector3D Convert(Vector3D source, Datum sourceDatum, Datum destinationDatum)
        {
            if (!sourceDatum.Equals(Datum.WGS84) && !destinationDatum.Equals(Datum.WGS84))
            {
                throw new ArgumentException("Cannot convert to/from other than WGS84");
            }

            Vector3D intermediary = ToCartesian(source, sourceDatum);
            // Going from WGS84 applies the destination's parameters as they are. Going to WGS84
            // applies the source's parameters negated. If both datums are WGS84, the zero
            // parameters leave the point unchanged.
            var forwards = !destinationDatum.Equals(Datum.WGS84);
            intermediary = HelmertTransform(intermediary, forwards ? destinationDatum : sourceDatum, !forwards);
            intermediary = ToPolar(intermediary, destinationDatum);
            return intermediary;
        }
        /// <summary>
        /// Turns geocentric X/Y/Z into (longitude, latitude, height). The start value uses the
        /// spheroid approximation atan2(z, p(1 − e²)). Each pass then refines latitude with the
        /// prime-vertical radius nu.
        /// </summary>
        private static Vector3D ToPolar(Vector3D cartesian, Datum datum)
        {
            double x = cartesian.X, y = cartesian.Y, z = cartesian.Z;
            double a = datum.ellipsoid.a, b = datum.ellipsoid.b;
            double eSq = (a * a - b * b) / (a * a);
            double p = System.Math.Sqrt((x * x) + (y * y));
            double phi = System.Math.Atan2(z, p * (1.0 - eSq));
            double phiP = 0.0;
            double nu = 0.0;
            // A tolerance of 1/a radians corresponds to about one metre of arc on the ellipsoid
            // surface.
            double maxDiff = 1.0 / a; // tolerance
            do
            {
                double sinPhi = System.Math.Sin(phi);
                nu = a / System.Math.Sqrt(1.0 - eSq * sinPhi * sinPhi);
                phiP = phi;
                phi = System.Math.Atan2(z + (eSq * nu * sinPhi), p);
            } while (System.Math.Abs(phi - phiP) > maxDiff);

            double lam = System.Math.Atan2(y, x);
            // The height is measured above this datum's ellipsoid, not above the ellipsoid of the
            // input point.
            double h = p / System.Math.Cos(phi) - nu;

            return new Vector3D(
                RadiansToDegrees(lam),
                RadiansToDegrees(phi),
                h
            );
        }
        /// <summary>
        /// Uses the small-angle seven-parameter form. Negating every parameter gives the reverse
        /// shift to first order.
        /// </summary>
        private static Vector3D HelmertTransform(Vector3D cartesian, Datum datum, bool inverse)
        {
            double x = cartesian.X, y = cartesian.Y, z = cartesian.Z;
            int multiplier = inverse ? -1 : 1;

            double tx = multiplier * datum.tx; // datum dependent translation param in metres
            double ty = multiplier * datum.ty; // datum dependent translation param in metres
            double tz = multiplier * datum.tz; // datum dependent translation param in metres
            double rx = multiplier * DegreesToRadians(datum.rx / 3600.0); // convert from (arcsec -> deg -> rads)
            double ry = multiplier * DegreesToRadians(datum.ry / 3600.0); // convert from (arcsec -> deg -> rads)
            double rz = multiplier * DegreesToRadians(datum.rz / 3600.0); // convert from (arcsec -> deg -> rads)

            // For OSGB36, s = 20.4894 ppm gives s1 = 1.0000204894 forwards and 0.9999795106
            // inverse.
            double s1 = multiplier * datum.s / 1000000.0 + 1; // parts per million + 1

            double xN = tx + x * s1 - y * rz + z * ry;
            double yN = ty + x * rz + y * s1 - z * rx;
            double zN = tz - x * ry + y * rx + z * s1;

            return new Vector3D(xN, yN, zN);
        }

        /// <summary>
        /// Converts longitude/latitude in degrees plus ellipsoidal height into geocentric X/Y/Z in
        /// metres on the datum's ellipsoid.
        /// </summary>
        private static Vector3D ToCartesian(Vector3D source, Datum sourceDatum)
        {
            double lat = DegreesToRadians(source.Y);
            double lon = DegreesToRadians(source.X);
            double h = source.Z;
            double a = sourceDatum.ellipsoid.a, b = sourceDatum.ellipsoid.b;
            double sinPhi = System.Math.Sin(lat), cosPhi = System.Math.Cos(lat);
            double sinLam = System.Math.Sin(lon), cosLam = System.Math.Cos(lon);
            double eSq = (a * a - b * b) / (a * a);
            double nu = a / System.Math.Sqrt(1.0 - eSq * sinPhi * sinPhi);

            double x = (nu + h) * cosPhi * cosLam;
            double y = (nu + h) * cosPhi * sinLam;
            // Z uses (1 − e²)·nu rather than nu because the ellipsoid is flattened toward the
            // poles.
            double z = ((1 - eSq) * nu + h) * sinPhi;
            return new Vector3D(x, y, z);
        }

        #endregion
        public static double DegreesToRadians(double degrees)
        {
            return degrees * System.Math.PI / 180.0;
        }
        public static double RadiansToDegrees(double radians)
        {
            return radians * 180.0 / System.Math.PI;
        }

        // Added just to make this interface similar to others
        public static Vector3D Wgs84ToOsgb36Projected(Vector3D position)
        {
            // The height is zeroed before the datum shift, and the caller's Z is then put back
            // onto the projected result.
            if (IgnoreProjectionZ)
            {
                var osgb36 = Wgs84ToOsgb36(new Vector3D(position.X, position.Y, 0));

                return Project(new Vector3D(osgb36.X, osgb36.Y, position.Z), Datum.OSGB36);
            }

            var osgb36LatLong = Wgs84ToOsgb36(position);

            return Project(osgb36LatLong, Datum.OSGB36);
        }

        public static Vector3D Osgb36ProjectedToWgs84(Vector3D position)
        {
            if (IgnoreProjectionZ)
            {
                // The datum shift runs at zero height, and the original Z replaces whatever height
                // the shift produced.
                var unprojected = Unproject(new Vector3D(position.X, position.Y, 0), Datum.OSGB36);

                var output = Osgb36ToWgs84(unprojected);
                return new Vector3D(output.X, output.Y, position.Z);
            }

            var unproj = Unproject(position, Datum.OSGB36);
            return Osgb36ToWgs84(unproj);
        }
    }
}
