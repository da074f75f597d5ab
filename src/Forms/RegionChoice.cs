/*
 * The part of the choice that the Calendar and NewIssues windows share: a region, the countries of
 * that region to tick (with "choose all") and the two issue kinds. Regions and countries come from
 * the dictionary; the texts come from the window's own translations, which name these controls
 * alike. The window places the controls.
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
    internal sealed class RegionChoice
    {
        /// <summary>
        /// Issue kind ids of the service (dictionary/emission_kinds): bonds and eurobonds.
        /// </summary>
        private const int KindBond = 1, KindEurobonds = 2;

        internal readonly Label LabelRegion = new Label { AutoSize = true };
        internal readonly ComboBox Regions = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        internal readonly CheckedListBox Countries = new CheckedListBox { CheckOnClick = true, Width = 300, Height = 110 };
        internal readonly CheckBox ChooseAll = new CheckBox { AutoSize = true };
        internal readonly Label LabelKind = new Label { AutoSize = true };
        internal readonly CheckBox Bond = new CheckBox { AutoSize = true };
        internal readonly CheckBox Eurobonds = new CheckBox { AutoSize = true };

        private List<Subregion> _regions = new List<Subregion>();
        private List<Country> _countries = new List<Country>();
        /// <summary>
        /// The countries listed in <see cref="Countries"/>, in its order.
        /// </summary>
        private List<Country> _listed = new List<Country>();

        internal RegionChoice()
        {
            Regions.SelectedIndexChanged += (s, e) => ShowCountries();
            ChooseAll.CheckedChanged += (s, e) => Enumerable.Range(0, Countries.Items.Count).ToList().ForEach(i => Countries.SetItemChecked(i, ChooseAll.Checked));
        }

        /// <summary>
        /// Texts of the window's translations in the current language, the regions and the
        /// countries; no region is chosen yet.
        /// </summary>
        internal void Load(string formName)
        {
            string T(string key) => LocalizationProvider.Translate(formName, key);
            LabelRegion.Text = T("form_region");
            ChooseAll.Text = T("form_choose_all");
            LabelKind.Text = T("form_kind");
            Bond.Text = T("form_bond");
            Eurobonds.Text = T("form_eurobonds");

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
            _listed = _countries.Where(c => c.SubregionId == (Region?.Id ?? -1)).ToList();
            Countries.Items.Clear();
            _listed.ForEach(c => Countries.Items.Add(c.Name));
            ChooseAll.Checked = false;
        }

        internal Subregion Region => Regions.SelectedIndex < 0 ? null : _regions[Regions.SelectedIndex];

        internal List<Country> ChosenCountries => Countries.CheckedIndices.Cast<int>().Select(i => _listed[i]).ToList();

        /// <summary>
        /// The ids of the ticked kinds; none means every kind.
        /// </summary>
        internal List<int> KindIds => new[] { (Bond, KindBond), (Eurobonds, KindEurobonds) }.Where(c => c.Item1.Checked).Select(c => c.Item2).ToList();

        /// <summary>
        /// The one ticked kind for the sheet; both kinds or none print the sheet's own "all kinds" text.
        /// </summary>
        internal string KindsName => Bond.Checked != Eurobonds.Checked ? (Bond.Checked ? Bond : Eurobonds).Text + ";" : "";

        /// <summary>
        /// Names as the sheets' own "all kinds" text has them: "A; B;".
        /// </summary>
        internal static string Names(IEnumerable<string> names) => string.Join(" ", names.Select(c => c + ";"));
    }
}
