/*
 * Fills a worksheet with rating agencies in columns A and B and their rating scales in columns C
 * and D, one sheet row per scale. Process runs the base preparation on the caller's thread, then
 * writes on a background task, so it returns before the sheet is filled. The task clears
 * everything below the six reserved rows. It writes each agency as a merged block as tall as its
 * scale count, then writes the scale rows through the shared column-settings path and finishes the
 * sheet.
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
using XlVAlign = Microsoft.Office.Interop.Excel.XlVAlign;

namespace ZenteVex.Sheets
{
    /// <summary>
    /// Класс управляет прайс-листом данных по рейтинговым агенствам
    /// </summary>
    public sealed class ListOfRatingAgencies : Main
    {
        #region Constructor

        /// <summary>
        /// Конструктор
        /// </summary>
        public ListOfRatingAgencies()
        {
            AddSheet("GalnerelRatingAgencies&Scales", true);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Обработать данные
        /// </summary>
        /// <param name="listOfRatingAgenciesData">Данные БД `Galnerel`.`py_rating_agencies` и таблица `r`</param>
        public void Process(List<RatingAgency> listOfRatingAgenciesData)
        {
            ProcessBase();
            // Nothing awaits this task, so an exception inside ProcessTask does not reach the
            // caller of Process.
            Task.Run(() =>
            {
                ProcessTask(listOfRatingAgenciesData);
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

            // The translated sheet title goes into row 3 of column A, inside the reserved rows
            // above the title row 6.
            ExcelRange = ExcelSheet.Range["A3"];
            ExcelRange.Value2 = LocalizationProvider.Translate(Name,LocalizationProvider.CommonTitle);

            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
        }

        /// <summary>
        /// Список размеров видимости столбцов
        /// </summary>
        protected override List<float> ListColumnsWidth => new List<float> { 120, 28, 120, 28 };

        /// <summary>
        /// Список размеров высоты ячеек
        /// </summary>
        protected override List<float> ListCellsHeight => new List<float> { 30, 15, 15, 15, 15, 40 };

        /// <summary>
        /// Массив ключей заголовка таблицы
        /// </summary>
        protected override string[] ArraySheetTitlesKeys => new[]
        {
            "field_name_of_agency", "field_id_of_agency", "field_name_of_scale", "field_id_of_scale"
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
        /// <param name="listOfRatingAgenciesData"></param>
        private void ProcessTask(List<RatingAgency> listOfRatingAgenciesData)
        {
            Logger.Instance.Debug("Запущен поток для обновления списка рейтинговых агенств");
            #region Clean

            // Clearing only runs when the used range reaches past the reserved rows. The last cell
            // joins the column name for the used column count with the used row count, and
            // everything from A7 to it is cleared.
            if(ExcelSheet.UsedRange.Rows.Count > SheetTitleRowIndex)
            {
                string lastCell = GetExcelColumnName(ExcelSheet.UsedRange.Columns.Count) + ExcelSheet.UsedRange.Rows.Count;
                CleanRange("A7", lastCell);
            }

            #endregion

            #region Has data

            // With no agencies the task stops after clearing, so the sheet keeps only its header
            // rows and PrepareSheetAfterLoading is not called.
            if (listOfRatingAgenciesData== null || listOfRatingAgenciesData.Count == 0)
            {
                Logger.Instance.Warning("Список рейтинговых агенств пуст");
                return;
            }

            #endregion

            #region Prepare data

            Logger.Instance.Debug("Данные для обновления списка рейтинговых агенств найдены, обрабатываем");

            // Data starts at row 7, directly below the title row. The two styles alternate per
            // agency, so each merged block gets one style and neighbouring blocks differ.
            int row = 7;
            Style sa = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleOne);
            Style sb = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleTwo);
            Style s = sa;
            foreach (RatingAgency ratingAgency in listOfRatingAgenciesData)
            {
                // The block height is the agency's scale count, or one row when it has no scales.
                // For example, an agency with three scales starting at row 7 covers A7:A9
                // and B7:B9, and the next agency starts at row 10.
                int rowHeight = ratingAgency.ListOfScales == null || ratingAgency.ListOfScales.Count == 0 ? 1 : ratingAgency.ListOfScales.Count;
                ExcelRange = ExcelSheet.Range[$"A{row}", $"A{row + rowHeight - 1}"];
                if (ExcelRange.Cells.Count > 1) ExcelRange.Merge();
                ExcelRange.Style = s;
                ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                ExcelRange.VerticalAlignment = XlVAlign.xlVAlignCenter;
                ExcelRange.Value2 = ratingAgency.Name;

                ExcelRange = ExcelSheet.Range[$"B{row}", $"B{row + rowHeight - 1}"];
                if (ExcelRange.Cells.Count > 1) ExcelRange.Merge();
                ExcelRange.Style = s;
                ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                ExcelRange.VerticalAlignment = XlVAlign.xlVAlignCenter;
                ExcelRange.Value2 = ratingAgency.Id;

                // A reference comparison against sa flips between the two style objects for the
                // next agency.
                s = (s == sa) ? sb : sa;
                row += rowHeight;
            }

            #endregion

            #region Sheet settings

            ExcelSheet.Columns["A"].AutoFit();

            #endregion

            #region Settings

            SheetColumnSettings tscmd = new SheetColumnSettings(EColumnFormattingType.Center);
            SheetColumnSettings tsmd = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Left);
            List<Tuple<string, SheetColumnSettings>[]> rows = new List<Tuple<string, SheetColumnSettings>[]>();
            // Scales are flattened in the same agency order as the merged blocks. Scale rows
            // therefore sit beside their agency block only while each block's height equals that
            // agency's scale count. Agencies without scales add one empty row here.
            foreach (RatingAgency ratingAgency in listOfRatingAgenciesData)
            {
                if (ratingAgency.ListOfScales == null || ratingAgency.ListOfScales.Count == 0)
                {
                    rows.Add(new[]
                    {
                        new Tuple<string, SheetColumnSettings>(string.Empty, tsmd),
                        new Tuple<string, SheetColumnSettings>(string.Empty, tscmd)
                    });
                }
                else
                {
                    for (int i = 0; i < ratingAgency.ListOfScales.Count; i++)
                    {
                        RatingScale scale = ratingAgency.ListOfScales[i];
                        rows.Add(new[]
                        {
                            new Tuple<string, SheetColumnSettings>(scale.Name, tsmd),
                            new Tuple<string, SheetColumnSettings>(scale.Id.ToString(), tscmd)
                        });
                    }
                }
            }

            // The guard protects the rows[0] lookup. Every row pairs the
            // same two settings objects, so the first row stands for both columns, and the scale
            // name and id are written from column 3, row 7.
            if (rows.Count > 0)
            {
                SetFieldSettings(rows[0].Select(c => c.Item2).ToList());
                UseFieldsForRows(3, 7, rows);
            }

            #endregion

            PrepareSheetAfterLoading();
            Logger.Instance.Debug("Поток закончил обновление списка рейтинговых агенств");
        }

        #endregion
    }
}
