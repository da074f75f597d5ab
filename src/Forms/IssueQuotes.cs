/*
 * The issue-quotes window: finds the issue by the code typed, loads its trading-system quotes over
 * the period, on all trading floors or on the one chosen, and hands them to Sheets.IssueQuotes.
 * The floor list (floors with quotes, by name) is loaded when the floor box is first ticked.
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
    /// Окно "Котировки по выпуску"
    /// </summary>
    public class IssueQuotes : Form
    {
        internal readonly Label labelIdentifier = new Label { AutoSize = true };
        internal readonly TextBox textIdentifier = new TextBox { Width = 240 };
        internal readonly Label labelPeriod = new Label { AutoSize = true };
        internal readonly MaskedTextBox textDateStart = new MaskedTextBox { Width = 90, Culture = CultureInfo.InvariantCulture };
        internal readonly MaskedTextBox textDateEnd = new MaskedTextBox { Width = 90, Culture = CultureInfo.InvariantCulture };
        internal readonly CheckBox checkTradingGround = new CheckBox { AutoSize = true };
        internal readonly Label labelTradingGround = new Label { AutoSize = true };
        /// <summary>
        /// Disabled until the floor box is ticked. It holds TradingGroundShort items shown by Name.
        /// </summary>
        internal readonly ComboBox comboTradingGround = new ComboBox { Width = 240, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name", Enabled = false };
        internal readonly Button buttonGetData = new Button { AutoSize = true };

        public IssueQuotes()
        {
            var period = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Margin = Padding.Empty };
            period.Controls.AddRange(new Control[] { textDateStart, textDateEnd });
            var panel = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, Padding = new Padding(8) };
            // Controls fill the two columns row by row. The empty Label fills the second cell
            // beside the check box, so the floor label and its list share the next row and the
            // button falls into the first column of the last row.
            panel.Controls.AddRange(new Control[] { labelIdentifier, textIdentifier, labelPeriod, period, checkTradingGround, new Label(),
                labelTradingGround, comboTradingGround, buttonGetData });
            Controls.Add(panel);

            // Ticking and unticking both run TradingGroundChecked.
            checkTradingGround.CheckedChanged += (s, e) => TradingGroundChecked();
            buttonGetData.Click += (s, e) => GetData();

            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            // Enter runs GetData.
            AcceptButton = buttonGetData;
            // Called here as well, so both dates hold today in the current language's layout
            // before the first showing.
            ApplyTexts();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // Texts are applied before the base raises VisibleChanged.
            if (Visible) ApplyTexts();
            base.OnVisibleChanged(e);
        }

        private void ApplyTexts()
        {
            Text = T("form_title");
            labelIdentifier.Text = T("form_label_identifier");
            labelPeriod.Text = T("form_label_period");
            checkTradingGround.Text = T("form_checkbox_trading_ground");
            labelTradingGround.Text = T("form_label_trading_ground");
            buttonGetData.Text = T("form_button_get_data");
            // a new mask for the language, with today's date in its format
            if (textDateStart.Mask == Language.CurrentLanguage.ToDateMask()) return;
            // The early return keeps the dates typed when the window is shown again in the same
            // language. Only a change of mask resets both dates.
            foreach (var date in new[] { textDateStart, textDateEnd })
            {
                date.Mask = Language.CurrentLanguage.ToDateMask();
                // Today is written in the language's format with the invariant culture, the same
                // format and culture TryParseDate reads back.
                date.Text = DateTime.Today.ToString(Language.CurrentLanguage.ToDateFormat(), CultureInfo.InvariantCulture);
            }
        }

        private static string T(string key) => LocalizationProvider.Translate(nameof(IssueQuotes), key);

        /// <summary>
        /// Uses the shared notification texts, not this window's translation. The caption defaults
        /// to the warning caption.
        /// </summary>
        private static void Notify(string key, string captionKey = "warning_caption") => PopupProvider.Show(MessagePopup.Notification(key, captionKey));

        private static bool TryParseDate(string text, out DateTime date) =>
            DateTime.TryParseExact(text, Language.CurrentLanguage.ToDateFormat(), CultureInfo.InvariantCulture, DateTimeStyles.None, out date);

        /// <summary>Выбрать биржу: список бирж загружается при первой отметке</summary>
        internal void TradingGroundChecked()
        {
            // The list's enabled state follows the box both ways.
            comboTradingGround.Enabled = checkTradingGround.Checked;
            // The floors are loaded only on a tick while the list is empty. Later ticks reuse the
            // list, and unticking only disables it.
            if (!checkTradingGround.Checked || comboTradingGround.Items.Count > 0) return;

            List<TradingGroundShort> grounds = RestTradingGroundsLoader.LoadSortByNameWithQuotesData(out Response _);
            if (grounds == null)
            {
                Notify("error_load_trading_ground", "error_caption");
                // Unticking runs this method again, which disables the list and returns. The list
                // stays empty, so the next tick tries the load again.
                checkTradingGround.Checked = false;
                return;
            }
            comboTradingGround.Items.AddRange(grounds.ToArray());
            // The first floor is preselected.
            comboTradingGround.SelectedIndex = 0;
        }

        /// <summary>Получить данные: лист "GalnerelIssueQuotes" за период, по всем биржам или по выбранной</summary>
        internal void GetData()
        {
            // The period is checked before any service call.
            if (!TryParseDate(textDateStart.Text, out DateTime start) || !TryParseDate(textDateEnd.Text, out DateTime end) || start > end)
            {
                Notify("warning_incorrect_date");
                return;
            }

            EmissionFindData found = RestEmissionsLoader.LoadEmissionFindData(textIdentifier.Text.Trim(), out Response response);
            // The issue data is loaded only for its Document, which titles the sheet. A failed
            // lookup or a failed load gives the same message.
            EmissionData emission = found == null ? null : RestEmissionsLoader.LoadEmissionData(found.Id, out response);
            if (emission == null) { Notify("emission_not_found"); return; }

            // With the box unticked, or nothing selected, ground is null and floor id 0 is sent.
            var ground = checkTradingGround.Checked ? comboTradingGround.SelectedItem as TradingGroundShort : null;
            List<EmissionTsQuotesByPeriod> quotes = RestEmissionsLoader.LoadEmissionTSQuotesByPeriodData(found.Id,
                start.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), end.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), ground?.Id ?? 0, out response);
            if (quotes == null) { Notify("no_matches"); return; }
            // The cap uses the larger of the rows returned and the service's total. For example,
            // 2400 rows with a total of 3000 gives 3000, which is refused; exactly 2500 is
            // accepted.
            if (Math.Max(quotes.Count, response.Response.Total) > 2500) { Notify("too_many_records"); return; }

            DialogResult = DialogResult.OK;
            // The sheet gets the typed date texts, not the ISO ones, and a null floor name when no
            // floor was chosen.
            new Sheets.IssueQuotes().Process(quotes, emission.Document, textDateStart.Text, textDateEnd.Text, ground?.Name);
        }
    }
}
