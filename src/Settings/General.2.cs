/*
 * Holds application settings as static properties: fixed service addresses with their parsed Uri
 * twins, proxy choice and credentials, developer mode and a saved user login. LoadSettings copies
 * each value out of the generated Properties.Settings store, turning strings into ints and bools.
 * SaveSettings writes them back and persists the store. Until LoadSettings runs, the properties
 * keep their initializers of empty strings, zero ports and false flags.
 */
using System;
using System.Configuration;
using System.IO;

namespace ZenteVex.Settings
{
    using Settings = ZenteVex.Properties.Settings;

    public static class General
    {
        /// <summary>
        /// Numbering starts at 1, so Https is 2, Socks4 3, Socks4A 4 and Socks5 5, and 0 matches no
        /// member.
        /// </summary>
        public enum ProxyTypes
        {
            Http = 1,
            Https,
            Socks4,
            Socks4A,
            Socks5
        }

        /// <summary>
        /// Starting at 3 gives each member the same number as its namesake in ProxyTypes: Socks4A
        /// is 4 and Socks5 is 5 in both.
        /// </summary>
        public enum SocksTypes
        {
            Socks4 = 3,
            Socks4A,
            Socks5
        }

        public static string UrlGalnerelRU { get; private set; } = "https://ru.vendor.example/";
        public static string UrlGalnerelEN { get; private set; } = "https://en.vendor.example/";
        public static string UrlDataGalnerel { get; private set; } = "https://data.vendor.example/";
        public static string UrlRestGalnerel { get; private set; } = "https://rest2.vendor.example/";
        public static string UrlDevRestGalnerel { get; private set; } = "https://dev-rest2.vendor.example/";

        /// <summary>
        /// Static initializers run in text order, so these are built from the strings above; placed
        /// first, they would pass null to the Uri constructor.
        /// </summary>
        public static Uri UriGalnerelRU { get; private set; } = new Uri(UrlGalnerelRU);
        public static Uri UriGalnerelEN { get; private set; } = new Uri(UrlGalnerelEN);
        public static Uri UriDataGalnerel { get; private set; } = new Uri(UrlDataGalnerel);
        public static Uri UriRestGalnerel { get; private set; } = new Uri(UrlRestGalnerel);
        public static Uri UriDevRestGalnerel { get; private set; } = new Uri(UrlDevRestGalnerel);

        public static bool IsUseSystemProxy { get; set; } = false;
        public static string HttpProxyHost { get; set; } = string.Empty;
        public static int HttpProxyPort { get; set; } = 0;
        public static string HttpsProxyHost { get; set; } = string.Empty;
        public static int HttpsProxyPort { get; set; } = 0;
        public static string SocksProxyHost { get; set; } = string.Empty;
        public static int SocksProxyPort { get; set; } = 0;
        /// <summary>
        /// Kept as a plain int; the default 0 matches no SocksTypes member, whose values run from 3
        /// to 5.
        /// </summary>
        public static int SocksProxyType { get; set; } = 0;
        public static bool IsNeedAuthorizationOnProxy { get; set; } = false;
        public static string ProxyLogin { get; set; } = string.Empty;
        public static string ProxyPassword { get; set; } = string.Empty;
        public static bool IsDeveloperMode { get; set; } = false;
        public static string BaseAuthLogin { get; set; } = string.Empty;
        public static string BaseAuthPassword { get; set; } = string.Empty;
        /// <summary>
        /// Starts true and is neither read nor set by LoadSettings or SaveSettings.
        /// </summary>
        public static bool IsProxySettingsUpdated { get; set; } = true;
        public static bool IsSaveAuth { get; set; } = false;
        public static string UserLogin { get; set; } = string.Empty;
        public static string UserPassword { get; set; } = string.Empty;

