using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using ZenteVex.Libs;
using ZenteVex.Localization;
using ZenteVex.REST;
using ZenteVex.REST.DataLoaders;
using ZenteVex.REST.Helpers;
using ZenteVex.REST.Includes;
using ZenteVex.Settings;
using Xunit;

namespace ZenteVex.Tests
{
    // These talk to the service stand-in, started with the tests' paid user as the README's test
    // command does (bash stubs/service/start.sh tests/data/paid-user.json).
    public class RestTests
    {
        private static readonly string Repo = AddIn.Root;
        private static readonly string RequestLog = Path.Combine(Environment.GetEnvironmentVariable("STATE_DIR") ?? "/var/lib/addin-service-stand-in", "requests.log");
        private static readonly JObject PaidUser = (JObject)JObject.Parse(File.ReadAllText(Path.Combine(Repo, "tests/data/paid-user.json")))["users"][0];
        private static readonly JObject Shipped = JObject.Parse(File.ReadAllText(Path.Combine(Repo, "stubs/service/data.json")));

        /// <summary>
        /// xUnit builds a new instance per test, so settings are loaded and IsAuthorized is cleared
        /// before every test.
        /// </summary>
        public RestTests()
        {
            General.LoadSettings();
            ThisAddIn.IsAuthorized = false;
        }

        [Fact]
        public void RequestPutsSectionsInThePathAndDefaultParametersFirstInTheQuery()
        {
            // Only log lines written after this offset are read, so earlier requests are ignored.
            var from = new FileInfo(RequestLog).Length;
            new Emissions().LatestPlacings("643;112");
            new Pinger().Logout();

            var sent = ReadLog(from);
            var placings = sent.Last(r => ((string)r["path"]).StartsWith("/ea/emissions/latest_placings/"));
            Assert.Equal("rest.example", (string)placings["host"]);
            Assert.Equal("GET", (string)placings["verb"]);
            // The argument 643;112 appears in the path exactly as given, between slashes, after
            // the section names.
            Assert.Equal("/ea/emissions/latest_placings/global/json/643;112//", (string)placings["path"]);
            // The default parameters lead the query in this order: language code, logout flag,
            // device hash.
            var expected = new[] { "lang=" + Language.CurrentLanguage.ToISO(), "logout=0", "authHash=" + MachineHash.GetValue() };
            Assert.Equal(expected, ((JObject)placings["query"]).Properties().Select(p => p.Name + "=" + p.Value));

            var logout = sent.Last(r => (string)r["path"] == "/ea/pinger/ping/global/json");
            Assert.Equal(new[] { "lang", "logout", "authHash" }, ((JObject)logout["query"]).Properties().Select(p => p.Name));
            // Logout sends the same three parameters to the pinger path, with logout set to 1.
            Assert.Equal("1", (string)logout["query"]["logout"]);
        }

        [Fact]
        public void ShippedFreeSubscriberIsRefusedAndNotSignedIn()
        {
            var pinger = new Pinger();
            pinger.Logout();
            // The first shipped user whose paid field is missing or not true is taken as the free
            // subscriber.
            var user = Shipped["users"].First(u => (bool?)u["paid"] != true);

            var response = pinger.Authorize((string)user["login"], (string)user["password"]);

            // The refusal carries error 100205 and an empty login, and CheckAuthorization then
            // reports no session.
            Assert.Equal(100205, response.Error.Number);
            Assert.True(string.IsNullOrEmpty(response.Auth.Login));
            Assert.False(pinger.CheckAuthorization());
        }

