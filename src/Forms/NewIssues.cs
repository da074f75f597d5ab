/*
 * The new-issues window: a region, the countries of that region to tick (with "choose all") and the
 * two issue kinds. The button asks emissions/latest_placings for the ticked countries, the region
 * and the ticked kinds (ids joined with ";", no kind meaning every kind) and hands the placings to
 * Sheets.NewIssues. Regions and countries come from the dictionary and are read again each time the
 * window is shown, as their names follow the language.
 */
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
    /// Окно новых выпусков
    /// </summary>
    public class NewIssues : Form
    {
        /// <summary>
        /// Issue kind ids of the service (dictionary/emission_kinds): bonds and eurobonds.
        /// </summary>
        private const int KindBond = 1, KindEurobonds = 2;

        internal readonly Label LabelRegion = new Label { AutoSize = true };
        internal readonly ComboBox Regions = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
        internal readonly CheckedListBox Countries = new CheckedListBox { CheckOnClick = true, Width = 260, Height = 150 };
        internal readonly CheckBox ChooseAll = new CheckBox { AutoSize = true };
        internal readonly Label LabelKind = new Label { AutoSize = true };
        internal readonly CheckBox Bond = new CheckBox { AutoSize = true };
        internal readonly CheckBox Eurobonds = new CheckBox { AutoSize = true };
        internal readonly Button ButtonGetData = new Button { AutoSize = true };

        private List<Subregion> _regions = new List<Subregion>();
        private List<Country> _countries = new List<Country>();
        /// <summary>
        /// The countries listed in <see cref="Countries"/>, in its order.
        /// </summary>
        private List<Country> _listed = new List<Country>();

        public NewIssues()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8) };
            panel.Controls.AddRange(new Control[] { LabelRegion, Regions, Countries, ChooseAll, LabelKind, Bond, Eurobonds, ButtonGetData });
            Controls.Add(panel);

            Regions.SelectedIndexChanged += (s, e) => ShowCountries();
            ChooseAll.CheckedChanged += (s, e) => Enumerable.Range(0, Countries.Items.Count).ToList().ForEach(i => Countries.SetItemChecked(i, ChooseAll.Checked));
            ButtonGetData.Click += (s, e) => GetData();
            VisibleChanged += (s, e) => { if (Visible) ShowLists(); };

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(290, 340);
        }

        /// <summary>
        /// Texts in the current language, the regions and the countries; no region is chosen yet.
        /// </summary>
        internal void ShowLists()
        {
            string T(string key) => LocalizationProvider.Translate(nameof(NewIssues), key);
            Text = T("form_title");
            LabelRegion.Text = T("form_region");
            ChooseAll.Text = T("form_choose_all");
            LabelKind.Text = T("form_kind");
            Bond.Text = T("form_bond");
            Eurobonds.Text = T("form_eurobonds");
            ButtonGetData.Text = T("form_button");

            _regions = RestDictionaryLoader.LoadSubregionsData(out Response _) ?? new List<Subregion>();
            if (_regions.Count == 0)
                PopupProvider.Show(MessagePopup.Notification("form_load_subregions_select_error", "error_caption"));
            _countries = RestDictionaryLoader.LoadCountriesData(out Response _) ?? new List<Country>();
            if (_countries.Count == 0)
                PopupProvider.Show(MessagePopup.Notification("form_load_countries_select_error", "error_caption"));

            Regions.Items.Clear();
            _regions.ForEach(c => Regions.Items.Add(c.Name));
            ShowCountries();
        }

        /// <summary>
        /// Lists the countries of the chosen region, none ticked.
        /// </summary>
        private void ShowCountries()
        {
            int regionId = Regions.SelectedIndex < 0 ? -1 : _regions[Regions.SelectedIndex].Id;
            _listed = _countries.Where(c => c.SubregionId == regionId).ToList();
            Countries.Items.Clear();
            _listed.ForEach(c => Countries.Items.Add(c.Name));
            ChooseAll.Checked = false;
        }

        /// <summary>
        /// Checks the choice, loads the placings and fills the sheet.
        /// </summary>
        internal void GetData()
        {
            if (Regions.SelectedIndex < 0)
            {
                PopupProvider.Show(MessagePopup.Load(nameof(NewIssues), "form_no_region_chosen", "form_title"));
                return;
            }
            List<Country> countries = Countries.CheckedIndices.Cast<int>().Select(i => _listed[i]).ToList();
            if (countries.Count == 0)
            {
                PopupProvider.Show(MessagePopup.Load(nameof(NewIssues), "form_no_country_chosen", "form_title"));
                return;
            }
            var kinds = new[] { (Bond, KindBond), (Eurobonds, KindEurobonds) }.Where(c => c.Item1.Checked).ToList();

            var list = RestEmissionsLoader.LoadLatestPlacingsData(string.Join(";", countries.Select(c => c.Id)), _regions[Regions.SelectedIndex].Id.ToString(),
                string.Join(";", kinds.Select(c => c.Item2)), out Response response);
            if (list == null)
            {
                PopupProvider.Show(MessagePopup.Notification("no_matches", "warning_caption"));
                return;
            }

            DialogResult = DialogResult.OK;
            // Names as the sheet's own "all kinds" text has them ("A; B;"); both kinds or none print that text.
            new Sheets.NewIssues().Process(list, string.Join(" ", countries.Select(c => c.Name + ";")),
                kinds.Count == 1 ? kinds[0].Item1.Text + ";" : "");
        }
    }
}
