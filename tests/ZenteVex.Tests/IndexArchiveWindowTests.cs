/*
 * Drives the index-archive form. A text search fills the index list, a From/To period and the
 * group checkbox feed GetData, and the test then reads the GalnerelIndexArchive sheet cell by
 * cell. TestSupport.AnswerMessageBoxes runs a handler and returns the (caption, text) pairs of the
 * message boxes it showed, so an empty result means the step passed without a message. Each test
 * signs in first, and AddIn.WaitForSheet is called before any cell is read.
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
    /// <summary>Job 11: the IndexArchive window's index search and its handler into Sheets.IndexArchive.</summary>
    public class IndexArchiveWindowTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test and disposes it afterwards, so the
        /// constructor and Dispose both set English. This way the Russian test below cannot pass
        /// its language on to the next test, whatever order the tests run in.
        /// </summary>
        public IndexArchiveWindowTests()
        {
            AddIn.SetLanguage(ELanguage.English);
        }

        public void Dispose()
        {
            AddIn.SetLanguage(ELanguage.English);
        }

        /// <summary>
        /// Reads columns 1 to columns of one sheet row as Value2 objects, counting from 1 as Excel
        /// cells do; Row(sheet, 7, 2), for example, gives the header cells A7 and B7.
        /// </summary>
        private static object[] Row(StandInWorksheet sheet, int row, int columns) =>
            Enumerable.Range(1, columns).Select(c => (object)((StandInRange)sheet.Cells[row, c]).Value2).ToArray();

        [Fact]
        public void ArchiveOfOneIndexAndOfItsWholeGroup()
        {
            AddIn.SignIn();
            var form = new Forms.IndexArchive();
            form.textBoxSearch.Text = "corporate";
            // A successful search shows no message and leaves the found index selected in
            // listBoxIndexes.
            Assert.Empty(TestSupport.AnswerMessageBoxes(form.FindIndex));
            Assert.Equal("Corporate bond index", ((IndexesSuggest)form.listBoxIndexes.SelectedItem).Name);
            // The checkbox is enabled after the search, which lets the second half of the test ask
            // for the whole group.
            Assert.True(form.checkBoxAllGroup.Enabled);
            // English dates are entered month first, as MM/dd/yyyy, and the same text reappears in
            // the period line in A4.
            form.maskedTextBoxFrom.Text = "05/02/2024";
            form.maskedTextBoxTo.Text = "05/06/2024";

            Assert.Empty(TestSupport.AnswerMessageBoxes(form.GetData));
            AddIn.WaitForSheet();
            StandInWorksheet sheet = AddIn.Sheet("GalnerelIndexArchive");
            Assert.Equal("Индекс: Corporate bond index", ((StandInRange)sheet.Range["A3"]).Value2);
            Assert.Equal("Период: 05/02/2024 - 05/06/2024", ((StandInRange)sheet.Range["A4"]).Value2);
            Assert.Equal(new object[] { "Дата", "Corporate bond index" }, Row(sheet, 7, 2));
            // Value rows start at row 8 with the newest date first: row 8 holds 6 May and row 10
            // holds 2 May, so the period gives three dated rows.
            Assert.Equal(new object[] { "2024-05-06", "497.9" }, Row(sheet, 8, 2));
            Assert.Equal(new object[] { "2024-05-02", "498.1" }, Row(sheet, 10, 2));

            // Checking the group reruns GetData into the same sheet with one column per index of
            // the group, the Government bond index before the selected one.
            form.checkBoxAllGroup.Checked = true;
            Assert.Empty(TestSupport.AnswerMessageBoxes(form.GetData));
            AddIn.WaitForSheet();
            Assert.Equal("Индексы: Government bond index, Corporate bond index", ((StandInRange)sheet.Range["A3"]).Value2);
            Assert.Equal(new object[] { "Дата", "Government bond index", "Corporate bond index" }, Row(sheet, 7, 3));
            Assert.Equal(new object[] { "2024-05-06", "611.87", "497.9" }, Row(sheet, 8, 3));
            // The used range still ends at row 10, because the group's indexes share the same
            // dates and only columns were added.
            Assert.Equal(10, sheet.UsedRange.Rows.Count);
        }

        [Fact]
        public void APeriodWithoutPublishedValuesLeavesTheTitleRowAndFinishesTheSheet()
        {
            ServiceStandIn.Restart("tests/data/unpublished-index-value.json");
            try
            {
                AddIn.SignIn();
                var form = new Forms.IndexArchive();
                form.textBoxSearch.Text = "overnight";
                Assert.Empty(TestSupport.AnswerMessageBoxes(form.FindIndex));
                form.maskedTextBoxFrom.Text = "05/13/2024";
                form.maskedTextBoxTo.Text = "05/13/2024";

                Assert.Empty(TestSupport.AnswerMessageBoxes(form.GetData));
                AddIn.WaitForSheet();
                StandInWorksheet sheet = AddIn.Sheet("GalnerelIndexArchive");
                Assert.Equal(new object[] { "Дата", "Overnight rate" }, Row(sheet, 7, 2));
                // The header row is written but row 8 stays empty, and WaitForSheet has returned,
                // so the sheet was finished without any value rows.
                Assert.Equal(new object[] { null, null }, Row(sheet, 8, 2));
            }
            finally
            {
                ServiceStandIn.Restart();
            }
        }

        [Fact]
        public void ShortSearchUnknownIndexBadPeriodAndNoValuesGiveTheirMessages()
        {
            AddIn.SignIn();
            // Russian is set after sign-in and before the form is built, and every expected
            // message and date below is in that language.
            AddIn.SetLanguage(ELanguage.Russian);
            var form = new Forms.IndexArchive();
            // The padded query holds only two letters, fewer than the three the search needs, so
            // FindIndex refuses it.
            form.textBoxSearch.Text = " ко ";
            Assert.Equal(new[] { ("Архивные значения по индексу", "Введите не менее трех символов") }, TestSupport.AnswerMessageBoxes(form.FindIndex));
            form.textBoxSearch.Text = "нет такого";
            // A query with no hits shows a warning and leaves the index list empty.
            Assert.Equal(new[] { ("Предупреждение", "Не найдены индексы по запросу") }, TestSupport.AnswerMessageBoxes(form.FindIndex));
            Assert.Empty(form.listBoxIndexes.Items);

            form.textBoxSearch.Text = "ставка";
            // This call is made without AnswerMessageBoxes because this search finds an index and
            // shows no message, so an index is selected when GetData runs below.
            form.FindIndex();
            // Russian dates are day first; a period from 6 May to 2 May ends before it starts and
            // is refused as an incorrect date.
            form.maskedTextBoxFrom.Text = "06.05.2024";
            form.maskedTextBoxTo.Text = "02.05.2024";
            Assert.Equal(new[] { ("Предупреждение", "Некорректная дата") }, TestSupport.AnswerMessageBoxes(form.GetData));
            // 31 February does not exist, so this date gets the same incorrect-date message.
            form.maskedTextBoxFrom.Text = "31.02.2024";
            Assert.Equal(new[] { ("Предупреждение", "Некорректная дата") }, TestSupport.AnswerMessageBoxes(form.GetData));
            form.maskedTextBoxFrom.Text = "01.01.2020";
            // A valid 2020 period with no published values gives the no-matches warning instead.
            form.maskedTextBoxTo.Text = "31.12.2020";
            Assert.Equal(new[] { ("Предупреждение", "По вашему запросу ничего не найдено.") }, TestSupport.AnswerMessageBoxes(form.GetData));
            // After the warnings the form has no DialogResult, so it stays open for another try.
            Assert.Equal(DialogResult.None, form.DialogResult);
        }
    }
}
