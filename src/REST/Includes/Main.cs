/*
 * Builds service addresses, sends them one at a time through one shared HTTP client, and turns the
 * JSON replies into typed response envelopes. A call goes from MakeRequest to RequestByParameters,
 * which uses GetRequestUrl and RequestByUrl, and then to GetResultData. The address joins default
 * path sections and query parameters with the caller's own. The reply text has its empty arrays
 * removed and is deserialized, and the raw text is kept in the result's body. The static lock,
 * client and host fields are shared by every subclass instance. Proxy settings reach the client
 * only after the settings flag reports a change; candidate proxies are then probed until one
 * answers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ZenteVex.Helpers;
using ZenteVex.Libs;
using ZenteVex.Libs.xNet;
using ZenteVex.Localization;
using ZenteVex.Properties;
using ZenteVex.REST.Helpers;
using Newtonsoft.Json;

namespace ZenteVex.REST.Includes
{
    /// <summary>
    /// Base class for groups of service methods: each subclass supplies the first path segment
    /// through MethodParent and inherits request building, sending and parsing.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public abstract class Main : MarshalByRefObject
    {
        protected static string Protocol = "https";
        /// <summary>
        /// Host and HostForDevelop are read from settings once, when the type is first initialized,
        /// so later changes to those settings do not reach these fields; GetRequestUrl picks one of
        /// them on each call by the developer-mode flag.
        /// </summary>
        protected static string Host = Settings.General.UriRestGalnerel.Host;
        protected static string HostForDevelop = Settings.General.UriDevRestGalnerel.Host;
        /// <summary>
        /// Path segment placed right after the host in every address.
        /// </summary>
        protected static string Gateway = "ea";

        /// <summary>
        /// Static, so all instances of all subclasses share one lock and every request in the
        /// process runs after the previous one has finished.
        /// </summary>
        private static readonly object _lock = new object();
        /// <summary>
        /// One client for every instance: its proxy, cookies and headers carry over from call to
        /// call, and the high keep-alive limit lets one connection serve a long run of sequential
        /// requests.
        /// </summary>
        private static HttpRequest _xNetHttpRequest = new HttpRequest { MaximumKeepAliveRequests = 1000000 };

        /// <summary>
        /// timeout обращения к rest
        /// </summary>
        public int ConnectionTimeout = 200000;

        /// <summary>
        /// Родительский метод
        /// </summary>
        protected abstract string MethodParent { get; }

        protected string AuthHash;
        /// <summary>
        /// Sent as the logout query parameter on every request, "0" unless a subclass changes it.
        /// </summary>
        protected string LogoutFlag = "0";
        protected string Lang;
        /// <summary>
        /// Profile and Format become the first two path sections unless the caller passes its own
        /// "profile" or "format" key.
        /// </summary>
        protected string Profile = "global";
        protected string Format = "json";

        protected Main()
        {
            // Language and machine hash are captured once per instance, so switching language
            // later does not change the lang parameter of an instance that already exists.
            Lang = Localization.LocalizationExtensions.ToISO(Language.CurrentLanguage);
            AuthHash = MachineHash.GetValue();
        }

        /// <summary>
        /// Парсинг полученного ответа
        /// </summary>
        protected Response GetResultData(string responseContent)
        {
            Logger.Instance.Trace("Начали десериализацию Json", "Json Parcer");
            Response response = null;
            // Only the exact text "response":[] with no space is rewritten. An empty array cannot
            // be read into the object-typed Response property but null can, and Json.NET's
            // case-insensitive fallback maps the lowercase key onto that property.
            responseContent = responseContent.Replace("\"response\":[]", "\"response\": null");
            try
            {
                var deserializeObject = JsonConvert.DeserializeObject<Response>(responseContent);
                if (deserializeObject != null)
                {
                    response = deserializeObject;
                    // A null part, including one produced by the rewrite above, is replaced so
                    // that the body can always be stored after parsing.
                    if (deserializeObject.Response == null)
                    {
                        deserializeObject.Response = new Helpers.ResponseParts.Response();
                    }
                    // Only a positive error number counts as a server error worth a warning;
                    // otherwise the generation time is traced.
                    if (deserializeObject.Error != null && deserializeObject.Error.Number > 0)
                    {
                        Logger.Instance.Warning("Поле err_str в ответе от REST: " + deserializeObject.Error.Text, "REST");
                    }
                    else
                    {
                        Logger.Instance.Trace($"Поле cms_full_gen_time в ответе от REST: {deserializeObject.CmsFullGenTime.Number}", "REST");
                    }
                }
            }
            catch (Exception e)
            {
                // On unreadable JSON the whole reply text is logged and control falls through with
                // response still null.
                Logger.Instance.Warning("Ответ сервера: " + responseContent, "REST");
                Logger.Instance.Warning($"Произошла ошибка при разборе ответа от REST:{Environment.NewLine}{e}", "Json Parcer");
            }

            // Null here means parsing failed or the text deserialized to null; a new Response
            // already holds an empty part, so Body can be set.
            if (response == null)
            {
                response = new Response();
            }
            // The body always gets the text as rewritten above, not the original, even when
            // parsing failed.
            response.Response.Body = responseContent;
            Logger.Instance.Trace("Закончили десериализацию Json", "Json Parcer");
            return response;
        }

        /// <summary>
        /// Парсинг полученного ответа
        /// </summary>
        protected T GetResultData<T>(string responseContent) where T : IResponse, new()
        {
            Logger.Instance.Trace("Начали десериализацию Json", "Json Parcer");
            // Default result, returned with only its body filled when parsing throws or yields
            // null.
            var mainResponse = new T();
            // Removes every member whose value is an empty array, with the whitespace before it
            // and one trailing comma; for example {"a": [], "b":1} becomes { "b":1}, and the
            // removed members keep the defaults from the types' initializers.
            var regex = new Regex("\\s*\"[^\"]+\":\\s*\\[\\]\\,?");

            responseContent = regex.Replace(responseContent, "");
            try
            {
                var deserializeObject = JsonConvert.DeserializeObject<T>(responseContent);
                if (deserializeObject != null)
                {
                    mainResponse = deserializeObject;
                    Logger.Instance.Trace($"Поле cms_full_gen_time в ответе от REST: {deserializeObject.CmsFullGenTime.Number}", "REST");

                    // Error number 100202 while the add-in is authorized is handled as an expired
                    // session; when it is not authorized the same error is only returned in the
                    // result.
                    if (ThisAddIn.IsAuthorized && mainResponse.Error != null && mainResponse.Error.Number == 100202)
                    {
                        ThisAddIn.SessionExpired();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Instance.Warning("Ответ сервера: " + responseContent, "REST");
                Logger.Instance.Warning("Произошла ошибка при разборе ответа от REST:" + Environment.NewLine + e.Message, "Json Parcer");
            }

            // SetResponseBody recreates the response part if deserialization left it null, then
            // stores the cleaned text.
            mainResponse.SetResponseBody(responseContent);
            Logger.Instance.Trace("Закончили десериализацию Json", "Json Parcer");
            return mainResponse;
        }

        /// <summary>
        /// Десерилизация динамического JSON объекта
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        protected object ConvertJsonToDynamic(string json)
        {
            object returnObject = null;
            try
            {
                returnObject = JsonConvert.DeserializeObject<dynamic>(json);
            }
            catch (Exception)
            {
                Logger.Instance.Warning("Произошла ошибка при десерилизации JSON:" + json);
            }
            return returnObject;
        }

        /// <summary>
        /// Запрашивает данные к REST с формированием URL из параметров
        /// </summary>
        protected virtual Response MakeRequest(string methodName,
                                                Dictionary<string, string> urlSections = null,
                                                Dictionary<string, string> urlParameters = null,
                                                string jsonQuery = null)
        {
            // Same as the generic overload, with the plain Response envelope as the result type.
            return MakeRequest<Response>(methodName, urlSections, urlParameters, jsonQuery);
        }

        /// <summary>
        /// Запрашивает данные к REST с формированием URL из параметров
        /// </summary>
        protected virtual T MakeRequest<T>(string methodName,
                                                Dictionary<string, string> urlSections = null,
                                                Dictionary<string, string> urlParameters = null,
                                                string jsonQuery = null)
            where T : IResponse, new()
        {
            // The call is a POST exactly when a JSON body is given, and a GET otherwise.
            var isPost = !string.IsNullOrEmpty(jsonQuery);

            // RequestByParameters takes urlParameters before urlSections, the reverse of this
            // method's order, so the arguments are swapped here on purpose.
            var responseContent = RequestByParameters(methodName, urlParameters, urlSections, isPost, body: jsonQuery);
            return GetResultData<T>(responseContent);
        }

        /// <summary>
        /// Запрашиваем данные к REST с формированием URL из параметров без предварительной обработки (не заполняется Response)
        /// </summary>
        protected virtual string RequestByParameters(string methodName,
                                                    Dictionary<string, string> urlParameters = null,
                                                    Dictionary<string, string> urlSections = null,
                                                    bool isPost = false,
                                                    HttpRequest request = null,
                                                    RequestParams requestParams = null,
                                                    MultipartContent multipartContent = null,
                                                    string body = "")
        {
            // Fills the first path segment from the subclass's MethodParent.
            return RequestByParameters(MethodParent, methodName, urlParameters, urlSections, isPost, request, requestParams, multipartContent, body);
        }

        /// <summary>
        /// Запрашиваем данные к REST с формированием URL из параметров без предварительной обработки (не заполняется Response)
        /// </summary>
        /// <param name="methodParent">Родительский метод</param>
        protected virtual string RequestByParameters(string methodParent,
                                                    string methodName,
                                                    Dictionary<string, string> urlParameters = null,
                                                    Dictionary<string, string> urlSections = null,
                                                    bool isPost = false,
                                                    HttpRequest request = null,
                                                    RequestParams requestParams = null,
                                                    MultipartContent multipartContent = null,
                                                    string body = "")
        {
            var requestUrl = GetRequestUrl(methodParent, methodName, urlParameters, urlSections);

            lock (_lock)
            {
                var response = RequestByUrl(requestUrl, isPost, requestParams, multipartContent, body, request);

                // RequestByUrl returns null on any failure, including HTTP errors other than 401 and
                // 403. The caller then gets an empty string, which the parsers turn into a default
                // result with an empty body.
                if (response != null)
                {
                    var responseContent = response.ToString();
                    // The reply text is read into a string before None is called on the response.
                    response.None();
                    return responseContent;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Запрашиваем данные к REST по указанному URL без предварительной обработки (не заполняется Response)
        /// </summary>
        protected HttpResponse RequestByUrl(string url, bool isPost = default(bool), RequestParams requestParams = null,
                                            MultipartContent multipartContent = null, string body = null, HttpRequest request = null)
        {
            //                          Зеперь запросы идут последовательно, а не паралельно, 
            //                                  что позволит избежать ошибки 
            //                              System.OutOfMemoryException: Недостаток памяти.
            lock (_lock)
            {
                // A client passed by the caller is used as given but still gets the proxy changes,
                // headers and timeouts below; otherwise the shared client is used.
                if (request == null)
                {
                    request = _xNetHttpRequest;
                }

                Logger.Instance.Trace("Делаем запрос к URL: \"" + url + "\"", "Start Request");
                
                // A proxy is chosen only when the settings flag reports a change. The flag is
                // cleared first, so the probing below runs once per change whether or not it
                // succeeds.
                if (Settings.General.IsProxySettingsUpdated)
                {
                    Logger.Instance.Debug("Были обновлены настройки");
                    Settings.General.IsProxySettingsUpdated = false;
                    // System mode tries a direct connection first and then the Windows proxy list;
                    // user mode tries the configured proxies. With nothing configured the client
                    // connects directly.
                    if (Settings.General.Settings.IsUseSystemProxy)
                    {
                        Logger.Instance.Debug("Пробуем использовать системные настройки прокси");
                        IsConnectedAcrossSystemProxy(request);
                    }
                    else
                    {
                        if (GetUserProxySettings().Count > 0)
                        {
                            Logger.Instance.Debug("Пробуем использовать пользовательские настройки прокси");
                            IsConnectedAcrossUserProxy(request);
                        }
                        else
                        {
                            request.Proxy = null;
                        }
                    }
                }

                // Developer mode sends HTTP Basic credentials (base64 of "login:password" in
                // ISO-8859-1) and a different agent header; GetRequestUrl switches to the
                // developer host under the same flag.
                if (Settings.General.Settings.IsDeveloperMode)
                {
                    string authInfo =
                        Convert.ToBase64String(
                            Encoding.GetEncoding("ISO-8859-1")
                                .GetBytes(Settings.General.Settings.BaseAuthLogin + ":" + Settings.General.Settings.BaseAuthPassword));

                    request.AddHeader("Authorization", $"Basic {authInfo}");
                    request.AddHeader("X-CB-User-Agent", "Galnerel Excel Add-In, C; 1.39.0.1 dev");
                }
                else
                {
                    request.AddHeader("X-CB-User-Agent", "Galnerel Excel Add-In, C; 1.39.0.1");
                }

                try
                {
                    // ConnectionTimeout is used as both the connect and the read/write timeout,
                    // for the client and for any proxy client; xNet counts in milliseconds, so the
                    // default is 200 seconds.
                    request.ConnectTimeout = request.ReadWriteTimeout = ConnectionTimeout;
                    if (request.Proxy != null) request.Proxy.ConnectTimeout = request.Proxy.ReadWriteTimeout = ConnectionTimeout;
                    // With protocol errors ignored, xNet returns 4xx and 5xx replies instead of
                    // throwing, so the status is checked by hand below.
                    request.IgnoreProtocolErrors = true;                 

                    // For a POST, JSON text is used first, then form parameters, then multipart
                    // content; a POST with none of them is sent as a GET.
                    if (isPost)
                    {
                        if (!string.IsNullOrEmpty(body))
                        {
                            request.Post(url, body, "application/json");
                        }
                        else if (requestParams != null)
                        {
                            request.Post(url, requestParams, false);
                        }
                        else if (multipartContent != null)
                        {
                            request.Post(url, multipartContent);
                        }
                        else
                        {
                            request.Get(url);
                        }
                    }
                    else
                    {
                        request.Get(url);
                    }

                    if (request != null && request.Response != null)
                    {
                        var statusCode = request.Response.StatusCode;
                        // 401 and 403 pass through and their bodies are parsed like any reply. A
                        // 404 throws the client-error message with 404, and a 503 throws the
                        // server-error message; both are caught below, logged as protocol errors,
                        // and lead to a null return.
                        if (statusCode >= HttpStatusCode.BadRequest && statusCode != HttpStatusCode.Unauthorized && statusCode != HttpStatusCode.Forbidden)
                        {
                            int i = (int)request.Response.StatusCode;
                            if (i < 500)
                            {
                                throw new HttpException(string.Format(Resources.HttpException_ClientError, i), HttpExceptionStatus.ProtocolError, statusCode);
                            }
                            throw new HttpException(string.Format(Resources.HttpException_SeverError, i), HttpExceptionStatus.ProtocolError, statusCode);
                        }

                        // Cookies from the reply stay on the client, so the next request sends
                        // them back.
                        request.Cookies = request.Response.Cookies;

                        Logger.Instance.Trace("Успешно сделали запрос", "Finish Request");
                        return request.Response;
                    }          
                    else
                    {
                        Logger.Instance.Error("Внутренняя ошибка при обработке запроса. HttpRequest или HttpResponse равен null.", "Finish Request");
                    }
                }
                catch (Exception ex)
                {
                    string errorMessage = ex.GetMessages();
                    string fullErrorMessage = $"{Environment.NewLine}{errorMessage}{Environment.NewLine}{Environment.NewLine}{ex.StackTrace}";
                   

                    // Each failure kind only changes the log text; no exception leaves this
                    // method.
                    if (ex is HttpException httpException)
                    {
                        switch (httpException.Status)
                        {
                            case HttpExceptionStatus.ProtocolError:
                                Logger.Instance.Error($"Ответ, принятый от сервера, был завершен, но указал на ошибку на уровне протокола." + fullErrorMessage, "Finish Request");
                                break;
                            case HttpExceptionStatus.ConnectFailure:
                                Logger.Instance.Error($"Не дождались ответа от сервера, разорвали по таймауту: {ConnectionTimeout}.{fullErrorMessage}", "Finish Request");
                                break;
                            case HttpExceptionStatus.SendFailure:
                                Logger.Instance.Error($"Не удалось отправить запрос HTTP-серверу." + fullErrorMessage, "Finish Request");
                                break;
                            case HttpExceptionStatus.ReceiveFailure:
                                Logger.Instance.Error($"Не удалось загрузить ответ от HTTP-сервера." + fullErrorMessage, "Finish Request");
                                break;
                            case HttpExceptionStatus.Other:
                            default:
                                Logger.Instance.Error($"Произошла ошибка при обработке запроса:" + fullErrorMessage, "Finish Request");
                                break;
                        }
                    }
                    else
                    {
                        Logger.Instance.Error($"Произошла ошибка при обработке запроса:" + fullErrorMessage, "Finish Request");
                    }
                }

                // Reached after any exception, or when there is no response.
                return null;
            }
        }
        /// <summary>
        /// Формирование URL для обращения к REST
        /// </summary>
        protected string GetRequestUrl(string methodParent, string methodName, Dictionary<string, string> urlParameters = null, Dictionary<string, string> urlSections = null)
        {
            // Defaults merged with the caller's values, the caller's value winning on an equal
            // key.
            var urlSectionDictionary = GetUrlSections(urlSections);
            var urlParameterDictionary = GetUrlParameters(urlParameters);

            // A null section value becomes an empty segment, which gives a double slash. Keys and
            // values go in as given, without escaping, so callers must pass text that is already
            // fit for a URL.
            var sections = string.Join("/", urlSectionDictionary.Select(c => c.Value ?? ""));
            var parameters = string.Join("&", urlParameterDictionary.Select(c => c.Key + "=" + c.Value));

            var host = Settings.General.Settings.IsDeveloperMode ? HostForDevelop : Host;

            return Protocol + "://" + host + "/" + Gateway + "/" + methodParent + "/" + methodName + "/" + sections + "?" + parameters;
        }

        /// <summary>
        /// Возвращает словарь разделов для URL по умолчанию с заменой дшироваными параметрами
        /// </summary>
        /// <param name="urlSections"></param>
        /// <returns></returns>
        protected Dictionary<string, string> GetUrlSections(Dictionary<string, string> urlSections = null)
        {
            var urlSectionDictionary = new Dictionary<string, string>
            {
                {"profile", Profile},
                {"format", Format },
            };
            return UnionDictionaries(urlSectionDictionary, urlSections);
        }

        /// <summary>
        /// Возвращает словарь параметров для URL по умолчанию с заменой дшироваными параметрами
        /// </summary>
        /// <param name="urlParameters"></param>
        /// <returns></returns>
        protected Dictionary<string, string> GetUrlParameters(Dictionary<string, string> urlParameters = null)
        {
            var urlParameterDictionary = new Dictionary<string, string>
            {
                {"lang", Lang},
                {"logout", LogoutFlag},
                {"authHash", AuthHash},
            };
            return UnionDictionaries(urlParameterDictionary, urlParameters);
        }

        /// <summary>
        /// Объединяет словари. Приоритет у второго словаря (срезать-> overwrite)
        /// </summary>
        protected Dictionary<T1, T2> UnionDictionaries<T1, T2>(Dictionary<T1, T2> dic1, Dictionary<T1, T2> dic2)
        {
            // Always returns a new dictionary, never null and never one of the inputs, so callers
            // may change the result freely.
            if (dic1 == null || dic1.Count == 0)
            {
                if (dic2 == null || dic2.Count == 0)
                {
                    return new Dictionary<T1, T2>();
                }
                return new Dictionary<T1, T2>(dic2);
            }

            var urlParameterDictionary = new Dictionary<T1, T2>(dic1);

            if (dic2 != null && dic2.Count > 0)
            {
                // Example: {lang:a, logout:0} with {logout:1, id:5} gives {lang:a, logout:1,
                // id:5}; a shared key keeps its entry and takes the second dictionary's value.
                foreach (var item in dic2)
                {
                    if (urlParameterDictionary.ContainsKey(item.Key))
                    {
                        urlParameterDictionary[item.Key] = item.Value;
                        continue;
                    }
                    urlParameterDictionary.Add(item.Key, item.Value);
                }
            }

            return urlParameterDictionary;
        }

        /// <summary>
        /// Проверяет подключение к серверу c учетом пользовательских прокси-параметров 
        /// <para>Настройки из словаря: параметр прокси-сервера name=host:port</para>
        /// </summary>
        protected bool IsConnectedAcrossUserProxy(HttpRequest request = null)
        {
            if (request == null) request = _xNetHttpRequest;

            Dictionary<string, string> userProxySettings = GetUserProxySettings();
            string proxyLogin = "";
            string proxyPassword = "";
            // Credentials are passed only when the settings require proxy authorization; otherwise
            // the empty strings keep them out of the proxy string.
            if (Settings.General.Settings.IsNeedAuthorizationOnProxy)
            {
                proxyLogin = Settings.General.Settings.ProxyLogin;
                proxyPassword = Settings.General.Settings.ProxyPassword;
            }            

            foreach (KeyValuePair<string, string> proxySetting in userProxySettings)
            {
                // Each value must be exactly host:port; any other number of colon-separated parts
                // skips the entry.
                string[] proxyInfo = proxySetting.Value.Split(':');
                if (proxyInfo.Length != 2)
                    continue;
                string proxyHost = proxyInfo[0];
                string proxyPort = proxyInfo[1];

                EProxyType proxyType;
                // The key must name an EProxyType member. GetUserProxySettings writes Http, Https
                // or an EProxySocksType name, so socks names must also exist in EProxyType.
                if (!Enum.TryParse(proxySetting.Key, out proxyType))
                {
                    Logger.Instance.Error($"Неизвестный тип прокси: \"{proxySetting.Key}\"", "User proxy settings");
                    continue;
                }

                // Stops at the first proxy through which the probe succeeds, and that proxy stays
                // set on the client.
                if (TryToConnect(request, proxyHost, proxyPort, proxyType, proxyLogin, proxyPassword))
                {
                    return true;
                }
            }

            // This message is logged only when nothing was configured; if every configured proxy
            // fails, the method returns false without it.
            if(userProxySettings.Count < 1)
                Logger.Instance.Error("Настройки прокси заданы неверно", "User proxy settings");

            return false;
        }

        /// <summary>
        /// Проверяет подключение к серверу c учетом системных прокси-параметров (из реестра или Gpo)
        /// <para>Настройки из словаря: параметр прокси-сервера name=host:port|name=host:port|name=host:port</para>
        /// </summary>
        protected bool IsConnectedAcrossSystemProxy(HttpRequest request = null)
        {
            if (request == null) request = _xNetHttpRequest;

            // First attempt - without proxy
            if (TryToConnect(request))
            {
                // A successful direct attempt leaves the client without a proxy, and the system
                // list is not read.
                return true;
            }

            // retrieve system proxy settings and convert it to valid Dictionary format
            Dictionary<string, string> proxySettings = GetSystemProxySettings();

            // Try all available proxy types (http, ssl, ftp, gopher, socks)
            foreach (KeyValuePair<string, string> proxySetting in proxySettings)
            {
                string[] proxyInfo = proxySetting.Value.Split(':');
                if (proxyInfo.Length != 2)
                    continue;

                string proxyHost = proxyInfo[0];
                string proxyPort = proxyInfo[1];

                // Try all available proxy socks types (4, 4a, 5)
                if (proxySetting.Key == "socks")
                {
                    foreach (var sockType in Enum.GetValues(typeof(EProxySocksType)))
                    {
                        EProxyType proxyType;
                        if (Enum.TryParse(sockType.ToString(), out proxyType)
                            && TryToConnect(request, proxyHost, proxyPort, proxyType))
                        {
                            return true;
                        }
                    }
                    continue;
                }

                // Try http, ssl, ftp, gopher proxy types
                EProxyType proxyTypeForMainTypes;
                // System keys come in lowercase, such as "http", so the first letter is raised to
                // match a member name such as "Http" before parsing.
                if (Enum.TryParse(proxySetting.Key.FirstCharToUpper(), out proxyTypeForMainTypes)
                    && TryToConnect(request, proxyHost, proxyPort, proxyTypeForMainTypes))
                {
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Sets the client's proxy from the arguments, or clears it when host or port is empty,
        /// then probes the service with Pinger. It returns true only when the reported API version
        /// is above zero, and false on zero or on any exception.
        /// </summary>
        private bool TryToConnect(HttpRequest request,
                                  string proxyHost = "",
                                  string proxyPort = "",
                                  EProxyType proxyType = default(EProxyType),
                                  string proxyLogin = "", string proxyPassword = "")
        {
            // Cleared first, so a proxy left by an earlier failed attempt is gone when this call
            // asks for a direct connection or gives an unhandled type.
            request.Proxy = null;
            var proxyFullString = string.Empty;
            if (!string.IsNullOrEmpty(proxyHost) && !string.IsNullOrEmpty(proxyPort))
            {
                // Builds host:port[:login[:password]] for the xNet parsers, for example
                // "proxy:8080:user:pw"; a password given without a login is left out.
                proxyFullString = $"{proxyHost}:{proxyPort}";
                if (!string.IsNullOrEmpty(proxyLogin))
                {
                    proxyFullString += $":{proxyLogin}";
                    if (!string.IsNullOrEmpty(proxyPassword))
                    {
                        proxyFullString += $":{proxyPassword}";
                    }
                }

                // A type outside these cases leaves the proxy null, so the attempt goes out
                // directly.
                switch (proxyType)
                {
                    case EProxyType.Http:
                    case EProxyType.Https:
                        request.Proxy = HttpProxyClient.Parse(proxyFullString);
                        break;
                    case EProxyType.Socks4:
                        request.Proxy = Socks4ProxyClient.Parse(proxyFullString);
                        break;
                    case EProxyType.Socks4A:
                        request.Proxy = Socks4aProxyClient.Parse(proxyFullString);
                        break;
                    case EProxyType.Socks5:
                        request.Proxy = Socks5ProxyClient.Parse(proxyFullString);
                        break;
                }
            }

            try
            {
                Logger.Instance.Debug(request.Proxy == null ? "Пробуем подключиться без прокси" : $"Пробуем подключиться через {proxyType} прокси: {proxyHost}:{proxyPort}");
                
                var pinger = new Pinger();
                if (pinger.GetApiVersion() > 0)
                {
                    Logger.Instance.Debug("Подключились");
                    return true;
                }
            }
            catch (Exception exception)
            {
                Logger.Instance.Warning($"Ошибка при попытке подключения:{Environment.NewLine}{exception}");
            }
            
            Logger.Instance.Debug("Не смогли подключиться");
            return false;
        }

        /// <summary>
        /// Получить словарь системных прокси-параметров
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> GetSystemProxySettings()
        {
            Dictionary<string, string> proxySettings = new Dictionary<string, string>();
            // Parses the Windows proxy string: "http=proxy:8080;https=proxy:8443" gives {http:
            // proxy:8080, https: proxy:8443}. A lone "proxy:8080", meant for all protocols, is
            // taken as the http entry.
            string[] proxySettingStrings = WinInet.GetIEProxy().Split(';');
            foreach (string proxyParameterString in proxySettingStrings)
            {
                string[] proxyParameter = proxyParameterString.Split('=');
                if (proxyParameter.Length == 2)
                {
                    var name = proxyParameter[0];
                    var value = proxyParameter[1];
                    proxySettings.Add(name, value);
                }
                else if (proxyParameter.Length == 1 && proxyParameter[0] != string.Empty)
                {
                    proxySettings["http"] = proxyParameter[0];
                }
            }

            return proxySettings;
        }

        /// <summary>
        /// Получить словарь пользовательских прокси-параметров
        /// </summary>
        private Dictionary<string, string> GetUserProxySettings()
        {
            // Holds at most three entries. A proxy is included only when its host is not blank and
            // its port is not zero, and the socks entry only when its configured type parses as an
            // EProxySocksType, keyed by that name.
            var proxySettings = new Dictionary<string, string>();

            if (!string.IsNullOrWhiteSpace(Settings.General.Settings.HttpProxyHost) &&
                Settings.General.Settings.HttpProxyPort != 0)
            {
                string key = EProxyType.Http.ToString();
                string value = $"{Settings.General.Settings.HttpProxyHost}:{Settings.General.Settings.HttpProxyPort}";
                proxySettings.Add(key, value);
            }


            if (!string.IsNullOrWhiteSpace(Settings.General.Settings.HttpsProxyHost) &&
                Settings.General.Settings.HttpsProxyPort != 0)
            {
                string key = EProxyType.Https.ToString();
                string value = $"{Settings.General.Settings.HttpsProxyHost}:{Settings.General.Settings.HttpsProxyPort}";
                proxySettings.Add(key, value);
            }


            if (!string.IsNullOrWhiteSpace(Settings.General.Settings.SocksProxyHost) &&
                Settings.General.Settings.SocksProxyPort != 0)
            {
                EProxySocksType proxySocks;
                if (Enum.TryParse(Settings.General.Settings.SocksProxyType.ToString(), out proxySocks))
                {
                    string key = proxySocks.ToString();
                    string value =
                        $"{Settings.General.Settings.SocksProxyHost}:{Settings.General.Settings.SocksProxyPort}";
                    proxySettings.Add(key, value);
                }
            }

            return proxySettings;
        }
    }


}
