/*
 * Drives the new-issues window. ShowLists fills the region list, choosing a region fills its
 * countries, and the checked countries and issue kinds go to GetData. GetData writes
 * GalnerelNewIssues, with its headers in A3 and A4 and issue names in column B from row 8.
 */
using System;
using System.Linq;
using Office.StandIn;
using ZenteVex.Localization;
using Xunit;

namespace ZenteVex.Tests
{
    /// <summary>The new-issues window (job 16) through its handler and Sheets.NewIssues.</summary>
    public class NewIssuesWindowTests : IDisposable
    {
        /// <summary>
        /// Both set English, since the expected messages and sheet texts below are in English.
        /// </summary>
        public NewIssuesWindowTests() => AddIn.SetLanguage(ELanguage.English);

        public void Dispose() => AddIn.SetLanguage(ELanguage.English);

        /// <summary>
        /// Reads one column from row 8 to the last used row; with nine used rows, for example,
        /// Range(8, 2) gives rows 8 and 9.
        /// </summary>
        private static object[] Column(StandInWorksheet sheet, string column) =>
            Enumerable.Range(8, sheet.UsedRange.Rows.Count - 7).Select(r => sheet.Range[$"{column}{r}"].Value2).Cast<object>().ToArray();

        /// <summary>
        /// Returns a form with Eastern Europe chosen, after checking that the country list then
        /// holds exactly Belarus and Russia.
        /// </summary>
        private static Forms.NewIssues EasternEurope()
        {
            var form = new Forms.NewIssues();
            form.ShowLists();
            form.Choice.Regions.SelectedIndex = form.Choice.Regions.Items.IndexOf("Eastern Europe");
            Assert.Equal(new object[] { "Belarus", "Russia" }, form.Choice.Countries.Items.Cast<object>());
            return form;
        }

        [Fact]
        public void TheRegionsCountriesGiveTheirNewIssuesOfEachKind()
        {
            AddIn.SignIn();
            Forms.NewIssues form = EasternEurope();
            // ChooseAll ticks every country, which is why the countries header lists both.
            form.Choice.ChooseAll.Checked = true;
            form.Choice.Bond.Checked = true;
            form.GetData();
            AddIn.WaitForSheet();
            StandInWorksheet sheet = AddIn.Sheet("GalnerelNewIssues");
            Assert.Equal("Countries: Belarus; Russia;", sheet.Range["A3"].Value2);
            Assert.Equal("Issue kinds: Domestic;", sheet.Range["A4"].Value2);
            Assert.Equal(new object[] { "Severny Bank, BO-05", "OFZ 26901" }, Column(sheet, "B"));

            form.Choice.Bond.Checked = false;
            // Bond issues appear as Domestic in the header, and Eurobonds as International.
            form.Choice.Eurobonds.Checked = true;
            form.GetData();
            AddIn.WaitForSheet();
            sheet = AddIn.Sheet("GalnerelNewIssues");
            Assert.Equal("Issue kinds: International;", sheet.Range["A4"].Value2);
            Assert.Equal(new object[] { "Vostok Neft, 5.25% 20nov2028" }, Column(sheet, "B"));
        }

        [Fact]
        public void AMissingRegionOrCountryOrNoPlacementGivesItsMessage()
        {
            AddIn.SignIn();
            var form = new Forms.NewIssues();
            form.ShowLists();
            Assert.Equal(new[] { ("New issues", "Choose the region, please") }, TestSupport.AnswerMessageBoxes(form.GetData));

            form = EasternEurope();
            Assert.Equal(new[] { ("New issues", "Choose the country, please") }, TestSupport.AnswerMessageBoxes(form.GetData));

            // Checking only Belarus, the first item, passes the region and country checks and ends
            // in the no-matches warning.
            form.Choice.Countries.SetItemChecked(0, true);
            Assert.Equal(new[] { ("Warning", "No matches were found for your query.") }, TestSupport.AnswerMessageBoxes(form.GetData));
        }
    }
}
