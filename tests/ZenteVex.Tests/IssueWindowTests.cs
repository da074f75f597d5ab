/*
 * Tests the issue-information window. Find turns a partial name into a bond, GetData writes
 * GalnerelIssuePage with the issue's name in C3 and its code in G11, and View hands a site address
 * to AddIn.Opened. Empty or unknown identifiers give one message per handler, with texts taken
 * from the Issue localization section in Russian.
 */
using System;
using System.Linq;
using Office.StandIn;
using ZenteVex.Localization;
using Xunit;

namespace ZenteVex.Tests
{
    /// <summary>The issue-information window (ribbon issueButton) through its handlers and the sheet it fills.</summary>
    public class IssueWindowTests : IDisposable
    {
        private readonly Forms.Issue _window;

        public IssueWindowTests()
        {
            AddIn.SignIn();
            AddIn.SetLanguage(ELanguage.Russian);
            _window = new Forms.Issue();
        }

        public void Dispose()
        {
            _window.Dispose();
            AddIn.SetLanguage(ELanguage.English);
        }

        /// <summary>
        /// Expected texts come from the Issue section in Russian, the language the constructor
        /// sets.
        /// </summary>
        private static string Text(string key) => LocalizationProvider.Translate("Issue", key, ELanguage.Russian);

        private static object Cell(StandInWorksheet sheet, string address) => ((StandInRange)sheet.Range[address]).Value2;

        [Fact]
        public void TheBondChosenFromTheSearchAndOneFoundByItsCodeFillTheIssueSheet()
        {
            // Find replaces the partial, lower-case query in the combo's text with the full name
            // of the bond it found.
            _window.comboIdentifier.Text = "северн";
            Assert.Empty(TestSupport.AnswerMessageBoxes(_window.Find));
            Assert.Equal("Северный Банк, БО-05", _window.comboIdentifier.Text);
            Assert.Empty(TestSupport.AnswerMessageBoxes(_window.GetData));
            AddIn.WaitForSheet();
            StandInWorksheet sheet = AddIn.Sheet("GalnerelIssuePage");
            Assert.Equal("Северный Банк, БО-05", Cell(sheet, "C3"));
            Assert.Equal("RU000XT10025", Cell(sheet, "G11"));
            Assert.Equal("Московская Биржа", Cell(sheet, "C20"));
            // The payment schedule block has no fixed row, so its heading is looked for in column
            // A, rows 21 to 60.
            Assert.Contains(Text("block_flow_payment_schedule"), Enumerable.Range(21, 40).Select(r => Cell(sheet, $"A{r}")));

            // A code typed straight into the combo is resolved by GetData without a Find first.
            _window.comboIdentifier.Text = "26901RMFS";
            Assert.Empty(TestSupport.AnswerMessageBoxes(_window.GetData));
            AddIn.WaitForSheet();
            sheet = AddIn.Sheet("GalnerelIssuePage");
            Assert.Equal("ОФЗ 26901", Cell(sheet, "C3"));
            Assert.Equal("RU000XT26901", Cell(sheet, "G11"));
            Assert.Equal("2029-03-14", Cell(sheet, "G17"));
        }

        [Fact]
        public void AnEmptyOrUnknownIdentifierGivesItsMessage()
        {
            // AddIn.Opened keeps growing across tests, so only its count before the calls is
            // compared.
            int opened = AddIn.Opened().Count;
            _window.comboIdentifier.Text = " ";
            // A blank identifier makes each of Find, GetData and View show the same specify-id
            // message, three in all.
            var shown = TestSupport.AnswerMessageBoxes(() => { _window.Find(); _window.GetData(); _window.View(); });
            Assert.Equal(Enumerable.Repeat((Text("form_title"), Text("form_message_specify_id")), 3), shown);

            _window.comboIdentifier.Text = "XX0000NOBOND";
            shown = TestSupport.AnswerMessageBoxes(() => { _window.Find(); _window.GetData(); _window.View(); });
            // An unknown code gives Find's not-found message, while GetData and View each give the
            // emission-not-found pair; View opens nothing.
            Assert.Equal(new[] { (Text("form_title"), Text("form_message_not_found")), (Text("emission_not_found_caption"), Text("emission_not_found")),
                (Text("emission_not_found_caption"), Text("emission_not_found")) }, shown);
            Assert.Equal(opened, AddIn.Opened().Count);
        }

        [Fact]
        public void ViewOnSiteHandsTheIssuePageOfTheLanguageToTheOpener()
        {
            // Each View call adds one address, and Skip(opened) keeps just the two from this test.
            // Both are for the same issue: the first made in Russian, the second after switching
            // to English.
            int opened = AddIn.Opened().Count;
            _window.comboIdentifier.Text = "XS000XT10034";
            _window.View();
            AddIn.SetLanguage(ELanguage.English);
            _window.View();
            Assert.Equal(new[] { "https://site-ru.example/emissions/issue/1003", "https://site-en.example/emissions/issue/1003" }, AddIn.Opened().Skip(opened));
        }
    }
}
