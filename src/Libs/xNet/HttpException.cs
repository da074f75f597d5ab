/*
 * The exception the HTTP client throws when a request fails. Status tells the stage that failed
 * (connect, send, receive, an error status from the server, or something else), and for protocol
 * errors HttpStatusCode carries the status the server answered with. Proxy clients throw it too,
 * with ConnectFailure, when a proxy refuses or breaks the tunnel.
 */
using System;

namespace ZenteVex.Libs.xNet
{
    /// <summary>
    /// Исключение, которое выбрасывается в случае возникновения ошибки при работе с HTTP-протоколом.
    /// </summary>
    public class HttpException : Exception
    {
        #region Properties

        /// <summary>
        /// Возвращает состояние исключения.
        /// </summary>
        public HttpExceptionStatus Status { get; private set; }

        /// <summary>
        /// Возвращает код состояния ответа от HTTP-сервера.
        /// </summary>
        public HttpStatusCode HttpStatusCode { get; private set; }

        #endregion


        #region Constructors

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="HttpException"/> заданным сообщением об ошибке и кодом состояния ответа.
        /// </summary>
        /// <param name="message">Сообщение об ошибке с объяснением причины исключения.</param>
        /// <param name="status">Состояние исключения.</param>
        /// <param name="httpStatusCode">Код состояния ответа от HTTP-сервера.</param>
        /// <param name="innerException">Исключение, вызвавшее текущее исключение, или значение null.</param>
        public HttpException(string message, HttpExceptionStatus status,
            HttpStatusCode httpStatusCode = HttpStatusCode.None, Exception innerException = null)
            : base(message, innerException)
        {
            Status = status;
            HttpStatusCode = httpStatusCode;
        }

        #endregion
    }
}
