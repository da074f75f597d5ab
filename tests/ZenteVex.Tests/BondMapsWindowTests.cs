using System;
using System.Globalization;
using System.Linq;
using Office.StandIn;
using Xunit;
using ZenteVex.Localization;
using ZenteVex.REST.Data;

namespace ZenteVex.Tests
{
    /// <summary>Job 13: the bond maps window's three maps, each drawn with its chart, and its messages.</summary>
    public class BondMapsWindowTests : IDisposable
    {
        public BondMapsWindowTests()
        {
            AddIn.SetLanguage(ELanguage.Russian);
            AddIn.SignIn();
        }

        /// <summary>
        /// Signs the paid user back in, because one test switches to the trader, and restores
        /// English for the other classes.
        /// </summary>
        public void Dispose()
        {
            AddIn.SignIn();
            AddIn.SetLanguage(ELanguage.English);
        }

        private static Forms.BondMaps Window()
        {
            var window = new Forms.BondMaps();
            Assert.Empty(TestSupport.AnswerMessageBoxes(window.LoadLists));
            return window;
        }

        private static object Cell(StandInWorksheet sheet, int row, int column) => sheet.Cells[row, column].Value2;

        /// <summary>
        /// Converts with the invariant culture, so a number held as text parses with a dot
        /// separator whatever the thread culture.
        /// </summary>
        private static double Number(StandInWorksheet sheet, int row, int column) => Convert.ToDouble(Cell(sheet, row, column), CultureInfo.InvariantCulture);

        private static StandInChart Chart(StandInWorksheet sheet, string name) => (StandInChart)((StandInChartObject)sheet.ChartObjects(name)).Chart;

        [Fact]
        public void PresetMapFillsItsSheetAndChart()
        {
            var window = Window();
            // The preset list holds exactly these two maps, in this order.
            Assert.Equal(new[] { "ОФЗ и корпоративные облигации (Московская Биржа)", "Еврооблигации (Франкфурт)" },
                window.cbBondMap.Items.Cast<BondMapsItem>().Select(m => m.Name));

            Assert.Empty(TestSupport.AnswerMessageBoxes(window.GetData));
            AddIn.WaitForSheet();

            var sheet = AddIn.Sheet("GalnerelMap");
            Assert.Equal(new object[] { "ОФЗ 26901", "Северный Банк, БО-05", "Восток Нефть, 5.25% 20nov2028" }, new[] { 26, 27, 28 }.Select(r => Cell(sheet, r, 1)));
            Assert.Equal(13.6011, Number(sheet, 26, 9), 4);
            Assert.Equal(15.4754, Number(sheet, 27, 10), 4);
            var chart = Chart(sheet, "bondMap");
            Assert.Equal("ОФЗ и корпоративные облигации (Московская Биржа)", chart.ChartTitle.Text);
            // Each series pairs one column with another over the same rows; for example, series 1
            // uses M26:M28 with I26:I28.
            Assert.Contains("'GalnerelMap'!$M$26:$M$28,'GalnerelMap'!$I$26:$I$28", chart.SeriesItems.Item(1).Formula);
            Assert.Contains("'GalnerelMap'!$N$26:$N$28,'GalnerelMap'!$J$26:$J$28", chart.SeriesItems.Item(2).Formula);
        }

        [Fact]
        public void UserMapRunsItsStoredSearchIntoItsSheetAndChart()
        {
            var window = Window();
            window.rbMyBondMap.Checked = true;
            Assert.Equal("Мои рублевые бумаги", ((BondMapsItem)window.cbMyBondMap.SelectedItem).Name);
            window.chShowLabels.Checked = true;

            Assert.Empty(TestSupport.AnswerMessageBoxes(window.GetData));
            AddIn.WaitForSheet();

            // The map's query keeps the rouble issues only.
            var sheet = AddIn.Sheet("GalnerelUserMap");
            // Row 28 is empty, so only two issues matched, and the chart's ranges end at row 27.
            Assert.Equal(new object[] { "RU000XT26901", "RU000XT10025", null }, new[] { 26, 27, 28 }.Select(r => Cell(sheet, r, 2)));
            Assert.Equal(13.6011, Number(sheet, 26, 8), 4);
            var chart = Chart(sheet, "bondUserMap");
            Assert.Equal("Мои рублевые бумаги", chart.ChartTitle.Text);
            Assert.Contains("'GalnerelUserMap'!$I$26:$I$27,'GalnerelUserMap'!$H$26:$H$27", chart.SeriesItems.Item(1).Formula);
            // each point labelled with its bond's name (column A)
            Assert.Equal(new[] { Cell(sheet, 26, 1), Cell(sheet, 27, 1) }, new[] { 1, 2 }.Select(i => (object)chart.SeriesItems.Item(1).Points(i).DataLabel.Text));
            // The label check above compares with column A; this pins what column A holds for the
            // first bond.
            Assert.Equal("ОФЗ 26901", Cell(sheet, 26, 1));
        }

        [Fact]
        public void BenchmarkOnADateTakesTheLatestCurveUpToThatDate()
        {
            var window = Window();
            window.rbBenchmark.Checked = true;
            // The date is typed as dd.MM.yyyy, and the sheet's heading in A23 repeats it in
            // brackets.
            window.tbDate.Text = "06.05.2024";

            Assert.Empty(TestSupport.AnswerMessageBoxes(window.GetData));
            AddIn.WaitForSheet();

            var sheet = AddIn.Sheet("GalnerelBenchmark");
            Assert.Equal("Кривая бескупонной доходности ОФЗ", Chart(sheet, "benchmark").ChartTitle.Text);
            Assert.Contains("(06.05.2024)", (string)Cell(sheet, 23, 1));
            // The curve fills rows 26 to 33: the first point is term 0.25 at 15.2 and the last is
            // term 10 at 13.3, and the series spans A26:B33.
            Assert.Equal(new[] { 0.25, 15.2 }, new[] { Number(sheet, 26, 1), Number(sheet, 26, 2) });
            Assert.Equal(new[] { 10.0, 13.3 }, new[] { Number(sheet, 33, 1), Number(sheet, 33, 2) });
            Assert.Contains("'GalnerelBenchmark'!$A$26:$A$33,'GalnerelBenchmark'!$B$26:$B$33", Chart(sheet, "benchmark").SeriesItems.Item(1).Formula);
        }

        [Fact]
        public void BadDateNoCurveAndNoUserMapsGiveTheirMessages()
        {
            var window = Window();
            window.rbBenchmark.Checked = true;
            // 31.02.2024 is not a calendar date, so it gives the incorrect-date warning.
            window.tbDate.Text = "31.02.2024";
            Assert.Equal(new[] { ("Предупреждение", "Некорректная дата") }, TestSupport.AnswerMessageBoxes(window.GetData));
            // A valid date for which no curve is found gives the no-data warning instead.
            window.tbDate.Text = "01.01.2020";
            Assert.Equal(new[] { ("Предупреждение", "Нет данных для построения графика.") }, TestSupport.AnswerMessageBoxes(window.GetData));

            // The trader has no stored maps, so the user-map list is empty, and choosing it warns
            // with an empty caption.
            TestSupport.SignInTrader();
            window = Window();
            Assert.Empty(window.cbMyBondMap.Items);
            window.rbMyBondMap.Checked = true;
            Assert.Equal(new[] { ("", "У вас нет созданных карт рынка") }, TestSupport.AnswerMessageBoxes(window.GetData));
        }
    }
}
