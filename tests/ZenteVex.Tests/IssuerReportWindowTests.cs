/*
 * Drives the issuer report window in Russian. An issuer is searched by name or by a bond or share
 * code, report-type checkboxes and a day-first period are set, and GetData writes
 * GalnerelIssuerReport. The sheet holds a three-line header in A3 to A5, then one section per
 * chosen report side by side, each a column of indicator names with value columns to its right.
 * Values are located by indicator name rather than by fixed rows. The constructor sets the
 * language before signing in, and Dispose returns it to English.
 */
using System;
using System.Globalization;
using System.Linq;
using Office.StandIn;
using Xunit;
using ZenteVex.Localization;
using ZenteVex.REST.Data;

namespace ZenteVex.Tests
{
    /// <summary>Job 17: the issuer report window (Russian only): issuer search, report types and period into the report sheet.</summary>
    public class IssuerReportWindowTests : IDisposable
    {
        public IssuerReportWindowTests()
        {
            AddIn.SetLanguage(ELanguage.Russian);
            AddIn.SignIn();
        }

        public void Dispose()
        {
            AddIn.SetLanguage(ELanguage.English);
        }

        /// <summary>The value in <paramref name="valueColumn"/> on the row whose <paramref name="nameColumn"/> holds the indicator's name.</summary>
        private static double? Value(StandInWorksheet sheet, int nameColumn, string name, int valueColumn)
        {
            // Finds the first used row whose name column equals the name; First throws if none
            // does, which fails the test. An empty cell yields null, and any other value is
            // converted with the invariant culture.
            int row = Enumerable.Range(1, sheet.UsedRange.Rows.Count).First(r => (string)sheet.Cells[r, nameColumn].Value2 == name);
            object value = sheet.Cells[row, valueColumn].Value2;
            return value == null ? (double?)null : Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Types the query and requires the search to show no message.
        /// </summary>
        private static void Find(Forms.IssuerReport window, string query)
        {
            window.tbQuery.Text = query;
            Assert.Empty(TestSupport.AnswerMessageBoxes(window.Find));
        }

        [Fact]
        public void ReportsOfTwoIssuersFoundByNameAndByBondCode()
        {
            var window = new Forms.IssuerReport();
            window.tbFrom.Text = "01.01.2022";
            window.tbTo.Text = "31.12.2024";
            Find(window, "Восток");
            Assert.Equal(new[] { "Восток Нефть" }, window.lbIssuers.Items.Cast<EmitentSuggest>().Select(i => i.Name));
            // The chained assignment ticks both the balance and the financial results reports.
            window.chRsbuBalance.Checked = window.chRsbuFinance.Checked = true;
            Assert.True(window.btnGetData.Enabled);

            Assert.Empty(TestSupport.AnswerMessageBoxes(window.GetData));
            AddIn.WaitForSheet();

            var sheet = AddIn.Sheet("GalnerelIssuerReport");
            // The header joins both report titles with a semicolon and gives the period in ISO
            // form, although it was typed day first.
            Assert.Equal(new object[] { "Организация: Восток Нефть",
                "Отчетность: Бухгалтерский баланс РСБУ (тыс.руб.); Отчёт о финансовых результатах РСБУ (тыс. руб.)", "Период: 2022-01-01 - 2024-12-31" },
                new[] { 3, 4, 5 }.Select(r => sheet.Cells[r, 1].Value2));
            // The balance section starts in column 1 and the financial results section in column
            // 7, both on row 7.
            Assert.Equal(new object[] { "Бухгалтерский баланс РСБУ (тыс.руб.)", "Отчёт о финансовых результатах РСБУ (тыс. руб.)" },
                new[] { sheet.Cells[7, 1].Value2, sheet.Cells[7, 7].Value2 });
            // Balance values are read from columns 4 and 5 against names in column 1, and revenue
            // from column 11 against names in column 7.
            Assert.Equal(842100000.0, Value(sheet, 1, "Итого внеоборотных активов", 4));
            Assert.Equal(1142500000.0, Value(sheet, 1, "БАЛАНС", 5));
            Assert.Equal(1311500000.0, Value(sheet, 7, "Выручка", 11));
            // each section reads in the statement's own order
            int Row(int column, string name) => Enumerable.Range(1, sheet.UsedRange.Rows.Count).First(r => (string)sheet.Cells[r, column].Value2 == name);
            // Sorting the found rows must leave them unchanged, so the balance lines appear in the
            // order listed.
            var rows = new[] { Row(1, "АКТИВ"), Row(1, "Итого оборотных активов"), Row(1, "ПАССИВ"), Row(1, "Краткосрочные обязательства") };
            Assert.Equal(rows.OrderBy(r => r), rows);
            Assert.True(Row(7, "Выручка") < Row(7, "Чистая прибыль"));

            // Switching to code search lets a bond's code find its issuer.
            window.rbByCode.Checked = true;
            Find(window, "RU000XT10025");
            Assert.Equal(new[] { "Северный Банк" }, window.lbIssuers.Items.Cast<EmitentSuggest>().Select(i => i.Name));
            // Replaces the financial results report with the Msfo one and keeps the balance.
            window.chRsbuFinance.Checked = false;
            window.chMsfoFinance.Checked = true;

            Assert.Empty(TestSupport.AnswerMessageBoxes(window.GetData));
            AddIn.WaitForSheet();

            // GetData rewrites the same worksheet, so the sheet object from the first run is read
            // again without fetching it anew.
            Assert.Equal("Организация: Северный Банк", sheet.Cells[3, 1].Value2);
            Assert.Equal(2204000000.0, Value(sheet, 1, "Итого оборотных активов", 4));
            // That indicator row has values in columns 4 and 5; column 7 is empty, so Value gives
            // null.
            Assert.Equal(new double?[] { 2140000.0, 2415000.0 }, new[] { Value(sheet, 1, "Активы", 4), Value(sheet, 1, "Активы", 5) });
            Assert.Null(Value(sheet, 1, "Активы", 7));
        }

        [Fact]
        public void AnIndicatorCodeGivenTwiceStillFinishesTheSheet()
        {
            // Loads data where one indicator code appears twice, and checks only that the sheet is
            // still finished and headed. The finally block restores the default data.
            ServiceStandIn.Restart("tests/data/indicator-code-twice.json");
            try
            {
                AddIn.SignIn();
                var window = new Forms.IssuerReport();
                window.tbFrom.Text = "01.01.2022";
                window.tbTo.Text = "31.12.2024";
                Find(window, "Восток");
                window.chRsbuBalance.Checked = true;

                Assert.Empty(TestSupport.AnswerMessageBoxes(window.GetData));
                AddIn.WaitForSheet();
                Assert.Equal("Организация: Восток Нефть", AddIn.Sheet("GalnerelIssuerReport").Cells[3, 1].Value2);
            }
            finally
            {
                ServiceStandIn.Restart();
            }
        }

        [Fact]
        public void SearchNeedsThreeCharactersAndTellsWhenNothingIsFound()
        {
            var window = new Forms.IssuerReport();
            // With its trailing space, the query has only two letters, so Find refuses it with an
            // empty caption.
            window.tbQuery.Text = "Во ";
            Assert.Equal(new[] { ("", "Введите не менее трех символов") }, TestSupport.AnswerMessageBoxes(window.Find));

            window.tbQuery.Text = "Южный";
            // A name with no issuer leaves the list empty and the get-data button disabled.
            Assert.Equal(new[] { ("", "Не найдены эмитенты по запросу") }, TestSupport.AnswerMessageBoxes(window.Find));
            Assert.Empty(window.lbIssuers.Items);
            Assert.False(window.btnGetData.Enabled);

            // A share's code finds its issuer too.
            window.rbByCode.Checked = true;
            window.rbStock.Checked = true;
            Find(window, "RU000XT30011");
            Assert.Equal(new[] { "Восток Нефть" }, window.lbIssuers.Items.Cast<EmitentSuggest>().Select(i => i.Name));
        }

        [Fact]
        public void BadPeriodAndReportsWithNoDataGiveTheirMessages()
        {
            var window = new Forms.IssuerReport();
            Find(window, "Северный");
            window.chCashFlow.Checked = true;
            window.tbFrom.Text = "01.01.2022";
            // Month 13 is not a valid date, so GetData stops at the date check.
            window.tbTo.Text = "31.13.2024";
            Assert.Equal(new[] { ("Предупреждение", "Некорректная дата") }, TestSupport.AnswerMessageBoxes(window.GetData));

            window.tbTo.Text = "31.12.2024";
            // With a valid period, the cash-flow report has no data for this issuer and gives the
            // no-matches warning.
            Assert.Equal(new[] { ("Предупреждение", "По вашему запросу ничего не найдено.") }, TestSupport.AnswerMessageBoxes(window.GetData));
        }
    }
}
