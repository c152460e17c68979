using System;

namespace Lormemex.Cogs
{
    [Flags]
    public enum PickingFlags : int
    {
        None = 0,
        /// Return the first hit only.
        ReturnFirstHit = 0x1 << 0,
        /// Pick only entities that are pickable and visible.
        PickOnlyVisible = 0x1 << 1,
    }

    [Flags]
    public enum ScriptFlags : int
    {
        None = 0,
        RunOnce = 0x1 << 0,
    }
}
