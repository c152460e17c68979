using System;
using System.ComponentModel;
using Lormemex.Cogs.Interop;
using Lormemex.Cogs.Math;

namespace Lormemex.Cogs
{
    /// <summary>
    /// Component represents an abstract piece of functionality that can be attached to an entity.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Component
    {
        #region Constructors
        /// <summary>
        /// Created detached. ComponentCollection sets Container and Runtime when the component is
        /// added to an entity.
        /// </summary>
        public Component()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// The entity that this Component is attached to
        /// </summary>
        [Browsable(false)]
        public Entity Container
        {
            get { return container; }
            // Only this assembly attaches or detaches. Removal from a ComponentCollection clears
            // Container but leaves Runtime.
            internal set { container = value; }
        }

        [Browsable(false)]
        public Runtime.GenericRuntime Runtime
        {
            get { return runtime; }
            
            internal set { runtime = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Send a message to this component.
        /// </summary>
        /// <param name="message">Message to send</param>
        public void SendMessage(string message)
        {
            // Needs both runtime and container set, since both are dereferenced here.
            ComponentFunctions.SendMessage(runtime.Context, container.InternalId, message, IntPtr.Zero);
        }

        /// <summary>
        /// Send a message with argument to this component.
        /// </summary>
        /// <param name="message">Message to send</param>
        /// <param name="arg">Message argument.</param>
        public void SendMessage(string message, IntPtr arg)
        {
            // The pointer is passed through unchanged.
            ComponentFunctions.SendMessage(runtime.Context, container.InternalId, message, arg);
        }

        /// <summary>
        /// Gets the id of this component.
        /// </summary>
        public virtual int GetComponentId() { return -1; }

        /// <summary>
        /// Gets the id of this extension.
        /// </summary>
        public virtual int GetExtensionId() { return -1; }
        #endregion

        #region Protected members
        /// <summary>
        /// These fields back Container and Runtime. Subclasses pass them directly in their field
        /// accessors.
        /// </summary>
        protected Entity container;
        protected Runtime.GenericRuntime runtime;
        #endregion
    }
}
