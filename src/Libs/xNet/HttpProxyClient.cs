/*
 * Works with an HTTP proxy. CreateConnection opens a tunnel with the CONNECT method, which
 * HttpRequest uses for https addresses; plain http requests are sent to the proxy itself with the
 * full address in the request line. Either way a user name, when set, goes out as a Basic
 * Proxy-Authorization header. Any reply to CONNECT other than 2xx, 407 included, is reported as
 * HttpException with ConnectFailure.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace ZenteVex.Libs.xNet
{
    /// <summary>
    /// Представляет клиента для HTTP-прокси-сервера.
    /// </summary>
    public class HttpProxyClient : ProxyClient
    {
        #region Constants (private)

        // Upper bound for the CONNECT reply head, so that a broken proxy cannot make us read forever.
        private const int MaxReplyHeadLength = 64 * 1024;

        #endregion


        #region Constructors (public)

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="HttpProxyClient"/> с указанными параметрами.
        /// </summary>
        /// <param name="host">Хост прокси-сервера.</param>
        /// <param name="port">Порт прокси-сервера.</param>
        /// <param name="username">Имя пользователя для авторизации на прокси-сервере.</param>
        /// <param name="password">Пароль для авторизации на прокси-сервере.</param>
        public HttpProxyClient(string host, int port, string username, string password)
            : base(ProxyType.Http, host, port, username, password)
        {
        }

        #endregion


        #region Static methods (public)

        /// <summary>
        /// Преобразует строку, содержащую адрес HTTP-прокси-сервера, в эквивалентный ему объект.
        /// </summary>
        /// <param name="proxyAddress">
        /// Строка, содержащая адрес HTTP-прокси-сервера.
        /// Примеры строки proxyAddress: host, host:port, host:port:username:password, username:password@host:port.
        /// </param>
        /// <returns>Объект <see cref="HttpProxyClient"/>, эквивалентный адресу сервера, содержащемуся в proxyAddress.</returns>
        /// <exception cref="ArgumentNullException">Значение параметра <paramref name="proxyAddress"/> равно null.</exception>
        /// <exception cref="ArgumentException">Значение параметра <paramref name="proxyAddress"/> является пустой строкой.</exception>
        /// <exception cref="FormatException">Адрес или порт HTTP-прокси-сервера имеет неверный формат.</exception>
        public static HttpProxyClient Parse(string proxyAddress)
        {
            return ProxyClient.Parse(ProxyType.Http, proxyAddress) as HttpProxyClient;
        }

        #endregion


        #region Methods (internal)

        /// <summary>
        /// Создаёт туннель к серверу через HTTP-прокси-сервер методом CONNECT.
        /// </summary>
        /// <param name="destinationHost">Хост сервера, с которым нужно связаться через прокси-сервер.</param>
        /// <param name="destinationPort">Порт сервера, с которым нужно связаться через прокси-сервер.</param>
        /// <returns>Соединение с сервером через прокси-сервер.</returns>
        /// <exception cref="HttpException">Ошибка при работе с прокси-сервером.</exception>
        internal override TcpClient CreateConnection(string destinationHost, int destinationPort)
        {
            TcpClient tcpClient = CreateConnectionToProxy();

            try
            {
                SendConnectCommand(tcpClient.GetStream(), destinationHost, destinationPort);
            }
            catch (Exception ex)
            {
                tcpClient.Close();

                if (ex is HttpException)
                    throw;

                if (ex is IOException || ex is SocketException || ex is ObjectDisposedException)
                {
                    throw new HttpException(
                        "Ошибка при работе с HTTP-прокси-сервером " + _host + ":" + _port + ": " + ex.Message,
                        HttpExceptionStatus.ConnectFailure, HttpStatusCode.None, ex);
                }

                throw;
            }

            return tcpClient;
        }

        /// <summary>
        /// Возвращает значение заголовка Proxy-Authorization или null, если имя пользователя не задано.
        /// </summary>
        internal string GetProxyAuthorizationHeader()
        {
            if (string.IsNullOrEmpty(_username))
                return null;

            string credentials = _username + ":" + (_password ?? string.Empty);

            return "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials));
        }

        #endregion


        #region Methods (private)

        private void SendConnectCommand(NetworkStream nStream, string destinationHost, int destinationPort)
        {
            // An IPv6 literal has to be bracketed in the authority.
            string authority = (destinationHost.IndexOf(':') >= 0 ? "[" + destinationHost + "]" : destinationHost) +
                               ":" + destinationPort.ToString(CultureInfo.InvariantCulture);

            var request = new StringBuilder();

            request.Append("CONNECT ").Append(authority).Append(" HTTP/1.1\r\n");
            request.Append("Host: ").Append(authority).Append("\r\n");

            string authorization = GetProxyAuthorizationHeader();

            if (authorization != null)
                request.Append("Proxy-Authorization: ").Append(authorization).Append("\r\n");

            request.Append("\r\n");

            byte[] requestBytes = Encoding.ASCII.GetBytes(request.ToString());
            nStream.Write(requestBytes, 0, requestBytes.Length);

            string statusLine = ReadReplyHead(nStream);

            // "HTTP/1.1 200 Connection established": the second word is the status.
            string[] statusParts = statusLine.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            int statusCode;

            if (statusParts.Length < 2 || !statusParts[0].StartsWith("HTTP/", StringComparison.OrdinalIgnoreCase) ||
                !int.TryParse(statusParts[1], NumberStyles.None, CultureInfo.InvariantCulture, out statusCode))
            {
                throw new HttpException(
                    "HTTP-прокси-сервер " + _host + ":" + _port + " вернул неверный ответ: \"" + statusLine + "\".",
                    HttpExceptionStatus.ConnectFailure);
            }

            if (statusCode < 200 || statusCode > 299)
            {
                string reason = statusCode == 407
                    ? "требуется авторизация на прокси-сервере или указаны неверные имя пользователя и пароль"
                    : statusLine;

                throw new HttpException(
                    "HTTP-прокси-сервер " + _host + ":" + _port + " отказал в подключении к " + authority + ": " + reason + ".",
                    HttpExceptionStatus.ConnectFailure, (HttpStatusCode)statusCode);
            }
        }

        /// <summary>
        /// Reads the reply head byte by byte up to the empty line, so that nothing past it (the
        /// first bytes of the tunnel) is taken from the stream; returns the status line.
        /// </summary>
        private string ReadReplyHead(NetworkStream nStream)
        {
            var head = new MemoryStream();
            int matched = 0;
            byte[] terminator = { 13, 10, 13, 10 };

            while (matched < terminator.Length)
            {
                int b = nStream.ReadByte();

                if (b < 0)
                    throw new IOException("HTTP-прокси-сервер закрыл соединение, не ответив на CONNECT.");

                head.WriteByte((byte)b);

                if (b == terminator[matched])
                    matched++;
                else
                    matched = b == 13 ? 1 : 0;

                if (head.Length > MaxReplyHeadLength)
                    throw new IOException("Слишком длинный ответ HTTP-прокси-сервера на CONNECT.");
            }

            string text = Encoding.ASCII.GetString(head.ToArray());
            int lineEnd = text.IndexOf("\r\n", StringComparison.Ordinal);

            return lineEnd < 0 ? text : text.Substring(0, lineEnd);
        }

        #endregion
    }
}