        public static void LoadSettings()
        {
            Logger.Instance.Debug("Загружаем настройки", "Load Settings");

            // Path of the per-user roaming-and-local configuration file, which exists only after
            // user-scoped settings have been saved.
            var filepath = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;

            // The system proxy stays on unless the stored text is "False" and the user file
            // exists, so a False coming only from application defaults is overridden.
            IsUseSystemProxy = true;
            if (Settings.Default["IsUseSystemProxy"].ToString() == "False" && File.Exists(filepath))
            {
                IsUseSystemProxy = false;
            }

            HttpProxyHost = Settings.Default["HttpProxyHost"].ToString();
            // int.Parse throws FormatException on a stored port that is not an integer, stopping
            // the load with earlier properties already changed.
            HttpProxyPort = int.Parse(Settings.Default["HttpProxyPort"].ToString());

            HttpsProxyHost = Settings.Default["HttpsProxyHost"].ToString();
            HttpsProxyPort = int.Parse(Settings.Default["HttpsProxyPort"].ToString());

            SocksProxyHost = Settings.Default["SocksProxyHost"].ToString();
            SocksProxyPort = int.Parse(Settings.Default["SocksProxyPort"].ToString());
            SocksProxyType = int.Parse(Settings.Default["SocksProxyType"].ToString());

            IsNeedAuthorizationOnProxy = false;
            // The match is against bool's ToString text "True", exact in case; any other text
            // leaves the flag false.
            if (Settings.Default["IsNeedAuthorizationOnProxy"].ToString() == "True")
            {
                IsNeedAuthorizationOnProxy = true;
            }

            ProxyLogin = Settings.Default["ProxyLogin"].ToString();
            ProxyPassword = Settings.Default["ProxyPassword"].ToString();

            IsDeveloperMode = false;
            if (Settings.Default["IsDeveloperMode"].ToString() == "True")
            {
                IsDeveloperMode = true;
            }

            BaseAuthLogin = Settings.Default["BaseAuthLogin"].ToString();
            BaseAuthPassword = Settings.Default["BaseAuthPassword"].ToString();

            IsSaveAuth = false;
            if (Settings.Default["IsSaveAuth"].ToString() == "True")
            {
                IsSaveAuth = true;
            }

            UserLogin = Settings.Default["UserLogin"].ToString();
            UserPassword = Settings.Default["UserPassword"].ToString();
        }

        public static void SaveSettings()
        {
            // Writing false, then true when the flag is set, stores a boxed bool equal to it,
            // which LoadSettings reads back as "True" or "False".
            Settings.Default["IsUseSystemProxy"] = false;
            if (IsUseSystemProxy)
            {
                Settings.Default["IsUseSystemProxy"] = true;
            }

            Settings.Default["HttpProxyHost"] = HttpProxyHost;
            Settings.Default["HttpProxyPort"] = HttpProxyPort;

            Settings.Default["HttpsProxyHost"] = HttpsProxyHost;
            Settings.Default["HttpsProxyPort"] = HttpsProxyPort;

            Settings.Default["SocksProxyHost"] = SocksProxyHost;
            Settings.Default["SocksProxyPort"] = SocksProxyPort;
            Settings.Default["SocksProxyType"] = SocksProxyType;

            Settings.Default["IsNeedAuthorizationOnProxy"] = false;
            if (IsNeedAuthorizationOnProxy)
            {
                Settings.Default["IsNeedAuthorizationOnProxy"] = true;
            }

            Settings.Default["ProxyLogin"] = ProxyLogin;
            Settings.Default["ProxyPassword"] = ProxyPassword;

            Settings.Default["IsDeveloperMode"] = false;
            if (IsDeveloperMode)
            {
                Settings.Default["IsDeveloperMode"] = true;
            }

            Settings.Default["BaseAuthLogin"] = BaseAuthLogin;
            Settings.Default["BaseAuthPassword"] = BaseAuthPassword;

            Settings.Default["IsSaveAuth"] = false;
            if (IsSaveAuth)
            {
                Settings.Default["IsSaveAuth"] = true;
            }

            Settings.Default["UserLogin"] = UserLogin;
            Settings.Default["UserPassword"] = UserPassword;

            // Save persists the values assigned above; without it they last only in memory for
            // this process.
            Settings.Default.Save();
        }
    }
}
