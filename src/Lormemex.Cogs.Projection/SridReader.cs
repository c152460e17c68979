using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Lormemex.Cogs.Projection
{
    /// <summary>
    /// Reads well-known text (WKT) of spatial reference systems by EPSG code from the
    /// data file "srid.csv" beside the assembly, one "code;WKT" line per system
    /// </summary>
    public class SridReader
    {
        /// <summary>
        /// Resolved beside the assembly file, not in the working directory.
        /// </summary>
        public const string FileName = "srid.csv";

        private readonly Dictionary<int, string> wktById = new Dictionary<int, string>();

        public SridReader()
        {
            // The file is read once per instance. ProjectionSystem keeps one static instance, so a
            // missing file fails its type initialization.
            string path = Path.Combine(Path.GetDirectoryName(typeof(SridReader).Assembly.Location), FileName);
            foreach (string line in File.ReadLines(path))
            {
                int split = line.IndexOf(';');
                // Lines with no ';', a leading ';' or a non-integer code are skipped. A repeated
                // code overwrites the earlier entry.
                if (split > 0 && int.TryParse(line.Substring(0, split), NumberStyles.Integer, CultureInfo.InvariantCulture, out int id))
                {
                    // Everything after the first ';' is kept, so the WKT may contain semicolons.
                    wktById[id] = line.Substring(split + 1);
                }
            }
        }

        /// <summary>
        /// Get the WKT of a spatial reference system
        /// </summary>
        /// <param name="id">EPSG code</param>
        /// <returns>WKT string</returns>
        public string GetWktByID(int id)
        {
            if (!wktById.TryGetValue(id, out string wkt))
            {
                throw new ArgumentException("Unknown spatial reference system: EPSG:" + id, nameof(id));
            }
            return wkt;
        }
    }
}
