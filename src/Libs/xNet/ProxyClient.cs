/*
 * Common base of the proxy clients. It keeps the proxy's address, the credentials and the
 * timeouts, parses address strings into a client of the requested type, and opens the TCP
 * connection to the proxy itself, with the connect timeout applied to each address the name
 * resolves to. Each derived class turns that connection into a tunnel to the destination in
 * CreateConnection. Failures are reported as HttpException with ConnectFailure.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace ZenteVex.Libs.xNet
{
    /// <summary>
    /// Представляет базовую реализацию класса для работы с прокси-сервером.
    /// </summary>
    public abstract class ProxyClient
    {
        #region Fields (protected)

        /// <summary>
        /// Тип прокси-сервера.
        /// </summary>
        protected ProxyType _type;

        /// <summary>
        /// Хост прокси-сервера.
        /// </summary>
        protected string _host;

        /// <summary>
        /// Порт прокси-сервера.
        /// </summary>
        protected int _port;

        /// <summary>
        /// Имя пользователя для авторизации на прокси-сервере.
        /// </summary>
        protected string _username;

        /// <summary>
        /// Пароль для авторизации на прокси-сервере.
        /// </summary>
        protected string _password;

        private int _connectTimeout = 60000;
        private int _readWriteTimeout = 60000;

        #endregion


        #region Properties (public)

        /// <summary>
        /// Возвращает или задаёт время ожидания в миллисекундах при подключении к прокси-серверу.
        /// </summary>
        /// <value>Значение по умолчанию — 60 000, что равняется одной минуте. Значение 0 означает бесконечное ожидание.</value>
        /// <exception cref="ArgumentOutOfRangeException">Значение параметра меньше 0.</exception>
        public int ConnectTimeout
        {
            get
            {
                return _connectTimeout;
            }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("ConnectTimeout");

                _connectTimeout = value;
            }
        }

        /// <summary>
        /// Возвращает или задаёт время ожидания в миллисекундах при записи в поток или при чтении из него.
        /// </summary>
        /// <value>Значение по умолчанию — 60 000, что равняется одной минуте. Значение 0 означает бесконечное ожидание.</value>
        /// <exception cref="ArgumentOutOfRangeException">Значение параметра меньше 0.</exception>
        public int ReadWriteTimeout
        {
            get
            {
                return _readWriteTimeout;
            }
            set
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException("ReadWriteTimeout");

                _readWriteTimeout = value;
            }
        }

        #endregion


        #region Constructors (protected)

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ProxyClient"/> с указанными параметрами.
        /// </summary>
        /// <param name="type">Тип прокси-сервера.</param>
        /// <param name="host">Хост прокси-сервера.</param>
        /// <param name="port">Порт прокси-сервера.</param>
        /// <param name="username">Имя пользователя для авторизации на прокси-сервере.</param>
        /// <param name="password">Пароль для авторизации на прокси-сервере.</param>
        protected ProxyClient(ProxyType type, string host, int port, string username, string password)
        {
            // The host may be null here (the parameterless constructors pass null); it is checked
            // when a connection is opened.
            _type = type;
            _host = host;
            _port = port;
            _username = username;
            _password = password;
        }

        #endregion


        #region Static methods (public)

        /// <summary>
        /// Преобразует строку, содержащую адрес прокси-сервера, в экземпляр класса, производного от <see cref="ProxyClient"/>.
        /// </summary>
        /// <param name="proxyType">Тип прокси-сервера.</param>
        /// <param name="proxyAddress">
        /// Строка, содержащая адрес прокси-сервера.
        /// Примеры строки proxyAddress: host, host:port, host:port:username, host:port:username:password,
        /// username@host:port, username:password@host:port.
        /// </param>
        /// <returns>Экземпляр класса, производного от <see cref="ProxyClient"/>, эквивалентный адресу, содержащемуся в proxyAddress.</returns>
        /// <exception cref="ArgumentNullException">Значение параметра <paramref name="proxyAddress"/> равно null.</exception>
        /// <exception cref="ArgumentException">Значение параметра <paramref name="proxyAddress"/> является пустой строкой.</exception>
        /// <exception cref="FormatException">Адрес или порт прокси-сервера имеет неверный формат.</exception>
        /// <exception cref="NotSupportedException">Тип прокси-сервера не поддерживается.</exception>
        public static ProxyClient Parse(ProxyType proxyType, string proxyAddress)
        {
            if (proxyAddress == null)
                throw new ArgumentNullException("proxyAddress");

            if (proxyAddress.Length == 0)
                throw new ArgumentException("Адрес прокси-сервера не задан.", "proxyAddress");

            string host;
            int port;
            string username;
            string password;

            if (!TrySplitAddress(proxyAddress, proxyType, out host, out port, out username, out password))
                throw new FormatException("Неверный формат адреса прокси-сервера: \"" + proxyAddress + "\".");

            ProxyClient client = CreateClient(proxyType, host, port, username, password);

            if (client == null)
                throw new NotSupportedException("Тип прокси-сервера " + proxyType + " не поддерживается.");

            return client;
        }

        /// <summary>
        /// Попытка преобразования строки, содержащей адрес прокси-сервера, в экземпляр класса, производного от <see cref="ProxyClient"/>.
        /// </summary>
        /// <param name="proxyType">Тип прокси-сервера.</param>
        /// <param name="proxyAddress">
        /// Строка, содержащая адрес прокси-сервера.
        /// Примеры строки proxyAddress: host, host:port, host:port:username, host:port:username:password,
        /// username@host:port, username:password@host:port.
        /// </param>
        /// <param name="result">
        /// Содержит экземпляр класса, производного от <see cref="ProxyClient"/>, эквивалентный адресу,
        /// содержащемуся в proxyAddress, если преобразование прошло успешно, или значение null,
        /// если преобразование завершилось неудачей.
        /// </param>
        /// <returns>true, если параметр proxyAddress преобразован успешно, в противном случае — значение false.</returns>
        public static bool TryParse(ProxyType proxyType, string proxyAddress, out ProxyClient result)
        {
            result = null;

            if (string.IsNullOrEmpty(proxyAddress))
                return false;

            string host;
            int port;
            string username;
            string password;

            if (!TrySplitAddress(proxyAddress, proxyType, out host, out port, out username, out password))
                return false;

            result = CreateClient(proxyType, host, port, username, password);
            return result != null;
        }

        #endregion


        #region Methods (internal)

        /// <summary>
        /// Создаёт соединение с сервером через прокси-сервер.
        /// </summary>
        /// <param name="destinationHost">Хост сервера, с которым нужно связаться через прокси-сервер.</param>
        /// <param name="destinationPort">Порт сервера, с которым нужно связаться через прокси-сервер.</param>
        /// <returns>Соединение с сервером через прокси-сервер.</returns>
        /// <exception cref="HttpException">Ошибка при работе с прокси-сервером.</exception>
        internal abstract TcpClient CreateConnection(string destinationHost, int destinationPort);

        /// <summary>
        /// Создаёт соединение с самим прокси-сервером.
        /// </summary>
        /// <returns>Соединение с прокси-сервером с заданными тайм-аутами чтения и записи.</returns>
        /// <exception cref="HttpException">Не удалось подключиться к прокси-серверу.</exception>
        internal TcpClient CreateConnectionToProxy()
        {
            if (string.IsNullOrEmpty(_host))
                throw new HttpException("Не задан хост прокси-сервера.", HttpExceptionStatus.ConnectFailure);

            if (_port < 1 || _port > 65535)
                throw new HttpException("Неверный порт прокси-сервера: " + _port + ".", HttpExceptionStatus.ConnectFailure);

            try
            {
                return OpenTcpConnection(_host, _port, ConnectTimeout, ReadWriteTimeout);
            }
            catch (Exception ex)
            {
                throw new HttpException(
                    "Не удалось подключиться к прокси-серверу " + _host + ":" + _port + ": " + ex.Message,
                    HttpExceptionStatus.ConnectFailure, HttpStatusCode.None, ex);
            }
        }

        /// <summary>
        /// Открывает TCP-соединение с указанным узлом, пробуя по очереди все его адреса.
        /// </summary>
        /// <param name="host">IP-адрес или DNS-имя узла.</param>
        /// <param name="port">Порт узла.</param>
        /// <param name="connectTimeout">Время ожидания подключения в миллисекундах (0 — бесконечно).</param>
        /// <param name="readWriteTimeout">Время ожидания чтения и записи в миллисекундах (0 — бесконечно).</param>
        /// <returns>Открытое соединение.</returns>
        /// <exception cref="SocketException">Не удалось подключиться ни к одному адресу узла.</exception>
        /// <exception cref="TimeoutException">Время ожидания подключения истекло.</exception>
        internal static TcpClient OpenTcpConnection(string host, int port, int connectTimeout, int readWriteTimeout)
        {
            IPAddress[] addresses;
            IPAddress address;

            // A literal address is used as is; a name is resolved, and every address it yields is
            // tried in turn with a socket of the matching family.
            if (IPAddress.TryParse(host, out address))
                addresses = new[] { address };
            else
                addresses = Dns.GetHostAddresses(host);

            if (addresses.Length == 0)
                throw new SocketException((int)SocketError.HostNotFound);

            DateTime deadline = DateTime.UtcNow.AddMilliseconds(connectTimeout);
            Exception lastError = null;

            foreach (IPAddress candidate in addresses)
            {
                if (candidate.AddressFamily != AddressFamily.InterNetwork &&
                    candidate.AddressFamily != AddressFamily.InterNetworkV6)
                {
                    continue;
                }

                var tcpClient = new TcpClient(candidate.AddressFamily);

                try
                {
                    IAsyncResult ar = tcpClient.BeginConnect(candidate, port, null, null);

                    int wait = System.Threading.Timeout.Infinite;

                    if (connectTimeout > 0)
                    {
                        // The timeout covers the whole attempt, all addresses together.
                        wait = (int)Math.Max(0, (deadline - DateTime.UtcNow).TotalMilliseconds);
                    }

                    if (!ar.AsyncWaitHandle.WaitOne(wait))
                    {
                        tcpClient.Close();
                        throw new TimeoutException("Истекло время ожидания подключения к " + host + ":" + port + ".");
                    }

                    tcpClient.EndConnect(ar);

                    tcpClient.SendTimeout = readWriteTimeout;
                    tcpClient.ReceiveTimeout = readWriteTimeout;

                    return tcpClient;
                }
                catch (SocketException ex)
                {
                    tcpClient.Close();
                    lastError = ex;
                }
                catch (ObjectDisposedException ex)
                {
                    tcpClient.Close();
                    lastError = ex;
                }
            }

            if (lastError is SocketException)
                throw (SocketException)lastError;

            throw new SocketException((int)SocketError.HostNotFound);
        }

        /// <summary>
        /// Читает из потока ровно указанное количество байтов.
        /// </summary>
        /// <param name="stream">Поток, из которого читаются данные.</param>
        /// <param name="count">Количество байтов.</param>
        /// <returns>Прочитанные байты.</returns>
        /// <exception cref="IOException">Соединение закрыто до получения всех байтов.</exception>
        internal static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            int offset = 0;

            while (offset < count)
            {
                int read = stream.Read(buffer, offset, count - offset);

                if (read == 0)
                    throw new IOException("Прокси-сервер закрыл соединение.");

                offset += read;
            }

            return buffer;
        }

        #endregion


        #region Methods (private)

        private static ProxyClient CreateClient(ProxyType proxyType, string host, int port, string username, string password)
        {
            switch (proxyType)
            {
                case ProxyType.Http:
                    return new HttpProxyClient(host, port, username, password);

                case ProxyType.Socks4:
                    return new Socks4ProxyClient(host, port, username);

                case ProxyType.Socks4a:
                    return new Socks4aProxyClient(host, port, username);

                case ProxyType.Socks5:
                    return new Socks5ProxyClient(host, port, username, password);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Splits host:port:username:password (the form the add-in builds) or
        /// username:password@host:port into its parts; the port defaults to the type's usual one.
        /// </summary>
        private static bool TrySplitAddress(string proxyAddress, ProxyType proxyType,
            out string host, out int port, out string username, out string password)
        {
            host = null;
            port = proxyType == ProxyType.Http ? 8080 : 1080;
            username = null;
            password = null;

            string address = proxyAddress.Trim();
            string[] parts = address.Split(new[] { ':' }, 4);

            // The colon form is taken when the first part is a plain host and the second, if
            // present, is a number; the password, being last, may itself contain ':' or '@'.
            int parsedPort;
            bool colonForm = parts[0].IndexOf('@') < 0 &&
                (parts.Length < 2 || int.TryParse(parts[1], out parsedPort));

            if (colonForm)
            {
                host = parts[0];

                if (parts.Length > 1 && !TryParsePort(parts[1], out port))
                    return false;

                if (parts.Length > 2)
                    username = parts[2];

                if (parts.Length > 3)
                    password = parts[3];
            }
            else
            {
                int at = address.LastIndexOf('@');

                if (at < 0)
                    return false;

                string credentials = address.Substring(0, at);
                string hostPort = address.Substring(at + 1);

                int colon = credentials.IndexOf(':');

                if (colon < 0)
                {
                    username = credentials;
                }
                else
                {
                    username = credentials.Substring(0, colon);
                    password = credentials.Substring(colon + 1);
                }

                string[] hostParts = hostPort.Split(':');

                if (hostParts.Length > 2)
                    return false;

                host = hostParts[0];

                if (hostParts.Length == 2 && !TryParsePort(hostParts[1], out port))
                    return false;
            }

            if (string.IsNullOrWhiteSpace(host) || Uri.CheckHostName(host) == UriHostNameType.Unknown)
                return false;

            if (string.IsNullOrEmpty(username))
                username = null;

            if (string.IsNullOrEmpty(password))
                password = null;

            return true;
        }

        private static bool TryParsePort(string value, out int port)
        {
            return int.TryParse(value, out port) && port >= 1 && port <= 65535;
        }

        #endregion
    }
}
