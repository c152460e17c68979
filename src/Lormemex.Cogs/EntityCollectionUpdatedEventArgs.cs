/*
 * Pairs an entity in a collection with the property-change arguments it raised, so collection
 * listeners learn which entity changed and which property.
 */
using System;
using System.ComponentModel;

namespace Lormemex.Cogs
{
	public class EntityCollectionUpdatedEventArgs : EventArgs
	{
        public EntityCollectionUpdatedEventArgs(Entity entity, PropertyChangedEventArgs e)
        {
            RaisingEntity = entity;
            RaisingEntityEventArgs = e;
        }


        public Entity RaisingEntity { get; private set; }
        public PropertyChangedEventArgs RaisingEntityEventArgs { get; private set; }
    }
}
