using System;
using PELDEBEX.ServerCluster.Data;

namespace PELDEBEX.ServerCluster.Object
{
	/// <summary>
	/// One version of a file stored in a depot.
	/// </summary>
	public class BinaryFile : ModelBase
	{
		public static new class DESCRIPTOR
		{
			public static class PContent
			{
				public const string DepotId = "DepotId";
				public const string ObjectPath = "ObjectPath";
			}
		}

		public Guid DepotId { get; set; }

		public string ObjectPath { get; set; }

		public long Size { get; set; }

		public DateTime TimeStamp { get; set; } = DateTime.Now;

		public bool IsCurrent { get; set; }
	}
}
