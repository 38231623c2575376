/*
 * Names one entity by its type and Id; the empty constructor leaves Id as Guid.Empty.
 */
using System;

namespace PELDEBEX.ServerCluster.Object
{
	public class Entity
	{
		public Entity()
		{
		}

		public Entity(EntityType entityType, Guid id)
		{
			EntityType = entityType;
			Id = id;
		}

		public EntityType EntityType { get; set; }

		public Guid Id { get; set; }
	}
}
