using System;
using Microsoft.Extensions.Logging;

namespace PELDEBEX.Utils.Common
{
	/// <summary>
	/// Gives the library's loggers. The hosting program adds its providers to Factory, or sets its
	/// own factory before the first logger is made.
	/// </summary>
	public static class AppLogger
	{
		public static ILoggerFactory Factory { get; set; } = new LoggerFactory();

		public static ILogger CreateLogger(Type type)
		{
			return Factory.CreateLogger(type?.FullName ?? nameof(AppLogger));
		}
	}
}
