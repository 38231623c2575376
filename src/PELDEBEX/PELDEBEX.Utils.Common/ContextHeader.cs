using System.Collections.Generic;
using System.Threading;

namespace PELDEBEX.Utils.Common
{
	/// <summary>
	/// The headers of the current call: the hosting program sets them for each call, and they flow
	/// with it (async calls included).
	/// </summary>
	public static class ContextHeader
	{
		private static readonly AsyncLocal<Dictionary<string, object>> Headers = new AsyncLocal<Dictionary<string, object>>();

		public static void SetHeader(string name, object value)
		{
			Headers.Value = new Dictionary<string, object>(Headers.Value ?? new Dictionary<string, object>()) { [name] = value };
		}

		public static T GetHeader<T>(string name)
		{
			return Headers.Value != null && Headers.Value.TryGetValue(name, out object value) ? (T)value : default;
		}
	}
}
