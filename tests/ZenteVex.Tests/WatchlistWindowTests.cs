/*
 * Exercises the Watchlist window in Russian: the constructor sets Russian and signs in, and
 * Dispose signs in again before going back to English, so a test that switches user leaves the
 * usual user for the next. Radio buttons choose what GetData builds, the watchlist table, all
 * venues, the calendar or the bond map, each on its own sheet. Run asserts that no message box
 * appeared and waits for the sheet, while the last test instead collects the warnings GetData
 * shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Office.StandIn;
using Xunit;
using ZenteVex.Localization;

namespace ZenteVex.Tests
{
    /// <summary>Job 18: the watchlist window's table, calendar and bond map, and its messages.</summary>
    public class WatchlistWindowTests : IDisposable
    {
        public WatchlistWindowTests()
        {
            AddIn.SetLanguage(ELanguage.Russian);
            AddIn.SignIn();
        }

        public void Dispose()
        {
            AddIn.SignIn();
            AddIn.SetLanguage(ELanguage.English);
        }

        /// <summary>
        /// Reads one numeric column from row from through row to inclusive, e.g. 4 to 22 gives 19
        /// values, with null for empty cells.
        /// </summary>
        private static List<object> Column(StandInWorksheet sheet, int column, int from, int to) =>
            Enumerable.Range(from, to - from + 1).Select(r => (object)sheet.Cells[r, column].Value2).ToList();

        private static void Run(Forms.Watchlist window)
        {
            Assert.Empty(TestSupport.AnswerMessageBoxes(window.GetData));
            AddIn.WaitForSheet();
        }

        [Fact]
        public void TableShowsBondsByGroupThenSharesThenIndices()
        {
            // Calls the ribbon's getEnabled callback for the watchlist button, which is true here
            // after the constructor's sign-in.
            Assert.True((bool)AddIn.Call("watchlistButton", "getEnabled"));
            Run(new Forms.Watchlist());

            var sheet = AddIn.Sheet("GalnerelWatchlist");
            // Each section has a title, a column heading and its group rows, and one empty row
            // separates bonds, shares and indices.
            Assert.Equal(new object[]
            {
                "Облигации", "Эмиссия", "Банки", "Северный Банк, БО-05", "Госдолг", "Минфин России, 26901", "Еврооблигации", "Восток Нефть, 2028", null,
                "Акции", "Название акции", "Нефть", "Восток Нефть, ао", null,
                "Индексы", "Индекс", "Ориентиры", "Индекс государственных облигаций", "Ставка овернайт"
            }, Column(sheet, 1, 4, 22));
            // Column 17 names the venue of each table row.
            Assert.Equal("Московская Биржа", sheet.Cells[7, 17].Value2);
            Assert.Equal("Франкфуртская ФБ", sheet.Cells[11, 17].Value2);
        }

        [Fact]
        public void AllVenuesAddTheMarketParticipantsQuotes()
        {
            var window = new Forms.Watchlist();
            // Unchecks stocks and indices in one chained assignment, so only bonds are shown with
            // the all-venues quotes.
            window.chStocks.Checked = window.chIndices.Checked = false;
            window.rbAll.Checked = true;
            Run(window);

            var sheet = AddIn.Sheet("GalnerelWatchlist");
            // The heading is compared with the Russian translation rather than a literal.
            Assert.Equal(LocalizationProvider.Translate("Watchlist", "quotation_provider", ELanguage.Russian), sheet.Cells[5, 17].Value2);
            // An issue repeats once per quote row, and row 13 is empty where the table ends.
            Assert.Equal(new object[] { "XS000XT10034", "XS000XT10034", "RU000XT26901", "RU000XT10025", "RU000XT10025", "RU000XT10025", null },
                Column(sheet, 8, 7, 13));
            // Row 7 carries the exchange and row 8 the market participant for the same issue.
            Assert.Equal(new object[] { "Франкфуртская ФБ", "Северный Банк" }, Column(sheet, 17, 7, 8));
            // the participant's bid, ask and last yields all in percent
            Assert.Equal(new[] { 6.9695, 6.6649, 6.8305 }, new[] { 20, 22, 24 }.Select(c => Math.Round(Convert.ToDouble((object)sheet.Cells[8, c].Value2, System.Globalization.CultureInfo.InvariantCulture), 4)));
        }

        [Fact]
        public void CalendarShowsTheEventsOfTheWatchlistIssuesInThePeriod()
        {
            var window = new Forms.Watchlist();
            window.rbCalendar.Checked = true;
            // The period is entered day first with dots.
            window.tbFrom.Text = "01.04.2024";
            window.tbTo.Text = "31.05.2024";
            Run(window);

            // The issue outside the watchlist (XS000XT10042, a tap issue on 18.04.2024) is left out.
            var sheet = AddIn.Sheet("GalnerelWatchlistCalendar");
            Assert.Equal("Период: 01.04.2024 - 31.05.2024", sheet.Cells[4, 1].Value2);
            var rows = sheet.UsedRange.Rows.Count;
            // Distinct and sorted, so the check ignores how many events each issue has and their
            // order.
            Assert.Equal(new object[] { "RU000XT10025", "RU000XT26901", "XS000XT10034" }, Column(sheet, 6, 8, rows).Distinct().OrderBy(v => v));
            // The first and last event dates bound the events shown within the period.
            Assert.Equal(new object[] { "2024-05-08", "2024-05-20" }, new[] { Column(sheet, 1, 8, rows).First(), Column(sheet, 1, 8, rows).Last() });
        }

        [Fact]
        public void MapDrawsTheWatchlistIssuesWithTheirChart()
        {
            var window = new Forms.Watchlist();
            window.rbMap.Checked = true;
            Run(window);

            var sheet = AddIn.Sheet("GalnerelWatchlistMap");
            // The map's title row sits at row 26, with its table starting at row 28.
            Assert.Equal("Карта рынка: Карта эмиссий по вашему WatchList", sheet.Cells[26, 1].Value2);
            // Row 31 is empty where the three issues end.
            Assert.Equal(new object[] { "RUB", "RUB", "USD", null }, Column(sheet, 1, 28, 31));
            Assert.Equal(new object[] { "RU000XT26901", "RU000XT10025", "XS000XT10034" }, Column(sheet, 3, 28, 30));
            // One series per issue, each named by its currency, so the names match column 1 of the
            // table.
            var chart = (StandInChart)((StandInChartObject)sheet.ChartObjects("watchlistBondMap")).Chart;
            Assert.Equal("Карта эмиссий по вашему WatchList", chart.ChartTitle.Text);
            Assert.Equal(new[] { "RUB", "RUB", "USD" }, chart.SeriesItems.Cast<StandInSeries>().Select(c => (string)c.Name));
        }

        [Fact]
        public void EmptyWatchlistAndBadPeriodGiveTheirMessages()
        {
            var window = new Forms.Watchlist();
            window.rbCalendar.Checked = true;
            // A start after the end is rejected before any data is fetched.
            window.tbFrom.Text = "01.07.2024";
            window.tbTo.Text = "01.05.2024";
            Assert.Equal(new[] { ("Предупреждение", "Некорректная дата") }, TestSupport.AnswerMessageBoxes(window.GetData));

            // Switches to a user with an empty watchlist; Dispose signs the usual user back in.
            TestSupport.SignInTrader();
            window.rbWatchlist.Checked = true;
            Assert.Equal(new[] { ("Предупреждение", "По вашему запросу ничего не найдено.") }, TestSupport.AnswerMessageBoxes(window.GetData));
            window.rbMap.Checked = true;
            // With nothing to plot, the map gives its own warning rather than the no-match one.
            Assert.Equal(new[] { ("Предупреждение", "Нет данных для построения графика.") }, TestSupport.AnswerMessageBoxes(window.GetData));
        }
    }
}
