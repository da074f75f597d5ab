/*
 * Immutable snapshot of the same settings as SettingsData, with get-only properties set once in
 * the constructor. General publishes one as its read-only settings and rebuilds it on each load
 * and on each save that changes something. It has the same field-by-field equality, split into
 * EqualsProxy and Equals, and SettingsData's copy constructor turns it back into an editable
 * object.
 */
using System;

namespace ZenteVex.Settings
{
    public class SettingsDataReadonly : ICloneable
    {
        public bool IsUseSystemProxy { get; }

        /// <summary>
        /// Get-only auto-properties can be assigned only in a constructor. This initializer holds
        /// for the parameterless constructor and is overwritten by the copying one.
        /// </summary>
        public string HttpProxyHost { get; } = string.Empty;

        public int HttpProxyPort { get; }

        public string HttpsProxyHost { get; } = string.Empty;

        public int HttpsProxyPort { get; }

        public string SocksProxyHost { get; } = string.Empty;

        public int SocksProxyPort { get; }

        public int SocksProxyType { get; }

        public bool IsNeedAuthorizationOnProxy { get; }

        public string ProxyLogin { get; } = string.Empty;

        public string ProxyPassword { get; } = string.Empty;

        public bool IsDeveloperMode { get; }

        public string BaseAuthLogin { get; } = string.Empty;

        public string BaseAuthPassword { get; } = string.Empty;

        public bool IsSaveAuth { get; }

        public string UserLogin { get; } = string.Empty;

        public string UserPassword { get; } = string.Empty;

        /// <summary>
        /// Leaves every flag false, every number 0 and every string empty.
        /// </summary>
        public SettingsDataReadonly()
        {
        }

        /// <summary>
        /// Throws NullReferenceException on a null argument. A null string copied from the source
        /// stays null and makes GetHashCode throw.
        /// </summary>
        public SettingsDataReadonly(SettingsData settings)
        {
            IsUseSystemProxy = settings.IsUseSystemProxy;
            HttpProxyHost = settings.HttpProxyHost;
            HttpProxyPort = settings.HttpProxyPort;
            HttpsProxyHost = settings.HttpsProxyHost;
            HttpsProxyPort = settings.HttpsProxyPort;
            SocksProxyHost = settings.SocksProxyHost;
            SocksProxyPort = settings.SocksProxyPort;
            SocksProxyType = settings.SocksProxyType;
            IsNeedAuthorizationOnProxy = settings.IsNeedAuthorizationOnProxy;
            ProxyLogin = settings.ProxyLogin;
            ProxyPassword = settings.ProxyPassword;
            IsDeveloperMode = settings.IsDeveloperMode;
            BaseAuthLogin = settings.BaseAuthLogin;
            BaseAuthPassword = settings.BaseAuthPassword;
            IsSaveAuth = settings.IsSaveAuth;
            UserLogin = settings.UserLogin;
            UserPassword = settings.UserPassword;
        }

        public override int GetHashCode()
        {
            // Uses the same XOR of field hashes as SettingsData, so equal snapshots hash alike.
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
            if (this == obj)
            {
                return true;
            }

            // A SettingsData with the same values is not equal, because the type test fails.
            if (!(obj is SettingsDataReadonly other))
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

        public virtual bool EqualsProxy(SettingsDataReadonly other)
        {
            if (this == other)
            {
                return true;
            }

            if (other is null)
            {
                return false;
            }

            // Compares the same proxy fields as SettingsData.EqualsProxy, so both lists must
            // change together.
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
            // Returns a second instance with equal values. Since nothing in it can be changed, the
            // copy is equal by Equals but is a different reference.
            return MemberwiseClone();
        }
    }
}
