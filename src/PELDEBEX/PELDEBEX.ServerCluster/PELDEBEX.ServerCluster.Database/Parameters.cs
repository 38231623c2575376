using System;
using System.Collections.Generic;

namespace PELDEBEX.ServerCluster.Database
{
	/// <summary>
	/// The named values of one query. A leading '@' is optional and a name matches the query's
	/// placeholder ignoring case; a name added twice binds as name1 and name2, a third time as name3.
	/// </summary>
	public class Parameters
	{
		private readonly Dictionary<string, object> m_values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, int> m_counts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

		public void Add(string name, object value)
		{
			name = name.TrimStart('@');
			m_counts.TryGetValue(name, out int count);
			m_counts[name] = ++count;
			if(count == 2)
			{
				m_values[name + "1"] = m_values[name];
				m_values.Remove(name);
			}
			m_values[count == 1 ? name : name + count] = value;
		}

		internal bool TryGetValue(string name, out object value)
		{
			return m_values.TryGetValue(name, out value);
		}
	}
}
