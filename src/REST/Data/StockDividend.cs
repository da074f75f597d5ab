/*
 * Holds one dividend row for a stock (period, year, close-list and ex-dividend dates, amount,
 * currency and approval flags), and Parse builds the records in row order. The three close-list
 * and ex-dividend dates go through the date helper and come out as yyyy-MM-dd or empty. The
 * announcement, approval and payment dates keep the raw service text. The three flags are
 * nullable, so a missing or non-boolean value stays unknown rather than false.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
	public class StockDividend : SheetData
	{
		public int? Id { get; private set; }

		public int? StocksDividendsPeriodsId { get; private set; }

		public int? StocksId { get; private set; }

		public int? Year { get; private set; }

		/// <summary>
		/// Converted text, not a DateTime; empty when the key is missing, the value is empty, or
		/// the conversion rejects it.
		/// </summary>
		public string DateOfCloseList { get; private set; }

		public string DateOfCloseListDividends { get; private set; }

		public string DateOfExDividend { get; private set; } 

		public double? Summ { get; private set; }

		public int? CurrencyId { get; private set; }

		public string CurrencyName { get; private set; }

		public string DividendsPeriodsName { get; private set; }

		/// <summary>
		/// Null when the row lacks recommended_by_bod or its value is neither true nor false.
		/// </summary>
		public bool? RecommendedByBod { get; private set; }

		public bool? ApprovedByGms { get; private set; }

		public string AnnouncementDate { get; private set; }

		public string ApprovalDate { get; private set; }    
	
		public string PaymentDate { get; private set; }

		public bool? Rejected { get; private set; }

		public StockDividend(Dictionary<string, string> data)
		{
			Id = GetValueAsIntOrNull(ref data, "id");
			StocksDividendsPeriodsId = GetValueAsIntOrNull(ref data, "stocks_dividends_periods_id");
			StocksId = GetValueAsIntOrNull(ref data, "stocks_id");
			Year = GetValueAsIntOrNull(ref data, "year");
			DateOfCloseList = GetValueAsDateString(ref data, "date_of_close_list");
			DateOfCloseListDividends = GetValueAsDateString(ref data, "date_of_close_list_dividends");
			DateOfExDividend = GetValueAsDateString(ref data, "date_of_ex_dividend");
			Summ = GetValueAsDoubleOrNull(ref data, "summ");
			CurrencyId = GetValueAsIntOrNull(ref data, "currency_id");
			CurrencyName = GetValueAsString(ref data, "currency_name");
			DividendsPeriodsName = GetValueAsString(ref data, "dividends_periods_name"); 
			RecommendedByBod = GetValueAsBoolOrNull(ref data, "recommended_by_bod");
			ApprovedByGms = GetValueAsBoolOrNull(ref data, "approved_by_gms"); 
			// These three dates are copied verbatim with GetValueAsString, so their format is
			// whatever the service sent.
			AnnouncementDate = GetValueAsString(ref data, "announcement_date"); 
			ApprovalDate = GetValueAsString(ref data, "approval_date"); 
			PaymentDate = GetValueAsString(ref data, "payment_date"); 
			Rejected = GetValueAsBoolOrNull(ref data, "rejected");
		}

		/// <summary>
		/// Lists all seventeen keys the constructor reads, in the same order.
		/// </summary>
		public static new string[] GetFieldsForRequest()
		{
			return new[] { "id", "stocks_dividends_periods_id", "stocks_id", "year", "date_of_close_list", "date_of_close_list_dividends", "date_of_ex_dividend", "summ",
				"currency_id", "currency_name", "dividends_periods_name", "recommended_by_bod", "approved_by_gms", "announcement_date", "approval_date", "payment_date", "rejected" };
		}

		public static List<StockDividend> Parse(List<Dictionary<string, string>> data)
		{
			if (data == null)
				return null;

			return data
				.Select(c => 
				{ 
					return new StockDividend(c); 
				})
				.ToList();
		}
	}
}
