using System;
using System.Linq;
using System.Windows.Forms;
using Office.StandIn;
using ZenteVex.Localization;
using ZenteVex.REST.Data;
using Xunit;

namespace ZenteVex.Tests
{
    /// <summary>Job 14: the Stock window's share search and its handler into Sheets.Stock.</summary>
    public class StockWindowTests : IDisposable
    {
        public StockWindowTests()
        {
            AddIn.SetLanguage(ELanguage.English);
        }

        public void Dispose()
        {
            AddIn.SetLanguage(ELanguage.English);
        }

        /// <summary>
        /// Builds an A1-style address from its parts, so column "B" and row 3 read cell "B3"; the
        /// value comes back as object and is compared with strings by value.
        /// </summary>
        private static object Cell(StandInWorksheet sheet, string column, int row) => ((StandInRange)sheet.Range[$"{column}{row}"]).Value2;

        /// <summary>The first data row of the dividends block (two rows below its heading).</summary>
        private static int DividendsRow(StandInWorksheet sheet) =>
            Enumerable.Range(1, sheet.UsedRange.Rows.Count).Single(r => (string)Cell(sheet, "A", r) == "Дивиденды") + 2;

        private static StandInWorksheet LoadShare(Forms.Stock form, string identifier)
        {
            // Search reads this text, so it must be set before the handlers run.
            form.textBoxIdentifier.Text = identifier;
            // An empty list means neither handler raised a message box; a failed search would show
            // one and fail here before GetData is tried.
            Assert.Empty(TestSupport.AnswerMessageBoxes(form.Search));
            Assert.Empty(TestSupport.AnswerMessageBoxes(form.GetData));
            // The sheet is read only after this returns, so the cell checks see the finished page.
            AddIn.WaitForSheet();
            return AddIn.Sheet("GalnerelStockPage");
        }

        [Fact]
        public void TwoSharesWithTheirTradesChartedByFloorPriorityAndDividends()
        {
            AddIn.SignIn();
            var form = new Forms.Stock();
            StandInWorksheet sheet = LoadShare(form, "VNFT");
            Assert.Equal("Vostok Neft, ord.", Cell(sheet, "B", 3));
            Assert.Equal("RU000XT30011", Cell(sheet, "B", 8));
            // The asserted chart names fix both the count and the order of the per-floor charts.
            var charts = ((StandInChartObjects)sheet.ChartObjects()).Cast<StandInChartObject>().ToList();
            Assert.Equal(new[] { "Moscow Exchange", "SPB Exchange" }, charts.Select(c => c.Name));
            var series = ((StandInChart)charts[1].Chart).SeriesItems.Item(1);
            int last = ((StandInRange)series.Values).Row + ((StandInRange)series.Values).Rows.Count - 1;
            Assert.Equal(new object[] { "SPB Exchange", "2024-05-06", "510.9" }, new[] { Cell(sheet, "A", last), Cell(sheet, "D", last), Cell(sheet, "I", last) });
            // DividendsRow scans column A again on each call, so both reads land on the same row.
            Assert.Equal(new object[] { "2022", "24.5" }, new[] { Cell(sheet, "A", DividendsRow(sheet)), Cell(sheet, "B", DividendsRow(sheet)) });

            // The same form is searched again; the second share is fetched under the same sheet
            // name and has only one chart.
            sheet = LoadShare(form, "Nordhafen");
            Assert.Equal("Nordhafen Energie AG", Cell(sheet, "B", 3));
            Assert.Equal(new[] { "Frankfurt SE" }, ((StandInChartObjects)sheet.ChartObjects()).Cast<StandInChartObject>().Select(c => c.Name));
            Assert.Equal("0.9", Cell(sheet, "B", DividendsRow(sheet)));
        }

        [Fact]
        public void AnEmptyOrUnknownShareGivesItsMessage()
        {
            AddIn.SignIn();
            // Switched after sign-in so the captions and texts below come in Russian.
            AddIn.SetLanguage(ELanguage.Russian);
            var form = new Forms.Stock();
            // Whitespace only is treated as no identifier.
            form.textBoxIdentifier.Text = "  ";
            Assert.Equal(new[] { ("Информация по акции", "Пожалуйста, укажите идентификатор бумаги") }, TestSupport.AnswerMessageBoxes(form.Search));
            form.textBoxIdentifier.Text = "NOSUCHSHARE";
            Assert.Equal(new[] { ("Информация по акции", "Бумага в базе не найдена") }, TestSupport.AnswerMessageBoxes(form.Search));
            // A failed search leaves the list empty, GetData disabled and the window open with no
            // dialog result.
            Assert.Empty(form.listBoxStocks.Items);
            Assert.False(form.buttonGetData.Enabled);
            Assert.Equal(DialogResult.None, form.DialogResult);
        }
    }
}
