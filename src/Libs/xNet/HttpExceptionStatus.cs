/*
 * Says at which stage an HTTP request failed, so that callers can tell a refused or timed-out
 * connection from a failed send, a broken or unreadable reply, or an error status from the server.
 */
namespace ZenteVex.Libs.xNet
{
    /// <summary>
    /// Определяет состояние для класса <see cref="HttpException"/>.
    /// </summary>
    public enum HttpExceptionStatus
    {
        /// <summary>
        /// Произошла другая ошибка.
        /// </summary>
        Other,

        /// <summary>
        /// Ответ, принятый от сервера, был завершен, но указал на ошибку на уровне протокола.
        /// </summary>
        ProtocolError,

        /// <summary>
        /// Не удалось соединиться с HTTP-сервером или прокси-сервером.
        /// </summary>
        ConnectFailure,

        /// <summary>
        /// Не удалось отправить запрос HTTP-серверу.
        /// </summary>
        SendFailure,

        /// <summary>
        /// Не удалось загрузить ответ от HTTP-сервера.
        /// </summary>
        ReceiveFailure
    }
}
