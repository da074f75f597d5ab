/*
 * Fills the Settings window's boxes as a user would, saves or runs its connection check, and
 * confirms the result from the proxies' own log files and the service's request log. A class
 * fixture starts the proxies once for all these tests and stops them after the last one. Log
 * offsets are taken before an action and only text written since is searched, so earlier traffic
 * does not count. Each test starts in English from the loaded settings, and Dispose saves the
 * system proxy and English back.
 */
using System;
using System.IO;
using System.Linq;
using ZenteVex.Libs;
using ZenteVex.Localization;
using ZenteVex.REST.Includes;
using ZenteVex.Settings;
using Xunit;

namespace ZenteVex.Tests
{
    /// <summary>
    /// The Settings window against real proxies on 127.0.0.1 (stubs/proxy/start.sh: tinyproxy on 18888 with a login,
    /// Dante on 11080), started for these tests and stopped after them.
    /// </summary>
    public class SettingsWindowTests : IClassFixture<SettingsWindowTests.Proxies>, IDisposable
    {
        public sealed class Proxies : IDisposable
        {
            public Proxies() => ServiceStandIn.Run("stubs/proxy/start.sh");

            public void Dispose() => ServiceStandIn.Run("stubs/proxy/start.sh", "stop");
        }

        private static readonly string ProxyDir = Path.Combine(ServiceStandIn.StateDir, "proxies");

        public SettingsWindowTests()
        {
            AddIn.SetLanguage(ELanguage.English);
            General.LoadSettings();
        }

        public void Dispose()
        {
            General.SaveSettings(new SettingsData { IsUseSystemProxy = true });
            AddIn.SetLanguage(ELanguage.English);
        }

        /// <summary>
        /// Current size of a proxy log, or 0 while the proxy has not written it yet, used as the
        /// offset handed to Since.
        /// </summary>
        private static long Length(string log) => File.Exists(Path.Combine(ProxyDir, log)) ? new FileInfo(Path.Combine(ProxyDir, log)).Length : 0;

