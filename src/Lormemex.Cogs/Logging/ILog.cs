namespace Lormemex.Cogs.Logging
{
    /// <summary>
    /// Contract for different logging services.
    /// </summary>
    public interface ILog
    {
        /// <summary>
        /// Trace a message.
        /// </summary>
        /// <param name="message">Message to be traced.</param>
        void Trace(string message);

        /// <summary>
        /// Trace a message, including file information.
        /// </summary>
        /// <param name="fileName">Name of file that traced the message.</param>
        /// <param name="lineNumber">Line number in file from which the trace originated.</param>
        /// <param name="message">Message to be traced.</param>
        void Trace(string fileName, int lineNumber, string message);

        /// <summary>
        /// Trace a message with format.
        /// </summary>
        /// <param name="format">Format string this message is in.</param>
        /// <param name="args">Different parameters for the format string.</param>
        void TraceFormat(string format, params object[] args);

        /// <summary>
        /// Debug a message.
        /// </summary>
        /// <param name="message">Message to be debugged.</param>
        void Debug(string message);

        /// <summary>
        /// Debug a message, including file information.
        /// </summary>
        /// <param name="fileName">Name of file that created the debug message</param>
        /// <param name="lineNumber">Line number in file from which the debug is initiated.</param>
        /// <param name="message">Message to be debugged.</param>
        void Debug(string fileName, int lineNumber, string message);

        /// <summary>
        /// Debug a message with format.
        /// </summary>
        /// <param name="format">Format string this message is in.</param>
        /// <param name="args">Different parameters for the format string.</param>
        void DebugFormat(string format, params object[] args);

        /// <summary>
        /// Info a message.
        /// </summary>
        /// <param name="message">Message to be info'ed</param>
        void Info(string message);

        /// <summary>
        /// Info a message, including file information.
        /// </summary>
        /// <param name="fileName">Name of file that created the info message.</param>
        /// <param name="lineNumber">Line number in file from which the info is initiated.</param>
        /// <param name="message">Message to be info'ed.</param>
        void Info(string fileName, int lineNumber, string message);

        /// <summary>
        /// Info a message with format.
        /// </summary>
        /// <param name="format">Format string this message is in.</param>
        /// <param name="args">Different parameters for the format string.</param>
        void InfoFormat(string format, params object[] args);

        /// <summary>
        /// Warn a message.
        /// </summary>
        /// <param name="message">Message to be warned about.</param>
        void Warning(string message);

        /// <summary>
        /// Warn a message, including file information.
        /// </summary>
        /// <param name="fileName">Name of file that issued the warning.</param>
        /// <param name="lineNumber">Line number in file from which the warning is initiated.</param>
        /// <param name="message">Message to be warned about.</param>
        void Warning(string fileName, int lineNumber, string message);

        /// <summary>
        /// Warn a message with format.
        /// </summary>
        /// <param name="format">Format string this message is in.</param>
        /// <param name="args">Different parameters for the format string.</param>
        void WarningFormat(string format, params object[] args);

        /// <summary>
        /// Error a message.
        /// </summary>
        /// <param name="message">Message to be errored.</param>
        void Error(string message);

        /// <summary>
        /// Error a message, including file information.
        /// </summary>
        /// <param name="fileName">Name of file from which error originates.</param>
        /// <param name="lineNumber">Line number in file from which the error is initiated.</param>
        /// <param name="message">Message to be errored.</param>
        void Error(string fileName, int lineNumber, string message);

        /// <summary>
        /// Error a message with format.
        /// </summary>
        /// <param name="format">Format string this message is in.</param>
        /// <param name="args">Different parameters for the format string.</param>
        void ErrorFormat(string format, params object[] args);

        /// <summary>
        /// Fatals a message.
        /// </summary>
        /// <param name="message">Message to be fatal'ed</param>
        void Fatal(string message);

        /// <summary>
        /// Fatals a message, including file information.
        /// </summary>
        /// <param name="fileName">Name of file from which the fatal originates.</param>
        /// <param name="lineNumber">Line number in file from which the fatal is initiated.</param>
        /// <param name="message">Message to be fatal'ed.</param>
        void Fatal(string fileName, int lineNumber, string message);

        /// <summary>
        /// Fatals a message, with format.
        /// </summary>
        /// <param name="format">Format to be used for the message.</param>
        /// <param name="args">Different parameters for the format string.</param>
        void FatalFormat(string format, params object[] args);
    }
}
