/*
 * Holds one stock trading result row: the date, buying and selling quotes, last, open, max and min
 * prices, AvarPrice, Overturn, AgreementNumber, changes over 1, 30 and 365 days, trading ground,
 * ticker, currency and capitalization. The constructor fills every field from the row; numbers are
 * null when missing or unparsable, and the date is yyyy-MM-dd or empty. Parse maps a list row by
 * row. Priority is the only field the row does not fill.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ZenteVex.Libs;

namespace ZenteVex.REST.Data
{
	public class StockTrading : SheetData
	{
		public int? Id { get; private set; }

		/// <summary>
		/// yyyy-MM-dd text from the date helper, or empty.
		/// </summary>
		public string Date { get; private set; }

		public int? PlaceId { get; private set; }

		public double? BuyingQuote { get; private set; }

		public double? SellingQuote { get; private set; }

		public double? LastPrice { get; private set; }

		public double? OpenPrice { get; private set; }

		public double? MaxPrice { get; private set; }

		public double? MinPrice { get; private set; }

		public double? AvarPrice { get; private set; }

		public double? Overturn { get; private set; }

		public int? AgreementNumber { get; private set; }

		public int? EmissionId { get; private set; }

		public double? Change1Day { get; private set; }

		public double? Change30Day { get; private set; }

		public double? Change365Day { get; private set; }

		public int? TradingGroundId { get; private set; }

		public string Ticker { get; private set; }

		public string TradingGroundName { get; private set; }
		
		public int? CurrencyId { get; private set; }

		public string CurrencyName { get; private set; }
		
		public double? Capitalization { get; private set; }

		/// <summary>
		/// Publicly settable and never read from the row, so it stays null after construction;
		/// GetFieldsForRequest lists no key for it.
		/// </summary>
		public StockTradingGroundPriority Priority { get; set; }
		
		/// <summary>
		/// A row holding only id and date still builds a record: every other number ends up null
		/// and every text empty.
		/// </summary>
		public StockTrading(Dictionary<string, string> data)
		{
			Id = GetValueAsIntOrNull(ref data, "id");
			Date = GetValueAsDateString(ref data, "date");
			PlaceId = GetValueAsIntOrNull(ref data, "place_id");
			BuyingQuote = GetValueAsDoubleOrNull(ref data, "buying_quote");
			SellingQuote = GetValueAsDoubleOrNull(ref data, "selling_quote");
			LastPrice = GetValueAsDoubleOrNull(ref data, "last_price");
			OpenPrice = GetValueAsDoubleOrNull(ref data, "open_price");
			MaxPrice = GetValueAsDoubleOrNull(ref data, "max_price");
			MinPrice = GetValueAsDoubleOrNull(ref data, "min_price");
			AvarPrice = GetValueAsDoubleOrNull(ref data, "avar_price");
			Overturn = GetValueAsDoubleOrNull(ref data, "overturn");
			AgreementNumber = GetValueAsIntOrNull(ref data, "agreement_number");
			EmissionId = GetValueAsIntOrNull(ref data, "emission_id");
			Change1Day = GetValueAsDoubleOrNull(ref data, "change_1_day");
			Change30Day = GetValueAsDoubleOrNull(ref data, "change_30_day");
			Change365Day = GetValueAsDoubleOrNull(ref data, "change_365_day");
			TradingGroundId = GetValueAsIntOrNull(ref data, "trading_ground_id");
            Ticker = GetValueAsString(ref data, "ticker");
			TradingGroundName = GetValueAsString(ref data, "trading_ground_name");
			CurrencyId = GetValueAsIntOrNull(ref data, "currency_id");
			CurrencyName = GetValueAsString(ref data, "currency_name");
			Capitalization = GetValueAsDoubleOrNull(ref data, "capitalization");
		}

		/// <summary>
		/// Twenty-two keys, one for each field the constructor reads, in the same order.
		/// </summary>
		public static new string[] GetFieldsForRequest()
		{
			return new[] { "id", "date", "place_id", "buying_quote", "selling_quote", "last_price", "open_price", "max_price", "min_price",
				"avar_price", "overturn", "agreement_number", "emission_id", "change_1_day", "change_30_day", "change_365_day", "trading_ground_id",
				"ticker", "trading_ground_name", "currency_id", "currency_name", "capitalization" };
		}

		public static List<StockTrading> Parse(List<Dictionary<string, string>> data)
		{
			// Null in, null out; otherwise one record per row, in the same order.
			if (data == null)
				return null;

			return data.Select(c => new StockTrading(c)).ToList();
		}
	}
}
