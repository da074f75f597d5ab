/*
 * Fills the calculator sheet for one bond issue. The constructor creates the sheet and groups rows
 * 7 to 11. Process runs the base preparation and then writes the cells on a background task. That
 * task clears everything below the two header rows, writes the issue block from row 3 and the
 * calculation block from row 13, and finishes with PrepareSheetAfterLoading. Each block writes
 * localized captions into columns A and D and the matching values into B and E, paired index by
 * index; calculation rows whose value is null or empty are left out. All steps share the inherited
 * ExcelSheet and ExcelRange.
 */
using ZenteVex.Localization;
using ZenteVex.REST.Data;
using ZenteVex.Sheets.Includes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZenteVex.Sheets
{
    /// <summary>
    /// Класс для заполнения листа калькулятора
    /// </summary>
    public sealed class Calc : Main
    {
        /// <summary>
        /// Creates the sheet through the base class and sets up its row outline once; the cell
        /// content is written later by Process.
        /// </summary>
        public Calc()
        {
            AddSheet("GalnerelCalculator", true);

            // Rows 7 to 11 become one outline group. It covers the issue-parameter values written
            // in rows 8 to 10 and leaves the "issue_parameters" caption in row 6 outside, so the
            // list collapses under its caption.
            ExcelSheet.Range["A7", "A11"].Rows.Group();
        }

        /// <summary>
        /// Returns as soon as the background task is queued, so the sheet is still being filled
        /// when the caller continues. Exceptions raised inside ProcessTask stay in the discarded
        /// task and do not reach this caller.
        /// </summary>
        public void Process(EmissionData emissionData, List<BondByCalc> listBondByCalcData)
        {
            // Runs on the calling thread before the task is started, so it completes before
            // ProcessTask reads or clears the sheet.
            ProcessBase();

            Task.Run(() => ProcessTask(emissionData, listBondByCalcData));
        }

        /// <summary>
        /// One width per column from A: label column A, value column B, a 2-wide spacer C between
        /// the two halves, label column D, value column E, then F and G.
        /// </summary>
        protected override List<float> ListColumnsWidth => new List<float>
            {
                35, 10, 2,
                35, 10, 10, 10
            };

        /// <summary>
        /// Keys 2 and 5 are columns B and E, the value columns of both blocks, which are also the
        /// columns auto-fitted after each block is written.
        /// </summary>
        protected override Dictionary<int, float> DicColumnsMinWidth => new Dictionary<int, float>
        {
            { 2, 10 },
            { 5, 10 }
        };

        protected override List<float> ListCellsHeight => new List<float> 
        { 
            42,           
        };

        /// <summary>
        /// B1 and D1 lie in the top two rows, which the clearing in ProcessTask never touches
        /// because it starts at A3.
        /// </summary>
        protected override Microsoft.Office.Interop.Excel.Range HeaderContactBlock => ExcelSheet.Range["B1"];
        protected override Microsoft.Office.Interop.Excel.Range HeaderMailBlock => ExcelSheet.Range["D1"];

        /// <summary>
        /// Rebuilds everything below row 2 on a thread-pool thread: clear, issue block at row 3,
        /// calculation block at row 13, then final sheet preparation. The issue block ends at row
        /// 10, so the results header at row 13 follows a two-row gap.
        /// </summary>
        private void ProcessTask(EmissionData emissionData, List<BondByCalc> listBondByCalcData)
        {
            Logger.Instance.Debug("Запущен поток для обновления данных по калькулятору", string.Empty);

            #region очистка ранее отрисованных строк
            // Only a sheet with more than the two header rows is cleared. The end cell is built
            // from the used range's column and row counts, e.g. 7 columns and 40 rows give "G40",
            // so A3:G40 is cleaned.
            if (ExcelSheet.UsedRange.Rows.Count > 2)
            {
                string endColumnLetter = GetExcelColumnName(ExcelSheet.UsedRange.Columns.Count);
                string cellRange = $"{endColumnLetter}{ExcelSheet.UsedRange.Rows.Count}";

                CleanRange("A3", cellRange);
            }
            #endregion

            // The put/call date of the first calculator record is shown in the issue block beside
            // the "offert_date" caption; with no records that cell gets null.
            string putCallDate = listBondByCalcData != null 
                && listBondByCalcData.Count > 0  ? listBondByCalcData[0].PutCallDate : null;

            ProcessEmissionData(emissionData, putCallDate, startColumn: 1, startRow: 3);
            // Called even when the list is null or empty; ProcessBondByCalc then returns without
            // writing, leaving the cleared rows from 13 down empty.
            ProcessBondByCalc(listBondByCalcData, startColumn: 1, startRow: 13);

            PrepareSheetAfterLoading();

            Logger.Instance.Debug("Поток закончил обновление данных по калькулятору", string.Empty);
        }

        /// <summary>
        /// Writes captions first through FillTranslationsForEmissionBlock, then the issue name
        /// beside the first caption, then two columns of three values from startRow + 5. With
        /// startRow 3 and startColumn 1 the name goes to B3:E3 and the values to B8:B10 and E8:E10.
        /// </summary>
        private void ProcessEmissionData(EmissionData emissionData, string putCallDate, int startColumn, int startRow)
        {
            Logger.Instance.Debug("Заполняем данные по эмиссии на листе калькулятора", string.Empty);

            FillTranslationsForEmissionBlock(startColumn, startRow);

            #region Наименование выпуска
            // The caption sits in startColumn, so the merged name runs from the first value
            // column, across the spacer and right caption column, to the second value column.
            string documentCellBegin = GetExcelColumnName(startColumn + 1);
            string documentCellEnd = GetExcelColumnName(startColumn + 4);

            ExcelRange = ExcelSheet.Range[$"{documentCellBegin}{startRow}", $"{documentCellEnd}{startRow}"];
            ExcelRange.Merge();
            ExcelRange.Value2 = emissionData.Document;
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
            #endregion

            SheetColumnSettings colSettingsLeft = new SheetColumnSettings(EColumnFormattingType.Right);
            SheetColumnSettings colSettingsDate = new SheetColumnSettings(EColumnFormattingType.Right, EColumnFormattingType.Date);
            SheetColumnSettings colSettingsNumeric = new SheetColumnSettings(EColumnFormattingType.Right, EColumnFormattingType.IntNumeric);
            // Two fixed decimals, used here only for the nominal price.
            SheetColumnSettings colSettingsDoubleDigit = new SheetColumnSettings(EColumnFormattingType.Right, EColumnFormattingType.Numeric)
            {
                FixedNumericLength = 2
            };

            // Order must match the captions written from startRow + 5: nominal price, settlement
            // date, maturity date; moving an entry puts a value beside the wrong caption. A null
            // NominalPrice gives a null string for its cell.
            Tuple<string, SheetColumnSettings>[] leftColumnFields = new Tuple<string, SheetColumnSettings>[]
            {
                new Tuple<string, SheetColumnSettings>(emissionData.NominalPrice?.ToString(), colSettingsDoubleDigit),
                new Tuple<string, SheetColumnSettings>(emissionData.SettlementDate, colSettingsDate),
                new Tuple<string, SheetColumnSettings>(emissionData.MaturityDate, colSettingsDate)
            };

            // Paired in order with the captions for coupon basis, coupon period and "offert_date";
            // the last value is the putCallDate taken from the first calculator record.
            Tuple<string, SheetColumnSettings>[] rightColumnFields = new Tuple<string, SheetColumnSettings>[]
            {
                new Tuple<string, SheetColumnSettings>(emissionData.EmissionCuponBasisTitle, colSettingsLeft),
                new Tuple<string, SheetColumnSettings>(emissionData.CuponPeriod?.ToString(), colSettingsNumeric),
                new Tuple<string, SheetColumnSettings>(putCallDate, colSettingsDate)
            };

            #region Заполнение левой колонки
            // PaginationInitStyleForRow is called before every UseFieldsForColumn in this class,
            // so each column is written after the same preparatory call rather than following on
            // from the previous column.
            PaginationInitStyleForRow();
            UseFieldsForColumn(startColumn + 1, startRow + 5, leftColumnFields);
            #endregion

            #region Заполнение правой колонки
            PaginationInitStyleForRow();
            UseFieldsForColumn(startColumn + 4, startRow + 5, rightColumnFields);
            #endregion

            // The value columns B and E are fitted to their content once both are written.
            ExcelSheet.Columns[(startColumn + 1)].AutoFit();
            ExcelSheet.Columns[(startColumn + 4)].AutoFit();
        }

        /// <summary>
        /// Writes the fixed captions of the issue block in Russian: the "issue" caption at
        /// startRow, "issue_parameters" three rows below, and six field captions from startRow + 5.
        /// The translations array is read by index in the order the keys are passed: 0 and 1 are
        /// the two captions, 2 to 4 the left column, 5 to 7 the right column.
        /// </summary>
        private void FillTranslationsForEmissionBlock(int startColumn, int startRow)
        {
            string[] translations = LocalizationProvider.Translate(
                            Name
                            , ELanguage.Russian
                            , "issue"
                            , "issue_parameters"
                            , "nominal_price"
                            , "settlement_date"
                            , "maturity_date"
                            , "emission_coupon_basis"
                            , "coupon_period"
                            , "offert_date"
                            );

            string columnWithFields = GetExcelColumnName(startColumn);
            Microsoft.Office.Interop.Excel.Style cellStyleHeader = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);

            ExcelRange = ExcelSheet.Range[$"{columnWithFields}{startRow}"];
            ExcelRange.Value2 = translations[0];
            ExcelRange.Style = cellStyleHeader;

            // Uses the same header style as the "issue" caption. Setting the font size to 9 after
            // the style changes this cell only.
            ExcelRange = ExcelSheet.Range[$"{columnWithFields}{startRow + 3}"];
            ExcelRange.Value2 = translations[1];
            ExcelRange.Style = cellStyleHeader;
            ExcelRange.Font.Size = 9;

            SheetColumnSettings colSettings = new SheetColumnSettings(EColumnFormattingType.Left);

            Tuple<string, SheetColumnSettings>[] leftColumnFields = new Tuple<string, SheetColumnSettings>[]
            {
                new Tuple<string, SheetColumnSettings>(translations[2], colSettings),
                new Tuple<string, SheetColumnSettings>(translations[3], colSettings),
                new Tuple<string, SheetColumnSettings>(translations[4], colSettings)
            };

            Tuple<string, SheetColumnSettings>[] rightColumnFields = new Tuple<string, SheetColumnSettings>[]
            {
                new Tuple<string, SheetColumnSettings>(translations[5], colSettings),
                new Tuple<string, SheetColumnSettings>(translations[6], colSettings),
                new Tuple<string, SheetColumnSettings>(translations[7], colSettings)
            };

            #region Заполнение левой колонки
            PaginationInitStyleForRow();
            // The caption rows start at startRow + 5, the same row as the values in
            // ProcessEmissionData, so each caption lines up with its value; the right captions go
            // to startColumn + 3.
            UseFieldsForColumn(startColumn, startRow + 5, leftColumnFields);
            #endregion

            #region Заполнение правой колонки
            PaginationInitStyleForRow();
            UseFieldsForColumn(startColumn + 3, startRow + 5, rightColumnFields);
            #endregion

            // Caption columns A and D are fitted after the captions are written; the value columns
            // are fitted separately in ProcessEmissionData.
            ExcelSheet.Columns[(startColumn)].AutoFit();
            ExcelSheet.Columns[(startColumn + 3)].AutoFit();
        }

        /// <summary>
        /// Writes the calculation block for the first record only: a merged results header at
        /// startRow, then captions and values from startRow + 1 in columns A/B and D/E. Each row is
        /// a dictionary entry keyed by its translation key and holding the display string and its
        /// format settings, so one structure drives both captions and values.
        /// </summary>
        private void ProcessBondByCalc(List<BondByCalc> listBondByCalcData, int startColumn, int startRow)
        {
            // With no records nothing is written at all, not even the "calculation_results"
            // header.
            if(listBondByCalcData == null || listBondByCalcData.Count == 0)
            {
                Logger.Instance.Debug("Данные калькулятора не найдены", string.Empty);

                return;
            }
            else
            {
                Logger.Instance.Debug("Данные калькулятора найдены, обрабатываем", string.Empty);
            }

            BondByCalc bondByCalc = listBondByCalcData[0];

            SheetColumnSettings colSettingsLeft = new SheetColumnSettings(EColumnFormattingType.Right);
            SheetColumnSettings colSettingsDate = new SheetColumnSettings(EColumnFormattingType.Right, EColumnFormattingType.Date);
            SheetColumnSettings colSettingsOneDigit = new SheetColumnSettings(EColumnFormattingType.Right, EColumnFormattingType.Numeric)
            {
                FixedNumericLength = 1
            };
            SheetColumnSettings colSettingsDoubleDigit = new SheetColumnSettings(EColumnFormattingType.Right, EColumnFormattingType.Numeric)
            {
                FixedNumericLength = 2
            };
            SheetColumnSettings colSettingsNumeric4Digit = new SheetColumnSettings(EColumnFormattingType.Right, EColumnFormattingType.Numeric)
            {
                FixedNumericLength = 4
            };
            SheetColumnSettings colSettingsNumericMin2Digit = new SheetColumnSettings(EColumnFormattingType.Right, EColumnFormattingType.Numeric)
            {
                MinimumNumericLength = 2
            };
            SheetColumnSettings colSettingsNumeric = new SheetColumnSettings(EColumnFormattingType.Right, EColumnFormattingType.IntNumeric);

            #region формат отображений и разделение по ключам

            // Only the caption key depends on the put/call type; the value stays YTOeff. A null
            // type or type 1 shows "yto_eff", any other type, e.g. 2, shows "ytc". Both keys
            // differ from every other key here, which matters because a duplicate key in the
            // initializer would throw.
            string ytm_type = bondByCalc.PutCallTypeId == null 
                || bondByCalc.PutCallTypeId == 1
                ? "yto_eff"
                : "ytc";

            // Same rule for the nominal yield: "yto_nom" for a null type or type 1, otherwise
            // "nyc", with the value always YTOnom.
            string cy_nom_type = bondByCalc.PutCallTypeId == null
                || bondByCalc.PutCallTypeId == 1
                ? "yto_nom"
                : "nyc";

            // Yields are multiplied by 100 for display, so a stored 0.0875 is shown as 8.75 under
            // the two-decimal format. A null stays null, and the filter below later drops that
            // row.
            double? YTMeff_multiple = (bondByCalc.YTMeff != null) ? (bondByCalc.YTMeff * 100) : null;
            double? YTOeff_multiple = (bondByCalc.YTOeff != null) ? (bondByCalc.YTOeff * 100) : null;
            double? YTMnom_multiple = (bondByCalc.YTMnom != null) ? (bondByCalc.YTMnom * 100) : null;
            double? YTOnom_multiple = (bondByCalc.YTOnom != null) ? (bondByCalc.YTOnom * 100) : null;

            double? CY_multiple = (bondByCalc.CY != null) ? (bondByCalc.CY * 100) : null;
            double? ACY_multiple = (bondByCalc.ACY != null) ? (bondByCalc.ACY * 100) : null;

            // The int cast drops any fraction toward zero, e.g. 1234.7 days becomes 1234, and the
            // integer format then shows it without decimals.
            int? DurationToMaturityDays_int = (bondByCalc.DurationToMaturityDays != null) ? (int)bondByCalc.DurationToMaturityDays : (int?)null;
            int? DurationToPutCallDays_int = (bondByCalc.DurationToPutCallDays != null) ? (int)bondByCalc.DurationToPutCallDays : (int?)null;

            // Left column: the date, the yields in percent, then clean and dirty prices. Entries
            // are listed in the order their rows appear on the sheet.
            Dictionary<string, Tuple<string, SheetColumnSettings>> dicFieldsLeft = new Dictionary<string, Tuple<string, SheetColumnSettings>>()
            {
                { "date", new Tuple<string, SheetColumnSettings>(bondByCalc.Date, colSettingsDate) },

                { "ytm_eff", new Tuple<string, SheetColumnSettings>(YTMeff_multiple?.ToString(), colSettingsDoubleDigit) },
                { ytm_type, new Tuple<string, SheetColumnSettings>(YTOeff_multiple?.ToString(), colSettingsDoubleDigit) },
                { "ytm_nom", new Tuple<string, SheetColumnSettings>(YTMnom_multiple?.ToString(), colSettingsDoubleDigit) },
                { cy_nom_type, new Tuple<string, SheetColumnSettings>(YTOnom_multiple?.ToString(), colSettingsDoubleDigit) },
                { "cy", new Tuple<string, SheetColumnSettings>(CY_multiple?.ToString(), colSettingsDoubleDigit) },
                { "acy", new Tuple<string, SheetColumnSettings>(ACY_multiple?.ToString(), colSettingsDoubleDigit) },                

                { "clean_price_percent", new Tuple<string, SheetColumnSettings>(bondByCalc.CleanPricePercent?.ToString(), colSettingsNumeric4Digit) },
                { "dirty_price_percent", new Tuple<string, SheetColumnSettings>(bondByCalc.DirtyPricePercent?.ToString(), colSettingsNumeric4Digit) },
                { "clean_price_currency", new Tuple<string, SheetColumnSettings>(bondByCalc.CleanPriceCurrency?.ToString(), colSettingsDoubleDigit) },
                { "dirty_price_currency", new Tuple<string, SheetColumnSettings>(bondByCalc.DirtyPriceCurrency?.ToString(), colSettingsDoubleDigit) }
            };

            // Right column: nominal, accrued interest and current-coupon figures, put/call date,
            // then terms, durations, PVBP, convexity and spreads. The keys are passed to
            // LocalizationProvider as translation keys, so renaming one changes which caption is
            // looked up.
            Dictionary<string, Tuple<string, SheetColumnSettings>> dicFieldsRight = new Dictionary<string, Tuple<string, SheetColumnSettings>>()
            {
                { "outstanding_nominal", new Tuple<string, SheetColumnSettings>(bondByCalc.OutstandingNominal?.ToString(), colSettingsNumericMin2Digit) },
                { "aci", new Tuple<string, SheetColumnSettings>(bondByCalc.ACI?.ToString(), colSettingsNumericMin2Digit) },
                { "current_coupon_sum", new Tuple<string, SheetColumnSettings>(bondByCalc.CurrentCouponSum?.ToString(), colSettingsNumericMin2Digit) },
                { "current_coupon_day_count", new Tuple<string, SheetColumnSettings>(bondByCalc.CurrentCouponDayCount?.ToString(), colSettingsNumeric) },
                { "current_coupon_days_from_start", new Tuple<string, SheetColumnSettings>(bondByCalc.CurrentCouponDaysFromStart?.ToString(), colSettingsNumeric) },
                { "current_coupon_days_to_end", new Tuple<string, SheetColumnSettings>(bondByCalc.CurrentCouponDaysToEnd?.ToString(), colSettingsNumeric) },
                { "put_call_date", new Tuple<string, SheetColumnSettings>(bondByCalc.PutCallDate?.ToString(), colSettingsDate) },

                { "years_to_maturity", new Tuple<string, SheetColumnSettings>(bondByCalc.YearsToMaturity?.ToString(), colSettingsNumericMin2Digit) },
                { "years_to_put_call", new Tuple<string, SheetColumnSettings>(bondByCalc.YearsToPutCall?.ToString(), colSettingsNumericMin2Digit) },
                { "duration_to_maturity_days", new Tuple<string, SheetColumnSettings>(DurationToMaturityDays_int?.ToString(), colSettingsNumeric) },
                { "duration_to_put_call_days", new Tuple<string, SheetColumnSettings>(DurationToPutCallDays_int?.ToString(), colSettingsNumeric) },
                { "duration_to_maturity_years", new Tuple<string, SheetColumnSettings>(bondByCalc.DurationToMaturityYears?.ToString(), colSettingsNumericMin2Digit) },
                { "duration_to_put_call_years", new Tuple<string, SheetColumnSettings>(bondByCalc.DurationToPutCallYears?.ToString(), colSettingsNumericMin2Digit) },
                { "modified_duration_to_maturity", new Tuple<string, SheetColumnSettings>(bondByCalc.ModifiedDurationToMaturity?.ToString(), colSettingsOneDigit) },
                { "modified_duration_to_put_call", new Tuple<string, SheetColumnSettings>(bondByCalc.ModifiedDurationToPutCall?.ToString(), colSettingsOneDigit) },
                { "pvbp_to_maturity", new Tuple<string, SheetColumnSettings>(bondByCalc.PVBPToMaturity?.ToString(), colSettingsDoubleDigit) },
                { "pvbp_to_put_call", new Tuple<string, SheetColumnSettings>(bondByCalc.PVBPToPutCall?.ToString(), colSettingsDoubleDigit) },
                { "convexity_to_maturity", new Tuple<string, SheetColumnSettings>(bondByCalc.ConvexityToMaturity?.ToString(), colSettingsDoubleDigit) },
                { "convexity_to_put_call", new Tuple<string, SheetColumnSettings>(bondByCalc.ConvexityToPutCall?.ToString(), colSettingsDoubleDigit) },
                { "gspread_to_gcurve", new Tuple<string, SheetColumnSettings>(bondByCalc.GSpread?.ToString(), colSettingsDoubleDigit) },
                { "gspread", new Tuple<string, SheetColumnSettings>(bondByCalc.TSpread?.ToString(), colSettingsDoubleDigit) },
                { "gspread_benchmark_name", new Tuple<string, SheetColumnSettings>(bondByCalc.TSpreadBenchmarkName?.ToString(), colSettingsLeft) },
                { "zspread_g_curve", new Tuple<string, SheetColumnSettings>(bondByCalc.ZSpreadGCurve?.ToString(), colSettingsDoubleDigit) },
                { "zspread_swap", new Tuple<string, SheetColumnSettings>(bondByCalc.ZSpreadSwap?.ToString(), colSettingsDoubleDigit) }
            };

            // Entries whose value string is null or empty are removed, so their caption and row
            // disappear and later rows move up. With GSpread null, for instance, the
            // "gspread_to_gcurve" row is gone and the "gspread" row takes its place.
            dicFieldsLeft = dicFieldsLeft.Where(c => !string.IsNullOrEmpty(c.Value.Item1)).ToDictionary(k => k.Key, v => v.Value);
            dicFieldsRight = dicFieldsRight.Where(c => !string.IsNullOrEmpty(c.Value.Item1)).ToDictionary(k => k.Key, v => v.Value);


            // Keys and Values of one dictionary enumerate in the same order, so caption i and
            // value i from these arrays refer to the same field.
            string[] arrFieldsLeft = dicFieldsLeft.Keys.ToArray();
            string[] arrFieldsRight = dicFieldsRight.Keys.ToArray();

            Tuple<string, SheetColumnSettings>[] arrProcessedDictionaryValuesLeft = dicFieldsLeft.Values.ToArray();
            Tuple<string, SheetColumnSettings>[] arrProcessedDictionaryValuesRight = dicFieldsRight.Values.ToArray();

            // Captions are written from the same filtered keys, so the caption rows match the
            // value rows one for one.
            FillTranslationsForBondByCalcBlock(arrFieldsLeft, arrFieldsRight,
                startColumn, startRow);
            #endregion
            #region Заполнение левой колонки
            PaginationInitStyleForRow();
            // Receives the per-row format settings in the same order as the values, just before
            // those values are written.
            SetFieldSettings(arrProcessedDictionaryValuesLeft.Select(c => c.Item2).ToList());
            UseFieldsForColumn(startColumn + 1, startRow + 1, arrProcessedDictionaryValuesLeft);
            #endregion

            #region Заполнение правой колонки
            PaginationInitStyleForRow();
            SetFieldSettings(arrProcessedDictionaryValuesRight.Select(c => c.Item2).ToList());
            // Values start at startRow + 1, the row after the results header, in step with the
            // captions.
            UseFieldsForColumn(startColumn + 4, startRow + 1, arrProcessedDictionaryValuesRight);
            #endregion

            ExcelSheet.Columns[(startColumn + 1)].AutoFit();
            ExcelSheet.Columns[(startColumn + 4)].AutoFit();
        }

        /// <summary>
        /// Writes the results header and the calculation captions. Each key array is translated in
        /// one call, and the returned array is used index by index, so it has to keep the key
        /// order. The header spans startColumn to startColumn + 4, which is A13:E13 here.
        /// </summary>
        private void FillTranslationsForBondByCalcBlock(string[] arrFieldsLeft, string[] arrFieldsRight,
            int startColumn, int startRow)
        {
            string[] transl_left = LocalizationProvider.Translate(
                            Name
                            , ELanguage.Russian
                            , arrFieldsLeft
                            );

            string[] transl_right = LocalizationProvider.Translate(
                            Name
                            , ELanguage.Russian
                            , arrFieldsRight
                            );

            #region Заголовок
            string headerColumnNameFrom = GetExcelColumnName(startColumn);
            string headerColumnNameTo = GetExcelColumnName(startColumn + 4);

            ExcelRange = ExcelSheet.Range[$"{headerColumnNameFrom}{startRow}", $"{headerColumnNameTo}{startRow}"];
            ExcelRange.Merge();

            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleThree);
            ExcelRange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
            ExcelRange.WrapText = true;

            // This single-key overload takes the key before the language.
            ExcelRange.Value2 = LocalizationProvider.Translate(
                Name,
                "calculation_results",
                ELanguage.Russian
                );
            #endregion

            SheetColumnSettings settings1 = new SheetColumnSettings(EColumnFormattingType.Left);

            // Every caption gets the same left-aligned settings, and no SetFieldSettings call is
            // made before the captions are written.
            Tuple<string, SheetColumnSettings>[] leftColumnFields = transl_left.Select(c => new Tuple<string, SheetColumnSettings>(c, settings1)).ToArray();
            Tuple<string, SheetColumnSettings>[] rightColumnFields = transl_right.Select(c => new Tuple<string, SheetColumnSettings>(c, settings1)).ToArray();

            #region Заполнение левой колонки
            PaginationInitStyleForRow();
            UseFieldsForColumn(startColumn, startRow + 1, leftColumnFields);
            #endregion

            #region Заполнение правой колонки
            PaginationInitStyleForRow();
            // Right captions go to startColumn + 3 (column D), beside their values in startColumn
            // + 4 (column E).
            UseFieldsForColumn(startColumn + 3, startRow + 1, rightColumnFields);
            #endregion
          
            ExcelSheet.Columns[(startColumn)].AutoFit();
            ExcelSheet.Columns[(startColumn + 3)].AutoFit();
        }
    }
}
