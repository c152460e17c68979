using System;
using Lormemex.Cogs.Math;
using System.Globalization;

namespace Lormemex.Cogs.Projection
{
    /// <summary>
    /// Utility classes for converting latitude and longitude values from decimal values
    /// to and from different geographic formats.
    /// </summary>
    public static class LatLongConverter
    {
        /// <summary>
        /// Converts latitude decimal value to DDMM.mN/S format.
        /// </summary>
        /// <param name="latitude">Latitude decimal value.</param>
        /// <returns>Latitude in DDMM.m NSEW geographic format.</returns>
        public static string LatitudeToDDMMpM(double latitude)
        {
            // determine N or S
            string direction = (latitude >= 0.0 ? "N" : "S");
            // work with absolute value from here, rounded to the last digit shown
            latitude = RoundToShownDigit(latitude, 600.0);
            // take the integer part of our decimal degree
            string degrees = ((int)latitude).ToString("00", CultureInfo.InvariantCulture);
            // take the remainder part and multiply by 60.0, then round to 1 decimal
            double minutes = System.Math.Round(MinutesInDegrees(latitude), 1);
            // turn into string
            string striMinutes = minutes.ToString("00.0", CultureInfo.InvariantCulture);
            // concat and return result
            return degrees + striMinutes + direction;
        }

        /// <summary>
        /// Converts longitude decimal value to DDDMM.mE/W format.
        /// </summary>
        /// <param name="longitude">Longitude decimal value.</param>
        /// <returns>Longitude in DDDMM.m NSEW geographic format.</returns>
        public static string LongitudeToDDMMpM(double longitude)
        {
            // determine E or W
            string direction = (longitude >= 0.0 ? "E" : "W");
            // work with absolute value from here, rounded to the last digit shown
            longitude = RoundToShownDigit(longitude, 600.0);
            // take the integer part of our decimal degree
            string degrees = ((int)longitude).ToString("000", CultureInfo.InvariantCulture);
            // take the remainder part and multiply by 60.0, then round to 1 decimal
            double minutes = System.Math.Round(MinutesInDegrees(longitude), 1);
            // turn into string
            string striMinutes = minutes.ToString("00.0", CultureInfo.InvariantCulture);
            // concat and return result
            return degrees + striMinutes + direction;
        }
        /// <summary>
        /// Converts latitude decimal value to DDMM.mmmmN/S format.
        /// </summary>
        /// <param name="latitude">Latitude decimal value.</param>
        /// <returns>Latitude in DDMM.mmmm NSEW geographic format.</returns>
        public static string LatitudeToDDMMpMMMM(double latitude)
        {
            // determine N or S
            string direction = (latitude >= 0.0 ? "N" : "S");
            // work with absolute value from here, rounded to the last digit shown
            latitude = RoundToShownDigit(latitude, 600000.0);
            // take the integer part of our decimal degree
            string degrees = ((int)latitude).ToString("00", CultureInfo.InvariantCulture);
            // take the remainder part and multiply by 60.0, then round to 4 decimals
            double minutes = System.Math.Round(MinutesInDegrees(latitude), 4);
            // turn into string
            string striMinutes = minutes.ToString("00.0000", CultureInfo.InvariantCulture);
            // concat and return result
            return degrees + striMinutes + direction;
        }

        /// <summary>
        /// Converts longitude decimal value to DDDMM.mmmmE/W format.
        /// </summary>
        /// <param name="longitude">Longitude decimal value.</param>
        /// <returns>Longitude in DDDMM.mmmm NSEW geographic format.</returns>
        public static string LongitudeToDDMMpMMMM(double longitude)
        {
            // determine E or W
            string direction = (longitude >= 0.0 ? "E" : "W");
            // work with absolute value from here, rounded to the last digit shown
            longitude = RoundToShownDigit(longitude, 600000.0);
            // take the integer part of our decimal degree
            string degrees = ((int)longitude).ToString("000", CultureInfo.InvariantCulture);
            // take the remainder part and multiply by 60.0, then round to 4 decimals
            double minutes = System.Math.Round(MinutesInDegrees(longitude), 4);
            // turn into string
            string striMinutes = minutes.ToString("00.0000", CultureInfo.InvariantCulture);
            // concat and return result
            return degrees + striMinutes + direction;
        }

