/*
 * Fills a worksheet with mutual funds, one row per fund across five columns: id, fund name,
 * management company, registration number and ISIN. Process runs the base preparation on the
 * caller's thread and the writing on a background task, so it returns before the rows appear. The
 * task clears old rows below the six reserved rows and stops on empty input. Otherwise it builds a
 * grid of strings with per-column settings, which the shared base methods apply from column 1, row
 * 7.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZenteVex.REST.Data;
using ZenteVex.Sheets.Includes;
using ZenteVex.Localization;
using Microsoft.Office.Interop.Excel;

using _Worksheet = Microsoft.Office.Interop.Excel._Worksheet;

namespace ZenteVex.Sheets
{
    /// <summary>
    /// Класс управляет прайс-листом данных по инвестиционным фондам
    /// </summary>
    public sealed class ListOfMutualFunds : Main
    {
        #region Constructor

        /// <summary>
        /// Конструктор
        /// </summary>
        public ListOfMutualFunds()
        {
            AddSheet("GalnerelFundList", true);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Обработать данные
        /// </summary>
        /// <param name="listOfMutualFundsData">Данные из БД `Talritix`.`py_list_of_fund`</param>
        public void Process(List<MutualFund> listOfMutualFundsData)
        {
            ProcessBase();
            // Nothing waits on this task, so Process returns at once and failures inside
            // ProcessTask do not surface to the caller.
            Task.Run(() =>
            {
                ProcessTask(listOfMutualFundsData);
            });
        }

        #endregion

        #region Protected area

        /// <summary>
        /// Подготовить интерфейс
        /// </summary>
        protected override void PrepareInterface()
        {
            base.PrepareInterface();

            // The translated sheet title goes into A3, inside the reserved rows above the table's
            // title row 6.
            ExcelRange = ExcelSheet.Range["A3"];
            ExcelRange.Value2 = LocalizationProvider.Translate(Name,LocalizationProvider.CommonTitle);

            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
        }

        /// <summary>
        /// Список размеров видимости столбцов
        /// </summary>
        protected override List<float> ListColumnsWidth => new List<float> { 40, 50, 32, 20, 20 };

        /// <summary>
        /// Список размеров высоты ячеек
        /// </summary>
        protected override List<float> ListCellsHeight => new List<float> { 30, 15, 15, 15, 15, 40 };

        /// <summary>
        /// Массив ключей заголовка таблицы
        /// </summary>
        protected override string[] ArraySheetTitlesKeys => new[]
        {
           "field_id", "field_fund_name", "field_manage_comp", "field_reg_num", "field_isin"
        };

        /// <summary>
        /// Массив зарезервированных строк для таблицы
        /// </summary>
        protected override int SheetTitleRowIndex => 6;

        /// <summary>
        /// Заголовок контактной информации
        /// </summary>
        protected override Range HeaderContactBlock => ExcelSheet.Range["A1"];


        /// <summary>
        /// Заголовок почтового ящика
        /// </summary>
        protected override Range HeaderMailBlock => ExcelSheet.Range["B1"];

        #endregion

        #region Private area

        /// <summary>
        /// Процесс обработки данных
        /// </summary>
        /// <param name="listOfMutualFundsData"></param>
        private void ProcessTask(List<MutualFund> listOfMutualFundsData)
        {
            Logger.Instance.Debug("Запущен поток для обновления списка инвестиционных фондов");
            #region Clean
            // Rows from 7 down to the last used row and column are cleared before new data is
            // written, so a shorter list leaves no old funds behind. A sheet with six or fewer
            // used rows is left alone.
            if(ExcelSheet.UsedRange.Rows.Count > SheetTitleRowIndex)
            {
                string lastCell = GetExcelColumnName(ExcelSheet.UsedRange.Columns.Count) + ExcelSheet.UsedRange.Rows.Count;
                CleanRange("A7", lastCell);
            }

            #endregion

            #region Has data

            // On empty input the sheet is left cleared, and the task returns without calling
            // PrepareSheetAfterLoading.
            if (listOfMutualFundsData == null || listOfMutualFundsData.Count == 0)
            {
                Logger.Instance.Warning("Список инвестиционных фондов пуст");
                return;
            }

            #endregion

            #region Prepare data

            Logger.Instance.Debug("Данные для обновления списка инвестиционных фондов найдены, обрабатываем");

            // All five columns autofit, and only the id column is also centered. The two settings
            // objects are shared by every row.
            SheetColumnSettings tsmd = new SheetColumnSettings(EColumnFormattingType.AutoSize);
            SheetColumnSettings tscmd = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Center);
            List<Tuple<string, SheetColumnSettings>[]> rows = new List<Tuple<string, SheetColumnSettings>[]>();
            foreach(MutualFund mutualFund in listOfMutualFundsData)
            {
                // Ids are written as text via ToString. Each tuple's position in the array decides
                // its column, so the order must match ArraySheetTitlesKeys and ListColumnsWidth.
                rows.Add(new[]
                {
                    new Tuple<string, SheetColumnSettings>(mutualFund.Id.ToString(), tscmd),
                    new Tuple<string, SheetColumnSettings>(mutualFund.FundName, tsmd),
                    new Tuple<string, SheetColumnSettings>(mutualFund.CompanyName, tsmd),
                    new Tuple<string, SheetColumnSettings>(mutualFund.RegistrationNumber, tsmd),
                    new Tuple<string, SheetColumnSettings>(mutualFund.ISIN, tsmd)
                });
            }
            
            // rows[0] exists because empty input returned earlier. Every row uses the same
            // settings at each position, so the first row's settings describe all five columns.
            SetFieldSettings(rows[0].Select(c => c.Item2).ToList());
            UseFieldsForRows(1, 7, rows);

            #endregion

            PrepareSheetAfterLoading();
            Logger.Instance.Debug("Поток закончил обновление списка инвестиционных фондов");
        }

        #endregion
    }
}
