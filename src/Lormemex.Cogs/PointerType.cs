/*
 * Int enums numbering pointer kinds and mouse buttons from zero.
 */
namespace Lormemex.Cogs
{
    public enum PointerType : int
    {
        Mouse = 0,
        Touch,
        Pen,
    }

    public enum MouseButton : int
    {
        None = 0,
        Left,
        Middle,
        Right,
    }
}
