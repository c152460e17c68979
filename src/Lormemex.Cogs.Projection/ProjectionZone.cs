namespace Lormemex.Cogs.Projection
{
    /// <summary>
    /// Plain settable data; no property is checked against another.
    /// </summary>
    public class ProjectionZone
    {
        // ZoneType: 
        // - Fixed north
        // - Fixed south
        // - North / South dependent on latitude
        public string ZoneType { get; set; }
        // for example in code; "32"
        public string ZoneID { get; set; }
        public HemisphereType Hemisphere { get; set; }
    }
}
