using System.Collections.Generic;
using Lormemex.Cogs.Components;

namespace Lormemex.Cogs
{
    /// <summary>
    /// Encapsulates a list of child entities.
    /// </summary>
    public class ChildCollection : BindingListBase<Entity>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the ChildCollection class.
        /// </summary>
        /// <param name="container">Entity that this collection was associated with.</param>
        public ChildCollection(SceneComponent container)
        {
            // Container is only assigned here and by internal code; it can be reassigned within
            // the assembly.
            Container = container;
        }

        /// <summary>
        /// Entity that this collection was associated with.
        /// </summary>
        public SceneComponent Container { get; internal set;}
        #endregion

        #region Methods
        /// <summary>
        /// Adds the elements of the specified collection to the end of the ChildCollection.
        /// </summary>
        /// <param name="entities">The collection whose elements should be added to the end of the ChildCollection. The collection itself 
        /// cannot be null, but it can contain elements that are null.
        /// </param>
        public void AddRange(IEnumerable<Entity> entities)
        {
            // Each entity goes through Add one at a time, so every element raises its own list
            // change, and null elements are added as they are. A null sequence throws
            // NullReferenceException from foreach.
            foreach (Entity entity in entities)
                Add(entity);
        }
        #endregion
    }
}
