/*
 * Turns one watchlist quote row from the service into a record of bond prices, yields, issue
 * details and issuer details, and Parse maps a whole result list row by row. Every value goes
 * through the SheetData helpers. A missing or unparsable number becomes null, missing text becomes
 * an empty string, and the two dates become yyyy-MM-dd text or empty. The constructor fills the
 * record once, and the private setters keep it read-only afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ZenteVex.Libs;

namespace ZenteVex.REST.Data
{
	public class MpQuotesForWatchlist : SheetData
	{
		/// <summary>
		/// Formatted by the date helper as yyyy-MM-dd, or empty when the row has no usable date;
		/// kept as text rather than a DateTime.
		/// </summary>
		public string Date { get; private set; }

		public double? Ask { get; private set; }

		public double? Bid { get; private set; }

		public double? Last { get; private set; }
		
		/// <summary>
		/// Null, not zero, when the row lacks yield_ask or its value fails to convert, so an empty
		/// cell can be told apart from a real zero yield.
		/// </summary>
		public double? YieldAsk { get; private set; }
		
		public double? YieldBid { get; private set; }
		
		public double? YieldLast { get; private set; }

		public int? EmissionId { get; private set; }

		public int? EmitentId { get; private set; }

		public string NameOfEmitent { get; private set; }

		public string ISINCode { get; private set; }
		
		public string ISINCode144a { get; private set; }

		public string StateRegNumber { get; private set; }

		public double? EmissionCouponRate { get; private set; }

		public string MaturityDate { get; private set; }

		public int? CurrencyId { get; private set; }

		public string CurrencyName { get; private set; }

		public string Document { get; private set; }

		public string EmitentCountryName { get; private set; }

		public string EmitentName { get; private set; }

		public string KindName { get; private set; }

		public string StatusName { get; private set; }

		public string NumberOfEmission { get; private set; }

		public double? NominalPrice { get; private set; }

		public double? IntegralMultiple { get; private set; }

		public double? OutstandingNominalPrice { get; private set; }
		
		public int? StatusId { get; private set; }

		/// <summary>
		/// Reads each key once; a key absent from the row leaves its property at the helper's
		/// default instead of throwing, so a partial row still gives a record.
		/// </summary>
		public MpQuotesForWatchlist(Dictionary<string, string> data)
		{
			Date = GetValueAsDateString(ref data, "date"); 
			Ask = GetValueAsDoubleOrNull(ref data, "ask"); 
			Bid = GetValueAsDoubleOrNull(ref data, "bid"); 
			Last = GetValueAsDoubleOrNull(ref data, "last"); 
			YieldAsk = GetValueAsDoubleOrNull(ref data, "yield_ask"); 
			YieldBid = GetValueAsDoubleOrNull(ref data, "yield_bid"); 
			YieldLast = GetValueAsDoubleOrNull(ref data, "yield_last"); 
			EmissionId = GetValueAsIntOrNull(ref data, "emission_id"); 
			EmitentId = GetValueAsIntOrNull(ref data, "emitent_id"); 
			NameOfEmitent = GetValueAsString(ref data, "name_of_emitent"); 
			ISINCode = GetValueAsString(ref data, "isin_code"); 
			ISINCode144a = GetValueAsString(ref data, "isin_code_144a"); 
			StateRegNumber = GetValueAsString(ref data, "state_reg_number"); 
			EmissionCouponRate = GetValueAsDoubleOrNull(ref data, "emission_coupon_rate"); 
			MaturityDate = GetValueAsDateString(ref data, "maturity_date");
			CurrencyId = GetValueAsIntOrNull(ref data, "currency_id");
			CurrencyName = GetValueAsString(ref data, "currency_name");
			Document = GetValueAsString(ref data, "document"); 
			EmitentCountryName = GetValueAsString(ref data, "emitent_country_name"); 
			EmitentName = GetValueAsString(ref data, "emitent_name"); 
			KindName = GetValueAsString(ref data, "kind_name"); 
			StatusName = GetValueAsString(ref data, "status_name"); 
			NumberOfEmission = GetValueAsString(ref data, "number_of_emission"); 
			NominalPrice = GetValueAsDoubleOrNull(ref data, "nominal_price"); 
			IntegralMultiple = GetValueAsDoubleOrNull(ref data, "integral_multiple"); 
			OutstandingNominalPrice = GetValueAsDoubleOrNull(ref data, "outstanding_nominal_price"); 
			StatusId = GetValueAsIntOrNull(ref data, "status_id");
		}

		/// <summary>
		/// Hides the base version, which returns null, so callers reaching it through this type get
		/// this one-entry array instead.
		/// </summary>
		public static new string[] GetFieldsForRequest()
		{
			return new[] { "0" };
		}

		public static List<MpQuotesForWatchlist> Parse(List<Dictionary<string, string>> data)
		{
			// A null input list gives null, not an empty list, so callers must check it before
			// counting rows.
			if (data == null)
				return null;

			return data
				.Select(c =>
				{
					return new MpQuotesForWatchlist(c);
				})
				.ToList();
		}
	}
}
