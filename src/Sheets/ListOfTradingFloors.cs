/*
 * Builds an Excel sheet listing trading floors, one row per item with six columns. The constructor
 * loads this class's translation dictionary and registers the sheet. Process prepares the sheet
 * and writes the header on the calling thread, then hands the rows to ProcessTask on a thread-pool
 * task. ProcessTask sets column formatting, feeds each TradingFloor's fields through the base
 * class pagination calls in columnsOrder order, applies styles and formatting, and finishes the
 * sheet. TradingFloor turns one string dictionary into typed fields, falling back to 0 or empty
 * strings.
 */
#region

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZenteVex.I18N;
using Microsoft.Office.Interop.Excel;
using Thread1C;
using Range = Microsoft.Office.Interop.Excel.Range;

#endregion

namespace ZenteVex.Sheets
{
    public sealed class ListOfTradingFloors : Includes.Main
    {
        /// <summary>
        /// The dictionary is keyed by the class name, so the title in A3 and the column titles are
        /// looked up under this class's entries. The name passed to AddSheet is the sheet this
        /// class writes to.
        /// </summary>
        public ListOfTradingFloors()
        {
            _i18NDictionary = new Dictionary(GetType().Name);
            AddSheet("GalnerelTradingGrounds");
        }

        protected override void PrepareInterface()
        {
            base.PrepareInterface();
            // A3 gets the Russian title in the header style, above the column titles in row 6 set
            // by SheetTitleRowIndex.
            ExcelRange = ExcelSheet.Range["A3"];
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("title", ELanguage.Russian);
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();
        }

        /// <summary>
        /// Six widths, one per entry in ArraySheetTitlesKeys and in columnsOrder, in the same
        /// order. Adding a column means extending all three lists together.
        /// </summary>
        protected override List<float> ListCellsWidth => new List<float>
        {
            70f, 86f, 32f, 6f, 20f, 8f
        };

        protected override List<float> ListCellsHeight => new List<float>
        { 30f, 15f, 15f, 15f, 15f, 40f };

        /// <summary>
        /// Title positions must match the key positions in columnsOrder in ProcessTask, or titles
        /// sit over the wrong values.
        /// </summary>
        protected override string[] ArraySheetTitlesKeys =>
            new[]
            {
                "field_name", "field_name_full", "field_country_name", "field_mic", "field_acronym", "field_id"
            };

        protected override int SheetTitleRowIndex => 6;

        protected override Range HeaderContactBlock => ExcelSheet.Range["A1"];

        protected override Range HeaderMailBlock => ExcelSheet.Range["B1"];

        /// <summary>
        /// Preparation and the header run synchronously. The task is not awaited, so Process
        /// returns before any row is written.
        /// </summary>
        public void Process(List<TradingFloor> listOfTradingFloors)
        {
            PrepareSheetBeforeLoading();
            PrepareInterface();
            SetContentHeader();

            Task.Run(() => { ProcessTask(listOfTradingFloors); });
        }

        private void ProcessTask(List<TradingFloor> listOfTradingFloors)
        {
            Logger.Instance.Debug("Запущен поток для обновления списка торговых площадок");

            List<string> columnsOrder = new List<string>
            {
                "name", "full_name", "country_name", "mic", "acronym", "id"
            };

            List<string> columnCenter = new List<string>
            {
                "id"
            };

            // This list equals columnsOrder, so every column is auto-sized. Each name's 1-based
            // position goes to GetExcelColumnName, e.g. "id" at index 5 becomes column number 6.
            var sizesForColumns = new List<string> { "name", "full_name", "country_name", "mic", "acronym", "id" }
                .Select(c => GetExcelColumnName(columnsOrder.IndexOf(c) + 1)).ToList();
            var centerForColumn =
                columnCenter.Select(c => GetExcelColumnName(columnsOrder.IndexOf(c) + 1)).ToList();

            SetFormattingForColumns(ColumnFormattingType.AutoSize, sizesForColumns);
            SetFormattingForColumns(ColumnFormattingType.Center, centerForColumn);

            // With an empty list the pagination calls are skipped, but PrepareSheetAfterLoading
            // still runs, so the sheet is finished either way.
            if (listOfTradingFloors.Count > 0)
            {
                Logger.Instance.Debug("Данные для обновления списка торговых площадок найдены, обрабатываем");

                PaginationInitialize(listOfTradingFloors.Count, 7, 1, columnsOrder.Count + 1, 100);
                PaginationCleanWorkspace();

                foreach (var item in listOfTradingFloors)
                {
                    var columnIndex = 0;
                    // columnIndex follows the position in columnsOrder, so values land in the
                    // column order that the widths and titles assume.
                    foreach (var key in columnsOrder)
                    {
                        var columnExcelName = GetExcelColumnName(columnIndex + 1);
                        // The blank is written first, so a key with no matching case below still
                        // leaves an empty value for its column.
                        PaginationSetValueForColumn(columnIndex, "");
                        switch (key)
                        {
                            case "id":
                                PaginationSetValueForColumn(columnIndex, item.Id.ToString());
                                break;
                            case "name":
                                PaginationSetValueForColumn(columnIndex, item.Name);
                                break;
                            case "full_name":
                                PaginationSetValueForColumn(columnIndex, item.FullName);
                                break;
                            case "country_name":
                                PaginationSetValueForColumn(columnIndex, item.CountryName);
                                break;
                            case "mic":
                                PaginationSetValueForColumn(columnIndex, item.Mic);
                                break;
                            case "acronym":
                                PaginationSetValueForColumn(columnIndex, item.Acronym);
                                break;
                        }

                        columnIndex++;
                    }

                    PaginationAddStyleForRow(0);

                    PaginationNextItem();
                }

                // Styles and formatting are applied once, after every row has been recorded
                // through the pagination calls.
                PaginationApplyStyles();
                PaginationApplyFormatting();
            }

            PrepareSheetAfterLoading();

            Logger.Instance.Debug("Поток закончил обновление списка торговых площадок");
        }

        public class TradingFloor
        {
            public int Id { get; private set; }
            public string Name { get; private set; } = string.Empty;
            public string FullName { get; private set; } = string.Empty;
            public string CountryName { get; private set; } = string.Empty;
            public string Mic { get; private set; } = string.Empty;
            public string Acronym { get; private set; } = string.Empty;


            public TradingFloor(Dictionary<string, string> data)
            {
                // A missing, null or non-integer id leaves Id at 0; for example, "12a" fails
                // TryParse. Each string field likewise stays empty unless its key holds a non-null
                // value.
                if (data.ContainsKey("id") && data["id"] != null && int.TryParse(data["id"], out var id))
                {
                    Id = id;
                }

                if (data.ContainsKey("name") && data["name"] != null)
                {
                    Name = data["name"];
                }

                if (data.ContainsKey("full_name") && data["full_name"] != null)
                {
                    FullName = data["full_name"];
                }

                if (data.ContainsKey("country_name") && data["country_name"] != null)
                {
                    CountryName = data["country_name"];
                }

                if (data.ContainsKey("mic") && data["mic"] != null)
                {
                    Mic = data["mic"];
                }

                if (data.ContainsKey("acronym") && data["acronym"] != null)
                {
                    Acronym = data["acronym"];
                }
            }

            /// <summary>
            /// Returns null for null input; otherwise it returns one TradingFloor per dictionary,
            /// in the same order.
            /// </summary>
            public static List<TradingFloor> Parse(List<Dictionary<string, string>> data) =>
                data?.Select(c => new TradingFloor(c)).ToList();
        }
    }
}
