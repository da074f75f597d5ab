/*
 * Checks connectivity and authorization under the pinger parent. CheckAuthorization, GetApiVersion
 * and Authorize all call the ping endpoint and cast the result to Response. They then read its
 * auth or api_version fields. The proxy check only picks between two inherited connectivity tests.
 */
using ZenteVex.REST.Helpers;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Globalization;

namespace ZenteVex.REST
{
    public sealed class Pinger : Includes.Main
    {
        public Pinger()
        {
            MethodParent = "pinger";
        }

        public bool GetConnectionStatusAcrossProxy(bool useSystemProxySettingsForTest)
        {
            return useSystemProxySettingsForTest ?
                IsConnectedAcrossSystemProxy() :
                IsConnectedAcrossUserProxy();
        }

        public bool CheckAuthorization()
        {
            Response response = (Response)MakeRequest("ping");

            // The user counts as authorized only when auth is present and carries a non-empty
            // login.
            return (response.auth != null && !string.IsNullOrEmpty(response.auth.login));
        }

        /// <summary>
        /// Получение текущей версии API
        /// </summary>
        /// <returns>Возвращает текущую версию API</returns>
        public double GetApiVersion()
        {
            Response response = (Response)MakeRequest("ping");
            double temp;
            // A missing or unparsable version gives 0. Parsing uses the invariant culture, so
            // "2.5" reads as 2.5 even where the local decimal separator is a comma.
            if (string.IsNullOrEmpty(response.api_version)
                || !double.TryParse(response.api_version, NumberStyles.Any, CultureInfo.InvariantCulture, out temp))
            {
                return 0;
            }
            return temp;
        }

        /// <summary>
        /// Проверка работоспособности сервиса Excel-шаблонов
        /// </summary>
        public void TemplatesPing()
        {
            MakeRequest("ea_templates_ping");
        }

        public Response Authorize(string login, string password, string authCode = "")
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(authCode))
                parameters.Add("authCode", authCode);
            else
                // При запросе кода авторизации всгда передавать параметр со значением 1,
                // чтобы заново отправить пользователю код, если он по каким-либо причинам не получил предыдущий
                parameters.Add("authResendCode", "1");


            var loginPass = new Dictionary<string, string>
            {
                { "login", login?.Trim() },
                { "password", password?.Trim() }
            };
            // The trimmed login and password are serialized to a JSON object with login and
            // password properties and sent as the body. The code flags travel separately in the
            // parameters dictionary.
            string requestBody = JsonConvert.SerializeObject(loginPass);

            Response response = (Response)MakeRequest("ping", null, parameters, requestBody);

            return response;
        }
    }
}
