/*
 * Maps one row of a bond's trading history, given as a string-to-string dictionary keyed by column
 * names, onto a record of about seventy typed properties, using the value readers inherited from
 * SheetData. The constructor reads every key first. Only after that does it rewrite Date,
 * OfferDate and MaturityDate in place, so each conversion works on the raw text the row carried.
 * Parse turns a whole result set into records one row at a time, in the same order.
 * GetFieldsForRequest returns a fixed field array.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Data
{
	/// <summary>
	/// История торгов эмиссии по дате
	/// </summary>
	public class EmissionTsQuotesByPeriod : SheetData
	{
		#region Параметры

		/// <summary>
		/// ID выпуска
		/// </summary>
		public int Id { get; protected set; }

		/// <summary>
		/// ID площадки
		/// </summary>
		public int? TradingGroundId { get; protected set; }

		/// <summary>
		/// ID эмиссии
		/// </summary>
		public int? EmissionId { get; protected set; }

		/// <summary>
		/// Дата
		/// </summary>
		public string Date { get; protected set; }

		/// <summary>
		/// ID торговой системы
		/// </summary>
		public int? BoardId { get; protected set; }

		/// <summary>
		/// Название торговой системы
		/// </summary>
		public string BoardName { get; protected set; }

		/// <summary>
		/// Котировка на покупку
		/// </summary>
		public double? BuyingQuote { get; protected set; }

		/// <summary>
		/// Котировка на продажу
		/// </summary>
		public double? SellingQuote { get; protected set; }

		/// <summary>
		/// Спред между котировками
		/// </summary>
		public double? BidAskSpread { get; protected set; }

		/// <summary>
		/// Средняя цена
		/// </summary>
		public double? MidPrice { get; protected set; }

		/// <summary>
		/// Цена открытия
		/// </summary>
		public double? OpenPrice { get; protected set; }

		/// <summary>
		/// Цена минимальная
		/// </summary>
		public double? MinPrice { get; protected set; }

		/// <summary>
		/// Цена максимальная
		/// </summary>
		public double? MaxPrice { get; protected set; }

		/// <summary>
		/// Цена последней сделки
		/// </summary>
		public double? LastPrice { get; protected set; }

		/// <summary>
		/// Средневзвешенная цена
		/// </summary>
		public double? AvarPrice { get; protected set; }

		/// <summary>
		/// Рыночная цена
		/// </summary>
		public double? MarketPrice { get; protected set; }

		/// <summary>
		/// Рыночная цена 2
		/// </summary>
		public double? MarketPrice2 { get; protected set; }

		/// <summary>
		/// Official close price
		/// </summary>
		public double? AdmittedQuote { get; protected set; }

		/// <summary>
		/// Цена закрытия
		/// </summary>
		public double? LegalClosePrice { get; protected set; }

		/// <summary>
		/// Расчетная цена (НРД)
		/// </summary>
		public double? IndicativePrice { get; protected set; }

		/// <summary>
		/// Тип расчетной цены
		/// </summary>
		public string IndicativePriceType { get; protected set; }

		/// <summary>
		/// Расчетная доходность (НРД)
		/// </summary>
		public double? IndicativeYield { get; protected set; }

		/// <summary>
		/// Тип расчетной доходности (НРД)
		/// </summary>
		public string IndicativeYieldType { get; protected set; }

		/// <summary>
		/// Оборот
		/// </summary>
		public double? Overturn { get; protected set; }

		/// <summary>
		/// Количество сделок
		/// </summary>
		public int? AgreementNumber { get; protected set; }

		/// <summary>
		/// Объем
		/// </summary>
		public double? Volume { get; protected set; }

		/// <summary>
		/// Эффект дохода от клиринговой доходности
		/// </summary>
		public double? ClearanceProfitEffect { get; protected set; }

		/// <summary>
		/// Доходность по спросу
		/// </summary>
		public double? YtmBid { get; protected set; }

		/// <summary>
		/// Доходность по предложению
		/// </summary>
		public double? YtmOffer { get; protected set; }

		/// <summary>
		/// Доходность по закрытию %
		/// </summary>
		public double? YtmClose { get; protected set; }

		/// <summary>
		/// Доходность по последней сделке %
		/// </summary>
		public double? YtmLast { get; protected set; }

		/// <summary>
		/// НКД
		/// </summary>
		public double? Nkd { get; protected set; }

		/// <summary>
		/// Дюрация
		/// </summary>
		public double? Dur { get; protected set; }

		/// <summary>
		/// Модифицированная дюрация
		/// </summary>
		public double? DurMod { get; protected set; }

		/// <summary>
		/// Дата оферты / пута
		/// </summary>
		public string OfferDate { get; protected set; }

		/// <summary>
		/// Эффект дохода от оферты
		/// </summary>
		public double? OfferProfitEffect { get; protected set; }

		/// <summary>
		/// КД по спросу
		/// </summary>
		public double? YtoBid { get; protected set; }

		/// <summary>
		/// КД по предложению
		/// </summary>
		public double? YtoOffer { get; protected set; }

		/// <summary>
		/// КД по котировке последней сделки
		/// </summary>
		public double? YtoLast { get; protected set; }

		/// <summary>
		/// КД по котировке закрытия
		/// </summary>
		public double? YtoClose { get; protected set; }

		/// <summary>
		/// Дюр до даты оферты
		/// </summary>
		public double? DurTo { get; protected set; }

		/// <summary>
		/// Модифицированная дюрация до даты оферты
		/// </summary>
		public double? DurModTo { get; protected set; }

		/// <summary>
		/// G-спред
		/// </summary>
		public double? GSpread { get; protected set; }

		/// <summary>
		/// T-спред
		/// </summary>
		public double? TSpread { get; protected set; }

		/// <summary>
		/// Эмиссионный код бенчмарка
		/// </summary>
		public int? TSpreadBenchmark { get; protected set; }

        /// <summary>
		/// Порядок расположения облигаций на экране
		/// </summary>
		public int? Pos { get; protected set; }

		/// <summary>
		/// Название площадки
		/// </summary>
		public string TradingGroundName { get; protected set; }

		/// <summary>
		/// Код документа
		/// </summary>
		public string Document { get; protected set; }

		/// <summary>
		/// ISIN-код
		/// </summary>
		public string IsinCode { get; protected set; }

		/// <summary>
		/// ISIN-код 144a
		/// </summary>
		public string IsinCode144a { get; protected set; }

		/// <summary>
		/// Гос. номер выпуска
		/// </summary>
		public string StateRegNumber { get; protected set; }

		/// <summary>
		/// Ставка купона
		/// </summary>
		public double? EmissionCouponRate { get; protected set; }

		/// <summary>
		/// Дата погашения
		/// </summary>
		public string MaturityDate { get; protected set; }

		/// <summary>
		/// Код валюты
		/// </summary>
		public int? CurrencyId { get; protected set; }

		/// <summary>
		/// Валюта
		/// </summary>
		public string CurrencyName { get; protected set; }

		/// <summary>
		/// Документ бенчмарка
		/// </summary>
		public string TSpreadBenchmarkDocument { get; protected set; }

		/// <summary>
		/// Эффект дохода от купона
		/// </summary>
		public double? CouponProfitEffect { get; protected set; }

		/// <summary>
		/// КД по спросу
		/// </summary>
		public double? YtcBid { get; protected set; }

		/// <summary>
		/// КД по предложению
		/// </summary>
		public double? YtcOffer { get; protected set; }

		/// <summary>
		/// КД по котировке последней сделки
		/// </summary>
		public double? YtcLast { get; protected set; }

		/// <summary>
		/// КД по котировке закрытия
		/// </summary>
		public double? YtcClose { get; protected set; }

		/// <summary>
		/// Дюрация (Маколея)
		/// </summary>
		public double? Duration { get; protected set; }

		/// <summary>
		/// Модифицированная дюрация
		/// </summary>
		public double? ModifiedDuration { get; protected set; }

		/// <summary>
		/// Лет до погашения
		/// </summary>
		public double? YearsToMaturity { get; protected set; }

		/// <summary>
		/// Выпуклость
		/// </summary>
		public double? Convexity { get; protected set; }

		/// <summary>
		/// Выпуклость к оферте
		/// </summary>
		public double? ConvexityOffer { get; protected set; }

		/// <summary>
		/// PVBP (Дельта)
		/// </summary>
		public double? PVBP { get; protected set; }

		/// <summary>
		/// PVBP к оферте
		/// </summary>
		public double? PVBPOffer { get; protected set; }

		/// <summary>
		/// Объем (в млн. валюты выпуска)
		/// </summary>
		public double? VolumeMoney { get; protected set; }

		/// <summary>
		/// Точность расчетов для выпуска
		/// </summary>
		public int? PrecisionEmission { get; protected set; }

		#endregion Параметры

		/// <summary>
		/// Fills every property from one row. The setters are protected, so after construction only
		/// this constructor or a derived class can change the values. Each reader takes the
		/// dictionary by ref, as their signatures require.
		/// </summary>
		public EmissionTsQuotesByPeriod(Dictionary<string, string> data)
		{
			// Id is the only non-nullable number in the record and is read through GetValueAsInt.
			// Every other numeric column goes into a nullable property through an OrNull reader.
			Id							= GetValueAsInt			(ref data, "id");
			TradingGroundId				= GetValueAsIntOrNull	(ref data, "trading_ground_id");
			EmissionId					= GetValueAsIntOrNull	(ref data, "emission_id");
			// Date is first stored as raw text. The conversion block further down replaces it with
			// a formatted date only when conversion succeeds, so a value that cannot be converted
			// stays exactly as received.
			Date						= GetValueAsString	(ref data, "date");
			BoardId						= GetValueAsIntOrNull	(ref data, "board_id");
			BoardName					= GetValueAsString	(ref data, "board_name");
			// BidAskSpread and MidPrice are read from their own keys, not computed from
			// BuyingQuote and SellingQuote. The record therefore shows whatever values the row
			// holds, even if they do not agree.
			BuyingQuote					= GetValueAsDoubleOrNull(ref data, "buying_quote");
			SellingQuote				= GetValueAsDoubleOrNull(ref data, "selling_quote");
			BidAskSpread				= GetValueAsDoubleOrNull(ref data, "bid_ask_spread");
			MidPrice					= GetValueAsDoubleOrNull(ref data, "mid_price");
			OpenPrice					= GetValueAsDoubleOrNull(ref data, "open_price");
			MinPrice					= GetValueAsDoubleOrNull(ref data, "min_price");
			MaxPrice					= GetValueAsDoubleOrNull(ref data, "max_price");
			LastPrice					= GetValueAsDoubleOrNull(ref data, "last_price");
			AvarPrice					= GetValueAsDoubleOrNull(ref data, "avar_price");
			// The keys marketprice, marketprice2, admittedquote and legalcloseprice have no
			// underscores, unlike their neighbours. Each property is found only by its key string,
			// so these must stay spelled exactly as they are.
			MarketPrice					= GetValueAsDoubleOrNull(ref data, "marketprice");
			MarketPrice2				= GetValueAsDoubleOrNull(ref data, "marketprice2");
			AdmittedQuote				= GetValueAsDoubleOrNull(ref data, "admittedquote");
			LegalClosePrice				= GetValueAsDoubleOrNull(ref data, "legalcloseprice");
			IndicativePrice				= GetValueAsDoubleOrNull(ref data, "indicative_price");
			// The price type and yield type are kept as free text next to their numeric values and
			// are not checked against any list.
			IndicativePriceType			= GetValueAsString	(ref data, "indicative_price_type");
			IndicativeYield				= GetValueAsDoubleOrNull(ref data, "indicative_yield");
			IndicativeYieldType			= GetValueAsString	(ref data, "indicative_yield_type");
			Overturn					= GetValueAsDoubleOrNull(ref data, "overturn");
			// AgreementNumber is a count of deals, so it is read as a nullable int, not as a
			// double like the turnover and volume columns around it.
			AgreementNumber				= GetValueAsIntOrNull	(ref data, "agreement_number");
			Volume						= GetValueAsDoubleOrNull(ref data, "volume");
			ClearanceProfitEffect		= GetValueAsDoubleOrNull(ref data, "clearance_profit_effect");
			YtmBid						= GetValueAsDoubleOrNull(ref data, "ytm_bid");
			YtmOffer					= GetValueAsDoubleOrNull(ref data, "ytm_offer");
			YtmClose					= GetValueAsDoubleOrNull(ref data, "ytm_close");
			YtmLast						= GetValueAsDoubleOrNull(ref data, "ytm_last");
			Nkd							= GetValueAsDoubleOrNull(ref data, "nkd");
			// Dur and DurMod come from the dur and dur_mod keys. Duration and ModifiedDuration,
			// further down, come from duration and modified_duration. The two pairs are filled
			// independently and nothing here makes them agree.
			Dur							= GetValueAsDoubleOrNull(ref data, "dur");
			DurMod						= GetValueAsDoubleOrNull(ref data, "dur_mod");
			// OfferDate is read as raw text. Like Date and MaturityDate, it is rewritten by its
			// own conversion block after all keys have been read.
			OfferDate					= GetValueAsString	(ref data, "offer_date");
			OfferProfitEffect			= GetValueAsDoubleOrNull(ref data, "offer_profit_effect");
			// The yto_ keys fill the Yto properties and the ytc_ keys further down fill the Ytc
			// ones. Both groups carry the same doc comments, so only the key prefix tells them
			// apart.
			YtoBid						= GetValueAsDoubleOrNull(ref data, "yto_bid");
			YtoOffer					= GetValueAsDoubleOrNull(ref data, "yto_offer");
			YtoLast						= GetValueAsDoubleOrNull(ref data, "yto_last");
			YtoClose					= GetValueAsDoubleOrNull(ref data, "yto_close");
			DurTo						= GetValueAsDoubleOrNull(ref data, "dur_to");
			DurModTo					= GetValueAsDoubleOrNull(ref data, "dur_mod_to");
			GSpread						= GetValueAsDoubleOrNull(ref data, "g_spread");
			TSpread						= GetValueAsDoubleOrNull(ref data, "t_spread");
			// TSpreadBenchmark holds the benchmark's numeric code, and TSpreadBenchmarkDocument
			// further down holds its document string. They come from separate columns and are not
			// checked against each other.
			TSpreadBenchmark			= GetValueAsIntOrNull	(ref data, "t_spread_benchmark");
		    // Pos keeps the display position exactly as given. Parse does not sort by it, so
		    // records stay in the order of the incoming rows.
		    Pos                         = GetValueAsIntOrNull   (ref data, "pos");
			TradingGroundName			= GetValueAsString	(ref data, "trading_ground_name");
			Document					= GetValueAsString	(ref data, "document");
			IsinCode					= GetValueAsString	(ref data, "isin_code");
			IsinCode144a				= GetValueAsString	(ref data, "isin_code_144a");
			StateRegNumber				= GetValueAsString	(ref data, "state_reg_number");
			// The coupon rate is stored as read from emission_coupon_rate, with no percent scaling
			// applied here.
			EmissionCouponRate			= GetValueAsDoubleOrNull(ref data, "emission_coupon_rate");
			MaturityDate				= GetValueAsString	(ref data, "maturity_date");
			// CurrencyId and CurrencyName come from separate keys and are not looked up against
			// each other.
			CurrencyId					= GetValueAsIntOrNull	(ref data, "currency_id");
			CurrencyName				= GetValueAsString	(ref data, "currency_name");
			TSpreadBenchmarkDocument	= GetValueAsString	(ref data, "t_spread_benchmark_document");
			CouponProfitEffect			= GetValueAsDoubleOrNull(ref data, "coupon_profit_effect");
			YtcBid						= GetValueAsDoubleOrNull(ref data, "ytc_bid");
			YtcOffer					= GetValueAsDoubleOrNull(ref data, "ytc_offer");
			YtcLast						= GetValueAsDoubleOrNull(ref data, "ytc_last");
			YtcClose					= GetValueAsDoubleOrNull(ref data, "ytc_close");
			Duration					= GetValueAsDoubleOrNull(ref data, "duration");
			ModifiedDuration			= GetValueAsDoubleOrNull(ref data, "modified_duration");
			YearsToMaturity				= GetValueAsDoubleOrNull(ref data, "years_to_maturity");
			Convexity					= GetValueAsDoubleOrNull(ref data, "convexity");
			ConvexityOffer				= GetValueAsDoubleOrNull(ref data, "convexity_offer");
			// PVBP and PVBPOffer form a pair, as do Convexity and ConvexityOffer. In each pair the
			// second member is read from the _offer key, and each value is read on its own.
			PVBP						= GetValueAsDoubleOrNull(ref data, "pvbp");
			PVBPOffer					= GetValueAsDoubleOrNull(ref data, "pvbp_offer");
			VolumeMoney					= GetValueAsDoubleOrNull(ref data, "volume_money");
			// PrecisionEmission is stored as received. None of the prices or yields in this record
			// are rounded to it here.
			PrecisionEmission			= GetValueAsIntOrNull	(ref data, "precision_emission");

			{
				// Each conversion sits in its own block, so the out variable named converted can
				// be declared three times without a clash.
				string converted;
				// Conversion is tried only for text that is not null or empty. When the Try call
				// reports success, Date becomes a yyyy-MM-dd string (four-digit year, two-digit
				// month and day). When it fails, Date keeps its raw text and does not become null.
				if (!string.IsNullOrEmpty(Date) && Libs.Utils.TryConvertUnixTimeStampToDateTimeAndFormat(Date, out converted, "yyyy-MM-dd"))
					Date = converted;
			}

			{
				string converted;
				// OfferDate follows the same rule. Null or empty text is left untouched, a
				// successful conversion gives yyyy-MM-dd text, and a failed one keeps the original
				// string.
				if (!string.IsNullOrEmpty(OfferDate) && Libs.Utils.TryConvertUnixTimeStampToDateTimeAndFormat(OfferDate, out converted, "yyyy-MM-dd"))
					OfferDate = converted;
			}

			{
				string converted;
				// MaturityDate follows the same rule. The three dates are converted independently,
				// so one row can end up with some dates formatted and others still raw.
				if (!string.IsNullOrEmpty(MaturityDate) && Libs.Utils.TryConvertUnixTimeStampToDateTimeAndFormat(MaturityDate, out converted, "yyyy-MM-dd"))
					MaturityDate = converted;
			}
		}

		/// <summary>
		/// Builds one record per row, in input order. A null list gives null, not an empty list, so
		/// callers must check for it; an empty list gives an empty list. If any reader throws for a
		/// row, the exception leaves Parse and no list is returned.
		/// </summary>
		public static List<EmissionTsQuotesByPeriod> Parse(List<Dictionary<string, string>> data)
		{
			if (data == null) return null;
			return data.Select(c => new EmissionTsQuotesByPeriod(c)).ToList();
		}

		/// <summary>
		/// A new one-element array is created on every call, so a caller that changes it does not
		/// affect later calls. Its single entry is not one of the keys the constructor reads.
		/// </summary>
		public static string[] GetFieldsForRequest()
		{
			return new[] { "0" };
		}
	}
}
