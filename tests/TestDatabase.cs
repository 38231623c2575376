using System;
using System.IO;
using Microsoft.Data.Sqlite;
using PELDEBEX.ServerCluster.Database;

namespace PELDEBEX.ServerCluster.Common.Tests
{
	/// <summary>
	/// A new in-memory SQLite database for each test, its tables made from the library's Schema.sql.
	/// </summary>
	internal static class TestDatabase
	{
		public static Access Open()
		{
			SqliteConnection connection = new SqliteConnection("Data Source=:memory:");
			connection.Open();
			Access access = new Access(connection);
			access.Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema.sql")), null);
			return access;
		}
	}
}
