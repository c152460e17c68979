using System;
using Lormemex.Cogs.Interaction;
using Lormemex.Cogs.Runtime;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lormemex.Cogs.Tests
{
    /// <summary>
    /// The caller's part of a runtime, as a window toolkit would supply it, but synchronous: updates run at once.
    /// It counts the frames requested outside <see cref="GenericRuntime.DisableUpdateTrigger"/>.
    /// Disposing it destroys its context.
    /// </summary>
    internal sealed class TestRuntime : GenericRuntime, IDisposable
    {
        /// <summary>
        /// Callers are never asked to move onto another thread.
        /// </summary>
        public override bool InvokeRequired => false;

        public override INavigationMode NavigationMode { get; set; }

        public int FrameRequests { get; private set; }

        public override void TriggerUpdate()
        {
            if (!DisableUpdateTrigger)
            {
                FrameRequests++;
            }
        }

        /// <summary>
        /// Both run the update at once on the calling thread, so its effects are visible as soon as
        /// the call returns.
        /// </summary>
        public override void PerformUpdate(Action updateFunction) => updateFunction();

        public override void DeferUpdate(Action updateFunction) => updateFunction();

        public static TestRuntime Start()
        {
            var runtime = new TestRuntime();
            // Logging is set up before the context, so output from context creation is captured.
            runtime.InitializeNativeLogging();
            runtime.InitializeContext(IntPtr.Zero, 800, 600);
            return runtime;
        }

        public void Dispose()
        {
            // A runtime that was never initialized has no context to destroy.
            if (Context != IntPtr.Zero)
            {
                DestroyContext();
            }
        }
    }
}
