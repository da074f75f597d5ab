/*
 * Builds an issuer's financial-statement sheet in Excel: a header with issuer, report and period
 * lines, then up to five statement blocks filled on a background task. The nomenclature rows
 * arrive flat and are linked into one tree per report type through pid, then sorted by order or
 * id. For each block, the sheet gets a title, date columns and nomenclature labels, and the code
 * records which column each date landed in and which row each code landed in. Those two position
 * maps let the value pass put every figure into its cell. Block placement reads the sheet's last
 * used row and column, so the fill order of the blocks decides the layout.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using ZenteVex.Sheets.Helpers;
using Microsoft.Office.Interop.Excel;
using Label = System.Windows.Forms.Label;

#endregion

namespace ZenteVex.Sheets
{
    public sealed class IssuerReport : Includes.Main
    {
        /// <summary>
        ///     Иерархический список номенклатуры для нужнного отчета
        /// </summary>
        private List<IssuerReportNomenclature> _listNomenclatures;

        public IssuerReport()
        {
            // Every translation lookup below ("issuer", "report_N", "indicators", "indicator_105")
            // is resolved through this dictionary, which is keyed by this type's name.
            _i18NDictionary = new I18N.Dictionary(GetType().Name);

            AddSheet("GalnerelIssuerReport", true);
        }

        /// <summary>
        /// Each access builds a new list, so changing a returned list does not affect the next
        /// read.
        /// </summary>
        protected override List<float> ListCellsWidth => new List<float> {20f, 22f, 62f};

        protected override List<float> ListCellsHeight => new List<float> {30f};

        protected override Range HeaderContactBlock => ExcelSheet.Range["B1"];

        protected override Range HeaderMailBlock => ExcelSheet.Range["C1"];

        public void ProcessIssuerReport(
            string issuerName,
            string reportName,
            string dateStart,
            string dateEnd,
            List<Dictionary<string, string>> listOfNomenclatureItems,
            List<Dictionary<string, string>> listOfMsfoRealSectorItems,
            List<Dictionary<string, string>> listOfMsfoFinSectorItems,
            List<Dictionary<string, string>> listOfRsbuBalanceItems,
            List<Dictionary<string, string>> listOfRsbuProfitAndLossItems,
            List<Dictionary<string, string>> listOfCashFlowItems)
        {
            PrepareSheetBeforeLoading();

            //
            // Заголовок с логотипом и контактной информацией
            //
            SetContentHeader();

            //
            // Интформация об эмитенте, отчете, периоде
            //
            var headerStyle = CellStyleHelper.GetHeaderStyle();

            // Rows 3 to 5 hold the issuer, report name and period. The body clearing in
            // ProcessIssuerReportTask starts at A6, so these rows survive a refresh.
            ExcelRange = ExcelSheet.Range["A3"];
            ExcelRange.Value2 = $"{_i18NDictionary.GetTranslation("issuer")} {issuerName}";
            ExcelRange.Style = headerStyle;

            ExcelRange = ExcelSheet.Range["A4"];
            ExcelRange.Value2 = $"{_i18NDictionary.GetTranslation("report")} {reportName}";
            ExcelRange.Style = headerStyle;

            ExcelRange = ExcelSheet.Range["A5"];
            ExcelRange.Value2 = $"{_i18NDictionary.GetTranslation("period")} {dateStart} - {dateEnd}";
            ExcelRange.Style = headerStyle;

            // Filling runs on a thread-pool task, so this method returns before any data is
            // written. The catch logs the exception and still makes the closing
            // PrepareSheetAfterLoading call when parsing or filling throws, for example when
            // int.Parse meets a non-numeric id.
            Task.Run(() =>
            {
                try
                {
                    ProcessIssuerReportTask(listOfNomenclatureItems, listOfMsfoRealSectorItems, listOfMsfoFinSectorItems,
                        listOfRsbuBalanceItems, listOfRsbuProfitAndLossItems, listOfCashFlowItems);
                }
                catch (Exception e)
                {
                    Logger.Instance.Debug($"Ошибка при обновлении данных по финансовой отчетности: {e}");
                    PrepareSheetAfterLoading();
                }
            });
        }

        private void ProcessIssuerReportTask(
            List<Dictionary<string, string>> listOfNomenclatureItems,
            List<Dictionary<string, string>> listOfMsfoRealSectorItems,
            List<Dictionary<string, string>> listOfMsfoFinSectorItems,
            List<Dictionary<string, string>> listOfRsbuBalanceItems,
            List<Dictionary<string, string>> listOfRsbuProfitAndLossItems,
            List<Dictionary<string, string>> listOfCashFlowItems)
        {
            Logger.Instance.Debug("Запущен поток для обновления данных по финансовой отчетности");
            var icolumn = GetLastColumn();
            var scolumn = GetExcelColumnName(icolumn);
            var irow = GetLastRow();
            var srow = irow + 1;

            // Clears from A6 to the last used column and one row past the last used row, keeping
            // the header rows. This must come first because block placement is computed from
            // GetLastRow and GetLastColumn, and stale content would push new blocks further down
            // and right.
            CleanRange(ExcelSheet.Range["A6", scolumn + srow]);

            //
            // Прасим номенклатуру
            //
            Logger.Instance.Debug("Парсинг данных номенклатуры");
            // The field must be parsed and sorted before any FillData call, because
            // FillTranslationsForBlock reads it to find each block's tree.
            _listNomenclatures = ParseNomenclature(listOfNomenclatureItems);

            //
            // Сортируем номенклатуру
            //
            Logger.Instance.Debug("Сортировка номенклатуры");
            SortNomenclature(_listNomenclatures);

            // Without any tree, no block is written at all, even when the value lists hold data.
            if (_listNomenclatures != null && _listNomenclatures.Count > 0)
            {
                // The order matters. Balance goes at column 1 below the header, and P&L is pinned
                // to row 7 to its right. The two MSFO blocks go below everything written so far at
                // column 1, and CashFlow is pinned to row 7 right of the widest content. A block
                // skipped for empty data shifts where the following ones land.
                FillData(EIssuerReport.RsbuBalance, listOfRsbuBalanceItems);

                FillData(EIssuerReport.RsbuProfitAndLoss, listOfRsbuProfitAndLossItems);

                FillData(EIssuerReport.MsfoRealSector, listOfMsfoRealSectorItems);

                FillData(EIssuerReport.MsfoFinSector, listOfMsfoFinSectorItems);

                FillData(EIssuerReport.CashFlow, listOfCashFlowItems);
            }
            else
            {
                Logger.Instance.Debug("Пустой отсортированный список с номенклатурой, что-то не так");
            }

            PrepareSheetAfterLoading();

            Logger.Instance.Debug("Поток закончил обновление данных по финансовой отчетности");
        }

        private void FillData(EIssuerReport reportType, List<Dictionary<string, string>> items)
        {
            Logger.Instance.Debug(reportType.ToDebugStringFillingStart());

            // A null or empty value list writes nothing, not even the block title, so the next
            // block takes this block's place.
            if (items == null || items.Count == 0)
            {
                Logger.Instance.Debug(reportType.ToDebugStringDataEmpty());
                return;
            }

            // Dates are collected first because the date columns must be written and their
            // positions recorded before values can be placed.
            var dataDates = GetDataDatesForReport(items);

            var dataPositions = FillTranslationsForBlock(reportType, dataDates);

            FillValuesForBlock(items, dataPositions);

            Logger.Instance.Debug(reportType.ToDebugStringFillingFinish());
        }

        /// <summary>
        ///     Получаем и заполняем даты для заголовков блоков по фин. отчетности из API
        /// </summary>
        /// <param name="reportItems"></param>
        private List<DateTime> GetDataDatesForReport(List<Dictionary<string, string>> reportItems)
        {
            // Dates keep first-seen order with duplicates removed, and that order becomes the
            // left-to-right column order. An item whose date fails to parse still adds a column,
            // for timestamp 0.
            var dates = new List<DateTime>();
            foreach (var item in reportItems)
            {
                if (item.ContainsKey("date"))
                {
                    if (!Libs.Utils.TryConvertToDouble(item["date"], out var date))
                    {
                        date = 0;
                    }

                    var dateTime = Libs.Utils.UnixTimeStampToDateTime(date);
                    // DateTime equality compares values, so items with the same timestamp share
                    // one column.
                    if (!dates.Contains(dateTime))
                    {
                        dates.Add(dateTime);
                    }
                }
            }

            return dates;
        }

        private void FillValuesForBlock(List<Dictionary<string, string>> reportItems,
                                        Dictionary<string, Dictionary<string, int>> dataPositions)
        {
            // Codes listed here get two decimals; every other numeric code gets an integer format.
            var fixedColumns = new List<string> {"71", "72", "73", "74", "75", "76", "105"};

            foreach (var item in reportItems)
            {
                // Items without a usable date have no column to go in, so none of their values are
                // written.
                if (!item.ContainsKey("date") || string.IsNullOrEmpty(item["date"]))
                {
                    continue;
                }

                if (!Libs.Utils.TryConvertToDouble(item["date"], out var date))
                {
                    date = 0;
                }

                // The key uses the same conversion FillTranslationsForBlock used when it recorded
                // the date columns, so an item's date matches its column header. A date with no
                // recorded column is skipped.
                var dataDate = Libs.Utils.DateTimeToMySqlFormat(Libs.Utils.UnixTimeStampToDateTime(date));
                if (!dataPositions["dates"].ContainsKey(dataDate))
                {
                    continue;
                }

                var sexcel = GetExcelColumnName(dataPositions["dates"][dataDate]);
                // Every key of the item is tried as a code, including "date". Keys with no
                // recorded row, such as the skipped codes 103 and 106 or codes missing from the
                // tree, are ignored.
                foreach (var itemValue in item)
                {
                    var code = itemValue.Key;
                    var val = itemValue.Value;
                    if (val == string.Empty || val == null)
                    {
                        val = "-";
                    }

                    if (!dataPositions["codes"].ContainsKey(code))
                    {
                        continue;
                    }

                    // Despite its name, column holds the row number recorded for the code. For
                    // example, date column 4 gives "D", and a code recorded at row 12 gives cell
                    // D12.
                    var column = dataPositions["codes"][code];

                    ExcelRange = ExcelSheet.Range[sexcel + column];
                    // Codes 101, 102 and 104 are written as received. Every other code is
                    // converted to a numeric string, right-aligned and formatted as an integer, or
                    // with two decimals when listed in fixedColumns. An empty value has already
                    // become "-" before this conversion.
                    if (code != "101"
                        && code != "102"
                        && code != "104")
                    {
                        val = Libs.Utils.ToDoubleString(val);

                        ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignRight;
                        ExcelRange.NumberFormat = CellFormat.ToIntNumeric();

                        if (fixedColumns.Contains(code))
                        {
                            ExcelRange.NumberFormat = CellFormat.ToFixedNumeric(2);
                        }
                    }

                    ExcelRange.Value = val;
                    // AutoFit runs after each cell, so the column ends up sized to the widest
                    // value written into it.
                    ExcelRange.EntireColumn.AutoFit();
                }
            }
        }

        /// <summary>
        /// Заполняем переводимые названия блоков и элементов по фин. отчетности
        /// </summary>
        /// <param name="reportType"></param>
        /// <param name="dataDates"></param>
        private Dictionary<string, Dictionary<string, int>> FillTranslationsForBlock(EIssuerReport reportType,
            List<DateTime> dataDates)
        {
            // "dates" maps a formatted date to its column number, and "codes" maps a nomenclature
            // code to its row number; FillValuesForBlock reads both.
            var dataPositions = new Dictionary<string, Dictionary<string, int>>
            {
                { "dates", new Dictionary<string, int>() }, { "codes", new Dictionary<string, int>() }
            };

            // Смещение по строкам
            int row = GetLastRow() + 2;

            // Стартовая позиция колонок
            var column = 1;

            // Смещаем последний блок добавленный в прошлый раз
            if (reportType == EIssuerReport.RsbuProfitAndLoss)
            {
                // Other blocks start two rows below the last used row, leaving one blank row, at
                // column 1. P&L instead starts at row 7 beside the previous content, with an empty
                // gap column of width 20. For example, a last used column of 5 (E) puts the block
                // at column 7 (G), and F becomes the gap.
                row = 7;

                column = GetLastColumn() + 2;

                ExcelSheet.Columns[column - 1].ColumnWidth = 20;
            }
            else if (reportType == EIssuerReport.CashFlow)
            {
                // CashFlow follows the same rule; since it is filled after the MSFO blocks, the
                // last used column covers every earlier block.
                row = 7;

                column = GetLastColumn() + 2;

                ExcelSheet.Columns[column - 1].ColumnWidth = 20;
            }

            // Буквенное имя стартовой колонки
            var scolumn = GetExcelColumnName(column);

            ExcelSheet.Rows[row].RowHeight = 28;

            // Заголовок блока
            ExcelRange = ExcelSheet.Range[scolumn + row];
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();
            // The title key is built from the enum's integer value, so each report type needs a
            // matching "report_N" translation.
            ExcelRange.Value2 = _i18NDictionary.GetTranslation($"report_{(int) reportType}");

            // Смещение
            row++;

            ExcelSheet.Rows[row].RowHeight = 24;

            // Заголовок списка номенклатур
            ExcelRange = ExcelSheet.Range[scolumn + row];
            ExcelRange.Style = CellStyleHelper.GetTypeThreeStyle();
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("indicators");
            ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignLeft;
            ExcelRange.EntireColumn.ColumnWidth = 25;

            // Форматирование пустых столбцов
            ExcelRange = ExcelSheet.Range[GetExcelColumnName(column + 1) + row,
                GetExcelColumnName(column + 2) + row];
            ExcelRange.Style = CellStyleHelper.GetTypeThreeStyle();
            // The label area spans the block's first three columns: the indicator column is 25
            // wide, and the two after it are 49 wide for CashFlow and 31 otherwise.
            ExcelRange.EntireColumn.ColumnWidth = reportType == EIssuerReport.CashFlow ? 49 : 31;

            // Список названий даты, каждая колонка - одна дата из АПИ
            var curColumn = column + 3;
            // Dates start three columns right of the block start. With a block at column 1, the
            // first date goes in column 4 (D), the next in E, and so on.
            foreach (var dataDate in dataDates)
            {
                var sexcel = GetExcelColumnName(curColumn);

                ExcelRange = ExcelSheet.Range[sexcel + row];
                ExcelRange.Value2 = dataDate;
                ExcelRange.Style = CellStyleHelper.GetTypeThreeStyle();
                ExcelRange.NumberFormat = CellFormat.ToDate("DD/MM/YYYY");
                ExcelRange.EntireColumn.ColumnWidth = 11;

                // The column is recorded under the same string key that FillValuesForBlock builds
                // from each item's date.
                dataPositions["dates"].Add(Libs.Utils.DateTimeToMySqlFormat(dataDate), curColumn);

                curColumn++;
            }

            row++;

            /** Отображаем номенклатуру по счетам и данные */
            var nomenclature = _listNomenclatures
                .FirstOrDefault(c => c.reportType == reportType);

            if (nomenclature != null)
            {
                var ns = new List<IssuerReportNomenclature>();
                // Flattens the report's tree into ns through ToList; the first flattened entry is
                // removed and produces no row.
                nomenclature.ToList(ref ns);
                ns.RemoveAt(0);

                var i = 0;
                foreach (var itemNomenclature in ns)
                {
                    // Пропускаем данные по кодам 103 и 106
                    if (itemNomenclature.code == "103"
                        || itemNomenclature.code == "106")
                    {
                        continue;
                    }

                    // The label for code 105 is replaced with a translation; the value row for the
                    // code is recorded as usual.
                    if (itemNomenclature.code == "105")
                    {
                        itemNomenclature.name = _i18NDictionary.GetTranslation("indicator_105");
                    }

                    ExcelRange = ExcelSheet.Range[scolumn + row];
                    ExcelRange.Value2 = itemNomenclature.name;
                    // The range runs from the label column to the last date column, so row styling
                    // covers the whole block width. With no dates it ends at column + 2.
                    ExcelRange = ExcelSheet.Range[scolumn + row, GetExcelColumnName(curColumn - 1) + row];
                    if (!string.IsNullOrEmpty(itemNomenclature.code))
                    {
                        // Rows without a code get no position and therefore no values.
                        // Dictionary.Add throws on a code repeated within one block, and the
                        // task's catch logs that exception.
                        dataPositions["codes"].Add(itemNomenclature.code, row);
                    }

                    // Форматирование заголовков категорий т.е. одиночные по уровню
                    if (string.IsNullOrEmpty(itemNomenclature.code)
                        || itemNomenclature.code == "1700"
                        || itemNomenclature.code == "1600")
                    {
                        i = 0;
                        ExcelRange.Style = CellStyleHelper.GetTypeFourStyle();

                        var style = ExcelRange.Borders[XlBordersIndex.xlEdgeTop];
                        style.Weight = XlBorderWeight.xlMedium;
                        style.LineStyle = XlLineStyle.xlContinuous;
                        style.Color = ColorTranslator.ToOle(Color.FromArgb(191, 191, 191));
                        style = ExcelRange.Borders[XlBordersIndex.xlEdgeBottom];
                        style.Weight = XlBorderWeight.xlMedium;
                        style.LineStyle = XlLineStyle.xlContinuous;
                        style.Color = ColorTranslator.ToOle(Color.FromArgb(191, 191, 191));
                    }
                    else
                    {
                        // Форматирование последующих строк так, чтобы были полосы через одну
                        ExcelRange.Style = CellStyleHelper.GetTypeOneStyle();
                        if (i == 1)
                        {
                            ExcelRange.Style = CellStyleHelper.GetTypeTwoStyle();
                        }
                    }

                    // Stripe trace: a header sets i to 0 and this toggle makes it 1. The first row
                    // after a header then gets type two, the next type one, and so on alternately.
                    i = i == 0 ? 1 : 0;

                    row++;
                }
            }

            // Возвращаем ячейки с финонсовыми данными, ключи по строкам и столбцам
            return dataPositions;
        }

        /// <summary>
        ///     Парсим список номенклатуры из API
        /// </summary>
        /// <param name="nomenclatureItems"></param>
        /// <returns></returns>
        private List<IssuerReportNomenclature>
            ParseNomenclature(List<Dictionary<string, string>> nomenclatureItems)
        {
            var bufferNomenclatures = new List<IssuerReportNomenclature>();
            if (nomenclatureItems == null)
            {
                // A null list yields no trees, so SortNomenclature returns early and
                // ProcessIssuerReportTask logs the empty list and writes no blocks.
                return bufferNomenclatures;
            }

            foreach (var item in nomenclatureItems)
            {
                // Items missing any of these three keys are skipped. The values themselves go
                // through int.Parse, so a non-numeric one throws out of the whole parse instead of
                // skipping the item.
                if (!item.ContainsKey("report_id")
                    || !item.ContainsKey("id")
                    || !item.ContainsKey("order"))
                {
                    continue;
                }

                var id = int.Parse(item["id"]);
                var order = int.Parse(item["order"]);
                var reportTypeId = int.Parse(item["report_id"]);
                // A report_id that matches no EIssuerReport member drops the item.
                if (!Enum.IsDefined(typeof(EIssuerReport), reportTypeId))
                {
                    continue;
                }

                var reportType = (EIssuerReport) reportTypeId;

                // A missing or empty pid becomes 0, which makes the item top-level.
                var pid = 0;
                if (item.ContainsKey("pid") && !string.IsNullOrEmpty(item["pid"]))
                {
                    pid = int.Parse(item["pid"]);
                }

                string code = null;
                if (item.ContainsKey("code"))
                {
                    code = item["code"];
                }

                string name = null;
                if (item.ContainsKey("name"))
                {
                    name = item["name"];
                }

                var nomenclature = new IssuerReportNomenclature(id, order, reportType, code, name, pid);
                bufferNomenclatures.Add(nomenclature);
            }

            var nomenclatures = new List<IssuerReportNomenclature>();
            // Linking runs as a second pass after all nodes exist, so a child may come before its
            // parent in the input. The parent lookup matches ids across every report type and
            // takes the first match. Nodes with pid 0 or an unmatched pid go under a synthetic
            // root (id 0, order 0), created once per report type, and only these roots are
            // returned.
            foreach (var nomenclature in bufferNomenclatures)
            {
                if (nomenclature.pid > 0)
                {
                    var findPidNomenclature = bufferNomenclatures.FirstOrDefault(c =>
                        c.id == nomenclature.pid);

                    if (findPidNomenclature != null)
                    {
                        nomenclature.parent = findPidNomenclature;
                        findPidNomenclature.childs.Add(nomenclature);

                        continue;
                    }
                }

                var report = nomenclatures.FirstOrDefault(c => c.reportType == nomenclature.reportType);
                if (report == null)
                {
                    report = new IssuerReportNomenclature(0, 0, nomenclature.reportType);
                    nomenclatures.Add(report);
                }

                nomenclature.parent = report;
                report.childs.Add(nomenclature);
            }

            return nomenclatures;
        }

        /// <summary>
        ///     Сортируем список номенклатур
        /// </summary>
        private void SortNomenclature(List<IssuerReportNomenclature> listNomenclatures)
        {
            if (listNomenclatures == null || listNomenclatures.Count == 0)
            {
                return;
            }

            // Roots are ordered by enum value. Children keep input order until the sorts below.
            listNomenclatures.Sort((a, b) => a.reportType.CompareTo(b.reportType));
            foreach (var item in listNomenclatures)
            {
                // Top-level children are always sorted by descending order, even when every order
                // is 0; OrderByDescending is stable, so they then keep input order.
                item.childs = item.childs.OrderByDescending(c => c.order).ToList();
                // Children of top-level nodes and of their children are sorted through
                // SortNomenclatureChilds; nodes deeper than that keep parse order.
                foreach (var item_2 in item.childs)
                {
                    if (item_2.childs.Count != 0)
                    {
                        // Passing the childs field by ref lets the newly built sorted list replace
                        // it on the node.
                        SortNomenclatureChilds(ref item_2.childs);
                    }

                    foreach (var item_3 in item_2.childs)
                    {
                        if (item_3.childs.Count != 0)
                        {
                            SortNomenclatureChilds(ref item_3.childs);
                        }
                    }
                }
            }
        }

        private void SortNomenclatureChilds(ref List<IssuerReportNomenclature> listNomenclatureChilds)
        {
            // For example, orders 3, 0, 7 give 7, 3, 0. If every order is 0, ids 12, 10, 11 give
            // 10, 11, 12.
            if (listNomenclatureChilds.Any(c => c.order != 0))
            {
                // Есть поле с порядком - отсортируем по полю!
                listNomenclatureChilds = listNomenclatureChilds.OrderByDescending(c => c.order).ToList();
            }
            else
            {
                listNomenclatureChilds = listNomenclatureChilds.OrderBy(c => c.id).ToList();
            }
        }
    }
}