        /// <summary>
        /// Converts latitude decimal value to DDMMSS.ssssN/S format.
        /// </summary>
        /// <param name="latitude">Latitude decimal value.</param>
        /// <returns>Latitude in DDMMSS.ssss NSEW geographic format.</returns>
        public static string LatitudeToDDMMSSpSSSS(double latitude)
        {
            // determine N or S
            string direction = (latitude >= 0.0 ? "N" : "S");
            // work with absolute value from here, rounded to the last digit shown
            latitude = RoundToShownDigit(latitude, 36000000.0);
            // take the integer part of our decimal degree
            string striDegrees = ((int)latitude).ToString("00", CultureInfo.InvariantCulture);
            // minutes
            double minutes = MinutesInDegrees(latitude);
            // Seconds, round to 4 decimals
            double seconds = System.Math.Round(SecondsInDegrees(latitude), 4);
            // cast to int and convert to string
            string striMinutes = ((int)minutes).ToString("00", CultureInfo.InvariantCulture);
            // convert seconds to string
            string striSeconds = seconds.ToString("00.0000", CultureInfo.InvariantCulture);
            // concat and return result
            return striDegrees + striMinutes + striSeconds + direction;
        }

        /// <summary>
        /// Converts longitude decimal value to DDDMMSS.ssssE/W format.
        /// </summary>
        /// <param name="longitude">Longitude decimal value.</param>
        /// <returns>Longitude in DDDMMSS.ssss NSEW geographic format.</returns>
        public static string LongitudeToDDMMSSpSSSS(double longitude)
        {
            // determine E or W
            string direction = (longitude >= 0.0 ? "E" : "W");
            // work with absolute value from here, rounded to the last digit shown
            longitude = RoundToShownDigit(longitude, 36000000.0);
            // take the integer part of our decimal degree
            string striDegrees = ((int)longitude).ToString("000", CultureInfo.InvariantCulture);
            // minutes
            double minutes = MinutesInDegrees(longitude);
            // Seconds, round to 4 decimals
            double seconds = System.Math.Round(SecondsInDegrees(longitude), 4);
            // cast to int and convert to string
            string striMinutes = ((int)minutes).ToString("00", CultureInfo.InvariantCulture);
            // convert seconds to string
            string striSeconds = seconds.ToString("00.0000", CultureInfo.InvariantCulture);
            // concat and return result
            return striDegrees + striMinutes + striSeconds + direction;
        }

        /// <summary>
        /// Converts latitude decimal value to DDdMM.mmmf°N/S format.
        /// </summary>
        /// <param name="latitude">Latitude decimal value.</param>
        /// <returns>Latitude in DDdMM.mmmf°NSEW geographic format.</returns>
        public static string LatitudeToDDdMMpMMMf(double latitude)
        {
            // determine N or S
            string direction = (latitude >= 0.0 ? "N" : "S");
            // work with absolute value from here, rounded to the last digit shown
            latitude = RoundToShownDigit(latitude, 60000.0);
            // take the integer part of our decimal degree
            string striDegrees = ((int)latitude).ToString("00", CultureInfo.InvariantCulture);
            // take the remainder part and multiply by 60.0, then round to 3 decimals
            double minutes = System.Math.Round(MinutesInDegrees(latitude), 3);
            // turn into string
            string striMinutes = minutes.ToString("00.000", CultureInfo.InvariantCulture);
            // concat and return result
            return striDegrees + "°" + striMinutes + "'" + direction;
        }


