/*
 * One entry of the bond-map lists: a preset map, one of the user's maps (with its stored search
 * query as JSON text) or a supported benchmark. A missing id becomes 0 and a missing name or query
 * empty text; a null list gives null.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
	public class BondMapsItem : SheetData
	{
		public int Id { get; private set; }

		public string Name { get; private set; }

		public string Query { get; private set; }

		public BondMapsItem(Dictionary<string, string> data)
		{
			Id = GetValueAsInt(ref data, "id");
			Name = GetValueAsString(ref data, "name");
			Query = GetValueAsString(ref data, "query");
		}

		public static List<BondMapsItem> Parse(List<Dictionary<string, string>> data)
		{
			return data?.Select(c => new BondMapsItem(c)).ToList();
		}
	}
}
