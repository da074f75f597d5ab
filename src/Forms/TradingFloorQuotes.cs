/*
 * The quotes-by-trading-floor window: a trading floor from the service's list of floors with
 * quotes and a date, whose quotes go to Sheets.TradingFloorQuotes. The list is loaded the first
 * time the window is shown; texts come from the TradingFloorQuotes translation and are set again
 * each time.
 */
using System;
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
    /// Окно котировок по бирже на дату
    /// </summary>
    public class TradingFloorQuotes : Form
    {
        private readonly Label _labelTradingGround = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        private readonly Label _labelDate = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        /// <summary>
        /// DropDownList allows only items from the loaded list; DisplayMember shows each
        /// TradingGroundShort's Name, while GetData reads the selected object's Id and Name.
        /// </summary>
        internal readonly ComboBox comboBoxTradingGround = new ComboBox { Width = 260, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };
        /// <summary>
        /// Invariant culture keeps the mask's date separators independent of the system's regional
        /// settings; the mask itself follows the current language.
        /// </summary>
        internal readonly MaskedTextBox maskedTextBoxDate = new MaskedTextBox { Width = 90, Culture = CultureInfo.InvariantCulture };
        internal readonly Button buttonGetData = new Button { AutoSize = true };

        public TradingFloorQuotes()
        {
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8), AutoSize = true };
            layout.Controls.Add(_labelTradingGround, 0, 0);
            layout.Controls.Add(comboBoxTradingGround, 1, 0);
            layout.Controls.Add(_labelDate, 0, 1);
            layout.Controls.Add(maskedTextBoxDate, 1, 1);
            layout.Controls.Add(buttonGetData, 1, 2);
            Controls.Add(layout);

            buttonGetData.Click += (s, e) => GetData();
            VisibleChanged += (s, e) =>
            {
                if (!Visible) return;
                SetTexts();
                // The list is loaded on the first showing; after a failed load it stays empty, so
                // the next showing tries again.
                if (comboBoxTradingGround.Items.Count == 0) LoadTradingGrounds();
            };
            // Enter in the date box runs GetData.
            AcceptButton = buttonGetData;

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            SetTexts();
        }

        private void SetTexts()
        {
            Text = LocalizationProvider.Translate(nameof(TradingFloorQuotes), "form_title");
            _labelTradingGround.Text = LocalizationProvider.Translate(nameof(TradingFloorQuotes), "form_label_trading_ground");
            _labelDate.Text = LocalizationProvider.Translate(nameof(TradingFloorQuotes), "form_label_date");
            buttonGetData.Text = LocalizationProvider.Translate(nameof(TradingFloorQuotes), "form_button_get_data");
            // When a language change alters the mask, the old text is cleared first, so a date
            // typed for the previous layout is not poured into the new mask's positions.
            if (maskedTextBoxDate.Mask != Language.CurrentLanguage.ToDateMask()) maskedTextBoxDate.Text = "";
            maskedTextBoxDate.Mask = Language.CurrentLanguage.ToDateMask();
        }

        /// <summary>
        /// Список торговых площадок с котировками (сервер сортирует его по названию)
        /// </summary>
        internal void LoadTradingGrounds()
        {
            // The response details are not used here; a null list means the load failed and the
            // combo is left as it was.
            var grounds = RestTradingGroundsLoader.LoadSortByNameWithQuotesData(out Response _);
            if (grounds == null)
            {
                PopupProvider.Show(MessagePopup.Notification("error_load_trading_ground", "error_caption"));
                return;
            }

            // Cleared before filling so repeated loads do not duplicate floors; the first floor is
            // then preselected.
            comboBoxTradingGround.Items.Clear();
            comboBoxTradingGround.Items.AddRange(grounds.ToArray());
            comboBoxTradingGround.SelectedIndex = 0;
        }

        /// <summary>
        /// Котировки выбранной площадки на дату
        /// </summary>
        internal void GetData()
        {
            if (!(comboBoxTradingGround.SelectedItem is TradingGroundShort ground)) return;

            // The text must match the current language's date format exactly; an incomplete mask
            // or an impossible day fails here with a warning.
            if (!DateTime.TryParseExact(maskedTextBoxDate.Text, Language.CurrentLanguage.ToDateFormat(), CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            {
                PopupProvider.Show(MessagePopup.Notification("warning_incorrect_date", "warning_caption"));
                return;
            }

            // The date goes to the service as yyyy-MM-dd whatever the display format; the response
            // is kept for its reported total.
            var quotes = RestTsQuotationsLoader.LoadTsQuotesByPlaceAndDateData(ground.Id, date.ToString("yyyy-MM-dd"), out Response response);
            if (quotes == null)
            {
                PopupProvider.Show(MessagePopup.Notification("no_matches", "warning_caption"));
                return;
            }
            // The service's reported total decides: 2500 records fill the sheet, 2501 show a
            // warning and leave the window open.
            if (response.Response.Total > 2500)
            {
                PopupProvider.Show(MessagePopup.Notification("too_many_records", "warning_caption"));
                return;
            }

            // Set before Process, so a window shown with ShowDialog closes once the handler
            // returns.
            DialogResult = DialogResult.OK;
            // The sheet gets the floor's name and the date as typed, in the display format, rather
            // than the parsed value.
            new ZenteVex.Sheets.TradingFloorQuotes().Process(quotes, ground.Name, maskedTextBoxDate.Text);
        }
    }
}
