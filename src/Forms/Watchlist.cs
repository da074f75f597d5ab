/*
 * The watchlist window: the signed-in user's watchlist as a table (bonds, shares, indices, with
 * the quotes of the venues chosen when an issue was added or of all venues), as an event calendar
 * for a period, or as a bond map. GetData fetches the chosen view, keeps the window open with a
 * message when nothing comes back, and otherwise closes it and hands the rows to Sheets.Watchlist,
 * WatchlistCalendar or WatchlistBondMap.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Newtonsoft.Json;
using ZenteVex.Helpers;
using ZenteVex.Localization;
using ZenteVex.REST.Data;
using ZenteVex.REST.DataLoaders;

namespace ZenteVex.Forms
{
    /// <summary>
    /// Окно "Watchlist"
    /// </summary>
    public class Watchlist : Form
    {
        internal readonly Label lblDescription = NewLabel(), lblWatchlistDescription = NewLabel(), lblFrom = NewLabel(), lblTo = NewLabel(), lblEmissionsDescription = NewLabel();
        /// <summary>
        /// The three view radio buttons sit directly in the table, so they form one group; the
        /// table view is chosen at start.
        /// </summary>
        internal readonly RadioButton rbWatchlist = new RadioButton { AutoSize = true, Checked = true };
        internal readonly RadioButton rbCalendar = new RadioButton { AutoSize = true };
        internal readonly RadioButton rbMap = new RadioButton { AutoSize = true };
        /// <summary>
        /// All three kinds start checked; an unchecked kind is simply not requested.
        /// </summary>
        internal readonly CheckBox chBonds = new CheckBox { AutoSize = true, Checked = true };
        internal readonly CheckBox chStocks = new CheckBox { AutoSize = true, Checked = true };
        internal readonly CheckBox chIndices = new CheckBox { AutoSize = true, Checked = true };
        /// <summary>
        /// Chooses between the venues picked when an issue was added and all venues; it only
        /// matters when bonds are loaded.
        /// </summary>
        internal readonly RadioButton rbSelected = new RadioButton { AutoSize = true, Checked = true };
        internal readonly RadioButton rbAll = new RadioButton { AutoSize = true };
        /// <summary>
        /// Mask and text are set on each showing from the current language, since the date layout
        /// depends on it.
        /// </summary>
        internal readonly MaskedTextBox tbFrom = NewDate(), tbTo = NewDate();
        /// <summary>
        /// Options of the bond map view only.
        /// </summary>
        internal readonly CheckBox chRemoveOutliers = new CheckBox { AutoSize = true, Checked = true };
        internal readonly CheckBox chShowLabels = new CheckBox { AutoSize = true };
        internal readonly Button btnGetData = new Button { AutoSize = true };

        public Watchlist()
        {
            // One column: each Add without a position goes to the next row, so the order of the
            // calls below is the order on the form.
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(8) };
            table.Controls.Add(lblDescription);
            table.Controls.Add(rbWatchlist);
            table.Controls.Add(lblWatchlistDescription);
            // Row wraps the controls in an indented flow panel, placing each option under the view
            // it belongs to.
            table.Controls.Add(Row(chBonds, chStocks, chIndices));
            // The venue choice is a group of its own, apart from the three views.
            table.Controls.Add(Row(rbSelected, rbAll));
            table.Controls.Add(rbCalendar);
            table.Controls.Add(Row(lblFrom, tbFrom, lblTo, tbTo));
            table.Controls.Add(rbMap);
            table.Controls.Add(lblEmissionsDescription);
            table.Controls.Add(Row(chRemoveOutliers, chShowLabels));
            table.Controls.Add(btnGetData);
            Controls.Add(table);

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            // Fixed client size, unlike the auto-sized Stock and TradingFloorQuotes windows.
            ClientSize = new System.Drawing.Size(560, 400);
            AcceptButton = btnGetData;

            btnGetData.Click += (s, e) => GetData();
            // Every showing re-reads the texts for the current language and resets the period to
            // today through one month later, discarding any period entered before.
            VisibleChanged += (s, e) =>
            {
                if (!Visible) return;
                // The window title uses the same key as the table view's radio button.
                Text = T("form_radio_button_watchlist");
                lblDescription.Text = T("form_label_description");
                rbWatchlist.Text = T("form_radio_button_watchlist");
                rbCalendar.Text = T("form_radio_button_calendar");
                rbMap.Text = T("form_radio_button_map");
                lblWatchlistDescription.Text = T("form_label_watchlist_description");
                chBonds.Text = T("form_check_box_bonds");
                chStocks.Text = T("form_check_box_stocks");
                chIndices.Text = T("form_check_box_indices");
                rbSelected.Text = T("form_radio_button_watchlist_selected");
                rbAll.Text = T("form_radio_button_watchlist_all");
                lblFrom.Text = T("form_label_period_from");
                lblTo.Text = T("form_label_period_to");
                lblEmissionsDescription.Text = T("form_label_emissions_description");
                chRemoveOutliers.Text = T("form_check_box_remove_outliers");
                chShowLabels.Text = T("form_check_box_show_labels");
                btnGetData.Text = T("form_button_get_data");
                var format = Language.CurrentLanguage.ToDateFormat();
                // The mask is set before the texts so the formatted dates fit its positions; both
                // come from the same language.
                tbFrom.Mask = tbTo.Mask = Language.CurrentLanguage.ToDateMask();
                tbFrom.Text = DateTime.Today.ToString(format, CultureInfo.InvariantCulture);
                // AddMonths keeps the day number where the next month has it and otherwise takes
                // that month's last day, e.g. the 31st followed by a 30-day month gives the 30th.
                tbTo.Text = DateTime.Today.AddMonths(1).ToString(format, CultureInfo.InvariantCulture);
            };
        }

        /// <summary>
        /// Получить данные выбранного представления Watchlist и вывести их на лист
        /// </summary>
        internal void GetData()
        {
            if (rbWatchlist.Checked)
            {
                // Each kind is loaded only when checked; unchecked kinds and failed loads both
                // give null, and the sheet receives those nulls as they are.
                var bonds = chBonds.Checked ? RestWatchlistLoader.LoadWatchlistEmissionsSortByStatusData(out _) : null;
                // Quotes of all venues add the market participants' quotes to the exchange rows.
                var mpQuotes = bonds != null && rbAll.Checked ? RestMpQuotationsLoader.LoadMpQuotesForWatchlistData(out _) : null;
                var stocks = chStocks.Checked ? RestWatchlistLoader.LoadWatchlistStocksItemData(out _) : null;
                var indices = chIndices.Checked ? RestWatchlistLoader.LoadWatchlistIndexesItemData(out _) : null;
                // The message appears only when all three are null; one kind with data is enough
                // to fill the sheet.
                if (bonds == null && stocks == null && indices == null)
                {
                    PopupProvider.Show(MessagePopup.Notification("no_matches", "warning_caption"));
                    return;
                }
                // Set before Process, so a window shown with ShowDialog closes once the handler
                // returns.
                DialogResult = DialogResult.OK;
                new Sheets.Watchlist().Process(bonds, mpQuotes, stocks, indices);
            }
            else if (rbCalendar.Checked)
            {
                // Both ends are parsed with the format the boxes were filled in; a date not
                // matching it, or a start later than the end, gives the same warning, while equal
                // dates give a one-day period.
                var format = Language.CurrentLanguage.ToDateFormat();
                if (!DateTime.TryParseExact(tbFrom.Text, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var from)
                    || !DateTime.TryParseExact(tbTo.Text, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var to)
                    || from > to)
                {
                    PopupProvider.Show(MessagePopup.Notification("warning_incorrect_date", "warning_caption"));
                    return;
                }
                // The query is a JSON object with the watchlist flag, both dates as yyyy-MM-dd and
                // the field list from EmissionEventSearch.
                var query = JsonConvert.SerializeObject(new
                {
                    watchlist = true,
                    date_from = from.ToString("yyyy-MM-dd"),
                    date_to = to.ToString("yyyy-MM-dd"),
                    fields = EmissionEventSearch.GetFieldsForRequest()
                });
                var events = RestEmissionsLoader.LoadEventSearch(query, out _);
                if (events == null)
                {
                    PopupProvider.Show(MessagePopup.Notification("no_matches", "warning_caption"));
                    return;
                }
                DialogResult = DialogResult.OK;
                // The sheet gets the period as typed, in the display format.
                new Sheets.WatchlistCalendar().Process(events, tbFrom.Text, tbTo.Text);
            }
            else if (rbMap.Checked)
            {
                // The bond map ignores the kind, venue and period choices above.
                var list = RestBondMapsLoader.LoadBondmapByWatchlistData(out _);
                if (list == null)
                {
                    PopupProvider.Show(MessagePopup.Notification("no_chart_data", "warning_caption"));
                    return;
                }
                DialogResult = DialogResult.OK;
                // The sheet gets a title translated from the map radio button's key, a fixed name
                // and the two map options.
                new Sheets.WatchlistBondMap().Process(list, T("form_radio_button_map"), "watchlistBondMap", chRemoveOutliers.Checked, chShowLabels.Checked);
            }
        }

        /// <summary>
        /// Each call builds a new flow panel; radio buttons group by their container, which is what
        /// separates rbSelected and rbAll from the views, and the 16-pixel left margin indents the
        /// row.
        /// </summary>
        private static FlowLayoutPanel Row(params Control[] controls)
        {
            var row = new FlowLayoutPanel { AutoSize = true, Margin = new Padding(16, 0, 0, 0) };
            row.Controls.AddRange(controls);
            return row;
        }

        private static Label NewLabel() => new Label { AutoSize = true };

        /// <summary>
        /// Invariant culture keeps the mask's date separators independent of the system's regional
        /// settings.
        /// </summary>
        private static MaskedTextBox NewDate() => new MaskedTextBox { Culture = CultureInfo.InvariantCulture, Width = 90 };

        /// <summary>
        /// Looks a key up in the Watchlist translation.
        /// </summary>
        private static string T(string key) => LocalizationProvider.Translate(nameof(Watchlist), key);
    }
}
