/*
 * Severity categories for ILoggerFacade.Log, listed from Trace to Fatal.
 */
namespace Lormemex.Cogs.Logging
{
    public enum Category
    {
        Trace,
        Debug,
        Info,
        Warning,
        Error,
        Fatal
    }
}
