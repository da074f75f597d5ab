/*
 * Fills the bond event calendar sheet from a list of string dictionaries, one per event.
 * ProcessCalendarEvents writes the filter summary into the header cells A3 to A8 on the calling
 * thread, then starts ProcessCalendarTask on a background task. That task maps field names to
 * column positions, registers per-column formatting, derives two computed columns, and writes each
 * event through the inherited pagination calls. The width list, the title key list and the task's
 * field name list each hold 40 entries and line up by position, so a column added to one must be
 * added at the same place in the other two.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using ZenteVex.I18N;
using ZenteVex.Libs;
using ZenteVex.Sheets.Helpers;
using ZenteVex.Sheets.Includes;
using Microsoft.Office.Interop.Excel;

#endregion

namespace ZenteVex.Sheets
{
    /// <summary>
    /// Sheet class whose layout comes from the overridden properties below, which the Main base
    /// class reads when it builds the sheet.
    /// </summary>
    public sealed class Calendar : Main
    {
        #region Constructors
        /// <summary>
        /// The translation dictionary is keyed by the class name and must exist before any
        /// GetTranslation call in the methods below; the sheet is registered under a fixed internal
        /// name.
        /// </summary>
        public Calendar()
        {
            _i18NDictionary = new Dictionary(GetType().Name);
            AddSheet("GalnerelCalendar");
        }
        #endregion


        #region Override properties
        /// <summary>
        /// Forty widths, one per column, in the same order as ArraySheetTitlesKeys and the
        /// cellsNames list in ProcessCalendarTask.
        /// </summary>
        protected override List<float> ListCellsWidth =>
            new List<float>
            {
                12.00f, 14.71f, 19.14f, 13.29f, 13.29f, 18.43f, 21.00f, 16.00f, 8.43f, 8.43f, 8.43f, 8.43f,
                7.57f, 23.29f, 14.57f, 14.57f, 12.00f, 10.71f, 12.71f, 13.29f, 13.29f,
                13.29f, 15.29f, 15.29f, 12.00f, 9.57f, 21.86f, 21.86f, 21.86f, 12.00f, 12.00f,
                14.57f, 14.86f, 15.57f, 16.86f, 15.43f, 12.00f, 14.86f, 16.00f, 15.00f
            };

        /// <summary>
        /// Ten row heights, the same count as SheetTitleRowIndex (10), with the tallest value last.
        /// </summary>
        protected override List<float> ListCellsHeight =>
            new List<float> { 30, 15, 15, 15, 15, 15, 15, 15, 15, 40 };

        /// <summary>
        /// Translation keys for the 40 column titles; they match cellsNames in ProcessCalendarTask
        /// by position, not by name, so "placement_amount" heads the "_" column and "payment" heads
        /// the "__" column.
        /// </summary>
        protected override string[] ArraySheetTitlesKeys =>
            new[]
            {
                "date", "event_type", "country", "issuer", "issue", "isin", "state_registration_number",
                "issue_type", "announced_volume_new", "issue_amount", "outstanding_volume",
                "placement_amount", "currency", "nominal", "offert_date_open", "offert_date_close", "offert_notice_period",
                "put_call_price", "coupon_rate", "coupon_size", "payment", "flow_record_date",
                "flow_actual_payment_date", "redemption_nominal_value", "repurchased_amount", "maturity_date",
                "bookrunners", "price_of_primary_placing", "income_of_primary_placing", "book_opening_time", "book_closing_time",
                "low_coupon_guidance", "high_coupon_guidance", "low_yield_guidance", "high_yield_guidance",
                "emission_default_status_name", "emission_default_reason_name", "emission_default_date",
                "emission_default_actual_date", "emission_default_unsettled_amount"
            }
            ;

        /// <summary>
        /// Title row 10 sits just under the header block that ProcessCalendarEvents fills in rows 3
        /// to 8; data rows follow from row 11.
        /// </summary>
        protected override int SheetTitleRowIndex => 10;
        #endregion


        #region Public methods
        /// <summary>
        /// Must be called on the thread that owns the sheet, because the header cells are written
        /// here before the data work moves to a background task. It returns as soon as that task is
        /// started, so callers cannot await completion or see its exceptions.
        /// </summary>
        public void ProcessCalendarEvents(List<Dictionary<string, string>> listOfCalendarEventsItems,
            string dateStart, string dateEnd, string eventsName, string countriesName, string emitentName,
            string kindsName)
        {
            PrepareSheetBeforeLoading();
            PrepareInterface();
            SetContentHeader();

            // Country and issuer share cell A3: when both are given, the issuer text replaces the
            // country text, and when neither is given the cell keeps whatever value it already
            // had.
            ExcelRange = ExcelSheet.Range["A3"];
            if (!string.IsNullOrEmpty(countriesName))
                ExcelRange.Value2 =
                    _i18NDictionary.GetTranslation("countries") + " " + countriesName;
            if (!string.IsNullOrEmpty(emitentName))
                ExcelRange.Value2 = _i18NDictionary.GetTranslation("issuer") + ": " + emitentName;
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            // Only an empty string is replaced by the "all kinds" label; a null kindsName is
            // concatenated as nothing, leaving just the label and a trailing space.
            if (kindsName == string.Empty)
                kindsName = _i18NDictionary.GetTranslation("kinds_all_checked");
            ExcelRange = ExcelSheet.Range["A4"];
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("kinds") + " " + kindsName;
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            ExcelRange = ExcelSheet.Range["A5"];
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("events") + " " + eventsName;
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            ExcelRange = ExcelSheet.Range["A6"];
            ExcelRange.Value2 =
                _i18NDictionary.GetTranslation("period") + " " + dateStart + " - " + dateEnd;
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            ExcelRange = ExcelSheet.Range["A8"];
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("bond_calendar");
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            // Any exception from the task, such as a missing event_id key or a non-numeric amount,
            // is logged and PrepareSheetAfterLoading still runs, so the sheet is not left in its
            // loading state.
            Task.Run(() =>
            {
                try
                {
                    ProcessCalendarTask(listOfCalendarEventsItems);
                }
                catch (Exception e)
                {
                    Logger.Instance.Debug("Ошибка в потоке обновления календаря событий: " + e);
                    PrepareSheetAfterLoading();
                }
            });
        }

        /// <summary>
        /// Runs off the calling thread. It first turns every field-name list into column names,
        /// then registers formatting, then writes the events one row at a time.
        /// IsExistsFormattingInColumn in the row loop only sees the formatting registered here, so
        /// the registration has to come before the loop.
        /// </summary>
        private void ProcessCalendarTask(List<Dictionary<string, string>> listOfCalendarEventsItems)
        {
            Logger.Instance.Debug("Запущен поток для обновления данных по календарю событий");
            // Column order of the data rows: the field at index i goes to column i + 1. "_" and
            // "__" are not read from the event dictionaries; their values are computed inside the
            // row loop.
            var cellsNames = new List<string>
            {
                "event_date", "event_name", "emitent_country_name", "emitent_name", "document", "isin_code",
                "state_reg_number", "kind_name", "announced_volume_new", "placed_volume_new", "outstanding_volume",
                "_", "currency_name"
                , "nominal_price", "offert_date_open", "offert_date_close", "offert_notice_period",
                "offert_price", "flow_cupon_rate", "flow_cupon_sum",
                "__", "flow_record_date", "flow_actual_payment_date", "flow_redemtion", "repurchased_amount",
                "maturity_date", "bookrunners"
                , "price_of_primary_placing", "income_of_primary_placing", "book_opening_time", "book_closing_time",
                "low_coupon_guidance"
                , "high_coupon_guidance", "low_yield_guidance", "high_yield_guidance",
                "emission_default_status_name", "emission_default_reason_name", "emission_default_date",
                "emission_default_actual_date", "emission_default_unsettled_amount"
            };
            // These lists pick columns by field name. A name missing from cellsNames gives IndexOf
            // -1 and thus column number 0, so each entry must also appear in cellsNames.
            var columnWidthFieldNames = new List<string>
            {
                "event_name", "emitent_name", "document", "announced_volume_new", "placed_volume_new", "outstanding_volume",
                "flow_redemtion", "repurchased_amount", "bookrunners", "price_of_primary_placing", "income_of_primary_placing",
                "_", "__"
            };
            var centerColumnFieldNames = new List<string>
            {
                "event_date", "event_name", "emitent_country_name", "isin_code", "state_reg_number",
                "kind_name", "currency_name", "offert_date_open", "offert_date_close", "offert_notice_period",
                "flow_record_date", "flow_actual_payment_date", "book_opening_time", "book_closing_time", "emission_default_date", "emission_default_actual_date"
            };
            var numericColumnFieldNames = new List<string>
            {
                "announced_volume_new", "placed_volume_new", "outstanding_volume",
                "nominal_price", "offert_notice_period", "offert_price", "flow_cupon_rate", "flow_cupon_sum",
                "flow_redemtion", "repurchased_amount", "price_of_primary_placing", "income_of_primary_placing",
                "low_coupon_guidance", "high_coupon_guidance", "low_yield_guidance", "high_yield_guidance",
                "emission_default_unsettled_amount", "_", "__"
            };
            var dateColumnFieldNames = new List<string>
            {
                "event_date", "offert_date_open", "offert_date_close", "flow_record_date", "flow_actual_payment_date",
                "maturity_date", "emission_default_date", "emission_default_actual_date"
            };
            var timeColumnFieldNames = new List<string>
            {
                "book_opening_time", "book_closing_time"
            };
            // Decimal places per numeric column: the notice period is shown as a whole number,
            // every other listed column with two decimals.
            var fixedNumericColumnCountDecimalsWithColumnName = new Dictionary<string, int>
            {
                ["announced_volume_new"] = 2,
                ["placed_volume_new"] = 2,
                ["outstanding_volume"] = 2,
                ["nominal_price"] = 2,
                ["offert_notice_period"] = 0,
                ["offert_price"] = 2,
                ["flow_cupon_rate"] = 2,
                ["flow_cupon_sum"] = 2,
                ["flow_redemtion"] = 2,
                ["repurchased_amount"] = 2,
                ["price_of_primary_placing"] = 2,
                ["income_of_primary_placing"] = 2,
                ["low_coupon_guidance"] = 2,
                ["high_coupon_guidance"] = 2,
                ["low_yield_guidance"] = 2,
                ["high_yield_guidance"] = 2,
                ["emission_default_unsettled_amount"] = 2,
                ["_"] = 2,
                ["__"] = 2
            };
            // The coupon rate value is multiplied by 100 before display, for example 0.075 becomes
            // 7.5.
            var columnsWithMultiplierNumber = new Dictionary<string, int>
            {
                ["flow_cupon_rate"] = 100
            };
            // Converts names to 1-based column numbers through their position in cellsNames, for
            // example "flow_cupon_rate" at index 18 becomes column 19.
            var columnWidthFieldColls = columnWidthFieldNames.Select(c => GetExcelColumnName(cellsNames.IndexOf(c) + 1)).ToList();
            var centerColumnFieldColls = centerColumnFieldNames.Select(c => GetExcelColumnName(cellsNames.IndexOf(c) + 1)).ToList();
            var numericColumnFieldColls = numericColumnFieldNames.Select(c => GetExcelColumnName(cellsNames.IndexOf(c) + 1)).ToList();
            var dateColumnFieldColls = dateColumnFieldNames.Select(c => GetExcelColumnName(cellsNames.IndexOf(c) + 1)).ToList();
            var timeColumnFieldColls = timeColumnFieldNames.Select(c => GetExcelColumnName(cellsNames.IndexOf(c) + 1)).ToList();
            var fixedNumericColumnCountDecimalsWithColumnCoords = fixedNumericColumnCountDecimalsWithColumnName.ToDictionary(c => GetExcelColumnName(cellsNames.IndexOf(c.Key) + 1), __ => __.Value);
            var columnsWithMultiplierNumberCols = columnsWithMultiplierNumber.ToDictionary(c => GetExcelColumnName(cellsNames.IndexOf(c.Key) + 1), __ => __.Value);
            SetFormattingForColumns(ColumnFormattingType.AutoSize, columnWidthFieldColls);
            SetFormattingForColumns(ColumnFormattingType.Center, centerColumnFieldColls);
            SetFormattingForColumns(ColumnFormattingType.Numeric, numericColumnFieldColls);
            SetFormattingForColumns(ColumnFormattingType.Date, dateColumnFieldColls);
            SetFormattingForColumns(ColumnFormattingType.Time, timeColumnFieldColls);
            SetFormattingForColumnsWithParameters(ColumnFormattingType.FixedNumericLength, fixedNumericColumnCountDecimalsWithColumnCoords);

            // With an empty list no rows are written, and the pagination calls and the style
            // application are skipped entirely.
            if (listOfCalendarEventsItems.Count > 0)
            {
                Logger.Instance.Debug("Данные для обновления календаря событий найдены, обрабатываем");
                // 11 is the row after the title row 10, and cellsNames.Count + 1 is 41.
                PaginationInitialize(listOfCalendarEventsItems.Count, 11, 1, cellsNames.Count + 1);
                PaginationCleanWorkspace();
                foreach (var eventItem in listOfCalendarEventsItems)
                {
                    // int.Parse throws on an item without an event_id or with a non-integer one,
                    // which ends the whole task through the catch in ProcessCalendarEvents.
                    var eventId = int.Parse(eventItem["event_id"]);
                    double placedVolumeNew = 0;
                    double outstandingVolume = 0;
                    double emissionTapIssuesAmount = 0;
                    double nominalPrice = 0;
                    double flowRedemtion = 0;
                    double flowCuponSum = 0;

                    foreach (var item in eventItem)
                    {
                        switch (item.Key)
                        {
                            case "initial_placement_volume":
                                Convert.ToDouble(item.Value, CultureInfo.InvariantCulture);
                                break;
                            case "placed_volume_new":
                                placedVolumeNew = Convert.ToDouble(item.Value, CultureInfo.InvariantCulture);
                                break;
                            case "outstanding_volume":
                                outstandingVolume = Convert.ToDouble(item.Value, CultureInfo.InvariantCulture);
                                break;
                            case "emission_tap_issues_issue_amount":
                            case "emission_tap_issues_amount":
                                // Both keys feed the same amount; the first non-zero value met
                                // while enumerating the dictionary is kept, and a zero seen first
                                // does not block a later value.
                                if (emissionTapIssuesAmount == 0)
                                    emissionTapIssuesAmount = Convert.ToDouble(item.Value, CultureInfo.InvariantCulture);
                                break;
                            case "nominal_price":
                                nominalPrice = Convert.ToDouble(item.Value, CultureInfo.InvariantCulture);
                                break;
                            case "flow_redemtion":
                                flowRedemtion = Convert.ToDouble(item.Value, CultureInfo.InvariantCulture);
                                break;
                            case "flow_cupon_sum":
                                flowCuponSum = Convert.ToDouble(item.Value, CultureInfo.InvariantCulture);
                                break;
                        }
                    }

                    // Despite its name, this counts columns within the current event's row: it is
                    // the 0-based position in cellsNames and must advance once per name, including
                    // on every skip.
                    var paginationRow = 0;

                    foreach (var cellName in cellsNames)
                    {
                        var columnCoords = GetExcelColumnName(paginationRow + 1);

                        // The cell is cleared first, so a field that is absent, "0" or empty ends
                        // up blank rather than keeping an earlier value.
                        PaginationSetValueForColumn(paginationRow, "");

                        if (eventItem.ContainsKey(cellName) || cellName == "_" || cellName == "__")
                        {
                            var val = string.Empty;
                            if (eventItem.ContainsKey(cellName))
                                val = eventItem[cellName];

                            if (cellName == "_")
                            {
                                // "_" takes the tap amount only for event ids 5 and 10 with an
                                // amount above zero; otherwise it stays empty and is skipped by
                                // the check further down.
                                if ((eventId == 5 || eventId == 10) && emissionTapIssuesAmount > 0)
                                {
                                    val = emissionTapIssuesAmount.ToString();
                                }
                            }
                            else if (cellName == "__")
                            {
                                // "__" is volume divided by nominal times a per-unit amount: the
                                // coupon sum for id 1, and the redemption for ids 4 and 6.
                                // Outstanding volume wins over placed volume when both are
                                // positive. For example 500000 / 1000 * 25 = 12500. A zero nominal
                                // leaves the cell empty.
                                if (eventId == 1)
                                {
                                    if (nominalPrice > 0)
                                    {
                                        if (outstandingVolume > 0)
                                            val = (outstandingVolume / nominalPrice * flowCuponSum).ToString();
                                        else if (placedVolumeNew > 0)
                                        {
                                            val = (placedVolumeNew / nominalPrice * flowCuponSum).ToString();
                                        }
                                    }
                                }
                                else if ((eventId == 4 || eventId == 6) && nominalPrice > 0)
                                {
                                    if (outstandingVolume > 0)
                                    {
                                        val = (outstandingVolume / nominalPrice * flowRedemtion).ToString();
                                    }
                                    else if (placedVolumeNew > 0)
                                    {
                                        val = (placedVolumeNew / nominalPrice * flowRedemtion).ToString();
                                    }
                                }
                            }
                            else
                                if (val == "0" || string.IsNullOrEmpty(val))
                                {
                                    paginationRow++;
                                    continue;
                                }

                            // Applies the same blank rule to the computed "_" and "__" values,
                            // which skip the branch above.
                            if (val == "0" || string.IsNullOrEmpty(val))
                            {
                                paginationRow++;
                                continue;
                            }

                            if (IsExistsFormattingInColumn(ColumnFormattingType.Numeric, columnCoords))
                            {
                                if (columnsWithMultiplierNumberCols.ContainsKey(columnCoords))
                                {
                                    // For example, a coupon rate of "0.075" becomes 0.075 * 100 =
                                    // 7.5 before normalization.
                                    val = Utils.TryConvertToDouble(val, out double valDoubleParsed) ? (valDoubleParsed * columnsWithMultiplierNumberCols[columnCoords]).ToString() : "0";
                                }
                                val = Utils.ToDoubleString(val);
                            }

                            // Date columns hold Unix timestamps in the source and are converted to
                            // a date string; time columns get only the time of day.
                            if (IsExistsFormattingInColumn(ColumnFormattingType.Date, columnCoords))
                            {
                                val = Utils.UnixTimeStampToMySqlFormat(val);
                            }

                            if (IsExistsFormattingInColumn(ColumnFormattingType.Time, columnCoords))
                            {
                                val = Utils.UnixTimeStampToTime(val);
                            }

                            PaginationSetValueForColumn(paginationRow, val);
                        }
                        paginationRow++;
                    }
                    // Styles the finished row and advances pagination to the next event; the
                    // collected styles and formats are applied once, after the loop.
                    PaginationAddStyleForRow();
                    PaginationNextItem();
                }

                PaginationApplyStyles();
                PaginationApplyFormatting();
            }

            // Runs whether or not there were events, ending the loading state begun by
            // PrepareSheetBeforeLoading.
            PrepareSheetAfterLoading();
            Logger.Instance.Debug("Поток закончил обновление данных по календарю событий");
        }
        #endregion
    }
}
