/*
 * Fills a hidden worksheet with the list of trading venues, one venue per row: name, full name,
 * country, MIC, acronym and id. Process runs the shared preparation on the caller's thread, then
 * runs ProcessTask on a thread-pool thread. That task clears earlier data rows, builds six text
 * cells per venue and hands the rows and their column settings to the base class. The overrides
 * give the base class column widths, header row heights, title keys, the title row index, a
 * localized title at A3, and cells A1 and B1 for the contact and mail blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Office.Interop.Excel;
using ZenteVex.Localization;
using ZenteVex.REST;
using ZenteVex.REST.Data;
using ZenteVex.Sheets.Includes;

using Excel = Microsoft.Office.Interop.Excel;

namespace ZenteVex.Sheets
{
    /**
     * Класс для абстрактного листа списка торговых площадок
     */
    public sealed class ListOfTradingGrounds : Main
    {
        /** конструктор класса ListOfTradingGrounds */
        public ListOfTradingGrounds()
            : base()
        {
            // добавляем скрытый лист
            AddSheet("GalnerelTradingGrounds", true);
        }

        /** метод обновления данных текущего листа списка торговых площадок
         * @var List<TradingGround> listTradingGroundsData - список торговых площадок
         */
        public void Process(List<TradingGround> listTradingGroundsData)
        {
            // This must finish before the task starts. Process returns while the task is still
            // filling the sheet.
            ProcessBase();
            // запускаем обработку данных в новом потоке
            Task.Run(() => { ProcessTask(listTradingGroundsData); });
        }

        /** 
         * {@inheritDoc}
         */
        protected override void PrepareInterface()
        {
            // Base preparation runs first, then the localized sheet title is written to A3 with
            // the header style. Refreshes clear only from row 7 down, so this title is kept.
            base.PrepareInterface();
            ExcelRange = ExcelSheet.Cells["A3"];
            ExcelRange.Value2 = LocalizationProvider.Translate(Name, "title");
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
        }

        /** {@inheritDoc} */
        protected override List<float> ListColumnsWidth
        {
            get
            {
                // Six widths in the same order as the title keys and the cells per venue; the
                // narrow widths 6 and 8 belong to the MIC and id columns.
                return new List<float>
                {
                    70,     // наименование
                    86,     // полное наименование
                    32,     // страна
                    6,      // MIC
                    20,     // acronym
                    8       // id
                };
            }
        }

        /** {@inheritDoc} */
        protected override List<float> ListCellsHeight
        {
            get
            {
                return new List<float>
                {
                    30,     // название листа
                    15,     // заголовки
                    15,     // заголовки
                    15,     // заголовки
                    15,
                    40
                };
            }
        }

        /** {@inheritDoc} */
        protected override String[] ArraySheetTitlesKeys
        {
            get
            {
                // Same six-column order as ListColumnsWidth and the row arrays built in
                // ProcessTask.
                return new String[] { "field_name", "field_name_full", "field_country_name", "field_mic", "field_acronym", "field_id" };
            }
        }

        /** {@inheritDoc} */
        protected override Int32 SheetTitleRowIndex
        {
            get
            {
                // Titles sit on row 6, and venues start at row 7.
                return 6;
            }
        }

        /** {@inheritDoc} */
        protected override Excel.Range HeaderContactBlock
        {
            get
            {
                // The contact and mail blocks sit at A1 and B1, above the title in A3.
                return ExcelSheet.Cells["A1"];
            }
        }

        /** {@inheritDoc} */
        protected override Excel.Range HeaderMailBlock
        {
            get
            {
                return ExcelSheet.Cells["B1"];
            }
        }

        /** метод обновления данных текущего листа списка торговых площадок (для вызова в отдельном потоке)
		 * @var List<TradingGround> listTradingGroundsData - список торговых площадок
		 */
        private void ProcessTask(List<TradingGround> listTradingGroundsData)
        {
            Logger.Instance.Debug("Запущен поток для обновления списка торговых площадок");

            // количество строк более шести, проводим очистку листа
            if (ExcelSheet.UsedRange.Rows.Count > SheetTitleRowIndex)
            {
                // A used range past row 6 means venues from an earlier load remain. They are
                // cleared from A7 to the corner built from the used range's column and row counts.
                // This happens before the null check, so a null or empty list leaves the data area
                // blank.
                String rangeName = String.Concat(GetExcelColumnName(ExcelSheet.UsedRange.Columns.Count), ExcelSheet.UsedRange.Rows.Count);
                CleanRange(String.Concat("A", SheetTitleRowIndex + 1), rangeName);
            }

            // данных нет
            if (listTradingGroundsData == null || listTradingGroundsData.Count == 0)
            {
                // With no venues the method stops after logging a warning, so no rows are written
                // and PrepareSheetAfterLoading is not called. The guard also ensures listUse[0]
                // below always has a row.
                Logger.Instance.Warning("Список торговых площадок пуст");
                return;
            }

            // данные есть - отобразим их
            Logger.Instance.Debug("Данные для обновления списка торговых площадок найдены, обрабатываем");

            // установим заранее настройки колонок для автонастройки
            SheetColumnSettings fullSettings = new SheetColumnSettings(EColumnFormattingType.AutoSize); // полное наименование торговой площадки
            // Only the id column is centered; the five text columns are auto-sized with no
            // alignment setting.
            SheetColumnSettings fixedSettings = new SheetColumnSettings(EColumnFormattingType.AutoSize, EColumnFormattingType.Center); // фиксированные значения

            // сформируем массив для вывода
            List<Tuple<String, SheetColumnSettings>[]> listUse = new List<Tuple<String, SheetColumnSettings>[]>();
            foreach (TradingGround element in listTradingGroundsData)
            {
                // Each array holds six cells in column order, and the id is turned into text with
                // ToString().
                listUse.Add(new Tuple<String, SheetColumnSettings>[] {
                    // наименование торговой площадки
                    new Tuple<String, SheetColumnSettings>( element.Name, fullSettings ),
                    // полное наименование
                    new Tuple<String, SheetColumnSettings>( element.FullName, fullSettings ),
                    // страна
                    new Tuple<String, SheetColumnSettings>( element.CountryName, fullSettings ),
                    // Mic
                    new Tuple<String, SheetColumnSettings>( element.MIC, fullSettings ),
                    // Acronym
                    new Tuple<String, SheetColumnSettings>( element.Acronym, fullSettings ),
                    // id торговой площадки
                    new Tuple<String, SheetColumnSettings>( element.Id.ToString(), fixedSettings )
                });
            }

            // установим заранее настройки колонок для автонастройки
            List<SheetColumnSettings> listColumnSettings = listUse[0].Select(c => c.Item2).ToList();
            // All rows share the same two settings objects, so the first row gives the settings
            // for every column.
            SetFieldSettings(listColumnSettings);

            UseFieldsForRows(1, SheetTitleRowIndex + 1, listUse);

            // обработка данных листа после загрузки
            PrepareSheetAfterLoading();

            Logger.Instance.Debug("Поток закончил обновление списка торговых площадок");
        }
    }
}
