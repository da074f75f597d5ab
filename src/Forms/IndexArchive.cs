/*
 * The index-archive window: finds indexes by part of a name (the service's suggest), takes a
 * period and, for an index of a group, whether to load every index of that group, and hands the
 * archive values to Sheets.IndexArchive. Texts come from the IndexArchive translation and are set
 * again each time the window is shown.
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
    /// Окно архива значений индекса
    /// </summary>
    public class IndexArchive : Form
    {
        private readonly Label _labelIndexSearch = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        private readonly Label _labelPeriod = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
        internal readonly TextBox textBoxSearch = new TextBox { Width = 220 };
        internal readonly Button buttonFindIndex = new Button { AutoSize = true };
        internal readonly ListBox listBoxIndexes = new ListBox { Width = 320, Height = 120, DisplayMember = "Name" };
        internal readonly MaskedTextBox maskedTextBoxFrom = new MaskedTextBox { Width = 90, Culture = CultureInfo.InvariantCulture };
        internal readonly MaskedTextBox maskedTextBoxTo = new MaskedTextBox { Width = 90, Culture = CultureInfo.InvariantCulture };
        /// <summary>
        /// Starts disabled. The selection handler enables it only for an index with a GroupId. A
        /// tick left over from an earlier grouped index stays set, but GetData also checks
        /// GroupId.HasValue, so for an ungrouped index it has no effect.
        /// </summary>
        internal readonly CheckBox checkBoxAllGroup = new CheckBox { AutoSize = true, Enabled = false };
        /// <summary>
        /// Disabled until an index is selected. GetData still guards against an empty selection on
        /// its own, because the list can be cleared by a new search.
        /// </summary>
        internal readonly Button buttonGetData = new Button { AutoSize = true, Enabled = false };

        public IndexArchive()
        {
            // Three columns: search label, text and button in row 0; the index list across all
            // columns in row 1; the period in row 2; the group box in row 3; and the get-data
            // button alone in column 2 of row 4.
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, Padding = new Padding(8), AutoSize = true };
            layout.Controls.Add(_labelIndexSearch, 0, 0);
            layout.Controls.Add(textBoxSearch, 1, 0);
            layout.Controls.Add(buttonFindIndex, 2, 0);
            layout.Controls.Add(listBoxIndexes, 0, 1);
            layout.SetColumnSpan(listBoxIndexes, 3);
            layout.Controls.Add(_labelPeriod, 0, 2);
            var period = new FlowLayoutPanel { AutoSize = true };
            period.Controls.Add(maskedTextBoxFrom);
            period.Controls.Add(maskedTextBoxTo);
            layout.Controls.Add(period, 1, 2);
            layout.SetColumnSpan(period, 2);
            layout.Controls.Add(checkBoxAllGroup, 0, 3);
            layout.SetColumnSpan(checkBoxAllGroup, 3);
            layout.Controls.Add(buttonGetData, 2, 4);
            Controls.Add(layout);

            buttonFindIndex.Click += (s, e) => FindIndex();
            buttonGetData.Click += (s, e) => GetData();
            listBoxIndexes.SelectedIndexChanged += (s, e) =>
            {
                var index = listBoxIndexes.SelectedItem as IndexesSuggest;
                // GroupId is nullable. No selection, or an index without a group, disables the
                // group box.
                checkBoxAllGroup.Enabled = index?.GroupId != null;
                buttonGetData.Enabled = index != null;
            };
            // Texts and date masks are set again on every showing, so a language change between
            // showings takes effect.
            VisibleChanged += (s, e) => { if (Visible) SetTexts(); };
            // Enter runs the search, not the data load.
            AcceptButton = buttonFindIndex;

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // Also called here, so the form has its texts and masks before it is first shown.
            SetTexts();
        }

        private void SetTexts()
        {
            Text = LocalizationProvider.Translate(nameof(IndexArchive), "form_title");
            _labelIndexSearch.Text = LocalizationProvider.Translate(nameof(IndexArchive), "form_label_index_search");
            _labelPeriod.Text = LocalizationProvider.Translate(nameof(IndexArchive), "form_label_period");
            checkBoxAllGroup.Text = LocalizationProvider.Translate(nameof(IndexArchive), "form_check_box_all_group");
            buttonFindIndex.Text = LocalizationProvider.Translate(nameof(IndexArchive), "form_button_find_index");
            buttonGetData.Text = LocalizationProvider.Translate(nameof(IndexArchive), "form_button_get_data");
            foreach (var box in new[] { maskedTextBoxFrom, maskedTextBoxTo })
            {
                // The typed date is cleared only when the language's mask differs from the current
                // one. Re-showing in the same language keeps the dates, and a date typed in
                // another language's layout is never read through the new mask.
                if (box.Mask != Language.CurrentLanguage.ToDateMask()) box.Text = "";
                box.Mask = Language.CurrentLanguage.ToDateMask();
            }
        }

        /// <summary>
        /// Поиск индексов по части наименования
        /// </summary>
        internal void FindIndex()
        {
            var text = textBoxSearch.Text.Trim();
            // The length is checked after trimming, so two letters padded with spaces are refused.
            // On refusal the list keeps its earlier results.
            if (text.Length < 3)
            {
                PopupProvider.Show(MessagePopup.Load(nameof(IndexArchive), "message_index_search_minimum_length", "form_title"));
                return;
            }

            var indexes = RestIndexesLoader.LoadBondmapListEmissionsData(text, out Response _);
            // The list is emptied before the result is checked, so a failed search leaves no stale
            // indexes to choose.
            listBoxIndexes.Items.Clear();
            if (indexes == null || indexes.Count == 0)
            {
                PopupProvider.Show(MessagePopup.Notification("message_index_search_not_found", "warning_caption"));
                return;
            }

            listBoxIndexes.Items.AddRange(indexes.ToArray());
            // Selecting the first index runs the selection handler, which enables the get-data
            // button and, for a grouped index, the group box.
            listBoxIndexes.SelectedIndex = 0;
        }

        /// <summary>
        /// Архивные значения выбранного индекса (или всех индексов его группы) за период
        /// </summary>
        internal void GetData()
        {
            // With nothing selected it returns without a message.
            if (!(listBoxIndexes.SelectedItem is IndexesSuggest index)) return;

            var format = Language.CurrentLanguage.ToDateFormat();
            // Both texts must parse exactly in the current language's format, and the start must
            // not be after the end. Equal dates give a one-day period.
            if (!DateTime.TryParseExact(maskedTextBoxFrom.Text, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var from) ||
                !DateTime.TryParseExact(maskedTextBoxTo.Text, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var to) || from > to)
            {
                PopupProvider.Show(MessagePopup.Notification("warning_incorrect_date", "warning_caption"));
                return;
            }

            // The service takes the period as yyyy-MM-dd, while the sheet later receives the texts
            // as typed.
            string dateStart = from.ToString("yyyy-MM-dd"), dateEnd = to.ToString("yyyy-MM-dd");
            // The group path needs both the box ticked and a group on the index.
            if (checkBoxAllGroup.Checked && index.GroupId.HasValue)
            {
                var groupValues = RestIndexesLoader.LoadGroupArchiveValuesData(index.GroupId.Value, dateStart, dateEnd, out Response _);
                var groupIndexes = RestIndexesLoader.LoadGroupIndexItemsData(index.GroupId.Value, out Response _);
                // Both the group's values and its index list are required. If either load fails,
                // nothing is written and the window stays open.
                if (groupValues == null || groupIndexes == null)
                {
                    PopupProvider.Show(MessagePopup.Notification("no_matches", "warning_caption"));
                    return;
                }

                // Set before the sheet is filled, so the modal window closes once the click
                // handler returns.
                DialogResult = DialogResult.OK;
                // The single-index values are null here; the sheet gets the group values and the
                // group's index list.
                new ZenteVex.Sheets.IndexArchive().Process(null, groupValues, groupIndexes, maskedTextBoxFrom.Text, maskedTextBoxTo.Text);
                return;
            }

            // Only the chosen index, by its Id.
            var values = RestIndexesLoader.LoadArchiveValuesData(index.Id, dateStart, dateEnd, out Response _);
            if (values == null)
            {
                PopupProvider.Show(MessagePopup.Notification("no_matches", "warning_caption"));
                return;
            }

            DialogResult = DialogResult.OK;
            // The group arguments are null on this path.
            new ZenteVex.Sheets.IndexArchive().Process(values, null, null, maskedTextBoxFrom.Text, maskedTextBoxTo.Text);
        }
    }
}
