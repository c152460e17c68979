/*
 * Bit flags that enable rendering and picking for a camera; they combine with bitwise OR.
 */
using System;
namespace Lormemex.Cogs
{
    [Flags]
    public enum CameraFlags
    {
        None = 0,

        EnableRender = 0x1 << 0,

        EnablePicking = 0x1 << 1,
    }
}
