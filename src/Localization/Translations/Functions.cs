/*
 * Builds one string-to-string table of user-facing texts for the spreadsheet functions, in Russian
 * or in English, through two private fill methods that write into the same dictionary. Keys follow
 * a fixed scheme: a few plain status keys, then a "<Function>_description" key per function and a
 * "<Function>_<Argument>_description" key per argument. Argument wordings that recur across many
 * functions sit in static readonly strings, one Russian set and one English set, so each recurring
 * text is written once and stored by reference at every key that needs it. Both fill methods
 * assign through the indexer, so for any key both write, the table holds whichever language was
 * filled last.
 */
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
  /// <summary>
  /// Sealed, so no subclass can add keys or change how the two fill routines populate the table.
  /// The only state is the instance dictionary, and the static text fields are read-only values
  /// shared by every instance.
  /// </summary>
  public sealed class Functions
  {
    /// <summary>
    /// Per-instance table, created empty by the field initializer before any method of the instance
    /// can run. A Dictionary&lt;string, string&gt; built without a comparer uses ordinal,
    /// case-sensitive matching, so the ETFNAVusd key and one ending in "USD" would be two separate
    /// entries. Values may be null, as the in_function_wizard entry shows. Reading a key that was
    /// never written through the indexer throws KeyNotFoundException, while TryGetValue returns
    /// false, so a reader must choose which behaviour it wants for a missing key.
    /// </summary>
    private Dictionary<string, string> _translation = new Dictionary<string, string>();

    /// <summary>
    /// Russian text shared by every BondID argument. Keeping it in one field means a change to the
    /// list of accepted identifier kinds reaches every bond function at once, instead of needing
    /// the same edit in well over a hundred assignments.
    /// </summary>
    static readonly string BOND_ID_REQUIRED_RU = "обязательный аргумент. Идентификатор облигации. В качестве идентификатора могут выступать: ISIN RegS, ISIN 144A, CUSIP RegS, CUSIP 144A, государственный регистрационный номер, id в базе Galnerel";
    /// <summary>
    /// Russian text for the CPrice argument of the Calc functions. It states that the price is a
    /// percentage of face value, so a user enters 98.5 for a bond quoted at 98.5 percent of par,
    /// not a currency amount.
    /// </summary>
    static readonly string CLEAN_PRICE_REQUIRED_RU = "обязательный аргумент. Чистая цена в процентах от номинала";
    /// <summary>
    /// Identical to the required calculation-date text below except for the leading optional
    /// marker. In FillRussian only the IndexValue date argument uses this optional form.
    /// </summary>
    static readonly string DATE_OF_CALCULATION_OPTIONAL_RU = "необязательный аргумент. Дата расчета";
    /// <summary>
    /// Calculation-date text. Whether a date argument gets this text or the trading-date text is
    /// decided key by key, not by function family, so look at the individual assignment before
    /// changing either wording.
    /// </summary>
    static readonly string DATE_OF_CALCULATION_REQUIRED_RU = "обязательный аргумент. Дата расчета";
    /// <summary>
    /// Trading-date text, used mostly where the value is a quote or a yield taken from a trading
    /// day: bid, ask, close, last and indicative prices, ETF and fund quotes and the stock price
    /// functions.
    /// </summary>
    static readonly string DATE_OF_TRADING_REQUIRED_RU = "обязательный аргумент. Дата торгов";
    /// <summary>
    /// Date text for the dividend, distribution and record-date functions. Every Russian key that
    /// uses it is followed by a DateRule key, because that rule decides what comes back when the
    /// given date itself has no record.
    /// </summary>
    static readonly string DATE_OF_DIVIDEND_REQUIRED_RU = "обязательный аргумент. Дата для получения информации по экс-дивидендной дате";
    /// <summary>
    /// Two-line text: the label, then Environment.NewLine, which is a carriage return plus line
    /// feed on Windows, then the note that today is the default. As a static readonly initializer
    /// the concatenation runs once, when the type is initialized, and every key that uses it
    /// receives the same string instance.
    /// </summary>
    static readonly string DATE_OPTIONAL_RU = "необязательный аргумент. Дата." + System.Environment.NewLine + "В качестве даты по умолчанию выступает сегодня";
    /// <summary>
    /// Shared date-rule text. It documents three values: PREV falls back to the nearest earlier
    /// record, FOLL to the nearest later one, and NA gives the no-data text; the stated default is
    /// PREV. Example: with records only on day 10 and day 20 and a request for day 15, PREV gives
    /// day 10's value, FOLL gives day 20's, and NA gives no data. The IFRS rule is written out
    /// separately because its stated default is NA.
    /// </summary>
    static readonly string DATE_RULE_OPTIONAL_RU = "необязательный аргумент. Правило получения информации, может принимать значения \"PREV\" или \"FOLL\", или \"NA\". По умолчанию параметр принимает значение \"PREV\". Если передать \"PREV\", то если за переданную дату нет данных, возвращается ближайшее прошлое значение. Если передать \"FOLL\", то если за переданную дату нет данных, возвращается ближайшее будущее значение. Если передать \"NA\", то если за переданную дату нет данных, возвращается \"Нет данных\"";
    /// <summary>
    /// ETF identifier text. The ETF keys use the argument segment EtfID, and lookups must match
    /// that exact casing.
    /// </summary>
    static readonly string ETF_ID_REQUIRED_RU = "обязательный аргумент. Идентификатор ETF (ISIN, id в базе Galnerel)";
    /// <summary>
    /// Mutual fund identifier text for the MutualFund keys, whose argument segment is FundID.
    /// </summary>
    static readonly string FUND_ID_REQUIRED_RU = "обязательный аргумент. Идентификатор фонда (ISIN, id в базе Galnerel)";
    /// <summary>
    /// Index identifier text for every IndexID argument. Unlike the bond and stock texts, it lists
    /// no accepted identifier kinds.
    /// </summary>
    static readonly string INDEX_ID_REQUIRED_RU = "обязательный аргумент. Идентификатор индекса";
    /// <summary>
    /// Generic instrument identifier text. In FillRussian only the Code argument of InstrumentType
    /// uses it.
    /// </summary>
    static readonly string INSTRUMENT_ID_REQUIRED_RU = "обязательный аргумент. Идентификатор инструмента";
    /// <summary>
    /// Stock identifier text. It lists four identifier kinds, fewer than the bond text, and is used
    /// by every StockID argument.
    /// </summary>
    static readonly string STOCK_ID_SHORT_REQUIRED_RU = "обязательный аргумент. Идентификатор акции (ISIN, CUSIP, рег. номер, id в базе Galnerel)";
    /// <summary>
    /// Optional trading-floor text. It names a default estimation floor used when the argument is
    /// left out and points the user to the floor directory in the add-in's main menu. It is used
    /// wherever the floor may be omitted, mostly in the bond quote and yield functions.
    /// </summary>
    static readonly string TRADING_FLOOR_ID_OPTIONAL_RU = "необязательный аргумент. Идентификатор торговой площадки. В качестве торговой площадки по умолчанию выступает Galnerel Estimation. Список торговых площадок с идентификаторами доступен в справочнике \"Торговые площадки\" в разделе \"Справочник\" в главном меню надстройки";
    /// <summary>
    /// Required trading-floor text: the same directory pointer with no default sentence. It goes to
    /// functions that cannot choose a floor on their own, such as the stock, ETF, fund and
    /// online-quote functions.
    /// </summary>
    static readonly string TRADING_FLOOR_ID_REQUIRED_RU = "обязательный аргумент. Идентификатор торговой площадки. Список торговых площадок с идентификаторами доступен в справочнике \"Торговые площадки\" в разделе \"Справочник\" в главном меню надстройки";

    /// <summary>
    /// Writes the Russian entries. The indexer adds a missing key or overwrites an existing one, so
    /// running this twice changes nothing, and running it after FillEnglish turns every key both
    /// methods define back into Russian. Each function block sets the function description first
    /// and then one entry per argument. A Dictionary keeps no order, so that sequence only helps a
    /// reader. Entries that take an RU constant store a reference to that shared string, not a
    /// separate copy.
    /// </summary>
    private void FillRussian()
    {
      // Russian no-data text. The Russian date-rule texts quote this exact wording as the NA
      // result, so the two should be kept in step when either one is edited.
      _translation["no_data"] = "Нет данных";
      // Russian text for the data-fetching state; the English fill writes its own wording under
      // the same key.
      _translation["fetching_data"] = "Получение данных";
      // Stored as an explicit null rather than left out, so ContainsKey is true for this key while
      // its value is null. A reader must handle a null value here rather than a missing key.
      // FillEnglish also writes null, so the entry is null whichever language was filled last.
      _translation["in_function_wizard"] = null;
      // Status and error texts follow, one per case: authorization required, server timeout, data
      // error and unknown error. None of these plain keys ends in _description, which keeps them
      // apart from the function entries in the shared key space.
      _translation["user_not_authorized"] = "Требуется авторизация Galnerel";
      _translation["timeout"] = "Сервер не отвечает";
      _translation["error"] = "Ошибка при получении данных";
      _translation["unknown_error"] = "Неизвестная ошибка";
      // Localized yes and no words. The Russian classification descriptions further down put these
      // same words in quotes when they explain their results, so the two sets of texts should
      // change together.
      _translation["result_yes"] = "да";
      _translation["result_no"] = "нет";
      // Name of the function category the wizard groups these functions under, in Russian.
      _translation["wizard_category"] = "Функции Galnerel";
      // Russian compiled-help (.chm) file name. FillEnglish writes a different file name under the
      // same key, which is how one help key serves both languages.
      _translation["help_file"] = "GalnerelFunctionsHelpRussian.chm";
      // First function block and the clearest example of the key scheme: the ACI function's BondID
      // argument becomes the key ACI name plus "_BondID_description" and receives
      // BOND_ID_REQUIRED_RU, and its Date argument receives the required calculation-date text.
      // ACI therefore documents exactly two arguments, both required.
      _translation["GalnerelACI_description"] = "Возвращает накопленный купонный доход облигации в валюте номинала";
      _translation["GalnerelACI_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelACI_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      // Admitted price documents three arguments: bond, calculation date and trading floor. The
      // floor gets the required text because this function's description offers no default floor.
      _translation["GalnerelAdmittedPrice_description"] = "Возвращает признаваемую котировку облигации";
      _translation["GalnerelAdmittedPrice_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelAdmittedPrice_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelAdmittedPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Amortization date and amortization sum (next block) both take the optional date whose text
      // says today is the default, so either function can be called with the bond identifier
      // alone.
      _translation["GalnerelAmortizationDate_description"] = "Возвращает дату ближайшей амортизации относительно заданной даты";
      _translation["GalnerelAmortizationDate_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelAmortizationDate_Date_description"] = DATE_OPTIONAL_RU;
      _translation["GalnerelAmortizationSum_description"] = "Возвращает размер ближайшей амортизации в валюте выпуска относительно заданной даты";
      _translation["GalnerelAmortizationSum_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelAmortizationSum_Date_description"] = DATE_OPTIONAL_RU;
      // First of the classification flags. The text promises the quoted yes or no word, and each
      // flag block has only the one BondID argument key.
      _translation["GalnerelAmortizedBonds_description"] = "Возвращает \"да\", если эмиссия классифицируется как \"Амортизационные\". В противном случае возвращается \"нет\"";
      _translation["GalnerelAmortizedBonds_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Issue amount needs only the bond identifier.
      _translation["GalnerelAmount_description"] = "Возвращает объем эмиссии";
      _translation["GalnerelAmount_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Start of the quote family (ask, bid, close, last, indicative and their yields). Each block
      // takes the bond, a required trading date and the optional floor, so the same four-key shape
      // repeats and only the function segment and the description change.
      _translation["GalnerelAskPrice_description"] = "Возвращает котировку облигации на продажу (ask) в процентах от номинала";
      _translation["GalnerelAskPrice_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelAskPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelAskPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      // Yield to maturity at the ask price, stated in percent per annum; same three arguments as
      // the ask price block.
      _translation["GalnerelAskYTM_description"] = "Возвращает доходность облигации к погашению по цене ask в процентах годовых";
      _translation["GalnerelAskYTM_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelAskYTM_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelAskYTM_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      // Yield to the offer date at the ask price; the argument keys mirror the maturity variant
      // above.
      _translation["GalnerelAskYTP_description"] = "Возвращает доходность облигации к оферте по цене ask в процентах годовых";
      _translation["GalnerelAskYTP_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelAskYTP_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelAskYTP_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      // Average price uses the calculation-date text where ask and bid use the trading-date text,
      // and it keeps the optional floor.
      _translation["GalnerelAvgPrice_description"] = "Возвращает средневзвешенную цену облигации";
      _translation["GalnerelAvgPrice_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelAvgPrice_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelAvgPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      // Beta coefficient takes a stock and a required floor but no date, so the block has only two
      // argument keys.
      _translation["GalnerelBetaCoefficient_description"] = "Возвращает значение β–коэффициента по коду акции и id торговой площадки";
      _translation["GalnerelBetaCoefficient_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelBetaCoefficient_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Bid side mirrors the three ask blocks key for key; only the function segment and the side
      // named in each description differ.
      _translation["GalnerelBidPrice_description"] = "Возвращает котировку облигации на покупку (bid) в процентах от номинала";
      _translation["GalnerelBidPrice_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelBidPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelBidPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      _translation["GalnerelBidYTM_description"] = "Возвращает доходность облигации к погашению по цене bid в процентах годовых";
      _translation["GalnerelBidYTM_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelBidYTM_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelBidYTM_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      _translation["GalnerelBidYTP_description"] = "Возвращает доходность облигации к оферте по цене bid в процентах годовых";
      _translation["GalnerelBidYTP_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelBidYTP_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelBidYTP_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      // Last-quote date searches a fixed look-back window stated in the text (40 days) and takes
      // no date argument at all, only the bond, an optional floor and an optional price type.
      _translation["GalnerelBondLastPriceDate_description"] = "Возвращает дату последней котировки эмиссии по выбранной торговой площадке за последние 40 дней";
      _translation["GalnerelBondLastPriceDate_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelBondLastPriceDate_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      // Price type accepts the eleven names listed in quotes, with Indicative as the default. The
      // quotes show the user that the names are typed as strings.
      _translation["GalnerelBondLastPriceDate_PriceType_description"] = "необязательный аргумент. Тип цены, для которой определяется последняя дата: \"Bid\", \"Ask\", \"Open\", \"Close\", \"Indicative\", \"Last\", \"Min\", \"Max\", \"Average\", \"Market\" или \"Admitted\". По умолчанию выбирается цена \"Indicative\"";
      // Issue name needs only the bond identifier.
      _translation["GalnerelBondName_description"] = "Возвращает название эмиссии";
      _translation["GalnerelBondName_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Priority floor returns one floor id for a bond on a trading date, and the next block
      // returns all floors for the same inputs. Neither has a floor argument, because the floor is
      // the result.
      _translation["GalnerelBondTradingFloorPriority_description"] = "Возвращает id приоритетной биржи, на которой были цены для выбранной облигации на указанную дату";
      _translation["GalnerelBondTradingFloorPriority_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelBondTradingFloorPriority_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelBondTradingFloorsAll_description"] = "Возвращает id всех бирж, на которых были цены для выбранной облигации на указанную дату";
      _translation["GalnerelBondTradingFloorsAll_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelBondTradingFloorsAll_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      // Start of the Calc family. Every block takes a bond, a date and a clean price supplied by
      // the user, and ends with a CPrice key that points at the shared clean-price text. Convexity
      // here is measured to maturity.
      _translation["GalnerelCalcConv_description"] = "Возвращает выпуклость к погашению";
      _translation["GalnerelCalcConv_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcConv_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelCalcConv_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      // Convexity to the offer date; same three-argument shape as convexity to maturity.
      _translation["GalnerelCalcConvToPutCall_description"] = "Возвращает выпуклость к оферте";
      _translation["GalnerelCalcConvToPutCall_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcConvToPutCall_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelCalcConvToPutCall_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      // Current yield in percent per annum, again from the supplied clean price.
      _translation["GalnerelCalcCY_description"] = "Возвращает текущую доходность в процентах годовых";
      _translation["GalnerelCalcCY_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcCY_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelCalcCY_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      // Duration to maturity is reported in days according to the text, and the put/call variant
      // in the next block uses the same unit.
      _translation["GalnerelCalcDuration_description"] = "Возвращает дюрацию к погашению в днях";
      _translation["GalnerelCalcDuration_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcDuration_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelCalcDuration_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      _translation["GalnerelCalcDurationToPutCall_description"] = "Возвращает дюрацию к оферте в днях";
      _translation["GalnerelCalcDurationToPutCall_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcDurationToPutCall_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelCalcDurationToPutCall_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      // Discount margin in basis points. This block and the three FRN blocks after it take the
      // required calculation date and the clean price.
      _translation["GalnerelCalcFRNDM_description"] = "Возвращает Discount Margin в б.п.";
      _translation["GalnerelCalcFRNDM_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcFRNDM_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelCalcFRNDM_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      // The estimated FRN duration is stated in years, while the Calc durations above are stated
      // in days, so results from the two families are in different units.
      _translation["GalnerelCalcFRNDurationEstimated_description"] = "Возвращает дюрацию к погашению (лет) теоретическую облигации с плавающей ставкой (FRN)";
      _translation["GalnerelCalcFRNDurationEstimated_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcFRNDurationEstimated_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelCalcFRNDurationEstimated_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      // Modified FRN duration; same three arguments as the estimate above.
      _translation["GalnerelCalcFRNModifiedDurationEstimated_description"] = "Возвращает модифицированную дюрацию к погашению теоретическую облигации с плавающей ставкой (FRN)";
      _translation["GalnerelCalcFRNModifiedDurationEstimated_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcFRNModifiedDurationEstimated_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelCalcFRNModifiedDurationEstimated_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      // Theoretical yield to maturity in percent; same three arguments as the other FRN blocks.
      _translation["GalnerelCalcFRNYTMest_description"] = "Возвращает доходность к погашению теоретическую в процентах";
      _translation["GalnerelCalcFRNYTMest_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcFRNYTMest_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelCalcFRNYTMest_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      // G-spread in basis points from the supplied clean price.
      _translation["GalnerelCalcGSpread_description"] = "Возвращает G-Spread (в б.п.) в зависимости от эмиссии";
      _translation["GalnerelCalcGSpread_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcGSpread_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelCalcGSpread_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      // Modified durations to maturity and, in the next block, to the offer date; both use the
      // calculation date.
      _translation["GalnerelCalcModifiedDurationToMaturity_description"] = "Возвращает модифицированную дюрацию к погашению";
      _translation["GalnerelCalcModifiedDurationToMaturity_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcModifiedDurationToMaturity_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelCalcModifiedDurationToMaturity_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      _translation["GalnerelCalcModifiedDurationToPutCall_description"] = "Возвращает модифицированную дюрацию к оферте";
      _translation["GalnerelCalcModifiedDurationToPutCall_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcModifiedDurationToPutCall_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelCalcModifiedDurationToPutCall_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      // PVBP: the absolute change in dirty price when the yield to maturity moves by one basis
      // point (0.01 percentage point); the next block does the same for yield to the offer date. A
      // value of 0.05 means the dirty price moves by 0.05 for that one-point shift.
      _translation["GalnerelCalcPVBPToMaturity_description"] = "Возвращает абсолютную величину изменения грязной цены облигации при изменении ее доходности к погашению на один базисный пункт";
      _translation["GalnerelCalcPVBPToMaturity_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcPVBPToMaturity_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelCalcPVBPToMaturity_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      _translation["GalnerelCalcPVBPToPutCall_description"] = "Возвращает абсолютную величину изменения грязной цены облигации при изменении ее доходности к оферте на один базисный пункт";
      _translation["GalnerelCalcPVBPToPutCall_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcPVBPToPutCall_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelCalcPVBPToPutCall_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      // Yield to best: the highest of the yields to each put date and the yield to maturity. With
      // yields of 8.1, 8.4 and 7.9 percent the result is 8.4. The next block returns the date at
      // which that best yield is reached.
      _translation["GalnerelCalcYTB_description"] = "Возвращает наибольшее значение доходности в процентах годовых (YTB – yield to best) из всех доходностей, рассчитанных до опционов типа put, и доходности к погашению";
      _translation["GalnerelCalcYTB_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcYTB_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelCalcYTB_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      _translation["GalnerelCalcYTBdate_description"] = "Возвращает дату реализации YTB (yield to best)";
      _translation["GalnerelCalcYTBdate_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcYTBdate_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelCalcYTBdate_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      // Plain, nominal and simple yields to maturity (this and the next two blocks). The
      // simple-yield text says the result is a fraction, so 0.085 stands for 8.5 percent, while
      // the plain and nominal yields are in percent.
      _translation["GalnerelCalcYTM_description"] = "Возвращает доходность к погашению в процентах годовых";
      _translation["GalnerelCalcYTM_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcYTM_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelCalcYTM_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      _translation["GalnerelCalcYTMnom_description"] = "Возвращает номинальную доходность к погашению в процентах годовых";
      _translation["GalnerelCalcYTMnom_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcYTMnom_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelCalcYTMnom_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      _translation["GalnerelCalcYTMsim_description"] = "Возвращает простую доходность к погашению в процентах годовых, выраженную в долях";
      _translation["GalnerelCalcYTMsim_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcYTMsim_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelCalcYTMsim_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      // The yields to the offer date follow the same pattern: plain, nominal to the nearest
      // put/call, and simple, the last again expressed as a fraction.
      _translation["GalnerelCalcYTP_description"] = "Возвращает доходность к оферте в процентах годовых";
      _translation["GalnerelCalcYTP_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcYTP_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelCalcYTP_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      _translation["GalnerelCalcYTPnom_description"] = "Возвращает номинальную доходность к ближайшей оферте Put/Call в процентах годовых";
      _translation["GalnerelCalcYTPnom_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcYTPnom_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelCalcYTPnom_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      _translation["GalnerelCalcYTPsim_description"] = "Возвращает простую доходность к оферте в процентах годовых, выраженную в долях";
      _translation["GalnerelCalcYTPsim_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcYTPsim_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelCalcYTPsim_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      // Yield to worst: the lowest of the yields to each call date and the yield to maturity, so
      // 8.1, 7.6 and 8.0 percent give 7.6. Its date follows in the next block.
      _translation["GalnerelCalcYTW_description"] = "Возвращает наименьшее значение доходности в процентах годовых (YTW – yield to worst) из всех доходностей, рассчитанных до опционов типа сall, и доходности к погашению";
      _translation["GalnerelCalcYTW_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcYTW_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelCalcYTW_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      _translation["GalnerelCalcYTWdate_description"] = "Возвращает дату реализации YTW (yield to worst)";
      _translation["GalnerelCalcYTWdate_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcYTWdate_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelCalcYTWdate_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      // Calculated Z-spread in basis points, with a fourth, optional CalcTo argument that picks
      // the curve.
      _translation["GalnerelCalcZSpread_description"] = "Возвращает Z-Spread (в б.п.) к G-Curve или Z-Spread к свопам в зависимости от выбранного параметра: к свопам или к G-кривой";
      _translation["GalnerelCalcZSpread_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCalcZSpread_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelCalcZSpread_CPrice_description"] = CLEAN_PRICE_REQUIRED_RU;
      // CalcTo takes 0 for the G-curve or 1 for swaps, and 0 is the default. The later quote-based
      // ZSpread block documents three values, so the two spread functions keep separate texts.
      _translation["GalnerelCalcZSpread_CalcTo_description"] = "необязательный аргумент. Принимает значения 0 - к G-Curve, 1 - к свопам. В качестве значения по умолчанию выступает 0 - к G-Curve";
      // Nearest future call date; bond identifier only.
      _translation["GalnerelCallDate_description"] = "Возвращает дату ближайшей будущей оферты типа Call";
      _translation["GalnerelCallDate_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Membership in the central bank's latest lombard list, answered with the yes or no word.
      _translation["GalnerelCbrfLombard_description"] = "Возвращает \"да\", если эмиссия есть в последнем ломбардном списке ЦБ РФ. В противном случае возвращается \"нет\"";
      _translation["GalnerelCbrfLombard_BondID_description"] = BOND_ID_REQUIRED_RU;
      // CFI RegS identifier of the issue.
      _translation["GalnerelCFI_description"] = "Возвращает идентификатор эмиссии CFI RegS";
      _translation["GalnerelCFI_BondID_description"] = BOND_ID_REQUIRED_RU;
      // This works in the opposite direction to the Calc family: given a yield, it returns the
      // clean price in percent of par. The third argument is YTM here and YTP in the next block,
      // and each has its own inline text because no shared constant fits.
      _translation["GalnerelCleanPriceCalcYTM_description"] = "Возвращает чистую цену в процентах от номинала по доходности эфф. к погашению";
      _translation["GalnerelCleanPriceCalcYTM_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCleanPriceCalcYTM_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelCleanPriceCalcYTM_YTM_description"] = "обязательный аргумент. Доходность эфф. к погашению";
      _translation["GalnerelCleanPriceCalcYTP_description"] = "Возвращает чистую цену в процентах от номинала по доходности эфф. к оферте";
      _translation["GalnerelCleanPriceCalcYTP_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCleanPriceCalcYTP_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelCleanPriceCalcYTP_YTP_description"] = "обязательный аргумент. Доходность эфф. к оферте";
      // Close price and its two yields repeat the quote-family shape: bond, trading date, optional
      // floor.
      _translation["GalnerelClosePrice_description"] = "Возвращает цену закрытия облигации в процентах от номинала";
      _translation["GalnerelClosePrice_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelClosePrice_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelClosePrice_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      _translation["GalnerelCloseYTM_description"] = "Возвращает доходность к погашению по цене закрытия в процентах годовых";
      _translation["GalnerelCloseYTM_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCloseYTM_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelCloseYTM_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      _translation["GalnerelCloseYTP_description"] = "Возвращает доходность к оферте по цене закрытия в процентах годовых";
      _translation["GalnerelCloseYTP_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCloseYTP_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelCloseYTP_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      // Convertible classification flag. The key keeps the spelling Convertable, and a lookup must
      // use it letter for letter.
      _translation["GalnerelConvertable_description"] = "Возвращает \"да\", если эмиссия классифицируется как \"Конвертируемые\". В противном случае возвращается \"нет\"";
      _translation["GalnerelConvertable_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Of the coupon functions, the date-taking ones (date, number, rate, sum) use the optional
      // date text, which defaults to today, so the bond identifier alone is enough.
      _translation["GalnerelCouponDate_description"] = "Возвращает дату окончания ближайшего купонного периода относительно заданной даты";
      _translation["GalnerelCouponDate_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCouponDate_Date_description"] = DATE_OPTIONAL_RU;
      // Coupon description and, two blocks down, coupon period take no date argument at all.
      _translation["GalnerelCouponDescription_description"] = "Возвращает описание ставки купона облигации";
      _translation["GalnerelCouponDescription_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCouponNumber_description"] = "Возвращает номер ближайшего купонного периода относительно заданной даты";
      _translation["GalnerelCouponNumber_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCouponNumber_Date_description"] = DATE_OPTIONAL_RU;
      _translation["GalnerelCouponPeriod_description"] = "Возвращает периодичность выплаты купона эмиссии в год";
      _translation["GalnerelCouponPeriod_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Coupon rate is a fraction per annum, so 0.12 means 12 percent.
      _translation["GalnerelCouponRate_description"] = "Возвращает ставку ближайшего купонного периода в процентах годовых, выраженную в долях, относительно заданной даты";
      _translation["GalnerelCouponRate_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCouponRate_Date_description"] = DATE_OPTIONAL_RU;
      _translation["GalnerelCouponSum_description"] = "Возвращает сумму ближайшего купонного периода в валюте выпуска относительно заданной даты";
      _translation["GalnerelCouponSum_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelCouponSum_Date_description"] = DATE_OPTIONAL_RU;
      // Issue currency; bond identifier only.
      _translation["GalnerelCurrency_description"] = "Возвращает валюту выпуска облигации";
      _translation["GalnerelCurrency_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Current coupon rate in percent per annum with no date, unlike CouponRate above, which is a
      // fraction and takes a date.
      _translation["GalnerelCurrentCouponRate_description"] = "Возвращает ставку текущего купона в процентах годовых";
      _translation["GalnerelCurrentCouponRate_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Day-count method used for accrued interest on the issue.
      _translation["GalnerelDayCountFraction_description"] = "Возвращает метод расчета НКД для эмиссии";
      _translation["GalnerelDayCountFraction_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Deal count over a period: bond, trading date, optional floor and an optional Period.
      _translation["GalnerelDealsNumber_description"] = "Возвращает количество сделок с облигацией за период";
      _translation["GalnerelDealsNumber_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelDealsNumber_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelDealsNumber_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      // Period accepts 1, 7, 30 or 90 calendar days and defaults to 1. The trading-volume Period
      // repeats these values, while the mean-volume Period drops the 1-day choice and defaults to
      // 7.
      _translation["GalnerelDealsNumber_Period_description"] = "необязательный аргумент. Принимает значения 1 - календарный день; 7 – 7 календарных дней; 30 – 30 календарных дней; 90 - 90 календарных дней. В качестве значения по умолчанию выступает 1";
      // Duration and duration to put/call (next block) are the quote-based counterparts of the
      // Calc durations: they take an optional floor instead of a clean price, and both report
      // days.
      _translation["GalnerelDuration_description"] = "Возвращает дюрацию к погашению в днях";
      _translation["GalnerelDuration_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelDuration_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelDuration_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      _translation["GalnerelDurationToPutCall_description"] = "Возвращает дюрацию к ближайшей оферте типа Put/Call в днях";
      _translation["GalnerelDurationToPutCall_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelDurationToPutCall_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelDurationToPutCall_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      // Issuer lookups by bond: country, industry, LEI, the state registration and tax numbers,
      // and issuer type. Each takes only the BondID argument.
      _translation["GalnerelEmitentCountry_description"] = "Возвращает страну эмитента по идентификатору его эмиссии";
      _translation["GalnerelEmitentCountry_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelEmitentIndustry_description"] = "Возвращает отрасль эмитента по идентификатору его эмиссии";
      _translation["GalnerelEmitentIndustry_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelEmitentLEI_description"] = "Возвращает LEI эмитента по идентификатору его эмиссии";
      _translation["GalnerelEmitentLEI_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelEmitentName_description"] = "Возвращает название эмитента по идентификатору его эмиссии";
      _translation["GalnerelEmitentName_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelEmitentPSRN_description"] = "Возвращает ОГРН эмитента по идентификатору его эмиссии";
      _translation["GalnerelEmitentPSRN_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelEmitentTIN_description"] = "Возвращает ИНН эмитента по идентификатору его эмиссии";
      _translation["GalnerelEmitentTIN_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelEmitentType_description"] = "Возвращает тип эмитента по идентификатору его эмиссии";
      _translation["GalnerelEmitentType_BondID_description"] = BOND_ID_REQUIRED_RU;
      // ETF dividend-style functions: distribution amount, ex-dividend date, payable date and
      // record date each pair the dividend date text with the shared PREV-default rule, while the
      // distribution-currency block takes only the ETF identifier.
      _translation["GalnerelETFDistributionAmount_description"] = "Возвращает сумму выплаты";
      _translation["GalnerelETFDistributionAmount_EtfID_description"] = ETF_ID_REQUIRED_RU;
      _translation["GalnerelETFDistributionAmount_Date_description"] = DATE_OF_DIVIDEND_REQUIRED_RU;
      _translation["GalnerelETFDistributionAmount_DateRule_description"] = DATE_RULE_OPTIONAL_RU;
      _translation["GalnerelETFDistributionAmountCurrency_description"] = "Возвращает валюту выплаты";
      _translation["GalnerelETFDistributionAmountCurrency_EtfID_description"] = ETF_ID_REQUIRED_RU;
      _translation["GalnerelETFExdividendDate_description"] = "Возвращает экс-дивидендную дату ETF";
      _translation["GalnerelETFExdividendDate_EtfID_description"] = ETF_ID_REQUIRED_RU;
      _translation["GalnerelETFExdividendDate_Date_description"] = DATE_OF_DIVIDEND_REQUIRED_RU;
      _translation["GalnerelETFExdividendDate_DateRule_description"] = DATE_RULE_OPTIONAL_RU;
      // ETF MAX, LAST, MIN and OPEN quotes need a trading date and a required floor; the ETF texts
      // offer no default floor.
      _translation["GalnerelETFHighPrice_description"] = "Возвращает котировку MAX";
      _translation["GalnerelETFHighPrice_EtfID_description"] = ETF_ID_REQUIRED_RU;
      _translation["GalnerelETFHighPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelETFHighPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Descriptive ETF attributes (investment object, geography, main floor, name, provider) take
      // only the ETF identifier.
      _translation["GalnerelETFInvestmentCategory_description"] = "Возвращает объект инвестирования ETF";
      _translation["GalnerelETFInvestmentCategory_EtfID_description"] = ETF_ID_REQUIRED_RU;
      _translation["GalnerelETFInvestorLocations_description"] = "Возвращает географию инвестирования ETF";
      _translation["GalnerelETFInvestorLocations_EtfID_description"] = ETF_ID_REQUIRED_RU;
      _translation["GalnerelETFLastPrice_description"] = "Возвращает котировку LAST";
      _translation["GalnerelETFLastPrice_EtfID_description"] = ETF_ID_REQUIRED_RU;
      _translation["GalnerelETFLastPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelETFLastPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelETFLowPrice_description"] = "Возвращает котировку MIN";
      _translation["GalnerelETFLowPrice_EtfID_description"] = ETF_ID_REQUIRED_RU;
      _translation["GalnerelETFLowPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelETFLowPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelETFMainTradingFloorName_description"] = "Возвращает название основной биржи по ETF";
      _translation["GalnerelETFMainTradingFloorName_EtfID_description"] = ETF_ID_REQUIRED_RU;
      _translation["GalnerelETFName_description"] = "Возвращает название ETF";
      _translation["GalnerelETFName_EtfID_description"] = ETF_ID_REQUIRED_RU;
      // Net asset value in the fund's currency, its currency, and the USD figure each take a
      // trading date but no floor.
      _translation["GalnerelETFNAV_description"] = "Возвращает стоимость чистых активов ETF в валюте фонда";
      _translation["GalnerelETFNAV_EtfID_description"] = ETF_ID_REQUIRED_RU;
      _translation["GalnerelETFNAV_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelETFNAVCurrency_description"] = "Возвращает валюту стоимости чистых активов (СЧА) ETF";
      _translation["GalnerelETFNAVCurrency_EtfID_description"] = ETF_ID_REQUIRED_RU;
      _translation["GalnerelETFNAVCurrency_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelETFNAVusd_description"] = "Возвращает стоимость чистых активов ETF в валюте USD";
      _translation["GalnerelETFNAVusd_EtfID_description"] = ETF_ID_REQUIRED_RU;
      _translation["GalnerelETFNAVusd_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelETFOpenPrice_description"] = "Возвращает котировку OPEN";
      _translation["GalnerelETFOpenPrice_EtfID_description"] = ETF_ID_REQUIRED_RU;
      _translation["GalnerelETFOpenPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelETFOpenPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Payable date, built like the other dividend-style blocks with a date and a date rule.
      _translation["GalnerelETFPayableDate_description"] = "Возвращает дату выплаты";
      _translation["GalnerelETFPayableDate_EtfID_description"] = ETF_ID_REQUIRED_RU;
      _translation["GalnerelETFPayableDate_Date_description"] = DATE_OF_DIVIDEND_REQUIRED_RU;
      _translation["GalnerelETFPayableDate_DateRule_description"] = DATE_RULE_OPTIONAL_RU;
      _translation["GalnerelETFProvider_description"] = "Возвращает провайдера ETF";
      _translation["GalnerelETFProvider_EtfID_description"] = ETF_ID_REQUIRED_RU;
      // Quote currency depends on the floor, so it takes a trading date and the required floor.
      _translation["GalnerelETFQuoteCurrency_description"] = "Возвращает валюту котировок ETF на торговой площадке";
      _translation["GalnerelETFQuoteCurrency_EtfID_description"] = ETF_ID_REQUIRED_RU;
      _translation["GalnerelETFQuoteCurrency_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelETFQuoteCurrency_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelETFRecordDate_description"] = "Возвращает дату фиксации";
      _translation["GalnerelETFRecordDate_EtfID_description"] = ETF_ID_REQUIRED_RU;
      _translation["GalnerelETFRecordDate_Date_description"] = DATE_OF_DIVIDEND_REQUIRED_RU;
      _translation["GalnerelETFRecordDate_DateRule_description"] = DATE_RULE_OPTIONAL_RU;
      // Net asset value per share; ETF identifier and trading date.
      _translation["GalnerelETFShare_description"] = "Возвращает стоимость чистых активов на акцию";
      _translation["GalnerelETFShare_EtfID_description"] = ETF_ID_REQUIRED_RU;
      _translation["GalnerelETFShare_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      // ETF turnover in trading currency; trading date and required floor.
      _translation["GalnerelETFVolume_description"] = "Возвращает оборот ETF в валюте торгов";
      _translation["GalnerelETFVolume_EtfID_description"] = ETF_ID_REQUIRED_RU;
      _translation["GalnerelETFVolume_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelETFVolume_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Floating-rate flag, answered yes or no.
      _translation["GalnerelFloatingRate_description"] = "Возвращает \"да\", если у эмиссии плавающая ставка купона. В противном случае возвращается \"нет\"";
      _translation["GalnerelFloatingRate_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelForeignBonds_description"] = "Возвращает \"да\", если эмиссия классифицируется как \"Иностранные облигации\". В противном случае возвращается \"нет\"";
      _translation["GalnerelForeignBonds_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Quote-based discount margin and, in the next block, theoretical yield for FRNs. These take
      // an optional floor where CalcFRNDM and CalcFRNYTMest take a clean price.
      _translation["GalnerelFRNDM_description"] = "Возвращает Discount margin (в б.п.) для облигаций с плавающей ставкой (FRN)";
      _translation["GalnerelFRNDM_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelFRNDM_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelFRNDM_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      _translation["GalnerelFRNYTMest_description"] = "Возвращает доходность к погашению теоретическую в процентах для облигаций с плавающей ставкой (FRN)";
      _translation["GalnerelFRNYTMest_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelFRNYTMest_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelFRNYTMest_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      // Green bond classification flag.
      _translation["GalnerelGreenBonds_description"] = "Возвращает \"да\", если эмиссия классифицируется как \"Green bonds\". В противном случае возвращается \"нет\"";
      _translation["GalnerelGreenBonds_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Quote-based G-spread in basis points, with the optional floor.
      _translation["GalnerelGSpread_description"] = "Возвращает значение G-spread в б.п.";
      _translation["GalnerelGSpread_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelGSpread_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelGSpread_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      // IFRS reporting value. The instrument may be a stock or a bond, so an explicit Type
      // argument states which kind of identifier Id holds. The currency note in the description is
      // reproduced as it stands.
      _translation["GalnerelIFRS_description"] = "Возвращает значение определенного показателя отчетности по МСФО в валюте представленной отчетностью (код валюты 104)";
      _translation["GalnerelIFRS_Id_description"] = "обязательный аргумент. Идентификатор инструмента (акция или облигация). В качестве идентификаторов могут выступать: ISIN RegS, ISIN 144A, CUSIP RegS, CUSIP 144A, государственный регистрационный номер, id в базе Galnerel";
      // Type accepts the strings stock or bond, and it must match the kind of identifier passed in
      // Id.
      _translation["GalnerelIFRS_Type_description"] = "обязательный аргумент. Тип передаваемого инструмента. В качестве значений можно передавать \"stock\" (если передали id акции) или же \"bond\" (если передали id облигации)";
      // Reporting date, written inline because no shared constant carries this wording.
      _translation["GalnerelIFRS_Date_description"] = "обязательный аргумент. Дата отчетности";
      // Code of the reporting line to return.
      _translation["GalnerelIFRS_Code_description"] = "обязательный аргумент. Код показателя отчетности";
      // Written out instead of using DATE_RULE_OPTIONAL_RU because the default differs: here it is
      // NA, so a date with no report gives the no-data text unless PREV or FOLL is passed.
      _translation["GalnerelIFRS_DateRule_description"] = "необязательный аргумент. Правило получения информации, может принимать значения \"PREV\" или \"FOLL\", или \"NA\". По умолчанию параметр принимает значение \"NA\". Если передать \"PREV\", то если за переданную дату нет данных, возвращается ближайшее прошлое значение. Если передать \"FOLL\", то если за переданную дату нет данных, возвращается ближайшее будущее значение. Если передать \"NA\", то если за переданную дату нет данных, возвращается \"Нет данных\"";
      // Index functions take only the index identifier, except IndexValue, which also accepts an
      // optional calculation date.
      _translation["GalnerelIndexDate_description"] = "Возвращает дату актуального значения индекса";
      _translation["GalnerelIndexDate_IndexID_description"] = INDEX_ID_REQUIRED_RU;
      _translation["GalnerelIndexedFaceValue_description"] = "Возвращает \"да\", если у эмиссии индексируемый номинал. В противном случае возвращается \"нет\"";
      _translation["GalnerelIndexedFaceValue_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelIndexMeasure_description"] = "Возвращает единицу измерения индекса";
      _translation["GalnerelIndexMeasure_IndexID_description"] = INDEX_ID_REQUIRED_RU;
      _translation["GalnerelIndexName_description"] = "Возвращает название индекса";
      _translation["GalnerelIndexName_IndexID_description"] = INDEX_ID_REQUIRED_RU;
      _translation["GalnerelIndexValue_description"] = "Возвращает значение индекса на дату";
      _translation["GalnerelIndexValue_IndexID_description"] = INDEX_ID_REQUIRED_RU;
      _translation["GalnerelIndexValue_Date_description"] = DATE_OF_CALCULATION_OPTIONAL_RU;
      // Indicative family: current yield, price and yields at the indicative price, all in the
      // quote-family shape with the optional floor.
      _translation["GalnerelIndicativeCY_description"] = "Возвращает текущую доходность по индикативной цене в процентах от номинала";
      _translation["GalnerelIndicativeCY_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelIndicativeCY_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelIndicativeCY_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      _translation["GalnerelIndicativePrice_description"] = "Возвращает индикативную цену облигации в процентах от номинала";
      _translation["GalnerelIndicativePrice_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelIndicativePrice_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelIndicativePrice_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      _translation["GalnerelIndicativeYTM_description"] = "Возвращает доходность к погашению по индикативной цене в процентах годовых";
      _translation["GalnerelIndicativeYTM_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelIndicativeYTM_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelIndicativeYTM_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      _translation["GalnerelIndicativeYTP_description"] = "Возвращает доходность к оферте по индикативной цене в процентах годовых";
      _translation["GalnerelIndicativeYTP_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelIndicativeYTP_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelIndicativeYTP_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      // Returns either the instrument type or its database id, depending on the optional Id
      // argument.
      _translation["GalnerelInstrumentType_description"] = "Возвращает тип инструмента или его id в базе Galnerel по его коду";
      _translation["GalnerelInstrumentType_Code_description"] = INSTRUMENT_ID_REQUIRED_RU;
      // Passing the literal string id switches the result from a type name to the database id;
      // leaving the argument out returns the type.
      _translation["GalnerelInstrumentType_Id_description"] = "необязательный аргумент. Принимает значение \"id\". Если ввести этот аргумент, то функция вернет не тип инструмента, а вернет его id из базы Galnerel";
      // Multiplicity lot of the issue; bond identifier only.
      _translation["GalnerelIntegralMultiple_description"] = "Возвращает лот кратности эмиссий";
      _translation["GalnerelIntegralMultiple_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Eurobond flag, answered yes or no.
      _translation["GalnerelInternationalBonds_description"] = "Возвращает \"да\", если эмиссия относится к еврооблигациям. В противном случае возвращается \"нет\"";
      _translation["GalnerelInternationalBonds_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Issue forecast and, in the next block, issue rating need both an agency identifier and a
      // scale identifier, and both are required.
      _translation["GalnerelIssueForecast_description"] = "Возвращает прогноз по эмиссии от выбранного рейтингового агентства";
      _translation["GalnerelIssueForecast_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelIssueForecast_RatingAgencyID_description"] = "обязательный аргумент. Идентификатор рейтингового агентства";
      _translation["GalnerelIssueForecast_RatingScaleID_description"] = "обязательный аргумент. Идентификатор рейтинговой шкалы";
      _translation["GalnerelIssueRating_description"] = "Возвращает рейтинг эмиссии от выбранного рейтингового агентства";
      _translation["GalnerelIssueRating_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelIssueRating_RatingAgencyID_description"] = "обязательный аргумент. Идентификатор рейтингового агентства";
      _translation["GalnerelIssueRating_RatingScaleID_description"] = "обязательный аргумент. Идентификатор рейтинговой шкалы";
      // Two agency-specific rating functions fix the agency in their names, so each takes only the
      // bond identifier.
      _translation["GalnerelIssueRatingsACRA_description"] = "Возвращает текущий рейтинг облигации от рейтингового агентства АКРА";
      _translation["GalnerelIssueRatingsACRA_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelIssueRatingsExpertRA_description"] = "Возвращает текущий рейтинг облигации от рейтингового агентства Эксперт РА";
      _translation["GalnerelIssueRatingsExpertRA_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Issuer forecast and issuer rating differ from the issue versions in one way: here the
      // rating scale is optional.
      _translation["GalnerelIssuerForecast_description"] = "Возвращает прогноз по эмитенту от выбранного рейтингового агентства";
      _translation["GalnerelIssuerForecast_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelIssuerForecast_RatingAgencyID_description"] = "обязательный аргумент. Идентификатор рейтингового агентства";
      _translation["GalnerelIssuerForecast_RatingScaleID_description"] = "необязательный аргумент. Идентификатор рейтинговой шкалы";
      _translation["GalnerelIssuerRating_description"] = "Возвращает рейтинг эмитента от выбранного рейтингового агентства";
      _translation["GalnerelIssuerRating_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelIssuerRating_RatingAgencyID_description"] = "обязательный аргумент. Идентификатор рейтингового агентства";
      _translation["GalnerelIssuerRating_RatingScaleID_description"] = "необязательный аргумент. Идентификатор рейтинговой шкалы";
      // Last price and its two yields, in the quote-family shape.
      _translation["GalnerelLastPrice_description"] = "Возвращает последнюю цену облигации в процентах от номинала";
      _translation["GalnerelLastPrice_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelLastPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelLastPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      _translation["GalnerelLastYTM_description"] = "Возвращает доходность к погашению по последней цене в процентах годовых";
      _translation["GalnerelLastYTM_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelLastYTM_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelLastYTM_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      _translation["GalnerelLastYTP_description"] = "Возвращает доходность к оферте по последней цене в процентах годовых";
      _translation["GalnerelLastYTP_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelLastYTP_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelLastYTP_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      // Latest liquidity index value; bond identifier only.
      _translation["GalnerelLiquidity_description"] = "Возвращает последнее значение индекса ликвидности по облигациям";
      _translation["GalnerelLiquidity_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Bond margin; bond identifier only.
      _translation["GalnerelMargin_description"] = "Возвращает маржу облигации";
      _translation["GalnerelMargin_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Market price (3) and, in the next block, market price (2), both taken from the exchange
      // named in the text. Both need a calculation date and a required floor.
      _translation["GalnerelMarketPrice_description"] = "Возвращает рыночную цену (3) облигации с Московской биржи";
      _translation["GalnerelMarketPrice_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelMarketPrice_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelMarketPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelMarketPrice2_description"] = "Возвращает рыночную цену (2) облигации с Московской биржи";
      _translation["GalnerelMarketPrice2_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelMarketPrice2_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelMarketPrice2_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Maturity date; bond identifier only.
      _translation["GalnerelMaturityDate_description"] = "Возвращает дату погашения облигаций";
      _translation["GalnerelMaturityDate_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Maximum price here and minimum price a few blocks later both use the calculation date and
      // the optional floor.
      _translation["GalnerelMaxPrice_description"] = "Возвращает максимальную цену облигации";
      _translation["GalnerelMaxPrice_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelMaxPrice_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelMaxPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      // Mean trading volume in the issue currency over a period.
      _translation["GalnerelMeanTradingVolume_description"] = "Возвращает средний оборот по облигации в валюте выпуска за период";
      _translation["GalnerelMeanTradingVolume_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelMeanTradingVolume_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelMeanTradingVolume_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      // Mean-volume Period allows 7, 30 or 90 days and defaults to 7. There is no 1-day choice, so
      // this text cannot be shared with the DealsNumber and TradingVolume periods.
      _translation["GalnerelMeanTradingVolume_Period_description"] = "необязательный аргумент. Принимает значения 7 – 7 календарных дней; 30 – 30 календарных дней; 90 - 90 календарных дней. В качестве значения по умолчанию выступает 7";
      _translation["GalnerelMinPrice_description"] = "Возвращает минимальную цену облигации";
      _translation["GalnerelMinPrice_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelMinPrice_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelMinPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      // Minimum trading lot for Eurobonds.
      _translation["GalnerelMinimumSettlementAmount_description"] = "Возвращает минимальный торговый лот еврооблигаций";
      _translation["GalnerelMinimumSettlementAmount_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Quote-based modified durations to maturity and to the put/call date (next block), both at
      // the indicative price with the optional floor.
      _translation["GalnerelModifiedDurationToMaturity_description"] = "Возвращает модифицированную дюрацию к погашению по индикативной цене";
      _translation["GalnerelModifiedDurationToMaturity_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelModifiedDurationToMaturity_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelModifiedDurationToMaturity_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      _translation["GalnerelModifiedDurationToPutCall_description"] = "Возвращает модифицированную дюрацию к оферте типа Put/Call по индикативной цене";
      _translation["GalnerelModifiedDurationToPutCall_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelModifiedDurationToPutCall_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelModifiedDurationToPutCall_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      // Mortgage security flag.
      _translation["GalnerelMortgageBonds_description"] = "Возвращает \"да\", если эмиссия классифицируется как \"Ипотечная бумага\". В противном случае возвращается \"нет\"";
      _translation["GalnerelMortgageBonds_BondID_description"] = BOND_ID_REQUIRED_RU;
      // The mutual fund blocks follow the ETF layout: quotes with a required floor, descriptive
      // fields with only FundID, and net asset values with a trading date. There are no
      // dividend-style entries and no main-floor name for funds.
      _translation["GalnerelMutualFundHighPrice_description"] = "Возвращает котировку MAX";
      _translation["GalnerelMutualFundHighPrice_FundID_description"] = FUND_ID_REQUIRED_RU;
      _translation["GalnerelMutualFundHighPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelMutualFundHighPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelMutualFundInvestmentCategory_description"] = "Возвращает объект инвестирования фонда";
      _translation["GalnerelMutualFundInvestmentCategory_FundID_description"] = FUND_ID_REQUIRED_RU;
      _translation["GalnerelMutualFundInvestorLocations_description"] = "Возвращает географию инвестирования фонда";
      _translation["GalnerelMutualFundInvestorLocations_FundID_description"] = FUND_ID_REQUIRED_RU;
      _translation["GalnerelMutualFundLastPrice_description"] = "Возвращает котировку LAST";
      _translation["GalnerelMutualFundLastPrice_FundID_description"] = FUND_ID_REQUIRED_RU;
      _translation["GalnerelMutualFundLastPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelMutualFundLastPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelMutualFundLowPrice_description"] = "Возвращает котировку MIN";
      _translation["GalnerelMutualFundLowPrice_FundID_description"] = FUND_ID_REQUIRED_RU;
      _translation["GalnerelMutualFundLowPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelMutualFundLowPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelMutualFundName_description"] = "Возвращает название фонда";
      _translation["GalnerelMutualFundName_FundID_description"] = FUND_ID_REQUIRED_RU;
      _translation["GalnerelMutualFundNAV_description"] = "Возвращает стоимость чистых активов фонда";
      _translation["GalnerelMutualFundNAV_FundID_description"] = FUND_ID_REQUIRED_RU;
      _translation["GalnerelMutualFundNAV_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelMutualFundNAVCurrency_description"] = "Возвращает валюту стоимости чистых активов (СЧА) фонда";
      _translation["GalnerelMutualFundNAVCurrency_FundID_description"] = FUND_ID_REQUIRED_RU;
      _translation["GalnerelMutualFundNAVCurrency_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelMutualFundNAVusd_description"] = "Возвращает стоимость чистых активов фонда в валюте USD";
      _translation["GalnerelMutualFundNAVusd_FundID_description"] = FUND_ID_REQUIRED_RU;
      _translation["GalnerelMutualFundNAVusd_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelMutualFundOpenPrice_description"] = "Возвращает котировку OPEN";
      _translation["GalnerelMutualFundOpenPrice_FundID_description"] = FUND_ID_REQUIRED_RU;
      _translation["GalnerelMutualFundOpenPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelMutualFundOpenPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelMutualFundProvider_description"] = "Возвращает провайдера фонда";
      _translation["GalnerelMutualFundProvider_FundID_description"] = FUND_ID_REQUIRED_RU;
      _translation["GalnerelMutualFundQuoteCurrency_description"] = "Возвращает валюту котировок фонда на торговой площадке";
      _translation["GalnerelMutualFundQuoteCurrency_FundID_description"] = FUND_ID_REQUIRED_RU;
      _translation["GalnerelMutualFundQuoteCurrency_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelMutualFundQuoteCurrency_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Unit price of the fund; fund identifier and trading date.
      _translation["GalnerelMutualFundShare_description"] = "Возвращает стоимость пая фонда";
      _translation["GalnerelMutualFundShare_FundID_description"] = FUND_ID_REQUIRED_RU;
      _translation["GalnerelMutualFundShare_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      // Fund volume; trading date and required floor.
      _translation["GalnerelMutualFundVolume_description"] = "Возвращает объем";
      _translation["GalnerelMutualFundVolume_FundID_description"] = FUND_ID_REQUIRED_RU;
      _translation["GalnerelMutualFundVolume_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelMutualFundVolume_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Nearest future call date and, in the next block, nearest future put date; bond identifier
      // only.
      _translation["GalnerelNextCallDate_description"] = "Возвращает дату ближайшей будущей оферты типа Call";
      _translation["GalnerelNextCallDate_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelNextPutDate_description"] = "Возвращает дату ближайшей будущей оферты типа Put";
      _translation["GalnerelNextPutDate_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Nominal of bonds and Eurobonds.
      _translation["GalnerelNominal_description"] = "Возвращает номинал облигаций и еврооблигаций";
      _translation["GalnerelNominal_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Online family: live quotes and yields with no date argument, so every block pairs the bond
      // with a required floor.
      _translation["GalnerelOnlineAskPrice_description"] = "Возвращает онлайн котировку облигации на продажу (ask) в процентах от номинала";
      _translation["GalnerelOnlineAskPrice_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelOnlineAskPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelOnlineAskYTM_description"] = "Возвращает онлайн доходность к погашению по цене ask";
      _translation["GalnerelOnlineAskYTM_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelOnlineAskYTM_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelOnlineAskYTP_description"] = "Возвращает онлайн доходность к оферте по цене ask";
      _translation["GalnerelOnlineAskYTP_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelOnlineAskYTP_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelOnlineBidPrice_description"] = "Возвращает онлайн котировку облигации на покупку (bid) в процентах от номинала";
      _translation["GalnerelOnlineBidPrice_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelOnlineBidPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelOnlineBidYTM_description"] = "Возвращает онлайн доходность к погашению по цене bid";
      _translation["GalnerelOnlineBidYTM_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelOnlineBidYTM_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelOnlineBidYTP_description"] = "Возвращает онлайн доходность к оферте по цене bid";
      _translation["GalnerelOnlineBidYTP_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelOnlineBidYTP_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Online indicative price and online indicative yield (next block) follow the same
      // two-argument shape.
      _translation["GalnerelOnlineIndicativePrice_description"] = "Возвращает индикативную цену облигации в процентах от номинала";
      _translation["GalnerelOnlineIndicativePrice_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelOnlineIndicativePrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelOnlineIndicativeYield_description"] = "Возвращает онлайн доходность к погашению по индикативной цене";
      _translation["GalnerelOnlineIndicativeYield_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelOnlineIndicativeYield_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Open price uses the calculation date and the optional floor, as the maximum and minimum
      // price blocks do.
      _translation["GalnerelOpenPrice_description"] = "Возвращает цену открытия облигации";
      _translation["GalnerelOpenPrice_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelOpenPrice_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelOpenPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      // Outstanding face value with an optional date. The text notes that for Eurobonds the figure
      // is computed from the minimum trading lot.
      _translation["GalnerelOutstandingFaceValue_description"] = "Возвращает непогашенный номинал облигаций. По еврооблигациям расчет идет от минимального торгового лота";
      _translation["GalnerelOutstandingFaceValue_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelOutstandingFaceValue_Date_description"] = DATE_OPTIONAL_RU;
      // Amount outstanding at the remaining face value; bond identifier only.
      _translation["GalnerelOutstandingFaceValueAmount_description"] = "Возвращает объем в обращении по непогашенному номиналу";
      _translation["GalnerelOutstandingFaceValueAmount_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Indexed outstanding face value needs a required calculation date, whereas the plain
      // version above has an optional one.
      _translation["GalnerelOutstandingFaceValueIndexed_description"] = "Возвращает непогашенный номинал облигаций с индексируемым номиналом";
      _translation["GalnerelOutstandingFaceValueIndexed_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelOutstandingFaceValueIndexed_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      // Number of payments per year.
      _translation["GalnerelPaymentsNumber_description"] = "Возвращает количество выплат в год";
      _translation["GalnerelPaymentsNumber_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Perpetual classification flag.
      _translation["GalnerelPerpetual_description"] = "Возвращает \"да\", если эмиссия классифицируется как \"Бессрочные\". В противном случае возвращается \"нет\"";
      _translation["GalnerelPerpetual_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Placement date; bond identifier only.
      _translation["GalnerelPlacementDate_description"] = "Возвращает дату размещения эмиссии";
      _translation["GalnerelPlacementDate_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Previous-period counterparts of the amortization and coupon functions, all with the
      // optional date defaulting to today. As with CouponRate, the previous coupon rate is a
      // fraction per annum.
      _translation["GalnerelPreviousAmortizationDate_description"] = "Возвращает дату предыдущей амортизации относительно заданной даты";
      _translation["GalnerelPreviousAmortizationDate_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelPreviousAmortizationDate_Date_description"] = DATE_OPTIONAL_RU;
      _translation["GalnerelPreviousAmortizationSum_description"] = "Возвращает размер предыдущей амортизации в валюте выпуска относительно заданной даты";
      _translation["GalnerelPreviousAmortizationSum_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelPreviousAmortizationSum_Date_description"] = DATE_OPTIONAL_RU;
      _translation["GalnerelPreviousCouponDate_description"] = "Возвращает дату окончания предыдущего купонного периода относительно заданной даты";
      _translation["GalnerelPreviousCouponDate_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelPreviousCouponDate_Date_description"] = DATE_OPTIONAL_RU;
      _translation["GalnerelPreviousCouponRate_description"] = "Возвращает ставку предыдущего купонного периода в процентах годовых, выраженную в долях, относительно заданной даты";
      _translation["GalnerelPreviousCouponRate_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelPreviousCouponRate_Date_description"] = DATE_OPTIONAL_RU;
      _translation["GalnerelPreviousCouponSum_description"] = "Возвращает сумму предыдущего купонного периода в валюте выпуска относительно заданной даты";
      _translation["GalnerelPreviousCouponSum_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelPreviousCouponSum_Date_description"] = DATE_OPTIONAL_RU;
      // Previous index date and previous index value; index identifier only.
      _translation["GalnerelPreviousIndexDate_description"] = "Возвращает дату предыдущего значения индекса";
      _translation["GalnerelPreviousIndexDate_IndexID_description"] = INDEX_ID_REQUIRED_RU;
      _translation["GalnerelPreviousIndexValue_description"] = "Возвращает предыдущее значение индекса";
      _translation["GalnerelPreviousIndexValue_IndexID_description"] = INDEX_ID_REQUIRED_RU;
      // Non-market issue flag.
      _translation["GalnerelPrivateIssue_description"] = "Возвращает \"да\", если эмиссия классифицируется как \"Нерыночные выпуски\". В противном случае возвращается \"нет\"";
      _translation["GalnerelPrivateIssue_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Nearest future put date.
      _translation["GalnerelPutDate_description"] = "Возвращает дату ближайшей будущей оферты типа Put";
      _translation["GalnerelPutDate_BondID_description"] = BOND_ID_REQUIRED_RU;
      // RAS reporting value in rubles, looked up by issuer rather than by security.
      _translation["GalnerelRAS_description"] = "Возвращает значение определенного показателя отчетности по РСБУ в рублях";
      // Issuer identifier accepts the tax number, the state registration number or the LEI, which
      // are the same identifiers the issuer lookup functions above return.
      _translation["GalnerelRAS_EmitentID_description"] = "обязательный аргумент. Идентификатор эмитента. В качестве идентификаторов могут выступать ИНН, ОГРН, LEI";
      _translation["GalnerelRAS_Date_description"] = DATE_OF_CALCULATION_REQUIRED_RU;
      _translation["GalnerelRAS_Code_description"] = "обязательный аргумент. Код показателя отчетности";
      // Unit: 0 for thousands and 1 for millions, so a line reading 1234.5 with unit 0 reads
      // 1.2345 with unit 1.
      _translation["GalnerelRAS_Unit_description"] = "необязательный аргумент. Единица измерения (0 – тыс., 1 -  млн.)";
      // Record date of the nearest coupon period, with the optional date.
      _translation["GalnerelRecordDate_description"] = "Возвращает дату фиксации списка держателей ближайшего купонного периода относительно заданной даты";
      _translation["GalnerelRecordDate_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelRecordDate_Date_description"] = DATE_OPTIONAL_RU;
      // Reference rate of the bond.
      _translation["GalnerelReferenceRate_description"] = "Возвращает базовую ставку облигации";
      _translation["GalnerelReferenceRate_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Registration date of the issue.
      _translation["GalnerelRegistrationDate_description"] = "Возвращает дату регистрации эмиссии";
      _translation["GalnerelRegistrationDate_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Securitization classification flag.
      _translation["GalnerelSecuritization_description"] = "Возвращает \"да\", если эмиссия классифицируется как \"Секьюритизация\". В противном случае возвращается \"нет\"";
      _translation["GalnerelSecuritization_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Bond status.
      _translation["GalnerelStatusName_description"] = "Возвращает статус облигации";
      _translation["GalnerelStatusName_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Stock quote blocks: ask, average and bid prices are in the trading currency, and each
      // needs a trading date and a required floor.
      _translation["GalnerelStockAskPrice_description"] = "Возвращает цену ask акции в валюте торгов";
      _translation["GalnerelStockAskPrice_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockAskPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelStockAskPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelStockAvgPrice_description"] = "Возвращает средневзвешенную цену акции в валюте торгов";
      _translation["GalnerelStockAvgPrice_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockAvgPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelStockAvgPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelStockBidPrice_description"] = "Возвращает цену bid акции в валюте торгов";
      _translation["GalnerelStockBidPrice_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockBidPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelStockBidPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Capitalization in the floor's currency and in USD (next block); both require a date and a
      // floor.
      _translation["GalnerelStockCapitalization_description"] = "Возвращает рыночную капитализацию в валюте торговой площадки";
      _translation["GalnerelStockCapitalization_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockCapitalization_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelStockCapitalization_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelStockCapitalizationUSD_description"] = "Возвращает рыночную капитализацию в валюте USD";
      _translation["GalnerelStockCapitalizationUSD_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockCapitalizationUSD_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelStockCapitalizationUSD_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Stock code lookups (CFI here, CUSIP and WKN later) take only the stock identifier.
      _translation["GalnerelStockCFI_description"] = "Возвращает CFI-код акции";
      _translation["GalnerelStockCFI_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      // Close-price change over 1, 30 and 365 days, in percent; each needs the end date and a
      // floor.
      _translation["GalnerelStockChange1D_description"] = "Возвращает изменение цены закрытия к предыдущей дате в процентах";
      _translation["GalnerelStockChange1D_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockChange1D_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelStockChange1D_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelStockChange30D_description"] = "Возвращает изменение цены закрытия за месяц в процентах";
      _translation["GalnerelStockChange30D_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockChange30D_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelStockChange30D_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelStockChange365D_description"] = "Возвращает изменение цены закрытия за год в процентах";
      _translation["GalnerelStockChange365D_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockChange365D_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelStockChange365D_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Stock currency depends on the floor and needs no date.
      _translation["GalnerelStockCurrency_description"] = "Возвращает валюту акции на торговой площадке";
      _translation["GalnerelStockCurrency_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockCurrency_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelStockCUSIP_description"] = "Возвращает CUSIP-код акции";
      _translation["GalnerelStockCUSIP_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      // Daily deal count for a stock. Unlike the bond DealsNumber, it has no Period argument.
      _translation["GalnerelStockDealsNumber_description"] = "Возвращает количество сделок по акции за день";
      _translation["GalnerelStockDealsNumber_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockDealsNumber_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelStockDealsNumber_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Stock dividend functions (amount, register close date, ex-dividend date, last purchase
      // date) each pair the dividend date with the shared PREV-default rule.
      _translation["GalnerelStockDividendAmount_description"] = "Возвращает сумму выплаты по id акции и экс-дивидендой дате";
      _translation["GalnerelStockDividendAmount_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockDividendAmount_Date_description"] = DATE_OF_DIVIDEND_REQUIRED_RU;
      _translation["GalnerelStockDividendAmount_DateRule_description"] = DATE_RULE_OPTIONAL_RU;
      _translation["GalnerelStockDividendCloseDate_description"] = "Возвращает дату закрытия реестра";
      _translation["GalnerelStockDividendCloseDate_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockDividendCloseDate_Date_description"] = DATE_OF_DIVIDEND_REQUIRED_RU;
      _translation["GalnerelStockDividendCloseDate_DateRule_description"] = DATE_RULE_OPTIONAL_RU;
      // Dividend currency needs only the stock identifier.
      _translation["GalnerelStockDividendCurrency_description"] = "Возвращает валюту дивидендов по id акции";
      _translation["GalnerelStockDividendCurrency_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      // Issuer lookups by stock: country, industry, name and tax number.
      _translation["GalnerelStockEmitentCountry_description"] = "Возвращает страну эмитента по идентификатору акции";
      _translation["GalnerelStockEmitentCountry_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockEmitentIndustry_description"] = "Возвращает отрасль эмитента по идентификатору акции";
      _translation["GalnerelStockEmitentIndustry_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockEmitentName_description"] = "Возвращает название эмитента по идентификатору акции";
      _translation["GalnerelStockEmitentName_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockEmitentTIN_description"] = "Возвращает ИНН организации по идентификатору акции";
      _translation["GalnerelStockEmitentTIN_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockExdividendDate_description"] = "Возвращает экс-дивидендную дату по переданным идентификатору акции и дате";
      _translation["GalnerelStockExdividendDate_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockExdividendDate_Date_description"] = DATE_OF_DIVIDEND_REQUIRED_RU;
      _translation["GalnerelStockExdividendDate_DateRule_description"] = DATE_RULE_OPTIONAL_RU;
      // Free float as a fraction, so 0.25 means a quarter of the shares.
      _translation["GalnerelStockFreeFloat_description"] = "Возвращает значение free-float в долях по акции";
      _translation["GalnerelStockFreeFloat_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      // Last purchase date for a dividend, another dividend-style block with a date and a rule.
      _translation["GalnerelStockLastDateOfPurchase_description"] = "Возвращает последнюю дату приобретения по id акции и экс-дивидендной дате";
      _translation["GalnerelStockLastDateOfPurchase_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockLastDateOfPurchase_Date_description"] = DATE_OF_DIVIDEND_REQUIRED_RU;
      _translation["GalnerelStockLastDateOfPurchase_DateRule_description"] = DATE_RULE_OPTIONAL_RU;
      _translation["GalnerelStockLastPrice_description"] = "Возвращает цену last акции в валюте торгов";
      _translation["GalnerelStockLastPrice_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockLastPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelStockLastPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Last trading date on a floor; no date argument.
      _translation["GalnerelStockLastTradingDate_description"] = "Возвращает дату последних торгов акции";
      _translation["GalnerelStockLastTradingDate_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockLastTradingDate_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Official close price; trading date and required floor.
      _translation["GalnerelStockLegalClose_description"] = "Возвращает официальную цену закрытия акции на выбранной торговой площадке";
      _translation["GalnerelStockLegalClose_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockLegalClose_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelStockLegalClose_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Name of the main floor; stock identifier only.
      _translation["GalnerelStockMainTradingFloorName_description"] = "Возвращает название основной торговой площадки акции по её коду";
      _translation["GalnerelStockMainTradingFloorName_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      // Market price (3) in rubles; trading date and required floor.
      _translation["GalnerelStockMarketPrice3_description"] = "Возвращает рыночную цену (3) акции в рублях";
      _translation["GalnerelStockMarketPrice3_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockMarketPrice3_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelStockMarketPrice3_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Maximum price here and minimum price in the next block, in the trading currency.
      _translation["GalnerelStockMaxPrice_description"] = "Возвращает максимальную цену (max) акции в валюте торгов";
      _translation["GalnerelStockMaxPrice_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockMaxPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelStockMaxPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelStockMinPrice_description"] = "Возвращает минимальную цену (min) акции в валюте торгов";
      _translation["GalnerelStockMinPrice_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockMinPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelStockMinPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Stock name and, in the next block, nominal value; stock identifier only.
      _translation["GalnerelStockName_description"] = "Возвращает название акции";
      _translation["GalnerelStockName_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockNominal_description"] = "Возвращает номинал акции";
      _translation["GalnerelStockNominal_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      // Online ask, bid and close for stocks: no date and a required floor, like the bond online
      // family.
      _translation["GalnerelStockOnlineAskPrice_description"] = "Возвращает онлайн значение Ask";
      _translation["GalnerelStockOnlineAskPrice_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockOnlineAskPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelStockOnlineBidPrice_description"] = "Возвращает онлайн значение Bid";
      _translation["GalnerelStockOnlineBidPrice_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockOnlineBidPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      _translation["GalnerelStockOnlineClosePrice_description"] = "Возвращает онлайн цену закрытия по акции";
      _translation["GalnerelStockOnlineClosePrice_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockOnlineClosePrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Stock open price in the trading currency.
      _translation["GalnerelStockOpenPrice_description"] = "Возвращает цену открытия (open) акции в валюте торгов";
      _translation["GalnerelStockOpenPrice_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockOpenPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelStockOpenPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Ticker depends on the floor, so the floor is required.
      _translation["GalnerelStockTicker_description"] = "Возвращает тикер акции на выбранной торговой площадке";
      _translation["GalnerelStockTicker_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockTicker_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Daily turnover; trading date and required floor.
      _translation["GalnerelStockTradingVolume_description"] = "Возвращает оборот по акции за день";
      _translation["GalnerelStockTradingVolume_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      _translation["GalnerelStockTradingVolume_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelStockTradingVolume_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // WKN code; stock identifier only.
      _translation["GalnerelStockWKN_description"] = "Возвращает WKN-код акции";
      _translation["GalnerelStockWKN_StockID_description"] = STOCK_ID_SHORT_REQUIRED_RU;
      // Structured product, sukuk and subordinated flags; bond identifier only.
      _translation["GalnerelStructuredNote_description"] = "Возвращает \"да\", если эмиссия классифицируется как \"Структурные продукты\". В противном случае возвращается \"нет\"";
      _translation["GalnerelStructuredNote_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelSukukBonds_description"] = "Возвращает \"да\", если эмиссия классифицируется как \"Сукук\". В противном случае возвращается \"нет\"";
      _translation["GalnerelSukukBonds_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelSubordinatedDebt_description"] = "Возвращает \"да\", если эмиссия классифицируется как \"Субординированные\". В противном случае возвращается \"нет\"";
      _translation["GalnerelSubordinatedDebt_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Floor name takes only a floor identifier, and that identifier is required.
      _translation["GalnerelTradingFloorName_description"] = "Возвращает название биржи";
      _translation["GalnerelTradingFloorName_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_RU;
      // Trading volume over a period, with the same period values as DealsNumber.
      _translation["GalnerelTradingVolume_description"] = "Возвращает оборот по облигации в валюте выпуска за период";
      _translation["GalnerelTradingVolume_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelTradingVolume_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelTradingVolume_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      _translation["GalnerelTradingVolume_Period_description"] = "необязательный аргумент. Принимает значения 1 - календарный день; 7 – 7 календарных дней; 30 – 30 календарных дней; 90 - 90 календарных дней. В качестве значения по умолчанию выступает 1";
      // Type of variable rate; bond identifier only.
      _translation["GalnerelVariableRateType_description"] = "Возвращает тип переменной ставки облигации";
      _translation["GalnerelVariableRateType_BondID_description"] = BOND_ID_REQUIRED_RU;
      // Quote-based Z-spread at the indicative price, with an optional floor and an optional
      // CalcTo.
      _translation["GalnerelZSpread_description"] = "Возвращает Z-spread (в б.п.) к кривой GCurve или Z-spread (в б.п.) к кривой свопов по индикативной цене";
      _translation["GalnerelZSpread_BondID_description"] = BOND_ID_REQUIRED_RU;
      _translation["GalnerelZSpread_Date_description"] = DATE_OF_TRADING_REQUIRED_RU;
      _translation["GalnerelZSpread_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_RU;
      // CalcTo here lists 0, 1 and 2 with 0 as the default, one more value than the CalcZSpread
      // text allows. This is the last Russian assignment.
      _translation["GalnerelZSpread_CalcTo_description"] = "необязательный аргумент. Принимает значения 0 ; 1 ; 2. В качестве значения по умолчанию выступает 0";
    }

    /// <summary>
    /// English counterpart of the bond identifier text. Each EN constant pairs with the RU constant
    /// of the same stem, and FillEnglish assigns it in the same roles.
    /// </summary>
    static readonly string BOND_ID_REQUIRED_EN = "Required. The identifier of the bond. The identifier can be ISIN RegS, ISIN 144A, CUSIP RegS, CUSIP 144A, state registration number, id in the Galnerel database";
    /// <summary>
    /// English clean-price text: a percentage of par value.
    /// </summary>
    static readonly string CLEAN_PRICE_REQUIRED_EN = "Required. Clean price in percentage of par value";
    /// <summary>
    /// Optional calculation date. In FillEnglish, too, only IndexValue uses it.
    /// </summary>
    static readonly string DATE_OF_CALCULATION_OPTIONAL_EN = "Optional. Calculation date";
    static readonly string DATE_OF_CALCULATION_REQUIRED_EN = "Required. Calculation date";
    /// <summary>
    /// English trading-date text. As in Russian, the choice between it and the calculation-date
    /// text is made per key.
    /// </summary>
    static readonly string DATE_OF_TRADING_REQUIRED_EN = "Required. Trading date";
    /// <summary>
    /// Dividend date text, always paired with a date-rule key in the English dividend blocks.
    /// </summary>
    static readonly string DATE_OF_DIVIDEND_REQUIRED_EN = "Required. Date for ex-dividend date information";
    /// <summary>
    /// Two-line optional date built with Environment.NewLine; the second line states today as the
    /// default.
    /// </summary>
    static readonly string DATE_OPTIONAL_EN = "Optional. Date." + System.Environment.NewLine + "Today is set as default";
    /// <summary>
    /// English date rule with PREV as the default. Its NA case quotes "No data", which is the value
    /// FillEnglish writes under no_data.
    /// </summary>
    static readonly string DATE_RULE_OPTIONAL_EN = "Optional. The rule to receive the information, can take the values \"PREV\" or \"FOLL\" or \"NA\". By default, the parameter is \"PREV\". If you pass \"PREV\", if there is no data for the passed date, the nearest past value is returned. If you pass \"FOLL\", if there is no data for the passed date, the nearest future value is returned. If you pass \"NA\", then if there is no data for the passed date, \"No data\" is returned";
    /// <summary>
    /// ETF identifier: an ISIN or the provider's database id.
    /// </summary>
    static readonly string ETF_ID_REQUIRED_EN = "Required. ETF identifier (ISIN, id in the Galnerel database)";
    /// <summary>
    /// Mutual fund identifier, with the same two accepted kinds as the ETF text.
    /// </summary>
    static readonly string FUND_ID_REQUIRED_EN = "Required. Mutual fund identifier (ISIN, id in the Galnerel database)";
    /// <summary>
    /// Index identifier, listing no accepted kinds.
    /// </summary>
    static readonly string INDEX_ID_REQUIRED_EN = "Required. The identifier of the index";
    /// <summary>
    /// Generic instrument identifier, used for InstrumentType's Code.
    /// </summary>
    static readonly string INSTRUMENT_ID_REQUIRED_EN = "Required. The identifier of the instrument";
    /// <summary>
    /// Stock identifier: ISIN, CUSIP, registration number or database id.
    /// </summary>
    static readonly string STOCK_ID_SHORT_REQUIRED_EN = "Required. The identifier of the stock (ISIN, CUSIP, reg. number, id in the Galnerel database)";
    /// <summary>
    /// Optional floor text with the default-floor sentence and the pointer to the floor directory
    /// in the add-in's menu.
    /// </summary>
    static readonly string TRADING_FLOOR_ID_OPTIONAL_EN = "Optional. Trading floor identifier. As a trading floor, Galnerel Estimation is set as default. The list of trading floors with identifiers is available in the \"Trading grounds\" directory in the \"Directory\" section in the main menu of the add-in";
    /// <summary>
    /// Required floor text: the optional text without the default-floor sentence.
    /// </summary>
    static readonly string TRADING_FLOOR_ID_REQUIRED_EN = "Required. Trading floor identifier. The list of trading floors with identifiers is available in the \"Trading grounds\" directory in the \"Directory\" section in the main menu of the add-in";

    /// <summary>
    /// English fill, using the same dictionary and key scheme. Run after FillRussian, it replaces
    /// every key both methods write, and the reverse also holds. Key spelling here must match
    /// FillRussian exactly, including case; otherwise a switch of language would leave behind an
    /// entry that the other fill never overwrites.
    /// </summary>
    private void FillEnglish()
    {
      // English no-data text, the words the English date-rule texts quote for NA.
      _translation["no_data"] = "No data";
      // English text for the data-fetching state.
      _translation["fetching_data"] = "Receiving data";
      // Null again, so this key holds null whichever language ran last.
      _translation["in_function_wizard"] = null;
      // English status and error texts under the same four keys as the Russian ones.
      _translation["user_not_authorized"] = "Galnerel authorization is required";
      _translation["timeout"] = "The server is not responding";
      _translation["error"] = "Error receiving data";
      _translation["unknown_error"] = "Unknown error";
      // Lower-case yes and no, the forms the English classification texts put in quotes.
      _translation["result_yes"] = "yes";
      _translation["result_no"] = "no";
      // English category name for the wizard.
      _translation["wizard_category"] = "Galnerel Functions";
      // English help file name, written under the same key as the Russian one, which it replaces.
      _translation["help_file"] = "GalnerelFunctionsHelpEnglish.chm";
      // English function blocks begin, following the same pattern; for example, ACI's Date key
      // receives DATE_OF_CALCULATION_REQUIRED_EN.
      _translation["GalnerelACI_description"] = "Returns accrued interest of par currency";
      _translation["GalnerelACI_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelACI_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelAdmittedPrice_description"] = "Returns admitted price of a bond";
      _translation["GalnerelAdmittedPrice_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelAdmittedPrice_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelAdmittedPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      // Amortization date and sum default their optional date to today, per DATE_OPTIONAL_EN.
      _translation["GalnerelAmortizationDate_description"] = "Returns the nearest amortization date regarding the given date";
      _translation["GalnerelAmortizationDate_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelAmortizationDate_Date_description"] = DATE_OPTIONAL_EN;
      _translation["GalnerelAmortizationSum_description"] = "Returns the nearest amortization sum in face value currency regarding the given date";
      _translation["GalnerelAmortizationSum_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelAmortizationSum_Date_description"] = DATE_OPTIONAL_EN;
      // First English yes/no flag; like the Russian flags, each has only a BondID argument key.
      _translation["GalnerelAmortizedBonds_description"] = "Returns \"yes\" if the issue is classified as \"Amortized Bond\". Otherwise, \"no\" is returned";
      _translation["GalnerelAmortizedBonds_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelAmount_description"] = "Returns the issue amount";
      _translation["GalnerelAmount_BondID_description"] = BOND_ID_REQUIRED_EN;
      // English quote family: bond, trading date and optional floor in each block.
      _translation["GalnerelAskPrice_description"] = "Returns ask price of a bond in percentage of par";
      _translation["GalnerelAskPrice_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelAskPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelAskPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelAskYTM_description"] = "Returns yield to maturity by ask price in percentage per annum";
      _translation["GalnerelAskYTM_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelAskYTM_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelAskYTM_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelAskYTP_description"] = "Returns yield to put/call-option by ask price in percentage per annum";
      _translation["GalnerelAskYTP_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelAskYTP_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelAskYTP_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelAvgPrice_description"] = "Returns weighted average price of a bond";
      _translation["GalnerelAvgPrice_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelAvgPrice_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelAvgPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      // Beta: stock and required floor, with no date.
      _translation["GalnerelBetaCoefficient_description"] = "Returns the value of β-coefficient by share code and trading floor id";
      _translation["GalnerelBetaCoefficient_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelBetaCoefficient_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelBidPrice_description"] = "Returns bid price of a bond in percentage of par";
      _translation["GalnerelBidPrice_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelBidPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelBidPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelBidYTM_description"] = "Returns yield to maturity by bid price in percentage per annum";
      _translation["GalnerelBidYTM_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelBidYTM_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelBidYTM_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelBidYTP_description"] = "Returns yield to put/call-option by bid price in percentage per annum";
      _translation["GalnerelBidYTP_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelBidYTP_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelBidYTP_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      // The 40-day window in the text is the only limit the user is told about; the argument keys
      // are the same three as in Russian.
      _translation["GalnerelBondLastPriceDate_description"] = "Returns the date of the last issue quote for the selected trading floor for the last 40 days";
      _translation["GalnerelBondLastPriceDate_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelBondLastPriceDate_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      // The same eleven price types, with Indicative as the default.
      _translation["GalnerelBondLastPriceDate_PriceType_description"] = "Optional. Type of price for which the last date is determined: \"Bid\", \"Ask\", \"Open\", \"Close\", \"Indicative\", \"Last\", \"Min\", \"Max\", \"Average\", \"Market\" or \"Admitted\". The default price is \"Indicative\"";
      _translation["GalnerelBondName_description"] = "Returns issue name";
      _translation["GalnerelBondName_BondID_description"] = BOND_ID_REQUIRED_EN;
      // Priority floor and all floors for a bond on a date; the floor is the output, so there is
      // no floor argument.
      _translation["GalnerelBondTradingFloorPriority_description"] = "Returns the id of the priority exchange that had prices for the selected bond on the specified date";
      _translation["GalnerelBondTradingFloorPriority_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelBondTradingFloorPriority_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelBondTradingFloorsAll_description"] = "Returns the id of all exchanges that had prices for the selected bond on a specified date";
      _translation["GalnerelBondTradingFloorsAll_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelBondTradingFloorsAll_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      // English Calc family: bond, date and clean price, with every CPrice key receiving
      // CLEAN_PRICE_REQUIRED_EN.
      _translation["GalnerelCalcConv_description"] = "Returns convexity to maturity";
      _translation["GalnerelCalcConv_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcConv_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcConv_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      _translation["GalnerelCalcConvToPutCall_description"] = "Returns convexity to put/call option";
      _translation["GalnerelCalcConvToPutCall_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcConvToPutCall_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcConvToPutCall_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      _translation["GalnerelCalcCY_description"] = "Returns current yield in percentage per annum";
      _translation["GalnerelCalcCY_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcCY_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcCY_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      _translation["GalnerelCalcDuration_description"] = "Returns duration to maturity in days";
      _translation["GalnerelCalcDuration_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcDuration_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcDuration_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      _translation["GalnerelCalcDurationToPutCall_description"] = "Returns duration to put/call option in days";
      _translation["GalnerelCalcDurationToPutCall_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcDurationToPutCall_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcDurationToPutCall_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      // The English discount-margin text names the reference rate and the FRN case explicitly.
      _translation["GalnerelCalcFRNDM_description"] = "Returns discount margin (bps) over the reference rate for a floating rate note (FRN)";
      _translation["GalnerelCalcFRNDM_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcFRNDM_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcFRNDM_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      // The FRN estimate blocks come in a different order here than in FillRussian. A Dictionary
      // keeps no order, so only the key names matter.
      _translation["GalnerelCalcFRNYTMest_description"] = "Returns estimated yield to maturity (YTMest) for a floating rate note (FRN)";
      _translation["GalnerelCalcFRNYTMest_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcFRNYTMest_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcFRNYTMest_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      _translation["GalnerelCalcFRNDurationEstimated_description"] = "Returns duration to maturity (years) estimated for a floating rate note (FRN)";
      _translation["GalnerelCalcFRNDurationEstimated_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcFRNDurationEstimated_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcFRNDurationEstimated_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      _translation["GalnerelCalcFRNModifiedDurationEstimated_description"] = "Returns modified duration to maturity estimated for a floating rate note (FRN)";
      _translation["GalnerelCalcFRNModifiedDurationEstimated_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcFRNModifiedDurationEstimated_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcFRNModifiedDurationEstimated_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      _translation["GalnerelCalcGSpread_description"] = "Returns G-Spread (bp) for issue";
      _translation["GalnerelCalcGSpread_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcGSpread_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcGSpread_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      _translation["GalnerelCalcModifiedDurationToMaturity_description"] = "Returns modified duration to maturity";
      _translation["GalnerelCalcModifiedDurationToMaturity_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcModifiedDurationToMaturity_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcModifiedDurationToMaturity_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      _translation["GalnerelCalcModifiedDurationToPutCall_description"] = "Returns modified duration to put/call option";
      _translation["GalnerelCalcModifiedDurationToPutCall_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcModifiedDurationToPutCall_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcModifiedDurationToPutCall_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      // English PVBP texts, with YTM and YTP abbreviated in this block and the next.
      _translation["GalnerelCalcPVBPToMaturity_description"] = "Returns the absolute value of the change the dirty price of a bond when its YTM is changed for one bp";
      _translation["GalnerelCalcPVBPToMaturity_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcPVBPToMaturity_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcPVBPToMaturity_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      _translation["GalnerelCalcPVBPToPutCall_description"] = "Returns the absolute value of the change the dirty price of a bond when its YTP is changed for one bp";
      _translation["GalnerelCalcPVBPToPutCall_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcPVBPToPutCall_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcPVBPToPutCall_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      // English yield to best: the highest of the put-date yields and the YTM. The date variant
      // repeats this definition in its own text.
      _translation["GalnerelCalcYTB_description"] = "Returns yield to best (YTB) in percentage per annum which is the highest of all yields calculated to the put dates and the yield to maturity";
      _translation["GalnerelCalcYTB_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcYTB_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcYTB_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      _translation["GalnerelCalcYTBdate_description"] = "Returns occurrence date of the yield to best (YTB). YTB is the highest of all yields calculated to the put dates and the yield to maturity";
      _translation["GalnerelCalcYTBdate_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcYTBdate_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcYTBdate_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      _translation["GalnerelCalcYTM_description"] = "Returns yield to maturity in percentage per annum";
      _translation["GalnerelCalcYTM_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcYTM_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcYTM_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      // Nominal and simple yields to maturity; the simple one is stated as a proportion, so 0.085
      // means 8.5 percent.
      _translation["GalnerelCalcYTMnom_description"] = "Returns nominal yield to maturity in percentage per annum";
      _translation["GalnerelCalcYTMnom_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcYTMnom_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcYTMnom_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      _translation["GalnerelCalcYTMsim_description"] = "Returns the simple yield to maturity in proportion per annum";
      _translation["GalnerelCalcYTMsim_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcYTMsim_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelCalcYTMsim_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      _translation["GalnerelCalcYTP_description"] = "Returns yield to put/call option in percentage per annum";
      _translation["GalnerelCalcYTP_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcYTP_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcYTP_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      _translation["GalnerelCalcYTPnom_description"] = "Returns nominal yield to put/call option in percentage per annum";
      _translation["GalnerelCalcYTPnom_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcYTPnom_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcYTPnom_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      _translation["GalnerelCalcYTPsim_description"] = "Returns the simple yield to offer in proportion per annum";
      _translation["GalnerelCalcYTPsim_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcYTPsim_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcYTPsim_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      // English yield to worst: the lowest of the call-date yields and the YTM.
      _translation["GalnerelCalcYTW_description"] = "Returns yield to worst (YTW) in percentage per annum which is the lowest of all yields calculated to the call dates and the yield to maturity";
      _translation["GalnerelCalcYTW_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcYTW_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcYTW_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      _translation["GalnerelCalcYTWdate_description"] = "Returns occurrence date of the yield to worst (YTW). YTW is the lowest of all yields calculated to the call dates and the yield to maturity";
      _translation["GalnerelCalcYTWdate_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcYTWdate_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcYTWdate_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      // Calculated Z-spread with the two-value CalcTo argument.
      _translation["GalnerelCalcZSpread_description"] = "Returns Z-Spread (bp) to G-Curve or Z-Spread to swaps";
      _translation["GalnerelCalcZSpread_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCalcZSpread_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCalcZSpread_CPrice_description"] = CLEAN_PRICE_REQUIRED_EN;
      // 0 selects the G-curve and is the default; 1 selects swaps.
      _translation["GalnerelCalcZSpread_CalcTo_description"] = "Optional. Argument takes values 0 – G-Curve or 1 – swaps. As a parameter, 0 –G-Curve is set as default";
      _translation["GalnerelCallDate_description"] = "Returns nearest call-option date";
      _translation["GalnerelCallDate_BondID_description"] = BOND_ID_REQUIRED_EN;
      // Lombard list flag, answered yes or no.
      _translation["GalnerelCbrfLombard_description"] = "Returns \"yes\" if the issue is in the last lombard list of The Bank of Russia. Otherwise, \"no\" is returned";
      _translation["GalnerelCbrfLombard_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCFI_description"] = "Returns CFI RegS of the issue";
      _translation["GalnerelCFI_BondID_description"] = BOND_ID_REQUIRED_EN;
      // Both clean-price-from-yield blocks share the same English function description. Their YTM
      // and YTP argument keys are what tell them apart.
      _translation["GalnerelCleanPriceCalcYTM_description"] = "Returns clean price in percentage of par value";
      _translation["GalnerelCleanPriceCalcYTM_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCleanPriceCalcYTM_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCleanPriceCalcYTM_YTM_description"] = "Required. Yield to maturity";
      _translation["GalnerelCleanPriceCalcYTP_description"] = "Returns clean price in percentage of par value";
      _translation["GalnerelCleanPriceCalcYTP_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCleanPriceCalcYTP_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelCleanPriceCalcYTP_YTP_description"] = "Required. Yield to put/call option";
      // Close price and its two yields.
      _translation["GalnerelClosePrice_description"] = "Returns close price of a bond in percentage of par value";
      _translation["GalnerelClosePrice_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelClosePrice_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelClosePrice_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelCloseYTM_description"] = "Returns yield to maturity by close price in percentage per annum";
      _translation["GalnerelCloseYTM_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCloseYTM_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelCloseYTM_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelCloseYTP_description"] = "Returns yield to put/call option by close price in percentage per annum";
      _translation["GalnerelCloseYTP_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCloseYTP_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelCloseYTP_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelConvertable_description"] = "Returns \"yes\" if the issue is classified as \"Convertable\". Otherwise, \"no\" is returned";
      _translation["GalnerelConvertable_BondID_description"] = BOND_ID_REQUIRED_EN;
      // English coupon blocks; the date-taking ones default their date to today.
      _translation["GalnerelCouponDate_description"] = "Returns the nearest coupon date regarding the given date";
      _translation["GalnerelCouponDate_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCouponDate_Date_description"] = DATE_OPTIONAL_EN;
      _translation["GalnerelCouponDescription_description"] = "Returns a description of the coupon rate of the bond";
      _translation["GalnerelCouponDescription_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCouponNumber_description"] = "Returns the number of the nearest coupon period regarding the given date";
      _translation["GalnerelCouponNumber_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCouponNumber_Date_description"] = DATE_OPTIONAL_EN;
      _translation["GalnerelCouponPeriod_description"] = "Returns the coupon frequency per year";
      _translation["GalnerelCouponPeriod_BondID_description"] = BOND_ID_REQUIRED_EN;
      // Coupon rate as a proportion per annum.
      _translation["GalnerelCouponRate_description"] = "Returns the nearest coupon rate in proportion per annum regarding the given date";
      _translation["GalnerelCouponRate_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCouponRate_Date_description"] = DATE_OPTIONAL_EN;
      _translation["GalnerelCouponSum_description"] = "Returns the nearest coupon sum in face value currency regarding the given date";
      _translation["GalnerelCouponSum_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCouponSum_Date_description"] = DATE_OPTIONAL_EN;
      _translation["GalnerelCurrency_description"] = "Returns the issue currency";
      _translation["GalnerelCurrency_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelCurrentCouponRate_description"] = "Returns current coupon rate";
      _translation["GalnerelCurrentCouponRate_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelDayCountFraction_description"] = "Returns day count fraction";
      _translation["GalnerelDayCountFraction_BondID_description"] = BOND_ID_REQUIRED_EN;
      // Deal count with the four-value Period.
      _translation["GalnerelDealsNumber_description"] = "Returns the number of deals with a bond over a period";
      _translation["GalnerelDealsNumber_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelDealsNumber_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelDealsNumber_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      // 1, 7, 30 or 90 days, with 1 as the default.
      _translation["GalnerelDealsNumber_Period_description"] = "Optional. Argument takes values 1 – daily; 7 – 7 calendar days; 30 - 30 calendar days; 90 - 90 calendar days. The default value is 1";
      _translation["GalnerelDuration_description"] = "Returns duration to maturity in days";
      _translation["GalnerelDuration_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelDuration_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelDuration_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelDurationToPutCall_description"] = "Returns duration to put/call-option in days";
      _translation["GalnerelDurationToPutCall_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelDurationToPutCall_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelDurationToPutCall_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      // Issuer lookups by bond identifier, with the English labels TIN and PSRN.
      _translation["GalnerelEmitentCountry_description"] = "Returns the issuer's country by its issue ID";
      _translation["GalnerelEmitentCountry_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelEmitentIndustry_description"] = "Returns the issuer's industry by its issue ID";
      _translation["GalnerelEmitentIndustry_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelEmitentLEI_description"] = "Returns the issuer's LEI by its issue ID";
      _translation["GalnerelEmitentLEI_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelEmitentName_description"] = "Returns the issuer's name by its issue ID";
      _translation["GalnerelEmitentName_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelEmitentPSRN_description"] = "Returns the issuer's PSRN by its issue ID";
      _translation["GalnerelEmitentPSRN_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelEmitentTIN_description"] = "Returns the issuer's TIN by its issue ID";
      _translation["GalnerelEmitentTIN_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelEmitentType_description"] = "Returns the issuer's type by its issue ID";
      _translation["GalnerelEmitentType_BondID_description"] = BOND_ID_REQUIRED_EN;
      // ETF distribution group with the PREV-default date rule.
      _translation["GalnerelETFDistributionAmount_description"] = "Returns the distribution amount";
      _translation["GalnerelETFDistributionAmount_EtfID_description"] = ETF_ID_REQUIRED_EN;
      _translation["GalnerelETFDistributionAmount_Date_description"] = DATE_OF_DIVIDEND_REQUIRED_EN;
      _translation["GalnerelETFDistributionAmount_DateRule_description"] = DATE_RULE_OPTIONAL_EN;
      _translation["GalnerelETFDistributionAmountCurrency_description"] = "Returns the distribution amount currency";
      _translation["GalnerelETFDistributionAmountCurrency_EtfID_description"] = ETF_ID_REQUIRED_EN;
      _translation["GalnerelETFExdividendDate_description"] = "Returns the ex-dividend date of the ETF";
      _translation["GalnerelETFExdividendDate_EtfID_description"] = ETF_ID_REQUIRED_EN;
      _translation["GalnerelETFExdividendDate_Date_description"] = DATE_OF_DIVIDEND_REQUIRED_EN;
      _translation["GalnerelETFExdividendDate_DateRule_description"] = DATE_RULE_OPTIONAL_EN;
      // ETF quotes with a required floor.
      _translation["GalnerelETFHighPrice_description"] = "Returns the MAX quote";
      _translation["GalnerelETFHighPrice_EtfID_description"] = ETF_ID_REQUIRED_EN;
      _translation["GalnerelETFHighPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelETFHighPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelETFInvestmentCategory_description"] = "Returns an ETF investment object";
      _translation["GalnerelETFInvestmentCategory_EtfID_description"] = ETF_ID_REQUIRED_EN;
      _translation["GalnerelETFInvestorLocations_description"] = "Returns the geography of ETF investment";
      _translation["GalnerelETFInvestorLocations_EtfID_description"] = ETF_ID_REQUIRED_EN;
      _translation["GalnerelETFLastPrice_description"] = "Returns the LAST quote";
      _translation["GalnerelETFLastPrice_EtfID_description"] = ETF_ID_REQUIRED_EN;
      _translation["GalnerelETFLastPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelETFLastPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelETFLowPrice_description"] = "Returns the MIN quote";
      _translation["GalnerelETFLowPrice_EtfID_description"] = ETF_ID_REQUIRED_EN;
      _translation["GalnerelETFLowPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelETFLowPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelETFMainTradingFloorName_description"] = "Returns the name of the underlying exchange for the ETF";
      _translation["GalnerelETFMainTradingFloorName_EtfID_description"] = ETF_ID_REQUIRED_EN;
      _translation["GalnerelETFName_description"] = "Returns the ETF's name";
      _translation["GalnerelETFName_EtfID_description"] = ETF_ID_REQUIRED_EN;
      // ETF net asset values by trading date, with no floor.
      _translation["GalnerelETFNAV_description"] = "Returns the ETF's net asset value in the fund's currency";
      _translation["GalnerelETFNAV_EtfID_description"] = ETF_ID_REQUIRED_EN;
      _translation["GalnerelETFNAV_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelETFNAVCurrency_description"] = "Returns the ETF's net asset value currency";
      _translation["GalnerelETFNAVCurrency_EtfID_description"] = ETF_ID_REQUIRED_EN;
      _translation["GalnerelETFNAVCurrency_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelETFNAVusd_description"] = "Returns the ETF's net asset value in USD";
      _translation["GalnerelETFNAVusd_EtfID_description"] = ETF_ID_REQUIRED_EN;
      _translation["GalnerelETFNAVusd_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelETFOpenPrice_description"] = "Returns the OPEN quote";
      _translation["GalnerelETFOpenPrice_EtfID_description"] = ETF_ID_REQUIRED_EN;
      _translation["GalnerelETFOpenPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelETFOpenPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelETFPayableDate_description"] = "Returns the payable date";
      _translation["GalnerelETFPayableDate_EtfID_description"] = ETF_ID_REQUIRED_EN;
      _translation["GalnerelETFPayableDate_Date_description"] = DATE_OF_DIVIDEND_REQUIRED_EN;
      _translation["GalnerelETFPayableDate_DateRule_description"] = DATE_RULE_OPTIONAL_EN;
      _translation["GalnerelETFProvider_description"] = "Returns the ETF's provider";
      _translation["GalnerelETFProvider_EtfID_description"] = ETF_ID_REQUIRED_EN;
      _translation["GalnerelETFQuoteCurrency_description"] = "Returns the ETF quote currency on the trading floor";
      _translation["GalnerelETFQuoteCurrency_EtfID_description"] = ETF_ID_REQUIRED_EN;
      _translation["GalnerelETFQuoteCurrency_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelETFQuoteCurrency_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelETFRecordDate_description"] = "Returns the record date";
      _translation["GalnerelETFRecordDate_EtfID_description"] = ETF_ID_REQUIRED_EN;
      _translation["GalnerelETFRecordDate_Date_description"] = DATE_OF_DIVIDEND_REQUIRED_EN;
      _translation["GalnerelETFRecordDate_DateRule_description"] = DATE_RULE_OPTIONAL_EN;
      _translation["GalnerelETFShare_description"] = "Returns the NAV per share";
      _translation["GalnerelETFShare_EtfID_description"] = ETF_ID_REQUIRED_EN;
      _translation["GalnerelETFShare_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelETFVolume_description"] = "Returns the ETF turnover in the trading currency";
      _translation["GalnerelETFVolume_EtfID_description"] = ETF_ID_REQUIRED_EN;
      _translation["GalnerelETFVolume_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelETFVolume_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      // Floating-rate flag.
      _translation["GalnerelFloatingRate_description"] = "Returns \"yes\" if the issue has a floating coupon rate. Otherwise, \"no\" is returned";
      _translation["GalnerelFloatingRate_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelForeignBonds_description"] = "Returns \"yes\" if the issue is classified as \"Foreign Bonds\". Otherwise, \"no\" is returned";
      _translation["GalnerelForeignBonds_BondID_description"] = BOND_ID_REQUIRED_EN;
      // Quote-based FRN discount margin uses the same function description as CalcFRNDM; the two
      // differ in their argument keys, floor here and clean price there.
      _translation["GalnerelFRNDM_description"] = "Returns discount margin (bps) over the reference rate for a floating rate note (FRN)";
      _translation["GalnerelFRNDM_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelFRNDM_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelFRNDM_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelFRNYTMest_description"] = "Returns estimated yield to maturity (YTMest) for a floating rate note (FRN)";
      _translation["GalnerelFRNYTMest_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelFRNYTMest_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelFRNYTMest_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelGreenBonds_description"] = "Returns \"yes\" if the issue is classified as \"Green bonds\". Otherwise, \"no\" is returned";
      _translation["GalnerelGreenBonds_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelGSpread_description"] = "Returns the G-spread in bp";
      _translation["GalnerelGSpread_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelGSpread_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelGSpread_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      // IFRS value with Id, Type, Date, Code and a date rule whose default is NA.
      _translation["GalnerelIFRS_description"] = "Returns the value of a certain IFRS reporting indicator in the currency represented by the report (currency code 104)";
      _translation["GalnerelIFRS_Id_description"] = "Required. Identifier of the instrument (share or bond). The identifier can be: ISIN RegS, ISIN 144A, CUSIP RegS, CUSIP 144A, state registration number, id in Galnerel database";
      _translation["GalnerelIFRS_Type_description"] = "Required. The type of the passed instrument. As values you can pass \"stock\" (if you passed a stock id) or \"bond\" (if you passed a bond id)";
      _translation["GalnerelIFRS_Date_description"] = "Required. Reporting Date";
      _translation["GalnerelIFRS_Code_description"] = "Required. Code of the reporting indicator";
      // English IFRS date rule, written out because its default is NA rather than PREV.
      _translation["GalnerelIFRS_DateRule_description"] = "Optional. The rule to receive the information, can take the values \"PREV\" or \"FOLL\" or \"NA\". By default, the parameter is \"NA\". If you pass \"PREV\", if there is no data for the passed date, the nearest past value is returned. If you pass \"FOLL\", if there is no data for the passed date, the nearest future value is returned. If you pass \"NA\", then if there is no data for the passed date, \"No data\" is returned";
      // Index functions; only IndexValue has a date, and it is optional.
      _translation["GalnerelIndexDate_description"] = "Returns date of the current index value";
      _translation["GalnerelIndexDate_IndexID_description"] = INDEX_ID_REQUIRED_EN;
      _translation["GalnerelIndexedFaceValue_description"] = "Returns \"yes\" if the issue has an indexed face value. Otherwise, \"no\" is returned";
      _translation["GalnerelIndexedFaceValue_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelIndexMeasure_description"] = "Returns index measure";
      _translation["GalnerelIndexMeasure_IndexID_description"] = INDEX_ID_REQUIRED_EN;
      _translation["GalnerelIndexName_description"] = "Returns index name";
      _translation["GalnerelIndexName_IndexID_description"] = INDEX_ID_REQUIRED_EN;
      _translation["GalnerelIndexValue_description"] = "Returns the index value on date";
      _translation["GalnerelIndexValue_IndexID_description"] = INDEX_ID_REQUIRED_EN;
      _translation["GalnerelIndexValue_Date_description"] = DATE_OF_CALCULATION_OPTIONAL_EN;
      // English indicative family.
      _translation["GalnerelIndicativeCY_description"] = "Returns the current yield by an indicative price in percentage per annum";
      _translation["GalnerelIndicativeCY_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelIndicativeCY_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelIndicativeCY_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelIndicativePrice_description"] = "Returns indicative price of a bond in percentage of par";
      _translation["GalnerelIndicativePrice_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelIndicativePrice_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelIndicativePrice_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelIndicativeYTM_description"] = "Returns yield to maturity by indicative price in percentage per annum";
      _translation["GalnerelIndicativeYTM_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelIndicativeYTM_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelIndicativeYTM_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelIndicativeYTP_description"] = "Returns yield to put/call-option by indicative price in percentage per annum";
      _translation["GalnerelIndicativeYTP_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelIndicativeYTP_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelIndicativeYTP_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelInstrumentType_description"] = "Returns the type of instrument or its id in the Galnerel database by its code";
      _translation["GalnerelInstrumentType_Code_description"] = INSTRUMENT_ID_REQUIRED_EN;
      // The literal string id switches the result to the database id.
      _translation["GalnerelInstrumentType_Id_description"] = "Optional. It accepts the value \"id\". If you enter this argument, the function will return not the instrument type, but its id from the Galnerel database";
      _translation["GalnerelIntegralMultiple_description"] = "Returns integral multiple of the issue";
      _translation["GalnerelIntegralMultiple_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelInternationalBonds_description"] = "Returns \"yes\" if the issue is an international bond. Otherwise, \"no\" is returned";
      _translation["GalnerelInternationalBonds_BondID_description"] = BOND_ID_REQUIRED_EN;
      // Issue forecast and issue rating require both an agency identifier and a scale identifier.
      _translation["GalnerelIssueForecast_description"] = "Returns the forecast for the issue";
      _translation["GalnerelIssueForecast_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelIssueForecast_RatingAgencyID_description"] = "Required. Rating agency identifier";
      _translation["GalnerelIssueForecast_RatingScaleID_description"] = "Required. Rating scale identifier";
      _translation["GalnerelIssueRating_description"] = "Returns the issue rating";
      _translation["GalnerelIssueRating_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelIssueRating_RatingAgencyID_description"] = "Required. Rating agency identifier";
      _translation["GalnerelIssueRating_RatingScaleID_description"] = "Required. Rating scale identifier";
      _translation["GalnerelIssueRatingsACRA_description"] = "Returns current issue ratings from ACRA rating agency";
      _translation["GalnerelIssueRatingsACRA_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelIssueRatingsExpertRA_description"] = "Returns current issue ratings from Expert RA rating agencies";
      _translation["GalnerelIssueRatingsExpertRA_BondID_description"] = BOND_ID_REQUIRED_EN;
      // Issuer forecast and issuer rating, where the scale is optional.
      _translation["GalnerelIssuerForecast_description"] = "Returns the forecast for the issuer";
      _translation["GalnerelIssuerForecast_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelIssuerForecast_RatingAgencyID_description"] = "Required. Rating agency identifier";
      _translation["GalnerelIssuerForecast_RatingScaleID_description"] = "Optional. Rating scale identifier";
      _translation["GalnerelIssuerRating_description"] = "Returns the issuer rating";
      _translation["GalnerelIssuerRating_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelIssuerRating_RatingAgencyID_description"] = "Required. Rating agency identifier";
      _translation["GalnerelIssuerRating_RatingScaleID_description"] = "Optional. Rating scale identifier";
      // Last price and its two yields.
      _translation["GalnerelLastPrice_description"] = "Returns last price of a bond in percentage of par value";
      _translation["GalnerelLastPrice_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelLastPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelLastPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelLastYTM_description"] = "Returns yield to maturity by last price in percentage per annum";
      _translation["GalnerelLastYTM_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelLastYTM_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelLastYTM_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelLastYTP_description"] = "Returns yield to put/call-option by last price in percentage per annum";
      _translation["GalnerelLastYTP_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelLastYTP_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelLastYTP_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelLiquidity_description"] = "Returns the last liquidity index for Eurobonds";
      _translation["GalnerelLiquidity_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelMargin_description"] = "Returns the margin of the bond";
      _translation["GalnerelMargin_BondID_description"] = BOND_ID_REQUIRED_EN;
      // Market prices (3) and (2): calculation date and required floor.
      _translation["GalnerelMarketPrice_description"] = "Returns market price (3) of a bond from Moscow Exchange";
      _translation["GalnerelMarketPrice_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelMarketPrice_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelMarketPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelMarketPrice2_description"] = "Returns market price (2) of a bond from Moscow Exchange";
      _translation["GalnerelMarketPrice2_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelMarketPrice2_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelMarketPrice2_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelMaturityDate_description"] = "Returns issue maturity date";
      _translation["GalnerelMaturityDate_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelMaxPrice_description"] = "Returns the maximum price of a bond";
      _translation["GalnerelMaxPrice_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelMaxPrice_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelMaxPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      // Mean trading volume with its own Period text.
      _translation["GalnerelMeanTradingVolume_description"] = "Returns the average trading volume of a bond in the issue currency over a period";
      _translation["GalnerelMeanTradingVolume_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelMeanTradingVolume_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelMeanTradingVolume_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      // 7, 30 or 90 days with 7 as the default; there is no 1-day option.
      _translation["GalnerelMeanTradingVolume_Period_description"] = "Optional. Argument takes values 7 – 7 calendar days; 30 - 30 calendar days; 90 - 90 calendar days. The default value is 7";
      _translation["GalnerelMinPrice_description"] = "Returns the minimum price of a bond";
      _translation["GalnerelMinPrice_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelMinPrice_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelMinPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelMinimumSettlementAmount_description"] = "Returns minimum settlement amount for international bonds";
      _translation["GalnerelMinimumSettlementAmount_BondID_description"] = BOND_ID_REQUIRED_EN;
      // Quote-based modified durations at the indicative price.
      _translation["GalnerelModifiedDurationToMaturity_description"] = "Returns modified duration to maturity by an indicative price";
      _translation["GalnerelModifiedDurationToMaturity_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelModifiedDurationToMaturity_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelModifiedDurationToMaturity_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelModifiedDurationToPutCall_description"] = "Returns modified duration to put/call option by an indicative price";
      _translation["GalnerelModifiedDurationToPutCall_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelModifiedDurationToPutCall_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelModifiedDurationToPutCall_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelMortgageBonds_description"] = "Returns \"yes\" if the issue is classified as \"Mortgage bonds\". Otherwise, \"no\" is returned";
      _translation["GalnerelMortgageBonds_BondID_description"] = BOND_ID_REQUIRED_EN;
      // English mutual fund group, with the same argument shapes as the ETF quotes and net asset
      // values.
      _translation["GalnerelMutualFundHighPrice_description"] = "Returns the MAX quote";
      _translation["GalnerelMutualFundHighPrice_FundID_description"] = FUND_ID_REQUIRED_EN;
      _translation["GalnerelMutualFundHighPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelMutualFundHighPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelMutualFundInvestmentCategory_description"] = "Returns the name of the investment object of mutual fund";
      _translation["GalnerelMutualFundInvestmentCategory_FundID_description"] = FUND_ID_REQUIRED_EN;
      _translation["GalnerelMutualFundInvestorLocations_description"] = "Returns the name of the investment geography of mutual fund";
      _translation["GalnerelMutualFundInvestorLocations_FundID_description"] = FUND_ID_REQUIRED_EN;
      _translation["GalnerelMutualFundLastPrice_description"] = "Returns the LAST quote";
      _translation["GalnerelMutualFundLastPrice_FundID_description"] = FUND_ID_REQUIRED_EN;
      _translation["GalnerelMutualFundLastPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelMutualFundLastPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelMutualFundLowPrice_description"] = "Returns the MIN quote";
      _translation["GalnerelMutualFundLowPrice_FundID_description"] = FUND_ID_REQUIRED_EN;
      _translation["GalnerelMutualFundLowPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelMutualFundLowPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelMutualFundName_description"] = "Returns the name of mutual fund";
      _translation["GalnerelMutualFundName_FundID_description"] = FUND_ID_REQUIRED_EN;
      _translation["GalnerelMutualFundNAV_description"] = "Returns the mutual fund net asset value";
      _translation["GalnerelMutualFundNAV_FundID_description"] = FUND_ID_REQUIRED_EN;
      _translation["GalnerelMutualFundNAV_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelMutualFundNAVCurrency_description"] = "Returns currency of fund's net asset value";
      _translation["GalnerelMutualFundNAVCurrency_FundID_description"] = FUND_ID_REQUIRED_EN;
      _translation["GalnerelMutualFundNAVCurrency_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelMutualFundNAVusd_description"] = "Returns the mutual fund net asset value in USD";
      _translation["GalnerelMutualFundNAVusd_FundID_description"] = FUND_ID_REQUIRED_EN;
      _translation["GalnerelMutualFundNAVusd_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelMutualFundOpenPrice_description"] = "Returns the OPEN quote";
      _translation["GalnerelMutualFundOpenPrice_FundID_description"] = FUND_ID_REQUIRED_EN;
      _translation["GalnerelMutualFundOpenPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelMutualFundOpenPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelMutualFundProvider_description"] = "Returns the name of the provider of mutual fund";
      _translation["GalnerelMutualFundProvider_FundID_description"] = FUND_ID_REQUIRED_EN;
      _translation["GalnerelMutualFundQuoteCurrency_description"] = "Returns the fund quote currency on the trading floor";
      _translation["GalnerelMutualFundQuoteCurrency_FundID_description"] = FUND_ID_REQUIRED_EN;
      _translation["GalnerelMutualFundQuoteCurrency_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelMutualFundQuoteCurrency_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelMutualFundShare_description"] = "Returns the mutual fund share";
      _translation["GalnerelMutualFundShare_FundID_description"] = FUND_ID_REQUIRED_EN;
      _translation["GalnerelMutualFundShare_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelMutualFundVolume_description"] = "Returns the volume";
      _translation["GalnerelMutualFundVolume_FundID_description"] = FUND_ID_REQUIRED_EN;
      _translation["GalnerelMutualFundVolume_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelMutualFundVolume_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      // Nearest call and put dates.
      _translation["GalnerelNextCallDate_description"] = "Returns the nearest call-option date";
      _translation["GalnerelNextCallDate_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelNextPutDate_description"] = "Returns the nearest put-option date";
      _translation["GalnerelNextPutDate_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelNominal_description"] = "Returns the issue nominal";
      _translation["GalnerelNominal_BondID_description"] = BOND_ID_REQUIRED_EN;
      // English online family: no date and a required floor.
      _translation["GalnerelOnlineAskPrice_description"] = "Returns the online ask price of a bond in percentage of par value";
      _translation["GalnerelOnlineAskPrice_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelOnlineAskPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelOnlineAskYTM_description"] = "Returns the online yield to maturity by ask price";
      _translation["GalnerelOnlineAskYTM_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelOnlineAskYTM_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelOnlineAskYTP_description"] = "Returns the online yield to put/call by ask price";
      _translation["GalnerelOnlineAskYTP_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelOnlineAskYTP_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelOnlineBidPrice_description"] = "Returns the online bid price of a bond in percentage of par value";
      _translation["GalnerelOnlineBidPrice_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelOnlineBidPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelOnlineBidYTM_description"] = "Returns the online yield to maturity by bid price";
      _translation["GalnerelOnlineBidYTM_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelOnlineBidYTM_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelOnlineBidYTP_description"] = "Returns the online yield to put/call by bid price";
      _translation["GalnerelOnlineBidYTP_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelOnlineBidYTP_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelOnlineIndicativePrice_description"] = "Returns the online indicative price of a bond in percentage of par value";
      _translation["GalnerelOnlineIndicativePrice_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelOnlineIndicativePrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelOnlineIndicativeYield_description"] = "Returns the online yield to maturity by indicative price";
      _translation["GalnerelOnlineIndicativeYield_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelOnlineIndicativeYield_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelOpenPrice_description"] = "Returns the open price of a bond";
      _translation["GalnerelOpenPrice_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelOpenPrice_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelOpenPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      // Outstanding face value with an optional date; the indexed variant two blocks down requires
      // a calculation date.
      _translation["GalnerelOutstandingFaceValue_description"] = "Returns the issue outstanding principal amount";
      _translation["GalnerelOutstandingFaceValue_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelOutstandingFaceValue_Date_description"] = DATE_OPTIONAL_EN;
      _translation["GalnerelOutstandingFaceValueAmount_description"] = "Returns the issue outstanding face value amount";
      _translation["GalnerelOutstandingFaceValueAmount_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelOutstandingFaceValueIndexed_description"] = "Returns outstanding principal amount for indexed issues";
      _translation["GalnerelOutstandingFaceValueIndexed_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelOutstandingFaceValueIndexed_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelPaymentsNumber_description"] = "Returns the сoupon frequency per year";
      _translation["GalnerelPaymentsNumber_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelPerpetual_description"] = "Returns \"yes\" if the issue is classified as \"Perpetual\". Otherwise, \"no\" is returned";
      _translation["GalnerelPerpetual_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelPlacementDate_description"] = "Returns placement date";
      _translation["GalnerelPlacementDate_BondID_description"] = BOND_ID_REQUIRED_EN;
      // Previous amortization and coupon values, each with the optional date.
      _translation["GalnerelPreviousAmortizationDate_description"] = "Returns the previous amortization date regarding the given date";
      _translation["GalnerelPreviousAmortizationDate_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelPreviousAmortizationDate_Date_description"] = DATE_OPTIONAL_EN;
      _translation["GalnerelPreviousAmortizationSum_description"] = "Returns the previous amortization sum in face value currency regarding the given date";
      _translation["GalnerelPreviousAmortizationSum_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelPreviousAmortizationSum_Date_description"] = DATE_OPTIONAL_EN;
      _translation["GalnerelPreviousCouponDate_description"] = "Returns the previous coupon date regarding the given date";
      _translation["GalnerelPreviousCouponDate_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelPreviousCouponDate_Date_description"] = DATE_OPTIONAL_EN;
      _translation["GalnerelPreviousCouponRate_description"] = "Returns the previous coupon rate in proportion per annum regarding the given date";
      _translation["GalnerelPreviousCouponRate_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelPreviousCouponRate_Date_description"] = DATE_OPTIONAL_EN;
      _translation["GalnerelPreviousCouponSum_description"] = "Returns the previous coupon sum in face value currency regarding the given date";
      _translation["GalnerelPreviousCouponSum_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelPreviousCouponSum_Date_description"] = DATE_OPTIONAL_EN;
      _translation["GalnerelPreviousIndexDate_description"] = "Returns date of the previous index value";
      _translation["GalnerelPreviousIndexDate_IndexID_description"] = INDEX_ID_REQUIRED_EN;
      _translation["GalnerelPreviousIndexValue_description"] = "Returns index previous index value";
      _translation["GalnerelPreviousIndexValue_IndexID_description"] = INDEX_ID_REQUIRED_EN;
      _translation["GalnerelPrivateIssue_description"] = "Returns \"yes\" if the issue is classified as \"Non-Marketable Securities\". Otherwise, \"no\" is returned";
      _translation["GalnerelPrivateIssue_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelPutDate_description"] = "Returns nearest put-option date";
      _translation["GalnerelPutDate_BondID_description"] = BOND_ID_REQUIRED_EN;
      // RAS value in rubles, looked up by issuer.
      _translation["GalnerelRAS_description"] = "Returns the value of a specific indicator of reporting under RAS in rubles";
      _translation["GalnerelRAS_EmitentID_description"] = "Required. The identifier of the issuer. The identifier can be TIN, PSRN, LEI";
      _translation["GalnerelRAS_Date_description"] = DATE_OF_CALCULATION_REQUIRED_EN;
      _translation["GalnerelRAS_Code_description"] = "Required. Reporting indicator code";
      // The English unit text also states 0 as the default, so leaving the argument out gives
      // thousands.
      _translation["GalnerelRAS_Unit_description"] = "Optional. Measurement unit (0 - thousands, 1 - millions). By default, the parameter is 0";
      _translation["GalnerelRecordDate_description"] = "Returns the record date of the nearest coupon period regarding the given date";
      _translation["GalnerelRecordDate_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelRecordDate_Date_description"] = DATE_OPTIONAL_EN;
      _translation["GalnerelReferenceRate_description"] = "Returns the reference rate of the bond";
      _translation["GalnerelReferenceRate_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelRegistrationDate_description"] = "Returns the registration date of the issue";
      _translation["GalnerelRegistrationDate_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelSecuritization_description"] = "Returns \"yes\" if the issue is classified as \"Securitization\". Otherwise, \"no\" is returned";
      _translation["GalnerelSecuritization_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelStatusName_description"] = "Returns the status of a bond";
      _translation["GalnerelStatusName_BondID_description"] = BOND_ID_REQUIRED_EN;
      // English stock quotes with a required floor.
      _translation["GalnerelStockAskPrice_description"] = "Returns stock ask price in trading currency";
      _translation["GalnerelStockAskPrice_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockAskPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelStockAskPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelStockAvgPrice_description"] = "Returns stock average price in trading currency";
      _translation["GalnerelStockAvgPrice_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockAvgPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelStockAvgPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelStockBidPrice_description"] = "Returns stock bid price in trading currency";
      _translation["GalnerelStockBidPrice_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockBidPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelStockBidPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelStockCapitalization_description"] = "Returns the capitalization in currency of trading floor";
      _translation["GalnerelStockCapitalization_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockCapitalization_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelStockCapitalization_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelStockCapitalizationUSD_description"] = "Returns the market capitalization of the stock in USD";
      _translation["GalnerelStockCapitalizationUSD_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockCapitalizationUSD_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelStockCapitalizationUSD_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelStockCFI_description"] = "Returns the CFI code of the stock";
      _translation["GalnerelStockCFI_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      // Close-price changes over 1, 30 and 365 days.
      _translation["GalnerelStockChange1D_description"] = "Returns change of stock close price from the previous date in percentage";
      _translation["GalnerelStockChange1D_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockChange1D_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelStockChange1D_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelStockChange30D_description"] = "Returns change of stock close price for the month in percentage";
      _translation["GalnerelStockChange30D_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockChange30D_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelStockChange30D_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelStockChange365D_description"] = "Returns change of stock close price for the year in percentage";
      _translation["GalnerelStockChange365D_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockChange365D_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelStockChange365D_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelStockCurrency_description"] = "Returns stock trading currency";
      _translation["GalnerelStockCurrency_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockCurrency_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelStockCUSIP_description"] = "Returns the CUSIP code of the stock";
      _translation["GalnerelStockCUSIP_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockDealsNumber_description"] = "Returns stock daily deals number";
      _translation["GalnerelStockDealsNumber_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockDealsNumber_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelStockDealsNumber_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      // Stock dividend group with the PREV-default date rule.
      _translation["GalnerelStockDividendAmount_description"] = "Returns the payout amount by stock id and ex-dividend date";
      _translation["GalnerelStockDividendAmount_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockDividendAmount_Date_description"] = DATE_OF_DIVIDEND_REQUIRED_EN;
      _translation["GalnerelStockDividendAmount_DateRule_description"] = DATE_RULE_OPTIONAL_EN;
      _translation["GalnerelStockDividendCloseDate_description"] = "Returns the date on which the register is closed";
      _translation["GalnerelStockDividendCloseDate_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockDividendCloseDate_Date_description"] = DATE_OF_DIVIDEND_REQUIRED_EN;
      _translation["GalnerelStockDividendCloseDate_DateRule_description"] = DATE_RULE_OPTIONAL_EN;
      _translation["GalnerelStockDividendCurrency_description"] = "Returns the currency of dividends by share id";
      _translation["GalnerelStockDividendCurrency_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockEmitentCountry_description"] = "Returns the issuer's country";
      _translation["GalnerelStockEmitentCountry_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockEmitentIndustry_description"] = "Returns the issuer's industry";
      _translation["GalnerelStockEmitentIndustry_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockEmitentName_description"] = "Returns the issuer's name";
      _translation["GalnerelStockEmitentName_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockEmitentTIN_description"] = "Returns the issuer's TIN";
      _translation["GalnerelStockEmitentTIN_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockExdividendDate_description"] = "Returns the ex-dividend date by security id and date passed";
      _translation["GalnerelStockExdividendDate_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockExdividendDate_Date_description"] = DATE_OF_DIVIDEND_REQUIRED_EN;
      _translation["GalnerelStockExdividendDate_DateRule_description"] = DATE_RULE_OPTIONAL_EN;
      // Free float as a proportion.
      _translation["GalnerelStockFreeFloat_description"] = "Returns the free-float value (in proportion) of the stock";
      _translation["GalnerelStockFreeFloat_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockLastDateOfPurchase_description"] = "Returns the last date of purchase by stock id and ex-dividend date";
      _translation["GalnerelStockLastDateOfPurchase_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockLastDateOfPurchase_Date_description"] = DATE_OF_DIVIDEND_REQUIRED_EN;
      _translation["GalnerelStockLastDateOfPurchase_DateRule_description"] = DATE_RULE_OPTIONAL_EN;
      _translation["GalnerelStockLastPrice_description"] = "Returns stock last price in trading currency";
      _translation["GalnerelStockLastPrice_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockLastPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelStockLastPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelStockLastTradingDate_description"] = "Returns the date of the last stock quote";
      _translation["GalnerelStockLastTradingDate_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockLastTradingDate_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelStockLegalClose_description"] = "Returns the official stock closing price on the selected trading floor";
      _translation["GalnerelStockLegalClose_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockLegalClose_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelStockLegalClose_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelStockMainTradingFloorName_description"] = "Returns the name of the stock's main trading floor by its code";
      _translation["GalnerelStockMainTradingFloorName_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockMarketPrice3_description"] = "Returns stock market price (3) in rubles";
      _translation["GalnerelStockMarketPrice3_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockMarketPrice3_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelStockMarketPrice3_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelStockMaxPrice_description"] = "Returns stock maximal (max) price in trading currency";
      _translation["GalnerelStockMaxPrice_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockMaxPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelStockMaxPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelStockMinPrice_description"] = "Returns stock minimal (min) price in trading currency";
      _translation["GalnerelStockMinPrice_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockMinPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelStockMinPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelStockName_description"] = "Returns stock name";
      _translation["GalnerelStockName_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockNominal_description"] = "Returns the nominal value of the stock";
      _translation["GalnerelStockNominal_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      // Stock online quotes.
      _translation["GalnerelStockOnlineAskPrice_description"] = "Returns the online Ask value";
      _translation["GalnerelStockOnlineAskPrice_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockOnlineAskPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelStockOnlineBidPrice_description"] = "Returns the online Bid value";
      _translation["GalnerelStockOnlineBidPrice_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockOnlineBidPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelStockOnlineClosePrice_description"] = "Returns the online closing price for a stock";
      _translation["GalnerelStockOnlineClosePrice_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockOnlineClosePrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelStockOpenPrice_description"] = "Returns stock open price (open) in trading currency";
      _translation["GalnerelStockOpenPrice_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockOpenPrice_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelStockOpenPrice_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      // Ticker on the chosen floor.
      _translation["GalnerelStockTicker_description"] = "Returns the ticker of stock on the selected trading ground";
      _translation["GalnerelStockTicker_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockTicker_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelStockTradingVolume_description"] = "Returns stock daily trading volume";
      _translation["GalnerelStockTradingVolume_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      _translation["GalnerelStockTradingVolume_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelStockTradingVolume_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      _translation["GalnerelStockWKN_description"] = "Returns the WKN code of the stock";
      _translation["GalnerelStockWKN_StockID_description"] = STOCK_ID_SHORT_REQUIRED_EN;
      // Structured, sukuk and subordinated flags.
      _translation["GalnerelStructuredNote_description"] = "Returns \"yes\" if the issue is classified as \"Structured product\". Otherwise, \"no\" is returned";
      _translation["GalnerelStructuredNote_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelSukukBonds_description"] = "Returns \"yes\" if the issue is classified as \"Sukuk\". Otherwise, \"no\" is returned";
      _translation["GalnerelSukukBonds_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelSubordinatedDebt_description"] = "Returns \"yes\" if the issue is classified as \"Subordinated\". Otherwise, \"no\" is returned";
      _translation["GalnerelSubordinatedDebt_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelTradingFloorName_description"] = "Returns trading floor name";
      _translation["GalnerelTradingFloorName_TradingFloorId_description"] = TRADING_FLOOR_ID_REQUIRED_EN;
      // Trading volume with the four-value Period.
      _translation["GalnerelTradingVolume_description"] = "Returns the trading volume of a bond in the issue currency over a period";
      _translation["GalnerelTradingVolume_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelTradingVolume_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelTradingVolume_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      _translation["GalnerelTradingVolume_Period_description"] = "Optional. Argument takes values 1 – daily; 7 – 7 calendar days; 30 - 30 calendar days; 90 - 90 calendar days. The default value is 1";
      _translation["GalnerelVariableRateType_description"] = "Returns the variable rate type of the bond";
      _translation["GalnerelVariableRateType_BondID_description"] = BOND_ID_REQUIRED_EN;
      // Quote-based Z-spread at the indicative price.
      _translation["GalnerelZSpread_description"] = "Returns Z-spread (bp) to GCurve or Z-spread (bp) to SwapCurve by an indicative price";
      _translation["GalnerelZSpread_BondID_description"] = BOND_ID_REQUIRED_EN;
      _translation["GalnerelZSpread_Date_description"] = DATE_OF_TRADING_REQUIRED_EN;
      _translation["GalnerelZSpread_TradingFloorId_description"] = TRADING_FLOOR_ID_OPTIONAL_EN;
      // Three-value CalcTo with 0 as the default. This is the last assignment, so once FillEnglish
      // returns, every English key it writes is in place.
      _translation["GalnerelZSpread_CalcTo_description"] = "Optional. Argument takes values 0 ; 1 ; 2. As a parameter 0 is set as default";
    }
  }
}
