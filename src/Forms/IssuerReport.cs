/*
 * The issuer report window (the ribbon shows it in Russian only): an issuer found by name, TIN,
 * OGRN or LEI, or by the code of one of its bonds or shares; the report types; the period. Find
 * fills the list of issuers; GetData fetches the nomenclature and the checked reports of the
 * chosen issuer and hands them to Sheets.IssuerReport, or keeps the window open with a message when
 * nothing comes back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ZenteVex.Helpers;
using ZenteVex.Localization;
using ZenteVex.REST.Data;
using ZenteVex.REST.DataLoaders;

namespace ZenteVex.Forms
{
    /// <summary>
    /// Окно "Отчетность РСБУ и МСФО"
    /// </summary>
    public class IssuerReport : Form
    {
        /// <summary>
        /// The three labels start empty; the VisibleChanged handler below fills their texts in the
        /// current language each time the window is shown.
        /// </summary>
        internal readonly Label lblIssuer = NewLabel(), lblReport = NewLabel(), lblPeriod = NewLabel();
        /// <summary>
        /// rbByName and rbByCode sit directly in the table, so WinForms makes them one radio group:
        /// exactly one search mode is checked, by name to start with.
        /// </summary>
        internal readonly RadioButton rbByName = new RadioButton { AutoSize = true, Checked = true };
        internal readonly RadioButton rbByCode = new RadioButton { AutoSize = true };
        /// <summary>
        /// rbBond and rbStock share their own row panel, so they form a second radio group apart
        /// from name/code; both start disabled because the name search is checked first.
        /// </summary>
        internal readonly RadioButton rbBond = new RadioButton { AutoSize = true, Checked = true, Enabled = false };
        internal readonly RadioButton rbStock = new RadioButton { AutoSize = true, Enabled = false };
        internal readonly TextBox tbQuery = new TextBox { Width = 300 };
        internal readonly Button btnFind = new Button { AutoSize = true };
        /// <summary>
        /// DisplayMember makes the list show each issuer's Name, while SelectedItem stays the whole
        /// object that GetData reads.
        /// </summary>
        internal readonly ListBox lbIssuers = new ListBox { DisplayMember = "Name", Width = 520, Height = 90 };
        internal readonly CheckBox chRsbuBalance = NewReport(), chRsbuFinance = NewReport(), chMsfoReal = NewReport(), chMsfoFinance = NewReport(), chCashFlow = NewReport();
        internal readonly MaskedTextBox tbFrom = NewDate(), tbTo = NewDate();
        /// <summary>
        /// It stays disabled until the update handler sees both a chosen issuer and at least one
        /// checked report.
        /// </summary>
        internal readonly Button btnGetData = new Button { AutoSize = true, Enabled = false };

        public IssuerReport()
        {
            // With one column, each control added below takes the next row, so the order of the
            // Add calls is the order on screen.
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(8) };
            table.Controls.Add(lblIssuer);
            table.Controls.Add(rbByName);
            table.Controls.Add(rbByCode);
            // Bond or share is a group of its own under the search by code.
            table.Controls.Add(Row(rbBond, rbStock));
            table.Controls.Add(Row(tbQuery, btnFind));
            table.Controls.Add(lbIssuers);
            table.Controls.Add(lblReport);
            table.Controls.Add(chRsbuBalance);
            table.Controls.Add(chRsbuFinance);
            table.Controls.Add(chMsfoReal);
            table.Controls.Add(chMsfoFinance);
            table.Controls.Add(chCashFlow);
            table.Controls.Add(Row(lblPeriod, tbFrom, tbTo));
            table.Controls.Add(btnGetData);
            Controls.Add(table);

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(560, 520);

            // The bond/share choice only matters for a search by code, so the pair is enabled
            // exactly while rbByCode is checked.
            rbByCode.CheckedChanged += (s, e) => rbBond.Enabled = rbStock.Enabled = rbByCode.Checked;
            btnFind.Click += (s, e) => Find();
            btnGetData.Click += (s, e) => GetData();
            // Data can be asked for once an issuer is chosen and a report type is checked.
            EventHandler update = (s, e) => btnGetData.Enabled = lbIssuers.SelectedItem != null && Reports().Any();
            lbIssuers.SelectedIndexChanged += update;
            foreach (var report in new[] { chRsbuBalance, chRsbuFinance, chMsfoReal, chMsfoFinance, chCashFlow })
                report.CheckedChanged += update;
            // Texts and dates are set again on every show, so a language changed since the last
            // opening is used for the labels, the mask and the date format.
            VisibleChanged += (s, e) =>
            {
                // Hiding the window also raises VisibleChanged; returning here keeps the fields as
                // they were.
                if (!Visible) return;
                Text = T("form_title");
                lblIssuer.Text = T("form_issuer");
                rbByName.Text = T("form_issuer_by_name");
                rbByCode.Text = T("form_issuer_by_code");
                rbBond.Text = T("form_issuer_find_by_bond");
                rbStock.Text = T("form_issuer_find_by_stock");
                btnFind.Text = T("form_issuer_find");
                lblReport.Text = T("form_report");
                chRsbuBalance.Text = T("form_report_rsbu_balance");
                chRsbuFinance.Text = T("form_report_rsbu_finance");
                chMsfoReal.Text = T("form_report_msfo_real");
                chMsfoFinance.Text = T("form_report_msfo_finance");
                chCashFlow.Text = T("form_report_cash_flow");
                lblPeriod.Text = T("form_period");
                btnGetData.Text = T("form_button");
                // The mask and the format both come from the current language, and GetData parses
                // with the same format, so text typed into the mask parses back to a date.
                var format = Language.CurrentLanguage.ToDateFormat();
                tbFrom.Mask = tbTo.Mask = Language.CurrentLanguage.ToDateMask();
                // The default period starts on 1 January three years back: in year Y it runs from
                // 1 January of Y−3 to today. InvariantCulture keeps the digits and separators to
                // the format alone.
                tbFrom.Text = new DateTime(DateTime.Today.Year - 3, 1, 1).ToString(format, CultureInfo.InvariantCulture);
                tbTo.Text = DateTime.Today.ToString(format, CultureInfo.InvariantCulture);
            };
        }

        /// <summary>
        /// Найти эмитентов по наименованию или по коду выпуска
        /// </summary>
        internal void Find()
        {
            // Surrounding spaces are dropped before the length check, so "  ab " counts as two
            // characters and is refused.
            var query = tbQuery.Text.Trim();
            if (query.Length < 3)
            {
                PopupProvider.Show(MessagePopup.Load(nameof(IssuerReport), "form_issuer_search_minimum_length"));
                return;
            }
            // A bond's and a share's code go to the same lookup, which finds the issuer of either.
            var issuers = rbByName.Checked
                ? RestEmitentsLoader.LoadSuggestData(query, out var response)
                : RestEmitentsLoader.LoadInfoByEmissionCodeData(query, out response);
            // The old results are cleared before the result is checked, so a failed or empty
            // search leaves no issuer from an earlier search to choose.
            lbIssuers.Items.Clear();
            if (issuers == null)
            {
                // A missing response or a positive error number means the request failed;
                // otherwise the service answered but found no issuer.
                var failed = response?.Response == null || response.Error?.Number > 0;
                PopupProvider.Show(MessagePopup.Load(nameof(IssuerReport), failed ? "form_load_select_error" : "form_issuer_search_not_found"));
                return;
            }
            lbIssuers.Items.AddRange(issuers.ToArray());
            // Selecting the first issuer raises SelectedIndexChanged, which enables the button if
            // a report is already checked.
            lbIssuers.SelectedIndex = 0;
        }

        /// <summary>
        /// Получить отчетность выбранного эмитента и вывести ее на лист
        /// </summary>
        internal void GetData()
        {
            var reports = Reports();
            // This repeats the button's condition, so a direct call without an issuer or any
            // report does nothing.
            if (!(lbIssuers.SelectedItem is EmitentSuggest issuer) || reports.Count == 0) return;
            var format = Language.CurrentLanguage.ToDateFormat();
            // Both dates must match the format exactly, and a start after the end is refused.
            // Equal dates give a one-day period.
            if (!DateTime.TryParseExact(tbFrom.Text, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var from)
                || !DateTime.TryParseExact(tbTo.Text, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out var to)
                || from > to)
            {
                PopupProvider.Show(MessagePopup.Notification("warning_incorrect_date", "warning_caption"));
                return;
            }
            // Whatever the window's format, the service receives ISO dates, for example
            // "2021-01-01".
            string dateStart = from.ToString("yyyy-MM-dd"), dateEnd = to.ToString("yyyy-MM-dd");

            // One request covers the nomenclature of every checked report: their enum values
            // joined with ";", so reports with values a and b give "a;b".
            var nomenclature = RestFinReportsLoader.LoadNomenclatureData(string.Join(";", reports.Select(r => (int)r)), out _);
            var rest = new REST.FinReports();
            var data = new Dictionary<EIssuerReport, List<Dictionary<string, string>>>();
            // One request goes out per checked report. The chain maps each one to its endpoint,
            // and any value not named earlier falls to CashFlow.
            foreach (var report in reports)
            {
                var response = report == EIssuerReport.RsbuBalance ? rest.RsbuBalance(issuer.Id, dateStart, dateEnd)
                    : report == EIssuerReport.RsbuProfitAndLoss ? rest.RsbuProfitAndLoss(issuer.Id, dateStart, dateEnd)
                    : report == EIssuerReport.MsfoRealSector ? rest.MsfoRealSector(issuer.Id, dateStart, dateEnd)
                    : report == EIssuerReport.MsfoFinSector ? rest.MsfoFinSector(issuer.Id, dateStart, dateEnd)
                    : rest.CashFlow(issuer.Id, dateStart, dateEnd);
                // A failed request or an empty response leaves null for that report rather than
                // skipping it.
                data[report] = response?.Response?.Items;
            }
            // Nothing is drawn unless there is a nomenclature and at least one report has rows.
            // Otherwise the window stays open with a message.
            if (nomenclature == null || data.Values.All(items => items == null || items.Count == 0))
            {
                PopupProvider.Show(MessagePopup.Notification("no_matches", "warning_caption"));
                return;
            }
            // The dictionary holds only the checked reports, so Items gives null for each
            // unchecked one.
            List<Dictionary<string, string>> Items(EIssuerReport report) => data.TryGetValue(report, out var items) ? items : null;

            DialogResult = DialogResult.OK;
            // The title lists the checked reports in window order, through the translation keys
            // "report_" plus the enum value. The row lists follow the fixed order that Process
            // expects, which is not the order of the window.
            new Sheets.IssuerReport().Process(issuer.Name, string.Join("; ", reports.Select(r => T("report_" + (int)r))), dateStart, dateEnd, nomenclature,
                Items(EIssuerReport.MsfoRealSector), Items(EIssuerReport.MsfoFinSector), Items(EIssuerReport.RsbuBalance),
                Items(EIssuerReport.RsbuProfitAndLoss), Items(EIssuerReport.CashFlow));
        }

        /// <summary>
        /// Отмеченные типы отчетности, в порядке окна
        /// </summary>
        private List<EIssuerReport> Reports()
        {
            // The order here drives both the nomenclature id list and the report names in the
            // sheet title.
            var reports = new List<EIssuerReport>();
            if (chRsbuBalance.Checked) reports.Add(EIssuerReport.RsbuBalance);
            if (chRsbuFinance.Checked) reports.Add(EIssuerReport.RsbuProfitAndLoss);
            if (chMsfoReal.Checked) reports.Add(EIssuerReport.MsfoRealSector);
            if (chMsfoFinance.Checked) reports.Add(EIssuerReport.MsfoFinSector);
            if (chCashFlow.Checked) reports.Add(EIssuerReport.CashFlow);
            return reports;
        }

        /// <summary>
        /// An auto-sized flow panel puts several controls in one table row. For radio buttons it is
        /// also their own group.
        /// </summary>
        private static FlowLayoutPanel Row(params Control[] controls)
        {
            var row = new FlowLayoutPanel { AutoSize = true };
            row.Controls.AddRange(controls);
            return row;
        }

        private static Label NewLabel() => new Label { AutoSize = true };

        private static CheckBox NewReport() => new CheckBox { AutoSize = true };

        /// <summary>
        /// InvariantCulture makes the mask's literal characters match the invariant formatting used
        /// for the dates.
        /// </summary>
        private static MaskedTextBox NewDate() => new MaskedTextBox { Culture = CultureInfo.InvariantCulture, Width = 90 };

        /// <summary>
        /// Keys are looked up in this form's own translations.
        /// </summary>
        private static string T(string key) => LocalizationProvider.Translate(nameof(IssuerReport), key);
    }
}
