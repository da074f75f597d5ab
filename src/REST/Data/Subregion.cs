/*
 * Maps each service row to a subregion with a numeric id and a name; a missing or non-numeric id
 * becomes 0, a missing name becomes empty text, and a null list gives null.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
	public class Subregion : SheetData
	{
		public int Id { get; private set; }

		public string Name { get; private set; }

		public Subregion(Dictionary<string, string> data)
		{
			Id = GetValueAsInt(ref data, "id");
			Name = GetValueAsString(ref data, "name");
		}

		public static new string[] GetFieldsForRequest()
		{
			return new[] { "id", "name" };
		}

		public static List<Subregion> Parse(List<Dictionary<string, string>> data)
		{
			if (data == null)
				return null;

			return data.Select(c => new Subregion(c)).ToList();
		}
	}
}
