/*
 * Drives the saved-query window through ShowQueries and GetData and reads the sheet it fills, or
 * the message it shows when no list of queries arrives. The failing case ends the session on the
 * service, so Dispose signs the paid user back in as well as restoring English for the next test.
 */
using System;
using System.Linq;
using Office.StandIn;
using ZenteVex.Localization;
using Xunit;

namespace ZenteVex.Tests
{
    /// <summary>The saved-query window (job 15) through its handlers and Sheets.SavedQuery.</summary>
    public class SavedQueryWindowTests : IDisposable
    {
        public SavedQueryWindowTests() => AddIn.SetLanguage(ELanguage.English);

        public void Dispose()
        {
            AddIn.SetLanguage(ELanguage.English);
            TestSupport.SignInPaidUser();
        }

        /// <summary>
        /// Reads from row 6 on, Rows.Count minus 5 rows, so the last row read equals the used
        /// range's row count; empty cells are kept and the callers filter them.
        /// </summary>
        private static object[] Column(StandInWorksheet sheet, string column) =>
            Enumerable.Range(6, sheet.UsedRange.Rows.Count - 5).Select(r => sheet.Range[$"{column}{r}"].Value2).Cast<object>().ToArray();

        [Fact]
        public void EachStoredQueryFillsTheSheetWithTheBondsItFinds()
        {
            AddIn.SignIn();
            var form = new Forms.SavedQuery();
            form.ShowQueries();
            Assert.Equal(new object[] { "Outstanding bonds", "Eurobonds", "Rouble bonds", "Eurobonds maturing before 2029" }, form.Queries.Items.Cast<object>());
            Assert.True(form.ButtonGetData.Enabled);

            // Index 2 is Rouble bonds: the title in A3 ends with the chosen query's name, and
            // column A lists the bonds that query finds; a second query then replaces the sheet's
            // contents.
            form.Queries.SelectedIndex = 2;
            form.GetData();
            AddIn.WaitForSheet();
            StandInWorksheet sheet = AddIn.Sheet("GalnerelSavedQuery");
            Assert.EndsWith(" Rouble bonds", (string)sheet.Range["A3"].Value2);
            Assert.Equal(new object[] { "Severny Bank, BO-05", "OFZ 26901" }, Column(sheet, "A").Where(v => v != null));

            form.Queries.SelectedIndex = 3;
            form.GetData();
            AddIn.WaitForSheet();
            sheet = AddIn.Sheet("GalnerelSavedQuery");
            Assert.EndsWith(" Eurobonds maturing before 2029", (string)sheet.Range["A3"].Value2);
            Assert.Equal(new object[] { "Vostok Neft, 5.25% 20nov2028" }, Column(sheet, "A").Where(v => v != null));
        }

        [Fact]
        public void WithoutTheListOfStoredQueriesTheWindowSaysSoAndCannotRunOne()
        {
            AddIn.SignedOut();
            // Ending the session on the service makes the list request fail, so the window shows
            // one message box, lists nothing and keeps the get-data button disabled.
            new REST.Includes.Pinger().Logout();
            var form = new Forms.SavedQuery();
            var shown = TestSupport.AnswerMessageBoxes(form.ShowQueries);
            Assert.Equal(new[] { ("Saved queries", "No saved query list received") }, shown);
            Assert.Empty(form.Queries.Items);
            Assert.False(form.ButtonGetData.Enabled);
        }
    }
}
