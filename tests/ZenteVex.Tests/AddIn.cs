using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Office.StandIn;
using Xunit;

namespace ZenteVex.Tests
{
    /// <summary>
    /// The one add-in of the test run, loaded as Excel loads it (stubs/Excel's AddInHost: Initialize, ribbon,
    /// COM object, Startup) with its ribbon XML read and Ribbon_Load called, as Office does. Addresses handed to
    /// the system's opener go to the stand-in opener (stubs/opener), which writes them to <see cref="OpenedFile"/>.
    /// </summary>
    internal static class AddIn
    {
        internal static readonly string Root = FindRoot();
        internal static readonly string OpenedFile = Path.Combine(Path.GetTempPath(), $"zentevex-opened-{Guid.NewGuid():N}.txt");
        internal static readonly AddInHost Host;
        internal static readonly Menu.Ribbon Ribbon;
        internal static readonly StandInRibbonUI RibbonUI = new StandInRibbonUI();
        internal static readonly XElement RibbonXml;

        static AddIn()
        {
            Opener.StandIn.ShellOpen.Install();
            Wpf.StandIn.DispatcherInvoke.Install();
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Root, "stubs", "opener") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("ZENTEVEX_OPENED", OpenedFile);
            Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), $"zentevex-{Guid.NewGuid():N}")).FullName);

            Host = new AddInHost();
            Ribbon = (Menu.Ribbon)Host.Start(new ThisAddIn(Host.Factory, Host));
            RibbonXml = XElement.Parse(Ribbon.GetCustomUI("Microsoft.Excel.Workbook"));
            Ribbon.GetType().GetMethod((string)RibbonXml.Attribute("onLoad")).Invoke(Ribbon, new object[] { RibbonUI });
        }

        internal static StandInApplication Excel => Host.Application;

        /// <summary>Calls the callback that the ribbon XML names in <paramref name="attribute"/> for the control <paramref name="id"/>.</summary>
        internal static object Call(string id, string attribute)
        {
            XElement control = RibbonXml.Descendants().Single(e => (string)e.Attribute("id") == id);
            return Callback((string)control.Attribute(attribute), id);
        }

        /// <summary>Calls a ribbon callback by name, as Office does.</summary>
        internal static object Callback(string method, string id, string tag = null) =>
            Ribbon.GetType().GetMethod(method).Invoke(Ribbon, new object[] { new StandInRibbonControl(id, tag) });

        internal static void Click(string id) => Call(id, "onAction");

        internal static void SetLanguage(Localization.ELanguage language)
        {
            Localization.Language.SetCurrentLanguage(language);
            I18N.Language.SetCurrentLanguage(language == Localization.ELanguage.Russian ? I18N.ELanguage.Russian : I18N.ELanguage.English);
        }

        /// <summary>Signed in as the tests' paid user, through the add-in's own Pinger (TestSupport).</summary>
        internal static void SignIn()
        {
            TestSupport.SignInPaidUser();
            Assert.True(ThisAddIn.IsAuthorized, "the paid test user was not signed in");
        }

        /// <summary>The add-in's state when nobody is signed in (the service session is left alone).</summary>
        internal static void SignedOut()
        {
            ThisAddIn.IsAuthorized = false;
            ThisAddIn.UserContactId = 0;
        }

        /// <summary>Waits until a sheet started by a click is written (the sheets give Excel back its Interactive and ScreenUpdating).</summary>
        internal static void WaitForSheet()
        {
            var clock = Stopwatch.StartNew();
            while (!(Excel.Interactive && Excel.ScreenUpdating))
            {
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(60), "the sheet was not written in 60 s");
                Thread.Sleep(50);
            }
        }

        internal static StandInWorksheet Sheet(string name) =>
            Excel.ActiveWorkbookObject.Worksheets.Cast<StandInWorksheet>().Single(s => s.Name == name);

        /// <summary>The addresses handed to the system's opener so far.</summary>
        internal static List<string> Opened() => File.Exists(OpenedFile) ? File.ReadAllLines(OpenedFile).ToList() : new List<string>();

        private static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "stubs", "opener", "xdg-open"))) dir = dir.Parent;
            return dir.FullName;
        }
    }
}
