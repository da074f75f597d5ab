/*
 * The settings window of the ribbon's settings button: the system proxy or the user's HTTP, HTTPS
 * and SOCKS proxies with their login, developer mode with its Basic-auth login, and the language.
 * Save stores them through General.SaveSettings (which raises the proxy-changed flag) and switches
 * the language, which relabels the ribbon and is kept for the next start. The connection check stores them first, since the
 * user-proxy probe reads the stored settings, and asks Pinger. No cache exists to clear, so the
 * clear-cache button stays disabled.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenteVex.Helpers;
using ZenteVex.Libs;
using ZenteVex.Localization;
using ZenteVex.Settings;

namespace ZenteVex.Forms
{
    /// <summary>
    /// Окно настроек
    /// </summary>
    public class Settings : Form
    {
        /// <summary>
        /// When checked, the user's proxy fields are disabled. The stored host and port values stay
        /// as they are.
        /// </summary>
        internal readonly CheckBox SystemProxyBox = new CheckBox { AutoSize = true };
        internal readonly TextBox HttpHostBox = new TextBox { Width = 200 };
        /// <summary>
        /// The three port boxes accept 0 to 65535, the range of a TCP port.
        /// </summary>
        internal readonly NumericUpDown HttpPortBox = new NumericUpDown { Maximum = 65535, Width = 70 };
        internal readonly TextBox HttpsHostBox = new TextBox { Width = 200 };
        internal readonly NumericUpDown HttpsPortBox = new NumericUpDown { Maximum = 65535, Width = 70 };
        internal readonly TextBox SocksHostBox = new TextBox { Width = 200 };
        internal readonly NumericUpDown SocksPortBox = new NumericUpDown { Maximum = 65535, Width = 70 };
        /// <summary>
        /// The items are the enum values themselves, so Prepare can find a stored type with IndexOf
        /// and Store can cast SelectedItem back.
        /// </summary>
        internal readonly ComboBox SocksTypeBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        internal readonly CheckBox ProxyAuthBox = new CheckBox { AutoSize = true };
        internal readonly TextBox ProxyLoginBox = new TextBox { Width = 200 };
        internal readonly TextBox ProxyPasswordBox = new TextBox { Width = 200, UseSystemPasswordChar = true };
        internal readonly Button CheckButton = new Button { AutoSize = true };
        internal readonly ComboBox LanguageBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        internal readonly CheckBox DeveloperBox = new CheckBox { AutoSize = true };
        internal readonly TextBox DeveloperLoginBox = new TextBox { Width = 200 };
        internal readonly TextBox DeveloperPasswordBox = new TextBox { Width = 200, UseSystemPasswordChar = true };
        internal readonly Button SaveButton = new Button { AutoSize = true };
        internal readonly Button ClearCacheButton = new Button { AutoSize = true, Enabled = false };
        /// <summary>
        /// The group boxes shrink to their tables, and the form is auto-sized around them.
        /// </summary>
        private readonly GroupBox _proxyGroup = new GroupBox { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
        private readonly GroupBox _developerGroup = new GroupBox { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
        private readonly Label _proxyLoginLabel = new Label { AutoSize = true };
        private readonly Label _proxyPasswordLabel = new Label { AutoSize = true };
        private readonly Label _languageLabel = new Label { AutoSize = true };
        private readonly Label _developerLoginLabel = new Label { AutoSize = true };
        private readonly Label _developerPasswordLabel = new Label { AutoSize = true };

        public Settings()
        {
            SocksTypeBox.Items.AddRange(Enum.GetValues(typeof(EProxySocksType)).Cast<object>().ToArray());
            // LanguageBox is filled in the order of Language.ListLanguages, so an index in the box
            // is also an index in that list. Prepare and Save both rely on this.
            LanguageBox.Items.AddRange(Language.ListLanguages.Select(c => (object)c.ToInternalized()).ToArray());

            // The four columns are name, host, port, and SOCKS type. Blank labels fill the cells
            // that HTTP and HTTPS leave empty, so each proxy keeps to one row.
            var proxy = Table(4);
            proxy.Controls.Add(SystemProxyBox);
            proxy.SetColumnSpan(SystemProxyBox, 4);
            proxy.Controls.AddRange(new Control[] { new Label { Text = "HTTP", AutoSize = true }, HttpHostBox, HttpPortBox, new Label(),
                new Label { Text = "HTTPS", AutoSize = true }, HttpsHostBox, HttpsPortBox, new Label(),
                new Label { Text = "SOCKS", AutoSize = true }, SocksHostBox, SocksPortBox, SocksTypeBox });
            proxy.Controls.Add(ProxyAuthBox);
            proxy.SetColumnSpan(ProxyAuthBox, 4);
            // Two blanks finish each credential row. The last row's blank puts CheckButton under
            // the host column.
            proxy.Controls.AddRange(new Control[] { _proxyLoginLabel, ProxyLoginBox, new Label(), new Label(),
                _proxyPasswordLabel, ProxyPasswordBox, new Label(), new Label(), new Label(), CheckButton });
            _proxyGroup.Controls.Add(proxy);

            var developer = Table(2);
            developer.Controls.Add(DeveloperBox);
            developer.SetColumnSpan(DeveloperBox, 2);
            developer.Controls.AddRange(new Control[] { _developerLoginLabel, DeveloperLoginBox, _developerPasswordLabel, DeveloperPasswordBox });
            _developerGroup.Controls.Add(developer);

            var language = new FlowLayoutPanel { AutoSize = true };
            language.Controls.AddRange(new Control[] { _languageLabel, LanguageBox });
            var buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.AddRange(new Control[] { SaveButton, ClearCacheButton });
            // The main table sits at the top edge. The group tables keep the default 16-pixel
            // offset, which keeps them off the group's caption.
            var main = Table(1, 0);
            main.Controls.AddRange(new Control[] { _proxyGroup, language, _developerGroup, buttons });
            Controls.Add(main);

            // Any of the three switches can change which fields are usable, so each one recomputes
            // all of them.
            SystemProxyBox.CheckedChanged += (s, e) => UpdateEnabled();
            ProxyAuthBox.CheckedChanged += (s, e) => UpdateEnabled();
            DeveloperBox.CheckedChanged += (s, e) => UpdateEnabled();
            CheckButton.Click += (s, e) => CheckConnection();
            SaveButton.Click += (s, e) => Save();
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            // The form takes the size of its content, so a longer translation widens the window.
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        private static TableLayoutPanel Table(int columns, int top = 16) =>
            new TableLayoutPanel { Location = new Point(0, top), ColumnCount = columns, AutoSize = true, Padding = new Padding(6) };

        private static string Translate(string key) => LocalizationProvider.Translate(nameof(Settings), key);

        /// <summary>
        /// Every show reloads the stored values, so edits left unsaved when the window was last
        /// closed are dropped.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible) Prepare();
        }

        /// <summary>
        /// Тексты на текущем языке и сохранённые настройки
        /// </summary>
        internal void Prepare()
        {
            Text = Translate("form_title");
            _proxyGroup.Text = Translate("form_proxy_group");
            SystemProxyBox.Text = Translate("form_proxy_system");
            ProxyAuthBox.Text = Translate("form_proxy_auth");
            _proxyLoginLabel.Text = Translate("form_proxy_auth_login");
            _proxyPasswordLabel.Text = Translate("form_proxy_auth_password");
            CheckButton.Text = Translate("form_proxy_auth_check_button");
            _languageLabel.Text = Translate("form_language");
            _developerGroup.Text = Translate("form_developer_group");
            DeveloperBox.Text = Translate("form_developer_dev");
            _developerLoginLabel.Text = Translate("form_developer_login");
            _developerPasswordLabel.Text = Translate("form_developer_password");
            SaveButton.Text = Translate("form_save_button");
            ClearCacheButton.Text = Translate("form_clear_cache_button");

            SettingsDataReadonly settings = General.Settings;
            SystemProxyBox.Checked = settings.IsUseSystemProxy;
            HttpHostBox.Text = settings.HttpProxyHost;
            HttpPortBox.Value = settings.HttpProxyPort;
            HttpsHostBox.Text = settings.HttpsProxyHost;
            HttpsPortBox.Value = settings.HttpsProxyPort;
            SocksHostBox.Text = settings.SocksProxyHost;
            SocksPortBox.Value = settings.SocksProxyPort;
            // The stored number is cast to the enum and looked up. A value that is not among the
            // items gives -1 and no selection, and Store then writes 0.
            SocksTypeBox.SelectedIndex = SocksTypeBox.Items.IndexOf((EProxySocksType)settings.SocksProxyType);
            ProxyAuthBox.Checked = settings.IsNeedAuthorizationOnProxy;
            ProxyLoginBox.Text = settings.ProxyLogin;
            ProxyPasswordBox.Text = settings.ProxyPassword;
            DeveloperBox.Checked = settings.IsDeveloperMode;
            DeveloperLoginBox.Text = settings.BaseAuthLogin;
            DeveloperPasswordBox.Text = settings.BaseAuthPassword;
            // This index lines up with LanguageBox because both were built from
            // Language.ListLanguages.
            LanguageBox.SelectedIndex = Language.ListLanguages.IndexOf(Language.CurrentLanguage);
            // Setting Checked to its current value raises no CheckedChanged event, so the enabled
            // states are computed here once more.
            UpdateEnabled();
        }

        private void UpdateEnabled()
        {
            // ProxyAuthBox is also disabled under the system proxy, because its login belongs to
            // the user's own proxy.
            foreach (Control control in new Control[] { HttpHostBox, HttpPortBox, HttpsHostBox, HttpsPortBox, SocksHostBox, SocksPortBox, SocksTypeBox, ProxyAuthBox })
                control.Enabled = !SystemProxyBox.Checked;
            // The proxy login is usable only with a user proxy and with authorisation checked.
            ProxyLoginBox.Enabled = ProxyPasswordBox.Enabled = !SystemProxyBox.Checked && ProxyAuthBox.Checked;
            DeveloperLoginBox.Enabled = DeveloperPasswordBox.Enabled = DeveloperBox.Checked;
        }

        /// <summary>
        /// Сохраняет настройки из окна; вход в сервис ("запомнить меня") остаётся как был
        /// </summary>
        private void Store()
        {
            // The new settings start as a copy of the current ones, so any setting not shown in
            // this window keeps its value. Hosts are trimmed, but logins and passwords are stored
            // exactly as typed.
            General.SaveSettings(new SettingsData(General.Settings)
            {
                IsUseSystemProxy = SystemProxyBox.Checked,
                HttpProxyHost = HttpHostBox.Text.Trim(),
                HttpProxyPort = (int)HttpPortBox.Value,
                HttpsProxyHost = HttpsHostBox.Text.Trim(),
                HttpsProxyPort = (int)HttpsPortBox.Value,
                SocksProxyHost = SocksHostBox.Text.Trim(),
                SocksProxyPort = (int)SocksPortBox.Value,
                SocksProxyType = SocksTypeBox.SelectedItem is EProxySocksType socksType ? (int)socksType : 0,
                IsNeedAuthorizationOnProxy = ProxyAuthBox.Checked,
                ProxyLogin = ProxyLoginBox.Text,
                ProxyPassword = ProxyPasswordBox.Text,
                IsDeveloperMode = DeveloperBox.Checked,
                BaseAuthLogin = DeveloperLoginBox.Text,
                BaseAuthPassword = DeveloperPasswordBox.Text
            });
        }

        /// <summary>
        /// Проверка связи с сервисом через выбранный прокси
        /// </summary>
        internal void CheckConnection()
        {
            // The window's values are saved even if the user never presses Save, so a check
            // already changes the settings.
            Store();
            // The checkbox state picks the probe: the system proxy or the stored user proxy.
            bool connected = new REST.Includes.Pinger().GetConnectionStatusAcrossProxy(SystemProxyBox.Checked);
            PopupProvider.Show(MessagePopup.Load(nameof(Settings), connected ? "connection_status_ok" : "connection_status_bad", "form_title"));
        }

        /// <summary>
        /// Сохранение настроек и языка
        /// </summary>
        internal void Save()
        {
            Store();
            ELanguage language = Language.ListLanguages[LanguageBox.SelectedIndex];
            // Language work runs only on an actual change. The code is saved as ISO in the user
            // settings for the next start, and the ribbon controls are invalidated so they fetch
            // their labels again.
            if (language != Language.CurrentLanguage)
            {
                ThisAddIn.SetLanguage(language);
                Properties.Settings.Default.Language = language.ToISO();
                Properties.Settings.Default.Save();
                ZenteVex.Menu.Ribbon.InvalidateControls();
            }
            // Store has already run, so an OK result means the settings and the language have been
            // saved.
            DialogResult = DialogResult.OK;
        }
    }
}
