/*
 * Builds a stock issue record from one service row: identifiers (ISIN, CUSIP, SEDOL, state
 * registration number), names, currency, nominal price and announced volume. Parse maps a result
 * list row by row. Through the SheetData helpers, numbers become null when absent or unparsable
 * and texts become empty.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ZenteVex.Libs;

namespace ZenteVex.REST.Data
{
	public class StockData : SheetData
	{
		public int? Id { get; private set; }

		public string StringId { get; private set; }

		public string ISIN { get; private set; }

		public string CUSIP { get; private set; }

		public string SEDOL { get; private set; }

		public string StateRegNumber { get; private set; }

		public string NumberOfEmission { get; private set; }

		public string StockName { get; private set; }

		public string StocksKindsName { get; private set; }

		public string CurrencyName { get; private set; }

		public double? NominalPrice { get; private set; }

		public double? AnnouncedVolume { get; private set; }

		public string EmitentsName { get; private set; }

		
		public StockData(Dictionary<string, string> data)
		{
			// Id is read from the event_id key, not id; a row without event_id leaves Id null.
			Id = GetValueAsIntOrNull(ref data, "event_id"); 
			StringId = GetValueAsString(ref data, "string_id");
			ISIN = GetValueAsString(ref data, "isin");
			CUSIP = GetValueAsString(ref data, "cusip");
			SEDOL = GetValueAsString(ref data, "sedol");
			StateRegNumber = GetValueAsString(ref data, "state_reg_number");
			NumberOfEmission = GetValueAsString(ref data, "number_of_emission"); 
			StockName = GetValueAsString(ref data, "stock_name");
			StocksKindsName = GetValueAsString(ref data, "stocks_kinds_name");
			CurrencyName = GetValueAsString(ref data, "currency_name"); 
			NominalPrice = GetValueAsDoubleOrNull(ref data, "nominal_price"); 
			AnnouncedVolume = GetValueAsDoubleOrNull(ref data, "announced_volume");
			EmitentsName = GetValueAsString(ref data, "emitents_name"); 
		}

		/// <summary>
		/// Hides the base version, which returns null, with a one-entry array holding "0", the same
		/// as the watchlist quote record.
		/// </summary>
		public static new string[] GetFieldsForRequest()
		{
			return new[] { "0" };
		}
		
		public static List<StockData> Parse(List<Dictionary<string, string>> data)
		{
			// A null list gives null; an empty list gives an empty list.
			if (data == null)
				return null;

			return data
				.Select(c =>
				{
					return new StockData(c);
				})
				.ToList();
		}
	}
}
