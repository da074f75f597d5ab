/*
 * Drives the ribbon that ThisAddIn hands to Excel by calling the callbacks named in its XML
 * through AddIn.Call, AddIn.Click and AddIn.Callback. It then checks labels, enabled and visible
 * states, the sheets built, the links sent to the system's opener, the dialogs shown and the
 * workbooks added. Sign-in state and language live in AddIn and are shared across tests, so each
 * test first sets the sign-in it needs, and the constructor and Dispose put the language back to
 * English. Counts of opened links, invalidated controls, dialogs and workbooks are read before an
 * action and compared after it, so entries left by earlier tests do not count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Interop.Excel;
using Office.StandIn;
using ZenteVex.Libs.Com;
using ZenteVex.Localization;
using Xunit;

namespace ZenteVex.Tests
{
    /// <summary>The ribbon's jobs through the callbacks its XML names, on the ribbon ThisAddIn hands to Excel.</summary>
    public class RibbonTests : IDisposable
    {
        public RibbonTests()
        {
            AddIn.SetLanguage(ELanguage.English);
        }

        /// <summary>
        /// Runs after each test even when an assertion failed midway, so a test that switched to
        /// Russian still leaves the next one in English.
        /// </summary>
        public void Dispose()
        {
            AddIn.SetLanguage(ELanguage.English);
        }

        /// <summary>
        /// Reads a control's label through its getLabel callback; Enabled and Visible below cast
        /// the result of getEnabled and getVisible the same way.
        /// </summary>
        private static string Label(string id) => (string)AddIn.Call(id, "getLabel");

        private static bool Enabled(string id) => (bool)AddIn.Call(id, "getEnabled");

        private static bool Visible(string id) => (bool)AddIn.Call(id, "getVisible");

        /// <summary>
        /// Takes Value2 from row 7 down, as many rows as the used range counts, and drops the empty
        /// cells, so the list can be shorter than the rows read and its indexes match rows only
        /// while no cell is empty.
        /// </summary>
        private static List<object> Column(StandInWorksheet sheet, string column) =>
            Enumerable.Range(7, sheet.UsedRange.Rows.Count).Select(r => (object)((StandInRange)sheet.Range[$"{column}{r}"]).Value2)
                .Where(v => v != null).ToList();

        /// <summary>
        /// The same cells as ints; a cell that is not a number makes Convert.ToInt32 throw and
        /// fails the test.
        /// </summary>
        private static List<int> Ids(StandInWorksheet sheet, string column) => Column(sheet, column).Select(Convert.ToInt32).ToList();

        [Fact]
        public void RibbonShowsItsControlsByLanguageAndSignIn()
        {
            // Every element of the ribbon XML that carries an id, in document order; the list is
            // reused at the end to check each control that has a getEnabled callback once signed
            // in.
            var ids = AddIn.RibbonXml.Descendants().Select(e => (string)e.Attribute("id")).Where(id => id != null).ToList();
            Assert.Equal(45, ids.Count);
            // Every button element must answer getImage with something other than null.
            Assert.All(AddIn.RibbonXml.Descendants().Where(e => e.Name.LocalName == "button"), b => Assert.NotNull(AddIn.Call((string)b.Attribute("id"), "getImage")));

            // Signed out in English: the access, settings, about and support controls stay enabled
            // while the data controls are disabled, and the RAS button and issuer group are
            // hidden.
            AddIn.SignedOut();
            Assert.Equal("Authorization", Label("authButton"));
            Assert.Equal("Access", Label("authGroup"));
            Assert.Equal("Issue information", Label("issueButton"));
            Assert.Equal("Issue parameters, quotes and payment schedule", AddIn.Call("issueButton", "getSupertip"));
            // The bonds menu label keeps its surrounding spaces exactly as the callback returns
            // them.
            Assert.Equal("  Bonds  ", Label("dynamicMenuBonds"));
            Assert.True(Enabled("authButton") && Enabled("settingsButton") && Enabled("aboutButton") && Enabled("buttonSupportSite") && Enabled("buttonSupportMail"));
            Assert.False(Enabled("issueButton") || Enabled("buttonTradingFloors") || Enabled("dynamicMenuBonds") || Enabled("dynamicTemplatesOther"));
            Assert.False(Visible("buttonRAS") || Visible("issuerGroup"));

            // Switching to Russian relabels the controls and shows the RAS button and issuer group
            // even while signed out.
            AddIn.SetLanguage(ELanguage.Russian);
            Assert.Equal("Авторизация", Label("authButton"));
            Assert.Equal("Доступ", Label("authGroup"));
            Assert.Equal("Информация по эмиссии", Label("issueButton"));
            Assert.True(Visible("buttonRAS") && Visible("issuerGroup"));

            // After sign-in the auth button offers exit, and its label follows whichever language
            // is current.
            AddIn.SignIn();
            Assert.Equal("Выход", Label("authButton"));
            AddIn.SetLanguage(ELanguage.English);
            Assert.Equal("Exit", Label("authButton"));
            // For each id whose element declares getEnabled, the callback returns true once signed
            // in; Single also fails the test if two elements share an id.
            Assert.True(ids.Where(id => AddIn.RibbonXml.Descendants().Single(e => (string)e.Attribute("id") == id).Attribute("getEnabled") != null).All(Enabled));
        }

        [Fact]
        public void SigningOutFromTheRibbonAsksThenSignsOutAndRefreshesTheRibbon()
        {
            AddIn.SignIn();
            // Snapshot of the invalidation list, so only controls invalidated by this sign-out are
            // searched below.
            int invalidated = AddIn.RibbonUI.InvalidatedControls.Count;
            // Cancelling the confirmation box leaves the session signed in.
            TestSupport.AnswerMessageBoxes(() => AddIn.Click("authButton"), DialogResult.Cancel);
            Assert.True(ThisAddIn.IsAuthorized);

            // OK on the single confirmation box signs out, resets the contact id to 0, invalidates
            // the auth button and brings back its signed-out label.
            Assert.Single(TestSupport.AnswerMessageBoxes(() => AddIn.Click("authButton"), DialogResult.OK));
            Assert.False(ThisAddIn.IsAuthorized);
            Assert.Equal(0, ThisAddIn.UserContactId);
            Assert.Contains("authButton", AddIn.RibbonUI.InvalidatedControls.Skip(invalidated));
            Assert.Equal("Authorization", Label("authButton"));
        }

        [Fact]
        public void TradingFloorsAreListedInTheOrderOfTheLanguage()
        {
            AddIn.SignIn();
            AddIn.Click("buttonTradingFloors");
            // Blocks until the sheet built by the click can be read.
            AddIn.WaitForSheet();
            StandInWorksheet sheet = AddIn.Sheet("GalnerelTradingGrounds");
            List<int> english = Ids(sheet, "F");
            // Column C is read for the same rows as the ids, row by row from 7, so a country lines
            // up with its id only while column F has no empty cell in between.
            List<string> countries = Enumerable.Range(7, english.Count).Select(r => $"{((StandInRange)sheet.Range[$"C{r}"]).Value2}").ToList();
            Assert.NotEmpty(english);
            Assert.DoesNotContain(0, english);
            Assert.DoesNotContain(593, english);
            // Floors 4, 327 and 328 show an empty country in English.
            Assert.All(english.Select((id, i) => (id, i)).Where(x => x.id == 4 || x.id == 327 || x.id == 328), x => Assert.Equal("", countries[x.i]));
            // English order puts the floors of other countries first and the Russian ones after,
            // each part ascending by id; with no Russia row the split falls at the end and the
            // whole list must ascend. Example: countries "", "UK", "Russia", "Russia" give
            // firstRussian 2, so ids before and from index 2 are checked apart.
            int firstRussian = countries.IndexOf("Russia") < 0 ? english.Count : countries.IndexOf("Russia");
            Assert.All(countries.Skip(firstRussian), c => Assert.Equal("Russia", c));
            Assert.Equal(english.Take(firstRussian).OrderBy(id => id), english.Take(firstRussian));
            Assert.Equal(english.Skip(firstRussian).OrderBy(id => id), english.Skip(firstRussian));

            // In Russian the same ids come back in one plain ascending order, and floor 4 now
            // shows the country name in Russian.
            AddIn.SetLanguage(ELanguage.Russian);
            AddIn.Click("buttonTradingFloors");
            AddIn.WaitForSheet();
            List<int> russian = Ids(AddIn.Sheet("GalnerelTradingGrounds"), "F");
            Assert.Equal(english.OrderBy(id => id), russian);
            Assert.Equal("Россия", ((StandInRange)sheet.Range[$"C{7 + russian.IndexOf(4)}"]).Value2);
        }

        [Fact]
        public void RatingAgenciesAreListedByIdWithExpertRaLastInEnglishAndTheFourFirstInRussian()
        {
            AddIn.SignIn();
            AddIn.Click("buttonRatingAgencies");
            AddIn.WaitForSheet();
            StandInWorksheet sheet = AddIn.Sheet("GalnerelRatingAgencies&Scales");
            // English puts id 1202, Expert RA, last; Russian moves 1202 first and 20311 last.
            // Column D holds six scale ids against five agency ids in B, so agencies and scales
            // are not one per row.
            Assert.Equal(new[] { 20311, 56707, 59095, 132465, 1202 }, Ids(sheet, "B"));
            Assert.Equal("Expert RA", Column(sheet, "A").Last());
            Assert.Equal(new[] { 7, 2, 3, 4, 5, 1 }, Ids(sheet, "D"));

            AddIn.SetLanguage(ELanguage.Russian);
            AddIn.Click("buttonRatingAgencies");
            AddIn.WaitForSheet();
            Assert.Equal(new[] { 1202, 56707, 59095, 132465, 20311 }, Ids(AddIn.Sheet("GalnerelRatingAgencies&Scales"), "B"));
        }

        [Fact]
        public void AnAgencyLeftWithoutScalesTakesOneRowAndTheNextAgencysScalesStayBesideIt()
        {
            // Restarts the service with an extra data file for this test only; the finally block
            // restarts it with the default data, which also leaves the add-in signed out.
            ServiceStandIn.Restart("tests/data/agency-with-scale-0.json");
            try
            {
                AddIn.SignIn();
                AddIn.Click("buttonRatingAgencies");
                AddIn.WaitForSheet();
                StandInWorksheet sheet = AddIn.Sheet("GalnerelRatingAgencies&Scales");
                // Each row read as agency id:scale id; agency 30000 with no scales takes one row
                // with D empty, and the row with B empty holds agency 59095's second scale, 4,
                // directly under its first.
                Assert.Equal(new[] { "20311:7", "30000:", "56707:2", "59095:3", ":4", "132465:5", "1202:1" },
                    Enumerable.Range(7, 7).Select(r => $"{((StandInRange)sheet.Range[$"B{r}"]).Value2}:{((StandInRange)sheet.Range[$"D{r}"]).Value2}"));
            }
            finally
            {
                ServiceStandIn.Restart();
            }
        }

        [Fact]
        public void MutualFundsAreASheetInRussianAndThePdfOtherwise()
        {
            AddIn.SignIn();
            // Snapshot of the opener's list, so only links opened here are compared.
            int opened = AddIn.Opened().Count;
            // In English the button opens one PDF link and builds no sheet.
            AddIn.Click("buttonMutualFunds");
            Assert.Equal(new[] { "https://data.example/files/addin/mutual_funds_list_eng.pdf" }, AddIn.Opened().Skip(opened));

            // In Russian the same button fills a sheet from the service, with fund ids in column A
            // and names in B, and opens nothing, so the opener count rises only by the English
            // click.
            AddIn.SetLanguage(ELanguage.Russian);
            AddIn.Click("buttonMutualFunds");
            AddIn.WaitForSheet();
            StandInWorksheet sheet = AddIn.Sheet("GalnerelFundList");
            Assert.Equal(new[] { 901, 902, 903 }, Ids(sheet, "A"));
            Assert.Equal("ОПИФ Облигации Плюс", ((StandInRange)sheet.Range["B7"]).Value2);
            Assert.Equal(opened + 1, AddIn.Opened().Count);
        }

        [Fact]
        public void ReferencePdfsOfTheLanguageGoToTheSystemsOpener()
        {
            AddIn.SignIn();
            int opened = AddIn.Opened().Count;
            AddIn.Click("buttonIndices");
            AddIn.Click("buttonIFRS");
            AddIn.Click("buttonHelp");
            AddIn.SetLanguage(ELanguage.Russian);
            AddIn.Click("buttonRAS");
            // One PDF per click, in click order, with the language suffix of the language current
            // at that click; RAS is clicked after the switch to Russian.
            Assert.Equal(new[]
            {
                "https://data.example/files/addin/galnerel_indices_list_eng.pdf",
                "https://data.example/files/addin/galnerel_ifrs_codes_eng.pdf",
                "https://data.example/files/addin/zentevex_users_guide_eng.pdf",
                "https://data.example/files/addin/galnerel_ras_codes_rus.pdf",
            }, AddIn.Opened().Skip(opened));
        }

        [Fact]
        public void RecalculateRebuildsAllFormulas()
        {
            AddIn.SignIn();
            int before = AddIn.Excel.CalculateFullRebuildCount;
            AddIn.Click("buttonFuncRecalculate");
            // The button must trigger exactly one full rebuild of Excel's calculation.
            Assert.Equal(before + 1, AddIn.Excel.CalculateFullRebuildCount);
        }

        [Fact]
        public void SupportMailAndSiteGoToTheSystemsOpener()
        {
            // Support links work while signed out: the mail link is the same in each language,
            // while the site link follows the current language.
            AddIn.SignedOut();
            int opened = AddIn.Opened().Count;
            AddIn.Click("buttonSupportMail");
            AddIn.Click("buttonSupportSite");
            AddIn.SetLanguage(ELanguage.Russian);
            AddIn.Click("buttonSupportSite");
            Assert.Equal(new[] { "mailto:addin@support.example", "https://site-en.example/profile/support/", "https://site-ru.example/profile/support/" },
                AddIn.Opened().Skip(opened));
        }

        [Fact]
        public void AFunctionFromTheMenuGoesIntoTheActiveCellWithTheWizard()
        {
            AddIn.SignIn();
            // Inserting a function needs an active cell, so a new workbook supplies one when none
            // is open.
            if (AddIn.Excel.ActiveCell == null) AddIn.Excel.Workbooks.Add();
            // getContent returns the menu as an XML string whose buttons name their own onAction
            // callback.
            XElement menu = XElement.Parse((string)AddIn.Call("dynamicMenuBonds", "getContent"));
            XElement function = menu.Descendants().First(e => e.Name.LocalName == "button");
            XElement suffixed = menu.Descendants().Single(e => (string)e.Attribute("id") == "GalnerelCouponPeriod019283");
            int dialogs = AddIn.Excel.ShownDialogs.Count;

            AddIn.Callback((string)function.Attribute("onAction"), (string)function.Attribute("id"));
            Assert.Equal($"={function.Attribute("id").Value}()", AddIn.Excel.ActiveCell.Formula);
            // An id ending in digits gives the formula without them: GalnerelCouponPeriod019283
            // becomes =GalnerelCouponPeriod().
            AddIn.Callback((string)suffixed.Attribute("onAction"), "GalnerelCouponPeriod019283");
            Assert.Equal("=GalnerelCouponPeriod()", AddIn.Excel.ActiveCell.Formula);
            // Each insertion opens Excel's function wizard once, so two insertions add two
            // dialogs, both the wizard.
            Assert.Equal(dialogs + 2, AddIn.Excel.ShownDialogs.Count);
            Assert.All(AddIn.Excel.ShownDialogs.Skip(dialogs), d => Assert.Equal(XlBuiltInDialog.xlDialogFunctionWizard, d));
        }

        [Fact]
        public void ATemplateIsDownloadedFromTheDataHostIntoANewWorkbook()
        {
            AddIn.SignIn();
            // The template menu's buttons name their own getLabel and onAction callbacks, which
            // are called here with the control id.
            XElement menu = XElement.Parse((string)AddIn.Call("dynamicTemplatesOther", "getContent"));
            XElement covid = menu.Descendants().Single(e => (string)e.Attribute("id") == "templatesCovid");
            Assert.Equal("COVID", AddIn.Callback((string)covid.Attribute("getLabel"), "templatesCovid"));
            int books = AddIn.Excel.Workbooks.Count;

            // A successful download shows no message box and adds one workbook built from a file
            // in the temp folder named with the Covid_ prefix, whose first two characters PK are
            // the zip signature of an xlsx file.
            Assert.Empty(TestSupport.AnswerMessageBoxes(() => AddIn.Callback((string)covid.Attribute("onAction"), "templatesCovid")));
            Assert.Equal(books + 1, AddIn.Excel.Workbooks.Count);
            string template = AddIn.Excel.ActiveWorkbookObject.TemplatePath;
            Assert.StartsWith(Path.Combine(Path.GetTempPath(), "Covid_"), template);
            Assert.Equal("PK", new string(File.ReadAllText(template).Take(2).ToArray()));
        }

        [Fact]
        public void AnUnknownTemplateGivesTheErrorMessageInTheLanguageAndNoWorkbook()
        {
            AddIn.SignIn();
            int books = AddIn.Excel.Workbooks.Count;
            // The handler is called directly with an id the service does not know; in each
            // language it shows the error in that language and adds no workbook.
            Assert.Equal(new[] { ("Error", "Failed to load the template") },
                TestSupport.AnswerMessageBoxes(() => AddIn.Ribbon.OnButtonTemplateClick(new StandInRibbonControl("templatesUnknown"))));
            AddIn.SetLanguage(ELanguage.Russian);
            Assert.Equal(new[] { ("Ошибка", "Не удалось загрузить шаблон") },
                TestSupport.AnswerMessageBoxes(() => AddIn.Ribbon.OnButtonTemplateClick(new StandInRibbonControl("templatesUnknown"))));
            Assert.Equal(books, AddIn.Excel.Workbooks.Count);
        }

        [Fact]
        public void TheComObjectGivesSignInLanguageAndRestClientsThatAnswer()
        {
            // The object the add-in exposes to other COM clients reports sign-in state and the
            // language as eng or rus.
            var utils = (IUtils)AddIn.Host.ComAddInAutomationService;
            AddIn.SignedOut();
            Assert.False(utils.IsAuthorized());
            AddIn.SignIn();
            Assert.True(utils.IsAuthorized());
            Assert.Equal("eng", utils.GetLanguageISO());
            AddIn.SetLanguage(ELanguage.Russian);
            Assert.Equal("rus", utils.GetLanguageISO());

            // Its REST client gets an answer from the service with error number 0 and the first
            // fund's name, and the logger it hands out is Logger.Instance itself.
            var funds = ((REST.MutualFunds)utils.GetRestMutualFundsInstance()).InvestmentFundsList();
            Assert.Equal(0, funds.Error.Number);
            Assert.Equal("ОПИФ Облигации Плюс", funds.Response.Items[0]["fund_name"]);
            Assert.Same(Logger.Instance, utils.GetLoggerInstance());
        }
    }
}
