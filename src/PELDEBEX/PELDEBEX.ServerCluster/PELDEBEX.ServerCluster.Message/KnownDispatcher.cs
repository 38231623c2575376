namespace PELDEBEX.ServerCluster.Message.Topic
{
	/// <summary>
	/// The appSettings keys that name the dispatchers a message is sent through.
	/// </summary>
	public static class KnownDispatcher
	{
		public const string RelationDispatcher = "RelationDispatcher";
	}
}
