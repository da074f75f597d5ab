/*
 * The issue-information window. The search button fills the identifier's list with the service's
 * suggestions for the text typed; "get data" takes the chosen suggestion, or else finds the issue
 * by the code typed, loads its data, quotes, payment schedule, offers and placements and hands
 * them to Sheets.Issue; "view on site" hands the issue's page on the site to the system's opener.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using ZenteVex.Helpers;
using ZenteVex.Localization;
using ZenteVex.REST.Data;
using ZenteVex.REST.DataLoaders;
using ZenteVex.REST.Helpers;

namespace ZenteVex.Forms
{
    /// <summary>
    /// Окно "Информация по эмиссии"
    /// </summary>
    public class Issue : Form
    {
        internal readonly Label labelIdentifier = new Label { AutoSize = true };
        internal readonly ComboBox comboIdentifier = new ComboBox { Width = 420, DisplayMember = "Document" };
        internal readonly Button buttonFind = new Button { AutoSize = true };
        internal readonly Button buttonGetData = new Button { AutoSize = true };
        internal readonly Button buttonView = new Button { AutoSize = true };

        public Issue()
        {
            var buttons = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
            buttons.Controls.AddRange(new Control[] { buttonFind, buttonGetData, buttonView });
            var panel = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(8) };
            panel.Controls.AddRange(new Control[] { labelIdentifier, comboIdentifier, buttons });
            Controls.Add(panel);

            buttonFind.Click += (s, e) => Find();
            buttonGetData.Click += (s, e) => GetData();
            buttonView.Click += (s, e) => View();

            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = buttonGetData;
            ApplyTexts();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible) ApplyTexts();
            base.OnVisibleChanged(e);
        }

        private void ApplyTexts()
        {
            Text = T("form_title");
            labelIdentifier.Text = T("form_label_identifier");
            buttonFind.Text = T("form_button_find_emission");
            buttonGetData.Text = T("form_button_get_data");
            buttonView.Text = T("form_button_view");
        }

        private static string T(string key) => LocalizationProvider.Translate(nameof(Issue), key);

        private static void Warn(string key) => PopupProvider.Show(MessagePopup.Load(nameof(Issue), key, "form_title"));

        /// <summary>Поиск эмиссии: подсказки сервиса по введенному тексту в список идентификатора</summary>
        internal void Find()
        {
            string text = comboIdentifier.Text.Trim();
            if (text.Length == 0) { Warn("form_message_specify_id"); return; }

            List<EmissionSuggest> found = RestEmissionsLoader.LoadSuggest(text, out Response response);
            if (found == null) { Warn("form_message_not_found"); return; }
            if (response.Response.Total > 1000) { Warn("form_message_found_more_1000"); return; }

            comboIdentifier.Items.Clear();
            comboIdentifier.Items.AddRange(found.ToArray());
            comboIdentifier.SelectedIndex = 0;
        }

        /// <summary>Id of the chosen suggestion, or of the issue whose code is typed; 0 after a message.</summary>
        private int FindEmissionId()
        {
            string text = comboIdentifier.Text.Trim();
            if (text.Length == 0) { Warn("form_message_specify_id"); return 0; }
            if (comboIdentifier.SelectedItem is EmissionSuggest suggest && suggest.Document == comboIdentifier.Text) return suggest.Id;

            EmissionFindData found = RestEmissionsLoader.LoadEmissionFindData(text, out Response _);
            if (found == null) NotFound();
            return found?.Id ?? 0;
        }

        private static void NotFound() => PopupProvider.Show(MessagePopup.Load(nameof(Issue), "emission_not_found", "emission_not_found_caption"));

        /// <summary>Получить данные: лист "GalnerelIssuePage" по выбранной эмиссии</summary>
        internal void GetData()
        {
            int id = FindEmissionId();
            if (id == 0) return;

            EmissionData emission = RestEmissionsLoader.LoadEmissionData(id, out Response _);
            if (emission == null) { NotFound(); return; }

            var quotesLast = RestEmissionsLoader.LoadEmissionTSQuotesLastData(id);
            var quotesRealtime = RestTsQuotationsLoader.LoadTsQuotesRealtimeByEmissionData(id);
            var mpQuotes = RestEmissionsLoader.LoadEmissionMpQuotesData(id);
            var flows = RestEmissionsLoader.LoadEmissionFlowData(id);
            var offerts = RestEmissionsLoader.LoadEmissionOffertsData(id);
            var tapIssues = RestEmissionsLoader.LoadEmissionTapIssuesData(id);

            DialogResult = DialogResult.OK;
            new Sheets.Issue().Process(emission, quotesLast, quotesRealtime, mpQuotes, flows, offerts, tapIssues);
        }

        /// <summary>Посмотреть эмиссию на сайте</summary>
        internal void View()
        {
            int id = FindEmissionId();
            if (id != 0) Process.Start(Language.CurrentLanguage.ToEmissionUri(id.ToString()));
        }
    }
}
