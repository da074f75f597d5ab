using System;
using System.Linq;
using Office.StandIn;
using ZenteVex.Localization;
using Xunit;

namespace ZenteVex.Tests
{
    /// <summary>The calendar window (job 10) through its handlers and Sheets.Calendar.</summary>
    public class CalendarWindowTests : IDisposable
    {
        public CalendarWindowTests() => AddIn.SetLanguage(ELanguage.English);

        public void Dispose() => AddIn.SetLanguage(ELanguage.English);

        /// <summary>
        /// Reads from row 11 to the end of the used range; for example, 23 used rows give rows 11
        /// to 23, which is 13 values.
        /// </summary>
        private static object[] Column(StandInWorksheet sheet, string column) =>
            Enumerable.Range(11, sheet.UsedRange.Rows.Count - 10).Select(r => sheet.Range[$"{column}{r}"].Value2).Cast<object>().ToArray();

        /// <summary>Coupon payments and put options from January 2024 to June 2025 in Eastern Europe.</summary>
        private static Forms.Calendar CouponsAndPuts()
        {
            var form = new Forms.Calendar();
            form.ShowLists();
            // Items are found by their English text, which depends on the English language set in
            // the constructor.
            form.EventList.SetItemChecked(form.EventList.Items.IndexOf("Coupon payment"), true);
            form.EventList.SetItemChecked(form.EventList.Items.IndexOf("Option: Option (Put)"), true);
            form.DateStart.Text = "01/01/2024";
            form.DateEnd.Text = "06/30/2025";
            form.Choice.Regions.SelectedIndex = form.Choice.Regions.Items.IndexOf("Eastern Europe");
            return form;
        }

        [Fact]
        public void TwoEventKindsOverAPeriodForTheCountriesOrForAnIssuer()
        {
            AddIn.SignIn();
            Forms.Calendar form = CouponsAndPuts();
            form.Choice.ChooseAll.Checked = true;
            form.GetData();
            AddIn.WaitForSheet();
            StandInWorksheet sheet = AddIn.Sheet("GalnerelCalendar");
            // The header rows are expected with Russian prefixes and English names.
            Assert.Equal(new object[] { "Страны: Belarus; Russia;", "Еврооблигации; Облигации;", "События: Coupon payment; Option: Option (Put);",
                "Период: 01/01/2024 - 06/30/2025" }, Enumerable.Range(3, 4).Select(r => sheet.Range[$"A{r}"].Value2).Cast<object>());
            Assert.Equal(new object[] { "Coupon payment", "Put option" }, Column(sheet, "B").Distinct().OrderBy(v => v));
            Assert.Equal(new object[] { "Ministry of Finance of Russia", "Severny Bank", "Vostok Neft" }, Column(sheet, "D").Distinct().OrderBy(v => v));
            // Column A must match this exact sequence, so the sheet's row order is checked as well
            // as its contents.
            Assert.Equal(new object[] { "2024-03-10", "2024-03-14", "2024-05-20", "2024-06-10", "2024-09-10", "2024-09-14", "2024-11-20",
                "2024-12-10", "2025-03-10", "2025-03-14", "2025-05-20", "2025-06-10", "2025-06-12" }, Column(sheet, "A"));

            // After FindIssuer the next GetData covers that issuer, and the header names it
            // instead of the countries.
            form.IssuerName.Text = "Severny";
            form.FindIssuer();
            form.GetData();
            AddIn.WaitForSheet();
            sheet = AddIn.Sheet("GalnerelCalendar");
            Assert.Equal("Эмитент: Severny Bank", sheet.Range["A3"].Value2);
            Assert.Equal(new object[] { "Severny Bank" }, Column(sheet, "D").Distinct());
            Assert.Contains("Put option", Column(sheet, "B"));
        }

        [Fact]
        public void AnEmptyOrWrongChoiceGivesItsMessage()
        {
            AddIn.SignIn();
            var form = new Forms.Calendar();
            form.ShowLists();
            // With nothing chosen, the first check is for an event kind.
            Assert.Equal(new[] { ("Bond calendar", "Choose the action, please") }, TestSupport.AnswerMessageBoxes(form.GetData));

            form = CouponsAndPuts();
            // An end date before the start date is rejected as an incorrect date.
            form.DateEnd.Text = "12/31/2023";
            Assert.Equal(new[] { ("Warning", "Incorrect date") }, TestSupport.AnswerMessageBoxes(form.GetData));
            form.DateEnd.Text = "06/30/2025";
            Assert.Equal(new[] { ("Bond calendar", "Choose the country or the company, please") }, TestSupport.AnswerMessageBoxes(form.GetData));
            // With a region but no country the message asks for a country or company; with the
            // region cleared it asks for the region.
            form.Choice.Regions.SelectedIndex = -1;
            Assert.Equal(new[] { ("Bond calendar", "Choose the region, please") }, TestSupport.AnswerMessageBoxes(form.GetData));

            form.IssuerName.Text = "Se";
            // A name shorter than three characters is refused by FindIssuer with its own message.
            Assert.Equal(new[] { ("Bond calendar", "Please type at least three characters") }, TestSupport.AnswerMessageBoxes(form.FindIssuer));
            form.IssuerName.Text = "Nobody Ltd";
            Assert.Equal(new[] { ("Bond calendar", "Issuer not found !") }, TestSupport.AnswerMessageBoxes(form.FindIssuer));
            // A failed search leaves no issuer chosen, so GetData still asks for a country or
            // company.
            Assert.Equal(new[] { ("Bond calendar", "Choose the country or the company, please") }, TestSupport.AnswerMessageBoxes(form.GetData));

            form.IssuerName.Text = "Minsk";
            form.FindIssuer();
            // The issuer is found without a message, but no events match, so GetData warns that
            // nothing was found.
            Assert.Equal(new[] { ("Warning", "No matches were found for your query.") }, TestSupport.AnswerMessageBoxes(form.GetData));
        }
    }
}
