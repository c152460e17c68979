/*
 * Carries the entity that is being removed from an entity collection.
 */
using System;

namespace Lormemex.Cogs
{
	public class EntityRemovedEventArgs : EventArgs
	{
		public EntityRemovedEventArgs(Entity entity)
		{
			this.Entity = entity;
		}

		public Entity Entity { get; private set; }
	}
}
