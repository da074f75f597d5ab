/*
 * Reads the proxy the user has set up for Windows (Internet Options, or a group policy that makes
 * the setting per machine) from the registry. GetIEProxy returns the ProxyServer value as
 * Windows stores it, "http=host:port;https=host:port;socks=host:port" or a lone "host:port",
 * when the proxy is switched on, and an empty string otherwise or where there is no such
 * registry (Mono on Linux).
 */
using System;
using Microsoft.Win32;

namespace ZenteVex.Libs.xNet
{
    /// <summary>
    /// Предоставляет доступ к системным настройкам прокси-сервера Windows.
    /// </summary>
    public static class WinInet
    {
        #region Constants (private)

        private const string InternetSettingsKey = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings";
        private const string PolicyKey = @"Software\Policies\Microsoft\Windows\CurrentVersion\Internet Settings";

        #endregion


        #region Static methods (public)

        /// <summary>
        /// Возвращает строку системного прокси-сервера, например "http=host:port;https=host:port".
        /// </summary>
        /// <returns>Строка прокси-сервера или пустая строка, если прокси-сервер не используется или настройки недоступны.</returns>
        public static string GetIEProxy()
        {
            try
            {
                // With the policy ProxySettingsPerUser = 0 the machine-wide settings apply
                // instead of the user's.
                RegistryKey root = Registry.CurrentUser;

                using (RegistryKey policy = Registry.LocalMachine.OpenSubKey(PolicyKey))
                {
                    object perUser = policy == null ? null : policy.GetValue("ProxySettingsPerUser");

                    if (perUser is int && (int)perUser == 0)
                        root = Registry.LocalMachine;
                }

                using (RegistryKey settings = root.OpenSubKey(InternetSettingsKey))
                {
                    if (settings == null)
                        return string.Empty;

                    object enabled = settings.GetValue("ProxyEnable");

                    if (!(enabled is int) || (int)enabled == 0)
                        return string.Empty;

                    var proxyServer = settings.GetValue("ProxyServer") as string;

                    return proxyServer == null ? string.Empty : proxyServer.Trim();
                }
            }
            catch (Exception)
            {
                // No registry, no rights to read it, or an unexpected value type: behave as if no
                // proxy were set.
                return string.Empty;
            }
        }

        #endregion
    }
}
