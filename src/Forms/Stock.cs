/*
 * The share-information window: finds shares by name, ticker or ISIN (the service's suggest) and
 * hands the chosen share's data, its trades of the last month with each trading floor's priority,
 * and its dividends to Sheets.Stock. Texts come from the Stock translation and are set again each
 * time the window is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZenteVex.Helpers;
using ZenteVex.Localization;
using ZenteVex.REST.Data;
using ZenteVex.REST.DataLoaders;
using ZenteVex.REST.Helpers;

namespace ZenteVex.Forms
{
    /// <summary>
    /// Окно информации по акции
    /// </summary>
    public class Stock : Form
    {
        private readonly Label _labelIdentifier = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        internal readonly TextBox textBoxIdentifier = new TextBox { Width = 220 };
        internal readonly Button buttonSearch = new Button { AutoSize = true };
        /// <summary>
        /// Items are the StockSuggest objects from the suggest call; DisplayMember shows each one's
        /// Name, while GetData reads the whole object back from SelectedItem.
        /// </summary>
        internal readonly ListBox listBoxStocks = new ListBox { Width = 420, Height = 120, DisplayMember = "Name" };
        internal readonly Button buttonGetData = new Button { AutoSize = true, Enabled = false };

        public Stock()
        {
            // Three columns: label, text box and search button on the first row, the results list
            // spanning all three on the second, and the data button in the last column of the
            // third.
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, Padding = new Padding(8), AutoSize = true };
            layout.Controls.Add(_labelIdentifier, 0, 0);
            layout.Controls.Add(textBoxIdentifier, 1, 0);
            layout.Controls.Add(buttonSearch, 2, 0);
            layout.Controls.Add(listBoxStocks, 0, 1);
            layout.SetColumnSpan(listBoxStocks, 3);
            layout.Controls.Add(buttonGetData, 2, 2);
            Controls.Add(layout);

            buttonSearch.Click += (s, e) => Search();
            buttonGetData.Click += (s, e) => GetData();
            // Keeps the data button in step with the selection, so the button can run GetData only
            // while a share is chosen.
            listBoxStocks.SelectedIndexChanged += (s, e) => buttonGetData.Enabled = listBoxStocks.SelectedItem != null;
            // Texts are set again on every showing, so a language switched while the window was
            // hidden takes effect; the call at the end of the constructor covers the first layout.
            VisibleChanged += (s, e) => { if (Visible) SetTexts(); };
            // Enter runs a search, not the data load.
            AcceptButton = buttonSearch;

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
            Text = LocalizationProvider.Translate(nameof(Stock), "form_title");
            _labelIdentifier.Text = LocalizationProvider.Translate(nameof(Stock), "form_label_identifier");
            buttonSearch.Text = LocalizationProvider.Translate(nameof(Stock), "form_button_search");
            buttonGetData.Text = LocalizationProvider.Translate(nameof(Stock), "form_button_get_data");
        }

        /// <summary>
        /// Поиск акций по названию, тикеру или ISIN
        /// </summary>
        internal void Search()
        {
            var text = textBoxIdentifier.Text.Trim();
            if (text.Length == 0)
            {
                PopupProvider.Show(MessagePopup.Load(nameof(Stock), "form_message_specify_id", "form_title"));
                return;
            }

            var stocks = RestStocksLoader.LoadStockSuggest(text, out ResponseObj _);
            // Cleared before the checks, so a failed or oversized search leaves an empty list
            // rather than the previous search's results.
            listBoxStocks.Items.Clear();
            if (stocks == null)
            {
                PopupProvider.Show(MessagePopup.Load(nameof(Stock), "form_message_not_found", "form_title"));
                return;
            }
            // Too many matches are not listed at all: 1000 fill the list, 1001 show a message and
            // leave it empty.
            if (stocks.Count > 1000)
            {
                PopupProvider.Show(MessagePopup.Load(nameof(Stock), "form_message_found_more_1000", "form_title"));
                return;
            }

            listBoxStocks.Items.AddRange(stocks.ToArray());
            // Selecting the first match raises SelectedIndexChanged, which enables the data
            // button.
            listBoxStocks.SelectedIndex = 0;
        }

        /// <summary>
        /// Данные выбранной акции, торги за последний месяц и дивиденды
        /// </summary>
        internal void GetData()
        {
            // GetData is internal and can be called without the button, so a missing selection is
            // checked here too.
            if (!(listBoxStocks.SelectedItem is StockSuggest selected)) return;

            var stock = RestStocksLoader.LoadStockData(selected.Id, out Response _);
            if (stock == null)
            {
                PopupProvider.Show(MessagePopup.Load(nameof(Stock), "form_message_not_found", "form_title"));
                return;
            }

            // Trades from one month before today up to today, both sent as yyyy-MM-dd; a null
            // result skips the grouping below and reaches the sheet as null.
            var trades = RestStocksLoader.LoadStockTradingsData(selected.Id, DateTime.Today.AddMonths(-1).ToString("yyyy-MM-dd"), DateTime.Today.ToString("yyyy-MM-dd"), out Response _);
            // Сделки одной площадки делят один объект приоритета: лист группирует их по нему
            foreach (var ground in trades?.GroupBy(c => c.TradingGroundId) ?? Enumerable.Empty<IGrouping<int?, StockTrading>>())
            {
                // One priority request per trading floor rather than per trade; when it gives
                // null, a priority built on an empty dictionary is used, so every trade still gets
                // a non-null Priority.
                var priority = RestStocksLoader.LoadStockTradingGroundPriorityData(ground.Key.ToString(), out Response _)
                    ?? new StockTradingGroundPriority(new Dictionary<string, string>());
                priority.TradingGroundId = ground.Key;
                // The name comes from the floor's first trade, since the group shares one floor
                // id.
                priority.TradingGroundName = ground.First().TradingGroundName;
                foreach (var trade in ground) trade.Priority = priority;
            }
            // Loaded even when there are no trades; a null result goes to the sheet unchanged.
            var dividends = RestStocksLoader.LoadStockDividendsData(selected.Id, out Response _);

            // Set before the sheet is filled; a window shown with ShowDialog closes once the click
            // handler returns.
            DialogResult = DialogResult.OK;
            new ZenteVex.Sheets.Stock().Process(stock, trades, dividends);
        }
    }
}
