/*
 * Builds an Excel watchlist worksheet with up to three stacked tables (bonds, stocks and indices)
 * from lists of string dictionaries. ProcessWatchlist rewrites the title row and clears old data
 * on the calling thread, then hands the four lists to ProcessWatchlistTask on a background task.
 * That task writes each non-empty table two rows below the previous one, clamps column widths, and
 * only then writes each block's caption and translated column titles above its data. Bond rows go
 * through ProcessBonds, or through ProcessBondsForMp when market-participant quotations are
 * supplied; stocks and indices share the UseFields loop driven by FieldSettings. Every table uses
 * the same inherited pagination sequence: initialize, prepare the workspace, set values row by
 * row, advance, then apply styles and formatting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZenteVex.I18N;
using ZenteVex.Libs;
using ZenteVex.Sheets.Includes;

namespace ZenteVex.Sheets
{
    /// <summary>
    /// Worksheet access (ExcelSheet, ExcelRange, pagination and column formatting) comes through
    /// members inherited from Main, and every table here is laid out from column A onward.
    /// </summary>
    public sealed class Watchlist : Sheets.Includes.Main
    {
        /// <summary>
        /// Creates the translation dictionary before the sheet is registered, and all later title
        /// and caption text is looked up in it.
        /// </summary>
        public Watchlist()
        {
            // The translation dictionary is keyed by the runtime type name, which is "Watchlist"
            // because the class is sealed. Every GetTranslation call below depends on it, so it
            // has to exist before any header or title is written.
            _i18NDictionary = new I18N.Dictionary(GetType().Name);
            // Registers the worksheet this class writes to under the given sheet name, with the
            // name string used as it stands.
            AddSheet("GalnerelWatchlist", true);
        }

        /// <summary>
        /// No base-level column widths are supplied. Widths on this sheet are set by
        /// SetDefaultRowsWidth and by the clamp at the end of ProcessWatchlistTask.
        /// </summary>
        protected override List<float> ListCellsWidth => new List<float>();

        /// <summary>
        /// Three height values handed to the base class. Data tables start at row 4, below the
        /// first three rows.
        /// </summary>
        protected override List<float> ListCellsHeight => new List<float> { 30, 15, 35 };

        /// <summary>
        /// Writes the sheet title into A1 after the base header setup. ProcessWatchlist clears only
        /// from row 4 down, so the title area is kept between runs and changes only here.
        /// </summary>
        protected override void SetContentHeader()
        {
            // The base header setup runs first, so the write to A1 below comes after it.
            base.SetContentHeader();

            // Today's date uses the current language's date pattern, so the title follows the UI
            // language while the column titles use default(ELanguage).
            var now = DateTime.Today.ToString(Language.CurrentLanguage.ToDateFormat());

            ExcelRange = ExcelSheet.Range["A1"];
            // The title text is the two translated words and the date, joined by single spaces.
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("watchlist") + " " + _i18NDictionary.GetTranslation("on_date") + " " + now;
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();
            // The font size is set after the style, so assigning Style does not overwrite it.
            ExcelRange.Font.Size = 13.5;
        }

        /// <param name="listBondsData"></param>
        /// <param name="listMpQuotationsData"></param>
        /// <param name="listStocksData"></param>
        /// <param name="listIndicesData"></param>
        public void ProcessWatchlist(List<Dictionary<string, string>> listBondsData, List<Dictionary<string, string>> listMpQuotationsData, List<Dictionary<string, string>> listStocksData, List<Dictionary<string, string>> listIndicesData)
        {
            // Runs on the caller's thread. It prepares the sheet, rewrites the title and clears
            // stale rows before the background task starts, so the task does not build on the
            // previous run's data.
            PrepareSheetBeforeLoading();
            SetContentHeader();

            // Rows 1 to 3 hold the title area and are kept. Only rows from 4 down to the last used
            // row are cleared, across columns A to AZ, which is wider than the widest table here
            // (36 pagination columns). When the sheet has 3 or fewer used rows, nothing is
            // cleared.
            if (GetLastRow() >= 4)
                CleanRange(ExcelSheet.Range["A4", "AZ" + GetLastRow()]);

            // The returned Task is neither awaited nor stored, so ProcessWatchlist returns before
            // any table is written. The lists must not be changed by the caller meanwhile, and
            // GroupAndSortWatchlist adds group_name keys to the bond dictionaries on that thread.
            Task.Run(() => { ProcessWatchlistTask(listBondsData, listMpQuotationsData, listStocksData, listIndicesData); });
        }

        /// <summary>
        /// Despite its name, this sets column widths. Column 1 gets 30 and columns 2 to 28 get 20,
        /// keyed by 1-based column number.
        /// </summary>
        private void SetDefaultRowsWidth()
        {
            // One width per column, in order. A negative entry would leave that column untouched,
            // but all 28 entries are non-negative, so every column from 1 to 28 is set.
            var list = new List<float>{
                30, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20, 20
            };

            var dictionary = new Dictionary<int, float>();

            // Index i maps to column i + 1. For example, list[0] = 30 becomes dictionary[1] = 30.
            for (var i = 0; i < list.Count; i++)
                if (list[i] >= 0)
                    dictionary.Add(i + 1, list[i]);

            SetColumnWidth(dictionary);
        }

        /// <summary>
        /// Returns the translated column titles for the bond table. The order must match
        /// bondsTableFields in ProcessBonds (32 entries) or in ProcessBondsForMp (35 entries),
        /// because titles are written by position.
        /// </summary>
        private List<string> GetTitlesForBonds(bool isMp)
        {
            // Exchange-only layout: it has one stock_exchange column where the market-participant
            // layout has quotation_provider and quotation_provider_type, and it has no last or
            // yield_last columns.
            if (!isMp)
                return _i18NDictionary.GetTranslation(default(ELanguage), new[]
                {
                    "security", "date", "country", "issuer", "issue_type", "status", "currency", "isin", "state_registration_number", "nominal_minimum_settlement_amount", "integral_multiple", "outstanding_principal_amount", "maturity_date", "put_call_date", "coupon", "coupon_size", "stock_exchange", "bid", "yield_bid", "ask", "yield_ask", "average_price", "market_price", "admitted_quote", "close", "indicative_price", "indicative_price_type", "ytm_eff", "yield_change", "aci", "duration", "modified_duration"
                });
            
            // Market-participant layout with 35 titles, matching the 35 entries of
            // bondsTableFields in ProcessBondsForMp one for one.
            return _i18NDictionary.GetTranslation(default(ELanguage), new[]
            {
                "security", "date", "country", "issuer", "issue_type", "status", "currency", "isin", "state_registration_number", "nominal_minimum_settlement_amount", "integral_multiple", "outstanding_principal_amount",
                    "maturity_date", "put_call_date", "coupon", "coupon_size", "quotation_provider", "quotation_provider_type", "bid", "yield_bid", "ask", "yield_ask", "last", "yield_last", "average_price", "market_price", "admitted_quote", "close",
                    "indicative_price", "indicative_price_type", "ytm_eff", "yield_change", "aci", "duration", "modified_duration"
            });
        }

        /// <summary>
        /// 43 titles in the same order as the 43 FieldSettings entries in ProcessStocks. Adding or
        /// moving a stock column means changing both lists together.
        /// </summary>
        private List<string> GetTitlesForStocks()
        {
            return _i18NDictionary.GetTranslation(default(ELanguage), new[]
                {
                    "stocks_stock_name", "stocks_quantity", "stocks_estimated_value", "stocks_date", "stocks_trading_ground_quoteslist_name", "stocks_bid", "stocks_ask", "stocks_avar_price", "stocks_open_price", "stocks_min_price", "stocks_max_price", "stocks_last_price", "stocks_legal_close_price", "stocks_capitalization_usd", "stocks_capitalization", "stocks_currency_name", "stocks_overturn", "stocks_agreement_number", "stocks_stocks_dividends_yield_four_quarters", "stocks_tradings_stocks_change_1_day", "stocks_tradings_stocks_change_30_day", "stocks_tradings_stocks_change_365_day", "stocks_avg_price_20_day", "stocks_avg_price_50_day", "stocks_avg_price_200_day", "stocks_begin_circulation_date", "stocks_index_types", "stocks_stocks_liquidity", "stocks_stocks_calc_data_pe_ratio", "stocks_stocks_calc_data_eps", "stocks_emitents_country_name", "stocks_emitents_name", "stocks_emitents_branch_name", "stocks_emitents_rating", "stocks_stocks_kinds_name", "stocks_isin", "stocks_state_reg_number", "stocks_ticker", "stocks_nominal_price", "stocks_nominal_price_currency_name", "stocks_dividend_summ", "stocks_dividend_date_of_ex_dividend", "stocks_dividend_date_of_close_list"
                });
        }

        /// <summary>
        /// 13 titles matching the 13 FieldSettings entries in ProcessIndices by position.
        /// </summary>
        private List<string> GetTitlesForIndices()
        {
            return _i18NDictionary.GetTranslation(default(ELanguage), new[]
                {
                    "indices_name", "indices_actual_value", "indices_actual_date", "indices_prev_value", "indices_prev_date", "indices_measure_name", "indices_periodicity_name", "indices_subregion_name", "indices_country_name", "indices_index_category_name", "indices_index_group2_name", "indices_index_group_name", "indices_provider_name"
                });
        }

        /// <summary>
        /// Overload that writes a block caption in column A of the given row and the column titles
        /// on the next row. For example, row 4 puts the caption in A4 and the titles on row 5,
        /// which is why each table's data starts at its block row + 2.
        /// </summary>
        private void SetContentHeader(List<string> listTitles, string blockName, int row)
        {
            ExcelRange = ExcelSheet.Range[$"A{row}"];
            ExcelRange.Value2 = blockName;
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            // Titles start at column 1 of row + 1, one title per column, in list order.
            SetContentTitleFields(listTitles, row + 1, 1);
        }

        /// <summary>
        /// Background body. It writes each non-empty table, then clamps column widths, then writes
        /// the block captions and titles into the two rows reserved above each block's data.
        /// </summary>
        private void ProcessWatchlistTask(List<Dictionary<string, string>> listBondsData, List<Dictionary<string, string>> listMpQuotationsData, List<Dictionary<string, string>> listStocksData, List<Dictionary<string, string>> listIndicesData)
        {
            Logger.Instance.Debug("Запущен поток для обновления данных по WatchList'у");
            
            // Paired with PrepareSheetAfterLoading at the end of this method.
            PrepareInterface();
            SetDefaultRowsWidth();

            // The first block starts at row 4, directly below the title rows. A start row left at
            // 0 below means that block was not written and gets no caption.
            var startRowMarketObjects = 4;
            var startRowBonds = 0;
            var startRowStocks = 0;
            var startRowIndices = 0;

            // The market-participant layout is chosen only when the quotations list is non-null
            // and non-empty. Otherwise bonds use the exchange-only layout, however many bonds
            // there are.
            var isUsedMp = listMpQuotationsData != null && listMpQuotationsData.Count > 0;

            // With a null or empty bond list there is no bond block, and startRowBonds stays 0.
            if (listBondsData != null && listBondsData.Count > 0)
            {
                startRowBonds = startRowMarketObjects;

                if (isUsedMp)
                    ProcessBondsForMp(listBondsData, listMpQuotationsData, startRowMarketObjects + 2);
                else 
                    ProcessBonds(listBondsData, startRowMarketObjects + 2);
            }

            if (listStocksData != null && listStocksData.Count > 0)
            {
                // The next block starts one blank row after the last used row. For example, bond
                // data ending on row 20 gives a stocks block at row 22, titles at row 23 and data
                // from row 24. With no bond block, the start depends on the last row GetLastRow
                // reports for the title area.
                startRowMarketObjects = GetLastRow() + 2;

                startRowStocks = startRowMarketObjects;

                // Stock data starts two rows below its block row, as the bond data does.
                ProcessStocks(listStocksData, startRowMarketObjects + 2);
            }

            if (listIndicesData != null && listIndicesData.Count > 0)
            {
                // Same spacing rule as for stocks, measured after whichever earlier block was
                // written last.
                startRowMarketObjects = GetLastRow() + 2;

                startRowIndices = startRowMarketObjects;

                ProcessIndices(listIndicesData, startRowMarketObjects + 2);
            }

            // Column A, which holds security, stock or index names, is kept at least 30 wide.
            if (ExcelSheet.Columns[1].ColumnWidth < 30)
                ExcelSheet.Columns[1].ColumnWidth = 30;

            // Columns 2 through the last used column are clamped to the range 20..50. For example,
            // 12 becomes 20, 75 becomes 50 and 33 stays. lastColumn is read once, and the captions
            // and titles written after this loop are not measured by it.
            for (int lastColumn = GetLastColumn(), i = 2; i <= lastColumn; i++)
            {
                var item = ExcelSheet.Columns[i].ColumnWidth;
                if (item < 20)
                    ExcelSheet.Columns[i].ColumnWidth = 20;
                else if (item > 50)
                    ExcelSheet.Columns[i].ColumnWidth = 50;
            }

            // The bond titles follow isUsedMp, so they match whichever layout, ProcessBonds or
            // ProcessBondsForMp, wrote the data below them.
            if (startRowBonds > 0)
                SetContentHeader(GetTitlesForBonds(isUsedMp), _i18NDictionary.GetTranslation("watchlist_bonds"), startRowBonds);

            if (startRowStocks > 0)
                SetContentHeader(GetTitlesForStocks(), _i18NDictionary.GetTranslation("watchlist_stocks"), startRowStocks);

            if (startRowIndices > 0)
                SetContentHeader(GetTitlesForIndices(), _i18NDictionary.GetTranslation("watchlist_indices"), startRowIndices);

            // Ends the loading cycle begun by PrepareSheetBeforeLoading and PrepareInterface,
            // after all tables and headers are in place.
            PrepareSheetAfterLoading();
        }

        /// <summary>
        /// Exchange-only bond table. Rows come from GroupAndSortWatchlist as group caption rows
        /// (one key each), each followed by that group's bonds. Every column is defined by its
        /// position in bondsTableFields, and the formatting lists below name fields that are turned
        /// into column names from that position.
        /// </summary>
        private void ProcessBonds(List<Dictionary<string, string>> listBondsData, int startRow)
        {
            Logger.Instance.Debug("Формируем таблицу для облигаций");

            // Adds group_name to each input dictionary and returns caption rows interleaved with
            // sorted bonds (see GroupAndSortWatchlist).
            var listTableItems = GroupAndSortWatchlist(listBondsData, "wl.emission_emitent_name", "wl.number_of_emission");

            // Column order of the table: the field at index i is written to column i + 1, so
            // wl.ytm_bid at index 18 goes to column 19. This order must match the exchange-only
            // titles in GetTitlesForBonds.
            var bondsTableFields = new List<string> { "wl.number_of_emission", "wl.date", "wl.emission_emitent_country_name", "wl.emission_emitent_name", "wl.emission_kind_name", "wl.emission_status_name", "wl.emission_currency_name", "wl.emission_isin_code", "wl.emission_state_reg_number", "wl.emission_nominal_price", "wl.emission_integral_multiple", "wl.emission_outstanding_nominal_price", "wl.emission_maturity_date", "wl.emission_nearest_offert", "wl.emission_nearest_cupon_rate", "wl.emission_nearest_cupon_sum", "wl.place_name", "wl.tradings_buying_quote", "wl.ytm_bid", "wl.tradings_selling_quote", "wl.ytm_offer", "wl.tradings_avar_price", "wl.tradings_marketprice", "wl.tradings_admittedquote", "wl.tradings_legalcloseprice", "wl.tradings_indicative_price", "wl.tradings_indicative_price_type", "wl.tradings_indicative_yield", "wl.delta_yield_eff", "wl.tradings_nkd", "wl.tradings_duration", "wl.tradings_modified_duration" };
            // Same entries and order as bondsTableFields, so every column of the table is
            // registered for AutoSize from this list.
            var bondsTableFieldsWithOffset = new List<string> { "wl.number_of_emission", "wl.date", "wl.emission_emitent_country_name", "wl.emission_emitent_name", "wl.emission_kind_name", "wl.emission_status_name", "wl.emission_currency_name", "wl.emission_isin_code", "wl.emission_state_reg_number", "wl.emission_nominal_price", "wl.emission_integral_multiple", "wl.emission_outstanding_nominal_price", "wl.emission_maturity_date", "wl.emission_nearest_offert", "wl.emission_nearest_cupon_rate", "wl.emission_nearest_cupon_sum", "wl.place_name", "wl.tradings_buying_quote", "wl.ytm_bid", "wl.tradings_selling_quote", "wl.ytm_offer", "wl.tradings_avar_price", "wl.tradings_marketprice", "wl.tradings_admittedquote", "wl.tradings_legalcloseprice", "wl.tradings_indicative_price", "wl.tradings_indicative_price_type", "wl.tradings_indicative_yield", "wl.delta_yield_eff", "wl.tradings_nkd", "wl.tradings_duration", "wl.tradings_modified_duration" };
            // Text and date columns that are registered for centering.
            var firmBondsTableFields = new List<string> { "wl.date", "wl.emission_emitent_country_name", "wl.emission_emitent_name", "wl.emission_kind_name", "wl.emission_status_name", "wl.emission_currency_name", "wl.emission_state_reg_number", "wl.emission_maturity_date", "wl.emission_nearest_offert", "wl.tradings_indicative_price_type" };
            var numericDatabaseFields = new List<string> { "wl.emission_nominal_price", "wl.emission_integral_multiple", "wl.emission_outstanding_nominal_price", "wl.emission_nearest_cupon_rate", "wl.emission_nearest_cupon_sum", "wl.tradings_buying_quote", "wl.ytm_bid", "wl.tradings_selling_quote", "wl.ytm_offer", "wl.tradings_avar_price", "wl.tradings_marketprice", "wl.tradings_admittedquote", "wl.tradings_legalcloseprice", "wl.tradings_indicative_price", "wl.tradings_indicative_yield", "wl.delta_yield_eff", "wl.tradings_nkd", "wl.tradings_duration", "wl.tradings_modified_duration" };
            // wl.tradings_duration is also in the numeric list, so it gets both the numeric
            // conversion and IntNumeric formatting.
            var intNumericDatabaseFields = new List<string> { "wl.tradings_duration" };
            // Date columns. Their values are treated as Unix timestamps and converted with
            // UnixTimeStampToMySqlFormat.
            var dateDatabaseFields = new List<string> { "wl.date", "wl.emission_maturity_date", "wl.emission_nearest_offert" };
            // Per-column integer parameters passed to FixedNumericLength formatting as they stand.
            var fixedNumericLengthDatabaseFields = new Dictionary<string, int>
            {
                ["wl.emission_nominal_price"] = 2,
                ["wl.emission_integral_multiple"] = 2,
                ["wl.ytm_bid"] = 4,
                ["wl.tradings_buying_quote"] = 4,
                ["wl.ytm_offer"] = 4,
                ["wl.tradings_selling_quote"] = 4,
                ["wl.tradings_avar_price"] = 4,
                ["wl.tradings_marketprice"] = 4,
                ["wl.tradings_admittedquote"] = 4,
                ["wl.tradings_legalcloseprice"] = 4,
                ["wl.tradings_indicative_price"] = 4,
                ["wl.tradings_indicative_yield"] = 2,
                ["wl.delta_yield_eff"] = 2,
                ["wl.tradings_modified_duration"] = 1
            };
            // Per-column integer parameters passed to MinimumNumericLength formatting as they
            // stand.
            var minimumNumericLengthDatabaseFields = new Dictionary<string, int>
            {
                ["wl.emission_outstanding_nominal_price"] = 2,
                ["wl.emission_nearest_cupon_rate"] = 2,
                ["wl.emission_nearest_cupon_sum"] = 2,
                ["wl.tradings_nkd"] = 2
            };

            // Each field becomes a column name via IndexOf + 1. A field missing from
            // bondsTableFields gives IndexOf -1 and therefore column number 0, so every field in
            // these lists must also appear in bondsTableFields.
            var bondTableNumericColumns = bondsTableFieldsWithOffset.Select(c => GetExcelColumnName(bondsTableFields.IndexOf(c) + 1)).ToList();
            var firmBondTableCenterColumns = firmBondsTableFields.Select(c => GetExcelColumnName(bondsTableFields.IndexOf(c) + 1)).ToList();
            var bondTableColumns = numericDatabaseFields.Select(c => GetExcelColumnName(bondsTableFields.IndexOf(c) + 1)).ToList();
            var bondTableIntNumericColumns = intNumericDatabaseFields.Select(c => GetExcelColumnName(bondsTableFields.IndexOf(c) + 1)).ToList();
            var bondTableDateColumns = dateDatabaseFields.Select(c => GetExcelColumnName(bondsTableFields.IndexOf(c) + 1)).ToList();
            // The ToDictionary keys are column names, so two fields resolving to the same column
            // would throw ArgumentException.
            var fixedNumericLengthColumns = fixedNumericLengthDatabaseFields.ToDictionary(c => GetExcelColumnName(bondsTableFields.IndexOf(c.Key) + 1), c => c.Value);
            var minimumNumericLengthColumns = minimumNumericLengthDatabaseFields.ToDictionary(c => GetExcelColumnName(bondsTableFields.IndexOf(c.Key) + 1), c => c.Value);

            // Formatting has to be registered before the row loop, because
            // IsExistsFormattingInColumn reads these registrations to decide whether a value is
            // treated as numeric or as a date.
            SetFormattingForColumns(ColumnFormattingType.AutoSize, bondTableNumericColumns);
            SetFormattingForColumns(ColumnFormattingType.Center, firmBondTableCenterColumns);
            SetFormattingForColumns(ColumnFormattingType.Numeric, bondTableColumns);
            SetFormattingForColumns(ColumnFormattingType.IntNumeric, bondTableIntNumericColumns);
            SetFormattingForColumns(ColumnFormattingType.Date, bondTableDateColumns);

            SetFormattingForColumnsWithParameters(ColumnFormattingType.FixedNumericLength, fixedNumericLengthColumns);
            SetFormattingForColumnsWithParameters(ColumnFormattingType.MinimumNumericLength, minimumNumericLengthColumns);

            var multiplicationColumns = new Dictionary<string, int>
            {
                ["wl.emission_nearest_cupon_rate"] = 100,
                ["wl.ytm_bid"] = 100,
                ["wl.ytm_offer"] = 100,
                ["wl.tradings_indicative_yield"] = 100,
                ["wl.delta_yield_eff"] = 10000
            };

            // With no rows there are no pagination calls at all, and the cleared area stays blank.
            if (listTableItems.Count > 0)
            {
                Logger.Instance.Debug("Данные для обновления Watchlist'а найдены, обрабатываем");

                // Pagination is sized to the row count, caption rows included. It starts at
                // startRow in column 1 and spans one column more than the field count (33 for 32
                // fields).
                PaginationInitialize(listTableItems.Count, startRow, 1, bondsTableFields.Count + 1);
                // Called right after PaginationInitialize and before any row is set; every table
                // in this class uses the same sequence.
                PaginationCleanWorkspace();
                foreach (var item in listTableItems)
                {
                    var tableIndex = 0;
                    // One-key dictionaries are the group captions built by GroupAndSortWatchlist,
                    // keyed by wl.number_of_emission. Only column A is filled, and the row takes
                    // the Header1 style.
                    if (item.Count == 1)
                    {
                        // Column A of the caption row receives the group name, or its translation
                        // for outside_groups.
                        PaginationSetValueForColumn(tableIndex, item[bondsTableFields[0]]);
                        PaginationAddStyleForRow(TableRowStyles.Header1);
                        PaginationInitStyleForRow();
                    }
                    else
                    {
                        // tableIndex counts columns from 0, and every path through this loop
                        // increments it exactly once, which keeps each value in the column of its
                        // field.
                        foreach (var bondsTableField in bondsTableFields)
                        {
                            var excelColumnName = GetExcelColumnName(tableIndex + 1);
                            // Every cell is set to empty first, so a missing, empty or "0" value
                            // ends up as a blank cell.
                            PaginationSetValueForColumn(tableIndex, "");

                            if (item.ContainsKey(bondsTableField))
                            {
                                var value = item[bondsTableField];

                                // Yield fallback: when the YTM value is empty and the row has the
                                // matching YTO key, that value is shown instead. For example, an
                                // empty wl.ytm_offer with wl.yto_offer "0.25" shows 25 after
                                // scaling.
                                if (bondsTableField == "wl.ytm_bid" || bondsTableField == "wl.ytm_offer")
                                {
                                    if (bondsTableField == "wl.ytm_offer")
                                    {
                                        if (string.IsNullOrEmpty(item["wl.ytm_offer"]) && item.ContainsKey("wl.yto_offer"))
                                            value = item["wl.yto_offer"];
                                    }
                                    else if (string.IsNullOrEmpty(item["wl.ytm_bid"]) && item.ContainsKey("wl.yto_bid"))
                                    {
                                        value = item["wl.yto_bid"];
                                    }
                                }

                                // Empty, "0" and null all count as no data and are skipped before
                                // any conversion, so a zero price or yield shows as a blank cell.
                                if (value == string.Empty || value == "0" || value == null)
                                {
                                    tableIndex++;
                                    continue;
                                }

                                // The security column combines issuer and emission number, as in
                                // "Issuer, 01". The row must contain wl.emission_emitent_name, or
                                // the indexer throws KeyNotFoundException.
                                if (bondsTableField == "wl.number_of_emission")
                                    value = item["wl.emission_emitent_name"] + ", " + item[bondsTableField];

                                if (IsExistsFormattingInColumn(ColumnFormattingType.Numeric, excelColumnName))
                                {
                                    if (multiplicationColumns.ContainsKey(bondsTableField))
                                        value = Libs.Utils.TryConvertToDouble(value, out var newValue) ? (newValue * multiplicationColumns[bondsTableField]).ToString() : "0";

                                    value = Libs.Utils.ToDoubleString(value);
                                }

                                // Date columns expect a Unix timestamp string and receive the
                                // converted text.
                                if (IsExistsFormattingInColumn(ColumnFormattingType.Date, excelColumnName))
                                    value = Libs.Utils.UnixTimeStampToMySqlFormat(value);

                                // Writes the final text over the blank set at the start of this
                                // column.
                                PaginationSetValueForColumn(tableIndex, value);
                            }

                            tableIndex++;
                        }

                        // Bond rows use the Regular style, while caption rows got Header1 above.
                        PaginationAddStyleForRow(TableRowStyles.Regular);
                    }

                    // Advances to the next row for both captions and bonds. The argument false is
                    // the same in every table here.
                    PaginationNextItem(false);
                }

                // Styles and column formatting are applied once, after all rows have been set,
                // styles first.
                PaginationApplyStyles();
                PaginationApplyFormatting();
            }

            Logger.Instance.Debug("Поток закончил обновление данных по облигациям");
        }
        
        /// <summary>
        /// Market-participant bond table. Exchange bonds and participant quotations are merged into
        /// one list with shared short keys and sorted together, without group captions. A row
        /// counts as exchange data when it has a place_name key, and that decides what the provider
        /// columns show and whether the coupon rate is scaled.
        /// </summary>
        private void ProcessBondsForMp(List<Dictionary<string, string>> listBondsData, List<Dictionary<string, string>> listMpQuotationsData, int startRow)
        {
            Logger.Instance.Debug("Формируем таблицу для облигаций");

            // Renames each bond key via MapWatchlistDataField (for example
            // wl.tradings_buying_quote becomes bid) into new dictionaries, so the input bond
            // dictionaries keep their keys. Two source keys mapping to the same name would make
            // ToDictionary throw.
            var joinedItems = listBondsData.Select(item => item = item.ToDictionary(c => MapWatchlistDataField(c.Key), __ => __.Value)).ToList();
            // Quotation rows are added unchanged, so they must already use the short key names.
            joinedItems.AddRange(listMpQuotationsData);

            // Every row, bond or quotation, must contain status_id, emitent_name and
            // number_of_emission, or the sort throws. status_id is compared as a string in
            // descending order, so "9" sorts before "10".
            var listTableItems = joinedItems.OrderByDescending(x => x["status_id"]).ThenBy(y => y["emitent_name"]).ThenBy(z => z["number_of_emission"]).ToList();

            // 35 columns in the order of the market-participant titles. place_name at index 16 and
            // quotation_provider_type at index 17 are filled by a special branch in the loop.
            var bondsTableFields = new List<string> { "number_of_emission", "date", "emitent_country_name", "emitent_name", "kind_name", "status_name", "currency_name", "isin_code", "state_reg_number", "nominal_price", "integral_multiple", "outstanding_nominal_price", "maturity_date", "nearest_offert", "nearest_cupon_rate", "nearest_cupon_sum", "place_name", "quotation_provider_type", "bid", "yield_bid", "ask", "yield_ask", "last", "yield_last", "tradings_avar_price", "tradings_marketprice", "tradings_admittedquote", "tradings_legalcloseprice", "tradings_indicative_price", "tradings_indicative_price_type", "tradings_indicative_yield", "delta_yield_eff", "tradings_nkd", "tradings_duration", "tradings_modified_duration" };
            var bondsTableFieldsWithOffset = new List<string> { "number_of_emission", "date", "emitent_country_name", "emitent_name", "kind_name", "status_name", "currency_name", "isin_code", "state_reg_number", "nominal_price", "integral_multiple", "outstanding_nominal_price", "maturity_date", "nearest_offert", "nearest_cupon_rate", "nearest_cupon_sum", "place_name", "quotation_provider_type", "bid", "yield_bid", "ask", "yield_ask", "last", "yield_last", "tradings_avar_price", "tradings_marketprice", "tradings_admittedquote", "tradings_legalcloseprice", "tradings_indicative_price", "tradings_indicative_price_type", "tradings_indicative_yield", "delta_yield_eff", "tradings_nkd", "tradings_duration", "tradings_modified_duration" };
            var firmBondsTableFields = new List<string> { "date", "emitent_country_name", "emitent_name", "kind_name", "status_name", "currency_name", "state_reg_number", "maturity_date", "nearest_offert", "tradings_indicative_price_type" };
            // Includes last and yield_last, which have no column in the exchange-only layout.
            var numericDatabaseFields = new List<string> { "nominal_price", "integral_multiple", "outstanding_nominal_price", "nearest_cupon_rate", "nearest_cupon_sum", "bid", "yield_bid", "ask", "yield_ask", "last", "yield_last", "tradings_avar_price", "tradings_marketprice", "tradings_admittedquote", "tradings_legalcloseprice", "tradings_indicative_price", "tradings_indicative_yield", "delta_yield_eff", "tradings_nkd", "tradings_duration", "tradings_modified_duration" };
            var intNumericDatabaseFields = new List<string> { "tradings_duration" };
            var dateDatabaseFields = new List<string> { "date", "maturity_date", "nearest_offert" };
            var fixedNumericLengthDatabaseFields = new Dictionary<string, int>
            {
                ["nominal_price"] = 2,
                ["integral_multiple"] = 2,
                ["bid"] = 4,
                ["yield_bid"] = 4,
                ["ask"] = 4,
                ["yield_ask"] = 4,
                ["last"] = 4,
                ["yield_last"] = 4,
                ["tradings_avar_price"] = 4,
                ["tradings_marketprice"] = 4,
                ["tradings_admittedquote"] = 4,
                ["tradings_legalcloseprice"] = 4,
                ["tradings_indicative_price"] = 4,
                ["tradings_indicative_yield"] = 2,
                ["delta_yield_eff"] = 2,
                ["tradings_modified_duration"] = 1
            };
            var minimumNumericLengthDatabaseFields = new Dictionary<string, int>
            {
                ["outstanding_nominal_price"] = 2,
                ["nearest_cupon_rate"] = 2,
                ["nearest_cupon_sum"] = 2,
                ["tradings_nkd"] = 2
            };

            var bondTableNumericColumns = bondsTableFieldsWithOffset.Select(c => GetExcelColumnName(bondsTableFields.IndexOf(c) + 1)).ToList();
            var firmBondTableCenterColumns = firmBondsTableFields.Select(c => GetExcelColumnName(bondsTableFields.IndexOf(c) + 1)).ToList();
            var bondTableColumns = numericDatabaseFields.Select(c => GetExcelColumnName(bondsTableFields.IndexOf(c) + 1)).ToList();
            var bondTableIntNumericColumns = intNumericDatabaseFields.Select(c => GetExcelColumnName(bondsTableFields.IndexOf(c) + 1)).ToList();
            var bondTableDateColumns = dateDatabaseFields.Select(c => GetExcelColumnName(bondsTableFields.IndexOf(c) + 1)).ToList();
            var fixedNumericLengthColumns = fixedNumericLengthDatabaseFields.ToDictionary(c => GetExcelColumnName(bondsTableFields.IndexOf(c.Key) + 1), c => c.Value);
            var minimumNumericLengthColumns = minimumNumericLengthDatabaseFields.ToDictionary(c => GetExcelColumnName(bondsTableFields.IndexOf(c.Key) + 1), c => c.Value);

            SetFormattingForColumns(ColumnFormattingType.AutoSize, bondTableNumericColumns);
            SetFormattingForColumns(ColumnFormattingType.Center, firmBondTableCenterColumns);
            SetFormattingForColumns(ColumnFormattingType.Numeric, bondTableColumns);
            SetFormattingForColumns(ColumnFormattingType.IntNumeric, bondTableIntNumericColumns);
            SetFormattingForColumns(ColumnFormattingType.Date, bondTableDateColumns);

            SetFormattingForColumnsWithParameters(ColumnFormattingType.FixedNumericLength, fixedNumericLengthColumns);
            SetFormattingForColumnsWithParameters(ColumnFormattingType.MinimumNumericLength, minimumNumericLengthColumns);

            // Only yield_bid and yield_ask are scaled, not yield_last. nearest_cupon_rate is
            // scaled only for exchange rows (see the loop).
            var multiplicationColumns = new Dictionary<string, int>
            {
                ["nearest_cupon_rate"] = 100,
                ["yield_bid"] = 100,
                ["yield_ask"] = 100,
                ["tradings_indicative_yield"] = 100,
                ["delta_yield_eff"] = 10000
            };
          
            if (listTableItems.Count > 0)
            {
                Logger.Instance.Debug("Данные для обновления Watchlist'а найдены, обрабатываем");
                
                // 36 pagination columns for 35 fields.
                PaginationInitialize(listTableItems.Count, startRow, 1, bondsTableFields.Count + 1);
                PaginationCleanWorkspace();
                foreach (var item in listTableItems)
                {
                    // A row with place_name is treated as an exchange bond, and one without it as
                    // a market-participant quotation.
                    var isQuotationProviderTypeExists = item.ContainsKey("place_name");

                    var tableIndex = 0;
                    if (item.Count == 1)
                    {
                        PaginationSetValueForColumn(0, item[bondsTableFields[0]]);
                        PaginationAddStyleForRow(TableRowStyles.Header1);
                        PaginationInitStyleForRow();
                    }
                    else
                    {
                        // As in ProcessBonds, every path through this loop increments tableIndex
                        // exactly once, including the provider-column branch.
                        foreach (var bondsTableField in bondsTableFields)
                        {
                            // The column name is needed to look up the Numeric and Date
                            // registrations made above.
                            var excelColumnName = GetExcelColumnName(tableIndex + 1);
                            PaginationSetValueForColumn(tableIndex, "");
                            // The two provider columns are written even when the row lacks the
                            // field. Exchange rows show their place_name and the trading-floor
                            // label. Other rows show name_of_emitent and the market-participant
                            // label, so a non-exchange row without name_of_emitent throws here.
                            if (bondsTableField == "quotation_provider_type" || bondsTableField == "place_name")
                            {
                                if (isQuotationProviderTypeExists)
                                {
                                    if (bondsTableField == "place_name")
                                        PaginationSetValueForColumn(tableIndex, item["place_name"]);
                                    else 
                                        PaginationSetValueForColumn(tableIndex, _i18NDictionary.GetTranslation("quotation_provider_trading_floor"));
                                }
                                else
                                {
                                    if (bondsTableField == "place_name")
                                        PaginationSetValueForColumn(tableIndex, item["name_of_emitent"]);
                                    else
                                        PaginationSetValueForColumn(tableIndex, _i18NDictionary.GetTranslation("quotation_provider_market_participant"));
                                }

                                // Skips the generic path below, so these two columns are neither
                                // overwritten nor scaled.
                                tableIndex++;

                                continue;
                            }

                            // A field absent from the row leaves the blank set above.
                            if (item.ContainsKey(bondsTableField))
                            {
                                var itemBondsTableFieldValue = item[bondsTableField];

                                // Same fallback as in ProcessBonds, using yield_2_ask and
                                // yield_2_bid, the mapped YTO keys.
                                if (bondsTableField == "yield_ask" || bondsTableField == "yield_bid")
                                {
                                    if (bondsTableField == "yield_ask")
                                    {
                                        if (string.IsNullOrEmpty(item["yield_ask"]) && item.ContainsKey("yield_2_ask"))
                                           itemBondsTableFieldValue = item["yield_2_ask"];
                                    }
                                    else if (string.IsNullOrEmpty(item["yield_bid"]) && item.ContainsKey("yield_2_bid"))
                                    {
                                        itemBondsTableFieldValue = item["yield_2_bid"];
                                    }
                                }

                                // Empty, "0" and null mean no data, and the blank cell stays.
                                if (itemBondsTableFieldValue == string.Empty || itemBondsTableFieldValue == "0" || itemBondsTableFieldValue == null)
                                {
                                    tableIndex++;
                                    continue;
                                }

                                // Shown as "issuer name, emission number". emitent_name is present
                                // because the sort above requires it.
                                if (bondsTableField == "number_of_emission")
                                    itemBondsTableFieldValue = item["emitent_name"] + ", " + item[bondsTableField];

                                if ((IsExistsFormattingInColumn(ColumnFormattingType.Numeric, excelColumnName)))
                                {
                                    if (multiplicationColumns.ContainsKey(bondsTableField))
                                    {
                                        // nearest_cupon_rate is multiplied by 100 only on exchange
                                        // rows and keeps its raw value on participant rows. For
                                        // example, an exchange 0.5 shows as 50, while a
                                        // participant 0.5 stays 0.5. All other listed fields are
                                        // scaled on every row.
                                        if (bondsTableField == "nearest_cupon_rate" && isQuotationProviderTypeExists || bondsTableField != "nearest_cupon_rate")
                                            itemBondsTableFieldValue = Libs.Utils.TryConvertToDouble(itemBondsTableFieldValue, out var newValue) ? (newValue * multiplicationColumns[bondsTableField]).ToString() : "0";
                                    }

                                    // Normalization runs even when scaling is skipped, so
                                    // participant coupon rates are still normalized.
                                    itemBondsTableFieldValue = Libs.Utils.ToDoubleString(itemBondsTableFieldValue);
                                }

                                // Date columns convert Unix timestamps.
                                if ((IsExistsFormattingInColumn(ColumnFormattingType.Date, excelColumnName)))
                                    itemBondsTableFieldValue = Libs.Utils.UnixTimeStampToMySqlFormat(itemBondsTableFieldValue);

                                // Writes the converted value over the blank set for this column.
                                PaginationSetValueForColumn(tableIndex, itemBondsTableFieldValue);
                            }

                            tableIndex++;
                        }

                        PaginationAddStyleForRow(TableRowStyles.Regular);
                    }

                    PaginationNextItem(false);
                }

                // Applied once after all rows, as in ProcessBonds.
                PaginationApplyStyles();
                PaginationApplyFormatting();
            }

            Logger.Instance.Debug("Поток закончил обновление данных по облигациям");
        }

        /// <summary>
        /// Stock table driven by FieldSettings. List order is column order, and the formats on each
        /// entry decide the numeric, date and scaling handling inside UseFields. A callback
        /// computes estimated_value from quantity and a price.
        /// </summary>
        private void ProcessStocks(List<Dictionary<string, string>> listStocksData, int startRow)
        {
            Logger.Instance.Debug("Формируем таблицу для акций");

            // Each entry fills column i + 1 by position and must stay aligned with
            // GetTitlesForStocks. The length properties are handed to SetFieldSettings as they
            // stand.
            var fieldsSettings = new List<FieldSettings>
            {
                new FieldSettings("stock_name", ColumnFormattingType.AutoSize),
                new FieldSettings("quantity", ColumnFormattingType.AutoSize, ColumnFormattingType.IntNumeric, ColumnFormattingType.Center),
                new FieldSettings("estimated_value", ColumnFormattingType.AutoSize, ColumnFormattingType.Numeric) { FixedNumericLength = 2 },
                new FieldSettings("date", ColumnFormattingType.AutoSize, ColumnFormattingType.Date, ColumnFormattingType.Center),
                new FieldSettings("trading_ground_name", ColumnFormattingType.AutoSize, ColumnFormattingType.Center),
                new FieldSettings("bid", ColumnFormattingType.AutoSize, ColumnFormattingType.Numeric) { MaxNumericLength = 6, MinimumNumericLength = 2 },
                new FieldSettings("ask", ColumnFormattingType.AutoSize, ColumnFormattingType.Numeric) { MaxNumericLength = 6, MinimumNumericLength = 2 },
                new FieldSettings("avar_price", ColumnFormattingType.AutoSize, ColumnFormattingType.Numeric) { MaxNumericLength = 6, MinimumNumericLength = 2 },
                new FieldSettings("open_price", ColumnFormattingType.AutoSize, ColumnFormattingType.Numeric) { MaxNumericLength = 6, MinimumNumericLength = 2 },
                new FieldSettings("min_price", ColumnFormattingType.AutoSize, ColumnFormattingType.Numeric) { MaxNumericLength = 6, MinimumNumericLength = 2 },
                new FieldSettings("max_price", ColumnFormattingType.AutoSize, ColumnFormattingType.Numeric) { MaxNumericLength = 6, MinimumNumericLength = 2 },
                new FieldSettings("last_price", ColumnFormattingType.AutoSize, ColumnFormattingType.Numeric) { MaxNumericLength = 6, MinimumNumericLength = 2 },
                new FieldSettings("legal_close_price", ColumnFormattingType.AutoSize, ColumnFormattingType.Numeric) { MaxNumericLength = 6, MinimumNumericLength = 2 },
                new FieldSettings("capitalization_usd", ColumnFormattingType.AutoSize, ColumnFormattingType.Numeric) { FixedNumericLength = 2 },
                new FieldSettings("capitalization", ColumnFormattingType.AutoSize, ColumnFormattingType.Numeric) { FixedNumericLength = 2 },
                new FieldSettings("currency_name", ColumnFormattingType.AutoSize, ColumnFormattingType.Center),
                new FieldSettings("overturn", ColumnFormattingType.AutoSize, ColumnFormattingType.Numeric) { FixedNumericLength = 2 },
                new FieldSettings("agreement_number", ColumnFormattingType.AutoSize, ColumnFormattingType.IntNumeric),
                new FieldSettings("stocks_dividends_yield_four_quarters", ColumnFormattingType.AutoSize, ColumnFormattingType.Percents) { FixedNumericLength = 2 },
                new FieldSettings("tradings_stocks_change_1_day", ColumnFormattingType.AutoSize, ColumnFormattingType.Percents) { FixedNumericLength = 2, MinimumNumericLength = -1 },
                new FieldSettings("tradings_stocks_change_30_day", ColumnFormattingType.AutoSize, ColumnFormattingType.Percents) { FixedNumericLength = 2, MinimumNumericLength = -1 },
                new FieldSettings("tradings_stocks_change_365_day", ColumnFormattingType.AutoSize, ColumnFormattingType.Percents) { FixedNumericLength = 2, MinimumNumericLength = -1 },
                new FieldSettings("avg_price_20_day", ColumnFormattingType.AutoSize, ColumnFormattingType.Numeric) { MaxNumericLength = 6, MinimumNumericLength = 2 },
                new FieldSettings("avg_price_50_day", ColumnFormattingType.AutoSize, ColumnFormattingType.Numeric) { MaxNumericLength = 6, MinimumNumericLength = 2 },
                new FieldSettings("avg_price_200_day", ColumnFormattingType.AutoSize, ColumnFormattingType.Numeric) { MaxNumericLength = 6, MinimumNumericLength = 2 },
                new FieldSettings("begin_circulation_date",  ColumnFormattingType.AutoSize, ColumnFormattingType.Date, ColumnFormattingType.Center),
                new FieldSettings("index_types", ColumnFormattingType.AutoSize),
                new FieldSettings("stocks_liquidity", ColumnFormattingType.AutoSize, ColumnFormattingType.Center),
                new FieldSettings("stocks_calc_data_pe_ratio", ColumnFormattingType.AutoSize, ColumnFormattingType.Numeric) { FixedNumericLength = 4 },
                new FieldSettings("stocks_calc_data_eps", ColumnFormattingType.AutoSize, ColumnFormattingType.Numeric){ FixedNumericLength = 4 },
                new FieldSettings("emitents_country_name", ColumnFormattingType.AutoSize, ColumnFormattingType.Center),
                new FieldSettings("emitents_name", ColumnFormattingType.AutoSize, ColumnFormattingType.Center),
                new FieldSettings("emitents_branch_name", ColumnFormattingType.AutoSize, ColumnFormattingType.Center),
                new FieldSettings("emitents_rating", ColumnFormattingType.AutoSize, ColumnFormattingType.Center),
                new FieldSettings("stocks_kinds_name", ColumnFormattingType.AutoSize),
                new FieldSettings("isin", ColumnFormattingType.AutoSize),
                new FieldSettings("state_reg_number", ColumnFormattingType.AutoSize),
                new FieldSettings("ticker", ColumnFormattingType.AutoSize, ColumnFormattingType.Center),
                new FieldSettings("nominal_price", ColumnFormattingType.AutoSize, ColumnFormattingType.Numeric){ FixedNumericLength = 2 },
                new FieldSettings("nominal_price_currency_name", ColumnFormattingType.AutoSize, ColumnFormattingType.Center),
                new FieldSettings("dividend_summ", ColumnFormattingType.AutoSize, ColumnFormattingType.Numeric){ FixedNumericLength = 4 },
                new FieldSettings("dividend_date_of_ex_dividend", ColumnFormattingType.AutoSize, ColumnFormattingType.Date, ColumnFormattingType.Center),
                new FieldSettings("dividend_date_of_close_list", ColumnFormattingType.AutoSize, ColumnFormattingType.Date, ColumnFormattingType.Center),
            };

            // Registers the field formats before UseFields writes any row.
            SetFieldSettings(fieldsSettings);
            
            // These Numeric fields are multiplied by one millionth before formatting, so a
            // capitalization of 2500000000 is shown as about 2500, in millions.
            var multiplicationColumns = new Dictionary<string, double>
            {
                ["capitalization_usd"] = 0.000001,
                ["capitalization"] = 0.000001,
                ["overturn"] = 0.000001
            };

            if (listStocksData.Count > 0)
            {
                Logger.Instance.Debug("Данные для обновления акций найдены, обрабатываем");
                
                // The callback runs for every field of every row, so it must return the plain
                // dictionary value for any field it does not compute.
                UseFields(startRow, listStocksData, fieldsSettings, (fieldSettings, item) =>
                {
                    var fieldName = fieldSettings.Name;

                    // estimated_value is computed only when quantity parses as an int. A value
                    // like "10.5", or a missing quantity, falls through to the row's own
                    // estimated_value key, if there is one.
                    if (fieldName == "estimated_value" && item.ContainsKey("quantity") && int.TryParse(item["quantity"], out var quantity))
                    {
                        double price;

                        // Prices are tried in order: last_price, then legal_close_price, then
                        // avar_price, and the first one that parses wins. For example, quantity
                        // 150 with last_price 12.5 gives 1875.
                        if (item.ContainsKey("last_price") && Libs.Utils.TryConvertToDouble(item["last_price"], out price))
                        {
                            var estimatedValue = price * quantity;
                            // Normalized here and, because estimated_value is Numeric, normalized
                            // again by UseFields.
                            return Libs.Utils.ToDoubleString(estimatedValue.ToString());
                        }

                        if (item.ContainsKey("legal_close_price") && Libs.Utils.TryConvertToDouble(item["legal_close_price"], out price))
                        {
                            var estimatedValue = price * quantity;
                            return Libs.Utils.ToDoubleString(estimatedValue.ToString());
                        }

                        if (item.ContainsKey("avar_price") && Libs.Utils.TryConvertToDouble(item["avar_price"], out price))
                        {
                            var estimatedValue = price * quantity;
                            return Libs.Utils.ToDoubleString(estimatedValue.ToString());
                        }
                    }

                    // A missing key gives an empty string, which UseFields leaves as a blank cell.
                    return !item.ContainsKey(fieldName) ? string.Empty : item[fieldName];

                }, multiplicationColumns);
            }

            Logger.Instance.Debug("Поток закончил обновление данных по акциям");
        }
        
        /// <summary>
        /// Index table: 13 fields with no callback and no scaling, so cells hold the raw values
        /// with only numeric and date normalization.
        /// </summary>
        private void ProcessIndices(List<Dictionary<string, string>> listIndicesData, int startRow)
        {
            Logger.Instance.Debug("Формируем таблицу для индексов");

            var fieldsSettings = new List<FieldSettings>
            {
                new FieldSettings("name", ColumnFormattingType.AutoSize),
                new FieldSettings("actual_value", ColumnFormattingType.AutoSize, ColumnFormattingType.Numeric) { FixedNumericLength = 2 },
                new FieldSettings("actual_date", ColumnFormattingType.AutoSize, ColumnFormattingType.Center, ColumnFormattingType.Date),
                new FieldSettings("prev_value", ColumnFormattingType.AutoSize, ColumnFormattingType.Numeric) { FixedNumericLength = 2 },
                new FieldSettings("prev_date", ColumnFormattingType.AutoSize, ColumnFormattingType.Center, ColumnFormattingType.Date),
                new FieldSettings("measure_name", ColumnFormattingType.AutoSize, ColumnFormattingType.Center),
                new FieldSettings("periodicity_name", ColumnFormattingType.AutoSize, ColumnFormattingType.Center),
                new FieldSettings("subregion_name", ColumnFormattingType.AutoSize, ColumnFormattingType.Center),
                new FieldSettings("country_name", ColumnFormattingType.AutoSize, ColumnFormattingType.Center),
                new FieldSettings("index_category_name", ColumnFormattingType.AutoSize, ColumnFormattingType.Center),
                new FieldSettings("index_group2_name", ColumnFormattingType.AutoSize, ColumnFormattingType.Center),
                new FieldSettings("index_group_name", ColumnFormattingType.AutoSize, ColumnFormattingType.Center),
                new FieldSettings("provider_name", ColumnFormattingType.AutoSize, ColumnFormattingType.Center),
            };

            // Registers the index formats before the rows are written.
            SetFieldSettings(fieldsSettings);

            if (listIndicesData.Count > 0)
            {
                Logger.Instance.Debug("Данные для обновления индексов найдены, обрабатываем");
                
                // Without a callback or multiplication table, each cell comes straight from the
                // dictionary by field name.
                UseFields(startRow, listIndicesData, fieldsSettings);
            }
            
            Logger.Instance.Debug("Поток закончил обновление данных по индексам");
        }

        /// <summary>
        /// Shared row writer for FieldSettings tables. For each row and field, it takes the value
        /// from funcetCellValue or from the dictionary, leaves empty and "0" values blank, scales
        /// and normalizes Numeric fields, converts Date fields and writes the cell at the field's
        /// position.
        /// </summary>
        private void UseFields(int startRow, List<Dictionary<string, string>> listData, List<FieldSettings> fieldsSettings, Func<FieldSettings, Dictionary<string, string>, string> funcetCellValue = null, Dictionary<string, double> multiplicationColumns = null)
        {
            // The pagination width is the field count plus one, as in the bond tables.
            PaginationInitialize(listData.Count, startRow, 1, fieldsSettings.Count + 1);
            PaginationCleanWorkspace();

            foreach (var item in listData)
            {
                var tableIndex = 0;

                foreach (var fieldSettings in fieldsSettings)
                {
                    var fieldName = fieldSettings.Name;
                    
                    var excelColumnName = GetExcelColumnName(tableIndex + 1);

                    // Blank first, so skipped fields leave an empty cell.
                    PaginationSetValueForColumn(tableIndex, "");
                    
                    // When a callback is given, it replaces the dictionary lookup entirely,
                    // including for fields it does not compute.
                    var value = funcetCellValue != null 
                        ? funcetCellValue(fieldSettings, item) 
                        : item.ContainsKey(fieldName) 
                            ? item[fieldName] 
                            : string.Empty;

                    // A zero value is shown as a blank cell. This check runs before scaling, so a
                    // value that fails to parse becomes "0" afterwards and is still written.
                    if (string.IsNullOrEmpty(value) || value == "0")
                    {
                        tableIndex++;
                        continue;
                    }
                    
                    // Only fields whose Formats include Numeric are scaled and normalized.
                    // Percents and IntNumeric-only fields pass through unchanged here.
                    if (fieldSettings.Formats.Contains(ColumnFormattingType.Numeric))
                    {
                        // A value that fails TryConvertToDouble becomes "0".
                        if (multiplicationColumns != null && multiplicationColumns.ContainsKey(fieldName))
                            value = Libs.Utils.TryConvertToDouble(value, out var newValue) ? (newValue * multiplicationColumns[fieldName]).ToString() : "0";

                        // Runs for every Numeric field, whether or not it was scaled.
                        value = Libs.Utils.ToDoubleString(value);
                    }

                    // Checked separately from Numeric, so a field with both formats would get both
                    // conversions, numeric first.
                    if (fieldSettings.Formats.Contains(ColumnFormattingType.Date))
                        value = Libs.Utils.UnixTimeStampToMySqlFormat(value);

                    PaginationSetValueForColumn(tableIndex, value);
                    
                    tableIndex++;
                }

                // Every row here uses the default row style, since these tables have no caption
                // rows.
                PaginationAddStyleForRow();
                // The next item follows the style call, in the same order as in the bond tables.
                PaginationNextItem(false);
            }

            PaginationApplyStyles();
            PaginationApplyFormatting();
        }
        
        /// <summary>
        /// Builds the grouped bond list for ProcessBonds. A missing or empty group_name is set to
        /// outside_groups on the input dictionaries themselves. Named groups come first in key
        /// order, each as a one-key caption row followed by its bonds sorted by issuer, then
        /// emission number, and the outside_groups block comes last when present. For example,
        /// groups B, A and empty give: A caption, A bonds, B caption, B bonds, translated outside
        /// caption, unassigned bonds.
        /// </summary>
        private List<Dictionary<string, string>> GroupAndSortWatchlist(List<Dictionary<string, string>> watchlistItems, string emitentNameField, string emissionNumberField)
        {
            foreach (var item in watchlistItems)
                if (!item.ContainsKey("group_name"))
                    item.Add("group_name", "outside_groups");
                else if (string.IsNullOrEmpty(item["group_name"]))
                    item["group_name"] = "outside_groups";

            var listTableItems = new List<Dictionary<string, string>>();
            var outsideGroups = new List<Dictionary<string, string>>();

            // Every item has group_name by now, so the grouping key never throws, but each item
            // still needs both sort fields.
            var thisGroups = watchlistItems.GroupBy(x => x["group_name"]).OrderBy(y => y.Key).ToList();
            foreach (var watchlistItem in thisGroups)
            {
                if (watchlistItem.Key != "outside_groups")
                {
                    // Caption rows are one-entry dictionaries keyed by the emission number field,
                    // which is the key ProcessBonds reads for column A when Count is 1.
                    listTableItems.Add(new Dictionary<string, string> { [emissionNumberField] = watchlistItem.Key });
                    listTableItems.AddRange(watchlistItem.OrderBy(x => x[emitentNameField]).ThenBy(x => x[emissionNumberField]).ToList());
                }
                else
                {
                    // Collected separately and appended after the loop, so unassigned bonds stay
                    // at the bottom whatever "outside_groups" sorts against other group names.
                    outsideGroups.Add(new Dictionary<string, string> { [emissionNumberField] = _i18NDictionary.GetTranslation(watchlistItem.Key) });
                    outsideGroups.AddRange(watchlistItem.OrderBy(x => x[emitentNameField]).ThenBy(x => x[emissionNumberField]).ToList());
                }
            }

            // Unassigned bonds go after all named groups.
            listTableItems.AddRange(outsideGroups);

            return listTableItems;
        }

        /// <summary>
        /// Maps exchange watchlist keys to the short keys that ProcessBondsForMp reads. Most keys
        /// lose the wl. prefix and the emission_ or emission_emitent_ parts. Some are renamed
        /// outright: the buying and selling quotes become bid and ask, and the YTM and YTO yields
        /// become yield_bid, yield_ask, yield_2_bid and yield_2_ask.
        /// </summary>
        private string MapWatchlistDataField(string fieldName)
        {
            switch (fieldName)
            {
                case "wl.emission_id":
                    return "emission_id";
                case "wl.number_of_emission":
                    return "number_of_emission";
                case "wl.date":
                    return "date";
                case "wl.emission_emitent_country_name":
                    return "emitent_country_name";
                case "wl.emission_emitent_name":
                    return "emitent_name";
                case "wl.emission_kind_name":
                    return "kind_name";
                case "wl.emission_status_name":
                    return "status_name";
                case "wl.emission_currency_name":
                    return "currency_name";
                case "wl.emission_isin_code":
                    return "isin_code";
                case "wl.emission_state_reg_number":
                    return "state_reg_number";
                case "wl.emission_nominal_price":
                    return "nominal_price";
                case "wl.emission_integral_multiple":
                    return "integral_multiple";
                case "wl.emission_outstanding_nominal_price":
                    return "outstanding_nominal_price";
                case "wl.emission_maturity_date":
                    return "maturity_date";
                case "wl.emission_nearest_offert":
                    return "nearest_offert";
                case "wl.emission_nearest_cupon_rate":
                    return "nearest_cupon_rate";
                case "wl.emission_nearest_cupon_sum":
                    return "nearest_cupon_sum";
                case "wl.place_name":
                    return "place_name";
                case "wl.tradings_buying_quote":
                    // Renamed to the quotation key, so exchange and participant rows share the bid
                    // column.
                    return "bid";
                case "wl.ytm_bid":
                    return "yield_bid";
                case "wl.yto_bid":
                    return "yield_2_bid";
                case "wl.tradings_selling_quote":
                    return "ask";
                case "wl.ytm_offer":
                    return "yield_ask";
                case "wl.yto_offer":
                    return "yield_2_ask";
                case "wl.tradings_avar_price":
                    return "tradings_avar_price";
                case "wl.tradings_marketprice":
                    return "tradings_marketprice";
                case "wl.tradings_admittedquote":
                    return "tradings_admittedquote";
                case "wl.tradings_legalcloseprice":
                    return "tradings_legalcloseprice";
                case "wl.tradings_indicative_price":
                    return "tradings_indicative_price";
                case "wl.tradings_indicative_price_type":
                    return "tradings_indicative_price_type";
                case "wl.tradings_indicative_yield":
                    return "tradings_indicative_yield";
                case "wl.delta_yield_eff":
                    return "delta_yield_eff";
                case "wl.tradings_nkd":
                    return "tradings_nkd";
                case "wl.tradings_duration":
                    return "tradings_duration";
                case "wl.tradings_modified_duration":
                    return "tradings_modified_duration";
                // Supplies status_id, which ProcessBondsForMp sorts on first.
                case "wl.emission_status_id":
                    return "status_id";
                // Unknown keys, including group_name and keys without the wl. prefix, are returned
                // unchanged.
                default:
                    return fieldName;
            }
        }
    }
}
