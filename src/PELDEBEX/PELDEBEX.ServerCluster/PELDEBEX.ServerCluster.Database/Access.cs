/*
 * Runs SQL on a connection that the caller opens and owns. Each call builds a command and binds
 * only the @name placeholders found in the text, taking their values from a Parameters set. Query
 * copies every row into a DataTable whose columns are all typed object, and Execute returns the
 * affected-row count.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;

namespace PELDEBEX.ServerCluster.Database
{
	/// <summary>
	/// The database entry: wraps an open ADO.NET connection that the caller hands in.
	/// A Guid or an enum value binds as its text.
	/// </summary>
	public class Access
	{
		private static readonly Regex Placeholder = new Regex(@"(?<!@)@(\w+)");

		public Access(DbConnection connection)
		{
			Connection = connection;
		}

		public DbConnection Connection { get; }

		public DataTable Query(string sql, Parameters parameters, int timeout = 30)
		{
			using DbCommand command = CreateCommand(sql, parameters, timeout);
			using DbDataReader reader = command.ExecuteReader();

			DataTable table = new DataTable();
			for(int i = 0; i < reader.FieldCount; i++)
			{
				table.Columns.Add(reader.GetName(i), typeof(object));
			}
			object[] values = new object[reader.FieldCount];
			while(reader.Read())
			{
				reader.GetValues(values);
				table.Rows.Add(values);
			}
			return table;
		}

		public int Execute(string sql, Parameters parameters, int timeout = 30)
		{
			using DbCommand command = CreateCommand(sql, parameters, timeout);
			return command.ExecuteNonQuery();
		}

		private DbCommand CreateCommand(string sql, Parameters parameters, int timeout)
		{
			DbCommand command = Connection.CreateCommand();
			command.CommandText = sql;
			command.CommandTimeout = timeout;

			// Each distinct placeholder binds at most once, and one with no value gets no
			// parameter at all; values that the SQL never names are ignored.
			foreach(string name in Placeholder.Matches(sql).Select(match => match.Groups[1].Value).Distinct())
			{
				if(parameters != null && parameters.TryGetValue(name, out object value))
				{
					DbParameter parameter = command.CreateParameter();
					parameter.ParameterName = "@" + name;
					// An enum binds as its name, so ItemDirection.Bothway becomes "Bothway", and
					// null becomes DBNull.
					parameter.Value = value is Guid || value is Enum ? value.ToString() : value ?? DBNull.Value;
					command.Parameters.Add(parameter);
				}
			}
			return command;
		}
	}
}
