/*
 * Holds the latest quote of a bond on one trading ground, built from a single string-dictionary
 * row. Unlike the period history, the date goes straight through the base class's date-string
 * reader instead of being converted afterwards. GetFieldsForRequest names exactly the nine keys
 * the constructor reads.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
	/// <summary>
	/// Котировки облигации последние
	/// </summary>
	public class EmissionTSQuotesLast : SheetData
	{
		#region Параметры

		/// <summary>
		/// Код площадки
		/// </summary>
		public int TradingGroundId { get; protected set; }

		/// <summary>
		/// Название площадки
		/// </summary>
		public string TradingGroundName { get; protected set; }

		/// <summary>
		/// Дата
		/// </summary>
		public string Date { get; protected set; }

		/// <summary>
		/// Котировка на покупку
		/// </summary>
		public double? BuyingQuote { get; protected set; }

		/// <summary>
		/// Котировка на продажу
		/// </summary>
		public double? SellingQuote { get; protected set; }

		/// <summary>
		/// Доходность расчетная (НРД)
		/// </summary>
		public double? IndicativeYield { get; protected set; }

		/// <summary>
		/// Предложение доходность расчетная (НРД)
		/// </summary>
		public double? IndicativeYieldAsk { get; protected set; }

		/// <summary>
		/// Спрос доходность расчетная (НРД)
		/// </summary>
		public double? IndicativeYieldBid { get; protected set; }

		/// <summary>
		/// Цена расчетная (НРД)
		/// </summary>
		public double? IndicativePrice { get; protected set; }

		#endregion Параметры

		/// <summary>
		/// TradingGroundId is the only non-nullable value. All prices and yields are nullable
		/// doubles.
		/// </summary>
		public EmissionTSQuotesLast(Dictionary<string, string> data)
		{
			TradingGroundId			= GetValueAsInt(ref data, "trading_ground_id");
			TradingGroundName			= GetValueAsString(ref data, "trading_ground_name");
			// The inherited GetValueAsDateString formats the date in one step, so no conversion
			// block follows.
			Date						= GetValueAsDateString(ref data, "date");
			BuyingQuote                 = GetValueAsDoubleOrNull(ref data, "buying_quote");
			SellingQuote				= GetValueAsDoubleOrNull(ref data, "selling_quote");
			IndicativeYield				= GetValueAsDoubleOrNull(ref data, "indicative_yield");
			IndicativeYieldAsk			= GetValueAsDoubleOrNull(ref data, "indicative_yield_ask");
			IndicativeYieldBid			= GetValueAsDoubleOrNull(ref data, "indicative_yield_bid");
			IndicativePrice				= GetValueAsDoubleOrNull(ref data, "indicative_price");
		}

		/// <summary>
		/// A null list returns null and an empty list returns an empty one. Records keep the order
		/// of the rows.
		/// </summary>
		public static List<EmissionTSQuotesLast>Parse(List<Dictionary<string,string>> data)
		{
			if (data == null) return null;
			return data.Select(c => new EmissionTSQuotesLast(c)).ToList();
		}

		public static string[] GetFieldsForRequest()
		{
			// Keep this array in step with the constructor. It lists the same nine keys in the
			// same order, so a key added to one belongs in the other.
			return new[] { "trading_ground_id","trading_ground_name","date","buying_quote","selling_quote","indicative_yield","indicative_yield_ask","indicative_yield_bid", "indicative_price" };
		}
	}
}
