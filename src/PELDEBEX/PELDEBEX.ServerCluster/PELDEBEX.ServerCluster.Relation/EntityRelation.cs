/*
 * A stored link of one EntityRelationType between a left entity and a right entity. Each side
 * keeps its type and Id, and EntityDao writes the enums as their names.
 */
using System;
using PELDEBEX.ServerCluster.Data;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.ServerCluster.Relation
{
	/// <summary>
	/// A relation of one type between two entities.
	/// </summary>
	public class EntityRelation : ModelBase
	{
		/// <summary>
		/// Column names as strings, each equal to its property's name, which EntityDao uses as the
		/// column.
		/// </summary>
		public static class DESCRIPTOR_BASE
		{
			public static class PContent
			{
				public const string LeftType = "LeftType";
				public const string LeftId = "LeftId";
				public const string RightType = "RightType";
				public const string RightId = "RightId";
				public const string Type = "Type";
			}
		}

		public EntityRelation()
		{
		}

		public EntityRelation(EntityType leftType, Guid leftId, EntityType rightType, Guid rightId, EntityRelationType type)
		{
			LeftType = leftType;
			LeftId = leftId;
			RightType = rightType;
			RightId = rightId;
			Type = type;
		}

		public EntityType LeftType { get; set; }

		public Guid LeftId { get; set; }

		public EntityType RightType { get; set; }

		public Guid RightId { get; set; }

		public EntityRelationType Type { get; set; }
	}
}
