/*
 * The library's own list of HTTP status codes. Each member carries its standard number, so a
 * status read from the wire is cast straight to this type (codes not listed still keep their
 * number), and values can be compared with < and >= or cast back to int.
 */
namespace ZenteVex.Libs.xNet
{
    /// <summary>
    /// Определяет значения кодов состояния HTTP.
    /// </summary>
    public enum HttpStatusCode
    {
        /// <summary>
        /// 0: Код состояния не задан.
        /// </summary>
        None = 0,

        /// <summary>
        /// 100: Клиент может продолжить отправку запроса.
        /// </summary>
        Continue = 100,

        /// <summary>
        /// 101: Сервер переключает протокол.
        /// </summary>
        SwitchingProtocols = 101,

        /// <summary>
        /// 200: Запрос выполнен успешно.
        /// </summary>
        OK = 200,

        /// <summary>
        /// 201: Создан новый ресурс.
        /// </summary>
        Created = 201,

        /// <summary>
        /// 202: Запрос принят на обработку.
        /// </summary>
        Accepted = 202,

        /// <summary>
        /// 203: Возвращённые сведения получены не от исходного сервера.
        /// </summary>
        NonAuthoritativeInformation = 203,

        /// <summary>
        /// 204: Ответ не содержит тела.
        /// </summary>
        NoContent = 204,

        /// <summary>
        /// 205: Клиенту следует сбросить введённые данные.
        /// </summary>
        ResetContent = 205,

        /// <summary>
        /// 206: Ответ содержит часть ресурса.
        /// </summary>
        PartialContent = 206,

        /// <summary>
        /// 300: Запрошенный ресурс имеет несколько представлений.
        /// </summary>
        MultipleChoices = 300,

        /// <summary>
        /// 301: Ресурс перемещён на постоянной основе.
        /// </summary>
        MovedPermanently = 301,

        /// <summary>
        /// 302: Ресурс временно находится по другому адресу.
        /// </summary>
        Found = 302,

        /// <summary>
        /// 303: Ответ следует получить по другому адресу методом GET.
        /// </summary>
        SeeOther = 303,

        /// <summary>
        /// 304: Ресурс не изменился.
        /// </summary>
        NotModified = 304,

        /// <summary>
        /// 305: Запрос должен выполняться через прокси-сервер.
        /// </summary>
        UseProxy = 305,

        /// <summary>
        /// 307: Временное перенаправление с сохранением метода.
        /// </summary>
        TemporaryRedirect = 307,

        /// <summary>
        /// 308: Постоянное перенаправление с сохранением метода.
        /// </summary>
        PermanentRedirect = 308,

        /// <summary>
        /// 400: Сервер не понял запрос.
        /// </summary>
        BadRequest = 400,

        /// <summary>
        /// 401: Требуется проверка подлинности.
        /// </summary>
        Unauthorized = 401,

        /// <summary>
        /// 402: Зарезервировано для будущего использования.
        /// </summary>
        PaymentRequired = 402,

        /// <summary>
        /// 403: Сервер отказывается выполнять запрос.
        /// </summary>
        Forbidden = 403,

        /// <summary>
        /// 404: Ресурс не найден.
        /// </summary>
        NotFound = 404,

        /// <summary>
        /// 405: Метод запроса не поддерживается ресурсом.
        /// </summary>
        MethodNotAllowed = 405,

        /// <summary>
        /// 406: Нет представления, приемлемого для клиента.
        /// </summary>
        NotAcceptable = 406,

        /// <summary>
        /// 407: Требуется проверка подлинности на прокси-сервере.
        /// </summary>
        ProxyAuthenticationRequired = 407,

        /// <summary>
        /// 408: Сервер не дождался запроса.
        /// </summary>
        RequestTimeout = 408,

        /// <summary>
        /// 409: Запрос конфликтует с состоянием ресурса.
        /// </summary>
        Conflict = 409,

        /// <summary>
        /// 410: Ресурс больше не доступен.
        /// </summary>
        Gone = 410,

        /// <summary>
        /// 411: Требуется заголовок Content-Length.
        /// </summary>
        LengthRequired = 411,

        /// <summary>
        /// 412: Условие запроса не выполнено.
        /// </summary>
        PreconditionFailed = 412,

        /// <summary>
        /// 413: Тело запроса слишком велико.
        /// </summary>
        RequestEntityTooLarge = 413,

        /// <summary>
        /// 414: URI запроса слишком длинный.
        /// </summary>
        RequestUriTooLong = 414,

        /// <summary>
        /// 415: Тип содержимого запроса не поддерживается.
        /// </summary>
        UnsupportedMediaType = 415,

        /// <summary>
        /// 416: Запрошенный диапазон недоступен.
        /// </summary>
        RequestedRangeNotSatisfiable = 416,

        /// <summary>
        /// 417: Ожидание из заголовка Expect не может быть выполнено.
        /// </summary>
        ExpectationFailed = 417,

        /// <summary>
        /// 422: Запрос понят, но не может быть обработан.
        /// </summary>
        UnprocessableEntity = 422,

        /// <summary>
        /// 426: Клиенту следует перейти на другой протокол.
        /// </summary>
        UpgradeRequired = 426,

        /// <summary>
        /// 429: Слишком много запросов.
        /// </summary>
        TooManyRequests = 429,

        /// <summary>
        /// 500: Внутренняя ошибка сервера.
        /// </summary>
        InternalServerError = 500,

        /// <summary>
        /// 501: Сервер не поддерживает запрошенную функцию.
        /// </summary>
        NotImplemented = 501,

        /// <summary>
        /// 502: Промежуточный сервер получил неверный ответ.
        /// </summary>
        BadGateway = 502,

        /// <summary>
        /// 503: Сервер временно недоступен.
        /// </summary>
        ServiceUnavailable = 503,

        /// <summary>
        /// 504: Промежуточный сервер не дождался ответа.
        /// </summary>
        GatewayTimeout = 504,

        /// <summary>
        /// 505: Версия HTTP не поддерживается сервером.
        /// </summary>
        HttpVersionNotSupported = 505
    }
}
