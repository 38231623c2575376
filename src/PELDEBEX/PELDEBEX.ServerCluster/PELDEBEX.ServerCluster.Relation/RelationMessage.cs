using System;
using System.Collections.Generic;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.ServerCluster.Relation
{
	public enum RelationMessageType
	{
		Forward
	}

	/// <summary>
	/// What a relation message tells: the entity, the items related to it and the user who sent it.
	/// </summary>
	public class RelationMessage
	{
		public RelationMessage(RelationMessageType type, Entity entity, ItemType itemType, IList<Guid> itemIds, Guid fromUserId)
		{
			Type = type;
			Entity = entity;
			ItemType = itemType;
			ItemIds = itemIds;
			FromUserId = fromUserId;
		}

		public RelationMessageType Type { get; }

		public Entity Entity { get; }

		public ItemType ItemType { get; }

		public IList<Guid> ItemIds { get; }

		public Guid FromUserId { get; }
	}
}
