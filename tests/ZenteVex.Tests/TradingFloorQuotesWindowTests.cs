/*
 * Drives the TradingFloorQuotes window: LoadTradingGrounds fills the combo box with
 * TradingGroundShort items, Select picks one by name, the masked box takes the date, and GetData,
 * run under TestSupport.AnswerMessageBoxes, writes the "GalnerelTFQuotes" sheet. The sheet has its
 * floor and date headers in A3 and A4 and one quote per row from row 7. Language is set to English
 * on both construction and disposal, so the English messages checked here are expected.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Office.StandIn;
using ZenteVex.Localization;
using ZenteVex.REST.Data;
using Xunit;

namespace ZenteVex.Tests
{
    /// <summary>Job 12: the TradingFloorQuotes window's floor list and its handler into Sheets.TradingFloorQuotes.</summary>
    public class TradingFloorQuotesWindowTests : IDisposable
    {
        public TradingFloorQuotesWindowTests()
        {
            AddIn.SetLanguage(ELanguage.English);
        }

        public void Dispose()
        {
            AddIn.SetLanguage(ELanguage.English);
        }

        /// <summary>
        /// Takes Rows.Count - 6 rows starting at row 7, so with 9 used rows it reads rows 7 to 9;
        /// values are cast to string.
        /// </summary>
        private static string[] Column(StandInWorksheet sheet, string column) =>
            Enumerable.Range(7, sheet.UsedRange.Rows.Count - 6).Select(r => (string)((StandInRange)sheet.Range[$"{column}{r}"]).Value2).ToArray();

        /// <summary>
        /// Single fails the test if the name is missing from the list or appears twice.
        /// </summary>
        private static void Select(Forms.TradingFloorQuotes form, string floor) =>
            form.comboBoxTradingGround.SelectedItem = form.comboBoxTradingGround.Items.Cast<TradingGroundShort>().Single(g => g.Name == floor);

        [Fact]
        public void QuotesOfTwoFloorsOnADate()
        {
            AddIn.SignIn();
            var form = new Forms.TradingFloorQuotes();
            form.LoadTradingGrounds();
            // Checks both which floors are loaded and their order.
            Assert.Equal(new[] { "Frankfurt SE", "Moscow Exchange" }, form.comboBoxTradingGround.Items.Cast<TradingGroundShort>().Select(g => g.Name));
            // Entered as "05/03/2024" and written to column E as "2024-05-03", so this date is
            // read month first.
            form.maskedTextBoxDate.Text = "05/03/2024";

            Select(form, "Moscow Exchange");
            Assert.Empty(TestSupport.AnswerMessageBoxes(form.GetData));
            AddIn.WaitForSheet();
            StandInWorksheet sheet = AddIn.Sheet("GalnerelTFQuotes");
            Assert.Equal("Trading floor: Moscow Exchange", ((StandInRange)sheet.Range["A3"]).Value2);
            Assert.Equal("Date: 05/03/2024", ((StandInRange)sheet.Range["A4"]).Value2);
            Assert.Equal(new[] { "RU000XT26901", "RU000XT10025", "XS000XT10034" }, Column(sheet, "B"));
            Assert.All(Column(sheet, "E"), d => Assert.Equal("2024-05-03", d));

            // A second GetData on the same window rewrites the same sheet, which is why the old
            // sheet reference is read again.
            Select(form, "Frankfurt SE");
            Assert.Empty(TestSupport.AnswerMessageBoxes(form.GetData));
            AddIn.WaitForSheet();
            Assert.Equal("Trading floor: Frankfurt SE", ((StandInRange)sheet.Range["A3"]).Value2);
            // Fewer rows than the first floor, so the Column range shrinks with the used range.
            Assert.Equal(2, Column(sheet, "B").Length);
            Assert.Contains("XS000XT10034", Column(sheet, "B"));
        }

        [Fact]
        public void ADateWithNoQuotesOrAnIncorrectDateGivesItsMessage()
        {
            AddIn.SignIn();
            var form = new Forms.TradingFloorQuotes();
            form.LoadTradingGrounds();
            // A real date with no quotes gives the no-match warning.
            form.maskedTextBoxDate.Text = "05/04/2024";
            Assert.Equal(new[] { ("Warning", "No matches were found for your query.") }, TestSupport.AnswerMessageBoxes(form.GetData));
            // Month 13 cannot be parsed, so the date itself is rejected.
            form.maskedTextBoxDate.Text = "13/01/2024";
            Assert.Equal(new[] { ("Warning", "Incorrect date") }, TestSupport.AnswerMessageBoxes(form.GetData));
            // Neither warning closes the window.
            Assert.Equal(DialogResult.None, form.DialogResult);
        }
    }
}
