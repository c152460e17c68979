/*
 * Forwards log messages from native code to the managed logger named Cogs.Core. Both callbacks
 * receive ANSI string pointers and a numeric category, build "source - message", and route it to
 * the log level that matches the category. The file variant also passes on the source file and
 * line number.
 */
using Lormemex.Cogs.Logging;
using System;
using System.Runtime.InteropServices;

namespace Lormemex.Cogs
{
  internal class Logger
  {
    static ILog nativeLog = LogManager.GetLogger("Cogs.Core");

    internal static void LoggerCallback(IntPtr message, IntPtr source, int category)
    {
      // PtrToStringAnsi returns null for a zero pointer, and concatenation treats null as empty,
      // so a missing source yields " - message".
      var messageStr = Marshal.PtrToStringAnsi(message);
      var sourceStr = Marshal.PtrToStringAnsi(source);

      // A category value outside the Category enum matches no case, and the message is dropped.
      switch((Category)category)
      {
        case Category.Trace: nativeLog.Trace(sourceStr + " - " + messageStr); break;
        case Category.Debug: nativeLog.Debug(sourceStr + " - " + messageStr); break;
        case Category.Info: nativeLog.Info(sourceStr + " - " + messageStr); break;
        case Category.Warning: nativeLog.Warning(sourceStr + " - " + messageStr); break;
        case Category.Error: nativeLog.Error(sourceStr + " - " + messageStr); break;
        case Category.Fatal: nativeLog.Fatal(sourceStr + " - " + messageStr); break;
      }
    }

    internal static void FileLoggerCallback(IntPtr file, Int32 line, IntPtr message, IntPtr source, int category)
    {
      var fileStr = Marshal.PtrToStringAnsi(file);
      var messageStr = Marshal.PtrToStringAnsi(message);
      var sourceStr = Marshal.PtrToStringAnsi(source);

      switch((Category)category)
      {
        case Category.Trace: nativeLog.Trace(fileStr, line, sourceStr + " - " + messageStr); break;
        case Category.Debug: nativeLog.Debug(fileStr, line, sourceStr + " - " + messageStr); break;
        case Category.Info: nativeLog.Info(fileStr, line, sourceStr + " - " + messageStr); break;
        case Category.Warning: nativeLog.Warning(fileStr, line, sourceStr + " - " + messageStr); break;
        case Category.Error: nativeLog.Error(fileStr, line, sourceStr + " - " + messageStr); break;
        case Category.Fatal: nativeLog.Fatal(fileStr, line, sourceStr + " - " + messageStr); break;
      }
    }
  }
}
