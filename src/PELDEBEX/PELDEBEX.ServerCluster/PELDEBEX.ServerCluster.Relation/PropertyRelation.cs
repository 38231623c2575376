using System;
using PELDEBEX.ServerCluster.Data;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.ServerCluster.Relation
{
	/// <summary>
	/// A relation from an entity (left) to one of its properties (right).
	/// </summary>
	public class PropertyRelation : ModelBase
	{
		public EntityType LeftType { get; set; }

		public Guid LeftId { get; set; }

		public PropertyType RightType { get; set; }

		public Guid RightId { get; set; }
	}
}