        /// <summary>What the proxy logged since <paramref name="from"/>.</summary>
        private static string Since(string log, long from)
        {
            // FileShare.ReadWrite lets the file be read while the proxy still holds it open for
            // writing.
            using (var stream = new FileStream(Path.Combine(ProxyDir, log), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Seek(from, SeekOrigin.Begin);
                return new StreamReader(stream).ReadToEnd();
            }
        }

        /// <summary>
        /// Runs the check with message boxes answered, requires exactly one box and returns its
        /// text.
        /// </summary>
        private static string Check(Forms.Settings form) => TestSupport.AnswerMessageBoxes(form.CheckConnection).Single().Text;

        /// <summary>
        /// Status texts come from the localization in the current language, so they match what the
        /// window shows.
        /// </summary>
        private static string Status(string key) => LocalizationProvider.Translate("Settings", key);

        /// <summary>
        /// A window set to a user proxy with login; a null httpPassword leaves the HTTP host empty,
        /// the port 0 and the password empty, so only the SOCKS proxy is configured.
        /// </summary>
        private static Forms.Settings UserProxy(string httpPassword, int socksPort, EProxySocksType socksType)
        {
            var form = new Forms.Settings();
            form.Prepare();
            form.SystemProxyBox.Checked = false;
            form.HttpHostBox.Text = httpPassword == null ? "" : "127.0.0.1";
            form.HttpPortBox.Value = httpPassword == null ? 0 : 18888;
            form.ProxyAuthBox.Checked = true;
            form.ProxyLoginBox.Text = "proxy-user";
            form.ProxyPasswordBox.Text = httpPassword ?? "";
            form.SocksHostBox.Text = "127.0.0.1";
            form.SocksPortBox.Value = socksPort;
            form.SocksTypeBox.SelectedItem = socksType;
            return form;
        }

        [Fact]
        public void AUserProxyIsSavedReadBackAfterARestartAndTheServiceIsReachedThroughIt()
        {
            Forms.Settings form = UserProxy("proxy-pass", 11080, EProxySocksType.Socks5);
            General.IsProxySettingsUpdated = false;
            // Save must raise the proxy-updated flag, cleared just before it.
            form.Save();
            Assert.True(General.IsProxySettingsUpdated);

            // After reload, a fresh window's Prepare must show each saved value, the password
            // included.
            Properties.Settings.Default.Reload();
            General.LoadSettings();
            var again = new Forms.Settings();
            again.Prepare();
            Assert.False(again.SystemProxyBox.Checked);
            Assert.Equal(("127.0.0.1", 18888m, "127.0.0.1", 11080m), (again.HttpHostBox.Text, again.HttpPortBox.Value, again.SocksHostBox.Text, again.SocksPortBox.Value));
            Assert.Equal(EProxySocksType.Socks5, again.SocksTypeBox.SelectedItem);
            Assert.True(again.ProxyAuthBox.Checked);
            Assert.Equal(("proxy-user", "proxy-pass"), (again.ProxyLoginBox.Text, again.ProxyPasswordBox.Text));

            // The next request finds the HTTP proxy first and goes through it.
            long http = Length("tinyproxy.log");
            Assert.True(new Pinger().GetApiVersion() > 0);
            // A CONNECT to the API host on port 443 shows the request was tunnelled through the
            // HTTP proxy.
            Assert.Contains("CONNECT rest.example:443", Since("tinyproxy.log", http));

            // Without the HTTP proxy the check goes through the SOCKS 5 one.
            again.HttpHostBox.Text = "";
            long socks = Length("danted.log");
            // The emptied host is never saved, yet the check goes through SOCKS, so the check uses
            // the window's current values; the log shows the connection entering on 11080 and
            // leaving for port 443.
            Assert.Equal(Status("connection_status_ok"), Check(again));
            Assert.Contains("127.0.0.1.11080 -> ", Since("danted.log", socks));
            Assert.Contains("127.0.0.1.443", Since("danted.log", socks));
        }

        [Fact]
        public void TheCheckProbesTheConfiguredProxyTypeWithItsLoginAndFailsWhereNoneAnswers()
        {
            // With a wrong HTTP password, or with no login, and SOCKS set to 11081 where neither
            // proxy listens, the check reports a bad connection.
            Assert.Equal(Status("connection_status_bad"), Check(UserProxy("wrong-pass", 11081, EProxySocksType.Socks5)));

            Forms.Settings withoutLogin = UserProxy("proxy-pass", 11081, EProxySocksType.Socks5);
            withoutLogin.ProxyAuthBox.Checked = false;
            Assert.Equal(Status("connection_status_bad"), Check(withoutLogin));

            long socks = Length("danted.log");
            // SOCKS 4 on 11080 without an HTTP proxy succeeds and appears in the SOCKS log; the
            // same on 11081 fails.
            Assert.Equal(Status("connection_status_ok"), Check(UserProxy(null, 11080, EProxySocksType.Socks4)));
            Assert.Contains("127.0.0.1.11080 -> ", Since("danted.log", socks));
            Assert.Equal(Status("connection_status_bad"), Check(UserProxy(null, 11081, EProxySocksType.Socks4)));

            // With the system proxy chosen the check succeeds while the HTTP proxy's log keeps its
            // size, so no traffic went through it.
            var system = new Forms.Settings();
            system.Prepare();
            system.SystemProxyBox.Checked = true;
            long http = Length("tinyproxy.log");
            Assert.Equal(Status("connection_status_ok"), Check(system));
            Assert.Equal(http, Length("tinyproxy.log"));
        }

        [Fact]
        public void DeveloperModeSendsItsBasicLoginToTheDevHost()
        {
            var form = new Forms.Settings();
            form.Prepare();
            // Developer mode with a basic login, once saved, sends the next ping to
            // dev-rest.example with basic authentication, answered 200.
            form.DeveloperBox.Checked = true;
            form.DeveloperLoginBox.Text = "stand";
            form.DeveloperPasswordBox.Text = "stand-pass";
            form.Save();

            long from = ServiceStandIn.LogLength();
            Assert.True(new Pinger().GetApiVersion() > 0);
            var ping = ServiceStandIn.Requests(from).Last();
            Assert.Equal(("dev-rest.example", true, 200), ((string)ping["host"], (bool)ping["basic"], (int)ping["status"]));

            // Prepare shows developer mode still on with its login box enabled; after a wrong
            // password is saved the next ping is answered 401.
            form.Prepare();
            Assert.True(form.DeveloperBox.Checked && form.DeveloperLoginBox.Enabled);
            form.DeveloperPasswordBox.Text = "wrong";
            form.Save();
            from = ServiceStandIn.LogLength();
            new Pinger().GetApiVersion();
            Assert.Equal(401, (int)ServiceStandIn.Requests(from).Last()["status"]);
        }

        [Fact]
        public void AnotherLanguageRelabelsTheRibbonAndTheWindowAndIsKeptForTheNextStart()
        {
            AddIn.SignedOut();
            var form = new Forms.Settings();
            form.Prepare();
            Assert.Equal(("Settings", "English"), (form.Text, (string)form.LanguageBox.SelectedItem));
            int invalidated = AddIn.RibbonUI.InvalidatedControls.Count;
            try
            {
                // Choosing Русский and saving switches both language settings, invalidates the
                // auth button so the ribbon relabels, renames the window on its next Prepare and
                // persists rus.
                form.LanguageBox.SelectedItem = "Русский";
                form.Save();

                Assert.Equal(ELanguage.Russian, Language.CurrentLanguage);
                Assert.Equal(I18N.ELanguage.Russian, I18N.Language.CurrentLanguage);
                Assert.Contains("authButton", AddIn.RibbonUI.InvalidatedControls.Skip(invalidated));
                Assert.Equal("Авторизация", AddIn.Call("authButton", "getLabel"));
                form.Prepare();
                Assert.Equal("Настройки", form.Text);
                Properties.Settings.Default.Reload();
                Assert.Equal("rus", Properties.Settings.Default.Language);
            }
            finally
            {
                // Empties the stored language even when an assertion fails, so later starts are
                // not left in Russian.
                Properties.Settings.Default.Language = "";
                Properties.Settings.Default.Save();
            }
        }
    }
}
