// Stand-in for the keystrokes the add-in sends to Excel's window: Sheets.Includes.Main.CloseEditMode
// sends Esc and Enter to leave a cell's edit mode. The stand-in window has no edit mode, and Mono's
// SendKeys, called from a sheet's worker thread, uses Xlib off the window's thread and can crash the
// process; so the host window lets SendKeys.SendWait do nothing.
using System.Windows.Forms;
using HarmonyLib;

namespace ZenteVex.Host
{
    internal static class SendKeysToExcel
    {
        internal static void Install()
        {
            new Harmony("stand-in.send-keys").Patch(
                AccessTools.Method(typeof(SendKeys), nameof(SendKeys.SendWait), new[] { typeof(string) }),
                new HarmonyMethod(typeof(SendKeysToExcel), nameof(Prefix)));
        }

        private static bool Prefix() => false;
    }
}
