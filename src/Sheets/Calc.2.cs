/*
 * Fills a bond-calculator worksheet with one issue's parameters and the first record of its
 * calculation results. ProcessCalc runs on the caller's thread: it prepares the sheet, clears
 * everything from A3 to the last used cell, and writes the issue header block in rows 3–10. It
 * then hands the result list to ProcessCalcTask on a thread-pool task. That task sorts the
 * record's non-blank fields into a left (A/B) and a right (D/E) column starting at row 14, stripes
 * the rows, formats each value from field lookup tables and fills the offer date in E10. Both
 * methods move the shared ExcelRange member to each cell before writing to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Excel = Microsoft.Office.Interop.Excel;
using I18N = ZenteVex.I18N;
using Helper = ZenteVex.Sheets.Helpers;
using Utils = ZenteVex.Libs.Utils;
using ZenteVex.Sheets.Includes;

namespace ZenteVex.Sheets
{
    public sealed class Calc : Main
    {
        public Calc()
        {
            // Because the class is sealed, GetType().Name is always "Calc", so every translation
            // key used below ("issue", "ytc", "offert_date" and so on) is looked up in that
            // dictionary.
            this._i18NDictionary = new I18N.Dictionary(this.GetType().Name);
            // The dictionary is assigned on the line above so that it already exists when AddSheet
            // runs.
            this.AddSheet("GalnerelCalculator", true);
        }

        /// <summary>
        /// There are seven width entries. The narrow third value lines up with column C, which this
        /// class never writes to; it separates the A/B block from the D/E block.
        /// </summary>
        protected override List<float> ListCellsWidth => new List<float>()
        {
            33,
            11,
            2,
            36,
            9,
            9,
            9,
        };

        protected override List<float> ListCellsHeight => new List<float>()
        {
            42,
        };

        /// <summary>
        /// Cells B1 and D1 are returned to the base class as header anchors; ClearPreviousData
        /// starts at row 3 so that these header rows keep their content.
        /// </summary>
        protected override Excel.Range HeaderContactBlock => (Excel.Range)this.ExcelSheet.Range["B1"];

        protected override Excel.Range HeaderMailBlock => (Excel.Range)this.ExcelSheet.Range["D1"];

        //устанавливаем данные в шапке
        protected override void SetContentHeader()
        {
            base.SetContentHeader();
            // The base header is built first, and then rows 7–11 are grouped into one outline
            // group. That group covers the issue parameter rows 8–10 and the offer date in row 10,
            // so they can be collapsed together.
            this.ExcelSheet.Range["A7", "A11"].Rows.Group();
        }

        /// <summary>
        /// Вывод данных по эмиссии и результатов калькулятора на лист
        /// </summary>
        /// <param name="emissionData">данные по эмиссии</param>
        /// <param name="listOfBondcalcByRelCleanPriceItem">данные по калькулятору</param>
        public void ProcessCalc(Dictionary<string, string> emissionData,
            List<Dictionary<string, string>> listOfBondcalcByRelCleanPriceItem)
        {
            // The order matters: the sheet is prepared and the old data is cleared before anything
            // is written. The header block is written synchronously, and only the results block
            // goes to the background task.
            this.PrepareSheetBeforeLoading();
            this.ClearPreviousData();

            // текущие данные по эмиссии записываем в шапку листа калькулятора
            this.FillEmissionData(emissionData);

            // весь блок вывода результатов отдадим в отдельный поток для вывода данных
            Task.Run(() => ProcessCalcTask(listOfBondcalcByRelCleanPriceItem))
                .ContinueWith(t =>
                {
                    // This continuation runs only when the task faults; t.Exception is the
                    // AggregateException that wraps the error. On success, ProcessCalcTask calls
                    // PrepareSheetAfterLoading itself, so this branch makes the same call for a
                    // run that threw before reaching it. ProcessCalc does not wait on the task, so
                    // it returns before the results are on the sheet.
                    Logger.Instance.Debug("Ошибка при выводе данных по калькулятору: " + t.Exception);
                    this.PrepareSheetAfterLoading();
                }, TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Очистка данных по эмиссии
        /// </summary>
        private void ClearPreviousData()
        {
            // The bottom-right corner of the used area is built from the last column letter and
            // the last row number. For example, "G" and 40 give "G40", and the cleared range
            // becomes A3:G40.
            var columnLastName = this.GetExcelColumnName(this.GetLastColumn());
            var cellRange = $"{columnLastName}{this.GetLastRow()}";
            // Clear removes both values and formatting, so styles and number formats from the
            // previous issue do not carry over. The same range is then reset to the standard row
            // height.
            this.ExcelSheet.Range["A3", cellRange].Clear();
            this.ExcelSheet.Range["A3", cellRange].UseStandardHeight = true;
        }

        /// <summary>
        /// Заполенние данных по эмиссии
        /// </summary>
        /// <param name="emissionItem">массив данных по выпуску</param>
        private void FillEmissionData(Dictionary<string, string> emissionItem)
        {
            Logger.Instance.Debug("Заполняем данные по эмиссии на листе калькулятора");

            // Row 3 holds the "issue" label in A3. B3:E3 is merged here but is only given its
            // value and style at the end of this method.
            this.ExcelRange = (Excel.Range)this.ExcelSheet.Range["A3", "A3"];
            this.ExcelRange.Merge();
            this.ExcelRange.Value2 = this._i18NDictionary.GetTranslation("issue");
            this.ExcelRange.Style = CellStyleHelper.GetHeaderStyle();
            this.ExcelSheet.Range["B3", "E3"].Merge();
            //parameters
            this.ExcelRange = (Excel.Range)this.ExcelSheet.Range["A6", "A6"];
            this.ExcelRange.Merge();
            this.ExcelRange.Value2 = this._i18NDictionary.GetTranslation("issue_parameters");
            this.ExcelRange.Style = CellStyleHelper.GetHeaderStyle();
            // The font size is set after the style is assigned, so the size 9 overrides whatever
            // size the header style carries.
            this.ExcelRange.Font.Size = 9;

            // Rows 8–10 alternate the TypeOne, TypeTwo and TypeOne styles, which is the same
            // striping the results block uses.
            this.ExcelSheet.Range["A8", "B8"].Style = CellStyleHelper.GetTypeOneStyle();
            this.ExcelSheet.Range["A8"].Value2 = this._i18NDictionary.GetTranslation("nominal_price");
            this.ExcelRange = (Excel.Range)this.ExcelSheet.Range["B8"];

            this.ExcelRange.NumberFormat = Helper.CellFormat.ToFixedNumeric(2);
            this.ExcelRange.Value2 = Utils.ToDoubleString(emissionItem["nominal_price"]);
            this.ExcelRange.HorizontalAlignment = Excel.XlHAlign.xlHAlignRight;

            this.ExcelSheet.Range["A9", "B9"].Style = CellStyleHelper.GetTypeTwoStyle();
            this.ExcelSheet.Range["A9"].Value2 = this._i18NDictionary.GetTranslation("settlement_date");
            this.ExcelRange = (Excel.Range)this.ExcelSheet.Range["B9"];
            // A null or empty date writes an empty cell instead of being passed to the timestamp
            // conversion. Any other value is treated as a Unix timestamp.
            if (string.IsNullOrEmpty(emissionItem["settlement_date"]))
            {
                this.ExcelRange.Value2 = string.Empty;
            }
            else
            {
                this.ExcelRange.Value2 = Utils.UnixTimeStampToMySqlFormat(emissionItem["settlement_date"]);
            }

            // The date format is applied after the value in both branches, so an empty cell still
            // gets the DD/MM/YYYY format for later input.
            this.ExcelRange.NumberFormat = Helper.CellFormat.ToDate("DD/MM/YYYY");
            this.ExcelRange.HorizontalAlignment = Excel.XlHAlign.xlHAlignRight;

            this.ExcelSheet.Range["A10", "B10"].Style = CellStyleHelper.GetTypeOneStyle();
            this.ExcelSheet.Range["A10"].Value2 = this._i18NDictionary.GetTranslation("maturity_date");
            this.ExcelRange = (Excel.Range)this.ExcelSheet.Range["B10"];
            // The maturity date follows the same rule as the settlement date: if it is empty, B10
            // stays blank; otherwise the timestamp is converted.
            if (string.IsNullOrEmpty(emissionItem["maturity_date"]))
            {
                this.ExcelRange.Value2 = string.Empty;
            }
            else
            {
                this.ExcelRange.Value2 = Utils.UnixTimeStampToMySqlFormat(emissionItem["maturity_date"]);
            }
            this.ExcelRange.NumberFormat = Helper.CellFormat.ToDate("DD/MM/YYYY");
            this.ExcelRange.HorizontalAlignment = Excel.XlHAlign.xlHAlignRight;

            //cupon
            this.ExcelSheet.Range["D8", "E8"].Style = CellStyleHelper.GetTypeOneStyle();
            this.ExcelSheet.Range["D8"].Value2 = this._i18NDictionary.GetTranslation("emission_coupon_basis");
            this.ExcelRange = (Excel.Range)this.ExcelSheet.Range["E8"];
            // The coupon basis title is written as raw text without numeric conversion, and then
            // the cell is given the any-string format.
            this.ExcelRange.Value2 = emissionItem["emission_cupon_basis_title"];
            this.ExcelRange.NumberFormat = Helper.CellFormat.ToAnyString();
            this.ExcelRange.HorizontalAlignment = Excel.XlHAlign.xlHAlignRight;

            this.ExcelSheet.Range["D9", "E9"].Style = CellStyleHelper.GetTypeTwoStyle();
            this.ExcelSheet.Range["D9"].Value2 = this._i18NDictionary.GetTranslation("coupon_period");
            this.ExcelRange = (Excel.Range)this.ExcelSheet.Range["E9"];
            // The coupon period gets the integer format and goes through the same double-string
            // conversion as the nominal price.
            this.ExcelRange.NumberFormat = Helper.CellFormat.ToIntNumeric();
            this.ExcelRange.Value2 = Utils.ToDoubleString(emissionItem["cupon_period"]);
            this.ExcelRange.HorizontalAlignment = Excel.XlHAlign.xlHAlignRight;

            //issuer name
            this.ExcelSheet.Range["B3", "E3"].Value2 = emissionItem["document"];
            this.ExcelSheet.Range["B3", "E3"].Style = CellStyleHelper.GetHeaderStyle();
            // Column E is auto-fitted once E8 and E9 hold their values.
            this.ExcelSheet.Columns["E"].AutoFit();
        }

        /// <summary>
        /// This runs on a thread pool thread. Only the first record in the list is shown. With an
        /// empty list, only the results title in row 13 is written, and PrepareSheetAfterLoading
        /// still runs. A null list throws at Count, which triggers the ProcessCalc continuation.
        /// </summary>
        private void ProcessCalcTask(List<Dictionary<string, string>> listOfBondcalcByRelCleanPriceItem)
        {
            Logger.Instance.Debug("Запущен поток для обновления данных по калькулятору");

            // Шапка для списка с результатами расчета
            this.ExcelRange = (Excel.Range)this.ExcelSheet.Range["A13", "E13"];
            // A13:E13 becomes one merged, wrapped, left-aligned title that spans both result
            // columns.
            this.ExcelRange.Merge();
            this.ExcelRange.Value2 = this._i18NDictionary.GetTranslation("calculation_results");
            this.ExcelRange.Style = CellStyleHelper.GetTypeThreeStyle();
            this.ExcelRange.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
            this.ExcelRange.WrapText = true;

            // Перечень полей для левого столбца
            var localizedDictionaryLeft = new Dictionary<string, string>()
            {
                { "Date",  this._i18NDictionary.GetTranslation("date") },
                { "YTMeff",  this._i18NDictionary.GetTranslation("ytm_eff") },
                { "YTOeff",  this._i18NDictionary.GetTranslation("yto_eff") },
                { "YTMnom",  this._i18NDictionary.GetTranslation("ytm_nom") },
                { "YTOnom",  this._i18NDictionary.GetTranslation("yto_nom") },
                { "CY",  this._i18NDictionary.GetTranslation("cy") },
                { "ACY",  this._i18NDictionary.GetTranslation("acy") },
                { "CleanPricePercent",  this._i18NDictionary.GetTranslation("clean_price_percent") },
                { "DirtyPricePercent",  this._i18NDictionary.GetTranslation("dirty_price_percent") },
                { "CleanPriceCurrency",  this._i18NDictionary.GetTranslation("clean_price_currency") },
                { "DirtyPriceCurrency",  this._i18NDictionary.GetTranslation("dirty_price_currency") },
            };

            // Перечень полей для правого столбца
            var localizedDictionaryRight = new Dictionary<string, string>()
            {
                { "OutstandingNominal",  this._i18NDictionary.GetTranslation("outstanding_nominal") },
                { "ACI",  this._i18NDictionary.GetTranslation("aci") },
                { "CurrentCouponSum",  this._i18NDictionary.GetTranslation("current_coupon_sum") },
                { "CurrentCouponDayCount",  this._i18NDictionary.GetTranslation("current_coupon_day_count") },
                { "CurrentCouponDaysFromStart",  this._i18NDictionary.GetTranslation("current_coupon_days_from_start") },
                { "CurrentCouponDaysToEnd",  this._i18NDictionary.GetTranslation("current_coupon_days_to_end") },
                { "PutCallDate",  this._i18NDictionary.GetTranslation("put_call_date") },
                { "YearsToMaturity",  this._i18NDictionary.GetTranslation("years_to_maturity") },
                { "YearsToPutCall",  this._i18NDictionary.GetTranslation("years_to_put_call") },
                { "DurationToMaturityDays",  this._i18NDictionary.GetTranslation("duration_to_maturity_days") },
                { "DurationToPutCallDays",  this._i18NDictionary.GetTranslation("duration_to_put_call_days") },
                { "DurationToMaturityYears",  this._i18NDictionary.GetTranslation("duration_to_maturity_years") },
                { "DurationToPutCallYears",  this._i18NDictionary.GetTranslation("duration_to_put_call_years") },
                { "ModifiedDurationToMaturity",  this._i18NDictionary.GetTranslation("modified_duration_to_maturity") },
                { "ModifiedDurationToPutCall",  this._i18NDictionary.GetTranslation("modified_duration_to_put_call") },
                { "PVBPToMaturity",  this._i18NDictionary.GetTranslation("pvbp_to_maturity") },
                { "PVBPToPutCall",  this._i18NDictionary.GetTranslation("pvbp_to_put_call") },
                { "ConvexityToMaturity",  this._i18NDictionary.GetTranslation("convexity_to_maturity") },
                { "ConvexityToPutCall",  this._i18NDictionary.GetTranslation("convexity_to_put_call") },
                { "GSpread",  this._i18NDictionary.GetTranslation("gspread_to_gcurve") },
                { "TSpread",  this._i18NDictionary.GetTranslation("gspread") },
                { "TSpreadBenchmarkName",  this._i18NDictionary.GetTranslation("gspread_benchmark_name") },
                { "ZSpreadGCurve",  this._i18NDictionary.GetTranslation("zspread_g_curve") },
                { "ZSpreadSwap",  this._i18NDictionary.GetTranslation("zspread_swap") },
            };

            // список полей с фиксированным количеством выводимых знаков после запятой
            var dictionaryFieldDigits = new Dictionary<string, int>()
            {
                { "YTMeff", 2 },
                { "YTOeff", 2 },
                { "YTMnom", 2 },
                { "YTOnom", 2 },
                { "CY", 2 },
                { "ACY", 2 },
                { "CleanPricePercent", 4 },
                { "DirtyPricePercent", 4 },
                { "CleanPriceCurrency", 2 },
                { "DirtyPriceCurrency", 2 },
                { "ModifiedDurationToMaturity", 1 },
                { "ModifiedDurationToPutCall", 1 },
                { "PVBPToMaturity", 2 },
                { "PVBPToPutCall", 2 },
                { "ConvexityToMaturity", 2 },
                { "ConvexityToPutCall", 2 },
                { "GSpread", 2 },
                { "TSpread", 2 },
                { "ZSpreadGCurve", 2 },
                { "ZSpreadSwap", 2 },
            };

            // список полей для которых показывается как минимум 2 знака после запятой
            var dictionaryMinDigits = new Dictionary<string, int>()
            {
                { "OutstandingNominal", 2 },
                { "ACI", 2 },
                { "CurrentCouponSum", 2 },
            };

            // These day-count fields get the integer number format in the formatting chain below.
            var intersMinDigidList = new List<string>()
            {
                { "CurrentCouponDayCount" },
                { "CurrentCouponDaysFromStart" },
                { "CurrentCouponDaysToEnd" },
                { "DurationToMaturityDays" },
                { "DurationToPutCallDays" },
            };

            // These are multipliers for values that arrive as fractions. For example, a YTMeff of
            // 0.0845 becomes 8.45 and is then shown with the 2 fixed digits from
            // dictionaryFieldDigits.
            var dictionaryPersentValue = new Dictionary<string, int>()
            {
                { "YTMeff", 100 },
                { "YTOeff", 100 },
                { "YTMnom", 100 },
                { "YTOnom", 100 },
                { "CY", 100 },
                { "ACY", 100 },
                { "AA", 10 },
            };

            //Date, PutCallDate - дата, как UnixTimestamp и к выводу 31/12/2018
            var dateDigitsList = new List<string>()
            {
                { "Date" },
                { "PutCallDate" },
            };

            //TSpreadBenchmarkName
            var dateStringList = new List<string>()
            {
                { "TSpreadBenchmarkName" },
            };

            // проверяем имеется ли по данному выпуску данные в калькуляторе
            if (listOfBondcalcByRelCleanPriceItem.Count > 0)
            {
                // A missing PutCallTypeId defaults to "1", which keeps the standard YTO labels.
                Logger.Instance.Debug("Данные по калькулятору имеются, обрабатываем");

                // для расчета будем использовать первую запись
                var bondcalcItem = listOfBondcalcByRelCleanPriceItem[0];
                // нам необходим параметр по расчетам доходности до оферты, т.к. если указан не "1", то выводим доходность к колл-опциону
                var isYTCRequestType = bondcalcItem.ContainsKey("PutCallTypeId") ? bondcalcItem["PutCallTypeId"] : "1";

                // соберем перечень всех данных, которые имеем - и общее и специфичное - чтобы определить перечень возможных данных
                var possibleFields = new List<string>();
                // The output loop walks this list rather than the record. As a result, left fields
                // appear in the left table's order and right fields in the right table's order,
                // whatever order the record lists them in.
                possibleFields.AddRange(localizedDictionaryLeft.Keys.ToList());
                possibleFields.AddRange(localizedDictionaryRight.Keys.ToList());

                // сортируем поля по той колонке, куда будут выведены данные
                var leftColumnFields = new Dictionary<string, string>();
                var rightColumnFields = new Dictionary<string, string>();

                // Every non-blank record key is placed in the column whose table contains it, and
                // keys found in neither table are dropped. The source is a dictionary, so it has
                // no duplicate keys and the Add calls below never collide.
                foreach (KeyValuePair<string, string> item in bondcalcItem)
                {
                    //пропускаем элементы, которые не имеют значения
                    if (!string.IsNullOrWhiteSpace(item.Value))
                    {
                        // определяем куда разместить поле
                        if (localizedDictionaryLeft.ContainsKey(item.Key))
                        {
                            leftColumnFields.Add(item.Key, item.Value);
                        }
                        else if (localizedDictionaryRight.ContainsKey(item.Key))
                        {
                            rightColumnFields.Add(item.Key, item.Value);
                        }
                    }
                    else
                    {
                        // если значения пустые - то проверяем есть ли его размещение в списке заполнения. если есть, то удаляем по данному полю
                        if (possibleFields.Contains(item.Key))
                        {
                            // Blank fields never enter leftColumnFields or rightColumnFields, so
                            // the output loop would skip them at its continue anyway. Removing
                            // them here just shortens that loop.
                            possibleFields.Remove(item.Key);
                        }
                    }
                }

                // перед тем как заполнять данными, отметим столбцы с данными
                // формируем границы получения данных
                var leftColumnStyle = CellStyleHelper.GetTypeOneStyle();
                var rightColumnStyle = CellStyleHelper.GetTypeTwoStyle();
                // Both columns start at row 14, right below the title in row 13.
                var firstFillRow = 14;
                var nextLeftFillRow = firstFillRow;
                var nextRightFillRow = firstFillRow;
                var maxCountLeftFill = leftColumnFields.Count;
                var maxCountRightFill = rightColumnFields.Count;
                // The styling loop covers as many rows as the longer column has. For example, 8
                // left fields and 15 right fields style rows 14–28 in D/E, but only rows 14–21 in
                // A/B.
                var maxCountFill = Math.Max(maxCountLeftFill, maxCountRightFill);
                for (int index = 0; index < maxCountFill; index++)
                {
                    // определяем текущую ячейку
                    var currentRowNum = firstFillRow + index;
                    // The style is chosen by row parity, not by column. Even offsets get TypeOne
                    // and odd offsets get TypeTwo, so both columns share the same stripe on a
                    // given row.
                    var currentStyle = index % 2 == 0 ? leftColumnStyle : rightColumnStyle;

                    // если мы можем продолжить в левом столбце
                    if (index < maxCountLeftFill)
                    {
                        // The chained assignment gives the label cell and the value cell of the
                        // row the same style.
                        this.ExcelSheet.Range["A" + currentRowNum].Style = this.ExcelSheet.Range["B" + currentRowNum].Style = currentStyle;
                    }

                    // если мы можем продолжить в правом столбце
                    if (index < maxCountRightFill)
                    {
                        this.ExcelSheet.Range["D" + currentRowNum].Style = this.ExcelSheet.Range["E" + currentRowNum].Style = currentStyle;
                    }
                }

                // Each key in leftColumnFields and rightColumnFields appears once in
                // possibleFields. Because of that, the two row counters end exactly where the
                // styled rows end, with no gaps, since each counter advances once per field
                // written to its column.
                foreach (var item in possibleFields)
                {
                    // проверяем какое поле является YTO и выводим правильное название на экран
                    if (item == "YTOeff" && isYTCRequestType != "1")
                    {
                        // When PutCallTypeId is present and not "1", the YTOeff and YTOnom labels
                        // are replaced with the "ytc" and "nyc" translations. Only the label text
                        // changes; the values stay the same.
                        localizedDictionaryLeft[item] = this._i18NDictionary.GetTranslation("ytc");
                    }
                    else if (item == "YTOnom" && isYTCRequestType != "1")
                    {
                        localizedDictionaryLeft[item] = this._i18NDictionary.GetTranslation("nyc");
                    }

                    // определим в какой столбец добавить данные
                    if (rightColumnFields.ContainsKey(item))
                    {
                        // The two tables share no keys, so checking the right column first does
                        // not change where any field lands.
                        this.ExcelSheet.Range["D" + nextRightFillRow].Value2 = localizedDictionaryRight[item];
                        // ExcelRange now points at the value cell. All of the number formatting
                        // and value writing below applies to this cell.
                        this.ExcelRange = (Excel.Range)this.ExcelSheet.Range["E" + nextRightFillRow];
                        nextRightFillRow++;
                    }
                    else if (leftColumnFields.ContainsKey(item))
                    {
                        this.ExcelSheet.Range["A" + nextLeftFillRow].Value2 = localizedDictionaryLeft[item];
                        this.ExcelRange = (Excel.Range)this.ExcelSheet.Range["B" + nextLeftFillRow];
                        nextLeftFillRow++;
                    }
                    else
                    {
                        // This skips fields that are listed in the tables but were absent from the
                        // record, so they use no row in either column.
                        continue;
                    }

                    // определяем какое у нас значениеи как его отформатировать
                    var targetValueFromBondcalc = bondcalcItem.ContainsKey(item) ? bondcalcItem[item] : string.Empty;

                    // учитывая что некоторые данные выводим в виде дат - дату времени
                    if (dateDigitsList.Contains(item))
                    {
                        // Date and PutCallDate are converted from Unix timestamps and shown as
                        // DD/MM/YYYY. PutCallDate is also written to E10 after this loop.
                        targetValueFromBondcalc = Utils.UnixTimeStampToMySqlFormat(targetValueFromBondcalc);
                        this.ExcelRange.NumberFormat = Helper.CellFormat.ToDate("DD/MM/YYYY");
                    }
                    else if (dateStringList.Contains(item))
                    {
                        // TSpreadBenchmarkName is written as text and skips the numeric conversion
                        // in the branch below.
                        this.ExcelRange.NumberFormat = Helper.CellFormat.ToAnyString();
                    }
                    else
                    {
                        // проботаем форматирование вывода
                        var resultNumberFormat = "";
                        // The tables are checked in order: fixed digits, then minimum digits, then
                        // integer. Every other numeric field gets a minimum of one decimal digit;
                        // these are YearsToMaturity, YearsToPutCall, DurationToMaturityYears and
                        // DurationToPutCallYears.
                        if (dictionaryFieldDigits.ContainsKey(item))
                        {
                            resultNumberFormat = Helper.CellFormat.ToFixedNumeric(dictionaryFieldDigits[item]);
                        }
                        else if (dictionaryMinDigits.ContainsKey(item))
                        {
                            resultNumberFormat = Helper.CellFormat.ToMinimumNumeric(dictionaryMinDigits[item]);
                        }
                        else if (intersMinDigidList.Contains(item))
                        {
                            resultNumberFormat = Helper.CellFormat.ToIntNumeric();
                        }
                        else
                        {
                            resultNumberFormat = Helper.CellFormat.ToMinimumNumeric(1);
                        }
                        this.ExcelRange.NumberFormat = resultNumberFormat;

                        if (dictionaryPersentValue.ContainsKey(item))
                        {
                            // If the value cannot be parsed as a number, the scaled result becomes
                            // "0". If it can be parsed, it is multiplied by that field's factor
                            // and turned back into a string.
                            targetValueFromBondcalc = Utils.TryConvertToDouble(targetValueFromBondcalc, out double targeValueInt) ? (targeValueInt * dictionaryPersentValue[item]).ToString() : "0";
                        }

                        targetValueFromBondcalc = Utils.ToDoubleString(targetValueFromBondcalc);
                    }

                    this.ExcelRange.HorizontalAlignment = Excel.XlHAlign.xlHAlignRight;
                    // The value is assigned after its number format, so the cell displays it in
                    // that format right away.
                    this.ExcelRange.Value2 = targetValueFromBondcalc;
                }

                // The value columns are auto-fitted only after all rows are written, so the widths
                // take every result into account.
                this.ExcelSheet.Columns["E"].AutoFit();
                this.ExcelSheet.Columns["B"].AutoFit();

                // The offer date row joins the header's parameter block in D10/E10, with the same
                // label, date format and style pattern as rows 8–10.
                this.ExcelSheet.Range["D10"].Value2 = this._i18NDictionary.GetTranslation("offert_date");
                this.ExcelSheet.Range["E10"].NumberFormat = Helper.CellFormat.ToDate("DD/MM/YYYY");
                this.ExcelSheet.Range["D10", "E10"].Style = CellStyleHelper.GetTypeOneStyle();
                this.ExcelSheet.Range["E10"].HorizontalAlignment = Excel.XlHAlign.xlHAlignRight;
                // E10 is filled only for a non-empty PutCallDate. Otherwise it stays blank,
                // because ClearPreviousData has already cleared it.
                if (bondcalcItem.ContainsKey("PutCallDate") && !string.IsNullOrEmpty(bondcalcItem["PutCallDate"]))
                {
                    this.ExcelSheet.Range["E10"].Value2 = Utils.UnixTimeStampToMySqlFormat(bondcalcItem["PutCallDate"]);
                }
            }

            // This runs for both a populated list and an empty one; on a fault, the ProcessCalc
            // continuation makes this call instead.
            this.PrepareSheetAfterLoading();
            Logger.Instance.Debug("Поток закончил обновление данных по калькулятору");
        }
    }
}
