/*
 * Names the two hemispheres, north and south, as enum values.
 */
namespace Lormemex.Cogs.Projection
{
    public enum HemisphereType
    {
        North,
        South
    }
}
