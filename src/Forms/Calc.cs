/*
 * The bond calculator window: finds the issue by the code typed and asks the service's calculator
 * for its figures on the date, from a clean price (% of face value) or from an effective yield
 * (% a year) to maturity or to the nearest put/call offer, then hands them to Sheets.Calc.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using ZenteVex.Helpers;
using ZenteVex.Localization;
using ZenteVex.REST.Data;
using ZenteVex.REST.DataLoaders;
using ZenteVex.REST.Helpers;

namespace ZenteVex.Forms
{
    /// <summary>
    /// Окно "Калькулятор"
    /// </summary>
    public class Calc : Form
    {
        internal readonly Label labelCalc = new Label { AutoSize = true };
        internal readonly RadioButton radioPrice = new RadioButton { AutoSize = true, Checked = true };
        internal readonly RadioButton radioYield = new RadioButton { AutoSize = true };
        /// <summary>
        /// The yield targets start disabled and ApplyMode enables them only in yield mode. Maturity
        /// is pre-checked, so a yield request always has a target.
        /// </summary>
        internal readonly RadioButton radioToMaturity = new RadioButton { AutoSize = true, Checked = true, Enabled = false };
        internal readonly RadioButton radioToOffert = new RadioButton { AutoSize = true, Enabled = false };
        internal readonly Label labelIdentifier = new Label { AutoSize = true };
        internal readonly TextBox textIdentifier = new TextBox { Width = 240 };
        internal readonly Label labelDate = new Label { AutoSize = true };
        /// <summary>
        /// This uses the same invariant culture that GetData parses the typed date with.
        /// </summary>
        internal readonly MaskedTextBox textDate = new MaskedTextBox { Width = 90, Culture = CultureInfo.InvariantCulture };
        internal readonly Label labelValue = new Label { AutoSize = true };
        internal readonly TextBox textValue = new TextBox { Width = 90 };
        internal readonly Button buttonGetData = new Button { AutoSize = true };

        public Calc()
        {
            // each pair of radio buttons in a panel of its own, so that they form two groups
            var modes = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Margin = Padding.Empty };
            modes.Controls.AddRange(new Control[] { radioPrice, radioYield });
            var yieldModes = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Margin = Padding.Empty };
            yieldModes.Controls.AddRange(new Control[] { radioToMaturity, radioToOffert });
            // The table is filled left to right, two cells per row. The empty Label keeps the
            // yield targets under the modes, and the button lands alone in the left cell of the
            // last row.
            var panel = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Padding = new Padding(8) };
            panel.Controls.AddRange(new Control[] { labelCalc, modes, new Label(), yieldModes, labelIdentifier, textIdentifier,
                labelDate, textDate, labelValue, textValue, buttonGetData });
            Controls.Add(panel);

            // Price and yield form one group, so every switch between them changes radioYield's
            // Checked state and fires this one handler.
            radioYield.CheckedChanged += (s, e) => ApplyMode();
            buttonGetData.Click += (s, e) => GetData();

            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = buttonGetData;
            // Texts are applied once here so the form has captions, a date mask and today's date
            // even before it is first shown.
            ApplyTexts();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // Texts are renewed before the base class raises VisibleChanged, so any handler of
            // that event already sees the current language.
            if (Visible) ApplyTexts();
            base.OnVisibleChanged(e);
        }

        private void ApplyTexts()
        {
            Text = T("form_title");
            labelCalc.Text = T("form_label_calc");
            radioPrice.Text = T("form_radiobutton_mode1");
            radioYield.Text = T("form_radiobutton_mode2");
            radioToMaturity.Text = T("form_radiobutton_mode2_mode1");
            radioToOffert.Text = T("form_radiobutton_mode2_mode2");
            labelIdentifier.Text = T("form_label_identifier");
            labelDate.Text = T("form_label_date");
            buttonGetData.Text = T("form_button");
            ApplyMode();
            // a new mask for the language, with today's date in its format
            if (textDate.Mask == Language.CurrentLanguage.ToDateMask()) return;
            // The mask is replaced only when it differs, so a date typed earlier survives
            // reshowing the window in the same language. A language change resets the text to
            // today in the new format.
            textDate.Mask = Language.CurrentLanguage.ToDateMask();
            textDate.Text = DateTime.Today.ToString(Language.CurrentLanguage.ToDateFormat(), CultureInfo.InvariantCulture);
        }

        /// <summary>The value's label follows the mode; the yield's target is chosen only from yield.</summary>
        private void ApplyMode()
        {
            labelValue.Text = T(radioYield.Checked ? "form_label_mode2value" : "form_label_mode1value");
            // In price mode the target radios keep their last choice but are disabled, and GetData
            // does not read them.
            radioToMaturity.Enabled = radioToOffert.Enabled = radioYield.Checked;
        }

        private static string T(string key) => LocalizationProvider.Translate(nameof(Calc), key);

        private static void Notify(string key) => PopupProvider.Show(MessagePopup.Notification(key, "warning_caption"));

        /// <summary>Получить данные: лист "GalnerelCalculator" по выбранному режиму расчета</summary>
        internal void GetData()
        {
            // The text must match the current language's date format exactly; a mask left partly
            // blank fails to parse and stops before any request.
            if (!DateTime.TryParseExact(textDate.Text, Language.CurrentLanguage.ToDateFormat(), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
            {
                Notify("warning_incorrect_date");
                return;
            }

            // The trimmed code is looked up first, and the issue is loaded in full only if found.
            // A failure at either step gives the same not-found message.
            EmissionFindData found = RestEmissionsLoader.LoadEmissionFindData(textIdentifier.Text.Trim(), out Response response);
            EmissionData emission = found == null ? null : RestEmissionsLoader.LoadEmissionData(found.Id, out response);
            if (emission == null) { Notify("emission_not_found"); return; }

            // The value is passed as typed, only trimmed and never parsed, so its number format is
            // left to the service. The date goes as yyyy-MM-dd in invariant culture.
            string id = found.Id.ToString(), value = textValue.Text.Trim(), dateMysql = date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            List<BondByCalc> result;
            // Price mode ignores the yield target. Otherwise the maturity radio chooses between
            // the two yield requests, and each null result gets its own message.
            if (radioPrice.Checked)
            {
                result = RestBondCalcLoader.LoadBondByRelCleanPriceData(id, value, dateMysql, out response);
                if (result == null) { Notify("no_matches"); return; }
            }
            else if (radioToMaturity.Checked)
            {
                result = RestBondCalcLoader.LoadBondByYeldToMaturityEffData(id, value, dateMysql, out response);
                if (result == null) { Notify("error_to_maturity_eff"); return; }
            }
            else
            {
                result = RestBondCalcLoader.LoadBondByYeldToOffertEffData(id, value, dateMysql, out response);
                if (result == null) { Notify("error_to_offert_eff"); return; }
            }

            // Setting OK marks the modal window to close after this click returns, so the sheet is
            // written first. Each earlier return leaves the window open for a correction.
            DialogResult = DialogResult.OK;
            new Sheets.Calc().Process(emission, result);
        }
    }
}
