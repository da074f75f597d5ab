/*
 * Drives the issue-quotes window with a bond identifier and a day-first period, in Russian, and
 * reads the GalnerelIssueQuotes sheet it fills. That sheet has header lines in A3 to A5 and one
 * trading floor name per quote row in column B from row 8. A refused request instead shows one
 * warning, collected as a (caption, text) pair by TestSupport.AnswerMessageBoxes. Each test gets
 * its own signed-in window, which is disposed afterwards, and English is then restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Office.StandIn;
using ZenteVex.Localization;
using ZenteVex.REST.Data;
using Xunit;

namespace ZenteVex.Tests
{
    /// <summary>The issue-quotes window (ribbon issueQuotesButton) through its handlers and the sheet it fills.</summary>
    public class IssueQuotesWindowTests : IDisposable
    {
        private readonly Forms.IssueQuotes _window;

        public IssueQuotesWindowTests()
        {
            AddIn.SignIn();
            AddIn.SetLanguage(ELanguage.Russian);
            _window = new Forms.IssueQuotes();
        }

        public void Dispose()
        {
            _window.Dispose();
            AddIn.SetLanguage(ELanguage.English);
        }

        /// <summary>
        /// Expected messages are read from the Notifications section in Russian rather than written
        /// out, so they follow the localization data.
        /// </summary>
        private static string Notification(string key) => LocalizationProvider.Translate("Notifications", key, ELanguage.Russian);

        private static object Cell(StandInWorksheet sheet, string address) => ((StandInRange)sheet.Range[address]).Value2;

        /// <summary>Trading floor names of the quote rows, from row 8 down.</summary>
        private static List<object> Floors(StandInWorksheet sheet) =>
            Enumerable.Range(8, sheet.UsedRange.Rows.Count).Select(r => Cell(sheet, $"B{r}")).Where(v => v != null).ToList();

        /// <summary>
        /// Fills the identifier and both dates, requires GetData to show no message, then waits for
        /// the sheet before any cell is read.
        /// </summary>
        private void GetData(string identifier, string start, string end)
        {
            _window.textIdentifier.Text = identifier;
            _window.textDateStart.Text = start;
            _window.textDateEnd.Text = end;
            Assert.Empty(TestSupport.AnswerMessageBoxes(_window.GetData));
            AddIn.WaitForSheet();
        }

        [Fact]
        public void QuotesOfTheBondOverThePeriodOnAllFloorsAndOnTheOneChosen()
        {
            GetData("XS000XT10034", "03.05.2024", "06.05.2024");
            StandInWorksheet sheet = AddIn.Sheet("GalnerelIssueQuotes");
            Assert.Equal("Эмиссия: Восток Нефть, 5.25% 20nov2028", Cell(sheet, "A3"));
            Assert.Equal("Период: 03.05.2024 - 06.05.2024", Cell(sheet, "A4"));
            Assert.Equal("Биржа: Все биржи", Cell(sheet, "A5"));
            // With no floor chosen, the header names all floors, and the four quote rows come from
            // two floors; Floors skips empty cells in column B.
            Assert.Equal(new[] { "Московская Биржа", "Франкфуртская ФБ" }, Floors(sheet).Distinct().OrderBy(n => n));
            Assert.Equal(4, Floors(sheet).Count);

            // Ticking the checkbox enables the combo, whose items are TradingGroundShort objects,
            // picked here by Name.
            _window.checkTradingGround.Checked = true;
            Assert.True(_window.comboTradingGround.Enabled);
            _window.comboTradingGround.SelectedItem = _window.comboTradingGround.Items.Cast<TradingGroundShort>().Single(g => g.Name == "Франкфуртская ФБ");
            // The period now starts on 2 May, and all three quote rows found are from the chosen
            // floor.
            GetData("XS000XT10034", "02.05.2024", "06.05.2024");
            sheet = AddIn.Sheet("GalnerelIssueQuotes");
            Assert.Equal("Биржа: Франкфуртская ФБ", Cell(sheet, "A5"));
            Assert.Equal(Enumerable.Repeat((object)"Франкфуртская ФБ", 3), Floors(sheet));
        }

        [Fact]
        public void ABadDateAnUnknownBondOrAnEmptyPeriodGivesItsMessage()
        {
            _window.textIdentifier.Text = "XS000XT10034";
            var shown = new List<(string, string)>();
            // Three periods are refused: 31 February, an end date left as its empty mask, and an
            // end before the start. Each gives exactly one incorrect-date warning, so three pairs
            // are collected in order.
            foreach (var (start, end) in new[] { ("31.02.2024", "06.05.2024"), ("03.05.2024", "  .  ."), ("06.05.2024", "03.05.2024") })
            {
                _window.textDateStart.Text = start;
                _window.textDateEnd.Text = end;
                shown.AddRange(TestSupport.AnswerMessageBoxes(_window.GetData));
            }
            Assert.Equal(Enumerable.Repeat((Notification("warning_caption"), Notification("warning_incorrect_date")), 3), shown);

            _window.textDateStart.Text = "01.01.2020";
            _window.textDateEnd.Text = "31.12.2020";
            // A valid 2020 period gives no_matches for a known bond, while an unknown identifier
            // with the same period gives emission_not_found.
            Assert.Equal(new[] { (Notification("warning_caption"), Notification("no_matches")) }, TestSupport.AnswerMessageBoxes(_window.GetData));
            _window.textIdentifier.Text = "XX0000NOBOND";
            Assert.Equal(new[] { (Notification("warning_caption"), Notification("emission_not_found")) }, TestSupport.AnswerMessageBoxes(_window.GetData));
        }
    }
}
