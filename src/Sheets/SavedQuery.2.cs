/*
 * Fills an Excel sheet with the results of a saved search. ProcessSavedQuery prepares the sheet
 * and header on the caller's thread, then starts a thread pool task. The task writes the query
 * name into A3, sets per-column formats and writes one row per record through the inherited
 * pagination helpers. Formats are listed by field name and mapped to column letters by their
 * position in fields, so reordering fields moves the formatting with it. The 43 title keys, widths
 * and fields share one order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZenteVex.I18N;
using ZenteVex.Libs;
using static ZenteVex.Libs.Utils;
using Excel = Microsoft.Office.Interop.Excel;

namespace ZenteVex.Sheets
{
    /// <summary>
    /// Лист для обработки сохраненных запросов
    /// </summary>
    public sealed class SavedQuery : Includes.Main
    {
        /// <inheritdoc />
        public SavedQuery()
        {
            _i18NDictionary = new I18N.Dictionary(GetType().Name);

            AddSheet("GalnerelSavedQuery", true);
        }

        #region Подготовка интефейса

        /// <inheritdoc />
        protected override List<float> ListCellsWidth => new List<float>
        {
            25, 11, 16.57f, 10.71f, 9.71f, 8.43f, 14.29f,
            11.15f, 14, 16.43f, 12.20f, 12.20f, 12.20f, 23,
            12.86f, 21.43f, 15.86f, 13.43f, 12.14f, 16, 21,
            14.86f, 10.57f, 12.57f, 15.43f, 13.29f, 10,
            11.86f, 15.71f, 12f, 13.60f, 11.86f, 11.71f,
            11.43f, 18.71f,
            16.43f, 17.29f, 18.43f, 11.43f, 12.86f, 17.29f,
            8.43f, 14.43f
        };

        /// <inheritdoc />
        protected override List<float> ListCellsHeight => new List<float>()
        {
            30, 15, 15, 15, 33
        };

        /// <inheritdoc />
        protected override string[] ArraySheetTitlesKeys => new[]
        {
            "issue",
            "country",
            "issuer",
            "sector",
            "industry",
            "currency",
            "issue_status",
            "issue_kind",
            "current_coupon_rate",
            "coupon_frequency",
            "announced_volume_new",
            "issue_amount",
            "outstanding_amount",
            "outstanding_face_amount",
            "usd_equivalent",
            "nominal_minimum_settlement_amount",
            "integral_multiple",
            "outstanding_face_value",
            "floating_rate",
            "initial_issue_price",
            "yield_at_pricing",
            "additional_information",
            "isin",
            "isin_144a",
            "state_reg_number",
            "cusip_regs",
            "cusip_144a",
            "wkn_code",
            "wkn_code_144a",
            "start_of_placement",
            "end_of_placement",
            "maturity_date",
            "nearest_put_date",
            "nearest_call_date",
            "settlement_date",
            "date_of_start_circulation",
            "registration_date",
            "stock_exchange",
            "trade_date",
            "indicative_price",
            "effective_yield",
            "duration",
            "trading_floors"
        };
        /// <inheritdoc />
        protected override int SheetTitleRowIndex => 5;

        #endregion

        #region Обработка данных сохраненных запросов

        /// <summary>
        /// Обработка данных сохраненных запросов
        /// </summary>
        /// <param name="listOfSavedQueryItems">Данные запросов</param>
        /// <param name="queryName">Наименование запроса</param>
        public void ProcessSavedQuery(List<Dictionary<string, string>> listOfSavedQueryItems, string queryName)
        {
            // Runs on the caller's thread; the query caption and all rows are written later by the
            // task.
            PrepareSheetBeforeLoading();
            PrepareInterface();

            SetContentHeader();

            // Returns once the task is queued. Nothing here waits on the task or catches its
            // exceptions.
            Task.Run(() => { ProcessSavedQueryTask(listOfSavedQueryItems, queryName); });
        }

        /// <summary>
        /// Обработка сохраненных запросов в отдельном потоке
        /// </summary>
        /// <param name="listOfSavedQueryItems">Данные запросов</param>
        /// <param name="queryName">Наименование запроса</param>
        private void ProcessSavedQueryTask(List<Dictionary<string, string>> listOfSavedQueryItems, string queryName)
        {
            Logger.Instance.Debug("Запущен поток для обновления данных по сохраненным запросам");

            // The A3 caption is written from the task thread, after the header prepared above.
            ExcelRange = ExcelSheet.Range["A3"];
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("saved_search_query") + " " + queryName;

            // Порядок столбиков
            var fields = new List<string>()
            {
                "document",
                "emitent_country_name",
                "emitent_name",
                "emitent_type_name",
                "emitent_branch_name",
                "currency_name",
                "status_name",
                "kind_name",
                "curr_coupon_rate",
                "cupon_period",
                "announced_volume_new",
                "placed_volume_new",
                "outstanding_volume",
                "remaining_outstand_amount",
                "usd_volume",
                "nominal_price",
                "integral_multiple",
                "outstanding_nominal_price",
                "floating_rate",
                "price_of_primary_placing",
                "income_of_primary_placing",
                "more",
                "isin_code",
                "isin_code_144a",
                "state_reg_number",
                "cusip_regs",
                "cusip_144a",
                "emission_wkn_code",
                "emission_wkn_code_144a",
                "date_of_start_placing",
                "date_of_end_placing",
                "maturity_date",
                "offert_date_put",
                "offert_date_call",
                "settlement_date",
                "date_of_start_circulation",
                "registration_date",
                "trading_ground_name",
                "tradings_maxdate",
                "tradings_indicative_price",
                "tradings_yield_effect",
                "tradings_duration",
                "trading_grounds_full"
            };

            // Изначальное форматирование
            // По размеру контента
            SetFormattingForColumns(ColumnFormattingType.AutoSize, new List<string>()
            {
                "document",
                "emitent_country_name",
                "emitent_name",
                "emitent_type_name",
                "emitent_branch_name",
                "status_name",
                "kind_name",
                "announced_volume_new",
                "placed_volume_new",
                "outstanding_volume",
                "remaining_outstand_amount",
                "usd_volume",
                "integral_multiple",
                "outstanding_nominal_price",
                "isin_code",
                "isin_code_144a",
                "state_reg_number",
                "cusip_regs",
                "cusip_144a",
                "emission_wkn_code",
                "emission_wkn_code_144a",
                "trading_ground_name",
                "trading_grounds_full"
            }.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList());

            // По центру
            SetFormattingForColumns(ColumnFormattingType.Center, new List<string>()
            {
                "emitent_country_name",
                "emitent_type_name",
                "emitent_branch_name",
                "currency_name",
                "status_name",
                "kind_name",
                "floating_rate",
                "isin_code",
                "isin_code_144a",
                "state_reg_number",
                "cusip_regs",
                "cusip_144a",
                "emission_wkn_code",
                "emission_wkn_code_144a",
                "date_of_start_placing",
                "date_of_end_placing",
                "maturity_date",
                "offert_date_put",
                "offert_date_call",
                "settlement_date",
                "date_of_start_circulation",
                "registration_date",
                "trading_ground_name",
                "tradings_maxdate"
            }.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList());

            // Число
            SetFormattingForColumns(ColumnFormattingType.Numeric, new List<string>()
            {
                "curr_coupon_rate",
                "announced_volume_new",
                "placed_volume_new",
                "outstanding_volume",
                "remaining_outstand_amount",
                "usd_volume",
                "nominal_price",
                "integral_multiple",
                "outstanding_nominal_price",
                "price_of_primary_placing",
                "income_of_primary_placing",
                "tradings_indicative_price",
                "tradings_yield_effect"
            }.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList());

            // Целое число
            SetFormattingForColumns(ColumnFormattingType.IntNumeric, new List<string>()
            {
                "cupon_period",
                "tradings_duration"
            }.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList());

            // Дата
            SetFormattingForColumns(ColumnFormattingType.Date, new List<string>()
            {
                "date_of_start_placing",
                "date_of_end_placing",
                "maturity_date",
                "offert_date_put",
                "offert_date_call",
                "settlement_date",
                "date_of_start_circulation",
                "registration_date",
                "tradings_maxdate"
            }.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList());

            // Задаем фиксированное значение для целой и дробной части, если какого-либо значения не хватает, то
            // дробная часть будет дополнена нулями
            SetFormattingForColumnsWithParameters(ColumnFormattingType.FixedNumericLength, new Dictionary<string, int>()
            {
                { "curr_coupon_rate",             2 },
                { "announced_volume_new",         2 },
                { "placed_volume_new",            2 },
                { "outstanding_volume",           2 },
                { "remaining_outstand_amount",    2 },
                { "usd_volume",                   2 },
                { "integral_multiple",            2 },
                { "price_of_primary_placing",     4 },
                { "income_of_primary_placing",    2 },
                { "tradings_indicative_price",    4 },
                { "tradings_yield_effect",        2 },
            }.ToDictionary(c => GetExcelColumnName(fields.IndexOf(c.Key) + 1), c => c.Value));

            // Задаем минимальное значение для целой части
            SetFormattingForColumnsWithParameters(ColumnFormattingType.MinimumNumericLength, new Dictionary<string, int>()
            {
                { "nominal_price",              2 },
                { "outstanding_nominal_price",  2 },
            }.ToDictionary(c => GetExcelColumnName(fields.IndexOf(c.Key) + 1), c => c.Value));

            // Коэффициенты
            var coefList = new Dictionary<string, int>
            {
                { "tradings_yield_effect", 100 }
            };

            // Each format list above maps a field name to its column: fields.IndexOf gives the
            // zero-based position and + 1 the column number, e.g. tradings_yield_effect at 40
            // gives AO. A name not in fields would give -1 and so column number 0. With no
            // records, the formats are declared but no pagination step runs.
            if (listOfSavedQueryItems.Count > 0)
            {
                Logger.Instance.Debug("Данные для сохраненного запроса найдены, обрабатываем");

                // Passes the record count, 6 (the row just below title row 5), 1, fields.Count + 1
                // = 44, and 100.
                PaginationInitialize(listOfSavedQueryItems.Count, 6, 1, fields.Count + 1, 100);

                // Очистка рабочего пространства
                PaginationCleanWorkspace();

                foreach (var queryItem in listOfSavedQueryItems)
                {
                    // index is the zero-based column, matching the positions used to map the
                    // format lists.
                    var index = 0;
                    foreach (var field in fields)
                    {
                        var columnValue = GetExcelColumnName(index + 1);

                        // Blanks the slot first, so a missing key or a skipped value leaves the
                        // cell empty.
                        PaginationSetValueForColumn(index, "");

                        if (queryItem.ContainsKey(field))
                        {
                            var value = queryItem[field];

                            // Null, empty and "0" all leave the cell blank; index still advances
                            // so that later values keep their columns.
                            if (value == string.Empty || value == "0" || value == null)
                            {
                                index++;
                                continue;
                            }

                            if (IsExistsFormattingInColumn(ColumnFormattingType.Numeric, columnValue))
                            {
                                // coefList is checked by field name here, not by column letter.
                                // Only tradings_yield_effect is scaled: "0.5" becomes 50, and a
                                // value that does not convert becomes 0 and is still written.
                                if (coefList.ContainsKey(field))
                                {
                                    value = (TryConvertToDouble(value, out var val) ? val * coefList[field] : 0).ToString();
                                }

                                value = ToDoubleString(value);
                            }

                            // Date columns such as maturity_date and tradings_maxdate hold Unix
                            // timestamps and are converted to date text.
                            if (IsExistsFormattingInColumn(ColumnFormattingType.Date, columnValue))
                            {
                                value = UnixTimeStampToMySqlFormat(value);
                            }

                            // Only "1" is replaced by the translated yes label. "0" was already
                            // blanked above, so a non-floating issue shows an empty cell, and any
                            // other value is written unchanged.
                            if (field == "floating_rate" && value == "1")
                            {
                                value = _i18NDictionary.GetTranslation("floating_rate_yes");
                            }

                            PaginationSetValueForColumn(index, value);
                        }

                        index++;
                    }

                    // Each row gets style 0; styles and formats are applied once, after the loop.
                    PaginationAddStyleForRow(0);
                    PaginationNextItem(false);
                }

                PaginationApplyStyles();
                PaginationApplyFormatting();
            }

            // Runs whether or not there were any rows.
            PrepareSheetAfterLoading();

            Logger.Instance.Debug("Поток закончил обновление данных по сохраненному запросу");
        }

        #endregion
    }
}
