/*
 * Lists the kinds of proxy server the library can connect through. ProxyClient.Parse takes one of
 * these values to decide which client class to build, and every client keeps its own kind in the
 * protected _type field.
 */
namespace ZenteVex.Libs.xNet
{
    /// <summary>
    /// Определяет тип прокси-сервера.
    /// </summary>
    public enum ProxyType
    {
        /// <summary>
        /// HTTP-прокси.
        /// </summary>
        Http,

        /// <summary>
        /// SOCKS-прокси версии 4.
        /// </summary>
        Socks4,

        /// <summary>
        /// SOCKS-прокси версии 4a.
        /// </summary>
        Socks4a,

        /// <summary>
        /// SOCKS-прокси версии 5.
        /// </summary>
        Socks5,

        /// <summary>
        /// Цепочка прокси-серверов. В этой копии библиотеки клиента такого типа нет, поэтому
        /// <see cref="ProxyClient.Parse(ProxyType, string)"/> его не принимает.
        /// </summary>
        Chain
    }
}
