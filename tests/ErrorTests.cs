/*
 * Tests Error.Load, which logs the exception through AppLogger and then throws a CoreException
 * whose ErrorCode is chosen by the exception's type. LogProvider serves as both the logger
 * provider and the logger, and it records each formatted message with its exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Extensions.Logging;
using PELDEBEX.Utils.Common;
using Xunit;

namespace PELDEBEX.ServerCluster.Common.Tests
{
	public class ErrorTests
	{
		[Fact]
		public void Load_LogsTheException_AndThrowsItsCoreException()
		{
			LogProvider provider = new LogProvider();
			// The provider joins the shared static factory and stays attached after the test.
			AppLogger.Factory.AddProvider(provider);
			IOException exception = new IOException("disk");

			CoreException error = Assert.Throws<CoreException>(() => Error.InstanceOf().Load("BinaryFileOps", exception));

			Assert.Equal(ErrorCode.IOException, error.ErrorCode);
			// The logged message is the source name passed to Load, paired with the original
			// exception.
			Assert.Contains(("BinaryFileOps", exception), provider.Entries);
		}

		/// <summary>
		/// InvalidOperationException maps to InvalidItemException, and FormatException, which has
		/// no code of its own here, maps to UnknownException.
		/// </summary>
		[Theory]
		[InlineData(typeof(DirectoryNotFoundException), ErrorCode.DirectoryNotFoundException)]
		[InlineData(typeof(PathTooLongException), ErrorCode.PathTooLongException)]
		[InlineData(typeof(InvalidOperationException), ErrorCode.InvalidItemException)]
		[InlineData(typeof(FormatException), ErrorCode.UnknownException)]
		public void Load_ThrowsTheErrorCodeOfTheExceptionsType(Type type, ErrorCode code)
		{
			Exception exception = (Exception)Activator.CreateInstance(type);

			Assert.Equal(code, Assert.Throws<CoreException>(() => Error.InstanceOf().Load("test", exception)).ErrorCode);
		}

		private sealed class LogProvider : ILoggerProvider, ILogger
		{
			public List<(string Message, Exception Exception)> Entries { get; } = new List<(string, Exception)>();

			public ILogger CreateLogger(string categoryName) => this;

			public IDisposable BeginScope<TState>(TState state) => null;

			public bool IsEnabled(LogLevel logLevel) => true;

			public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
			{
				// Other test classes may log through the same static factory in parallel, so the
				// list is locked.
				lock(Entries)
				{
					Entries.Add((formatter(state, exception), exception));
				}
			}

			public void Dispose()
			{
			}
		}
	}
}
