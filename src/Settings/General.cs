/*
 * Holds the add-in's service addresses and the current settings, which are loaded from and saved
 * to the user-scoped application settings. LoadSettings must run before SaveSettings: it fills the
 * private editable copy and publishes a read-only snapshot in Settings. SaveSettings compares
 * incoming settings against that copy. When they differ, it replaces both, raises
 * IsProxySettingsUpdated if any proxy field changed, and writes every field back before saving.
 */
using System;
using System.Configuration;
using System.IO;
using ZenteVex.Properties;

namespace ZenteVex.Settings
{
    public static class General
    {
        #region Константы

        public static string UrlGalnerelRU { get; private set; } = "https://site-ru.example/";

        public static string UrlGalnerelEN { get; private set; } = "https://site-en.example/";

        public static string UrlDataGalnerel { get; private set; } = "https://data.example/";

        public static string UrlRestGalnerel { get; private set; } = "https://rest.example/";

        public static string UrlDevRestGalnerel { get; private set; } = "https://dev-rest.example/";

        public static string UrlAddInVersion { get; private set; } = "https://data.example/files/addin/addin_current_version.json";

        #endregion

        #region Переменные

        /// <summary>
        /// Editable copy of the last loaded or saved settings. It is null until LoadSettings runs,
        /// and SaveSettings does nothing while it is null.
        /// </summary>
        private static SettingsData _settings;

        #endregion

        #region Свойства

        /// <summary>
        /// Static initializers run in text order, so the address strings above are set before these
        /// Uri properties read them. Moving these declarations above them would pass null to the
        /// Uri constructor and fail the type's initialization.
        /// </summary>
        public static Uri UriGalnerelRU { get; private set; } = new Uri(UrlGalnerelRU);

        public static Uri UriGalnerelEN { get; private set; } = new Uri(UrlGalnerelEN);

        public static Uri UriDataGalnerel { get; private set; } = new Uri(UrlDataGalnerel);

        public static Uri UriRestGalnerel { get; private set; } = new Uri(UrlRestGalnerel);

        public static Uri UriDevRestGalnerel { get; private set; } = new Uri(UrlDevRestGalnerel);

        public static Uri UriAddInVersion { get; private set; } = new Uri(UrlAddInVersion);

        /// <summary>
        /// Настройки
        /// </summary>
        public static SettingsDataReadonly Settings { get; private set; }

        /// <summary>
        /// Были ли обновлены настройки прокси, требуется переавторизация
        /// </summary>
        public static bool IsProxySettingsUpdated { get; set; } = true;

        #endregion

        #region Методы

        /// <summary>
        /// Загружает настройки
        /// </summary>
        public static void LoadSettings()
        {
            Logger.Instance.Debug("Загружаем настройки", "Load Settings", 0, 1);

            // !!! Сброс настроек на версию установленного Add-In
            if (ZenteVex.Properties.Settings.Default.UpgradeRequired)
            {
                // Upgrade carries over user settings stored by a previously installed version. The
                // flag is cleared in memory so the upgrade does not run again in this session.
                ZenteVex.Properties.Settings.Default.Upgrade();
                ZenteVex.Properties.Settings.Default.UpgradeRequired = false;
            }

            // Приходится проверять, существует файл конфигурации или нет.
            // При первом запуске add-in файл конфигурации не существует.
            // В этом случае устанавливаем использование системного прокси
            Configuration exeConfiguration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);

            // Бинд на настройки посредством ссылок не работает.
            // При установке add-in в office необходимо настройки сохранить
            _settings = new SettingsData
            {
                IsUseSystemProxy = ZenteVex.Properties.Settings.Default["IsUseSystemProxy"].ToString() != "False" || !File.Exists(exeConfiguration.FilePath),
                HttpProxyHost = ZenteVex.Properties.Settings.Default["HttpProxyHost"].ToString(),
                HttpProxyPort = int.Parse(ZenteVex.Properties.Settings.Default["HttpProxyPort"].ToString()),
                HttpsProxyHost = ZenteVex.Properties.Settings.Default["HttpsProxyHost"].ToString(),
                HttpsProxyPort = int.Parse(ZenteVex.Properties.Settings.Default["HttpsProxyPort"].ToString()),
                SocksProxyHost = ZenteVex.Properties.Settings.Default["SocksProxyHost"].ToString(),
                SocksProxyPort = int.Parse(ZenteVex.Properties.Settings.Default["SocksProxyPort"].ToString()),
                SocksProxyType = int.Parse(ZenteVex.Properties.Settings.Default["SocksProxyType"].ToString()),
                IsNeedAuthorizationOnProxy = ZenteVex.Properties.Settings.Default["IsNeedAuthorizationOnProxy"].ToString() == "True",
                ProxyLogin = ZenteVex.Properties.Settings.Default["ProxyLogin"].ToString(),
                ProxyPassword = ZenteVex.Properties.Settings.Default["ProxyPassword"].ToString(),

                IsDeveloperMode = ZenteVex.Properties.Settings.Default["IsDeveloperMode"].ToString() == "True",

                BaseAuthLogin = ZenteVex.Properties.Settings.Default["BaseAuthLogin"].ToString(),
                BaseAuthPassword = ZenteVex.Properties.Settings.Default["BaseAuthPassword"].ToString(),

                IsSaveAuth = ZenteVex.Properties.Settings.Default["IsSaveAuth"].ToString() == "True",
                UserLogin = ZenteVex.Properties.Settings.Default["UserLogin"].ToString(),
                UserPassword = ZenteVex.Properties.Settings.Default["UserPassword"].ToString()
            };
            // The stored values are read as strings. IsUseSystemProxy is true unless the text is
            // exactly "False" or the user file is missing, while the other flags are true only for
            // exactly "True". int.Parse throws FormatException on a non-integer port or proxy
            // type, which leaves both _settings and Settings as they were.
            Settings = new SettingsDataReadonly(_settings);
        }

