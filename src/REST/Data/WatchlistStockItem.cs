/*
 * Turns one row of a server reply, given as a dictionary from column name to text, into a
 * read-only stock watchlist entry. The entry holds issuer, trading, price, volume, dividend and
 * valuation fields, each converted by a typed reader from SheetData. Parse maps the whole reply to
 * entries in row order. The issuer's country name, the issuer's branch name and the stock kind
 * name are not read from the row. The constructor stores only their ids, and the three Update
 * methods fill in the names afterwards, so those names stay null until a caller supplies them.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
	/// <summary>
	/// Настройки watchlist[стоки]
	/// </summary>
	public class WatchlistStockItem : SheetData
	{
		#region Поля

		/// <summary>
		/// Идентификатор
		/// </summary>
		public int Id { get; private set; }

		/// <summary>
		/// Идентификатор пользователя
		/// </summary>
		public int? User { get; private set; }

		/// <summary>
		/// Идентификатор акции
		/// </summary>
		public int? StockId { get; private set; }

		/// <summary>
		/// Название акции
		/// </summary>
		public string StockName { get; private set; }

		/// <summary>
		/// Идентификатор биржи
		/// </summary>
		public int? TradingGroundId { get; private set; }

		/// <summary>
		/// Биржа
		/// </summary>
		public string TradingGroundName { get; private set; }

		/// <summary>
		/// Группа
		/// </summary>
		public string GroupName { get; private set; }

		/// <summary>
		/// Количество
		/// </summary>
		public double? Quantity { get; private set; }

		/// <summary>
		/// Идентификатор страны эмитента
		/// </summary>
		public int? EmitentsCountryId { get; private set; }

		/// <summary>
		/// Идентификатор эмитента
		/// </summary>
		public int? EmitentsId { get; private set; }

		/// <summary>
		/// Эмитент
		/// </summary>
		public string EmitentsName { get; private set; }

		/// <summary>
		/// Отрасль эмитента
		/// Идентификатор
		/// </summary>
		public int? EmitentsBranchId { get; private set; }

		/// <summary>
		/// Рейтинг эмитента
		/// </summary>
		public string EmitentsRating { get; private set; }

		/// <summary>
		/// Идентификатор вида акции
		/// </summary>
		public int? StocksKindsId { get; private set; }

		/// <summary>
		/// ISIN код акции
		/// </summary>
		public string ISIN { get; private set; }

		/// <summary>
		/// Государственный регистрационный номер акции
		/// </summary>
		public string StateRegNumber { get; private set; }

		/// <summary>
		/// Тикер на ведущей бирже
		/// </summary>
		public string Ticker { get; private set; }

		/// <summary>
		/// Номинальная цена
		/// </summary>
		public double? NominalPrice { get; private set; }

		/// <summary>
		/// Идентификатор валюты номинальной цены
		/// </summary>
		public int? NominalPriceCurrencyId { get; private set; }

		/// <summary>
		/// Валюта номинальной цены
		/// </summary>
		public string NominalPriceCurrencyName { get; private set; }

		/// <summary>
		/// Сумма приходящихся на акцию выплат
		/// </summary>
		public double? DividendSumm { get; private set; }

		/// <summary>
		/// Дата Record Date
		/// </summary>
		public string DividendDateOfCloseList { get; private set; }

		/// <summary>
		/// Дата Ex-Dividend Date
		/// </summary>
		public string DividendDateOfExDividend { get; private set; }

		/// <summary>
		/// Дата среза
		/// </summary>
		public string Date { get; private set; }

		/// <summary>
		/// Идентификатор котировального списка
		/// </summary>
		public int? TradingGroundQuoteslistId { get; private set; }

		/// <summary>
		/// Котировальный список
		/// </summary>
		public string TradingGroundQuoteslistName { get; private set; }

		/// <summary>
		/// Идентификатор валюты торгов
		/// </summary>
		public int? CurrencyId { get; private set; }

		/// <summary>
		/// Валюта торгов
		/// </summary>
		public string CurrencyName { get; private set; }

		/// <summary>
		/// Bid
		/// </summary>
		public double? Bid { get; private set; }

		/// <summary>
		/// Ask
		/// </summary>
		public double? Ask { get; private set; }

		/// <summary>
		/// Средневзвешенная за день цена
		/// </summary>
		public double? AvarPrice { get; private set; }

		/// <summary>
		/// Цена открытия
		/// </summary>
		public double? OpenPrice { get; private set; }

		/// <summary>
		/// Минимальная цена
		/// </summary>
		public double? MinPrice { get; private set; }

		/// <summary>
		/// Максимальная цена
		/// </summary>
		public double? MaxPrice { get; private set; }

		/// <summary>
		/// Цена закрытия
		/// </summary>
		public double? LastPrice { get; private set; }

		/// <summary>
		/// Цена для юридического закрытия позиций
		/// </summary>
		public double? LegalClosePrice { get; private set; }

		/// <summary>
		/// Оборот сделок
		/// </summary>
		public double? Overturn { get; private set; }
		
		/// <summary>
		/// Количество сделок
		/// </summary>
		public double? AgreementNumber { get; private set; }

		/// <summary>
		/// Изменение объема торгов от последней даты торгов
		/// </summary>
		public double? TradingsStocksChange1Day { get; private set; }

		/// <summary>
		/// Изменение объема торгов за последний месяц
		/// </summary>
		public double? TradingsStocksChange30Day { get; private set; }

		/// <summary>
		/// Изменение объема торгов VALUE за последний год
		/// </summary>
		public double? TradingsStocksChange365Day { get; private set; }

		/// <summary>
		/// Средняя цена за 20 дней
		/// </summary>
		public double? AvgPrice20Day { get; private set; }

		/// <summary>
		/// Средняя цена за 50 дней
		/// </summary>
		public double? AvgPrice50Day { get; private set; }

		/// <summary>
		/// Средняя цена за 200 дней
		/// </summary>
		public double? AvgPrice200Day { get; private set; }

		/// <summary>
		/// Дата начала обращения
		/// </summary>
		public string BeginCirculationDate { get; private set; }

		/// <summary>
		/// Типы индексов, в которых акция присутствует
		/// </summary>
		public string IndexTypes { get; private set; }

		/// <summary>
		/// Критерий ликвидности
		/// </summary>
		public double? StocksLiquidity { get; private set; }

		/// <summary>
		/// Значение показателя P/E
		/// </summary>
		public double? StocksCalcDataPeRatio { get; private set; }

		/// <summary>
		/// Значение показателя EPS
		/// </summary>
		public double? StocksCalcDataEps { get; private set; }

		/// <summary>
		/// Идентификатор валюты EPS
		/// </summary>
		public int? StocksCalcDataEpsCurrencyId { get; private set; }

		/// <summary>
		/// Валюта EPS
		/// </summary>
		public string StocksCalcDataEpsCurrencyName { get; private set; }

		/// <summary>
		/// Капитализация
		/// </summary>
		public double? Capitalization { get; private set; }

		/// <summary>
		/// Идентификатор валюты капитализации
		/// </summary>
		public int? CapitalizationCurrencyId { get; private set; }

		/// <summary>
		/// Валюта капитализации
		/// </summary>
		public string CapitalizationCurrencyName { get; private set; }

		/// <summary>
		/// Капитализация, USD
		/// </summary>
		public double? CapitalizationUSD { get; private set; }

		/// <summary>
		/// Дивидендная доходность
		/// </summary>
		public double? StocksDividendsYieldFourQuarters { get; private set; }

		/// <summary>
		/// Обычная цена
		/// </summary>
		public double? IndicativePrice { get; private set; }

		/// <summary>
		/// Обычная цена в USD
		/// </summary>
		public double? IndicativePriceUSD { get; private set; }

		/// <summary>
		/// Внутренний рейтинг
		/// </summary>
		public string EmitentRating { get; private set; }

		/// <summary>
		/// Ссылка
		/// </summary>
		public string CbLink { get; private set; }

		/// <summary>
		/// Страна эмитента
		/// </summary>
		public string EmitentsCountryName { get; private set; }

		/// <summary>
		/// Отрасль эмитента
		/// </summary>
		public string EmitentsBranchName { get; private set; }

		/// <summary>
		/// Вид акции
		/// </summary>
		public string StocksKindsName { get; private set; }

		#endregion // Поля

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="data">Словарь первой строки настроек Watchlist[стоки]</param>
		public WatchlistStockItem(Dictionary<string, string> data)
		{
			// Id is the only field read with the non-nullable int reader; all other numbers go
			// into nullable properties. The dictionary is passed by ref, so a reader may replace
			// the constructor's reference for the reads that follow.
			Id = GetValueAsInt(ref data, "id");
			User = GetValueAsIntOrNull(ref data, "user");
			// StockId reads the stocks_full_id column, not a stock_id one, so renaming the
			// property must not change this key.
			StockId = GetValueAsIntOrNull(ref data, "stocks_full_id");
			StockName = GetValueAsString(ref data, "stock_name");
			// The trading ground's id and name both come from the row, as do all the currency id
			// and name pairs further down.
			TradingGroundId = GetValueAsIntOrNull(ref data, "trading_ground_id");
			TradingGroundName = GetValueAsString (ref data, "trading_ground_name");
			GroupName = GetValueAsString(ref data, "group_name");
			// Quantity is read as a nullable double, so fractional amounts are kept as the server
			// sends them.
			Quantity = GetValueAsDoubleOrNull(ref data, "quantity");
			// Of the issuer fields, only the country id and the branch id have no name column
			// here; EmitentsCountryName and EmitentsBranchName stay null until their Update
			// methods run.
			EmitentsCountryId = GetValueAsIntOrNull(ref data, "emitents_country_id");
			EmitentsId = GetValueAsIntOrNull(ref data, "emitents_id");
			EmitentsName = GetValueAsString(ref data, "emitents_name");
			EmitentsBranchId = GetValueAsIntOrNull(ref data, "emitents_branch_id");
			// EmitentsRating reads the emitents_rating column, while EmitentRating further down
			// reads a separate emitent_rating column; the two are filled independently and can
			// hold different values.
			EmitentsRating = GetValueAsString (ref data, "emitents_rating");
			// The stock kind is stored only as an id; StocksKindsName is set later by
			// UpdateStocksKindsName.
			StocksKindsId = GetValueAsIntOrNull(ref data, "stocks_kinds_id");
			// ISIN, state registration number and ticker are kept as plain strings, with no format
			// check in this type.
			ISIN = GetValueAsString(ref data, "isin");
			StateRegNumber = GetValueAsString(ref data, "state_reg_number");
			Ticker = GetValueAsString(ref data, "ticker");
			// Nominal price, its currency id and its currency name are three separate columns; no
			// currency conversion happens in this type.
			NominalPrice = GetValueAsDoubleOrNull(ref data, "nominal_price");
			NominalPriceCurrencyId = GetValueAsIntOrNull(ref data, "nominal_price_currency_id");
			NominalPriceCurrencyName = GetValueAsString(ref data, "nominal_price_currency_name");
			// The dividend amount is a nullable double, and the record and ex-dividend dates go
			// through the date-string reader, so they remain strings.
			DividendSumm = GetValueAsDoubleOrNull(ref data, "dividend_summ");
			DividendDateOfCloseList = GetValueAsDateString(ref data, "dividend_date_of_close_list");
			DividendDateOfExDividend = GetValueAsDateString(ref data, "dividend_date_of_ex_dividend");
			// Date is read from the date column and, like every other date here, is kept as a
			// string rather than a DateTime.
			Date = GetValueAsDateString(ref data, "date");
			TradingGroundQuoteslistId = GetValueAsIntOrNull(ref data, "trading_ground_quoteslist_id");
			TradingGroundQuoteslistName = GetValueAsString(ref data, "trading_ground_quoteslist_name");
			CurrencyId = GetValueAsIntOrNull(ref data, "currency_id");
			CurrencyName = GetValueAsString(ref data, "currency_name");
			// Bid, ask and every price that follows are nullable doubles, so callers must handle a
			// null as well as a number for each quote.
			Bid = GetValueAsDoubleOrNull(ref data, "bid");
			Ask = GetValueAsDoubleOrNull(ref data, "ask");
			AvarPrice = GetValueAsDoubleOrNull(ref data, "avar_price");
			OpenPrice = GetValueAsDoubleOrNull(ref data, "open_price");
			MinPrice = GetValueAsDoubleOrNull(ref data, "min_price");
			MaxPrice = GetValueAsDoubleOrNull(ref data, "max_price");
			LastPrice = GetValueAsDoubleOrNull(ref data, "last_price");
			LegalClosePrice = GetValueAsDoubleOrNull(ref data, "legal_close_price");
			// Turnover and the number of deals are both read as doubles, including
			// AgreementNumber, even though it counts deals.
			Overturn = GetValueAsDoubleOrNull(ref data, "overturn");
			AgreementNumber = GetValueAsDoubleOrNull(ref data, "agreement_number");
			// The 1, 30 and 365 day volume changes come from three separate columns; none is
			// derived from another here.
			TradingsStocksChange1Day = GetValueAsDoubleOrNull(ref data, "tradings_stocks_change_1_day");
			TradingsStocksChange30Day = GetValueAsDoubleOrNull(ref data, "tradings_stocks_change_30_day");
			TradingsStocksChange365Day = GetValueAsDoubleOrNull(ref data, "tradings_stocks_change_365_day");
			// The 20, 50 and 200 day average prices are taken as sent; nothing here averages
			// LastPrice or any other field.
			AvgPrice20Day = GetValueAsDoubleOrNull(ref data, "avg_price_20_day");
			AvgPrice50Day = GetValueAsDoubleOrNull(ref data, "avg_price_50_day");
			AvgPrice200Day = GetValueAsDoubleOrNull(ref data, "avg_price_200_day");
			BeginCirculationDate = GetValueAsDateString(ref data, "begin_circulation_date");
			// IndexTypes holds the index types as a single string; this type doesn't split it into
			// parts.
			IndexTypes = GetValueAsString(ref data, "index_types");
			StocksLiquidity = GetValueAsDoubleOrNull(ref data, "stocks_liquidity");
			// P/E and EPS are read from their own columns rather than computed from LastPrice, and
			// the EPS currency has its own id and name columns.
			StocksCalcDataPeRatio = GetValueAsDoubleOrNull(ref data, "stocks_calc_data_pe_ratio");
			StocksCalcDataEps = GetValueAsDoubleOrNull(ref data, "stocks_calc_data_eps");
			StocksCalcDataEpsCurrencyId = GetValueAsIntOrNull(ref data, "stocks_calc_data_eps_currency_id");
			StocksCalcDataEpsCurrencyName = GetValueAsString(ref data, "stocks_calc_data_eps_currency_name");
			// Capitalization and CapitalizationUSD come from separate columns, so the USD figure
			// isn't converted from the local one here; IndicativePrice and IndicativePriceUSD work
			// the same way.
			Capitalization = GetValueAsDoubleOrNull(ref data, "capitalization");
			CapitalizationCurrencyId = GetValueAsIntOrNull(ref data, "capitalization_currency_id");
			CapitalizationCurrencyName = GetValueAsString(ref data, "capitalization_currency_name");
			CapitalizationUSD = GetValueAsDoubleOrNull(ref data, "capitalization_usd");
			StocksDividendsYieldFourQuarters = GetValueAsDoubleOrNull(ref data, "stocks_dividends_yield_four_quarters");
			IndicativePrice = GetValueAsDoubleOrNull(ref data, "indicative_price");
			IndicativePriceUSD = GetValueAsDoubleOrNull(ref data, "indicative_price_usd");
			EmitentRating = GetValueAsString(ref data, "emitent_rating");
			// CbLink is the last column read; the three name properties declared after it are set
			// only through the Update methods.
			CbLink = GetValueAsString(ref data, "cb_link");
		}

		/// <summary>
		/// Обновить название страны эмитента
		/// </summary>
		/// <param name="name">Название</param>
		public void UpdateEmitentsCountryName(string name)
		{
			// Overwrites any earlier name, and a null argument clears it; EmitentsCountryId stays
			// as read from the row.
			EmitentsCountryName = name;
		}

		/// <summary>
		/// Обновить название отрасли эмитента
		/// </summary>
		/// <param name="name">Название</param>
		public void UpdateEmitentsBranchName(string name)
		{
			// Overwrites the branch name only; EmitentsBranchId is not changed.
			EmitentsBranchName = name;
		}

		/// <summary>
		/// Обновить название вида акции
		/// </summary>
		/// <param name="name">Название</param>
		public void UpdateStocksKindsName(string name)
		{
			// Overwrites the kind name only; StocksKindsId is not changed.
			StocksKindsName = name;
		}

		#region Методы

		/// <summary>
		/// Поля для запроса
		/// </summary>
		/// <returns>Коллекцию строк</returns>
		public static string[] GetFieldsForRequest()
		{
			// Builds a new one-element array on every call, so callers can change the result
			// without affecting later calls.
			return new [] {

				"0"

			};
		}

		/// <summary>
		/// Парсинг
		/// </summary>
		/// <param name="data">Ответ сервера</param>
		/// <returns>Коллекцию инструментов</returns>
		public static List<WatchlistStockItem> Parse(List<Dictionary<string, string>> data)
		{
			// A null reply gives null rather than an empty list, and an empty list of rows gives
			// an empty list.
			if (data == null)
			{
				return null;
			}
			
			// ToList builds every entry immediately, so a reader exception on any row fails the
			// whole call with no partial result.
			return data.Select(c => new WatchlistStockItem(c)).ToList ();
		}

		#endregion // Методы

	}

}
