using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZenteVex.Localization;
using ZenteVex.Settings;
using Xunit;

namespace ZenteVex.Tests
{
    /// <summary>The About window: version, datapoints, links, the log, and the update check against the stand-in's version file.</summary>
    public class AboutWindowTests : IDisposable
    {
        /// <summary>
        /// Language and settings are statics shared across the run, so each test starts in English
        /// with the settings reloaded.
        /// </summary>
        public AboutWindowTests()
        {
            AddIn.SetLanguage(ELanguage.English);
            General.LoadSettings();
        }

        /// <summary>
        /// Restores English even after a test that switched to Russian, so the next class's
        /// expected texts match.
        /// </summary>
        public void Dispose()
        {
            AddIn.SetLanguage(ELanguage.English);
        }

        /// <summary>
        /// Looks up a text of the AddInUpdate section in the current language, so expectations
        /// follow SetLanguage.
        /// </summary>
        private static string Update(string key) => LocalizationProvider.Translate("AddInUpdate", key);

        /// <summary>
        /// Prepare fills the window from the current sign-in state; a test calls it again after
        /// signing in to refresh the fields.
        /// </summary>
        private static Forms.About About()
        {
            var about = new Forms.About();
            about.Prepare();
            return about;
        }

        [Fact]
        public void AboutShowsTheVersionTheDatapointsWhileSignedInAndOpensTheGuideAndTheSite()
        {
            AddIn.SignedOut();
            Forms.About about = About();
            // While signed out, the datapoints field is empty; after SignIn and a second Prepare
            // it must parse to a positive number.
            Assert.Equal(("About", "1.39.0.1", ""), (about.Text, about.VersionValue.Text, about.DatapointsValue.Text));

            AddIn.SignIn();
            about.Prepare();
            Assert.True(int.Parse(about.DatapointsValue.Text) > 0);

            int opened = AddIn.Opened().Count;
            about.OpenGuide();
            about.OpenSite();
            Assert.Equal(new[] { "https://data.example/files/addin/zentevex_users_guide_eng.pdf", "https://site-en.example/addin/" }, AddIn.Opened().Skip(opened));
        }

        [Fact]
        public void TheLogIsSentOnlyWhileSignedInAndItsFolderIsOpened()
        {
            AddIn.SignedOut();
            Forms.About about = About();
            // While signed out, SendLog only shows the localized message followed by the log
            // folder's path, and exactly that one box is expected.
            string notSignedIn = LocalizationProvider.Translate("About", "form_log_message_auth_error") + Logger.LogDirectory;
            Assert.Equal(new[] { ("About", notSignedIn) }, TestSupport.AnswerMessageBoxes(about.SendLog));

            AddIn.SignIn();
            // Remembers the service log's length, so only requests made by this SendLog are
            // searched for the upload.
            long from = ServiceStandIn.LogLength();
            Assert.Equal(new[] { ("About", "The file is sent successfully") }, TestSupport.AnswerMessageBoxes(about.SendLog));
            // Single fails unless exactly one request went to the log-upload path.
            var upload = ServiceStandIn.Requests(from).Single(r => ((string)r["path"]).StartsWith("/ea/support/clientRtLog/"));
            Assert.Equal(("POST", 0), ((string)upload["verb"], (int)upload["err_no"]));
            Assert.Contains("filename=\"logFile.log\"", (string)upload["body"]);

            int opened = AddIn.Opened().Count;
            about.OpenLogFolder();
            Assert.Equal(new[] { Logger.LogDirectory }, AddIn.Opened().Skip(opened));
        }

        [Fact]
        public void NoUpdateIsFoundWhileTheVersionFileNamesThisVersion()
        {
            // With the default service data the version file names the running version, so
            // CheckUpdates shows only the no-updates box.
            Assert.Equal(new[] { (Update("need_update_title"), Update("no_updates")) }, TestSupport.AnswerMessageBoxes(About().CheckUpdates));
        }

        [Fact]
        public void ANewerVersionIsDownloadedUnpackedAndItsInstallerHandedToTheShell()
        {
            // Serves a version file that names a newer version; finally restores the default
            // whether the asserts pass or not.
            ServiceStandIn.Restart("tests/data/update-available.json");
            try
            {
                Forms.About about = About();
                string question = Update("available_update_text");
                string installer = Path.Combine(Path.GetTempPath(), "addin_setup_1.40.0.0_eng", "setup.cmd");
                // Deletes an installer left by an earlier run, so File.Exists below reflects only
                // this test's download.
                if (File.Exists(installer)) File.Delete(installer);
                int opened = AddIn.Opened().Count;

                // Answering No to the update question shows only the question and leaves no
                // installer on disk.
                Assert.Equal(new[] { question }, Texts(about.CheckUpdates, DialogResult.No));
                Assert.False(File.Exists(installer));

                // Answering Yes downloads and unpacks the archive; the installer's path reaches
                // the opener, which records it and does not run it.
                Assert.Equal(new[] { question, Update("after_update_text") }, Texts(about.CheckUpdates, DialogResult.Yes));
                Assert.Equal(new[] { installer }, AddIn.Opened().Skip(opened));
                Assert.Contains("Add-in 1.40.0.0 stand-in installer (English)", File.ReadAllText(installer));

                AddIn.SetLanguage(ELanguage.Russian); // the version file names a Russian archive that is not there
                // In Russian an error box follows the question, and the opened count stays at one,
                // so no second installer was handed on.
                Assert.Equal(new[] { Update("available_update_text"), Update("error_zip_text") }, Texts(about.CheckUpdates, DialogResult.Yes));
                Assert.Equal(1, AddIn.Opened().Count - opened);
            }
            finally
            {
                ServiceStandIn.Restart();
            }
        }

        /// <summary>
        /// Keeps only the texts of the boxes, each answered with the given result.
        /// </summary>
        private static List<string> Texts(Action action, DialogResult answer) =>
            TestSupport.AnswerMessageBoxes(action, answer).Select(m => m.Text).ToList();
    }
}
