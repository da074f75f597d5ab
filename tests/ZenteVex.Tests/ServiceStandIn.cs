using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ZenteVex.Tests
{
    /// <summary>
    /// The service stand-in's state folder and request log, and starting it anew (stubs/service/start.sh, with the
    /// tests' paid users and the given extra data files): it then forgets its sessions and the devices confirmed
    /// with a two-factor code, and the add-in is left signed out.
    /// </summary>
    internal static class ServiceStandIn
    {
        internal static readonly string StateDir = Environment.GetEnvironmentVariable("STATE_DIR") ?? "/var/lib/addin-service-stand-in";
        private static readonly string RequestLog = Path.Combine(StateDir, "requests.log");

        internal static void Restart(params string[] dataFiles)
        {
            Run("stubs/service/start.sh", "stop");
            Run("stubs/service/start.sh", new[] { "tests/data/paid-user.json" }.Concat(dataFiles).ToArray());
            AddIn.SignedOut();
        }

        internal static void Run(string script, params string[] arguments)
        {
            var info = new ProcessStartInfo("bash", script + " " + string.Join(" ", arguments))
            {
                UseShellExecute = false, WorkingDirectory = AddIn.Root, RedirectStandardOutput = true
            };
            using (Process process = Process.Start(info))
            {
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        internal static long LogLength() => new FileInfo(RequestLog).Length;

        /// <summary>The requests logged since <paramref name="from"/> (a <see cref="LogLength"/>).</summary>
        internal static List<JObject> Requests(long from)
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
