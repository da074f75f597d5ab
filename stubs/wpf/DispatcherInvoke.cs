// Stand-in for WPF's Dispatcher.Invoke, which the chart sheets call to draw on the thread that started
// them (Invoke(DispatcherPriority.Send, delegate), synchronous). Mono 6.8's WindowsBase leaves that Invoke
// unimplemented (it queues the delegate, waits for a dispatcher loop and throws NotImplementedException)
// and runs no dispatcher queue under a WinForms message loop, so the host
// window and the tests patch it once: the delegate runs at once on the calling thread, which the Excel
// stand-in allows (its objects are in memory and have no thread of their own), and its result or
// exception comes back as from Invoke.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Threading;
using HarmonyLib;

namespace Wpf.StandIn
{
    public static class DispatcherInvoke
    {
        private static bool _installed;

        public static void Install()
        {
            if (_installed || Environment.OSVersion.Platform != PlatformID.Unix) return;
            _installed = true;
            new Harmony("stand-in.dispatcher-invoke").Patch(
                AccessTools.Method(typeof(Dispatcher), nameof(Dispatcher.Invoke), new[] { typeof(DispatcherPriority), typeof(Delegate) }),
                new HarmonyMethod(typeof(DispatcherInvoke), nameof(Prefix)));
        }

        /// <summary>Runs instead of Dispatcher.Invoke(priority, method).</summary>
        private static bool Prefix(Delegate method, ref object __result)
        {
            try
            {
                __result = method.DynamicInvoke();
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return false;
        }
    }
}
