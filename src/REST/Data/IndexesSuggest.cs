/*
 * Holds one index suggestion with its id, an optional group id and a name, read from a
 * string-dictionary row. Parse returns null for a null list and otherwise one suggestion per row,
 * in order.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
	public class IndexesSuggest : SheetData
	{
		public int Id { get; private set; }
		public int? GroupId { get; private set; }
		public string Name { get; private set; }

		public IndexesSuggest(Dictionary<string, string> data)
		{
			Id = GetValueAsInt(ref data, "id");
			GroupId = GetValueAsIntOrNull(ref data, "group_id");
			Name = GetValueAsString(ref data, "name");
		}

		public static string[] GetFieldsForRequest()
		{
			return new[] { "id", "group_id", "name" };
		}

		public static List<IndexesSuggest> Parse(List<Dictionary<string, string>> data)
		{
			if (data == null) return null;
			return data.Select(c => new IndexesSuggest(c)).ToList();
		}
	}
}
