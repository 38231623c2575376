/*
 * Gives each stored model an Id, a removal flag and a creation time set to local now when built,
 * and DESCRIPTOR names the Created column.
 */
using System;

namespace PELDEBEX.ServerCluster.Data
{
	/// <summary>
	/// The columns every stored model has.
	/// </summary>
	public class ModelBase
	{
		public static class DESCRIPTOR
		{
			public static class PModel
			{
				public static class Created
				{
					public const string Column = "Created";
				}
			}
		}

		public Guid Id { get; set; }

		public DateTime Created { get; set; } = DateTime.Now;

		public bool IsRemoved { get; set; }
	}
}
