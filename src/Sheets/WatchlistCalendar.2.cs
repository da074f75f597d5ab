/*
 * Builds an Excel worksheet that lists watchlist calendar events, one row for each event
 * dictionary across 40 columns. ProcessWatchlistCalendar prepares the sheet and writes the header
 * cells synchronously, then hands the rows to ProcessWatchlistCalendarTask on a thread-pool task,
 * so the call returns before any row appears. The task maps each field key to a column by its
 * position in the fields list, assigns per-column formatting, and writes values through the base
 * class pagination calls before applying styles and formatting. Both the normal path and the
 * exception path end with PrepareSheetAfterLoading.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using ZenteVex.I18N;
using ZenteVex.Libs;
using ZenteVex.Libs.Excel;
using ZenteVex.Libs.Galnerel;
using ZenteVex.Sheets.Includes;

namespace ZenteVex.Sheets
{
    /// <summary>
    /// The constructor loads the "Calendar" translation dictionary before AddSheet, so later
    /// GetTranslation calls have their keys available.
    /// </summary>
    public sealed class WatchlistCalendar : Main
    {
        public WatchlistCalendar()
        {
            _i18NDictionary = new I18N.Dictionary("Calendar");
            AddSheet("GalnerelWatchlistCalendar", true);
        }

        /// <summary>
        /// Holds 40 widths, one for each column. They line up by position with the 40 title keys
        /// below and the 40 keys in the task's fields list, so adding or removing a column means
        /// editing all three lists together.
        /// </summary>
        protected override List<float> ListCellsWidth => new List<float> { 12, 14.71f, 19.14f, 13.29f, 13.29f, 18.43f, 15.43f, 16, 8.43f, 8.43f, 8.43f, 8.43f, 7.57f, 23.29f, 14.57f, 14.57f, 12, 10.71f, 12.71f, 13.29f, 13.29f, 13.29f, 15.29f, 15.29f, 12, 9.57f, 21.86f, 21.86f, 21.86f, 12, 12, 14.57f, 14.86f, 15.57f, 16.86f, 15.43f, 12, 14.86f, 16, 15 };
        /// <summary>
        /// Holds eight heights. The eighth and tallest value, 40, matches SheetTitleRowIndex 8.
        /// </summary>
        protected override List<float> ListCellsHeight => new List<float> { 30, 15, 15, 15, 15, 15, 15, 40 };

        /// <summary>
        /// Title keys follow the order of the fields list in ProcessWatchlistCalendarTask. For
        /// example, "placement_amount" sits over the computed "_" column (12th) and "payment" sits
        /// over the computed "__" column (21st).
        /// </summary>
        protected override string[] ArraySheetTitlesKeys => new[] { "date", "event_type", "country", "issuer", "issue", "isin", "state_registration_number", "issue_type", "announced_volume_new", "issue_amount", "outstanding_volume", "placement_amount", "currency", "nominal", "offert_date_open", "offert_date_close", "offert_notice_period", "put_call_price", "coupon_rate", "coupon_size", "payment", "flow_record_date", "flow_actual_payment_date", "redemption_nominal_value", "repurchased_amount", "maturity_date", "bookrunners", "price_of_primary_placing", "income_of_primary_placing", "book_opening_time", "book_closing_time", "low_coupon_guidance", "high_coupon_guidance", "low_yield_guidance", "high_yield_guidance", "emission_default_status_name", "emission_default_reason_name", "emission_default_date", "emission_default_actual_date", "emission_default_unsettled_amount" };

        protected override int SheetTitleRowIndex => 8;

        /// <summary>
        /// The events are read on the background task after this method returns, so the caller must
        /// not change the list afterwards. dateStart and dateEnd are written as text only and are
        /// not used to filter events.
        /// </summary>
        public void ProcessWatchlistCalendar(List<Dictionary<string, string>> listOfCalendarEventsItems, string dateStart, string dateEnd)
        {
            // The sheet and interface are prepared first so that the header cells written below
            // land on the sheet that was just set up.
            PrepareSheetBeforeLoading();
            PrepareInterface();

            SetContentHeader();

            // The three translations are read back by index in request order: title, period label,
            // section heading.
            var translations = _i18NDictionary.GetTranslation(ELanguage.Self, new[] { "watchlist_event_calendar", "period", "bond_calendar" });

            ExcelRange = ExcelSheet.Range["A3"];
            ExcelRange.Value2 = translations[0];
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            ExcelRange = ExcelSheet.Range["A4"];
            ExcelRange.Value2 = $"{translations[1]} {dateStart} - {dateEnd}";
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            ExcelRange = ExcelSheet.Range["A6"];
            ExcelRange.Value2 = translations[2];
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            Task.Run(() =>
            {
                try
                {
                    ProcessWatchlistCalendarTask(listOfCalendarEventsItems);
                }
                catch (Exception ex)
                {
                    Logger.Instance.Debug($"Ошибка при обновлении данных по календарю событий watchlist: {ex}");
                    PrepareSheetAfterLoading();
                }
            });
        }

        /// <summary>
        /// Runs on a thread-pool thread. Formatting is registered by column letter first, and the
        /// formatting checks inside the row loop depend on that registration.
        /// </summary>
        private void ProcessWatchlistCalendarTask(List<Dictionary<string, string>> listOfCalendarEventsItems)
        {
            Logger.Instance.Debug("Запущен поток для обновления данных по календарю событий watchlist");

            // A key's position here sets its column: index i maps to GetExcelColumnName(i + 1).
            // "_" and "__" are not source keys. They mark the two columns whose values are
            // computed inside the loop.
            var fields = new List<string> { "event_date", "event_name", "emitent_country_name", "emitent_name", "document", "isin_code", "state_reg_number", "kind_name", "announced_volume_new", "placed_volume_new", "outstanding_volume", "_", "currency_name", "nominal_price", "offert_date_open", "offert_date_close", "offert_notice_period", "offert_price", "flow_cupon_rate", "flow_cupon_sum", "__", "flow_record_date", "flow_actual_payment_date", "flow_redemtion", "repurchased_amount", "maturity_date", "bookrunners", "price_of_primary_placing", "income_of_primary_placing", "book_opening_time", "book_closing_time", "low_coupon_guidance", "high_coupon_guidance", "low_yield_guidance", "high_yield_guidance", "emission_default_status_name", "emission_default_reason_name", "emission_default_date", "emission_default_actual_date", "emission_default_unsettled_amount" };
            // Lists the keys whose columns get AutoSize formatting.
            var fieldsToCheckTranslation = new List<string> { "event_name", "emitent_name", "document", "announced_volume_new", "placed_volume_new", "outstanding_volume", "_", "__", "flow_redemtion", "repurchased_amount", "bookrunners", "price_of_primary_placing", "income_of_primary_placing" };

            // Despite the list name, these columns receive Center formatting, not numeric
            // formatting.
            var numberFields = new List<string> { "event_date", "event_name", "emitent_country_name", "isin_code", "state_reg_number", "kind_name", "currency_name", "offert_date_open", "offert_date_close", "offert_notice_period", "flow_record_date", "flow_actual_payment_date", "book_opening_time", "book_closing_time", "emission_default_date", "emission_default_actual_date" };
            // Each key gets Numeric formatting, and its value is passed as the parameter for
            // FixedNumericLength. Every key uses 2 except flow_redemtion, which uses 0.
            var numberFieldsToCheckMultiplier = new Dictionary<string, int> { ["announced_volume_new"] = 2, ["placed_volume_new"] = 2, ["outstanding_volume"] = 2, ["nominal_price"] = 2, ["offert_price"] = 2, ["flow_cupon_rate"] = 2, ["flow_cupon_sum"] = 2, ["flow_redemtion"] = 0, ["repurchased_amount"] = 2, ["price_of_primary_placing"] = 2, ["income_of_primary_placing"] = 2, ["low_coupon_guidance"] = 2, ["high_coupon_guidance"] = 2, ["low_yield_guidance"] = 2, ["high_yield_guidance"] = 2, ["emission_default_unsettled_amount"] = 2, ["_"] = 2, ["__"] = 2 };

            // For flow_cupon_rate, the source value is multiplied by the mapped number later in
            // the loop. For example, 0.075 becomes 7.5.
            var numberFieldsDivides = new Dictionary<string, int> { ["flow_cupon_rate"] = 100 };
            var dateFields = new List<string> { "event_date", "offert_date_open", "offert_date_close", "offert_notice_period", "flow_record_date", "flow_actual_payment_date", "maturity_date", "emission_default_date", "emission_default_actual_date" };
            var timeFields = new List<string> { "book_opening_time", "book_closing_time" };

            // fields.IndexOf returns -1 for a key missing from fields, which would give
            // GetExcelColumnName(0). Every key in these lists must therefore also appear in
            // fields.
            var columnTranslationFormatFields = fieldsToCheckTranslation.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();
            var columnNumberFormatFields = numberFields.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();
            var columnFieldsWithNumberFormat = numberFieldsToCheckMultiplier.Keys.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();
            var columnDateFormatFields = dateFields.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();
            var columnTimeFormatFields = timeFields.Select(c => GetExcelColumnName(fields.IndexOf(c) + 1)).ToList();
            // These dictionaries are re-keyed from field names to column letters, because the row
            // loop looks columns up by letter.
            var columnNumberFormatFieldsWithParameters = numberFieldsToCheckMultiplier.ToDictionary(c => GetExcelColumnName(fields.IndexOf(c.Key) + 1), __ => __.Value);
            var columnNumberFormatFieldsWithDividiersParameters = numberFieldsDivides.ToDictionary(c => GetExcelColumnName(fields.IndexOf(c.Key) + 1), __ => __.Value);

            SetFormattingForColumns(ColumnFormattingType.AutoSize, columnTranslationFormatFields);
            SetFormattingForColumns(ColumnFormattingType.Center, columnNumberFormatFields);
            SetFormattingForColumns(ColumnFormattingType.Numeric, columnFieldsWithNumberFormat);
            SetFormattingForColumns(ColumnFormattingType.Date, columnDateFormatFields);
            SetFormattingForColumns(ColumnFormattingType.Time, columnTimeFormatFields);
            SetFormattingForColumnsWithParameters(ColumnFormattingType.FixedNumericLength, columnNumberFormatFieldsWithParameters);

            // With no events, no pagination or styling happens, but the column formatting above
            // has already been set and the sheet is still finalized below.
            if (listOfCalendarEventsItems.Count > 0)
            {
                Logger.Instance.Debug("Данные для обновления календаря событий watchlist найдены, обрабатываем");

                // fields.Count + 1 is 41, one more than the 40 columns used.
                PaginationInitialize(listOfCalendarEventsItems.Count, 9, 1, fields.Count + 1, 100);

                PaginationCleanWorkspace();

                foreach (var eventItem in listOfCalendarEventsItems)
                {
                    // int.Parse throws if event_id is absent or not an integer, which ends the
                    // whole task through the caller's catch.
                    int eventId = int.Parse(eventItem["event_id"]);
                    double placedVolume = 0;
                    double outstandingVolume = 0;
                    double initialVolumeForPrice = 0;
                    double nominalPrice = 0;
                    double flowRedemtion = 0;
                    double flowCuponSum = 0;
                    foreach (var kvp in eventItem)
                    {
                        switch (kvp.Key)
                        {
                            case "initial_placement_volume":
                                initialVolumeForPrice = Convert.ToDouble(kvp.Value, CultureInfo.InvariantCulture); break;
                            case "placed_volume_new":
                                placedVolume = Convert.ToDouble(kvp.Value, CultureInfo.InvariantCulture); break;
                            case "outstanding_volume":
                                outstandingVolume = Convert.ToDouble(kvp.Value, CultureInfo.InvariantCulture); break;
                            case "emission_tap_issues_issue_amount":
                            case "emission_tap_issues_amount":
                                // Both tap-issue keys share one branch and only fill
                                // initialVolumeForPrice while it is still 0. A non-zero
                                // initial_placement_volume always overwrites the value, whatever
                                // the enumeration order. If both tap keys are present, the first
                                // non-zero one enumerated wins.
                                if (initialVolumeForPrice == 0) initialVolumeForPrice = Convert.ToDouble(kvp.Value, CultureInfo.InvariantCulture); break;
                            case "nominal_price":
                                nominalPrice = Convert.ToDouble(kvp.Value, CultureInfo.InvariantCulture); break;
                            case "flow_redemtion":
                                flowRedemtion = Convert.ToDouble(kvp.Value, CultureInfo.InvariantCulture); break;
                            case "flow_cupon_sum":
                                flowCuponSum = Convert.ToDouble(kvp.Value, CultureInfo.InvariantCulture); break;
                        }
                    }

                    // index is advanced on every path, including the early continue statements, so
                    // it always stays equal to the field's position and column.
                    int index = 0;
                    foreach (var field in fields)
                    {
                        string columnIndex = GetExcelColumnName(index + 1);
                        // The cell is blanked first, so any field that is missing, zero or empty
                        // leaves an empty cell instead of a value from an earlier row.
                        PaginationSetValueForColumn(index, "");

                        // "_" and "__" always enter this block even when they are absent from the
                        // dictionary, because their values may be computed.
                        if (eventItem.ContainsKey(field) || field == "_" || field == "__")
                        {
                            var fieldValue = string.Empty;
                            if (eventItem.ContainsKey(field))
                                fieldValue = eventItem[field];

                            if (field == "_")
                            {
                                // The volume is shown only for event_id 5 or 10 with a positive
                                // initial volume. Otherwise fieldValue stays empty, or holds the
                                // dictionary value if a "_" key exists, and the empty check below
                                // skips it.
                                if ((eventId == 5 || eventId == 10)
                                    && initialVolumeForPrice > 0)
                                    fieldValue = initialVolumeForPrice.ToString();
                            }
                            else if (field == "__")
                            {
                                // The dangling else binds to the inner if. So with nominalPrice >
                                // 0, outstanding volume is preferred and placed volume is used
                                // only when outstanding is 0. For example, outstanding 1,000,000,
                                // nominal 1,000 and coupon sum 35 give 1000 × 35 = 35000.
                                if (eventId == 1)
                                {
                                    if (nominalPrice > 0)
                                        if (outstandingVolume > 0)
                                            fieldValue = (outstandingVolume / nominalPrice * flowCuponSum).ToString();
                                        else if (placedVolume > 0)
                                            fieldValue = (placedVolume / nominalPrice * flowCuponSum).ToString();
                                }
                                else if (eventId == 6 || eventId == 4)
                                {
                                    // This applies the same volume-over-nominal rule to event_id 6
                                    // or 4, but with flowRedemtion. For example, placed 500,000
                                    // (outstanding 0), nominal 1,000 and redemption 1,000 give
                                    // 500000.
                                    if (nominalPrice > 0)
                                        if (outstandingVolume > 0)
                                            fieldValue = (outstandingVolume / nominalPrice * flowRedemtion).ToString();
                                        else if (placedVolume > 0)
                                            fieldValue = (placedVolume / nominalPrice * flowRedemtion).ToString();
                                }
                            }
                            else
                            {
                                // Ordinary fields with a value of "0" or empty are skipped here
                                // and left blank.
                                if (fieldValue == "0" || string.IsNullOrEmpty(fieldValue))
                                {
                                    index++;
                                    continue;
                                }
                            }

                            // Computed columns that received no value, or whose result is "0",
                            // also end here as blank cells.
                            if (fieldValue == "0" || string.IsNullOrEmpty(fieldValue))
                            {
                                index++;
                                continue;
                            }

                            // The Numeric check reads the formatting registered earlier by column
                            // letter, so a column only gets this conversion if its key is in
                            // numberFieldsToCheckMultiplier.
                            if (IsExistsFormattingInColumn(ColumnFormattingType.Numeric, columnIndex))
                            {
                                if (columnNumberFormatFieldsWithDividiersParameters.ContainsKey(columnIndex))
                                {
                                    // An unparseable value in a multiplier column becomes "0"
                                    // rather than being skipped. It is still written, because the
                                    // zero check has already run.
                                    if (Utils.TryConvertToDouble(fieldValue, out double resultValue))
                                        fieldValue = (resultValue * columnNumberFormatFieldsWithDividiersParameters[columnIndex]).ToString();
                                    else
                                        fieldValue = "0";
                                }

                                fieldValue = Utils.ToDoubleString(fieldValue);
                            }

                            // Date columns go through Utils.UnixTimeStampToMySqlFormat. The two
                            // time columns receive only Time formatting and their values are
                            // written unchanged.
                            if (IsExistsFormattingInColumn(ColumnFormattingType.Date, columnIndex))
                                fieldValue = Utils.UnixTimeStampToMySqlFormat(fieldValue);

                            PaginationSetValueForColumn(index, fieldValue);
                        }

                        index++;
                    }

                    // Each row gets style 0 and then the pagination moves to the next item. Styles
                    // and formatting are applied once for all rows after the loop.
                    PaginationAddStyleForRow(0);
                    PaginationNextItem(false);
                }

                PaginationApplyStyles();
                PaginationApplyFormatting();
            }

            // This runs on the normal path. On an exception, the catch in ProcessWatchlistCalendar
            // makes the same call instead.
            PrepareSheetAfterLoading();

            Logger.Instance.Debug("Поток закончил обновление данных по календарю событий watchlist");
        }
    }
}
