/*
 * Fills the bond calculator's fields in Russian, runs GetData and reads the calculator sheet back.
 * It covers computing from a price, from a yield to maturity and from a yield to offer, and it
 * covers the warnings. Result finds a value by its localized caption rather than by a fixed cell,
 * so the check holds wherever the row lands in either block. The round trip feeds the yields
 * computed from a price back in and expects the same price, which ties the two directions of the
 * calculation together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Office.StandIn;
using ZenteVex.Localization;
using Xunit;

namespace ZenteVex.Tests
{
    /// <summary>The bond calculator window (ribbon calcButton) through its handler and the sheet it fills.</summary>
    public class CalcWindowTests : IDisposable
    {
        /// <summary>
        /// One window per test, disposed in Dispose; a radio choice set in one step carries into
        /// the next step of the same test.
        /// </summary>
        private readonly Forms.Calc _window;

        public CalcWindowTests()
        {
            AddIn.SignIn();
            AddIn.SetLanguage(ELanguage.Russian);
            _window = new Forms.Calc();
        }

        public void Dispose()
        {
            _window.Dispose();
            AddIn.SetLanguage(ELanguage.English);
        }

        private static string Notification(string key) => LocalizationProvider.Translate("Notifications", key, ELanguage.Russian);

        /// <summary>The calculator sheet's value beside the caption of the key, in either block (captions in A and D).</summary>
        private static double Result(string key)
        {
            StandInWorksheet sheet = AddIn.Sheet("GalnerelCalculator");
            string caption = LocalizationProvider.Translate("Calc", key, ELanguage.Russian);
            // Searches rows 13 to 52 in both blocks, pairing A with B and D with E; Single fails
            // if the caption is missing or appears twice.
            var cell = Enumerable.Range(13, 40).SelectMany(r => new[] { ($"A{r}", $"B{r}"), ($"D{r}", $"E{r}") })
                .Single(c => Equals(((StandInRange)sheet.Range[c.Item1]).Value2, caption));
            return Convert.ToDouble(((StandInRange)sheet.Range[cell.Item2]).Value2);
        }

        /// <summary>
        /// Requires that no message box appears, then waits for the sheet, because GetData returns
        /// before the sheet is written.
        /// </summary>
        private void GetData(string identifier, string date, string value)
        {
            _window.textIdentifier.Text = identifier;
            _window.textDate.Text = date;
            _window.textValue.Text = value;
            Assert.Empty(TestSupport.AnswerMessageBoxes(_window.GetData));
            AddIn.WaitForSheet();
        }

        [Fact]
        public void TheCalculatorFillsItsSheetFromPriceAndFromYieldToMaturityOrToOffer()
        {
            // The price is typed with a comma as 95,8, and the sheet must show 95.8.
            GetData("RU000XT10025", "06.05.2024", "95,8");
            Assert.Equal("Северный Банк, БО-05", ((StandInRange)AddIn.Sheet("GalnerelCalculator").Range["B3"]).Value2);
            Assert.Equal(95.8, Result("clean_price_percent"), 4);
            double ytm = Result("ytm_eff"), yto = Result("yto_eff");
            // Only a plausible range is checked here; the exact values are then fed back in.
            Assert.InRange(ytm, 5, 30);
            Assert.InRange(yto, 5, 30);

            // Switching to yield enables the to-offer choice and relabels the value field.
            _window.radioYield.Checked = true;
            Assert.True(_window.radioToOffert.Enabled);
            Assert.Equal(LocalizationProvider.Translate("Calc", "form_label_mode2value", ELanguage.Russian), _window.labelValue.Text);
            // The yield is written with the invariant culture, and results are compared to two
            // decimals.
            GetData("RU000XT10025", "06.05.2024", ytm.ToString(System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(95.8, Result("clean_price_percent"), 2);
            Assert.Equal(ytm, Result("ytm_eff"), 2);

            _window.radioToOffert.Checked = true;
            GetData("RU000XT10025", "06.05.2024", yto.ToString(System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(95.8, Result("clean_price_percent"), 2);
            Assert.Equal(yto, Result("yto_eff"), 2);
        }

        [Fact]
        public void YieldsThatCannotBeComputedABadDateOrAnUnknownBondGiveTheirMessages()
        {
            var shown = new List<(string, string)>();
            // Each run sets yield mode and its target, so all five calls add to one shown list in
            // order.
            void Run(string identifier, string date, bool toOffer)
            {
                _window.radioYield.Checked = true;
                (toOffer ? _window.radioToOffert : _window.radioToMaturity).Checked = true;
                _window.textIdentifier.Text = identifier;
                _window.textDate.Text = date;
                _window.textValue.Text = "8";
                shown.AddRange(TestSupport.AnswerMessageBoxes(_window.GetData));
            }
            // Expected in order: no yield to offer for this bond on this date, no yield to
            // maturity on a date in 2029, 30 February rejected, and an unknown identifier.
            Run("RU000XT26901", "06.05.2024", toOffer: true);
            Run("RU000XT26901", "01.06.2029", toOffer: false);
            Run("RU000XT26901", "30.02.2024", toOffer: false);
            Run("XX0000NOBOND", "06.05.2024", toOffer: false);
            // from price with the price left empty: the service finds nothing, the window stays open
            _window.radioPrice.Checked = true;
            _window.textIdentifier.Text = "RU000XT10025";
            _window.textDate.Text = "06.05.2024";
            _window.textValue.Text = "";
            shown.AddRange(TestSupport.AnswerMessageBoxes(_window.GetData));
            // DialogResult None means the window did not close after the failure.
            Assert.Equal(System.Windows.Forms.DialogResult.None, _window.DialogResult);
            Assert.Equal(new[] { "error_to_offert_eff", "error_to_maturity_eff", "warning_incorrect_date", "emission_not_found", "no_matches" }
                .Select(key => (Notification("warning_caption"), Notification(key))), shown);
        }
    }
}
