/*
 * Holds one trading venue entry nested in a stock suggestion (id, name and ticker), built row by
 * row by Parse.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
	using Newtonsoft.Json;
	using ZenteVex.Libs;

	public class StockSuggestTradingGround : SheetData
	{
		public int? Id { get; private set; }
		public string Name { get; private set; }
		public string Ticker { get; private set; }
		
		public StockSuggestTradingGround(Dictionary<string, string> data)
		{
			// Id is declared nullable but is filled by GetValueAsInt, so a missing or non-numeric
			// id gives 0, never null.
			this.Id = GetValueAsInt(ref data, "id");
			this.Name = GetValueAsString(ref data, "name");
			this.Ticker = GetValueAsString(ref data, "ticker");
		}

		public static new string[] GetFieldsForRequest()
		{
			return new[] { "id", "name", "ticker" };
		}
		
		public static List<StockSuggestTradingGround> Parse(List<Dictionary<string, string>> data)
		{
			if (data == null) return null;
			return data.Select(c => new StockSuggestTradingGround(c)).ToList();
		}
	}
}