        [Fact]
        public void PaidUserSignsInAndLoadersReturnTheServiceRows()
        {
            var response = SignInPaidUser();
            Assert.Equal(0, response.Error.Number);
            Assert.Equal((string)PaidUser["login"], response.Auth.Login);
            Assert.Equal((int)PaidUser["contact_id"], response.Auth.ContactId);

            // Each loader's ids, sorted, must equal the ids of the matching shipped table; rating
            // agencies are keyed by rating_agency_id.
            var grounds = RestTradingGroundsLoader.LoadGlobalOnlyData(out _);
            Assert.Equal(Ids("trading_grounds"), grounds.Select(g => g.Id).OrderBy(i => i));
            var agencies = RestEmitentsLoader.LoadRatingsAgenciesData(out _);
            Assert.Equal(Ids("rating_agencies", "rating_agency_id"), agencies.Select(a => a.Id).OrderBy(i => i));
            var funds = RestMutualFundsLoader.LoadInvestmentFundsData(out _);
            Assert.Equal(Ids("mutual_funds"), funds.Select(f => f.Id).OrderBy(i => i));
        }

        [Fact]
        public void ErrorNumber100202EndsTheSessionOnlyWhileSignedInWithAMessageInTheLanguage()
        {
            // After logout, the first load runs while the add-in is not signed in, and it shows no
            // message.
            new Pinger().Logout();
            var before = Language.CurrentLanguage;
            Language.SetCurrentLanguage(ELanguage.English);

            // SessionExpired shows a modal message box on this thread: TestSupport's timer answers it.
            var shown = TestSupport.AnswerMessageBoxes(() => RestTradingGroundsLoader.LoadGlobalOnlyData(out var response));
            Assert.Empty(shown);

            // With the add-in marked as signed in with contact 1, the 100202 reply ends the
            // session. IsAuthorized turns false, the contact id goes back to 0, and one warning is
            // shown in English.
            ThisAddIn.IsAuthorized = true;
            ThisAddIn.UserContactId = 1;
            Response expired = null;
            shown = TestSupport.AnswerMessageBoxes(() => RestTradingGroundsLoader.LoadGlobalOnlyData(out expired));

            Assert.Equal(100202, expired.Error.Number);
            Assert.False(ThisAddIn.IsAuthorized);
            Assert.Equal(0, ThisAddIn.UserContactId);
            Assert.Equal(new[] { ("Warning", "The session has expired due to inactivity. Re-authorization is required.") }, shown);

            Language.SetCurrentLanguage(ELanguage.Russian);
            // The same reply while signed in under Russian gives the Russian caption and text from
            // the Notifications section.
            ThisAddIn.IsAuthorized = true;
            shown = TestSupport.AnswerMessageBoxes(() => RestTradingGroundsLoader.LoadGlobalOnlyData(out expired));
            // The saved language is put back before the assertion.
            Language.SetCurrentLanguage(before);
            Assert.Equal(new[] { (LocalizationProvider.Translate("Notifications", "warning_caption", ELanguage.Russian),
                                  LocalizationProvider.Translate("Notifications", "session_expired", ELanguage.Russian)) }, shown);
        }

        /// <summary>
        /// Signs in the paid user from the tests' data file and returns the final response.
        /// </summary>
        private static Response SignInPaidUser()
        {
            string login = (string)PaidUser["login"], password = (string)PaidUser["password"];
            var response = new Pinger().Authorize(login, password);
            // The first sign-in from this device asks for the two-factor code.
            if (response.Auth.TwoFactorAuthStatusCode == 1)
                response = new Pinger().Authorize(login, password, (string)PaidUser["two_factor"]["code"]);
            return response;
        }

        /// <summary>
        /// Returns the sorted values of one key over all rows of a shipped table.
        /// </summary>
        private static IEnumerable<int> Ids(string table, string key = "id") => Shipped[table].Select(r => (int)r[key]).OrderBy(i => i);

        private static List<JObject> ReadLog(long from)
        {
            using (var stream = new FileStream(RequestLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Seek(from, SeekOrigin.Begin);
                return new StreamReader(stream).ReadToEnd().Split('\n').Where(l => l.Trim().Length > 0)
                    .Select(JObject.Parse).Where(r => r["path"] != null).ToList();
            }
        }
    }
}
