using System;
using PELDEBEX.ServerCluster.Data;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.ServerCluster.Relation
{
	/// <summary>
	/// A relation from an entity (left) to an item (right), in one direction.
	/// </summary>
	public class ItemRelation : ModelBase
	{
		public ItemRelation()
		{
		}

		public ItemRelation(EntityType leftType, Guid leftId, ItemType rightType, Guid rightId, ItemDirection direction)
		{
			LeftType = leftType;
			LeftId = leftId;
			RightType = rightType;
			RightId = rightId;
			Direction = direction;
		}

		public EntityType LeftType { get; set; }

		public Guid LeftId { get; set; }

		public ItemType RightType { get; set; }

		public Guid RightId { get; set; }

		public ItemDirection Direction { get; set; }
	}
}
