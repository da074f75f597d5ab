/*
 * Fills an Excel sheet with the bond issues found by a saved search. Process runs the shared
 * preparation step on the caller's thread, then moves the rest to a pool thread, so it returns
 * before any cell is written. The background work clears old rows from row 6 down, writes the
 * search name at column 1, row 3, and builds one 43-cell row per issue. Each cell value is paired
 * with its formatting settings, and base-class helpers write the rows starting at row 6. The 43
 * widths, the 43 title keys and the cells built per issue must stay in the same order, because
 * column N of each list describes the same field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZenteVex.REST.Data;
using ZenteVex.Localization;
using ZenteVex.Sheets.Includes;

namespace ZenteVex.Sheets
{
    /// <summary>
    /// Класс листа сохраненного запроса
    /// </summary>
    public sealed class SavedQuery : Main
    {
        #region Properties

        /// <summary>
        /// Список длин колонок
        /// </summary>
        protected override List<float> ListColumnsWidth =>
            new List<float> { 25, 15, 15, 15, 10, 10, 15, 15, 15, 15, 15, 15, 15, 25, 15, 25, 15, 15, 15, 15, 25, 15, 15, 15, 15, 15, 10, 15, 15, 15, 15, 15, 15, 15, 20, 20, 20, 20, 15, 15, 20, 10, 15};

        /// <summary>
        /// Список высоты ячеек
        /// </summary>
        protected override List<float> ListCellsHeight => new List<float> {30, 15, 15, 15, 30};

        /// <summary>
        /// Список ключей ячеек с заглавиями
        /// </summary>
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

        /// <summary>
        /// Индекс строки заголовков
        /// </summary>
        protected override int SheetTitleRowIndex => 5;

        #endregion

        /// <summary>
        /// Конструктор
        /// </summary>
        public SavedQuery()
        {
            // Registers the sheet under a fixed name when the object is created, so every instance
            // targets the same sheet name.
            AddSheet("GalnerelSavedQuery", true);
        }

        /// <summary>
        /// Обработчик сохраненного запроса
        /// </summary>
        /// <param name="listEmissionSearchData"></param>
        public void Process(List<EmissionSearch> listEmissionSearchData, string queryName)
        {
            // Runs synchronously before the task starts, so whatever it prepares is done before
            // the background work touches the sheet.
            ProcessBase();
            // Nothing awaits this task, so the caller gets control back while the sheet is still
            // being filled.
            Task.Run(() => ProcessTask(listEmissionSearchData, queryName));
        }

        private void ProcessTask(List<EmissionSearch> listEmissionSearchData, string queryName)
        {
            Logger.Instance.Debug("Запущен поток для обновления данных по сохраненным запросам");

            // Row 5 is the title row, so a used range taller than five rows means data rows are
            // left from an earlier run.
            if (ExcelSheet.UsedRange.Rows.Count > SheetTitleRowIndex)
            {
                // The address joins the last used column and the used row count. For example, 43
                // columns and 20 rows give the cell at column 43, row 20, and the clear runs from
                // A6 to it, leaving rows 1 to 5 untouched.
                var rangeName = GetExcelColumnName(ExcelSheet.UsedRange.Columns.Count) + ExcelSheet.UsedRange.Rows.Count;
                CleanRange("A6", rangeName);
            }

            // The header goes to row 3, above the title row at index 5.
            ProcessHeaders(queryName, 1, 3);
            // Data starts at row 6, directly under the title row and at the same cell where the
            // clear above begins.
            ProcessSavedQueryEmissions(listEmissionSearchData, 1, 6);

            // Runs even when the list is empty, because the early return in the row builder only
            // leaves that method.
            PrepareSheetAfterLoading();

            Logger.Instance.Debug("Поток закончил обновление данных по сохраненному запросу");
        }

        private void ProcessHeaders(string queryName, int startColumn, int startRow)
        {
            // All three keys are translated in one call, but only the first result is used below.
            var queryKeys = new[] { "saved_search_query", "kinds", "kinds_all_checked" };

            // Passes an array of keys and gets back values indexed in the same order as the keys.
            var localizedValues = LocalizationProvider.Translate(Name, ELanguage.None, queryKeys);

            var headerStyle = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);

            var columnExcel = GetExcelColumnName(startColumn);

            // Writes into a single cell, not a range. For startColumn 1 and startRow 3, that is
            // the cell at column 1, row 3.
            ExcelRange = ExcelSheet.Range[$"{columnExcel}{startRow}"];
            ExcelRange.Style = headerStyle;
            // The cell text is the translated prefix, a space, then the query name, for example
            // "<saved_search_query text> Eurobonds".
            ExcelRange.Value2 = $"{localizedValues[0]} {queryName}";
        }

        private void ProcessSavedQueryEmissions(List<EmissionSearch> listEmissionSearchData, int startColumn, int startRow)
        {
            // A null or empty list writes no rows. Because the old rows were already cleared, the
            // sheet is left with only the header and titles.
            if (listEmissionSearchData == null || listEmissionSearchData.Count < 1)
            {
                Logger.Instance.Debug("Данные для обновления данных по бумагам для сохраненного запроса не найдены");
                return;
            }

            Logger.Instance.Debug("Данные для обновления данных по бумагам для сохраненного запроса найдены, обрабатываем");

            // Each settings object is built once and shared by the same column in every row. The
            // first row's settings can therefore stand for all rows later.
            var columnSettingsDefault = new SheetColumnSettings();

            var columnSettingsAuto = new SheetColumnSettings(EColumnFormattingType.AutoSize);

            var columnSettingsCentered = new SheetColumnSettings(EColumnFormattingType.Center);

            var columnSettingsCenteredDate = new SheetColumnSettings(EColumnFormattingType.Center, EColumnFormattingType.Date);

            // Combines auto size, right alignment and numeric format fixed to two decimals. It is
            // used for coupon, volumes, yields and integral multiple.
            var columnSettingsCenteredNumericTwoDigits = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Right, EColumnFormattingType.Numeric)
            {
                FixedNumericLength = 2
            };

            // Same as the two-digit settings but with four decimals. It is used for nominal and
            // outstanding nominal values, primary placement price and indicative price.
            var columnSettingsCenteredNumericFourDigits = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Right, EColumnFormattingType.Numeric)
            {
                FixedNumericLength = 4
            };

            var columnSettingsCenteredWithWrap = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Center);

            // Left-aligned whole numbers. It is used for coupon frequency and rounded duration.
            var columnSettingsIntNumeric = new SheetColumnSettings(EColumnFormattingType.Left, EColumnFormattingType.IntNumeric);

            // One translated string is fetched once and reused for every issue that has a floating
            // rate.
            var defaultFloatingRates = LocalizationProvider.Translate(Name, "floating_rate_yes", ELanguage.None);

            var listDataWithSettings = new List<Tuple<string, SheetColumnSettings>[]>();
            foreach (var emission in listEmissionSearchData)
            {
                // FloatingRate is nullable, so both false and null give a null cell text and only
                // true shows the translated word.
                var floatingRateText = emission.FloatingRate == true ? defaultFloatingRates : null;
                // Converts the stored fraction to percent and keeps null as null. For example,
                // 0.0525 becomes 5.25 and shows as 5.25 under the two-digit format.
                double? yieldEffectPercents = emission.TradingsYieldEffect * 100;
                // Rounds to a whole number with Math.Round's default midpoint rule, which rounds
                // to even. So 12.5 gives 12, 13.5 gives 14, and 12.6 gives 13.
                int? tradingsDurationDays = emission.TradingsDuration != null ? (int)Math.Round((double)emission.TradingsDuration) : (int?)null;

                // The 43 cells follow the order of the title keys. The duration cell calls
                // ToString on a nullable int, so a missing value becomes an empty string, while
                // the ?.ToString() cells become null.
                listDataWithSettings.Add(new[]
                {
                    new Tuple<string, SheetColumnSettings>(emission.Document, columnSettingsAuto),
                    new Tuple<string, SheetColumnSettings>(emission.EmitentCountryName, columnSettingsCenteredWithWrap),
                    new Tuple<string, SheetColumnSettings>(emission.EmitentName, columnSettingsAuto),
                    new Tuple<string, SheetColumnSettings>(emission.EmitentTypeName, columnSettingsCenteredWithWrap),
                    new Tuple<string, SheetColumnSettings>(emission.EmitentBranchName, columnSettingsCenteredWithWrap),
                    new Tuple<string, SheetColumnSettings>(emission.CurrencyName, columnSettingsAuto),
                    new Tuple<string, SheetColumnSettings>(emission.StatusName, columnSettingsCenteredWithWrap),
                    new Tuple<string, SheetColumnSettings>(emission.KindName, columnSettingsCenteredWithWrap),
                    new Tuple<string, SheetColumnSettings>(emission.CurrCouponRate?.ToString(), columnSettingsCenteredNumericTwoDigits),
                    new Tuple<string, SheetColumnSettings>(emission.CuponPeriod?.ToString(), columnSettingsIntNumeric),
                    new Tuple<string, SheetColumnSettings>(emission.AnnouncedVolumeNew?.ToString(), columnSettingsCenteredNumericTwoDigits),
                    new Tuple<string, SheetColumnSettings>(emission.PlacedVolumeNew?.ToString(), columnSettingsCenteredNumericTwoDigits),
                    new Tuple<string, SheetColumnSettings>(emission.OutstandingVolume?.ToString(), columnSettingsCenteredNumericTwoDigits),
                    new Tuple<string, SheetColumnSettings>(emission.RemainingOutstandAmount?.ToString(), columnSettingsCenteredNumericTwoDigits),
                    new Tuple<string, SheetColumnSettings>(emission.USBVolume?.ToString(), columnSettingsCenteredNumericTwoDigits),
                    new Tuple<string, SheetColumnSettings>(emission.NominalPrice?.ToString(), columnSettingsCenteredNumericFourDigits),
                    new Tuple<string, SheetColumnSettings>(emission.IntegralMultiple?.ToString(), columnSettingsCenteredNumericTwoDigits),
                    new Tuple<string, SheetColumnSettings>(emission.OutstandingNominalPrice?.ToString(), columnSettingsCenteredNumericFourDigits),
                    new Tuple<string, SheetColumnSettings>(floatingRateText, columnSettingsCentered),
                    new Tuple<string, SheetColumnSettings>(emission.PriceOfPrimaryPlacing?.ToString(), columnSettingsCenteredNumericFourDigits),
                    new Tuple<string, SheetColumnSettings>(emission.IncomeOfPrimaryPlacing?.ToString(), columnSettingsCenteredNumericTwoDigits),
                    new Tuple<string, SheetColumnSettings>(emission.More, columnSettingsDefault),
                    new Tuple<string, SheetColumnSettings>(emission.ISINCode, columnSettingsCenteredWithWrap),
                    new Tuple<string, SheetColumnSettings>(emission.ISINCode144a, columnSettingsCenteredWithWrap),
                    new Tuple<string, SheetColumnSettings>(emission.StateRegNumber, columnSettingsCenteredWithWrap),
                    new Tuple<string, SheetColumnSettings>(emission.CUSIPRegs, columnSettingsCenteredWithWrap),
                    new Tuple<string, SheetColumnSettings>(emission.CUSIP144a, columnSettingsCenteredWithWrap),
                    new Tuple<string, SheetColumnSettings>(emission.EmissionWKNCode, columnSettingsCenteredWithWrap),
                    new Tuple<string, SheetColumnSettings>(emission.EmissionWKNCode144a, columnSettingsCenteredWithWrap),
                    new Tuple<string, SheetColumnSettings>(emission.DateOfStartPlacing, columnSettingsCenteredDate),
                    new Tuple<string, SheetColumnSettings>(emission.DateOfEndPlacing, columnSettingsCenteredDate),
                    new Tuple<string, SheetColumnSettings>(emission.MaturityDate, columnSettingsCenteredDate),
                    new Tuple<string, SheetColumnSettings>(emission.OffertDatePut, columnSettingsCenteredDate),
                    new Tuple<string, SheetColumnSettings>(emission.OffertDateCall, columnSettingsCenteredDate),
                    new Tuple<string, SheetColumnSettings>(emission.SettlementDate, columnSettingsCenteredDate),
                    new Tuple<string, SheetColumnSettings>(emission.DateOfStartCirculation, columnSettingsCenteredDate),
                    new Tuple<string, SheetColumnSettings>(emission.RegistrationDate, columnSettingsCenteredDate),
                    new Tuple<string, SheetColumnSettings>(emission.TradingGroundName, columnSettingsCenteredWithWrap),
                    new Tuple<string, SheetColumnSettings>(emission.TradingsMaxdate, columnSettingsCenteredDate),
                    new Tuple<string, SheetColumnSettings>(emission.TradingsIndicativePrice?.ToString(), columnSettingsCenteredNumericFourDigits),
                    new Tuple<string, SheetColumnSettings>(yieldEffectPercents?.ToString(), columnSettingsCenteredNumericTwoDigits),
                    new Tuple<string, SheetColumnSettings>(tradingsDurationDays.ToString(), columnSettingsIntNumeric),
                    new Tuple<string, SheetColumnSettings>(emission.TradingGroundFull?.ToString(), columnSettingsAuto),
                });
            }

            // The list holds at least one row here because of the guard above, so indexing row 0
            // is safe. Its settings are taken as the per-column settings for the whole sheet.
            var columnSettings = listDataWithSettings[0].Select(c => c.Item2).ToList();
            SetFieldSettings(columnSettings);

            // Writes all rows from column 1, row 6, one row per issue in the order the search
            // returned them.
            UseFieldsForRows(startColumn, startRow, listDataWithSettings, false);

            Logger.Instance.Debug("Поток закончил обновление данных по бумагам для сохраненного запроса");
        }
    }
}
