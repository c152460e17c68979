/*
 * A named, non-generic ICollection that raises added, updated and removed events, each with its
 * own event-args type.
 */
using System.Collections;
using System.Collections.Generic;
namespace Lormemex.Cogs
{
    public interface IEntityCollection : ICollection
    {
        event System.EventHandler<EntityAddedEventArgs> EntityAdded;
        event System.EventHandler<EntityCollectionUpdatedEventArgs> EntityUpdated;
        event System.EventHandler<EntityRemovedEventArgs> EntityRemoved;

        string Name { get; }
    }
}
