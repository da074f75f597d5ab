/*
 * Fills a worksheet with a watchlist in up to three stacked blocks: bonds, stocks and indices.
 * Each block has a translated title row, a row of column titles, and then group-label rows, each
 * followed by its items. Process runs the base preparation on the calling thread and hands the
 * rest to a background task, ProcessTask. That task clears old rows from row 4 down, writes the
 * blocks one below the other, clamps column widths, and only then writes the block titles into the
 * rows it reserved. Each Process* method turns items into arrays of (text, column settings) pairs,
 * one per column, whose count and order must match the title list of its block, while the
 * GroupAndSortWatchlistData overloads decide which items appear and in what order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZenteVex.Localization;
using ZenteVex.REST.Data;
using LocalizationProvider = ZenteVex.Localization.LocalizationProvider;

namespace ZenteVex.Sheets
{
    public sealed class Watchlist : ZenteVex.Sheets.Includes.Main
    {
		/// <summary>
		/// Column formats shared by every block and only read after construction. This one is plain
		/// auto-sized text, used for security names, ISIN codes, the place name and the provider
		/// labels.
		/// </summary>
		private readonly SheetColumnSettings _settings1 = new SheetColumnSettings(EColumnFormattingType.AutoSize);
		/// <summary>
		/// Centered text, used for most descriptive columns such as country, issuer, status and
		/// currency, and for the index attribute columns.
		/// </summary>
		private readonly SheetColumnSettings _settings2 = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Center);
		/// <summary>
		/// Numeric format with FixedNumericLength 1; only the last bond column, modified duration,
		/// uses it.
		/// </summary>
		private readonly SheetColumnSettings _settings3 = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Numeric) {FixedNumericLength = 1};
		/// <summary>
		/// Numeric format with FixedNumericLength 2: nominal and integral multiple, the scaled
		/// indicative yield and yield change, estimated stock value, capitalisation and turnover,
		/// and index values.
		/// </summary>
		private readonly SheetColumnSettings _settings4 = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Numeric) {FixedNumericLength = 2};
		/// <summary>
		/// Numeric format with FixedNumericLength 4: bond quotes and their yields, plus stock P/E,
		/// EPS and dividend sum.
		/// </summary>
		private readonly SheetColumnSettings _settings5 = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Numeric) {FixedNumericLength = 4};
		/// <summary>
		/// Numeric format bounded by MinimumNumericLength 2 and MaxNumericLength 6 instead of a
		/// fixed length. It is used for outstanding amount, coupon figures, the aci column and most
		/// stock prices.
		/// </summary>
		private readonly SheetColumnSettings _settings6 = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Numeric) {MaxNumericLength = 6, MinimumNumericLength = 2};
		/// <summary>
		/// Integer format without centering; it holds the rounded bond duration and the stock
		/// agreement number.
		/// </summary>
		private readonly SheetColumnSettings _settings9 = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.IntNumeric);
		/// <summary>
		/// Centered integer format, used only for stock quantity.
		/// </summary>
		private readonly SheetColumnSettings _settings10 = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.IntNumeric, EColumnFormattingType.Center);
		/// <summary>
		/// Centered date format for every date column in all three blocks, so date strings from the
		/// data go through it.
		/// </summary>
		private readonly SheetColumnSettings _settings13 = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Date, EColumnFormattingType.Center);
		/// <summary>
		/// Percent format with FixedNumericLength 2; only the stock four-quarter dividend yield
		/// uses it.
		/// </summary>
		private readonly SheetColumnSettings _settings14 = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Percents) { FixedNumericLength = 2 };
		/// <summary>
		/// Same percent format with MinimumNumericLength -1, used for the 1, 30 and 365 day stock
		/// changes.
		/// </summary>
		private readonly SheetColumnSettings _settings15 = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Percents) {FixedNumericLength = 2, MinimumNumericLength = -1};

		public Watchlist()
		{
			// Adds the sheet under the fixed name GalnerelWatchlist as soon as the object is
			// built, before any call to Process.
			AddSheet("GalnerelWatchlist", true);
		}

		/// <summary>
		/// Entry point for a refresh. ProcessBase runs synchronously on the caller's thread, then
		/// the sheet is filled on a thread-pool task, so this method returns before any data is
		/// written. The four lists are captured by the task, not copied, so the caller must leave
		/// them unchanged until it finishes. A null or empty bond, stock or index list only drops
		/// its block. A non-empty MP list switches the bond block to the wider layout.
		/// </summary>
		public void Process(
			List<WatchlistEmissionSortByStatus> listBondsData,
			List<MpQuotesForWatchlist> listMpQuotesData,
			List<WatchlistStockItem> listStocksData,
			List<WatchlistIndexItem> listIndicesData
		)
		{
			base.ProcessBase();
			// The task is neither stored nor awaited, so Process never waits for completion and
			// the caller gets no signal when the sheet is finished.
			Task.Run(() =>
			{
				ProcessTask(listBondsData, listMpQuotesData, listStocksData, listIndicesData);
			});
		}

        /// <summary>
        /// Default widths for the base class: 30 for the first column and 20 for every following
        /// one. ProcessTask enforces the same values again as minimums once data is written,
        /// because widths can end up below them after writing.
        /// </summary>
        protected override List<float> ListColumnsWidth
		{
			get
			{
				return new List<float>
				{
					30f,
					20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f, 20f
				};
			}
		}

		/// <summary>
		/// Three heights, matching the three rows kept above row 4. ProcessTask never clears
		/// anything above A4, so these rows and their content persist across refreshes.
		/// </summary>
		protected override List<float> ListCellsHeight
		{
			get
			{
				return new List<float>
				{
					30,
					15,
					35
				};
			}
		}

		/// <summary>
		/// Extends the base header by writing one caption into A3: the translated watchlist_on_date
		/// label, a space, and today's date in the current language's date pattern, styled as a
		/// header. The label is always looked up with ELanguage.Russian, while the date pattern follows
		/// Language.CurrentLanguage. It runs after base.SetContentHeader, so anything the base put
		/// into A3 is overwritten.
		/// </summary>
		protected override void SetContentHeader()
		{
			base.SetContentHeader();
			var date = DateTime.Today.ToString(Language.CurrentLanguage.ToDateFormat());
			ExcelRange = ExcelSheet.Range["A3"];
			ExcelRange.Value2 = LocalizationProvider.Translate(Name, "watchlist_on_date", ELanguage.Russian) + " " + date;
			ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
		}

		/// <summary>
		/// Writes one block's heading: the block name into column A of row, and the column titles
		/// into row + 1 starting at column 1. Callers pass the block's start row, which is why
		/// every Process* method receives that row + 2 as its first group row. Example: bonds
		/// starting at row 4 get their name in A4, titles in row 5 and the first group label in row
		/// 6.
		/// </summary>
		private void SetContentHeader(string[] arrTitles, string blockName, int row)
		{
			ExcelRange = ExcelSheet.Range[string.Format("A{0}", row)];
			ExcelRange.Value2 = blockName;
			ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
			SetContentTitleFields(arrTitles, row + 1, 1);
		}

		/// <summary>
		/// Returns the bond column titles in display order. Order and count must match the pair
		/// arrays built in ProcessBonds (32 columns) or ProcessBondsForMp (35 columns), otherwise
		/// values land under the wrong titles. The MP variant replaces stock_exchange with
		/// quotation_provider and quotation_provider_type and adds last and yield_last after
		/// yield_ask.
		/// </summary>
		private string[] GetTitlesForBonds(bool isMp)
		{
			if (!isMp)
			{
				return LocalizationProvider.Translate(
					Name,
					ELanguage.Russian,
					"security",
					"date",
					"country",
					"issuer",
					"issue_type",
					"status",
					"currency",
					"isin",
					"state_registration_number",
					"nominal_minimum_settlement_amount",
					"integral_multiple",
					"outstanding_principal_amount",
					"maturity_date",
					"put_call_date",
					"coupon",
					"coupon_size",
					"stock_exchange",
					"bid",
					"yield_bid",
					"ask",
					"yield_ask",
					"average_price",
					"market_price",
					"admitted_quote",
					"close",
					"indicative_price",
					"indicative_price_type",
					"ytm_eff",
					"yield_change",
					"aci",
					"duration",
					"modified_duration"
				);
			};
			// Thirty-five titles. Positions 17 and 18 hold the quote source's name and the
			// translated type label, and positions 23 and 24 hold last price and its yield, which
			// only market-participant rows fill.
			return LocalizationProvider.Translate(
				Name,
				ELanguage.Russian,
				"security",
				"date",
				"country",
				"issuer",
				"issue_type",
				"status",
				"currency",
				"isin",
				"state_registration_number",
				"nominal_minimum_settlement_amount",
				"integral_multiple",
				"outstanding_principal_amount",
				"maturity_date",
				"put_call_date",
				"coupon",
				"coupon_size",
				"quotation_provider",
				"quotation_provider_type",
				"bid",
				"yield_bid",
				"ask",
				"yield_ask",
				"last",
				"yield_last",
				"average_price",
				"market_price",
				"admitted_quote",
				"close",
				"indicative_price",
				"indicative_price_type",
				"ytm_eff",
				"yield_change",
				"aci",
				"duration",
				"modified_duration"
			);
		}

		/// <summary>
		/// Forty-three stock column titles, in the same order as the pair array built per stock in
		/// ProcessStocks; adding or moving a title here needs the same change there.
		/// </summary>
		private string[] GetTitlesForStocks()
		{
			return LocalizationProvider.Translate(
				Name,
				ELanguage.Russian,
				"stocks_stock_name",
				"stocks_quantity",
				"stocks_estimated_value",
				"stocks_date",
				"stocks_trading_ground_quoteslist_name",
				"stocks_bid",
				"stocks_ask",
				"stocks_avar_price",
				"stocks_open_price",
				"stocks_min_price",
				"stocks_max_price",
				"stocks_last_price",
				"stocks_legal_close_price",
				"stocks_capitalization_usd",
				"stocks_capitalization",
				"stocks_currency_name",
				"stocks_overturn",
				"stocks_agreement_number",
				"stocks_stocks_dividends_yield_four_quarters",
				"stocks_tradings_stocks_change_1_day",
				"stocks_tradings_stocks_change_30_day",
				"stocks_tradings_stocks_change_365_day",
				"stocks_avg_price_20_day",
				"stocks_avg_price_50_day",
				"stocks_avg_price_200_day",
				"stocks_begin_circulation_date",
				"stocks_index_types",
				"stocks_stocks_liquidity",
				"stocks_stocks_calc_data_pe_ratio",
				"stocks_stocks_calc_data_eps",
				"stocks_emitents_country_name",
				"stocks_emitents_name",
				"stocks_emitents_branch_name",
				"stocks_emitents_rating",
				"stocks_stocks_kinds_name",
				"stocks_isin",
				"stocks_state_reg_number",
				"stocks_ticker",
				"stocks_nominal_price",
				"stocks_nominal_price_currency_name",
				"stocks_dividend_summ",
				"stocks_dividend_date_of_ex_dividend",
				"stocks_dividend_date_of_close_list"
			);
		}

		/// <summary>
		/// Thirteen index column titles, matching the thirteen pairs built per index in
		/// ProcessIndexes.
		/// </summary>
		private string[] GetTitlesForIndexes()
		{
			return LocalizationProvider.Translate(
				Name,
				ELanguage.Russian,
				"indices_name",
				"indices_actual_value",
				"indices_actual_date",
				"indices_prev_value",
				"indices_prev_date",
				"indices_measure_name",
				"indices_periodicity_name",
				"indices_subregion_name",
				"indices_country_name",
				"indices_index_category_name",
				"indices_index_group2_name",
				"indices_index_group_name",
				"indices_provider_name"
			);
		}

		/// <summary>
		/// Background body of Process. Blocks are filled strictly top to bottom, because stocks and
		/// indices find their start row from GetLastRow after the previous block is written. Block
		/// titles are written only at the end, into the start rows recorded while filling. A start
		/// row of 0 marks a skipped block.
		/// </summary>
		private void ProcessTask(
			List<WatchlistEmissionSortByStatus> listBondsData,
			List<MpQuotesForWatchlist> listMpQuotesData,
			List<WatchlistStockItem> listStocksData,
			List<WatchlistIndexItem> listIndexesData)
		{
			Logger.Instance.Debug("Запущен поток для обновления данных по WatchList'у");

			//clean
			if (ExcelSheet.UsedRange.Rows.Count > 3)
			{
				// The end cell joins the name GetExcelColumnName gives for the used column count
				// with the used row count. For example, 37 used columns and 120 used rows give the
				// name of column 37 followed by 120.
				var endRangeStr = GetExcelColumnName(ExcelSheet.UsedRange.Columns.Count) + ExcelSheet.UsedRange.Rows.Count;
				CleanRange("A4", endRangeStr);
			}

			// Read by position further down: 0 titles the bonds block, 1 the stocks block and 2
			// the indices block.
			var blockNames = LocalizationProvider.Translate(Name, ELanguage.Russian, "watchlist_bonds", "watchlist_stocks", "watchlist_indices");

			// The layout is chosen by the MP list alone. A non-empty MP list with no bonds still
			// writes nothing, because the bonds branch below requires bonds.
			var isMp = listMpQuotesData != null && listMpQuotesData.Count > 0;

			// Row 4 sits directly under the A3 caption. The three start rows stay 0 for skipped
			// blocks, which the title step at the end relies on.
			var firstRow = 4;
			var bondsStartRow = 0;
			var stocksStartRow = 0;
			var indicesStartRow = 0;

			if (listBondsData != null && listBondsData.Count > 0)
			{
				bondsStartRow = firstRow;
				if (isMp)
				{
					// Data begins two rows below the block start, leaving the block title row and
					// the column-title row empty until the end of this method.
					ProcessBondsForMp(listBondsData, listMpQuotesData, 1, bondsStartRow + 2);
				}
				else
				{
					ProcessBonds(listBondsData, 1, bondsStartRow + 2);
				}
			}
			else
			{
				Logger.Instance.Debug("Данные для обновления данных по пользовательским котировкам не найдены");
			}

			if (listStocksData != null && listStocksData.Count > 0)
			{
				// When bonds were written, GetLastRow reports their last row and the +2 leaves one
				// blank row. Example: a last bond row of 40 puts the stocks title at 42, column
				// titles at 43 and the first group label at 44.
				stocksStartRow = GetLastRow() + 2;
				ProcessStocks(listStocksData, 1, stocksStartRow + 2);
			}
			else
			{
				Logger.Instance.Debug("Данные по пользовательским акциям не найдены");
			}

			if (listIndexesData != null && listIndexesData.Count > 0)
			{
				// Placed the same way, below the stocks, or below the bonds when no stocks were
				// written.
				indicesStartRow = GetLastRow() + 2;
				ProcessIndexes(listIndexesData, 1, indicesStartRow + 2);
			}
			else
			{
				Logger.Instance.Debug("Данные для обновления данных по пользовательским индексам не найдены");
			}

			// Column A holds names and group labels, so it is kept at least 30 wide, with no upper
			// limit.
			if (ExcelSheet.Columns[1].ColumnWidth < 30f)
			{
				ExcelSheet.Columns[1].ColumnWidth = 30f;
			}

			// Columns 2 to the last used one are clamped to the range 20 to 50: a width of 12
			// becomes 20, 64 becomes 50 and 35 stays. The clamp runs after all data is in place,
			// so it corrects the widths left by auto-sizing.
			var lastColumn = GetLastColumn();
			for (var i = 2; i <= lastColumn; i++)
			{
				if (ExcelSheet.Columns[i].ColumnWidth<20f)
				{
					ExcelSheet.Columns[i].ColumnWidth = 20f;
				}
				else if (ExcelSheet.Columns[i].ColumnWidth > 50f)
				{
					ExcelSheet.Columns[i].ColumnWidth = 50f;
				}
			}

			// Titles go in only now, so their text is not present while the widths above are read
			// and does not affect the clamp.
			if (bondsStartRow > 0)
			{
				SetContentHeader(GetTitlesForBonds(isMp), blockNames[0], bondsStartRow);
			}

			if (stocksStartRow > 0)
			{
				SetContentHeader(GetTitlesForStocks(), blockNames[1], stocksStartRow);
			}

			if (indicesStartRow > 0)
			{
				SetContentHeader(GetTitlesForIndexes(), blockNames[2], indicesStartRow);
			}

			// Final base-class step, run on this background thread after every block and title is
			// in place.
			PrepareSheetAfterLoading();
			Logger.Instance.Debug("Поток закончил обновление данных по WatchList'у");
		}

		/// <summary>
		/// Writes the bond block in the exchange-only layout, one group after another from
		/// startRow. Each group takes one label row followed by one row per bond, with no blank row
		/// between groups. Example: a group of three bonds starting at row 6 fills rows 6 to 9, and
		/// the next label goes to row 10. Bonds whose status id is not 192, 112 or 128 are left out
		/// by the grouping.
		/// </summary>
		private void ProcessBonds(List<WatchlistEmissionSortByStatus> listBondsData, int startColumn, int startRow)
		{
			if (listBondsData == null || listBondsData.Count == 0)
			{
                Logger.Instance.Debug("Данные для обновления данных по пользовательским котировкам не найдены");
				return;
			}
            Logger.Instance.Debug("Данные для обновления данных по пользовательским котировкам найдены, обрабатываем");

			// Groups arrive in the order they were added: user groups alphabetically, then
			// ungrouped bonds, then the 112 group, then the 128 group. Each list holds at least
			// one bond, so data[0] below always exists.
			foreach (var groupValue in GroupAndSortWatchlistData(listBondsData))
			{
				var groupName = groupValue.Key;
				var groupBonds = groupValue.Value;
				var data = new List<Tuple<string, SheetColumnSettings>[]>();
				foreach (var bond in groupBonds)
				{
					// An issuer "Alpha" with issue number "02" is shown as "Alpha, 02"; a null
					// part becomes an empty string in the concatenation.
					var name = bond.EmissionEmitentName + ", " + bond.NumberOfEmission;
					// Fractions are scaled by 100 for display: a coupon rate of 0.075 becomes 7.5,
					// and the indicative yield is scaled the same way. Null stays null, so the
					// cell is left empty.
					var couponRateOnDate = bond.EmissionNearestCuponRate == null ? (double?)null : bond.EmissionNearestCuponRate * 100;
					var tradingsIndicativeYield = bond.TradingsIndicativeYield == null ? (double?)null : bond.TradingsIndicativeYield * 100;
					// Scaled by 10000 rather than 100: a change of 0.0012 is shown as 12.
					var deltaYield = bond.DeltaYieldEff == null ? (double?)null : bond.DeltaYieldEff * 10000;
					// The bid yield uses YtmBid and falls back to YtoBid, each times 100. With
					// YtmBid null and YtoBid 0.081, the column shows 8.1; the offer yield on the
					// next line follows the same rule with YtmOffer and YtoOffer.
					var bid = bond.YtmBid == null ? bond.YtoBid == null ? (double?) null : bond.YtoBid * 100 : bond.YtmBid * 100;
					var offer = bond.YtmOffer == null ? bond.YtoOffer == null ? (double?)null : bond.YtoOffer*100 : bond.YtmOffer * 100;
					// Math.Round uses banker's rounding by default, so 182.5 becomes 182 and 183.5
					// becomes 184; the integer then goes to the _settings9 column.
					int? tradingsDuration = bond.TradingsDuration == null ? (int?) null : (int) Math.Round((double) bond.TradingsDuration);

					// Thirty-two pairs in the order of GetTitlesForBonds(false). Numbers become
					// strings through ToString under the thread's current culture, so the decimal
					// separator depends on that culture.
					data.Add(new[]
					{
						new Tuple<string, SheetColumnSettings>(name, _settings1),
						new Tuple<string, SheetColumnSettings>(bond.Date, _settings13),
						new Tuple<string, SheetColumnSettings>(bond.EmissionEmitentCountryName, _settings2),
						new Tuple<string, SheetColumnSettings>(bond.EmissionEmitentName, _settings2),
						new Tuple<string, SheetColumnSettings>(bond.EmissionKindName, _settings2),
						new Tuple<string, SheetColumnSettings>(bond.EmissionStatusName, _settings2),
						new Tuple<string, SheetColumnSettings>(bond.EmissionCurrencyName, _settings2),
						new Tuple<string, SheetColumnSettings>(bond.EmissionISINCode, _settings1),
						new Tuple<string, SheetColumnSettings>(bond.EmissionStateRegNumber, _settings2),
						new Tuple<string, SheetColumnSettings>(bond.EmissionNominalPrice==null?(string) null : bond.EmissionNominalPrice.ToString(), _settings4),
						new Tuple<string, SheetColumnSettings>(bond.EmissionIntegralMultiple==null?(string) null : bond.EmissionIntegralMultiple.ToString(), _settings4),
						new Tuple<string, SheetColumnSettings>(bond.EmissionOutstandingNominalPrice==null?(string) null : bond.EmissionOutstandingNominalPrice.ToString(), _settings6),
						new Tuple<string, SheetColumnSettings>(bond.EmissionMaturityDate, _settings13),
						new Tuple<string, SheetColumnSettings>(bond.EmissionNearestOffert, _settings13),
						new Tuple<string, SheetColumnSettings>(couponRateOnDate==null?(string) null : couponRateOnDate.ToString(), _settings6),
						new Tuple<string, SheetColumnSettings>(bond.EmissionNearestCuponSum==null?(string) null : bond.EmissionNearestCuponSum.ToString(), _settings6),
						new Tuple<string, SheetColumnSettings>(bond.PlaceName, _settings1),
						new Tuple<string, SheetColumnSettings>(bond.TradingsBuyingQuote==null?(string) null : bond.TradingsBuyingQuote.ToString(), _settings5),
						new Tuple<string, SheetColumnSettings>(bid==null?(string) null : bid.ToString(), _settings5),
						new Tuple<string, SheetColumnSettings>(bond.TradingsSellingQuote==null?(string) null : bond.TradingsSellingQuote.ToString(), _settings5),
						new Tuple<string, SheetColumnSettings>(offer==null?(string) null : offer.ToString(), _settings5),
						new Tuple<string, SheetColumnSettings>(bond.TradingsAvarPrice==null?(string) null : bond.TradingsAvarPrice.ToString(), _settings5),
						new Tuple<string, SheetColumnSettings>(bond.TradingsMarketprice==null?(string) null : bond.TradingsMarketprice.ToString(), _settings5),
						new Tuple<string, SheetColumnSettings>(bond.TradingsAdmittedquote==null?(string) null : bond.TradingsAdmittedquote.ToString(), _settings5),
						new Tuple<string, SheetColumnSettings>(bond.TradingsLegalcloseprice==null?(string) null : bond.TradingsLegalcloseprice.ToString(), _settings5),
						new Tuple<string, SheetColumnSettings>(bond.TradingsIndicativePrice==null?(string) null : bond.TradingsIndicativePrice.ToString(), _settings5),
						new Tuple<string, SheetColumnSettings>(bond.TradingsIndicativePriceType, _settings2),
						new Tuple<string, SheetColumnSettings>(tradingsIndicativeYield==null?(string) null : tradingsIndicativeYield.ToString(), _settings4),
						new Tuple<string, SheetColumnSettings>(deltaYield==null?(string) null : deltaYield.ToString(), _settings4),
						new Tuple<string, SheetColumnSettings>(bond.TradingsNkd==null?(string) null : bond.TradingsNkd.ToString(), _settings6),
						new Tuple<string, SheetColumnSettings>(tradingsDuration==null?(string) null:tradingsDuration.ToString(), _settings9),
						new Tuple<string, SheetColumnSettings>(bond.TradingsModifiedDuration==null?(string) null : bond.TradingsModifiedDuration.ToString(), _settings3)
					});
				}
				// Writes the group label row through _pagination. Its range is row startRow from
				// startColumn to the block's last column; the group name goes into the first
				// column and a row style is applied. The same call sequence is used in all four
				// Process* methods.
				_pagination.Initialize(1, startRow, startColumn, startColumn + data[0].Length - 1, 100);
				PaginationCleanWorkspace();
				_pagination.SetValueForColumn(0, groupName);
				PaginationAddStyleForRow(2);
				PaginationNextItem(false);
				PaginationApplyStyles();
				PaginationApplyFormatting();
				PaginationInitStyleForRow();
				// The bonds themselves start on the row after the label.
				startRow++;
                // Only the first row's settings are passed, and the whole group is written with
                // them. Every row built here uses the same settings per column, so that choice
                // fits all rows.
                SetFieldSettings(data[0].Select(c => c.Item2).ToList());
				UseFieldsForRows(startColumn, startRow, data, false);
				// Advances past the written rows, so the next group label lands directly below the
				// last bond.
				startRow = startRow + data.Count;
			}
			Logger.Instance.Debug("Поток закончил обновление данных по пользовательским котировкам");
		}

		/// <summary>
		/// Writes the bond block in the wider layout, which mixes exchange rows and
		/// market-participant quote rows inside each status group. Both row kinds produce 35 pairs
		/// with identical settings column by column, so the formats taken from a group's first row
		/// fit every row, whichever kind comes first. Label rows and row advancement work as in
		/// ProcessBonds.
		/// </summary>
		private void ProcessBondsForMp(List<WatchlistEmissionSortByStatus> listBondsData, List<MpQuotesForWatchlist> listMpQuotesData,
			int startColumn, int startRow)
		{
			if (listBondsData == null || listBondsData.Count == 0)
			{
				Logger.Instance.Debug("Данные для обновления данных по пользовательским и рыночным котировкам не найдены");
				return;
			}
            Logger.Instance.Debug("Данные для обновления данных по пользовательским и рыночным котировкам найдены, обрабатываем");

			// Translated once and reused: providerTf labels every exchange row and providerMp
			// every participant row in the quotation_provider_type column.
			var rateTypes = LocalizationProvider.Translate(Name, ELanguage.Russian, "quotation_provider_trading_floor",
				"quotation_provider_market_participant");
			var providerTf = rateTypes[0];
			var providerMp = rateTypes[1];

			// Groups here depend only on status, not on user groups. The MP list must be non-null,
			// which ProcessTask guarantees through isMp.
			foreach (var groupValue in GroupAndSortWatchlistData(listBondsData, listMpQuotesData))
			{
				var groupName = groupValue.Key;
				var groupBonds = groupValue.Value;
				var data = new List<Tuple<string, SheetColumnSettings>[]>();
				foreach (var bondRaw in groupBonds)
				{
					// Items arrive as SheetData, so each is tested for its concrete type. The
					// grouping only receives items from the two lists, so every item matches one
					// of the two branches.
					if (bondRaw is WatchlistEmissionSortByStatus)
					{
						var bond = (WatchlistEmissionSortByStatus) bondRaw;
						var name = bond.EmissionEmitentName + ", " + bond.NumberOfEmission;
						var couponRateOnDate = bond.EmissionNearestCuponRate == null ? (double?)null : bond.EmissionNearestCuponRate * 100;
						var tradingsIndicativeYield = bond.TradingsIndicativeYield == null ? (double?)null : bond.TradingsIndicativeYield * 100;
						var deltaYield = bond.DeltaYieldEff == null ? (double?)null : bond.DeltaYieldEff * 10000;
						var bid = bond.YtmBid == null ? bond.YtoBid == null ? (double?)null : bond.YtoBid * 100 : bond.YtmBid * 100;
						var offer = bond.YtmOffer == null
							? bond.YtoOffer == null ? (double?)null : bond.YtoOffer * 100
							: bond.YtmOffer * 100;
						int? tradingsDuration = bond.TradingsDuration == null ? (int?)null : (int)Math.Round((double)bond.TradingsDuration);
                        // Same values as ProcessBonds, with providerTf inserted after the place
                        // name and two empty cells under last and yield_last, which exchange rows
                        // do not fill.
                        data.Add(new[]
						{
							new Tuple<string, SheetColumnSettings>(name, _settings1),
							new Tuple<string, SheetColumnSettings>(bond.Date, _settings13),
							new Tuple<string, SheetColumnSettings>(bond.EmissionEmitentCountryName, _settings2),
							new Tuple<string, SheetColumnSettings>(bond.EmissionEmitentName, _settings2),
							new Tuple<string, SheetColumnSettings>(bond.EmissionKindName, _settings2),
							new Tuple<string, SheetColumnSettings>(bond.EmissionStatusName, _settings2),
							new Tuple<string, SheetColumnSettings>(bond.EmissionCurrencyName, _settings2),
							new Tuple<string, SheetColumnSettings>(bond.EmissionISINCode, _settings1),
							new Tuple<string, SheetColumnSettings>(bond.EmissionStateRegNumber, _settings2),
							new Tuple<string, SheetColumnSettings>(bond.EmissionNominalPrice==null?(string) null : bond.EmissionNominalPrice.ToString(), _settings4),
							new Tuple<string, SheetColumnSettings>(bond.EmissionIntegralMultiple==null?(string) null : bond.EmissionIntegralMultiple.ToString(), _settings4),
							new Tuple<string, SheetColumnSettings>(bond.EmissionOutstandingNominalPrice==null?(string) null : bond.EmissionOutstandingNominalPrice.ToString(), _settings6),
							new Tuple<string, SheetColumnSettings>(bond.EmissionMaturityDate, _settings13),
							new Tuple<string, SheetColumnSettings>(bond.EmissionNearestOffert, _settings13),
							new Tuple<string, SheetColumnSettings>(couponRateOnDate==null?(string) null : couponRateOnDate.ToString(), _settings6),
							new Tuple<string, SheetColumnSettings>(bond.EmissionNearestCuponSum==null?(string) null : bond.EmissionNearestCuponSum.ToString(), _settings6),
							new Tuple<string, SheetColumnSettings>(bond.PlaceName, _settings1),
							new Tuple<string, SheetColumnSettings>(providerTf, _settings1),
							new Tuple<string, SheetColumnSettings>(bond.TradingsBuyingQuote==null?(string) null : bond.TradingsBuyingQuote.ToString(), _settings5),
							new Tuple<string, SheetColumnSettings>(bid==null?(string) null : bid.ToString(), _settings5),
							new Tuple<string, SheetColumnSettings>(bond.TradingsSellingQuote==null?(string) null : bond.TradingsSellingQuote.ToString(), _settings5),
							new Tuple<string, SheetColumnSettings>(offer==null?(string) null : offer.ToString(), _settings5),
							new Tuple<string, SheetColumnSettings>(null, _settings5),
							new Tuple<string, SheetColumnSettings>(null, _settings5),
							new Tuple<string, SheetColumnSettings>(bond.TradingsAvarPrice==null?(string) null : bond.TradingsAvarPrice.ToString(), _settings5),
							new Tuple<string, SheetColumnSettings>(bond.TradingsMarketprice==null?(string) null : bond.TradingsMarketprice.ToString(), _settings5),
							new Tuple<string, SheetColumnSettings>(bond.TradingsAdmittedquote==null?(string) null : bond.TradingsAdmittedquote.ToString(), _settings5),
							new Tuple<string, SheetColumnSettings>(bond.TradingsLegalcloseprice==null?(string) null : bond.TradingsLegalcloseprice.ToString(), _settings5),
							new Tuple<string, SheetColumnSettings>(bond.TradingsIndicativePrice==null?(string) null : bond.TradingsIndicativePrice.ToString(), _settings5),
							new Tuple<string, SheetColumnSettings>(bond.TradingsIndicativePriceType, _settings2),
							new Tuple<string, SheetColumnSettings>(tradingsIndicativeYield==null?(string) null : tradingsIndicativeYield.ToString(), _settings4),
							new Tuple<string, SheetColumnSettings>(deltaYield==null?(string) null : deltaYield.ToString(), _settings4),
							new Tuple<string, SheetColumnSettings>(bond.TradingsNkd==null?(string) null : bond.TradingsNkd.ToString(), _settings6),
							new Tuple<string, SheetColumnSettings>(tradingsDuration==null?(string) null:tradingsDuration.ToString(), _settings9),
							new Tuple<string, SheetColumnSettings>(bond.TradingsModifiedDuration==null?(string) null : bond.TradingsModifiedDuration.ToString(), _settings3)
						});
					}
					else if (bondRaw is MpQuotesForWatchlist)
					{
						// Participant quotes fill only the identity, maturity, source and quote
						// columns. The put/call date, the coupon columns and every column from
						// average price onward stay empty.
						var bond = (MpQuotesForWatchlist) bondRaw;
						var name = bond.EmitentName + ", " + bond.NumberOfEmission;
						// tradingsIndicativeYield holds YieldBid times 100 and deltaYield holds
						// YieldAsk times 100; they feed the yield_bid and yield_ask columns, so
						// 0.09 becomes 9 (YieldLast is written times 100 as well).
						var tradingsIndicativeYield = bond.YieldBid == null ? (double?)null : bond.YieldBid * 100;
						var deltaYield = bond.YieldAsk == null ? (double?)null : bond.YieldAsk * 100;

						// NameOfEmitent goes into the column titled quotation_provider, and
						// providerMp into the type column next to it.
						data.Add(new[]
						{
							new Tuple<string, SheetColumnSettings>(name, _settings1),
							new Tuple<string, SheetColumnSettings>(bond.Date, _settings13),
							new Tuple<string, SheetColumnSettings>(bond.EmitentCountryName, _settings2),
							new Tuple<string, SheetColumnSettings>(bond.EmitentName, _settings2),
							new Tuple<string, SheetColumnSettings>(bond.KindName, _settings2),
							new Tuple<string, SheetColumnSettings>(bond.StatusName, _settings2),
							new Tuple<string, SheetColumnSettings>(bond.CurrencyName, _settings2),
							new Tuple<string, SheetColumnSettings>(bond.ISINCode, _settings1),
							new Tuple<string, SheetColumnSettings>(bond.StateRegNumber, _settings2),
							new Tuple<string, SheetColumnSettings>(bond.NominalPrice==null?(string) null : bond.NominalPrice.ToString(), _settings4),
							new Tuple<string, SheetColumnSettings>(bond.IntegralMultiple==null?(string) null : bond.IntegralMultiple.ToString(), _settings4),
							new Tuple<string, SheetColumnSettings>(bond.OutstandingNominalPrice==null?(string) null : bond.OutstandingNominalPrice.ToString(), _settings6),
							new Tuple<string, SheetColumnSettings>(bond.MaturityDate, _settings13),
							new Tuple<string, SheetColumnSettings>(null, _settings13),
							new Tuple<string, SheetColumnSettings>(null, _settings6),
							new Tuple<string, SheetColumnSettings>(null, _settings6),
							new Tuple<string, SheetColumnSettings>(bond.NameOfEmitent, _settings1),
							new Tuple<string, SheetColumnSettings>(providerMp, _settings1),
							new Tuple<string, SheetColumnSettings>(bond.Bid==null?(string) null : bond.Bid.ToString(), _settings5),
							new Tuple<string, SheetColumnSettings>(tradingsIndicativeYield==null?(string) null : tradingsIndicativeYield.ToString(), _settings5),
							new Tuple<string, SheetColumnSettings>(bond.Ask==null?(string) null : bond.Ask.ToString(), _settings5),
							new Tuple<string, SheetColumnSettings>(deltaYield==null?(string) null : deltaYield.ToString(), _settings5),
							new Tuple<string, SheetColumnSettings>(bond.Last==null?(string) null : bond.Last.ToString(), _settings5),
							new Tuple<string, SheetColumnSettings>(bond.YieldLast==null?(string) null : (bond.YieldLast * 100).ToString(), _settings5),
							new Tuple<string, SheetColumnSettings>(null, _settings5),
							new Tuple<string, SheetColumnSettings>(null, _settings5),
							new Tuple<string, SheetColumnSettings>(null, _settings5),
							new Tuple<string, SheetColumnSettings>(null, _settings5),
							new Tuple<string, SheetColumnSettings>(null, _settings5),
							new Tuple<string, SheetColumnSettings>(null, _settings2),
							new Tuple<string, SheetColumnSettings>(null, _settings4),
							new Tuple<string, SheetColumnSettings>(null, _settings4),
							new Tuple<string, SheetColumnSettings>(null, _settings6),
							new Tuple<string, SheetColumnSettings>(null, _settings9),
							new Tuple<string, SheetColumnSettings>(null, _settings3)
						});
					}
				}
				// Label row, settings and data rows follow exactly the same sequence and row
				// arithmetic as in ProcessBonds.
				_pagination.Initialize(1, startRow, startColumn, startColumn + data[0].Length - 1, 100);
				PaginationCleanWorkspace();
				_pagination.SetValueForColumn(0, groupName);
				PaginationAddStyleForRow(2);
				PaginationNextItem(false);
				PaginationApplyStyles();
				PaginationApplyFormatting();
				PaginationInitStyleForRow();
				startRow++;
                SetFieldSettings(data[0].Select(c => c.Item2).ToList());
				UseFieldsForRows(startColumn, startRow, data, false);
				startRow = startRow + data.Count;
			}
			Logger.Instance.Debug("Поток закончил обновление данных по пользовательским и рыночным котировкам");
		}

		/// <summary>
		/// Writes the stock block in the same group-label-then-rows pattern as the bond methods,
		/// with 43 columns per row in the order of GetTitlesForStocks.
		/// </summary>
		private void ProcessStocks(List<WatchlistStockItem> listStocksData, int startColumn, int startRow)
		{
			if (listStocksData == null || listStocksData.Count == 0)
			{
				Logger.Instance.Debug("Данные по пользовательским акциям не найдены");
				return;
			}
			Logger.Instance.Debug("Данные по пользовательским акциям найдены, обрабатываем");

			foreach (var groupValue in GroupAndSortWatchlistData(listStocksData))
			{
				var groupName = groupValue.Key;
				var groupStocks = groupValue.Value;
				var data = new List<Tuple<string, SheetColumnSettings>[]>();
				foreach (var stock in groupStocks)
				{
					// Capitalisation in USD, capitalisation in its own currency and turnover are
					// multiplied by 0.000001, so 2,500,000,000 is shown as 2500. Null values stay
					// null and leave the cell empty.
					var capitalizationUsd = stock.CapitalizationUSD == null ? (double?)null : stock.CapitalizationUSD*0.000001;
					var capitalization = stock.Capitalization == null
						? (double?)null
						: stock.Capitalization*0.000001;
					var overturn = stock.Overturn == null
						? (double?)null
						: stock.Overturn*0.000001;
					// Estimated value is quantity times the first price present, in the order last
					// price, legal close price, average price. Example: quantity 100 with no last
					// price and a legal close of 12.5 gives 1250. With no quantity, or none of the
					// three prices, the cell stays empty.
					double? cost = null;
					if (stock.Quantity != null)
					{
						if (stock.LastPrice != null)
						{
							cost = stock.LastPrice*stock.Quantity;
						}
						else
						{
							if (stock.LegalClosePrice != null)
							{
								cost = stock.LegalClosePrice*stock.Quantity;
							}
							else
							{
								if (stock.AvarPrice != null)
								{
									cost = stock.AvarPrice*stock.Quantity;
								}
							}
						}
					}
					// Dividend yield and the 1, 30 and 365 day changes are passed unscaled to the
					// percent formats. The bond yields, by contrast, are multiplied by 100 before
					// writing.
					data.Add(new[]
					{
						new Tuple<string, SheetColumnSettings>(stock.StockName, _settings1),
						new Tuple<string, SheetColumnSettings>(stock.Quantity==null?(string) null : stock.Quantity.ToString(), _settings10),
						new Tuple<string, SheetColumnSettings>(cost==null?(string) null : cost.ToString(), _settings4),
						new Tuple<string, SheetColumnSettings>(stock.Date, _settings13),
						new Tuple<string, SheetColumnSettings>(stock.TradingGroundName, _settings2),
						new Tuple<string, SheetColumnSettings>(stock.Bid==null?(string) null : stock.Bid.ToString(), _settings6),
						new Tuple<string, SheetColumnSettings>(stock.Ask==null?(string) null : stock.Ask.ToString(), _settings6),
						new Tuple<string, SheetColumnSettings>(stock.AvarPrice==null?(string) null : stock.AvarPrice.ToString(), _settings6),
						new Tuple<string, SheetColumnSettings>(stock.OpenPrice==null?(string) null : stock.OpenPrice.ToString(), _settings6),
						new Tuple<string, SheetColumnSettings>(stock.MinPrice==null?(string) null : stock.MinPrice.ToString(), _settings6),
						new Tuple<string, SheetColumnSettings>(stock.MaxPrice==null?(string) null : stock.MaxPrice.ToString(), _settings6),
						new Tuple<string, SheetColumnSettings>(stock.LastPrice==null?(string) null : stock.LastPrice.ToString(), _settings6),
						new Tuple<string, SheetColumnSettings>(stock.LegalClosePrice==null?(string) null : stock.LegalClosePrice.ToString(), _settings6),
						new Tuple<string, SheetColumnSettings>(capitalizationUsd==null?(string) null : capitalizationUsd.ToString(), _settings4),
						new Tuple<string, SheetColumnSettings>(capitalization==null?(string) null : capitalization.ToString(), _settings4),
						new Tuple<string, SheetColumnSettings>(stock.CurrencyName, _settings2),
						new Tuple<string, SheetColumnSettings>(overturn==null?(string) null : overturn.ToString(), _settings4),
						new Tuple<string, SheetColumnSettings>(stock.AgreementNumber==null?(string) null : stock.AgreementNumber.ToString(), _settings9),
						new Tuple<string, SheetColumnSettings>(stock.StocksDividendsYieldFourQuarters==null?(string) null : stock.StocksDividendsYieldFourQuarters.ToString(), _settings14),
						new Tuple<string, SheetColumnSettings>(stock.TradingsStocksChange1Day==null?(string) null : stock.TradingsStocksChange1Day.ToString(), _settings15),
						new Tuple<string, SheetColumnSettings>(stock.TradingsStocksChange30Day==null?(string) null : stock.TradingsStocksChange30Day.ToString(), _settings15),
						new Tuple<string, SheetColumnSettings>(stock.TradingsStocksChange365Day==null?(string) null : stock.TradingsStocksChange365Day.ToString(), _settings15),
						new Tuple<string, SheetColumnSettings>(stock.AvgPrice20Day==null?(string) null : stock.AvgPrice20Day.ToString(), _settings6),
						new Tuple<string, SheetColumnSettings>(stock.AvgPrice50Day==null?(string) null : stock.AvgPrice50Day.ToString(), _settings6),
						new Tuple<string, SheetColumnSettings>(stock.AvgPrice200Day==null?(string) null : stock.AvgPrice200Day.ToString(), _settings6),
						new Tuple<string, SheetColumnSettings>(stock.BeginCirculationDate, _settings13),
						new Tuple<string, SheetColumnSettings>(stock.IndexTypes, _settings1),
						new Tuple<string, SheetColumnSettings>(stock.StocksLiquidity==null?(string) null : stock.StocksLiquidity.ToString(), _settings2),
						new Tuple<string, SheetColumnSettings>(stock.StocksCalcDataPeRatio==null?(string) null : stock.StocksCalcDataPeRatio.ToString(), _settings5),
						new Tuple<string, SheetColumnSettings>(stock.StocksCalcDataEps==null?(string) null : stock.StocksCalcDataEps.ToString(), _settings5),
						new Tuple<string, SheetColumnSettings>(stock.EmitentsCountryName, _settings2),
						new Tuple<string, SheetColumnSettings>(stock.EmitentsName, _settings2),
						new Tuple<string, SheetColumnSettings>(stock.EmitentsBranchName, _settings2),
						new Tuple<string, SheetColumnSettings>(stock.EmitentsRating, _settings2),
						new Tuple<string, SheetColumnSettings>(stock.StocksKindsName, _settings1),
						new Tuple<string, SheetColumnSettings>(stock.ISIN, _settings1),
						new Tuple<string, SheetColumnSettings>(stock.StateRegNumber, _settings1),
						new Tuple<string, SheetColumnSettings>(stock.Ticker, _settings2),
						new Tuple<string, SheetColumnSettings>(stock.NominalPrice==null?(string) null : stock.NominalPrice.ToString(), _settings4),
						new Tuple<string, SheetColumnSettings>(stock.NominalPriceCurrencyName, _settings2),
						new Tuple<string, SheetColumnSettings>(stock.DividendSumm==null?(string) null : stock.DividendSumm.ToString(), _settings5),
						new Tuple<string, SheetColumnSettings>(stock.DividendDateOfExDividend, _settings13),
						new Tuple<string, SheetColumnSettings>(stock.DividendDateOfCloseList, _settings13)
					});
				}
				// Same label-row sequence as the bond methods. data is never empty, because each
				// group returned by the grouping holds at least one stock.
				_pagination.Initialize(1, startRow, startColumn, startColumn + data[0].Length - 1, 100);
				PaginationCleanWorkspace();
				_pagination.SetValueForColumn(0, groupName);
				PaginationAddStyleForRow(2);
				PaginationNextItem(false);
				PaginationApplyStyles();
				PaginationApplyFormatting();
				PaginationInitStyleForRow();
				startRow++;
                SetFieldSettings(data[0].Select(c => c.Item2).ToList());
				UseFieldsForRows(startColumn, startRow, data, false);
				startRow = startRow + data.Count;
			}
			Logger.Instance.Debug("Поток закончил обновление данных по пользовательским акциям");
		}

		/// <summary>
		/// Writes the index block: thirteen columns per index, grouped like stocks. Only values,
		/// dates and descriptive names are written, with no derived figures.
		/// </summary>
		private void ProcessIndexes(List<WatchlistIndexItem> listIndexesData, int startColumn, int startRow)
		{
			if (listIndexesData == null || listIndexesData.Count == 0)
			{
				Logger.Instance.Debug("Данные для обновления данных по пользовательским индексам не найдены");
				return;
			}
			Logger.Instance.Debug("Данные для обновления данных по пользовательским индексам найдены, обрабатываем");

			foreach (var groupValue in GroupAndSortWatchlistData(listIndexesData))
			{
				var groupName = groupValue.Key;
				var groupIndices = groupValue.Value;
				var data = new List<Tuple<string, SheetColumnSettings>[]>();
				foreach (var index in groupIndices)
				{
					data.Add(new[]
					{
						new Tuple<string, SheetColumnSettings>(index.Name, _settings1),
						new Tuple<string, SheetColumnSettings>(index.ActualValue==null?(string) null : index.ActualValue.ToString(), _settings4),
						new Tuple<string, SheetColumnSettings>(index.ActualDate, _settings13),
						new Tuple<string, SheetColumnSettings>(index.PrevValue==null?(string) null : index.PrevValue.ToString(), _settings4),
						new Tuple<string, SheetColumnSettings>(index.PrevDate, _settings13),
						new Tuple<string, SheetColumnSettings>(index.MeasureName, _settings2),
						new Tuple<string, SheetColumnSettings>(index.PeriodicityName, _settings2),
						new Tuple<string, SheetColumnSettings>(index.SubregionName, _settings2),
						new Tuple<string, SheetColumnSettings>(index.CountryName, _settings2),
						new Tuple<string, SheetColumnSettings>(index.IndexCategoryName, _settings2),
						new Tuple<string, SheetColumnSettings>(index.IndexGroup2Name, _settings2),
						new Tuple<string, SheetColumnSettings>(index.IndexGroupName, _settings2),
						new Tuple<string, SheetColumnSettings>(index.ProviderName, _settings2)
					});
				}
				// Each group holds at least one index, so data[0] exists. The label and row
				// arithmetic match the other blocks.
				_pagination.Initialize(1, startRow, startColumn, startColumn + data[0].Length - 1, 100);
				PaginationCleanWorkspace();
				_pagination.SetValueForColumn(0, groupName);
				PaginationAddStyleForRow(2);
				PaginationNextItem(false);
				PaginationApplyStyles();
				PaginationApplyFormatting();
				PaginationInitStyleForRow();
				startRow++;
                SetFieldSettings(data[0].Select(c => c.Item2).ToList());
				UseFieldsForRows(startColumn, startRow, data, false);
				startRow = startRow + data.Count;
			}
			Logger.Instance.Debug("Поток закончил обновление данных по пользовательским индексам");
		}

		/// <summary>
		/// Builds the groups for the exchange-only bond layout. Only status 192 bonds are split by
		/// the user's GroupName; those with a null or empty GroupName gather under the translated
		/// group_outside label. Status 112 and 128 bonds each form one group regardless of
		/// GroupName, and any other status is dropped. Within every group, items sort by issuer
		/// name, then issue number.
		/// </summary>
		private Dictionary<string, List<WatchlistEmissionSortByStatus>> GroupAndSortWatchlistData(List<WatchlistEmissionSortByStatus> listBondsData)
		{
			var groupedValues = new Dictionary<string, List<WatchlistEmissionSortByStatus>>();
			var outstandingValue = listBondsData.Where(c => c.EmissionStatusId == 192).ToList();
			var emptyGroupValue = outstandingValue.Where(c => string.IsNullOrEmpty(c.GroupName))
				.OrderBy(c => c.EmissionEmitentName).ThenBy(c => c.NumberOfEmission).ToList();
			// User groups are ordered by name with the default string comparer, which is
			// culture-sensitive.
			var groupedValue = outstandingValue.Where(c => !string.IsNullOrEmpty(c.GroupName))
				.GroupBy(c => c.GroupName)
				.OrderBy(c => c.Key).ToList();
			var earlyRedeemedValues =
				listBondsData.Where(c => c.EmissionStatusId == 112).OrderBy(c => c.EmissionEmitentName).ThenBy(c => c.NumberOfEmission).ToList();
			var redeemedValues =
				listBondsData.Where(c => c.EmissionStatusId == 128).OrderBy(c => c.EmissionEmitentName).ThenBy(c => c.NumberOfEmission).ToList();
			// The order of Add calls sets the order in which groups are enumerated and written:
			// user groups, then outside, then 112, then 128. Example: user groups B and A, one
			// ungrouped 192 bond and one 128 bond give A, B, outside, then the 128 group.
			foreach (var keyValues in groupedValue)
			{
				var groupedValues1 = keyValues.OrderBy(c => c.EmissionEmitentName).ThenBy(c => c.NumberOfEmission).ToList();
				groupedValues.Add(keyValues.Key, groupedValues1);
			}
			if (emptyGroupValue != null && emptyGroupValue.Count > 0)
			{
				// A user group named exactly like this translated label would make Add throw an
				// ArgumentException for the duplicate key; the same holds for the two labels
				// below.
				groupedValues.Add(LocalizationProvider.Translate(Name, "group_outside", ELanguage.Russian), emptyGroupValue);
			}
			if (earlyRedeemedValues != null && earlyRedeemedValues.Count > 0)
			{
				groupedValues.Add(LocalizationProvider.Translate(Name, "group_early_redeemed", ELanguage.Russian), earlyRedeemedValues);
			}
			if (redeemedValues != null && redeemedValues.Count > 0)
			{
				groupedValues.Add(LocalizationProvider.Translate(Name, "group_redeemed", ELanguage.Russian), redeemedValues);
			}
			return groupedValues;
		}

		/// <summary>
		/// Builds the groups for the MP layout. Both lists are projected to (status id, issuer
		/// name, issue number, item) tuples, so exchange and participant rows sort together: within
		/// a status, rows interleave by issuer then issue number regardless of source. User group
		/// names are ignored. Status 192 is labelled group_outstanding here rather than
		/// group_outside, and items whose status id is null or any other value are left out.
		/// </summary>
		private Dictionary<string, List<SheetData>> GroupAndSortWatchlistData(
			List<WatchlistEmissionSortByStatus> listBondsData,
			List<MpQuotesForWatchlist> listMpQuotesData)
		{
			var groupedValues = new Dictionary<string, List<SheetData>>();
			var sortableData = listBondsData
				.Select(c => new Tuple<int?, string, string, SheetData>(c.EmissionStatusId, c.EmissionEmitentName, c.NumberOfEmission, c))
				.ToList();
			// listMpQuotesData must not be null, because Select throws ArgumentNullException on a
			// null source.
			var sortableDataByMp = listMpQuotesData.Select(c => new Tuple<int?, string, string, SheetData>(c.StatusId, c.EmitentName, c.NumberOfEmission, c))
				.ToList();
			sortableData.AddRange(sortableDataByMp);
			var outstandingValue = sortableData.Where(c => c.Item1 == 192)
				.OrderBy(c => c.Item2).ThenBy(c => c.Item3).Select(c => c.Item4).ToList();
			var earlyRedeemedValues = sortableData.Where(c => c.Item1 == 112)
				.OrderBy(c => c.Item2).ThenBy(c => c.Item3).Select(c => c.Item4).ToList();
			var redeemedValues = sortableData.Where(c => c.Item1 == 128)
				.OrderBy(c => c.Item2).ThenBy(c => c.Item3).Select(c => c.Item4).ToList();
			// Groups are added only when non-empty, so every list handed back holds at least one
			// item, and the order is 192, then 112, then 128.
			if (outstandingValue != null && outstandingValue.Count > 0)
			{
				groupedValues.Add(LocalizationProvider.Translate(Name, "group_outstanding", ELanguage.Russian), outstandingValue);
			}
			if (earlyRedeemedValues != null && earlyRedeemedValues.Count > 0)
			{
				groupedValues.Add(LocalizationProvider.Translate(Name, "group_early_redeemed", ELanguage.Russian), earlyRedeemedValues);
			}
			if (redeemedValues != null && redeemedValues.Count > 0)
			{
				groupedValues.Add(LocalizationProvider.Translate(Name, "group_redeemed", ELanguage.Russian), redeemedValues);
			}
			return groupedValues;
		}

		/// <summary>
		/// Groups stocks: named groups alphabetically, each sorted by StockName, then stocks
		/// without a group under group_outside. There is no status filter, so every stock appears
		/// exactly once.
		/// </summary>
		private Dictionary<string, List<WatchlistStockItem>> GroupAndSortWatchlistData(List<WatchlistStockItem> listBondsData)
		{
			var groupedValues = new Dictionary<string, List<WatchlistStockItem>>();
			var emptyGroupValue = listBondsData
				.Where(c => String.IsNullOrEmpty(c.GroupName))
				.OrderBy(c => c.StockName).ToList();
			var groupedValue = listBondsData
				.Where(c => !String.IsNullOrEmpty(c.GroupName))
				.GroupBy(c => c.GroupName)
				.OrderBy(c => c.Key).ToList();
			foreach (var keyValues in groupedValue)
			{
				var groupedValues1 = keyValues.OrderBy(c => c.StockName).ToList();
				groupedValues.Add(keyValues.Key, groupedValues1);
			}
			if (emptyGroupValue != null && emptyGroupValue.Count > 0)
			{
				groupedValues.Add(LocalizationProvider.Translate(Name, "group_outside", ELanguage.Russian), emptyGroupValue);
			}
			return groupedValues;
		}

		/// <summary>
		/// Groups indices the same way as stocks, sorting by Name. A user group named like the
		/// translated group_outside label would make the last Add throw.
		/// </summary>
		private Dictionary<string, List<WatchlistIndexItem>> GroupAndSortWatchlistData(List<WatchlistIndexItem> listBondsData)
		{
			var groupedValues = new Dictionary<string, List<WatchlistIndexItem>>();
			var emptyGroupValue = listBondsData
				.Where(c => String.IsNullOrEmpty(c.GroupName))
				.OrderBy(c => c.Name).ToList();
			var groupedValue = listBondsData
				.Where(c => !String.IsNullOrEmpty(c.GroupName))
				.GroupBy(c => c.GroupName)
				.OrderBy(c => c.Key).ToList();
			foreach (var keyValues in groupedValue)
			{
				var groupedValues1 = keyValues.OrderBy(c => c.Name).ToList();
				groupedValues.Add(keyValues.Key, groupedValues1);
			}
			if (emptyGroupValue != null && emptyGroupValue.Count > 0)
			{
				groupedValues.Add(LocalizationProvider.Translate(Name, "group_outside", ELanguage.Russian), emptyGroupValue);
			}
			return groupedValues;
		}


	}
}
