/*
 * Calls each sheet's Process with data loaded from the service through the REST loaders, as its
 * window would, then reads cell values and number formats back from the worksheet. The constructor
 * signs in and picks English, so texts read in English unless a test asks for a Russian
 * translation. Value, Format and Cells are the shared readers, and AssertMendedEventColumns holds
 * the checks both calendar sheets share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Office.StandIn;
using ZenteVex.Localization;
using ZenteVex.REST;
using ZenteVex.REST.Data;
using ZenteVex.REST.DataLoaders;
using ZenteVex.Sheets.Helpers;
using Xunit;

namespace ZenteVex.Tests
{
    /// <summary>
    /// The sheets whose slips issue 10 mends, each driven as its window drives it: data through the
    /// REST loaders from the stand-in, signed in as the paid user, then Process and the sheet read back.
    /// </summary>
    public class SheetSlipTests : IDisposable
    {
        public SheetSlipTests()
        {
            AddIn.SetLanguage(ELanguage.English);
            AddIn.SignIn();
        }

        public void Dispose()
        {
            AddIn.SetLanguage(ELanguage.English);
        }

        /// <summary>
        /// Value2 of one cell by its A1 address; Format below reads the same cell's NumberFormat as
        /// a string.
        /// </summary>
        private static object Value(StandInWorksheet sheet, string cell) => ((StandInRange)sheet.Range[cell]).Value2;

        private static string Format(StandInWorksheet sheet, string cell) => (string)((StandInRange)sheet.Range[cell]).NumberFormat;

        /// <summary>
        /// Every cell from A1 through one row and one column past the used range's end, each with
        /// its column letter taken from the absolute address; for example $AD$1 split on $ gives
        /// AD.
        /// </summary>
        private static IEnumerable<(int Row, string Column, object Value)> Cells(StandInWorksheet sheet) =>
            from r in Enumerable.Range(1, sheet.UsedRange.Row + sheet.UsedRange.Rows.Count)
            from c in Enumerable.Range(1, sheet.UsedRange.Column + sheet.UsedRange.Columns.Count)
            let column = ((StandInRange)sheet.Cells[1, c]).Address.Split('$')[1]
            select (r, column, Value(sheet, column + r));

        [Fact]
        public void StockShowsItsCurrencyAsTextAndItsAnnouncedVolumeAsAnInteger()
        {
            // Without trades: a trade block draws its chart through Dispatcher.Invoke(Action), which Mono's
            // WindowsBase lacks, so that block cannot run under the test runner.
            new Sheets.Stock().Process(RestStocksLoader.LoadStockData(3001, out _), null, RestStocksLoader.LoadStockDividendsData(3001, out _));
            AddIn.WaitForSheet();

            StandInWorksheet sheet = AddIn.Sheet("GalnerelStockPage");
            // The currency is written as text with the any-string format, and the announced volume
            // of 1.5 billion carries the integer format.
            Assert.Equal("RUB", Value(sheet, "E7"));
            Assert.Equal(CellFormatHelper.ToAnyString(), Format(sheet, "E7"));
            Assert.Equal(1500000000d, Convert.ToDouble(Value(sheet, "E8")));
            Assert.Equal(CellFormatHelper.ToIntNumeric(), Format(sheet, "E8"));
        }

        [Fact]
        public void IssuerReportSkipsRowsWithoutAnIdAndCaptionsTheUnitRow()
        {
            // Both nomenclature lists are joined into one before being passed to Process.
            List<Nomenclature> nomenclature = RestFinReportsLoader.LoadNomenclatureData("23", out _)
                .Concat(RestFinReportsLoader.LoadNomenclatureData("97", out _)).ToList();
            var reports = new FinReports();

            new Sheets.IssuerReport().Process("Vostok Neft", "RAS, IFRS", "2022-01-01", "2023-12-31", nomenclature,
                reports.MsfoRealSector(12, "2022-01-01", "2023-12-31").Response.Items, null,
                reports.RsbuBalance(12, "2022-01-01", "2023-12-31").Response.Items, null, null);
            AddIn.WaitForSheet();

            // All texts on the sheet: a row carrying no id is left out, and the unit row is
            // captioned with the Russian text of indicator_105 rather than Unit.
            var texts = Cells(AddIn.Sheet("GalnerelIssuerReport")).Select(c => c.Value as string).ToList();
            Assert.Contains("Total non-current assets", texts);
            Assert.DoesNotContain("Row without an id", texts);
            Assert.Contains(LocalizationProvider.Translate("IssuerReport", "indicator_105", ELanguage.Russian), texts);
            Assert.DoesNotContain("Unit", texts);

            // With every data argument null, Process still writes the heading: the issuer caption
            // in Russian followed by the name.
            new Sheets.IssuerReport().Process("Vostok Neft", "RAS", "2022-01-01", "2023-12-31", null, null, null, null, null, null);
            AddIn.WaitForSheet();
            Assert.Equal(LocalizationProvider.Translate("IssuerReport", "issuer", ELanguage.Russian) + " Vostok Neft",
                Value(AddIn.Sheet("GalnerelIssuerReport"), "A3"));
        }

        [Fact]
        public void IssueTitlesTheLastOffertColumn()
        {
            new Sheets.Issue().Process(RestEmissionsLoader.LoadEmissionData(1002, out _),
                RestEmissionsLoader.LoadEmissionTSQuotesLastData(1002), RestTsQuotationsLoader.LoadTsQuotesRealtimeByEmissionData(1002),
                RestEmissionsLoader.LoadEmissionMpQuotesData(1002), RestEmissionsLoader.LoadEmissionFlowData(1002),
                RestEmissionsLoader.LoadEmissionOffertsData(1002), RestEmissionsLoader.LoadEmissionTapIssuesData(1002));
            AddIn.WaitForSheet();

            // The offers block's until-date header must appear exactly once in column G, and
            // column J on the same row carries the additional-information title.
            var header = Cells(AddIn.Sheet("GalnerelIssuePage")).Single(c => c.Column == "G" && Equals(c.Value, LocalizationProvider.Translate("Issue", "block_offerts_until_date")));
            Assert.Equal("Additional information", Value(AddIn.Sheet("GalnerelIssuePage"), "J" + header.Row));
        }

        [Fact]
        public void IndicesNameEachRowByItsIndexType()
        {
            // Two index types are asked for; the sheet lists three rows from A5, each named by its
            // index type, and B5 holds the first value, 15.85.
            List<Dictionary<string, string>> values = new SignificantCbIndexes().LastValue(new List<string> { "1", "2" }).Response.Items;

            new Sheets.Indices().Process(values, "1;2");
            AddIn.WaitForSheet();

            StandInWorksheet sheet = AddIn.Sheet("GalnerelIndices");
            Assert.Equal(new object[] { "Overnight rate", "Government bond index", "Corporate bond index" },
                Enumerable.Range(5, 3).Select(r => Value(sheet, "A" + r)));
            Assert.Equal(15.85, Convert.ToDouble(Value(sheet, "B5")));
        }

        [Fact]
        public void CalendarScalesRedemptionsShowsNoticeDaysAndBookTimesUnderItsTenRowTitle()
        {
            List<EmissionEventSearch> events = RestEmissionsLoader.LoadEventSearch("{\"emission_ids\":[1002,1004]}", out _);

            new Sheets.Calendar().Process(events, "2019-01-01", "2030-12-31", "", "", "", "");
            AddIn.WaitForSheet();

            StandInWorksheet sheet = AddIn.Sheet("GalnerelCalendar");
            // The title row 10 is 40 high while row 8 keeps 15, and events start on row 11; the
            // watchlist calendar's events start on row 8.
            Assert.Equal(40d, (double)((StandInRange)sheet.Rows[10]).RowHeight);
            Assert.Equal(15d, (double)((StandInRange)sheet.Rows[8]).RowHeight);
            AssertMendedEventColumns(sheet, events, 11);
        }

        [Fact]
        public void WatchlistCalendarScalesRedemptionsAndShowsNoticeDaysAndBookTimes()
        {
            List<EmissionEventSearch> events = RestEmissionsLoader.LoadEventSearch("{\"watchlist\":true}", out _);

            new Sheets.WatchlistCalendar().Process(events, "2019-01-01", "2030-12-31");
            AddIn.WaitForSheet();

            StandInWorksheet sheet = AddIn.Sheet("GalnerelWatchlistCalendar");
            AssertMendedEventColumns(sheet, events, 8);
            // Both book times use the time format on the watchlist sheet.
            Assert.Equal(CellFormatHelper.ToTime(), Format(sheet, "AD8"));
            Assert.Equal(CellFormatHelper.ToTime(), Format(sheet, "AE8"));
        }

        /// <summary>
        /// Both calendars: column U holds an amortisation's (event 6) redemption for the whole issue and
        /// nothing for a placement (event 5); Q the offer notice period in days; AD and AE the book's times.
        /// </summary>
        private static void AssertMendedEventColumns(StandInWorksheet sheet, List<EmissionEventSearch> events, int firstRow)
        {
            // Each event's row is firstRow plus its index in the list, so the sheet must keep the
            // list's order; all three event kinds must be present.
            var amortisation = events.FindIndex(e => e.EventId == 6);
            var placement = events.FindIndex(e => e.EventId == 5);
            var offer = events.FindIndex(e => e.EventId == 2);
            Assert.True(amortisation >= 0 && placement >= 0 && offer >= 0);
            var issue = events[amortisation];
            // Redemption for the whole issue is outstanding volume over nominal times the
            // redemption per bond, compared to 3 decimals; for example 1,000,000,000 / 1,000 * 50
            // gives 50,000,000.
            Assert.Equal(issue.OutstandingVolume.Value / issue.NominalPrice.Value * issue.FlowRedemtion.Value,
                Convert.ToDouble(Value(sheet, "U" + (firstRow + amortisation))), 3);
            Assert.Null(Value(sheet, "U" + (firstRow + placement)));
            // The offer's notice period shows 10 days with no decimals.
            Assert.Equal(10d, Convert.ToDouble(Value(sheet, "Q" + (firstRow + offer))));
            Assert.Equal(CellFormatHelper.ToFixedNumeric(0), Format(sheet, "Q" + (firstRow + offer)));

            var book = events.FindIndex(e => e.EventId == 10 && !string.IsNullOrEmpty(e.BookOpeningTime));
            // Data with no book event that has an opening time skips the book-time checks.
            if (book < 0) return;
            Assert.Equal("09:00", Value(sheet, "AD" + (firstRow + book)));
            Assert.Equal("15:00", Value(sheet, "AE" + (firstRow + book)));
            Assert.Equal(CellFormatHelper.ToTime(), Format(sheet, "AD" + (firstRow + book)));
        }
    }
}
