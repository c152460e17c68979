namespace Lormemex.Cogs.Logging
{
    /// <summary>
    /// Central logging facade.
    /// </summary>
    public interface ILoggerFacade
    {
        /// <summary>
        /// Log message.
        /// </summary>
        /// <param name="message">Message to be logged.</param>
        /// <param name="source">Source of the log message.</param>
        /// <param name="category">Category of the log message.</param>
        void Log(string message, string source, Category category);

        /// <summary>
        /// Log message with file information.
        /// </summary>
        /// <param name="fileName">Name of file in which log command originates.</param>
        /// <param name="lineNumber">Line number in file from which the log is initiated.</param>
        /// <param name="message">Message to be logged.</param>
        /// <param name="source">Source of the log message.</param>
        /// <param name="category">Category of the log message.</param>
        void Log(string fileName, int lineNumber, string message, string source, Category category);
    }
}
