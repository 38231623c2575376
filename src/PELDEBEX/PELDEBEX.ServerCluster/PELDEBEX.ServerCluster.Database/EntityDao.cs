/*
 * Maps query rows to objects and writes SQL for each model class. EntityDao runs SQL through
 * Access.Query and turns each row into its first column's value or into a new object filled from
 * same-named columns. EntityDao<T> treats the readable, writable, simple-typed properties as the
 * table's columns, names the table after T and passes each property as a parameter of the same
 * name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using PELDEBEX.ServerCluster.Data;

namespace PELDEBEX.ServerCluster.Database
{
	/// <summary>
	/// Reads rows as values: the first column for a simple type (Guid, long, ...), else the whole row
	/// mapped to the properties of the same name, ignoring case.
	/// </summary>
	public class EntityDao
	{
		public static T Load<T>(Access access, string sql, Parameters parameters, int timeout = 30)
		{
			// Returns the first row, or default(T) when there is none; every row is still read and
			// converted.
			return LoadAll<T>(access, sql, parameters, timeout).FirstOrDefault();
		}

		public static IList<T> LoadAll<T>(Access access, string sql, Parameters parameters, int timeout = 30)
		{
			DataTable table = access.Query(sql, parameters, timeout);
			PropertyInfo[] columns = Columns(typeof(T));
			List<T> result = new List<T>();
			foreach(DataRow row in table.Rows)
			{
				result.Add(IsSimple(typeof(T)) ? (T)ToValue(row[0], typeof(T)) : ToEntity<T>(row, columns));
			}
			return result;
		}

		internal static PropertyInfo[] Columns(Type type)
		{
			return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
				.Where(property => property.CanRead && property.CanWrite && IsSimple(property.PropertyType))
				.ToArray();
		}

		private static bool IsSimple(Type type)
		{
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Guid)
				|| type == typeof(DateTime) || type == typeof(decimal);
		}

		private static T ToEntity<T>(DataRow row, PropertyInfo[] columns)
		{
			T entity = Activator.CreateInstance<T>();
			foreach(PropertyInfo property in columns)
			{
				// A property with no matching column keeps its constructor default.
				if(row.Table.Columns.Contains(property.Name))
				{
					property.SetValue(entity, ToValue(row[property.Name], property.PropertyType));
				}
			}
			return entity;
		}

		private static object ToValue(object value, Type type)
		{
			if(value is DBNull)
			{
				// SQL NULL becomes the type's default, such as Guid.Empty or 0, or becomes null
				// for reference types.
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			if(type.IsInstanceOfType(value))
			{
				return value;
			}
			if(type == typeof(Guid))
			{
				return Guid.Parse(value.ToString());
			}
			if(type.IsEnum)
			{
				// Reads an enum back from its stored name, as Access writes it, or from a number.
				return value is string name ? Enum.Parse(type, name) : Enum.ToObject(type, value);
			}
			// Other types convert with the invariant culture; for example, a SQLite long 1 becomes
			// bool true.
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// The record of one model class: the table is the class's name, the columns its properties of
	/// simple types.
	/// </summary>
	public class EntityDao<T> where T : ModelBase, new()
	{
		/// <summary>
		/// Computed once per T, and this order fixes the order of the INSERT columns and values.
		/// </summary>
		private static readonly PropertyInfo[] Properties = EntityDao.Columns(typeof(T));
		private static readonly string[] ColumnNames = Properties.Select(property => property.Name).ToArray();

		public static T Load(Access access, string sql, Parameters parameters)
		{
			return EntityDao.Load<T>(access, sql, parameters);
		}

		public static IList<T> LoadAll(Access access, string sql, Parameters parameters, int timeout = 30)
		{
			return EntityDao.LoadAll<T>(access, sql, parameters, timeout);
		}

		public static T Read(Access access, Guid id)
		{
			return Load(access, "SELECT * FROM " + typeof(T).Name + " WHERE Id=@id", IdParameters(id));
		}

		public static Guid Insert(Access access, T entity)
		{
			// The new Id is set on the entity before the INSERT, so the returned Id is the row's
			// Id.
			if(entity.Id == Guid.Empty)
			{
				entity.Id = Guid.NewGuid();
			}
			// For columns Id and Created this gives INSERT INTO T (Id, Created) VALUES (@Id,
			// @Created), with the format's own @ prefixing the first name.
			access.Execute(string.Format("INSERT INTO {0} ({1}) VALUES (@{2})", typeof(T).Name,
				string.Join(", ", ColumnNames), string.Join(", @", ColumnNames)), ToParameters(entity));

			return entity.Id;
		}

		public static int Update(Access access, T entity)
		{
			// Id is also in the SET list and is set to itself; the result is 0 when no row has
			// that Id.
			return access.Execute(string.Format("UPDATE {0} SET {1} WHERE Id=@Id", typeof(T).Name,
				string.Join(", ", ColumnNames.Select(name => name + "=@" + name))), ToParameters(entity));
		}

		public static int Delete(Access access, T entity)
		{
			return Delete(access, entity.Id);
		}

		public static int Delete(Access access, Guid id)
		{
			return access.Execute("DELETE FROM " + typeof(T).Name + " WHERE Id=@id", IdParameters(id));
		}

		private static Parameters IdParameters(Guid id)
		{
			Parameters parameters = new Parameters();
			parameters.Add("id", id);
			return parameters;
		}

		private static Parameters ToParameters(T entity)
		{
			Parameters parameters = new Parameters();
			foreach(PropertyInfo property in Properties)
			{
				parameters.Add(property.Name, property.GetValue(entity));
			}
			return parameters;
		}
	}
}
