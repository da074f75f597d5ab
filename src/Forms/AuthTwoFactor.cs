/*
 * The code step of signing in: Auth shows it modally when the service has e-mailed a code. Confirm
 * sends the login and password again with the code; the window closes with OK once the service
 * signs the user in, and stays open with the bad-code message otherwise.
 */
using System;
using System.Windows.Forms;
using ZenteVex.Helpers;
using ZenteVex.Localization;
using ZenteVex.REST.Helpers;

namespace ZenteVex.Forms
{
    /// <summary>
    /// Окно ввода кода подтверждения
    /// </summary>
    public class AuthTwoFactor : Form
    {
        internal readonly TextBox CodeBox = new TextBox { Width = 120 };
        internal readonly Button ConfirmButton = new Button { AutoSize = true };
        private readonly Label _codeLabel = new Label { AutoSize = true };
        private readonly Label _sentLabel = new Label { AutoSize = true };

        /// <summary>
        /// Логин и пароль из окна авторизации
        /// </summary>
        internal (string Login, string Password) Credentials;

        /// <summary>
        /// Ответ сервера на вход с кодом
        /// </summary>
        internal Response Response { get; private set; }

        public AuthTwoFactor()
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
            table.Controls.Add(_sentLabel);
            table.SetColumnSpan(_sentLabel, 2);
            table.Controls.AddRange(new Control[] { _codeLabel, CodeBox, new Label(), ConfirmButton });
            Controls.Add(table);
            ConfirmButton.Click += (s, e) => Confirm();
            AcceptButton = ConfirmButton;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible) return;
            Text = LocalizationProvider.Translate(nameof(AuthTwoFactor), "form_title");
            _sentLabel.Text = LocalizationProvider.Translate(nameof(AuthTwoFactor), "form_code_sended");
            _codeLabel.Text = LocalizationProvider.Translate(nameof(AuthTwoFactor), "form_code");
            ConfirmButton.Text = LocalizationProvider.Translate(nameof(AuthTwoFactor), "form_button");
            CodeBox.Text = "";
        }

        /// <summary>
        /// Вход с кодом подтверждения
        /// </summary>
        internal void Confirm()
        {
            Response = new REST.Includes.Pinger().Authorize(Credentials.Login, Credentials.Password, CodeBox.Text);
            if (string.IsNullOrEmpty(Response.Auth?.Login))
            {
                PopupProvider.Show(MessagePopup.Notification("authorization_error_bad_code", "error_caption"));
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
