/*
 * Builds REST URLs, sends them through one shared xNet HTTP client and turns the replies into
 * response objects. MakeRequest goes through RequestByParameters, which builds the URL with
 * GetRequestUrl from default and caller sections and parameters. RequestByUrl then sends a GET or
 * POST under a static lock, and GetResultData parses the returned text. When proxy settings are
 * flagged as changed, RequestByUrl first probes proxies: each candidate is set on the request and
 * tested with a ping call along the same path, and the first that answers stays in place. Instance
 * fields carry per-object URL values, while the client, host names and lock are shared by all
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ZenteVex.REST.Helpers;
using Newtonsoft.Json;
using xNet = ZenteVex.Libs.xNet;

namespace ZenteVex.REST.Includes
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class Main: MarshalByRefObject
    {
        /// <summary>
        /// Applied on every send to the connect and read/write timeouts of the request and of its
        /// proxy, if one is set; 300 * 1000 gives 300000.
        /// </summary>
        public int ConnectionTimeout = 300 * 1000;
        /// <summary>
        /// Sent as the authHash URL parameter; the constructor fills it from the machine hash.
        /// </summary>
        protected string AuthHash;
        protected string Lang;
        /// <summary>
        /// Sent as the logout URL parameter on every call.
        /// </summary>
        protected string Logout = "0";
        /// <summary>
        /// Profile and Format become the first two URL path sections, giving ".../global/json" by
        /// default.
        /// </summary>
        protected string Profile = "global";
        protected string Format = "json";
        /// <summary>
        /// Used as the path segment before the method name when a caller gives no parent; being
        /// empty, it leaves a double slash in the URL.
        /// </summary>
        protected string MethodParent = "";

        protected static string Protocol = "https";
        /// <summary>
        /// Read once, at type initialisation, so later changes to the settings URI are not picked
        /// up here.
        /// </summary>
        protected static string Host = Settings.General.UriRestGalnerel.Host;
        protected static string HostForDevelop = Settings.General.UriDevRestGalnerel.Host;
        protected static string Gateway = "ea";
        /// <summary>
        /// One client shared by every instance and call that passes no request of its own, so
        /// cookies, headers and the chosen proxy carry over between calls.
        /// </summary>
        private static xNet.HttpRequest _xNetHttpRequest = new xNet.HttpRequest { MaximumKeepAliveRequests = 1000000 };
        /// <summary>
        /// Static, so requests from all instances are serialised, not just those from one object.
        /// </summary>
        private static readonly object _lock = new object();

        protected Main()
        {
            // Lang and AuthHash are set here once per instance and then sent with every request
            // built by GetUrlParameters.
            Lang = I18N.I18NExtensions.ToISO(I18N.Language.CurrentLanguage);
            AuthHash = Libs.MachineHash.GetValue();
        }

        /// <summary>
        /// Преобразование ответа от REST
        /// </summary>
        /// <param name="responseContent"></param>
        /// <returns></returns>
        protected Response GetResultData(string responseContent)
        {
            Logger.Instance.Trace("Parser start", "Начали десериализацию Json");
            Response returnObject = null;
            // Only this exact spelling (no spaces) is rewritten; an empty array where an object is
            // expected would make deserialization fail, so it becomes null and is then replaced by
            // an empty part below.
            responseContent = responseContent.Replace("\"response\":[]", "\"response\": null");
            try
            {
                var result = JsonConvert.DeserializeObject<Response>(responseContent);
                if (result != null)
                {
                    returnObject = result;
                    if (result.response == null)
                    {
                        result.response = new Helpers.ResponseParts.Response();
                    }
                    // A positive error number is only logged; the object is still returned so
                    // callers can read error themselves.
                    if (result.error != null && result.error.Number > 0)
                    {
                        Logger.Instance.Warning("Поле err_str в ответе от REST:" + result.error.Text, "REST");
                    }
                    else
                    {
                        Logger.Instance.Trace(result.cms_full_gen_time.Number.ToString(), "cms_full_gen_time");
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Instance.Warning("Произошла ошибка при разборе ответа от REST:" + e, "REST");
            }
            // On a parse failure or a null result, an empty Response is returned instead of null,
            // so callers can always read response.body.
            if (returnObject == null)
            {
                returnObject = new Response();
            }
            // The body holds the text after the rewrite above, not the exact bytes received.
            returnObject.response.body = responseContent;
            Logger.Instance.Trace("Parser finished", "Закончили десериализацию Json");
            return returnObject;
        }

        /// <summary>
        /// Преобразование ответа от REST
        /// </summary>
        /// <param name="responseContent"></param>
        /// <returns></returns>
        protected T GetResultData<T>(string responseContent)
            where T : IResponse, new()
        {
            Logger.Instance.Trace("Parser start", "Начали десериализацию Json");
            // Starts from a default T, so a parse failure still returns a usable object whose body
            // is set below.
            T returnObject = new T();
            // Removes every key whose value is an empty array, together with leading whitespace
            // and a trailing comma; for example {"a":1, "items": [], "b":2} becomes {"a":1,
            // "b":2}, so empty arrays never reach typed members.
            var regex = new System.Text.RegularExpressions.Regex(@"\s*" + "\"[^\"]+\"" + ":\\s*\\[\\]\\,?");
            responseContent = regex.Replace(responseContent, "");
            try
            {
                var result = JsonConvert.DeserializeObject<T>(responseContent);
                if (result != null)
                {
                    returnObject = result;
                    Logger.Instance.Trace(result.cms_full_gen_time.Number.ToString(), "cms_full_gen_time");
                    // Error 100202 received while the add-in is authorized ends the session
                    // through ThisAddIn; in any other state it is only returned in the error part.
                    if (ThisAddIn.IsAuthorized && returnObject.error != null && returnObject.error.Number == 100202)
                    {
                        ThisAddIn.SessionExpired();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Instance.Warning("Ответ сервера: " + responseContent, "REST");
                Logger.Instance.Warning("Произошла ошибка при разборе ответа от REST: " + e.Message, "REST");
            }
            // For Response this also recreates a null response part, so the body is always stored.
            returnObject.SetResponseBody(responseContent);
            Logger.GetInstance().Trace("Parser finished", "Закончили десериализацию Json");
            return returnObject;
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
                var converter = new System.Web.Script.Serialization.JavaScriptSerializer();
                // The registered converter shapes the result that IsConnectedAcrossProxy indexes
                // with ["auth"].
                converter.RegisterConverters(new[] { new Libs.DynamicJsonConverter() });
                // Raises the serializer's default length limit so large replies do not throw.
                converter.MaxJsonLength = int.MaxValue;
                returnObject = converter.Deserialize(json, typeof(object));
            }
            catch (Exception)
            {
                Logger.Instance.Warning("Произошла ошибка при десерилизации JSON:" + json);
            }
            // Null means the text could not be parsed; the failure is logged, not thrown.
            return returnObject;
        }
        
        /// <summary>
        /// Отправка запроса на сервер
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="urlSections"></param>
        /// <param name="urlParameters"></param>
        /// <param name="jsonQuery"></param>
        /// <returns></returns>
        protected virtual Response MakeRequest(string methodName, Dictionary<string, string> urlSections = null, Dictionary<string, string> urlParameters = null, string jsonQuery = null)
        {
            return MakeRequest<Response>(methodName, urlSections, urlParameters, jsonQuery);
        }

        /// <summary>
        /// Отправка запроса на сервер
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="urlSections"></param>
        /// <param name="urlParameters"></param>
        /// <param name="jsonQuery"></param>
        /// <returns></returns>
        protected virtual T MakeRequest<T>(string methodName, Dictionary<string, string> urlSections = null, Dictionary<string, string> urlParameters = null, string jsonQuery = null)
            where T: IResponse, new()
        {
            // A non-empty jsonQuery switches the call to POST and becomes the JSON body; otherwise
            // a GET is sent, and an empty reply string parses to a default T.
            var resultResponse = RequestByParameters(methodName, urlParameters, urlSections, !String.IsNullOrEmpty(jsonQuery), null, null, null, jsonQuery);
            return GetResultData<T>(resultResponse);
        }

        /// <summary>
        /// Отправка запроса на сервер
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="urlParameters"></param>
        /// <param name="urlSections"></param>
        /// <param name="isPost"></param>
        /// <param name="request"></param>
        /// <param name="requestParams"></param>
        /// <param name="multipartContent"></param>
        /// <param name="body"></param>
        /// <returns></returns>
        protected virtual string RequestByParameters(string methodName, Dictionary<string, string> urlParameters = null, Dictionary<string, string> urlSections = null, bool isPost = false, xNet.HttpRequest request = null, xNet.RequestParams requestParams = null, xNet.MultipartContent multipartContent = null, string body = "")
        {
            // Fills in the instance MethodParent as the parent path segment.
            return RequestByParameters(MethodParent, methodName, urlParameters, urlSections, isPost, request, requestParams, multipartContent, body);
        }

        /// <summary>
        /// Отправка запроса на сервер
        /// </summary>
        /// <param name="methodParent"></param>
        /// <param name="methodName"></param>
        /// <param name="urlParameters"></param>
        /// <param name="urlSections"></param>
        /// <param name="isPost"></param>
        /// <param name="request"></param>
        /// <param name="requestParams"></param>
        /// <param name="multipartContent"></param>
        /// <param name="body"></param>
        /// <returns></returns>
        protected virtual string RequestByParameters(string methodParent, string methodName, Dictionary<string, string> urlParameters = null, Dictionary<string, string> urlSections = null, bool isPost = false, xNet.HttpRequest request = null, xNet.RequestParams requestParams = null, xNet.MultipartContent multipartContent = null, string body = "")
        {
            var url = GetRequestUrl(methodParent, methodName, urlParameters, urlSections);
            return RequestByUrl(url, isPost, requestParams, multipartContent, body, request);
        }

        /// <summary>
        /// Добавляем секцииы к дефолтным из адреса запроса
        /// </summary>
        /// <param name="urlSections"></param>
        /// <returns></returns>
        protected Dictionary<string, string> GetUrlSections(Dictionary<string, string> urlSections = null)
        {
            // Default sections come first; only their values reach the URL, so the keys just give
            // them names.
            var section = new Dictionary<string, string>
            {
                {"profile", Profile},
                {"format", Format}
            };
            if (urlSections != null && urlSections.Count > 0)
            {
                foreach (var pair in urlSections)
                {
                    // Dictionary.Add throws on a duplicate key, so a caller section named
                    // "profile" or "format" raises an ArgumentException instead of overriding the
                    // default.
                    section.Add(pair.Key, pair.Value);
                }
            }
            return section;
        }

        /// <summary>
        /// Добавляем параметры к дефолтным для url запроса
        /// </summary>
        /// <param name="urlParameters"></param>
        /// <returns></returns>
        protected Dictionary<string, string> GetUrlParameters(Dictionary<string, string> urlParameters = null)
        {
            // Same scheme as the sections: defaults first, and a caller key equal to lang, logout
            // or authHash throws on Add.
            var parameters = new Dictionary<string, string>
            {
                {"lang", Lang},
                {"logout", Logout},
                {"authHash", AuthHash},
            };
            if (urlParameters != null && urlParameters.Count > 0)
            {
                foreach (var pair in urlParameters)
                {
                    parameters.Add(pair.Key, pair.Value);
                }
            }
            return parameters;
        }

        /// <summary>
        /// Проверяем соединение через настройки прокси Пользователя
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        protected bool IsConnectedAcrossUserProxy(xNet.HttpRequest request = null)
        {
            // Without an explicit request the shared client is configured, so the chosen proxy
            // applies to every later call.
            if (request == null)
            {
                request = _xNetHttpRequest;
            }
            var proxies = GetUserProxySettings();
            string proxyLogin = "";
            string proxyPassword = "";
            // Credentials are passed only when the settings say the proxy needs authorization;
            // otherwise empty strings make IsConnectedAcrossProxy build an option string without
            // them.
            if (Settings.General.IsNeedAuthorizationOnProxy)
            {
                proxyLogin = Settings.General.ProxyLogin;
                proxyPassword = Settings.General.ProxyPassword;
            }
            foreach (var pair in proxies)
            {
                var proxy = pair.Value.Split(':');
                // Entries must be exactly host:port; anything else is skipped without a log entry.
                if (proxy.Length == 2)
                {
                    string proxyHost = proxy[0];
                    string proxyPort = proxy[1];
                    // Keys come from enum names in GetUserProxySettings, so they normally parse;
                    // an unparsable key is logged and skipped.
                    if (Enum.TryParse(pair.Key, out Settings.General.ProxyTypes proxyType))
                    {
                        if (IsConnectedAcrossProxy(request, proxyHost, proxyPort, proxyType, proxyLogin, proxyPassword))
                        {
                            // Returning here leaves the working proxy set on the request by
                            // IsConnectedAcrossProxy.
                            return true;
                        }
                    }
                    else
                    {
                        Logger.Instance.Error($"Неизвестный тип прокси '{pair.Key}'", "User proxy settings");
                    }
                }
            }
            if (proxies.Count == 0)
            {
                Logger.Instance.Error("Настройки прокси заданы неверно", "User proxy settings");
            }
            // When no proxy answered, the proxy is cleared, so later requests go out directly.
            request.Proxy = null;
            return false;
        }

        /// <summary>
        /// Проверяем соединение через системные настройки прокси
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        protected bool IsConnectedAcrossSystemProxy(xNet.HttpRequest request = null)
        {
            if (request == null)
            {
                request = _xNetHttpRequest;
            }
            // Tried first with no host, which clears the proxy and pings directly; a direct
            // connection is preferred over any system proxy.
            if (IsConnectedAcrossProxy(request))
            {
                return true;
            }
            var proxies = GetSystemProxySettings();
            foreach (var pair in proxies)
            {
                var proxy = pair.Value.Split(':');
                if (proxy.Length == 2)
                {
                    string proxyHost = proxy[0];
                    string proxyPort = proxy[1];
                    // A "socks" entry does not say which SOCKS version it is, so every SocksTypes
                    // value whose name also parses as a ProxyTypes member is tried in turn.
                    if (pair.Key == "socks")
                    {
                        foreach (Settings.General.SocksTypes socks in Enum.GetValues(typeof(Settings.General.SocksTypes)))
                        {
                            if (Enum.TryParse(socks.ToString(), out Settings.General.ProxyTypes proxyType))
                            {
                                if (IsConnectedAcrossProxy(request, proxyHost, proxyPort, proxyType))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // System keys are lower case, while Enum.TryParse matches names
                        // case-sensitively, so the first letter is raised: "http" becomes "Http",
                        // "https" becomes "Https".
                        if (Enum.TryParse(Libs.Utils.FirstCharToUpper(pair.Key), out Settings.General.ProxyTypes proxyType))
                        {
                            if (IsConnectedAcrossProxy(request, proxyHost, proxyPort, proxyType))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Отправка запроса
        /// </summary>
        /// <param name="url"></param>
        /// <param name="isPost"></param>
        /// <param name="requestParams"></param>
        /// <param name="multipartContent"></param>
        /// <param name="body"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        protected string RequestByUrl(string url, bool isPost, xNet.RequestParams requestParams, xNet.MultipartContent multipartContent, string body, xNet.HttpRequest request = null)
        {
            // The whole send, including any proxy probing, runs under the static lock; the probe's
            // ping re-enters RequestByUrl on the same thread, which Monitor allows.
            lock (_lock)
            {
                string resultResponse = string.Empty;
                if (request == null)
                {
                    request = _xNetHttpRequest;
                }

                Logger.Instance.Trace("Делаем запрос к " + url, "Start Request");
                if (Settings.General.IsProxySettingsUpdated)
                {
                    Logger.Instance.Debug("Были обновлены настройки");
                    // The flag is cleared before probing, because each probe's ping comes back
                    // through this method and would otherwise start probing again.
                    Settings.General.IsProxySettingsUpdated = false;
                    if (Settings.General.IsUseSystemProxy)
                    {
                        Logger.Instance.Debug("Пробуем использовать системные настройки прокси");
                        IsConnectedAcrossSystemProxy(request);
                    }
                    else
                    {
                        Logger.Instance.Debug("Пробуем использовать пользовательские настройки прокси");
                        IsConnectedAcrossUserProxy(request);
                    }
                }
                var encode = System.Text.Encoding.GetEncoding("ISO-8859-1");
                // Login and password are joined with a colon and Base64-encoded from ISO-8859-1
                // bytes; for example "a:b" becomes "YTpi".
                var param = Settings.General.BaseAuthLogin + ":" + Settings.General.BaseAuthPassword;
                string b64param = Convert.ToBase64String(encode.GetBytes(param));
                if (Settings.General.IsDeveloperMode)
                {
                    // The header is added only in developer mode, the same mode that picks the
                    // development host in GetRequestUrl.
                    request.AddHeader("Authorization", "Basic " + b64param);
                }

                try
                {
                    request.ConnectTimeout = request.ReadWriteTimeout = ConnectionTimeout;
                    if (request.Proxy != null)
                    {
                        request.Proxy.ConnectTimeout = request.Proxy.ReadWriteTimeout = ConnectionTimeout;
                    }
                    // POST is used only when there is something to send; a POST request with no
                    // body, params or multipart falls back to GET.
                    if (isPost && (requestParams != null || multipartContent != null || !string.IsNullOrEmpty(body)))
                    {
                        // When several payloads are given, the JSON body wins, then the form
                        // params, then the multipart content.
                        if (!String.IsNullOrEmpty(body))
                        {
                            request.Post(url, body, "application/json");
                        }
                        else if (requestParams != null)
                        {
                            request.Post(url, requestParams, false);
                        }
                        else
                        {
                            request.Post(url, multipartContent);
                        }
                    }
                    else
                    {
                        request.Get(url);
                    }
                    // The reply's cookies are copied back so the next request on the same client
                    // sends them.
                    request.Cookies = request.Response.Cookies;
                    resultResponse = request.Response.ToString();
                    // Called after the text has been read, before the client is reused.
                    request.Response.None();
                    Logger.Instance.Trace("Успешно сделали запрос", "Finish Request");
                }
                catch (Exception exception)
                {
                    if (exception is xNet.HttpException httpException && httpException.Status == xNet.HttpExceptionStatus.ConnectFailure)
                    {
                        Logger.Instance.Trace("Не дождались ответа от сервера, разорвали по таймауту: " + ConnectionTimeout, "Finish Request");
                    }
                    else
                    {
                        Logger.Instance.Trace("Произошла ошибка при отправке запроса:" + exception, "Finish Request");
                    }
                    // Every inner exception's message is logged, down to the innermost one.
                    while (exception.InnerException != null)
                    {
                        exception = exception.InnerException;
                        Logger.Instance.Trace("Произошла ошибка при отправке запроса:" + exception.Message, "Finish Request");
                    }
                }
                // An empty string means the send failed; GetResultData then returns a default
                // object.
                return resultResponse;
            }
        }

        protected string GetRequestUrl(string methodParent, string methodName, Dictionary<string, string> urlParameters = null, Dictionary<string, string> urlSections = null)
        {
            var section = GetUrlSections(urlSections);

            var parameters = GetUrlParameters(urlParameters);

            var host = Settings.General.IsDeveloperMode ? HostForDevelop : Host;

            // Section values are joined with "/" and a null value becomes an empty segment;
            // parameters are joined as key=value pairs with "&", and a null value leaves just
            // "key=".
            var request = string.Format(Protocol + "://" + host + "/" + Gateway + "/" + methodParent + "/" + methodName + "/"
                                        + "{0}" + "?" + "{1}",
                                        string.Join("/", section.Select(kvp => kvp.Value ?? "")),
                                        string.Join("&", parameters.Select(kvp => kvp.Key + "=" + kvp.Value)));
            return request;
        }

        /// <summary>
        /// Проверка соединения через прокси сервер
        /// </summary>
        /// <param name="request"></param>
        /// <param name="proxyHost"></param>
        /// <param name="proxyPort"></param>
        /// <param name="proxyType"></param>
        /// <param name="proxyLogin"></param>
        /// <param name="proxyPassword"></param>
        /// <returns></returns>
        private bool IsConnectedAcrossProxy(xNet.HttpRequest request, string proxyHost = "", string proxyPort = "", Settings.General.ProxyTypes proxyType = default(Settings.General.ProxyTypes), string proxyLogin = "", string proxyPassword = "")
        {
            // The proxy is cleared first, so an empty host or port, or a type not listed below,
            // makes the ping go out directly.
            request.Proxy = null;
            if (proxyHost != string.Empty && proxyPort != string.Empty)
            {
                string proxyAuthorization = string.Empty;
                if (proxyLogin != string.Empty)
                {
                    // The option string is host:port[:login][:password]; for example host "p",
                    // port "8080", login "u" and password "w" give "p:8080:u:w".
                    proxyAuthorization = ":" + proxyLogin;
                }
                if (proxyPassword != string.Empty)
                {
                    proxyAuthorization += ":" + proxyPassword;
                }
                string proxyOptions = proxyHost + ":" + proxyPort + proxyAuthorization;
                Logger.Instance.Debug("Прокси:" + proxyHost + ":" + proxyPort);
                // Http and Https both use the HTTP proxy client.
                if (proxyType == Settings.General.ProxyTypes.Http ||
                    proxyType == Settings.General.ProxyTypes.Https)
                {
                    Logger.Instance.Debug("Пробуем подключиться через HTTP/HTTPS прокси");
                    request.Proxy = xNet.HttpProxyClient.Parse(proxyOptions);
                }
                else if (proxyType == Settings.General.ProxyTypes.Socks4)
                {
                    Logger.Instance.Debug("Пробуем подключиться через Socks4 прокси");
                    request.Proxy = xNet.Socks4ProxyClient.Parse(proxyOptions);
                }
                else if (proxyType == Settings.General.ProxyTypes.Socks4A)
                {
                    Logger.Instance.Debug("Пробуем подключиться через Socks4a прокси");
                    request.Proxy = xNet.Socks4aProxyClient.Parse(proxyOptions);
                }
                else if (proxyType == Settings.General.ProxyTypes.Socks5)
                {
                    Logger.Instance.Debug("Пробуем подключиться через Socks5 прокси");
                    request.Proxy = xNet.Socks5ProxyClient.Parse(proxyOptions);
                }
            }

            try
            {
                // The ping goes through RequestByParameters with no request argument, so it is
                // sent with the shared static client.
                var response = RequestByParameters("pinger", "ping");
                dynamic responseJson = ConvertJsonToDynamic(response);
                // Success needs a parsed reply that has an "auth" entry; an empty or unparsable
                // reply gives null and counts as failure.
                if (responseJson != null && responseJson["auth"] != null)
                {
                    Logger.Instance.Debug("Подключились");
                    return true;
                }
            }
            catch (Exception)
            {
                Logger.Instance.Debug("Не смогли подключиться через прокси");
            }
            return false;
        }

        /// <summary>
        /// Splits the WinInet proxy string on ";" into scheme=host:port pairs; for example
        /// "http=p:80;https=p:443" gives http→p:80 and https→p:443, while a bare "p:8080" is stored
        /// under "http".
        /// </summary>
        private Dictionary<string, string> GetSystemProxySettings()
        {
            var systemProxySettings = new Dictionary<string, string>();
            var proxySettings = xNet.WinInet.GetIEProxy().Split(';');
            foreach (string proxySetting in proxySettings)
            {
                var keyValue = proxySetting.Split('=');
                if (keyValue.Length == 2)
                {
                    var key = keyValue[0];
                    var value = keyValue[1];
                    // Add throws if the same scheme appears twice in the string; a bare value uses
                    // the indexer and overwrites any earlier "http" entry.
                    systemProxySettings.Add(key, value);
                }
                else if (keyValue.Length == 1 && keyValue[0] != string.Empty)
                {
                    systemProxySettings["http"] = keyValue[0];
                }
            }
            return systemProxySettings;
        }

        /// <summary>
        /// Adds an entry for each proxy type whose host is non-empty and whose port is non-zero;
        /// keys are enum names, so they parse back in IsConnectedAcrossUserProxy.
        /// </summary>
        private Dictionary<string, string> GetUserProxySettings()
        {
            var proxies = new Dictionary<string, string>();

            string proxyType = string.Empty;
            string proxySettings = string.Empty;
            if (Settings.General.HttpProxyHost != string.Empty && Settings.General.HttpProxyPort != 0)
            {
                proxyType = Settings.General.ProxyTypes.Http.ToString();
                proxySettings = Settings.General.HttpProxyHost + ":" + Settings.General.HttpProxyPort;
                proxies.Add(proxyType, proxySettings);
            }
            if (Settings.General.HttpsProxyHost != string.Empty && Settings.General.HttpsProxyPort != 0)
            {
                proxyType = Settings.General.ProxyTypes.Https.ToString();
                proxySettings = Settings.General.HttpsProxyHost + ":" + Settings.General.HttpsProxyPort;
                proxies.Add(proxyType, proxySettings);
            }
            if (Settings.General.SocksProxyHost != string.Empty && Settings.General.SocksProxyPort != 0)
            {
                // The SOCKS entry is keyed by the SocksTypes name, which must also be a ProxyTypes
                // name for IsConnectedAcrossUserProxy to use it.
                if (Enum.TryParse(Settings.General.SocksProxyType.ToString(), out Settings.General.SocksTypes socksType))
                {
                    proxyType = socksType.ToString();
                    proxySettings = Settings.General.SocksProxyHost + ":" + Settings.General.SocksProxyPort;
                    proxies.Add(proxyType, proxySettings);
                }
            }
            return proxies;
        }
    }
}
