/*
 * Builds and fills a worksheet describing one securities issue through the Excel interop API.
 * ProcessIssue draws the fixed label grid on the calling thread: the title in row 3 and two label
 * columns in rows 7 to 20. It then hands all data to ProcessIssueTask on a pool thread. That task
 * wipes everything from row 21 down, fills the label grid with the issue's own fields, and appends
 * up to six tables. Each table starts one blank row below the sheet's current used range, so the
 * order of the Fill calls fixes the order of the tables. Every step writes through the inherited
 * ExcelSheet and reuses the shared inherited ExcelRange field as a scratch cursor.
 */
using ZenteVex.Config;
using ZenteVex.I18N;
using ZenteVex.Libs;
using ZenteVex.Sheets.Data;
using ZenteVex.Sheets.Exceptions;
using ZenteVex.Sheets.Includes;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZenteVex.Sheets
{
    /// <summary>
    /// Each assignment to the inherited ExcelRange replaces the previous target, so code that
    /// styles or merges ExcelRange must come right after the line that points it at the intended
    /// cells.
    /// </summary>
    public sealed class Issue : Main
    {
        /// <summary>
        /// Prepares the translation lookup and registers the sheet before any drawing; ProcessIssue
        /// relies on both being ready.
        /// </summary>
        public Issue()
        {
            // The dictionary is keyed by the runtime class name, so every GetTranslation call in
            // this class looks up keys under "Issue".
            _i18NDictionary = new Dictionary(this.GetType().Name);
            // The sheet name and the flag are handed to the base AddSheet unchanged.
            AddSheet("GalnerelIssuePage", true);
        }

        /// <summary>
        /// There are sixteen widths; the widest table written here, the tap-issue block, spans the
        /// sixteen columns A through P.
        /// </summary>
        protected override List<float> ListCellsWidth => new List<float> { 12.0f, 20.0f, 20.0f, 2.0f, 15.0f, 15.0f, 15.0f, 15.0f, 15.0f, 15.0f, 15.0f, 15.0f, 15.0f, 15.0f, 20.0f, 15.0f };
        protected override List<float> ListCellsHeight => new List<float> { 30 };
        /// <summary>
        /// The mail header block for this sheet is anchored at the single cell E1.
        /// </summary>
        protected override Range HeaderMailBlock => ExcelSheet.Range["E1"];

        /// <summary>
        /// Draws the static frame: a titled row 3 and two striped label/value columns from row 7.
        /// FillEmissionData later writes into the value cells C and G of exactly these rows.
        /// </summary>
        protected override void SetContentHeader()
        {
            // The base header is drawn first so that the merges and styles below are applied on
            // top of it.
            base.SetContentHeader();

            var headerCellStyle = CellStyleHelper.GetHeaderStyle();
            var typeOneStyle = CellStyleHelper.GetTypeOneStyle();
            var typeTwoStyle = CellStyleHelper.GetTypeTwoStyle();

            // A3:B3 holds the translated title. C3:G3 is merged and styled but left empty;
            // FillEmissionData writes the Document value into C3, the top-left cell of that merge.
            ExcelRange = ExcelSheet.Range["A3", "B3"];
            ExcelRange.Merge();
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("issue");
            ExcelRange.Style = headerCellStyle;
            ExcelRange = ExcelSheet.Range["C3", "G3"];
            ExcelRange.Merge();
            ExcelRange.Style = headerCellStyle;

            // Section caption over the two label columns that start in the next row.
            ExcelRange = ExcelSheet.Range["A6", "B6"];
            ExcelRange.Merge();
            ExcelRange.Value2 = _i18NDictionary.GetTranslation("issue_information");
            ExcelRange.Style = headerCellStyle;

            // The order of these keys is the row order. The fourteen keys fill A:B rows 7 to 20,
            // and FillEmissionData writes its thirteen left values to C7..C19 in the same order,
            // plus the trading grounds text to C20 beside the last key "listing". Reordering or
            // inserting a key here without changing FillEmissionData misaligns labels and values.
            var leftTranslationnsKeys = new List<string>
            {
                "status",
                "issuer",
                "issue_type",
                "currency",
                "nominal_price",
                "eurobond_nominal",
                "outstanding_principal_amount",
                "announced_volume_new",
                "placed_volume_new",
                "outstanding_volume",
                "outstanding_value_amount",
                "day_count_fraction",
                "issue_ratings",
                "listing"
            };
            // The loop below writes the results in the order they are enumerated, so the rows line
            // up with FillEmissionData only if the translations come back in key order.
            var leftTranslations = _i18NDictionary.GetTranslation(default(ELanguage), leftTranslationnsKeys.ToArray());

            // Thirteen keys fill E:F rows 7 to 19. FillEmissionData writes G7..G19 in this same
            // order, for example the fourth key, "registration_date", sits in row 10 next to
            // RegistrationDate.
            var rightTranslationnsKeys = new List<string>
            {
                "cbr_lombard_list",
                "state_registration_number_program",
                "state_registration_number",
                "registration_date",
                "isin_regs",
                "isin_144A",
                "cusip_regs",
                "cusip_144A",
                "end_of_placement",
                "interest_commencement_date",
                "maturity_date",
                "nearest_call_option_date",
                "nearest_put_option_date"
            };
            var rightTranslations = _i18NDictionary.GetTranslation(default(ELanguage), rightTranslationnsKeys.ToArray());

            // Stripes start with type one on row 7 and alternate: rows 7, 9, 11 get type one and
            // rows 8, 10, 12 get type two.
            var typeStyle = true;
            var row = 7;
            foreach (var stringLeftTranslation in leftTranslations)
            {
                var cellStyle = typeStyle ? typeOneStyle : typeTwoStyle;

                // The style is set before Merge so the whole A:B pair carries it. C of the same
                // row gets the same stripe style but no value yet.
                ExcelRange = ExcelSheet.Range["A" + row, "B" + row];
                ExcelRange.Style = cellStyle;
                ExcelRange.Merge();
                ExcelRange.Value2 = stringLeftTranslation;

                ExcelRange = ExcelSheet.Range["C" + row];
                ExcelRange.Style = cellStyle;

                typeStyle = !typeStyle;
                row++;
            }

            // Both flags are reset so the right column starts on row 7 with type one again and its
            // stripes match the left column row for row.
            typeStyle = true;
            row = 7;
            foreach (var stringRightTranslation in rightTranslations)
            {
                var cellStyle = typeStyle ? typeOneStyle : typeTwoStyle;

                // Same layout as the left side, shifted to labels in E:F and the value cell in G.
                ExcelRange = ExcelSheet.Range["E" + row, "F" + row];
                ExcelRange.Style = cellStyle;
                ExcelRange.Merge();
                ExcelRange.Value2 = stringRightTranslation;

                ExcelRange = ExcelSheet.Range["G" + row];
                ExcelRange.Style = cellStyle;

                typeStyle = !typeStyle;
                row++;
            }
        }

        /// <summary>
        /// Entry point for a refresh. It returns as soon as the background task is started, so the
        /// sheet is still being filled after this method returns.
        /// </summary>
        public void ProcessIssue(EmissionData emissionData, List<EmissionTSQuotes> listEmissionTSQuotes, List<EmissionRealtimeTSQuotes> listEmissionRealtimeTSQuotes, List<EmissionMPQuotes> listEmissionMPQuotes, List<EmissionFlow> listEmissionFlows, List<EmissionOffert> listEmissionOfferts, List<EmissionTapIssue> listEmissionTapIssues)
        {
            // The preparation and the frame redraw run synchronously on the caller's thread,
            // before the task starts, so the label grid exists before any value is written into
            // it.
            PrepareSheetBeforeLoading();
            SetContentHeader();

            // The task is started and not awaited; the thread it runs on does all the data writing
            // and the final PrepareSheetAfterLoading call.
            var task = Task.Run(() =>
            {
                ProcessIssueTask(emissionData, listEmissionTSQuotes, listEmissionRealtimeTSQuotes, listEmissionMPQuotes, listEmissionFlows, listEmissionOfferts, listEmissionTapIssues);
            });
        }

        /// <summary>
        /// Clears the variable area and fills every block in a fixed order. Any exception from a
        /// fill step is logged as a warning and the remaining steps are skipped, yet
        /// PrepareSheetAfterLoading still runs.
        /// </summary>
        private void ProcessIssueTask(EmissionData emissionData, List<EmissionTSQuotes> listEmissionTSQuotes, List<EmissionRealtimeTSQuotes> listEmissionRealtimeTSQuotes, List<EmissionMPQuotes> listEmissionMPQuotes, List<EmissionFlow> listEmissionFlows, List<EmissionOffert> listEmissionOfferts, List<EmissionTapIssue> listEmissionTapIssues)
        {
            Logger.Instance.Debug("Запущен поток для обновления данных по эмиссии");

            try
            {
                // UsedRange.Row plus Rows.Count is the first row after the used area; for a used
                // range starting in row 1 with 35 rows this gives 36. SetContentHeader writes
                // labels down to row 20, so the result is at least 21 here.
                var lastRow = ExcelSheet.UsedRange.Row + ExcelSheet.UsedRange.Rows.Count;
                // Only rows from 21 down are wiped, in columns A through ZZ, which keeps the label
                // grid of rows 1 to 20 that SetContentHeader just drew.
                ExcelRange = ExcelSheet.Range["A21", $"ZZ{lastRow}"];
                // UnMerge comes first because earlier tables merged their title cells A:C and
                // their D:E pairs; the later clears and the next fill would otherwise meet
                // leftover merges.
                ExcelRange.UnMerge();
                ExcelRange.Clear();
                ExcelRange.ClearContents();
                // Resets the rows to standard height, undoing the height of 28 that each table
                // sets on its title row.
                ExcelRange.UseStandardHeight = true;

                // The order matters: each block after FillEmissionData computes its start row from
                // the used range left by the blocks before it, so swapping two calls swaps their
                // tables on the sheet.
                FillEmissionData(emissionData);
                FillEmissionTSQuotesData(listEmissionTSQuotes, listEmissionRealtimeTSQuotes);
                FillEmissionMpQuotesData(listEmissionMPQuotes);
                FillEmissionFlowData(listEmissionFlows);
                // The maturity date goes to the offert block, which uses it to close a call
                // interval when no later call entry exists.
                FillEmissionOffertsData(listEmissionOfferts, emissionData.MaturityDate);
                FillEmissionTapIssuesData(listEmissionTapIssues);
            }
            catch (Exception ex)
            {
                Logger.Instance.Warning($"Ошибка при обновлении данных по эмиссии: {ex}");
            }

            PrepareSheetAfterLoading();

            Logger.Instance.Debug("Поток закончил обновление данных по эмиссии");
        }

        /// <summary>
        /// Writes the issue's own fields into the value cells of the label grid: column C rows 7 to
        /// 19 on the left, column G rows 7 to 19 on the right, plus C3 and C20. Every value is
        /// right aligned, with a string, date or numeric cell format chosen per field.
        /// </summary>
        private void FillEmissionData(EmissionData emissionData)
        {
            Logger.Instance.Debug("Заполняем основные данные по эмиссии");

            const string leftRangeName = "C";
            const string rightRangeName = "G";
            var firstRow = 7;

            // C3 is the top-left cell of the C3:G3 merge drawn in SetContentHeader, so the
            // Document value spans that whole block.
            SetValue(ExcelSheet.Range[leftRangeName + "3"], emissionData.Document, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToAnyString());

            var leftRangeActiveRowName = leftRangeName;
            // activeRow goes up by one after each field. The field order below must stay in step
            // with the left key list in SetContentHeader: status in row 7 through
            // EmissionMaxRatings in row 19.
            var activeRow = firstRow;

            SetValue(ExcelSheet.Range[$"{leftRangeActiveRowName}{activeRow}"], emissionData.StatusName, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToAnyString());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{leftRangeActiveRowName}{activeRow}"], emissionData.EmitentName, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToAnyString());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{leftRangeActiveRowName}{activeRow}"], emissionData.KindName, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToAnyString());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{leftRangeActiveRowName}{activeRow}"], emissionData.CurrencyName, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToAnyString());
            activeRow++;

            // The numeric fields use ToFixedNumeric or ToMinimumNumeric formats, while the name
            // fields use the plain string format.
            SetValue(ExcelSheet.Range[$"{leftRangeActiveRowName}{activeRow}"], emissionData.NominalPrice, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToFixedNumeric());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{leftRangeActiveRowName}{activeRow}"], emissionData.EurobondsNominal, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToMinimumNumeric());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{leftRangeActiveRowName}{activeRow}"], emissionData.OutstandingNominalPrice, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToMinimumNumeric());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{leftRangeActiveRowName}{activeRow}"], emissionData.AnnouncedVolumeNew, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToFixedNumeric());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{leftRangeActiveRowName}{activeRow}"], emissionData.PlacedVolumeNew, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToFixedNumeric());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{leftRangeActiveRowName}{activeRow}"], emissionData.OutstandingVolume, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToFixedNumeric());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{leftRangeActiveRowName}{activeRow}"], emissionData.RemainingOutstandAmount, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToFixedNumeric());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{leftRangeActiveRowName}{activeRow}"], emissionData.EmissionCuponBasisTitle, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToAnyString());
            activeRow++;

            // The last left field goes to row 19 without an increment. Row 20 is reserved for the
            // trading grounds text written further down.
            SetValue(ExcelSheet.Range[$"{leftRangeActiveRowName}{activeRow}"], emissionData.EmissionMaxRatings, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToAnyString());

            var rightRangeActiveRowName = rightRangeName;
            // The right column restarts at row 7 so its thirteen fields sit beside the right
            // labels. CbrfListingLombardLastDate goes to G7 and OffertDatePut to G19.
            activeRow = firstRow;

            // The date-valued fields on this side get the ToDate cell format; the registration
            // numbers and ISIN or CUSIP codes use the string format.
            SetValue(ExcelSheet.Range[$"{rightRangeActiveRowName}{activeRow}"], emissionData.CbrfListingLombardLastDate, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToDate());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{rightRangeActiveRowName}{activeRow}"], emissionData.GovProgramStateRegNumber, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToAnyString());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{rightRangeActiveRowName}{activeRow}"], emissionData.StateRegNumber, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToAnyString());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{rightRangeActiveRowName}{activeRow}"], emissionData.RegistrationDate, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToDate());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{rightRangeActiveRowName}{activeRow}"], emissionData.IsinCode, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToAnyString());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{rightRangeActiveRowName}{activeRow}"], emissionData.IsinCode144a, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToAnyString());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{rightRangeActiveRowName}{activeRow}"], emissionData.CusipRegs, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToAnyString());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{rightRangeActiveRowName}{activeRow}"], emissionData.Cusip144a, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToAnyString());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{rightRangeActiveRowName}{activeRow}"], emissionData.DateOfEndPlacing, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToDate());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{rightRangeActiveRowName}{activeRow}"], emissionData.SettlementDate, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToDate());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{rightRangeActiveRowName}{activeRow}"], emissionData.MaturityDate, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToDate());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{rightRangeActiveRowName}{activeRow}"], emissionData.OffertDateCall, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToDate());
            activeRow++;

            SetValue(ExcelSheet.Range[$"{rightRangeActiveRowName}{activeRow}"], emissionData.OffertDatePut, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToDate());

            // Both value columns are fitted to their content first. The trading grounds text in
            // C20 is written only after this fit, so it does not take part in it.
            ExcelSheet.Columns[leftRangeName].AutoFit();
            ExcelSheet.Columns[rightRangeName].AutoFit();

            // When trading grounds text exists, column C is widened to at least 22 but never
            // narrowed. For example, a fitted width of 14 becomes 22, while a width of 30 is kept.
            if (!string.IsNullOrEmpty(emissionData.TradingGroundsFull))
            {
                ExcelRange = ExcelSheet.Columns[leftRangeName];

                if (ExcelRange.ColumnWidth < 22)
                {
                    ExcelRange.ColumnWidth = 22;
                }
            }

            // C20 sits beside the "listing" label. Wrapping lets a long list of trading grounds
            // grow the row height instead of the column width.
            ExcelRange = ExcelSheet.Range[$"{leftRangeName}20"];
            SetValue(ExcelRange, emissionData.TradingGroundsFull, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToAnyString());
            ExcelRange.WrapText = true;
        }

        /// <summary>
        /// Splits the quotes into two tables: the first holds regular quotes whose trading ground
        /// id is 4 or 327; the second holds the realtime quotes followed by the remaining regular
        /// quotes. A null list counts as empty, and a table is drawn only if it has rows.
        /// </summary>
        private void FillEmissionTSQuotesData(List<EmissionTSQuotes> listEmissionTSQuotes, List<EmissionRealtimeTSQuotes> listEmissionRealtimeTSQuotes)
        {
            if (listEmissionTSQuotes == null)
            {
                listEmissionTSQuotes = new List<EmissionTSQuotes>();
            }
            else
            {
                // RemoveAll works in place, so entries with trading ground id 593 are also gone
                // from the list the caller passed in.
                listEmissionTSQuotes.RemoveAll(c => c.TradingGroundId == 593);
            }

            if (listEmissionRealtimeTSQuotes == null)
            {
                listEmissionRealtimeTSQuotes = new List<EmissionRealtimeTSQuotes>();
            }
            else
            {
                // The realtime list is filtered on PlaceId rather than TradingGroundId, and it is
                // also changed in place.
                listEmissionRealtimeTSQuotes.RemoveAll(c => c.PlaceId == 593);
            }

            // Only the regular list feeds the first table; realtime quotes with ground 4 or 327
            // appear in neither table.
            var listEmissionTaxationTSQuotes = listEmissionTSQuotes.Where(c => c.TradingGroundId == 4 || c.TradingGroundId == 327).ToList();

            if (listEmissionTaxationTSQuotes.Count > 0)
            {
                SetContentTSQuotesBlock(listEmissionTaxationTSQuotes);
            }

            // Cast requires every realtime quote to be an EmissionTSQuotes. Otherwise enumeration
            // throws, and ProcessIssueTask logs the failure and skips the remaining blocks.
            var listEmissionOtherTSQuotes = listEmissionRealtimeTSQuotes.Where(c => c.TradingGroundId != 4 && c.TradingGroundId != 327).Cast<EmissionTSQuotes>().ToList();

            var listEmissionOtherTSQuotesResult = listEmissionTSQuotes.Where(c => c.TradingGroundId != 4 && c.TradingGroundId != 327).ToList();
            if (listEmissionOtherTSQuotesResult != null && listEmissionOtherTSQuotesResult.Count > 0)
            {
                // Regular quotes are appended after the realtime ones, so realtime rows come first
                // in the second table. With 2 realtime and 3 other regular quotes, the table has 5
                // rows in that order.
                listEmissionOtherTSQuotes.AddRange(listEmissionOtherTSQuotesResult);
            }

            if (listEmissionOtherTSQuotes.Count > 0)
            {
                // The flag switches the table title to "stock_exchange_quotes" and lets realtime
                // rows use a date-time format.
                SetContentTSQuotesBlock(listEmissionOtherTSQuotes, true);
            }
        }

        /// <summary>
        /// Draws the market participant quotes after dropping entries whose EmitentId is 21739.
        /// This changes the caller's list in place.
        /// </summary>
        private void FillEmissionMpQuotesData(List<EmissionMPQuotes> listEmissionMPQuotes)
        {
            if (listEmissionMPQuotes == null || listEmissionMPQuotes.Count == 0)
            {
                return;
            }

            listEmissionMPQuotes.RemoveAll(c => c.EmitentId == 21739);

            // The count is checked again because the removal can leave the list empty; in that
            // case no table is drawn.
            if (listEmissionMPQuotes.Count > 0)
            {
                SetContentMpQuotesBlock(listEmissionMPQuotes);
            }
        }

        /// <summary>
        /// Does nothing for a null or empty list; otherwise draws the payment schedule table.
        /// </summary>
        private void FillEmissionFlowData(List<EmissionFlow> listEmissionFlows)
        {
            if (listEmissionFlows == null || listEmissionFlows.Count == 0)
            {
                return;
            }

            SetContentFlowBlock(listEmissionFlows);
        }

        /// <summary>
        /// Does nothing for a null or empty list. The maturity date is passed through for closing
        /// open call intervals.
        /// </summary>
        private void FillEmissionOffertsData(List<EmissionOffert> listEmissionOfferts, string maturityDate)
        {
            if (listEmissionOfferts == null || listEmissionOfferts.Count == 0)
            {
                return;
            }

            SetContentOffertsBlock(listEmissionOfferts, maturityDate);
        }

        /// <summary>
        /// Does nothing for a null or empty list; otherwise draws the tap issue table.
        /// </summary>
        private void FillEmissionTapIssuesData(List<EmissionTapIssue> listEmissionTapIssues)
        {
            if (listEmissionTapIssues == null || listEmissionTapIssues.Count == 0)
            {
                return;
            }

            SetContentTapIssuesBlock(listEmissionTapIssues);
        }

        /// <summary>
        /// Appends a quote table with a merged title in A:C, a wrapped header row in A:J, and one
        /// striped row per quote. The isRealtimeQuotes flag picks the title and allows a date-time
        /// format in column C.
        /// </summary>
        private void SetContentTSQuotesBlock(List<EmissionTSQuotes> listEmissionTSQuotes, bool isRealtimeQuotes = false)
        {
            Logger.Instance.Debug("Заполняем данные по котировкам торговых систем эмиссии");

            // The callers already skip empty lists, so this branch only logs when the method is
            // called some other way.
            if (listEmissionTSQuotes == null || listEmissionTSQuotes.Count == 0)
            {
                Logger.Instance.Warning("Список данных по котировкам торговых систем эмиссии пуст");
                return;
            }

            // The table starts two rows below the last used row, leaving one blank row as a gap.
            // For a used range of rows 1 to 25, activeRow is 1 + 25 + 1 = 27, and row 26 stays
            // empty.
            var activeRow = ExcelSheet.UsedRange.Row + ExcelSheet.UsedRange.Rows.Count + 1;
            // The title row is set to a height of 28. ProcessIssueTask resets this with
            // UseStandardHeight on the next refresh.
            ExcelSheet.Rows[activeRow].RowHeight = 28;

            ExcelRange = ExcelSheet.Range[$"A{activeRow}", $"C{activeRow}"];
            ExcelRange.Merge();
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            // The same method draws both quote tables; only the translation key of the title
            // differs.
            ExcelRange.Value2 = _i18NDictionary.GetTranslation(isRealtimeQuotes ? "stock_exchange_quotes" : "galnerel_valuation");
            activeRow++;

            // The header style and wrapping cover A:J as a whole. The captions are then written
            // per column, with A:B and D:E used as pairs.
            ExcelRange = ExcelSheet.Range[$"A{activeRow}", $"J{activeRow}"];
            ExcelRange.Style = CellStyleHelper.GetTypeThreeStyle();
            ExcelRange.WrapText = true;
            SetValue(ExcelSheet.Range[$"A{activeRow}", $"B{activeRow}"], _i18NDictionary.GetTranslation("trading_floor"));
            SetValue(ExcelSheet.Range[$"C{activeRow}"], _i18NDictionary.GetTranslation("date_and_time"));
            SetValue(ExcelSheet.Range[$"D{activeRow}", $"E{activeRow}"], _i18NDictionary.GetTranslation("bid"));
            SetValue(ExcelSheet.Range[$"F{activeRow}"], _i18NDictionary.GetTranslation("ask"));
            SetValue(ExcelSheet.Range[$"G{activeRow}"], _i18NDictionary.GetTranslation("ytm_bid"));
            SetValue(ExcelSheet.Range[$"H{activeRow}"], _i18NDictionary.GetTranslation("ytm_ask"));
            SetValue(ExcelSheet.Range[$"I{activeRow}"], _i18NDictionary.GetTranslation("indicative_price"));
            SetValue(ExcelSheet.Range[$"J{activeRow}"], _i18NDictionary.GetTranslation("ytm_indicative"));
            activeRow++;


            var typeStyle = true;
            // Stripes start with type one on the first data row and alternate after each quote.
            foreach (var emissionTsQuotes in listEmissionTSQuotes)
            {
                var cellStyle = typeStyle ? CellStyleHelper.GetTypeOneStyle() : CellStyleHelper.GetTypeTwoStyle();
                ExcelSheet.Range[$"A{activeRow}", $"J{activeRow}"].Style = cellStyle;

                // A zero price is treated as missing and passed to SetValue as null rather than 0.
                double? buyingQuote = emissionTsQuotes.BuyingQuote == 0 ? (double?)null : emissionTsQuotes.BuyingQuote;
                double? sellingQuote = emissionTsQuotes.SellingQuote == 0 ? (double?)null : emissionTsQuotes.SellingQuote;
                // A missing or zero yield stays null. Otherwise the stored fraction is scaled by
                // 100; for example 0.0735 is shown as 7.35 with the default fixed format.
                double? yieldBid = (emissionTsQuotes.IndicativeYieldBid == null || emissionTsQuotes.IndicativeYieldBid == 0) ? (double?)null : emissionTsQuotes.IndicativeYieldBid * 100;
                double? yieldAsk = (emissionTsQuotes.IndicativeYieldAsk == null || emissionTsQuotes.IndicativeYieldAsk == 0) ? (double?)null : emissionTsQuotes.IndicativeYieldAsk * 100;

                var indicativePrice = emissionTsQuotes.IndicativePrice == 0 ? (double?)null : emissionTsQuotes.IndicativePrice;
                var yield = (emissionTsQuotes.IndicativeYield == null || emissionTsQuotes.IndicativeYield == 0) ? (double?)null : emissionTsQuotes.IndicativeYield * 100;


                // The trading ground name is left aligned across the A:B pair, while the numeric
                // columns are right aligned.
                SetValue(ExcelSheet.Range[$"A{activeRow}", $"B{activeRow}"], emissionTsQuotes.TradingGroundName, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft, Helpers.CellFormat.ToAnyString());

                // The date-time format is used only for realtime rows whose QuotationDateTime is
                // not empty. The cell value is still the Date field; only its format changes.
                if (isRealtimeQuotes && emissionTsQuotes is EmissionRealtimeTSQuotes emissionRealtimeTSQuotes &&
                    !string.IsNullOrEmpty(emissionRealtimeTSQuotes.QuotationDateTime))
                {
                    SetValue(ExcelSheet.Range[$"C{activeRow}"], emissionTsQuotes.Date, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToDateTime("DD/MM/YYYY hh:mm"));
                }
                else
                {
                    SetValue(ExcelSheet.Range[$"C{activeRow}"], emissionTsQuotes.Date, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToDate());
                }

                // Prices use four decimals and the yields the default fixed format, so 101.5
                // appears with four decimal places.
                SetValue(ExcelSheet.Range[$"D{activeRow}", $"E{activeRow}"], buyingQuote, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToFixedNumeric(4));
                SetValue(ExcelSheet.Range[$"F{activeRow}"], sellingQuote, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToFixedNumeric(4));

                SetValue(ExcelSheet.Range[$"G{activeRow}"], yieldBid, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToFixedNumeric());
                SetValue(ExcelSheet.Range[$"H{activeRow}"], yieldAsk, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToFixedNumeric());

                SetValue(ExcelSheet.Range[$"I{activeRow}"], indicativePrice, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToFixedNumeric(4));
                SetValue(ExcelSheet.Range[$"J{activeRow}"], yield, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToFixedNumeric());

                activeRow++;
                typeStyle = !typeStyle;
            }
        }

        /// <summary>
        /// Appends the market participant quote table, laid out like the quote table but with
        /// last-trade price and yield columns. Zero values are treated as missing.
        /// </summary>
        private void SetContentMpQuotesBlock(List<EmissionMPQuotes> listEmissionMPQuotes)
        {
            Logger.Instance.Debug("Заполняем данные по котировкам участников рынка эмиссии");

            if (listEmissionMPQuotes == null || listEmissionMPQuotes.Count == 0)
            {
                Logger.Instance.Warning("Список данных по котировкам участников рынка эмиссии пуст");
                return;
            }

            // The start row is one blank row below the used range, the same rule as in
            // SetContentTSQuotesBlock.
            var activeRow = ExcelSheet.UsedRange.Row + ExcelSheet.UsedRange.Rows.Count + 1;
            ExcelSheet.Rows[activeRow].RowHeight = 28;

            ExcelRange = ExcelSheet.Range[$"A{activeRow}", $"C{activeRow}"];
            ExcelRange.Merge();
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            ExcelRange.Value2 = _i18NDictionary.GetTranslation("market_quotes");
            activeRow++;

            ExcelRange = ExcelSheet.Range[$"A{activeRow}", $"J{activeRow}"];
            ExcelRange.Style = CellStyleHelper.GetTypeThreeStyle();
            ExcelRange.WrapText = true;
            SetValue(ExcelSheet.Range[$"A{activeRow}", $"B{activeRow}"], _i18NDictionary.GetTranslation("market_participant"));
            SetValue(ExcelSheet.Range[$"C{activeRow}"], _i18NDictionary.GetTranslation("date_and_time"));
            SetValue(ExcelSheet.Range[$"D{activeRow}", $"E{activeRow}"], _i18NDictionary.GetTranslation("bid"));
            SetValue(ExcelSheet.Range[$"F{activeRow}"], _i18NDictionary.GetTranslation("ask"));
            SetValue(ExcelSheet.Range[$"G{activeRow}"], _i18NDictionary.GetTranslation("last"));
            SetValue(ExcelSheet.Range[$"H{activeRow}"], _i18NDictionary.GetTranslation("ytm_bid"));
            SetValue(ExcelSheet.Range[$"I{activeRow}"], _i18NDictionary.GetTranslation("ytm_ask"));
            SetValue(ExcelSheet.Range[$"J{activeRow}"], _i18NDictionary.GetTranslation("ytm_last"));
            activeRow++;


            var typeStyle = true;
            foreach (var emissionMpQuotes in listEmissionMPQuotes)
            {
                var cellStyle = typeStyle ? CellStyleHelper.GetTypeOneStyle() : CellStyleHelper.GetTypeTwoStyle();
                ExcelSheet.Range[$"A{activeRow}", $"J{activeRow}"].Style = cellStyle;

                // Bid, ask and last all turn into null when they are zero.
                double? buyingQuote = emissionMpQuotes.Bid == 0 ? (double?)null : emissionMpQuotes.Bid;
                double? sellingQuote = emissionMpQuotes.Ask == 0 ? (double?)null : emissionMpQuotes.Ask;
                double? lastTransaction = emissionMpQuotes.Last == 0 ? (double?)null : emissionMpQuotes.Last;

                // Unlike the quote table, these yields are used as they are, without the factor of
                // 100.
                double? yieldBid = emissionMpQuotes.YieldBid == 0 ? (double?)null : emissionMpQuotes.YieldBid;
                double? yieldAsk = emissionMpQuotes.YieldAsk == 0 ? (double?)null : emissionMpQuotes.YieldAsk;
                var yieldLastTransaction = emissionMpQuotes.YieldLast == 0 ? (double?)null : emissionMpQuotes.YieldLast;

                SetValue(ExcelSheet.Range[$"A{activeRow}", $"B{activeRow}"], emissionMpQuotes.NameOfEmitent, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft, Helpers.CellFormat.ToAnyString());
                SetValue(ExcelSheet.Range[$"C{activeRow}"], emissionMpQuotes.Date, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToDate());
                // Bid and ask are centred while the last price and all yields are right aligned;
                // all three prices use four decimals.
                SetValue(ExcelSheet.Range[$"D{activeRow}", $"E{activeRow}"], buyingQuote, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToFixedNumeric(4));
                SetValue(ExcelSheet.Range[$"F{activeRow}"], sellingQuote, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToFixedNumeric(4));
                SetValue(ExcelSheet.Range[$"G{activeRow}"], lastTransaction, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToFixedNumeric(4));
                SetValue(ExcelSheet.Range[$"H{activeRow}"], yieldBid, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToFixedNumeric());
                SetValue(ExcelSheet.Range[$"I{activeRow}"], yieldAsk, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToFixedNumeric());
                SetValue(ExcelSheet.Range[$"J{activeRow}"], yieldLastTransaction, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToFixedNumeric());

                activeRow++;
                typeStyle = !typeStyle;
            }
        }
        /// <summary>
        /// Appends the payment schedule table in A:H: coupon number, dates, coupon rate, coupon
        /// amount and redemption per row.
        /// </summary>
        private void SetContentFlowBlock(List<EmissionFlow> listEmissionFlows)
        {
            Logger.Instance.Debug("Заполняем данные по денежным потокам эмиссии");

            if (listEmissionFlows == null || listEmissionFlows.Count == 0)
            {
                Logger.Instance.Warning("Список данных по денежным потокам эмиссии пуст");
                return;
            }

            var activeRow = ExcelSheet.UsedRange.Row + ExcelSheet.UsedRange.Rows.Count + 1;
            ExcelSheet.Rows[activeRow].RowHeight = 28;

            ExcelRange = ExcelSheet.Range[$"A{activeRow}", $"C{activeRow}"];
            ExcelRange.Merge();
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            ExcelRange.Value2 = _i18NDictionary.GetTranslation("payment_schedule");
            activeRow++;

            ExcelRange = ExcelSheet.Range[$"A{activeRow}", $"H{activeRow}"];
            ExcelRange.Style = CellStyleHelper.GetTypeThreeStyle();
            ExcelRange.WrapText = true;
            // The number column uses the literal "№" caption instead of a translation key.
            SetValue(ExcelSheet.Range[$"A{activeRow}"], "№");
            SetValue(ExcelSheet.Range[$"B{activeRow}"], _i18NDictionary.GetTranslation("coupon_date"));
            SetValue(ExcelSheet.Range[$"C{activeRow}"], _i18NDictionary.GetTranslation("actual_payment_date"));
            SetValue(ExcelSheet.Range[$"D{activeRow}", $"E{activeRow}"], _i18NDictionary.GetTranslation("record_date_of_holders"));
            SetValue(ExcelSheet.Range[$"F{activeRow}"], _i18NDictionary.GetTranslation("coupon"));
            SetValue(ExcelSheet.Range[$"G{activeRow}"], _i18NDictionary.GetTranslation("coupon_size"));
            SetValue(ExcelSheet.Range[$"H{activeRow}"], _i18NDictionary.GetTranslation("redemption_principal"));
            activeRow++;


            // Both styles are fetched once outside the loop, unlike the quote tables, which call
            // CellStyleHelper on every row.
            var leftStyle = CellStyleHelper.GetTypeOneStyle();
            var rightStyle = CellStyleHelper.GetTypeTwoStyle();

            var currStyle = true;
            foreach (var flowEmission in listEmissionFlows)
            {
                ExcelSheet.Range[$"A{activeRow}", $"H{activeRow}"].Style = currStyle ? leftStyle : rightStyle;

                // The coupon rate is a fraction scaled by 100, so 0.085 is shown as 8.5. A zero
                // rate, coupon sum or redemption becomes null.
                var couponRate = flowEmission.CuponRate == 0 ? (double?)null : flowEmission.CuponRate * 100;
                var couponSum = flowEmission.CuponSum == 0 ? (double?)null : flowEmission.CuponSum;
                var redemption = flowEmission.Redemtion == 0 ? (double?)null : flowEmission.Redemtion;

                // CouponNum uses an integer format. The record date fills the D:E pair, matching
                // its header caption.
                SetValue(ExcelSheet.Range[$"A{activeRow}"], flowEmission.CouponNum, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToIntNumeric());
                SetValue(ExcelSheet.Range[$"B{activeRow}"], flowEmission.Date, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToDate());
                SetValue(ExcelSheet.Range[$"C{activeRow}"], flowEmission.ActualPaymentDate, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToDate());
                SetValue(ExcelSheet.Range[$"D{activeRow}", $"E{activeRow}"], flowEmission.RecordDate, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToDate());
                SetValue(ExcelSheet.Range[$"F{activeRow}"], couponRate, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToFixedNumeric());
                SetValue(ExcelSheet.Range[$"G{activeRow}"], couponSum, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToMinimumNumeric());
                SetValue(ExcelSheet.Range[$"H{activeRow}"], redemption, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight, Helpers.CellFormat.ToMinimumNumeric());

                activeRow++;
                currStyle = !currStyle;
            }
        }

        /// <summary>
        /// Appends the early-redemption table in A:J. Call-type entries without a repurchased
        /// amount have their date turned into a text interval "start - end", and a From/To period
        /// string is built from PeriodFrom and PeriodTo.
        /// </summary>
        private void SetContentOffertsBlock(List<EmissionOffert> listEmissionOfferts, string maturityDate)
        {
            Logger.Instance.Debug("Заполняем данные по условиям досрочного выкупа эмиссии");

            if (listEmissionOfferts == null || listEmissionOfferts.Count == 0)
            {
                Logger.Instance.Warning("Список условий досрочного выкупа эмиссии пуст");
                return;
            }

            var activeRow = ExcelSheet.UsedRange.Row + ExcelSheet.UsedRange.Rows.Count + 1;
            ExcelSheet.Rows[activeRow].RowHeight = 28;

            ExcelRange = ExcelSheet.Range[$"A{activeRow}", $"C{activeRow}"];
            ExcelRange.Merge();
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            ExcelRange.Value2 = _i18NDictionary.GetTranslation("block_offerts_header");
            activeRow++;

            // firstChar and endChar bound the header row here and the full-row formatting of each
            // data row below.
            var firstChar = "A";
            var endChar = "J";

            ExcelRange = ExcelSheet.Range[$"{firstChar}{activeRow}", $"{endChar}{activeRow}"];
            ExcelRange.Style = CellStyleHelper.GetTypeThreeStyle();
            ExcelRange.WrapText = true;
            SetValue(ExcelSheet.Range[$"A{activeRow}"], _i18NDictionary.GetTranslation("block_offerts_date"));
            SetValue(ExcelSheet.Range[$"B{activeRow}"], _i18NDictionary.GetTranslation("block_offerts_period"));
            SetValue(ExcelSheet.Range[$"C{activeRow}"], _i18NDictionary.GetTranslation("block_offerts_offert_type"));
            SetValue(ExcelSheet.Range[$"D{activeRow}", $"E{activeRow}"], _i18NDictionary.GetTranslation("block_offerts_option_type"));
            SetValue(ExcelSheet.Range[$"F{activeRow}"], _i18NDictionary.GetTranslation("block_offerts_spread"));
            SetValue(ExcelSheet.Range[$"G{activeRow}"], _i18NDictionary.GetTranslation("block_offerts_until_date"));
            SetValue(ExcelSheet.Range[$"H{activeRow}"], _i18NDictionary.GetTranslation("block_offerts_price"));
            SetValue(ExcelSheet.Range[$"I{activeRow}"], _i18NDictionary.GetTranslation("block_offerts_amount"));
            SetValue(ExcelSheet.Range[$"J{activeRow}"], _i18NDictionary.GetTranslation("block_offerts_info"));

            // Column J is widened to at least 30, and never narrowed, only if some entry has More
            // text; otherwise its width is left as it is.
            if (listEmissionOfferts.Any(c => !string.IsNullOrEmpty(c.More)))
            {
                ExcelRange = ExcelSheet.Columns["J"];
                if (ExcelRange.ColumnWidth < 30)
                {
                    ExcelRange.ColumnWidth = 30;
                }
            }

            activeRow++;

            var leftStyle = CellStyleHelper.GetTypeOneStyle();
            var rightStyle = CellStyleHelper.GetTypeTwoStyle();

            var currStyle = true;
            // An index loop is used because a call entry without an end date looks ahead from i +
            // 1 for the next call entry.
            for (var i = 0; i < listEmissionOfferts.Count; i++)
            {
                var emissionOffert = listEmissionOfferts[i];
                var date = emissionOffert.Date;
                var untilDate = emissionOffert.UntilDate;

                //Если дата выкупка
                var isCall = emissionOffert.RepurchasedAmount == null
                         && (emissionOffert.OptionTypeId == 2
                            || emissionOffert.OptionTypeId == 4
                            || emissionOffert.OptionTypeId == 6);

                // isCall holds for entries without a repurchased amount whose OptionTypeId is 2, 4
                // or 6. Column G is then cleared and the interval replaces the plain date in
                // column A.
                if (isCall)
                {
                    untilDate = null;

                    // The start date is reparsed and reformatted as the short date of the current
                    // culture, so the interval text uses the same style on both ends.
                    date = DateTime.Parse(date).ToShortDateString();
                    // The entry's own UntilDate closes the interval when present. It was copied to
                    // untilDate before that variable was nulled, so the field itself is read here.
                    if (!string.IsNullOrEmpty(emissionOffert.UntilDate))
                    {
                        date += " - " + DateTime.Parse(emissionOffert.UntilDate).ToShortDateString();
                    }
                    else
                    {
                        // Without its own end, the interval runs to the Date of the next entry in
                        // list order whose OptionTypeId is 2, 4 or 6, whatever its
                        // RepurchasedAmount.
                        EmissionOffert intervalEndOffert = null;
                        for (var j = i + 1; j < listEmissionOfferts.Count; j++)
                        {
                            var emissionOffertTmp = listEmissionOfferts[j];

                            // Entries of other option types are skipped, and the first matching
                            // one stops the search, so only the nearest following call entry
                            // counts.
                            if (emissionOffertTmp.OptionTypeId != 2
                                && emissionOffertTmp.OptionTypeId != 4
                                && emissionOffertTmp.OptionTypeId != 6)
                            {
                                continue;
                            }

                            intervalEndOffert = emissionOffertTmp;
                            break;
                        }

                        if (intervalEndOffert == null)
                        {
                            // When no later call entry exists, the interval ends at the issue's
                            // maturity date, converted through Utils.UnixTimeStampToDateTime.
                            date += " - " + Utils.UnixTimeStampToDateTime(maturityDate).ToShortDateString();
                        }
                        else
                        {
                            date += " - " + DateTime.Parse(intervalEndOffert.Date).ToShortDateString();
                        }
                    }
                }

                var isPeriodTo = !string.IsNullOrEmpty(emissionOffert.PeriodTo);

                // The whole row first gets the stripe style, text format and centred alignment;
                // the SetValue calls below override the format for single cells.
                ExcelRange = ExcelSheet.Range[$"{firstChar}{activeRow}", $"{endChar}{activeRow}"];
                ExcelRange.Style = currStyle ? leftStyle : rightStyle;
                ExcelRange.NumberFormat = Helpers.CellFormat.ToAnyString();
                ExcelRange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                ExcelRange.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignCenter;

                // The period text starts with the "from" part when PeriodFrom is set, and the "to"
                // part is appended when PeriodTo is set. Both set gives "<from> d1 <to> d2"; only
                // PeriodTo gives " <to> d2" with a leading space.
                var periodString = string.Empty;
                if (!string.IsNullOrEmpty(emissionOffert.PeriodFrom))
                {
                    var periodFrom = Utils.ParseAsDateTime(emissionOffert.PeriodFrom).ToShortDateString();

                    periodString = $"{_i18NDictionary.GetTranslation("block_offerts_from")} {periodFrom}";
                }

                if (isPeriodTo)
                {
                    var periodTo = Utils.ParseAsDateTime(emissionOffert.PeriodTo).ToShortDateString();

                    periodString += $" {_i18NDictionary.GetTranslation("block_offerts_to")} {periodTo}";
                }

                // The repurchased amount is divided by one million; for example 2,500,000 becomes
                // 2.5, shown with four decimals. A null amount stays null.
                double? repurchasedAmount = emissionOffert.RepurchasedAmount == null ? (double?)null : emissionOffert.RepurchasedAmount * 0.000001;

                ExcelSheet.Range[$"J{activeRow}"].WrapText = true;

                // Call intervals are text such as "d1 - d2", so column A gets the text format "@"
                // for them; a plain date gets the date format.
                SetValue(ExcelSheet.Range[$"A{activeRow}"], date, isCall ? "@" : Helpers.CellFormat.ToDate());
                SetValue(ExcelSheet.Range[$"B{activeRow}"], periodString, Helpers.CellFormat.ToAnyString());
                SetValue(ExcelSheet.Range[$"C{activeRow}"], emissionOffert.OffertType);
                // The header caption for the option type spans D:E, but the value is written to E
                // alone.
                SetValue(ExcelSheet.Range[$"E{activeRow}"], emissionOffert.OptionType);
                SetValue(ExcelSheet.Range[$"F{activeRow}"], emissionOffert.Spread, Helpers.CellFormat.ToFixedNumeric());
                SetValue(ExcelSheet.Range[$"G{activeRow}"], untilDate, Helpers.CellFormat.ToDate());
                SetValue(ExcelSheet.Range[$"H{activeRow}"], emissionOffert.Price, Helpers.CellFormat.ToFixedNumeric());
                SetValue(ExcelSheet.Range[$"I{activeRow}"], repurchasedAmount, Helpers.CellFormat.ToFixedNumeric(4));
                SetValue(ExcelSheet.Range[$"J{activeRow}"], emissionOffert.More, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft, Helpers.CellFormat.ToAnyString());

                currStyle = !currStyle;
                activeRow++;
            }

            // Column A is fitted after all rows are written, so the longest interval text sets its
            // width.
            ExcelSheet.Columns["A"].AutoFit();
        }

        /// <summary>
        /// Appends the tap issue table in A:P. Each row gets a running number, amounts in millions,
        /// the placed share as a percent, a book-building period, price-and-yield text pairs and a
        /// participant summary. Columns C, N and P are widened when they hold text.
        /// </summary>
        private void SetContentTapIssuesBlock(List<EmissionTapIssue> listEmissionTapIssues)
        {
            Logger.Instance.Debug("Заполняем данные с информацией по аукционам и доразмещениям эмиссии");

            if (listEmissionTapIssues == null || listEmissionTapIssues.Count == 0)
            {
                Logger.Instance.Warning("Список с информацией по аукционам и доразмещениям эмиссии пуст");
                return;
            }

            var activeRow = ExcelSheet.UsedRange.Row + ExcelSheet.UsedRange.Rows.Count + 1;
            ExcelSheet.Rows[activeRow].RowHeight = 28;

            ExcelRange = ExcelSheet.Range[$"A{activeRow}", $"C{activeRow}"];
            ExcelRange.Merge();
            ExcelRange.Style = CellStyleHelper.GetHeaderStyle();

            ExcelRange.Value2 = _i18NDictionary.GetTranslation("block_tap_issues_header");
            activeRow++;

            ExcelRange = ExcelSheet.Range[$"A{activeRow}", $"P{activeRow}"];
            ExcelRange.Style = CellStyleHelper.GetTypeThreeStyle();
            ExcelRange.WrapText = true;
            SetValue(ExcelSheet.Range[$"A{activeRow}"], "№");
            SetValue(ExcelSheet.Range[$"B{activeRow}"], _i18NDictionary.GetTranslation("block_tap_issues_date"));
            SetValue(ExcelSheet.Range[$"C{activeRow}"], _i18NDictionary.GetTranslation("block_tap_issues_book"));
            SetValue(ExcelSheet.Range[$"D{activeRow}", $"E{activeRow}"], _i18NDictionary.GetTranslation("block_tap_issues_type"));
            SetValue(ExcelSheet.Range[$"F{activeRow}"], _i18NDictionary.GetTranslation("block_tap_issues_status"));
            SetValue(ExcelSheet.Range[$"G{activeRow}"], _i18NDictionary.GetTranslation("block_tap_issues_offer"));
            SetValue(ExcelSheet.Range[$"H{activeRow}"], _i18NDictionary.GetTranslation("block_tap_issues_bids"));
            SetValue(ExcelSheet.Range[$"I{activeRow}"], _i18NDictionary.GetTranslation("block_tap_issues_placement"));
            SetValue(ExcelSheet.Range[$"J{activeRow}"], _i18NDictionary.GetTranslation("block_tap_issues_duration"));
            SetValue(ExcelSheet.Range[$"K{activeRow}"], _i18NDictionary.GetTranslation("block_tap_issues_cut-off_price"));
            SetValue(ExcelSheet.Range[$"L{activeRow}"], _i18NDictionary.GetTranslation("block_tap_issues_average_price"));
            SetValue(ExcelSheet.Range[$"M{activeRow}"], _i18NDictionary.GetTranslation("block_tap_issues_placed_amount"));
            SetValue(ExcelSheet.Range[$"N{activeRow}"], _i18NDictionary.GetTranslation("block_tap_issues_participants"));
            SetValue(ExcelSheet.Range[$"O{activeRow}"], _i18NDictionary.GetTranslation("block_tap_issues_isin"));
            SetValue(ExcelSheet.Range[$"P{activeRow}"], _i18NDictionary.GetTranslation("block_tap_issues_info"));
            activeRow++;

            var currStyle = true;
            // i numbers the rows from 1 in list order and is written to column A; it does not come
            // from the data.
            var i = 1;
            foreach (var emissionTapIssue in listEmissionTapIssues)
            {
                ExcelSheet.Range[$"A{activeRow}", $"P{activeRow}"].Style = currStyle ? CellStyleHelper.GetTypeOneStyle() : CellStyleHelper.GetTypeTwoStyle();

                // Issue amount, bids and placed amount are each divided by one million when
                // present; for example 7,000,000 becomes 7.0 with one decimal.
                double? issueAmount = emissionTapIssue.IssueAmount == null ? (double?)null : emissionTapIssue.IssueAmount * 0.000001;
                double? bids = emissionTapIssue.Bids == null ? (double?)null : emissionTapIssue.Bids * 0.000001;
                double? amount = emissionTapIssue.Amount == null ? (double?)null : emissionTapIssue.Amount * 0.000001;
                // The settlement duration is copied as is, with null kept as null.
                double? settlementDuration = emissionTapIssue.SettlementDuration == null ? (double?)null : emissionTapIssue.SettlementDuration;

                // The share placed is Amount / IssueAmount * 100. For 3,000,000 of 5,000,000 it is
                // 60. It stays null if either is missing or IssueAmount is zero or negative, which
                // also prevents division by zero.
                double? percentPlacement = emissionTapIssue.Amount == null || emissionTapIssue.IssueAmount == null || emissionTapIssue.IssueAmount <= 0
                    ? (double?)null
                    : emissionTapIssue.Amount / emissionTapIssue.IssueAmount * 100;

                // The book period is built only when both the opening and the closing date are
                // present. Otherwise column C stays an empty string.
                var bookPeriodString = string.Empty;
                if (
                    !string.IsNullOrEmpty(emissionTapIssue.BookOpeningDate) &&
                    !string.IsNullOrEmpty(emissionTapIssue.BookClosingDate)
                )
                {
                    var bookOpeningDate = Utils.ParseAsDateTime(emissionTapIssue.BookOpeningDate).ToShortDateString();
                    var bookClosingDate = Utils.ParseAsDateTime(emissionTapIssue.BookClosingDate).ToShortDateString();

                    // Times are optional and read as Unix timestamps. Each one is appended in
                    // brackets to its own date, giving for example "d1 (t1) - d2".
                    if (!string.IsNullOrEmpty(emissionTapIssue.BookOpeningTime))
                    {
                        var bookOpeningTime = Utils.UnixTimeStampToDateTime(emissionTapIssue.BookOpeningTime).ToShortTimeString();

                        bookOpeningDate += $" ({bookOpeningTime})";
                    }

                    if (!string.IsNullOrEmpty(emissionTapIssue.BookClosingTime))
                    {
                        var bookClosingTime = Utils.UnixTimeStampToDateTime(emissionTapIssue.BookClosingTime).ToShortTimeString();

                        bookClosingDate += $" ({bookClosingTime})";
                    }

                    bookPeriodString = $"{bookOpeningDate} - {bookClosingDate}";
                }

                // Filled only if a cutoff price or yield exists, as "price (yield)" with two
                // decimals and "-" for the missing half. CutoffPrice 99.5 with no yield gives
                // "99.50 (-)".
                var cutOfPrice = string.Empty;
                if (emissionTapIssue.CutoffPrice != null || emissionTapIssue.CutoffYield != null)
                {
                    var cutoffPrice = emissionTapIssue.CutoffPrice == null ? "-" : emissionTapIssue.CutoffPrice.Value.ToString("F2");

                    cutOfPrice = cutoffPrice;

                    if (emissionTapIssue.CutoffYield != null)
                    {
                        cutOfPrice += $" ({emissionTapIssue.CutoffYield.Value:F2})";
                    }
                    else
                    {
                        cutOfPrice += " (-)";
                    }
                }

                // Same pattern for the average price and yield; a row with only Yield 8.1 gives "-
                // (8.10)".
                var averagePrice = string.Empty;
                if (emissionTapIssue.Price != null || emissionTapIssue.Yield != null)
                {
                    var cutoffPrice = emissionTapIssue.Price == null ? "-" : emissionTapIssue.Price.Value.ToString("F2");

                    averagePrice = cutoffPrice;

                    if (emissionTapIssue.Yield != null)
                    {
                        averagePrice += $" ({emissionTapIssue.Yield.Value:F2})";
                    }
                    else
                    {
                        averagePrice += " (-)";
                    }
                }

                // Builds one text from the participant list: hidden participants are dropped and
                // the rest grouped by status. Groups are joined with ". " and names within a group
                // with ", ".
                var participantString = string.Empty;
                if (emissionTapIssue.ListParticipations != null && emissionTapIssue.ListParticipations.Count > 0)
                {
                    var participantList = new List<string>();

                    // A participant is excluded only when HideParticipant equals 1; null or any
                    // other value keeps it.
                    var listEmissionParticipationTapIssues = emissionTapIssue.ListParticipations
                        .Where(c => c.HideParticipant == null || c.HideParticipant.Value != 1)
                        .ToList();

                    // Status ids 1, 2, 3, 4, 26 and 24 each form a fixed group, listed in that
                    // order, with names sorted alphabetically inside each group.
                    var listEmissionSucceedingParticipants = listEmissionParticipationTapIssues
                        .Where(c => c.StatusId == 1)
                        .OrderBy(c => c.Name).ToList();
                    var listEmissionProcessedParticipants = listEmissionParticipationTapIssues
                        .Where(c => c.StatusId == 2)
                        .OrderBy(c => c.Name).ToList();
                    var listEmissionRefusedAutomaticParticipants = listEmissionParticipationTapIssues
                        .Where(c => c.StatusId == 3)
                        .OrderBy(c => c.Name).ToList();
                    var listEmissionRefusedManuallyParticipants = listEmissionParticipationTapIssues
                        .Where(c => c.StatusId == 4)
                        .OrderBy(c => c.Name).ToList();
                    var listEmissionRestrictedPriceParticipants = listEmissionParticipationTapIssues
                        .Where(c => c.StatusId == 26)
                        .OrderBy(c => c.Name).ToList();
                    var listEmissionWithoutFontParticipants = listEmissionParticipationTapIssues
                        .Where(c => c.StatusId == 24)
                        .OrderBy(c => c.Name).ToList();

                    // Participants with any other status id go into one pool, which is grouped
                    // later by StatusName.
                    var listEmissionOtherParticipants = listEmissionParticipationTapIssues
                        .Where(c => c.StatusId != 1 && c.StatusId != 2 && c.StatusId != 3 &&
                                    c.StatusId != 4 && c.StatusId != 24 && c.StatusId != 26)
                        .OrderBy(c => c.StatusName).ToList();

                    // Each fixed group is labelled with the StatusName of its first member. Two
                    // names with status 1 and one with status 3 give "S1: A, B. S3: C".
                    if (listEmissionSucceedingParticipants != null && listEmissionSucceedingParticipants.Count > 0)
                    {
                        participantList.Add($"{listEmissionSucceedingParticipants[0].StatusName}: {string.Join(", ", listEmissionSucceedingParticipants.Select(c => c.Name))}");
                    }

                    if (listEmissionProcessedParticipants != null && listEmissionProcessedParticipants.Count > 0)
                    {
                        participantList.Add($"{listEmissionProcessedParticipants[0].StatusName}: {string.Join(", ", listEmissionProcessedParticipants.Select(c => c.Name))}");
                    }

                    if (listEmissionRefusedAutomaticParticipants != null && listEmissionRefusedAutomaticParticipants.Count > 0)
                    {
                        participantList.Add($"{listEmissionRefusedAutomaticParticipants[0].StatusName}: {string.Join(", ", listEmissionRefusedAutomaticParticipants.Select(c => c.Name))}");
                    }

                    if (listEmissionRefusedManuallyParticipants != null && listEmissionRefusedManuallyParticipants.Count > 0)
                    {
                        participantList.Add($"{listEmissionRefusedManuallyParticipants[0].StatusName}: {string.Join(", ", listEmissionRefusedManuallyParticipants.Select(c => c.Name))}");
                    }

                    if (listEmissionRestrictedPriceParticipants != null && listEmissionRestrictedPriceParticipants.Count > 0)
                    {
                        participantList.Add($"{listEmissionRestrictedPriceParticipants[0].StatusName}: {string.Join(", ", listEmissionRestrictedPriceParticipants.Select(c => c.Name))}");
                    }

                    if (listEmissionWithoutFontParticipants != null && listEmissionWithoutFontParticipants.Count > 0)
                    {
                        participantList.Add($"{listEmissionWithoutFontParticipants[0].StatusName}: {string.Join(", ", listEmissionWithoutFontParticipants.Select(c => c.Name))}");
                    }

                    if (listEmissionOtherParticipants != null && listEmissionOtherParticipants.Count > 0)
                    {
                        // The remaining statuses appear after the fixed groups, one entry per
                        // distinct StatusName in alphabetical order, with names sorted inside
                        // each.
                        var listEmissionOtherParticipantsStatusName = listEmissionOtherParticipants.Select(c => c.StatusName).Distinct().OrderBy(c => c).ToList();
                        foreach (var statusName in listEmissionOtherParticipantsStatusName)
                        {
                            var listEmissionOtherParticipantsNames = listEmissionOtherParticipants.Where(c => c.StatusName == statusName).Select(c => c.Name).OrderBy(c => c).ToList();
                            participantList.Add($"{statusName}: {string.Join(", ", listEmissionOtherParticipantsNames)}");
                        }
                    }

                    if (participantList.Count > 0)
                    {
                        // With no visible participants, participantList stays empty and column N
                        // gets an empty string.
                        participantString = string.Join(". ", participantList);
                    }
                }

                // The running number goes to A. The placement type fills the D:E pair under its
                // merged header caption.
                SetValue(ExcelSheet.Range[$"A{activeRow}"], i, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToIntNumeric());
                SetValue(ExcelSheet.Range[$"B{activeRow}"], emissionTapIssue.Date, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToDate());
                SetValue(ExcelSheet.Range[$"C{activeRow}"], bookPeriodString, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToAnyString());
                SetValue(ExcelSheet.Range[$"D{activeRow}", $"E{activeRow}"], emissionTapIssue.PlacementTypeName, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToAnyString());
                SetValue(ExcelSheet.Range[$"F{activeRow}"], emissionTapIssue.PlacementStatusName, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToAnyString());
                SetValue(ExcelSheet.Range[$"G{activeRow}"], issueAmount, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToFixedNumeric(1));
                SetValue(ExcelSheet.Range[$"H{activeRow}"], bids, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToFixedNumeric(1));
                // Placed amounts below 0.1 million get four decimals so small placements do not
                // round to zero; 0.05 is shown with four decimals, 2.3 with one. A null amount
                // fails the comparison and gets one decimal.
                SetValue(ExcelSheet.Range[$"I{activeRow}"], amount, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToFixedNumeric(amount < 0.1 ? 4 : 1));
                SetValue(ExcelSheet.Range[$"J{activeRow}"], settlementDuration, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToFixedNumeric());
                SetValue(ExcelSheet.Range[$"K{activeRow}"], cutOfPrice, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToAnyString());
                SetValue(ExcelSheet.Range[$"L{activeRow}"], averagePrice, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToAnyString());
                // Column M receives the computed percentage placed, not the absolute amount.
                SetValue(ExcelSheet.Range[$"M{activeRow}"], percentPlacement, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToFixedNumeric());
                SetValue(ExcelSheet.Range[$"N{activeRow}"], participantString, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft, Helpers.CellFormat.ToAnyString());
                SetValue(ExcelSheet.Range[$"O{activeRow}"], emissionTapIssue.IsinCode, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter, Helpers.CellFormat.ToAnyString());
                SetValue(ExcelSheet.Range[$"P{activeRow}"], emissionTapIssue.Info, Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft, Helpers.CellFormat.ToAnyString());

                // Column C is raised to at least 35 when this row has a book period; the widening
                // is checked per row but only ever grows the column.
                if (!string.IsNullOrEmpty(bookPeriodString))
                {
                    ExcelRange = ExcelSheet.Columns["C"];
                    if (ExcelRange.ColumnWidth < 35)
                    {
                        ExcelRange.ColumnWidth = 35;
                    }
                }

                // Column N is widened to at least 50 for participant text, again only growing.
                if (!string.IsNullOrEmpty(participantString))
                {
                    ExcelRange = ExcelSheet.Columns["N"];
                    if (ExcelRange.ColumnWidth < 50)
                    {
                        ExcelRange.ColumnWidth = 50;
                    }
                }

                // Column P is widened to at least 30 when the row has Info text.
                if (!string.IsNullOrEmpty(emissionTapIssue.Info))
                {
                    ExcelRange = ExcelSheet.Columns["P"];
                    if (ExcelRange.ColumnWidth < 30)
                    {
                        ExcelRange.ColumnWidth = 30;
                    }
                }

                activeRow++;
                i++;
                currStyle = !currStyle;
            }
        }
    }
}
