/*
 * Holds the display text for a settings form, covering proxy, language and developer options and
 * the connection-check result messages, in Russian and English. Settings derives from Dictionary
 * and keeps its own string-to-string map. Each fill method writes the same fifteen keys into that
 * map, so whichever one runs last sets the language of every entry.
 */
using System;
using System.Collections.Generic;

namespace ZenteVex.I18N.Translations
{
    public sealed class Settings : Dictionary
    {
        /// <summary>
        /// Keys are form-element and status identifiers, and values are display strings. The map
        /// starts empty, so a lookup made before either fill method runs finds no key.
        /// </summary>
        private Dictionary<string, string> _translation = new Dictionary<string, string>();

        public Settings() : base("")
        {
        }

        /// <summary>
        /// Indexer assignment adds or overwrites, so running this after FillEnglish replaces all
        /// fifteen values instead of throwing on duplicate keys.
        /// </summary>
        private void FillRussian()
        {
            _translation["form_title"] = "Настройки";
            _translation["form_proxy_group"] = "Настройки прокси-сервера";
            _translation["form_proxy_system"] = "Использовать системные настройки";
            _translation["form_proxy_auth"] = "Для подключения необходима авторизация";
            _translation["form_proxy_auth_login"] = "Логин:";
            _translation["form_proxy_auth_password"] = "Пароль:";
            _translation["form_proxy_auth_check_button"] = "Проверить работу";
            _translation["form_language"] = "Язык:";
            _translation["form_developer_group"] = "Настройки разработчика";
            _translation["form_developer_dev"] = "Использовать DEV (базовая авторизация)";
            _translation["form_developer_login"] = "Логин:";
            _translation["form_developer_password"] = "Пароль:";
            _translation["form_save_button"] = "Сохранить";
            _translation["connection_status_ok"] = "Ответ от сервера получен.";
            // Environment.NewLine splits the message into two lines using the platform's line
            // ending.
            _translation["connection_status_bad"] = "Не удалось получить ответ от сервера." + Environment.NewLine + "Пожалуйста, проверьте настройки соединения.";
        }

        /// <summary>
        /// Uses exactly the keys of FillRussian, so a key added to only one method would exist in
        /// only one language.
        /// </summary>
        private void FillEnglish()
        {
            _translation["form_title"] = "Settings";
            _translation["form_proxy_group"] = "Proxy settings";
            _translation["form_proxy_system"] = "Use system settings";
            _translation["form_proxy_auth"] = "Authorization required";
            _translation["form_proxy_auth_login"] = "Login:";
            _translation["form_proxy_auth_password"] = "Password:";
            _translation["form_proxy_auth_check_button"] = "Check connection";
            _translation["form_language"] = "Language:";
            _translation["form_developer_group"] = "Developer settings";
            _translation["form_developer_dev"] = "Use DEV (basic authorization)";
            _translation["form_developer_login"] = "Login:";
            _translation["form_developer_password"] = "Password:";
            _translation["form_save_button"] = "Save";
            _translation["connection_status_ok"] = "Server answers well.";
            _translation["connection_status_bad"] = "Server does not answer." + Environment.NewLine + "Please check the connection settings.";
        }
    }
}
