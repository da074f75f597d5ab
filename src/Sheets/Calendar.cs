/*
 * Builds the calendar worksheet from a ready list of event records. Process runs the base sheet
 * preparation on the caller's thread, then does the rest in a background task. That task clears
 * any earlier data below row 10, writes the filter description into column A from row 3, turns
 * each record into one row of value/format pairs, and hands the rows to the base class to be
 * written from row 11. Column widths, row heights, title keys and the title row index reach the
 * base class through overridden properties, and the fixed rows used here must stay in step with
 * them. Two values are derived per record: the coupon rate in percent and a per-bond coupon or
 * redemption scaled by the issue volume.
 */
using ZenteVex.Localization;
using ZenteVex.REST.Data;
using ZenteVex.Sheets.Includes;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZenteVex.Sheets
{
    /// <summary>
    /// Класс работы с шаблоном календаря размещений
    /// </summary>
    public sealed class Calendar : Main
    {
        #region --Конструктор--
        /// <summary>
        /// Every instance passes the same literal sheet name to the base AddSheet.
        /// </summary>
        public Calendar()
        {
            AddSheet("GalnerelCalendar", true);
        }
        #endregion

        #region --Приватные поля--
        /// <summary>
        /// Widths, one per column, in the same order as the title keys below. As an
        /// expression-bodied property it builds a new list on every read, so a caller that changes
        /// the list does not change later reads.
        /// </summary>
        protected override List<float> ListColumnsWidth => new List<float>
        {
            15,     //Дата
            15,     //Тип события
            20,     //Страна
            15,     //Эмитент
            15,     //Инструмент
            20,     //ISIN код
            15,     //Номер гос.регистрации
            15,     //Вид размещения
            15,     //Объявленный объём выпуска
            15,     //Объём выпуска
            15,     //Находится в обращении
            15,     //Объём размещения
            15,     //Бумаги в валюте
            20,     //Номинал
            15,     //Дата начала приема заявок от инвесторов
            15,     //Дата окончания приема заявок от инвесторов
            15,     //Период извещения об исполнении оферты
            15,     //Цена оферты(ОБЛ)/выкупа(БО)/пут-опциона(КО)
            15,     //Ставка купона
            15,     //Размер купона
            15,     //Выплата
            15,     //С участием в выплате
            15,     //Фактическая дата выплаты
            15,     //Сумма выплаты
            15,     //Выкуплено оферты
            15,     //Дата окончания размещения
            20,     //Букраннеры
            20,     //Цена первичного размещения
            20,     //Доход при первичном размещении
            20,     //Время открытия книги
            20,     //Время закрытия книги
            20,     //Нижняя граница объема маркетинга по купону
            20,     //Верхняя граница объема маркетинга по купону
            20,     //Нижняя граница объема маркетинга по доходности
            20,     //Верхняя граница объема маркетинга по доходности
            20,     //Статус дефолта / ДПНВ
            20,     //Тип дефолта / ДПНВ
            20,     //Дата дефолта / ДПНВ
            20,     //Фактическая дата дефолта / ДПНВ
            20,     //Объем неурегулированной задолженности / ДПНВ
        };

        /// <summary>
        /// Row heights handed to the base class. Only the first entry differs from the rest, and
        /// this list is also rebuilt on each read.
        /// </summary>
        protected override List<float> ListCellsHeight => new List<float>
        {
            30,     //Хэдэр
            15,     //Двойной хэдэр
            15,     //Тройной хэдэр
            15,     //4-ный хэдэр
            15,     //6-ный хэдэр
            15,     //Заголовки
            15,     //Имя инструмента
            15,     //Пустая строка
            15,     //Пустая строка
            40,     //Описание
        };

        /// <summary>
        /// Localization keys for the column titles, in the same order as the width list above. A
        /// column that is added or moved must change both lists at the same position.
        /// </summary>
        protected override string[] ArraySheetTitlesKeys => new[]
        {
            "date",
            "event_type",
            "country",
            "issuer",
            "issue",
            "isin",
            "state_registration_number",
            "issue_type",
            "announced_volume_new",
            "issue_amount",
            "outstanding_volume",
            "placement_amount",
            "currency",
            "nominal",
            "offert_date_open",
            "offert_date_close",
            "offert_notice_period",
            "put_call_price",
            "coupon_rate",
            "coupon_size",
            "payment",
            "flow_record_date",
            "flow_actual_payment_date",
            "redemption_nominal_value",
            "repurchased_amount",
            "maturity_date",
            "bookrunners",
            "price_of_primary_placing",
            "income_of_primary_placing",
            "book_opening_time",
            "book_closing_time",
            "low_coupon_guidance",
            "high_coupon_guidance",
            "low_yield_guidance",
            "high_yield_guidance",
            "emission_default_status_name",
            "emission_default_reason_name",
            "emission_default_date",
            "emission_default_actual_date",
            "emission_default_unsettled_amount",
        };

        /// <summary>
        /// ProcessTask relies on the same boundary: its row-count check reads this value and data
        /// starts at row 11. The two must change together.
        /// </summary>
        protected override int SheetTitleRowIndex => 10;
        #endregion

        #region --Методы--
        /// <summary>
        /// Метод подготавливает данные и запускает поток для заполнения полученными данными шаблон
        /// </summary>
        /// <param name="listEmissionsEventSearchData">Список событий</param>
        public void Process(List<EmissionEventSearch> listEmissionsEventSearchData, string dateStart, string dateEnd, string eventsName, string countriesName, string emitentName, string kindsName)
        {
            // Runs on the caller's thread before the task starts, so the base preparation is
            // finished before any cell is written.
            ProcessBase();

            // The task is not awaited. Process returns at once and the sheet fills later, so the
            // sheet holds no new data when this method returns.
            Task.Run(() =>
            {
                try
                {
                    ProcessTask(listEmissionsEventSearchData, dateStart, dateEnd, eventsName, countriesName, emitentName, kindsName);
                }
                catch (Exception ex)
                {
                    Logger.Instance.Debug($"Ошибка при обновлении данных по календарю событий: {ex}");
                    PrepareSheetAfterLoading();
                }
            });
        }

        /// <summary>
        /// Does the refresh in a fixed order: clear old rows, write headers, write event rows, then
        /// the base after-load step. That last step runs even when no events were found.
        /// </summary>
        private void ProcessTask(List<EmissionEventSearch> listEmissionsEventSearchData, string dateStart, string dateEnd, string eventsName, string countriesName, string emitentName, string kindsName)
        {
            Logger.Instance.Debug("Запущен поток для обновления данных по календарю событий");

            // More than 10 used rows means rows from 11 down may still hold an earlier result.
            // With 10 or fewer, nothing is cleared.
            if (ExcelSheet.UsedRange.Rows.Count > SheetTitleRowIndex)
            {
                // The bottom-right corner of the area to clear is the column name for the used
                // column count joined with the used row count. For example, 40 used columns and 25
                // used rows give column 40, row 25.
                string endColumn = $"{GetExcelColumnName(ExcelSheet.UsedRange.Columns.Count)}{ExcelSheet.UsedRange.Rows.Count}";
                CleanRange("A11", endColumn);
            }

            // Headers are rewritten on every run, so the filter texts of a previous run are
            // replaced.
            ProcessHeaders(dateStart, dateEnd, eventsName, countriesName, emitentName, kindsName);
            // Data starts at column 1, row 11, just under title row index 10.
            ProcessCalendarTask(listEmissionsEventSearchData, 1, 11);
            PrepareSheetAfterLoading();

            Logger.Instance.Debug("Поток закончил обновление данных по календарю событий");
        }

        /// <summary>
        /// Writes the filter summary down one column from startRow: issuer or country, issue kinds,
        /// event types, period, then the sheet caption after one skipped row. With the defaults
        /// these go to A3, A4, A5, A6 and A8, and A7 is not touched.
        /// </summary>
        private void ProcessHeaders(string dateStart, string dateEnd, string eventsName, string countriesName, string emitentName, string kindsName, int startColumn = 1, int startRow = 3)
        {
            // The returned texts are read by position, so temp[0] to temp[6] follow the order of
            // these keys. Reordering the keys changes which label lands in which header.
            var temp = LocalizationProvider.Translate(Name, ELanguage.Russian, "issuer", "countries", "kinds", "kinds_all_checked", "events", "period", "bond_calendar");
            var headerStyle = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
            string column = GetExcelColumnName(startColumn);
            // ExcelRange is a base-class member reused here as a cursor. Each header cell is
            // selected, filled and styled before the next one is taken.
            ExcelRange = ExcelSheet.Range[$"{column}{startRow}"];
            // An issuer name takes priority, and the country list is then ignored. The issuer test
            // rejects whitespace-only text, but the country test only rejects empty text, so a
            // country string of spaces still produces a label. If neither is set, the cell is
            // emptied so an old value does not remain.
            if (!string.IsNullOrWhiteSpace(emitentName))
                ExcelRange.Value2 = $"{temp[0]}: {emitentName}";
            else if (!string.IsNullOrEmpty(countriesName))
                ExcelRange.Value2 = $"{temp[1]} {countriesName}";
            else
                ExcelRange.Value2 = null;
            ExcelRange.Style = headerStyle;

            ExcelRange = ExcelSheet.Range[$"{column}{startRow + 1}"];
            // With no chosen kinds, the text of the fourth key is shown instead of a label
            // followed by an empty list.
            if (!string.IsNullOrWhiteSpace(kindsName))
                ExcelRange.Value2 = $"{temp[2]} {kindsName}";
            else
                ExcelRange.Value2 = $"{temp[3]}";
            ExcelRange.Style = headerStyle;

            ExcelRange = ExcelSheet.Range[$"{column}{startRow + 2}"];
            // The event line and the period line are always written, so empty input strings leave
            // just the label.
            ExcelRange.Value2 = $"{temp[4]} {eventsName}";
            ExcelRange.Style = headerStyle;

            ExcelRange = ExcelSheet.Range[$"{column}{startRow + 3}"];
            // The period shows start and end joined by a dash, exactly as the caller formatted
            // them.
            ExcelRange.Value2 = $"{temp[5]} {dateStart} - {dateEnd}";
            ExcelRange.Style = headerStyle;

            ExcelRange = ExcelSheet.Range[$"{column}{startRow + 5}"];
            // The caption is the text of the last key alone, with no filter value.
            ExcelRange.Value2 = temp[6];
            ExcelRange.Style = headerStyle;
        }

        /// <summary>
        /// Converts each event into an array of text values, each paired with the column format it
        /// should get, and passes the list to the base class. Numbers become text here through
        /// ToString, which uses the current culture, and their display is left to the settings
        /// objects.
        /// </summary>
        private void ProcessCalendarTask(List<EmissionEventSearch> listEmissionsEventSearchData, int startColumn, int startRow)
        {
            // A null or empty list writes no rows. This early return is also what makes the read
            // of the first row further down possible.
            if (listEmissionsEventSearchData == null || listEmissionsEventSearchData.Count == 0)
            {
                Logger.Instance.Debug("Данные календаря событий не найдены");
                return;
            }

            Logger.Instance.Debug($"Данные календаря событий найдены, обрабатываем");

            // Shared format objects: every row points at these same instances column by column.
            // Among the numeric ones, amounts and rates get two decimals and the redemption sum
            // column gets none.
            var stringColumnHead = new SheetColumnSettings();
            var dateColumnHead = new SheetColumnSettings(EColumnFormattingType.Date, EColumnFormattingType.Center);
            var timeColumnHead = new SheetColumnSettings(EColumnFormattingType.Time, EColumnFormattingType.Center);
            var stringColumnHeadAll = new SheetColumnSettings(default(EColumnFormattingType));
            var rateColumnHead = new SheetColumnSettings(EColumnFormattingType.Numeric) { FixedNumericLength = 2 };
            var disabledWithCurrencyColumnHead = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Numeric) { FixedNumericLength = 0 };
            var currencyColumnHead = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Numeric) { FixedNumericLength = 2 };
            var stringColumnHeadCenter = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Center);
            var stringColumnHeadLongAll = new SheetColumnSettings(EColumnFormattingType.AutoSize);

            var returnedGeneralData = new List<Tuple<string, SheetColumnSettings>[]>();
            // Handles one event per pass. Just below, the placement amount is filled only for
            // event ids 5 and 10 and left empty for all others.
            foreach (var item in listEmissionsEventSearchData)
            {
                //В этой колонке нужна сумма в валюте
                Double? issuesAmount = item.EventId == 5 || item.EventId == 10 ? item.EmissionTapIssuesAmount : null;

                // The stored rate is multiplied by 100 for display, e.g. 0.085 becomes 8.5. A
                // missing rate stays empty.
                Double? percent = item.FlowCuponRate == null ? null : item.FlowCuponRate * 100;
                Double? coupon = null;
                // The scaled amount is computed only for event ids 1, 4 and 6, and only with a
                // positive nominal, which also rules out division by zero below.
                if (item.EventId == 1 || item.EventId == 4 || item.EventId == 6)
                {
                    if (item.NominalPrice != null && item.NominalPrice > 0)
                    {
                        // Event id 1 scales the per-bond coupon sum, and ids 4 and 6 scale the
                        // per-bond redemption.
                        Double? tempValue = item.EventId == 1 ? item.FlowCuponSum : item.FlowRedemtion;

                        // Outstanding volume is preferred. Placed volume is used only when
                        // outstanding is missing or not positive, and with neither the amount
                        // stays empty.
                        if (item.OutstandingVolume != null && item.OutstandingVolume > 0)
                        {
                            // Both values were checked non-null just above, so the cast to double
                            // does not throw. Example: outstanding 1,000,000,000 over nominal
                            // 1,000 gives a ratio of 1,000,000, and a coupon of 40 then gives
                            // 40,000,000.
                            double ratio = (double)(item.OutstandingVolume / item.NominalPrice);
                            // If the per-bond value is null, the lifted multiplication yields null
                            // and the column stays empty.
                            coupon = ratio * tempValue;
                        }
                        else if (item.PlacedVolumeNew != null && item.PlacedVolumeNew > 0)
                        {
                            // Same scaling with placed volume. For example, placed 500,000 over
                            // nominal 1,000 gives 500, and a redemption of 1,000 then gives
                            // 500,000.
                            double ratio = (double)(item.PlacedVolumeNew / item.NominalPrice);
                            coupon = ratio * tempValue;
                        }
                    }
                }

                // One array per event; the order of the pairs is the column order of the row.
                returnedGeneralData.Add(new Tuple<string, SheetColumnSettings>[]
                {
                    new Tuple<string, SheetColumnSettings>(item.EventDate, dateColumnHead),                      //Дата
                    new Tuple<string, SheetColumnSettings>(item.EventName, stringColumnHeadCenter),              //Тип события
                    new Tuple<string, SheetColumnSettings>(item.EmitentCountryName, stringColumnHeadAll),        //Страна
                    new Tuple<string, SheetColumnSettings>(item.EmitentName, stringColumnHeadLongAll),           //Эмитент
                    new Tuple<string, SheetColumnSettings>(item.Document, stringColumnHeadLongAll),              //Инструмент
                    new Tuple<string, SheetColumnSettings>(item.ISINCode, stringColumnHeadAll),                  //ISIN код
                    new Tuple<string, SheetColumnSettings>(item.StateRegNumber, stringColumnHeadAll),            //Номер гос.регистрации
                    new Tuple<string, SheetColumnSettings>(item.KindName, stringColumnHeadAll),                  //Вид размещения
                    new Tuple<string, SheetColumnSettings>(item.AnnouncedVolumeNew?.ToString(), currencyColumnHead), //Объявленный объём выпуска
                    new Tuple<string, SheetColumnSettings>(item.PlacedVolumeNew?.ToString(), currencyColumnHead),    //Объём выпуска
                    new Tuple<string, SheetColumnSettings>(item.OutstandingVolume?.ToString(), currencyColumnHead),  //Находится в обращении
                    new Tuple<string, SheetColumnSettings>(issuesAmount?.ToString(), currencyColumnHead),            //Объём размещения
                    new Tuple<string, SheetColumnSettings>(item.CurrencyName, stringColumnHeadAll),                  //Бумаги в валюте
                    new Tuple<string, SheetColumnSettings>(item.NominalPrice?.ToString(), currencyColumnHead),   //Номинал
                    new Tuple<string, SheetColumnSettings>(item.OffertDateOpen, dateColumnHead),                 //Дата начала приема заявок от инвесторов
                    new Tuple<string, SheetColumnSettings>(item.OffertDateClose, dateColumnHead),                //Дата окончания приема заявок от инвесторов
                    new Tuple<string, SheetColumnSettings>(item.OffertNoticePeriod, disabledWithCurrencyColumnHead),             //Период извещения об исполнении оферты
                    new Tuple<string, SheetColumnSettings>(item.OffertPrice?.ToString(), currencyColumnHead),    //Цена оферты(ОБЛ)/выкупа(БО)/пут-опциона(КО)
                    new Tuple<string, SheetColumnSettings>(percent?.ToString(), currencyColumnHead),             //Ставка купона
                    new Tuple<string, SheetColumnSettings>(item.FlowCuponSum?.ToString(), currencyColumnHead),   //Размер купона с датой расчёта
                    new Tuple<string, SheetColumnSettings>(coupon?.ToString(), currencyColumnHead),              //Размер купона
                    new Tuple<string, SheetColumnSettings>(item.FlowRecordDate, dateColumnHead),                 //С участием в выплате
                    new Tuple<string, SheetColumnSettings>(item.FlowActualPaymentDate, dateColumnHead),          //Фактическая дата выплаты
                    new Tuple<string, SheetColumnSettings>(item.FlowRedemtion?.ToString(), disabledWithCurrencyColumnHead), //Сумма выплаты
                    new Tuple<string, SheetColumnSettings>(item.RepurchasedAmount?.ToString(), currencyColumnHead), //Выкуплено оферты
                    new Tuple<string, SheetColumnSettings>(item.MaturityDate, dateColumnHead),                   //Дата окончания размещения
                    new Tuple<string, SheetColumnSettings>(item.Bookrunners, stringColumnHeadLongAll),           //Букраннеры
                    new Tuple<string, SheetColumnSettings>(item.PriceOfPrimaryPlacing?.ToString(), currencyColumnHead),    //Цена первичного размещения
                    new Tuple<string, SheetColumnSettings>(item.IncomeOfPrimaryPlacing?.ToString(), currencyColumnHead),   //Доход при первичном размещении
                    new Tuple<string, SheetColumnSettings>(item.BookOpeningTime, timeColumnHead),                //Время открытия книги
                    new Tuple<string, SheetColumnSettings>(item.BookClosingTime, timeColumnHead),                //Время закрытия книги
                    new Tuple<string, SheetColumnSettings>(item.LowCouponGuidance?.ToString(), rateColumnHead),          //Нижняя граница объема маркетинга по купону
                    new Tuple<string, SheetColumnSettings>(item.HighCouponGuidance?.ToString(), rateColumnHead),         //Верхняя граница объема маркетинга по купону
                    new Tuple<string, SheetColumnSettings>(item.LowYieldGuidance?.ToString(), rateColumnHead),           //Нижняя граница объема маркетинга по доходности
                    new Tuple<string, SheetColumnSettings>(item.HighYieldGuidance?.ToString(), rateColumnHead),          //Верхняя граница объема маркетинга по доходности
                    new Tuple<string, SheetColumnSettings>(item.EmissionDefaultStatusName?.ToString(), stringColumnHead),   //Статус дефолта / ДПНВ
                    new Tuple<string, SheetColumnSettings>(item.EmissionDefaultReasonName?.ToString(), stringColumnHead),   //Тип дефолта / ДПНВ
                    new Tuple<string, SheetColumnSettings>(item.EmissionDefaultDate?.ToString(), dateColumnHead),         //Дата дефолта / ДПНВ
                    new Tuple<string, SheetColumnSettings>(item.EmissionDefaultActualDate?.ToString(), dateColumnHead),   //Фактическая дата дефолта / ДПНВ
                    new Tuple<string, SheetColumnSettings>(item.EmissionDefaultUnsettledAmount?.ToString(), rateColumnHead)      //Объем неурегулированной задолженности / ДПНВ
                });
            }

            // The format list is taken from the first row only. This works because every row is
            // built from the same settings objects in the same order, and the empty check above
            // guarantees a first row exists.
            var fieldSettings = returnedGeneralData[0].Select(c => c.Item2).ToList();

            SetFieldSettings(fieldSettings);
            UseFieldsForRows(startColumn, startRow, returnedGeneralData, false);
            // This log text is the same as the one at the end of ProcessTask, so a run with data
            // writes two equal entries.
            Logger.Instance.Debug("Поток закончил обновление данных по календарю событий");
        }
        #endregion
    }
}
