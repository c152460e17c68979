/*
 * Vertical placement options, numbered from one: top, bottom, center.
 */
namespace Lormemex.Cogs
{
    public enum VerticalAlignment : int
    {
        Top = 1,
        Bottom = 2,
        Center = 3,
    }
}
