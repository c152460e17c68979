/*
 * Carries the entity that was just added to an entity collection.
 */
using System;


namespace Lormemex.Cogs
{
	public class EntityAddedEventArgs : EventArgs
	{
		public EntityAddedEventArgs(Entity entity)
		{
			this.Entity = entity;
		}

		public Entity Entity { get; private set; }
	}
}
