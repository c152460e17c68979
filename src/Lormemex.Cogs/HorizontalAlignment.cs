/*
 * Both enums use Left = 1 and Right = 2; justification's None takes 3, the value of alignment's
 * Center.
 */
namespace Lormemex.Cogs
{
    public enum HorizontalAlignment : int
    {
        Left = 1,
        Right = 2,
        Center = 3,
    }

    public enum HorizontalJustification : int
    {
        Left = 1,
        None = 3,
        Right = 2,
    }
}
