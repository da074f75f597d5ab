/*
 * Saves proxy and login settings through General.SaveSettings, reloads Properties.Settings from
 * storage and checks that General.LoadSettings gives back every value. Saving also sets
 * IsProxySettingsUpdated, which is cleared first so the test sees this save raise it. The last
 * save returns to the system proxy for the tests after it.
 */
using ZenteVex.Settings;
using Xunit;

namespace ZenteVex.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SavedSettingsAreReadBackAfterReloadAndRaiseTheProxyFlag()
        {
            General.LoadSettings();
            var settings = new SettingsData
            {
                IsUseSystemProxy = false,
                SocksProxyHost = "127.0.0.1",
                SocksProxyPort = 1080,
                SocksProxyType = 5,
                IsNeedAuthorizationOnProxy = true,
                ProxyLogin = "proxy-user",
                IsSaveAuth = true,
                UserLogin = "someone"
            };
            General.IsProxySettingsUpdated = false;

            General.SaveSettings(settings);
            Assert.True(General.IsProxySettingsUpdated);

            // Reload drops the in-memory values, so the load that follows reads only what was
            // persisted.
            Properties.Settings.Default.Reload();
            General.LoadSettings();

            Assert.False(General.Settings.IsUseSystemProxy);
            Assert.Equal("127.0.0.1", General.Settings.SocksProxyHost);
            Assert.Equal(1080, General.Settings.SocksProxyPort);
            Assert.Equal(5, General.Settings.SocksProxyType);
            Assert.True(General.Settings.IsNeedAuthorizationOnProxy);
            Assert.Equal("proxy-user", General.Settings.ProxyLogin);
            Assert.Equal("someone", General.Settings.UserLogin);

            General.SaveSettings(new SettingsData { IsUseSystemProxy = true });
        }
    }
}
