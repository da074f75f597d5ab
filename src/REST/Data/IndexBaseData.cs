/*
 * Holds an index's id and name. It is built either from a string-dictionary row or directly from
 * values through the second constructor.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
	public class IndexBaseData : SheetData
	{
		public int Id { get; private set; }
		public string Name { get; private set; }

		public IndexBaseData(Dictionary<string, string> data)
		{
			Id = GetValueAsInt(ref data, "id");
			Name = GetValueAsString(ref data, "name");			
		}

		/// <summary>
		/// Creates an entry without a row, so the SheetData readers are not used.
		/// </summary>
		public IndexBaseData(int id, string name)
		{
			Id = id;
			Name = name;
		}

		public static string[] GetFieldsForRequest()
		{
			return new[] { "id", "name" };
		}

		/// <summary>
		/// Null input gives null; otherwise one entry per row, in order.
		/// </summary>
		public static List<IndexBaseData> Parse(List<Dictionary<string, string>> data)
		{
			if (data == null) return null;
			return data.Select(c => new IndexBaseData(c)).ToList();
		}
	}	
}