        /// <summary>
        /// Converts longitude decimal value to DDdMM.mmmf°W/E format.
        /// </summary>
        /// <param name="longitude">Longitude decimal value.</param>
        /// <returns>Longitude in DDdMM.mmmf°NSEW geographic format.</returns>
        public static string LongitudeToDDdMMpMMMf(double longitude)
        {
            // determine E or W
            string direction = (longitude >= 0.0 ? "E" : "W");
            // work with absolute value from here, rounded to the last digit shown
            longitude = RoundToShownDigit(longitude, 60000.0);
            // take the integer part of our decimal degree
            string striDegrees = ((int)longitude).ToString("000", CultureInfo.InvariantCulture);
            // take the remainder part and multiply by 60.0, then round to 3 decimals
            double minutes = System.Math.Round(MinutesInDegrees(longitude), 3);
            // turn into string
            string striMinutes = minutes.ToString("00.000", CultureInfo.InvariantCulture);
            // concat and return result
            return striDegrees + "°" + striMinutes + "'" + direction;
        }

        /// <summary>
        /// Converts latitude decimal value to DDdMM'f"SS.s°N/S format.
        /// </summary>
        /// <param name="latitude">Latitude decimal value.</param>
        /// <returns>Latitude in DDdMM'f"SS.s°NSEW geographic format.</returns>
        public static string LatitudeToDDdMMfSSpSi(double latitude)
        {
            // determine N or S
            string direction = (latitude >= 0.0 ? "N" : "S");
            // work with absolute value from here, rounded to the last digit shown
            latitude = RoundToShownDigit(latitude, 36000.0);
            // take the integer part of our decimal degree
            string striDegrees = ((int)latitude).ToString("00", CultureInfo.InvariantCulture);
            // minute part
            double minutes = MinutesInDegrees(latitude);
            // seconds part, round to 1 decimal
            double seconds = System.Math.Round(SecondsInDegrees(latitude), 1);
            // cast to integer part and convert to string
            string striMinutes = ((int)minutes).ToString("00", CultureInfo.InvariantCulture);
            // turn into string
            string striSeconds = seconds.ToString("00.0", CultureInfo.InvariantCulture);
            // concat and return result
            return striDegrees + "°" + striMinutes + "'" + striSeconds + "\"" + direction;
        }

        /// <summary>
        /// Converts longitude decimal value to DDdMM'f"SS.s°N/S format.
        /// </summary>
        /// <param name="longitude">Longitude decimal value.</param>
        /// <returns>Longitude in DDdMM'f"SS.s°NSEW geographic format.</returns>
        public static string LongitudeToDDdMMfSSpSi(double longitude)
        {
            // determine E or W
            string direction = (longitude >= 0.0 ? "E" : "W");
            // work with absolute value from here, rounded to the last digit shown
            longitude = RoundToShownDigit(longitude, 36000.0);
            // take the integer part of our decimal degree
            string striDegrees = ((int)longitude).ToString("000", CultureInfo.InvariantCulture);
            // minute part
            double minutes = MinutesInDegrees(longitude);
            // seconds part, round to 1 decimal
            double seconds = System.Math.Round(SecondsInDegrees(longitude), 1);
            // cast to integer part and convert to string
            string striMinutes = ((int)minutes).ToString("00", CultureInfo.InvariantCulture);
            // turn into string
            string striSeconds = seconds.ToString("00.0", CultureInfo.InvariantCulture);
            // concat and return result
            return striDegrees + "°" + striMinutes + "'" + striSeconds + "\"" + direction;
        }


        /// <summary>
        /// Converts latitude decimal value to decimal GPS format.
        /// </summary>
        /// <param name="latitude">Latitude decimal value.</param>
        /// <returns>Latitude in GPS decimal format.</returns>
        public static string LatitudeToGPS(double latitude)
        {
            // The sign is read before rounding, so a value that rounds to zero keeps its
            // hemisphere: -0.0000001 gives 0° 0' .000" S. Negative zero compares equal to 0.0 and
            // gets " N". The letter follows a space, unlike the compact formats.
            string direction = (latitude >= 0.0 ? " N" : " S");
            return SplitDegrees(latitude) + direction;
        }

