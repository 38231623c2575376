using System;
using System.Collections.Generic;

namespace PELDEBEX.ServerCluster.Core
{
	/// <summary>
	/// A message of one type, and the users it is for.
	/// </summary>
	public class MessageEventArgs : EventArgs
	{
		public MessageEventArgs(MessageType type, object message)
		{
			Type = type;
			Message = message;
		}

		public MessageType Type { get; }

		public object Message { get; }

		public IList<Guid> ToUserIds { get; set; } = new List<Guid>();
	}
}
