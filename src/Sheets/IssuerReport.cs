/*
 * Fills one worksheet with an issuer's report on a background task: three header lines, then
 * sections of indicator rows with one value column per reporting date. Process starts the work;
 * ProcessTask writes the header, clears old output, builds and sorts the indicator tree into
 * _listNomenclature, and calls FillData once per section in a fixed order. For each section,
 * FillTranslationsForBlock draws the titles, date columns and indicator rows and returns where
 * each date column and code row landed. FillValuesForBlock then uses those positions to place
 * every value. All Excel writes go through the shared ExcelRange field, which each step reassigns
 * just before it uses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZenteVex.REST.Data;
using ZenteVex.Sheets.Helpers;
using ZenteVex.Sheets.Includes;
using Microsoft.Office.Interop.Excel;
using ZenteVex.Libs;
using ZenteVex.Localization;
using System.Drawing;

namespace ZenteVex.Sheets
{
    /// <summary>
    /// Layout and styling data come from the overrides below, and the filling logic sits in the
    /// private methods that ProcessTask drives.
    /// </summary>
    public sealed class IssuerReport : Main
    {
        #region Private fields

        /// <summary>
        /// Sorted indicator roots for the current run. ProcessTask assigns it before any FillData
        /// call, and FillTranslationsForBlock reads it to find each section's root.
        /// </summary>
        private List<Nomenclature> _listNomenclature;
        
        #endregion

        public IssuerReport() : base()
        {
            // The worksheet is created through the base class when the object is built, so
            // ExcelSheet exists before Process or any range getter runs.
            AddSheet("GalnerelIssuerReport", true);
        }

        /// <summary>
        /// Запускает поток для обработки и вывода данных отчетности по эмитентам.
        /// </summary>
        /// <param name="issuerName">Название эмитента.</param>
        /// <param name="reportName">Название отчета.</param>
        /// <param name="dateStart">Отчетных дата начала периода в формате YYYY-MM-DD.</param>
        /// <param name="dateEnd">Отчетных дата конца периода в формате YYYY-MM-DD.</param>
        /// <param name="listOfNomenclatureItems">Данные поля номенклатуры по РСБУ.</param>
        /// <param name="listOfMsfoRealSectorItems">Данные по отчетности по эмитентам о поступлении и расходовании средств за 12 месяцев по МСФО.</param>
        /// <param name="listOfMsfoFinSectorItems">Данные по отчетности по эмитентам о поступлении и расходовании средств за 12 месяцев по МСФО.</param>
        /// <param name="listOfRsbuBalanceItems">Данные по отчетности по эмитентам содержащие баланс.</param>
        /// <param name="listOfRsbuProfitAndLossItems">Данные по отчетности по эмитентам о доходах и расходах по РСБУ.</param>
        /// <param name="listOfCashFlowItems">Данные по отчетности по эмитентам о поступлении и использовании денежных средств по РСБУ.</param>
        public void Process(string issuerName, string reportName, string dateStart, string dateEnd,
            List<Nomenclature> listOfNomenclatureItems,
            List<Dictionary<string, string>> listOfMsfoRealSectorItems,
            List<Dictionary<string, string>> listOfMsfoFinSectorItems,
            List<Dictionary<string, string>> listOfRsbuBalanceItems,
            List<Dictionary<string, string>> listOfRsbuProfitAndLossItems,
            List<Dictionary<string, string>> listOfCashFlowItems)
        {
            // ProcessBase runs on the calling thread before the background task starts.
            ProcessBase();

            // The method returns right after scheduling, so callers must not expect the sheet to
            // be filled when Process returns.
            Task.Run(() =>
            {
                ProcessTask(issuerName, reportName, dateStart, dateEnd, listOfNomenclatureItems, listOfMsfoRealSectorItems,
                    listOfMsfoFinSectorItems, listOfRsbuBalanceItems, listOfRsbuProfitAndLossItems, listOfCashFlowItems);
            })
                .ContinueWith(t =>
                {
                    Logger.Instance.Debug(t.Exception?.ToString());
                    PrepareSheetAfterLoading();
                }, TaskContinuationOptions.OnlyOnFaulted);
        }

        protected override List<float> ListColumnsWidth
        {
            // A new list is built on every read, so callers cannot change a shared instance.
            get { return new List<float>() { 20, 25, 60 }; }
        }

        protected override List<float> ListCellsHeight
        {
            // One height entry, 30, is returned fresh on every read.
            get { return new List<float>() { 30 }; }
        }

        protected override Range HeaderContactBlock
        {
            // ExcelSheet must already be set when this getter is read, because the range is looked
            // up on each access.
            get { return ExcelSheet.Range["B1"]; }
        }

        /// <summary>
        /// Ссылка на ячейку с данными из раздела отправки сообщений.
        /// </summary>
        protected override Range HeaderMailBlock
        {
            // Like the contact block, this is looked up again on every read rather than cached.
            get { return ExcelSheet.Range["C1"]; }
        }
        


        /// <summary>
        /// Метод обработки данных для вывода в отчет.
        /// </summary>
        /// <param name="issuerName">Название эмитента.</param>
        /// <param name="reportName">Название отчета.</param>
        /// <param name="dateStart">Начальная дата.</param>
        /// <param name="dateEnd">Конечная дата.</param>
        /// <param name="listOfNomenclatureItems">Данные поля номенклатуры по РСБУ.</param>
        /// <param name="listOfMsfoRealSectorItems">Данные по отчетности по эмитентам о поступлении и расходовании средств за 12 месяцев по МСФО.</param>
        /// <param name="listOfMsfoFinSectorItems">Данные по отчетности по эмитентам о поступлении и расходовании средств за 12 месяцев по МСФО.</param>
        /// <param name="listOfRsbuBalanceItems">Данные по отчетности по эмитентам содержащие баланс.</param>
        /// <param name="listOfRsbuProfitAndLossItems">Данные по отчетности по эмитентам о доходах и расходах по РСБУ.</param>
        /// <param name="listOfCashFlowItems">Данные по отчетности по эмитентам о поступлении и использовании денежных средств по РСБУ.</param>
        private void ProcessTask(string issuerName, string reportName, string dateStart, string dateEnd, 
            List<Nomenclature> listOfNomenclatureItems,
            List<Dictionary<string, string>> listOfMsfoRealSectorItems,
            List<Dictionary<string, string>> listOfMsfoFinSectorItems,
            List<Dictionary<string, string>> listOfRsbuBalanceItems,
            List<Dictionary<string, string>> listOfRsbuProfitAndLossItems,
            List<Dictionary<string, string>> listOfCashFlowItems)
        {
            Logger.Instance.Debug("Запущен поток для обновления данных по финансовой отчетности");

            // The same header style is used for all three filter lines at A3 to A5.
            var styleHeader = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
            // The returned array follows the order of the requested keys, so index 0 is the issuer
            // label, 1 the report label and 2 the period label.
            var translationFilter = LocalizationProvider.Translate(Name, 
                ELanguage.Russian, new string[] { "issuer", "report", "period" });

            ExcelRange = ExcelSheet.Range["A3"];
            ExcelRange.Value2 = translationFilter[0] + " " + issuerName;
            ExcelRange.Style = styleHeader;

            ExcelRange = ExcelSheet.Range["A4"];
            ExcelRange.Value2 = translationFilter[1] + " " + reportName;
            ExcelRange.Style = styleHeader;

            ExcelRange = ExcelSheet.Range["A5"];
            // The period line joins the two date strings exactly as passed in, with no parsing or
            // checking.
            ExcelRange.Value2 = translationFilter[2] + " " + dateStart + " - " + dateEnd;
            ExcelRange.Style = styleHeader;

            // Anything below the header rows is cleared so a previous run's sections do not stay
            // under the new ones. With 5 or fewer used rows there is nothing below A5 to remove.
            if (ExcelSheet.UsedRange.Rows.Count > 5)
            {
                // The bottom-right corner is the used column count turned into a column name,
                // joined with the used row count. For example, 12 columns and 40 rows give L40, so
                // A6:L40 is cleared.
                var columnNameEnd = GetExcelColumnName(ExcelSheet.UsedRange.Columns.Count) + ExcelSheet.UsedRange.Rows.Count;
                CleanRange("A6", columnNameEnd);
            }
            
            // Заполнение данных с дерева номенклатуры.
            Logger.Instance.Debug("Парсинг данных номенклатуры");
            // _listNomenclature is replaced on every run. The later sort and every section lookup
            // use this new list. Rows without id or order, or of an unknown report type, are
            // skipped; a missing list gives none.
            _listNomenclature = listOfNomenclatureItems == null ? null : Nomenclature.FindLinks(listOfNomenclatureItems
                .Where(c => c.Id != null && c.Order != null && Enum.IsDefined(typeof(EIssuerReport), c.ReportType)).ToList());

            // Сортирование элементов номенклатуры
            Logger.Instance.Debug("Сортировка номенклатуры");
            // This must run before FillData, because each section takes its row order from the
            // sorted children.
            SortNomenclature(_listNomenclature);
            
            // Блок данных, отвечающий за загрузку данных.
            if (_listNomenclature != null && _listNomenclature.Count > 0)
            {
                // #1 FillData(), Баланс / (RSBU)
                FillData(EIssuerReport.RsbuBalance, listOfRsbuBalanceItems);

                // #2 FillData(), Отчет о финансовых результатах / (RSBU)
                FillData(EIssuerReport.RsbuProfitAndLoss, listOfRsbuProfitAndLossItems);

                // #3 FillData(), Данные МСФО ,«Реальный сектор» 
                FillData(EIssuerReport.MsfoRealSector, listOfMsfoRealSectorItems);

                // #4 FillData(), Данные МСФО ,«Фин. Сектор» 
                FillData(EIssuerReport.MsfoFinSector, listOfMsfoFinSectorItems);
                
                // # FillData(), Отчет о движении денежных средств / (RSBU)
                FillData(EIssuerReport.CashFlow, listOfCashFlowItems);
            }
            else
            {
                // When the indicator tree is empty, no section is written at all, even if report
                // data is present.
                Logger.Instance.Debug("Пустой отсортированный список с номенклатурой, что-то не так");
            }

            // This runs in both branches, so the sheet is finished even when no section was
            // filled.
            PrepareSheetAfterLoading();

            Logger.Instance.Debug("Поток закончил обновление данных по финансовой отчетности");
        }

        /// <summary>
        /// Метод, делегирующий заполнение блоков с данными.
        /// </summary>
        private void FillData(EIssuerReport reportType, List<Dictionary<string, string>> items)
        {
            Logger.Instance.Debug(reportType.ToDebugStringFillingStart());
            // An empty or null data list skips the whole section, including its title and headers,
            // so it takes no rows or columns.
            if (items == null || items.Count == 0)
            {
                Logger.Instance.Debug(reportType.ToDebugStringDataEmpty());
                return;
            }
            
            // заполняем переводы
            var reportDates = GetDataDatesForReport(items);
            // The date order returned here becomes the left-to-right order of the date columns.
            // The same positions are later used to place every value.
            var dataPositions = FillTranslationsForBlock(reportType, reportDates);

            // заполнение ячеек данными
            FillValuesForBlock(items, dataPositions);

            Logger.Instance.Debug(reportType.ToDebugStringFillingFinish());
        }

        /// <summary>
        /// Функция, получающая из данных отчета список дат, затронутых отчетом.
        /// </summary>
        private List<DateTime> GetDataDatesForReport(List<Dictionary<string, string>> reportItems)
        {
            // The list keeps dates in the order they first appear in the data. It is not sorted,
            // so the columns follow the data order.
            List<DateTime> result = new List<DateTime>();
            
            foreach (var item in reportItems)
            {
                // если содержит и не пустое поле с датой
                if (item.ContainsKey("date") && !String.IsNullOrEmpty(item["date"]))
                {
                    DateTime dateValue;
                    // The "date" value is read as a Unix timestamp. Values that fail to convert
                    // are skipped without an error.
                    var correctDate = Utils.TryConvertUnixTimeStampToDateTime(item["date"], out dateValue);
                    
                    // Duplicate DateTime values are dropped, so each distinct moment gets only one
                    // column.
                    if (correctDate==true && !result.Contains(dateValue))
                    {
                        result.Add(dateValue);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Блок кода, отвечающий за распределение данных по колонкам и строкам.
        /// </summary>  
        /// <param name="reportItems">Данные, требующие загрузки.</param>
        /// <param name="dataPositions">Позиции для данных по коду/дате.</param>
        private void FillValuesForBlock(List<Dictionary<string, string>> reportItems, Dictionary<string, Dictionary<string, int>> dataPositions)
        {
            // коды значений, которые можно не переводить в строку
            List<string> specialIntValueCodes = new List<string>() { "71", "72", "73", "74", "75", "76", "105" };

            // Each item is one reporting date. Its keys are indicator codes and its values are the
            // cell contents for that date.
            foreach (var currentItem in reportItems)
            {
                string currDate;
                              
                // An item is skipped unless its timestamp converts and, after formatting as
                // yyyy-MM-dd, matches a date column that FillTranslationsForBlock created.
                if (currentItem.ContainsKey("date") && !String.IsNullOrEmpty(currentItem["date"]) &&
                    Utils.TryConvertUnixTimeStampToDateTimeAndFormat(currentItem["date"], out currDate, "yyyy-MM-dd") &&
                    dataPositions["dates"].ContainsKey(currDate))
                {
                    // The stored column index is turned into a column name, which is joined with a
                    // row number below to form a cell address.
                    var currColumn = GetExcelColumnName(dataPositions["dates"][currDate]);
                    
                    // Every key is tried, including "date" itself. Keys with no row under "codes"
                    // are ignored.
                    foreach (var item in currentItem)
                    {
                        var currCode = item.Key;
                        var currValue = item.Value;

                        // поставляем прочерк в случае отсутствия значения
                        if (currValue == string.Empty || currValue == null)
                        {
                            // Null or empty values become a dash, so a missing value still shows
                            // in the grid.
                            currValue = "-";
                        }

                        if (dataPositions["codes"].ContainsKey(currCode))
                        {
                            // The row comes from the row FillTranslationsForBlock gave this code
                            // in the same section.
                            var currRow = dataPositions["codes"][currCode];
                            ExcelRange = ExcelSheet.Range[currColumn + currRow];

                            // если не даты
                            if (currCode != "101" && currCode != "102" && currCode != "104")
                            {
                                // преобразуем в число, в случае, не если оно дата
                                currValue = Utils.ToDoubleString(currValue);

                                // Codes 101, 102 and 104 skip this branch, so they are written as
                                // text with no numeric conversion, alignment or number format.
                                ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignRight;
                                ExcelRange.NumberFormat = CellFormatHelper.ToIntNumeric();

                                // если содержит интегральные значения, которые необходимо округлить
                                if (specialIntValueCodes.Contains(currCode))
                                {
                                    // For the listed codes, this replaces the integer format set
                                    // just above with two decimal places.
                                    ExcelRange.NumberFormat = CellFormatHelper.ToFixedNumeric(2);
                                }
                            }

                            ExcelRange.Value2 = currValue;
                            // AutoFit runs after every value, so the final column width comes from
                            // its contents and replaces the width of 11 set for date columns.
                            ExcelRange.EntireColumn.AutoFit();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Функция, отвечающая за вывод блока переводов, а так же дат для блока
        /// </summary>
        /// <param name="reportType">Тип отчета.</param>
        /// <param name="dataDates">Список дат.</param>
        private Dictionary<string, Dictionary<string, int>> FillTranslationsForBlock(EIssuerReport reportType, List<DateTime> dataDates)
        {
            // "dates" maps a yyyy-MM-dd string to a column index, and "codes" maps an indicator
            // code to a row number. FillValuesForBlock depends on both keys being present.
            Dictionary<string, Dictionary<string, int>> dataPositions = new Dictionary<string, Dictionary<string, int>>() {
                {"dates", new Dictionary<string, int>() }, {"codes", new Dictionary<string, int>() }
            };

            // By default a section starts two rows below the last used row in column A, so it
            // stacks under the sections already written.
            var furtherRow = GetLastRow() + 2;
            var furtherColumn = 1;

            // в случае "отчет о финансовых результатах"
            if (reportType == EIssuerReport.RsbuProfitAndLoss)
            {
                // The profit and loss section and the cash flow section start at row 7, next to
                // earlier output instead of below it. Because of this, the call order in
                // ProcessTask decides where they land.
                furtherRow = 7;
                // Adding 2 leaves one empty column between this section and the previous one.
                furtherColumn = GetLastColumn() + 2;
                // The gap column between the two sections gets a fixed width of 20.
                ExcelSheet.Columns[furtherColumn - 1].ColumnWidth = 20;
            }
            else
            {
                // в случае "отчет о движении денежных средств"
                if (reportType == EIssuerReport.CashFlow)
                {
                    furtherRow = 7;
                    // This uses the same side-by-side placement as the profit and loss branch. Its
                    // start column is taken from whatever is rightmost at this point.
                    furtherColumn = GetLastColumn() + 2;
                    ExcelSheet.Columns[furtherColumn - 1].ColumnWidth = 20;
                }
            }

            var columnStart = GetExcelColumnName(furtherColumn);
            // This row holds the section title.
            ExcelSheet.Rows[furtherRow].RowHeight = 28;
            
            // --- Загрузка блока с датами --- //
            // ---
            // подпись для блока дат
            ExcelRange = ExcelSheet.Range[columnStart + furtherRow];
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
            // The title key is built from the enum's integer value, so each report type needs a
            // matching report_<number> translation.
            ExcelRange.Value2 = LocalizationProvider.Translate(Name, $"report_{(int)reportType}", ELanguage.Russian);
            
            furtherRow++;

            // This next row is the table header row: the indicators label, two styled columns and
            // the date headers.
            ExcelSheet.Rows[furtherRow].RowHeight = 24;

            // шапка таблицы
            ExcelRange = ExcelSheet.Range[columnStart + furtherRow];
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleThree);
            ExcelRange.Value2 = LocalizationProvider.Translate(Name, "indicators", ELanguage.Russian);
            ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignLeft;
            // Setting the width on the entire column also changes the width for every other
            // section that shares this column.
            ExcelRange.EntireColumn.ColumnWidth = 25;

            // These two columns between the label and the dates only get the header style on this
            // row.
            ExcelRange = ExcelSheet.Range[GetExcelColumnName(furtherColumn + 1) + furtherRow, GetExcelColumnName(furtherColumn + 2) + furtherRow];
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleThree);
            // Cash flow uses a wider width of 49 for these two columns, and every other section
            // uses 31.
            ExcelRange.EntireColumn.ColumnWidth = reportType == EIssuerReport.CashFlow ? 49 : 31;

            // заголовок для даты
            var columnStartLoop = furtherColumn + 3;
          
            foreach (var date in dataDates)
            {
                var currentColumn = GetExcelColumnName(columnStartLoop);
                ExcelRange = ExcelSheet.Range[currentColumn + furtherRow];
                // The DateTime value itself is written into the cell, and the number format below
                // controls how it is shown.
                ExcelRange.Value2 = date;
                ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleThree);
                ExcelRange.NumberFormat = CellFormatHelper.ToDate("DD/MM/YYYY");
                ExcelRange.EntireColumn.ColumnWidth = 11;

                // берем значение с нормальной датой для дальнейшего использования
                string dateNormal;
                // The key uses the same yyyy-MM-dd form that FillValuesForBlock builds from each
                // item's timestamp, so values can find their column.
                Utils.TryDateFormat(date, "yyyy-MM-dd", out dateNormal);
                // Dictionary.Add throws if two dates format to the same key.
                dataPositions["dates"].Add(dateNormal, columnStartLoop);

                // When the loop ends, columnStartLoop is one past the last date column. Row
                // styling later uses columnStartLoop - 1 as its right edge.
                columnStartLoop++;
            }

            // --- Загрузка значений --- //
            // ---
            // первый найденный объект с номенклатурой, который является "запрашиваемым отчетом", определенным функцией
            furtherRow++;

            // Only the first root with this report type is used. If there is none, the section
            // gets no indicator rows and its values have nowhere to go.
            Nomenclature currNom = _listNomenclature.FirstOrDefault(c => c.ReportType == reportType);
            if (currNom != null)
            {
                // трансформирует дерево номенклатуры в список, родительским объектом которого будет корень отчета (<e:group name="Financial Report">)
                List<Nomenclature> listNomenclatureFlat = new List<Nomenclature>();
                // ToList fills the list passed by reference, so a new empty list is created for
                // each section.
                currNom.ToList(ref listNomenclatureFlat);
                listNomenclatureFlat.RemoveAt(0); // удаляем корень

                // проходимся по всем позиция, их названия и ссылки запоминаем.
                var classCell = 0;
                // Each remaining item takes the next row in tree order. furtherRow advances once
                // per item that is not skipped.
                foreach (var item in listNomenclatureFlat)
                {
                    // пропускаем позиции с кодами 103 и 106.
                    if (item.Code == "103" || item.Code == "106") continue;

                    // ---
                    // цикл добавления объектов и настройки вида
                    var cellRow = furtherRow;
                    // Items with codes 103 and 106 are skipped above, so they get no row and their
                    // values are never written. Code 105 is shown under its own caption.
                    var title = item.Code == "105" ? LocalizationProvider.Translate(Name, "indicator_105", ELanguage.Russian) : item.Name;

                    // ---
                    // присваиваем наименование объекта
                    ExcelRange = ExcelSheet.Range[columnStart + cellRow];
                    // The indicator name goes only in the section's first column.
                    ExcelRange.Value2 = title;
                    
                    // ---
                    // получаем колонки для промежутка всех дата ячеёк до конца диапазона
                    ExcelRange = ExcelSheet.Range[columnStart + cellRow, GetExcelColumnName(columnStartLoop - 1) + cellRow];

                    // добавляем код в позиций в словарь для дальнейшего его сравнения с кодом для вывода
                    if (!String.IsNullOrEmpty(item.Code))
                    {
                        // Items without a code get a row but no position, so no value can land on
                        // them. A code that appears twice makes Add throw.
                        dataPositions["codes"].Add(item.Code, furtherRow);
                    }

                    // оформляем в псевдо шаблоне
                    if (String.IsNullOrEmpty(item.Code) || item.Code == "1700" || item.Code == "1600")
                    {
                        // Group rows reset the alternation, so after the toggle below the next
                        // ordinary row gets StyleTwo. A group row followed by three items gives
                        // the pattern Four, Two, One, Two.
                        classCell = 0;
                        // Rows with no code, and rows with codes 1700 or 1600, get the group style
                        // with medium grey lines above and below.
                        ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleFour);

                        // линии
                        var borderTop = ExcelRange.Borders[XlBordersIndex.xlEdgeTop];
                        borderTop.Weight = XlBorderWeight.xlMedium;
                        borderTop.LineStyle = XlLineStyle.xlContinuous;
                        // Color.FromArgb(191, 191, 191) is a light grey, converted to the OLE
                        // colour value that Excel uses.
                        borderTop.Color = ColorTranslator.ToOle(Color.FromArgb(191, 191, 191));

                        var borderBootom = ExcelRange.Borders[XlBordersIndex.xlEdgeBottom];
                        borderBootom.Weight = XlBorderWeight.xlMedium;
                        borderBootom.LineStyle = XlLineStyle.xlContinuous;
                        borderBootom.Color = ColorTranslator.ToOle(Color.FromArgb(191, 191, 191));
                    }
                    else
                    {
                        // Ordinary rows use StyleOne by default and switch to StyleTwo when
                        // classCell is 1, giving alternating bands.
                        ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleOne);
                        if (classCell == 1)
                        {
                            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleTwo);
                        }
                    }

                    // чередуем стиль строк
                    classCell = classCell == 0 ? 1 : 0;

                    // переходим на следующую строку
                    furtherRow++;
                }

            }

            // Positions are returned even when no rows were added, in which case "codes" is empty
            // and FillValuesForBlock writes nothing.
            return dataPositions;
        }

        /// <summary>
        /// Метод, сортирующий номенклатуру.
        /// </summary>  
        /// <param name="listNomenclature">Список номенклатуры.</param>
        private void SortNomenclature(List<Nomenclature> listNomenclature)
        {
            // A null or empty list returns without sorting. ProcessTask checks the list again
            // before filling.
            if (listNomenclature == null || listNomenclature.Count == 0) return;

            //корень
            listNomenclature.Sort((a, b) => a.ReportType.CompareTo(b.ReportType));

            // проверка наличия подэлементов в корне
            foreach (var item in listNomenclature)
            {
                // обработка подэлементов корня
                if (item.ListChilds != null && item.ListChilds.Count > 0)
                {
                    // сортируем в обратном порядке детей корня
                    item.ListChilds = item.ListChilds.OrderByDescending(c => c.Order).ToList();

                    // The root's children were sorted above by Order descending without the Id
                    // fallback. The next two levels use SortNomenclatureChilds, and levels deeper
                    // than that keep their incoming order.
                    foreach (var child in item.ListChilds)
                    {
                        // проверка наличия наличия подэлементов в детях корня
                        if (child.ListChilds != null && child.ListChilds.Count > 0)
                        {
                            // Сортируем детей детей корня по порядку, либо по id.
                            SortNomenclatureChilds(ref child.ListChilds);

                            // проверка наличия наличия подэлементов в детях детей корня
                            foreach (Nomenclature child_child in child.ListChilds)
                            {
                                // This is the deepest level this method sorts.
                                if (child_child.ListChilds != null && child_child.ListChilds.Count > 0)
                                {
                                    // Сортируем следующий уровень по порядку, либо по id.
                                    SortNomenclatureChilds(ref child_child.ListChilds);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Доп. Функция, сортирующая список номенклатуры по порядку, либо по id.
        /// </summary>  
        /// <param name="listNomenclatureChilds">Список номенклатуры.</param>
        private void SortNomenclatureChilds(ref List<Nomenclature> listNomenclatureChilds)
        {
            // If any child has a non-zero Order, the list is sorted by Order descending. Otherwise
            // it is sorted by Id ascending. For example, Orders 2, 0, 5 give 5, 2, 0. The sorts
            // are stable, so equal keys keep their incoming order. ListChilds is passed by ref, so
            // it must be a field, and the new list replaces the old one on the parent.
            listNomenclatureChilds = listNomenclatureChilds.Any(c => c.Order != 0) ?
                listNomenclatureChilds.OrderByDescending(c => c.Order).ToList() :
                listNomenclatureChilds.OrderBy(c => c.Id).ToList();
        }
    }
}
