/*
 * Fills an Excel sheet with a watchlist's event calendar. The caller's thread prepares the sheet,
 * then a background task clears old data rows, writes a three-line header and turns each event
 * into one 40-column row of text values, each paired with its formatting settings. The sheet
 * layout (column widths, row heights, title keys and title row 7) comes from overridden properties
 * read by the base Main class. The rows go to its field-setting and row-writing methods, starting
 * at column 1, row 8. For some event types, a total payment amount is derived from volume, nominal
 * and the per-bond flow.
 */
using ZenteVex.Localization;
using ZenteVex.REST.Data;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZenteVex.Sheets
{
    /// <summary>
    /// A sealed sheet type whose layout is given entirely by the property overrides below. All of
    /// its work goes through the protected helpers inherited from Includes.Main.
    /// </summary>
    public sealed class WatchlistCalendar : Includes.Main
    {
        /// <summary>
        /// Registers the Excel sheet once, when the object is built, so that every later Process
        /// call reuses the same sheet.
        /// </summary>
        public WatchlistCalendar() : base()
        {
            AddSheet("GalnerelWatchlistCalendar", true);
        }

        /// <summary>
        /// ProcessBase runs on the caller's thread before the work is handed to Task.Run. The
        /// method returns without waiting, so the sheet is still being filled after Process has
        /// returned.
        /// </summary>
        public void Process(List<EmissionEventSearch> listEmissionsEventSearchData, string dateStart, string dateEnd)
        {
            ProcessBase();

            Task.Run(() => ProcessTask(listEmissionsEventSearchData, dateStart, dateEnd))
                .ContinueWith(t =>
                {
                    Logger.Instance.Debug($"Ошибка при обновлении данных по календарю событий watchlist'а: {t.Exception}");
                    PrepareSheetAfterLoading();
                }, TaskContinuationOptions.OnlyOnFaulted);
        }

        #region Properties

        protected override string Name => "Calendar";

        /// <summary>
        /// There are 40 widths, one per column, in the same order as the 40 title keys and the 40
        /// values built for each row. A column added to one list must be added at the same position
        /// in all three.
        /// </summary>
        protected override List<float> ListColumnsWidth => new List<float> {15f, 15f, 20f, 15f, 15f, 20f,15f, 15f,
            15f,15f,15f,15f,15f,20f,15f,15f,15f,15f,15f,15f,15f,15f,15f,15f,15f, 15f,20f,20f,20f,20f,20f,20f,20f,
            20f, 20f, 20f, 20f, 20f, 20f, 20f
        };

        /// <summary>
        /// There are seven heights, one for each row from the top of the sheet down to the title
        /// row at SheetTitleRowIndex 7.
        /// </summary>
        protected override List<float> ListCellsHeight => new List<float> { 30f, 15f, 15f, 15f, 15f, 15f, 40f };

        /// <summary>
        /// The keys are translated into the column titles, by position: key i heads column i of
        /// every data row.
        /// </summary>
        protected override string[] ArraySheetTitlesKeys => new string[] {
            "date", "event_type", "country", "issuer", "issue", "isin", "state_registration_number",
            "issue_type", "announced_volume_new", "issue_amount", "outstanding_volume", "placement_amount", "currency",
            "nominal", "offert_date_open", "offert_date_close", "offert_notice_period", "put_call_price", "coupon_rate", "coupon_size",
            "payment", "flow_record_date", "flow_actual_payment_date", "redemption_nominal_value", "repurchased_amount",
            "maturity_date", "bookrunners", "price_of_primary_placing", "income_of_primary_placing",
            "book_opening_time", "book_closing_time", "low_coupon_guidance", "high_coupon_guidance", "low_yield_guidance", "high_yield_guidance",
            "emission_default_status_name", "emission_default_reason_name", "emission_default_date", "emission_default_actual_date", "emission_default_unsettled_amount"};

        protected override int SheetTitleRowIndex => 7;

        #endregion

        /// <summary>
        /// The steps run in a fixed order: clear old rows, write the header, write the new rows,
        /// then let the base class finish the sheet.
        /// </summary>
        private void ProcessTask(List<EmissionEventSearch> listEmissionsEventSearchData, string dateStart, string dateEnd)
        {
            Logger.Instance.Debug($"Запущен поток для обновления данных по календарю событий watchlist'а");

            // Rows 1 to 7 hold the header and titles, so clearing happens only when the used range
            // reaches past row 7. The titles are then kept, and only the data area is wiped.
            if (ExcelSheet.UsedRange.Rows.Count > SheetTitleRowIndex)
            {
                // The used range's column count and row count give the bottom-right corner. For
                // example, 40 columns and 120 rows give "AN120", so the range A8:AN120 is cleared.
                string bottomRightRangeExpression = $"{GetExcelColumnName(ExcelSheet.UsedRange.Columns.Count)}{ExcelSheet.UsedRange.Rows.Count}";
                CleanRange("A8", bottomRightRangeExpression);
            }

            ProcessHeaders(dateStart, dateEnd);

            // Data starts at column 1, row 8, directly under the title row 7.
            ProcessBondmapListEmissions(listEmissionsEventSearchData, 1, 8);

            PrepareSheetAfterLoading();

            Logger.Instance.Debug($"Поток закончил обновление данных по календарю событий watchlist'а");
        }

        /// <summary>
        /// Обработка шапки выходной страницы
        /// </summary>
        private void ProcessHeaders(string dateStart, string dateEnd, int startColumn = 1, int startRow = 3)
        {
            // Translate returns the texts in the order of the keys passed in, so index 0 is the
            // sheet caption, 1 is the period label and 2 is the table caption.
            var arrCaption = LocalizationProvider.Translate(Name, ELanguage.Russian, "watchlist_event_calendar", "period", "bond_calendar");
            Microsoft.Office.Interop.Excel.Style style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
            string startColumnName = GetExcelColumnName(startColumn);

            // With the default arguments, the caption goes to A3, the period line to A4 and the
            // table caption to A6, leaving row 5 empty.
            ExcelRange = ExcelSheet.Range[$"{startColumnName}{startRow}"];
            ExcelRange.Value2 = arrCaption[0];
            ExcelRange.Style = style;

            ExcelRange = ExcelSheet.Range[$"{startColumnName}{startRow + 1}"];
            // The dates are written exactly as the caller passed them, for example "period
            // 01.01.2024 - 31.03.2024".
            ExcelRange.Value2 = $"{arrCaption[1]} {dateStart} - {dateEnd}";
            ExcelRange.Style = style;

            ExcelRange = ExcelSheet.Range[$"{startColumnName}{startRow + 3}"];
            ExcelRange.Value2 = arrCaption[2];
            ExcelRange.Style = style;
        }

        /// <summary>
        /// Обрабатываем входной список событий watchlist'а
        /// </summary>
        private void ProcessBondmapListEmissions(List<EmissionEventSearch> listEmissionsEventSearchData,
            int startColumn, int startRow)
        {
            // With a null or empty list the data area stays empty and nothing is written. This
            // return also guarantees that index 0 exists further down.
            if (listEmissionsEventSearchData == null || listEmissionsEventSearchData.Count == 0)
            {
                Logger.Instance.Debug($"Данные для обновления данных по календарю событий watchlist'а не найдены");
                return;
            }
            Logger.Instance.Debug($"Данные для обновления данных по календарю событий watchlist'а найдены, обрабатываем");

            #region Описываем форматирование столбцов
            // One settings object is shared by every cell of the same kind. These nine objects
            // cover all 40 columns of every row.
            var scsDefault = new SheetColumnSettings();
            var scsDate = new SheetColumnSettings(EColumnFormattingType.Date, EColumnFormattingType.Center);
            var scsTime = new SheetColumnSettings(EColumnFormattingType.Time, EColumnFormattingType.Center);
            var scsBase = new SheetColumnSettings(default(EColumnFormattingType));
            var scsFixed2 = new SheetColumnSettings(EColumnFormattingType.Numeric) { FixedNumericLength = 2 };
            var scsFixed0 = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Numeric) { FixedNumericLength = 0 };
            var scsFixed2a = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Numeric) { FixedNumericLength = 2 };
            var scsAuto = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Center);
            var scsAutoDefault = new SheetColumnSettings(EColumnFormattingType.AutoSize);
            #endregion
            // Each array in this list is one output row of 40 value and settings pairs.
            var listAllColumnsValues = new List<Tuple<string, SheetColumnSettings>[]>();
            foreach (var item in listEmissionsEventSearchData)
            {
                #region Обработка специфичных для бумаги событий
                // The put/call column is filled from EmissionTapIssuesAmount only for event ids 5
                // or 10. For any other event it stays null and the cell is written empty.
                double? putCallPrice = item.EventId is 5 or 10 ? item.EmissionTapIssuesAmount : null;
                // The rate is scaled by 100, so 0.085 becomes 8.5. A null rate stays null because
                // of lifted arithmetic on double?.
                double? couponRate = item.FlowCuponRate * 100;
                double? flowReceivableAmount = null;
                // A total payment amount is computed only for event ids 1, 4 and 6. It stays null,
                // and the cell stays empty, when the nominal is missing or zero or when neither
                // volume is positive.
                if (item.EventId is 1 or 4 or 6)
                {
                    // The nominal must be above zero because it is used as the divisor for the
                    // bond count.
                    if (item.NominalPrice > 0)
                    {
                        // Event 1 takes the per-bond coupon sum. Events 4 and 6 take the per-bond
                        // redemption.
                        var flowAmount = item.EventId == 1 ? item.FlowCuponSum : item.FlowRedemtion;
                        // The outstanding volume is preferred. The placed volume is used only when
                        // the outstanding volume is missing or not positive.
                        if (item.OutstandingVolume > 0)
                        {
                            // For example, an outstanding volume of 1,000,000 and a nominal of
                            // 1,000 give 1,000 bonds. A coupon of 35 per bond then gives a total
                            // of 35,000.
                            var issueCount = item.OutstandingVolume / item.NominalPrice;
                            flowReceivableAmount = issueCount * flowAmount;
                        }
                        else if (item.PlacedVolumeNew > 0)
                        {
                            var issueCount = item.PlacedVolumeNew / item.NominalPrice;
                            flowReceivableAmount = issueCount * flowAmount;
                        }
                    }
                }
                #endregion

                // The order of this array must match ArraySheetTitlesKeys and ListColumnsWidth.
                // Numbers are turned into text with ToString, and a null value gives a null cell.
                listAllColumnsValues.Add(new[]
                {
                    new Tuple<string, SheetColumnSettings>(item.EventDate, scsDate),
                    new Tuple<string, SheetColumnSettings>(item.EventName, scsAuto),
                    new Tuple<string, SheetColumnSettings>(item.EmitentCountryName, scsBase),
                    new Tuple<string, SheetColumnSettings>(item.EmitentName, scsAutoDefault),
                    new Tuple<string, SheetColumnSettings>(item.Document, scsAutoDefault),
                    new Tuple<string, SheetColumnSettings>(item.ISINCode, scsBase),
                    new Tuple<string, SheetColumnSettings>(item.StateRegNumber, scsBase),
                    new Tuple<string, SheetColumnSettings>(item.KindName, scsBase),
                    new Tuple<string, SheetColumnSettings>(item.AnnouncedVolumeNew?.ToString(), scsFixed2a),
                    new Tuple<string, SheetColumnSettings>(item.PlacedVolumeNew?.ToString(), scsFixed2a),
                    new Tuple<string, SheetColumnSettings>(item.OutstandingVolume?.ToString(), scsFixed2a),
                    new Tuple<string, SheetColumnSettings>(putCallPrice?.ToString(), scsFixed2a),
                    new Tuple<string, SheetColumnSettings>(item.CurrencyName, scsBase),
                    new Tuple<string, SheetColumnSettings>(item.NominalPrice?.ToString(), scsFixed2a),
                    new Tuple<string, SheetColumnSettings>(item.OffertDateOpen, scsDate),
                    new Tuple<string, SheetColumnSettings>(item.OffertDateClose, scsDate),
                    new Tuple<string, SheetColumnSettings>(item.OffertNoticePeriod, scsFixed0),
                    new Tuple<string, SheetColumnSettings>(item.OffertPrice?.ToString(), scsFixed2a),
                    new Tuple<string, SheetColumnSettings>(couponRate?.ToString(), scsFixed2a),
                    new Tuple<string, SheetColumnSettings>(item.FlowCuponSum?.ToString(), scsFixed2a),
                    new Tuple<string, SheetColumnSettings>(flowReceivableAmount?.ToString(), scsFixed2a),
                    new Tuple<string, SheetColumnSettings>(item.FlowRecordDate, scsDate),
                    new Tuple<string, SheetColumnSettings>(item.FlowActualPaymentDate, scsDate),
                    new Tuple<string, SheetColumnSettings>(item.FlowRedemtion?.ToString(), scsFixed0),
                    new Tuple<string, SheetColumnSettings>(item.RepurchasedAmount?.ToString(), scsFixed2a),
                    new Tuple<string, SheetColumnSettings>(item.MaturityDate, scsDate),
                    new Tuple<string, SheetColumnSettings>(item.Bookrunners, scsAutoDefault),
                    new Tuple<string, SheetColumnSettings>(item.PriceOfPrimaryPlacing?.ToString(), scsFixed2a),
                    new Tuple<string, SheetColumnSettings>(item.IncomeOfPrimaryPlacing?.ToString(), scsFixed2a),
                    new Tuple<string, SheetColumnSettings>(item.BookOpeningTime, scsTime),
                    new Tuple<string, SheetColumnSettings>(item.BookClosingTime, scsTime),
                    new Tuple<string, SheetColumnSettings>(item.LowCouponGuidance?.ToString(), scsFixed2),
                    new Tuple<string, SheetColumnSettings>(item.HighCouponGuidance?.ToString(), scsFixed2),
                    new Tuple<string, SheetColumnSettings>(item.LowYieldGuidance?.ToString(), scsFixed2),
                    new Tuple<string, SheetColumnSettings>(item.HighYieldGuidance?.ToString(), scsFixed2),
                    new Tuple<string, SheetColumnSettings>(item.EmissionDefaultStatusName?.ToString(), scsDefault),
                    new Tuple<string, SheetColumnSettings>(item.EmissionDefaultReasonName?.ToString(), scsDefault),
                    new Tuple<string, SheetColumnSettings>(item.EmissionDefaultDate?.ToString(), scsDate),
                    new Tuple<string, SheetColumnSettings>(item.EmissionDefaultActualDate?.ToString(), scsDate),
                    new Tuple<string, SheetColumnSettings>(item.EmissionDefaultUnsettledAmount?.ToString(), scsFixed2)
                });
            }
            // Column settings are taken from the first row only. This works because every row uses
            // the same settings objects at the same positions, and the early return guarantees
            // that a first row exists.
            var listColumnSettings = listAllColumnsValues[0].Select(c => c.Item2).ToList();
            SetFieldSettings(listColumnSettings);
            // The whole list of rows is handed over in one call, together with the starting cell
            // A8.
            UseFieldsForRows(startColumn, startRow, listAllColumnsValues, useSettingForCell: false);
            
            Logger.Instance.Debug($"Поток закончил обновление данных по календарю событий watchlist'а");
        }
    }
}
