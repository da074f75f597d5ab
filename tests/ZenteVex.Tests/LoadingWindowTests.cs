using System.Threading;
using Xunit;
using ZenteVex.Forms;
using ZenteVex.Menu;

namespace ZenteVex.Tests
{
    public class LoadingWindowTests
    {
        [Fact]
        public void TheLoadingWindowClosedBeforeItsThreadShowsItDoesNotStayOpen()
        {
            // As a sheet does: Excel is made non-interactive while the window is shown, and given
            // back before the window is closed, here before its thread may have shown it.
            for (var i = 0; i < 30; i++)
            {
                AddIn.Excel.Interactive = false;
                var thread = new Thread(() => Ribbon.ShowForm<Loading>());
                thread.Start();
                AddIn.Excel.Interactive = true;
                Ribbon.CloseForm<Loading>();
                Assert.True(thread.Join(5000), $"the loading window stayed open (run {i})");
            }
        }
    }
}
