/*
 * Fills a worksheet with recent bond placements: two filter summary lines near the top and a
 * 26-column table, A to Z, that starts at row 8 beneath the title row 7. Process runs the base
 * preparation on the caller's thread and hands the rest to a background task. The task clears old
 * rows, writes the filter lines, writes the placements through the shared column-settings path,
 * and then finishes the sheet even when there is no data. The column widths, the title keys and
 * the per-placement cell array all have 26 entries in the same order, and their positions must
 * stay aligned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZenteVex.REST.Data;
using ZenteVex.Sheets.Includes;
using ZenteVex.Localization;
using ZenteVex.Sheets.Helpers;
using Microsoft.Office.Interop.Excel;

using _Worksheet = Microsoft.Office.Interop.Excel._Worksheet;

namespace ZenteVex.Sheets
{
    /// <summary>
    /// Класс управляет листом свежих размещений эмиссий
    /// </summary>
    public sealed class NewIssues : Main
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public NewIssues()
        {
            AddSheet("GalnerelNewIssues", true);
        }
        
        /// <summary>
        /// Обработать данные
        /// </summary>
        /// <param name="listLatestPlacingsData">Данные из БД `Galnerel`.`get_emissions_latest_placings`</param>
        /// <param name="countriesName">Строка с названиями стран в фильтре</param>
        /// <param name="kindsName">Строка с названиями видов свежих размещений в фильтре</param>
        public void Process(List<EmissionLatestPlacing> listLatestPlacingsData, string countriesName, string kindsName)
        {
            ProcessBase();
            // The task is not awaited, so Process returns before the sheet is written, and a
            // failure in ProcessTask does not reach the caller.
            Task.Run(() =>
            {
                ProcessTask(listLatestPlacingsData, countriesName, kindsName);
            });
        }

        #region Protected area

        /// <summary>
        /// Список размеров видимости столбцов
        /// </summary>
        protected override List<float> ListColumnsWidth => new List<float> { 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 20, 20, 20, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 30 };

        /// <summary>
        /// Список размеров высоты ячеек
        /// </summary>
        protected override List<float> ListCellsHeight => new List<float> { 30, 15, 15, 15, 15, 15, 40 };

        /// <summary>
        /// Массив ключей заголовка таблицы
        /// </summary>
        protected override string[] ArraySheetTitlesKeys => new[]
        {
            "end_of_placement", "issue", "country", "issuer", "sector", "industry", "currency", "issue_status", "issue_kind",
            "current_coupon_rate", "coupon_frequency", "announced_volume_new", "issue_amount", "outstanding_volume",
            "nominal_settlement_amount", "maturity_date", "nearest_put_date", "nearest_call_date", "isin", "isin_144a",
            "state_reg_number", "cusip_regs", "cusip_144a", "initial_issue_price", "yield_at_pricing", "agents"
        };

        /// <summary>
        /// Массив зарезервированных строк для таблицы
        /// </summary>
        protected override int SheetTitleRowIndex => 7;

        #endregion
        
        #region Private area

        /// <summary>
        /// Процесс обработки данных
        /// </summary>
        /// <param name="listLatestPlacingsData"></param>
        /// <param name="countriesName"></param>
        /// <param name="kindsName"></param>
        private void ProcessTask(List<EmissionLatestPlacing> listLatestPlacingsData, string countriesName, string kindsName)
        {
            Logger.Instance.Debug("Запущен поток для обновления данных по свежим размещениям эмиссий");
            #region Clean

            // The reserved area here spans seven rows, so clearing starts at A8 and only runs when
            // the used rows go beyond row 7.
            if(ExcelSheet.UsedRange.Rows.Count > SheetTitleRowIndex)
            {
                string lastCell = GetExcelColumnName(ExcelSheet.UsedRange.Columns.Count) + ExcelSheet.UsedRange.Rows.Count;
                CleanRange("A8", lastCell);
            }

            #endregion

            #region Headers

            ProcessHeaders(countriesName, kindsName, 1, 3);

            #endregion

            #region Latest placings

            ProcessLatestPlacings(listLatestPlacingsData, 1, 8);

            #endregion

            // This runs whether or not any placings were written, so the sheet is finished even
            // for an empty result.
            PrepareSheetAfterLoading();
            Logger.Instance.Debug("Поток закончил обновление данных по свежим размещениям эмиссий");
        }

        /// <summary>
        /// Обработать заголовки
        /// </summary>
        /// <param name="countriesName"></param>
        /// <param name="kindsName"></param>
        /// <param name="startColumn"> Начало колонки</param>
        /// <param name="startRow">Начало строки</param>
        private void ProcessHeaders(string countriesName, string kindsName, int startColumn, int startRow)
        {
            // The result is used by position, so its order follows the key array: the label for
            // countries, the label for kinds, then the text shown when no kinds string is given.
            string[] translate = LocalizationProvider.Translate(Name, LocalizationProvider.CurLanguage,
                new[] {"countries", "kinds", "kinds_all_checked"});
            Style style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
            // Both lines share the column for startColumn, at startRow and the next row, so the
            // call from ProcessTask puts them in rows 3 and 4.
            string column = GetExcelColumnName(startColumn);

            #region Countries

            ExcelRange = ExcelSheet.Range[$"{column}{startRow}"];
            // A null countriesName interpolates as empty text, which leaves only the label.
            ExcelRange.Value2 = $"{translate[0]} {countriesName}";
            ExcelRange.Style = style;

            #endregion

            #region Kinds

            ExcelRange = ExcelSheet.Range[$"{column}{startRow + 1}"];
            // A null or empty kinds string is replaced by the kinds_all_checked translation, so
            // the line never ends with a bare label.
            ExcelRange.Value2 = $"{translate[1]} {(string.IsNullOrEmpty(kindsName) ? translate[2] : kindsName)}";
            ExcelRange.Style = style;

            #endregion
        }

        /// <summary>
        /// Обработать свежие размещения эмиссий
        /// </summary>
        /// <param name="listLatestPlacingsData"></param>
        /// <param name="startColumn">Колонка начала отрисовки данных</param>
        /// <param name="startRow">Строка начала отрисовки данных</param>
        private void ProcessLatestPlacings(List<EmissionLatestPlacing> listLatestPlacingsData, int startColumn,
            int startRow)
        {
            #region Has data

            // With no placings the method returns and leaves the table area empty; the earlier
            // clear has already removed the old rows.
            if (listLatestPlacingsData == null || listLatestPlacingsData.Count < 1)
            {
                Logger.Instance.Debug("Данные по свежим размещениям эмиссий не найдены");
                return;
            }

            #endregion

            #region Prepare cells

            Logger.Instance.Debug("Данные по свежим размещениям эмиссий найдены, обрабатываем");

            // Eight settings objects cover all 26 columns. Dates are centered with the date
            // format, text columns autofit and are mostly centered, and numbers are right-aligned
            // with fixed lengths of two or four, a minimum of two, or the integer format.
            SheetColumnSettings stscmd = new SheetColumnSettings(EColumnFormattingType.Date, EColumnFormattingType.Center);
            SheetColumnSettings stsmd = new SheetColumnSettings(EColumnFormattingType.Center);
            SheetColumnSettings tscmd = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Center);
            SheetColumnSettings tsmd = new SheetColumnSettings(EColumnFormattingType.AutoSize);
            // Numeric sets right alignment too, so listing Right first changes nothing. Because a
            // fixed count has top priority in Use, only FixedNumericLength decides the format
            // here.
            SheetColumnSettings formattingTwoSigns = new SheetColumnSettings(EColumnFormattingType.Right, EColumnFormattingType.Numeric) {FixedNumericLength = 2};
            SheetColumnSettings formattingFourSigns = new SheetColumnSettings(EColumnFormattingType.Right, EColumnFormattingType.Numeric) {FixedNumericLength = 4};
            // The nominal column sets only MinimumNumericLength, so Use picks ToMinimumNumeric(2)
            // rather than a fixed length.
            SheetColumnSettings formattinMinTwoSigns = new SheetColumnSettings(EColumnFormattingType.Right, EColumnFormattingType.Numeric) {MinimumNumericLength = 2};
            SheetColumnSettings formattingInt = new SheetColumnSettings(EColumnFormattingType.Right, EColumnFormattingType.IntNumeric);
            List<Tuple<string, SheetColumnSettings>[]> cellsList = new List<Tuple<string, SheetColumnSettings>[]>();
            // Nullable numbers turn into null through ?., so a missing value is passed on as null
            // rather than as zero. Dates and codes are passed as the strings they arrive in.
            foreach (EmissionLatestPlacing placing in listLatestPlacingsData)
            {
                // Array position sets the column, and the trailing letters in the comments mark
                // it. A new column needs an entry here plus a title key and a width at the same
                // position.
                cellsList.Add(new[]
                {
                    new Tuple<string, SheetColumnSettings>(placing.DateOfEndPlacing, stscmd), //A Дата окон. размещ.
                    new Tuple<string, SheetColumnSettings>(placing.Document, tsmd), //B Выпуск
                    new Tuple<string, SheetColumnSettings>(placing.EmitentCountryName, tscmd), //C Страна
                    new Tuple<string, SheetColumnSettings>(placing.EmitentName, tsmd), //D Эмитент
                    new Tuple<string, SheetColumnSettings>(placing.EmitentTypeName, tscmd), //E Категория эмитента
                    new Tuple<string, SheetColumnSettings>(placing.EmitentBranchName, tscmd), //F Отрасль эмитента
                    new Tuple<string, SheetColumnSettings>(placing.CurrencyName, stsmd), //G Валюта выпуска
                    new Tuple<string, SheetColumnSettings>(placing.StatusName, tscmd), //H Состояние выпуска
                    new Tuple<string, SheetColumnSettings>(placing.KindName, tscmd), //I Вид выпуска
                    new Tuple<string, SheetColumnSettings>(placing.CurrCouponRate?.ToString(), formattingTwoSigns), //J Текущий купон %
                    new Tuple<string, SheetColumnSettings>(placing.CuponPeriod?.ToString(), formattingInt), //K Период выплаты купона
                    new Tuple<string, SheetColumnSettings>(placing.AnnouncedVolumeNew?.ToString(), formattingTwoSigns), //L Обьем к размещению
                    new Tuple<string, SheetColumnSettings>(placing.PlacedVolumeNew?.ToString(), formattingTwoSigns), // M Объем выпуска
                    new Tuple<string, SheetColumnSettings>(placing.OutstandingVolume?.ToString(), formattingTwoSigns), // N Объем в обращении
                    new Tuple<string, SheetColumnSettings>(placing.NominalPrice?.ToString(), formattinMinTwoSigns), // O Номинал расчетов
                    new Tuple<string, SheetColumnSettings>(placing.MaturityDate, stscmd), //P Дата погашения
                    new Tuple<string, SheetColumnSettings>(placing.OffertDatePut, stscmd), //Q Дата ближайшей оферты
                    new Tuple<string, SheetColumnSettings>(placing.OffertDateCall, stscmd), //R Дата ближайшего колл-опциона
                    new Tuple<string, SheetColumnSettings>(placing.ISINCode, tscmd), //S ISIN-код (эмитирован СК)
                    new Tuple<string, SheetColumnSettings>(placing.ISINCode144a, tscmd), //T ISIN-код (эмитирован СК для 144а)
                    new Tuple<string, SheetColumnSettings>(placing.StateRegNumber, tscmd), //U Гос. рег.номер
                    new Tuple<string, SheetColumnSettings>(placing.CusipRegs, tscmd), //V CUSIP-код (Reg.S)
                    new Tuple<string, SheetColumnSettings>(placing.Cusip144a, tscmd), //W CUSIP-код (144а)
                    new Tuple<string, SheetColumnSettings>(placing.PriceOfPrimaryPlacing?.ToString(), formattingFourSigns),//X Цена размещения
                    new Tuple<string, SheetColumnSettings>(placing.IncomeOfPrimaryPlacing?.ToString(), formattingTwoSigns),//Y Доходность при размещении (по цене отсечения)
                    new Tuple<string, SheetColumnSettings>(placing.Agents, tsmd) //Z Компания/Банк/Минфин
                });
            }

            #endregion
            // cellsList[0] exists because empty input returned earlier. Each position always uses
            // the same object, so the first row's settings stand for every row. Data is drawn from
            // startColumn at startRow, which ProcessTask passes as column 1, row 8.
            SetFieldSettings(cellsList[0].Select(c => c.Item2).ToList());
            UseFieldsForRows(startColumn, startRow, cellsList);
        }
        #endregion
    }
}
