/*
 * Builds the single-issue worksheet: SetContentHeader lays out fixed labels in rows 3 to 20, then
 * Process hands the issue record and six quote, schedule and placement lists to a background task.
 * That task clears everything from row 21 down, writes the issue's fields into columns C and G
 * beside the labels, and appends up to six styled tables one below another. Each table finds its
 * first row from the sheet's used range, so the tables stack in the order ProcessTask calls them,
 * with one blank row between them. A null or empty list leaves its table out. Before writing, zero
 * amounts become empty cells, rates are scaled by 100 and large volumes by one millionth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Office.Interop.Excel;
using ZenteVex.REST.Data;
using ZenteVex.Libs;
using ZenteVex.Localization;
using ZenteVex.Sheets.Helpers;

namespace ZenteVex.Sheets
{
    /// <summary>
    /// Страница 'Эмиссии'
    /// </summary>
    public sealed class Issue : Includes.Main
    {
        /// <summary>
        /// Calls the inherited AddSheet with this page's sheet key at construction time, so it has
        /// run before Process or any of the layout overrides below can be used.
        /// </summary>
        public Issue() {
            AddSheet("GalnerelIssuePage", true);
        }

        /// <summary>
        /// Entry point for one refresh. ProcessBase runs synchronously on the caller's thread, and
        /// all filling then moves to a pool thread. The task is neither awaited nor stored, so
        /// Process returns at once and an exception thrown while filling never reaches the caller.
        /// The quote lists are also changed in place on that thread, because entries are removed
        /// from them, so the caller should not keep working with the same list objects while the
        /// task runs.
        /// </summary>
        public void Process(EmissionData emissionData, List<EmissionTSQuotesLast> listEmissionTSQuotes, List<TsQuotesRealtimeByEmission> listTsQuotesRealtimeByEmissionData, List<EmissionMPQuotes> listEmissionMPQuotes, List<EmissionFlow> listEmissionFlows, List<EmissionOffert> listEmissionOfferts, List<EmissionTapIssue> listEmissionTapIssues) {
            ProcessBase();

            Task.Run(() => {
                try {
                    ProcessTask(emissionData, listEmissionTSQuotes, listTsQuotesRealtimeByEmissionData, listEmissionMPQuotes, listEmissionFlows, listEmissionOfferts, listEmissionTapIssues);
                } catch (Exception ex) {
                    Logger.Instance.Warning(string.Concat("Ошибка при обновлении данных по эмиссии: ", ex.ToString()));
                    PrepareSheetAfterLoading();
                }
            });
        }

        /// <summary>
        /// Возвращает список ширины для колонок
        /// </summary>
        protected override List<float> ListColumnsWidth {
            get {
                // Sixteen widths, one for each column A to P; the placement table is the widest
                // and reaches P. Column D is only 2 wide because most tables write their fourth
                // field into the range D:E, so D just pads that pair, while the fixed block uses
                // E:F for its right-hand labels.
                return new List<float>() { 12, 20, 20, 2, 15, 15, 15, 15, 15, 15, 15, 15, 15, 15, 20, 15 };
            }
        }

        /// <summary>
        /// Возвращает список высоты для ячеек
        /// </summary>
        protected override List<float> ListCellsHeight {
            get {
                return new List<float>() { 30 };
            }
        }

        /// <summary>
        /// Возвращает ссылку на блок в шапке с контактной информацией
        /// </summary>
        protected override Range HeaderMailBlock {
            get {
                // E1 sits in the first row, above the merged C3:G3 title area, so this block never
                // overlaps the issue fields written from row 3 down.
                return ExcelSheet.Range["E1"];
            }
        }

        /// <summary>
        /// Устанавливает содержимое шапки страницы и подписи основных данных по эмиссии
        /// </summary>
        protected override void SetContentHeader() {
            // The base header is laid out first. Everything after it writes only rows 3 to 20,
            // which are exactly the rows ProcessTask leaves untouched when it clears from A21.
            base.SetContentHeader();

            // The three styles are fetched once and reused for every label row, whereas the tables
            // further down fetch a style for each row.
            Style styleHeader = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
            Style styleOne = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleOne);
            Style styleTwo = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleTwo);

            ExcelRange = ExcelSheet.Range["A3", "B3"];
            ExcelRange.Merge();
            ExcelRange.Value2 = LocalizationProvider.Translate(Name, "issue");
            ExcelRange.Style = styleHeader;

            // C3:G3 is merged and styled but left empty here; ProcessEmissionData later writes the
            // issue's Document value into C3, the top-left cell of this merged area.
            ExcelRange = ExcelSheet.Range["C3", "G3"];
            ExcelRange.Merge();
            ExcelRange.Style = styleHeader;

            ExcelRange = ExcelSheet.Range["A6", "B6"];
            ExcelRange.Merge();
            ExcelRange.Value2 = LocalizationProvider.Translate(Name, "issue_information");
            ExcelRange.Style = styleHeader;

            // These fourteen labels fill rows 7 to 20. Their order must match the order in which
            // ProcessEmissionData writes values into column C, and the last label, listing, lines
            // up with the wrapped trading-grounds text in C20. Adding or moving a key here without
            // moving the matching write shifts every label against its value.
            string[] columnA = LocalizationProvider.Translate(Name, default(ELanguage), new string[] {
                "status", "issuer", "issue_type", "currency", "nominal_price", "eurobond_nominal", "outstanding_principal_amount", "announced_volume_new", "placed_volume_new", "outstanding_volume",
                "outstanding_value_amount", "day_count_fraction", "issue_ratings", "listing"
            });

            // These thirteen labels fill rows 7 to 19, beside the values ProcessEmissionData
            // writes into column G in the same order. Row 20 on this side stays empty.
            string[] columnE = LocalizationProvider.Translate(Name, default(ELanguage), new string[] {
                "cbr_lombard_list", "state_registration_number_program", "state_registration_number", "registration_date", "isin_regs", "isin_144A", "cusip_regs", "cusip_144A",
                "end_of_placement", "interest_commencement_date", "maturity_date", "nearest_call_option_date", "nearest_put_option_date"
            });

            // Rows alternate between two styles starting with styleOne, so row 7 gets styleOne,
            // row 8 styleTwo and so on. Both sides restart at row 7, so a given row has the same
            // shading on the left and on the right.
            bool odd = true;
            int rowIndex = 7;

            foreach (string data in columnA) {
                Style style = odd ? styleOne : styleTwo;

                // The style is applied before Merge and the label written after it, so the merged
                // A:B cell carries both. Column C gets only the row style and stays empty until
                // ProcessEmissionData fills it.
                ExcelRange = ExcelSheet.Range[string.Concat("A", rowIndex), string.Concat("B", rowIndex)];
                ExcelRange.Style = style;
                ExcelRange.Merge();
                ExcelRange.Value2 = data;

                ExcelRange = ExcelSheet.Range[string.Concat("C", rowIndex), Type.Missing];
                ExcelRange.Style = style;

                odd = !odd;
                rowIndex++;
            }

            // Reset so the right-hand side also begins at row 7 with styleOne, mirroring the left.
            odd = true;
            rowIndex = 7;

            foreach (string data in columnE) {
                Style style = odd ? styleOne : styleTwo;

                ExcelRange = ExcelSheet.Range[string.Concat("E", rowIndex), string.Concat("F", rowIndex)];
                ExcelRange.Style = style;
                ExcelRange.Merge();
                ExcelRange.Value2 = data;

                ExcelRange = ExcelSheet.Range[string.Concat("G", rowIndex), Type.Missing];
                ExcelRange.Style = style;

                odd = !odd;
                rowIndex++;
            }
        }

        /// <summary>
        /// Runs on the pool thread started by Process and fills the sheet from top to bottom. The
        /// fixed issue fields go first. Then come the two quote tables, dealer quotes, cash flows,
        /// buyback terms and placements, each appended below the previous one, so reordering these
        /// calls reorders the tables on the sheet. PrepareSheetAfterLoading runs only after every
        /// table has been written.
        /// </summary>
        private void ProcessTask(EmissionData emissionData, List<EmissionTSQuotesLast> listEmissionTSQuotes, List<TsQuotesRealtimeByEmission> listTsQuotesRealtimeByEmissionData, List<EmissionMPQuotes> listEmissionMPQuotes, List<EmissionFlow> listEmissionFlows, List<EmissionOffert> listEmissionOfferts, List<EmissionTapIssue> listEmissionTapIssues) {
            Logger.Instance.Debug("Запущен поток для обновления данных по эмиссии");

            // Rows 1 to 20 hold the fixed labels and values, so only content from A21 onward is
            // cleared. The tables place themselves after the used range, so rows left from an
            // earlier refresh would otherwise push the new tables further down. Example: a used
            // range 16 columns wide and 60 rows tall is cleared from A21 to the cell formed by
            // column 16's name and row 60.
            if (ExcelSheet.UsedRange.Rows.Count > 20) {
                string endIndex = string.Concat(GetExcelColumnName(ExcelSheet.UsedRange.Columns.Count), ExcelSheet.UsedRange.Rows.Count);

                CleanRange("A21", endIndex);
            }

            ProcessEmissionData(emissionData);
            ProcessEmissionTSQuotesData(listEmissionTSQuotes, listTsQuotesRealtimeByEmissionData);
            ProcessEmissionMpQuotesData(listEmissionMPQuotes);
            ProcessEmissionFlowData(listEmissionFlows);
            // The maturity date is passed on exactly as received; SetContentOffertsBlock uses it
            // to close the last open-ended buyback period, but only when the date converts.
            ProcessEmissionOffertsData(listEmissionOfferts, emissionData.MaturityDate);
            ProcessEmissionTapIssuesData(listEmissionTapIssues);

            PrepareSheetAfterLoading();

            Logger.Instance.Debug("Поток закончил обновление данных по эмиссии");
        }

        #region ProcessData

        /// <summary>
        /// Writes the issue's fields beside the labels from SetContentHeader: thirteen values down
        /// column C from row 7, thirteen down column G from row 7, and the trading-grounds text in
        /// C20. Each write is followed by rowIndex++, so the order of the calls is the row mapping,
        /// and row 19 is the last value row for both columns. Amounts get two-decimal numeric
        /// formats, and dates get the date format.
        /// </summary>
        private void ProcessEmissionData(EmissionData emissionData) {
            Logger.Instance.Debug("Заполняем основные данные по эмиссии");

            string cColumn = "C";
            string gColumn = "G";
            int startIndexForColumns = 7;

            // C3 is the top-left cell of the C3:G3 area merged in SetContentHeader, so the
            // Document value fills the title bar next to the issue caption.
            SetValue(ExcelSheet.Range[string.Concat(cColumn, "3"), Type.Missing], emissionData.Document, XlHAlign.xlHAlignRight, CellFormatHelper.ToAnyString());

            string finalColumnIndex = cColumn;
            int rowIndex = startIndexForColumns;

            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.StatusName, XlHAlign.xlHAlignRight, CellFormatHelper.ToAnyString());
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.EmitentName, XlHAlign.xlHAlignRight, CellFormatHelper.ToAnyString());
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.KindName, XlHAlign.xlHAlignRight, CellFormatHelper.ToAnyString());
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.CurrencyName, XlHAlign.xlHAlignRight, CellFormatHelper.ToAnyString());
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.NominalPrice, XlHAlign.xlHAlignRight, CellFormatHelper.ToFixedNumeric(2));
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.EurobondsNominal, XlHAlign.xlHAlignRight, CellFormatHelper.ToMinimumNumeric(2));
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.OutstandingNominalPrice, XlHAlign.xlHAlignRight, CellFormatHelper.ToMinimumNumeric(2));
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.AnnouncedVolumeNew, XlHAlign.xlHAlignRight, CellFormatHelper.ToFixedNumeric(2));
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.PlacedVolumeNew, XlHAlign.xlHAlignRight, CellFormatHelper.ToFixedNumeric(2));
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.OutstandingVolume, XlHAlign.xlHAlignRight, CellFormatHelper.ToFixedNumeric(2));
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.RemainingOutstandAmount, XlHAlign.xlHAlignRight, CellFormatHelper.ToFixedNumeric(2));
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.EmissionCuponBasisTitle, XlHAlign.xlHAlignRight, CellFormatHelper.ToAnyString());
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.EmissionMaxRatings, XlHAlign.xlHAlignRight, CellFormatHelper.ToAnyString());

            // Switching to column G and going back to row 7 starts the right-hand values level
            // with the first label in column E.
            finalColumnIndex = gColumn;
            rowIndex = startIndexForColumns;

            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.CbrfListingLombardLastDate, XlHAlign.xlHAlignRight, CellFormatHelper.ToDate());
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.GovProgramStateRegNumber, XlHAlign.xlHAlignRight, CellFormatHelper.ToAnyString());
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.StateRegNumber, XlHAlign.xlHAlignRight, CellFormatHelper.ToAnyString());
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.RegistrationDate, XlHAlign.xlHAlignRight, CellFormatHelper.ToDate());
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.ISINCode, XlHAlign.xlHAlignRight, CellFormatHelper.ToAnyString());
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.ISINCode144a, XlHAlign.xlHAlignRight, CellFormatHelper.ToAnyString());
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.CusipRegs, XlHAlign.xlHAlignRight, CellFormatHelper.ToAnyString());
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.Cusip144a, XlHAlign.xlHAlignRight, CellFormatHelper.ToAnyString());
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.DateOfEndPlacing, XlHAlign.xlHAlignRight, CellFormatHelper.ToDate());
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.SettlementDate, XlHAlign.xlHAlignRight, CellFormatHelper.ToDate());
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.MaturityDate, XlHAlign.xlHAlignRight, CellFormatHelper.ToDate());
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.OffertDateCall, XlHAlign.xlHAlignRight, CellFormatHelper.ToDate());
            rowIndex++;
            SetValue(ExcelSheet.Range[string.Format($"{finalColumnIndex}{rowIndex}"), Type.Missing], emissionData.OffertDatePut, XlHAlign.xlHAlignRight, CellFormatHelper.ToDate());

            // Both value columns are fitted to their content before C20 is rewritten below.
            ExcelSheet.Columns[cColumn].AutoFit();
            ExcelSheet.Columns[gColumn].AutoFit();

            // When trading grounds are present, column C is raised to a width of at least 22 after
            // the autofit, which gives the wrapped C20 text room. A wider autofit result is kept:
            // an autofit width of 14 becomes 22, while 30 stays 30. With no trading grounds, the
            // autofit width stands.
            if (!string.IsNullOrEmpty(emissionData.TradingGroundsFull)) {
                // Читаем данные из столбца C, чтобы определить его изначальную длину 
                ExcelRange = ExcelSheet.Columns[cColumn];

                if ((double)ExcelRange.ColumnWidth < 22) {
                    ExcelRange.ColumnWidth = 22;
                }
            }

            // Записываем информацию об торговых площадках с переносом строки
            ExcelRange = ExcelSheet.Range[string.Format($"{cColumn}{20}"), Type.Missing];
            // This write happens whether or not TradingGroundsFull is empty. Wrapping keeps a long
            // list of grounds inside column C's width instead of running across the neighbouring
            // columns.
            SetValue(ExcelRange, emissionData.TradingGroundsFull, XlHAlign.xlHAlignRight, CellFormatHelper.ToAnyString());
            ExcelRange.WrapText = true;
        }

        /// <summary>
        /// Splits trading-system quotes into two tables. Last quotes from trading grounds 4 and 327
        /// form the first table. The second table holds realtime quotes from every other ground,
        /// followed by last quotes from every other ground, so realtime rows always come first
        /// there. Entries for ground 593 are first removed in place from both inputs, which also
        /// changes the lists the caller passed in. A null input counts as empty, and either table
        /// is skipped when it ends up with no rows.
        /// </summary>
        private void ProcessEmissionTSQuotesData(List<EmissionTSQuotesLast> listEmissionTSQuotes, List<TsQuotesRealtimeByEmission> listTsQuotesRealtimeByEmissionData) {
            if (listEmissionTSQuotes == null) {
                listEmissionTSQuotes = new List<EmissionTSQuotesLast>();
            } else {
                // Удаляем информацию о котировке МБ от ЦБ РФ, если она есть
                listEmissionTSQuotes.RemoveAll((c) => c.TradingGroundId == 593);
            }

            if (listTsQuotesRealtimeByEmissionData == null) {
                listTsQuotesRealtimeByEmissionData = new List<TsQuotesRealtimeByEmission>();
            } else {
                // Удаляем информацию о котировке МБ от ЦБ РФ, если она есть
                listTsQuotesRealtimeByEmissionData.RemoveAll((c) => c.PlaceId == 593);
            }

            // Выделяем информацию о ТС 'Валютный рынок Московской Биржи' и 'ФБ (внутр.)', её будет выводиться в первую очередь
            List<EmissionTSQuotesLast> quoteSectional1 = listEmissionTSQuotes.Where(c => c.TradingGroundId == 4 || c.TradingGroundId == 327).ToList();

            if (quoteSectional1.Count > 0) {
                // Выводим котировки 'ФБ (внутр.)' и 'Валютный рынок Московской Биржи'
                SetContentTSQuotesBlock(quoteSectional1);
            }

            // Realtime rows for grounds 4 and 327 are dropped here and never appear in either
            // table. Cast converts each item to EmissionTSQuotesLast, so every realtime item must
            // be convertible to that type. SetContentTSQuotesBlock later tests for the realtime
            // type to choose a date-time format.
            List<EmissionTSQuotesLast> listEmissionTSQuotesTempFinal = listTsQuotesRealtimeByEmissionData.Where(c => c.TradingGroundId != 4 && c.TradingGroundId != 327).Cast<EmissionTSQuotesLast>().ToList();

            // Выделяем информацию о прочих ТС и сохраняем её
            List<EmissionTSQuotesLast> quoteSectional2 = listEmissionTSQuotes.Where(c => c.TradingGroundId != 4 && c.TradingGroundId != 327).ToList();

            if (quoteSectional2 != null && quoteSectional2.Count > 0) {
                listEmissionTSQuotesTempFinal.AddRange(quoteSectional2);
            }

            if (listEmissionTSQuotesTempFinal.Count > 0) {
                // Выводим котировки прочих ТС
                SetContentTSQuotesBlock(listEmissionTSQuotesTempFinal, true);
            }
        }

        /// <summary>
        /// Entries whose EmitentId is 21739 are removed from the caller's list in place. The
        /// dealer-quote table is written only if something is left, so a list holding only such
        /// entries produces no table.
        /// </summary>
        private void ProcessEmissionMpQuotesData(List<EmissionMPQuotes> listEmissionMPQuotes) {
            if (listEmissionMPQuotes == null || listEmissionMPQuotes.Count == 0) {
                return;
            }

            listEmissionMPQuotes.RemoveAll((c) => c.EmitentId == 21739);

            if (listEmissionMPQuotes.Count > 0) {
                // Выводим котировки по эмиссии
                SetContentMpQuotesBlock(listEmissionMPQuotes);
            }
        }

        /// <summary>
        /// SetContentFlowBlock repeats the empty check but logs a warning when it fails. Returning
        /// here first keeps a missing schedule out of the log and off the sheet.
        /// </summary>
        private void ProcessEmissionFlowData(List<EmissionFlow> listEmissionFlows) {
            // Денежные потоки по эмиссии
            if (listEmissionFlows == null || listEmissionFlows.Count == 0) {
                return;
            }

            // Выводим денежные потоки по эмиссии
            SetContentFlowBlock(listEmissionFlows);
        }

        /// <summary>
        /// Uses the same guard as the schedule: no table and no warning when there are no buyback
        /// terms. The maturity date is passed along only so that open-ended periods can be closed.
        /// </summary>
        private void ProcessEmissionOffertsData(List<EmissionOffert> listEmissionOfferts, string maturityDate) {
            // Покупка заемщиком облигации у её владельца
            if (listEmissionOfferts == null || listEmissionOfferts.Count == 0) {
                // Не будем отображать пустой раздел 'Условия досрочного выкупа выпуска'
                return;
            }

            // Выводим условия досрочного выкупа эмиссии
            SetContentOffertsBlock(listEmissionOfferts, maturityDate);
        }

        /// <summary>
        /// Skips the placement table without logging when there are no auctions or taps. Otherwise
        /// SetContentTapIssuesBlock writes one numbered row per item, in list order.
        /// </summary>
        private void ProcessEmissionTapIssuesData(List<EmissionTapIssue> listEmissionTapIssues) {
            // Данные о доразмещении или аукционе
            if (listEmissionTapIssues == null || listEmissionTapIssues.Count == 0) {
                // Не будем отображать пустой раздел 'На аукционе или доразмещении'
                return;
            }

            // Выводим данные по аукционам и доразмещениям эмиссии
            SetContentTapIssuesBlock(listEmissionTapIssues);
        }
        #endregion

        #region SetContent

        /// <summary>
        /// Заполняет содержимое на странице по котировкам торговых систем
        /// </summary>
        private void SetContentTSQuotesBlock(List<EmissionTSQuotesLast> listEmissionTSQuotes, bool isRealtimeQuotes = false) {
            // Appends one trading-system quote table: a title row, a header row spanning A to J,
            // then one alternately shaded row per quote. isRealtimeQuotes chooses the title, using
            // key index 0 when true and index 1 when false, and allows the date-time format in
            // column C.
            Logger.Instance.Debug("Заполняем данные по котировкам торговых систем эмиссии");

            if (listEmissionTSQuotes == null || listEmissionTSQuotes.Count == 0) {
                Logger.Instance.Warning("Список данных по котировкам торговых систем эмиссии пуст");
                return;
            }

            string[] headerColumns = LocalizationProvider.Translate(Name, default(ELanguage), new string[] {
                "stock_exchange_quotes", "galnerel_valuation", "trading_floor", "date_and_time", "bid", "ask", "ytm_bid", "ytm_ask", "indicative_price", "ytm_indicative"
            });

            // The table starts two rows below the end of the used range, leaving one blank row as
            // a gap. Example: a used range starting at row 1 with 25 rows gives 1 + 25 + 1 = 27,
            // so row 26 stays empty and the title goes into row 27. Every block uses this same
            // formula, which is what stacks the tables under one another.
            int rowIndex = ExcelSheet.UsedRange.Row + ExcelSheet.UsedRange.Rows.Count + 1;
            ExcelSheet.Rows[rowIndex].RowHeight = 28;

            // Записываем заголовок блока
            ExcelRange = ExcelSheet.Range[string.Format($"A{rowIndex}"), string.Format($"C{rowIndex}")];
            ExcelRange.Merge();
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
            ExcelRange.Value2 = headerColumns[isRealtimeQuotes ? 0 : 1];
            rowIndex++;

            // Шапка блока
            ExcelRange = ExcelSheet.Range[string.Format($"A{rowIndex}"), string.Format($"J{rowIndex}")];
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleThree);
            ExcelRange.WrapText = true;

            SetValue(ExcelSheet.Range[string.Format($"A{rowIndex}"), string.Format($"B{rowIndex}")], headerColumns[2]);
            SetValue(ExcelSheet.Range[string.Format($"C{rowIndex}"), Type.Missing], headerColumns[3]);
            SetValue(ExcelSheet.Range[string.Format($"D{rowIndex}"), string.Format($"E{rowIndex}")], headerColumns[4]);
            SetValue(ExcelSheet.Range[string.Format($"F{rowIndex}"), Type.Missing], headerColumns[5]);
            SetValue(ExcelSheet.Range[string.Format($"G{rowIndex}"), Type.Missing], headerColumns[6]);
            SetValue(ExcelSheet.Range[string.Format($"H{rowIndex}"), Type.Missing], headerColumns[7]);
            SetValue(ExcelSheet.Range[string.Format($"I{rowIndex}"), Type.Missing], headerColumns[8]);
            SetValue(ExcelSheet.Range[string.Format($"J{rowIndex}"), Type.Missing], headerColumns[9]);
            rowIndex++;

            bool odd = true;

            foreach (EmissionTSQuotesLast data in listEmissionTSQuotes) {
                // Устанавливаем стиль для отображения чередующихся строк
                ExcelSheet.Range[string.Format($"A{rowIndex}"), string.Format($"J{rowIndex}")].Style = CellStyleHelper.GetStyle(odd ? EGalnerelCellStyle.GalnerelStyleOne : EGalnerelCellStyle.GalnerelStyleTwo);

                // A zero price is treated as no quote and turned into null, so the cell shows no
                // number instead of 0.0000. Yields are multiplied by 100 for display: 0.0725
                // becomes 7.25 and is shown with two decimals. A null or zero yield becomes null.
                double? dBidVal = (data.BuyingQuote == 0) ? null : data.BuyingQuote;
                double? dAskVal = (data.SellingQuote == 0) ? null : data.SellingQuote;
                double? dYieldToMaturityBidVal = (data.IndicativeYieldBid == null || data.IndicativeYieldBid == 0) ? null : (data.IndicativeYieldBid * 100);
                double? dYieldToMaturityAskVal = (data.IndicativeYieldAsk == null || data.IndicativeYieldAsk == 0) ? null : (data.IndicativeYieldAsk * 100);
                double? dLastVal = (data.IndicativePrice == 0) ? null : data.IndicativePrice;
                double? dYieldToMaturityLastVal = (data.IndicativeYield == null || data.IndicativeYield == 0) ? null : (data.IndicativeYield * 100);

                SetValue(ExcelSheet.Range[string.Format($"A{rowIndex}"), string.Format($"B{rowIndex}")], data.TradingGroundName, XlHAlign.xlHAlignLeft, CellFormatHelper.ToAnyString());

                // Column C always receives data.Date. Only a realtime row in the realtime table
                // whose QuotationDateTime is non-empty gets the date-time format; every other row,
                // including the last quotes appended to that table, gets a plain date.
                if (isRealtimeQuotes && data is TsQuotesRealtimeByEmission quoteRealtime && !string.IsNullOrEmpty(quoteRealtime.QuotationDateTime)) {
                    SetValue(ExcelSheet.Range[string.Format($"C{rowIndex}"), Type.Missing], data.Date, XlHAlign.xlHAlignCenter, CellFormatHelper.ToDateTime());
                } else {
                    SetValue(ExcelSheet.Range[string.Format($"C{rowIndex}"), Type.Missing], data.Date, XlHAlign.xlHAlignCenter, CellFormatHelper.ToDate());
                }

                SetValue(ExcelSheet.Range[string.Format($"D{rowIndex}"), string.Format($"E{rowIndex}")], dBidVal, XlHAlign.xlHAlignRight, CellFormatHelper.ToFixedNumeric(4));
                SetValue(ExcelSheet.Range[string.Format($"F{rowIndex}"), Type.Missing], dAskVal, XlHAlign.xlHAlignRight, CellFormatHelper.ToFixedNumeric(4));
                SetValue(ExcelSheet.Range[string.Format($"G{rowIndex}"), Type.Missing], dYieldToMaturityBidVal, XlHAlign.xlHAlignRight, CellFormatHelper.ToFixedNumeric(2));
                SetValue(ExcelSheet.Range[string.Format($"H{rowIndex}"), Type.Missing], dYieldToMaturityAskVal, XlHAlign.xlHAlignRight, CellFormatHelper.ToFixedNumeric(2));
                SetValue(ExcelSheet.Range[string.Format($"I{rowIndex}"), Type.Missing], dLastVal, XlHAlign.xlHAlignRight, CellFormatHelper.ToFixedNumeric(4));
                SetValue(ExcelSheet.Range[string.Format($"J{rowIndex}"), Type.Missing], dYieldToMaturityLastVal, XlHAlign.xlHAlignRight, CellFormatHelper.ToFixedNumeric(2));

                rowIndex++;
                odd = !odd;
            }
        }

        /// <summary>
        /// Заполняет содержимое на странице по котировкам от участника рынка
        /// </summary>
        private void SetContentMpQuotesBlock(List<EmissionMPQuotes> listEmissionMPQuotes) {
            // Appends the dealer-quote table, with participant names in A:B and values out to
            // column J. Unlike the trading-system table, yields are written as received, without
            // multiplying by 100. Any price or yield equal to zero becomes null. Bid and ask are
            // centred, while last and the three yields are right-aligned.
            Logger.Instance.Debug("Заполняем данные по котировкам участников рынка эмиссии");

            if (listEmissionMPQuotes == null || listEmissionMPQuotes.Count == 0) {
                Logger.Instance.Warning("Список данных по котировкам участников рынка эмиссии пуст");
                return;
            }

            string[] headerColumns = LocalizationProvider.Translate(Name, default(ELanguage), new string[] {
                "block_mpquotes_market_quotes", "block_mpquotes_market_participant", "date_and_time", "bid", "ask", "last", "ytm_bid", "ytm_ask", "ytm_last"
            });

            // Uses the same used-range arithmetic as the quote table, so this block lands one
            // blank row below whatever was written last.
            int rowIndex = ExcelSheet.UsedRange.Row + ExcelSheet.UsedRange.Rows.Count + 1;
            ExcelSheet.Rows[rowIndex].RowHeight = 28;

            // Записываем заголовок блока
            ExcelRange = ExcelSheet.Range[string.Format($"A{rowIndex}"), string.Format($"C{rowIndex}")];
            ExcelRange.Merge();
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
            ExcelRange.Value2 = headerColumns[0];
            rowIndex++;

            // Шапка блока
            ExcelRange = ExcelSheet.Range[string.Format($"A{rowIndex}"), string.Format($"J{rowIndex}")];
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleThree);
            ExcelRange.WrapText = true;

            // The captions for A:B through J come from key indexes 1 to 8, in the same column
            // layout as the trading-system table, so the two tables line up vertically.
            SetValue(ExcelSheet.Range[string.Format($"A{rowIndex}"), string.Format($"B{rowIndex}")], headerColumns[1]);
            SetValue(ExcelSheet.Range[string.Format($"C{rowIndex}"), Type.Missing], headerColumns[2]);
            SetValue(ExcelSheet.Range[string.Format($"D{rowIndex}"), string.Format($"E{rowIndex}")], headerColumns[3]);
            SetValue(ExcelSheet.Range[string.Format($"F{rowIndex}"), Type.Missing], headerColumns[4]);
            SetValue(ExcelSheet.Range[string.Format($"G{rowIndex}"), Type.Missing], headerColumns[5]);
            SetValue(ExcelSheet.Range[string.Format($"H{rowIndex}"), Type.Missing], headerColumns[6]);
            SetValue(ExcelSheet.Range[string.Format($"I{rowIndex}"), Type.Missing], headerColumns[7]);
            SetValue(ExcelSheet.Range[string.Format($"J{rowIndex}"), Type.Missing], headerColumns[8]);
            rowIndex++;

            bool odd = true;

            foreach (EmissionMPQuotes data in listEmissionMPQuotes) {
                ExcelSheet.Range[string.Format($"A{rowIndex}"), string.Format($"J{rowIndex}")].Style = CellStyleHelper.GetStyle(odd ? EGalnerelCellStyle.GalnerelStyleOne : EGalnerelCellStyle.GalnerelStyleTwo);

                double? dBidVal = (data.Bid == 0) ? null : data.Bid;
                double? dAskVal = (data.Ask == 0) ? null : data.Ask;
                double? dLastVal = (data.Last == 0) ? null : data.Last;

                double? dYieldToMaturityBidVal = (data.YieldBid == 0) ? null : data.YieldBid;
                double? dYieldToMaturityAskVal = (data.YieldAsk == 0) ? null : data.YieldAsk;
                double? dYieldToMaturityLastVal = (data.YieldLast == 0) ? null : data.YieldLast;


                SetValue(ExcelSheet.Range[string.Format($"A{rowIndex}"), string.Format($"B{rowIndex}")], data.NameOfEmitent, XlHAlign.xlHAlignLeft, CellFormatHelper.ToAnyString());
                SetValue(ExcelSheet.Range[string.Format($"C{rowIndex}"), Type.Missing], data.Date, XlHAlign.xlHAlignCenter, CellFormatHelper.ToDate());
                SetValue(ExcelSheet.Range[string.Format($"D{rowIndex}"), string.Format($"E{rowIndex}")], dBidVal, XlHAlign.xlHAlignCenter, CellFormatHelper.ToFixedNumeric(4));
                SetValue(ExcelSheet.Range[string.Format($"F{rowIndex}"), Type.Missing], dAskVal, XlHAlign.xlHAlignCenter, CellFormatHelper.ToFixedNumeric(4));
                SetValue(ExcelSheet.Range[string.Format($"G{rowIndex}"), Type.Missing], dLastVal, XlHAlign.xlHAlignRight, CellFormatHelper.ToFixedNumeric(4));
                SetValue(ExcelSheet.Range[string.Format($"H{rowIndex}"), Type.Missing], dYieldToMaturityBidVal, XlHAlign.xlHAlignRight, CellFormatHelper.ToFixedNumeric(2));
                SetValue(ExcelSheet.Range[string.Format($"I{rowIndex}"), Type.Missing], dYieldToMaturityAskVal, XlHAlign.xlHAlignRight, CellFormatHelper.ToFixedNumeric(2));
                SetValue(ExcelSheet.Range[string.Format($"J{rowIndex}"), Type.Missing], dYieldToMaturityLastVal, XlHAlign.xlHAlignRight, CellFormatHelper.ToFixedNumeric(2));

                rowIndex++;
                odd = !odd;
            }
        }

        /// <summary>
        /// Заполняет содержимое на странице по денежным потокам
        /// </summary>
        private void SetContentFlowBlock(List<EmissionFlow> listEmissionFlows) {
            // Appends the payment schedule over columns A to H. The columns are coupon number,
            // coupon date, actual payment date, record date in D:E, rate, coupon amount and
            // redemption amount. Styles are fetched once before the loop, and rows alternate
            // starting with styleOne.
            Logger.Instance.Debug("Заполняем данные по денежным потокам эмиссии");

            if (listEmissionFlows == null || listEmissionFlows.Count == 0) {
                Logger.Instance.Warning("Список данных по денежным потокам эмиссии пуст");
                return;
            }

            string[] headerColumns = LocalizationProvider.Translate(Name, default(ELanguage), new string[] {
                "block_flow_payment_schedule", "block_flow_coupon_date", "block_flow_actual_payment_date", "block_flow_record_date_of_holders", "block_flow_coupon", "block_flow_coupon_size", "block_flow_redemption_principal"
            });

            int rowIndex = ExcelSheet.UsedRange.Row + ExcelSheet.UsedRange.Rows.Count + 1;
            ExcelSheet.Rows[rowIndex].RowHeight = 28;

            // Записываем заголовок блока
            ExcelRange = ExcelSheet.Range[string.Format($"A{rowIndex}"), string.Format($"C{rowIndex}")];
            ExcelRange.Merge();
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
            ExcelRange.Value2 = headerColumns[0];
            rowIndex++;

            // Шапка блока
            ExcelRange = ExcelSheet.Range[string.Format($"A{rowIndex}"), string.Format($"H{rowIndex}")];
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleThree);
            ExcelRange.WrapText = true;

            // The number column's caption is the literal № sign rather than a translated key, so
            // it reads the same in every language.
            SetValue(ExcelSheet.Range[string.Format($"A{rowIndex}"), Type.Missing], "№");
            SetValue(ExcelSheet.Range[string.Format($"B{rowIndex}"), Type.Missing], headerColumns[1]);
            SetValue(ExcelSheet.Range[string.Format($"C{rowIndex}"), Type.Missing], headerColumns[2]);
            SetValue(ExcelSheet.Range[string.Format($"D{rowIndex}"), string.Format($"E{rowIndex}")], headerColumns[3]);
            SetValue(ExcelSheet.Range[string.Format($"F{rowIndex}"), Type.Missing], headerColumns[4]);
            SetValue(ExcelSheet.Range[string.Format($"G{rowIndex}"), Type.Missing], headerColumns[5]);
            SetValue(ExcelSheet.Range[string.Format($"H{rowIndex}"), Type.Missing], headerColumns[6]);
            rowIndex++;

            Style styleOne = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleOne);
            Style styleTwo = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleTwo);
            bool odd = true;

            foreach (EmissionFlow data in listEmissionFlows) {
                ExcelSheet.Range[string.Format($"A{rowIndex}"), string.Format($"H{rowIndex}")].Style = odd ? styleOne : styleTwo;

                // The rate is multiplied by 100, so 0.085 is written as 8.5 and shown as 8.50. A
                // zero rate, coupon amount or redemption amount becomes null, so a row that pays
                // only a coupon or only principal leaves the other cell empty instead of showing
                // 0.
                double? couponRate = (data.CuponRate == 0) ? null : (data.CuponRate * 100);
                double? couponSum = (data.CuponSum == 0) ? null : (data.CuponSum);
                double? redemtionSum = (data.Redemtion == 0) ? null : (data.Redemtion);

                // Column A shows CouponNum from the data, not a running counter, so gaps or
                // repeats in the numbering appear exactly as delivered.
                SetValue(ExcelSheet.Range[string.Format($"A{rowIndex}"), Type.Missing], data.CouponNum, XlHAlign.xlHAlignCenter, CellFormatHelper.ToIntNumeric());
                SetValue(ExcelSheet.Range[string.Format($"B{rowIndex}"), Type.Missing], data.Date, XlHAlign.xlHAlignCenter, CellFormatHelper.ToDate());
                SetValue(ExcelSheet.Range[string.Format($"C{rowIndex}"), Type.Missing], data.ActualPaymentDate, XlHAlign.xlHAlignCenter, CellFormatHelper.ToDate());
                SetValue(ExcelSheet.Range[string.Format($"D{rowIndex}"), string.Format($"E{rowIndex}")], data.RecordDate, XlHAlign.xlHAlignCenter, CellFormatHelper.ToDate());
                SetValue(ExcelSheet.Range[string.Format($"F{rowIndex}"), Type.Missing], couponRate, XlHAlign.xlHAlignRight, CellFormatHelper.ToFixedNumeric(2));
                SetValue(ExcelSheet.Range[string.Format($"G{rowIndex}"), Type.Missing], couponSum, XlHAlign.xlHAlignRight, CellFormatHelper.ToMinimumNumeric(2));
                SetValue(ExcelSheet.Range[string.Format($"H{rowIndex}"), Type.Missing], redemtionSum, XlHAlign.xlHAlignRight, CellFormatHelper.ToMinimumNumeric(2));

                rowIndex++;
                odd = !odd;
            }
        }

        /// <summary>
        /// Заполняет содержимое на странице с условиями досрочного выкупа выпуска
        /// </summary>
        private void SetContentOffertsBlock(List<EmissionOffert> listEmissionOfferts, string maturityDate) {
            // Appends the early-buyback table over columns A to J. Rows are written in list order,
            // and that order matters: an open-ended period is closed by the next later item in the
            // list that has option type 2, 4 or 6, whatever the dates are. The maturity date
            // string, converted with TryConvertUnixTimeStampToDateTime, closes the last such
            // period when no item follows it.
            Logger.Instance.Debug("Заполняем данные по условиям досрочного выкупа эмиссии");

            if (listEmissionOfferts == null || listEmissionOfferts.Count == 0) {
                Logger.Instance.Warning("Список условий досрочного выкупа эмиссии пуст");
                return;
            }

            string[] headerColumns = LocalizationProvider.Translate(Name, default(ELanguage), new string[] {
                "block_offerts_header", "block_offerts_date", "block_offerts_period", "block_offerts_offert_type", "block_offerts_option_type", "block_offerts_spread", "block_offerts_until_date", "block_offerts_price", "block_offerts_amount", "block_offerts_info"
            });

            int rowIndex = ExcelSheet.UsedRange.Row + ExcelSheet.UsedRange.Rows.Count + 1;
            ExcelSheet.Rows[rowIndex].RowHeight = 28;

            // Записываем заголовок блока
            ExcelRange = ExcelSheet.Range[string.Format($"A{rowIndex}"), string.Format($"C{rowIndex}")];
            ExcelRange.Merge();
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
            ExcelRange.Value2 = headerColumns[0];
            rowIndex++;

            // Шапка блока
            string startColumn = "A";
            string endColumn = "J";

            ExcelRange = ExcelSheet.Range[string.Format($"{startColumn}{rowIndex}"), string.Format($"{endColumn}{rowIndex}")];
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleThree);
            ExcelRange.WrapText = true;

            SetValue(ExcelSheet.Range[string.Format($"{startColumn}{rowIndex}"), Type.Missing], headerColumns[1]);
            SetValue(ExcelSheet.Range[string.Format($"B{rowIndex}"), Type.Missing], headerColumns[2]);
            SetValue(ExcelSheet.Range[string.Format($"C{rowIndex}"), Type.Missing], headerColumns[3]);
            SetValue(ExcelSheet.Range[string.Format($"D{rowIndex}"), string.Format($"E{rowIndex}")], headerColumns[4]);
            SetValue(ExcelSheet.Range[string.Format($"F{rowIndex}"), Type.Missing], headerColumns[5]);
            SetValue(ExcelSheet.Range[string.Format($"G{rowIndex}"), Type.Missing], headerColumns[6]);
            SetValue(ExcelSheet.Range[string.Format($"H{rowIndex}"), Type.Missing], headerColumns[7]);
            SetValue(ExcelSheet.Range[string.Format($"I{rowIndex}"), Type.Missing], headerColumns[8]);
            SetValue(ExcelSheet.Range[string.Format($"J{rowIndex}"), Type.Missing], headerColumns[9]);

            // Расширяем последнюю колонку при её заполнении, иначе её ширина становится слишком огромной при отдельном выводе
            if (listEmissionOfferts.Any((c) => !string.IsNullOrEmpty(c.More))) {
                ExcelRange = ExcelSheet.Columns[endColumn];

                // The width only ever grows: a column 22 wide becomes 30, while a column 40 wide
                // stays 40. The check runs once for the whole list, before any row is written.
                if ((double)ExcelRange.ColumnWidth < 30) {
                    ExcelRange.ColumnWidth = 30;
                }
            }

            rowIndex++;

            Style styleOne = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleOne);
            Style styleTwo = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleTwo);
            bool odd = true;

            // The maturity date is converted once before the loop. When the conversion fails, a
            // period row that would need it shows only its start date.
            bool hasMaturityDateToDisplay = Utils.TryConvertUnixTimeStampToDateTime(maturityDate, out DateTime maturityDateTime);

            for (int indexListEmissionOfferts = 0; indexListEmissionOfferts < listEmissionOfferts.Count; indexListEmissionOfferts++) {
                EmissionOffert data = listEmissionOfferts[indexListEmissionOfferts];

                // Both strings start out as the raw values; only period rows rewrite them below.
                string strDate = data.Date;
                string strUntilDate = data.UntilDate;

                // Оферта без выкупленного объёма выводится как период до следующей оферты или до погашения
                bool isPeriodOffert = data.RepurchasedAmount == null && (data.OptionTypeId == 2 || data.OptionTypeId == 4 || data.OptionTypeId == 6);

                // For a period row, the until-date column is cleared and column A gets a date
                // range as text. The end of the range comes from the row's own UntilDate, or else
                // from the Date of the next later list item with option type 2, 4 or 6 (whether or
                // not that item has a repurchased amount), or else from the maturity date. If none
                // of these applies, only the start date is shown. Example: for items with option
                // types 2, 1, 4, the first row's range ends at the third item's Date, and the
                // type-1 item is skipped.
                if (isPeriodOffert) {
                    strUntilDate = null;
                    // DateTime.Parse uses the current culture and throws on a null or unparsable
                    // string, so a period row needs a parseable Date. The same holds for the
                    // UntilDate and the next item's Date used below. ToShortDateString also
                    // follows the current culture.
                    strDate = DateTime.Parse(strDate).ToShortDateString();

                    if (!string.IsNullOrEmpty(data.UntilDate)) {
                        // An explicit UntilDate closes the range directly, and no later item is
                        // examined.
                        strDate = string.Concat(strDate, " - ", DateTime.Parse(data.UntilDate).ToShortDateString());
                    } else {
                        EmissionOffert nextObject = null;

                        for (int indexNextData = indexListEmissionOfferts + 1; indexNextData < listEmissionOfferts.Count; indexNextData++) {
                            EmissionOffert innerData = listEmissionOfferts[indexNextData];

                            if (innerData.OptionTypeId == 2 || innerData.OptionTypeId == 4 || innerData.OptionTypeId == 6) {
                                nextObject = innerData;
                                break;
                            }
                        }

                        // When no later period item exists, the maturity date ends the range only
                        // if it converted; otherwise the start date stands alone.
                        if (nextObject == null) {
                            if (hasMaturityDateToDisplay) {
                                strDate = string.Concat(strDate, " - ", maturityDateTime.ToShortDateString());
                            }
                        } else {
                            strDate = string.Concat(strDate, " - ", DateTime.Parse(nextObject.Date).ToShortDateString());
                        }
                    }
                }

                bool shouldToPrintPeriodTo = !string.IsNullOrEmpty(data.PeriodTo);

                // The whole A:J row gets its shading, a general string format and centring before
                // any value is written. The writes below pass their own formats for the date and
                // numeric cells, and only J passes its own alignment (left).
                ExcelRange = ExcelSheet.Range[string.Format($"{startColumn}{rowIndex}"), string.Format($"{endColumn}{rowIndex}")];
                ExcelRange.Style = odd ? styleOne : styleTwo;
                ExcelRange.NumberFormat = CellFormatHelper.ToAnyString();
                ExcelRange.HorizontalAlignment = XlHAlign.xlHAlignCenter;
                ExcelRange.VerticalAlignment = XlVAlign.xlVAlignCenter;

                string strPeriod = string.Empty;

                // The period text is built from the localized 'from' and 'to' words. Each part is
                // shown as a short date when Utils.TryParseAsDateTime accepts it, and as the raw
                // string otherwise. With both parts present the cell reads 'from X to Y'.
                if (!string.IsNullOrEmpty(data.PeriodFrom)) {
                    string strPeriodFromVal = Utils.TryParseAsDateTime(data.PeriodFrom, out DateTime periodFrom) ? periodFrom.ToShortDateString() : data.PeriodFrom;

                    strPeriod = $"{LocalizationProvider.Translate(Name, "block_offerts_from")} {strPeriodFromVal}";
                }

                if (shouldToPrintPeriodTo) {
                    string strPeriodToVal = Utils.TryParseAsDateTime(data.PeriodTo, out DateTime periodTo) ? periodTo.ToShortDateString() : data.PeriodTo;

                    strPeriod = $"{strPeriod} {LocalizationProvider.Translate(Name, "block_offerts_to")} {strPeriodToVal}";
                }

                // The repurchased amount is multiplied by 0.000001 and shown with four decimals:
                // 2,500,000 is written as 2.5 and displayed as 2.5000. A null amount stays null.
                double? repurchasedAmount = (data.RepurchasedAmount == null) ? (double?)null : (data.RepurchasedAmount.Value * 0.000001);

                // Wrapping is set on each row's J cell, to match the width raised to 30 above, so
                // long More text wraps within that width.
                ExcelSheet.Range[string.Format($"J{rowIndex}"), Type.Missing].WrapText = true;
                
                // Period rows use the text format @, so Excel keeps the 'start - end' string as
                // typed instead of trying to read it as a date; single-date rows use the date
                // format. D is left without a value, and the option type goes into E, beneath the
                // header caption placed on D:E.
                SetValue(ExcelSheet.Range[string.Format($"{startColumn}{rowIndex}"), Type.Missing], strDate, isPeriodOffert ? "@" : CellFormatHelper.ToDate());
                SetValue(ExcelSheet.Range[string.Format($"B{rowIndex}"), Type.Missing], strPeriod, CellFormatHelper.ToAnyString());
                SetValue(ExcelSheet.Range[string.Format($"C{rowIndex}"), Type.Missing], data.OffertType);
                SetValue(ExcelSheet.Range[string.Format($"E{rowIndex}"), Type.Missing], data.OptionType);
                SetValue(ExcelSheet.Range[string.Format($"F{rowIndex}"), Type.Missing], data.Spread, CellFormatHelper.ToFixedNumeric(2));
                SetValue(ExcelSheet.Range[string.Format($"G{rowIndex}"), Type.Missing], strUntilDate, CellFormatHelper.ToDate());
                SetValue(ExcelSheet.Range[string.Format($"H{rowIndex}"), Type.Missing], data.Price, CellFormatHelper.ToFixedNumeric(2));
                SetValue(ExcelSheet.Range[string.Format($"I{rowIndex}"), Type.Missing], repurchasedAmount, CellFormatHelper.ToFixedNumeric(4));
                SetValue(ExcelSheet.Range[string.Format($"J{rowIndex}"), Type.Missing], data.More, XlHAlign.xlHAlignLeft, CellFormatHelper.ToAnyString());

                odd = !odd;
                rowIndex++;
            }

            // Выставляем 'Даты оферт' в авторайзе при её заполнении, иначе её ширина становится слишком огромной при отдельном выводе
            ExcelSheet.Columns[startColumn].AutoFit();
        }

        /// <summary>
        /// Заполняет содержимое на странице по информации о доразмещениях и аукционах
        /// </summary>
        private void SetContentTapIssuesBlock(List<EmissionTapIssue> listEmissionTapIssues) {
            // Appends the auction and tap table over sixteen columns, A to P, numbering the rows
            // from 1 in list order. Volumes are scaled by one millionth, each price and yield pair
            // is combined into text, and the participants column is assembled from grouped
            // placement agents. Columns C, N and P are widened only when some row has content for
            // them.
            Logger.Instance.Debug("Заполняем данные с информацией по аукционам и доразмещениям эмиссии");

            if (listEmissionTapIssues == null || listEmissionTapIssues.Count == 0) {
                Logger.Instance.Warning("Список с информацией по аукционам и доразмещениям эмиссии пуст");
                return;
            }

            string[] headerColumns = LocalizationProvider.Translate(Name, default(ELanguage), new string[] {
                "block_tap_issues_header", "block_tap_issues_date", "block_tap_issues_book", "block_tap_issues_type", "block_tap_issues_status", "block_tap_issues_offer", "block_tap_issues_bids",
                "block_tap_issues_placement", "block_tap_issues_duration", "block_tap_issues_cut-off_price", "block_tap_issues_average_price", "block_tap_issues_placed_amount", "block_tap_issues_participants", "block_tap_issues_isin", "block_tap_issues_info"
            });

            int rowIndex = ExcelSheet.UsedRange.Row + ExcelSheet.UsedRange.Rows.Count + 1;
            ExcelSheet.Rows[rowIndex].RowHeight = 28;

            // Записываем заголовок блока
            ExcelRange = ExcelSheet.Range[string.Format($"A{rowIndex}"), string.Format($"C{rowIndex}")];
            ExcelRange.Merge();
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleHeader);
            ExcelRange.Value2 = headerColumns[0];
            rowIndex++;

            // Шапка блока
            ExcelRange = ExcelSheet.Range[string.Format($"A{rowIndex}"), string.Format($"P{rowIndex}")];
            ExcelRange.Style = CellStyleHelper.GetStyle(EGalnerelCellStyle.GalnerelStyleThree);
            ExcelRange.WrapText = true;

            // Uses the same literal number caption as the payment schedule. Fourteen translated
            // captions then fill B to P, with D and E sharing one caption.
            SetValue(ExcelSheet.Range[string.Format($"A{rowIndex}"), Type.Missing], "№");
            SetValue(ExcelSheet.Range[string.Format($"B{rowIndex}"), Type.Missing], headerColumns[1]);
            SetValue(ExcelSheet.Range[string.Format($"C{rowIndex}"), Type.Missing], headerColumns[2]);
            SetValue(ExcelSheet.Range[string.Format($"D{rowIndex}"), string.Format($"E{rowIndex}")], headerColumns[3]);
            SetValue(ExcelSheet.Range[string.Format($"F{rowIndex}"), Type.Missing], headerColumns[4]);
            SetValue(ExcelSheet.Range[string.Format($"G{rowIndex}"), Type.Missing], headerColumns[5]);
            SetValue(ExcelSheet.Range[string.Format($"H{rowIndex}"), Type.Missing], headerColumns[6]);
            SetValue(ExcelSheet.Range[string.Format($"I{rowIndex}"), Type.Missing], headerColumns[7]);
            SetValue(ExcelSheet.Range[string.Format($"J{rowIndex}"), Type.Missing], headerColumns[8]);
            SetValue(ExcelSheet.Range[string.Format($"K{rowIndex}"), Type.Missing], headerColumns[9]);
            SetValue(ExcelSheet.Range[string.Format($"L{rowIndex}"), Type.Missing], headerColumns[10]);
            SetValue(ExcelSheet.Range[string.Format($"M{rowIndex}"), Type.Missing], headerColumns[11]);
            SetValue(ExcelSheet.Range[string.Format($"N{rowIndex}"), Type.Missing], headerColumns[12]);
            SetValue(ExcelSheet.Range[string.Format($"O{rowIndex}"), Type.Missing], headerColumns[13]);
            SetValue(ExcelSheet.Range[string.Format($"P{rowIndex}"), Type.Missing], headerColumns[14]);
            rowIndex++;

            bool odd = true;
            int iNum = 1;

            foreach (EmissionTapIssue data in listEmissionTapIssues) {
                ExcelSheet.Range[string.Format($"A{rowIndex}"), string.Format($"P{rowIndex}")].Style = CellStyleHelper.GetStyle(odd ? EGalnerelCellStyle.GalnerelStyleOne : EGalnerelCellStyle.GalnerelStyleTwo);

                // IssueAmount, Bids and Amount are multiplied by 0.000001, so an Amount of
                // 7,500,000,000 becomes 7500. The allocation level is computed on the unscaled
                // values as Amount divided by IssueAmount, times 100: 7,500,000,000 over
                // 10,000,000,000 gives 75, shown as 75.00. It is null when either value is missing
                // or IssueAmount is zero or negative, so the division never runs with a zero
                // divisor.
                double? dIssueAmount = (data.IssueAmount == null) ? null : (data.IssueAmount * 0.000001);
                double? dBids = (data.Bids == null) ? null : (data.Bids * 0.000001);
                double? dAmount = (data.Amount == null) ? null : (data.Amount * 0.000001);

                // The settlement duration is passed through without scaling and shown with two
                // decimals.
                double? dSettlementDuration = (data.SettlementDuration == null) ? null : (data.SettlementDuration);
                double? dAllocationLevel = (data.Amount == null || data.IssueAmount == null || data.IssueAmount <= 0) ? null : ((data.Amount / data.IssueAmount) * 100);
                string strBookPeriod = string.Empty;

                // The book period appears only when both the opening and the closing date are
                // present. Each date is shortened if it parses and kept as the raw string if not.
                // A bracketed time is added to a side only when its time string converts with
                // TryConvertUnixTimeStampToDateTime. The result reads 'start (time) - end (time)',
                // or 'start - end' without times.
                if (!string.IsNullOrEmpty(data.BookOpeningDate) && !string.IsNullOrEmpty(data.BookClosingDate)) {
                    string strDateStart = Utils.TryParseAsDateTime(data.BookOpeningDate, out DateTime dateStart) ? dateStart.ToShortDateString() : data.BookOpeningDate;
                    string strDateEnd = Utils.TryParseAsDateTime(data.BookClosingDate, out DateTime dateEnd) ? dateEnd.ToShortDateString() : data.BookClosingDate;

                    if (!string.IsNullOrEmpty(data.BookOpeningTime) && Utils.TryConvertUnixTimeStampToDateTime(data.BookOpeningTime, out DateTime dateOpeningTime)) {
                        strDateStart = $"{strDateStart} ({dateOpeningTime.ToShortTimeString()})";
                    }

                    if (!string.IsNullOrEmpty(data.BookClosingTime) && Utils.TryConvertUnixTimeStampToDateTime(data.BookClosingTime, out DateTime dateClosingTime)) {
                        strDateEnd = $"{strDateEnd} ({dateClosingTime.ToShortTimeString()})";
                    }

                    strBookPeriod = $"{strDateStart} - {strDateEnd}";
                }

                string strPriceYield = string.Empty;

                // The cut-off price and yield are combined as 'price (yield)' with two decimals
                // each, and a missing part is shown as a dash. For example, CutoffPrice 99.5 with
                // no CutoffYield gives '99.50 (-)'. When both are null, the text stays empty. F2
                // uses the current culture's decimal separator.
                if (data.CutoffPrice != null || data.CutoffYield != null) {
                    strPriceYield = string.Concat(((data.CutoffPrice == null) ? "-" : data.CutoffPrice.Value.ToString("F2")));
                    strPriceYield += (data.CutoffYield != null) ? $" ({data.CutoffYield.Value:F2})" : " (-)";
                }

                string strYield = string.Empty;

                // The average price and yield follow the same 'price (yield)' rule, built from
                // Price and Yield.
                if (data.Price != null || data.Yield != null) {
                    strYield = string.Concat(((data.Price == null) ? "-" : data.Price.Value.ToString("F2")));
                    strYield += (data.Yield != null) ? $" ({data.Yield.Value:F2})" : " (-)";
                }

                string strInfo = string.Empty;

                // Builds the participants text. Participants whose HideParticipant is 1 are left
                // out, and a null flag counts as shown. Groups for StatusId 1, 2, 3, 4, 26 and 24
                // are emitted in that fixed order, each labelled with its first member's
                // StatusName and listing names alphabetically. All other statuses follow, grouped
                // by StatusName in alphabetical order. Groups are joined with '. ' and names with
                // ', ': two members of status 1 and one of status 3 give 'S1: A, B. S3: C'.
                if (data.ListParticipations != null && data.ListParticipations.Count > 0) {
                    List<string> listAgents = new List<string>();

                    List<EmissionParticipationTapIssue> listAgentsPlacement = data.ListParticipations.Where((c) => !c.HideParticipant.HasValue || !(c.HideParticipant.Value == 1)).ToList();
                    List<EmissionParticipationTapIssue> listAgentsPlacementLink = listAgentsPlacement.Where(c => c.StatusId == 1).OrderBy(c => c.Name).ToList();
                    List<EmissionParticipationTapIssue> listAgentsPlacementCoManager = listAgentsPlacement.Where(c => c.StatusId == 2).OrderBy(c => c.Name).ToList();
                    List<EmissionParticipationTapIssue> listAgentsPlacementSalesGroup = listAgentsPlacement.Where(c => c.StatusId == 3).OrderBy(c => c.Name).ToList();
                    List<EmissionParticipationTapIssue> listAgentsPlacementSyndicateSales = listAgentsPlacement.Where(c => c.StatusId == 4).OrderBy(c => c.Name).ToList();
                    List<EmissionParticipationTapIssue> listAgentsPlacementObtaining = listAgentsPlacement.Where(c => c.StatusId == 26).OrderBy(c => c.Name).ToList();
                    List<EmissionParticipationTapIssue> listAgentsPlacementConsolidationSales = listAgentsPlacement.Where(c => c.StatusId == 24).OrderBy(c => c.Name).ToList();
                    List<EmissionParticipationTapIssue> listAgentsPlacementOther = listAgentsPlacement.Where(c => c.StatusId != 1 && c.StatusId != 2 && c.StatusId != 3 && c.StatusId != 4 && c.StatusId != 24 && c.StatusId != 26).OrderBy(c => c.StatusName).ToList();

                    if (listAgentsPlacementLink != null && listAgentsPlacementLink.Count > 0) {
                        listAgents.Add(string.Concat(listAgentsPlacementLink[0].StatusName, ": ", string.Join(", ", listAgentsPlacementLink.Select(c => c.Name))));
                    }

                    if (listAgentsPlacementCoManager != null && listAgentsPlacementCoManager.Count > 0) {
                        listAgents.Add(string.Concat(listAgentsPlacementCoManager[0].StatusName, ": ", string.Join(", ", listAgentsPlacementCoManager.Select(c => c.Name))));
                    }

                    if (listAgentsPlacementSalesGroup != null && listAgentsPlacementSalesGroup.Count > 0) {
                        listAgents.Add(string.Concat(listAgentsPlacementSalesGroup[0].StatusName, ": ", string.Join(", ", listAgentsPlacementSalesGroup.Select(c => c.Name))));
                    }

                    if (listAgentsPlacementSyndicateSales != null && listAgentsPlacementSyndicateSales.Count > 0) {
                        listAgents.Add(string.Concat(listAgentsPlacementSyndicateSales[0].StatusName, ": ", string.Join(", ", listAgentsPlacementSyndicateSales.Select(c => c.Name))));
                    }

                    if (listAgentsPlacementObtaining != null && listAgentsPlacementObtaining.Count > 0) {
                        listAgents.Add(string.Concat(listAgentsPlacementObtaining[0].StatusName, ": ", string.Join(", ", listAgentsPlacementObtaining.Select(c => c.Name))));
                    }

                    if (listAgentsPlacementConsolidationSales != null && listAgentsPlacementConsolidationSales.Count > 0) {
                        listAgents.Add(string.Concat(listAgentsPlacementConsolidationSales[0].StatusName, ": ", string.Join(", ", listAgentsPlacementConsolidationSales.Select(c => c.Name))));
                    }

                    if (listAgentsPlacementOther != null && listAgentsPlacementOther.Count > 0) {
                        // Distinct status names are sorted alphabetically, and each becomes one
                        // group. So other StatusId values that share a StatusName end up in a
                        // single entry.
                        string[] statusesOtherList = listAgentsPlacementOther.Select(c => c.StatusName).Distinct().Select(c => c).ToList().OrderBy(c => c).ToArray();

                        foreach (string statusName in statusesOtherList) {
                            List<string> listNames = listAgentsPlacementOther.Where(c => c.StatusName == statusName).Select(c => c.Name).OrderBy(c => c).ToList();

                            listAgents.Add(string.Concat(statusName, ": ", string.Join(", ", listNames)));
                        }
                    }

                    if (listAgents.Count > 0) {
                        strInfo = string.Join(". ", listAgents);
                    }
                }

                // iNum is a running counter, not a field of the data, so the numbering follows
                // list order and starts again at 1 on every refresh.
                SetValue(ExcelSheet.Range[string.Format($"A{rowIndex}"), Type.Missing], iNum, XlHAlign.xlHAlignCenter, CellFormatHelper.ToIntNumeric());
                SetValue(ExcelSheet.Range[string.Format($"B{rowIndex}"), Type.Missing], data.Date, XlHAlign.xlHAlignCenter, CellFormatHelper.ToDate());
                SetValue(ExcelSheet.Range[string.Format($"C{rowIndex}"), Type.Missing], strBookPeriod, XlHAlign.xlHAlignCenter, CellFormatHelper.ToAnyString());
                SetValue(ExcelSheet.Range[string.Format($"D{rowIndex}"), string.Format($"E{rowIndex}")], data.PlacementTypeName, XlHAlign.xlHAlignCenter, CellFormatHelper.ToAnyString());
                SetValue(ExcelSheet.Range[string.Format($"F{rowIndex}"), Type.Missing], data.PlacementStatusName, XlHAlign.xlHAlignCenter, CellFormatHelper.ToAnyString());
                SetValue(ExcelSheet.Range[string.Format($"G{rowIndex}"), Type.Missing], dIssueAmount, XlHAlign.xlHAlignCenter, CellFormatHelper.ToFixedNumeric(1));
                SetValue(ExcelSheet.Range[string.Format($"H{rowIndex}"), Type.Missing], dBids, XlHAlign.xlHAlignCenter, CellFormatHelper.ToFixedNumeric(1));
                // The placed amount gets four decimals when it is below 0.1 after scaling, and one
                // decimal otherwise: 0.05 is shown as 0.0500 and 12.34 as 12.3. A null amount
                // makes the comparison false and takes one decimal.
                SetValue(ExcelSheet.Range[string.Format($"I{rowIndex}"), Type.Missing], dAmount, XlHAlign.xlHAlignCenter, CellFormatHelper.ToFixedNumeric((dAmount < 0.1) ? 4 : 1));
                SetValue(ExcelSheet.Range[string.Format($"J{rowIndex}"), Type.Missing], dSettlementDuration, XlHAlign.xlHAlignCenter, CellFormatHelper.ToFixedNumeric(2));
                SetValue(ExcelSheet.Range[string.Format($"K{rowIndex}"), Type.Missing], strPriceYield, XlHAlign.xlHAlignCenter, CellFormatHelper.ToAnyString());
                SetValue(ExcelSheet.Range[string.Format($"L{rowIndex}"), Type.Missing], strYield, XlHAlign.xlHAlignCenter, CellFormatHelper.ToAnyString());
                SetValue(ExcelSheet.Range[string.Format($"M{rowIndex}"), Type.Missing], dAllocationLevel, XlHAlign.xlHAlignCenter, CellFormatHelper.ToFixedNumeric(2));
                SetValue(ExcelSheet.Range[string.Format($"N{rowIndex}"), Type.Missing], strInfo, XlHAlign.xlHAlignLeft, CellFormatHelper.ToAnyString());
                SetValue(ExcelSheet.Range[string.Format($"O{rowIndex}"), Type.Missing], data.IsinCode, XlHAlign.xlHAlignCenter, CellFormatHelper.ToAnyString());
                SetValue(ExcelSheet.Range[string.Format($"P{rowIndex}"), Type.Missing], data.Info, XlHAlign.xlHAlignLeft, CellFormatHelper.ToAnyString());

                // Widths are checked on every row but only ever raised. The first row with a book
                // period sets column C to at least 35, and later rows change nothing. The same
                // holds for column N at 50 when a row has participants text, and column P at 30
                // when a row has Info text.
                if (!string.IsNullOrEmpty(strBookPeriod)) {
                    ExcelRange = ExcelSheet.Columns["C"];

                    if ((double)ExcelRange.ColumnWidth < 35) {
                        ExcelRange.ColumnWidth = 35;
                    }
                }

                if (!string.IsNullOrEmpty(strInfo)) {
                    ExcelRange = ExcelSheet.Columns["N"];

                    if ((double)ExcelRange.ColumnWidth < 50) {
                        ExcelRange.ColumnWidth = 50;
                    }
                }

                if (!string.IsNullOrEmpty(data.Info)) {
                    ExcelRange = ExcelSheet.Columns["P"];

                    if ((double)ExcelRange.ColumnWidth < 30) {
                        ExcelRange.ColumnWidth = 30;
                    }
                }

                rowIndex++;
                iNum++;
                odd = !odd;
            }
        }
        #endregion
    }
}
