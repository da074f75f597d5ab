/*
 * The calendar window: the events to tick (grouped kinds show their group beside them), the period,
 * a region with its countries or else an issuer found by name, and the two issue kinds (the region,
 * countries and kinds through RegionChoice). The button
 * sends emissions/events_search a JSON query of the sheet's fields and the chosen event, country
 * or issuer and kind ids over the period (dates as yyyy-MM-dd), and hands the events to
 * Sheets.Calendar with the choice written out. Regions and countries are read again each time the
 * window is shown, as their names follow the language.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using ZenteVex.Helpers;
using ZenteVex.Localization;
using ZenteVex.REST.Data;
using ZenteVex.REST.DataLoaders;
using ZenteVex.REST.Helpers;

namespace ZenteVex.Forms
{
    /// <summary>
    /// Окно календаря событий
    /// </summary>
    public class Calendar : Form
    {
        /// <summary>
        /// The events in the order listed: text key, group key (null for none) and the service's
        /// event id (event_types of its data).
        /// </summary>
        private static readonly (string Key, string Group, int Id)[] Events =
        {
            ("form_coupon_payment", null, 1), ("form_option", null, 13), ("form_placement", null, 5), ("form_auction", null, 7),
            ("form_redemption", null, 4), ("form_early_redemption", null, 14), ("form_reopening", null, 10), ("form_amortisation", null, 6),
            ("form_placement_date", null, 15), ("form_order_book", null, 8), ("form_trading_suspended", null, 9),
            ("form_tap_issues_order_book", null, 12), ("form_placement_reopening", "form_placement_reopening_group", 16),
            ("form_option_put", "form_option_group", 2), ("form_option_call", "form_option_group", 3),
            ("form_debt_repurchase", "form_option_group", 17), ("form_extendible_option", "form_option_group", 18),
            ("form_coupon", "form_default_group", 19), ("form_buyback_option", "form_default_group", 20), ("form_covenant", "form_default_group", 21),
        };

        internal readonly Label LabelEvents = new Label { AutoSize = true };
        internal readonly CheckedListBox EventList = new CheckedListBox { CheckOnClick = true, Width = 380, Height = 300 };
        internal readonly CheckBox AllEvents = new CheckBox { AutoSize = true };
        internal readonly Label LabelPeriod = new Label { AutoSize = true };
        internal readonly MaskedTextBox DateStart = new MaskedTextBox { Width = 90, Culture = CultureInfo.InvariantCulture };
        internal readonly MaskedTextBox DateEnd = new MaskedTextBox { Width = 90, Culture = CultureInfo.InvariantCulture };
        internal readonly RegionChoice Choice = new RegionChoice();
        internal readonly Label LabelIssuer = new Label { AutoSize = true };
        internal readonly TextBox IssuerName = new TextBox { Width = 300 };
        internal readonly Button ButtonIssuerFind = new Button { AutoSize = true };
        internal readonly ComboBox Issuers = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        internal readonly Button ButtonGetData = new Button { AutoSize = true };

        /// <summary>
        /// The rows of emitents/suggest (id, name, ...), in the order of <see cref="Issuers"/>.
        /// </summary>
        private List<Dictionary<string, string>> _issuers = new List<Dictionary<string, string>>();

        public Calendar()
        {
            var left = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false };
            left.Controls.AddRange(new Control[] { LabelEvents, EventList, AllEvents });
            var period = new FlowLayoutPanel { AutoSize = true };
            period.Controls.AddRange(new Control[] { DateStart, DateEnd });
            var kinds = new FlowLayoutPanel { AutoSize = true };
            kinds.Controls.AddRange(new Control[] { Choice.Bond, Choice.Eurobonds });
            var right = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false };
            right.Controls.AddRange(new Control[] { LabelPeriod, period, Choice.LabelRegion, Choice.Regions, Choice.Countries,
                Choice.ChooseAll, Choice.LabelKind, kinds,
                LabelIssuer, IssuerName, ButtonIssuerFind, Issuers, ButtonGetData });
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(8), WrapContents = false };
            panel.Controls.AddRange(new Control[] { left, right });
            Controls.Add(panel);

            AllEvents.CheckedChanged += (s, e) => Enumerable.Range(0, EventList.Items.Count).ToList().ForEach(i => EventList.SetItemChecked(i, AllEvents.Checked));
            IssuerName.TextChanged += (s, e) => ShowIssuers(new List<Dictionary<string, string>>());
            ButtonIssuerFind.Click += (s, e) => FindIssuer();
            ButtonGetData.Click += (s, e) => GetData();
            VisibleChanged += (s, e) => { if (Visible) ShowLists(); };

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(740, 440);
        }

        private static string T(string key) => LocalizationProvider.Translate(nameof(Calendar), key);

        /// <summary>
        /// Texts in the current language, today in both dates, the regions and the countries; no
        /// event, region or issuer is chosen yet.
        /// </summary>
        internal void ShowLists()
        {
            Text = T("form_title");
            LabelEvents.Text = T("form_event_type");
            AllEvents.Text = T("form_all_events");
            LabelPeriod.Text = T("form_period");
            LabelIssuer.Text = T("form_issuer_name");
            ButtonIssuerFind.Text = T("form_issuer_find");
            ButtonGetData.Text = T("form_button");

            EventList.Items.Clear();
            foreach (var item in Events)
                EventList.Items.Add(item.Group == null ? T(item.Key) : $"{T(item.Group)}: {T(item.Key)}");
            AllEvents.Checked = false;
            DateStart.Mask = DateEnd.Mask = Language.CurrentLanguage.ToDateMask();
            DateStart.Text = DateEnd.Text = DateTime.Today.ToString(Language.CurrentLanguage.ToDateFormat(), CultureInfo.InvariantCulture);
            Choice.Load(nameof(Calendar));
            IssuerName.Text = "";
        }

        private void ShowIssuers(List<Dictionary<string, string>> issuers)
        {
            _issuers = issuers;
            Issuers.Items.Clear();
            _issuers.ForEach(c => Issuers.Items.Add(c["name"]));
            if (_issuers.Count > 0)
                Issuers.SelectedIndex = 0;
        }

        /// <summary>
        /// Looks the issuer up by name, taxpayer number, registration number or LEI.
        /// </summary>
        internal void FindIssuer()
        {
            if (IssuerName.Text.Trim().Length < 3)
            {
                PopupProvider.Show(MessagePopup.Load(nameof(Calendar), "form_issuer_search_minimum_length", "form_title"));
                return;
            }
            var items = new REST.Emitents().Suggest(IssuerName.Text)?.Response?.Items;
            if (items == null || items.Count == 0)
                PopupProvider.Show(MessagePopup.Load(nameof(Calendar), "form_issuer_search_not_found", "form_title"));
            ShowIssuers(items ?? new List<Dictionary<string, string>>());
        }

        /// <summary>
        /// Checks the choice, loads the events and fills the sheet.
        /// </summary>
        internal void GetData()
        {
            List<int> events = EventList.CheckedIndices.Cast<int>().ToList();
            if (events.Count == 0)
            {
                PopupProvider.Show(MessagePopup.Load(nameof(Calendar), "form_no_action_chosen", "form_title"));
                return;
            }
            string format = Language.CurrentLanguage.ToDateFormat();
            if (!DateTime.TryParseExact(DateStart.Text, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime start)
                || !DateTime.TryParseExact(DateEnd.Text, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime end) || start > end)
            {
                PopupProvider.Show(MessagePopup.Notification("warning_incorrect_date", "warning_caption"));
                return;
            }
            Dictionary<string, string> issuer = Issuers.SelectedIndex < 0 ? null : _issuers[Issuers.SelectedIndex];
            List<Country> countries = Choice.ChosenCountries;
            string message = issuer != null ? null
                : IssuerName.Text.Trim().Length > 0 ? "form_no_issuer_chosen"
                : Choice.Region == null ? "form_no_region_chosen"
                : countries.Count == 0 ? "form_no_country_chosen" : null;
            if (message != null)
            {
                PopupProvider.Show(MessagePopup.Load(nameof(Calendar), message, "form_title"));
                return;
            }

            var query = new Dictionary<string, object>
            {
                ["fields"] = EmissionEventSearch.GetFieldsForRequest(),
                ["date_from"] = start.ToString("yyyy-MM-dd"),
                ["date_to"] = end.ToString("yyyy-MM-dd"),
                ["event_ids"] = events.Select(i => Events[i].Id),
                ["kind_ids"] = Choice.KindIds,
            };
            if (issuer != null)
                query["emitent_ids"] = new[] { issuer["id"] };
            else
                query["country_ids"] = countries.Select(c => c.Id);
            var list = RestEmissionsLoader.LoadEventSearch(JsonConvert.SerializeObject(query), out Response response);
            if (list == null)
            {
                PopupProvider.Show(MessagePopup.Notification("no_matches", "warning_caption"));
                return;
            }

            DialogResult = DialogResult.OK;
            new Sheets.Calendar().Process(list, DateStart.Text, DateEnd.Text, RegionChoice.Names(events.Select(i => (string)EventList.Items[i])),
                RegionChoice.Names(countries.Select(c => c.Name)), issuer?["name"], Choice.KindsName);
        }
    }
}
