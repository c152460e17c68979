/*
 * P/Invoke bindings to debugging entry points in the native core library; every call takes the
 * native context pointer and uses the cdecl convention with ANSI strings.
 */
using System;
using System.Runtime.InteropServices;

namespace Lormemex.Cogs.Interop
{
  internal class DebugFunctions
  {
    private const string DllName = "Cogs.Core.x64.Release.dll";

    /// <summary>
    /// UnmanagedType.I1 marshals the bool as a single byte instead of the default four-byte Win32
    /// BOOL.
    /// </summary>
    [DllImport(DllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "enableExecutionChecks")]
    public static extern void EnableExecutionChecks(IntPtr context, [MarshalAs(UnmanagedType.I1)] bool enabled);

    [DllImport(DllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "setMiniDumpPath")]
    public static extern void SetMiniDumpPath(IntPtr context, string name);

    [DllImport(DllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "setMiniDumpName")]
    public static extern void SetMiniDumpName(IntPtr context, string name);

    [DllImport(DllName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "triggerAccessViolation")]
    public static extern void TriggerAccessViolation(IntPtr context);
  }
}
