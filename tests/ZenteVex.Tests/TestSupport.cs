using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ZenteVex.REST.Includes;
using ZenteVex.Settings;

namespace ZenteVex.Tests
{
    /// <summary>
    /// What the tests share: answering the add-in's message boxes, and signing in the tests' paid
    /// user (tests/data/paid-user.json, served by the stand-in started with that file).
    /// </summary>
    internal static class TestSupport
    {
        internal const string PaidLogin = "analyst@paid.test";
        internal const string PaidPassword = "Paid-2024!";
        internal const string PaidCode = "246810";

        /// <summary>
        /// Runs the action on this thread; each message box it shows is answered with the given
        /// button by a timer of this thread's message loop. Gives (caption, text) of each.
        /// </summary>
        internal static List<(string Caption, string Text)> AnswerMessageBoxes(Action action, DialogResult answer = DialogResult.OK)
        {
            var shown = new List<(string, string)>();
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        var field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        shown.Add((form.Text, (string)field.GetValue(form)));
                        form.DialogResult = answer;
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }

        /// <summary>
        /// Signs the paid user in through the add-in's own Pinger, with the two-factor code step.
        /// </summary>
        internal static void SignInPaidUser()
        {
            General.LoadSettings();
            var pinger = new Pinger();
            pinger.Authorize(PaidLogin, PaidPassword);
            var response = pinger.Authorize(PaidLogin, PaidPassword, PaidCode);
            ThisAddIn.IsAuthorized = !string.IsNullOrEmpty(response?.Auth?.Login);
            ThisAddIn.UserContactId = response?.Auth?.ContactId ?? 0;
        }

        /// <summary>
        /// Signs in the paid user with an empty watchlist and no maps of their own (no two-factor step).
        /// </summary>
        internal static void SignInTrader()
        {
            var response = new Pinger().Authorize("trader@paid.test", "Trade-2024!");
            ThisAddIn.IsAuthorized = !string.IsNullOrEmpty(response?.Auth?.Login);
            ThisAddIn.UserContactId = response?.Auth?.ContactId ?? 0;
        }
    }
}
