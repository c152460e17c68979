/*
 * Bit flags for entity searches. Default has its own bit, so no member equals zero.
 */
using System;
namespace Lormemex.Cogs
{
    [Flags]
    public enum EntityFind
    {
        Default = 0x1 << 0,
        PartialNameMatch = 0x1 << 1,
        NonRecursive = 0x1 << 2
    }
}
