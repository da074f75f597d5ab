/*
 * Makes a TCP connection through a SOCKS 4 proxy. SOCKS 4 carries only an IPv4 address, so the
 * destination name is resolved here, on the client. CreateConnection opens the connection to the
 * proxy and sends the CONNECT command with SendCommand, which Socks4aProxyClient overrides to
 * send the name instead. A reply code other than 90 is turned into an HttpException by
 * HandleCommandError.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace ZenteVex.Libs.xNet
{
    /// <summary>
    /// Представляет прокси-клиента SOCKS версии 4.
    /// </summary>
    public class Socks4ProxyClient : ProxyClient
    {
        #region Constants (private)

        // Код команды CONNECT протокола SOCKS 4.
        private const byte CommandConnect = 0x01;

        #endregion


        #region Constructors (public)

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="Socks4ProxyClient"/> с указанными параметрами.
        /// </summary>
        /// <param name="host">IP-адрес или DNS-имя SOCKS-сервера.</param>
        /// <param name="port">Номер порта SOCKS-сервера.</param>
        /// <param name="username">Имя пользователя.</param>
        public Socks4ProxyClient(string host, int port, string username)
            : base(ProxyType.Socks4, host, port, username, null)
        {
        }

        #endregion


        #region Static methods (public)

        /// <summary>
        /// Преобразует строку, содержащую адрес SOCKS4-сервера, в эквивалентный ему объект.
        /// </summary>
        /// <param name="proxyAddress">
        /// Строка, содержащая адрес SOCKS4-сервера.
        /// Примеры строки proxyAddress: host, host:port, host:port:username, username@host:port.
        /// </param>
        /// <returns>Объект <see cref="Socks4ProxyClient"/>, эквивалентный адресу сервера, содержащемуся в proxyAddress.</returns>
        /// <exception cref="ArgumentNullException">Значение параметра <paramref name="proxyAddress"/> равно null.</exception>
        /// <exception cref="ArgumentException">Значение параметра <paramref name="proxyAddress"/> является пустой строкой.</exception>
        /// <exception cref="FormatException">Адрес или порт SOCKS4-сервера имеет неверный формат.</exception>
        public static Socks4ProxyClient Parse(string proxyAddress)
        {
            return ProxyClient.Parse(ProxyType.Socks4, proxyAddress) as Socks4ProxyClient;
        }

        #endregion


        #region Methods (internal)

        /// <summary>
        /// Создаёт соединение с сервером через SOCKS-сервер.
        /// </summary>
        /// <param name="destinationHost">Хост сервера, с которым нужно связаться через SOCKS-сервер.</param>
        /// <param name="destinationPort">Порт сервера, с которым нужно связаться через SOCKS-сервер.</param>
        /// <returns>Соединение с сервером через SOCKS-сервер.</returns>
        /// <exception cref="HttpException">Ошибка при работе с SOCKS-сервером.</exception>
        internal override TcpClient CreateConnection(string destinationHost, int destinationPort)
        {
            TcpClient tcpClient = CreateConnectionToProxy();

            try
            {
                SendCommand(tcpClient.GetStream(), CommandConnect, destinationHost, destinationPort);
            }
            catch (Exception ex)
            {
                tcpClient.Close();

                if (ex is HttpException)
                    throw;

                if (ex is IOException || ex is SocketException || ex is ArgumentException || ex is ObjectDisposedException)
                {
                    throw new HttpException(
                        "Ошибка при работе с SOCKS-сервером " + _host + ":" + _port + ": " + ex.Message,
                        HttpExceptionStatus.ConnectFailure, HttpStatusCode.None, ex);
                }

                throw;
            }

            return tcpClient;
        }

        #endregion


        #region Methods (protected)

        /// <summary>
        /// Отправляет SOCKS-серверу команду и проверяет его ответ.
        /// Запрос: 0 версия, 1 команда, 2-3 порт, 4-7 IPv4-адрес, затем имя пользователя и нулевой байт.
        /// </summary>
        /// <param name="nStream">Поток соединения с SOCKS-сервером.</param>
        /// <param name="command">Код команды.</param>
        /// <param name="destinationHost">Хост сервера назначения.</param>
        /// <param name="destinationPort">Порт сервера назначения.</param>
        /// <exception cref="HttpException">SOCKS-сервер отклонил запрос.</exception>
        protected internal virtual void SendCommand(NetworkStream nStream, byte command, string destinationHost,
            int destinationPort)
        {
            byte[] destinationPortBytes = GetPortBytes(destinationPort);
            byte[] destinationIp = GetIPAddressBytes(destinationHost);

            byte[] login = string.IsNullOrEmpty(_username) ? new byte[0] : Encoding.ASCII.GetBytes(_username);

            // 9 = VN, CD, DSTPORT (2), DSTIP (4) and the zero byte that ends USERID.
            var commandBytes = new byte[9 + login.Length];

            commandBytes[0] = 0x4;
            commandBytes[1] = command;
            destinationPortBytes.CopyTo(commandBytes, 2);
            destinationIp.CopyTo(commandBytes, 4);
            login.CopyTo(commandBytes, 8);
            commandBytes[8 + login.Length] = 0;

            nStream.Write(commandBytes, 0, commandBytes.Length);

            // The reply is always 8 bytes: VN, CD, DSTPORT, DSTIP; only CD matters here.
            byte[] receivedBytes = ReadExactly(nStream, 8);

            byte answerCode = receivedBytes[1];

            if (answerCode != 90)
                HandleCommandError(answerCode);
        }

        /// <summary>
        /// Возвращает номер порта в виде двух байтов в сетевом порядке.
        /// </summary>
        /// <param name="port">Номер порта.</param>
        /// <returns>Старший и младший байты порта.</returns>
        protected byte[] GetPortBytes(int port)
        {
            return new[] { (byte)(port / 256), (byte)(port % 256) };
        }

        /// <summary>
        /// Выбрасывает исключение, соответствующее коду ответа SOCKS4-сервера.
        /// </summary>
        /// <param name="command">Код ответа SOCKS4-сервера.</param>
        /// <exception cref="HttpException">Всегда.</exception>
        protected void HandleCommandError(byte command)
        {
            string errorMessage;

            switch (command)
            {
                case 91:
                    errorMessage = "запрос отклонён или не выполнен";
                    break;

                case 92:
                    errorMessage = "запрос отклонён: SOCKS-сервер не может связаться с identd на клиенте";
                    break;

                case 93:
                    errorMessage = "запрос отклонён: identd сообщил другое имя пользователя";
                    break;

                default:
                    errorMessage = "неизвестный код ответа " + command;
                    break;
            }

            throw new HttpException(
                "SOCKS-сервер " + _host + ":" + _port + " отклонил запрос: " + errorMessage + ".",
                HttpExceptionStatus.ConnectFailure);
        }

        #endregion


        #region Methods (private)

        private byte[] GetIPAddressBytes(string destinationHost)
        {
            IPAddress address;

            if (!IPAddress.TryParse(destinationHost, out address))
            {
                // SOCKS 4 knows no names, so the first IPv4 address of the name is used.
                address = null;

                foreach (IPAddress candidate in Dns.GetHostAddresses(destinationHost))
                {
                    if (candidate.AddressFamily == AddressFamily.InterNetwork)
                    {
                        address = candidate;
                        break;
                    }
                }
            }

            if (address == null || address.AddressFamily != AddressFamily.InterNetwork)
            {
                throw new HttpException(
                    "SOCKS4-сервер работает только с IPv4, а у узла " + destinationHost + " нет IPv4-адреса.",
                    HttpExceptionStatus.ConnectFailure);
            }

            return address.GetAddressBytes();
        }

        #endregion
    }
}
