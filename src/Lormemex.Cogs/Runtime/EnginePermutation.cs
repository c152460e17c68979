using System;

namespace Lormemex.Cogs.Runtime
{
    /// <summary>
    /// A named engine permutation of a context, as loaded by <see cref="GenericRuntime.LoadPermutations"/>.
    /// </summary>
    public class EnginePermutation
    {
        /// <summary>
        /// The context and name are kept as given at creation.
        /// </summary>
        private readonly IntPtr context;

        private readonly string name;

        public EnginePermutation(IntPtr context, string name)
        {
            this.context = context;
            this.name = name;
        }
    }
}
