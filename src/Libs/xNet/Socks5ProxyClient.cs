/*
 * Makes a TCP connection through a SOCKS 5 proxy (RFC 1928). The client offers "no
 * authentication" and, when a user name is set, user name and password (RFC 1929), then asks
 * for a CONNECT to the destination, sent as an IPv4 or IPv6 address or as a name that the proxy
 * resolves. Every refusal is reported as HttpException with ConnectFailure.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace ZenteVex.Libs.xNet
{
    /// <summary>
    /// Представляет прокси-клиента SOCKS версии 5.
    /// </summary>
    public class Socks5ProxyClient : ProxyClient
    {
        #region Constants (private)

        private const byte VersionNumber = 5;
        private const byte Reserved = 0x00;
        private const byte AuthMethodNoAuthenticationRequired = 0x00;
        private const byte AuthMethodUsernamePassword = 0x02;
        private const byte AuthMethodReplyNoAcceptableMethods = 0xFF;
        private const byte CommandConnect = 0x01;
        private const byte AddressTypeIPV4 = 0x01;
        private const byte AddressTypeDomainName = 0x03;
        private const byte AddressTypeIPV6 = 0x04;

        #endregion


        #region Constructors (public)

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="Socks5ProxyClient"/> с указанными параметрами.
        /// </summary>
        /// <param name="host">IP-адрес или DNS-имя SOCKS-сервера.</param>
        /// <param name="port">Номер порта SOCKS-сервера.</param>
        /// <param name="username">Имя пользователя.</param>
        /// <param name="password">Пароль.</param>
        public Socks5ProxyClient(string host, int port, string username, string password)
            : base(ProxyType.Socks5, host, port, username, password)
        {
        }

        #endregion


        #region Static methods (public)

        /// <summary>
        /// Преобразует строку, содержащую адрес SOCKS5-сервера, в эквивалентный ему объект.
        /// </summary>
        /// <param name="proxyAddress">
        /// Строка, содержащая адрес SOCKS5-сервера.
        /// Примеры строки proxyAddress: host, host:port, host:port:username:password, username:password@host:port.
        /// </param>
        /// <returns>Объект <see cref="Socks5ProxyClient"/>, эквивалентный адресу сервера, содержащемуся в proxyAddress.</returns>
        /// <exception cref="ArgumentNullException">Значение параметра <paramref name="proxyAddress"/> равно null.</exception>
        /// <exception cref="ArgumentException">Значение параметра <paramref name="proxyAddress"/> является пустой строкой.</exception>
        /// <exception cref="FormatException">Адрес или порт SOCKS5-сервера имеет неверный формат.</exception>
        public static Socks5ProxyClient Parse(string proxyAddress)
        {
            return ProxyClient.Parse(ProxyType.Socks5, proxyAddress) as Socks5ProxyClient;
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
                NetworkStream nStream = tcpClient.GetStream();

                InitialNegotiation(nStream);
                SendCommand(nStream, CommandConnect, destinationHost, destinationPort);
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


        #region Methods (private)

        /// <summary>
        /// Method selection: the client lists the methods it supports, the proxy picks one.
        /// </summary>
        private void InitialNegotiation(NetworkStream nStream)
        {
            byte[] request = string.IsNullOrEmpty(_username)
                ? new[] { VersionNumber, (byte)1, AuthMethodNoAuthenticationRequired }
                : new[] { VersionNumber, (byte)2, AuthMethodNoAuthenticationRequired, AuthMethodUsernamePassword };

            nStream.Write(request, 0, request.Length);

            byte[] response = ReadExactly(nStream, 2);

            if (response[0] != VersionNumber)
                throw Error("сервер ответил не по протоколу SOCKS 5");

            byte method = response[1];

            if (method == AuthMethodNoAuthenticationRequired)
                return;

            if (method == AuthMethodUsernamePassword && !string.IsNullOrEmpty(_username))
            {
                SendUsernameAndPassword(nStream);
                return;
            }

            if (method == AuthMethodReplyNoAcceptableMethods)
                throw Error("сервер не принял ни один из предложенных способов аутентификации");

            throw Error("сервер выбрал неподдерживаемый способ аутентификации " + method);
        }

        /// <summary>
        /// RFC 1929: version 1, the user name and the password, each prefixed with its length.
        /// </summary>
        private void SendUsernameAndPassword(NetworkStream nStream)
        {
            byte[] uname = Encoding.UTF8.GetBytes(_username);
            byte[] passwd = string.IsNullOrEmpty(_password) ? new byte[0] : Encoding.UTF8.GetBytes(_password);

            if (uname.Length > 255 || passwd.Length > 255)
                throw Error("имя пользователя или пароль длиннее 255 байтов");

            var request = new byte[3 + uname.Length + passwd.Length];

            request[0] = 1;
            request[1] = (byte)uname.Length;
            uname.CopyTo(request, 2);
            request[2 + uname.Length] = (byte)passwd.Length;
            passwd.CopyTo(request, 3 + uname.Length);

            nStream.Write(request, 0, request.Length);

            byte[] response = ReadExactly(nStream, 2);

            if (response[1] != 0)
                throw Error("неверное имя пользователя или пароль");
        }

        /// <summary>
        /// Request: VER, CMD, RSV, ATYP, DST.ADDR, DST.PORT; the reply has the same layout with REP
        /// in place of CMD, and its bound address is read and dropped.
        /// </summary>
        private void SendCommand(NetworkStream nStream, byte command, string destinationHost, int destinationPort)
        {
            byte addressType;
            byte[] address;
            IPAddress ipAddress;

            if (IPAddress.TryParse(destinationHost, out ipAddress))
            {
                addressType = ipAddress.AddressFamily == AddressFamily.InterNetworkV6 ? AddressTypeIPV6 : AddressTypeIPV4;
                address = ipAddress.GetAddressBytes();
            }
            else
            {
                byte[] name = Encoding.ASCII.GetBytes(destinationHost);

                if (name.Length > 255)
                    throw Error("имя узла назначения длиннее 255 байтов");

                addressType = AddressTypeDomainName;
                address = new byte[1 + name.Length];
                address[0] = (byte)name.Length;
                name.CopyTo(address, 1);
            }

            var request = new byte[6 + address.Length];

            request[0] = VersionNumber;
            request[1] = command;
            request[2] = Reserved;
            request[3] = addressType;
            address.CopyTo(request, 4);
            request[4 + address.Length] = (byte)(destinationPort / 256);
            request[5 + address.Length] = (byte)(destinationPort % 256);

            nStream.Write(request, 0, request.Length);

            byte[] response = ReadExactly(nStream, 4);

            if (response[1] != 0)
                HandleCommandError(response[1]);

            // The rest of the reply (bound address and port) must be consumed so that the tunnel
            // starts clean.
            int rest;

            switch (response[3])
            {
                case AddressTypeIPV4:
                    rest = 4 + 2;
                    break;

                case AddressTypeIPV6:
                    rest = 16 + 2;
                    break;

                case AddressTypeDomainName:
                    rest = ReadExactly(nStream, 1)[0] + 2;
                    break;

                default:
                    throw Error("сервер вернул неизвестный тип адреса " + response[3]);
            }

            ReadExactly(nStream, rest);
        }

        private void HandleCommandError(byte command)
        {
            string errorMessage;

            switch (command)
            {
                case 0x01:
                    errorMessage = "общий сбой SOCKS-сервера";
                    break;

                case 0x02:
                    errorMessage = "соединение запрещено правилами сервера";
                    break;

                case 0x03:
                    errorMessage = "сеть недоступна";
                    break;

                case 0x04:
                    errorMessage = "узел недоступен";
                    break;

                case 0x05:
                    errorMessage = "в соединении отказано";
                    break;

                case 0x06:
                    errorMessage = "истёк срок жизни пакета (TTL)";
                    break;

                case 0x07:
                    errorMessage = "команда не поддерживается";
                    break;

                case 0x08:
                    errorMessage = "тип адреса не поддерживается";
                    break;

                default:
                    errorMessage = "неизвестный код ответа " + command;
                    break;
            }

            throw Error(errorMessage);
        }

        private HttpException Error(string reason)
        {
            return new HttpException(
                "SOCKS5-сервер " + _host + ":" + _port + " отклонил запрос: " + reason + ".",
                HttpExceptionStatus.ConnectFailure);
        }

        #endregion
    }
}
