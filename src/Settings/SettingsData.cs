/*
 * Editable bag of proxy, developer-mode, service-login and user-login settings. Equality is field
 * by field and split in two: EqualsProxy covers only the proxy fields, and Equals adds the rest.
 * General uses the two to decide whether anything changed and whether the proxy changed. A copy
 * constructor takes values from SettingsDataReadonly, and Clone makes an independent copy because
 * every field is a value type or string.
 */
using System;

namespace ZenteVex.Settings
{

    /// <summary>
    /// Настройки
    /// </summary>
    public class SettingsData : ICloneable
    {
        public bool IsUseSystemProxy { get; set; }
        /// <summary>
        /// Strings start empty rather than null, which keeps GetHashCode working. Setting one to
        /// null makes GetHashCode throw NullReferenceException, while Equals still compares it.
        /// </summary>
        public string HttpProxyHost { get; set; } = string.Empty;
        public int HttpProxyPort { get; set; }
        public string HttpsProxyHost { get; set; } = string.Empty;
        public int HttpsProxyPort { get; set; }
        public string SocksProxyHost { get; set; } = string.Empty;
        public int SocksProxyPort { get; set; }
        public int SocksProxyType { get; set; }
        public bool IsNeedAuthorizationOnProxy { get; set; }
        public string ProxyLogin { get; set; } = string.Empty;
        public string ProxyPassword { get; set; } = string.Empty;

        public bool IsDeveloperMode { get; set; }

        public string BaseAuthLogin { get; set; } = string.Empty;
        public string BaseAuthPassword { get; set; } = string.Empty;

        public bool IsSaveAuth { get; set; }

        public string UserLogin { get; set; } = string.Empty;

        public string UserPassword { get; set; } = string.Empty;

        public SettingsData()
        {
        }

        /// <summary>
        /// Throws NullReferenceException on a null argument. It copies every field, so a new field
        /// needs a line here and in SettingsDataReadonly's constructor.
        /// </summary>
        public SettingsData(SettingsDataReadonly settins)
        {
            IsUseSystemProxy = settins.IsUseSystemProxy;
            HttpProxyHost = settins.HttpProxyHost;
            HttpProxyPort = settins.HttpProxyPort;
            HttpsProxyHost = settins.HttpsProxyHost;
            HttpsProxyPort = settins.HttpsProxyPort;
            SocksProxyHost = settins.SocksProxyHost;
            SocksProxyPort = settins.SocksProxyPort;
            SocksProxyType = settins.SocksProxyType;
            IsNeedAuthorizationOnProxy = settins.IsNeedAuthorizationOnProxy;
            ProxyLogin = settins.ProxyLogin;
            ProxyPassword = settins.ProxyPassword;
            IsDeveloperMode = settins.IsDeveloperMode;
            BaseAuthLogin = settins.BaseAuthLogin;
            BaseAuthPassword = settins.BaseAuthPassword;
            IsSaveAuth = settins.IsSaveAuth;
            UserLogin = settins.UserLogin;
            UserPassword = settins.UserPassword;
        }

        public override int GetHashCode()
        {
            // XOR of all fields' hashes, consistent with Equals because it uses the same fields.
            // Two equal fields cancel each other out, for example matching HTTP and HTTPS ports,
            // which only adds collisions.
            return IsUseSystemProxy.GetHashCode() ^
                   HttpProxyHost.GetHashCode() ^
                   HttpProxyPort.GetHashCode() ^
                   HttpsProxyHost.GetHashCode() ^
                   HttpsProxyPort.GetHashCode() ^
                   SocksProxyHost.GetHashCode() ^
                   SocksProxyPort.GetHashCode() ^
                   SocksProxyType.GetHashCode() ^
                   IsNeedAuthorizationOnProxy.GetHashCode() ^
                   ProxyLogin.GetHashCode() ^
                   ProxyPassword.GetHashCode() ^

                   IsDeveloperMode.GetHashCode() ^

                   BaseAuthLogin.GetHashCode() ^
                   BaseAuthPassword.GetHashCode() ^

                   IsSaveAuth.GetHashCode() ^

                   UserLogin.GetHashCode() ^
                   UserPassword.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // The class defines no operator overload, so this is a reference check.
            if (this == obj)
            {
                return true;
            }

            // A null obj or an object of another type, including SettingsDataReadonly, is never
            // equal.
            if (!(obj is SettingsData other))
            {
                return false;
            }

            return EqualsProxy(other) &&
                   IsDeveloperMode == other.IsDeveloperMode &&
                   BaseAuthLogin == other.BaseAuthLogin &&
                   BaseAuthPassword == other.BaseAuthPassword &&
                   IsSaveAuth == other.IsSaveAuth &&
                   UserLogin == other.UserLogin &&
                   UserPassword == other.UserPassword;
        }

        public virtual bool EqualsProxy(SettingsData other)
        {
            // Same-instance shortcut; this is also a reference check.
            if (this == other)
            {
                return true;
            }

            if (other is null)
            {
                return false;
            }

            // Compares the eleven proxy fields. Strings compare by value, so two empty hosts
            // match.
            return IsUseSystemProxy == other.IsUseSystemProxy &&
                   HttpProxyHost == other.HttpProxyHost &&
                   HttpProxyPort == other.HttpProxyPort &&
                   HttpsProxyHost == other.HttpsProxyHost &&
                   HttpsProxyPort == other.HttpsProxyPort &&
                   SocksProxyHost == other.SocksProxyHost &&
                   SocksProxyPort == other.SocksProxyPort &&
                   SocksProxyType == other.SocksProxyType &&
                   IsNeedAuthorizationOnProxy == other.IsNeedAuthorizationOnProxy &&
                   ProxyLogin == other.ProxyLogin &&
                   ProxyPassword == other.ProxyPassword;
        }

        public virtual object Clone()
        {
            // Makes a shallow copy. That is enough here because strings are immutable, so changing
            // the copy never affects the original.
            return MemberwiseClone();
        }
    }
}
