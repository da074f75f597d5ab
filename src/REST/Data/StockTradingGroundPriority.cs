/*
 * Holds one priority row read from the priority key. The trading ground id and name have public
 * setters that the row never fills, so a caller must assign them after Parse.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
	public class StockTradingGroundPriority : SheetData
	{
		public int? Priority { get; private set; }

		public int? TradingGroundId { get; set; }

		public string TradingGroundName { get; set; }

		public StockTradingGroundPriority(Dictionary<string, string> data)
		{
			Priority = GetValueAsIntOrNull(ref data, "priority");
		}


		public static new string[] GetFieldsForRequest()
		{
			return new[] { "priority" };
		}

		public static List<StockTradingGroundPriority> Parse(List<Dictionary<string, string>> data)
		{
			if (data == null)
				return null;

			return data.Select(c => new StockTradingGroundPriority(c)).ToList();
		}
	}
}
