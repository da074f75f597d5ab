/*
 * The about window of the ribbon's about button: the add-in's version, this month's datapoints
 * while signed in (the service's latest month), links to the user's guide and to the add-in's page
 * on the site, sending the log to the service and opening its folder, and the update check: the
 * version file against this version, the question, then AddInUpdate downloads and starts the
 * installer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ZenteVex.Helpers;
using ZenteVex.Localization;
using ZenteVex.REST.DataLoaders;
using ZenteVex.REST.Helpers;
using ZenteVex.Settings;

namespace ZenteVex.Forms
{
    /// <summary>
    /// Окно "О программе"
    /// </summary>
    public class About : Form
    {
        internal readonly Label VersionValue = new Label { AutoSize = true };
        internal readonly Label DatapointsValue = new Label { AutoSize = true };
        internal readonly LinkLabel GuideLink = new LinkLabel { AutoSize = true };
        internal readonly LinkLabel SiteLink = new LinkLabel { AutoSize = true };
        internal readonly Button SendLogButton = new Button { AutoSize = true };
        internal readonly Button OpenLogFolderButton = new Button { AutoSize = true };
        internal readonly Button CheckUpdatesButton = new Button { AutoSize = true };
        private readonly Label _description = new Label { AutoSize = true };
        private readonly Label _version = new Label { AutoSize = true };
        private readonly Label _datapoints = new Label { AutoSize = true };
        private readonly Label _datapointsInfo = new Label { AutoSize = true };
        private readonly Label _copyrighted = new Label { AutoSize = true };
        private readonly Label _copyrightedText = new Label { AutoSize = true };

        public About()
        {
            // Two columns: each row below is either a caption with its value or a single control
            // that spans both columns.
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
            // Rows are added in order and the table fills cells left to right. A two-control row
            // therefore fills one table row exactly, and a one-control row is given a span of two
            // so the next row starts on a fresh line.
            foreach (var row in new[] { new Control[] { _description }, new Control[] { _version, VersionValue }, new Control[] { _datapoints, DatapointsValue },
                         new Control[] { _datapointsInfo }, new Control[] { GuideLink }, new Control[] { _copyrighted, _copyrightedText }, new Control[] { SiteLink },
                         new Control[] { SendLogButton, OpenLogFolderButton }, new Control[] { CheckUpdatesButton } })
            {
                table.Controls.AddRange(row);
                // Without the span, a single control would take only the first cell. The next
                // row's first control would then slide into the second cell and shift every pair
                // after it.
                if (row.Length == 1) table.SetColumnSpan(row[0], 2);
            }
            Controls.Add(table);

            // The handlers only forward to the internal methods below, which hold all the logic.
            GuideLink.LinkClicked += (s, e) => OpenGuide();
            SiteLink.LinkClicked += (s, e) => OpenSite();
            SendLogButton.Click += (s, e) => SendLog();
            OpenLogFolderButton.Click += (s, e) => OpenLogFolder();
            CheckUpdatesButton.Click += (s, e) => CheckUpdates();
            // This makes a fixed-size dialog centred on its owner, with no taskbar entry.
            // GrowAndShrink lets the window fit the table whatever the length of the translated
            // texts.
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        /// <summary>
        /// Every key is looked up in the About section of the translations.
        /// </summary>
        private static string Translate(string key) => LocalizationProvider.Translate(nameof(About), key);

        /// <summary>
        /// Prepare runs each time the window becomes visible, not when it is hidden. Texts and
        /// values are therefore current for the language and sign-in state at each showing.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible) Prepare();
        }

        /// <summary>
        /// Тексты на текущем языке, версия и датапоинты
        /// </summary>
        internal void Prepare()
        {
            Text = Translate("form_title");
            _description.Text = Translate("form_description");
            _version.Text = Translate("form_version");
            _datapoints.Text = Translate("form_datapoints");
            _datapointsInfo.Text = Translate("form_datapoints_info");
            GuideLink.Text = Translate("form_guide");
            _copyrighted.Text = Translate("form_copyrighted");
            _copyrightedText.Text = Translate("form_copyrighted_text");
            SiteLink.Text = Translate("form_url");
            SendLogButton.Text = Translate("form_button_send_log");
            OpenLogFolderButton.Text = Translate("form_button_open_log_folder");
            CheckUpdatesButton.Text = Translate("form_button_check_updates");
            // This is the executing assembly's version, the same one CheckUpdates compares against
            // the service's version.
            VersionValue.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // When signed in, the monthly entries are ordered by date and the last one's Value is
            // shown; for example, entries for March and April show April's value. A null list
            // gives an empty text, as does being signed out.
            DatapointsValue.Text = ThisAddIn.IsAuthorized
                ? RestSupport.GetMonthlyDatapoints(out Response _)?.OrderBy(c => c.DateTime).Last().Value ?? ""
                : "";
        }

        /// <summary>
        /// Руководство пользователя на языке интерфейса
        /// </summary>
        internal void OpenGuide()
        {
            // The path starts with a slash, so it replaces whatever path the base URI in General
            // has and keeps only its scheme and host.
            ZenteVex.Menu.Ribbon.ShowDirectoryFile(new Uri(General.UriDataGalnerel, "/files/addin/zentevex_users_guide_").AbsoluteUri);
        }

        /// <summary>
        /// Страница надстройки на сайте
        /// </summary>
        internal void OpenSite()
        {
            // The page address depends on the current interface language.
            Process.Start(Language.CurrentLanguage.ToAddInUri());
        }

        /// <summary>
        /// The folder text is appended directly after the translated message with no separator, and
        /// some callers add a space themselves. The caption is always the window title.
        /// </summary>
        private void ShowLogMessage(string key, string folder = "")
        {
            PopupProvider.Show(new MessagePopup(Translate(key) + folder, Translate("form_title")));
        }

        /// <summary>
        /// Отправка лога в сервис
        /// </summary>
        internal void SendLog()
        {
            // Sending needs a session; when signed out, the message shows the log folder path
            // instead.
            if (!ThisAddIn.IsAuthorized)
            {
                ShowLogMessage("form_log_message_auth_error", Logger.LogDirectory);
                return;
            }
            // If there is no log file yet, there is nothing to send.
            if (!File.Exists(Logger.LogFilePath))
            {
                ShowLogMessage("form_log_message_not_found_file");
                return;
            }

            Response response;
            try
            {
                // The file's creation and last-write times in UTC, converted to Unix seconds, give
                // the start and end of the period the log covers. Because the times are UTC, the
                // local time zone does not shift them.
                long start = new DateTimeOffset(File.GetCreationTimeUtc(Logger.LogFilePath)).ToUnixTimeSeconds();
                long end = new DateTimeOffset(File.GetLastWriteTimeUtc(Logger.LogFilePath)).ToUnixTimeSeconds();
                // An exception from reading the file times or from the request itself lands in the
                // catch below.
                response = new REST.Support().ClientRtLog(start, end, Logger.LogFilePath);
            }
            catch (Exception exc)
            {
                Logger.Instance.Error($"Ошибка при отправке лога:{Environment.NewLine}{exc}", nameof(About));
                ShowLogMessage("form_log_message_send_error", " " + Logger.LogDirectory);
                return;
            }

            // An error number above zero, or an answer with no items, counts as a failed send, and
            // the message then includes the log folder.
            if (response.Error.Number > 0 || response.Response.Items.Count == 0)
                ShowLogMessage("form_log_message_error", Logger.LogDirectory);
            else
                ShowLogMessage("form_log_message_success");
        }

        /// <summary>
        /// Открывает папку с логом
        /// </summary>
        internal void OpenLogFolder()
        {
            try
            {
                // Starting a process with a directory path opens it in the shell's file browser.
                // On failure the message is logged and the path is shown to the user.
                Process.Start(Logger.LogDirectory);
            }
            catch (Exception exc)
            {
                Logger.Instance.Error(exc.Message, nameof(About));
                ShowLogMessage("form_log_message_open_folder_error", " " + Logger.LogDirectory);
            }
        }

        /// <summary>
        /// Проверка обновлений: версия из файла описания против версии add-in
        /// </summary>
        internal void CheckUpdates()
        {
            // The first item of the answer carries a version field and one installer address per
            // language.
            Response info = new REST.Dictionary().VersionInfo();
            // A service error and a version string that cannot be parsed both end in the same
            // update error message.
            if (info.Error.Number > 0 || !Version.TryParse(info.Response.Items[0]["version"], out Version latest))
            {
                PopupProvider.Show(MessagePopup.Load(nameof(AddInUpdate), "error_update_text", "error_title"));
                return;
            }
            // Versions compare component by component, so 1.2.10 is newer than 1.2.9; an equal or
            // older latest version means there is nothing to install.
            if (latest <= Assembly.GetExecutingAssembly().GetName().Version)
            {
                PopupProvider.Show(MessagePopup.Load(nameof(AddInUpdate), "no_updates", "need_update_title"));
                return;
            }
            // Any answer to the question other than Yes stops here.
            if (PopupProvider.Show(MessagePopup.Load(nameof(AddInUpdate), "available_update_text", "need_update_title", MessageBoxButtons.YesNo, MessageBoxIcon.Question)) != DialogResult.Yes)
                return;

            // The current language's installer address comes from the same item. AddInUpdate
            // downloads and starts it when shown, and using disposes the window once the modal
            // dialog returns.
            using (var update = new AddInUpdate { Url = info.Response.Items[0][I18N.I18NExtensions.ToLastVersionInfoParamName(I18N.Language.CurrentLanguage)] })
                update.ShowDialog(this);
        }
    }
}