        /// <summary>
        /// Сохраняет настройки
        /// </summary>
        /// <param name="settings">Настройки</param>
        public static void SaveSettings(SettingsData settings)
        {
            Logger.Instance.Debug("Сохраняем настройки", "Save Settings", 0, 1);

            // SaveSettings depends on LoadSettings having run; otherwise nothing is written.
            if (_settings == null)
            {
                Logger.Instance.Error("Настройки не были инициализированы", "Save Settings", 0, 1);
                return;
            }

            if (settings == null)
            {
                Logger.Instance.Error("Настройки не были переданы в метод", "Save Settings", 0, 1);
                return;
            }

            // Uses SettingsData.Equals over all fields. When nothing changed, nothing is written
            // and the proxy flag is left as it is.
            if (_settings.Equals(settings))
            {
                // Изменений не было
                return;
            }

            // Only the proxy fields raise the flag; a change limited to logins or developer mode
            // does not. This method only ever sets the flag, never clears it.
            if (!_settings.EqualsProxy(settings))
            {
                IsProxySettingsUpdated = true;
            }

            // The copy keeps later edits to the caller's object out of the stored settings. A
            // shallow clone is enough because every field is a value type or string.
            _settings = (SettingsData)settings.Clone();
            Settings = new SettingsDataReadonly(_settings);

            // Flags are stored as bool values, and their text "True" or "False" is what
            // LoadSettings compares against.
            ZenteVex.Properties.Settings.Default["IsUseSystemProxy"] = false;
            if (_settings.IsUseSystemProxy)
            {
                ZenteVex.Properties.Settings.Default["IsUseSystemProxy"] = true;
            }
            ZenteVex.Properties.Settings.Default["HttpProxyHost"] = _settings.HttpProxyHost;
            ZenteVex.Properties.Settings.Default["HttpProxyPort"] = _settings.HttpProxyPort;
            ZenteVex.Properties.Settings.Default["HttpsProxyHost"] = _settings.HttpsProxyHost;
            ZenteVex.Properties.Settings.Default["HttpsProxyPort"] = _settings.HttpsProxyPort;
            ZenteVex.Properties.Settings.Default["SocksProxyHost"] = _settings.SocksProxyHost;
            ZenteVex.Properties.Settings.Default["SocksProxyPort"] = _settings.SocksProxyPort;
            ZenteVex.Properties.Settings.Default["SocksProxyType"] = _settings.SocksProxyType;
            ZenteVex.Properties.Settings.Default["IsNeedAuthorizationOnProxy"] = false;
            if (_settings.IsNeedAuthorizationOnProxy)
            {
                ZenteVex.Properties.Settings.Default["IsNeedAuthorizationOnProxy"] = true;
            }
            ZenteVex.Properties.Settings.Default["ProxyLogin"] = _settings.ProxyLogin;
            ZenteVex.Properties.Settings.Default["ProxyPassword"] = _settings.ProxyPassword;

            ZenteVex.Properties.Settings.Default["IsDeveloperMode"] = false;
            if (_settings.IsDeveloperMode)
            {
                ZenteVex.Properties.Settings.Default["IsDeveloperMode"] = true;
            }

            ZenteVex.Properties.Settings.Default["BaseAuthLogin"] = _settings.BaseAuthLogin;
            ZenteVex.Properties.Settings.Default["BaseAuthPassword"] = _settings.BaseAuthPassword;

            ZenteVex.Properties.Settings.Default["IsSaveAuth"] = false;
            if (_settings.IsSaveAuth)
            {
                ZenteVex.Properties.Settings.Default["IsSaveAuth"] = true;
            }
            ZenteVex.Properties.Settings.Default["UserLogin"] = _settings.UserLogin;
            ZenteVex.Properties.Settings.Default["UserPassword"] = _settings.UserPassword;
            // Save writes the user file. From then on, LoadSettings finds the file and uses the
            // stored IsUseSystemProxy value instead of forcing it on.
            ZenteVex.Properties.Settings.Default.Save();
        }

        #endregion
    }
}
