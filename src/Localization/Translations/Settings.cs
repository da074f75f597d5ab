/*
 * Keeps the Russian and English captions of the connection settings form in one key-to-text
 * dictionary. These cover proxy options, language choice, developer login, the save and
 * clear-cache buttons, and the two connection check results. FillRussian and FillEnglish write the
 * same 16 keys, so the later call decides the language of each entry.
 */
using System;
using System.Collections.Generic;

namespace ZenteVex.Localization.Translations
{
    public class Settings
    {
        /// <summary>
        /// Empty until a fill method runs; lookups use the exact key text.
        /// </summary>
        private Dictionary<string, string> _translation = new Dictionary<string, string>();

        public Settings()
        {
        }

        private void FillRussian()
        {
            _translation["form_title"] = "Настройки";
            _translation["form_proxy_group"] = "Настройки прокси-сервера";
            _translation["form_proxy_system"] = "Использовать системные настройки";
            _translation["form_proxy_auth"] = "Для подключения необходима авторизация";
            // The proxy and developer sections each have their own Login and Password keys with
            // identical text, so both pairs must be kept in step.
            _translation["form_proxy_auth_login"] = "Логин:";
            _translation["form_proxy_auth_password"] = "Пароль:";
            _translation["form_proxy_auth_check_button"] = "Проверить работу";
            _translation["form_language"] = "Язык:";
            _translation["form_developer_group"] = "Настройки разработчика";
            _translation["form_developer_dev"] = "Использовать DEV (базовая авторизация)";
            _translation["form_developer_login"] = "Логин:";
            _translation["form_developer_password"] = "Пароль:";
            _translation["form_save_button"] = "Сохранить";
            _translation["form_clear_cache_button"] = "Очистить кэш";
            _translation["connection_status_ok"] = "Ответ от сервера получен.";
            // The failed-check text is split into two lines with Environment.NewLine, built when
            // the method runs.
            _translation["connection_status_bad"] = "Не удалось получить ответ от сервера." + Environment.NewLine + "Пожалуйста, проверьте настройки соединения.";
        }

        /// <summary>
        /// English captions under the same keys; running it after FillRussian replaces every entry.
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
            _translation["form_clear_cache_button"] = "Clear cache";
            _translation["connection_status_ok"] = "Server answers well.";
            _translation["connection_status_bad"] = "Server does not answer." + Environment.NewLine + "Please check the connection settings.";
        }
    }
}
