/*
 * The saved-query window: a list of the signed-in user's stored bond searches (uss/BondSearch, rows
 * of id, name and the query as JSON text) and a button that runs the chosen one through
 * emissions/search and hands the bonds found to Sheets.SavedQuery. The list is read again each time
 * the window is shown, as the user may have changed.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ZenteVex.Helpers;
using ZenteVex.Localization;
using ZenteVex.REST.DataLoaders;
using ZenteVex.REST.Helpers;

namespace ZenteVex.Forms
{
    /// <summary>
    /// Окно сохраненных запросов
    /// </summary>
    public class SavedQuery : Form
    {
        internal readonly Label LabelQuery = new Label { AutoSize = true };
        internal readonly ComboBox Queries = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 360 };
        internal readonly Button ButtonGetData = new Button { AutoSize = true };

        /// <summary>
        /// The rows of uss/BondSearch, in the order of the names in <see cref="Queries"/>.
        /// </summary>
        private List<Dictionary<string, string>> _rows = new List<Dictionary<string, string>>();

        public SavedQuery()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8) };
            panel.Controls.AddRange(new Control[] { LabelQuery, Queries, ButtonGetData });
            Controls.Add(panel);

            ButtonGetData.Click += (s, e) => GetData();
            VisibleChanged += (s, e) => { if (Visible) ShowQueries(); };

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(390, 90);
        }

        /// <summary>
        /// Texts in the current language and the user's stored queries; without any, the button is
        /// disabled and the window says so.
        /// </summary>
        internal void ShowQueries()
        {
            Text = LocalizationProvider.Translate(nameof(SavedQuery), "form_title");
            LabelQuery.Text = LocalizationProvider.Translate(nameof(SavedQuery), "form_saved_query");
            ButtonGetData.Text = LocalizationProvider.Translate(nameof(SavedQuery), "form_button");

            _rows = new REST.Uss().BondSearch()?.Response?.Items ?? new List<Dictionary<string, string>>();
            Queries.Items.Clear();
            _rows.ForEach(c => Queries.Items.Add(c["name"]));
            ButtonGetData.Enabled = _rows.Count > 0;
            if (_rows.Count > 0)
                Queries.SelectedIndex = 0;
            else
                PopupProvider.Show(MessagePopup.Load(nameof(SavedQuery), "form_load_select_error", "form_title"));
        }

        /// <summary>
        /// Runs the chosen query and fills the sheet with what it finds.
        /// </summary>
        internal void GetData()
        {
            Dictionary<string, string> row = _rows[Queries.SelectedIndex];
            var list = RestEmissionsLoader.LoadSearch(row["query"], out Response response);
            if (list == null)
            {
                PopupProvider.Show(MessagePopup.Notification("no_matches", "warning_caption"));
                return;
            }

            DialogResult = DialogResult.OK;
            new Sheets.SavedQuery().Process(list, row["name"]);
        }
    }
}
