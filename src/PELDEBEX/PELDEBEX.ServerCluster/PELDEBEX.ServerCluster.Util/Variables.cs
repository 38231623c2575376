namespace PELDEBEX.ServerCluster.Util
{
	/// <summary>
	/// The names of the context headers the hosting program sets for each call.
	/// </summary>
	public static class Variables
	{
		public const string UserId = "UserId";
	}
}
