using System;

namespace Lormemex.Cogs.Runtime
{
    /// <summary>
    /// Data of the <see cref="GenericRuntime.Resized"/> event.
    /// </summary>
    public class ResizeEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the new width of the render area.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets the new height of the render area.
        /// </summary>
        public int Height { get; set; }
    }
}
