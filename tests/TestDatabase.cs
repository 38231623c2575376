using System;
using System.IO;
using System.Linq;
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
			// Each ":memory:" connection has a database of its own, which lives only while the
			// connection stays open.
			SqliteConnection connection = new SqliteConnection("Data Source=:memory:");
			connection.Open();
			Access access = new Access(connection);
			// Schema.sql is read from the test output directory, so it must be copied there.
			access.Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema.sql")), null);
			return access;
		}

		public static Guid[] Sorted(params Guid[] ids)
		{
			return ids.OrderBy(id => id).ToArray();
		}

		/// <summary>Stores a row of a table that has no model here (Category, SharedEntity, ...).</summary>
		public static void Row(Access access, string table, params (string Column, object Value)[] values)
		{
			Parameters parameters = new Parameters();
			foreach((string column, object value) in values)
			{
				parameters.Add(column, value);
			}
			// Table and column names go into the SQL text and only the values are bound. For
			// example, ("Id", x), ("OwnerId", y) on Category gives "INSERT INTO Category (Id,
			// OwnerId) VALUES (@Id, @OwnerId)".
			access.Execute(string.Format("INSERT INTO {0} ({1}) VALUES (@{2})", table,
				string.Join(", ", Array.ConvertAll(values, v => v.Column)), string.Join(", @", Array.ConvertAll(values, v => v.Column))), parameters);
		}
	}
}
