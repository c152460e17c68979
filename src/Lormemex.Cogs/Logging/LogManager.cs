/*
 * Creates lightweight named loggers that pass each message, with its source name and category, to
 * one static ILoggerFacade. Every logger reads the static facade at the moment it logs. Loggers
 * obtained before the facade is set start forwarding once it is set, and messages logged while it
 * is null are lost.
 */
using System;

namespace Lormemex.Cogs.Logging
{
    /// <summary>
    /// Hands out named loggers that forward to the central logging facade.
    /// </summary>
    public static class LogManager
    {
        /// <summary>
        /// Gets or sets the central logging facade that receives every log message. No facade: messages are dropped.
        /// </summary>
        public static ILoggerFacade LoggerFacade { get; set; }

        /// <summary>
        /// Gets a logger named after the given type.
        /// </summary>
        public static ILog GetLogger(Type type)
        {
            // Uses the type's namespace-qualified name as the source name.
            return GetLogger(type.FullName);
        }

        /// <summary>
        /// Gets a logger with the given name, used as source of its messages.
        /// </summary>
        public static ILog GetLogger(string name)
        {
            // Each call builds a new FacadeLog and nothing is cached, so two requests for one name
            // yield separate but equivalent loggers.
            return new FacadeLog(name);
        }

        /// <summary>
        /// Holds only the source name; the state that decides where messages go lives in the static
        /// LoggerFacade.
        /// </summary>
        private sealed class FacadeLog : ILog
        {
            private readonly string source;

            public FacadeLog(string source)
            {
                this.source = source;
            }

            private void Log(Category category, string message)
            {
                // The null-conditional call drops the message when no facade is set, instead of
                // throwing.
                LoggerFacade?.Log(message, source, category);
            }

            private void Log(Category category, string fileName, int lineNumber, string message)
            {
                // File name and line number are passed through unchanged; the facade receives them
                // through its separate overload.
                LoggerFacade?.Log(fileName, lineNumber, message, source, category);
            }

            public void Trace(string message) => Log(Category.Trace, message);
            public void Trace(string fileName, int lineNumber, string message) => Log(Category.Trace, fileName, lineNumber, message);
            /// <summary>
            /// The Format variants run string.Format before the facade check. Formatting therefore
            /// happens even with no facade set, and a malformed format string still throws
            /// FormatException.
            /// </summary>
            public void TraceFormat(string format, params object[] args) => Log(Category.Trace, string.Format(format, args));
            public void Debug(string message) => Log(Category.Debug, message);
            public void Debug(string fileName, int lineNumber, string message) => Log(Category.Debug, fileName, lineNumber, message);
            public void DebugFormat(string format, params object[] args) => Log(Category.Debug, string.Format(format, args));
            public void Info(string message) => Log(Category.Info, message);
            public void Info(string fileName, int lineNumber, string message) => Log(Category.Info, fileName, lineNumber, message);
            public void InfoFormat(string format, params object[] args) => Log(Category.Info, string.Format(format, args));
            public void Warning(string message) => Log(Category.Warning, message);
            public void Warning(string fileName, int lineNumber, string message) => Log(Category.Warning, fileName, lineNumber, message);
            public void WarningFormat(string format, params object[] args) => Log(Category.Warning, string.Format(format, args));
            public void Error(string message) => Log(Category.Error, message);
            public void Error(string fileName, int lineNumber, string message) => Log(Category.Error, fileName, lineNumber, message);
            public void ErrorFormat(string format, params object[] args) => Log(Category.Error, string.Format(format, args));
            public void Fatal(string message) => Log(Category.Fatal, message);
            public void Fatal(string fileName, int lineNumber, string message) => Log(Category.Fatal, fileName, lineNumber, message);
            public void FatalFormat(string format, params object[] args) => Log(Category.Fatal, string.Format(format, args));
        }
    }
}
