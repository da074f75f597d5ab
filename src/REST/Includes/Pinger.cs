/*
 * Connection and session checks. The proxy test delegates to the base class. Authorization status,
 * API version, login and logout all call the same "ping" server method and differ only in the
 * parameters and body they send: Authorize posts credentials as JSON, Logout sends a logout flag,
 * and the plain checks send nothing.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenteVex.REST.Includes
{
    using Helpers;
    /// <summary>
    /// Группа методов для пингера.
    /// </summary>
    public sealed class Pinger : Main
    {
        /// <summary>
        /// Имя группы методов в URL.
        /// </summary>
        protected override string MethodParent
        {
            get { return "pinger"; }
        }

        /// <summary>
        /// Метод для определения наличия активного подключения к серверу
        /// </summary>
        /// <param name="useSystemProxySettingsForTest"></param>
        /// <returns>True - подключение есть, False - подключения нет.</returns>
        public bool GetConnectionStatusAcrossProxy(bool useSystemProxySettingsForTest)
        {
            // True selects the system proxy check, false the user-configured one.
            return useSystemProxySettingsForTest ? base.IsConnectedAcrossSystemProxy() : base.IsConnectedAcrossUserProxy();
        }

        /// <summary>
        /// Метод для проверки авторизованности пользователя.
        /// </summary>
        /// <returns>True - пользователь авторизован, False - пользователь не авторизован.</returns>
        public bool CheckAuthorization()
        {
            var response = MakeRequest("ping");
            // Counts as authorized only when the answer carries an Auth object with a non-empty
            // Login; a missing Auth or an empty login both give false.
            return response.Auth != null && !string.IsNullOrEmpty(response.Auth.Login);
        }

        /// <summary>
        /// Метод получения версии API
        /// </summary>
        /// <returns></returns>
        public double GetApiVersion()
        {
            var response = MakeRequest("ping");

            // The version is parsed with the invariant culture, so "2.5" reads as 2.5 even where
            // the local decimal separator is a comma. A missing or unparsable version gives 0.
            if (string.IsNullOrEmpty(response.ApiVersion) || !double.TryParse(response.ApiVersion, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out double result))
                return 0;

            return result;
        }

        public void TemplatesPing()
        {
            MakeRequest("ea_templates_ping");
        }

        /// <summary>
        /// Метод для авторизации пользователя.
        /// </summary>
        /// <param name="login">Логин пользователя.</param>
        /// <param name="password">Пароль пользователя.</param>
        /// <param name="authCode">Код авторизации, пустое значение - запрашивает повторную отправку кода, если код есть - осуществляет авторизацию по коду.</param>
        /// <returns>Ответ сервера.</returns>
        public Response Authorize(string login, string password, string authCode = "")
        {
            Dictionary<string, string> arg = new Dictionary<string, string>();
            // Exactly one of the two keys is added, never both, and the code is sent without
            // trimming.
            if (!string.IsNullOrEmpty(authCode))
            {
                arg.Add("authCode", authCode);
            }
            else
            {
                arg.Add("authResendCode", "1");
            }

            // Login and password are trimmed and serialized into a JSON object with the keys
            // "login" and "password", which becomes the request body. The code flag goes in the
            // third argument, not the second used by most other calls.
            var json = JsonConvert.SerializeObject(new Dictionary<string, string>
            {
                { "login", login?.Trim() },
                { "password", password?.Trim() }
            });

            var response = MakeRequest("ping", null, arg, json);
            return response;
        }

        /// <summary>
        /// Выход пользователя из системы.
        /// </summary>
        /// <returns>Ответ сервера.</returns>
        public Response Logout()
        {
            // Sends only the flag "logout" = "1" in the third argument, with no body.
            return MakeRequest("ping", null, new Dictionary<string, string>()
            {
                { "logout", "1"}
             });
        }
    }
}
