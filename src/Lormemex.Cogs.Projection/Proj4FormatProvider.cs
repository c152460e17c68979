using System;

namespace Lormemex.Cogs.Projection
{
    /// <summary>
    /// Convert spatial reference system identifier to PROJ4 format
    /// </summary>
    public static class Proj4FormatProvider
    {
        /// <summary>
        /// Convert spatial reference system identifier to PROJ4 format
        /// </summary>
        /// <param name="srs">Spatial reference system</param>
        /// <returns>PROJ4 format string</returns>
        public static string GetFormat(string srs)
        {
            if (srs == "EPSG:4326")
            {
                return "+proj=longlat +ellps=WGS84 +datum=WGS84 +no_defs";
            }
            else if (srs.StartsWith("EPSG:326"))
            {
                // Takes the text after the "EPSG:326" prefix as the zone, so "EPSG:32632" gives
                // zone "32". Only this prefix is matched.
                string zone = srs.Substring(8);
                return "+proj=utm +zone=" + zone + " +ellps=WGS84 +datum=WGS84 +units=m +no_defs";
            }

            // Any other SRS ends up here; a null srs fails earlier, at StartsWith.
            throw new NotImplementedException("PROJ4 format for SRS: '" + srs + "' not implemented");
        }
    }
}