        /// <summary>
        /// Converts longitude decimal value to decimal GPS format.
        /// </summary>
        /// <param name="longitude">Longitude decimal value.</param>
        /// <returns>Longitude in GPS decimal format.</returns>
        public static string LongitudeToGPS(double longitude)
        {
            // Same rules as latitude: sign read before rounding and -0.0 gives " E". There is no
            // range check, so 190 formats as 190° 0' .000" E.
            string direction = (longitude >= 0.0 ? " E" : " W");
            return SplitDegrees(longitude) + direction;
        }

        /// <summary>
        /// Shared by both GPS formats and always works on the absolute value. Degrees and minutes
        /// are not zero padded, so 51.5 gives 51° 30' .000".
        /// </summary>
        private static string SplitDegrees(double angle)
        {
            // 3600000 units per degree is one unit per 0.001 second, the precision printed below.
            angle = RoundToShownDigit(angle, 3600000.0);
            // Floor equals truncation here because the rounded angle is never negative.
            int deg = (int)System.Math.Floor(angle);
            // Seconds within the degree, from 0 to under 3600.
            double tAngle = (angle - deg) * 3600;
            int minutes = (int)System.Math.Floor(tAngle / 60.0);
            // The quarter unit added by RoundToShownDigit is 0.00025 s, under the 0.0005 s that
            // would change this rounding. Seconds therefore print the rounded value and never
            // reach 60.000.
            double seconds = System.Math.Round(tAngle % 60.0, 3);
            // The ".000" format has no required integer digit, so seconds below one print without
            // a leading zero: 0.25 shows as ".250" and zero as ".000".
            return deg.ToString() + "° " + minutes.ToString() + "' " + seconds.ToString(".000", CultureInfo.InvariantCulture) + "\"";
        }

        // Return the absolute value of a decimal degree value rounded to whole units of the last digit shown
        // (unitsPerDegree), a quarter unit up, so that no part rounds up to 60 and no whole part is cut short
        private static double RoundToShownDigit(double angle, double unitsPerDegree)
        {
            // Example with 600 units (tenths of a minute): 51.99999 × 600 = 31199.994 rounds to
            // 31200. Adding 0.25 gives 52.0004167°, so the whole part is 52 and the minutes 0.025
            // round to 0.0. Without rounding first, the whole part would be 51 and the minutes
            // 59.9994 would print as 60.0. The quarter unit keeps truncation off values that
            // floating-point error could leave just under a whole number. It is under half the
            // last shown digit, so the caller's final Round drops it. Each caller's unitsPerDegree
            // must match the decimals it rounds to afterwards: 600, 60000 and 600000 for 1, 3 and
            // 4 decimals of minutes; 36000, 3600000 and 36000000 for 1, 3 and 4 decimals of
            // seconds.
            return (System.Math.Round(System.Math.Abs(angle) * unitsPerDegree, MidpointRounding.AwayFromZero) + 0.25) / unitsPerDegree;
        }

        // Return the minutes part (drop degrees) of a decimal degree value
        private static double MinutesInDegrees(double angle)
        {
            // Expects a non-negative angle, which every caller provides by passing
            // RoundToShownDigit output. A negative angle would give negative minutes.
            return (angle - System.Math.Truncate(angle)) * 60.0;
        }

        // Return the seconds part (drop degrees and minutes) of a decimal degree value
        private static double SecondsInDegrees(double angle)
        {
            // Whole minutes are removed here with Truncate, while callers take them from
            // MinutesInDegrees with an int cast. Both must start from the same rounded angle to
            // agree.
            double minutes = MinutesInDegrees(angle);
            return (minutes - System.Math.Truncate(minutes)) * 60.0;
        }
    }
}
