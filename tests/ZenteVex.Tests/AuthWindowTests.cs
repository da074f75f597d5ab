using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using ZenteVex.Localization;
using ZenteVex.REST.DataLoaders;
using ZenteVex.REST.Includes;
using ZenteVex.Settings;
using Xunit;

namespace ZenteVex.Tests
{
    /// <summary>Sign-in through the Auth window and its code step, and the end of a session while a window is open.</summary>
    public class AuthWindowTests : IDisposable
    {
        /// <summary>
        /// The expected labels and the saved-credential checks depend on the language and the
        /// loaded settings, so both are reset first.
        /// </summary>
        public AuthWindowTests()
        {
            AddIn.SetLanguage(ELanguage.English);
            General.LoadSettings();
        }

        public void Dispose()
        {
            // Copies the current settings with saving turned off and both credentials blanked,
            // then saves that copy.
            General.SaveSettings(new SettingsData(General.Settings) { IsSaveAuth = false, UserLogin = "", UserPassword = "" });
        }

        private static string Notification(string key) => LocalizationProvider.Translate("Notifications", key);

        private static List<string> Texts(Action action) => TestSupport.AnswerMessageBoxes(action).Select(m => m.Text).ToList();

        [Fact]
        public void PaidUserSignsInThroughTheCodeStepIsRememberedAndTheRibbonIsEnabled()
        {
            ServiceStandIn.Restart(); // a device the service has not confirmed yet
            var auth = new Forms.Auth();
            auth.Prepare();
            auth.LoginBox.Text = TestSupport.PaidLogin;
            auth.PasswordBox.Text = TestSupport.PaidPassword;
            auth.SaveBox.Checked = true;
            // Ribbon invalidations are counted before sign-in, so only those caused by this Login
            // are checked.
            int invalidated = AddIn.RibbonUI.InvalidatedControls.Count;

            // The code window is shown by Login: first a wrong code, then the e-mailed one.
            var codes = new Queue<string>(new[] { "000000", TestSupport.PaidCode });
            // busy guards against a Tick raised while Confirm is still running, since a message
            // box it shows pumps messages; without it the next code would go into the same step.
            bool busy = false;
            List<string> shown;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // Only a visible code window is acted on; FirstOrDefault gives null before
                    // Login shows it and after it closes.
                    Forms.AuthTwoFactor step = Application.OpenForms.OfType<Forms.AuthTwoFactor>().FirstOrDefault(f => f.Visible);
                    // Once both codes are used, later ticks do nothing until the timer is
                    // disposed.
                    if (step == null || busy || codes.Count == 0) return;
                    busy = true;
                    step.CodeBox.Text = codes.Dequeue();
                    step.Confirm();
                    busy = false;
                };
                timer.Start();
                shown = Texts(auth.Login);
            }

            // The wrong code gives the bad-code message and the right one the success message;
            // Assert.Empty then confirms both codes were typed.
            Assert.Equal(new[] { Notification("authorization_error_bad_code"), Notification("authorization_success") }, shown);
            Assert.Empty(codes);
            Assert.Equal(DialogResult.OK, auth.DialogResult);
            Assert.True(ThisAddIn.IsAuthorized);
            Assert.Equal(70412, ThisAddIn.UserContactId);
            // A fresh Pinger asks the service, so this checks that the session exists there too,
            // not only in the static flag.
            Assert.True(new Pinger().CheckAuthorization());
            Assert.Contains("watchlistButton", AddIn.RibbonUI.InvalidatedControls.Skip(invalidated));
            Assert.Equal("Exit", AddIn.Call("authButton", "getLabel"));
            Assert.True((bool)AddIn.Call("watchlistButton", "getEnabled"));

            // Reloading the stored settings shows that the credentials were written, because
            // SaveBox was checked.
            Properties.Settings.Default.Reload();
            General.LoadSettings();
            Assert.True(General.Settings.IsSaveAuth);
            Assert.Equal(TestSupport.PaidLogin, General.Settings.UserLogin);
            Assert.Equal(TestSupport.PaidPassword, General.Settings.UserPassword);
            var again = new Forms.Auth();
            again.Prepare();
            Assert.Equal(TestSupport.PaidLogin, again.LoginBox.Text);
        }

        [Fact]
        public void AWrongPasswordAnEmptyFieldAndAFreeSubscriberGiveTheirMessagesAndNoSignIn()
        {
            AddIn.SignedOut();
            JToken free = JObject.Parse(File.ReadAllText(Path.Combine(AddIn.Root, "stubs/service/data.json")))["users"].First(u => (bool?)u["paid"] != true);
            var auth = new Forms.Auth();
            auth.Prepare();
            // All attempts reuse one window, so the DialogResult checked below covers all three.
            List<string> SignIn(string login, string password)
            {
                auth.LoginBox.Text = login;
                auth.PasswordBox.Text = password;
                return Texts(auth.Login);
            }

            Assert.Equal(new[] { Notification("authorization_error_credentials") }, SignIn(TestSupport.PaidLogin, "Wrong-2024!"));
            // An empty password gets the same credentials message as a wrong one.
            Assert.Equal(new[] { Notification("authorization_error_credentials") }, SignIn(TestSupport.PaidLogin, ""));
            Assert.Equal(new[] { Notification("authorization_error_free_subscriber") }, SignIn((string)free["login"], (string)free["password"]));
            Assert.False(ThisAddIn.IsAuthorized);
            Assert.NotEqual(DialogResult.OK, auth.DialogResult);
            Assert.Equal("Authorization", AddIn.Call("authButton", "getLabel"));
        }

        [Fact]
        public void AnExpiredSessionHidesTheOpenWindowSignsOutAndSaysSo()
        {
            AddIn.SignIn();
            // settings is set on the first visible Settings window, which stops later ticks from
            // acting again.
            Form settings = null;
            bool hidden = false;
            List<(string Caption, string Text)> shown;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    Form open = Application.OpenForms.OfType<Forms.Settings>().FirstOrDefault(f => f.Visible);
                    if (open == null || settings != null) return;
                    settings = open;
                    new Pinger().Logout(); // the service ends the session; the add-in still thinks it is signed in
                    // The data request after the logout is what the add-in meets the ended session
                    // on; hidden records whether the open window was hidden by then.
                    RestTradingGroundsLoader.LoadGlobalOnlyData(out _);
                    hidden = !open.Visible;
                    // Closing the window lets the settings click return, so AnswerMessageBoxes can
                    // finish.
                    open.Close();
                };
                timer.Start();
                shown = TestSupport.AnswerMessageBoxes(() => AddIn.Click("settingsButton"));
            }

            Assert.True(hidden);
            // Exactly one warning box with the session-expired text is expected, and the sign-in
            // statics must be reset.
            Assert.Equal(new[] { (Notification("warning_caption"), Notification("session_expired")) }, shown);
            Assert.False(ThisAddIn.IsAuthorized);
            Assert.Equal(0, ThisAddIn.UserContactId);
            Assert.Equal("Authorization", AddIn.Call("authButton", "getLabel"));
        }
    }
}
