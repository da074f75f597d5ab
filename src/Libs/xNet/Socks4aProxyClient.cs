/*
 * Makes a TCP connection through a SOCKS 4a proxy, where the proxy itself resolves the
 * destination's DNS name. The constructors fill in the default port and an empty user name and tag
 * the instance as Socks4a. Parse and TryParse hand the address string to the shared ProxyClient
 * parser and narrow the result to this type. SendCommand builds the 4a request, writes it to an
 * already open stream and reads the fixed 8-byte reply. Any code other than 90 goes to
 * HandleCommandError.
 */
using System.Net.Sockets;
using System.Text;

namespace ZenteVex.Libs.xNet
{
    /// <summary>
    /// Представляет прокси-клиента SOCKS версии 4a.
    /// </summary>
    public class Socks4aProxyClient : Socks4ProxyClient
    {
        #region Constructors

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="Socks4aProxyClient"/>.
        /// </summary>
        public Socks4aProxyClient() : this(null)
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="Socks4aProxyClient"/> с указанными параметрами.
        /// </summary>
        /// <param name="host">IP-адрес или DNS-имя SOCKS-сервера.</param>
        public Socks4aProxyClient(string host) : this(host, 1080)
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="Socks4aProxyClient"/> с указанными параметрами.
        /// </summary>
        /// <param name="host">IP-адрес или DNS-имя SOCKS-сервера.</param>
        /// <param name="port">Номер порта SOCKS-сервера.</param>
        public Socks4aProxyClient(string host, int port) : this(host, port, string.Empty)
        {
        }

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="Socks4aProxyClient"/> с указанными параметрами.
        /// </summary>
        /// <param name="host">IP-адрес или DNS-имя SOCKS-сервера.</param>
        /// <param name="port">Номер порта SOCKS-сервера.</param>
        /// <param name="username">Имя пользователя.</param>
        public Socks4aProxyClient(string host, int port, string username) : base(host, port, username)
        {
            // The base constructor stores host, port and user name; this line then marks the type
            // as Socks4a so that the shared base logic treats the instance as a 4a client.
            _type = ProxyType.Socks4a;
        }

        #endregion


        #region Static methods

        /// <summary>
        /// Преобразует строку, содержащую адрес SOCKS4a-сервера, в эквивалентный ему объект.
        /// </summary>
        /// <param name="proxyAddress">
        /// Строка, содержащая адрес SOCKS4a-сервера.
        /// Примеры строки proxyAddress: host, host:port, username@host:port, username:password@host:port.
        /// </param>
        /// <returns>Объект <see cref="Socks4aProxyClient"/>, эквивалентный адресу сервера, содержащемуся в proxyAddress.</returns>
        public static Socks4aProxyClient Parse(string proxyAddress)
        {
            // The shared parser does the work and is told which proxy type to build; the as cast
            // yields null, rather than throwing, if the object it returns is not a
            // Socks4aProxyClient.
            return ProxyClient.Parse(ProxyType.Socks4a, proxyAddress) as Socks4aProxyClient;
        }

        /// <summary>
        /// Попытка преобразования строки, содержащей адрес SOCKS4a-сервера, в эквивалентный ей объект.
        /// </summary>
        /// <param name="proxyAddress">
        /// Строка, содержащая адрес SOCKS4a-сервера.
        /// Примеры строки proxyAddress: host, host:port, username@host:port, username:password@host:port.
        /// </param>
        /// <param name="result">
        /// Содержит объект <see cref="Socks4aProxyClient"/>, эквивалентный адресу сервера, 
        /// содержащемуся в proxyAddress, если преобразование прошло успешно, или значение null, 
        /// если преобразование завершилось неудачей.
        /// </param>
        /// <returns>true, если параметр proxyAddress преобразован успешно, в противном случае — значение false.</returns>
        public static bool TryParse(string proxyAddress, out Socks4aProxyClient result)
        {
            ProxyClient client;
            // On failure the out value is set to null and false is returned; on success the result
            // is the base client narrowed with as.
            if (ProxyClient.TryParse(ProxyType.Socks4a, proxyAddress, out client))
            {
                result = client as Socks4aProxyClient;
                return true;
            }

            result = null;
            return false;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Request layout by offset: 0 version, 1 command, 2-3 port, 4-7 IP marker, then the user
        /// name, a zero byte, the domain and a final zero byte; for example, user "bob" and host
        /// "example.org" give a 10+3+11=24-byte array with the login at 8-10, a zero at 11, the
        /// domain at 12-22 and a zero at 23.
        /// </summary>
        protected internal override void SendCommand(NetworkStream nStream, byte command, string destinationHost,
            int destinationPort)
        {
            // Получаем порт назначения в виде массива байтов.
            byte[] destinationPortBytes = GetPortBytes(destinationPort);
            byte[] ip = {0, 0, 0, 1}; // Прокси-сервер Socks4a поймёт, что мы отправили DNS-имя, а не IP-адрес.

            // Логин достаётся из имени пользователя.
            byte[] login = string.IsNullOrEmpty(_username) ? new byte[0] : Encoding.ASCII.GetBytes(_username);
            // Домен из DNS-имени сервера назначения.
            byte[] domain = Encoding.ASCII.GetBytes(destinationHost);

            // Получаем массив байтов, который будем отправлять на прокси-сервер.
            var commandBytes = new byte[10 + login.Length + domain.Length]; // 10 = VN,CD,PORT,IP,UserID,Domain.

            commandBytes[0] = 0x4;
            commandBytes[1] = command;

            // The port takes two bytes, offsets 2 and 3, which is why the IP marker starts at
            // offset 4.
            destinationPortBytes.CopyTo(commandBytes, 2);
            ip.CopyTo(commandBytes, 4);
            login.CopyTo(commandBytes, 8);
            // With an empty user name the login is zero bytes long, so this terminator falls at
            // offset 8 and the domain starts at offset 9.
            commandBytes[8 + login.Length] = 0;
            domain.CopyTo(commandBytes, 9 + login.Length);
            commandBytes[9 + login.Length + domain.Length] = 0;

            // Отправляем байты запроса на прокси-сервер.
            nStream.Write(commandBytes, 0, commandBytes.Length);

            // Получаем ответ сервера.
            byte[] receivedBytes = new byte[8];
            // The SOCKS4 reply is 8 bytes long: a version byte, a status byte, then port and
            // address; only the status byte at index 1 is examined.
            nStream.Read(receivedBytes, 0, 8);

            // Получаем код ответа.
            byte answerCode = receivedBytes[1];

            // In the SOCKS4 protocol, status 90 means the request was granted; any other code is
            // passed on to the base error handler.
            if (answerCode != 90)
                HandleCommandError(answerCode);
        }

        #endregion
    }
}
