/*
 * Russian and English labels for the login form: title, login and password prompts, the sign-in
 * button and the remember-me box, under five keys that both fill methods write.
 */
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    public sealed class Auth
    {
        public Auth()
        {
        }

        private void FillRussian()
        {
            _translation["form_title"] = "Авторизация";
            _translation["form_input_login"] = "Логин:";
            _translation["form_input_password"] = "Пароль:";
            _translation["form_button_login"] = "Войти";
            _translation["form_checkbox_save"] = "Запомнить меня";
        }

        private void FillEnglish()
        {
            _translation["form_title"] = "Authorization";
            _translation["form_input_login"] = "Login:";
            _translation["form_input_password"] = "Password:";
            _translation["form_button_login"] = "Enter";
            _translation["form_checkbox_save"] = "Remember me";
        }

        /// <summary>
        /// Empty until a fill method runs; a second fill overwrites the same five keys.
        /// </summary>
        private Dictionary<string, string> _translation = new Dictionary<string, string>();
    }
}
