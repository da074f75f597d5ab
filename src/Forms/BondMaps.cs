/*
 * The bond maps window: a preset map, one of the user's maps, or a benchmark on a date, written
 * with its chart into Sheets.BondMaps, BondUserMaps or Benchmarks. The three lists follow the
 * language and the signed-in user, so they are loaded again each time the window is shown. GetData
 * fetches the chosen map, keeps the window open with a message when nothing comes back, and
 * otherwise closes it and hands the rows to the sheet.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZenteVex.Helpers;
using ZenteVex.Localization;
using ZenteVex.REST.Data;
using ZenteVex.REST.DataLoaders;

namespace ZenteVex.Forms
{
    /// <summary>
    /// Окно "Карты рынка"
    /// </summary>
    public class BondMaps : Form
    {
        internal readonly RadioButton rbBondMap = new RadioButton { AutoSize = true, Checked = true };
        internal readonly RadioButton rbMyBondMap = new RadioButton { AutoSize = true };
        internal readonly RadioButton rbBenchmark = new RadioButton { AutoSize = true };
        internal readonly ComboBox cbBondMap = NewList(), cbMyBondMap = NewList(), cbBenchmark = NewList();
        internal readonly MaskedTextBox tbDate = new MaskedTextBox { Culture = CultureInfo.InvariantCulture, Width = 100 };
        internal readonly CheckBox chRemoveOutliers = new CheckBox { AutoSize = true, Checked = true };
        internal readonly CheckBox chShowLabels = new CheckBox { AutoSize = true };
        internal readonly Button btnGetData = new Button { AutoSize = true };

        public BondMaps()
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            table.Controls.Add(rbBondMap, 0, 0);
            table.Controls.Add(cbBondMap, 1, 0);
            table.Controls.Add(rbMyBondMap, 0, 1);
            table.Controls.Add(cbMyBondMap, 1, 1);
            table.Controls.Add(rbBenchmark, 0, 2);
            table.Controls.Add(cbBenchmark, 1, 2);
            table.Controls.Add(tbDate, 1, 3);
            table.Controls.Add(chRemoveOutliers, 1, 4);
            table.Controls.Add(chShowLabels, 1, 5);
            table.Controls.Add(btnGetData, 1, 6);
            Controls.Add(table);

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(640, 250);
            AcceptButton = btnGetData;

            // The benchmark sheet draws its chart with fixed options, so the two boxes apply to maps only.
            rbBenchmark.CheckedChanged += (s, e) => chRemoveOutliers.Enabled = chShowLabels.Enabled = !rbBenchmark.Checked;
            btnGetData.Click += (s, e) => GetData();
            VisibleChanged += (s, e) =>
            {
                if (!Visible) return;
                Text = T("form_title");
                rbBondMap.Text = T("form_bondmap_radiobutton");
                rbMyBondMap.Text = T("form_my_bondmap_radiobutton");
                rbBenchmark.Text = T("form_benchmark_radiobutton");
                chRemoveOutliers.Text = T("form_remove_outliers_checkBox");
                chShowLabels.Text = T("form_show_labels_checkBox");
                btnGetData.Text = T("form_button");
                tbDate.Mask = Language.CurrentLanguage.ToDateMask();
                tbDate.Text = DateTime.Today.ToString(Language.CurrentLanguage.ToDateFormat(), CultureInfo.InvariantCulture);
                LoadLists();
            };
        }

        /// <summary>
        /// Загрузить списки карт рынка, карт пользователя и бенчмарков
        /// </summary>
        internal void LoadLists()
        {
            var maps = RestBondMapsLoader.LoadPreconfiguredData(out _);
            var userMaps = RestBondMapsLoader.LoadCustomData(out var userMapsResponse);
            var benchmarks = RestBondMapsLoader.LoadBenchmarksSupportedListData(out _);
            Fill(cbBondMap, maps);
            Fill(cbMyBondMap, userMaps);
            Fill(cbBenchmark, benchmarks);

            // An empty list of the user's maps is no failure: form_empty_user_map_list tells of it when such a map is asked for.
            if (maps == null || benchmarks == null || userMapsResponse?.Response == null || userMapsResponse.Error?.Number > 0)
            {
                PopupProvider.Show(MessagePopup.Load(nameof(BondMaps), "form_load_select_error"));
            }
        }

        /// <summary>
        /// Получить данные выбранной карты и вывести их на лист
        /// </summary>
        internal void GetData()
        {
            if (rbBondMap.Checked && cbBondMap.SelectedItem is BondMapsItem map)
            {
                var list = RestBondMapsLoader.LoadBondmapListEmissionsData(map.Id, out _);
                if (NoChartData(list)) return;
                DialogResult = DialogResult.OK;
                new Sheets.BondMaps().Process(list, map.Name, "bondMap", chRemoveOutliers.Checked, chShowLabels.Checked);
            }
            else if (rbMyBondMap.Checked)
            {
                if (!(cbMyBondMap.SelectedItem is BondMapsItem userMap))
                {
                    PopupProvider.Show(MessagePopup.Load(nameof(BondMaps), "form_empty_user_map_list"));
                    return;
                }
                // The map's stored search, asked for the short set of fields the user map sheet reads.
                var query = string.IsNullOrEmpty(userMap.Query) ? new JObject() : JObject.Parse(userMap.Query);
                query["fields"] = new JArray(EmissionSearch.GetFieldsForShortRequest());
                var list = RestEmissionsLoader.LoadSearch(query.ToString(Formatting.None), out _);
                if (NoChartData(list)) return;
                DialogResult = DialogResult.OK;
                new Sheets.BondUserMaps().Process(list, userMap.Name, "bondUserMap", chRemoveOutliers.Checked, chShowLabels.Checked);
            }
            else if (rbBenchmark.Checked && cbBenchmark.SelectedItem is BondMapsItem benchmark)
            {
                if (!DateTime.TryParseExact(tbDate.Text, Language.CurrentLanguage.ToDateFormat(), CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                {
                    PopupProvider.Show(MessagePopup.Notification("warning_incorrect_date", "warning_caption"));
                    return;
                }
                var list = RestBondMapsLoader.LoadBenchmarkValuesData(benchmark.Id, date.ToString("yyyy-MM-dd"), out _);
                if (NoChartData(list)) return;
                DialogResult = DialogResult.OK;
                new Sheets.Benchmarks().Process(list, benchmark.Name, tbDate.Text);
            }
        }

        private static bool NoChartData<T>(List<T> list)
        {
            if (list != null && list.Count > 0) return false;
            PopupProvider.Show(MessagePopup.Notification("no_chart_data", "warning_caption"));
            return true;
        }

        private static void Fill(ComboBox comboBox, List<BondMapsItem> items)
        {
            comboBox.Items.Clear();
            comboBox.Items.AddRange((items ?? new List<BondMapsItem>()).ToArray());
            if (comboBox.Items.Count > 0) comboBox.SelectedIndex = 0;
        }

        private static ComboBox NewList() => new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name", Width = 420 };

        private static string T(string key) => LocalizationProvider.Translate(nameof(BondMaps), key);
    }
}
