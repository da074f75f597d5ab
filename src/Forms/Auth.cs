/*
 * The sign-in window that the ribbon's auth button opens while nobody is signed in. Login sends the
 * login and password through Pinger.Authorize; when the service asks for the e-mailed code
 * (two_factor_auth_status_code 1) the AuthTwoFactor window takes it. On success the add-in is
 * signed in with the contact id of the answer, "remember me" is saved, and the ribbon is refreshed;
 * every failure gives its Notifications message.
 */
using System;
using System.Windows.Forms;
using ZenteVex.Helpers;
using ZenteVex.Localization;
using ZenteVex.REST.Helpers;
using ZenteVex.Settings;

namespace ZenteVex.Forms
{
    /// <summary>
    /// Окно авторизации
    /// </summary>
    public class Auth : Form
    {
        internal readonly TextBox LoginBox = new TextBox { Width = 220 };
        internal readonly TextBox PasswordBox = new TextBox { Width = 220, UseSystemPasswordChar = true };
        internal readonly CheckBox SaveBox = new CheckBox { AutoSize = true };
        internal readonly Button LoginButton = new Button { AutoSize = true };
        internal readonly AuthTwoFactor TwoFactor = new AuthTwoFactor();
        private readonly Label _loginLabel = new Label { AutoSize = true };
        private readonly Label _passwordLabel = new Label { AutoSize = true };

        public Auth()
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
            table.Controls.AddRange(new Control[] { _loginLabel, LoginBox, _passwordLabel, PasswordBox, new Label(), SaveBox, new Label(), LoginButton });
            Controls.Add(table);
            LoginButton.Click += (s, e) => Login();
            AcceptButton = LoginButton;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible) Prepare();
        }

        /// <summary>
        /// Тексты на текущем языке и сохранённые логин и пароль
        /// </summary>
        internal void Prepare()
        {
            Text = LocalizationProvider.Translate(nameof(Auth), "form_title");
            _loginLabel.Text = LocalizationProvider.Translate(nameof(Auth), "form_input_login");
            _passwordLabel.Text = LocalizationProvider.Translate(nameof(Auth), "form_input_password");
            SaveBox.Text = LocalizationProvider.Translate(nameof(Auth), "form_checkbox_save");
            LoginButton.Text = LocalizationProvider.Translate(nameof(Auth), "form_button_login");
            SaveBox.Checked = General.Settings.IsSaveAuth;
            if (SaveBox.Checked)
            {
                LoginBox.Text = General.Settings.UserLogin;
                PasswordBox.Text = General.Settings.UserPassword;
            }
        }

        /// <summary>
        /// Вход: логин и пароль, при необходимости код подтверждения
        /// </summary>
        internal void Login()
        {
            Response response = new REST.Includes.Pinger().Authorize(LoginBox.Text, PasswordBox.Text);
            if (response.Error.Number == 0 && response.Auth?.TwoFactorAuthStatusCode == 1)
            {
                TwoFactor.Credentials = (LoginBox.Text, PasswordBox.Text);
                if (TwoFactor.ShowDialog(this) != DialogResult.OK) return;
                response = TwoFactor.Response;
            }

            if (string.IsNullOrEmpty(response.Auth?.Login))
            {
                Logger.Instance.Warning($"Авторизация не удалась: {response.Error.Number} {response.Error.Text}", nameof(Auth));
                PopupProvider.Show(MessagePopup.Notification(ErrorKey(response.Error.Number), "error_caption"));
                return;
            }

            ThisAddIn.UserContactId = response.Auth.ContactId;
            ThisAddIn.IsAuthorized = true;
            General.SaveSettings(new SettingsData(General.Settings)
            {
                IsSaveAuth = SaveBox.Checked,
                UserLogin = SaveBox.Checked ? LoginBox.Text : "",
                UserPassword = SaveBox.Checked ? PasswordBox.Text : ""
            });
            ZenteVex.Menu.Ribbon.InvalidateControls();
            PopupProvider.Show(MessagePopup.Notification("authorization_success"));
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Сообщение по номеру ошибки сервиса
        /// </summary>
        private static string ErrorKey(int errorNumber)
        {
            switch (errorNumber)
            {
                case 100201: return "authorization_error_credentials";
                case 100204: return "authorization_error_empty_hash";
                case 100205: return "authorization_error_free_subscriber";
                default: return "authorization_error_unknown";
            }
        }
    }
}
