/*
 * Checks ServiceStore's storage keyed by type, using Set, Get, TryGet and Remove on one interface
 * key, and that disposing the store disposes what it holds.
 */
using System;
using Xunit;

namespace Lormemex.Cogs.Tests
{
    public class ServiceStoreTests
    {
        private interface IGreeter { }

        private sealed class Greeter : IGreeter, IDisposable
        {
            public bool Disposed;
            public void Dispose() => Disposed = true;
        }

        [Fact]
        public void ServicesAreStoredByTypeOnceAndDisposedWithTheStore()
        {
            var store = new ServiceStore();
            var greeter = new Greeter();

            Assert.Same(greeter, store.Set<IGreeter>(greeter));
            // A second Set for a type already held returns null and keeps the first service.
            Assert.Null(store.Set<IGreeter>(new Greeter()));
            Assert.Same(greeter, store.Get<IGreeter>());
            Assert.True(store.Remove<IGreeter>());
            Assert.Null(store.TryGet<IGreeter>());
            // Get throws for a missing type, whereas TryGet returns null.
            Assert.Throws<ArgumentException>(() => store.Get<IGreeter>());
            Assert.Throws<ArgumentNullException>(() => store.Set<IGreeter>(null));

            store.Set<IGreeter>(greeter);
            // Dispose must dispose the stored service and empty the store.
            store.Dispose();
            Assert.True(greeter.Disposed);
            Assert.Null(store.TryGet<IGreeter>());
        }
    }
}
