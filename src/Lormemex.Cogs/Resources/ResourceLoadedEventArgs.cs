using System;

namespace Lormemex.Cogs.Resources
{
    /// <summary>
    /// Data of the <see cref="IResources.ResourceLoaded"/> event.
    /// </summary>
    public class ResourceLoadedEventArgs : EventArgs
    {
        /// <summary>
        /// CogsResources raises this only for handles whose load succeeded.
        /// </summary>
        public ResourceLoadedEventArgs(ResourceHandle resource)
        {
            Resource = resource;
        }

        /// <summary>
        /// Gets the resource that has been loaded.
        /// </summary>
        public ResourceHandle Resource { get; private set; }
    }
}
