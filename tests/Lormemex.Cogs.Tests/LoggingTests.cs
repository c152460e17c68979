/*
 * Checks that log lines arriving from native code through Logger's callbacks reach whatever facade
 * LogManager holds, with the native source folded into the message and the category kept. The test
 * swaps in RecordingFacade and calls both callbacks with unmanaged ANSI strings. It then restores
 * the earlier facade and frees the strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Lormemex.Cogs.Logging;
using Xunit;

namespace Lormemex.Cogs.Tests
{
    /// <summary>
    /// Collects what reaches the central logging facade.
    /// </summary>
    internal sealed class RecordingFacade : ILoggerFacade
    {
        public readonly List<(string File, int Line, string Message, string Source, Category Category)> Entries = new();

        /// <summary>
        /// The overload without a file stores null and 0 for file and line, so calls to both
        /// overloads fit one tuple list, kept in call order.
        /// </summary>
        public void Log(string message, string source, Category category) => Entries.Add((null, 0, message, source, category));

        public void Log(string fileName, int lineNumber, string message, string source, Category category) => Entries.Add((fileName, lineNumber, message, source, category));
    }

    public class LoggingTests
    {
        [Fact]
        public void NativeLogLinesReachTheFacadeWithTheirCategory()
        {
            var facade = new RecordingFacade();
            // The facade is a static shared by every test, so the earlier one is kept and put back
            // in finally even if a callback throws.
            var previous = LogManager.LoggerFacade;
            LogManager.LoggerFacade = facade;
            IntPtr message = Marshal.StringToHGlobalAnsi("texture missing");
            IntPtr source = Marshal.StringToHGlobalAnsi("Resources");
            IntPtr file = Marshal.StringToHGlobalAnsi("Texture.cpp");
            try
            {
                Logger.LoggerCallback(message, source, (int)Category.Warning);
                Logger.FileLoggerCallback(file, 42, message, source, (int)Category.Error);
            }
            finally
            {
                LogManager.LoggerFacade = previous;
                Marshal.FreeHGlobal(message);
                Marshal.FreeHGlobal(source);
                Marshal.FreeHGlobal(file);
            }

            // The expected message has the form "source - message", and the facade's source is
            // Cogs.Core for both calls.
            Assert.Equal((null, 0, "Resources - texture missing", "Cogs.Core", Category.Warning), facade.Entries[0]);
            Assert.Equal(("Texture.cpp", 42, "Resources - texture missing", "Cogs.Core", Category.Error), facade.Entries[1]);
        }
    }
}
