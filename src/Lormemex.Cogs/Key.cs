/*
 * Key codes for keyboard input: letters, digits, arrows, modifiers in generic and left/right
 * forms, editing and navigation keys, and F1 to F12. Values are implicit, starting at A = 0, so
 * inserting a member shifts every later value.
 */
namespace Lormemex.Cogs
{
    public enum Key
    {
        A,
        B,
        C,
        D,
        E,
        F,
        G,
        H,
        I,
        J,
        K,
        L,
        M,
        N,
        O,
        P,
        Q,
        R,
        S,
        T,
        U,
        V,
        W,
        X,
        Y,
        Z,

        Zero,
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine,

        Left,
        Right,
        Up,
        Down,

        Shift,
        LeftShift,
        RightShift,

        Control,
        LeftControl,
        RightControl,

        Alt,
        LeftAlt,
        RightAlt,

        CapsLock,

        Tab,

        Escape,
        Enter,
        Space,

        Insert,
        Delete,
        Backspace,

        Home,
        End,

        PageUp,
        PageDown,

        F1,
        F2,
        F3,
        F4,
        F5,
        F6,
        F7,
        F8,
        F9,
        F10,
        F11,
        F12,

        /// <summary>
        /// None is -1, outside the implicit range from 0 (A) to 72 (F12).
        /// </summary>
        None = -1
    }
}
