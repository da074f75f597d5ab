// Stand-in for the Windows shell's part in Process.Start(address): ShellExecute hands an http, https
// or mailto address to the system's opener. Mono 6.8 on Linux looks xdg-open up on PATH but never runs
// it (Process.Start of a URL throws "Cannot find the specified file", mono/mono#19836), so the host
// window and the tests patch Process.Start once: an address with a scheme goes to xdg-open (the
// stand-in opener in this folder, first on PATH), and so do a folder, which the shell shows, and a
// Windows program (.exe, .msi, .cmd, .bat: an installer), which the shell runs and which is recorded
// here, never run; everything else runs unchanged.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using HarmonyLib;

namespace Opener.StandIn
{
    public static class ShellOpen
    {
        private static bool _installed;
        private static readonly string[] WindowsPrograms = { ".exe", ".msi", ".cmd", ".bat" };

        public static void Install()
        {
            if (_installed || Environment.OSVersion.Platform != PlatformID.Unix) return;
            _installed = true;
            new Harmony("stand-in.shell-open").Patch(AccessTools.Method(typeof(Process), nameof(Process.Start), Type.EmptyTypes),
                new HarmonyMethod(typeof(ShellOpen), nameof(Prefix)));
        }

        /// <summary>Runs before Process.Start(): an address is opened with xdg-open, as the shell would.</summary>
        private static bool Prefix(Process __instance, ref bool __result)
        {
            ProcessStartInfo info = __instance.StartInfo;
            if (!info.UseShellExecute || !Uri.TryCreate(info.FileName, UriKind.Absolute, out Uri uri)) return true;
            if (uri.IsFile && !Directory.Exists(info.FileName) && !WindowsPrograms.Contains(Path.GetExtension(info.FileName).ToLowerInvariant())) return true;
            using (Process opener = Process.Start(new ProcessStartInfo("xdg-open", "\"" + info.FileName + "\"") { UseShellExecute = false }))
                opener.WaitForExit();
            __result = false; // no process of its own, as ShellExecute handing the address to a running browser
            return false;
        }
    }
}
