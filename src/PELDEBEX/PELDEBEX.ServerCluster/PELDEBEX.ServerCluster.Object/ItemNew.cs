using System;
using PELDEBEX.ServerCluster.Data;
using PELDEBEX.ServerCluster.Relation;

namespace PELDEBEX.ServerCluster.Object
{
	/// <summary>
	/// One user's flag for an item: new to the user until known, read or removed.
	/// </summary>
	public class ItemNew : ModelBase
	{
		public ItemType ItemType { get; set; }

		public Guid ItemId { get; set; }

		public Guid UserId { get; set; }

		public ItemDirection Direction { get; set; }

		public DateTime Timestamp { get; set; } = DateTime.Now;

		public bool IsKnown { get; set; }

		public bool IsRead { get; set; }
	}
}
