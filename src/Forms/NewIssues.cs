/*
 * The new-issues window: a region, the countries of that region to tick (with "choose all") and the
 * two issue kinds (RegionChoice). The button asks emissions/latest_placings for the ticked
 * countries, the region and the ticked kinds (ids joined with ";", no kind meaning every kind) and
 * hands the placings to Sheets.NewIssues. Regions and countries are read again each time the window
 * is shown, as their names follow the language.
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
        internal readonly RegionChoice Choice = new RegionChoice();
        internal readonly Button ButtonGetData = new Button { AutoSize = true };

        public NewIssues()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8) };
            panel.Controls.AddRange(new Control[] { Choice.LabelRegion, Choice.Regions, Choice.Countries, Choice.ChooseAll, Choice.LabelKind,
                Choice.Bond, Choice.Eurobonds, ButtonGetData });
            Controls.Add(panel);

            ButtonGetData.Click += (s, e) => GetData();
            VisibleChanged += (s, e) => { if (Visible) ShowLists(); };

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(330, 310);
        }

        /// <summary>
        /// Texts in the current language, the regions and the countries; no region is chosen yet.
        /// </summary>
        internal void ShowLists()
        {
            Text = LocalizationProvider.Translate(nameof(NewIssues), "form_title");
            ButtonGetData.Text = LocalizationProvider.Translate(nameof(NewIssues), "form_button");
            Choice.Load(nameof(NewIssues));
        }

        /// <summary>
        /// Checks the choice, loads the placings and fills the sheet.
        /// </summary>
        internal void GetData()
        {
            if (Choice.Region == null)
            {
                PopupProvider.Show(MessagePopup.Load(nameof(NewIssues), "form_no_region_chosen", "form_title"));
                return;
            }
            List<Country> countries = Choice.ChosenCountries;
            if (countries.Count == 0)
            {
                PopupProvider.Show(MessagePopup.Load(nameof(NewIssues), "form_no_country_chosen", "form_title"));
                return;
            }

            var list = RestEmissionsLoader.LoadLatestPlacingsData(string.Join(";", countries.Select(c => c.Id)), Choice.Region.Id.ToString(),
                string.Join(";", Choice.KindIds), out Response response);
            if (list == null)
            {
                PopupProvider.Show(MessagePopup.Notification("no_matches", "warning_caption"));
                return;
            }

            DialogResult = DialogResult.OK;
            new Sheets.NewIssues().Process(list, RegionChoice.Names(countries.Select(c => c.Name)), Choice.KindsName);
        }
    }
}
