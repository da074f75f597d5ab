/*
 * Proxy kinds of the settings. The SOCKS names of EProxySocksType stand in EProxyType too, with the
 * same numbers, because the stored SOCKS type is parsed into both.
 */
namespace ZenteVex.Libs
{
    public enum EProxyType
    {
        Http = 1,
        Https,
        Socks4,
        Socks4A,
        Socks5
    }

    public enum EProxySocksType
    {
        Socks4 = 3,
        Socks4A,
        Socks5
    }
}
