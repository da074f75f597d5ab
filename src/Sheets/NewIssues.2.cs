/*
 * Fills the new-issues sheet from a list of string dictionaries, one row per issue.
 * ProcessNewIssues runs on the caller's thread: it prepares the sheet, writes the header, and puts
 * the selected countries and kinds in rows 3 and 4. It then starts a background task, so it
 * returns before any data is written. That task maps each of the 26 data keys to a column by its
 * position. It registers formatting for each column before the row loop, because the loop reads
 * that formatting back. It then writes every item through the pagination helpers.
 */
using ZenteVex.I18N;
using ZenteVex.Libs;
using ZenteVex.Sheets.Includes;
using Microsoft.Office.Interop.Excel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZenteVex.Sheets
{
    public sealed class NewIssues : Main
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public NewIssues()
        {
            // The translation dictionary is keyed by this class's type name, so the "countries",
            // "kinds" and column title keys are looked up under that name.
            _i18NDictionary = new Dictionary(GetType().Name);

            AddSheet("GalnerelNewIssues", true);
        }

        /// <summary>
        /// Getting list of widths for cells in header of sheet
        /// </summary>
        protected override List<float> ListCellsWidth =>
            new List<float> { 11.86f, 16.43f, 15.29f, 10.57f, 9.71f, 8.43f, 13, 10.57f, 12.71f, 14.29f, 13.15f, 21, 21, 21, 15.86f, 11.71f, 11.43f, 11.5f, 12.57f, 15.43f, 13.29f, 10, 13.14f, 16.71f, 11.7f, 28.14f };

        /// <summary>
        /// Getting list of heights for cells in header of sheet
        /// </summary>
        protected override List<float> ListCellsHeight =>
            new List<float> { 30, 15, 15, 15, 15, 15, 39 };

        /// <summary>
        /// Title keys are given in the same order as the fields list in ProcessNewIssuesTask.
        /// Position n here titles the column that receives field n. For example, "issue" is second
        /// and sits over "document".
        /// </summary>
        protected override string[] ArraySheetTitlesKeys =>
            new string[] { "end_of_placement", "issue", "country", "issuer", "sector", "industry", "currency", "issue_status", "issue_kind", "current_coupon_rate", "coupon_frequency", "announced_volume_new", "issue_amount", "outstanding_volume", "nominal_settlement_amount", "maturity_date", "nearest_put_date", "nearest_call_date", "isin", "isin_144a", "state_reg_number", "cusip_regs", "cusip_144a", "initial_issue_price", "yield_at_pricing", "agents" };

        /// <summary>
        /// Column titles go in row 7, and PaginationInitialize starts the data at row 8.
        /// </summary>
        protected override int SheetTitleRowIndex =>
            7;

        /// <summary>
        /// Processing and updating information about new issues
        /// </summary>
        /// <param name="listOfNewIssuesItems">List of new issues items</param>
        /// <param name="countriesName">Countries name</param>
        /// <param name="kindsName">Kinds name</param>
        public void ProcessNewIssues(List<Dictionary<string, string>> listOfNewIssuesItems, string countriesName, string kindsName)
        {
            // These three calls must run before the Task.Run below, so that the sheet and header
            // exist before the background task writes into it.
            PrepareSheetBeforeLoading();

            PrepareInterface();

            SetContentHeader();

            // Adding country selected
            ExcelRange = ExcelSheet.Cells[3, 1];

            ExcelRange.Value2 = string.Concat(
                _i18NDictionary.GetTranslation("countries"),
                " ",
                countriesName);

            // Adding header style
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            // Only an exact empty string is replaced by the "all kinds" text. A null kindsName is
            // kept, and string.Concat treats it as empty.
            if (kindsName == string.Empty) kindsName = _i18NDictionary.GetTranslation("kinds_all_checked");

            // Adding kind selected
            ExcelRange = ExcelSheet.Cells[4, 1];

            ExcelRange.Value2 = string.Concat(
                _i18NDictionary.GetTranslation("kinds"),
                " ",
                kindsName);

            // Adding header style
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            // Loading runs on a thread-pool task, so this method returns as soon as the header
            // rows are written.
            Task.Run(() =>
            {
                ProcessNewIssuesTask(listOfNewIssuesItems);
            });
        }

        /// <summary>
        /// Separate process task for updating data
        /// </summary>
        /// <param name="listOfNewIssuesItems">List of new issues items</param>
        private void ProcessNewIssuesTask(List<Dictionary<string, string>> listOfNewIssuesItems)
        {
            Common.Logger.Instance.Debug("Запущен поток для обновления данных по новым выпускам эмиссий");

            // The order of this list sets the column layout: field i goes to column i + 1. It must
            // stay aligned with ArraySheetTitlesKeys and ListCellsWidth, which each have 26
            // entries.
            List<string> fields = new List<string> {
                "date_of_end_placing",
                "document",
                "emitent_country_name",
                "emitent_name",
                "emitent_type_name",
                "emitent_branch_name",
                "currency_name",
                "status_name",
                "kind_name",
                "curr_coupon_rate",
                "cupon_period",
                "announced_volume_new",
                "placed_volume_new",
                "outstanding_volume",
                "nominal_price",
                "maturity_date",
                "offert_date_put",
                "offert_date_call",
                "isin_code",
                "isin_code_144a",
                "state_reg_number",
                "cusip_regs",
                "cusip_144a",
                "price_of_primary_placing",
                "income_of_primary_placing",
                "agents"
            };

            // A field may appear in several of these lists. For example, placed_volume_new is
            // text, numeric and fixed-length, and each list is applied to it.
            List<string> formattingTextList = new List<string> {
                "document",
                "emitent_country_name",
                "emitent_name",
                "emitent_type_name",
                "emitent_branch_name",
                "status_name",
                "kind_name",
                "placed_volume_new",
                "isin_code",
                "isin_code_144a",
                "state_reg_number",
                "cusip_regs",
                "cusip_144a",
                "agents"
            };

            List<string> formattingCenterList = new List<string> {
                "date_of_end_placing",
                "emitent_country_name",
                "emitent_type_name",
                "emitent_branch_name",
                "currency_name",
                "status_name",
                "kind_name",
                "maturity_date",
                "offert_date_put",
                "offert_date_call",
                "isin_code",
                "isin_code_144a",
                "state_reg_number",
                "cusip_regs",
                "cusip_144a"
            };

            List<string> formattingNumericList = new List<string> {
                "curr_coupon_rate",
                "cupon_period",
                "announced_volume_new",
                "placed_volume_new",
                "outstanding_volume",
                "nominal_price",
                "price_of_primary_placing",
                "income_of_primary_placing"
            };

            List<string> formattingIntNumericList = new List<string> { "cupon_period" };

            List<string> formattingDataList = new List<string> { "date_of_end_placing", "maturity_date", "offert_date_put", "offert_date_call" };

            // The values are digit counts passed on with each column. Here
            // price_of_primary_placing gets 4 and the other entries get 2.
            Dictionary<string, int> formattingFixedNumericLengthList = new Dictionary<string, int> {
                { "curr_coupon_rate", 2 },
                { "announced_volume_new", 2 },
                { "placed_volume_new", 2 },
                { "outstanding_volume", 2 },
                { "price_of_primary_placing", 4 },
                { "income_of_primary_placing", 2 }
            };

            Dictionary<string, int> formattingMinimumNumericLengthList = new Dictionary<string, int> {
                { "nominal_price", 2 }
            };

            // Turns field names into column names through their 1-based position. For example,
            // "document" has index 1, so it maps to column number 2.
            List<string> textColumnsList = formattingTextList
                .Select(c => GetExcelColumnName(fields.IndexOf(c) + 1))
                .ToList();

            List<string> centerColumnsList = formattingCenterList
                .Select(c => GetExcelColumnName(fields.IndexOf(c) + 1))
                .ToList();

            List<string> numericColumnsList = formattingNumericList
                .Select(c => GetExcelColumnName(fields.IndexOf(c) + 1))
                .ToList();

            List<string> intNumericColumnsList = formattingIntNumericList
                .Select(c => GetExcelColumnName(fields.IndexOf(c) + 1))
                .ToList();

            List<string> dateColumnsList = formattingDataList
                .Select(c => GetExcelColumnName(fields.IndexOf(c) + 1))
                .ToList();

            // Same position mapping as above, with the digit count kept as the dictionary value.
            Dictionary<string, int> fixedNumericLengthColumnsList = formattingFixedNumericLengthList
                .ToDictionary(c => GetExcelColumnName(fields.IndexOf(c.Key) + 1), c => c.Value);

            Dictionary<string, int> minimumNumericLengthColumnsList = formattingMinimumNumericLengthList
                .ToDictionary(c => GetExcelColumnName(fields.IndexOf(c.Key) + 1), c => c.Value);

            // Formatting is registered before the row loop because IsExistsFormattingInColumn
            // reads it back for each value.
            SetFormattingForColumns(ColumnFormattingType.AutoSize, textColumnsList);

            SetFormattingForColumns(ColumnFormattingType.Center, centerColumnsList);

            SetFormattingForColumns(ColumnFormattingType.Numeric, numericColumnsList);

            SetFormattingForColumns(ColumnFormattingType.IntNumeric, intNumericColumnsList);

            SetFormattingForColumns(ColumnFormattingType.Date, dateColumnsList);

            SetFormattingForColumnsWithParameters(ColumnFormattingType.FixedNumericLength, fixedNumericLengthColumnsList);

            SetFormattingForColumnsWithParameters(ColumnFormattingType.MinimumNumericLength, minimumNumericLengthColumnsList);

            // With an empty list no rows are written, but the column formatting above and
            // PrepareSheetAfterLoading still run.
            if (listOfNewIssuesItems.Count > 0)
            {
                Common.Logger.Instance.Debug("Данные для обновления новых выпусков эмиссий найдены, обрабатываем");

                // Passes the item count, the first data row (8, just below the title row), and
                // fields.Count + 1 (27).
                PaginationInitialize(listOfNewIssuesItems.Count, 8, 1, fields.Count + 1, 100);

                PaginationCleanWorkspace();

                foreach (Dictionary<string, string> data in listOfNewIssuesItems)
                {
                    // index is both the field position and the 0-based column passed to the
                    // pagination calls, so it must advance once for every field.
                    int index = 0;

                    foreach (string field in fields)
                    {
                        string columnName = GetExcelColumnName(index + 1);

                        // An empty value is set first, so a column still gets an empty value when
                        // the key is missing or the value is skipped below.
                        PaginationSetValueForColumn(index, "");

                        if (data.ContainsKey(field))
                        {
                            var value = data[field];

                            // Empty, null and "0" all leave the cell blank, so a true zero, such
                            // as a zero coupon, shows as empty.
                            if (value == string.Empty || value == "0" || value == null)
                            {
                                // Advancing before continue keeps later fields in their own
                                // columns; without it, every later value would shift one column
                                // left.
                                index++;

                                continue;
                            }

                            // The check is by column name, so it depends on
                            // SetFormattingForColumns having registered the Numeric columns
                            // earlier.
                            if (IsExistsFormattingInColumn(ColumnFormattingType.Numeric, columnName))
                                value = value.ToDoubleString();

                            // Date fields come in as Unix timestamps and are converted to the
                            // MySQL date format before they are written.
                            if (IsExistsFormattingInColumn(ColumnFormattingType.Date, columnName))
                                value = Utils.UnixTimeStampToMySqlFormat(value);

                            PaginationSetValueForColumn(index, value);
                        }

                        index++;
                    }

                    // Row style is added once per item, after all 26 columns are set and before
                    // moving to the next item.
                    PaginationAddStyleForRow();

                    PaginationNextItem();
                }

                // Apply styles and formatting
                PaginationApplyStyles();

                // Styles and formatting are applied once, after all rows are added, rather than
                // row by row.
                PaginationApplyFormatting();
            }

            PrepareSheetAfterLoading();

            Common.Logger.Instance.Debug("Поток закончил обновление данных по новым выпускам эмиссий");
        }
    }
}
