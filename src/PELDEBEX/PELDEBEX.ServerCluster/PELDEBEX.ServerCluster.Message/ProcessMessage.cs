using PELDEBEX.ServerCluster.Core;

namespace PELDEBEX.ServerCluster.Message.Delegate
{
	public delegate void MessageHandler(string dispatcher, string topic, MessageEventArgs e);

	/// <summary>
	/// Hands each message, in-process, to the handlers that the hosting program attached.
	/// </summary>
	public static class ProcessMessage
	{
		public static event MessageHandler MessageSent;

		public static void SendMessage(string dispatcher, string topic, MessageEventArgs e)
		{
			MessageSent?.Invoke(dispatcher, topic, e);
		}
	}
}
