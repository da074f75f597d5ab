// Stand-in for System.Windows.Threading.Dispatcher, with only what src/ calls: CurrentDispatcher
// (one per thread, as in WPF) and Invoke(Action). The sheets hand their chart work to the thread
// that started them; the Excel stand-in has no thread affinity, so the work runs at once on the
// calling thread, one piece at a time.
namespace System.Windows.Threading
{
    public sealed class Dispatcher
    {
        [ThreadStatic]
        private static Dispatcher _current;

        public static Dispatcher CurrentDispatcher => _current ?? (_current = new Dispatcher());

        public void Invoke(Action callback)
        {
            lock (this) callback();
        }
    }
}
