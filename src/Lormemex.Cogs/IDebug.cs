/*
 * Debug hooks: an execution-check switch, a mini-dump path and name, and an access-violation
 * trigger.
 */
namespace Lormemex.Cogs
{
    public interface IDebug
    {
        bool EnableExecutionChecks { get; set; }

        string MiniDumpPath { get; set; }

        string MiniDumpName { get; set; }

        void TriggerAccessViolation();
    }
}
