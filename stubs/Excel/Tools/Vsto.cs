// Stand-in for the VSTO runtime (Microsoft.Office.Tools, Microsoft.Office.Tools.Excel): the add-in base
// class, the worksheet host item, its control collection and the chart host control, with the shapes the
// add-in uses, so the add-in compiles and runs without Office. AddInHost (StandIn/AddInHost.cs) plays the
// part of the Office loader that drives AddInBase.
using System;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools
{
    /// <summary>The factory handed to an add-in's constructor (Globals.Factory is the Excel one).</summary>
    public interface Factory
    {
    }

    /// <summary>
    /// Base class of ThisAddIn. The VSTO-generated shape works unchanged:
    /// <code>
    /// public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddInBase {
    ///     internal Microsoft.Office.Interop.Excel.Application Application;
    ///     public ThisAddIn(Microsoft.Office.Tools.Excel.ApplicationFactory factory, IServiceProvider serviceProvider)
    ///         : base(factory, serviceProvider, "AddIn", "ThisAddIn") { Globals.Factory = factory; }
    ///     protected override void Initialize() {
    ///         base.Initialize();
    ///         Application = GetHostItem&lt;Microsoft.Office.Interop.Excel.Application&gt;(typeof(Microsoft.Office.Interop.Excel.Application), "Application");
    ///         Globals.ThisAddIn = this;
    ///     }
    ///     protected override void FinishInitialization() { InternalStartup(); OnStartup(); }
    ///     protected override IRibbonExtensibility CreateRibbonExtensibilityObject() { ... }
    /// }
    /// </code>
    /// The loader (Office.StandIn.AddInHost) calls, in the real VSTO order: Initialize(),
    /// CreateRibbonExtensibilityObject(), RequestComAddInAutomationService(), FinishInitialization()
    /// (which raises Startup), and at the end OnShutdown() (which raises Shutdown).
    /// </summary>
    public class AddInBase : IDisposable
    {
        private readonly Factory _factory;
        private readonly IServiceProvider _serviceProvider;

        protected AddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            _factory = factory;
            _serviceProvider = serviceProvider;
            PrimaryCookie = primaryCookie;
            Identifier = identifier;
        }

        /// <summary>Raised by OnStartup, after the add-in is initialized.</summary>
        public event EventHandler Startup;

        /// <summary>Raised by OnShutdown, when the host unloads the add-in.</summary>
        public event EventHandler Shutdown;

        internal string PrimaryCookie { get; }
        internal string Identifier { get; }
        internal Factory FactoryObject => _factory;

        /// <summary>First call of the loader; the generated code fetches Application here.</summary>
        protected virtual void Initialize()
        {
        }

        /// <summary>Last call of the loader's start; by default it raises Startup.</summary>
        protected virtual void FinishInitialization()
        {
            OnStartup();
        }

        protected virtual void OnStartup()
        {
            Startup?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnShutdown()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
        }

        protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return null;
        }

        protected virtual object RequestComAddInAutomationService()
        {
            return null;
        }

        /// <summary>Returns the host object the service provider gives for <paramref name="type"/> (for Excel.Application: the application).</summary>
        protected T GetHostItem<T>(Type type, string primaryCookie)
        {
            object item = _serviceProvider?.GetService(type);
            return item is T t ? t : default(T);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        // Entry points for the stand-in loader (Office.StandIn.AddInHost), which plays Office's part.
        internal void HostInitialize() => Initialize();
        internal IRibbonExtensibility HostCreateRibbonExtensibilityObject() => CreateRibbonExtensibilityObject();
        internal object HostRequestComAddInAutomationService() => RequestComAddInAutomationService();
        internal void HostFinishInitialization() => FinishInitialization();
        internal void HostShutdown() => OnShutdown();
    }
}

namespace Microsoft.Office.Tools.Excel
{
    /// <summary>The type of Globals.Factory.</summary>
    public interface ApplicationFactory : Microsoft.Office.Tools.Factory
    {
        /// <summary>The VSTO host item for a native worksheet; the same object for the same sheet.</summary>
        Worksheet GetVstoObject(Microsoft.Office.Interop.Excel._Worksheet worksheet);
    }

    /// <summary>VSTO worksheet host item.</summary>
    public interface Worksheet
    {
        ControlCollection Controls { get; }
    }

    public interface ControlCollection
    {
        Chart AddChart(double left, double top, double width, double height, string name);
        ControlSite AddControl(System.Windows.Forms.Control control, double left, double top, double width, double height, string name);
        bool Contains(string name);
        void Remove(string name);
    }

    /// <summary>What AddControl returns: the site that holds a Windows Forms control on the sheet.</summary>
    public interface ControlSite
    {
    }

    /// <summary>VSTO chart host control: the members of Excel's _Chart that the add-in uses on it.</summary>
    public interface Chart
    {
        bool HasTitle { get; set; }
        bool HasLegend { get; set; }
        Microsoft.Office.Interop.Excel.ChartTitle ChartTitle { get; }
        Microsoft.Office.Interop.Excel.ChartArea ChartArea { get; }
        Microsoft.Office.Interop.Excel.Legend Legend { get; }
        Microsoft.Office.Interop.Excel.XlChartType ChartType { get; set; }
        dynamic Axes(object Type = null, Microsoft.Office.Interop.Excel.XlAxisGroup AxisGroup = Microsoft.Office.Interop.Excel.XlAxisGroup.xlPrimary);
        dynamic SeriesCollection(object Index = null);
        void Delete();
    }
}
