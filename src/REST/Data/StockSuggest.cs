/*
 * Builds a stock suggestion from one object-valued row. The id, name, ISIN and URL come through
 * the SheetData helpers. The nested trading_grounds value is turned back into JSON text and
 * deserialized into StockSuggestTradingGround records.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
	using Newtonsoft.Json;
	using ZenteVex.Libs;

	public class StockSuggest : SheetData
	{
		public int Id { get; private set; } = 0;

		public string Name { get; private set; } = string.Empty;

		public string ISIN { get; private set; } = string.Empty;

		public string URL { get; private set; } = string.Empty;
		
		public List<StockSuggestTradingGround> ListTradingGrounds { get; private set; }


		public StockSuggest(Dictionary<string, object> data)
		{
			this.Id = GetValueAsInt(ref data, "id");
			this.Name = GetValueAsString(ref data, "name");
			this.ISIN = GetValueAsString(ref data, "isin");
			this.URL = GetValueAsString(ref data, "url");
			// If the key is missing, ListTradingGrounds stays null; if deserializing or parsing
			// throws, the exception is caught and it likewise stays null, while the other fields
			// stay filled.
			if (data.TryGetValue("trading_grounds", out object o))
			{
				try
				{
					// Convert.ToString turns the stored value into text so Newtonsoft.Json can
					// read it as a list of string-valued objects.
					var item = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(Convert.ToString(o));
					ListTradingGrounds = StockSuggestTradingGround.Parse(item);
				}
				catch
				{

				}
			}
		}

		public static new string[] GetFieldsForRequest()
		{
			return new[] { "id", "name", "isin", "url", "trading_grounds" };
		}
		
		public static List<StockSuggest> Parse(List<Dictionary<string, object>> data)
		{
			if (data == null)
			{
				return null;
			}
				
			return data
				.Select(c => new StockSuggest(c)).ToList();
		}
	}
}
