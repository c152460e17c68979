/*
 * Two bitwise-combinable flag enums, each holding None as zero and one single-bit option.
 */
using System;

namespace Lormemex.Cogs
{
    [Flags]
    public enum PickingFlags : int
    {
        None = 0,
        /// Return the first hit only.
        ReturnFirstHit = 0x1 << 0,
    }

    [Flags]
    public enum ScriptFlags : int
    {
        None = 0,
        RunOnce = 0x1 << 0,
    }
}
