/*
 * One issuer found by name or by an issue's code: its id and name. A missing id becomes 0 and a
 * missing name empty text; a null list gives null.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
	public class EmitentSuggest : SheetData
	{
		public int Id { get; private set; }

		public string Name { get; private set; }

		public EmitentSuggest(Dictionary<string, string> data)
		{
			Id = GetValueAsInt(ref data, "id");
			Name = GetValueAsString(ref data, "name");
		}

		public static List<EmitentSuggest> Parse(List<Dictionary<string, string>> data)
		{
			return data?.Select(c => new EmitentSuggest(c)).ToList();
		}
	}
}
